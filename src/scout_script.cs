/*
 * Runs a camera scout during play. setScouting places the track on the scout's start cell, starts
 * a swine check that repeats every 0.1 s, and begins the sweep. sweep and nextSweep move the track
 * back and forth along arahScout between the start cell and the last visible cell, flipping
 * scoutingSet after each leg. checkScouting catches the swine when it is within 64 units of the
 * track on both axes and seen finds a clear line to it. Stopping or ending play cancels the check
 * and the sweep chain.
 */
using UnityEngine;

// Camera scout on the ring. It watches its column/row (arahScout) starting at cell scoutY,scoutX;
// the track (its light) sweeps from that cell to the farthest cell it can see and back.
// A swine under the light and in sight (not behind a box or inside the cardboard) is caught.
public class scout_script : MonoBehaviour
{
    public UIButtonMaxi track;
    public string arahScout;
    /// <summary>
    /// Track rotation in whole degrees, wrapped to 0–359 by saveScoutingPosition, e.g. 359.7 rounds
    /// to 360 and becomes 0.
    /// </summary>
    public int normal;
    public int scoutX;
    public int scoutY;
    public int scoutingSet;
    public EZAnimation rotateScout;
    public EZAnimation moveTrack;

    private Main_Script main;

    void Awake()
    {
        GameObject controller = GameObject.Find("Controller");
        if (controller != null)
        {
            main = controller.GetComponent<Main_Script>();
        }
    }

    void Start()
    {
        if (main != null && main.onLevelEditor)
        {
            gameObject.GetComponent<UIButtonMaxi>().SetValueChangedDelegate(klikScout);
        }
    }

    // editor: a click takes the scout (and its track) off the ring
    void klikScout(IUIObject obj)
    {
        if (main.onLevelEditor && !main.startPlay && !main.modeRotate && !main.modePatroli)
        {
            main.scoutInGame.Remove(gameObject.GetComponent<UIButtonMaxi>());
            Destroy(gameObject);
        }
    }

    // angle at play start, put back by gameStopped
    public void saveScoutingPosition()
    {
        normal = ((Mathf.RoundToInt(transform.eulerAngles.z) % 360) + 360) % 360;
    }

    public void setScouting()
    {
        // Without Main_Script, a track or a known direction, there is nothing to sweep.
        if (main == null || track == null || (dY() == 0 && dX() == 0))
        {
            return;
        }
        track.transform.eulerAngles = new Vector3(0, 0, normal);
        if (inBoard(scoutY, scoutX))
        {
            track.transform.position = cellPos(scoutY, scoutX);
        }
        // CancelInvoke runs first so a repeated call does not stack two checks.
        CancelInvoke("checkScouting");
        InvokeRepeating("checkScouting", 0f, 0.1f);
        sweep();
    }

    // scoutingSet 1: light goes away from the camera, 2: comes back
    private void sweep()
    {
        int n = 0;
        // n counts open cells from the start cell outward, stopping at the board edge or a cell
        // that blocks the view. For example, cells 0 to 3 open and a box at 4 gives n = 4, so the
        // outward leg ends at cell 3.
        while (inBoard(scoutY + dY() * n, scoutX + dX() * n) && !blocksView(scoutY + dY() * n, scoutX + dX() * n))
        {
            n++;
        }
        Vector3 target = track.transform.position;
        // With n = 0 the target is the current position, so the track stays put while legs keep
        // chaining.
        if (n > 0)
        {
            int k = scoutingSet == 1 ? n - 1 : 0;
            target = cellPos(scoutY + dY() * k, scoutX + dX() * k);
        }
        // Each leg takes 0.5 s per 128 units of Manhattan distance, plus 0.5 s before it starts.
        // The end cell is recomputed every leg, so a box moved into the lane shortens the sweep.
        float jarak = Mathf.Abs(target.x - track.transform.position.x) + Mathf.Abs(target.y - track.transform.position.y);
        moveTrack = AnimatePosition.Do(track.gameObject, EZAnimation.ANIM_MODE.To, target, EZAnimation.linear, jarak / 128f * 0.5f, 0.5f, null, nextSweep);
    }

    private void nextSweep(EZAnimation anim)
    {
        moveTrack = null;
        if (main.stopcek || !main.startPlay || track == null)
        {
            return;
        }
        // Switches between the outward leg (1) and the return leg (2).
        scoutingSet = scoutingSet == 1 ? 2 : 1;
        sweep();
    }

    void checkScouting()
    {
        if (main.stopcek || main.lose || main.next)
        {
            CancelInvoke("checkScouting");
            return;
        }
        // These states skip the check but keep it repeating.
        if (main.isTransporting || main.caughtUp || main.koorSwineX == -1 || main.koorSwineY == -1)
        {
            return;
        }
        Vector3 sw = main.swine.transform.position;
        Vector3 tr = track.transform.position;
        if (Mathf.Abs(sw.x - tr.x) < 64f && Mathf.Abs(sw.y - tr.y) < 64f && seen(main.koorSwineY, main.koorSwineX))
        {
            caught();
        }
    }

    private bool seen(int y, int x)
    {
        // Walks outward from the start cell. A blocking cell before (y,x) hides the swine, and
        // (y,x) itself is tested for blocking before it counts as seen.
        for (int n = 0; inBoard(scoutY + dY() * n, scoutX + dX() * n); n++)
        {
            int cy = scoutY + dY() * n, cx = scoutX + dX() * n;
            if (blocksView(cy, cx))
            {
                return false;
            }
            if (cy == y && cx == x)
            {
                return true;
            }
        }
        return false;
    }

    private bool blocksView(int y, int x)
    {
        int t = main.map[y, x];
        return t == 1 || t == 2 || t == 3 || t == 7 || t == 8 || t == 9 || t == 17 || t == 18 || t == 19 || t == -18;
    }

    // ketahuan kamera: babi tidak bisa jalan lagi, level gagal
    private void caught()
    {
        // caughtUp also makes the checks of every other scout skip.
        CancelInvoke("checkScouting");
        main.caughtUp = true;
        main.swineCaught("gagal");
        main.SC.playAlert();
    }

    private Vector3 cellPos(int y, int x)
    {
        Vector3 c = main.emptyObj[y, x].transform.position;
        // The track gets a fixed z of 845, whatever the z of the cell object.
        return new Vector3(c.x, c.y, 845f);
    }

    private bool inBoard(int y, int x)
    {
        return y >= 0 && y < main.l && x >= 0 && x < main.p;
    }

    private int dY()
    {
        return arahScout == "atas" ? -1 : (arahScout == "bawah" ? 1 : 0);
    }

    private int dX()
    {
        return arahScout == "kiri" ? -1 : (arahScout == "kanan" ? 1 : 0);
    }
}
