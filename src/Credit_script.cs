/*
 * Credits screen that loops its panel's BringIn transition and goes back to the options screen on
 * a click. Repeat is registered as a one-time transition delegate and sets urut to 1 when the
 * transition ends. Update then re-registers it and starts the transition again.
 */
using UnityEngine;
using System.Collections;

public class Credit_script : MonoBehaviour {

	public UIPanel panel;
	int urut;
	bool isReady;

	// Use this for initialization
	void Start () {

		urut = 0;
		panel.AddTempTransitionDelegate (Repeat);
		panel.BringIn ();

		StartCoroutine (delayReady1 ());
	}
	
	// Update is called once per frame
	void Update () {

		// Clicks count only after isReady is set and only while timeScale is exactly 1.
		if (Input.GetMouseButtonDown(0) && Time.timeScale == 1 && isReady){
			GlobalInstance.Instance.SCENEBEFORE = UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name; //simpan scene sebelumnya
			GlobalInstance.Instance.ChangeScene ("Option - Screen");
		}

		switch (urut){
			case 0:
				break;
			case 1:
				urut = 0;
				panel.AddTempTransitionDelegate (Repeat);
				panel.BringIn ();
				break;

		}
	}

	void Repeat( UIPanelBase panel, EZTransition transition ) {
		urut = 1;
	}

	/// <summary>
	/// Two chained end-of-frame waits set isReady, so mouse presses in the scene's first frames are
	/// not read as clicks.
	/// </summary>
	IEnumerator delayReady1 () {
		yield return new WaitForEndOfFrame();
		StartCoroutine (delayReady2 ());
	}

	IEnumerator delayReady2 () {
		yield return new WaitForEndOfFrame();
		isReady = true;
	}
}
