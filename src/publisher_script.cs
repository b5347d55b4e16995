/*
 * Shows a publisher logo as a full-screen fade before moving on to the logo scene. Start loads the
 * image from the build's data folder into logoTexture and puts it on the sprite's material, with
 * the sprite scaled to zero. OnGUI draws the texture each call at alphaFadeValue and advances the
 * sequence state machine: wait, fade in, hold, fade out, load "Logo - Maximize". The standby
 * coroutine and the Invoke of FadeOut move it out of its waiting states.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class publisher_script : MonoBehaviour {
    public exSprite logoPublisher;
    private Texture2D logoTexture;
    private float alphaFadeValue;
    private float fadeTime = 2.0f;
    private float waitingTime = 3f;
    private int sequence = 0;

    // Use this for initialization
    IEnumerator Start () {
        WWW logoWWW; 
        if(Application.platform == RuntimePlatform.Android)
        {
            // Android packs StreamingAssets inside the APK, so the path uses the jar:file scheme;
            // other platforms read the Raw folder directly.
            logoWWW = new WWW("jar:file://" + Application.dataPath + "/StreamingAssets/LogoPublisher/logo_bigfish.jpg");
        }
        else
        {
            if(System.IO.File.Exists(Application.dataPath + "/Raw/LogoPublisher/logo_bigfish.jpg"))
            {
                // Only logs that the file exists; the request is made either way.
                Debug.Log("file ditemukan");
            }
            logoWWW = new WWW("file://" + Application.dataPath + "/Raw/LogoPublisher/logo_bigfish.jpg");
        }
            
		logoPublisher.transform.localScale = new Vector3(0, 0, 1);
        yield return logoWWW;
        logoTexture = logoWWW.texture;

        logoPublisher.GetComponent<Renderer>().material.mainTexture = logoTexture;
        sequence = 0;
    }

    void OnGUI()
    {
        // Alpha scales all four color channels, so the logo darkens and fades together.
        GUI.color = new Color(alphaFadeValue, alphaFadeValue, alphaFadeValue, alphaFadeValue);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), logoTexture, ScaleMode.StretchToFill);
        switch (sequence)
        {
            // State 0 starts the two-second standby once and moves straight to 5, so the coroutine
            // is not restarted on the next call.
            case 0: //wait
                if (this != null)
                    StartCoroutine(standby());
                sequence = 5;
                break;
            case 5: //wait
                break;
            case 10: //fade in
                // Each call adds deltaTime / fadeTime, clamped to 0–1. With fadeTime 2 at about 60
                // frames per second, that is roughly 0.008 per call.
                alphaFadeValue = Mathf.Clamp01(alphaFadeValue + Time.deltaTime / fadeTime);
                if (alphaFadeValue >= 1)
                {
                    alphaFadeValue = 1.0f;
                    // Holds full opacity for waitingTime (3 seconds) before FadeOut switches to
                    // state 150.
                    Invoke("FadeOut", waitingTime);
                    sequence = 100;
                }
                break;
            case 100: //wait
                break;
            case 150: //fade out
                alphaFadeValue = Mathf.Clamp01(alphaFadeValue - Time.deltaTime / fadeTime);
                // Clamp01 makes alpha reach exactly 0, so this equality check ends the fade.
                if (alphaFadeValue == 0)
                {
                    sequence = 300;
                }
                break;
            case 300: //change scene
                SceneManager.LoadScene("Logo - Maximize");
                break;
        }
    }

    IEnumerator standby()
    {
		yield return new WaitForSeconds(2);
        sequence = 10;
    }

    void FadeOut()
    {
        sequence = 150;
    }
}
