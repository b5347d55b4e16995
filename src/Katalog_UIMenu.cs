/*
 * Controls the catalog menu's background fade and back button with a per-frame state machine in
 * urut. State 0 hooks the back button and rests at 100. A click there plays the sound, records the
 * button and moves to 200, which fades the background in. State 250 then waits for the fade before
 * loading the main screen when the button is Back. Both blend methods set isAnimating at once and
 * start the fade after the frame ends; their completion callbacks clear it, and KatalogScene waits
 * on that.
 */
using UnityEngine;
using System.Collections;

public class Katalog_UIMenu : MonoBehaviour {

	public AudioSource audioSFX;
	public UIButton background;
	public UIButton back;
	UIButton buttonSelected;

	public bool isAnimating = false;

	string animLabel = string.Empty;
	float delayBlendIn = 0;
	float delayBlendOut = 0;
	float alphaBlended = 0;
	/// <summary>
	/// Tracks the background's alpha between fades: it starts at 1, becomes 0 after a blend out and
	/// takes the target alpha after a blend in.
	/// </summary>
	float curAlphaBlend = 1;

	int urut = 0;

	void Start ()
	{

	}

	void init()
	{
		back.SetValueChangedDelegate(klikEvent);
	}

	void Update()
	{
		switch (urut)
		{
		case 0:
			init();
			urut = 100;
			break;
		case 200:
			backgroundBlendIn(0.3f, 1f);
			urut = 250;
			break;
		case 250:
			if(!isAnimating)
			{
				// Destroying the scroll list and unloading unused assets frees the catalog images
				// before the next level loads.
				if(buttonSelected.name == "Back")
				{
					Destroy(GameObject.Find("Maximize_Katalog/ScrollManager"));
					Resources.UnloadUnusedAssets();
					Application.LoadLevel("Main - Screen");
				}
				urut = -1;
			}
			break;
		}
	}
	
	void klikEvent(IUIObject obj)
	{
		// Check Value
		if(urut == 100)
		{
			// Sound
			if(SaveValue.Instance.SOUND)
				audioSFX.Play();
			
			// Clicks outside state 100 are ignored, so a second tap during the fade does nothing.
			buttonSelected = obj.gameObject.GetComponent<UIButton>();
			urut = 200;
		}
	}

	/* COLOR BLEND FUNCTION */
	// Current
		// Blend In
		public void backgroundBlendIn()
		{
			backgroundBlendIn(0.5f, 1f);
		}
		public void backgroundBlendIn(float delay, float alpha)
		{
			delayBlendIn = delay;
			alphaBlended = alpha;
			
			background.Hide(false);
			background.Color = new Color(1f,1f,1f,curAlphaBlend);
			
			animLabel = "backgroundBlendIn";
			isAnimating = true;
			StartCoroutine(waitForEndOfFrame());
		}
		void backgroundBlendInSelesai(EZAnimation anim)
		{
			curAlphaBlend = alphaBlended;
			isAnimating = false;
		}
		
		// Blend Out
		public void backgroundBlendOut()
		{
			backgroundBlendOut(0.5f);
		}
		public void backgroundBlendOut(float delay)
		{
			delayBlendOut = delay;
			
			animLabel = "backgroundBlendOut";
			isAnimating = true;
			StartCoroutine(waitForEndOfFrame());
		}
		void backgroundBlendOutSelesai(EZAnimation anim)
		{
			curAlphaBlend = 0;			
			background.Hide(true);
			isAnimating = false;
		}
		
	// Frame update
		IEnumerator waitForEndOfFrame()
		{
			yield return new WaitForEndOfFrame();
			if(animLabel == "backgroundBlendIn")
			{
				FadeSprite.Do(background, EZAnimation.ANIM_MODE.By, new Color(1f,1f,1f,curAlphaBlend), new Color(1f,1f,1f,alphaBlended), EZAnimation.linear, delayBlendIn, 0, null, backgroundBlendInSelesai);
			}
			else if(animLabel == "backgroundBlendOut")
			{
				FadeSprite.Do(background, EZAnimation.ANIM_MODE.FromTo, new Color(1f,1f,1f,curAlphaBlend), new Color(1f,1f,1f,0), EZAnimation.linear, delayBlendOut, 0, null, backgroundBlendOutSelesai);
			}
		}
}
