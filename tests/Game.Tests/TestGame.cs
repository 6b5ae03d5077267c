using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Boots the scene as the host does, each time on a fresh save folder, as a new process would.</summary>
static class TestGame
{
    public static string Boot(string dir = null)
    {
        dir = dir ?? Directory.CreateTempSubdirectory("idle-fishing-").FullName;
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
        Engine.Reset();
        // A new process starts with nothing loaded.
        typeof(player).GetProperty("isLoaded").SetValue(null, false);
        Scene.Build();
        Engine.Run(1f);
        Assert.True(player.isLoaded);
        return dir;
    }

    public static void Done(string dir)
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
        Directory.Delete(dir, true);
    }

    /// <summary>Boots, runs the job, and cleans up whatever it did.</summary>
    public static void Run(Action job)
    {
        var dir = Boot();
        try { job(); }
        finally { Done(dir); }
    }
}
