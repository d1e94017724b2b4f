using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in has static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The example's start and commands, as a user types them, and what the screen shows.
/// </summary>
static class Game
{
    /// <summary>
    /// A first run on its own PlayerPrefs file, or a later run on the given one; at the calendar unless told otherwise.
    /// </summary>
    public static string Start(string prefs = null, bool toCalendar = true)
    {
        PlayerPrefs.path = prefs ?? Path.GetTempFileName();
        Host.Start(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/media"));
        if (toCalendar) Host.Run("wait 3");
        return PlayerPrefs.path;
    }

    /// <summary>
    /// The start in its own process with the device on another day: what it prints for the lines.
    /// </summary>
    public static string StartOn(string day, params string[] lines)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/media"));
        start.Environment["FAKETIME"] = "@" + day;
        using Process process = Process.Start(start);
        process.StandardInput.Write(string.Join("\n", lines) + "\nquit\n");
        process.StandardInput.Close();
        return process.StandardOutput.ReadToEnd();
    }

    public static void Run(params string[] lines)
    {
        Array.ForEach(lines, Host.Run);
    }

    /// <summary>
    /// What the scripts log while the lines run.
    /// </summary>
    public static string Log(params string[] lines)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { Run(lines); } finally { Console.SetOut(console); }
        return log.ToString();
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }
    public static string Text(string name) { return Find(name).GetComponent<Text>().text; }
    public static Color Colour(string name) { return Find(name).GetComponent<Text>().color; }
    public static string Sprite(string name) { return Find(name).GetComponent<Image>().sprite.name; }
    public static string Scene() { return SceneManager.GetActiveScene().name; }
    public static MediaPlayer Media() { return Find("Player").GetComponent<MediaPlayer>(); }

    public static string VideoPath()
    {
        return (string)typeof(videoPlayer).GetField("videoPath", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(videoPlayer.Instance);
    }
}
