/*
 * Drives the level editor scene through a PlayerProcess and checks it in two ways: against the
 * text of `look` commands and against the level file it saves. Each test starts a full-version
 * Player and sends a script of press, move, release, tap, key and wait commands. It then matches
 * the listed objects, positions, frames and rotations against board coordinates. Run returns the
 * looks newest first, so looks[0] is the last look in the script. Several tests call Run twice on
 * one PlayerProcess and edit the level file in DataDir between the calls, so the second run opens
 * the edited data.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

// Level editor (issue 6, jobs E1-E14): "PushTheBox - LevelEditor" started by name, driven through the Player.
// 7x5 board: cell (row i, column j) at (-383 + 128j, 257 - 128i); the ring of slots lies one cell outside it.
public class EditorTests
{
    /// <summary>
    /// Passed to every Run as the scene the Player starts in; the free-version test also asks for
    /// it by name with a scene command.
    /// </summary>
    const string Scene = "PushTheBox - LevelEditor";

    // The editor comes with the full version.
    static PlayerProcess Paid()
    {
        var p = new PlayerProcess();
        // Set before any Run; without it the Player refuses the editor scene, as the first test
        // checks.
        p.FullVersion();
        return p;
    }

    // The `look`s of one editor run, the last first; the board's blur is gone after the first second.
    static string[] Run(PlayerProcess p, string commands)
    {
        // The leading wait 1 lets the blur clear before the script's first command, so the first
        // drop lands on the board. Any exception text anywhere in the output fails the test,
        // whatever the looks show.
        string o = p.Run("wait 1\n" + commands, Scene);
        Assert.DoesNotContain("Exception", o);
        // Reversed so index 0 is the last look: with three looks in a script, the first of them is
        // looks[2].
        return PlayerProcess.Looks(o).Reverse().ToArray();
    }

    /// <summary>
    /// Appends one look and returns it, so the result describes the board after every command in
    /// the script.
    /// </summary>
    static string Look(PlayerProcess p, string commands)
    {
        return Run(p, commands + "\nlook")[0];
    }

    // Drag a palette piece (or the swine, door, a lever) to a point and let go.
    static string Drop(string piece, int x, int y)
    {
        // Each drop is three commands ending in a newline, so drops can be joined directly. The
        // target point is in world coordinates, and the editor snaps it.
        return "press " + piece + "\nmove " + x + " " + y + "\nrelease\n";
    }

    static XElement SavedLevel(PlayerProcess p, int level = 1)
    {
        // Reads the level database from the Player's data directory as XML. Single then throws if
        // the requested levelGame is absent or stored twice.
        XElement db = XDocument.Load(Path.Combine(p.DataDir, "SoalPTBdb.txt")).Root;
        return db.Element("dataLevel").Elements("LevelDetail").Single(l => (int)l.Element("levelGame") == level);
    }

    static int[] Mapping(XElement level)
    {
        // One int per board cell; the save test reads it as row*7+column on the 7x5 board, so cell
        // (row 2, column 1) is index 15.
        return level.Element("mapping").Elements("int").Select(e => (int)e).ToArray();
    }

    // In the free version the Player starts the game instead, and no level past 30 opens.
    [Fact]
    public void TheFreeVersionGetsNoEditorAndBox31StaysLocked()
    {
        using var p = new PlayerProcess();
        // After the wait, a scene command asks for the editor by name once more, on top of the
        // start by name.
        string o = p.Run("wait 20\nscene " + Scene + "\nwait 1\nlook", Scene);
        // Splitting on the message and subtracting one counts its occurrences: exactly two
        // refusals are expected, and the main screen opens instead.
        Assert.Equal(2, o.Split("Player: the level editor comes with the full version\n").Length - 1);
        Assert.DoesNotContain("scene: " + Scene, o);
        Assert.Contains("scene: Main - Screen", o);
        // A second run, on the level select, taps next and expects the box at (150,-160), taken as
        // level 31, in frame 3.
        string select = p.Run("tap next\nwait 2\nlook", "InLevelSelect");
        Assert.Contains("boxLevel(Clone) (150,-160) frame 3", select);
    }

    // ---- E1 place ----

    [Fact]
    public void PalettePieceSnapsToAFreeCellAndIsRemovedOffTheBoardOrOnATakenCell()
    {
        using var p = Paid();
        // Worked snap: fire at (-240,140) is nearest column 1 ((-240+383)/128 ≈ 1.1) and row 1
        // ((257-140)/128 ≈ 0.9), so it lands at (-255,129). The trap at (600,600) is off the
        // board, and the box at (-250,120) falls on the fire's cell, so neither remains.
        string o = Look(p, Drop("fire", -240, 140) + Drop("trap", 600, 600) + Drop("box_wood", -250, 120));
        Assert.Contains("  fire(Clone) (-255,129) frame 0\n", o);
        Assert.DoesNotContain("trap(Clone)", o);
        Assert.DoesNotContain("box_wood(Clone)", o);
    }

    [Fact]
    public void WallsGoOnTheBorderFacingInBigOnesTakeTheInnerCellSmallOnesInsideNeedAWall()
    {
        using var p = Paid();
        // Drops in order: a big wall on the top row of column 1, a box on the cell below it, a big
        // wall in the middle, a small wall on the left edge of row 2, and small walls inside at
        // (-255,1) and (129,-127).
        string o = Look(p, Drop("wall_big", -255, 257) + Drop("box_wood", -255, 129) + Drop("wall_big", 1, 1)
            + Drop("wall_small", -383, 1) + Drop("wall_small", -255, 1) + Drop("wall_small", 129, -127));
        // The big wall moves 32 in from (-255,257) and turns 270. The box on (-255,129) and the
        // central big wall are both expected gone, leaving one big wall.
        Assert.Contains("  wall_big(Clone) (-255,225) frame 0 rot 270\n", o);
        // The edge small wall sits 32 outside its cell at (-383,1). The inner one at (-255,1)
        // stays, moved 32 up and turned, while the one at (129,-127) goes, leaving two.
        Assert.Contains("  wall_small(Clone) (-415,1) frame 0\n", o);
        Assert.Contains("  wall_small(Clone) (-255,33) frame 0 rot 270\n", o);
        Assert.Single(o.Split('\n'), l => l.StartsWith("  wall_big(Clone)"));
        Assert.Equal(2, o.Split('\n').Count(l => l.StartsWith("  wall_small(Clone)")));
        Assert.DoesNotContain("box_wood(Clone)", o);
    }

    [Fact]
    public void LasersFansAndScoutsGoOnTheRingFacingInElsewhereTheyAreRemoved()
    {
        // Ring points lie one cell outside the board: y 385 above row 0, y -383 below row 4, x
        // -511 left of column 0 and x 513 right of column 6. The scout at (-383,400) sits beside a
        // corner and (-511,385) is a corner. The laser at (1,1) is inside the board, and the fan
        // at (600,600) is off it.
        using var p = Paid();
        // A scout next to a corner is removed, the first one too.
        string o = Look(p, Drop("laser", -127, 400) + Drop("fan", 1, -400) + Drop("scout", -383, 400) + Drop("scout", -520, 1)
            + Drop("laser", 1, 1) + Drop("laser", -511, 385) + Drop("fan", 600, 600) + "tap saveBut");
        // Accepted ring pieces end at fixed spots: the laser over column 2 at (-127,335), the fan
        // under column 3 at (1,-309) turned 270, and the scout left of row 2 at (-511,1) turned
        // 270.
        Assert.Contains("  laser(Clone) (-127,335) frame 0\n", o);
        Assert.Contains("  fan(Clone) (1,-309) frame 0 rot 270\n", o);
        Assert.Contains("  scout(Clone) (-511,1) frame 0 rot 270\n", o);
        Assert.Single(o.Split('\n'), l => l.StartsWith("  laser(Clone)"));
        Assert.Single(o.Split('\n'), l => l.StartsWith("  fan(Clone)"));
        Assert.Single(o.Split('\n'), l => l.StartsWith("  scout(Clone)"));
        // Only the one accepted fan reaches the saved level after saveBut.
        Assert.Single(SavedLevel(p).Descendants("FanDetail"));
    }

    // ---- E2 remove ----

    [Fact]
    public void ClickingAPlacedPieceRemovesItAndFreesItsCell()
    {
        using var p = Paid();
        // Each of the eight pieces is tapped where it shows, which for ring pieces is not the drop
        // point: the laser dropped at (-127,400) is tapped at (-127,335).
        string[] looks = Run(p, Drop("fire", -255, 129) + Drop("wolf", -127, 129) + Drop("box_wood", 1, 129)
            + Drop("spring", 129, 129) + Drop("trappedSwine", -255, 1) + Drop("laser", -127, 400) + Drop("fan", 1, -400)
            + Drop("scout", -520, 1) + "look\n"
            + "tap -255 129\ntap -127 129\ntap 1 129\ntap 129 129\ntap -255 1\ntap -127 335\ntap 1 -309\ntap -511 1\nlook\n"
            + Drop("trap", -255, 129) + Drop("trap", 129, 129) + "look");
        // looks[2] follows the placing, looks[1] the taps and looks[0] the traps; every piece must
        // be in the first and gone from the second.
        foreach (string piece in new[] { "fire", "wolf", "box_wood", "spring", "trappedSwine", "laser", "fan", "scout" })
        {
            Assert.Contains("  " + piece + "(Clone)", looks[2]);
            Assert.DoesNotContain("  " + piece + "(Clone)", looks[1]);
        }
        // Traps are accepted on the cells that the fire and the spring held, which shows the taps
        // freed them.
        Assert.Contains("  trap(Clone) (-255,129)", looks[0]);
        Assert.Contains("  trap(Clone) (129,129)", looks[0]);
    }

    // ---- E3, E4, E6 swine, door, levers ----

    [Fact]
    public void SwineSnapsToAFreeCellFreesTheOldOneAndGoesHomeOffTheBoard()
    {
        using var p = Paid();
        // Sequence: the swine snaps to (-255,1), then moves to (-127,1) while fire goes on its old
        // cell, then is dropped off the board at (700,0). Finally it goes back to (-127,1) and
        // onto the fire's cell, and a box follows on (-127,1).
        string[] looks = Run(p, Drop("swine", -250, 10) + "look\n" + Drop("swine", -127, 1) + Drop("fire", -255, 1)
            + "look\n" + Drop("swine", 700, 0) + "look\n"
            + Drop("swine", -127, 1) + Drop("swine", -255, 1) + Drop("box_wood", -127, 1) + "look");
        Assert.Contains("\nswine (-255,1) frame 0\n", looks[3]);
        Assert.Contains("\nswine (-127,1) frame 0\n", looks[2]);
        Assert.Contains("  fire(Clone) (-255,1)", looks[2]);
        // (-780,530) is the swine's home position, off the board.
        Assert.Contains("\nswine (-780,530) frame 0\n", looks[1]);
        // Dropped on the fire, the swine goes home and its old cell is free again.
        Assert.Contains("\nswine (-780,530) frame 0\n", looks[0]);
        // The box is accepted on (-127,1) only because the rejected move released that cell.
        Assert.Contains("  box_wood(Clone) (-127,1)", looks[0]);
    }

    [Fact]
    public void DoorSnapsToABorderSideFacingInAndGoesHomeFromACorner()
    {
        using var p = Paid();
        // (513,1) is the ring cell right of row 2, so the door snaps to the right border at
        // (470,1), turned 270. (513,385) is the top-right corner of the ring, so the door goes
        // home to (-925,530).
        string[] looks = Run(p, Drop("door", 513, 1) + "look\n" + Drop("door", 513, 385) + "look");
        Assert.Contains("\ndoor (470,1) frame 0 rot 270\n", looks[1]);
        Assert.Contains("\ndoor (-925,530) frame 0\n", looks[0]);
    }

    [Fact]
    public void LeversSnapToTheRingFacingInAndGoHomeOffIt()
    {
        using var p = Paid();
        // The door lever over column 2 ends at (-127,321), turned 270, and the laser lever under
        // column 3 at (1,-319), turned 90. The second pair of drops misses the ring, so both
        // levers go to their homes.
        string[] looks = Run(p, Drop("doorLever", -127, 385) + Drop("laserLever", 1, -383) + "look\n"
            + Drop("doorLever", -700, 600) + Drop("laserLever", 700, -600) + "look");
        Assert.Contains("\ndoorLever (-127,321) frame 0 rot 270\n", looks[1]);
        Assert.Contains("\nlaserLever (1,-319) frame 0 rot 90\n", looks[1]);
        Assert.Contains("\ndoorLever (-950,-425) frame 0", looks[0]);
        Assert.Contains("\nlaserLever (-870,-425) frame 0", looks[0]);
    }

    // ---- E5 door open/closed ----

    [Fact]
    public void DoorButtonClosesAndOpensTheDoorAndTheLevelKeepsIt()
    {
        using var p = Paid();
        // doorBut puts the door in frame 1 and saveBut stores that state; the second doorBut
        // returns it to frame 0 only after the save, so pintuTertutup is saved as true.
        string[] looks = Run(p, Drop("door", 513, 1) + "tap doorBut\nlook\ntap saveBut\ntap doorBut\nlook");
        Assert.Contains("\ndoor (470,1) frame 1 rot 270\n", looks[1]);
        Assert.Contains("\ndoor (470,1) frame 0 rot 270\n", looks[0]);
        Assert.Equal("true", SavedLevel(p).Element("pintuTertutup").Value);
    }

    // ---- E7 rotate ----

    [Fact]
    public void RotateModeTurnsSwineWolvesAndSpringsAQuarterPerClickAndKeepsPiecesFromBeingRemoved()
    {
        using var p = Paid();
        // Each tap in rotate mode turns a piece 90: the swine gets one tap, the wolf two, and the
        // spring one. The tap on the fire must not remove it, and the second rotate tap leaves the
        // mode, with the button back in frame 0.
        string o = Look(p, Drop("swine", -255, 1) + Drop("wolf", -127, 1) + Drop("spring", 1, 1) + Drop("fire", 129, 1)
            + "tap rotate\ntap -255 1\ntap -127 1\ntap -127 1\ntap 1 1\ntap 129 1\ntap rotate\ntap saveBut");
        Assert.Contains("\nswine (-255,1) frame 0 rot 90\n", o);
        Assert.Contains("  wolf(Clone) (-127,1) frame 0 rot 180\n", o);
        Assert.Contains("  spring(Clone) (1,1) frame 0 rot 90\n", o);
        Assert.Contains("  fire(Clone) (129,1)", o);
        Assert.Contains("\nrotate (35,-680) frame 0\n", o);
        // Facings are saved as text: the swine at 90 as kanan, the wolf at 180 as atas, and the
        // spring at 90 as kiri. The swine and the spring therefore save the same angle
        // differently.
        XElement level = SavedLevel(p);
        Assert.Equal("kanan", level.Element("arahPandangSwine").Value);
        Assert.Equal("atas", level.Descendants("arahPandangWolf").Single().Value);
        Assert.Equal("kiri", level.Descendants("arahSpring").Single().Value);
    }

    // ---- E8 patrol ----

    // The drawn route lines (a line left without its sprite when patrol mode ends is not shown).
    static string[] RouteLines(string look)
    {
        // Keeps only tempLine clones listed with a frame, which is how a drawn segment shows in a
        // look.
        return look.Split('\n').Where(l => l.StartsWith("  tempLine(Clone)") && l.Contains(" frame ")).ToArray();
    }

    // A saved route shows, and hides in patrol mode; dragging from its wolf draws a new one cell by cell (back onto the
    // cell before drops the last), which replaces the old, is drawn on leaving, saved, and walked in a test play.
    [Fact]
    public void PatrolModeDragFromAWolfRecordsItsRouteWhichIsDrawnSavedAndWalked()
    {
        using var p = Paid();
        // The first run saves a wolf at column 1, row 2 with an empty route. The file edit then
        // gives it the route (1,2), (2,2), (3,2), (3,3) as parallel X and Y lists.
        Run(p, Drop("wolf", -255, 1) + Drop("swine", 385, -255) + Drop("door", 513, 1) + "tap saveBut");
        string file = Path.Combine(p.DataDir, "SoalPTBdb.txt");
        File.WriteAllText(file, File.ReadAllText(file)
            .Replace("<patroliPathX />", "<patroliPathX><int>1</int><int>2</int><int>3</int><int>3</int></patroliPathX>")
            .Replace("<patroliPathY />", "<patroliPathY><int>2</int><int>2</int><int>2</int><int>3</int></patroliPathY>"));
        // The drag goes from the wolf up to (-255,129), right to (-127,129), then left to
        // (-383,129). Passing back over (-255,129) drops (-127,129), so the new route is (1,2),
        // (1,1), (0,1).
        string[] looks = Run(p, "look\ntap patrolBut\nlook\npress -255 1\nmove -255 129\nmove -127 129\nmove -383 129\nlook\n"
            + "release\ntap patrolBut\nlook\ntap saveBut\ntap playGame\nwait 7\nlook");
        // looks[4] is before patrol mode: four points give three segments. looks[3] is in the
        // mode, looks[2] mid-drag, looks[1] after leaving it, and looks[0] seven seconds into the
        // test play.
        Assert.Equal(3, RouteLines(looks[4]).Length);
        Assert.Empty(RouteLines(looks[3]));
        Assert.Contains("\npatrolBut (140,-680) frame 1\n", looks[3]);
        Assert.Contains("\ncheck (-383,129) frame 0\n", looks[2]);
        // Segments sit halfway between cell centres: (-255,65) between (-255,1) and (-255,129) in
        // frame 4, and (-319,129) between (-255,129) and (-383,129) in frame 2, turned 180.
        string[] route = { "  tempLine(Clone) (-255,65) frame 4", "  tempLine(Clone) (-319,129) frame 2 rot 180" };
        Assert.Equal(route, RouteLines(looks[2]));
        Assert.Equal(route, RouteLines(looks[1]));
        // After the walk, the wolf stands on the route's last cell.
        Assert.Contains("  wolf(Clone) (-383,129) frame 0", looks[0]);
        XElement wolf = SavedLevel(p).Descendants("WolfDetail").Single();
        // The saved column and row lists replace the route written by the file edit.
        Assert.Equal(new[] { 1, 1, 0 }, wolf.Element("patroliPathX").Elements().Select(e => (int)e));
        Assert.Equal(new[] { 2, 1, 1 }, wolf.Element("patroliPathY").Elements().Select(e => (int)e));
    }

    // A drag onto a cell the wolf can't walk (fire) or one that jumps (back onto the board elsewhere) is a wrong route:
    // on release its lines go and the wolf has no route.
    [Theory]
    [InlineData("move -127 129\nmove -127 1")]
    [InlineData("move -500 129\nmove -500 -255\nmove -383 -255")]
    public void PatrolDragOntoABlockedCellOrJumpingClearsTheRoute(string wrong)
    {
        using var p = Paid();
        // The drag reaches (-255,129) legally first, so one segment is drawn before the wrong
        // move. Each InlineData case then breaks the route: one ends on the fire's cell (-127,1),
        // the other leaves the board at x -500 and re-enters at (-383,-255).
        string[] looks = Run(p, Drop("wolf", -255, 1) + Drop("fire", -127, 1) + "tap patrolBut\npress -255 1\nmove -255 129\n"
            + wrong + "\nlook\nrelease\nlook\ntap patrolBut\ntap saveBut\nlook");
        Assert.Contains("  tempLine(Clone) (-255,65) frame ", looks[2]);
        Assert.Empty(RouteLines(looks[1]));
        Assert.Empty(RouteLines(looks[0]));
        // The wolf is saved with an empty patroliPathX list.
        Assert.Empty(SavedLevel(p).Descendants("patroliPathX").Single().Elements());
    }

    // ---- E9 board size ----

    [Fact]
    public void BoardSizeSwitchAsksFirstNoKeepsTheBoardYesClearsItToTenByEight()
    {
        using var p = Paid();
        // looks[2] shows the dialog after switchBG, looks[1] the board after noButton, and
        // looks[0] the board half a second after yesButton.
        string[] looks = Run(p, Drop("fire", -255, 129) + "tap switchBG\nlook\ntap noButton\nlook\ntap switchBG\ntap yesButton\nwait 0.5\nlook");
        Assert.Contains("\nyesButton (-50,0) frame 0\n", looks[2]);
        Assert.Contains("\nnoButton (50,0) frame 0\n", looks[2]);
        Assert.Contains("\nblur1 (0,0) frame 0\n", looks[2]);
        Assert.Contains("  fire(Clone) (-255,129)", looks[1]);
        // After no, the yes button is parked off-screen at (-50,1000) and the fire stays.
        Assert.Contains("\nyesButton (-50,1000) frame 0 off-screen\n", looks[1]);
        Assert.DoesNotContain("fire(Clone)", looks[0]);
        // After yes, the board is empty with the big floor. The palette's big wall shows frame 3,
        // and the swine's second shadow replaces the first.
        Assert.Contains("sprite tex latar_besar-lantai", looks[0]);
        Assert.Contains("\nwall_big (-925,400) frame 3\n", looks[0]);
        Assert.Contains("  swine's shadow2 (-780,530) frame 0\n", looks[0]);
        Assert.DoesNotContain("swine's shadow1", looks[0]);
    }

    // ---- E10 background style ----

    [Fact]
    public void BackgroundStyleCyclesThroughTheThreeSmallBoardStylesWithTheirWallFrames()
    {
        using var p = Paid();
        // floors and frames list the expected states in script order, so step i is read from
        // looks[4 - i]. Three BGnext taps cycle frames 0, 1, 2 and back to 0, and BGprev steps
        // back to 2. The palette wall and the placed small wall follow the same frame.
        string[] looks = Run(p, Drop("wall_small", -383, 1) + "look\ntap BGnext\nlook\ntap BGnext\nlook\ntap BGnext\nlook\ntap BGprev\nlook");
        string[] floors = { "latar_kecil-kayu-lantai", "latar_kecil-lantai", "latar_kecil-warehouse-lantai", "latar_kecil-kayu-lantai", "latar_kecil-warehouse-lantai" };
        int[] frames = { 0, 1, 2, 0, 2 };
        for (int i = 0; i < floors.Length; i++)
        {
            string o = looks[floors.Length - 1 - i];
            Assert.Contains("sprite tex " + floors[i] + "\n", o);
            Assert.Contains("\nwall_small (-925,272) frame " + frames[i] + "\n", o);
            Assert.Contains("  wall_small(Clone) (-415,1) frame " + frames[i] + "\n", o);
        }
    }

    // An editor opened on an empty level file shows the first (wooden) style: the first "next" goes on to the second
    // style, and after a level change the wooden board is back with walls that look like the palette's; the level
    // is saved with the style shown. A level file without level 1 opens on the wooden board too, not a blank one.
    [Fact]
    public void EmptyOrMissingLevelStartsOnTheFirstStyle()
    {
        using var p = Paid();
        // On an empty level file, the first BGnext gives the second style. Going to level 2 and
        // back to level 1 must show the wooden floor again, and a big wall placed then shows frame
        // 0.
        string[] looks = Run(p, "tap BGnext\nlook\ntap nextLevel\nwait 1.5\ntap prevLevel\nwait 1.5\n"
            + Drop("wall_big", -255, 257) + "tap saveBut\nlook");
        Assert.Contains("sprite tex latar_kecil-lantai\n", looks[1]);
        Assert.Contains("sprite tex latar_kecil-kayu-lantai\n", looks[0]);
        Assert.Contains("  wall_big(Clone) (-255,225) frame 0 rot 270\n", looks[0]);
        // The wooden style is saved as jenisLatar 1.
        Assert.Equal("1", SavedLevel(p).Element("jenisLatar").Value);
        string file = Path.Combine(p.DataDir, "SoalPTBdb.txt");
        // Renumbering the only saved level from 1 to 5 leaves no entry with levelGame 1 for the
        // next run to open.
        File.WriteAllText(file, File.ReadAllText(file).Replace("<levelGame>1<", "<levelGame>5<"));
        string o = Look(p, "");
        Assert.Contains("sprite tex latar_kecil-kayu-lantai\n", o);
        Assert.Contains("\nwall_big (-925,400) frame 0\n", o);
    }

    // ---- E11 test play ----

    [Fact]
    public void PlayTestsTheLevelAndStopPutsTheLayoutBack()
    {
        using var p = Paid();
        // One right key pushes: the swine moves from (-255,1) to (-127,1), turned 90, and the box,
        // under whatever clone name, moves to (1,1). playGame shows frame 1 while the play lasts.
        string[] looks = Run(p, Drop("swine", -255, 1) + Drop("box_wood", -127, 1) + Drop("door", 513, 1)
            + "tap playGame\nwait 1\nkey RightArrow\nwait 1.5\nlook\ntap stopGame\nwait 1\nlook");
        Assert.Contains("\nswine (-127,1) frame 0 rot 90\n", looks[1]);
        Assert.Contains("(Clone) (1,1) frame 0\n", looks[1]);
        Assert.Contains("\nplayGame (-700,-680) frame 1\n", looks[1]);
        // After stopGame, the swine is on its start cell, the box shows at (-127,1) as item - 2,2,
        // and playGame is back in frame 0.
        Assert.Contains("\nswine (-255,1) frame 0\n", looks[0]);
        Assert.Contains("  item - 2,2 (-127,1) frame 0\n", looks[0]);
        Assert.Contains("\nplayGame (-700,-680) frame 0\n", looks[0]);
    }

    [Fact]
    public void LosingATestPlayPutsTheLayoutBack()
    {
        using var p = Paid();
        // Stepping onto the trap at (-127,1) plays gagal. Five seconds later the layout is back
        // without any stop tap.
        string[] looks = Run(p, Drop("swine", -255, 1) + Drop("trap", -127, 1)
            + "tap playGame\nwait 1\nkey RightArrow\nwait 1\nlook\nwait 5\nlook");
        Assert.Contains("\nswine (-127,1) frame 20 anim gagal rot 90\n", looks[1]);
        Assert.Contains("\nswine (-255,1) frame 0\n", looks[0]);
        Assert.Contains("  item - 2,2 (-127,1) frame 0\n", looks[0]);
        Assert.Contains("\nplayGame (-700,-680) frame 0\n", looks[0]);
    }

    // ---- E12 save, E13 previous/next ----

    [Fact]
    public void SaveWritesTheLevelIntoTheLevelFile()
    {
        using var p = Paid();
        // Layout: swine at column 1, row 2; door right of row 2; fire at column 2, row 1; laser
        // above column 2; door lever above column 1. One BGnext comes before the save.
        Run(p, Drop("swine", -255, 1) + Drop("door", 513, 1) + Drop("fire", -127, 129) + Drop("laser", -127, 400)
            + Drop("doorLever", -255, 385) + "tap BGnext\ntap saveBut\nwait 0.5");
        XElement level = SavedLevel(p);
        Assert.Equal("1", level.Element("tipeLatar").Value);
        Assert.Equal("2", level.Element("jenisLatar").Value);
        // With row*7+column, the swine's cell (row 2, column 1) is index 15 and holds 20. The
        // fire's cell (row 1, column 2) is index 9 and holds 4, and the other 33 cells hold 0.
        int[] map = Mapping(level);
        Assert.Equal(35, map.Length);
        Assert.Equal(20, map[7 * 2 + 1]);
        Assert.Equal(4, map[7 * 1 + 2]);
        Assert.Equal(map.Length - 2, map.Count(c => c == 0));
        Assert.Equal("kanan", level.Element("arahMenujuPintu").Value);
        // Ring pieces are saved by the board cell they face: the door right of row 2 as (6,2), the
        // lever above column 1 as (1,0), and the laser above column 2 as (2,0).
        Assert.Equal(new[] { "6", "2" }, new[] { level.Element("koorXPintu").Value, level.Element("koorYPintu").Value });
        Assert.Equal(new[] { "1", "0", "bawah" }, new[] { level.Element("koorXTuasPintu").Value, level.Element("koorYTuasPintu").Value, level.Element("arahTuasPintu").Value });
        XElement laser = level.Element("dataLaser").Element("LaserDetail");
        Assert.Equal(new[] { "2", "0", "bawah" }, new[] { laser.Element("laserX").Value, laser.Element("laserY").Value, laser.Element("arahLaser").Value });
    }

    [Fact]
    public void PreviousAndNextLevelShowTheSavedLevelsAndWrapAtOneHundred()
    {
        using var p = Paid();
        // The first run saves level 1; the second run reads it back.
        Run(p, Drop("swine", -255, 1) + Drop("fire", -127, 129) + "tap BGnext\ntap saveBut\nwait 0.5");
        // nowLevel's frame is the level number minus one: looks[2] is the empty level 2 (frame 1),
        // and looks[1] is level 1 again (frame 0). looks[0] comes after a second prev and wraps to
        // frame 99.
        string[] looks = Run(p, "look\ntap nextLevel\nwait 1.5\nlook\ntap prevLevel\nwait 1.5\nlook\ntap prevLevel\nwait 1.5\nlook");
        Assert.Contains("  fire(Clone) (-127,129)", looks[3]);
        Assert.Contains("\nswine (-255,1) frame 0\n", looks[3]);
        Assert.Contains("sprite tex latar_kecil-lantai\n", looks[3]);
        Assert.Contains("\nnowLevel (-175,-680) frame 1\n", looks[2]);
        Assert.DoesNotContain("fire(Clone)", looks[2]);
        Assert.Contains("\nswine (-780,530) frame 0\n", looks[2]);
        Assert.Contains("\nnowLevel (-175,-680) frame 0\n", looks[1]);
        Assert.Contains("  fire(Clone) (-127,129)", looks[1]);
        Assert.Contains("\nnowLevel (-175,-680) frame 99\n", looks[0]);
        Assert.DoesNotContain("fire(Clone)", looks[0]);
    }

    // ---- E14 clear ----

    [Fact]
    public void ClearEmptiesTheBoardAndSendsSwineDoorAndLeversHome()
    {
        using var p = Paid();
        // The clear is checked only between the allObstacle and allEmptyObj entries, which must
        // list no positioned clone. Swine, door and levers are checked at home, and the floor must
        // be back to the wooden style.
        string o = Look(p, Drop("swine", -255, 1) + Drop("door", 513, 1) + Drop("doorLever", -127, 385) + Drop("laserLever", 1, -383)
            + Drop("fire", -127, 129) + Drop("wolf", 1, 1) + Drop("laser", -127, 400) + "tap clearGame\nwait 0.5");
        Assert.DoesNotContain("(Clone) (", o.Substring(o.IndexOf("allObstacle")).Split("\nallEmptyObj")[0]);
        Assert.Contains("\nswine (-780,530) frame 0\n", o);
        Assert.Contains("\ndoor (-925,530) frame 0\n", o);
        Assert.Contains("\ndoorLever (-950,-425) frame 0", o);
        Assert.Contains("\nlaserLever (-870,-425) frame 0", o);
        Assert.Contains("sprite tex latar_kecil-kayu-lantai\n", o);
    }

    // ---- conveyors in a test play ----

    // Leftward conveyors at (1,2) and (1,3): two boxes pushed on wait behind the box at (1,1). Once that box is pushed
    // up and the swine steps off (1,1), the front box moves on, the next one follows and the swine still answers keys.
    [Fact]
    public void BoxesWaitingOnALeftwardConveyorMoveOnWhenTheWayClears()
    {
        using var p = Paid();
        // Row 1 holds boxes at columns 1 and 5, conveyors at columns 2 and 3, and the swine at
        // column 6. A third box sits at column 4, row 2, and the door is right of row 2.
        Run(p, Drop("box_wood", -255, 129) + Drop("escalator", -127, 129) + Drop("escalator", 1, 129) + Drop("box_wood", 257, 129)
            + Drop("box_wood", 129, 1) + Drop("swine", 385, 129) + Drop("door", 513, 1) + "tap saveBut");
        string file = Path.Combine(p.DataDir, "SoalPTBdb.txt");
        File.WriteAllText(file, File.ReadAllText(file).Replace("<arahEscalator>kanan<", "<arahEscalator>kiri<"));
        // The file edit above swaps each conveyor's saved direction before the play. Keys turns
        // the compact script into Player commands, and the final look must show boxes at columns 1
        // and 2 of row 1 and the swine at (-127,1).
        string o = Look(p, "tap playGame\nwait 1\n" + PlayerProcess.Keys("L2 wait2 R D2 L U R U L wait2 D L3 U wait1 D wait3 R wait1"));
        Assert.Contains("  box_wood(Clone) (-255,129)", o);
        Assert.Contains("  box_wood(Clone) (-127,129)", o);
        Assert.Contains("\nswine (-127,1)", o);
    }
}
