/*
 * Runs a hazard tile in both the level editor and play, with all shared state kept on the
 * Main_Script that Start finds. Every other method reads that main reference. In the editor, a
 * click either spawns an item of myType or deletes this object, first clearing its grid cell and
 * its entries in the shared lists. In play, duriLoop raises the thorns and ends the level if the
 * swine is within 100 units; otherwise it polls with cekSwinePos1 every 0.3 s while duriTurun
 * lowers them after 3 s and may hand a waiting box to a matching fan. fireLoop ignites, melts a
 * code-3 box sharing its cell, and polls with cekSwinePos2, while burning swaps to the steady
 * flame once ignition ends.
 */
using UnityEngine;
using System.Collections;

public class killerObj_script : MonoBehaviour
{
    /// <summary>
    /// Item type handed to main.createItem when a click lands on one of the two spawn x positions
    /// checked in klikObs.
    /// </summary>
    public int myType;
    /// <summary>
    /// saveY and saveX locate saveWaitingItem in main.map and main.mapObj, which are indexed [row,
    /// column], so saveY is always the first index.
    /// </summary>
    public int saveX;
    public int saveY;
    /// <summary>
    /// Compared with a fan's arahFan in duriTurun: "atas" and "bawah" match fans by column
    /// (koorFanX), "kiri" and "kanan" by row (koorFanY); any other value starts no scan.
    /// </summary>
    public string moveDirection;
    /// <summary>
    /// duriTurun only acts if this object is still the one stored in mapObj[saveY, saveX] when the
    /// thorns lower.
    /// </summary>
    public GameObject saveWaitingItem;
    private Main_Script main;
    /// <summary>
    /// fireX and fireY are computed in fireLoop and reused by every cekSwinePos2 call, so fireLoop
    /// must run before the poll starts.
    /// </summary>
    private int fireX;
    private int fireY;
    /// <summary>
    /// Set once this fire has melted the code-3 box in its cell; while true, fireLoop does not
    /// start the cekSwinePos2 poll.
    /// </summary>
    private bool melting;


    /// <summary>
    /// Holds the UIButtonMaxi components found on the melted box and its children; only the entry
    /// at index 1 is used, and it is hidden.
    /// </summary>
    private UIButtonMaxi[] iceChildren;

    /// <summary>
    /// Caches main before anything else runs, because every other method dereferences it.
    /// </summary>
    void Start()
    {
        main = GameObject.Find("Controller").GetComponent<Main_Script>();
        if (main.onLevelEditor)
        {
            // The click handler is registered only in editor mode, so in play klikObs is never
            // wired up by this script.
            gameObject.GetComponent<UIButtonMaxi>().SetValueChangedDelegate(klikObs);
        }


    }

    void Update()
    {
    }

    /// <summary>
    /// Editor click: either spawns a fresh item or removes this hazard from the level data and
    /// destroys it.
    /// </summary>
    void klikObs(IUIObject obj)
    {
        // Clicks are ignored while a playtest runs or while rotate or patrol editing is active.
        if (main.onLevelEditor && !main.startPlay && !main.modeRotate && !main.modePatroli)
        {
            // The x position is rounded, so an object sitting at exactly -925 or 785 spawns a new
            // item of myType instead of being deleted.
            if (Mathf.Round(gameObject.transform.position.x) == -925 || Mathf.Round(gameObject.transform.position.x) == 785)
            {
                main.createItem(myType);
            }
            else
            {
                // Cells are 128 units. For example, with y = -300 and yLatarNow = 84, |(-300) -
                // 84| / 128 = 3; with x = 200 and xLatarNow = 56, |256| / 128 = 2. So the cell is
                // map[3, 2], the first index coming from y.
                main.getKolom = (int)(Mathf.Abs(gameObject.transform.position.y - (main.yLatarNow)) / 128);
                main.getBaris = (int)(Mathf.Abs((gameObject.transform.position.x) + (main.xLatarNow)) / 128);
                // Marks the cell empty (code 0, no object) so later grid scans treat it as free.
                main.map[main.getKolom, main.getBaris] = 0;
                main.mapObj[main.getKolom, main.getBaris] = null;
                // Drops this object from each shared hazard list (duri, fire, holeInGame) before
                // destruction, so no list keeps a reference to a destroyed object.
                for (int i = 0; i < main.duri.Count; i++)
                {
                    if (main.duri[i].gameObject == gameObject)
                    {
                        main.duri.RemoveAt(i);
                    }
                }

                for (int i = 0; i < main.fire.Count; i++)
                {
                    if (main.fire[i].gameObject == gameObject)
                    {
                        main.fire.RemoveAt(i);
                    }
                }

                for (int i = 0; i < main.holeInGame.Count; i++)
                {
                    if (main.holeInGame[i].gameObject == gameObject)
                    {
                        main.holeInGame.RemoveAt(i);
                    }
                }

                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Maps a hazard type code to a flag on main: 4 sets foundFire, 6 sets foundThorn, and 5 and 10
    /// both set dead; any other code changes nothing.
    /// </summary>
    public void dangerous(int type)
    {
        if (type == 4)
        {
            main.foundFire = true;
        }
        else if (type == 5)
        {
            main.dead = true;
        }
        else if (type == 6)
        {
            main.foundThorn = true;
        }
        else if (type == 10)
        {
            main.dead = true;
        }
    }

    /// <summary>
    /// Thorn cycle step: plays the thorn sound, shows frame 1 (raised), then either ends the level
    /// or starts the 0.3 s poll and the 3 s lowering coroutine.
    /// </summary>
    void duriLoop()
    {
        // Does nothing once the level is lost or stopcek is set, so a second hazard cannot replay
        // the failure sequence.
        if (!main.lose && !main.stopcek)
        {
            main.SC.playDuri();
            gameObject.GetComponent<UIButtonMaxi>().gotoAndStop(1);
            // The swine counts as hit when its x and y are each strictly within 100 units of this
            // object and it is not transporting; a transporting swine is never hit.
            if (main.swine.transform.position.x > gameObject.transform.position.x - 100 && main.swine.transform.position.x < gameObject.transform.position.x + 100 && main.swine.transform.position.y < gameObject.transform.position.y + 100 && main.swine.transform.position.y > gameObject.transform.position.y - 100 && main.isTransporting == false)
            {
                // Stops any further scheduled duriLoop calls on this object.
                CancelInvoke("duriLoop");
                // The position is read before the swine animation is stopped and written back
                // afterwards with the same z.
                float x = main.swine.transform.position.x;
                float y = main.swine.transform.position.y;
                // Failure state: lose and stopcek block every later check here, and input and
                // movement are turned off through blhKlik and blhGerak.
                main.lose = true;
                main.blhKlik = false;
                main.blhGerak = false;
                main.stopcek = true;
                main.next = true;
                if (main.animSwine != null) main.animSwine.Stop();
                main.swine.transform.position = new Vector3(x, y, main.swine.transform.position.z);
                // main.levelFailed is registered to run when the "gagal" animation completes, so
                // the failure screen follows the animation.
                main.swine.SetAnimCompleteDelegate(main.levelFailed);
                main.swine.playAnimCode("gagal");
                // Moves UIcam to x = -3000.
                main.UIcam.transform.position = new Vector3(-3000, 0, 0);
                main.SC.stopJalan();
                main.SC.playTeriak();
                // Reports achievement entry 16 to SaveValue; fire deaths report entry 17 instead.
                SaveValue.Instance.checkRequired(SaveValue.Instance.IDAch[16]);
                // Freezes every wolf that has a running animWolf: its coroutines and patrol flags
                // are cleared, the animation is stopped and released, its position is written
                // back, and it is shown at frame 0.
                for (int i = 0; i < main.wolfInGame.Count; i++)
                {
                    if (main.wolfInGame[i].gameObject.GetComponent<wolf_script>().animWolf != null)
                    {
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().StopAllCoroutines();
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().blhPatroli = false;
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().balikPos = false;
                        float xpos = main.wolfInGame[i].transform.position.x;
                        float ypos = main.wolfInGame[i].transform.position.y;
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().animWolf.Stop();
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().animWolf = null;
                        main.wolfInGame[i].transform.position = new Vector3(xpos, ypos, main.wolfInGame[i].transform.position.z);
                        main.wolfInGame[i].gotoAndStop(0);
                    }
                }
                // Stops all coroutines on main as the last step of the failure sequence.
                main.StopAllCoroutines();
            }
            else
            {

                //cek koordinat swine turun ke bawah
                CancelInvoke("cekSwinePos1");
                // The poll is cancelled before being restarted so repeated duriLoop calls never
                // stack two cekSwinePos1 schedules.
                InvokeRepeating("cekSwinePos1", 0f, 0.3f);
                // Unity's overloaded comparison makes a destroyed component equal null, so the
                // coroutine is only started on a live object.
                if (this != null)
                    StartCoroutine(duriTurun());
            }
        }
    }

    /// <summary>
    /// Runs every 0.3 s while the thorns are up, repeating duriLoop's hit test and its failure
    /// sequence; it is cancelled by duriTurun after 3 s or by a hit.
    /// </summary>
    void cekSwinePos1()
    {
        if (!main.lose && !main.stopcek)
        {
            if (main.swine.transform.position.x > gameObject.transform.position.x - 100 && main.swine.transform.position.x < gameObject.transform.position.x + 100 && main.swine.transform.position.y < gameObject.transform.position.y + 100 && main.swine.transform.position.y > gameObject.transform.position.y - 100 && main.isTransporting == false)
            {
                // Both the thorn cycle and this poll are cancelled so neither can trigger again
                // after the hit.
                CancelInvoke("duriLoop");
                CancelInvoke("cekSwinePos1");
                float x = main.swine.transform.position.x;
                float y = main.swine.transform.position.y;
                main.lose = true;
                main.blhKlik = false;
                main.blhGerak = false;
                main.stopcek = true;
                main.next = true;
                if (main.animSwine != null) main.animSwine.Stop();
                main.swine.transform.position = new Vector3(x, y, main.swine.transform.position.z);
                main.swine.SetAnimCompleteDelegate(main.levelFailed);
                main.swine.playAnimCode("gagal");
                main.UIcam.transform.position = new Vector3(-3000, 0, 0);
                main.SC.stopJalan();
                main.SC.playTeriak();
                SaveValue.Instance.checkRequired(SaveValue.Instance.IDAch[16]);
                for (int i = 0; i < main.wolfInGame.Count; i++)
                {
                    if (main.wolfInGame[i].gameObject.GetComponent<wolf_script>().animWolf != null)
                    {
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().StopAllCoroutines();
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().blhPatroli = false;
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().balikPos = false;
                        float xpos = main.wolfInGame[i].transform.position.x;
                        float ypos = main.wolfInGame[i].transform.position.y;
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().animWolf.Stop();
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().animWolf = null;
                        main.wolfInGame[i].transform.position = new Vector3(xpos, ypos, main.wolfInGame[i].transform.position.z);
                        main.wolfInGame[i].gotoAndStop(0);
                    }
                }
                main.StopAllCoroutines();
            }
        }
    }
    //turun
    IEnumerator duriTurun()
    {
        // The thorns stay raised for 3 seconds, the window in which cekSwinePos1 can still catch
        // the swine.
        yield return new WaitForSeconds(3f);
        // Ends the poll and shows frame 0 (lowered) before any waiting box is handed on.
        CancelInvoke("cekSwinePos1");
        gameObject.GetComponent<UIButtonMaxi>().gotoAndStop(0);
        // Only scans when fans exist and a box was left waiting.
        if (main.fanInGame.Count > 0 && saveWaitingItem != null)
        {

            for (int i = 0; i < main.fanInGame.Count; i++)
            {

                fan_script fan = main.fanInGame[i].gameObject.GetComponent<fan_script>();
                // Only a fan whose arahFan equals this object's moveDirection is considered.
                if (fan.arahFan == moveDirection)
                {
                    if (moveDirection == "atas" || moveDirection == "bawah")
                    {

                        // Vertical case: the fan must share the box's column.
                        if (fan.koorFanX == saveX)
                        {
                            if (fan.arahFan == "atas")
                            {
                                // Scans the column from row l-1 toward row 1; row 0 is never
                                // visited. Reaching saveY before any blocker means the box is
                                // reachable.
                                for (int k = main.l - 1; k > 0; k--)
                                {
                                    if (saveY == k)
                                    {

                                        // The box is acted on only if it still occupies its saved
                                        // cell.
                                        if (main.mapObj[saveY, saveX] != null && main.mapObj[saveY, saveX] == saveWaitingItem)
                                        {
                                            // A box in a cell coded 3 is not blown; instead it
                                            // gets an ice-move check.
                                            if (main.map[saveY, saveX] != 3)
                                            {
                                                fan.blowItem(saveWaitingItem, saveY, saveX, saveWaitingItem.GetComponent<box_script>().myType);
                                            }
                                            else
                                            {
                                                // A zero-duration move to the box's current
                                                // position, used only so cekIceMove runs as the
                                                // completion callback.
                                                saveWaitingItem.GetComponent<box_script>().animIce = AnimatePosition.Do(saveWaitingItem, EZAnimation.ANIM_MODE.To,
                                            new Vector3(saveWaitingItem.transform.position.x, saveWaitingItem.transform.position.y, saveWaitingItem.transform.position.z), EZAnimation.linear, .0f,
                                            0.0f, null, saveWaitingItem.GetComponent<box_script>().cekIceMove);
                                            }
                                        }
                                        // Stops the scan once the box's row is reached, whether or
                                        // not it was acted on.
                                        break;
                                    }
                                    else
                                    if (main.map[k, saveX] == -18 || (main.mapObj[k, saveX] != null && main.map[k, saveX] != 4 && main.map[k, saveX] != 6))
                                    {
                                        // A cell coded -18, or one holding an object whose code is
                                        // neither 4 nor 6, blocks the path, so the scan ends
                                        // without touching the box. Codes 4 and 6 are passable.
                                        break;
                                    }
                                }
                            }
                            else if (fan.arahFan == "bawah")
                            {
                                // Scans the column from row 0 toward row l-2 for a downward fan,
                                // using the same reach and block rules as the upward scan.
                                for (int k = 0; k < main.l - 1; k++)
                                {
                                    if (saveY == k)
                                    {

                                        if (main.mapObj[saveY, saveX] != null && main.mapObj[saveY, saveX] == saveWaitingItem)
                                        {
                                            if (main.map[saveY, saveX] != 3)
                                            {
                                                fan.blowItem(saveWaitingItem, saveY, saveX, saveWaitingItem.GetComponent<box_script>().myType);
                                            }
                                            else
                                            {
                                                saveWaitingItem.GetComponent<box_script>().animIce = AnimatePosition.Do(saveWaitingItem, EZAnimation.ANIM_MODE.To,
                                            new Vector3(saveWaitingItem.transform.position.x, saveWaitingItem.transform.position.y, saveWaitingItem.transform.position.z), EZAnimation.linear, .0f,
                                            0.0f, null, saveWaitingItem.GetComponent<box_script>().cekIceMove);
                                            }
                                        }
                                        break;

                                    }
                                    else
                                    if (main.map[k, saveX] == -18 || (main.mapObj[k, saveX] != null && main.map[k, saveX] != 4 && main.map[k, saveX] != 6))
                                    {
                                        break;
                                    }
                                }
                            }
                            // The first matching fan in the box's column ends the fan loop, even
                            // if its scan was blocked.
                            break;
                        }

                    }
                    else if (moveDirection == "kiri" || moveDirection == "kanan")
                    {
                        if (fan.koorFanY == saveY)
                        {
                            if (fan.arahFan == "kiri")
                            {
                                // Horizontal case: scans row saveY from column p-1 toward column
                                // 1; column 0 is never visited.
                                for (int k = main.p - 1; k > 0; k--)
                                {
                                    if (saveX == k)
                                    {

                                        if (main.mapObj[saveY, saveX] != null && main.mapObj[saveY, saveX] == saveWaitingItem)
                                        {
                                            if (main.map[saveY, saveX] != 3)
                                            {
                                                fan.blowItem(saveWaitingItem, saveY, saveX, saveWaitingItem.GetComponent<box_script>().myType);
                                            }
                                            else
                                            {
                                                saveWaitingItem.GetComponent<box_script>().animIce = AnimatePosition.Do(saveWaitingItem, EZAnimation.ANIM_MODE.To,
                                            new Vector3(saveWaitingItem.transform.position.x, saveWaitingItem.transform.position.y, saveWaitingItem.transform.position.z), EZAnimation.linear, .0f,
                                            0.0f, null, saveWaitingItem.GetComponent<box_script>().cekIceMove);
                                            }
                                        }
                                        break;
                                    }
                                    else
                                     if (main.map[saveY, k] == -18 || (main.mapObj[saveY, k] != null && main.map[saveY, k] != 4 && main.map[saveY, k] != 6))
                                    {
                                        break;
                                    }
                                }
                            }
                            else if (fan.arahFan == "kanan")
                            {
                                // Scans row saveY from column 0 toward column p-2.
                                for (int k = 0; k < main.p - 1; k++)
                                {
                                    if (saveX == k)
                                    {

                                        if (main.mapObj[saveY, saveX] != null && main.mapObj[saveY, saveX] == saveWaitingItem)
                                        {
                                            if (main.map[saveY, saveX] != 3)
                                            {
                                                fan.blowItem(saveWaitingItem, saveY, saveX, saveWaitingItem.GetComponent<box_script>().myType);
                                            }
                                            else
                                            {
                                                saveWaitingItem.GetComponent<box_script>().animIce = AnimatePosition.Do(saveWaitingItem, EZAnimation.ANIM_MODE.To,
                                            new Vector3(saveWaitingItem.transform.position.x, saveWaitingItem.transform.position.y, saveWaitingItem.transform.position.z), EZAnimation.linear, .0f,
                                            0.0f, null, saveWaitingItem.GetComponent<box_script>().cekIceMove);
                                            }
                                        }
                                        break;

                                    }
                                    else
                                    if (main.map[saveY, k] == -18 || (main.mapObj[saveY, k] != null && main.map[saveY, k] != 4 && main.map[saveY, k] != 6))
                                    {
                                        break;
                                    }
                                }
                            }
                            // The first matching fan in the box's row ends the fan loop.
                            break;
                        }
                    }
                }

            }
        }
    }

    //fire

    void fireLoop()
    {
        // Fire cycle step. melting is reset so a fresh cycle can start its poll, and any repeating
        // fireLoop schedule is cancelled.
        melting = false;
        CancelInvoke("fireLoop");
        // When "fireOn" completes, burning swaps to the "fire1" loop; a swine hit below clears
        // this delegate so the swap never happens.
        gameObject.GetComponent<UIButtonMaxi>().SetAnimCompleteDelegate(burning);
        gameObject.GetComponent<UIButtonMaxi>().playAnimCode("fireOn");
        // Cell index is computed as in klikObs: for example, x = 200 with xLatarNow = 56 gives
        // column 2. The result is stored for cekSwinePos2.
        fireX = (int)(Mathf.Abs((gameObject.transform.position.x) + (main.xLatarNow)) / 128);
        fireY = (int)(Mathf.Abs(gameObject.transform.position.y - (main.yLatarNow)) / 128);

        // Code 3 in this cell means a box is present; it melts only if it is also within 100 units
        // on both axes.
        if (main.map[fireY, fireX] == 3)
        {
            if (main.mapObj[fireY, fireX].transform.position.x > gameObject.transform.position.x - 100 && main.mapObj[fireY, fireX].transform.position.x < gameObject.transform.position.x + 100 && main.mapObj[fireY, fireX].transform.position.y < gameObject.transform.position.y + 100 && main.mapObj[fireY, fireX].transform.position.y > gameObject.transform.position.y - 100)
            {
                float x = main.mapObj[fireY, fireX].transform.position.x;
                float y = main.mapObj[fireY, fireX].transform.position.y;
                // iceStop is set and any running ice move is ended, so the box stops where it is
                // before melting.
                main.mapObj[fireY, fireX].GetComponent<box_script>().iceStop = true;
                if (main.mapObj[fireY, fireX].GetComponent<box_script>().animIce != null)
                    main.mapObj[fireY, fireX].GetComponent<box_script>().animIce.End();
                // The box keeps its x and y and is moved to z = 750.
                main.mapObj[fireY, fireX].transform.position = new Vector3(x, y, 750);
                iceChildren = main.mapObj[fireY, fireX].GetComponentsInChildren<UIButtonMaxi>();
                iceChildren[1].Hide(true);
                // box_script.melted runs when the "melt" animation finishes.
                main.mapObj[fireY, fireX].GetComponent<UIButtonMaxi>().SetAnimCompleteDelegate(main.mapObj[fireY, fireX].GetComponent<box_script>().melted);
                main.mapObj[fireY, fireX].GetComponent<UIButtonMaxi>().playAnimCode("melt");
                main.SC.playEs_Uap();
                // The flame switches to "fireOff" while the box melts.
                gameObject.GetComponent<UIButtonMaxi>().playAnimCode("fireOff");
                CancelInvoke("cekSwinePos2");
                // The cell is taken over by this fire: code 4 with this object, which the fan
                // scans treat as passable.
                main.map[fireY, fireX] = 4;
                main.mapObj[fireY, fireX] = gameObject;
                melting = true;
                main.SC.playEs_Uap();
            }

        }
        // The swine test still runs even if a box was just melted in this call.
        if (!main.lose)
        {

            if (main.swine.transform.position.x > gameObject.transform.position.x - 100 && main.swine.transform.position.x < gameObject.transform.position.x + 100 && main.swine.transform.position.y < gameObject.transform.position.y + 100 && main.swine.transform.position.y > gameObject.transform.position.y - 100 && main.isTransporting == false)
            {
                // Clearing the delegate keeps burning from restarting the flame after the death
                // animation begins.
                gameObject.GetComponent<UIButtonMaxi>().SetAnimCompleteDelegate(null);
                float x = main.swine.transform.position.x;
                float y = main.swine.transform.position.y;
                main.lose = true;
                main.blhKlik = false;
                main.blhGerak = false;
                main.stopcek = true;
                main.next = true;
                if (main.animSwine != null) main.animSwine.Stop();
                main.swine.transform.position = new Vector3(x, y, main.swine.transform.position.z);
                main.SC.jalan.Stop();
                main.swine.SetAnimCompleteDelegate(main.levelFailed);
                // Fire deaths play "terpanggang" and then call levelFailed on completion,
                // mirroring the thorn failure path.
                main.swine.playAnimCode("terpanggang");
                main.SC.stopJalan();
                main.SC.playEs_Uap();
                SaveValue.Instance.checkRequired(SaveValue.Instance.IDAch[17]);
                main.UIcam.transform.position = new Vector3(-3000, 0, 0);
                for (int i = 0; i < main.wolfInGame.Count; i++)
                {
                    if (main.wolfInGame[i].gameObject.GetComponent<wolf_script>().animWolf != null)
                    {
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().StopAllCoroutines();
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().blhPatroli = false;
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().balikPos = false;
                        float xpos = main.wolfInGame[i].transform.position.x;
                        float ypos = main.wolfInGame[i].transform.position.y;
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().animWolf.Stop();
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().animWolf = null;
                        main.wolfInGame[i].transform.position = new Vector3(xpos, ypos, main.wolfInGame[i].transform.position.z);
                        main.wolfInGame[i].gotoAndStop(0);
                    }
                }
                main.StopAllCoroutines();
            }
            else if (!melting)
            {

                // Polls every 0.3 s only while nothing is melting; a melt in this call leaves the
                // poll off.
                CancelInvoke("cekSwinePos2");
                InvokeRepeating("cekSwinePos2", 0f, 0.3f);
            }
        }
    }

    /// <summary>
    /// Repeated fire poll: it melts a code-3 box that moves into the stored cell and ends the level
    /// if the swine comes within 100 units.
    /// </summary>
    void cekSwinePos2()
    {
        // Uses fireX and fireY from the last fireLoop, so the cell is not recomputed here.
        if (main.map[fireY, fireX] == 3)
        {
            if (main.mapObj[fireY, fireX].transform.position.x > gameObject.transform.position.x - 100 && main.mapObj[fireY, fireX].transform.position.x < gameObject.transform.position.x + 100 && main.mapObj[fireY, fireX].transform.position.y < gameObject.transform.position.y + 100 && main.mapObj[fireY, fireX].transform.position.y > gameObject.transform.position.y - 100)
            {
                float x = main.mapObj[fireY, fireX].transform.position.x;
                float y = main.mapObj[fireY, fireX].transform.position.y;
                main.mapObj[fireY, fireX].GetComponent<box_script>().iceStop = true;
                if (main.mapObj[fireY, fireX].GetComponent<box_script>().animIce != null)
                    main.mapObj[fireY, fireX].GetComponent<box_script>().animIce.End();
                main.mapObj[fireY, fireX].transform.position = new Vector3(x, y, 750);
                iceChildren = main.mapObj[fireY, fireX].GetComponentsInChildren<UIButtonMaxi>();
                iceChildren[1].Hide(true);
                main.mapObj[fireY, fireX].GetComponent<UIButtonMaxi>().SetAnimCompleteDelegate(main.mapObj[fireY, fireX].GetComponent<box_script>().melted);
                main.mapObj[fireY, fireX].GetComponent<UIButtonMaxi>().playAnimCode("melt");
                main.SC.playEs_Uap();
                gameObject.GetComponent<UIButtonMaxi>().playAnimCode("fireOff");
                // The melt cancels this poll, but the swine check below still runs in the same
                // call.
                CancelInvoke("cekSwinePos2");
                main.map[fireY, fireX] = 4;
                main.mapObj[fireY, fireX] = gameObject;
                melting = true;
            }
        }
        // Unlike fireLoop, this check does not clear the fire's animation delegate; once lose is
        // set, later calls skip the swine test.
        if (!main.lose)
        {

            if (main.swine.transform.position.x > gameObject.transform.position.x - 100 && main.swine.transform.position.x < gameObject.transform.position.x + 100 && main.swine.transform.position.y < gameObject.transform.position.y + 100 && main.swine.transform.position.y > gameObject.transform.position.y - 100 && main.isTransporting == false)
            {
                CancelInvoke("cekSwinePos2");
                float x = main.swine.transform.position.x;
                float y = main.swine.transform.position.y;
                main.lose = true;
                main.blhKlik = false;
                main.blhGerak = false;
                main.stopcek = true;
                main.next = true;
                if (main.animSwine != null) main.animSwine.Stop();
                main.swine.transform.position = new Vector3(x, y, main.swine.transform.position.z);
                main.SC.jalan.Stop();
                main.swine.SetAnimCompleteDelegate(main.levelFailed);
                main.swine.playAnimCode("terpanggang");
                main.SC.stopJalan();
                main.SC.playEs_Uap();
                SaveValue.Instance.checkRequired(SaveValue.Instance.IDAch[17]);
                main.UIcam.transform.position = new Vector3(-3000, 0, 0);
                for (int i = 0; i < main.wolfInGame.Count; i++)
                {
                    if (main.wolfInGame[i].gameObject.GetComponent<wolf_script>().animWolf != null)
                    {
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().StopAllCoroutines();
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().blhPatroli = false;
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().balikPos = false;
                        float xpos = main.wolfInGame[i].transform.position.x;
                        float ypos = main.wolfInGame[i].transform.position.y;
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().animWolf.Stop();
                        main.wolfInGame[i].gameObject.GetComponent<wolf_script>().animWolf = null;
                        main.wolfInGame[i].transform.position = new Vector3(xpos, ypos, main.wolfInGame[i].transform.position.z);
                        main.wolfInGame[i].gotoAndStop(0);
                    }
                }
                main.StopAllCoroutines();
            }
        }
    }

    /// <summary>
    /// Completion callback for "fireOn": the delegate is cleared first so that finishing "fire1"
    /// does not call burning again.
    /// </summary>
    private void burning(SpriteBase spr)
    {
        gameObject.GetComponent<UIButtonMaxi>().SetAnimCompleteDelegate(null);
        gameObject.GetComponent<UIButtonMaxi>().playAnimCode("fire1");
    }

}
