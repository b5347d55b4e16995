/*
 * Reset-game screen. A tap on the swine box clears blhKlik, which starts pointer tracking in
 * OnGUI. While a touch is held, check follows the pointer and the three optionLine markers light
 * up according to the 128-unit square it is over. When the touch is released, checkInputEvent
 * either re-arms the screen or starts the box walking. If the walk starts, OnTheWay moves the box
 * through the four jalurPos waypoints, fades each marker it passes, and after the last waypoint
 * resets the game data and returns to "Option - Screen".
 */
using UnityEngine;
using System.Collections;

public class resetGamePlay : MonoBehaviour {

	public Camera cam;
	public UIButtonMaxi check;
	public PackedSprite[] optionLine = new PackedSprite[ 3 ];
	/// <summary>
	/// Walk x waypoints: 64 left of each marker, plus 64 right of the last one. For example,
	/// markers at x -200, 0 and 200 give -264, -64, 136 and 264.
	/// </summary>
	float[] jalurPos = new float[ 4 ];
	UIButtonMaxi blur;
	UIButtonMaxi swine_box;
	UIButtonMaxi back;
	/// <summary>
	/// A marker's entry is 1 while it shows frame 1, its selected frame.
	/// </summary>
	int[] idxFrame = new int[ 3 ];
	AnimatePosition animSwine_Box;
	Vector3 kursorPos;
	int idxJalurPos;
	/// <summary>
	/// True while waiting for a tap on the swine box; false while a drag is being tracked or the
	/// box is walking.
	/// </summary>
	bool blhKlik;

	// Use this for initialization
	void Start () {
		blhKlik = true;
		idxFrame[ 0 ] = 0;	idxFrame[ 1 ] = 0;	idxFrame[ 2 ] = 0;
		optionLine[ 0 ].Hide( true );		optionLine[ 1 ].Hide( true );		optionLine[ 2 ].Hide( true );
		jalurPos[ 0 ] = optionLine[ 0 ].transform.position.x - 64;
		jalurPos[ 1 ] = optionLine[ 1 ].transform.position.x - 64;
		jalurPos[ 2 ] = optionLine[ 2 ].transform.position.x - 64;
		jalurPos[ 3 ] = optionLine[ 2 ].transform.position.x + 64;
		idxJalurPos = 0;
		getReady ();
	}
	
	void OnGUI(){

		// Tracking runs only between the tap and the start of the walk, because checkInputEvent
		// moves idxJalurPos to 1.
		if ( !blhKlik && idxJalurPos == 0 ) {
			if (Input.touchCount == 0) {
				checkInputEvent ();
			} else {
				kursorPos = cam.ScreenToWorldPoint (Input.mousePosition);
				check.transform.position = new Vector3 (kursorPos.x, kursorPos.y, 750);
				// A pointer to the left of marker 0 hides all three markers.
				if ( kursorPos.x < optionLine[ 0 ].transform.position.x - 64 && 
					kursorPos.y > optionLine[ 0 ].transform.position.y - 64 && kursorPos.y < optionLine[ 0 ].transform.position.y + 64 ) 
				{
					optionLine[ 0 ].Hide( true );
					optionLine[ 1 ].Hide( true );
					optionLine[ 2 ].Hide( true );
				} else if ( kursorPos.x > optionLine[ 0 ].transform.position.x - 64 && kursorPos.x < optionLine[ 0 ].transform.position.x + 64 && 
					kursorPos.y > optionLine[ 0 ].transform.position.y - 64 && kursorPos.y < optionLine[ 0 ].transform.position.y + 64 ) {
					// The marker's frame is only set when it is not already selected or is hidden,
					// so the animation calls are not repeated on every OnGUI call.
					if ( idxFrame[ 0 ] == 0 || optionLine[ 0 ].IsHidden() ) {
						optionLine[ 0 ].PlayAnim( 0 );	optionLine[ 0 ].StopAnim();
						optionLine[ 0 ].SetCurFrame( 1 );
						idxFrame[ 0 ] = 1;
						optionLine[ 0 ].Hide( false );
						optionLine[ 1 ].Hide( true );
						optionLine[ 2 ].Hide( true );
					}
				} else if ( kursorPos.x > optionLine[ 1 ].transform.position.x - 64 && kursorPos.x < optionLine[ 1 ].transform.position.x + 64 && 
					kursorPos.y > optionLine[ 1 ].transform.position.y - 64 && kursorPos.y < optionLine[ 1 ].transform.position.y + 64 ) {
					// Reaching marker 1 shows marker 0 at frame 0, marker 1 at frame 1, and hides
					// marker 2.
					if ( idxFrame[ 1 ] == 0 || optionLine[ 1 ].IsHidden() ) {
						optionLine[ 0 ].PlayAnim( 0 );
						optionLine[ 0 ].StopAnim();
						optionLine[ 0 ].SetCurFrame( 0 );
						idxFrame[ 0 ] = 0;
						optionLine[ 0 ].Hide( false );
						optionLine[ 1 ].PlayAnim( 0 );	optionLine[ 1 ].StopAnim();
						optionLine[ 1 ].SetCurFrame( 1 );
						idxFrame[ 1 ] = 1;
						optionLine[ 1 ].Hide( false );
						optionLine[ 2 ].Hide( true );
					}
				} else if ( kursorPos.x > optionLine[ 2 ].transform.position.x - 64 && 
					kursorPos.y > optionLine[ 2 ].transform.position.y - 64 && kursorPos.y < optionLine[ 2 ].transform.position.y + 64 ) {
					if ( optionLine[ 2 ].IsHidden() ) {
						optionLine[ 0 ].PlayAnim( 0 );	optionLine[ 0 ].StopAnim();
						optionLine[ 0 ].SetCurFrame( 0 );
						idxFrame[ 0 ] = 0;
						optionLine[ 0 ].Hide( false );
						optionLine[ 1 ].PlayAnim( 0 );	optionLine[ 1 ].StopAnim();
						optionLine[ 1 ].SetCurFrame( 0 );
						idxFrame[ 1 ] = 0;
						optionLine[ 1 ].Hide( false );
						optionLine[ 2 ].PlayAnim( 0 );	optionLine[ 2 ].StopAnim();
						optionLine[ 2 ].SetCurFrame( 1 );
						idxFrame[ 2 ] = 1;
						optionLine[ 2 ].Hide( false );
					}
				}
			}
		}
	}

	void getReady() {
		Instantiate(Resources.Load("option/Option-BG", typeof(exSprite)), new Vector3( 0, 0, 900 ), Quaternion.identity);
		blur = Instantiate(Resources.Load("option/blur", typeof(UIButtonMaxi)), new Vector3( 0, 0, 750 ), Quaternion.identity) as UIButtonMaxi;
		back = Instantiate(Resources.Load("option/back", typeof(UIButtonMaxi)), new Vector3( -400, 300, 800 ), Quaternion.identity) as UIButtonMaxi;
		swine_box = Instantiate(Resources.Load("option/Swine", typeof(UIButtonMaxi)), new Vector3( -325, -150, 800 ), Quaternion.identity) as UIButtonMaxi;
		swine_box.transform.eulerAngles = new Vector3( 0, 0, 90 );
		swine_box.SetValueChangedDelegate (klikSwine_Box);
		if ( this != null ) {
			StartCoroutine( delayDisplay() );
		}
	}

	IEnumerator delayDisplay() {
		yield return new WaitForEndOfFrame();
		blur.transform.position = new Vector3( 0, 0, 850 );
		FadeSprite.Do( blur, EZAnimation.ANIM_MODE.To, new Color( 1, 1, 1, 0.5f ), EZAnimation.linear, 0, 0 );
		StartCoroutine( delayDelegate() );
	}

	IEnumerator delayDelegate () {
		yield return new WaitForEndOfFrame();
		back.SetValueChangedDelegate ( klikBack );
	}

	void klikSwine_Box( IUIObject obj ){
		if ( blhKlik ) {
			blhKlik = false;
		}
	}

	void checkInputEvent() {
		
		// If the drag was released before reaching marker 2, marker 2 is still hidden, so the
		// other markers hide and a new tap is needed.
		if ( optionLine[ 2 ].IsHidden() ) {//jika kursor hilang
			optionLine[ 0 ].Hide( true );
			optionLine[ 1 ].Hide( true );
			blhKlik = true;
		} else if ( !swine_box.IsAnimating() ) {
			// The walk starts toward jalurPos[0], and idxJalurPos becomes 1.
			swine_box.playAnimCode( "jalan" );
			animSwine_Box = AnimatePosition.Do( swine_box.gameObject, EZAnimation.ANIM_MODE.To, 
						new Vector3( jalurPos[ idxJalurPos ], -150, 800 ), EZAnimation.linear, .7f, 0, null, OnTheWay );
			idxJalurPos++;
		}
		// Moves check to z 850 and leaves its x and y unchanged.
		check.transform.position = new Vector3( check.transform.position.x, check.transform.position.y, 850 );
	}

	void OnTheWay( EZAnimation anim ) {
		// Each completed move starts the next one and fades the marker just passed. At idx 1 the
		// box goes to jalurPos[1] and marker 0 fades; at idx 3 it goes to jalurPos[3] and marker 2
		// fades. The completion at idx 4 ends the walk.
		if ( idxJalurPos < 4 ) {
			if ( this != null ) {
				animSwine_Box = AnimatePosition.Do( swine_box.gameObject, EZAnimation.ANIM_MODE.To, 
					new Vector3( jalurPos[ idxJalurPos ], -150, 800 ), EZAnimation.linear, .7f, 0, null, OnTheWay );
				FadeSprite.Do( optionLine[ idxJalurPos - 1 ], EZAnimation.ANIM_MODE.To, new Color( 1, 1, 1, 0 ), EZAnimation.linear, 0.6f, 0 );
				idxJalurPos++;
			}

		} else {
			if ( this != null ) {
				animSwine_Box.End();
				swine_box.StopAnim();
				// RESETGAME is set and the save data is reset before the scene changes.
				SaveValue.Instance.RESETGAME = true;
				gameDataSaveLoad.resetGameData ();
                GlobalInstance.Instance.SCENEBEFORE = UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name; //simpan scene sebelumnya
                GlobalInstance.Instance.ChangeScene( "Option - Screen" );
			}
		}
	}

	void klikBack (IUIObject obj){
		if (SaveValue.Instance.SOUND) {
			GlobalInstance.Instance.KLIKBUTTON.Play (); //play sound click
		}
		// This uses the same back-button pattern as the achievement screen: input is ignored while
		// the press animation plays.
		back.SetValueChangedDelegate ( null ); //remove event handler
		back.SetAnimCompleteDelegate( delayBack );
		back.playAnimCode (0);
	}

	void delayBack( SpriteBase spr ) {
		back.SetAnimCompleteDelegate( null );
        GlobalInstance.Instance.SCENEBEFORE = UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name; //simpan scene sebelumnya
        GlobalInstance.Instance.ChangeScene( "Option - Screen" );
	}
}
