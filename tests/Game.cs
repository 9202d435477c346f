using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Plays the game through the host program and keeps the stand-in's screen lines.</summary>
static class Game
{
    public static readonly List<string> Lines = new List<string>();

    /// <summary>Starts the host, goes to the scene with that build index, and runs the commands.</summary>
    public static void Play(int scene, params string[] commands)
    {
        Lines.Clear();
        Engine.Print = Lines.Add;
        Host.Start();
        if (scene > 0)
        {
            SceneManager.LoadScene(scene);
            Host.Run("frames 2");
        }
        Run(commands);
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Host.Run(command);
    }

    public static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);

    public static T Get<T>(string name) => Find(name).GetComponent<T>();
}
