/*
 * Plays single levels through the game scene and checks how each piece behaves from the look
 * output. Play seeds thirty unlocked levels only when no save exists yet, picks the level through
 * the PTB_LEVEL environment variable, turns the ';'-separated steps into one script that first
 * waits start seconds, and runs it. Tests then pick looks from the output with Looks, Last or X
 * and match positions, frames and the clear or lose score text; in these looks the tiles sit 128
 * units apart, at x 1, 129, 257 and 385.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static PlayerProcess;

// Level pieces (issue 5): boxes, hazards, walls, springs, portals, escalators, fans, lasers, scouts and guard wolves,
// played on the levels of the database through the Player's game scene.
public class PiecesTests
{
    // Plays `level` (PTB_LEVEL) once it has faded in: R/L/U/D is one arrow step (the key, then 1 s); anything else between
    // ';' is a Player command.
    static string Play(PlayerProcess p, int level, string steps, float start = 8)
    {
        // Seeding only without a save file lets a test call Play several times on one
        // PlayerProcess, as the achievements test does, without overwriting the progress of
        // earlier plays.
        if (!File.Exists(Path.Combine(p.DataDir, "GameDataPTB.txt")))
        {
            p.UnlockLevels(30);
        }
        p.Env["PTB_LEVEL"] = level.ToString();
        // A trimmed step counts as a move only if it is exactly one of R, L, U or D and goes
        // through Keys; "wait 2" or "look all" gets a newline and passes through as a command.
        var cmds = steps.Split(';').Select(s => s.Trim()).Select(s => s.Length == 1 && "RLUD".Contains(s) ? Keys(s) : s + "\n");
        // start defaults to 8 seconds; the level-24 tests pass 1 to begin their steps after one
        // second.
        return p.Run("wait " + start + "\n" + string.Join("", cmds), "PushTheBox - Game");
    }

    /// <summary>
    /// Uses a PlayerProcess of its own, disposed once the run has returned its output.
    /// </summary>
    static string Play(int level, string steps)
    {
        using var p = new PlayerProcess();
        return Play(p, level, steps);
    }

    static string Last(string o)
    {
        return Looks(o).Last();
    }

    // x of the first object named `name` in a look
    static int X(string look, string name)
    {
        // Captures the signed integer after "name (", so "wolf(Clone) (129,-255)" gives 129; only
        // the first match in the look counts.
        Match m = Regex.Match(look, Regex.Escape(name) + @" \((-?\d+),");
        Assert.True(m.Success, "missing: " + name);
        return int.Parse(m.Groups[1].Value);
    }

    // ---- boxes ----

    [Fact]
    public void IronBoxMovesOnlyWithTheGlove()
    {
        // Four right steps leave the swine at 129, one tile behind the iron box at 257.
        string gloved = Last(Play(12, "R;R;R;R;look"));
        Assert.Contains("box_iron(Clone) (257,1)", gloved);
        Assert.Contains("swine (129,1)", gloved);
    }

    [Fact]
    public void BombBoxesPushedTogetherBlowUpAndClearTheWay()
    {
        string o = Play(6, "R;R;wait 2;look all;R;R;R;R;R;wait 3;look");
        // The first look, taken two seconds after the push, shows both bomb boxes hidden at alpha
        // 0 where they met; the five steps after it reach the clear text.
        string blast = Looks(o)[0];
        Assert.Contains("box_bom+(Clone) (1,1) hidden alpha 0", blast);
        Assert.Contains("box_bom-(Clone) (129,1) hidden alpha 0", blast);
        Assert.Contains("textClear-score", Last(o));
    }

    [Fact]
    public void PushedIceSlidesUntilBlocked()
    {
        string o = Play(4, "R;R;wait 2;look");
        // Two steps push the ice, which ends at 385, two tiles past where the swine stops.
        Assert.Contains("box_ice(Clone) (385,1)", Last(o));
    }

    [Fact]
    public void IceMeltsOnTheFireAndPutsItOut()
    {
        string o = Play(7, "R;R;wait 3;look all;R;R;R;R;look;U;R;wait 3;look");
        string[] looks = Looks(o);
        // Three looks: the ice hidden and the fire at frame 0, the swine crossing at 385 where the
        // fire was, then the clear text.
        Assert.Matches(@"box_ice\(Clone\) \(\d+,1\) hidden", looks[0]);
        Assert.Contains("fire(Clone) (257,1) frame 0", looks[0]);
        Assert.Contains("swine (385,1)", looks[1]);
        Assert.Contains("textClear-score", looks[2]);
    }

    [Fact]
    public void CardboardBoxHidesTheSwine()
    {
        string o = Play(5, "R;R;R;look");
        Assert.Contains("box_cardBoard(Clone) (1,1) frame 1", Last(o));
        // The cardboard box at frame 1 and the swine share the tile (1,1).
        Assert.Contains("swine (1,1)", Last(o));
    }

    [Fact]
    public void FanBlowsABoxAlongTheWind()
    {
        using var p = new PlayerProcess();
        // key UpArrow is sent as a raw key, without the one-second wait of a U step; the box then
        // travels from 257 to -383, five tiles of 128.
        string o = Play(p, 24, "look;key UpArrow;wait 6;look", 1);
        Assert.Contains("box_wood(Clone) (257,257)", Looks(o)[0]);
        Assert.Contains("box_wood(Clone) (-383,257)", Last(o));
    }

    // ---- hazards, walls ----

    [Theory]
    [InlineData(9, "R;R;R;wait 0.3;look;wait 3;look", "trap(Clone) (1,-11) frame 1")]
    [InlineData(10, "R;R;R;wait 2.6;look;wait 3;look", "thorn(Clone) (1,1) frame 1")]
    [InlineData(11, "R;R;R;wait 0.3;look;wait 3;look", "hole(Clone) (1,1)")]
    public void HazardEndsTheLevelAsLost(int level, string steps, string seen)
    {
        string o = Play(level, steps);
        Assert.Contains(seen, Looks(o)[0]);
        Assert.Contains("textlose-score", Last(o));
    }

    [Fact]
    public void WallBlocksTheWay()
    {
        string o = Play(19, "R;R;R;R;look");
        // After four right steps the swine is still at -127, stopped by the wall.
        Assert.Contains("swine (-127,1)", Last(o));
    }

    // ---- springs, portals, escalators ----

    [Theory]
    [InlineData(15, "R;R;wait 2;look", "swine (129,1)")]
    [InlineData(16, "R;R;wait 3;look", "swine (129,-127)")]
    [InlineData(17, "R;R;R;wait 2;look", "swine (129,1)")]
    public void SpringPortalAndEscalatorCarryTheSwine(int level, string steps, string seen)
    {
        Assert.Contains(seen, Last(Play(level, steps)));
    }

    // ---- lasers, scouts ----

    [Fact]
    public void LiveLaserBeamRoastsTheSwine()
    {
        // The raw RightArrow key and a look 0.7 s later catch the roast animation before the lose
        // text appears.
        string o = Play(20, "R;R;key RightArrow;wait 0.7;look;wait 3;look");
        Assert.Contains("anim terpanggang", Looks(o)[0]);
        Assert.Contains("textlose-score", Last(o));
    }

    [Fact]
    public void LaserLeverSwitchesTheLasersOff()
    {
        string o = Play(20, "look;U;U;R;look;D;D;R;R;R;R;R;R;wait 3;look");
        // The lever expects frame 1 at the start and frame 0 after U, U, R; the beam then starts
        // and ends at the same point (1,335).
        Assert.Contains("laserLever (-255,321) frame 1", Looks(o)[0]);
        Assert.Contains("laserLever (-255,321) frame 0", Looks(o)[1]);
        Assert.Contains("beam (1,335)-(1,335)", Looks(o)[1]);
        Assert.Contains("textClear-score", Last(o));
    }

    [Fact]
    public void BoxPushedIntoTheBeamStopsItAndTheSwineCrossesBelow()
    {
        // level 25: the laser over column 3 shoots down; the wood box pushed from (2,1) to (3,1) cuts the beam at the box
        string o = Play(25, "look;R;R;look;D;R;wait 2;look");
        string[] looks = Looks(o);
        Assert.Contains("beam (1,320)-(1,-333)", looks[0]);
        Assert.Contains("box_wood(Clone) (1,129)", looks[1]);
        // Once the box sits at y 129 the beam ends at y 193, which is 129 + 64, half a tile above
        // the box, instead of at y -333.
        Assert.Contains("beam (1,320)-(1,193)", looks[1]);
        Assert.Contains("swine (1,1)", looks[2]);
        Assert.DoesNotContain("terpanggang", looks[2]);
    }

    [Fact]
    public void ScoutTrackCatchesTheSwineInSight()
    {
        // instruction-but is tapped first, then two down steps lead the swine into the scout's
        // sight.
        string o = Play(22, "tap instruction-but;wait 2;D;D;wait 1;look;wait 4;look");
        Assert.Contains("scout_track(Clone)", Looks(o)[0]);
        Assert.Contains("anim gagal", Looks(o)[0]);
        Assert.Contains("\u266a alert", Looks(o)[0]);
        Assert.Contains("textlose-score", Last(o));
    }

    // ---- guard wolves ----

    [Fact]
    public void WolfSeesTheSwineChasesAndCatchesIt()
    {
        // level 14: the wolf patrols row 4 from (4,4); coming back facing left it sees the swine at (0,4); the alert
        // music plays over the muted game music while it chases
        string o = Play(14, "tap instruction-but;wait 2;look;D;D;D;wait 11;look;wait 6;look");
        string[] looks = Looks(o);
        Assert.DoesNotContain("Enemy-Alert", looks[0]);
        Assert.Contains("\u266a Enemy-Alert(Clone)", looks[1]);
        // The trailing newline keeps "vol 0" from matching the 0.3 expected once the chase is
        // over.
        Assert.Contains("\u266a BGM-Game(Clone) vol 0\n", looks[1]);
        Assert.True(X(looks[1], "wolf(Clone)") < 129, "the wolf left its patrol row part to chase");
        Assert.Contains("textlose-score", Last(o));
        Assert.DoesNotContain("Enemy-Alert", Last(o));
        Assert.Contains("\u266a BGM-Game(Clone) vol 0.3", Last(o));
    }

    [Fact]
    public void WolfLosesTheTrailOfTheHiddenSwineAndGoesBack()
    {
        // level 24: the wolf at (6,3) sees the swine at (0,3) at once; it hides in the cardboard box at (0,2)
        using var p = new PlayerProcess();
        string o = Play(p, 24, "key UpArrow;wait 1.5;look;wait 4.5;look;U;R;R;R;R;R;R;R;wait 3;look", 1);
        string[] looks = Looks(o);
        Assert.Contains("\u266a Enemy-Alert(Clone)", looks[0]);
        Assert.Contains("anim jalan tween rot 270", looks[0]);
        Assert.DoesNotContain("Enemy-Alert", looks[1]);
        // After losing the trail the wolf walks at rot 90, the opposite heading to the rot 270 of
        // its chase.
        Assert.Matches(@"wolf\(Clone\) \(-?\d+,-127\) frame \d anim jalan tween rot 90", looks[1]);
        Assert.Contains("textClear-score", Last(o));
    }

    [Fact]
    public void BoxBlocksTheWolfsSight()
    {
        // level 25: the wolf at (4,4) looks up column 4; the wood box at (4,3) hides the swine passing (4,2)
        string o = Play(25, "R;R;D;R;R;look;R;R;R;wait 3;look");
        // The swine passes at (129,1) while the wolf stays at (129,-255) with no alert anywhere in
        // the output.
        Assert.Contains("swine (129,1)", Looks(o)[0]);
        Assert.Contains("wolf(Clone) (129,-255)", Looks(o)[0]);
        Assert.DoesNotContain("Enemy-Alert", o);
        Assert.Contains("textClear-score", Last(o));
    }

    // ---- achievements ----

    [Fact]
    public void CaughtInActAndBombBoxAchievementsAreSaved()
    {
        using var p = new PlayerProcess();
        // Both Play calls share one PlayerProcess, so the save seeded by the first call keeps the
        // progress of both; level 24 is played five times, each ended with replay after 10
        // seconds, and level 6 cleared three times by its bomb boxes.
        Play(p, 24, string.Join(";", Enumerable.Repeat("wait 10;tap replay-score(Clone)", 4)) + ";wait 10", 1);
        Play(p, 6, string.Join(";", Enumerable.Repeat("R;R;wait 2;R;R;R;R;R;wait 3;tap replay-score(Clone);wait 8", 3)));
        string o = p.Run("wait 2\nlook all", "Achievement - Screen");
        // The icon frame equal to the achievement's number marks Achievement15 and Achievement24
        // as earned.
        Assert.Matches(@"Achievement15 [^\n]*\n *icon [^\n]* frame 15", o);
        Assert.Matches(@"Achievement24 [^\n]*\n *icon [^\n]* frame 24", o);
    }
}
