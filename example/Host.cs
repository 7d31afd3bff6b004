// The host's part: starts the game in MainMenu, takes a player's input typed as commands, runs
// the frames and prints what the player would see.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        var data = Environment.GetEnvironmentVariable("GAME_DATA");
        if (string.IsNullOrEmpty(data))
        {
            data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BikeGame");
        }
        Console.WriteLine("save file: " + Path.Combine(data, "PlayerPrefs.txt"));
        Console.WriteLine(Start(data));
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() != "") Console.WriteLine(Run(line.Trim()));
        }
    }

    /// <summary>A new start: everything reset, saved progress read again from dataPath.</summary>
    public static string Start(string dataPath)
    {
        Engine.Reset();
        Engine.dataPath = dataPath;
        Engine.scenes = Scenes.BuildOrder;
        Engine.Load("MainMenu");
        Engine.Frame();
        return Status();
    }

    /// <summary>Carries out one command, runs its frames and tells what shows.</summary>
    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var rest = line.Substring(words[0].Length).Trim();
        var frames = 1;
        try
        {
            switch (words[0])
            {
                case "scene":
                    SceneManager.LoadScene(rest);
                    break;
                case "click":
                    Click(words);
                    break;
                case "touch":
                    var target = GameObject.Find(rest) ?? throw new ArgumentException("no active object " + rest);
                    var bike = GameObject.Find("rigid_bike_fullSusp") ?? throw new ArgumentException("no active bike");
                    Engine.Touch(target, bike.GetComponent<Collider>());
                    break;
                case "wait":
                    frames = (int)Math.Round(float.Parse(rest) / Time.captureDeltaTime);
                    break;
                case "quit":
                    Application.Quit();
                    return "bye";
                default:
                    return "unknown command: " + words[0];
            }
            for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
        }
        catch (Exception e)
        {
            return e.Message;
        }
        return Engine.quit ? "bye" : Status();
    }

    /// <summary>click TYPE METHOD [NUMBER]: a button calling that method of the active TYPE.</summary>
    static void Click(string[] words)
    {
        var type = typeof(GlobalGameObject).Assembly.GetTypes().FirstOrDefault(t => t.Name == words[1]);
        var target = type == null ? null : UnityEngine.Object.FindObjectsOfType(type).FirstOrDefault();
        if (!target) throw new ArgumentException("no active " + words[1]);
        var method = type.GetMethod(words[2]) ?? throw new ArgumentException("no method " + words[2]);
        var args = words.Skip(3).Select(w => (object)int.Parse(w)).ToArray();
        method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    static string Status()
    {
        var text = new StringBuilder("[" + SceneManager.GetActiveScene().name + "]");
        var music = UnityEngine.Object.FindObjectOfType<MusicManager>();
        if (music)
        {
            var source = music.GetComponent<AudioSource>();
            text.Append(" music " + (source.isPlaying ? "playing" : "paused") + ", volume " + source.volume.ToString(CultureInfo.InvariantCulture));
        }
        foreach (var element in UnityEngine.Object.FindObjectsOfType<Behaviour>())
        {
            switch (element)
            {
                case Text t:
                    text.Append("\n  " + t.name + " = \"" + t.text.Replace("\n", " ") + "\"");
                    break;
                case Button b:
                    text.Append("\n  " + b.name + " button" + (b.interactable ? "" : " (off)"));
                    break;
                case Image i:
                    text.Append("\n  " + i.name + " image");
                    break;
            }
        }
        return text.ToString();
    }
}
