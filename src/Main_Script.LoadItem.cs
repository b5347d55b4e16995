/*
 * Builds a playable board from the level record at gameSaveLoad._DataSoal.dataLevel[idx], or tears
 * down and rebuilds an empty board when idx is -1. The flat mapping array is copied into map and
 * saveMap first. One row-by-row scan then places lasers, fans and scouts from their own lists,
 * moves the swine, and creates one object per remaining cell code, which fills mapObj. Springs,
 * portals, escalators, wolves and interior walls each read their extra data from a per-type list,
 * consumed in the order the scan meets them. The door and the two levers are placed only after the
 * scan, and both branches end by starting the delay coroutines and resetting the UI camera.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class Main_Script : MonoBehaviour
{
    /// <summary>
    /// idx selects a dataLevel entry, and -1 selects the reset branch instead. The whole scan
    /// depends on emptyObj already holding one positioned object per cell, and on secEmptyObj
    /// holding the wider ring grid, because every placement below copies coordinates from them.
    /// </summary>
    private void loadItem(int idx)
    {
        // Any value other than -1 is used directly as an index into dataLevel, so it must be a
        // valid index there.
        if (idx != -1)
        {
            Scene scene = SceneManager.GetActiveScene();
            // The level label and number are shown only when the active scene's name matches
            // exactly. In any other scene they are left as they were.
            if (scene.name == "PushTheBox - Game")
            {
                textLevel.Hide(false);
                // Concatenating with an empty string turns the int level into the label's text.
                numLevelNow.Text = "" + level; //untuk mode game biasa
                numLevelNow.Hide(false);
            }

            // The check runs only on level 1, and it is skipped as soon as that ACHIEVEMENT entry
            // is true.
            if (level == 1 && SaveValue.Instance.ACHIEVEMENT[SaveValue.Instance.IDAch[1]] == false)
            {
                SaveValue.Instance.checkRequired(SaveValue.Instance.IDAch[1]);
            }

            // mapping is stored flat, row after row, with a stride of p. For example, with p = 10
            // the cell i = 2, j = 3 reads mapping[23].
            for (int i = 0; i < l; i++)
            {
                for (int j = 0; j < p; j++)
                {
                    // The chained assignment writes the same code into both grids. saveMap is the
                    // copy the next pass restores map from.
                    saveMap[i, j] = map[i, j] = gameSaveLoad._DataSoal.dataLevel[idx].mapping[p * i + j];
                }
            }

            // The door direction, cell and closed flag are stored now but used only after the
            // scan, when every cell object is in place.
            arahkePintu = gameSaveLoad._DataSoal.dataLevel[idx].arahMenujuPintu;
            koorPintuX = gameSaveLoad._DataSoal.dataLevel[idx].koorXPintu;
            koorPintuY = gameSaveLoad._DataSoal.dataLevel[idx].koorYPintu;
            doorClosed = gameSaveLoad._DataSoal.dataLevel[idx].pintuTertutup;

            // The door lever's cell and direction are kept here for the placement that follows the
            // scan.
            doorLeverX = gameSaveLoad._DataSoal.dataLevel[idx].koorXTuasPintu;
            doorLeverY = gameSaveLoad._DataSoal.dataLevel[idx].koorYTuasPintu;
            arahDoorLever = gameSaveLoad._DataSoal.dataLevel[idx].arahTuasPintu;

            // The laser lever's cell and direction are kept here for the same later placement.
            laserLeverX = gameSaveLoad._DataSoal.dataLevel[idx].koorXTuasLaser;
            laserLeverY = gameSaveLoad._DataSoal.dataLevel[idx].koorYTuasLaser;
            arahLaserLever = gameSaveLoad._DataSoal.dataLevel[idx].arahTuasLaser;

            // idxWall counts the interior code-19 walls in scan order, so it must start at 0 for
            // the first one to read dataWall[0].
            idxWall = 0;
            int temp;

            // iter collects the portal indices already given a pair frame. hasBeenAdd is a scratch
            // flag for the search. jumlahPortal counts the pairs made, and each pair's number also
            // serves as its frame index.
            List<int> iter = new List<int>();
            bool hasBeenAdd = false;
            int jumlahPortal = 0;
            for (int i = 0; i < l; i++)
            {
                for (int j = 0; j < p; j++)
                {
                    // Each cell is restored from saveMap before anything is placed on it, so the
                    // code checks below see the stored value.
                    map[i, j] = saveMap[i, j];
                    // Old references are cleared here. Only the swine and the objects made for
                    // nonzero codes are stored back into mapObj, so lasers, fans and scouts never
                    // appear in it.
                    mapObj[i, j] = null;

                    // Every dataLaser entry is compared against every cell. This loop has no
                    // break, so each entry that names this cell spawns its own laser.
                    for (int a = 0; a < gameSaveLoad._DataSoal.dataLevel[idx].dataLaser.Count; a++)
                    {
                        int tempLaserX = gameSaveLoad._DataSoal.dataLevel[idx].dataLaser[a].laserX;
                        int tempLaserY = gameSaveLoad._DataSoal.dataLevel[idx].dataLaser[a].laserY;

                        if (tempLaserY == i && tempLaserX == j)
                        {
                            // The cell's code is 15 only for the length of the createItem call and
                            // is put back right after. The main pass further down therefore still
                            // sees the code stored for this cell.
                            temp = map[i, j];
                            map[i, j] = 15;
                            createItem(15);
                            map[i, j] = temp;
                            // item[idxItem - 1] is taken to be the object createItem just made. It
                            // is first centred on the cell, keeping its own z, and that position
                            // stays only if the direction matches none of the four strings below.
                            item[idxItem - 1].transform.position = new Vector3(emptyObj[i, j].transform.position.x, emptyObj[i, j].transform.position.y, item[idxItem - 1].transform.position.z);
                            string tempArahLaser = gameSaveLoad._DataSoal.dataLevel[idx].dataLaser[a].arahLaser;
                            item[idxItem - 1].gameObject.GetComponent<laser_script>().arahLaser = tempArahLaser;
                            // The chained assignments store the laser's coordinates on
                            // laser_script and also keep them in locals, which the secEmptyObj
                            // lookups below use.
                            int tempOriX = item[idxItem - 1].gameObject.GetComponent<laser_script>().laserX = gameSaveLoad._DataSoal.dataLevel[idx].dataLaser[a].laserX;
                            int tempOriY = item[idxItem - 1].gameObject.GetComponent<laser_script>().laserY = gameSaveLoad._DataSoal.dataLevel[idx].dataLaser[a].laserY;

                            // secEmptyObj is indexed one higher than the cell grid in both axes,
                            // so cell (Y, X) sits at secEmptyObj[Y + 1, X + 1]. The laser is moved
                            // onto a cell of that wider grid and pushed 50 units off it.
                            if (tempArahLaser == "atas")
                            {
                                // For "atas" with laserX = 3 and laserY = 4, the lookup is
                                // secEmptyObj[6, 4]. That is one row past the laser's own
                                // secEmptyObj row 5. The laser is then raised 50 units and turned
                                // 180 degrees.
                                item[idxItem - 1].transform.position = new Vector3(secEmptyObj[tempOriY + 2, tempOriX + 1].transform.position.x,
                                    secEmptyObj[tempOriY + 2, tempOriX + 1].transform.position.y + 50,
                                    item[idxItem - 1].transform.position.z);
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 180);
                            }
                            else if (tempArahLaser == "bawah")
                            {
                                // "bawah" always uses row 0 of secEmptyObj, whatever laserY is. It
                                // keeps the laser's column, lowers 50 units and sets no rotation.
                                item[idxItem - 1].transform.position = new Vector3(secEmptyObj[0, tempOriX + 1].transform.position.x,
                                    secEmptyObj[0, tempOriX + 1].transform.position.y - 50,
                                    item[idxItem - 1].transform.position.z);
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 0);
                            }
                            else if (tempArahLaser == "kiri")
                            {
                                // "kiri" stays on the laser's row, uses the next secEmptyObj
                                // column (X + 2), shifts 50 units toward smaller x and turns 270
                                // degrees.
                                item[idxItem - 1].transform.position = new Vector3(secEmptyObj[tempOriY + 1, tempOriX + 2].transform.position.x - 50,
                                    secEmptyObj[tempOriY + 1, tempOriX + 2].transform.position.y,
                                    item[idxItem - 1].transform.position.z);
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 270);
                            }
                            else if (tempArahLaser == "kanan")
                            {
                                // "kanan" uses column 0 of the laser's secEmptyObj row, shifts 50
                                // units toward larger x and turns 90 degrees.
                                item[idxItem - 1].transform.position = new Vector3(secEmptyObj[tempOriY + 1, 0].transform.position.x + 50,
                                    secEmptyObj[tempOriY + 1, 0].transform.position.y,
                                    item[idxItem - 1].transform.position.z);
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 90);
                            }
                        }
                    }

                    // Fans follow the laser pattern with code 21, but the break below stops after
                    // the first dataFan entry that names this cell.
                    for (int a = 0; a < gameSaveLoad._DataSoal.dataLevel[idx].dataFan.Count; a++)
                    {
                        int tempFanX = gameSaveLoad._DataSoal.dataLevel[idx].dataFan[a].fanX;
                        int tempFanY = gameSaveLoad._DataSoal.dataLevel[idx].dataFan[a].fanY;

                        if (tempFanY == i && tempFanX == j)
                        {
                            // Code 21 is swapped in only for createItem and restored afterwards,
                            // as with the lasers.
                            temp = map[i, j];
                            map[i, j] = 21;
                            createItem(21);
                            map[i, j] = temp;
                            item[idxItem - 1].transform.position = new Vector3(emptyObj[i, j].transform.position.x, emptyObj[i, j].transform.position.y, item[idxItem - 1].transform.position.z);
                            string tempArahFan = gameSaveLoad._DataSoal.dataLevel[idx].dataFan[a].ArahAngin;
                            item[idxItem - 1].gameObject.GetComponent<fan_script>().arahFan = tempArahFan;
                            // The fan's stored coordinates come from the loop indices, which here
                            // equal fanY and fanX.
                            item[idxItem - 1].gameObject.GetComponent<fan_script>().koorFanY = i;
                            item[idxItem - 1].gameObject.GetComponent<fan_script>().koorFanX = j;

                            // Each direction turns the fan and moves it 54 units from the cell
                            // centre. For "atas", a fan at y = 300 ends at y = 246 with rotation
                            // 270. Any other string leaves it centred, with the rotation it was
                            // created with.
                            if (tempArahFan == "atas")
                            {
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 270);

                                item[idxItem - 1].transform.position = new Vector3(item[idxItem - 1].transform.position.x, item[idxItem - 1].transform.position.y - 54, item[idxItem - 1].transform.position.z);
                            }
                            else if (tempArahFan == "bawah")
                            {
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 90);
                                item[idxItem - 1].transform.position = new Vector3(item[idxItem - 1].transform.position.x, item[idxItem - 1].transform.position.y + 54, item[idxItem - 1].transform.position.z);
                            }
                            else if (tempArahFan == "kiri")
                            {
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 0);
                                item[idxItem - 1].transform.position = new Vector3(item[idxItem - 1].transform.position.x + 54, item[idxItem - 1].transform.position.y, item[idxItem - 1].transform.position.z);
                            }
                            else if (tempArahFan == "kanan")
                            {
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 180);
                                item[idxItem - 1].transform.position = new Vector3(item[idxItem - 1].transform.position.x - 54, item[idxItem - 1].transform.position.y, item[idxItem - 1].transform.position.z);
                            }

                            // Only one fan is made per cell, even if later dataFan entries name
                            // the same cell.
                            break;
                        }

                    }

                    // Scouts repeat the fan pattern with code 22 and scout_script. The offset is
                    // 128 units and the rotations differ.
                    for (int a = 0; a < gameSaveLoad._DataSoal.dataLevel[idx].dataScout.Count; a++)
                    {
                        int tempScoutX = gameSaveLoad._DataSoal.dataLevel[idx].dataScout[a].scoutX;
                        int tempScoutY = gameSaveLoad._DataSoal.dataLevel[idx].dataScout[a].scoutY;

                        if (tempScoutY == i && tempScoutX == j)
                        {
                            temp = map[i, j];
                            map[i, j] = 22;
                            createItem(22);
                            map[i, j] = temp;
                            item[idxItem - 1].transform.position = new Vector3(emptyObj[i, j].transform.position.x, emptyObj[i, j].transform.position.y, item[idxItem - 1].transform.position.z);
                            string tempArahScout = gameSaveLoad._DataSoal.dataLevel[idx].dataScout[a].arahScout;
                            item[idxItem - 1].gameObject.GetComponent<scout_script>().arahScout = tempArahScout;
                            item[idxItem - 1].gameObject.GetComponent<scout_script>().scoutY = i;
                            item[idxItem - 1].gameObject.GetComponent<scout_script>().scoutX = j;

                            // For "atas", a scout centred at y = 200 ends at y = 72 with rotation
                            // 0. "bawah", "kiri" and "kanan" use 180, 90 and 270, each with the
                            // matching 128-unit shift.
                            if (tempArahScout == "atas")
                            {
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 0);

                                item[idxItem - 1].transform.position = new Vector3(item[idxItem - 1].transform.position.x, item[idxItem - 1].transform.position.y - 128, item[idxItem - 1].transform.position.z);
                            }
                            else if (tempArahScout == "bawah")
                            {
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 180);
                                item[idxItem - 1].transform.position = new Vector3(item[idxItem - 1].transform.position.x, item[idxItem - 1].transform.position.y + 128, item[idxItem - 1].transform.position.z);
                            }
                            else if (tempArahScout == "kiri")
                            {
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 90);
                                item[idxItem - 1].transform.position = new Vector3(item[idxItem - 1].transform.position.x + 128, item[idxItem - 1].transform.position.y, item[idxItem - 1].transform.position.z);
                            }
                            else if (tempArahScout == "kanan")
                            {
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 270);
                                item[idxItem - 1].transform.position = new Vector3(item[idxItem - 1].transform.position.x - 128, item[idxItem - 1].transform.position.y, item[idxItem - 1].transform.position.z);
                            }

                            // Only the first dataScout entry that names this cell is used.
                            break;
                        }

                    }
                    // Code 20 creates nothing. The existing swine is moved onto the cell at z 800,
                    // its cell is recorded and it is stored in mapObj. If several cells hold 20,
                    // the last one scanned wins.
                    if (map[i, j] == 20)
                    {
                        swine.transform.position = new Vector3(emptyObj[i, j].transform.position.x, emptyObj[i, j].transform.position.y, 800);
                        koorSwineX = j;
                        koorSwineY = i;
                        mapObj[i, j] = swine.gameObject;

                        tempArahSwine = arahSwine = gameSaveLoad._DataSoal.dataLevel[idx].arahPandangSwine; // IMPT!!!!!! tempArahSwine ini digunakan pada saat babi ditempatkan bukan pada level edit mode, jd akan lgsg mengarahkan babi ke sana

                        // The swine's rotation follows its facing string: "bawah" 0, "kanan" 90,
                        // "atas" 180, "kiri" 270. Any other string keeps the rotation it already
                        // had.
                        if (gameSaveLoad._DataSoal.dataLevel[idx].arahPandangSwine == "bawah")
                        {
                            swine.transform.eulerAngles = new Vector3(0, 0, 0);
                        }
                        else if (gameSaveLoad._DataSoal.dataLevel[idx].arahPandangSwine == "kanan")
                        {
                            swine.transform.eulerAngles = new Vector3(0, 0, 90);
                        }
                        else if (gameSaveLoad._DataSoal.dataLevel[idx].arahPandangSwine == "atas")
                        {
                            swine.transform.eulerAngles = new Vector3(0, 0, 180);
                        }
                        else if (gameSaveLoad._DataSoal.dataLevel[idx].arahPandangSwine == "kiri")
                        {
                            swine.transform.eulerAngles = new Vector3(0, 0, 270);
                        }
                    }
                    else if (map[i, j] != 0 && map[i, j] != -18)
                    {
                        createItem(map[i, j]);

                        // Only x and y are copied from the cell, so the z the created object
                        // already had is kept.
                        item[idxItem - 1].transform.position = new Vector3(emptyObj[i, j].transform.position.x, emptyObj[i, j].transform.position.y, item[idxItem - 1].transform.position.z);
                        mapObj[i, j] = item[idxItem - 1].gameObject;

                        // The spring's data is read at springInGame.Count - 1. The nth spring in
                        // scan order therefore gets the nth dataSpring entry, provided
                        // springInGame has grown by exactly one for each spring created so far.
                        if (map[i, j] == 12)
                        {   //spring
                            string arahSpr = gameSaveLoad._DataSoal.dataLevel[idx].dataSpring[springInGame.Count - 1].arahSpring;
                            item[idxItem - 1].gameObject.GetComponent<extraItems_script>().arahExtraItem = arahSpr;

                            // Spring rotations are "atas" 0, "bawah" 180, "kiri" 90, "kanan" 270.
                            // An unmatched string keeps the creation rotation.
                            if (arahSpr == "atas")
                            {//atas
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 0);
                            }
                            else if (arahSpr == "bawah")
                            {
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 180);
                            }
                            else if (arahSpr == "kiri")
                            {
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 90);
                            }
                            else if (arahSpr == "kanan")
                            {
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 270);
                            }
                        }
                        else if (map[i, j] == 13)
                        {   //portal
                            // The portal's stored coordinates are read at portalInGame.Count - 1,
                            // relying on the same one-entry-per-portal ordering as springs. The
                            // pairing below treats these coordinates as the cell of the portal's
                            // partner.
                            item[idxItem - 1].gameObject.GetComponent<extraItems_script>().koorPortalX = gameSaveLoad._DataSoal.dataLevel[idx].dataPortal[portalInGame.Count - 1].portalX;
                            item[idxItem - 1].gameObject.GetComponent<extraItems_script>().koorPortalY = gameSaveLoad._DataSoal.dataLevel[idx].dataPortal[portalInGame.Count - 1].portalY;

                            // At most five pairs get a frame, numbered 0 to 4. Portals found after
                            // that keep whatever frame they were created with.
                            if (jumlahPortal < 5)
                            {
                                // The pairing search runs again each time a portal tile is found,
                                // so pairs form as soon as both ends exist. x starts at 1, so
                                // portal 0 can only be matched as a partner y.
                                for (int x = 1; x < portalInGame.Count; x++)
                                {
                                    hasBeenAdd = false;
                                    // This is a linear search of iter for x. A portal already
                                    // paired is skipped so it is not given a second frame.
                                    for (int c = 0; c < iter.Count; c++)
                                    {
                                        if (iter[c] == x)
                                        {
                                            hasBeenAdd = true;
                                            break;
                                        }
                                    }

                                    if (hasBeenAdd == false)
                                    {
                                        for (int y = 0; y < portalInGame.Count; y++)
                                        {
                                            // The portal's world position is turned back into grid
                                            // indices by dividing by 128 and truncating. For
                                            // example, x = -320 with xLatarNow = 64 gives |-256| /
                                            // 128 = column 2. y = 100 with yLatarNow = 484 gives
                                            // |-384| / 128 = row 3.
                                            int tempKoorSpawnXAktual = (int)(Mathf.Abs(portalInGame[y].transform.position.x + xLatarNow) / 128);
                                            int tempKoorSpawnYAktual = (int)(Mathf.Abs(portalInGame[y].transform.position.y - yLatarNow) / 128);
                                            // A match means portal x's stored coordinates name the
                                            // cell where portal y actually stands.
                                            if (portalInGame[x].gameObject.GetComponent<extraItems_script>().koorPortalX == tempKoorSpawnXAktual
                                               && portalInGame[x].gameObject.GetComponent<extraItems_script>().koorPortalY == tempKoorSpawnYAktual)
                                            {
                                                // Both indices are recorded, although only x is
                                                // checked against iter when the search runs again.
                                                iter.Add(x);
                                                iter.Add(y);

                                                // Both ends of the pair show the same frame, which
                                                // is the pair's number. The counter then moves on
                                                // and the search for this x stops.
                                                portalInGame[x].gotoAndStop(jumlahPortal);
                                                portalInGame[y].gotoAndStop(jumlahPortal);

                                                jumlahPortal++;
                                                break;
                                            }
                                        }

                                    }
                                }
                            }

                        }
                        else if (map[i, j] == 14)
                        {   //escalator
                            // The escalator's direction is read at escalatorInGame.Count - 1, the
                            // same per-type ordering as springs, and stored on extraItems_script.
                            string arahEscalasi = gameSaveLoad._DataSoal.dataLevel[idx].dataEscalator[escalatorInGame.Count - 1].arahEscalator;
                            item[idxItem - 1].gameObject.GetComponent<extraItems_script>().arahExtraItem = arahEscalasi;

                            // Escalator rotations are "atas" 90, "bawah" 270, "kiri" 180, "kanan"
                            // 0. These differ from the spring mapping.
                            if (arahEscalasi == "atas")
                            {
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 90);
                            }
                            else if (arahEscalasi == "bawah")
                            {
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 270);
                            }
                            else if (arahEscalasi == "kiri")
                            {
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 180);
                            }
                            else if (arahEscalasi == "kanan")
                            {
                                item[idxItem - 1].transform.eulerAngles = new Vector3(0, 0, 0);
                            }
                        }
                        else if (map[i, j] == 17)
                        {
                            //wolf
                            mapObj[i, j].GetComponent<wolf_script>().tempArahWolf = mapObj[i, j].GetComponent<wolf_script>().arahWolf = gameSaveLoad._DataSoal.dataLevel[idx].dataWolf[wolfInGame.Count - 1].arahPandangWolf;
                            // The wolf's facing was just copied into both tempArahWolf and
                            // arahWolf from dataWolf[wolfInGame.Count - 1]. Its cell is stored
                            // from the loop indices.
                            mapObj[i, j].GetComponent<wolf_script>().koorWolfY = i;
                            mapObj[i, j].GetComponent<wolf_script>().koorWolfX = j;

                            //rotate
                            if (mapObj[i, j].GetComponent<wolf_script>().arahWolf == "bawah")
                            {
                                // Wolves use the swine's rotation mapping: "bawah" 0, "kanan" 90,
                                // "atas" 180, "kiri" 270.
                                mapObj[i, j].transform.eulerAngles = new Vector3(0, 0, 0);
                            }
                            else if (mapObj[i, j].GetComponent<wolf_script>().arahWolf == "kanan")
                            {
                                mapObj[i, j].transform.eulerAngles = new Vector3(0, 0, 90);
                            }
                            else if (mapObj[i, j].GetComponent<wolf_script>().arahWolf == "atas")
                            {
                                mapObj[i, j].transform.eulerAngles = new Vector3(0, 0, 180);
                            }
                            else if (mapObj[i, j].GetComponent<wolf_script>().arahWolf == "kiri")
                            {
                                mapObj[i, j].transform.eulerAngles = new Vector3(0, 0, 270);
                            }
                            // A wolf with an empty path gets no patrol points and no editor lines.
                            if (gameSaveLoad._DataSoal.dataLevel[idx].dataWolf[wolfInGame.Count - 1].patroliPathX.Count > 0)
                            {
                                // patroliPathY is indexed with the same x as patroliPathX, so it
                                // must be at least as long.
                                for (int x = 0; x < gameSaveLoad._DataSoal.dataLevel[idx].dataWolf[wolfInGame.Count - 1].patroliPathX.Count; x++)
                                { //masukkan saja kordinate yg awal, lalu koordinat sampe akhir
                                    // tempLine is cleared on every point, so the parenting step at
                                    // the end of the loop only touches a line made for this point.
                                    tempLine = null;
                                    int tempX = gameSaveLoad._DataSoal.dataLevel[idx].dataWolf[wolfInGame.Count - 1].patroliPathX[x];
                                    int tempY = gameSaveLoad._DataSoal.dataLevel[idx].dataWolf[wolfInGame.Count - 1].patroliPathY[x];
                                    // Patrol points are the cell objects, looked up row first as
                                    // emptyObj[tempY, tempX], and appended in path order.
                                    mapObj[i, j].GetComponent<wolf_script>().patroli.Add(emptyObj[tempY, tempX]);

                                    //line ada di sini
                                    if (SceneManager.GetActiveScene().name == "PushTheBox - LevelEditor")
                                    {
                                        // Lines are drawn only in the level editor scene. The
                                        // first point is measured from the wolf's own position,
                                        // and every later point from the point before it.
                                        if (mapObj[i, j].GetComponent<wolf_script>().patroli.Count == 1)
                                        {
                                            // Positions are rounded before comparing. A horizontal
                                            // line needs a different x and an equal y. A point
                                            // that differs in both x and y gets no line.
                                            if (Mathf.Round(mapObj[i, j].transform.position.x) != Mathf.Round(emptyObj[tempY, tempX].transform.position.x)) //y sama
                                            {
                                                if (Mathf.Round(mapObj[i, j].transform.position.y) == Mathf.Round(emptyObj[tempY, tempX].transform.position.y))
                                                {
                                                    if (Mathf.Round(mapObj[i, j].transform.position.x) > Mathf.Round(emptyObj[tempY, tempX].transform.position.x))
                                                    {
                                                        // The "InGame/line" prefab is set 64 units from the
                                                        // wolf toward the point, at z 810.
                                                        tempLine = Instantiate(Resources.Load("InGame/line", typeof(UIButtonMaxi)), new Vector3(mapObj[i, j].transform.position.x - 64, mapObj[i, j].transform.position.y, 810), Quaternion.identity) as UIButtonMaxi;
                                                        // The last point of the path gets frame 2. Earlier
                                                        // points get frame 0. Vertical lines use frames 4
                                                        // and 6 in the same way.
                                                        if (x != gameSaveLoad._DataSoal.dataLevel[idx].dataWolf[wolfInGame.Count - 1].patroliPathX.Count - 1)
                                                        {
                                                            tempLine.gotoAndStop(0);
                                                        }
                                                        else
                                                        {
                                                            tempLine.gotoAndStop(2);
                                                        }

                                                        // A line pointing toward smaller x is turned 180
                                                        // degrees. One pointing toward larger x keeps its
                                                        // rotation.
                                                        tempLine.transform.eulerAngles = new Vector3(0, 0, 180);
                                                    }
                                                    else if (Mathf.Round(mapObj[i, j].transform.position.x) < Mathf.Round(emptyObj[tempY, tempX].transform.position.x))
                                                    {
                                                        tempLine = Instantiate(Resources.Load("InGame/line", typeof(UIButtonMaxi)), new Vector3(mapObj[i, j].transform.position.x + 64, mapObj[i, j].transform.position.y, 810), Quaternion.identity) as UIButtonMaxi;
                                                        if (x != gameSaveLoad._DataSoal.dataLevel[idx].dataWolf[wolfInGame.Count - 1].patroliPathX.Count - 1)
                                                        {
                                                            tempLine.gotoAndStop(0);
                                                        }
                                                        else
                                                        {
                                                            tempLine.gotoAndStop(2);
                                                        }
                                                    }

                                                    editorLine.Add(tempLine);
                                                }
                                            }
                                            if (Mathf.Round(mapObj[i, j].transform.position.x) == Mathf.Round(emptyObj[tempY, tempX].transform.position.x)) //x sama
                                            {
                                                if (Mathf.Round(mapObj[i, j].transform.position.y) != Mathf.Round(emptyObj[tempY, tempX].transform.position.y))
                                                {
                                                    if (Mathf.Round(mapObj[i, j].transform.position.y) > Mathf.Round(emptyObj[tempY, tempX].transform.position.y))
                                                    {
                                                        tempLine = Instantiate(Resources.Load("InGame/line", typeof(UIButtonMaxi)), new Vector3(mapObj[i, j].transform.position.x, mapObj[i, j].transform.position.y - 64, 810), Quaternion.identity) as UIButtonMaxi;

                                                        if (x != gameSaveLoad._DataSoal.dataLevel[idx].dataWolf[wolfInGame.Count - 1].patroliPathX.Count - 1)
                                                        {
                                                            tempLine.gotoAndStop(4);
                                                        }
                                                        else
                                                        {
                                                            tempLine.gotoAndStop(6);
                                                        }
                                                        // A line pointing toward smaller y is turned 180
                                                        // degrees.
                                                        tempLine.transform.eulerAngles = new Vector3(0, 0, 180);
                                                    }
                                                    else if (Mathf.Round(mapObj[i, j].transform.position.y) < Mathf.Round(emptyObj[tempY, tempX].transform.position.y))
                                                    {
                                                        tempLine = Instantiate(Resources.Load("InGame/line", typeof(UIButtonMaxi)), new Vector3(mapObj[i, j].transform.position.x, mapObj[i, j].transform.position.y + 64, 810), Quaternion.identity) as UIButtonMaxi;
                                                        if (x != gameSaveLoad._DataSoal.dataLevel[idx].dataWolf[wolfInGame.Count - 1].patroliPathX.Count - 1)
                                                        {
                                                            tempLine.gotoAndStop(4);
                                                        }
                                                        else
                                                        {
                                                            tempLine.gotoAndStop(6);
                                                        }
                                                    }
                                                }

                                                editorLine.Add(tempLine);

                                            }
                                        }
                                        else if (mapObj[i, j].GetComponent<wolf_script>().patroli.Count > 1)
                                        {
                                            // From the second point on, the two newest patrol
                                            // entries are compared. The prefab is
                                            // "InGame/tempLine", not "InGame/line".
                                            if (Mathf.Round(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 2].transform.position.x) != Mathf.Round(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 1].transform.position.x)) //y sama
                                            {
                                                if (Mathf.Round(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 2].transform.position.y) == Mathf.Round(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 1].transform.position.y))
                                                {
                                                    if (Mathf.Round(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 2].transform.position.x) > Mathf.Round(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 1].transform.position.x))
                                                    {
                                                        // The line starts 64 units from the previous point,
                                                        // toward the newest one.
                                                        tempLine = Instantiate(Resources.Load("InGame/tempLine", typeof(UIButtonMaxi)), new Vector3(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 2].transform.position.x - 64, mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 2].transform.position.y, 810), Quaternion.identity) as UIButtonMaxi;

                                                        if (x != gameSaveLoad._DataSoal.dataLevel[idx].dataWolf[wolfInGame.Count - 1].patroliPathX.Count - 1)
                                                        {
                                                            tempLine.gotoAndStop(0);
                                                        }
                                                        else
                                                        {
                                                            tempLine.gotoAndStop(2);
                                                        }

                                                        tempLine.transform.eulerAngles = new Vector3(0, 0, 180);
                                                    }
                                                    else if (Mathf.Round(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 2].transform.position.x) < Mathf.Round(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 1].transform.position.x))
                                                    {
                                                        tempLine = Instantiate(Resources.Load("InGame/tempLine", typeof(UIButtonMaxi)), new Vector3(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 2].transform.position.x + 64, mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 2].transform.position.y, 810), Quaternion.identity) as UIButtonMaxi;
                                                        if (x != gameSaveLoad._DataSoal.dataLevel[idx].dataWolf[wolfInGame.Count - 1].patroliPathX.Count - 1)
                                                        {
                                                            tempLine.gotoAndStop(0);
                                                        }
                                                        else
                                                        {
                                                            tempLine.gotoAndStop(2);
                                                        }
                                                    }

                                                    editorLine.Add(tempLine);
                                                }
                                            }
                                            // Vertical case for later points: same x, different y,
                                            // with the same frame and rotation rules as the first
                                            // point.
                                            if (Mathf.Round(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 2].transform.position.x) == Mathf.Round(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 1].transform.position.x)) //x sama
                                            {
                                                if (Mathf.Round(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 2].transform.position.y) != Mathf.Round(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 1].transform.position.y))
                                                {
                                                    if (Mathf.Round(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 2].transform.position.y) > Mathf.Round(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 1].transform.position.y))
                                                    {
                                                        tempLine = Instantiate(Resources.Load("InGame/tempLine", typeof(UIButtonMaxi)), new Vector3(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 2].transform.position.x, mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 2].transform.position.y - 64, 810), Quaternion.identity) as UIButtonMaxi;

                                                        if (x != gameSaveLoad._DataSoal.dataLevel[idx].dataWolf[wolfInGame.Count - 1].patroliPathX.Count - 1)
                                                        {
                                                            tempLine.gotoAndStop(4);
                                                        }
                                                        else
                                                        {
                                                            tempLine.gotoAndStop(6);
                                                        }
                                                        tempLine.transform.eulerAngles = new Vector3(0, 0, 180);
                                                    }
                                                    else if (Mathf.Round(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 2].transform.position.y) < Mathf.Round(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 1].transform.position.y))
                                                    {
                                                        tempLine = Instantiate(Resources.Load("InGame/tempLine", typeof(UIButtonMaxi)), new Vector3(mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 2].transform.position.x, mapObj[i, j].GetComponent<wolf_script>().patroli[mapObj[i, j].GetComponent<wolf_script>().patroli.Count - 2].transform.position.y + 64, 810), Quaternion.identity) as UIButtonMaxi;

                                                        if (x != gameSaveLoad._DataSoal.dataLevel[idx].dataWolf[wolfInGame.Count - 1].patroliPathX.Count - 1)
                                                        {
                                                            tempLine.gotoAndStop(4);
                                                        }
                                                        else
                                                        {
                                                            tempLine.gotoAndStop(6);
                                                        }
                                                    }

                                                    editorLine.Add(tempLine);
                                                }
                                            }
                                        }
                                    }

                                    // Each new line is put under the object named "allLine".
                                    // GameObject.Find returns null when no such object exists, so
                                    // the editor scene must contain one.
                                    if (tempLine != null)
                                    {
                                        tempLine.transform.parent = GameObject.Find("allLine").transform;
                                    }
                                }
                            }
                        }
                        else if (map[i, j] == 18 || map[i, j] == 19)
                        {
                            //geser balok segitiga
                            if (i == 0 && j != 0 && j != p - 1)
                            { //tembok atas
                                // Code 18 or 19 on a border cell other than a corner is shifted 32
                                // units and turned to face inward. On the top row, 18 moves down
                                // and 19 moves up. Corner cells match none of the four border
                                // branches and stay centred.
                                if (map[i, j] == 18) //naik
                                {
                                    mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x, mapObj[i, j].transform.position.y - 32, mapObj[i, j].transform.position.z);
                                }
                                else if (map[i, j] == 19)//turun
                                {
                                    mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x, mapObj[i, j].transform.position.y + 32, mapObj[i, j].transform.position.z);
                                }

                                // Top-row walls are always turned 270 degrees, whichever of the
                                // two codes they hold.
                                mapObj[i, j].transform.eulerAngles = new Vector3(0, 0, 270);
                            }
                            else if (i == l - 1 && j != 0 && j != p - 1)
                            { //tembok bawah
                                // Bottom row mirrors the top: 18 moves up, 19 moves down, and the
                                // rotation is 90.
                                if (map[i, j] == 18) //naik
                                {
                                    mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x, mapObj[i, j].transform.position.y + 32, mapObj[i, j].transform.position.z);
                                }
                                else if (map[i, j] == 19)//turun
                                {
                                    mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x, mapObj[i, j].transform.position.y - 32, mapObj[i, j].transform.position.z);
                                }
                                mapObj[i, j].transform.eulerAngles = new Vector3(0, 0, 90);
                            }
                            else if (j == 0 && i != 0 && i != l - 1)
                            { // tembok kiri
                                // Left column: 18 moves toward larger x, 19 toward smaller x, and
                                // the rotation is 0.
                                if (map[i, j] == 18) //naik
                                {
                                    mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x + 32, mapObj[i, j].transform.position.y, mapObj[i, j].transform.position.z);

                                }
                                else if (map[i, j] == 19)//turun
                                {
                                    mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x - 32, mapObj[i, j].transform.position.y, mapObj[i, j].transform.position.z);
                                }
                                mapObj[i, j].transform.eulerAngles = new Vector3(0, 0, 0);
                            }
                            else if (j == p - 1 && i != 0 && i != l - 1)
                            { //tembok kanan
                                // Right column: 18 moves toward smaller x, 19 toward larger x, and
                                // the rotation is 180.
                                if (map[i, j] == 18) //naik
                                {
                                    mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x - 32, mapObj[i, j].transform.position.y, mapObj[i, j].transform.position.z);
                                }
                                else if (map[i, j] == 19)//turun
                                {
                                    mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x + 32, mapObj[i, j].transform.position.y, mapObj[i, j].transform.position.z);
                                }
                                mapObj[i, j].transform.eulerAngles = new Vector3(0, 0, 180);
                            }

                            //rotateWall
                            if (map[i, j] == 19 && i != 0 && i != l - 1 && j != 0 && j != p - 1)
                            {
                                // Interior 19 walls take their rotation from dataWall in scan
                                // order. For example, the third such wall met reads dataWall[2].
                                mapObj[i, j].transform.eulerAngles = new Vector3(0, 0, gameSaveLoad._DataSoal.dataLevel[idx].dataWall[idxWall].rotateZ);
                                idxWall++;

                                // Unity reads eulerAngles back in the range 0 to 360, so a stored
                                // rotateZ of -90 reaches this branch as 270. The int cast
                                // truncates before the comparison.
                                if ((int)mapObj[i, j].transform.eulerAngles.z == 270) //tembok atas
                                {
                                    // Since rows are scanned top to bottom and columns left to
                                    // right, the cells above and to the left are already filled.
                                    // Being interior guarantees that i - 1 and j - 1 are valid
                                    // indices.
                                    if (mapObj[i - 1, j] != null)
                                    {
                                        // The wall moves up 32 units and takes a z one less than
                                        // the object above it, or one less than its own when that
                                        // cell is empty.
                                        mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x, mapObj[i, j].transform.position.y + 32, mapObj[i - 1, j].transform.position.z - 1);
                                    }
                                    else
                                    {
                                        mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x, mapObj[i, j].transform.position.y + 32, mapObj[i, j].transform.position.z - 1);
                                    }

                                    // tmpWallH holds the last 180-degree wall placed. If it sits
                                    // just to the left, it is set one z below this wall and
                                    // released.
                                    if (mapObj[i, j - 1] == tmpWallH && tmpWallH != null)
                                    {
                                        tmpWallH.transform.position = new Vector3(tmpWallH.transform.position.x, tmpWallH.transform.position.y, mapObj[i, j].transform.position.z - 1);
                                        tmpWallH = null;
                                    }
                                }
                                else if ((int)mapObj[i, j].transform.eulerAngles.z == 90) //tembok bawah
                                {
                                    // This wall moves down 32 units and its z drops by 10. Any
                                    // pending vertical or horizontal neighbour above or to the
                                    // left is then set one below it.
                                    mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x, mapObj[i, j].transform.position.y - 32, mapObj[i, j].transform.position.z - 10);
                                    if (mapObj[i - 1, j] == tmpWallV && tmpWallV != null)
                                    {
                                        tmpWallV.transform.position = new Vector3(tmpWallV.transform.position.x, tmpWallV.transform.position.y, mapObj[i, j].transform.position.z - 1);
                                        tmpWallV = null;
                                    }
                                    if (mapObj[i, j - 1] == tmpWallH && tmpWallH != null)
                                    {
                                        tmpWallH.transform.position = new Vector3(tmpWallH.transform.position.x, tmpWallH.transform.position.y, mapObj[i, j].transform.position.z - 1);
                                        tmpWallH = null;
                                    }
                                    // The wall is remembered so that a wall placed below it can
                                    // set this wall's z.
                                    tmpWallV = mapObj[i, j];
                                }
                                else if ((int)mapObj[i, j].transform.eulerAngles.z == 0) //tembok kiri
                                {
                                    // This wall moves 32 units toward smaller x, with a z five
                                    // below its left neighbour, or one below its own when that
                                    // cell is empty.
                                    if (mapObj[i, j - 1] != null)
                                    {
                                        mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x - 32, mapObj[i, j].transform.position.y, mapObj[i, j - 1].transform.position.z - 5);
                                    }
                                    else
                                    {
                                        mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x - 32, mapObj[i, j].transform.position.y, mapObj[i, j].transform.position.z - 1);
                                    }

                                    // A pending wall directly above is set one z below this wall,
                                    // then released.
                                    if (mapObj[i - 1, j] == tmpWallV && tmpWallV != null) //cek kalo atasnya tembok
                                    {
                                        tmpWallV.transform.position = new Vector3(tmpWallV.transform.position.x, tmpWallV.transform.position.y, mapObj[i, j].transform.position.z - 1);
                                        tmpWallV = null;
                                    }
                                }
                                else if ((int)mapObj[i, j].transform.eulerAngles.z == 180) //tembok kanan
                                {
                                    // This wall moves 32 units toward larger x and its z drops by
                                    // 10. A pending wall above is set below it.
                                    mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x + 32, mapObj[i, j].transform.position.y, mapObj[i, j].transform.position.z - 10);
                                    if (mapObj[i - 1, j] == tmpWallV && tmpWallV != null) //cek kalo atasnya tembok
                                    {
                                        tmpWallV.transform.position = new Vector3(tmpWallV.transform.position.x, tmpWallV.transform.position.y, mapObj[i, j].transform.position.z - 1);
                                        tmpWallV = null;
                                    }
                                    if (mapObj[i, j - 1] == tmpWallH && tmpWallH != null)
                                    {
                                        // Unlike the other cases, here this wall is moved to one z
                                        // above the pending wall on its left, instead of pushing
                                        // that wall below.
                                        mapObj[i, j].transform.position = new Vector3(mapObj[i, j].transform.position.x, mapObj[i, j].transform.position.y, tmpWallH.transform.position.z + 1);
                                        tmpWallH = null;
                                    }
                                    // This wall becomes the pending horizontal one that the next
                                    // wall to its right can order against.
                                    tmpWallH = mapObj[i, j];
                                }
                            }

                        }
                    }

                }

            }

            // An empty direction string skips all door positioning and rotation, leaving the door
            // where it was.
            if (arahkePintu != string.Empty)
            {
                // The door is set 85 units from its cell toward the direction. For example, a cell
                // centred at (256, -128) with "atas" puts the door at (256, -43).
                if (arahkePintu == "atas")
                {
                    door.transform.position = new Vector3(emptyObj[koorPintuY, koorPintuX].transform.position.x, emptyObj[koorPintuY, koorPintuX].transform.position.y + 85, door.transform.position.z);
                }
                else if (arahkePintu == "bawah")
                {
                    door.transform.position = new Vector3(emptyObj[koorPintuY, koorPintuX].transform.position.x, emptyObj[koorPintuY, koorPintuX].transform.position.y - 85, door.transform.position.z);
                }
                else if (arahkePintu == "kiri")
                {
                    door.transform.position = new Vector3(emptyObj[koorPintuY, koorPintuX].transform.position.x - 85, emptyObj[koorPintuY, koorPintuX].transform.position.y, door.transform.position.z);
                }
                else if (arahkePintu == "kanan")
                {
                    door.transform.position = new Vector3(emptyObj[koorPintuY, koorPintuX].transform.position.x + 85, emptyObj[koorPintuY, koorPintuX].transform.position.y, door.transform.position.z);
                }

                // The door is rotated only when both coordinates are set. The angle is what
                // getDegree returns for the door position and the cell centre, plus 90.
                if (koorPintuX != -1 && koorPintuY != -1)
                {
                    door.transform.eulerAngles = new Vector3(0, 0, getDegree(door.transform.position.x, door.transform.position.y, emptyObj[koorPintuY, koorPintuX].transform.position.x, emptyObj[koorPintuY, koorPintuX].transform.position.y) + 90);
                }
            }

            // The frame depends on both the closed flag and gameMode: closed gives 1 or 3, open
            // gives 0 or 2, for modes 1 and 2. Any other mode leaves the frame unchanged.
            if (doorClosed == true)
            {
                if (gameMode == 1)
                {
                    door.gotoAndStop(1);
                }
                else if (gameMode == 2)
                {
                    door.gotoAndStop(3);
                }
            }
            else
            {
                if (gameMode == 1)
                {
                    door.gotoAndStop(0);
                }
                else if (gameMode == 2)
                {
                    door.gotoAndStop(2);
                }
            }

            // The lever sits 64 units from its cell, on the side opposite its direction string.
            // For example, "atas" lowers it by 64 and "kiri" moves it toward larger x.
            if (arahDoorLever != string.Empty)
            {
                if (arahDoorLever == "atas")
                {
                    doorLever.transform.position = new Vector3(emptyObj[doorLeverY, doorLeverX].transform.position.x, emptyObj[doorLeverY, doorLeverX].transform.position.y - 64, doorLever.transform.position.z);
                }
                else if (arahDoorLever == "bawah")
                {
                    doorLever.transform.position = new Vector3(emptyObj[doorLeverY, doorLeverX].transform.position.x, emptyObj[doorLeverY, doorLeverX].transform.position.y + 64, doorLever.transform.position.z);
                }
                else if (arahDoorLever == "kiri")
                {
                    doorLever.transform.position = new Vector3(emptyObj[doorLeverY, doorLeverX].transform.position.x + 64, emptyObj[doorLeverY, doorLeverX].transform.position.y, doorLever.transform.position.z);
                }
                else if (arahDoorLever == "kanan")
                {
                    doorLever.transform.position = new Vector3(emptyObj[doorLeverY, doorLeverX].transform.position.x - 64, emptyObj[doorLeverY, doorLeverX].transform.position.y, doorLever.transform.position.z);
                }

                if (doorLeverX != -1 && doorLeverY != -1)
                {
                    // The lever is rotated to the angle from getDegree without the door's extra
                    // 90.
                    doorLever.transform.eulerAngles = new Vector3(0, 0, getDegree(doorLever.transform.position.x, doorLever.transform.position.y, emptyObj[doorLeverY, doorLeverX].transform.position.x, emptyObj[doorLeverY, doorLeverX].transform.position.y));
                }
            }

            // The laser lever follows the door lever's rules: skipped on an empty string, offset
            // 64 units opposite its direction, and rotated only when both coordinates are set.
            if (arahLaserLever != string.Empty)
            {
                if (arahLaserLever == "atas")
                {
                    laserLever.transform.position = new Vector3(emptyObj[laserLeverY, laserLeverX].transform.position.x, emptyObj[laserLeverY, laserLeverX].transform.position.y - 64, laserLever.transform.position.z);
                }
                else if (arahLaserLever == "bawah")
                {
                    laserLever.transform.position = new Vector3(emptyObj[laserLeverY, laserLeverX].transform.position.x, emptyObj[laserLeverY, laserLeverX].transform.position.y + 64, laserLever.transform.position.z);
                }
                else if (arahLaserLever == "kiri")
                {
                    laserLever.transform.position = new Vector3(emptyObj[laserLeverY, laserLeverX].transform.position.x + 64, emptyObj[laserLeverY, laserLeverX].transform.position.y, laserLever.transform.position.z);
                }
                else if (arahLaserLever == "kanan")
                {
                    laserLever.transform.position = new Vector3(emptyObj[laserLeverY, laserLeverX].transform.position.x - 64, emptyObj[laserLeverY, laserLeverX].transform.position.y, laserLever.transform.position.z);
                }

                if (laserLeverX != -1 && laserLeverY != -1)
                {
                    laserLever.transform.eulerAngles = new Vector3(0, 0, getDegree(laserLever.transform.position.x, laserLever.transform.position.y, emptyObj[laserLeverY, laserLeverX].transform.position.x, emptyObj[laserLeverY, laserLeverX].transform.position.y));
                }
            }
        }
        else
        {
            gameMode = 1; //game mode ini diset agar nantinya hapus kunci tidak terkendala
            // Every cell object and every ring object that still exists is destroyed. Unity's
            // Destroy takes effect at the end of the frame, so the objects remain during the
            // prepare call below.
            for (int i = 0; i < l; i++)
            {
                for (int j = 0; j < p; j++)
                {
                    if (emptyObj[i, j] != null)
                    {
                        Destroy(emptyObj[i, j].gameObject);
                    }
                }
            }

            // secEmptyObj is two larger than the cell grid in each axis, matching the ring offset
            // used for the lasers.
            for (int i = 0; i < l + 2; i++)
            {
                for (int j = 0; j < p + 2; j++)
                {
                    if (secEmptyObj[i, j] != null)
                    {
                        Destroy(secEmptyObj[i, j].gameObject);
                    }
                }
            }
            // prepare is called only after the old objects have been queued for destruction.
            prepare();
        }

        // Unity's null check is false once this component is destroyed, so the coroutines are not
        // started on a destroyed object.
        if (this != null)
        {
            // delayCheckCam is started before delayReady, and both start in the same frame.
            StartCoroutine(delayCheckCam());
            StartCoroutine(delayReady());
        }
        UIcam.transform.position = new Vector3(0, 0, 0); //agar saat pindah scene ini diset ulang
        // Both the load branch and the reset branch finish with blhMove set to false.
        blhMove = false;
    }
}
