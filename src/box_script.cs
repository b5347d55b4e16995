/*
 * Moves a pushable block around the grid stored in Main_Script's map and mapObj arrays. A move
 * starts when the swine pushes the block (checkBox), when an escalator or fan carries it
 * (movingBox, moveStep), or, for type 3, when it keeps sliding (cekIceMove). Each move follows the
 * same order: reparent under allObstacle, then leave releases the old cell and restores what the
 * box covered, then occupy claims the new cell and records what it now covers, then a position
 * animation runs. Animation callbacks chain further steps, and endBox settles the final cell and
 * sets off a pair explosion when types 1 and 2 end up side by side. The three animation handles
 * also act as busy flags that reject new moves while one runs.
 */
using UnityEngine;

// Pushable boxes: 1 bom+, 2 bom-, 3 ice, 7 iron, 8 cardboard, 9 wood.
// A box keeps map/mapObj of its cell up to date and remembers what it stands on (fire, thorn, hole, escalator).
public class box_script : MonoBehaviour
{
    /// <summary>
    /// Block kind written into map for the occupied cell; if the inspector leaves it at 0, Awake
    /// sets it from the object name.
    /// </summary>
    public int myType;
    /// <summary>
    /// nextKoorX/nextKoorY hold the cell the box has claimed in map. occupy sets them before the
    /// animation ends, so they run ahead of the visible position during a move.
    /// </summary>
    public int nextKoorX;
    public int nextKoorY;
    /// <summary>
    /// Set from outside to end an ice slide: cekIceMove checks it first and clears it without
    /// moving.
    /// </summary>
    public bool iceStop;
    /// <summary>
    /// blowMove keeps a fan push going cell after cell. onblowing marks the box as being blown,
    /// which makes checkBox refuse pushes and changes which cells moveStep accepts.
    /// </summary>
    public bool blowMove;
    public bool onblowing;
    /// <summary>
    /// Non-null while a push or carry animation runs; checkBox, movingBox, endBox and other boxes
    /// read these handles as busy flags.
    /// </summary>
    public EZAnimation animMoveItem;
    public EZAnimation animIce;
    public EZAnimation animBlow;

    private Main_Script main;
    private string arahGerak = "";
    /// <summary>
    /// underType and underObj are the map code and object of cell underY,underX that the box
    /// covers. occupy saves them and leave puts them back; -1 means nothing is recorded.
    /// </summary>
    private int underType, underX = -1, underY = -1;
    private GameObject underObj;
    /// <summary>
    /// True from explode until the fade ends in blown; it blocks further moves and a second
    /// explosion.
    /// </summary>
    private bool exploding;

    void Awake()
    {
        GameObject controller = GameObject.Find("Controller");
        if (controller != null)
        {
            main = controller.GetComponent<Main_Script>();
        }
        // Name matching runs only when myType is still 0. The checks go in order, so a name
        // containing both "ice" and "wood" gets 3.
        if (myType == 0)
        {
            string n = gameObject.name.ToLower();
            if (n.Contains("bom+")) myType = 1;
            else if (n.Contains("bom-")) myType = 2;
            else if (n.Contains("ice")) myType = 3;
            else if (n.Contains("iron")) myType = 7;
            else if (n.Contains("cardboard")) myType = 8;
            else if (n.Contains("wood")) myType = 9;
        }
    }

    // swine at the neighbour cell walks into (y,x) going arah
    public bool checkBox(string arah, int y, int x)
    {
        if (myType == 8)
        {
            return true; //kardus: babi sembunyi di dalam
        }
        // A box that is already moving, blown or exploding refuses the push, and the false return
        // tells the caller the swine cannot step.
        if (animMoveItem != null || animIce != null || onblowing || exploding)
        {
            return false;
        }
        if (myType == 7 && !main.blhDorong)
        {
            return false; //besi hanya bisa didorong dengan sarung tangan
        }
        // The target is the cell beyond the box in the push direction, e.g. arah "kanan" with the
        // box at (2,3) gives (2,4).
        int ny = y + dY(arah), nx = x + dX(arah);
        if (!inBoard(ny, nx))
        {
            return false;
        }
        int t = main.map[ny, nx];
        // Ice accepts only cell codes 0 and 4. Other boxes also accept 6, 10 and 14, whose objects
        // occupy then records as covered.
        bool free = myType == 3 ? (t == 0 || t == 4) : (t == 0 || t == 4 || t == 6 || t == 10 || t == 14);
        if (!free)
        {
            return false;
        }

        main.push = true;
        // The old cell is flagged only when the box had recorded something under it at exactly
        // (y,x).
        if (underY == y && underX == x)
        {
            // the swine steps on what the box covered
            if (underType == 4) main.foundFire = true;
            else if (underType == 6) main.foundThorn = true;
        }
        // leave is not called here. occupy resets the under fields for the new cell, so what
        // covered (y,x) is not written back to map by this method.
        toObstacle();
        occupy(ny, nx); // the old cell is taken over by the swine (Main_Script)
        iceStop = false;
        // Ice moves its first cell in 0.7 s and then continues through cekIceMove, keeping arah so
        // the slide follows the push direction.
        if (myType == 3)
        {
            arahGerak = arah;
            animIce = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, cellPos(ny, nx), EZAnimation.linear, 0.7f, 0f, null, cekIceMove);
        }
        else
        {
            animMoveItem = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, cellPos(ny, nx), EZAnimation.linear, 0.7f, 0f, null, endMoveItem);
        }
        return true;
    }

    // one cell along arah (escalator, fan); blocked -> the move ends here
    public void movingBox(UIButtonMaxi obj, int y, int x, string arah)
    {
        // A call while the box is animating or exploding is ignored and leaves onblowing and
        // blowMove unchanged.
        if (animMoveItem != null || animBlow != null || animIce != null || exploding)
        {
            return;
        }
        arahGerak = arah;
        // If the first step fails, the blow ends at once and endBox settles the box where it
        // stands.
        if (!moveStep(y, x, arah))
        {
            onblowing = blowMove = false;
            endBox();
        }
    }

    private bool moveStep(int y, int x, string arah)
    {
        int ny = y + dY(arah), nx = x + dX(arah);
        if (!inBoard(ny, nx))
        {
            return false;
        }
        int t = main.map[ny, nx];
        // A cell can be entered when it already holds this box or has code 0, 4 or 6. Code 14 can
        // be entered only when the box is not being blown.
        if (main.mapObj[ny, nx] != gameObject && t != 0 && t != 4 && t != 6 && !(t == 14 && !onblowing))
        {
            return false;
        }
        if (onblowing && t == 6 && main.mapObj[ny, nx] != null && main.mapObj[ny, nx].GetComponent<UIButtonMaxi>().GetCurrentFrame() == 1)
        {
            // duri sedang naik: tunggu, killerObj_script meniup lagi saat duri turun
            killerObj_script duri = main.mapObj[ny, nx].GetComponent<killerObj_script>();
            // The saved x,y are the box's current cell, so a resumed blow starts from where the
            // box waited.
            duri.saveWaitingItem = gameObject;
            duri.saveX = x;
            duri.saveY = y;
            duri.moveDirection = arah;
            return false;
        }
        // Order matters: leave must release (y,x) before occupy overwrites the under fields with
        // the new cell's contents.
        toObstacle();
        leave(y, x);
        occupy(ny, nx);
        // A blown step takes 0.65 s and stores animBlow; a carried step takes 0.6 s and stores
        // animMoveItem. Both call endMoveItem when done.
        if (onblowing)
        {
            animBlow = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, cellPos(ny, nx), EZAnimation.linear, 0.65f, 0f, null, endMoveItem);
        }
        else
        {
            animMoveItem = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, cellPos(ny, nx), EZAnimation.linear, 0.6f, 0f, null, endMoveItem);
        }
        return true;
    }

    private void endMoveItem(EZAnimation anim)
    {
        // A blown step chains the next step from nextKoorY/X, the cell just claimed. The chain
        // runs until moveStep fails, blowMove is cleared or play stops.
        if (onblowing)
        {
            animBlow = null;
            // Clearing blowMove from outside stops the chain after the current cell without
            // calling endBox.
            if (!blowMove || main.stopcek)
            {
                onblowing = false;
                return;
            }
            if (!moveStep(nextKoorY, nextKoorX, arahGerak))
            {
                onblowing = blowMove = false;
                endBox();
            }
            return;
        }
        animMoveItem = null;
        if (main.stopcek)
        {
            return;
        }
        // an escalator under the box carries it on
        if (underType == 14 && underObj != null && underY == nextKoorY && underX == nextKoorX && myType != 3)
        {
            // This step uses the escalator's own direction, not arahGerak. Ice is excluded by the
            // condition above, and a blocked step falls through to endBox.
            string arah = underObj.GetComponent<extraItems_script>().arahExtraItem;
            if (moveStep(nextKoorY, nextKoorX, arah))
            {
                return;
            }
        }
        endBox();
    }

    // end of a move: nextKoorY/X is the box's cell; bom+ next to bom- blows both up
    public void endBox()
    {
        if (exploding || main.stopcek)
        {
            return;
        }
        // If the claimed cell no longer holds this box in mapObj, the cell is recomputed from the
        // world position. If that also fails, nothing happens.
        int y = nextKoorY, x = nextKoorX;
        if (!inBoard(y, x) || main.mapObj[y, x] != gameObject)
        {
            y = main.checkMatrix(transform.position.y, "y");
            x = main.checkMatrix(transform.position.x, "x");
            if (!inBoard(y, x) || main.mapObj[y, x] != gameObject)
            {
                return;
            }
        }
        nextKoorY = y;
        nextKoorX = x;
        if (myType != 1 && myType != 2)
        {
            return;
        }
        // lawan is the partner type: 3 - 1 gives 2 and 3 - 2 gives 1.
        int lawan = 3 - myType;
        // d checks up, down, left, right in that order, and only the first idle partner found
        // explodes with this box.
        for (int d = 0; d < 4; d++)
        {
            int ny = y + (d == 0 ? -1 : d == 1 ? 1 : 0), nx = x + (d == 2 ? -1 : d == 3 ? 1 : 0);
            if (inBoard(ny, nx) && main.map[ny, nx] == lawan && main.mapObj[ny, nx] != null)
            {
                box_script other = main.mapObj[ny, nx].GetComponent<box_script>();
                // A partner that is still moving or already exploding is skipped here.
                if (other != null && !other.exploding && other.animMoveItem == null && other.animBlow == null)
                {
                    // The partner's cell is set first so that its explode clears the right map
                    // cell.
                    other.nextKoorY = ny;
                    other.nextKoorX = nx;
                    other.explode();
                    explode();
                    return;
                }
            }
        }
    }

    private void explode()
    {
        exploding = true;
        onblowing = blowMove = false;
        // leave frees the map cell and restores what was underneath before the fade, so the cell
        // is usable right away.
        leave(nextKoorY, nextKoorX);
        main.SC.playBom();
        SaveValue.Instance.checkRequired(SaveValue.Instance.IDAch[24]);
        UIButtonMaxi[] spr = GetComponentsInChildren<UIButtonMaxi>();
        // Hides the second UIButtonMaxi found on the box and its children, if there is one.
        if (spr.Length > 1)
        {
            spr[1].Hide(true);
        }
        AnimateScale.Do(gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1.5f, 1.5f, 1f), EZAnimation.linear, 0.4f, 0f, null, null);
        // blown runs when the 0.4 s fade ends. It hides the sprite and restores the scale, leaving
        // the object in the scene but out of map.
        FadeSprite.Do(GetComponent<UIButtonMaxi>(), EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 0f), EZAnimation.linear, 0.4f, 0f, null, blown);
    }

    private void blown(EZAnimation anim)
    {
        GetComponent<UIButtonMaxi>().Hide(true);
        transform.localScale = new Vector3(1, 1, 1);
        exploding = false;
    }

    // ice: slides on while the next cell is free; stops on fire (melts there); a fan may start it
    public void cekIceMove(EZAnimation anim)
    {
        // Clearing animIce first lets the box count as idle during the checks below.
        animIce = null;
        if (iceStop)
        {
            iceStop = false;
            arahGerak = "";
            return;
        }
        if (main.stopcek || main.lose)
        {
            arahGerak = "";
            return;
        }
        // The cell comes from the world position, not nextKoorY/X. The slide stops if mapObj there
        // is not this box, or if the box covers code 4 at that cell.
        int y = main.checkMatrix(transform.position.y, "y");
        int x = main.checkMatrix(transform.position.x, "x");
        if (!inBoard(y, x) || main.mapObj[y, x] != gameObject || (underType == 4 && underY == y && underX == x))
        {
            arahGerak = "";
            return;
        }
        string arah = arahGerak;
        // With no slide direction stored, a fan blowing on the cell can start the slide.
        if (arah == "")
        {
            arah = fanWind(y, x);
        }
        int ny = y + dY(arah), nx = x + dX(arah);
        // The slide continues only into cells with code 0 or 4. Each later step takes 0.3 s and
        // loops back here.
        if (arah != "" && inBoard(ny, nx) && (main.map[ny, nx] == 0 || main.map[ny, nx] == 4))
        {
            arahGerak = arah;
            toObstacle();
            leave(y, x);
            occupy(ny, nx);
            animIce = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, cellPos(ny, nx), EZAnimation.linear, 0.3f, 0f, null, cekIceMove);
        }
        else
        {
            arahGerak = "";
        }
    }

    // after "melt" (killerObj_script puts the fire back on the cell)
    public void melted(SpriteBase sprite)
    {
        // map and mapObj are not touched here; only the sprite and the box's own fields are reset.
        UIButtonMaxi es = GetComponent<UIButtonMaxi>();
        es.SetAnimCompleteDelegate(null);
        es.gotoAndStop(0);
        es.Hide(true);
        iceStop = false;
        arahGerak = "";
        underType = 0;
        underObj = null;
        underX = underY = -1;
    }

    // direction of a fan blowing on (y,x) with nothing in between, "" if none
    private string fanWind(int y, int x)
    {
        // Each fan in fanInGame is checked in order, and the first whose lane reaches (y,x) sets
        // the direction.
        for (int f = 0; f < main.fanInGame.Count; f++)
        {
            fan_script fan = main.fanInGame[f].gameObject.GetComponent<fan_script>();
            int sy, sx, k;
            if ((fan.arahFan == "atas" || fan.arahFan == "bawah") && fan.koorFanX == x)
            {
                // The scan starts at the board edge opposite the fan's direction and steps toward
                // y. For example, "atas" with l = 6 checks rows 5 down to y + 1 and stops early at
                // a blocking cell; reaching y means nothing is in between.
                sy = fan.arahFan == "atas" ? 1 : -1;
                k = fan.arahFan == "atas" ? main.l - 1 : 0;
                while (k != y && !blocks(k, x)) k -= sy;
                if (k == y) return fan.arahFan;
            }
            else if ((fan.arahFan == "kiri" || fan.arahFan == "kanan") && fan.koorFanY == y)
            {
                sx = fan.arahFan == "kiri" ? 1 : -1;
                k = fan.arahFan == "kiri" ? main.p - 1 : 0;
                while (k != x && !blocks(y, k)) k -= sx;
                if (k == x) return fan.arahFan;
            }
        }
        return "";
    }

    private bool blocks(int y, int x)
    {
        int t = main.map[y, x];
        // Code -18 always blocks. Any other cell holding an object blocks unless its code is 4 or
        // 6.
        return t == -18 || (main.mapObj[y, x] != null && t != 4 && t != 6);
    }

    private void leave(int y, int x)
    {
        // The cell is released only if mapObj still points to this box; the under fields are
        // cleared either way.
        if (inBoard(y, x) && main.mapObj[y, x] == gameObject)
        {
            bool covered = underY == y && underX == x;
            main.map[y, x] = covered ? underType : 0;
            main.mapObj[y, x] = covered ? underObj : null;
        }
        underType = 0;
        underObj = null;
        underX = underY = -1;
    }

    private void occupy(int y, int x)
    {
        int t = main.map[y, x];
        GameObject o = main.mapObj[y, x];
        underType = 0;
        underObj = null;
        // Only objects with codes 4, 6, 10 and 14 are kept as covered. Otherwise, an escalator in
        // escalatorInGame whose position converts to (y,x) is still recorded as covered.
        if (o != null && o != gameObject && (t == 4 || t == 6 || t == 10 || t == 14))
        {
            underType = t;
            underObj = o;
        }
        else
        {
            for (int i = 0; i < main.escalatorInGame.Count; i++)
            {
                Transform e = main.escalatorInGame[i].transform;
                if (main.checkMatrix(e.position.y, "y") == y && main.checkMatrix(e.position.x, "x") == x)
                {
                    underType = 14;
                    underObj = e.gameObject;
                    break;
                }
            }
        }
        underY = y;
        underX = x;
        main.map[y, x] = myType;
        main.mapObj[y, x] = gameObject;
        nextKoorY = y;
        nextKoorX = x;
    }

    private void toObstacle()
    {
        GameObject parent = GameObject.Find("allObstacle");
        // Reparenting is skipped when allObstacle is missing or is already the parent.
        if (parent != null && transform.parent != parent.transform)
        {
            transform.parent = parent.transform;
        }
    }

    private Vector3 cellPos(int y, int x)
    {
        // The target is the centre of the emptyObj cell, keeping the box's own z.
        Vector3 c = main.emptyObj[y, x].transform.position;
        return new Vector3(c.x, c.y, transform.position.z);
    }

    private bool inBoard(int y, int x)
    {
        return y >= 0 && y < main.l && x >= 0 && x < main.p;
    }

    private static int dY(string arah)
    {
        // "atas" and "bawah" move the row by -1 and +1, and dX handles "kiri" and "kanan" for the
        // column. Any other string gives 0, so the step stays in place.
        return arah == "atas" ? -1 : (arah == "bawah" ? 1 : 0);
    }

    private static int dX(string arah)
    {
        return arah == "kiri" ? -1 : (arah == "kanan" ? 1 : 0);
    }
}
