using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class Main_Script : MonoBehaviour
{
    #region Zoom
    // Z key (editor play, PC) and zoomBut: the 10x8 board (1409x1153) is shown whole at 1.5x, then back to 384.
    public void zoomOut()
    {
        if (isZooming || gameMode != 2)
        {
            return;
        }
        isZooming = true;
        saveCamX = cam.transform.position.x;
        saveCamY = cam.transform.position.y;
        cam.transform.position = new Vector3(0, 0, cam.transform.position.z);
        cam.orthographicSize = 576f;
    }

    public void zoomIn()
    {
        if (!isZooming)
        {
            return;
        }
        isZooming = false;
        cam.orthographicSize = 384f;
        if (koorSwineX != -1 && koorSwineY != -1)
        {
            cam.transform.position = camOnSwine();
        }
        else
        {
            cam.transform.position = new Vector3(saveCamX, saveCamY, cam.transform.position.z);
        }
    }

    // same limits as Camera_script.checkToMove
    private Vector3 camOnSwine()
    {
        float x = Mathf.Clamp(swine.transform.position.x, -192, 192);
        float y = Mathf.Clamp(swine.transform.position.y, -190, 190);
        return new Vector3(x, y, cam.transform.position.z);
    }

    // zoomBut: hold to see the whole board, release to come back
    void checkInput(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            if (gameMode == 2 && onPlay && !next && !isZooming && !zoomWithKeyDown)
            {
                if (SaveValue.Instance.SOUND)
                {
                    GlobalInstance.Instance.KLIKBUTTON.Play();
                }
                zoomOut();
            }
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if (isZooming && !zoomWithKeyDown)
            {
                zoomIn();
            }
        }
    }

    void klikZooming(IUIObject obj)
    {
        if (isZooming && !zoomWithKeyDown)
        {
            zoomIn();
        }
    }
    #endregion

    #region Start of play
    // cek CAMERA: game scene starts at 384; 10x8 looks at the swine, 7x5 at the centre
    IEnumerator delayCheckCam()
    {
        yield return new WaitForEndOfFrame();
        if (SceneManager.GetActiveScene().name == "PushTheBox - Game")
        {
            isZooming = false;
            zoomWithKeyDown = false;
            saveCamX = saveCamY = 0;
            cam.orthographicSize = 384f;
            if (gameMode == 2 && koorSwineX != -1 && koorSwineY != -1)
            {
                cam.transform.position = camOnSwine();
            }
            else
            {
                cam.transform.position = new Vector3(0, 0, cam.transform.position.z);
            }
        }
        if (gameSaveLoad._DataSoal.dataLevel.Count == 0)
        {
            // empty level data: loadItem (and delayReady) never runs; the editor gets its empty board, the game has nothing to play
            bool editor = SceneManager.GetActiveScene().name == "PushTheBox - LevelEditor";
            FadeSprite.Do(blur2, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), EZAnimation.linear, 0.5f, 0f, null, editor ? overBlur : (EZAnimation.CompletionDelegate)null);
        }
    }

    // blur2 fades out, overBlur lets the player click; in the game scene play starts (klikPlay set by loadGame)
    IEnumerator delayReady()
    {
        yield return new WaitForSeconds(0.5f);
        FadeSprite.Do(blur2, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), EZAnimation.linear, 0.5f, 0f, null, overBlur);
        yield return new WaitForSeconds(0.5f);
        if (SceneManager.GetActiveScene().name == "PushTheBox - Game" && klikPlay)
        {
            gamePlayReady();
        }
    }
    #endregion

    #region Buttons
    // editor: rotate mode on/off, then a click on the swine or a wolf turns it
    void rotateItem(IUIObject obj)
    {
        if (onLevelEditor && !startPlay && !modePatroli)
        {
            if (!modeRotate)
            {
                modeRotate = true;
                rotate.gotoAndStop(1);
            }
            else
            {
                modeRotate = false;
                rotate.gotoAndStop(0);
            }
        }
    }

    // restart the level being played
    void klikRefresh(IUIObject obj)
    {
        if (SceneManager.GetActiveScene().name == "PushTheBox - LevelEditor")
        {
            if (startPlay)
            {
                gameStopped();
            }
            return;
        }
        if (!onPlay || next || lose)
        {
            return;
        }
        if (SaveValue.Instance.SOUND)
        {
            GlobalInstance.Instance.KLIKBUTTON.Play();
        }
        refreshBut.playAnimCode(0);

        stopcek = true;
        blhKlik = false;
        onPlay = false;
        CancelInvoke("quietSwine");
        CancelInvoke("help");
        CancelInvoke("waitingLaser");
        if (gameMode == 2)
        {
            cam.GetComponent<Camera_script>().permission = false;
            cam.GetComponent<Camera_script>().once = false;
            cam.GetComponent<Camera_script>().CancelInvoke("checkToMove");
        }
        for (int i = 0; i < wolfInGame.Count; i++)
        {
            if (wolfInGame[i] != null)
            {
                wolfInGame[i].gameObject.GetComponent<wolf_script>().StopAllCoroutines();
            }
        }
        swine.SetAnimCompleteDelegate(null);
        swine.StopAnim();
        SC.stopJalan();
        SC.stopDorong();
        SC.stopDiam();

        FadeSprite.Do(blur2, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 1), EZAnimation.linear, 0f, 0f, null, null);
        loadGame();
    }

    // back to the level select
    void klikMenuAtGame(IUIObject obj)
    {
        GlobalInstance.Instance.HideBanner();
        if (SaveValue.Instance.SOUND)
        {
            GlobalInstance.Instance.KLIKBUTTON.Play();
        }

        menuBut.SetValueChangedDelegate(null);
        menuBut.SetAnimCompleteDelegate(delayMenuAtGame);
        menuBut.playAnimCode(0);
    }

    void delayMenuAtGame(SpriteBase spr)
    {
        menuBut.SetAnimCompleteDelegate(null);

        GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene().name;
        GlobalInstance.Instance.ChangeScene("InLevelSelect");

        GlobalInstance.Instance.MODE = 2;
    }
    #endregion

    #region Patrol route
    // patrol mode, dragging from the chosen wolf: the board cell under check joins jalur when it is next to the last one
    // (the first one on or next to the wolf); back onto the one before drops the last, as addJalur does; a jump or a
    // cell the wolf's patrol can't walk (it walks map 0, 17 and 20 only) makes the route wrong, cleared on release
    void addJalurPatroli()
    {
        Vector3 pos = check.transform.position;
        if (wrongWay || wolfSelected == null || pos.x < (-1 * xLatarNow) - 64 || pos.x > xLimitLatar + 64 || pos.y > yLatarNow + 64 || pos.y < yLimitLatar - 64)
        {
            return;
        }
        int x = checkMatrix(pos.x, "x");
        int y = checkMatrix(pos.y, "y");
        wolf_script wolf = wolfSelected.GetComponent<wolf_script>();
        UIButtonMaxi last = jalur.Count > 0 ? jalur[jalur.Count - 1] : emptyObj[wolf.koorWolfY, wolf.koorWolfX];
        if (jalur.Count > 0 && emptyObj[y, x] == last)
        {
            return;
        }
        if (jalur.Count > 1 && jalur[jalur.Count - 2] == emptyObj[y, x]) //jika mengulang
        {
            Destroy(wolf.patrolLine[wolf.patrolLine.Count - 1].gameObject);
            wolf.patrolLine.RemoveAt(wolf.patrolLine.Count - 1);
            if (wolf.patrolLine.Count > 0)
            {
                wolf.patrolLine[wolf.patrolLine.Count - 1].gotoAndStop(wolf.patrolLine[wolf.patrolLine.Count - 1].GetCurrentFrame() + 2);
            }
            jalur.RemoveAt(jalur.Count - 1);
            idxJalur--;
            return;
        }
        if (Mathf.Abs(x - checkMatrix(last.transform.position.x, "x")) + Mathf.Abs(y - checkMatrix(last.transform.position.y, "y")) > 1
            || (map[y, x] != 0 && map[y, x] != 17 && map[y, x] != 20))
        {
            wrongWay = true;
            return;
        }
        jalur.Add(emptyObj[y, x]);
        idxJalur++;
        if (emptyObj[y, x] != last)
        {
            addPatrolLine(wolf, last, emptyObj[y, x]);
        }
    }

    // a tempLine half a cell from a towards b, as setPatrol draws them: the route's end frame (2 across, 6 up/down)
    // until the next one joins and turns it into a middle one (0, 4)
    void addPatrolLine(wolf_script wolf, UIButtonMaxi a, UIButtonMaxi b)
    {
        Vector3 d = b.transform.position - a.transform.position;
        bool across = Mathf.Abs(d.x) > Mathf.Abs(d.y);
        Vector3 at = a.transform.position + (across ? new Vector3(Mathf.Sign(d.x) * 64, 0, 0) : new Vector3(0, Mathf.Sign(d.y) * 64, 0));
        UIButtonMaxi line = Instantiate(Resources.Load("InGame/tempLine", typeof(UIButtonMaxi)), new Vector3(at.x, at.y, 810), Quaternion.identity) as UIButtonMaxi;
        line.gotoAndStop(across ? 2 : 6);
        if ((across ? d.x : d.y) < 0)
        {
            line.transform.eulerAngles = new Vector3(0f, 0f, 180f);
        }
        line.transform.parent = GameObject.Find("allLine").transform;
        if (wolf.patrolLine.Count > 0)
        {
            wolf.patrolLine[wolf.patrolLine.Count - 1].gotoAndStop(wolf.patrolLine[wolf.patrolLine.Count - 1].GetCurrentFrame() - 2);
        }
        wolf.patrolLine.Add(line);
    }
    #endregion

    #region Swine caught
    // the laser and the scout camera: the swine stops where it is and plays anim, then the level is lost; the guards stop
    public void swineCaught(string anim)
    {
        float x = swine.transform.position.x;
        float y = swine.transform.position.y;
        lose = true;
        blhKlik = false;
        blhGerak = false;
        stopcek = true;
        next = true;
        if (animSwine != null) animSwine.Stop();
        swine.transform.position = new Vector3(x, y, swine.transform.position.z);
        swine.SetAnimCompleteDelegate(levelFailed);
        swine.playAnimCode(anim);
        UIcam.transform.position = new Vector3(-3000, 0, 0);
        SC.stopJalan();
        for (int i = 0; i < wolfInGame.Count; i++)
        {
            wolf_script wolf = wolfInGame[i].gameObject.GetComponent<wolf_script>();
            if (wolf.animWolf != null)
            {
                wolf.StopAllCoroutines();
                wolf.blhPatroli = false;
                wolf.balikPos = false;
                Vector3 pos = wolfInGame[i].transform.position;
                wolf.animWolf.Stop();
                wolf.animWolf = null;
                wolfInGame[i].transform.position = pos;
                wolfInGame[i].gotoAndStop(0);
            }
        }
        StopAllCoroutines();
    }
    #endregion
}
