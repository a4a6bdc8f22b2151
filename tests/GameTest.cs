/*
 * This base class gives each test a running game whose save lives in its own temporary folder. The
 * constructor points `PERSISTENT_DATA_PATH` at that folder before the first `Restart`, so the save
 * is read and written there. `Dispose` resets the world and deletes the folder. The static helpers
 * wrap `World` and `GameObject` lookups as player actions: entering doors, attacking, touching and
 * opening the bonfire. `World` and the environment variable are process-wide, so the attribute
 * below runs tests one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example joins it, with a fresh save folder, and drives it as a player does.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string folder = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        Restart();
    }

    public void Dispose()
    {
        // The world is reset before the folder is deleted, so nothing in the game still refers to
        // it.
        World.Reset();
        Directory.Delete(folder, true);
    }

    protected string SavePath { get { return Path.Combine(folder, "JSONDate.text"); } }

    protected static Player player { get { return Player.instance; } }

    protected static Backpack backpack { get { return UIManager.instance.backpack; } }

    // Ends the world and starts the game again from its save.
    protected static void Restart()
    {
        World.Reset();
        Scenes.Start();
        // The short wait lets the started scene load before a test looks for objects in it.
        Wait(0.1f);
    }

    protected static void Wait(float seconds)
    {
        World.Run(seconds);
    }

    protected static GameObject Find(string path)
    {
        return GameObject.Find(path);
    }

    protected static T Get<T>(string path)
    {
        return Find(path).GetComponent<T>();
    }

    protected static string Text(string path)
    {
        return Get<Text>(path).text;
    }

    protected static void Send(string path, string method, object value = null)
    {
        // `value` defaults to null for messages that take no argument.
        Find(path).SendMessage(method, value);
    }

    protected static void Touch(string a, string b)
    {
        World.Touch(Find(a), Find(b));
    }

    protected static void Enter(string door)
    {
        Touch("Player", door);
        Wait(0.1f);
    }

    protected static void OpenBonfire(int tab)
    {
        // This only opens the menu where a bonfire exists, which is why the callers enter the
        // village first.
        Touch("Player", "Bonfire");
        Send("Player", "Touch");
        Send("BonfireMenu", "Click", tab);
    }

    protected static void Fight(string door)
    {
        Enter(door);
        Touch("Player", "BossTrigger");
        Wait(0.1f);
    }

    protected static void Hit(string target)
    {
        // The attack must come before the sword touches the target, because only an attacking
        // sword counts as a hit.
        Send("Player", "Attack");
        Touch("Player/Sword", target);
    }

    protected static string Music()
    {
        return GameManager.instance.music_sound.GetComponent<AudioSource>().clip.name;
    }
}
