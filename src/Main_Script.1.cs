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
}
