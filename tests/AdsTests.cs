/*
 * Runs the Player through scripted command strings and reads the look dumps it prints, to check
 * where ad banners show, when an interstitial is logged, and how rewarded videos unlock levels.
 * Each test starts its own PlayerProcess and often unlocks levels first. PTB_ONLINE is set to 1
 * where a case must be online. The Looks and Keys helpers come from PlayerProcess through the
 * static import. Assertions match exact dump text, such as object names with positions, quoted
 * labels and log lines, and a few read the saved GameDataPTB.txt in the data folder.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static PlayerProcess;

// Issue 7: AdMob banners and interstitials, rewarded videos (AdColony / Unity Ads) in the free version.
public class AdsTests
{
    /// <summary>
    /// Takes the text between "banners: " and the next " [". For example "banners: UpperCenter
    /// hidden, LowerCenter hidden [" gives NoBanner. A look with no banner line gives an empty
    /// string, because a failed match's group value is empty.
    /// </summary>
    static string Banners(string look)
    {
        return Regex.Match(look, @"banners: ([^\[]*) \[").Groups[1].Value;
    }

    const string NoBanner = "UpperCenter hidden, LowerCenter hidden";

    [Fact]
    public void BannersShowAtTheMenuAndAtALevelsEndAndHideInTheLevelSelectAndInGame()
    {
        using var p = new PlayerProcess();
        p.UnlockLevels(2);
        string[] looks = Looks(p.Run("look\ntap back\nwait 3\nlook\ntap play\nwait 5\ntap 0 0\nwait 3\nlook\n"
            + "tap 0 200\nwait 4\n" + Keys("Rx2 U Rx5") + "wait 6\nlook\ntap next-score\nwait 3\nlook", "InLevelSelect"));
        // The five looks are the level select, the main screen with the lower banner, the level
        // select again, the level's end screen with the upper banner, and the next level, where
        // both banners are hidden again.
        Assert.Equal(new[] { NoBanner, "UpperCenter hidden, LowerCenter shown", NoBanner, "UpperCenter shown, LowerCenter hidden", NoBanner },
            looks.Select(Banners).ToArray());
        Assert.Contains("scene: Main - Screen", looks[1]);
        Assert.Contains("scene: InLevelSelect", looks[2]);
        Assert.Contains("next-score(Clone)", looks[3]);
        Assert.Contains("\"3\"", looks[4]);
    }

    // Level 5 (or 4) from the level select, won; then Next.
    static string[] NextAfterLevel(PlayerProcess p, int level)
    {
        // Any level other than 5 takes the second key sequence and box position; only 4 is used
        // here. The script has a single look, so callers take its result with Single.
        p.UnlockLevels(level);
        string keys = level == 5 ? "Rx3 U Rx4" : "Rx2 wait2 U Rx5";
        string box = level == 5 ? "0 40" : "-270 40";
        return Looks(p.Run("tap " + box + "\nwait 4\n" + Keys(keys)
            + "wait 6\nlog\ntap next-score\nwait 3\nlook", "InLevelSelect"));
    }

    [Fact]
    public void NextPastLevelFiveShowsAnInterstitialBeforeTheNextLevel()
    {
        using var p = new PlayerProcess();
        // Without this flag the theory below shows the same path with no interstitial, so the
        // level-five interstitial depends on being online.
        p.Env["PTB_ONLINE"] = "1";
        string look = NextAfterLevel(p, 5).Single();
        Assert.Contains("log: AdMob: interstitial shown", look);
        Assert.Contains("\"6\"", look);
    }

    [Theory]
    [InlineData(4, true)]
    [InlineData(5, false)]
    public void NextUpToLevelFiveOrOfflineGoesOnWithoutAnInterstitial(int level, bool online)
    {
        using var p = new PlayerProcess();
        if (online)
        {
            p.Env["PTB_ONLINE"] = "1";
        }
        string look = NextAfterLevel(p, level).Single();
        Assert.DoesNotContain("interstitial shown", look);
        Assert.Contains("\"" + (level + 1) + "\"", look);
    }

    [Fact]
    public void TheExitDialogShowsAnInterstitial()
    {
        using var p = new PlayerProcess();
        // PTB_ONLINE is not set here, yet the exit dialog's interstitial is still expected.
        string look = Looks(p.Run("key Escape\nwait 1\nlook", "Main - Screen")).Single();
        Assert.Contains("\"Are you sure want to exit the game?\"", look);
        Assert.Contains("log: AdMob: interstitial shown", look);
    }

    [Fact]
    public void TheOptionsExtraButtonShowsAnInterstitial()
    {
        using var p = new PlayerProcess();
        string[] looks = Looks(p.Run("look\ntap BtnExtraClick\nwait 1\nlook", "Option - Screen"));
        // The first look is taken before the tap, so the interstitial must come from the Extra
        // button and not from opening the options screen.
        Assert.DoesNotContain("interstitial shown", looks[0]);
        Assert.Contains("log: AdMob: interstitial shown", looks[1]);
    }

    // Level select, second page: the locked boxes of levels 31 and 32 open the buy-full panel.
    const string Box31 = "tap 150 -160\nwait 1\n";
    const string Box32 = "tap 300 -160\nwait 1\n";

    [Fact]
    public void WatchingAVideoInTheLevelSelectUnlocksTheNextLevelAndItsNoticeRefreshesTheBoxes()
    {
        using var p = new PlayerProcess();
        p.UnlockLevels(30);
        // Five looks in order: box 31 tapped, first video shown, after closing, second video
        // shown, and back at the menu. This test never sets PTB_ONLINE, yet both videos play here,
        // unlike after level thirty offline.
        string[] looks = Looks(p.Run("tap next\nwait 2\n" + Box31 + "look\ntap watchVideo\nwait 1\nlook\ntap btnClose\nwait 1\nlook\n"
            + Box32 + "tap watchVideo\nwait 1\nlook\ntap btnClose\nwait 1\ntap back\nwait 3\nlook", "InLevelSelect"));
        Assert.Contains("boxLevel(Clone) (150,-160) frame 3", looks[0]);
        Assert.Contains("watchVideo(Clone) (150,-150) button", looks[0]);
        Assert.Matches(@"notifPos \(0,0\)\n  tutorKategori\(Clone\) \(0,0\) sprite\n  btnClose\(Clone\)", looks[1]);
        Assert.Contains("boxLevel(Clone) (150,-160) frame 2\n      num(Clone) (150,-160) frame 30", looks[2]);
        Assert.DoesNotContain("tutorKategori(Clone) (0,0) sprite\n", looks[2]);
        // Rewarded videos take Unity Ads and AdColony in turn.
        Assert.Contains("log: Unity Ads: video ad shown", looks[1]);
        Assert.DoesNotContain("AdColony: video ad shown", looks[1]);
        Assert.Contains("adText (0,-340) \"Panggilan: 1\"", looks[1]);
        Assert.Contains("log: AdColony: video ad shown", looks[3]);
        Assert.DoesNotContain("Unity Ads: video ad shown", looks[3]);
        Assert.Contains("adText (0,-340) \"Panggilan: 1\"", looks[3]);
        Assert.Contains("boxLevel(Clone) (-225,-280) frame 3", looks[3]);
        // Two videos from 30 unlocked levels leave 32 recorded in the save file.
        Assert.Contains("<unlocked>32</unlocked>", File.ReadAllText(Path.Combine(p.DataDir, "GameDataPTB.txt")));
        // Still the free version: the menu offers to remove the ads.
        Assert.Contains("disableAds (420,300) button", looks[4]);
    }

    /// <summary>
    /// Opens the second page of the level select and taps the box at (0,-160); the callers then
    /// solve it with Keys("U Rx7").
    /// </summary>
    const string WinLevelThirty = "tap next\nwait 2\ntap 0 -160\nwait 4\n";

    [Fact]
    public void WatchingAVideoAfterLevelThirtyUnlocksTheNextLevelAndReloadsTheGameAtIt()
    {
        using var p = new PlayerProcess();
        p.Env["PTB_ONLINE"] = "1";
        p.UnlockLevels(30);
        // Two looks: the level's end screen with the buy-full panel and its video button, then,
        // after the video, the game scene reloaded at level 31.
        string[] looks = Looks(p.Run(WinLevelThirty + Keys("U Rx7") + "wait 6\nlook\ntap watchVideo\nwait 3\nlook", "InLevelSelect"));
        Assert.Contains("buyFullVersion(Clone) (0,40) sprite", looks[0]);
        Assert.Contains("watchVideo(Clone) (150,-150) button", looks[0]);
        Assert.Contains("scene: PushTheBox - Game", looks[1]);
        Assert.Contains("log: Unity Ads: video ad shown", looks[1]);
        Assert.Contains("\"31\"", looks[1]);
        Assert.Contains("swine (-383,1)", looks[1]);
        Assert.Contains("door (470,1)", looks[1]);
        Assert.DoesNotContain("buyFullVersion", looks[1]);
    }

    [Fact]
    public void WatchingAVideoOfflineAfterLevelThirtyDoesNothing()
    {
        using var p = new PlayerProcess();
        p.UnlockLevels(30);
        string look = Looks(p.Run(WinLevelThirty + Keys("U Rx7") + "wait 6\ntap watchVideo\nwait 3\nlook", "InLevelSelect")).Single();
        Assert.DoesNotContain("video ad shown", look);
        Assert.Contains("buyFullVersion(Clone) (0,40) sprite", look);
        // Offline, the video does nothing: no ad is logged, the panel stays, and the saved unlock
        // count stays at 30.
        Assert.Contains("<unlocked>30</unlocked>", File.ReadAllText(Path.Combine(p.DataDir, "GameDataPTB.txt")));
    }
}
