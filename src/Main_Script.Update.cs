/*
 * Reads keyboard and pointer input on every frame and turns it into board actions for the swine, a
 * wolf patrol and the level objects. An arrow key puts one neighbouring cell, the door or
 * doorLever into jalur and calls cekJalur. A held pointer feeds addJalur, or addJalurPatroli in
 * patrol mode, and releasing it hands the finished path to cekJalur or to the selected wolf's
 * patroli list. The pointer also drags whichever object blhMove, moveSwine, moveDoor,
 * moveDoorLever or moveLaserLever selects. On release that object is snapped to a board cell
 * (emptyObj) or a border cell (secEmptyObj), which updates map, mapObj, the coordinate fields and
 * the item lists, or it is parked or destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Xml.Serialization;

public partial class Main_Script : MonoBehaviour
{
    /// <summary>
    /// Runs in this order each frame: Z-key zoom, arrow-key moves, tracking of the held arrow, then
    /// either the held-pointer handling or the release handling, and last the P key. All results go
    /// into shared fields such as jalur, blhKlik, map, mapObj, item and idxItem, not into return
    /// values.
    /// </summary>
    void Update()
    {
        // Keyboard zoom applies only when isPC() is true and play is running on gameMode 2, which
        // prepare builds as the 10x8 board.
        if (isPC())
        {
            if (gameMode == 2 && onPlay)
            {
                if (Input.GetKeyDown(KeyCode.Z))
                {
                    // Pressing Z zooms out only when no zoom is running and Z has not already done
                    // so. zoomWithKeyDown marks this zoom as started by the key.
                    if (isZooming == false && zoomWithKeyDown == false)
                    {
                        zoomWithKeyDown = true;
                        zoomOut();
                    }
                }

                else if (Input.GetKeyUp(KeyCode.Z))
                {
                    // Releasing Z zooms back in only when isZooming is set and zoomWithKeyDown
                    // shows the key started it. While zoomWithKeyDown is false, releasing Z does
                    // nothing, even if isZooming is true.
                    if (isZooming == true && zoomWithKeyDown == true)
                    {
                        zoomWithKeyDown = false;
                        zoomIn();
                    }
                }
            }
        }

        // Arrow keys are read with GetKey, so a branch acts on every frame the key is held while
        // blhKlik is true and no zoom runs. The checks form an else-if chain, so Up wins over
        // Down, Left and Right when several keys are held.
        if (blhKlik == true && isZooming == false)
        {
            if (isPC())
            {
                // Every arrow branch first resets idx to 0 and tmp to 1 and empties jalur, so the
                // one-entry path built here replaces any earlier path.
                if (Input.GetKey(KeyCode.UpArrow))
                {
                    idx = 0;
                    tmp = 1;
                    // Because jalur is emptied first, the push branch below, which adds nothing,
                    // leaves the path empty.
                    jalur.Clear();
                    // A rounded y equal to yLatarNow is the top row, since checkMatrix gives row 0
                    // there. Only lower rows get an upward step; from the top row the door, the
                    // lever or a push is tried instead.
                    if (Mathf.Round(swine.transform.position.y) != yLatarNow)
                    {
                        // keyPress and arrow let the release check further down see when this key
                        // is let go. CancelInvoke stops the repeating quietSwine calls that a
                        // short pointer release schedules with InvokeRepeating.
                        keyPress = true;
                        arrow = "up";
                        CancelInvoke("quietSwine");
                        // The target is the cell one row up in emptyObj, which is indexed [row,
                        // column]. The top-row case is excluded above, so while koorSwineY matches
                        // the swine's position the row index stays at 0 or more.
                        jalur.Add(emptyObj[koorSwineY - 1, koorSwineX]);
                        cekJalur();
                    }

                    else if (koorSwineY == koorPintuY && koorSwineX == koorPintuX && arahkePintu == "atas")
                    {
                        // Reached only from the top row. When the swine stands on the door's edge
                        // cell and the door was dropped on the top border (arahkePintu "atas"),
                        // the door itself becomes the only path entry.
                        jalur.Add(door);
                        cekJalur();
                    }

                    else if (koorSwineY == doorLeverY && koorSwineX == doorLeverX && arahDoorLever == "bawah")
                    {
                        // A lever dropped on the top border carries arahDoorLever "bawah", so Up
                        // checks for that value. Frame 0 of doorLever lets the path go onto it.
                        // Any other frame adds nothing to jalur.
                        if (doorLever.GetCurrentFrame() == 0)
                        {
                            jalur.Add(doorLever);
                            cekJalur();
                        }

                        else
                        {
                            // For any other frame, the swine only turns to face up, which is 180
                            // degrees (the drop code below reads 180 as "atas"), and cekArahSwine
                            // is cleared.
                            swine.transform.eulerAngles = new Vector3(0, 0, 180);
                            cekArahSwine = string.Empty;
                        }
                    }

                    else
                    {
                        // No step is possible from here. blhKlik is cleared, so the whole arrow
                        // block stays off until it is set again. The swine faces up and plays
                        // "dorong", and delayPush runs as a coroutine.
                        blhKlik = false;
                        swine.transform.eulerAngles = new Vector3(0, 0, 180);
                        swine.playAnimCode("dorong");
                        // Unity's overloaded equality makes a destroyed component compare equal to
                        // null, so the coroutine is started only while this script is still alive.
                        if (this != null)
                        {
                            StartCoroutine(delayPush());
                        }
                    }
                }

                else if (Input.GetKey(KeyCode.DownArrow))
                {
                    idx = 0;
                    tmp = 1;
                    jalur.Clear();
                    // Down repeats the Up steps, mirrored. The bottom row is where the rounded y
                    // equals yLimitLatar, and the next cell is row koorSwineY + 1. The door must
                    // be on the bottom border ("bawah"), and a lever there carries "atas".
                    if (Mathf.Round(swine.transform.position.y) != yLimitLatar)
                    {
                        keyPress = true;
                        arrow = "down";
                        CancelInvoke("quietSwine");
                        jalur.Add(emptyObj[koorSwineY + 1, koorSwineX]);
                        cekJalur();
                    }

                    else if (koorSwineY == koorPintuY && koorSwineX == koorPintuX && arahkePintu == "bawah")
                    {
                        jalur.Add(door);
                        cekJalur();
                    }

                    else if (koorSwineY == doorLeverY && koorSwineX == doorLeverX && arahDoorLever == "atas")
                    {
                        if (doorLever.GetCurrentFrame() == 0)
                        {
                            jalur.Add(doorLever);
                            cekJalur();
                        }

                        else
                        {
                            // 0 degrees is the downward facing; the swine drop code reads 0 as
                            // "bawah".
                            swine.transform.eulerAngles = new Vector3(0, 0, 0);
                            cekArahSwine = string.Empty;
                        }
                    }

                    else
                    {
                        blhKlik = false;
                        swine.transform.eulerAngles = new Vector3(0, 0, 0);
                        swine.playAnimCode("dorong");
                        if (this != null)
                        {
                            StartCoroutine(delayPush());
                        }
                    }
                }

                else if (Input.GetKey(KeyCode.LeftArrow))
                {
                    idx = 0;
                    tmp = 1;
                    jalur.Clear();
                    // The left column is where the rounded x equals -xLatarNow, since checkMatrix
                    // adds xLatarNow and gets column 0 there. From it, a door on the left border
                    // ("kiri") or a lever there ("kanan") is tried.
                    if (Mathf.Round(swine.transform.position.x) != -1 * xLatarNow)
                    {
                        keyPress = true;
                        arrow = "left";
                        CancelInvoke("quietSwine");
                        // The target is the cell one column to the left, in the same row.
                        jalur.Add(emptyObj[koorSwineY, koorSwineX - 1]);
                        cekJalur();
                    }

                    else if (koorSwineY == koorPintuY && koorSwineX == koorPintuX && arahkePintu == "kiri")
                    {
                        jalur.Add(door);
                        cekJalur();
                    }

                    else if (koorSwineY == doorLeverY && koorSwineX == doorLeverX && arahDoorLever == "kanan")
                    {
                        if (doorLever.GetCurrentFrame() == 0)
                        {
                            jalur.Add(doorLever);
                            cekJalur();
                        }

                        else
                        {
                            // 270 degrees is the left facing, read as "kiri" when the swine is
                            // dropped.
                            swine.transform.eulerAngles = new Vector3(0, 0, 270);
                            cekArahSwine = string.Empty;
                        }
                    }

                    else
                    {
                        blhKlik = false;
                        swine.transform.eulerAngles = new Vector3(0, 0, 270);
                        swine.playAnimCode("dorong");
                        if (this != null)
                        {
                            StartCoroutine(delayPush());
                        }
                    }
                }

                else if (Input.GetKey(KeyCode.RightArrow))
                {
                    idx = 0;
                    tmp = 1;
                    jalur.Clear();
                    // The right column is where the rounded x equals xLimitLatar. The door must be
                    // on the right border ("kanan"), and a lever there carries "kiri".
                    if (Mathf.Round(swine.transform.position.x) != xLimitLatar)
                    {
                        keyPress = true;
                        arrow = "right";
                        CancelInvoke("quietSwine");
                        jalur.Add(emptyObj[koorSwineY, koorSwineX + 1]);
                        cekJalur();
                    }

                    else if (koorSwineY == koorPintuY && koorSwineX == koorPintuX && arahkePintu == "kanan")
                    {
                        jalur.Add(door);
                        cekJalur();
                    }

                    else if (koorSwineY == doorLeverY && koorSwineX == doorLeverX && arahDoorLever == "kiri")
                    {
                        if (doorLever.GetCurrentFrame() == 0)
                        {
                            jalur.Add(doorLever);
                            cekJalur();
                        }

                        else
                        {
                            // 90 degrees is the right facing, read as "kanan" when the swine is
                            // dropped.
                            swine.transform.eulerAngles = new Vector3(0, 0, 90);
                            cekArahSwine = string.Empty;
                        }
                    }

                    else
                    {
                        blhKlik = false;
                        swine.transform.eulerAngles = new Vector3(0, 0, 90);
                        swine.playAnimCode("dorong");
                        if (this != null)
                        {
                            StartCoroutine(delayPush());
                        }
                    }
                }
            }
        }

        // Tracks the arrow key that started the current keyboard move, as recorded in the branches
        // above.
        if (keyPress == true)
        {
            // Unity accepts "up", "down", "left" and "right" as names of the arrow keys, so the
            // stored arrow string doubles as the key to watch. Releasing that key clears keyPress
            // and arrow.
            if (Input.GetKeyUp(arrow))
            {
                keyPress = false;
                arrow = string.Empty;
            }

            else if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                // Pressing another arrow while one is held switches arrow to the new key. keyPress
                // then ends when the newer key is released, not the first.
                arrow = "up";
            }

            else if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                arrow = "down";
            }

            else if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                arrow = "left";
            }
            
            else if(Input.GetKeyDown(KeyCode.RightArrow))
            {
                arrow = "right";
            }
        }

        // onDown covers a held pointer. The path drag and the object drags below are separate ifs,
        // so both can act in the same frame.
        if (onDown())
        {
            if (dragJalur == true)
            {
                // The pointer is turned into a world point through cam. The check marker follows
                // it at z 850, the depth of the emptyObj cells.
                Vector3 posJalur = cam.ScreenToWorldPoint(Input.mousePosition);

                check.gameObject.transform.position = new Vector3(posJalur.x, posJalur.y, 850);

                // Outside patrol mode, the drag needs at least one entry in jalur because addJalur
                // reads the last one. With jalur empty, nothing happens.
                if (jalur.Count > 0 && modePatroli == false)
                {
                    int tmpCheckX = checkMatrix(check.gameObject.transform.position.x, "x");
                    int tmpJalurCheckX = checkMatrix(jalur[jalur.Count - 1].transform.position.x, "x");
                    int tmpCheckY = checkMatrix(check.gameObject.transform.position.y, "y");
                    int tmpJalurCheckY = checkMatrix(jalur[jalur.Count - 1].transform.position.y, "y");

                    // While the pointer stays in the cell of the last path entry, there is nothing
                    // to add and addJalur is skipped. doorLever is excepted because it sits 64
                    // units, half a cell, from its edge cell, so checkMatrix can place it in that
                    // same cell. The exception keeps passing the drag on, so addJalur can still
                    // see the pointer return and pop the lever.
                    if (tmpCheckX == tmpJalurCheckX && tmpCheckY == tmpJalurCheckY && jalur[jalur.Count - 1] != doorLever)
                    {

                    }

                    else
                    {
                        // akhirDrag becomes the new target. awalDrag is not reset here, so each
                        // call continues from where the last one stopped. StartCoroutine runs
                        // addJalur at once up to its single yield, so jalur and the lines are
                        // already updated in this frame.
                        akhirDrag = check.gameObject.transform.position;
                        StartCoroutine(addJalur());
                    }
                }
                else if (modePatroli)
                {
                    // In patrol mode the drag always goes to addJalurPatroli, whatever jalur
                    // holds.
                    addJalurPatroli();
                }
            }

            // The dragged object follows the pointer in x and y and keeps its own z. The else-if
            // chain moves only one object, checking the newest item first, then the swine, door,
            // doorLever and laserLever.
            if (blhMove)
            {
                Vector3 itemPos = cam.ScreenToWorldPoint(Input.mousePosition);

                // Slot idxItem - 1 holds the newest item, so idxItem must be at least 1 here; a
                // null slot is left where it is.
                if (item[idxItem - 1] != null)
                {
                    item[idxItem - 1].transform.position = new Vector3(itemPos.x, itemPos.y, item[idxItem - 1].transform.position.z);
                }
            }

            else if (moveSwine)
            {
                // The swine moves freely while dragged. Its cell in map and mapObj changes only
                // when it is dropped.
                Vector3 swinePos = cam.ScreenToWorldPoint(Input.mousePosition);
                swine.transform.position = new Vector3(swinePos.x, swinePos.y, swine.transform.position.z);
            }

            else if (moveDoor)
            {
                Vector3 doorPos = cam.ScreenToWorldPoint(Input.mousePosition);
                // Only the position moves while dragging. Side, angle and koorPintu coordinates
                // are set when the door is dropped.
                door.transform.position = new Vector3(doorPos.x, doorPos.y, door.transform.position.z);
            }

            else if (moveDoorLever)
            {
                Vector3 doorLeverPos = cam.ScreenToWorldPoint(Input.mousePosition);
                doorLever.transform.position = new Vector3(doorLeverPos.x, doorLeverPos.y, doorLever.transform.position.z);
            }

            else if (moveLaserLever)
            {
                Vector3 laserLeverPos = cam.ScreenToWorldPoint(Input.mousePosition);
                laserLever.transform.position = new Vector3(laserLeverPos.x, laserLeverPos.y, laserLever.transform.position.z);
            }
        }

        else if (onUp())
        {
            // Releasing the pointer ends the path drag and hides the check marker. What follows
            // depends on how many entries the drag left in jalur.
            if (dragJalur == true)
            {

                dragJalur = false;
                check.Hide(true);

                // More than one entry counts as a real path. blhKlik is set so the arrow keys work
                // again, and idx and tmp both start at 1; the arrow keys instead start idx at 0,
                // where their single step sits.
                if (jalur.Count > 1)
                {
                    blhKlik = true;
                    idx = tmp = 1;

                    if (modePatroli == false)
                    {
                        // Outside patrol mode, the finished path goes to cekJalur.
                        cekJalur();
                    }
                    else
                    {
                        // For a wolf patrol, the path is copied into the selected wolf's patroli
                        // list unless wrongWay is set. In that case the patrol is discarded
                        // instead.
                        if (wrongWay == false)
                        {
                            if (jalur.Count>0)
                            {
                                // The wolf's own cell goes in first when the path does not start
                                // on it, so the appended patrol begins where the wolf stands. For
                                // example, a wolf at row 2, column 3 with a path starting at [2,
                                // 4] gets emptyObj[2, 3] and then the path.
                                if (jalur[0] != emptyObj[wolfSelected.GetComponent<wolf_script>().koorWolfY, wolfSelected.GetComponent<wolf_script>().koorWolfX])
                                {
                                    wolfSelected.GetComponent<wolf_script>().patroli.Add(emptyObj[wolfSelected.GetComponent<wolf_script>().koorWolfY, wolfSelected.GetComponent<wolf_script>().koorWolfX]);
                                }

                                // Entries are copied in order, so patroli lists the cells in the
                                // order the drag crossed them.
                                for (int i = 0; i < jalur.Count; i++)
                                {
                                    wolfSelected.GetComponent<wolf_script>().patroli.Add(jalur[i]);
                                }
                            }
                        }

                        else
                        {
                            // wrongWay empties patroli and destroys the GameObject of each
                            // non-null entry in patrolLine.
                            wolfSelected.GetComponent<wolf_script>().patroli.Clear();
                            for (int i = 0; i < wolfSelected.GetComponent<wolf_script>().patrolLine.Count; i++) { 
                                if(wolfSelected.GetComponent<wolf_script>().patrolLine[i] != null)
                                {
                                    Destroy(wolfSelected.GetComponent<wolf_script>().patrolLine[i].gameObject);
                                }
                            }
                        }
                    }
                }

                else 
                {
                    // A drag of one entry or none is dropped. Outside patrol mode, blhKlik is set
                    // again and quietSwine is scheduled after 5 seconds and then every 7 seconds.
                    if (modePatroli == false)
                    {
                        blhKlik = true;
                        InvokeRepeating("quietSwine", 5.0f, 7.0f);
                    }//reset waktu diam di posisi tersebut
                }
            }

            // Dropping a dragged item, which is always item[idxItem - 1]. It is snapped to a board
            // cell, or to a border cell for types 15, 21 and 22, or removed. ketemu records
            // whether any cell was under it.
            if (blhMove == true)
            {
                blhMove = false;
                ketemu = false;
                // cekPortalIn numbers the portal pairs. It is local and starts at 0 on every drop,
                // so the pairs are renumbered from 0 each time.
                int cekPortalIn = 0;

                // All types except 15, 21 and 22 go on the board itself, so they are matched
                // against the emptyObj cells.
                if(getTipeItem != 15 && getTipeItem != 21 && getTipeItem != 22)
                {
                    for (int i = 0; i < l; i++)
                    {
                        for (int j = 0; j < p; j++)
                        {
                            if (item[idxItem - 1] != null)
                            {
                                float x = item[idxItem - 1].transform.position.x;
                                float y = item[idxItem - 1].transform.position.y;

                                // The item belongs to the cell whose centre is within 64 units on
                                // both axes. The bounds are inclusive, so a point exactly between
                                // two cells goes to the first in row-major order. For example, on
                                // the 7x5 board an item at (100, 0) is 29 from x 129 and 1 from y
                                // 1, so it goes to cell [2, 4].
                                if (x >= emptyObj[i, j].transform.position.x - 64 && x <= emptyObj[i, j].transform.position.x + 64 && y >= emptyObj[i, j].transform.position.y - 64 && y <= emptyObj[i, j].transform.position.y + 64)
                                {
                                    // Only an empty cell (map 0) takes the item. The item is
                                    // snapped to the cell centre with its z kept, map stores its
                                    // type number and mapObj its GameObject, so both can be looked
                                    // up by [row, column].
                                    if(map[i, j] == 0)
                                    {
                                        item[idxItem - 1].transform.position = new Vector3(emptyObj[i, j].transform.position.x, emptyObj[i, j].transform.position.y, item[idxItem - 1].transform.position.z);
                                        map[i, j] = getTipeItem;
                                        mapObj[i, j] = item[idxItem - 1].gameObject;

                                        if (getTipeItem == 12)
                                        {
                                            // Type 12 starts facing "atas".
                                            item[idxItem - 1].gameObject.GetComponent<extraItems_script>().arahExtraItem = "atas";
                                        }

                                        else if (getTipeItem == 13)
                                        {
                                            List<int> used = new List<int>();
                                            bool sama = false;

                                            // Portals are linked in pairs. When the list count is
                                            // even and over 1, the entry before last stores this
                                            // cell [i, j] as its partner, and the last entry
                                            // stores the earlier portal's cell, worked out from
                                            // its position. With an odd count, no link is made on
                                            // this drop.
                                            if (portalInGame.Count % 2 == 0 && portalInGame.Count > 1)
                                            {
                                                portalInGame[portalInGame.Count - 2].gameObject.GetComponent<extraItems_script>().koorPortalX = j;
                                                portalInGame[portalInGame.Count - 2].gameObject.GetComponent<extraItems_script>().koorPortalY = i;

                                                // The partner cell comes from the distance to the
                                                // board origin in 128-unit cells, as in checkMatrix
                                                // but truncated instead of rounded. For example, a
                                                // portal 256 units right of the origin and 128 below
                                                // it gives column 2, row 1.
                                                portalInGame[portalInGame.Count - 1].gameObject.GetComponent<extraItems_script>().koorPortalX = (int)(Mathf.Abs(portalInGame[portalInGame.Count - 2].transform.position.x + xLatarNow) / 128f);
                                                portalInGame[portalInGame.Count - 1].gameObject.GetComponent<extraItems_script>().koorPortalY = (int)(Mathf.Abs(portalInGame[portalInGame.Count - 2].transform.position.y - yLatarNow) / 128f);

                                                if (cekPortalIn < 5)
                                                {
                                                    // Renumbers every pair. Each portal from index 1
                                                    // that is not yet used looks for the portal standing
                                                    // on its stored partner cell, and both get frame
                                                    // cekPortalIn. For example, with A-B and C-D linked,
                                                    // B finds A (frame 0), C finds D (frame 1), and D is
                                                    // skipped as used. Portal 0 is reached only as a
                                                    // partner.
                                                    for (int koor1 = 1; koor1 < portalInGame.Count; koor1++)
                                                    {
                                                        sama = false;

                                                        // used holds the indices already given a frame;
                                                        // finding koor1 in it skips that portal.
                                                        for (int h = 0; h < used.Count; h++)
                                                        {
                                                            if (used[h] == koor1)
                                                            {
                                                                sama = true;
                                                                break;
                                                            }
                                                        }

                                                        if (sama == false)
                                                        {
                                                            for (int koor2 = 0; koor2 < portalInGame.Count; koor2++)
                                                            {
                                                                // Each candidate's cell is computed from its
                                                                // position in the same truncating way and compared
                                                                // with koor1's stored partner coordinates.
                                                                int koorX = (int)(Mathf.Abs(portalInGame[koor2].transform.position.x + xLatarNow) / 128f);
                                                                int koorY = (int)(Mathf.Abs(portalInGame[koor2].transform.position.y - yLatarNow) / 128f);

                                                                if (portalInGame[koor1].gameObject.GetComponent<extraItems_script>().koorPortalX == koorX && portalInGame[koor1].gameObject.GetComponent<extraItems_script>().koorPortalY == koorY)
                                                                {
                                                                    used.Add(koor1);
                                                                    used.Add(koor2);

                                                                    // gotoAndStop shows frame cekPortalIn on both
                                                                    // portals, so linked portals show the same frame and
                                                                    // each pair gets the next number.
                                                                    portalInGame[koor1].gotoAndStop(cekPortalIn);
                                                                    portalInGame[koor2].gotoAndStop(cekPortalIn);

                                                                    cekPortalIn++;

                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        else if (getTipeItem == 14)
                                        {
                                            // Type 14, the type tied to escalatorInGame below,
                                            // starts facing "kanan".
                                            item[idxItem - 1].gameObject.GetComponent<extraItems_script>().arahExtraItem = "kanan";
                                        }

                                        else if (getTipeItem == 17)
                                        {
                                            // A wolf (type 17) starts with arahWolf and
                                            // tempArahWolf set to "bawah". It records its cell in
                                            // koorWolfY and koorWolfX, which the patrol release
                                            // code above reads as its starting cell.
                                            mapObj[i, j].GetComponent<wolf_script>().arahWolf = mapObj[i, j].GetComponent<wolf_script>().tempArahWolf = "bawah";
                                            mapObj[i, j].GetComponent<wolf_script>().koorWolfY = i;
                                            mapObj[i, j].GetComponent<wolf_script>().koorWolfX = j;
                                        }

                                        else if (getTipeItem == 18 || getTipeItem == 19)
                                        {
                                            // Types 18 and 19 attach to the board edge; on the top
                                            // row, away from the corner columns, they face 270
                                            // degrees. Type 18 also writes -18 into the cell just
                                            // below and moves 32 units towards it, so it covers
                                            // two cells; if that cell is taken, the item is
                                            // removed. Type 19 moves 32 units up, towards the
                                            // border.
                                            if (i == 0 && j != 0 && j != p - 1)
                                            {
                                                if (getTipeItem == 18)
                                                {
                                                    if (map[i + 1, j] == 0)
                                                    {
                                                        map[i + 1, j] = -18;
                                                        mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x, mapObj[i, j].transform.position.y - 32f, mapObj[i, j].transform.position.z);
                                                    }
                                                    else
                                                    {
                                                        // Removal undoes this drop: the cell goes back to 0,
                                                        // mapObj to null, the object is destroyed, and
                                                        // idxItem drops by one, so its slot is no longer
                                                        // counted.
                                                        map[i, j] = 0;
                                                        mapObj[i, j] = null;
                                                        Destroy(item[idxItem - 1].gameObject);
                                                        idxItem--;
                                                    }
                                                }

                                                else if (getTipeItem == 19)
                                                {
                                                    mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x, mapObj[i, j].transform.position.y + 32f, mapObj[i, j].transform.position.z);
                                                }

                                                // mapObj is null when the item was just removed, so
                                                // only a kept item is rotated.
                                                if (mapObj[i, j] != null)
                                                {
                                                    mapObj[i, j].transform.eulerAngles = new Vector3(0, 0, 270);
                                                }
                                            }

                                            else if (i == l - 1 && j != 0 && j != p - 1)
                                            {
                                                // Bottom row, the top-row case mirrored. Type 18
                                                // claims the cell above (i - 1) and moves 32 up,
                                                // type 19 moves 32 down, and the item faces 90
                                                // degrees.
                                                if (getTipeItem == 18)
                                                {
                                                    if (map[i - 1, j] == 0)
                                                    {
                                                        map[i - 1, j] = -18;
                                                        mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x, mapObj[i, j].transform.position.y + 32f, mapObj[i, j].transform.position.z);
                                                    }
                                                    else
                                                    {
                                                        map[i, j] = 0;
                                                        mapObj[i, j] = null;
                                                        Destroy(item[idxItem - 1].gameObject);
                                                        idxItem--;
                                                    }
                                                }

                                                else if (getTipeItem == 19)
                                                {
                                                    mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x, mapObj[i, j].transform.position.y - 32f, mapObj[i, j].transform.position.z);
                                                }

                                                if (mapObj[i, j] != null)
                                                {
                                                    mapObj[i, j].transform.eulerAngles = new Vector3(0, 0, 90);
                                                }

                                            }

                                            else if (j == 0 && i != 0 && i != l - 1)
                                            {
                                                // Left column. Type 18 claims the cell to the right
                                                // (j + 1) and moves 32 right, type 19 moves 32 left,
                                                // and the item faces 0 degrees.
                                                if (getTipeItem == 18)
                                                {
                                                    if (map[i, j + 1] == 0)
                                                    {
                                                        map[i, j + 1] = -18;
                                                        mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x + 32f, mapObj[i, j].transform.position.y, mapObj[i, j].transform.position.z);
                                                    }
                                                    else
                                                    {
                                                        map[i, j] = 0;
                                                        mapObj[i, j] = null;
                                                        Destroy(item[idxItem - 1].gameObject);
                                                        idxItem--;
                                                    }
                                                }

                                                else if (getTipeItem == 19)
                                                {
                                                    mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x - 32f, mapObj[i, j].transform.position.y, mapObj[i, j].transform.position.z);
                                                }

                                                if (mapObj[i, j] != null)
                                                {
                                                    mapObj[i, j].transform.eulerAngles = new Vector3(0, 0, 0);
                                                }
                                            }

                                            else if (j == p - 1 && i != 0 && i != l - 1)
                                            {
                                                // Right column. Type 18 claims the cell to the left
                                                // (j - 1) and moves 32 left, type 19 moves 32 right,
                                                // and the item faces 180 degrees.
                                                if (getTipeItem == 18)
                                                {
                                                    if (map[i, j - 1] == 0)
                                                    {
                                                        map[i, j - 1] = -18;
                                                        mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x - 32f, mapObj[i, j].transform.position.y, mapObj[i, j].transform.position.z);
                                                    }
                                                    else
                                                    {
                                                        map[i, j] = 0;
                                                        mapObj[i, j] = null;
                                                        Destroy(item[idxItem - 1].gameObject);
                                                        idxItem--;
                                                    }
                                                }

                                                else if (getTipeItem == 19)
                                                {
                                                    mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x + 32f, mapObj[i, j].transform.position.y, mapObj[i, j].transform.position.z);
                                                }

                                                if (mapObj[i, j] != null)
                                                {
                                                    mapObj[i, j].transform.eulerAngles = new Vector3(0, 0, 180);
                                                }
                                            }

                                            else
                                            {
                                                // Any other cell, which includes the four corners,
                                                // always removes a type 18.
                                                if (getTipeItem == 18)
                                                {
                                                    map[i, j] = 0;
                                                    mapObj[i, j] = null;
                                                    Destroy(item[idxItem - 1].gameObject);
                                                    idxItem--;
                                                }

                                                else if (getTipeItem == 19)
                                                {
                                                    // A type 19 stays on an inner cell only beside a -18
                                                    // cell or another 19, checked above, below, left,
                                                    // then right. It moves 32 units towards the first
                                                    // match and turns as an edge 19 would; a match above
                                                    // gives 270 degrees and +32 on y, as on the top row.
                                                    // Corners, and inner cells with no such neighbour,
                                                    // remove it.
                                                    if (i != 0 && i != l - 1 && j != 0 && j != p - 1)
                                                    {
                                                        if (map[i - 1, j] == -18 || map[i - 1, j] == 19)
                                                        {
                                                            mapObj[i, j].transform.eulerAngles = new Vector3(0, 0, 270);
                                                            mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x, mapObj[i, j].transform.position.y + 32f, mapObj[i, j].transform.position.z);
                                                        }

                                                        else if (map[i + 1, j] == -18 || map[i + 1, j] == 19)
                                                        {
                                                            mapObj[i, j].transform.eulerAngles = new Vector3(0, 0, 90);
                                                            mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x, mapObj[i, j].transform.position.y - 32f, mapObj[i, j].transform.position.z);
                                                        }

                                                        else if (map[i, j - 1] == -18 || map[i, j - 1] == 19)
                                                        {
                                                            mapObj[i, j].transform.eulerAngles = new Vector3(0, 0, 0);
                                                            mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x - 32f, mapObj[i, j].transform.position.y, mapObj[i, j].transform.position.z);
                                                        }

                                                        else if (map[i, j + 1] == -18 || map[i, j + 1] == 19)
                                                        {
                                                            mapObj[i, j].transform.eulerAngles = new Vector3(0, 0, 180);
                                                            mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x + 32f, mapObj[i, j].transform.position.y, mapObj[i, j].transform.position.z);
                                                        }

                                                        else
                                                        {
                                                            map[i, j] = 0;
                                                            mapObj[i, j] = null;
                                                            Destroy(item[idxItem - 1].gameObject);
                                                            idxItem--;
                                                        }
                                                    }

                                                    else
                                                    {
                                                        map[i, j] = 0;
                                                        mapObj[i, j] = null;
                                                        Destroy(item[idxItem - 1].gameObject);
                                                        idxItem--;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    else
                                    {
                                        // The cell under the item is taken, so the item is
                                        // removed. For types 12, 13, 14 and 17, the last entry of
                                        // springInGame, portalInGame, escalatorInGame or
                                        // wolfInGame goes too. Then the object is destroyed and
                                        // idxItem drops by one.
                                        if (getTipeItem == 12)
                                        {
                                            springInGame.RemoveAt(springInGame.Count - 1);
                                        }

                                        else if (getTipeItem == 13)
                                        {
                                            portalInGame.RemoveAt(portalInGame.Count - 1);
                                        }

                                        else if (getTipeItem == 14)
                                        {
                                            escalatorInGame.RemoveAt(escalatorInGame.Count - 1);
                                        }

                                        else if (getTipeItem == 17)
                                        {
                                            wolfInGame.RemoveAt(wolfInGame.Count - 1);
                                        }

                                        Destroy(item[idxItem - 1].gameObject);
                                        idxItem--;
                                    }

                                    // Any cell under the item ends the search, whether the item
                                    // was kept or removed. ketemu then breaks the row loop as
                                    // well.
                                    ketemu = true;
                                    break;
                                }
                            }
                        }

                        if (ketemu == true)
                        {
                            break;
                        }
                    }
                }

                else if(getTipeItem == 15 || getTipeItem == 21 || getTipeItem == 22)//laser part
                {
                    // Types 15, 21 and 22 go on the one-cell border round the board. Each flag
                    // starts true and is cleared when the spot is refused, and only the flag of
                    // the dropped type is read.
                    bool cekLaser = true;
                    bool cekFan = true;
                    bool cekScout = true;

                    // secEmptyObj is indexed [row, column] and has one extra row and column on
                    // each side. Border cell [i, j] lies next to board cell [i - 1, j - 1],
                    // clamped to the board edge.
                    for (int i = 0; i < l+2; i++)
                    {
                        for (int j = 0; j < p+2; j++)
                        {
                            // This is the same inclusive 64-unit test as for board cells, applied
                            // to every cell of secEmptyObj, inner cells included.
                            if (item[idxItem - 1].transform.position.x >= secEmptyObj[i, j].transform.position.x - 64 && item[idxItem - 1].transform.position.x <= secEmptyObj[i, j].transform.position.x + 64 && item[idxItem - 1].transform.position.y >= secEmptyObj[i, j].transform.position.y - 64 && item[idxItem - 1].transform.position.y <= secEmptyObj[i, j].transform.position.y + 64)
                            {
                                // Top border, not a corner. The board cell just inside is map[0, j
                                // - 1], and the item is refused when that edge cell holds type 18
                                // or 19.
                                if (i == 0 && j != 0 && j != p + 1 && map[i, j - 1] != 18 && map[i, j - 1] != 19)
                                {
                                    if(getTipeItem == 15)
                                    {
                                        // A laser sits 50 units inside the border cell centre,
                                        // towards the board.
                                        item[idxItem - 1].transform.position = new Vector3(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y - 50, item[idxItem - 1].transform.position.z);

                                        //cek laser part
                                        for (int laserCek = 0; laserCek < laserInGame.Count - 1; laserCek++)
                                        {
                                            // Any other laser at the same rounded x and y refuses
                                            // this one. The loop stops before the last list entry,
                                            // which it leaves out as the laser being placed.
                                            if (Mathf.Round(laserInGame[laserCek].transform.position.x) == Mathf.Round(item[idxItem - 1].transform.position.x))
                                            {
                                                if (Mathf.Round(laserInGame[laserCek].transform.position.y) == Mathf.Round(item[idxItem - 1].transform.position.y))
                                                {
                                                    cekLaser = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    else if(getTipeItem == 21)//fan
                                    {
                                        // A fan sits 74 units inside the border cell centre and is
                                        // checked against fanInGame the same way.
                                        item[idxItem - 1].transform.position = new Vector3(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y - 74, item[idxItem - 1].transform.position.z);

                                        for (int fanCek = 0; fanCek < fanInGame.Count - 1; fanCek++)
                                        {
                                            if (Mathf.Round(fanInGame[fanCek].transform.position.x) == Mathf.Round(item[idxItem - 1].transform.position.x))
                                            {
                                                if (Mathf.Round(fanInGame[fanCek].transform.position.y) == Mathf.Round(item[idxItem - 1].transform.position.y))
                                                {
                                                    cekFan = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    else if(getTipeItem == 22)//scout part
                                    {
                                        // A scout sits on the border cell centre itself.
                                        item[idxItem - 1].transform.position = new Vector3(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y, item[idxItem - 1].transform.position.z);

                                        // Border column 1 or p borders the first or last board
                                        // column, and a scout is refused there.
                                        if (j == 1 || j == p)
                                        {
                                            cekScout = false;
                                        }

                                        for (int scoutCek = 0; scoutCek < scoutInGame.Count - 1; scoutCek++)
                                        {
                                            if (Mathf.Round(scoutInGame[scoutCek].transform.position.x) == Mathf.Round(item[idxItem - 1].transform.position.x))
                                            {
                                                if (Mathf.Round(scoutInGame[scoutCek].transform.position.y) == Mathf.Round(item[idxItem - 1].transform.position.y))
                                                {
                                                    cekScout = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    // On success the laser faces the board and records the board
                                    // cell it borders. From the top border that is row 0, column j
                                    // - 1, direction "bawah"; border cell [0, 3] gives laserY 0
                                    // and laserX 2.
                                    if (cekLaser == true && getTipeItem == 15)
                                    {
                                        item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 0);
                                        item[idxItem - 1].gameObject.GetComponent<laser_script>().arahLaser = "bawah";
                                        item[idxItem - 1].gameObject.GetComponent<laser_script>().laserY = i;
                                        item[idxItem - 1].gameObject.GetComponent<laser_script>().laserX = j - 1;
                                    }

                                    else if(cekFan == true && getTipeItem == 21)
                                    {
                                        item[idxItem - 1].gameObject.GetComponent<fan_script>().arahFan = "bawah";
                                        // The fan's angle is getDegree from the border cell centre
                                        // to the fan's new spot, plus 180.
                                        item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, (getDegree(secEmptyObj[i,j].transform.position.x,secEmptyObj[i,j].transform.position.y,item[idxItem-1].transform.position.x,item[idxItem-1].transform.position.y) + 180f));
                                        item[idxItem - 1].gameObject.GetComponent<fan_script>().koorFanY = i;
                                        item[idxItem - 1].gameObject.GetComponent<fan_script>().koorFanX = j - 1;
                                    }

                                    else if(cekScout == true && getTipeItem == 22)
                                    {
                                        MonoBehaviour.print("bawah");
                                        item[idxItem - 1].gameObject.GetComponent<scout_script>().arahScout = "bawah";
                                        // The scout's angle is also stored in normal. Each side
                                        // uses its own value: 180 on the top border, 0 on the
                                        // bottom, 270 on the left and 90 on the right.
                                        item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 180);
                                        item[idxItem - 1].gameObject.GetComponent<scout_script>().normal = 180;
                                        item[idxItem - 1].gameObject.GetComponent<scout_script>().scoutY = i;
                                        item[idxItem - 1].gameObject.GetComponent<scout_script>().scoutX = j - 1;
                                    }

                                    else
                                    {
                                        // A refused item is destroyed together with the last entry
                                        // of laserInGame, fanInGame or scoutInGame for its type.
                                        if(getTipeItem == 15)
                                        {
                                            laserInGame.RemoveAt(laserInGame.Count - 1);
                                            Destroy(item[idxItem - 1].gameObject);
                                            idxItem--;
                                        }

                                        else if(getTipeItem == 21)
                                        {
                                            fanInGame.RemoveAt(fanInGame.Count - 1);
                                            Destroy(item[idxItem - 1].gameObject);
                                            idxItem--;
                                        }

                                        else if(getTipeItem == 22)
                                        {
                                            scoutInGame.RemoveAt(scoutInGame.Count - 1);
                                            Destroy(item[idxItem - 1].gameObject);
                                            idxItem--;
                                        }
                                    }
                                }

                                else if (i == l+1 && j != 0 && j != p + 1 && map[i - 2, j - 1] != 18 && map[i - 2, j - 1] != 19)
                                {
                                    // Bottom border, where the board cell inside is map[l - 1, j -
                                    // 1]. Offsets of 50 and 74 go upwards, the direction is
                                    // "atas", a laser turns 180 degrees and a scout 0.
                                    if(getTipeItem == 15)
                                    {
                                        item[idxItem - 1].transform.position = new Vector3(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y + 50, item[idxItem - 1].transform.position.z);

                                        //cek laser part
                                        for (int laserCek = 0; laserCek < laserInGame.Count - 1; laserCek++)
                                        {
                                            if (Mathf.Round(laserInGame[laserCek].transform.position.x) == Mathf.Round(item[idxItem - 1].transform.position.x))
                                            {
                                                if (Mathf.Round(laserInGame[laserCek].transform.position.y) == Mathf.Round(item[idxItem - 1].transform.position.y))
                                                {
                                                    cekLaser = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    else if(getTipeItem == 21)//fan
                                    {
                                        item[idxItem - 1].transform.position = new Vector3(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y + 74, item[idxItem - 1].transform.position.z);

                                        for (int fanCek = 0; fanCek < fanInGame.Count - 1; fanCek++)
                                        {
                                            if (Mathf.Round(fanInGame[fanCek].transform.position.x) == Mathf.Round(item[idxItem - 1].transform.position.x))
                                            {
                                                if (Mathf.Round(fanInGame[fanCek].transform.position.y) == Mathf.Round(item[idxItem - 1].transform.position.y))
                                                {
                                                    cekFan = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    else if(getTipeItem == 22)//scout part
                                    {
                                        item[idxItem - 1].transform.position = new Vector3(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y, item[idxItem - 1].transform.position.z);

                                        if (j == 1 || j == p)
                                        {
                                            cekScout = false;
                                        }

                                        for (int scoutCek = 0; scoutCek < scoutInGame.Count - 1; scoutCek++)
                                        {
                                            if (Mathf.Round(scoutInGame[scoutCek].transform.position.x) == Mathf.Round(item[idxItem - 1].transform.position.x))
                                            {
                                                if (Mathf.Round(scoutInGame[scoutCek].transform.position.y) == Mathf.Round(item[idxItem - 1].transform.position.y))
                                                {
                                                    cekScout = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    if (cekLaser == true && getTipeItem == 15)
                                    {
                                        item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 180);
                                        item[idxItem - 1].gameObject.GetComponent<laser_script>().arahLaser = "atas";
                                        // Border row l + 1 maps to board row l - 1. With l = 5, a
                                        // laser on border cell [6, 2] records laserY 4 and laserX
                                        // 1.
                                        item[idxItem - 1].gameObject.GetComponent<laser_script>().laserY = i - 2;
                                        item[idxItem - 1].gameObject.GetComponent<laser_script>().laserX = j - 1;
                                    }

                                    else if(cekFan == true && getTipeItem == 21)
                                    {
                                        item[idxItem - 1].gameObject.GetComponent<fan_script>().arahFan = "atas";
                                        item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, (getDegree(secEmptyObj[i,j].transform.position.x,secEmptyObj[i,j].transform.position.y,item[idxItem-1].transform.position.x,item[idxItem-1].transform.position.y) + 180f));
                                        item[idxItem - 1].gameObject.GetComponent<fan_script>().koorFanY = i - 2;
                                        item[idxItem - 1].gameObject.GetComponent<fan_script>().koorFanX = j - 1;
                                    }

                                    else if(cekScout == true && getTipeItem == 22)//scout part
                                    {
                                        item[idxItem - 1].gameObject.GetComponent<scout_script>().arahScout = "atas";
                                        item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 0);
                                        item[idxItem - 1].gameObject.GetComponent<scout_script>().normal = 0;
                                        item[idxItem - 1].gameObject.GetComponent<scout_script>().scoutY = i - 2;
                                        item[idxItem - 1].gameObject.GetComponent<scout_script>().scoutX = j - 1;
                                    }

                                    else
                                    {
                                        if(getTipeItem == 15)
                                        {
                                            laserInGame.RemoveAt(laserInGame.Count - 1);
                                            Destroy(item[idxItem - 1].gameObject);
                                            idxItem--;
                                        }

                                        else if(getTipeItem == 21)
                                        {
                                            fanInGame.RemoveAt(fanInGame.Count - 1);
                                            Destroy(item[idxItem - 1].gameObject);
                                            idxItem--;
                                        }

                                        else if(getTipeItem == 22)
                                        {
                                            scoutInGame.RemoveAt(scoutInGame.Count - 1);
                                            Destroy(item[idxItem - 1].gameObject);
                                            idxItem--;
                                        }
                                    }
                                }

                                else if (j == 0 && i != 0 && i != l + 1 && map[i - 1, j] != 18 && map[i - 1, j] != 19)
                                {
                                    // Left border, where the board cell inside is map[i - 1, 0].
                                    // Offsets of 50 and 74 go right and the direction is "kanan".
                                    if(getTipeItem == 15)
                                    {
                                        item[idxItem - 1].transform.position = new Vector3(secEmptyObj[i, j].transform.position.x + 50, secEmptyObj[i, j].transform.position.y, item[idxItem - 1].transform.position.z);

                                        //cek laser part
                                        for (int laserCek = 0; laserCek < laserInGame.Count - 1; laserCek++)
                                        {
                                            if (Mathf.Round(laserInGame[laserCek].transform.position.x) == Mathf.Round(item[idxItem - 1].transform.position.x))
                                            {
                                                if (Mathf.Round(laserInGame[laserCek].transform.position.y) == Mathf.Round(item[idxItem - 1].transform.position.y))
                                                {
                                                    cekLaser = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    else if(getTipeItem == 21)//fan
                                    {
                                        item[idxItem - 1].transform.position = new Vector3(secEmptyObj[i, j].transform.position.x + 74, secEmptyObj[i, j].transform.position.y, item[idxItem - 1].transform.position.z);

                                        for (int fanCek = 0; fanCek < fanInGame.Count - 1; fanCek++)
                                        {
                                            if (Mathf.Round(fanInGame[fanCek].transform.position.x) == Mathf.Round(item[idxItem - 1].transform.position.x))
                                            {
                                                if (Mathf.Round(fanInGame[fanCek].transform.position.y) == Mathf.Round(item[idxItem - 1].transform.position.y))
                                                {
                                                    cekFan = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    else if(getTipeItem == 22)//scout part
                                    {
                                        item[idxItem - 1].transform.position = new Vector3(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y, item[idxItem - 1].transform.position.z);

                                        // Border rows 1 and l border the top and bottom board
                                        // rows, and a scout is refused there.
                                        if (i == 1 || i == l)
                                        {
                                            cekScout = false;
                                        }

                                        for (int scoutCek = 0; scoutCek < scoutInGame.Count - 1; scoutCek++)
                                        {
                                            if (Mathf.Round(scoutInGame[scoutCek].transform.position.x) == Mathf.Round(item[idxItem - 1].transform.position.x))
                                            {
                                                if (Mathf.Round(scoutInGame[scoutCek].transform.position.y) == Mathf.Round(item[idxItem - 1].transform.position.y))
                                                {
                                                    cekScout = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    if (cekLaser == true && getTipeItem == 15)
                                    {
                                        item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 90);
                                        item[idxItem - 1].gameObject.GetComponent<laser_script>().arahLaser = "kanan";
                                        item[idxItem - 1].gameObject.GetComponent<laser_script>().laserY = i - 1;
                                        // The left border maps to board column 0 and row i - 1.
                                        item[idxItem - 1].gameObject.GetComponent<laser_script>().laserX = j;
                                    }

                                    else if(cekFan == true && getTipeItem == 21)
                                    {
                                        item[idxItem - 1].gameObject.GetComponent<fan_script>().arahFan = "kanan";
                                        item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, (getDegree(secEmptyObj[i,j].transform.position.x,secEmptyObj[i,j].transform.position.y,item[idxItem-1].transform.position.x,item[idxItem-1].transform.position.y) + 180f));
                                        item[idxItem - 1].gameObject.GetComponent<fan_script>().koorFanY = i - 1;
                                        item[idxItem - 1].gameObject.GetComponent<fan_script>().koorFanX = j;
                                    }

                                    else if(cekScout == true && getTipeItem == 22)//scout part
                                    {
                                        item[idxItem - 1].gameObject.GetComponent<scout_script>().arahScout = "kanan";
                                        item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 270);
                                        item[idxItem - 1].gameObject.GetComponent<scout_script>().normal = 270;
                                        item[idxItem - 1].gameObject.GetComponent<scout_script>().scoutY = i - 1;
                                        item[idxItem - 1].gameObject.GetComponent<scout_script>().scoutX = j;
                                    }

                                    else
                                    {
                                        if(getTipeItem == 15)
                                        {
                                            laserInGame.RemoveAt(laserInGame.Count - 1);
                                            Destroy(item[idxItem - 1].gameObject);
                                            idxItem--;
                                        }

                                        else if(getTipeItem == 21)
                                        {
                                            fanInGame.RemoveAt(fanInGame.Count - 1);
                                            Destroy(item[idxItem - 1].gameObject);
                                            idxItem--;
                                        }

                                        else if(getTipeItem == 22)
                                        {
                                            scoutInGame.RemoveAt(scoutInGame.Count - 1);
                                            Destroy(item[idxItem - 1].gameObject);
                                            idxItem--;
                                        }
                                    }
                                }

                                else if (j == p + 1 && i != 0 && i != l + 1 && map[i-1, j - 2] != 18 && map[i - 1, j - 2] != 19)
                                {
                                    // Right border, where the board cell inside is map[i - 1, p -
                                    // 1]. Offsets of 50 and 74 go left and the direction is
                                    // "kiri".
                                    if(getTipeItem == 15)
                                    {
                                        item[idxItem - 1].transform.position = new Vector3(secEmptyObj[i, j].transform.position.x - 50, secEmptyObj[i, j].transform.position.y, item[idxItem - 1].transform.position.z);

                                        //cek laser part
                                        for (int laserCek = 0; laserCek < laserInGame.Count - 1; laserCek++)
                                        {
                                            if (Mathf.Round(laserInGame[laserCek].transform.position.x) == Mathf.Round(item[idxItem - 1].transform.position.x))
                                            {
                                                if (Mathf.Round(laserInGame[laserCek].transform.position.y) == Mathf.Round(item[idxItem - 1].transform.position.y))
                                                {
                                                    cekLaser = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    else if(getTipeItem == 21)//fan
                                    {
                                        item[idxItem - 1].transform.position = new Vector3(secEmptyObj[i, j].transform.position.x - 74, secEmptyObj[i, j].transform.position.y, item[idxItem - 1].transform.position.z);

                                        for (int fanCek = 0; fanCek < fanInGame.Count - 1; fanCek++)
                                        {
                                            if (Mathf.Round(fanInGame[fanCek].transform.position.x) == Mathf.Round(item[idxItem - 1].transform.position.x))
                                            {
                                                if (Mathf.Round(fanInGame[fanCek].transform.position.y) == Mathf.Round(item[idxItem - 1].transform.position.y))
                                                {
                                                    cekFan = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    else if(getTipeItem == 22)//scout part
                                    {
                                        item[idxItem - 1].transform.position = new Vector3(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y, item[idxItem - 1].transform.position.z);

                                        if (i == 1 || i == l)
                                        {
                                            cekScout = false;
                                        }

                                        for (int scoutCek = 0; scoutCek < scoutInGame.Count - 1; scoutCek++)
                                        {
                                            if (Mathf.Round(scoutInGame[scoutCek].transform.position.x) == Mathf.Round(item[idxItem - 1].transform.position.x))
                                            {
                                                if (Mathf.Round(scoutInGame[scoutCek].transform.position.y) == Mathf.Round(item[idxItem - 1].transform.position.y))
                                                {
                                                    cekScout = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    if (cekLaser == true && getTipeItem == 15)
                                    {
                                        item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 270);
                                        item[idxItem - 1].gameObject.GetComponent<laser_script>().arahLaser = "kiri";
                                        item[idxItem - 1].gameObject.GetComponent<laser_script>().laserY = i - 1;
                                        // Border column p + 1 maps to board column p - 1. With p =
                                        // 7, border cell [2, 8] gives laserY 1 and laserX 6.
                                        item[idxItem - 1].gameObject.GetComponent<laser_script>().laserX = j - 2;
                                    }

                                    else if(cekFan == true && getTipeItem == 21)
                                    {
                                        item[idxItem - 1].gameObject.GetComponent<fan_script>().arahFan = "kiri";
                                        item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, (getDegree(secEmptyObj[i,j].transform.position.x,secEmptyObj[i,j].transform.position.y,item[idxItem-1].transform.position.x,item[idxItem-1].transform.position.y) + 180f));
                                        item[idxItem - 1].gameObject.GetComponent<fan_script>().koorFanY = i - 1;
                                        item[idxItem - 1].gameObject.GetComponent<fan_script>().koorFanX = j - 2;
                                    }

                                    else if(cekScout == true && getTipeItem == 22)//scout part
                                    {
                                        item[idxItem - 1].gameObject.GetComponent<scout_script>().arahScout = "kiri";
                                        item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 90);
                                        item[idxItem - 1].gameObject.GetComponent<scout_script>().normal = 90;
                                        item[idxItem - 1].gameObject.GetComponent<scout_script>().scoutY = i - 1;
                                        item[idxItem - 1].gameObject.GetComponent<scout_script>().scoutX = j - 2;
                                    }

                                    else
                                    {
                                        if(getTipeItem == 15)
                                        {
                                            laserInGame.RemoveAt(laserInGame.Count - 1);
                                            Destroy(item[idxItem - 1].gameObject);
                                            idxItem--;
                                        }

                                        else if(getTipeItem == 21)
                                        {
                                            fanInGame.RemoveAt(fanInGame.Count - 1);
                                            Destroy(item[idxItem - 1].gameObject);
                                            idxItem--;
                                        }

                                        else if(getTipeItem == 22)
                                        {
                                            scoutInGame.RemoveAt(scoutInGame.Count - 1);
                                            Destroy(item[idxItem - 1].gameObject);
                                            idxItem--;
                                        }
                                    }
                                }

                                else
                                {
                                    // Corner border cells, inner cells and edge spots beside a
                                    // type 18 or 19 refuse the item.
                                    if(getTipeItem == 15)
                                    {
                                        laserInGame.RemoveAt(laserInGame.Count - 1);
                                        Destroy(item[idxItem - 1].gameObject);
                                        idxItem--;
                                    }

                                    else if(getTipeItem == 21)
                                    {
                                        fanInGame.RemoveAt(fanInGame.Count - 1);
                                        Destroy(item[idxItem - 1].gameObject);
                                        idxItem--;
                                    }

                                    else if(getTipeItem == 22)
                                    {
                                        scoutInGame.RemoveAt(scoutInGame.Count - 1);
                                        Destroy(item[idxItem - 1].gameObject);
                                        idxItem--;
                                    }
                                }

                                ketemu = true;
                                break;
                            }
                        }

                        if (ketemu == true)
                        {
                            break;
                        }
                    }
                }

                // No cell was under the dropped item. It is removed from every in-game list that
                // holds it, destroyed, and idxItem drops by one; List.Remove leaves a list
                // unchanged when the item is not in it.
                if (ketemu == false)
                {
                    foreach (List<UIButtonMaxi> inGame in new[] { holeInGame, springInGame, portalInGame, escalatorInGame, laserInGame, trappedSwine, wolfInGame, fanInGame, scoutInGame })
                    {
                        inGame.Remove(item[idxItem - 1]);
                    }
                    Destroy(item[idxItem - 1].gameObject);
                    idxItem--;
                }

                else
                {
                    // After a drop that hit a cell, item is packed so its first idxItem slots hold
                    // no nulls. From the first null slot, each later non-null entry moves down to
                    // close the gaps, and idxItem becomes the packed count. For example, [A, null,
                    // B, C] with idxItem 4 becomes [A, B, C] with idxItem 3.
                    int cek = 0;
                    for (int idx = 0; idx < idxItem; idx++)
                    {
                        if (item[idx] == null)
                        {
                            if (idx + 1 < idxItem)
                            {
                                int j = idx;

                                for (int i = idx + 1; i < idxItem; i++)
                                {
                                    if (item[i] != null)
                                    {
                                        item[j] = item[i];
                                        item[i] = null;
                                        j++;
                                    }
                                }

                                // j ends one past the last packed entry, which is the new count.
                                idxItem = j;
                            }

                            else
                            {
                                // A null in the last counted slot only needs idxItem lowered.
                                idxItem--;
                            }

                            // Only the first null starts the packing, and the packing loop also
                            // closes any later gaps.
                            break;
                        }
                    }

                    // The items are then reordered to follow the board in row-major order. cek is
                    // the next slot to fill, so item[0], item[1] and so on end up matching the
                    // occupied cells from the top-left onwards.
                    for (int i = 0; i < l; i++)
                    {
                        for (int j = 0; j < p; j++)
                        {
                            if (mapObj[i, j] != null)
                            {
                                // When slot cek already holds this cell's object, the walk just
                                // moves to the next slot.
                                if (item[cek].gameObject == mapObj[i, j])
                                {
                                    cek++;
                                }

                                else
                                {
                                    for (int idx = 0; idx < idxItem; idx++)
                                    {
                                        // Otherwise the matching item is found and swapped into
                                        // slot cek. The swap keeps every item in the array and
                                        // only changes the order.
                                        if (mapObj[i, j] == item[idx].gameObject)
                                        {
                                            UIButtonMaxi tmp = item[idx];
                                            item[idx] = item[cek];
                                            item[cek] = tmp;

                                            cek++;
                                            break;
                                        }
                                    }
                                }
                            }

                            else
                            {
                                // An empty cell steps over a fan in slot cek. This drop code
                                // places fans on the border and not in mapObj. "fan(Clone)" is the
                                // name Unity gives an instance of a prefab named fan.
                                if (mapObj[i, j] == null && item[cek] != null && item[cek].name == "fan(Clone)")
                                {
                                    cek++;
                                }
                            }

                            // The walk ends once all idxItem slots have been filled in order.
                            if (cek == idxItem)
                            {
                                break;
                            }
                        }

                        if (cek == idxItem)
                        {
                            break;
                        }
                    }
                }
            }

            else if(moveSwine == true)
            {
                // Dropping the swine. A free board cell under it becomes its cell, with map value
                // 20. A taken cell, or no cell at all, sends it to the spot (-780, 530) with z 700
                // and sets its coordinates to -1.
                moveSwine = false;
                ketemu = false;

                for (int i = 0; i < l; i++)
                {
                    for (int j = 0; j < p; j++)
                    {
                        if (swine.transform.position.x >= emptyObj[i, j].transform.position.x - 64 && swine.transform.position.x <= emptyObj[i, j].transform.position.x + 64 && swine.transform.position.y >= emptyObj[i, j].transform.position.y - 64 && swine.transform.position.y <= emptyObj[i, j].transform.position.y + 64)
                        {
                            if (map[i, j] == 0)
                            {
                                // idxSwineXBef and idxSwineYBef name an earlier swine cell, which
                                // is cleared when both are set; -1 means none.
                                if (idxSwineXBef != -1 && idxSwineYBef != -1)
                                {
                                    map[idxSwineYBef, idxSwineXBef] = 0;
                                    mapObj[idxSwineYBef, idxSwineXBef] = null;
                                }

                                // 20 in map marks the swine's cell, and mapObj keeps its
                                // GameObject.
                                map[i, j] = 20;
                                mapObj[i, j] = swine.gameObject;
                                swine.transform.position = new Vector3(emptyObj[i, j].transform.position.x, emptyObj[i, j].transform.position.y, swine.transform.position.z);

                                // The facing comes from the rounded z angle modulo 360: 0 is
                                // "bawah", 90 "kanan", 180 "atas" and 270 "kiri", the same angles
                                // the arrow keys use. The modulo turns a rounded 360 into 0. Any
                                // other angle leaves arahSwine and tempArahSwine unchanged.
                                if (Mathf.RoundToInt(swine.transform.eulerAngles.z) % 360 == 0)
                                {
                                    arahSwine = tempArahSwine = "bawah";
                                }

                                else if (Mathf.RoundToInt(swine.transform.eulerAngles.z) % 360 == 90)
                                {
                                    arahSwine = tempArahSwine = "kanan";
                                }

                                else if (Mathf.RoundToInt(swine.transform.eulerAngles.z) % 360 == 180)
                                {
                                    arahSwine = tempArahSwine = "atas";
                                }

                                else if (Mathf.RoundToInt(swine.transform.eulerAngles.z) % 360 == 270)
                                {
                                    arahSwine = tempArahSwine = "kiri";
                                }

                                koorSwineY = i;
                                koorSwineX = j;
                            }

                            else
                            {
                                // A taken cell holding 20 is cleared, so dropping the swine onto
                                // its own cell also takes it off the board. Its recorded cell is
                                // cleared as well.
                                if (map[i, j] == 20)
                                {
                                    map[i, j] = 0;
                                    mapObj[i, j] = null;
                                }
                                if (koorSwineY != -1 && koorSwineX != -1)
                                {
                                    map[koorSwineY, koorSwineX] = 0;
                                    mapObj[koorSwineY, koorSwineX] = null;
                                }
                                swine.transform.position = new Vector3(-780f, 530, 700f);
                                koorSwineY = koorSwineX = -1;
                                arahSwine = string.Empty;
                            }

                            ketemu = true;
                            break;
                        }
                    }

                    if (ketemu == true)
                    {
                        break;
                    }
                }

                // Dropped outside every cell, the swine goes to the same spot, and its recorded
                // cell, if any, is freed.
                if (ketemu == false)
                {
                    swine.transform.position = new Vector3(-780f, 530, 700f);
                    if (koorSwineY != -1 && koorSwineX != -1)
                    {
                        map[koorSwineY, koorSwineX] = 0;
                        mapObj[koorSwineY, koorSwineX] = null;
                    }
                    koorSwineY = koorSwineX = -1;
                }
            }

            else if(moveDoor == true)
            {
                // Dropping the door; only a border cell that is not a corner takes it. The door is
                // placed 43 units from the border cell centre towards the board and turned to
                // getDegree from the cell centre to the door plus 90. koorPintuX and koorPintuY
                // record the edge cell it opens from, which addJalur and the arrow keys compare
                // with the swine's cell.
                moveDoor = false;
                ketemu = false;

                for (int i = 0; i < l+2; i++)
                {
                    for (int j = 0; j < p+2; j++)
                    {
                        if (door.transform.position.x >= secEmptyObj[i    , j].transform.position.x - 64 && door.transform.position.x <= secEmptyObj[i, j].transform.position.x + 64 && door.transform.position.y >= secEmptyObj[i, j].transform.position.y - 64 && door.transform.position.y <= secEmptyObj[i, j].transform.position.y + 64)
                        {
                            if (i == 0 && j != 0 && j != p + 1)
                            {
                                // arahkePintu names the border side: "atas" top, "bawah" bottom,
                                // "kiri" left, "kanan" right. The arrow keys and checkDoor read
                                // it.
                                arahkePintu = "atas";
                                door.transform.position = new Vector3(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y - 43, door.transform.position.z);
                                door.transform.eulerAngles = new Vector3(0, 0, getDegree(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y, door.transform.position.x, door.transform.position.y) + 90);

                                koorPintuX = j - 1;
                                koorPintuY = 0;
                            }

                            else if (i == l + 1 && j != 0 && j != p + 1)
                            {
                                arahkePintu = "bawah";
                                door.transform.position = new Vector3(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y + 43, door.transform.position.z);
                                door.transform.eulerAngles = new Vector3(0, 0, getDegree(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y, door.transform.position.x, door.transform.position.y) + 90);

                                koorPintuX = j - 1;
                                // i - 2 equals l - 1, the bottom row; with l = 8 that is row 7.
                                koorPintuY = i - 2;
                            }

                            else if (j == 0 && i != 0 && i != l + 1)
                            {
                                arahkePintu = "kiri";
                                door.transform.position = new Vector3(secEmptyObj[i, j].transform.position.x + 43, secEmptyObj[i, j].transform.position.y, door.transform.position.z);
                                door.transform.eulerAngles = new Vector3(0, 0, getDegree(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y, door.transform.position.x, door.transform.position.y) + 90);

                                koorPintuX = 0;
                                koorPintuY = i - 1;
                            }

                            else if (j == p + 1 && i != 0 && i != l + 1)
                            {
                                arahkePintu = "kanan";
                                door.transform.position = new Vector3(secEmptyObj[i, j].transform.position.x -43, secEmptyObj[i, j].transform.position.y, door.transform.position.z);
                                door.transform.eulerAngles = new Vector3(0, 0, getDegree(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y, door.transform.position.x, door.transform.position.y) + 90);

                                // j - 2 equals p - 1, the last column; with p = 10 that is column
                                // 9.
                                koorPintuX = j - 2;
                                koorPintuY = i - 1;
                            }

                            else
                            {
                                // Any other cell, either a corner or an inner cell, sends the door
                                // to (-925, 530) and clears arahkePintu and its coordinates to -1.
                                // The angle is getDegree towards a point 10 units straight above,
                                // minus 90.
                                door.transform.position = new Vector3(-925, 530, door.transform.position.z);
                                door.transform.eulerAngles = new Vector3(0, 0, getDegree(door.transform.position.x, door.transform.position.y, door.transform.position.x, door.transform.position.y + 10) - 90f);
                                arahkePintu = string.Empty;
                                koorPintuX = koorPintuY = -1;
                                break;
                            }

                            ketemu = true;
                            break;
                        }
                    }

                    if (ketemu == true)
                    {
                        break;
                    }
                }

                // When no cell is under the door, it goes to the same spot.
                if (ketemu == false)
                {
                    door.transform.position = new Vector3(-925, 530, door.transform.position.z);
                    door.transform.eulerAngles = new Vector3(0, 0, getDegree(door.transform.position.x, door.transform.position.y, door.transform.position.x, door.transform.position.y + 10) - 90f);
                    arahkePintu = string.Empty;
                    koorPintuX = koorPintuY = -1;
                }
            }

            else if(moveDoorLever == true)
            {
                // Dropping doorLever follows the door's steps with three differences. The lever
                // sits 64 units inside the border cell, halfway to the edge cell and on the frame
                // edge addJalur uses. Its angle is plain getDegree. arahDoorLever names the side
                // it faces, so the top border gives "bawah", the opposite of the door's "atas".
                moveDoorLever = false;
                ketemu = false;

                for (int i = 0; i < l + 2; i++)
                {
                    for (int j = 0; j < p + 2; j++)
                    {
                        if (doorLever.transform.position.x >= secEmptyObj[i, j].transform.position.x - 64 && doorLever.transform.position.x <= secEmptyObj[i, j].transform.position.x + 64 && doorLever.transform.position.y >= secEmptyObj[i, j].transform.position.y - 64 && doorLever.transform.position.y <= secEmptyObj[i, j].transform.position.y + 64)
                        {
                            if (i == 0 && j != 0 && j != p + 1)
                            {
                                arahDoorLever = "bawah";
                                doorLever.transform.position = new Vector3(secEmptyObj[i,j].transform.position.x, secEmptyObj[i,j].transform.position.y - 64f, doorLever.transform.position.z);
                                doorLever.transform.eulerAngles = new Vector3(0, 0, getDegree(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y, doorLever.transform.position.x, doorLever.transform.position.y));

                                doorLeverX = j - 1;
                                // doorLeverX and doorLeverY record the edge cell next to the
                                // lever; addJalur and the arrow keys compare them with the path's
                                // last cell and the swine's cell.
                                doorLeverY = 0;
                            }

                            else if (i == l + 1 && j != 0 && j != p + 1)
                            {
                                arahDoorLever = "atas";
                                doorLever.transform.position = new Vector3(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y + 64f, doorLever.transform.position.z);
                                doorLever.transform.eulerAngles = new Vector3(0, 0, getDegree(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y, doorLever.transform.position.x, doorLever.transform.position.y));

                                doorLeverX = j - 1;
                                doorLeverY = i - 2;
                            }

                            else if (j == 0 && i != 0 && i != l + 1)
                            {
                                arahDoorLever = "kanan";
                                doorLever.transform.position = new Vector3(secEmptyObj[i, j].transform.position.x + 64f, secEmptyObj[i, j].transform.position.y, doorLever.transform.position.z);
                                doorLever.transform.eulerAngles = new Vector3(0, 0, getDegree(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y, doorLever.transform.position.x, doorLever.transform.position.y));

                                doorLeverX = 0;
                                doorLeverY = i - 1;
                            }

                            else if (j == p + 1 && i != 0 && i != l + 1)
                            {
                                arahDoorLever = "kiri";
                                doorLever.transform.position = new Vector3(secEmptyObj[i, j].transform.position.x - 64f, secEmptyObj[i, j].transform.position.y, doorLever.transform.position.z);
                                doorLever.transform.eulerAngles = new Vector3(0, 0, getDegree(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y, doorLever.transform.position.x, doorLever.transform.position.y));

                                doorLeverX = j - 2;
                                doorLeverY = i - 1;
                            }

                            else
                            {
                                // A corner or inner cell puts the lever at (-865, 0) and clears
                                // arahDoorLever and its coordinates to -1.
                                doorLever.transform.position = new Vector3(-865, 0, doorLever.transform.position.z);
                                doorLever.transform.eulerAngles = new Vector3(0, 0, getDegree(doorLever.transform.position.x, doorLever.transform.position.y, doorLever.transform.position.x, doorLever.transform.position.y + 10) - 90f);
                                arahDoorLever = string.Empty;
                                doorLeverX = doorLeverY = -1;
                                break;
                            }

                            ketemu = true;
                            break;
                        }
                    }

                    if (ketemu == true)
                    {
                        break;
                    }
                }

                if (ketemu == false)
                {
                    // When no cell matched, the lever goes to (-950, -425) and the same fields are
                    // cleared.
                    doorLever.transform.position = new Vector3(-950, -425, doorLever.transform.position.z);
                    doorLever.transform.eulerAngles = new Vector3(0, 0, getDegree(doorLever.transform.position.x, doorLever.transform.position.y, doorLever.transform.position.x, doorLever.transform.position.y + 10) - 90f);
                    arahDoorLever = string.Empty;
                    doorLeverX = doorLeverY = -1;
                }
            }

            else if(moveLaserLever == true)
            {
                // laserLever is placed the same way as doorLever and writes arahLaserLever,
                // laserLeverX and laserLeverY. It goes to (-870, -425) when no cell matches or the
                // cell is refused.
                moveLaserLever = false;
                ketemu = false;

                for (int i = 0; i < l + 2; i++)
                {
                    for (int j = 0; j < p + 2; j++)
                    {
                        if (laserLever.transform.position.x >= secEmptyObj[i, j].transform.position.x - 64 && laserLever.transform.position.x <= secEmptyObj[i, j].transform.position.x + 64 && laserLever.transform.position.y >= secEmptyObj[i, j].transform.position.y - 64 && laserLever.transform.position.y <= secEmptyObj[i, j].transform.position.y + 64)
                        {
                            if (i == 0 && j != 0 && j != p + 1)
                            {
                                arahLaserLever = "bawah";
                                laserLever.transform.position = new Vector3(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y - 64f, laserLever.transform.position.z);
                                laserLever.transform.eulerAngles = new Vector3(0, 0, getDegree(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y, laserLever.transform.position.x, laserLever.transform.position.y));

                                laserLeverX = j - 1;
                                laserLeverY = 0;
                            }

                            else if (i == l + 1 && j != 0 && j != p + 1)
                            {
                                arahLaserLever = "atas";
                                laserLever.transform.position = new Vector3(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y + 64f, laserLever.transform.position.z);
                                laserLever.transform.eulerAngles = new Vector3(0, 0, getDegree(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y, laserLever.transform.position.x, laserLever.transform.position.y));

                                laserLeverX = j - 1;
                                laserLeverY = i - 2;
                            }

                            else if (j == 0 && i != 0 && i != l + 1)
                            {
                                arahLaserLever = "kanan";
                                laserLever.transform.position = new Vector3(secEmptyObj[i, j].transform.position.x + 64f, secEmptyObj[i, j].transform.position.y, laserLever.transform.position.z);
                                laserLever.transform.eulerAngles = new Vector3(0, 0, getDegree(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y, laserLever.transform.position.x, laserLever.transform.position.y));

                                laserLeverX = 0;
                                laserLeverY = i - 1;
                            }

                            else if (j == p + 1 && i != 0 && i != l + 1)
                            {
                                arahLaserLever = "kiri";
                                laserLever.transform.position = new Vector3(secEmptyObj[i, j].transform.position.x - 64f, secEmptyObj[i, j].transform.position.y, laserLever.transform.position.z);
                                laserLever.transform.eulerAngles = new Vector3(0, 0, getDegree(secEmptyObj[i, j].transform.position.x, secEmptyObj[i, j].transform.position.y, laserLever.transform.position.x, laserLever.transform.position.y));

                                laserLeverX = j - 2;
                                laserLeverY = i - 1;
                            }

                            else
                            {
                                laserLever.transform.position = new Vector3(-870, -425, laserLever.transform.position.z);
                                laserLever.transform.eulerAngles = new Vector3(0, 0, getDegree(laserLever.transform.position.x, laserLever.transform.position.y, laserLever.transform.position.x, laserLever.transform.position.y + 10) - 90f);
                                arahLaserLever = string.Empty;
                                laserLeverX = laserLeverY = -1;
                                break;
                            }

                            ketemu = true;
                            break;
                        }
                    }

                    if (ketemu == true)
                    {
                        break;
                    }
                }

                if (ketemu == false)
                {
                    laserLever.transform.position = new Vector3(-870, -425, laserLever.transform.position.z);
                    laserLever.transform.eulerAngles = new Vector3(0, 0, getDegree(laserLever.transform.position.x, laserLever.transform.position.y, laserLever.transform.position.x, laserLever.transform.position.y + 10) - 90f);
                    arahLaserLever = string.Empty;
                    laserLeverX = laserLeverY = -1;
                }
            }
        }

        // Pressing P at any time, whatever the platform or blhKlik, sets blur2 to scale (3, 2) at
        // (0, 0, 100) and calls SelesaiNontonVideo.
        if (Input.GetKeyDown(KeyCode.P))
        {
            blur2.transform.localScale = new Vector2(3f, 2f);
            blur2.transform.position = new Vector3(0f, 0f, 100f);

            SelesaiNontonVideo();
        }
    }
}
