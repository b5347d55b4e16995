/*
 * Loading screen between scenes. Start frees unused assets, puts the persistent side sprites
 * created by Logo_script at x ±632, z 750 and full scale, and shows a loading background and text.
 * changeScene then waits one frame before loading the target scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;

public class load_script : MonoBehaviour {

    // Use this for initialization
    void Start () {
        Resources.UnloadUnusedAssets();
        // GameObject.Find returns null when an object is missing, so this scene expects
        // FirstCall's side sprites to already exist.
        exSprite addLeft = GameObject.Find("addLeft").GetComponent<exSprite>();
        exSprite addRight = GameObject.Find("addRight").GetComponent<exSprite>();

        addLeft.transform.position = new Vector3(-632, 0, 750);
        addRight.transform.position = new Vector3(632, 0, 750);
        addLeft.transform.localScale = new Vector3(1, 1, 1);
        addRight.transform.localScale = new Vector3(1, 1, 1);

        Instantiate(Resources.Load("loading/BG", typeof(exSprite)), new Vector3(0, 0, 900), Quaternion.identity);
        Instantiate(Resources.Load("loading/loadingText", typeof(UIButton)), new Vector3(0, -280, 850), Quaternion.identity);

        if (this != null)
        {
            StartCoroutine(changeScene());
        }
    }
	
	// Update is called once per frame
	void Update () {
	}

    IEnumerator changeScene()
    {
        // Waiting for the end of the frame lets the loading screen draw once before the blocking
        // load.
        yield return new WaitForEndOfFrame();
        // Loads the scene named in SCENEAFTER, then collects garbage, frees assets and clears
        // IsLoading.
        SceneManager.LoadScene(GlobalInstance.Instance.SCENEAFTER);
        GC.Collect();
        Resources.UnloadUnusedAssets();
        SaveValue.Instance.IsLoading = false;

        yield return null;
    }
}
