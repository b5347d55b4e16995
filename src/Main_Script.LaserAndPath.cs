/*
 * Runs the laser and path-check steps of a grid board. turnOnLaser and turnOffLaser walk every
 * laser in laserInGame and branch on its arahLaser string. They either stretch its first
 * LineRenderer and box collider across the board or shrink both to nothing. turnOnLaser also
 * clears the objekCol, onCek and objekPos fields on that line's laserCheck and schedules
 * waitingLaser, which turnOffLaser cancels. cekJalur walks the jalur list from the shared tmp
 * index, then either hands off to ikutJalur or destroys the drawn myLine segments and turns input
 * back on through blhKlik, which quietSwine also checks.
 */
using UnityEngine;
using ex2D;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public partial class Main_Script : MonoBehaviour
{
    /// <summary>
    /// Collapses every laser so it spans no space. Both endpoints move to the line's own x and y at
    /// z 1000, giving a zero-length line, and the collider size becomes zero. All four recognised
    /// arahLaser values get the same treatment. A laser with any other value is left as it was.
    /// </summary>
    void turnOffLaser()
    {
        laserOn = false;
        justOn = false;
        // Cancels the waitingLaser call that turnOnLaser schedules two seconds ahead, so a laser
        // switched off before then does not trigger it later.
        CancelInvoke("waitingLaser");
        for (int x = 0; x < laserInGame.Count; x++)
        {
            if(laserInGame[x].gameObject.GetComponent<laser_script>().arahLaser == "atas")
            {
                // GetComponentsInChildren also searches the laser object itself, and only the
                // first LineRenderer found, line[0], is changed. The laser must have at least one,
                // or line[0] throws.
                LineRenderer[] line = laserInGame[x].gameObject.GetComponentsInChildren<LineRenderer>();
                line[0].SetPosition(0, new Vector3(line[0].transform.position.x, line[0].transform.position.y, 1000));
                line[0].SetPosition(1, new Vector3(line[0].transform.position.x, line[0].transform.position.y, 1000));
                line[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(0, 0, 0);
            }
            else if (laserInGame[x].gameObject.GetComponent<laser_script>().arahLaser == "bawah")
            {
                LineRenderer[] line = laserInGame[x].gameObject.GetComponentsInChildren<LineRenderer>();
                line[0].SetPosition(0, new Vector3(line[0].transform.position.x, line[0].transform.position.y, 1000));
                line[0].SetPosition(1, new Vector3(line[0].transform.position.x, line[0].transform.position.y, 1000));
                line[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(0, 0, 0);
            }
            else if (laserInGame[x].gameObject.GetComponent<laser_script>().arahLaser == "kiri")
            {
                LineRenderer[] line = laserInGame[x].gameObject.GetComponentsInChildren<LineRenderer>();
                line[0].SetPosition(0, new Vector3(line[0].transform.position.x, line[0].transform.position.y, 1000));
                line[0].SetPosition(1, new Vector3(line[0].transform.position.x, line[0].transform.position.y, 1000));
                line[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(0, 0, 0);
            }
            else if(laserInGame[x].gameObject.GetComponent<laser_script>().arahLaser == "kanan")
            {
                LineRenderer[] line = laserInGame[x].gameObject.GetComponentsInChildren<LineRenderer>();
                line[0].SetPosition(0, new Vector3(line[0].transform.position.x, line[0].transform.position.y, 1000));
                line[0].SetPosition(1, new Vector3(line[0].transform.position.x, line[0].transform.position.y, 1000));
                line[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(0, 0, 0);
            }
        }
    }
    /// <summary>
    /// Switches every laser on. It sets laserOn and justOn and schedules waitingLaser for 2 seconds
    /// later. Then, for each laser, it resets the laserCheck state, draws the beam from the emitter
    /// to the secEmptyObj cell it faces and sizes the box collider for the current gameMode.
    /// </summary>
    void turnOnLaser()
    {
        laserOn = true;
        justOn = true;
        Invoke("waitingLaser", 2);
        for (int x = 0; x < laserInGame.Count; x++)
        {
            if (laserInGame[x].gameObject.GetComponent<laser_script>().arahLaser == "atas")
            {
                int gtMatrix;
                // Vertical lasers (atas, bawah) take their column from laserX, while the
                // horizontal branches take their row from laserY. The value is shifted by 1 when
                // it indexes secEmptyObj, so laserX 0 reads column 1.
                gtMatrix = laserInGame[x].gameObject.GetComponent<laser_script>().laserX;
                LineRenderer[] line = laserInGame[x].gameObject.GetComponentsInChildren<LineRenderer>();
                // Clears what laserCheck last recorded, so each on-period starts with no stored
                // object. objekPos is parked at a far-off point whose signs differ by direction.
                line[0].GetComponent<laserCheck>().objekCol = null;
                line[0].GetComponent<laserCheck>().onCek = false;
                line[0].GetComponent<laserCheck>().objekPos = new Vector3(1000, 1000, 1000);
                // The beam starts 15 units from the emitter and stops 50 units below the y of the
                // secEmptyObj cell in row 0 of the laser's column. Every endpoint uses z 810 while
                // on, against 1000 while off.
                line[0].SetPosition(0, new Vector3(laserInGame[x].transform.position.x, laserInGame[x].transform.position.y + 15, 810));
                line[0].SetPosition(1, new Vector3(laserInGame[x].transform.position.x, secEmptyObj[0, gtMatrix + 1].transform.position.y - 50, 810));
                // line1 and line2 keep a copy on laserCheck of the two endpoints just given to the
                // renderer.
                line[0].gameObject.GetComponent<laserCheck>().line1.x = laserInGame[x].transform.position.x;
                line[0].gameObject.GetComponent<laserCheck>().line1.y = laserInGame[x].transform.position.y + 15;
                line[0].gameObject.GetComponent<laserCheck>().line1.z = 810;
                line[0].gameObject.GetComponent<laserCheck>().line2.x = laserInGame[x].transform.position.x;
                line[0].gameObject.GetComponent<laserCheck>().line2.y = secEmptyObj[0, gtMatrix + 1].transform.position.y - 50;
                line[0].gameObject.GetComponent<laserCheck>().line2.z = 810;
                // z minus twice z is simply -z, which cancels the parent's rotation about z. A
                // laser turned to 90 degrees gives its beam a local angle of -90, so the beam's
                // world angle is 0.
                line[0].transform.localEulerAngles = new Vector3(0, 0, laserInGame[x].transform.eulerAngles.z - 2 * laserInGame[x].transform.eulerAngles.z);
                line[0].transform.localPosition = new Vector3(0, 0, 0);
                // The collider centre is in the beam's local space, offset along y by line1.y plus
                // twice line2.y. For example, line1.y 115 and line2.y 300 give a centre y of 715.
                line[0].gameObject.GetComponent<BoxCollider>().center = new Vector3(0, line[0].gameObject.GetComponent<laserCheck>().line1.y + 2 * line[0].gameObject.GetComponent<laserCheck>().line2.y, -30);
                // Mode 1 uses a 650-long box and mode 2 a 1000-long one. Any other gameMode leaves
                // the size unchanged, which is zero if turnOffLaser ran last.
                if (gameMode == 1)
                {
                    line[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(3, 650, 70);
                }
                else if (gameMode == 2)
                {
                    line[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(3, 1000, 70);
                }
            }
            else if (laserInGame[x].gameObject.GetComponent<laser_script>().arahLaser == "bawah")
            {
                int gtMatrix;
                gtMatrix = laserInGame[x].gameObject.GetComponent<laser_script>().laserX;
                LineRenderer[] line = laserInGame[x].gameObject.GetComponentsInChildren<LineRenderer>();
                line[0].GetComponent<laserCheck>().objekCol = null;
                line[0].GetComponent<laserCheck>().onCek = false;
                line[0].GetComponent<laserCheck>().objekPos = new Vector3(1000, -1000, 1000);
                // Same steps as the atas branch with the signs flipped: the start is 15 below the
                // emitter and the end is the y of the cell in row l+1 plus 50, so l+1 must be a
                // valid row of secEmptyObj.
                line[0].SetPosition(0, new Vector3(laserInGame[x].transform.position.x, laserInGame[x].transform.position.y - 15, 810));
                line[0].SetPosition(1, new Vector3(laserInGame[x].transform.position.x, secEmptyObj[l+1, gtMatrix+1].transform.position.y + 50, 810));
                line[0].gameObject.GetComponent<laserCheck>().line1.x = laserInGame[x].transform.position.x;
                line[0].gameObject.GetComponent<laserCheck>().line1.y = laserInGame[x].transform.position.y - 15;
                line[0].gameObject.GetComponent<laserCheck>().line1.z = 810;
                line[0].gameObject.GetComponent<laserCheck>().line2.x = laserInGame[x].transform.position.x;
                line[0].gameObject.GetComponent<laserCheck>().line2.y = secEmptyObj[l+1, gtMatrix + 1].transform.position.y + 50;
                line[0].gameObject.GetComponent<laserCheck>().line2.z = 810;
                line[0].transform.localEulerAngles = new Vector3(0, 0, laserInGame[x].transform.eulerAngles.z - 2 * laserInGame[x].transform.eulerAngles.z);
                line[0].transform.localPosition = new Vector3(0, 0, 0);
                line[0].gameObject.GetComponent<BoxCollider>().center = new Vector3(0, line[0].gameObject.GetComponent<laserCheck>().line1.y + 2 * line[0].gameObject.GetComponent<laserCheck>().line2.y, -30);
                if (gameMode == 1)
                {
                    line[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(3, 650, 70);
                }
                else if (gameMode == 2)
                {
                    line[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(3, 1000, 70);
                }
            }
            else if (laserInGame[x].gameObject.GetComponent<laser_script>().arahLaser == "kiri")
            {
                int gtMatrix;
                // Horizontal lasers read their row from laserY and run along x. Their collider is
                // therefore long in x (900 or 1250) and 3 thick in y.
                gtMatrix = laserInGame[x].gameObject.GetComponent<laser_script>().laserY;
                LineRenderer[] line = laserInGame[x].gameObject.GetComponentsInChildren<LineRenderer>();
                line[0].GetComponent<laserCheck>().objekCol = null;
                line[0].GetComponent<laserCheck>().onCek = false;
                line[0].GetComponent<laserCheck>().objekPos = new Vector3(-1000, 1000, 1000);
                // Starts 15 units left of the emitter and ends at the x of the column-0 cell in
                // its row plus 50.
                line[0].SetPosition(0, new Vector3(laserInGame[x].transform.position.x - 15, laserInGame[x].transform.position.y, 810));
                line[0].SetPosition(1, new Vector3(secEmptyObj[gtMatrix + 1, 0].transform.position.x + 50, laserInGame[x].transform.position.y, 810));
                line[0].gameObject.GetComponent<laserCheck>().line1.x = laserInGame[x].transform.position.x - 15;
                line[0].gameObject.GetComponent<laserCheck>().line1.y = laserInGame[x].transform.position.y;
                line[0].gameObject.GetComponent<laserCheck>().line1.z = 810;
                line[0].gameObject.GetComponent<laserCheck>().line2.x = secEmptyObj[gtMatrix+1, 0].transform.position.x + 50;
                line[0].gameObject.GetComponent<laserCheck>().line2.y = laserInGame[x].transform.position.y;
                line[0].gameObject.GetComponent<laserCheck>().line2.z = 810;
                line[0].transform.localEulerAngles = new Vector3(0, 0, laserInGame[x].transform.eulerAngles.z - 2 * laserInGame[x].transform.eulerAngles.z);
                line[0].transform.localPosition = new Vector3(0, 0, 0);
                line[0].gameObject.GetComponent<BoxCollider>().center = new Vector3(line[0].gameObject.GetComponent<laserCheck>().line1.x + 2 * line[0].gameObject.GetComponent<laserCheck>().line2.x, 0, -30);
                if (gameMode == 1)
                {
                    line[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(900, 3, 70);
                }
                else if (gameMode == 2)
                {
                    line[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(1250, 3, 70);
                }
            }
            else if (laserInGame[x].gameObject.GetComponent<laser_script>().arahLaser == "kanan")
            {
                int gtMatrix;
                gtMatrix = laserInGame[x].gameObject.GetComponent<laser_script>().laserY;
                LineRenderer[] line = laserInGame[x].gameObject.GetComponentsInChildren<LineRenderer>();
                line[0].GetComponent<laserCheck>().objekCol = null;
                line[0].GetComponent<laserCheck>().onCek = false;
                line[0].GetComponent<laserCheck>().objekPos = new Vector3(1000, 1000, 1000);
                line[0].SetPosition(0, new Vector3(laserInGame[x].transform.position.x + 15, laserInGame[x].transform.position.y, 810));
                // The end cell sits in column p+1, the opposite column from the kiri branch's
                // column 0, and the beam stops 50 short of its x.
                line[0].SetPosition(1, new Vector3(secEmptyObj[gtMatrix + 1, p + 1].transform.position.x - 50, laserInGame[x].transform.position.y, 810));
                line[0].gameObject.GetComponent<laserCheck>().line1.x = laserInGame[x].transform.position.x + 15;
                line[0].gameObject.GetComponent<laserCheck>().line1.y = laserInGame[x].transform.position.y;
                line[0].gameObject.GetComponent<laserCheck>().line1.z = 810;
                line[0].gameObject.GetComponent<laserCheck>().line2.x = secEmptyObj[gtMatrix + 1, p + 1].transform.position.x - 50;
                line[0].gameObject.GetComponent<laserCheck>().line2.y = laserInGame[x].transform.position.y;
                line[0].gameObject.GetComponent<laserCheck>().line2.z = 810;
                line[0].transform.localEulerAngles = new Vector3(0, 0, laserInGame[x].transform.eulerAngles.z - 2 * laserInGame[x].transform.eulerAngles.z);
                line[0].transform.localPosition = new Vector3(0, 0, 0);
                line[0].gameObject.GetComponent<BoxCollider>().center = new Vector3(line[0].gameObject.GetComponent<laserCheck>().line1.x + 2 * line[0].gameObject.GetComponent<laserCheck>().line2.x, 0, -30);
                if (gameMode == 1)
                {
                    line[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(900, 3, 70);
                }
                else if (gameMode == 2)
                {
                    line[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(1250, 3, 70);
                }
            }
        }
    }

    /// <summary>
    /// Plays the diam animation on swine and calls SC.playDiam only while blhKlik is true. cekJalur
    /// clears that flag before checking a path and sets it back only when the path is rejected.
    /// </summary>
    public void quietSwine()
    {
        if (blhKlik == true)
        {
            swine.playAnimCode("diam");
            SC.playDiam();
        }
    }
    /// <summary>
    /// Only trapped swine that are visible and not already animating start the caught animation, so
    /// an animation in progress is left alone on a repeated call.
    /// </summary>
    void help()
    {
        for (int x = 0; x < trappedSwine.Count; x++)
        {
            if(trappedSwine[x].IsHidden() == false && trappedSwine[x].IsAnimating() == false)
            {
                trappedSwine[x].playAnimCode("caught");
            }
        }
    }
    /// <summary>
    /// Validates the drawn path in jalur, continuing from the tmp field rather than from zero. tmp
    /// must be at least 1 on entry, because each step compares jalur[tmp] with jalur[tmp - 1].
    /// Input stays blocked through blhKlik while this runs.
    /// </summary>
    void cekJalur()
    {
        blhKlik = false;
        // Runs until an entry fails or tmp reaches jalur.Count. Every branch breaks at tmp ==
        // Count, so jalur[Count] is never read even though the condition allows it.
        while (tmp <= jalur.Count)
        {
            // Both branches apply the same test; this one only checks for the end of the list
            // first.
            if(tmp == idx)
            {
                if(tmp == jalur.Count)
                {
                    break;
                }
                else if ((Mathf.Abs(checkMatrix(jalur[tmp].transform.position.x, "x") - checkMatrix(jalur[tmp - 1].transform.position.x, "x")) + Mathf.Abs(checkMatrix(jalur[tmp].transform.position.y, "y") - checkMatrix(jalur[tmp - 1].transform.position.y, "y")) == 1) || (jalur[tmp] == doorLever))
                {
                    tmp++;
                }
                else
                {
                    break;
                }
            }
            else
            {
                if(tmp != jalur.Count)
                {
                    // An entry passes when checkMatrix of its x and y together differ from the
                    // previous entry's by exactly 1, or when it is doorLever. Example: previous
                    // x index 2 and current 3 on the same row give |3 - 2| + 0 = 1, so tmp
                    // advances. A diagonal step gives 2 and repeating the same cell gives 0; both
                    // stop the walk.
                    if ((Mathf.Abs(checkMatrix(jalur[tmp].transform.position.x, "x") - checkMatrix(jalur[tmp - 1].transform.position.x, "x")) + Mathf.Abs(checkMatrix(jalur[tmp].transform.position.y, "y") - checkMatrix(jalur[tmp - 1].transform.position.y, "y")) == 1)  || (jalur[tmp] == doorLever))
                    {
                        tmp++;
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
                
            }
        }
        // Success needs every entry from the starting tmp onward to pass. Example: four entries,
        // tmp starting at 1, all adjacent, end at tmp 4, equal to Count. A failure at entry 2
        // leaves tmp at 2 and rejects the path.
        if (tmp == jalur.Count)
        {
            // Counts the move, resets cekArahSwine and hands control to ikutJalur, with blhKlik
            // still false.
            countMove++;
            cekArahSwine = " ";
            ikutJalur();
        }
        else
        {
            // Rejected path: destroys every drawn segment still alive, empties myLine and turns
            // input back on. tmp is left at the failing index.
            for (int x = 0; x < myLine.Count; x++)
            {
                if(myLine[x] != null)
                {
                    Destroy(myLine[x].gameObject);
                }
            }
            myLine.Clear();
            blhKlik = true;
        }
    }
    /// <summary>
    /// Returns the angle of the vector from (x1, y1) to (x2, y2) in degrees, from -180 to 180, with
    /// 0 along +x and positive toward +y. Example: (0, 0) to (0, 5) gives 90, and (0, 0) to (-1, 0)
    /// gives 180. Identical points give 0.
    /// </summary>
    public float getDegree(float x1, float y1, float x2, float y2)
    {
        return Mathf.Atan2(y2-y1, x2-x1) * 180 / Mathf.PI;
    }
}
