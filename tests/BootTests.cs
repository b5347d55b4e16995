/*
 * Boots the Player, looks at once and again after "wait 20", and expects the Publisher scene, then
 * the main screen's play and option buttons.
 */
using Xunit;

public class BootTests
{
    [Fact]
    public void GameRunsFromTheFirstSceneToTheMainScreen()
    {
        using var player = new PlayerProcess();
        string output = player.Run("look\nwait 20\nlook");
        Assert.Contains("scene: Publisher", output);
        Assert.Contains("scene: Main - Screen", output);
        Assert.Contains("play(Clone)", output);
        Assert.Contains("option(Clone)", output);
    }
}
