/*
 * Builds the achievement screen at runtime from Resources prefabs: a background, a header item, a
 * back button and 25 rows added to scrollList. Each row shows a title and description from judul
 * and keterangan, and shows an unlocked icon frame when the matching SaveValue.ACHIEVEMENT flag is
 * set. Chained coroutines wait one frame before moving the list to z 800 and one more frame before
 * the back button accepts clicks. Back plays its animation and loads "Option - Screen" when it
 * completes.
 */
using UnityEngine;
using System.Collections;

public class achievement_script : MonoBehaviour {

    AnimatePosition objMove;
    public GameObject itemsParent;
    public UIScrollList scrollList;

    /// <summary>
    /// Slot 0 holds the header item; achievement i from judul and keterangan goes in slot i + 1.
    /// </summary>
    private UIListItem[] listItem = new UIListItem[ 26 ];
    private UIButtonMaxi back;
    private string[] judul = new string[ 25 ];
    private string[] keterangan = new string[ 25 ];
    private SpriteText title;
    private Vector3 inputPos;

    // Use this for initialization
    void Start () {

        judul[0] = "Meet Oin - Oink";
        judul[1] = "Save the hostages";
        judul[2] = "Trap the guard";
        judul[3] = "The expert";
		judul[4] = "Invisible Oin - Oink";
		judul[5] = "Best scorer";
        judul[6] = "30 minutes";
        judul[7] = "Clear all level";
        judul[8] = "One drag";
        judul[9] = "Barn";
        judul[10] = "warehouse";
        judul[11] = "Abandoned Warehouse";
        judul[12] = "Basement";
        judul[13] = "The Dungeon";
        judul[14] = "Caught in act";
		judul[15] = "Spike trap";
		judul[16] = "Bacon";
		judul[17] = "Left behind";
		judul[18] = "Teleport";
		judul[19] = "Hide and seek";
        judul[20] = "The camera";
        judul[21] = "Turn off the laser";
		judul[22] = "Treadmill";
		judul[23] = "Bomb box";
        judul[24] = "Push the box";

        keterangan[0] = "Play first level";
        keterangan[1] = "Save all hostages in 5 levels";
        keterangan[2] = "Block 5 guards with box";
        keterangan[3] = "Save all the hostages at all level";
		keterangan[4] = "Pass 5 levels without noticed by the guard";
		keterangan[5] = "Make a Highscore in 5 levels";
        keterangan[6] = "Play the game for 30 minutes";
        keterangan[7] = "Play all level";
        keterangan[8] = "Complete a level with one drag";
        keterangan[9] = "Clear level 1 - 12";
        keterangan[10] = "Clear level 13 - 36";
        keterangan[11] = "Clear level 37 - 60";
        keterangan[12] = "Clear level 61 - 80";
        keterangan[13] = "Clear level 81 - 100";
		keterangan[14] = "Caught by guard 5 times";
		keterangan[15] = "Stuck by spike trap 10 times";
		keterangan[16] = "Burnt by fire 5 times";
		keterangan[17] = "Do not save any prisoners";
		keterangan[18] = "First using teleport";
		keterangan[19] = "Hide in cardbox 20 times";
		keterangan[20] = "Do not caught by the camera in 5 levels";
		keterangan[21] = "Turn off the laser 10 times";
		keterangan[22] = "Walking against the direction on escalator 20 times";
		keterangan[23] = "Blow up 5 bomb box";
		keterangan[24] = "Push 200 wood box";

        getReady();
    }
    
	// Update is called once per frame
	void Update () {
	}

    void getReady() 
    {
        // Opening this screen clears the new-achievement flag.
        if (SaveValue.Instance.GotNewAch) {
            SaveValue.Instance.GotNewAch = false;
        } 

        Instantiate(Resources.Load("Achievement/Ach-BG", typeof(exSprite)));

        //Congratulation
        listItem[ 0 ] = Instantiate( Resources.Load( "Achievement/listItem1", typeof( UIListItem ) ) ) as UIListItem;
        listItem[ 0 ].name = "Achievement" + 0.ToString();
        UIButton[] but0 = listItem[ 0 ].GetComponentsInChildren< UIButton >();
        // The loop starts at 1, so the first UIButton keeps its alpha while the others are set to
        // 0.55 at once (duration 0).
        for ( int i = 1; i < but0.Length; i++ ) {
            FadeSprite.Do( but0[ i ], EZAnimation.ANIM_MODE.To, new Color( 1, 1, 1, 0.55f ), EZAnimation.linear, 0, 0 );
        }
        scrollList.AddItem( listItem[ 0 ] );

        back = Instantiate( Resources.Load( "Achievement/back", typeof( UIButtonMaxi ) ) ) as UIButtonMaxi;

        for ( int i = 0; i < 25; i++ ) 
        {
            listItem[ i + 1 ] = Instantiate( Resources.Load( "Achievement/listItem2", typeof( UIListItem ) ), new Vector3( 0, 0, 1000 ), Quaternion.identity ) as UIListItem;
            listItem[ i + 1 ].name = "Achievement" + ( i + 1 ).ToString();
            UIButtonMaxi[] maxi = listItem[ i + 1 ].GetComponentsInChildren< UIButtonMaxi >();
            // An unlocked achievement shows icon frame i + 1; for example, "The expert" at index 3
            // shows frame 4. A locked one keeps the prefab's current frame.
            if ( SaveValue.Instance.ACHIEVEMENT[ i ] ) {
                maxi[ 0 ].gotoAndStop( i + 1 );
            }

            UIButton[] but = listItem[ i + 1 ].GetComponentsInChildren< UIButton >();
            // The third UIButton alternates between alpha 0.7 on even indices and 0.55 on odd
            // ones, striping the rows.
            if ( i % 2 == 0 ) {
                FadeSprite.Do( but[ 2 ], EZAnimation.ANIM_MODE.To, new Color( 1, 1, 1, 0.7f ), EZAnimation.linear, 0, 0 );
            } else {
                FadeSprite.Do( but[ 2 ], EZAnimation.ANIM_MODE.To, new Color( 1, 1, 1, 0.55f ), EZAnimation.linear, 0, 0 );
            }

            // The code expects the prefab's first SpriteText to be the description, resized to 25,
            // and the second to be the title.
            SpriteText[] text = listItem[ i + 1 ].GetComponentsInChildren< SpriteText >();
            text[ 0 ].SetCharacterSize( 25 );
            text[ 0 ].Text = keterangan[ i ];
            text[ 1 ].Text = judul[ i ];

            scrollList.AddItem( listItem[ i + 1 ] );
        }

        if ( this != null ) {
            StartCoroutine( delayDisplay() );
        }
    }

    IEnumerator delayDisplay() {
        yield return new WaitForEndOfFrame();
        // Runs one frame after the items are added and moves the list to z 800 while keeping its x
        // and y.
        scrollList.transform.position = new Vector3( scrollList.transform.position.x, scrollList.transform.position.y, 800 );
		StartCoroutine( delayDelegate() );
	}

    IEnumerator delayDelegate () {
		yield return new WaitForEndOfFrame();

		// The back button accepts clicks one frame after the list is placed.
		back.SetValueChangedDelegate (klikBack);
	}

	void klikBack (IUIObject obj){
		if (SaveValue.Instance.SOUND) {
    		GlobalInstance.Instance.KLIKBUTTON.Play (); //play sound click
		}

        // Clearing the delegate ignores further clicks while the press animation plays.
        back.SetValueChangedDelegate ( null ); //remove event handler
        back.SetAnimCompleteDelegate( delayBack );
        back.playAnimCode( 0 );
	}

    void delayBack( SpriteBase spr ) {
        // The completion delegate is removed before the scene changes.
        back.SetAnimCompleteDelegate( null );
        GlobalInstance.Instance.SCENEBEFORE = UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name; //simpan scene sebelumnya
        GlobalInstance.Instance.ChangeScene( "Option - Screen" );
    }
}
