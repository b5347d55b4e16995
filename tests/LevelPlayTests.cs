/*
 * Plays shipped levels in the game scene through a PlayerProcess and reads board, animation,
 * sound, camera, score and level-select state from the text of looks. Level builds a Player that
 * opens a chosen level, with a number of levels unlocked, through the PTB_LEVEL variable; Looks
 * and Keys come in by static import. Here Looks is read in script order, so looks[0] is the first
 * look. Tests that call Run twice on one Player depend on what the first run left, such as an
 * instruction level already played.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using static PlayerProcess;

// Playing a level (issue 4): the shipped levels started as PTB_LEVEL, played through the Player.
public class LevelPlayTests
{
    // A Player whose game scene starts at `level`, with levels up to `unlocked` open.
    static PlayerProcess Level(int level, int unlocked = 23)
    {
        var p = new PlayerProcess();
        p.UnlockLevels(unlocked);
        // A later change to Env, as in the unlock test, takes effect on the next Run of the same
        // Player.
        p.Env["PTB_LEVEL"] = level.ToString();
        return p;
    }

    const string Game = "PushTheBox - Game";

    [Fact]
    public void LevelLoadsItsBoardLabelAndPieces()
    {
        // Level 2 starts with the swine at column 0, row 2, a wooden box at column 2, and the door
        // right of row 1.
        using var p = Level(2);
        string o = p.Run("wait 2\nlook", Game);
        Assert.Contains("text40(Clone) (-460,355) \"Level \"", o);
        Assert.Contains("text40(Clone) (-355,355) \"2\"", o);
        Assert.Contains("background(Clone) (0,0) sprite tex latar_kecil-kayu-lantai", o);
        Assert.Contains("swine (-383,1) frame 0", o);
        Assert.Contains("box_wood(Clone) (-127,1)", o);
        Assert.Contains("door (470,129)", o);
    }

    [Fact]
    public void FirstPlayOfAnInstructionLevelShowsItsPicturesTappedThrough()
    {
        // With only level 1 unlocked this is its first play, so pictures replace the label. Two
        // taps go from the first picture to the second and then to the board.
        using var p = Level(1, 1);
        string[] looks = Looks(p.Run("wait 2\nlook\ntap instruction-but\nwait 2\nlook\ntap instruction-but\nwait 3\nlook", Game));
        Assert.Contains("instruction-pic (0,0) sprite tex instruction01pc", looks[0]);
        Assert.DoesNotContain("\"Level \"", looks[0]);
        Assert.Contains("tex instruction02", looks[1]);
        Assert.DoesNotContain("instruction-pic", looks[2]);
        Assert.Contains("text40(Clone) (-355,355) \"1\"", looks[2]);
        Assert.Contains("swine (-383,1)", looks[2]);
        // Played once: no pictures the next time.
        string again = p.Run("wait 2\nlook", Game);
        Assert.DoesNotContain("instruction-pic", again);
        Assert.Contains("swine (-383,1)", again);
    }

    [Fact]
    public void ArrowKeysMoveTheSwineUntilTheBoardEdgeOrAWall()
    {
        // Level 19: the swine at (0,2) on the left edge, a small wall inside between (2,2) and (3,2).
        using var p = Level(19);
        // L at the left edge leaves the swine at (-383,1). R moves it to (-255,1), and R3 gets
        // only one cell further, to (-127,1), against the inner wall.
        string[] looks = Looks(p.Run("wait 2\n" + Keys("L") + "look\n" + Keys("R") + "look\n" + Keys("R3") + "look", Game));
        Assert.Contains("swine (-383,1)", looks[0]);
        Assert.Contains("swine (-255,1)", looks[1]);
        Assert.Contains("swine (-127,1)", looks[2]);
    }

    [Fact]
    public void DrawnPathIsWalkedCellByCellPushingTheBox()
    {
        using var p = Level(2);
        // A diagonal step is refused: the swine stays put.
        string[] looks = Looks(p.Run("wait 2\npress swine\nmove -255 129\nrelease\nwait 3\nlook\n"
            + "press swine\nmove -255 1\nmove -127 1\nlook\nrelease\nwait 3\nlook", Game));
        // The diagonal drag to (-255,129) leaves the swine still. looks[1], taken before release,
        // shows line pieces 64 from each cell centre with the swine not yet moving. looks[2] shows
        // the walk done, the box pushed from (-127,1) to (1,1), and the lines gone.
        Assert.Contains("swine (-383,1)", looks[0]);
        Assert.Contains("line(Clone) (-319,1)", looks[1]);
        Assert.Contains("line(Clone) (-191,1)", looks[1]);
        Assert.Contains("swine (-383,1)", looks[1]);
        Assert.Contains("swine (-127,1)", looks[2]);
        Assert.Contains("box_wood(Clone) (1,1)", looks[2]);
        Assert.DoesNotContain("line(Clone)", looks[2]);
    }

    [Fact]
    public void PathBrokenByAnIronBoxStopsTheSwineAndIsErased()
    {
        // Level 3: the iron box at (2,2) cannot be pushed without the glove.
        using var p = Level(3);
        // The path runs right across four cells, but the swine stops at (-255,1) in front of the
        // iron box and the whole line is removed.
        string o = p.Run("wait 2\npress swine\nmove -255 1\nmove -127 1\nmove 1 1\nmove 129 1\nrelease\nwait 4\nlook", Game);
        Assert.Contains("swine (-255,1)", o);
        Assert.Contains("box_iron(Clone) (-127,1)", o);
        Assert.DoesNotContain("line(Clone)", o);
    }

    [Fact]
    public void SwineIdlesFiveSecondsAfterItsLastStep()
    {
        using var p = Level(2);
        // Looks at 4.5 and 5.8 seconds after one step bracket the five seconds: there is no idle
        // animation before and both animation and sound after.
        string[] looks = Looks(p.Run("wait 2\nkey RightArrow\nwait 4.5\nlook\nwait 1.3\nlook", Game));
        Assert.DoesNotContain("anim diam", looks[0]);
        Assert.Contains("anim diam", looks[1]);
        Assert.Contains("\u266a diam", looks[1]);
    }

    [Fact]
    public void ClosedDoorOpensOnlyByItsLever()
    {
        // Level 23: closed door on the right wall at (6,2), its lever on the top border over (3,0).
        using var p = Level(23);
        // With the door closed, seven steps right stop at (385,1), the cell before it, and no win
        // text appears.
        string shut = p.Run("wait 2\nlook\n" + Keys("R7") + "wait 3\nlook", Game);
        Assert.Contains("door (470,1) frame 1", Looks(shut)[0]);
        Assert.Contains("swine (385,1)", Looks(shut)[1]);
        Assert.DoesNotContain("textClear-score", shut);

        // The new run restarts the level: U2 R3 U reaches the lever at (1,321), which opens the
        // door, and D2 R4 walks out for the win.
        string[] looks = Looks(p.Run("wait 2\n" + Keys("U2 R3 U") + "look\n" + Keys("D2 R4") + "wait 3\nlook", Game));
        Assert.Contains("door (470,1) frame 0", looks[0]);
        Assert.Contains("doorLever (1,321) frame 1", looks[0]);
        Assert.Contains("textClear-score(Clone)", looks[1]);
    }

    [Fact]
    public void WalkingOutThroughTheDoorWinsWithScoreStarsAndNextLevel()
    {
        // Level 13: walking right frees the trapped swine at (3,2) and leaves by the door at (6,2).
        using var p = Level(13);
        // The picture is tapped away first. R7 walks out by the door, and next-score opens level
        // 14.
        string o = p.Run("wait 2\ntap instruction-but\nwait 3\n" + Keys("R7") + "wait 6\nlook\ntap next-score\nwait 3\nlook", Game);
        string[] looks = Looks(o);
        // Indexed from the end: the second-to-last look is the win, the last is level 14.
        string won = looks[looks.Length - 2];
        Assert.Contains("textClear-score(Clone) (0,250)", won);
        Assert.Contains("text70(Clone) (-75,20) \"4000\"", won);
        Assert.Single(Regex.Matches(won, "star-score"));
        Assert.Contains("highScore(Clone)", won);
        Assert.Contains("replay-score(Clone)", won);
        Assert.Contains("selectLevelBut(Clone)", won);
        // Next: level 14, a first play, shows its instruction picture.
        Assert.Contains("instruction-pic", looks[looks.Length - 1]);
        Assert.DoesNotContain("textClear-score", looks[looks.Length - 1]);
    }

    [Fact]
    public void ReplayWithoutABetterScoreShowsNoHighScore()
    {
        using var p = Level(2);
        // The same keys win level 2 twice for 3000. The first win shows a high score. The second,
        // after replay-score restarts at label 2, has none but shows next.
        string win = "wait 2\n" + Keys("R2 U R5") + "wait 6\nlook\n";
        string[] looks = Looks(p.Run(win + "tap replay-score\nwait 1\nlook\n" + win, Game));
        Assert.Contains("text70(Clone) (-75,20) \"3000\"", looks[0]);
        Assert.Contains("highScore(Clone)", looks[0]);
        Assert.Contains("text40(Clone) (-355,355) \"2\"", looks[1]);
        Assert.Contains("text70(Clone) (-75,20) \"3000\"", looks[2]);
        Assert.DoesNotContain("highScore", looks[2]);
        Assert.Contains("next-score(Clone)", looks[2]);
    }

    [Fact]
    public void LosingShowsItsTextWithReplayAndSelectLevel()
    {
        // Level 8: straight into the fire at (3,2); lost twice, left once by each button.
        using var p = Level(8);
        // Three looks in order: the first loss, level 8 restarted by replay-score, and the second
        // loss. The output after the selectLevelBut tap must reach the level select.
        string lose = "wait 2\n" + Keys("R3") + "wait 4\nlook\n";
        string o = p.Run(lose + "tap replay-score\nwait 3\nlook\n" + lose + "tap selectLevelBut\nwait 3\nlook", Game);
        string lost = Looks(o)[0];
        Assert.Contains("textlose-score(Clone)", lost);
        Assert.Contains("replay-score(Clone)", lost);
        Assert.Contains("selectLevelBut(Clone)", lost);
        Assert.DoesNotContain("next-score", lost);
        Assert.DoesNotContain("textClear-score", lost);
        Assert.Contains("text40(Clone) (-355,355) \"8\"", Looks(o)[1]);
        Assert.Contains("textlose-score(Clone)", Looks(o)[2]);
        Assert.Contains("scene: InLevelSelect", o.Substring(o.IndexOf("on selectLevelBut", StringComparison.Ordinal)));
    }

    [Fact]
    public void NextAfterLevel25StartsLevel26OnItsBoardAndItCanBeWon()
    {
        using var p = Level(25, 25);
        // R2 D R5 wins level 25. next-score must open level 26 with its swine and door, and R7
        // along row 2 wins it.
        string o = p.Run("wait 2\n" + Keys("R2 D R5") + "wait 6\ntap next-score\nwait 3\nlook\n" + Keys("R7") + "wait 6\nlook", Game);
        string[] looks = Looks(o);
        Assert.Contains("text40(Clone) (-355,355) \"26\"", looks[0]);
        Assert.Contains("swine (-383,1)", looks[0]);
        Assert.Contains("door (470,1)", looks[0]);
        Assert.Contains("textClear-score(Clone)", looks[1]);
        Assert.DoesNotContain("Exception", o);
    }

    [Fact]
    public void StartingTheLastOpenLevelUnlocksTheNextButNotPast30InTheFreeVersion()
    {
        // Level 29 opened with 29 unlocked; the menu then shows level 29 in frame 1 and level 30
        // in frame 2.
        using var p = Level(29, 29);
        string open = p.Run("wait 2\ntap menuBut\nwait 3\nlook", Game);
        Assert.Contains("scene: InLevelSelect", open);
        // Set 13-36, five a row: level 29 played, 30 open.
        Assert.Contains("boxLevel(Clone) (-150,-160) frame 1", open);
        Assert.Contains("boxLevel(Clone) (0,-160) frame 2", open);

        // Starting level 30 on the same Player moves it to frame 1 but leaves level 31 in frame 3.
        p.Env["PTB_LEVEL"] = "30";
        string capped = p.Run("wait 2\ntap menuBut\nwait 3\nlook", Game);
        Assert.Contains("boxLevel(Clone) (0,-160) frame 1", capped);
        Assert.Contains("boxLevel(Clone) (150,-160) frame 3", capped);
    }

    [Fact]
    public void FinishingLevel100WithEveryLevelClearedShowsTheEnding()
    {
        using var p = Level(100, 100);
        // The full version (set by the test alone) and levels 1..99 scored.
        p.FullVersion();
        string file = Path.Combine(p.DataDir, "GameDataPTB.txt");
        // Every score of 0 in the game data becomes 3000 before level 100 is played.
        File.WriteAllText(file, File.ReadAllText(file).Replace("<score>0</score>", "<score>3000</score>"));
        // After the win and twelve seconds of ending, a tap at (0,0) must land on blur2 and lead
        // to the level select.
        string o = p.Run("wait 2\n" + Keys("R7") + "wait 12\nlook\ntap 0 0\nwait 3\nlook", Game);
        string[] looks = Looks(o);
        Assert.Contains("ending(Clone) (0,385) sprite", looks[0]);
        Assert.Contains("\u266a BGM-Main(Clone)", looks[0]);
        Assert.Contains("scene: InLevelSelect", o.Substring(o.IndexOf("pointer down at (0,0) on blur2", StringComparison.Ordinal)));
    }

    [Fact]
    public void CameraFollowsTheSwineOnA10x8BoardAndZoomShowsItWhole()
    {
        // Level 18: 10x8 board, the swine at (0,3); the door on the right wall is off-screen until zoomed out.
        using var p = Level(18);
        // Six looks: after the picture, after R4, while zoomBut is held, after its release, while
        // Z is held, and after Z goes up.
        string o = p.Run("wait 2\ntap instruction-but\nwait 3\nlook\n" + Keys("R4")
            + "look\npress zoomBut\nwait 0.5\nlook\nrelease\nwait 0.3\nlook\nhold Z\nwait 0.3\nlook\nup Z\nwait 0.3\nlook", Game);
        string[] looks = Looks(o);
        // At the start the camera centres at (-192,66) with the door at (661,66) off-screen. Each
        // zoom puts the camera at (0,0) with size 576 and the door on screen, and each release
        // returns the camera to (-64,66).
        Assert.Contains("Main Camera (-192,66) [Camera, Camera_script]\n", looks[0]);
        Assert.Contains("swine's shadow2", looks[0]);
        Assert.Contains("door (661,66) frame 2 rot 270 off-screen", looks[0]);
        // It follows the walk a frame behind.
        Assert.Matches("Main Camera \\(-[67]\\d,66\\) \\[Camera, Camera_script\\]\n", looks[1]);
        Assert.Contains("Main Camera (0,0) [Camera, Camera_script] size 576", looks[2]);
        Assert.Contains("door (661,66) frame 2 rot 270\n", looks[2]);
        Assert.Contains("Main Camera (-64,66) [Camera, Camera_script]\n", looks[3]);
        Assert.Contains("Main Camera (0,0) [Camera, Camera_script] size 576", looks[4]);
        Assert.Contains("Main Camera (-64,66) [Camera, Camera_script]\n", looks[5]);
    }

    [Fact]
    public void RefreshRestartsTheLevelAndMenuGoesToTheLevelSelect()
    {
        using var p = Level(2);
        // R2 pushes the box from (-127,1) to (1,1). refreshBut must put both back, and the output
        // after menuBut must reach the level select.
        string o = p.Run("wait 2\n" + Keys("R2") + "look\ntap refreshBut\nwait 2\nlook\ntap menuBut\nwait 3\nlook", Game);
        string[] looks = Looks(o);
        Assert.Contains("swine (-127,1)", looks[0]);
        Assert.Contains("box_wood(Clone) (1,1)", looks[0]);
        Assert.Contains("swine (-383,1)", looks[1]);
        Assert.Contains("box_wood(Clone) (-127,1)", looks[1]);
        Assert.Contains("scene: InLevelSelect", o.Substring(o.IndexOf("on menuBut", StringComparison.Ordinal)));
    }

    [Fact]
    public void GameMusicPlaysAndSoundEffectsPauseAndResume()
    {
        using var p = Level(2);
        // Playing, game music runs at 0.25 with the step sound and no menu music. Escape sets
        // timeScale 0 and stops the step sound, and tapping no brings it back.
        string[] looks = Looks(p.Run("wait 2\nkey RightArrow\nlook\nkey Escape\nlook\ntap no\nlook", Game));
        Assert.Contains("\u266a BGM-Game(Clone) vol 0.25", looks[0]);
        Assert.DoesNotContain("\u266a BGM-Main", looks[0]);
        Assert.Contains("\u266a jalan", looks[0]);
        Assert.Contains("timeScale 0", looks[1]);
        Assert.DoesNotContain("\u266a jalan", looks[1]);
        Assert.Contains("\u266a jalan", looks[2]);
    }

    [Fact]
    public void AchievementsEarnedInPlayAreSaved()
    {
        // Level 1 won with one drag and no hostage: "Meet Oin - Oink", "One drag", "Left behind".
        using var p = Level(1, 1);
        // Both pictures are tapped through, then one drag takes the swine along row 2 to the door
        // at (470,1).
        string won = p.Run("wait 2\ntap instruction-but\nwait 2\ntap instruction-but\nwait 3\n"
            + "press swine\nmove 383 1\nmove 470 1\nrelease\nwait 12\nlook", Game);
        Assert.Contains("textAchievement-score(Clone)", won);
        // A second run starts the achievement screen by name. Achievements 1, 9 and 18 must show
        // an icon frame equal to their number, and Achievement2 frame 0.
        string list = p.Run("wait 1\nlook all", "Achievement - Screen");
        foreach (int i in new[] { 1, 9, 18 })
        {
            Assert.Matches("Achievement" + i + " .*\n\\s+icon \\S+ frame " + i + " ", list);
        }
        Assert.Matches("Achievement2 .*\n\\s+icon \\S+ frame 0 ", list);
    }
}
