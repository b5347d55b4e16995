/*
 * Runs a horizontally paged level-select screen: five page sprites hold 100 level boxes (12, 24,
 * 24, 20 and 20 per page), and all of them are children of parentSet, whose x position is the
 * scroll offset in 1024-unit steps. Start calls getReady, which builds everything from Resources
 * and picks each box's frame from SaveValue. A chain of end-of-frame coroutines then moves the
 * boxes to z 870 and attaches the button handlers. Update drags parentSet while the mouse is held;
 * on release, changePage animates it to a page and locks input through blhKlik until setDelegate
 * runs at the animation's end, records the new rest position and restores the handlers.
 */
using UnityEngine;
using System.Collections;

public class selectLevel_script : MonoBehaviour {
	/// <summary>
	/// Pages sit at x 0, 1024, 2048, 3072 and 4096 inside this object, so a parentSet x of -1024*k
	/// shows page k.
	/// </summary>
	public GameObject parentSet;

	exSprite set1;
	exSprite set2;
	exSprite set3;
	exSprite set4;
	exSprite set5;

	// buat tutorial
	exSprite[]   tutorSplash = new exSprite[4];
	/// <summary>
	/// Index i of tutorSplash, btnClose and blurBG belongs to page set(i+2), so set1 has no
	/// tutorial.
	/// </summary>
	UIButton[]   btnClose    = new UIButton[4]; // button close

	UIButtonMaxi[]   blurBG    = new UIButtonMaxi[4];       // background blur
	

	exSprite background;
	
	UIButtonMaxi back;
	UIButtonMaxi prev;
	UIButtonMaxi next;
	/// <summary>
	/// Box index i is level i+1, because changeLevel stores data+1; maxBox is set to 100 to match
	/// this array's length.
	/// </summary>
	UIButtonMaxi[] boxLevel = new UIButtonMaxi[100];
	/// <summary>
	/// Number and star overlays are only ever appended, each one parented to its box.
	/// </summary>
	System.Collections.Generic.List<UIButtonMaxi> num  = new System.Collections.Generic.List<UIButtonMaxi>();
	System.Collections.Generic.List<UIButtonMaxi> star = new System.Collections.Generic.List<UIButtonMaxi>();

	UIButtonMaxi tmpObj;
	Vector3 inputPos;
	/// <summary>
	/// Rest position of parentSet after the last snap; changePage measures drags against it, and
	/// box taps are ignored unless parentSet's rounded x equals its rounded x.
	/// </summary>
	Vector3 lastParentPos;
	
	int maxBox;
	/// <summary>
	/// Pages are indexed 0 to 4, so the drag clamp keeps parentSet.x between -4096 and 0.
	/// </summary>
	int smallestSet;
	int largestSet;
	int widthSet;
	/// <summary>
	/// Index of the most recently closed tutorial, or -1 if none; setTutorBack shows it again.
	/// </summary>
	int idxTutor;

	/// <summary>
	/// In Update this is the signed x change since the previous frame; changePage overwrites it
	/// with the absolute distance from the last recorded input point.
	/// </summary>
	float selisih;
	float sec;
	float lastTouchTime;
	float speed;
	
	/// <summary>
	/// While first is true, the next held frame only records the start point; blhKlik gates
	/// dragging, release and box taps.
	/// </summary>
	bool first;
	bool blhKlik;
	/// <summary>
	/// Set by the prev/next buttons to force changePage into a page turn whatever the drag was.
	/// </summary>
	bool moveLeft;
	bool moveRight;
	bool notMoving;

	exSprite Promotion;
	UIButtonMaxi blur;
	UIButton buyInApp;
	UIButton watchVideoButton;

	//NOTIF REWARD
	public GameObject notifPos;
	exSprite notifReward;
	UIButton btnCloseReward;
	UIButtonMaxi blurBGNotif;


	/// <summary>
	/// True on every frame the left button is held, not only on the press frame.
	/// </summary>
	bool onDown () {
		if (Input.GetMouseButton (0))
			return true;
		else
			return false;
	}

	bool onUp () {
		if (Input.GetMouseButtonUp (0))
			return true;
		else
			return false;
	}

	// Use this for initialization
	void Start () {
		// On return from the game scene, the game music object is destroyed and the main music
		// resumes; the Find result for "BGM-Main(Clone)" is used without a null check, so that
		// object must exist on this path.
		if (GlobalInstance.Instance.SCENEBEFORE == "PushTheBox - Game")
		{
			// NYALAIN BGM MAIN MENU
			if (GameObject.Find("BGM-Game(Clone)") != null)
			{
				Destroy(GameObject.Find("BGM-Game(Clone)"));
			}
			AudioSource sound = GameObject.Find ("BGM-Main(Clone)").GetComponent <AudioSource>();

			if (sound.isPlaying == false)
			{
				sound.Play();
			}

		}

		// getReady positions parentSet on the starting page, so lastParentPos is captured
		// afterwards to start at that page's rest position.
		getReady ();
		first = true;
		blhKlik = true;
		moveLeft = false;
		moveRight = false;
		smallestSet = 0;
		largestSet = 4;
		widthSet = 1024;
		idxTutor = -1;
		lastParentPos = parentSet.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (onDown ()) {
			if (!first && blhKlik) {
				// Runs only when the pointer's world position changed since the last recorded
				// point.
				if (inputPos != Camera.main.ScreenToWorldPoint (Input.mousePosition)) {
					// Example: the pointer moves from world x 100 to 130, so selisih is 30 and
					// parentSet moves 30 to the right.
					selisih = Camera.main.ScreenToWorldPoint (Input.mousePosition).x - inputPos.x;
					inputPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					lastTouchTime = Time.realtimeSinceStartup;
					
					// Movement is allowed rightward while rounded x < 0 and leftward while rounded
					// x > -4096; otherwise a position past either limit is clamped back onto it.
					if ((selisih > 0 && Mathf.Round (parentSet.transform.position.x) < smallestSet * widthSet) || 
					    (selisih < 0 && Mathf.Round (parentSet.transform.position.x) > -1 * largestSet * widthSet)) {
						
						// Unlike the clamps below, this assignment resets y and z to 0.
						parentSet.transform.position = new Vector3 (parentSet.transform.position.x + selisih, 0, 0);	
					}
					else {
						if (Mathf.Round (parentSet.transform.position.x) > smallestSet * widthSet) {
							parentSet.transform.position = new Vector3 ((smallestSet) * widthSet, parentSet.transform.position.y, parentSet.transform.position.z);	
						}
						else if (Mathf.Round (parentSet.transform.position.x) < -1 * largestSet * widthSet) {
							parentSet.transform.position = new Vector3 (-1 * largestSet * widthSet, parentSet.transform.position.y, parentSet.transform.position.z);	
						}
					}
				}
			}
			else {
				// First held frame of a drag: only the start point and time are recorded, for the
				// speed in changePage.
				first = false;
				inputPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				lastTouchTime = Time.realtimeSinceStartup;
			}
		}
		
		else if (onUp () && blhKlik) {
			// Release snaps to a page; while blhKlik is false an animation or overlay is active
			// and the release is ignored.
			changePage ();
			
		}

		// Pressing Q calls AdColonyAds.Instance.UnlockedLevel directly from this screen.
		if (Input.GetKeyDown(KeyCode.Q)) {
			AdColonyAds.Instance.UnlockedLevel();
		}

	}

	void getReady () {
		set1 = Instantiate (Resources.Load ("select-level/Set1", typeof(exSprite))) as exSprite;
		set2 = Instantiate (Resources.Load ("select-level/Set2", typeof(exSprite))) as exSprite;
		set3 = Instantiate (Resources.Load ("select-level/Set3", typeof(exSprite))) as exSprite;
		set4 = Instantiate (Resources.Load ("select-level/Set4", typeof(exSprite))) as exSprite;
		set5 = Instantiate (Resources.Load ("select-level/Set5", typeof(exSprite))) as exSprite;

		for(int i=0; i<4; i++)
		{
			// Each of the four blur backgrounds is faded at once to half alpha and scaled by 1.28.
			blurBG[i] = Instantiate  (Resources.Load ("option/blur",     typeof(UIButtonMaxi)), new Vector3 ( 0f, 0f, 820),  Quaternion.identity) as UIButtonMaxi;
			FadeSprite.Do (blurBG[i], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0.5f), EZAnimation.linear, 0, 0, null, null);
			blurBG[i].transform.localScale = new Vector3 (1.28f, 1.28f, 1);
			
			btnClose[i] = Instantiate (Resources.Load ("select-level/btnClose", typeof(UIButton))) as UIButton;
		}

		// All four tutorials share one prefab and differ only in texture; each is parented, with
		// its blur and close button, to the page it introduces.
		tutorSplash[0] = Instantiate(Resources.Load("select-level/tutorKategori", typeof(exSprite))) as exSprite;
		Texture2D tut = Resources.Load("select-level/category/1 warehouse") as Texture2D;
		tutorSplash[0].GetComponent<Renderer>().material.mainTexture = tut;
		tutorSplash[0].transform.parent = set2.transform;
		blurBG[0].transform.parent 		= set2.transform;
		btnClose[0].transform.parent 	= set2.transform;

		tutorSplash[1] = Instantiate(Resources.Load("select-level/tutorKategori", typeof(exSprite))) as exSprite;
		tut = Resources.Load("select-level/category/2 abandoned warehouse") as Texture2D;
		tutorSplash[1].GetComponent<Renderer>().material.mainTexture = tut;
		tutorSplash[1].transform.parent = set3.transform;
		blurBG[1].transform.parent 		= set3.transform;
		btnClose[1].transform.parent 	= set3.transform;

		tutorSplash[2] = Instantiate(Resources.Load("select-level/tutorKategori", typeof(exSprite))) as exSprite;
		tut = Resources.Load("select-level/category/3 basement") as Texture2D;
		tutorSplash[2].GetComponent<Renderer>().material.mainTexture = tut;
		tutorSplash[2].transform.parent = set4.transform;
		blurBG[2].transform.parent 		= set4.transform;
		btnClose[2].transform.parent 	= set4.transform;

		tutorSplash[3] = Instantiate(Resources.Load("select-level/tutorKategori", typeof(exSprite))) as exSprite;
		tut = Resources.Load("select-level/category/4 the dungeon") as Texture2D;
		tutorSplash[3].GetComponent<Renderer>().material.mainTexture = tut;
		tutorSplash[3].transform.parent = set5.transform;
		blurBG[3].transform.parent 		= set5.transform;
		btnClose[3].transform.parent 	= set5.transform;
		
		// Every tutorial starts at z 800; the checks below move one to z 1000 and hide its blur
		// and close button once UnlockedLevel passes the last box of the page before it, e.g.
		// UnlockedLevel 13 hides set2's tutorial.
		for (int i=0; i<tutorSplash.Length; i++)
			tutorSplash[i].transform.position = new Vector3 (tutorSplash[i].transform.position.x, tutorSplash[i].transform.position.y, 800);

		if (SaveValue.Instance.UnlockedLevel > 12) {
			tutorSplash[0].transform.position = new Vector3 (tutorSplash[0].transform.position.x, tutorSplash[0].transform.position.y, 1000);
			blurBG[0].Hide (true);
			btnClose[0].Hide (true);
		}
		if (SaveValue.Instance.UnlockedLevel > 36) {
			tutorSplash[1].transform.position = new Vector3 (tutorSplash[1].transform.position.x, tutorSplash[1].transform.position.y, 1000);
			blurBG[1].Hide (true);
			btnClose[1].Hide (true);
		}
		if (SaveValue.Instance.UnlockedLevel > 60) {
			tutorSplash[2].transform.position = new Vector3 (tutorSplash[2].transform.position.x, tutorSplash[2].transform.position.y, 1000);
			blurBG[2].Hide (true);
			btnClose[2].Hide (true);
		}
		if (SaveValue.Instance.UnlockedLevel > 80) {
			tutorSplash[3].transform.position = new Vector3 (tutorSplash[3].transform.position.x, tutorSplash[3].transform.position.y, 1000);
			blurBG[3].Hide (true);
			btnClose[3].Hide (true);
		}
		
		back = Instantiate (Resources.Load ("select-level/back", typeof(UIButtonMaxi)), new Vector3 (-400, 300, 800),  Quaternion.identity) as UIButtonMaxi;
		prev = Instantiate (Resources.Load ("select-level/prev", typeof(UIButtonMaxi)), new Vector3 (-450, 0, 800),  Quaternion.identity) as UIButtonMaxi;		
		prev.SetValueChangedDelegate (klikPrev);
		next = Instantiate (Resources.Load ("select-level/next", typeof(UIButtonMaxi)), new Vector3 (450, 0, 800),  Quaternion.identity) as UIButtonMaxi;
		next.SetValueChangedDelegate (klikNext);

		// Layout cursor for the next box, starting at (-270, 200) and advanced at the end of each
		// iteration.
		float cwidth = -270;
		float cheight = 200;
		maxBox = 100;
		for (int i=0; i<maxBox; i++)
		{
			boxLevel[i] = Instantiate (Resources.Load ("select-level/boxLevel", typeof(UIButtonMaxi)), new Vector3 (cwidth, cheight, 1000),  Quaternion.identity) as UIButtonMaxi;

			// Frames: unlocked and SudahMain[i] gives 1, unlocked otherwise gives 2, locked in
			// demo mode at or beyond MaxFreeLevel gives 3, and any other box keeps the prefab's
			// default frame. Only unlocked boxes get a number overlay, set to frame i.
			if(i < SaveValue.Instance.UnlockedLevel)
			{
				if (SaveValue.Instance.SudahMain [i]) {
					boxLevel[i].gotoAndStop (1);
				} else {
					boxLevel[i].gotoAndStop (2);
				}

				tmpObj = Instantiate (Resources.Load ("select-level/num", typeof(UIButtonMaxi)), new Vector3 (cwidth, cheight, 990),  Quaternion.identity) as UIButtonMaxi;
				num.Add (tmpObj);
				num [num.Count - 1].gotoAndStop (i);
				num [num.Count - 1].transform.parent = boxLevel[i].transform;
			}
			else if (SaveValue.Instance.IN_DEMO && i>= GlobalInstance.Instance.MaxFreeLevel)
			{
				boxLevel[i].gotoAndStop (3);
			}

			// Outside demo mode, with UnlockedLevel equal to MaxFreeLevel and the previous box
			// played, the box at MaxFreeLevel is opened here. Example: MaxFreeLevel 12,
			// UnlockedLevel 12 and SudahMain[11] true give box 12 frame 2 and number frame 12, and
			// UnlockedLevel becomes 13, which the rest of this loop then sees.
			if(i == GlobalInstance.Instance.MaxFreeLevel && SaveValue.Instance.UnlockedLevel == GlobalInstance.Instance.MaxFreeLevel && SaveValue.Instance.SudahMain[i-1] == true && SaveValue.Instance.IN_DEMO == false)
			{
				boxLevel[i].gotoAndStop (2);
				
				tmpObj = Instantiate (Resources.Load ("select-level/num", typeof(UIButtonMaxi)), new Vector3 (cwidth, cheight, 990),  Quaternion.identity) as UIButtonMaxi;
				num.Add (tmpObj);
				num [num.Count - 1].gotoAndStop (i);
				num [num.Count - 1].transform.parent = boxLevel[i].transform;
				SaveValue.Instance.UnlockedLevel++;
			}

			// Played levels get a star overlay on frame Star[i]-1; a star count of 0 hides it.
			if (SaveValue.Instance.SudahMain [i]) {
				tmpObj = Instantiate (Resources.Load ("select-level/star", typeof(UIButtonMaxi)), new Vector3 (cwidth, cheight, 990),  Quaternion.identity) as UIButtonMaxi;
				star.Add (tmpObj);
				if(SaveValue.Instance.Star[i] > 0)
				{
					star [star.Count - 1].gotoAndStop (SaveValue.Instance.Star[i]-1);
					
				}
				else{
					star[star.Count-1].Hide(true);
				}
				star [star.Count - 1].transform.parent = boxLevel[i].transform;
			}

			if(i<12)
			{
				// Page one is a grid of 3 columns at x -270, 0 and 270 with rows 160 apart; after
				// box 11 the cursor moves to -300 for page two's first column.
				if ((i+1)%3 == 0)
				{
					cwidth = -270;
					if ((i+1) == 12)
						cwidth = -300;
					cheight -= 160;
				}
				else {
					cwidth += 270;
				}
			}

			else if(i<36)
			{
				// Page two: 5 columns from -300 in steps of 150 with rows 120 apart, wrapping
				// after boxes 16, 21, 26 and 31. After box 31 the last row starts at -225 and
				// holds four boxes (-225, -75, 75, 225); box 35 resets the cursor to -300.
				if ((i-12+1)%5 == 0)
				{
					if((i+1) == 32)
					{
						cwidth = -225;
					}
					else
					{
						cwidth = -300;
					}
					cheight -= 120;
				}
				else {
					cwidth +=150;
					if((i+1) == 36)
						cwidth = -300;
				}
			}

			else if(i<60)
			{
				// Page three repeats page two's layout: wraps after boxes 40, 45, 50 and 55, and
				// its last row (56 to 59) starts at -225.
				if (i%5 == 0)
				{
					if((i+1) == 56)
					{
						cwidth = -225;
					}
					else
					{
						cwidth = -300;
					}
					cheight -= 120;
				}
				else {
					cwidth +=150;
					if((i+1) == 60)
						cwidth = -300;
				}
			}
			
			else 
			{
				// Pages four and five: 4 columns at -300, -100, 100 and 300, wrapping after every
				// box whose number i+1 is a multiple of 4, which gives five rows per page.
				if ((i+1)%4 == 0 && i > 0)
				{
					cwidth = -300;
					cheight -= 120;
				}
				else {
					cwidth += 200;
				}
			}

			// After each page's last box, the row height returns to the top for the next page.
			if((i+1) == 12 || (i+1) == 36 || (i+1) == 60 || (i+1) == 80)
				cheight = 200;

			if(i >= 80)
				boxLevel[i].transform.parent = set5.transform;
			else if(i>= 60)
				boxLevel[i].transform.parent = set4.transform;
			else if(i>= 36)
				boxLevel[i].transform.parent = set3.transform;
			else if(i>= 12)
				boxLevel[i].transform.parent = set2.transform;
			else if(i >= 0)
				boxLevel[i].transform.parent = set1.transform;
		}
		// Only the first and last ranges act: a LastLevelPlay over 80 hides next, and one from 0
		// to 12 hides prev.
		if(SaveValue.Instance.LastLevelPlay>80)
		{
			next.Hide(true);
		}
		else if(SaveValue.Instance.LastLevelPlay>60)
		{
		}
		else if(SaveValue.Instance.LastLevelPlay>36)
		{
			
		}
		else if (SaveValue.Instance.LastLevelPlay>12)
		{
			
		}
		else if (SaveValue.Instance.LastLevelPlay>=0)
		{
			prev.Hide(true);
		}

		// Pages are placed 1024 apart, matching widthSet; set1 keeps its prefab position.
		set2.transform.position = new Vector3 (1024, 0, 900);
		set3.transform.position = new Vector3 (2048, 0, 900);
		set4.transform.position = new Vector3 (3072, 0, 900);
		set5.transform.position = new Vector3 (4096, 0, 900);
		
		set5.transform.parent = set4.transform.parent = set3.transform.parent = set2.transform.parent = set1.transform.parent = parentSet.transform;

		// The starting page comes from LastLevelPlay; e.g. 40 gives -2048, showing set3, which
		// holds boxes 36 to 59. A value outside 0 to 100 matches no branch, and parentSet stays
		// where it was.
		if(SaveValue.Instance.LastLevelPlay<=12)
			parentSet.transform.position = new Vector3 (0, 0, 0);
		else if(SaveValue.Instance.LastLevelPlay<=36)
			parentSet.transform.position = new Vector3 (-1024, 0, 0);
		else if(SaveValue.Instance.LastLevelPlay<=60)
			parentSet.transform.position = new Vector3 (-2048, 0, 0);
		else if(SaveValue.Instance.LastLevelPlay<=80)
			parentSet.transform.position = new Vector3 (-3072, 0, 0);
		else if(SaveValue.Instance.LastLevelPlay<=100)
			parentSet.transform.position = new Vector3 (-4096, 0, 0);

		if (this != null)
			StartCoroutine (delayReady ());
	}
	
	/// <summary>
	/// First of three coroutines, each one frame later than the last: box depth, then the back
	/// handler, then the box and close handlers.
	/// </summary>
	IEnumerator delayReady () {
		yield return new WaitForEndOfFrame ();
		for (int i=0; i<maxBox; i++)
			boxLevel[i].transform.position = new Vector3 (boxLevel[i].transform.position.x, boxLevel[i].transform.position.y, 870);
		StartCoroutine (delayDelegate ());
	}

	IEnumerator delayDelegate (){
		yield return new WaitForEndOfFrame ();
		back.SetValueChangedDelegate (klikBack);

		StartCoroutine (delaySetDelegate ());
	}

	IEnumerator delaySetDelegate () {
		yield return new WaitForEndOfFrame ();
		
		for (int i=0; i<maxBox; i++)
		{
			// Boxes on frame 1 or 2 open their level and frame 3 opens the promotion; boxes still
			// on the default frame get no handler.
			if(boxLevel[i].GetCurrentFrame() == 1 || boxLevel[i].GetCurrentFrame() == 2)
			{
				boxLevel[i].SetValueChangedDelegateMaxi (changeLevel, i);
			}
			else if(boxLevel[i].GetCurrentFrame() == 3)
			{
				boxLevel[i].SetValueChangedDelegateMaxi (showPromotion, i);
			}			
		}

		for (int i=0; i<4; i++)
			if (btnClose [i] != null)
				btnClose [i].SetValueChangedDelegate ( closeTutor );
	}

	/// <summary>
	/// The tapped button is matched by reference against btnClose, and the same index hides that
	/// tutorial's blur and moves its splash to z 1000.
	/// </summary>
	void closeTutor (IUIObject obj) {
		
		if(SaveValue.Instance.SOUND)
		{
			GlobalInstance.Instance.KLIKBUTTON.Play();
		}
		for (int i=0; i<btnClose.Length; i++) {
			if ((object)btnClose[i] == (object)obj) {
				btnClose[i].SetControlState( UIButton.CONTROL_STATE.NORMAL);
				btnClose[i].Hide (true);
				blurBG[i].Hide (true);
				tutorSplash[i].transform.position = new Vector3 (tutorSplash[i].transform.position.x, tutorSplash[i].transform.position.y, 1000);
				idxTutor = i;
				break;
			}
		}
	}
	
	/// <summary>
	/// Called from setDelegate after a page change, so a closed tutorial comes back on the next
	/// page turn unless it was hidden at load.
	/// </summary>
	void setTutorBack () {
		if (idxTutor != -1) {
			btnClose[idxTutor].Hide (false);
			blurBG[idxTutor].Hide (false);
			tutorSplash[idxTutor].transform.position = new Vector3 (tutorSplash[idxTutor].transform.position.x, tutorSplash[idxTutor].transform.position.y, 800);
		}
	}

	void changeLevel (IObjMaxi obj, int data) {
		// Taps count only when parentSet is at rest, so the release at the end of a drag does not
		// open a level.
		if (Mathf.Round (lastParentPos.x) == Mathf.Round (parentSet.transform.position.x)) {
			blhKlik = false;

			// Stops the pending delegate-wiring coroutines before the scene changes.
			StopAllCoroutines ();

			if(SaveValue.Instance.SOUND)
			{
				GlobalInstance.Instance.KLIKBUTTON.Play();
			}

			GlobalInstance.Instance.LEVELSELECTED = data+1;
			GlobalInstance.Instance.SCENEBEFORE = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
			GlobalInstance.Instance.ChangeScene("PushTheBox - Game");
		}
	}

	void showPromotion (IObjMaxi obj, int data) {
		// Same at-rest guard as changeLevel; blhKlik stays false until clearObj, so dragging is
		// blocked while the promotion is open.
		if (Mathf.Round (lastParentPos.x) == Mathf.Round (parentSet.transform.position.x)) {
			blhKlik = false;

			StopAllCoroutines ();

			if(SaveValue.Instance.SOUND)
			{
				GlobalInstance.Instance.KLIKBUTTON.Play();
			}

			createObj();
		}
	}

	void createObj(){
		// The blur gets its skipPromotion handler a frame later, through
		// delaySetPromotionDelegate.
		blur = Instantiate (Resources.Load ("option/blur", typeof(UIButtonMaxi)), new Vector3 ( 0f, 0f, 400f),  Quaternion.identity) as UIButtonMaxi;
		blur.transform.localScale = new Vector3 (1, 1, 1);

		Promotion = Instantiate (Resources.Load ("other/buyFullVersion", typeof(exSprite))) as exSprite;

		buyInApp = Instantiate (Resources.Load ("other/buyInApp", typeof(UIButton))) as UIButton;
		buyInApp.SetValueChangedDelegate (ClickBuyInApp);

		if(this != null)
			StartCoroutine (delaySetPromotionDelegate ());

		// The watch-video button appears only when UnlockedLevel is at least MaxFreeLevel.
		if(SaveValue.Instance.UnlockedLevel >= GlobalInstance.Instance.MaxFreeLevel)
		{
			watchVideoButton = Instantiate (Resources.Load("other/watchVideo", typeof(UIButton))) as UIButton;
			watchVideoButton.SetValueChangedDelegate (WatchVideo);
		}
	}

	IEnumerator delaySetPromotionDelegate (){
		yield return new WaitForEndOfFrame ();
		blur.SetValueChangedDelegate (skipPromotion);
	}

	/// <summary>
	/// Destroys whichever promotion pieces exist and unlocks input again; CloseNotif also calls it.
	/// </summary>
	public void clearObj(){
		if (Promotion != null)
			Destroy (Promotion.gameObject);

		if (buyInApp != null)
			Destroy (buyInApp.gameObject);
		
		if (blur != null)
			Destroy (blur.gameObject);

		blhKlik = true;

		if(watchVideoButton != null)
			Destroy (watchVideoButton.gameObject);
	}
	
	void skipPromotion (IUIObject obj) {
		clearObj ();
	}

	void klikBack (IUIObject obj) {
		if(SaveValue.Instance.SOUND)
		{
			GlobalInstance.Instance.KLIKBUTTON.Play();
		}

		// The handler is removed first so repeated taps cannot queue more scene changes; the scene
		// loads only when the button animation ends.
		back.SetValueChangedDelegate( null);
		back.SetAnimCompleteDelegate (delayBack);
		back.playAnimCode (0); 
	}
	
	void delayBack (SpriteBase spr) {
		GlobalInstance.Instance.SCENEBEFORE = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		GlobalInstance.Instance.ChangeScene("Main - Screen");

	}

	void klikPrev (IUIObject obj) {
		if(SaveValue.Instance.SOUND)
		{
			GlobalInstance.Instance.KLIKBUTTON.Play();
		}

		prev.playAnimCode (0); 

		// Prev moves the content right, toward the lower-numbered page.
		MoveToRight ();
	}

	void klikNext (IUIObject obj) {
		if(SaveValue.Instance.SOUND)
		{
			GlobalInstance.Instance.KLIKBUTTON.Play();
		}

		next.playAnimCode (0);

		// Next moves the content left, toward the higher-numbered page.
		MoveToLeft ();
	}

	/// <summary>
	/// moveLeft forces changePage to turn the page; box handlers for unlocked levels are removed
	/// until setDelegate restores them at the animation's end.
	/// </summary>
	void MoveToLeft () {
		moveLeft = true;
		changePage ();

		for (int i=0; i<maxBox; i++)
		{
			if(i < SaveValue.Instance.UnlockedLevel)
			{
				boxLevel[i].RemoveValueChangedDelegateMaxi ();
			}
		}
	}

	void MoveToRight () {
		moveRight = true;
		changePage ();
		

		for (int i=0; i<maxBox; i++)
		{
			if(i < SaveValue.Instance.UnlockedLevel)
			{
				boxLevel[i].RemoveValueChangedDelegateMaxi ();
			}
		}		
	}

	void changePage () {
		if (blhKlik) {
			selisih = Mathf.Abs (Camera.main.ScreenToWorldPoint (Input.mousePosition).x - inputPos.x);
			// Speed is distance per second since lastTouchTime; a release above 3000 counts as a
			// flick even under the 150-unit threshold.
			speed = selisih / (Time.realtimeSinceStartup - lastTouchTime);
			sec = Mathf.Abs(parentSet.transform.position.x - lastParentPos.x) / 1000f;

			// Example: resting at -1024 and released at -1200, the offset -176 is below -150, so
			// the target is -2048 and sec is 848/1500, about 0.57 seconds. On the last page the
			// target stays at the rest position, with sec as distance/1000.
			if ((parentSet.transform.position.x - lastParentPos.x) < - 150f || (speed > 3000 && parentSet.transform.position.x - lastParentPos.x < 0) || moveLeft) {
				if (Mathf.Abs(Mathf.Round (lastParentPos.x)) == largestSet * widthSet) {
					AnimatePosition.Do (parentSet.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(lastParentPos.x , 0, 0), EZAnimation.spring, 
					                    sec, 0, null, setDelegate );
				}
				else {
					sec = Mathf.Abs(parentSet.transform.position.x - (lastParentPos.x - widthSet)) / 1500f;
					AnimatePosition.Do (parentSet.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(lastParentPos.x - widthSet , 0, 0), EZAnimation.spring, 
					                    sec, 0, null, setDelegate );
				}
				
				// Reaching the last page hides next; any other left turn shows prev.
				if (Mathf.Abs (Mathf.Round (lastParentPos.x)) + widthSet == largestSet * widthSet) {
					next.Hide (true);
				} 
				else {
					prev.Hide (false);
				}
			} 
			
			else if ((parentSet.transform.position.x - lastParentPos.x) > 150f || (speed > 3000 && parentSet.transform.position.x - lastParentPos.x > 0) || moveRight) {
				// Mirror of the left branch: on page 0 the content springs back, otherwise it
				// moves one page to the right.
				if (Mathf.Abs(Mathf.Round (lastParentPos.x)) == smallestSet * widthSet) {
					AnimatePosition.Do (parentSet.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(lastParentPos.x , 0, 0), EZAnimation.spring, 
					                    sec, 0, null, setDelegate );
				}
				else {
					sec = Mathf.Abs(parentSet.transform.position.x - (lastParentPos.x + widthSet)) / 1500f;
					AnimatePosition.Do (parentSet.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(lastParentPos.x + widthSet, 0, 0), EZAnimation.spring, 
					                    sec, 0, null, setDelegate );
				}
	
				if (Mathf.Abs(Mathf.Round (lastParentPos.x)) - widthSet == smallestSet * widthSet) {
					prev.Hide (true);
				} 
				else {
					next.Hide (false);
				}
			}
			
			else {
				// A short, slow drag springs back with elasticOut; e.g. a 100-unit drag gives sec
				// 0.1.
				AnimatePosition.Do (parentSet.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(lastParentPos.x , 0, 0), EZAnimation.elasticOut, 
				                    sec, 0, null, setDelegate );
			}

			// sec is 0 when parentSet never left its rest position, such as a plain tap, so
			// setDelegate skips the tutorial check.
			if (sec == 0) {
				notMoving = true;
			}
			else {
				notMoving = false;
			}
			// Input and the prev/next handlers stay off until setDelegate runs at the animation's
			// end.
			blhKlik = false;
			prev.RemoveValueChangedDelegate (klikPrev);
			next.RemoveValueChangedDelegate (klikNext);
			first = true;
		}
	}

	/// <summary>
	/// Animation end callback; the this != null check skips all work if the component was destroyed
	/// during the animation.
	/// </summary>
	void setDelegate (EZAnimation anim) {
		if (this != null) {
			if (!notMoving)
			{
				// A tutorial is shown again only when the page actually changed.
				if (Mathf.Round (lastParentPos.x) != Mathf.Round (parentSet.transform.position.x))
				{
					setTutorBack ();
				}
			}
			lastParentPos = parentSet.transform.position;
			prev.SetValueChangedDelegate (klikPrev);
			next.SetValueChangedDelegate (klikNext);
			for (int i=0; i<maxBox; i++)
			{
				if(i < SaveValue.Instance.UnlockedLevel)
				{
					// Only unlocked boxes are given back a handler, always changeLevel, even those
					// that opened the promotion at load.
					boxLevel[i].SetValueChangedDelegateMaxi (changeLevel, i);
				}
			}
			first = true;
			blhKlik = true;
			moveLeft = false;
			moveRight = false;
		}
	}

	//----SCRIPT ADCOLONY
	void WatchVideo(IUIObject obj){
		// Handler for the button createObj adds; this class does nothing with the ad's outcome.
		if(SaveValue.Instance.SOUND)
		{
			GlobalInstance.Instance.KLIKBUTTON.Play();
		}

		AdColonyAds.Instance.PlayAd();
	}

	public void ShowNotifReward ()
	{
		// The notification reuses the tutorial prefab and the close-button prefab, placed under
		// notifPos, with a half-alpha blur at z 305.
		notifReward = Instantiate(Resources.Load("select-level/tutorKategori", typeof(exSprite))) as exSprite;
		notifReward.transform.parent = notifPos.transform;
		notifReward.transform.localPosition = new Vector3 (0, 0, -4);

		btnCloseReward = Instantiate(Resources.Load("select-level/btnClose", typeof(UIButton))) as UIButton;
		btnCloseReward.transform.parent = notifPos.transform;
		btnCloseReward.transform.localPosition = new Vector3 (276, -162, -5);
		
		btnCloseReward.SetValueChangedDelegate (CloseNotif);
		
		blurBGNotif = Instantiate(Resources.Load("option/blur", typeof(UIButtonMaxi)), new Vector3 ( 0, 0, 305),  Quaternion.identity) as UIButtonMaxi;
		FadeSprite.Do (blurBGNotif, EZAnimation.ANIM_MODE.To, new Color (1, 1, 1, 0.5f), EZAnimation.linear, 0, 0, null, null);

		// The "hapus" tag lets CloseNotif sweep these objects along with any others tagged the
		// same way in the scene.
		notifReward.gameObject.tag = "hapus";
		btnCloseReward.gameObject.tag = "hapus";
		blurBGNotif.gameObject.tag = "hapus";
	}

	void CloseNotif(IUIObject obj)
	{
		if(SaveValue.Instance.SOUND)
		{
			GlobalInstance.Instance.KLIKBUTTON.Play();
		}

		// The box is refreshed before the overlays are removed; clearObj then also closes any open
		// promotion and restores blhKlik.
		RefreshLevelButton();
		btnCloseReward.SetControlState( UIButton.CONTROL_STATE.NORMAL);
		Destroy (btnCloseReward.gameObject);
		Destroy (blurBGNotif.gameObject);
		Destroy (notifReward.gameObject);
		clearObj();
		GameObject[] toDestroy = GameObject.FindGameObjectsWithTag("hapus");
		foreach (GameObject go in toDestroy)
		{
			Destroy(go.gameObject);
		}

	}

	void ClickBuyInApp (IUIObject obj)
	{
		if(SaveValue.Instance.SOUND)
		{
			GlobalInstance.Instance.KLIKBUTTON.Play();
		}
		
		InAppMaxi.Instance.BuyPremiumProduct();
	}

	public void RefreshLevelButton()
	{
		// UnlockedLevel serves as the index of the first locked box; e.g. 12 gives box 12 (level
		// 13) frame 2 and number frame 12. The box gets its changeLevel handler only when
		// setDelegate next runs and its index is below UnlockedLevel.
		boxLevel[SaveValue.Instance.UnlockedLevel].gotoAndStop (2);
		tmpObj = Instantiate (Resources.Load ("select-level/num", typeof(UIButtonMaxi)), new Vector3 (-270, 200, 990),  Quaternion.identity) as UIButtonMaxi;
		num.Add (tmpObj);
		num [num.Count - 1].gotoAndStop (SaveValue.Instance.UnlockedLevel);
		num [num.Count - 1].transform.parent = boxLevel[SaveValue.Instance.UnlockedLevel].transform;
		// The number is created at a fixed world position and then zeroed locally, which centres
		// it on its box.
		num [num.Count - 1].transform.localPosition = Vector3.zero;
		// UnlockedLevel is replaced by gameDataSaveLoad._DataLevel.dataAllLevel.unlocked, not
		// incremented.
		SaveValue.Instance.UnlockedLevel = gameDataSaveLoad._DataLevel.dataAllLevel.unlocked;
	}

}
