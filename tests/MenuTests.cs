/*
 * Runs the menu scenes end to end through PlayerProcess: a test may seed saved progress with
 * UnlockLevels, then gives Run a newline-separated script of taps, keys, drags, waits and looks
 * plus the scene to start in, and asserts on the returned text. After and Before cut that text at
 * the last occurrence of a marker, such as a pointer-down, 'on name(Clone)' or scene line, so an
 * assertion sees only the state on one side of an input. A second Run on the same PlayerProcess
 * reads back what the first one saved. MenuTestsOfHelpers calls CustomCursor and DebugLogAdv
 * in-process and reads GUI.Drawn after each EngineHost.Frame.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

// Menus (issue 3): main screen, level select, options and their screens, exit dialog, saved progress; through the Player.
public class MenuTests
{
    /// <summary>
    /// Returns output from the last occurrence of marker onward, marker included, so when an input
    /// repeats only what follows its final appearance is checked; an absent marker fails through
    /// Assert.True with the marker in the message instead of Substring throwing on index -1.
    /// </summary>
    static string After(string output, string marker)
    {
        int i = output.LastIndexOf(marker, StringComparison.Ordinal);
        Assert.True(i >= 0, "missing: " + marker);
        return output.Substring(i);
    }

    /// <summary>
    /// Returns everything before the last occurrence of marker, marker excluded; nesting it as
    /// Before(After(o, a), b) keeps the window from the last a up to the last b after it, which
    /// several tests use to check one screen state between two inputs.
    /// </summary>
    static string Before(string output, string marker)
    {
        int i = output.LastIndexOf(marker, StringComparison.Ordinal);
        Assert.True(i >= 0, "missing: " + marker);
        return output.Substring(0, i);
    }

    // ---- Main screen ----

    [Fact]
    public void PlayShowsTheIntroWhichATapSkipsOnceReady()
    {
        using var p = new PlayerProcess();
        string o = p.Run("tap play\nwait 1\ntap 0 0\nwait 1\nlook\nwait 4\ntap 0 0\nwait 1", "Main - Screen");
        Assert.Contains("scene: Loading - Screen\nscene: AnimPembuka", o);
        // Before cuts at the last pointer-down at (0,0), which is the second tap, so early holds
        // the first tap and the look after it; the intro sprite still showing there with no
        // InLevelSelect scene means the tap one second in did not skip the intro, while After
        // shows the tap four seconds later does.
        string early = Before(o, "pointer down at (0,0)");
        Assert.Contains("introStory (0,0) sprite", early);
        Assert.DoesNotContain("InLevelSelect", early);
        Assert.Contains("scene: Loading - Screen\nscene: InLevelSelect", After(o, "pointer down at (0,0)"));
    }

    [Fact]
    public void PlayGoesToTheLevelSelectOnceALevelWasPlayed()
    {
        using var p = new PlayerProcess();
        // UnlockLevels takes the number of unlocked levels and a star count per played level; with
        // one level played, play goes straight to the level select and AnimPembuka never loads,
        // unlike the fresh profile of the test above.
        p.UnlockLevels(2, new[] { 1 });
        string o = p.Run("tap play\nwait 1", "Main - Screen");
        Assert.Contains("scene: Loading - Screen\nscene: InLevelSelect", o);
        Assert.DoesNotContain("AnimPembuka", o);
    }

    /// <summary>
    /// Each row names a main-screen button, the scene it must load through Loading - Screen, and a
    /// piece of look output from that scene; After cuts at the scene line so text from the main
    /// screen cannot satisfy the check.
    /// </summary>
    [Theory]
    [InlineData("option", "Option - Screen", "reset(Clone)")]
    [InlineData("more", "KatalogScene", "Back (-420,320) button")]
    public void MenuButtonOpensItsScreen(string button, string scene, string shown)
    {
        using var p = new PlayerProcess();
        string o = p.Run("tap " + button + "\nwait 1\nlook", "Main - Screen");
        Assert.Contains("scene: Loading - Screen\nscene: " + scene, o);
        Assert.Contains(shown, After(o, "scene: " + scene));
    }

    [Fact]
    public void NewsButtonSlidesThePanelDownAndBackUp()
    {
        using var p = new PlayerProcess();
        string o = p.Run("tap tombolNews\nwait 1\nlook\ntap tombolNews\nwait 1\nlook", "Main - Screen");
        // The second tap is reported at (-330,221), so Before keeps the state after the first
        // slide, with the button at y 261 and the ScrollManager list at y 325, and After expects
        // the button at y 388 once the second tap has slid the panel back.
        string down = Before(o, "pointer down at (-330,221)");
        Assert.Contains("tombolNews (-330,261)", down);
        Assert.Contains("ScrollManager (-330,325) list", down);
        Assert.Contains("tombolNews (-330,388)", After(o, "pointer down at (-330,221)"));
    }

    [Fact]
    public void RateAndSocialButtonsOpenTheirAddresses()
    {
        using var p = new PlayerProcess();
        // Only the presence of each OpenURL line is checked, not their order, so each of the four
        // buttons must log its own address.
        string o = p.Run("tap rateUs\ntap facebook\ntap twitter\ntap google+\nlog", "Main - Screen");
        Assert.Contains("log: OpenURL: https://store.example/apps/pushthebox-free", o);
        Assert.Contains("log: OpenURL: https://social.example/studio-page", o);
        Assert.Contains("log: OpenURL: https://microblog.example/studio", o);
        Assert.Contains("log: OpenURL: https://community.example/studio", o);
    }

    [Fact]
    public void RemoveAdsAsksTheStoreAndTheGameStaysFree()
    {
        using var p = new PlayerProcess();
        string o = p.Run("tap disableAds\nwait 2\nlook\ntap play\nwait 1", "Main - Screen");
        // The purchase is only requested: no loading text appears, play still leads to
        // AnimPembuka, and Logo - Maximize never loads.
        Assert.Contains("log: Billing: purchase ptb_full_premium requested", o);
        Assert.DoesNotContain("loadingText(Clone)", o);
        Assert.Contains("on play(Clone)\nscene: Loading - Screen\nscene: AnimPembuka", o);
        Assert.DoesNotContain("Logo - Maximize", o);
        // A fresh Run of the main screen on the same process still shows disableAds and play at
        // their places, so the request left nothing in the saved data that changes the screen.
        string again = p.Run("look", "Main - Screen");
        Assert.Contains("disableAds (420,300) button", again);
        Assert.Contains("play(Clone) (300,-55)", again);
    }

    // ---- Level select ----

    [Fact]
    public void LevelSelectPagesByPrevNextAndDrag()
    {
        using var p = new PlayerProcess();
        // The drag presses at x 300 and moves to x -200, 500 units left, and the last look expects
        // it to page parentSet to -1024 just as next did.
        string o = p.Run("tap next\nwait 1\nlook\ntap prev\nwait 1\nlook\npress 300 0\nmove -200 0\nrelease\nwait 1\nlook", "InLevelSelect");
        Assert.Contains("parentSet (-1024,0)", Before(o, "on prev(Clone)"));
        // The window from the last prev up to the drag holds the look after prev, where parentSet
        // is back at 0.
        string back = Before(After(o, "on prev(Clone)"), "pointer down at (300,0)");
        Assert.Contains("parentSet (0,0)", back);
        Assert.Contains("parentSet (-1024,0)", After(o, "pointer down at (300,0)"));
    }

    [Fact]
    public void LevelSelectShowsNumbersStarsAndLocks()
    {
        using var p = new PlayerProcess();
        // Three levels unlocked, level 1 played with 2 stars and level 2 with 0; the expected star
        // frame is one less than the count (2 gives frame 1, and 3 and 1 give frames 2 and 0 in
        // ProgressAndSettingsSurviveARestart), a level with 0 stars has no star line, and the
        // regexes anchor on the following boxLevel to prove that.
        p.UnlockLevels(3, new[] { 2, 0 });
        string o = p.Run("look", "InLevelSelect");
        Assert.Matches(@"boxLevel\(Clone\) \(-270,200\) frame 1\s+num\(Clone\) \(-270,200\) frame 0\s+star\(Clone\) \(-270,200\) frame 1\s", o);
        Assert.Matches(@"boxLevel\(Clone\) \(0,200\) frame 1\s+num\(Clone\) \(0,200\) frame 1\s+boxLevel", o);
        Assert.Matches(@"boxLevel\(Clone\) \(270,200\) frame 2\s+num\(Clone\) \(270,200\) frame 2\s", o);
        // The fourth box, at the start of the second row, is the first locked one and expects
        // frame 0.
        Assert.Matches(@"boxLevel\(Clone\) \(-270,40\) frame 0\s+boxLevel", o);
    }

    [Fact]
    public void CategoryIntroShowsUntilClosedAndReturnsAfterAPageChange()
    {
        using var p = new PlayerProcess();
        string o = p.Run("tap next\nwait 1\nlook\ntap btnClose\nwait 0.5\nlook\ntap next\nwait 1\ntap prev\nwait 1\nlook", "InLevelSelect");
        string shown = Before(o, "on btnClose(Clone)");
        // The trailing newline separates the open intro line from the 'tex 1 warehouse behind'
        // line seen once it is closed.
        Assert.Contains("tutorKategori(Clone) (0,0) sprite tex 1 warehouse\n", shown);
        Assert.Contains("btnClose(Clone) (276,162) button", shown);
        string closed = Before(After(o, "on btnClose(Clone)"), "on next(Clone)");
        Assert.Contains("tex 1 warehouse behind", closed);
        // closed starts with the 'on btnClose(Clone)' line itself, so the text up to its first
        // newline is dropped before checking that no close button is left.
        Assert.DoesNotContain("btnClose", closed.Substring(closed.IndexOf('\n')));
        // After paging away with next and back with prev, the intro sprite is shown again in
        // front.
        Assert.Contains("tutorKategori(Clone) (0,0) sprite tex 1 warehouse\n", After(o, "on prev(Clone)"));
    }

    [Fact]
    public void CategoryIntroIsGoneOncePlayedPastTheCategory()
    {
        using var p = new PlayerProcess();
        // Thirteen levels unlocked and twelve played with 0 stars; the second page then shows the
        // category texture only behind, with no close button.
        p.UnlockLevels(13, new int[12]);
        string o = p.Run("tap next\nwait 1\nlook", "InLevelSelect");
        Assert.Contains("tex 1 warehouse behind", o);
        Assert.DoesNotContain("btnClose", o);
    }

    [Fact]
    public void TappingAnUnlockedLevelStartsItAndALockedOneDoesNothing()
    {
        using var p = new PlayerProcess();
        p.UnlockLevels(2, new[] { 1 });
        // With two levels unlocked the box at (270,200) is level 3 and stays at frame 0 with no
        // loading, while (0,200) is level 2 and starts the game.
        string o = p.Run("tap 270 200\nwait 1\nlook\ntap 0 200\nwait 2\nlook", "InLevelSelect");
        string locked = Before(o, "pointer down at (0,200)");
        Assert.DoesNotContain("Loading", locked);
        Assert.Contains("boxLevel(Clone) (270,200) frame 0", locked);
        string started = After(o, "pointer down at (0,200)");
        Assert.Contains("scene: Loading - Screen\nscene: PushTheBox - Game", started);
        // The game scene's two text40 objects, "Level " followed by "2", tie the started level to
        // the tapped box.
        Assert.Matches("text40\\(Clone\\) \\(\\S+\\) \"Level \"\\s+text40\\(Clone\\) \\(\\S+\\) \"2\"", started);
    }

    [Fact]
    public void LevelSelectBackReturnsToTheMainScreen()
    {
        using var p = new PlayerProcess();
        string o = p.Run("tap back\nwait 1\nlook", "InLevelSelect");
        Assert.Contains("scene: Loading - Screen\nscene: Main - Screen", o);
        Assert.Contains("play(Clone)", o);
    }

    [Fact]
    public void FreeVersionShowsTheBuyPanelPastLevel30()
    {
        using var p = new PlayerProcess();
        // Thirty levels unlocked and played; the box at (150,-160) expects frame 3, and tapping it
        // opens the buy panel instead of a level.
        p.UnlockLevels(30, new int[30]);
        string o = p.Run("tap 150 -160\nwait 0.5\nlook\ntap 0 300\nwait 0.5\nlook\ntap 150 -160\nwait 0.5\ntap buyInApp\nwait 2\nlook\ntap 0 250\nwait 0.5\ntap 0 -160\nwait 1", "InLevelSelect");
        string panel = Before(o, "pointer down at (0,300)");
        Assert.Contains("boxLevel(Clone) (150,-160) frame 3", panel);
        Assert.Contains("buyFullVersion(Clone) (0,40) sprite", panel);
        Assert.Contains("buyInApp(Clone) (-150,-150) button", panel);
        Assert.Contains("watchVideo(Clone) (150,-150) button", panel);
        // The window from the tap at (0,300) up to the second tap at (150,-160) proves that tap
        // closed the panel.
        string closed = Before(After(o, "pointer down at (0,300)"), "pointer down at (150,-160)");
        Assert.DoesNotContain("buyFullVersion", closed);
        string bought = After(o, "on buyInApp");
        Assert.Contains("log: Billing: purchase ptb_full_premium requested", bought);
        Assert.Contains("boxLevel(Clone) (150,-160) frame 3", bought);
        Assert.DoesNotContain("loadingText(Clone)", bought);
        // No game scene loads before the final tap at (0,-160), so neither the frame-3 box nor the
        // purchase request started a level; the regex after it proves that tap does.
        Assert.DoesNotContain("PushTheBox - Game", Before(o, "pointer down at (0,-160)"));
        Assert.Contains("on boxLevel(Clone)\nscene: Loading - Screen\nscene: PushTheBox - Game", After(bought, "pointer down at (0,-160)"));
    }

    // ---- Options ----

    [Fact]
    public void MusicAndSoundTogglesAreSavedAndReadBack()
    {
        using var p = new PlayerProcess();
        string o = p.Run("tap music\ntap sound\nwait 1\nlook", "Option - Screen");
        Assert.Contains("music(Clone) (-150,300) frame 2", o);
        Assert.Contains("sound(Clone) (-150,210) frame 2", o);
        // The newline keeps "vol 0" from matching a longer value such as 0.3.
        Assert.Contains("BGM-Main(Clone) vol 0\n", o);
        // The first look of this second Run comes before the music tap, so read shows the off
        // states and muted music loaded from the save.
        o = p.Run("look\ntap music\nwait 1\nlook", "Option - Screen");
        string read = Before(o, "on music(Clone)");
        Assert.Contains("music(Clone) (-150,300) frame 2", read);
        Assert.Contains("sound(Clone) (-150,210) frame 2", read);
        Assert.Contains("BGM-Main(Clone) vol 0\n", read);
        // Turning music back on expects frame 0 and the music at volume 0.3.
        string on = After(o, "on music(Clone)");
        Assert.Contains("music(Clone) (-150,300) frame 0", on);
        Assert.Contains("BGM-Main(Clone) vol 0.3", on);
    }

    [Fact]
    public void VolumeSlidersSetTheVolumesAndAreSaved()
    {
        using var p = new PlayerProcess();
        // slideBar#1 is the music row at y 300 and slideBar#2 the sound row at y 210; each is
        // pressed, dragged to a new x and released.
        string o = p.Run("press slideBar#1\nmove 135 300\nrelease\npress slideBar#2\nmove -30 210\nrelease\nlook", "Option - Screen");
        Assert.Contains("BGM-Main(Clone) vol 0.45", o);
        o = p.Run("look", "Option - Screen");
        Assert.Contains("BGM-Main(Clone) vol 0.45", o);
        // The saved slider values fit a linear track 300 units wide centred on the bar at x 60:
        // (135 − (−90)) / 300 = 0.75 and (−30 − (−90)) / 300 = 0.2.
        Assert.Contains("slideBar(Clone) (60,300) slider 0.75", o);
        Assert.Contains("slideBar(Clone) (60,210) slider 0.2", o);
    }

    [Fact]
    public void CreditLoopsUntilATapReturnsToOptions()
    {
        using var p = new PlayerProcess();
        // After 1 second the credit panel is bringing in #1, and by 25 seconds later it is at #3;
        // a tap then reloads the options through Loading - Screen.
        string o = p.Run("tap credit\nwait 1\nlook\nwait 25\nlook\ntap 0 0\nwait 1", "Option - Screen");
        Assert.Contains("creditPanel (0,0) panel bringing in #1", o);
        Assert.Contains("creditPanel (0,0) panel bringing in #3", o);
        Assert.Contains("scene: Loading - Screen\nscene: Option - Screen", After(o, "pointer down at (0,0)"));
    }

    [Fact]
    public void AchievementListLightsEarnedOnesAndClearsTheBadge()
    {
        using var p = new PlayerProcess();
        // The third argument edits the seeded save data: it marks the first achievement as earned
        // and sets the new_ach flag that makes the gotNew badge show on the options screen.
        p.UnlockLevels(2, new[] { 1 }, data =>
        {
            data.Element("dataAchievement").Element("achieve").Elements().First().Value = "true";
            data.Element("dataAllLevel").Element("new_ach").Value = "true";
        });
        string o = p.Run("look\ntap achievement\nwait 1\nlook\ntap back\nwait 1\nlook", "Option - Screen");
        Assert.Contains("gotNew(Clone) (170,130) button", Before(o, "on achievement(Clone)"));
        string list = Before(After(o, "on achievement(Clone)"), "on back(Clone)");
        Assert.Contains("Achievement25 (", list);
        // An earned achievement's icon expects the frame of its own number (1 here, 7 and 5 in
        // later tests) and an unearned one frame 0.
        Assert.Matches(@"Achievement1 \(0,90\) button\s+icon \(-330,90\) frame 1\s", list);
        Assert.Matches(@"Achievement2 \(0,-10\) button\s+icon \(-330,-10\) frame 0\s", list);
        string back = After(o, "on back(Clone)");
        Assert.Contains("scene: Option - Screen", back);
        // Opening the list clears the flag, so the options screen it returns to has no gotNew
        // badge.
        Assert.DoesNotContain("gotNew", back);
    }

    [Fact]
    public void ResetDragWipesProgressAndReturnsToOptions()
    {
        using var p = new PlayerProcess();
        // Five levels unlocked, four played with 3, 2, 1 and 1 stars, so the reset has progress to
        // wipe.
        p.UnlockLevels(5, new[] { 3, 2, 1, 1 });
        // The Swine is dragged along y -150 through x -192, -64 and 64, with a look before
        // release; the later scene command opens the level select to check the wiped progress.
        string o = p.Run("tap reset\nwait 1\npress Swine\nmove -192 -150\nmove -64 -150\nmove 64 -150\nlook\nrelease\nwait 1\nlook\nwait 3\nscene InLevelSelect\nwait 1\nlook", "Option - Screen");
        // dragged ends before the last look showing the Swine at x -207, so it holds the look
        // taken mid-drag, where the line under x 64 is lit at frame 1.
        string dragged = Before(o, "Swine(Clone) (-207");
        Assert.Contains("optionLine3 (64,-150) sprite frame 1", dragged);
        Assert.Contains("anim jalan tween", o);
        Assert.Contains("scene: Loading - Screen\nscene: Option - Screen", o);
        string select = After(o, "scene: InLevelSelect");
        // After the reset level 1 expects frame 2 like an unlocked unplayed level, level 2 frame 0
        // right after it, and no star line anywhere.
        Assert.Matches(@"boxLevel\(Clone\) \(-270,200\) frame 2\s+num\(Clone\) \(-270,200\) frame 0\s+boxLevel\(Clone\) \(0,200\) frame 0\s", select);
        Assert.DoesNotContain("star(Clone)", select);
    }

    [Fact]
    public void ResetKeepsProgressWhenTheDragStopsShortOrBackIsTapped()
    {
        using var p = new PlayerProcess();
        // Three levels unlocked and two played, so level 3 shows at frame 2 in the level select as
        // long as the progress is kept.
        p.UnlockLevels(3, new[] { 2, 2 });
        string o = p.Run("tap reset\nwait 1\npress Swine\nmove -192 -150\nrelease\nwait 2\nlook\ntap back\nwait 1\nscene InLevelSelect\nwait 1\nlook", "Option - Screen");
        string stopped = Before(o, "on back(Clone)");
        // Released at x -192, the drag falls short: the Swine expects (-325,-150) frame 0 and no
        // option line is shown.
        Assert.Contains("Swine(Clone) (-325,-150) frame 0", stopped);
        Assert.DoesNotContain("optionLine", stopped);
        Assert.Contains("scene: Option - Screen", After(o, "on back(Clone)"));
        Assert.Matches(@"boxLevel\(Clone\) \(270,200\) frame 2\s+num", After(o, "scene: InLevelSelect"));
    }

    [Fact]
    public void RestoreShowsThePopupWhoseCloseClearsTheBlur()
    {
        using var p = new PlayerProcess();
        string o = p.Run("tap restore\nwait 0.5\nlook\npopup\nwait 0.5\nlook", "Option - Screen");
        // The popup command closes the open popup; before that the look expects the popup, a
        // half-transparent blur and timeScale 0.
        string open = Before(o, "popup closed");
        Assert.Contains("AndroidPopUp (0,0) popup \"Title: Description\" [OK]", open);
        Assert.Contains("blur(Clone) (0,0) alpha 0.5", open);
        Assert.Contains("timeScale 0", open);
        string closed = After(o, "popup closed");
        Assert.DoesNotContain("blur(Clone)", closed);
        // After closing, neither the blur nor any timeScale line is left, and the restore button
        // is shown again.
        Assert.DoesNotContain("timeScale", closed);
        Assert.Contains("restore (400,-200) button", closed);
    }

    [Fact]
    public void OptionsBackReturnsToTheMainScreen()
    {
        using var p = new PlayerProcess();
        string o = p.Run("tap back\nwait 1\nlook", "Option - Screen");
        Assert.Contains("scene: Loading - Screen\nscene: Main - Screen", o);
        Assert.Contains("play(Clone)", o);
    }

    // ---- Exit dialog ----

    [Fact]
    public void EscapeAsksAndNoResumes()
    {
        using var p = new PlayerProcess();
        // Escape opens the exit dialog on the options screen too, not only the main screen.
        string o = p.Run("key Escape\nwait 0.5\nlook\ntap no\nwait 0.5\nlook", "Option - Screen");
        string asked = Before(o, "on no(Clone)");
        Assert.Contains("timeScale 0", asked);
        Assert.Contains("blurObj (0,0) alpha 0.7", asked);
        Assert.Contains("text40(Clone) (0,0) \"Are you sure want to exit the game?\"", asked);
        Assert.Contains("yes(Clone) (-120,-60)", asked);
        // After no, the look has no timeScale, no blurObj and no question text.
        string resumed = After(o, "on no(Clone)");
        Assert.DoesNotContain("timeScale", resumed);
        Assert.DoesNotContain("blurObj", resumed);
        Assert.DoesNotContain("Are you sure", resumed);
    }

    [Fact]
    public void EscapeThenYesQuits()
    {
        using var p = new PlayerProcess();
        string o = p.Run("key Escape\ntap yes\nlook", "Main - Screen");
        // After yes the player quits, and the look shows no main-screen objects.
        Assert.Contains("Player: quit", After(o, "on yes(Clone)"));
        Assert.DoesNotContain("play(Clone)", After(o, "on yes(Clone)"));
    }

    [Fact]
    public void PlayingThirtyMinutesEarnsThatAchievement()
    {
        using var p = new PlayerProcess();
        // 1800 seconds is thirty minutes of play; the list is then dragged 400 units up so
        // Achievement6 and Achievement7 are in the look.
        string o = p.Run("wait 1800\ntap achievement\nwait 1\npress 0 0\nmove 0 400\nrelease\nlook", "Option - Screen");
        Assert.Matches(@"Achievement7 \(\S+\) button\s+icon \(\S+\) frame 7\s", o);
        Assert.Matches(@"Achievement6 \(\S+\) button\s+icon \(\S+\) frame 0\s", o);
    }

    // ---- Progress and settings ----

    [Fact]
    public void ProgressAndSettingsSurviveARestart()
    {
        using var p = new PlayerProcess();
        // ElementAt(4) is the fifth achievement, so the later look expects Achievement5 lit at
        // frame 5.
        p.UnlockLevels(3, new[] { 3, 1 }, data => data.Element("dataAchievement").Element("achieve").Elements().ElementAt(4).Value = "true");
        // The first Run turns sound off and plays level 3 from the level select; the second Run
        // starts the player again from the saved data.
        p.Run("tap sound\nwait 1\nscene InLevelSelect\nwait 1\ntap 270 200\nwait 2", "Option - Screen");
        string o = p.Run("look\nscene InLevelSelect\nwait 1\nlook\nscene Achievement - Screen\nwait 1\npress 0 0\nmove 0 200\nrelease\nlook", "Option - Screen");
        Assert.Contains("sound(Clone) (-150,210) frame 2", o);
        string select = After(Before(o, "scene: Achievement - Screen"), "scene: InLevelSelect");
        Assert.Matches(@"\(-270,200\) frame 1\s+num\(Clone\) \(-270,200\) frame 0\s+star\(Clone\) \(-270,200\) frame 2\s", select);
        Assert.Matches(@"\(0,200\) frame 1\s+num\(Clone\) \(0,200\) frame 1\s+star\(Clone\) \(0,200\) frame 0\s", select);
        // Level 3, played in the first Run, expects frame 1 like the other played levels, and
        // level 4 expects frame 2.
        Assert.Matches(@"\(270,200\) frame 1\s+num\(Clone\) \(270,200\) frame 2\s", select);
        Assert.Matches(@"\(-270,40\) frame 2\s+num", select);
        Assert.Matches(@"Achievement5 \(\S+\) button\s+icon \(\S+\) frame 5\s", After(o, "scene: Achievement - Screen"));
        // The save file itself is read from the player's data folder to check that level 1 kept
        // its 3 stars.
        string file = File.ReadAllText(Path.Combine(p.DataDir, "GameDataPTB.txt"));
        Assert.Contains("<level>1</level><star>3</star><score>4500</score>", file);
    }
}

// The public helpers no scene calls, driven in-process on the engine.
[Collection("EngineHost")]
public class MenuTestsOfHelpers
{
    [Fact]
    public void CustomCursorDrawsTheCursorUntilHidden()
    {
        // EngineHost.Reset starts each helper test from a fresh engine, since the collection
        // shares one engine host.
        EngineHost.Reset();
        new GameObject("cursor").AddComponent<CustomCursor>();
        EngineHost.Run(0.2f);
        Input.SetMouse(new Vector3(100, 700, 0), false);
        CustomCursor.SetCurrentCursor(0);
        EngineHost.Frame();
        Assert.False(Cursor.visible);
        // The expected y 68 is 768 − 700, the mouse y measured from the bottom turned into a GUI
        // position from the top of a 768-high screen, the same height as the text area in the next
        // test.
        Assert.Contains("texture cursor2.png at (100,68 40x40)", GUI.Drawn);
        CustomCursor.HideCursor(true);
        EngineHost.Frame();
        // The no-argument HideCursor reads back the hidden state that HideCursor(true) set.
        Assert.True(CustomCursor.HideCursor());
        Assert.DoesNotContain(GUI.Drawn, d => d.StartsWith("texture"));
        // The hidden flag and Cursor.visible are static, so both are reset for the tests that run
        // after this one.
        CustomCursor.HideCursor(false);
        Cursor.visible = true;
    }

    [Fact]
    public void DebugLogAdvCollectsTheLastLinesAndShowsThemWhenNotHidden()
    {
        EngineHost.Reset();
        DebugLogAdv log = DebugLogAdv.Instance;
        // Init(2) keeps the last two log lines; after three messages "first" is gone and only
        // "second" and "third" are drawn, each with its log type.
        log.Init(2);
        EngineHost.Frame();
        // Before any message the hidden log draws only its Show button, 80x20 at x 924, which ends
        // 20 units short of a 1024-wide screen.
        Assert.Contains("button \"Show\" at (924,10 80x20)", GUI.Drawn);
        Debug.Log("first");
        Debug.Log("second");
        Debug.LogWarning("third");
        log.hide(false);
        EngineHost.Frame();
        Assert.Contains("text area \"\\n [Log] : second\\n [Warning] : third\" at (0,0 341x768)", GUI.Drawn);
        // output holds the text of the last message logged, not the joined lines.
        Assert.Equal("third", log.output);
        log.hide(true);
        EngineHost.Frame();
        Assert.DoesNotContain(GUI.Drawn, d => d.StartsWith("text area"));
        // The object behind Instance is destroyed so it does not stay in the shared engine for
        // later tests.
        UnityEngine.Object.DestroyImmediate(log.gameObject);
    }
}
