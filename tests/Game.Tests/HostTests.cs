using System;
using System.IO;
using UnityEngine;
using Xunit;

public class HostTests
{
    /// <summary>
    /// Boots as the host does, plays 30 s, quits (the game saves), boots again and finds the
    /// game time it had played.
    /// </summary>
    [Fact]
    public void A_second_boot_loads_what_quit_saved()
    {
        var dir = Directory.CreateTempSubdirectory("idle-fishing-").FullName;
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
        try
        {
            Engine.Reset();
            Scene.Build();
            Engine.Run(1f);
            Assert.True(player.isLoaded);
            Scene.Command("game.Start_Game true");
            Scene.Command("wait 30");
            Assert.True(game.ins.started);
            double played = player.ins.time.passed;
            Assert.True(played > 25);
            Scene.Command("quit");

            // A new process starts with nothing loaded.
            typeof(player).GetProperty("isLoaded").SetValue(null, false);
            Engine.Reset();
            Scene.Build();
            Engine.Run(Engine.Step);
            Assert.True(player.isLoaded);
            Assert.True((double)player.ins.time.passed >= played);
            Scene.Command("quit");
        }
        finally
        {
            Engine.Reset();
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
            Directory.Delete(dir, true);
        }
    }
}
