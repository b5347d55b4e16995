/*
 * Turns a drag gesture into a path of grid cells, with a line sprite for each step of the path.
 * prepare builds the board at 7x5 or 10x8 cells, 128 units apart, and sets the origin and limits
 * that checkMatrix uses to map world positions to cell indices. addJalur walks from awalDrag to
 * akhirDrag in small steps. It appends cells to jalur, or pops them when the drag backtracks, and
 * each append calls createLine, which keeps myLine and curFrameLine in step with jalur. When the
 * drag leaves the board, checkDoor and checkDoorLever decide whether the path may end on door or
 * doorLever.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Main_Script : MonoBehaviour
{
    /// <summary>
    /// Maps a world coordinate to a row ("y") or column ("x") index by measuring its distance from
    /// the board origin in 128-unit cells and rounding to the nearest cell; for example a point 300
    /// units from the origin gives 2 (300/128 is about 2.34). Any other section string returns -1.
    /// </summary>
    public int checkMatrix(float position, string section)
    {
        // Abs lets a point up to half a cell beyond the first row or column still round to index
        // 0, e.g. 63 units out gives 0.49, which rounds to 0.
        if (section == "x")
            return (int)Mathf.Round((Mathf.Abs(position + xLatarNow)) / 128);
        else if (section == "y")
            return (int)Mathf.Round((Mathf.Abs(position - yLatarNow)) / 128);
        else
            return -1;
    }

    /// <summary>
    /// Coroutine that advances awalDrag towards akhirDrag and records every cell the drag crosses;
    /// it expects jalur to hold at least one cell, since the last entry is read on every step.
    /// </summary>
    IEnumerator addJalur()
    {
        //terapkan sistem interpolasi
        float selisihX = akhirDrag.x - awalDrag.x;
        float selisihY = akhirDrag.y - awalDrag.y;
        // The longer axis of the drag sets the step count, so no step moves more than
        // jarak_toleransi on either axis and no cell is skipped.
        if (Mathf.Abs(selisihX) > Mathf.Abs(selisihY))
            reference = Mathf.Abs(selisihX);
        else
            reference = Mathf.Abs(selisihY);
        // Example: a drag of 300 across and -50 down with a tolerance of 64 gives 300/64 = 4.69,
        // so 5 steps of 60 and -10. A zero-length drag gives 0 steps, so the loop does not run and
        // the float division by zero is never used.
        int step = (int)Mathf.Ceil(reference / jarak_toleransi);
        float stepX = selisihX / step;
        float stepY = selisihY / step;

        for (int i = 0; i < step; i++)
        {
            awalDrag.x += stepX;
            awalDrag.y += stepY;
            // The frame reaches half a cell (64) past the centres of the outermost cells.
            if (awalDrag.x > ((-1 * xLatarNow) - 64) && awalDrag.x < (xLimitLatar + 64)
                && awalDrag.y < (yLatarNow + 64) && awalDrag.y > (yLimitLatar - 64)) //syarat line masih dalam bingkai
            {
                // The cell under the point equals the one before the last, so the drag has moved
                // back; the last cell is dropped, and its line too when myLine has at most one
                // entry fewer than jalur.
                if (jalur.Count > 1 && jalur[jalur.Count - 2] == emptyObj[checkMatrix(awalDrag.y, "y"), checkMatrix(awalDrag.x, "x")])//jika mengulang
                {
                    if (jalur.Count - myLine.Count <= 1) //jika jumlah jalur dan jumlah line sudah sama
                    {
                        Destroy(myLine[myLine.Count - 1].gameObject);
                        if (myLine.Count > 1)
                        {
                            // Adds back the 2 that createLine subtracted from the previous line
                            // when this one was appended, so that line shows its end frame again.
                            myLine[myLine.Count - 2].SetCurFrame(curFrameLine[curFrameLine.Count - 2] + 2);
                            curFrameLine[curFrameLine.Count - 2] += 2;
                        }
                        myLine.RemoveAt(myLine.Count - 1);
                        curFrameLine.RemoveAt(curFrameLine.Count - 1);
                    }
                    // idxJalur is decreased with each removal so it follows the path length.
                    jalur.RemoveAt(jalur.Count - 1);
                    idxJalur--;
                }
                // After a backtrack the last entry is already the current cell, so nothing is
                // added; otherwise each new cell gets exactly one line.
                if (jalur[jalur.Count - 1] != emptyObj[checkMatrix(awalDrag.y, "y"), checkMatrix(awalDrag.x, "x")]) //sedang tidak di posisi jalur terakhir
                {
                    jalur.Add(emptyObj[checkMatrix(awalDrag.y, "y"), checkMatrix(awalDrag.x, "x")]);
                    createLine();
                }
            }
            else
            {
                // Outside the frame, the path may only end on door when its last cell sits at
                // koorPintuX, koorPintuY and checkDoor accepts the drag point.
                if (checkMatrix(jalur[jalur.Count - 1].transform.position.y, "y") == koorPintuY)
                    if (checkMatrix(jalur[jalur.Count - 1].transform.position.x, "x") == koorPintuX && checkDoor())
                    {
                        jalur.Add(door);
                        createLine();
                    }
                // Skips adding doorLever when it is already the last entry, so it is appended only
                // once.
                if (checkMatrix(jalur[jalur.Count - 1].transform.position.y, "y") == doorLeverY)
                    if ((checkMatrix(jalur[jalur.Count - 1].transform.position.x, "x") == doorLeverX) && jalur[jalur.Count-1]!=doorLever) 
                        if(checkDoorLever())
                        {
                            jalur.Add(doorLever);
                            createLine();
                        }

                // Steps awalDrag back to the last point inside the frame and stops, so the next
                // call resumes from there rather than from outside the board.
                awalDrag.x -= stepX;
                awalDrag.y -= stepY;
                break;
            }
        }

        yield return null;
    }

    /// <summary>
    /// Accepts the drag point only when it is within 64 units of the door centre across the door
    /// and past a 23-unit offset along the direction named by arahkePintu; any other direction
    /// value returns false.
    /// </summary>
    bool checkDoor()
    {
        if (arahkePintu == "atas" || arahkePintu == "bawah")
        {
            // Example for "atas" with the door at (0, 300): x must lie between -64 and 64, and y
            // must be below 323.
            if (awalDrag.x > (door.transform.position.x - 64))
                if (awalDrag.x < (door.transform.position.x + 64))
                {
                    if (arahkePintu == "atas")
                    {
                        if (awalDrag.y < (door.transform.position.y + 23))
                            return true;
                    }
                    else if (arahkePintu == "bawah")
                    {
                        if (awalDrag.y > (door.transform.position.y - 23))
                            return true;
                    }
                }
        }
        else if (arahkePintu == "kiri" || arahkePintu == "kanan")
        {
            if (awalDrag.y > (door.transform.position.y - 64))
                if (awalDrag.y < (door.transform.position.y + 64))
                {
                    if (arahkePintu == "kiri")
                    {
                        if (awalDrag.x < (door.transform.position.x + 23))
                            return true;
                    }
                    else if (arahkePintu == "kanan")
                    {
                        if (awalDrag.x > (door.transform.position.x - 23))
                            return true;
                    }
                }
        }

        return false;
    }

    /// <summary>
    /// Same shape as checkDoor, but for doorLever and arahDoorLever with a 20-unit offset; here
    /// "atas" needs y above the centre minus 20, and "bawah" needs y below the centre plus 20.
    /// </summary>
    bool checkDoorLever()
    {
        if (arahDoorLever  == "atas" || arahDoorLever == "bawah")
        {
            if (awalDrag.x > (doorLever.transform.position.x - 64))
                if (awalDrag.x < (doorLever.transform.position.x + 64))
                {
                    if (arahDoorLever == "atas")
                    {
                        if (awalDrag.y > (doorLever.transform.position.y - 20))
                            return true;
                    }
                    else if (arahDoorLever == "bawah")
                    {
                        if (awalDrag.y < (doorLever.transform.position.y + 20))
                            return true;
                    }
                }
        }
        else if (arahDoorLever == "kiri" || arahDoorLever== "kanan")
        {
            if (awalDrag.y > (doorLever.transform.position.y - 64))
                if (awalDrag.y < (doorLever.transform.position.y + 64))
                {
                    if (arahDoorLever == "kiri")
                    {
                        if (awalDrag.x < (doorLever.transform.position.x + 20))
                            return true;
                    }
                    else if (arahDoorLever == "kanan")
                    {
                        if (awalDrag.x > (doorLever.transform.position.x - 20))
                            return true;
                    }
                }
        }

        return false;
    }

    /// <summary>
    /// Places one line sprite between the last two path entries and updates the frames of the
    /// newest and the previous line.
    /// </summary>
    void createLine()
    {
        float angle = 0;
        bool isMinus = false;
        UIButtonMaxi singkatanJalur = null;

        // The first segment starts from swine when modePatroli is false; after that each segment
        // starts from the entry before the new last one.
        if (jalur.Count == 1)
            if (modePatroli == false)
                singkatanJalur = swine;
            else
                singkatanJalur = null;
        else
            singkatanJalur = jalur[jalur.Count - 2];

        // The segment is centred half a cell (64) from its start towards the new entry; when that
        // entry is door or doorLever it is pulled 10 units back and uses frame 1 or 4 instead of 2
        // or 5.
        if (jalur[jalur.Count - 1].transform.position.x > singkatanJalur.transform.position.x)
        {
            dx = singkatanJalur.transform.position.x + 64;
            dy = singkatanJalur.transform.position.y;
            if (jalur[jalur.Count - 1] == door || jalur[jalur.Count-1]==doorLever) //jalur tujuan == pintu
            {
                dx -= 10;
                idxFrame = 1;
            }
            else
                idxFrame = 2;

            isMinus = false;
        }
        else if (jalur[jalur.Count - 1].transform.position.x < singkatanJalur.transform.position.x)
        {
            dx = singkatanJalur.transform.position.x - 64;
            dy = singkatanJalur.transform.position.y;
            if (jalur[jalur.Count - 1] == door || jalur[jalur.Count-1]==doorLever) //jalur tujuan == pintu
            {
                dx += 10;
                idxFrame = 1;
            }
            else
                idxFrame = 2;
            // Leftward and downward segments reuse the same frames turned by 180 degrees about z.
            isMinus = true;
            angle = 180;
        }
        else if (jalur[jalur.Count - 1].transform.position.y < singkatanJalur.transform.position.y)
        {
            dx = singkatanJalur.transform.position.x;
            dy = singkatanJalur.transform.position.y - 64;
            if (jalur[jalur.Count - 1] == door || jalur[jalur.Count-1]==doorLever) //jalur tujuan == pintu
            {
                dy += 10;
                idxFrame = 4;
            }
            else
                idxFrame = 5;
            isMinus = true;
            angle = 180;
        }
        else if (jalur[jalur.Count - 1].transform.position.y > singkatanJalur.transform.position.y)
        {
            dx = singkatanJalur.transform.position.x;
            dy = singkatanJalur.transform.position.y + 64;
            if (jalur[jalur.Count - 1] == door || jalur[jalur.Count-1]==doorLever) //jalur tujuan == pintu
            {
                dy -= 10;
                idxFrame = 4;
            }
            else
                idxFrame = 5;

            isMinus = false;
        }
        else
            print("tidak create line karena tidak ketemu posisi line yg cocok");

        // When no branch above matched, dx, dy and idxFrame keep their previous field values, and
        // the sprite is still created with them.
        newLine = (Instantiate(Resources.Load("InGame/line")) as GameObject).GetComponent<PackedSprite>();
        newLine.transform.position = new Vector3(dx, dy, 810);
        newLine.transform.parent = GameObject.Find("allLine").transform;
        if (isMinus)
            newLine.transform.Rotate(0, 0, angle);
        myLine.Add(newLine);

        myLine[myLine.Count - 1].PlayAnim(0);
        myLine[myLine.Count - 1].SetCurFrame(idxFrame);
        curFrameLine.Add(idxFrame);
        // Each line drops its frame by 2 once a later line joins it, e.g. 5 becomes 3; addJalur
        // adds the 2 back when the later line is removed, so curFrameLine must stay the same
        // length as myLine.
        if (myLine.Count > 1)
        {
            myLine[myLine.Count - 2].SetCurFrame(curFrameLine[curFrameLine.Count - 2] - 2);
            curFrameLine[curFrameLine.Count - 2] -= 2;
        }
    }

    /// <summary>
    /// Returns the index of the first entry in teks whose x and y, rounded to whole units, match
    /// those of obj; z is ignored, and -1 means no match.
    /// </summary>
    public int cekIdxItem(GameObject obj)
    {
        for (int i = 0; i < teks.Count; i++)
        {
            if (Mathf.Round(teks[i].transform.position.x) == Mathf.Round(obj.transform.position.x))
                if (Mathf.Round(teks[i].transform.position.y) == Mathf.Round(obj.transform.position.y))
                    return i;
        }

        return -1;
    }

    /// <summary>
    /// Builds the board for gameMode with p columns and l rows; the arrays are indexed [row,
    /// column], and only modes 1 and 2 create cells.
    /// </summary>
    void prepare()
    {
        #region prepare map
        if (gameMode == 1) //maksimal 7x5
        {
            p = 7; l = 5;

            xLatarNow = xKecil;
            yLatarNow = yKecil;
            xLimitLatar = limitXKecil;
            yLimitLatar = limitYKecil;
        }
        else if (gameMode == 2) //maksimal 10x8
        {
            p = 10; l = 8;

            xLatarNow = xBesar;
            yLatarNow = yBesar;
            xLimitLatar = limitXBesar;
            yLimitLatar = limitYBesar;
        }

        // saveMap and mapObj get the same size as map but are not filled here.
        map = new int[l, p];
        saveMap = new int[l, p];
        mapObj = new GameObject[l, p];
        for (int i = 0; i < l; i++)
            for (int j = 0; j < p; j++)
                map[i, j] = 0;

        if (gameMode == 1) //standard
        {
            // Cells are 128 apart, with rows going down from the top-left; in mode 1 the last cell
            // lands at (-383 + 6 * 128, 257 - 4 * 128) = (385, -255).
            dx = -383; dy = 257;
            emptyObj = new UIButtonMaxi[l, p];
            for (int i = 0; i < l; i++)
            {
                for (int j = 0; j < p; j++)
                {
                    emptyObj[i, j] = Instantiate(Resources.Load("InGame/emptyObj", typeof(UIButtonMaxi)), new Vector3(dx, dy, 850), Quaternion.identity) as UIButtonMaxi;
                    emptyObj[i, j].transform.parent = GameObject.Find("allEmptyObj").transform;
                    dx += 128;
                }
                dx = -383; dy -= 128;
            }

            // secEmptyObj starts one cell up and left of emptyObj and has two extra rows and
            // columns, so it covers the board plus a one-cell border, at z 900 behind the cells at
            // 850.
            dx = -511; dy = 385;
            secEmptyObj = new UIButtonMaxi[l + 2, p + 2];
            for (int i = 0; i < l + 2; i++)
            {
                for (int j = 0; j < p + 2; j++)
                {
                    secEmptyObj[i, j] = Instantiate(Resources.Load("InGame/emptyObj", typeof(UIButtonMaxi)), new Vector3(dx, dy, 900), Quaternion.identity) as UIButtonMaxi;
                    secEmptyObj[i, j].transform.parent = GameObject.Find("allSecEmptyObj").transform;
                    dx += 128;
                }
                dx = -511; dy -= 128;
            }
        }
        else if (gameMode == 2) //advance
        {
            // In mode 2 the last cell lands at (-576 + 9 * 128, 450 - 7 * 128) = (576, -446).
            dx = -576; dy = 450;
            emptyObj = new UIButtonMaxi[l, p];
            for (int i = 0; i < l; i++)
            {
                for (int j = 0; j < p; j++)
                {
                    emptyObj[i, j] = Instantiate(Resources.Load("InGame/emptyObj", typeof(UIButtonMaxi)), new Vector3(dx, dy, 850), Quaternion.identity) as UIButtonMaxi;
                    emptyObj[i, j].transform.parent = GameObject.Find("allEmptyObj").transform;
                    dx += 128;
                }
                dx = -576; dy -= 128;
            }

            dx = -704; dy = 578;
            secEmptyObj = new UIButtonMaxi[l + 2, p + 2];
            for (int i = 0; i < l + 2; i++)
            {
                for (int j = 0; j < p + 2; j++)
                {
                    secEmptyObj[i, j] = Instantiate(Resources.Load("InGame/emptyObj", typeof(UIButtonMaxi)), new Vector3(dx, dy, 900), Quaternion.identity) as UIButtonMaxi;
                    secEmptyObj[i, j].transform.parent = GameObject.Find("allSecEmptyObj").transform;
                    dx += 128;
                }
                dx = -704; dy -= 128;
            }
        }
        #endregion
    }

    /// <summary>
    /// Takes a SpriteBase so it can be passed as the animation-complete callback; it clears that
    /// callback on swine, so it runs once, and sets animation 3 of swine to loop.
    /// </summary>
    public void changeSwineAnim(SpriteBase spr)
    {
        swine.SetAnimCompleteDelegate(null);
        swine.AnimasiAnimCode[3].loop = true;
    }
}
