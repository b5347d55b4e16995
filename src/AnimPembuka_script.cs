/*
 * Intro screen whose full-screen blur button starts out fully transparent. After ReadyStartGame
 * sets its delegate, a tap fades it to opaque over 0.7 seconds, and then the level-select scene
 * loads with MODE set to 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimPembuka_script : MonoBehaviour {

	public UIButtonMaxi blur;

	// Use this for initialization
	void Start () {
		FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To ,new Color(1, 1, 1, 0), EZAnimation.linear, 0, 0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ReadyStartGame(){
		// Taps are ignored until this delegate is set.
		blur.SetValueChangedDelegate( klikToSkip );
	}

	void klikToSkip( IUIObject obj ){
		FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To ,new Color(1, 1, 1, 1), EZAnimation.linear, 0.7f, 0, null, StartingGame );
	}

	/// <summary>
	/// Runs when the fade-to-opaque animation completes.
	/// </summary>
	void StartingGame( EZAnimation anim ){		
        GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene ().name; //simpan scene sebelumnya
        GlobalInstance.Instance.ChangeScene( "InLevelSelect" );
		GlobalInstance.Instance.MODE = 2;
	}
}
