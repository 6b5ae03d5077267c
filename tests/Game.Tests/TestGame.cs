using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Boots the scene as the host does, each time on a fresh save folder, as a new process would.</summary>
static class TestGame
{
    /// <summary>A fresh save folder, set as the game's data path; the stand-in server keeps its state in a folder inside it.</summary>
    public static string Folder()
    {
        var dir = Directory.CreateTempSubdirectory("idle-fishing-").FullName;
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
        Environment.SetEnvironmentVariable("GAME_SERVER_PATH", Path.Combine(dir, "server"));
        return dir;
    }

    /// <summary>Builds the scene on that folder and runs the first second of the start.</summary>
    public static void Start(string dir)
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
        Engine.Reset();
        // A new process starts with nothing loaded.
        typeof(player).GetProperty("isLoaded").SetValue(null, false);
        Scene.Build();
        Engine.Run(1f);
    }

    public static string Boot(string dir = null)
    {
        dir = dir ?? Folder();
        Start(dir);
        Assert.True(player.isLoaded);
        return dir;
    }

    public static void Done(string dir)
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
        Environment.SetEnvironmentVariable("GAME_SERVER_PATH", null);
        Environment.SetEnvironmentVariable("GAME_SERVER_TIME", null);
        Directory.Delete(dir, true);
    }

    /// <summary>Boots (on a save holding that text, if given; the server's clock at that UTC time, if given), runs the job, and cleans up whatever it did.</summary>
    public static void Run(Action job, string save = null, string time = null)
    {
        var dir = Folder();
        Environment.SetEnvironmentVariable("GAME_SERVER_TIME", time);
        if (save != null) { ObscuredPrefs.SetString("player_data", save); ObscuredPrefs.Save(); }
        Boot(dir);
        try { job(); }
        finally { Done(dir); }
    }

    public static readonly PointerEventData finger = new PointerEventData(null) { pointerId = 0 };
    public static game_input_touch touch => ui.ins.GetComponentInChildren<game_input_touch>();

    /// <summary>A tap on the touch panel, as the player's finger.</summary>
    public static void Tap() { touch.OnPointerDown(finger); touch.OnPointerUp(finger); }

    /// <summary>Runs frames until done holds, for at most max seconds of game time.</summary>
    public static void Until(Func<bool> done, float max = 40f)
    {
        for (float t = 0; !done() && t < max; t += Engine.Step) Engine.Frame();
        Assert.True(done());
    }

    /// <summary>Holds the touch for that long, lets go, and waits for a bite.</summary>
    public static void Cast(float hold = 0f)
    {
        touch.OnPointerDown(finger);
        Engine.Run(hold);
        touch.OnPointerUp(finger);
        Until(() => game.ins.state_now == game.state.found);
    }

    /// <summary>Hooks the biting fish and taps as fast as it counts until the fight ends; returns once the line is out again.</summary>
    public static void Fight()
    {
        Tap();
        Until(() => game.ins.state_now == game.state.fight);
        while (game.ins.state_now == game.state.fight) { Tap(); Engine.Frame(); }
        Until(() => game.ins.state_now == game.state.shot || game.ins.state_now == game.state.idle);
    }

    /// <summary>Sails to the place as a shortcut would and waits for the ship to arrive.</summary>
    public static void Sail(string place)
    {
        player.ins.ship.Set_Place(data.ins.place.dic[place], false);
        Until(() => player.ins.ship.isPlace(data.ins.place.dic[place]));
    }
}
