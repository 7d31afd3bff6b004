using UnityEngine;

/// <summary>
/// Background music on its object's AudioSource. The object is kept over scene loads, so the music
/// plays on from the first scene.
/// </summary>
public class MusicManager : MonoBehaviour
{
    void Start()
    {
        GetComponent<AudioSource>().Play();
    }

    public void pauseMusic()
    {
        GetComponent<AudioSource>().Pause();
    }

    public void resumeMusic()
    {
        GetComponent<AudioSource>().UnPause();
    }
}
