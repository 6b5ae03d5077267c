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
        var dir = TestGame.Boot();
        try
        {
            Scene.Command("game.Start_Game true");
            Scene.Command("wait 30");
            Assert.True(game.ins.started);
            double played = player.ins.time.passed;
            Assert.True(played > 25);
            Scene.Command("quit");

            TestGame.Boot(dir);
            Assert.True((double)player.ins.time.passed >= played);
            Scene.Command("quit");
        }
        finally
        {
            TestGame.Done(dir);
        }
    }
}
