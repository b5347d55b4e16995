using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public partial class Main_Script : MonoBehaviour {
	public Sound_Script SC;
	public Camera cam, UIcam;
	public GameObject[,] mapObj;
	public GameObject wolfSelected;
	public UIButtonMaxi playGame, stopGame, clearGame, saveBut, doorBut, prevLevel, nextLevel, nowLevel, rotate, patrolBut, yesButton, noButton, blur1, blur2, switchBG, BGprev, BGnext, wallBig, wallSmall, oriWolf, chaser, check, door, swine, menuBut, refreshBut, zoomBut;
	public UIButtonMaxi doorLever, laserLever, instructionObj;
	public UIButtonMaxi[,] emptyObj, secEmptyObj;
	public List<SpriteText> teks;
	public AudioSource BGM_Game, Enemy_Alert;
	public AnimatePosition animSwine;
	public AnimateScale scaleSwine;
	public AnimateRotation rotateSwine;
	public List<LineRenderer> rendererLine;

	public int[,] map, saveMap;
	public float xLatarNow, yLatarNow, xLimitLatar, yLimitLatar;
	public int level, gameMode, p, l, di, dj, getKolom, getBaris, tmp, idx, idxJalur, koorSwineX, koorSwineY, koorPintuX, koorPintuY, doorLeverX, doorLeverY, countMove;
	public List<int> curFrameLine = new List<int>();
	public bool onLevelEditor, startPlay, isZooming, blhKlik, blhGerak, dragJalur, stopcek, push, dead, next, cekBerhasil, lose, detecting, modeRotate, modePatroli, foundFire, foundThorn, wrong, wrongWay, blhDorong, blew, invisibleSwine, isStopped;
	public bool keyPress, laserOn, justOn, caughtUp;
	public string arrow, arahSwine;
	public List<UIButtonMaxi> jalur, trappedSwine, fire, duri, wolfInGame, fanInGame, springInGame, portalInGame, escalatorInGame, laserInGame, scoutInGame, wallInGame, holeInGame;

	public List<UIButtonMaxi> star;
	public List<UIButtonMaxi> editorLine;
	public List<PackedSprite> myLine;
	private GameObject saveObj;
	private GameObject getBox, tmpWallH, tmpWallV;
	private exSprite latarBG, latarBata, addLeft, addRight, ending;
	private int laserLeverX;
	private int laserLeverY;
	private int releasedSwine;

	private int idxItem, idxShadow, getTipeItem, getIdxItem, getIdxStar1, getIdxStar2, getType;
	private UIButtonMaxi[] starCleared = new UIButtonMaxi[3];
	private UIButtonMaxi [] item = new UIButtonMaxi[100], itemShadow = new UIButtonMaxi[100];
	private bool flagLine;
	private Vector3 awalDrag, akhirDrag, lastSavePos;

	private bool ketemu, blhMove, moveSwine, moveDoor, moveDoorLever, moveLaserLever, isBlowing, isMoving, doorClosed, klikPlay, onClear, outArea, rotateLine, onFan, newHighScore;
	private bool holdEnemyAlert;
	private int idxSwineXBef, idxSwineYBef, saveIdxPortal, xMoveObj, yMoveObj, idxWall, myScore, setRotateOut, idxWrong;
	private bool onPlay;
	private int idxFrame;

	private PackedSprite newLine;

	private SpriteText scoreTeks, numLevelNow, scoreText, bestScoreText, textLevel;
	private string cekArahSwine, tempArahSwine, arahkePintu, getArahGerak, arahEscalator, arahDoorLever, arahLaserLever, tmpTeks;

	private UIButton buyInApp;
	private UIButtonMaxi getMoveObj, tempLine, loseText, clearedText, achievementText, highScore;
	private UIButtonMaxi newAch, replayBut, buttonMenu, nextBut, selectLevelBut, skipLevelBut, continueBut;
	private UIButtonMaxi objNull;

	//for dragging
	private float dx,dy;
	private float saveCamX, saveCamY;

	//for slider zooming
	private float xKecil = 383, yKecil = 257;
	private float xBesar = 576, yBesar = 450;
	private float limitXKecil = 385, limitYKecil = -255;
	private float limitXBesar = 576, limitYBesar = -446;

	//for swipe detection
	private float startTime, endTime, reference;
	private float jarak_toleransi = 0.128f;

	private int idxLevel;
    private int jenisLatar = 1;
	private string namaLatarLantai, namaLatarDinding;
	
	private GameObject IAPObj;

    private bool zoomWithKeyDown;
    private bool isEndBlur;

    private void OnEnable()
    {
        unlock = SaveValue.Instance.UnlockedLevel + 1;
        if(SaveValue.Instance.IN_DEMO && GlobalInstance.Instance.AdMobAvailable) {
            Singletone<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_closed", DismissInterstitialAd);
        }
    }
    private void OnDisable()
    {
        if(SaveValue.Instance.IN_DEMO && GlobalInstance.Instance.AdMobAvailable) {
            Singletone<AndroidAdMobController>.instance.removeEventListener("on_interstitial_ad_closed", DismissInterstitialAd);
        }
    }
    private int unlock;

    private void DismissInterstitialAd()
    {
        Singletone<AndroidAdMobController>.instance.LoadInterstitialAd();
        if (level > GlobalInstance.Instance.MaxFreeLevel) {
            GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene().name;
            GlobalInstance.Instance.ChangeScene("InLevelSelect");
        } else {
            loadGame();
        }
    }

    private UIButton watchVideoButton;

    private bool isJumpOver;

    public bool isTransporting;

    private void Start() {
    	if (SceneManager.GetActiveScene ().name == "PushTheBox - Game") {
    		if (gameSaveLoad.soalStr == string.Empty) {
	            gameSaveLoad.FILENAME = "SoalPTBdb(Full Version).txt";
	            gameSaveLoad.soalStr = Resources.Load("Soal/SoalPTBdb(Full Version)").ToString();
	        }
    		addLeft = GameObject.Find("addLeft").GetComponent<exSprite>();
			addRight = GameObject.Find("addRight").GetComponent<exSprite>();	
    	}
    	else if (SceneManager.GetActiveScene ().name == "PushTheBox - LevelEditor") {
    		door.SetValueChangedDelegate (klikDoor);
    		doorLever.SetValueChangedDelegate (klikDoorLever);
    		laserLever.SetValueChangedDelegate (klikLaserLever);	
    		playGame.SetValueChangedDelegate (gamePlay);
			clearGame.SetValueChangedDelegate (gameClear);
			saveBut.SetValueChangedDelegate (saveGame);
			prevLevel.SetValueChangedDelegate (levelBefore);
			nextLevel.SetValueChangedDelegate (levelAfter);
			rotate.SetValueChangedDelegate (rotateItem);
			patrolBut.SetValueChangedDelegate (setPatrol);
			doorBut.SetValueChangedDelegate (changeDoor);
			switchBG.SetValueChangedDelegate (changeBG);
			BGprev.SetValueChangedDelegate (BGPrevGenre);
			BGnext.SetValueChangedDelegate (BGNextGenre);
			yesButton.SetValueChangedDelegate (yesKlik);
			noButton.SetValueChangedDelegate (noKlik);

			SaveValue.Instance.UnlockedLevel = 100;
    	}

		if(BGM_Game == null && GameObject.Find("BGM-Game(Clone)") == null) {
			BGM_Game = Instantiate (Resources.Load("InGame/BGM-Game", typeof(AudioSource)), new Vector3 (0,0,0), Quaternion.identity) as AudioSource;
			BGM_Game.Play ();
			BGM_Game.volume = 0;
		}

		if(SaveValue.Instance.MUSIC){
			GameObject.Find ("BGM-Main(Clone)").GetComponent<AudioSource> ().Stop ();
			Enemy_Alert = Instantiate (Resources.Load("InGame/Enemy-Alert", typeof(AudioSource)), new Vector3 (0,0,0), Quaternion.identity) as AudioSource;
			Enemy_Alert.volume = 0;

			if(BGM_Game != null){
				FadeAudio.Do (BGM_Game, EZAnimation.ANIM_MODE.To, SaveValue.Instance.MusicVolume/2, EZAnimation.linear, 2, 0, null, null);
				DontDestroyOnLoad (BGM_Game);
			}
		}

		if(BGM_Game == null && GameObject.Find("BGM-Game(Clone)") != null){
			BGM_Game = GameObject.Find("BGM-Game(Clone)").GetComponent<AudioSource>();
			if (BGM_Game.volume == 0) {
				FadeAudio.Do (BGM_Game, EZAnimation.ANIM_MODE.To, SaveValue.Instance.MusicVolume/2, EZAnimation.linear, 2, 0, null, null);	
			}	
		}
		
		gameSaveLoad._DataSoal = null;
		idxItem = 0; idxShadow = 0;
		gameMode = 1; isStopped = true; klikPlay = false;
		detecting = true; doorClosed = false; keyPress = false;
		if (SceneManager.GetActiveScene ().name == "PushTheBox - Game") {
			startPlay = true;
            level = GlobalInstance.Instance.LEVELSELECTED;
		}
		else if (SceneManager.GetActiveScene ().name == "PushTheBox - LevelEditor") {
			level = 1;
		}

		textLevel = Instantiate (Resources.Load("other/text40", typeof(SpriteText)), new Vector3 (-460, 355, 700), Quaternion.identity) as SpriteText;
		textLevel.Text = "Level ";
		textLevel.SetCharacterSize (40);
		textLevel.gameObject.layer = 8;

		numLevelNow = Instantiate (Resources.Load("other/text40", typeof(SpriteText)), new Vector3 (-355, 355, 700), Quaternion.identity) as SpriteText;
		numLevelNow.SetCharacterSize (40);
		numLevelNow.gameObject.layer = 8;

		prepare();
		loadGame();

		refreshBut.SetValueChangedDelegate (klikRefresh);
		menuBut.SetValueChangedDelegate (klikMenuAtGame);
		zoomBut.SetValueChangedDelegate (klikZooming);
		zoomBut.SetInputDelegate (checkInput);
		swine.SetValueChangedDelegate (klikSwine);
		
		Resources.UnloadUnusedAssets();
	}

	#region CekPlatform
	private bool isPC(){
		#if UNITY_STANDALONE || UNITY_WEBPLAYER || UNITY_EDITOR
		return true;
		#else
		return false;
		#endif
	}
	
	private bool isIOS(){
		#if UNITY_IPHONE
		return true;
		#else
		return false;
		#endif
	}
	
	private bool isAndroid(){
		#if UNITY_ANDROID
		return true;
		#else
		return false;
		#endif
	}

	bool onDown(){
		if(Input.GetMouseButton(0)){
			return true;
		}else{
			return false;
		}
	}
	
	bool onUp(){
		if(Input.GetMouseButtonUp(0)){
			return true;
		}else{
			return false;
		}
	}
	#endregion
}
