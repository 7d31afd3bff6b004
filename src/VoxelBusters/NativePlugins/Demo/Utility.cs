/*
 * Captures a screenshot when the object starts and gives the full path of that file.
 */
using System.IO;
using UnityEngine;

namespace VoxelBusters.NativePlugins.Demo
{
    public class Utility : MonoBehaviour
    {
		// Use this for initialization
		void Start () {

            Application.CaptureScreenshot("Screenshot.png");
        }

        public static string GetScreenshotPath()
        {

            // Uses the same file name as CaptureScreenshot, so the two names must stay equal.
            return Path.Combine(Application.persistentDataPath, "Screenshot.png");

        }
    }
}
