/*
 * Places the piece picked by its number at the pointer, handles the end of a blur animation, and
 * starts play from a button. createItem loads a prefab from Resources at the world point under the
 * mouse, puts it under the scene object "allObstacle", and records it in the shared item array and
 * often in a category list such as fire, duri or laserInGame. Box-like pieces also get a shadow
 * child stored in itemShadow. The klikPlay flag set by gamePlay changes what createItem writes to
 * blhMove, and the blur callback sets isEndBlur one frame-end later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public partial class Main_Script : MonoBehaviour
{
	public void createItem(int tipeItem)
	{
		// Set before any branch, so a number with no branch here (20, 0, 23 and up) still ends up
		// in getTipeItem, creates nothing and leaves idxItem unchanged.
		getTipeItem = tipeItem;
		if(tipeItem == 1) //bom+
		{
			// Only x and y of this point are used; each branch picks its own z, which sets the
			// piece's depth: 780 scout, 790 cardboard, 799 wolf, 805 walls, 825 trapped swine, 830
			// boxes and laser, 831 glove, 835 floor pieces.
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			// idxItem is used as the next free slot and must stay below item's length.
			item[idxItem] = Instantiate(Resources.Load("InGame/box_bom+", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 830), Quaternion.identity) as UIButtonMaxi;
			// The shadow sits 65 units right of and 65 units below the box, at z 840 so it stays
			// behind its box.
			itemShadow[idxShadow] = Instantiate(Resources.Load("InGame/box's shadow", typeof(UIButtonMaxi)), new Vector3(temp.x+65, temp.y-65, 840), Quaternion.identity) as UIButtonMaxi;
			// Parenting to the box makes the shadow follow the box when it moves.
			itemShadow[idxShadow].transform.parent = item[idxItem].transform;
			// In mode 2 the shadow shows frame 1; other modes keep the prefab's starting frame.
			if(gameMode == 2)
			{
				itemShadow[idxShadow].gotoAndStop(1);
			}
			// idxShadow advances only for pieces with a shadow, so the two counters drift apart:
			// placing fire and then a wood box puts the box at item slot 1 but its shadow at
			// itemShadow slot 0.
			idxShadow++;
			// GameObject.Find searches the scene by name on every call; it returns null when no
			// active "allObstacle" exists, and reading transform then throws.
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			idxItem++;
		}
		else if(tipeItem == 2) //bom-
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/box_bom-", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 830), Quaternion.identity) as UIButtonMaxi;
			itemShadow[idxShadow] = Instantiate(Resources.Load("InGame/box's shadow", typeof(UIButtonMaxi)), new Vector3(temp.x+65, temp.y-65, 840), Quaternion.identity) as UIButtonMaxi;
			itemShadow[idxShadow].transform.parent = item[idxItem].transform;
			if(gameMode == 2)
			{
				itemShadow[idxShadow].gotoAndStop(1);
			}
			idxShadow++;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			idxItem++;
		}
		else if(tipeItem == 3) //es
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/box_ice", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 830), Quaternion.identity) as UIButtonMaxi;
			itemShadow[idxShadow] = Instantiate(Resources.Load("InGame/box's shadow", typeof(UIButtonMaxi)), new Vector3(temp.x+65, temp.y-65, 840), Quaternion.identity) as UIButtonMaxi;
			itemShadow[idxShadow].transform.parent = item[idxItem].transform;
			if(gameMode == 2)
			{
				itemShadow[idxShadow].gotoAndStop(1);
			}
			idxShadow++;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			idxItem++;
		}
		else if(tipeItem == 4) //api
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/fire", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 835), Quaternion.identity) as UIButtonMaxi;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			// Fire, thorn, hole, spring, portal, escalator, laser, trapped swine, wolf, fan and
			// scout each go into their own list; trap, glove, walls and the plain boxes are kept
			// only in item.
			fire.Add(item[idxItem]);
			idxItem++;
		}
		else if(tipeItem == 5) //trap
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/trap", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 835), Quaternion.identity) as UIButtonMaxi;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			idxItem++;
		}
		else if(tipeItem == 6) //duri
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/thorn", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 835), Quaternion.identity) as UIButtonMaxi;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			duri.Add(item[idxItem]);
			idxItem++;
		}
		else if(tipeItem == 7) //besi
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/box_iron", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 830), Quaternion.identity) as UIButtonMaxi;
			itemShadow[idxShadow] = Instantiate(Resources.Load("InGame/box's shadow", typeof(UIButtonMaxi)), new Vector3(temp.x+65, temp.y-65, 840), Quaternion.identity) as UIButtonMaxi;
			itemShadow[idxShadow].transform.parent = item[idxItem].transform;
			if(gameMode == 2)
			{
				itemShadow[idxShadow].gotoAndStop(1);
			}
			idxShadow++;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			idxItem++;
		}
		else if(tipeItem == 8) //kertas
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/box_cardBoard", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 790), Quaternion.identity) as UIButtonMaxi;
			itemShadow[idxShadow] = Instantiate(Resources.Load("InGame/box's shadow", typeof(UIButtonMaxi)), new Vector3(temp.x+65, temp.y-65, 840), Quaternion.identity) as UIButtonMaxi;
			itemShadow[idxShadow].transform.parent = item[idxItem].transform;
			if(gameMode == 2)
			{
				itemShadow[idxShadow].gotoAndStop(1);
			}
			idxShadow++;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			idxItem++;
		}
		else if(tipeItem == 9) //kayu
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/box_wood", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 830), Quaternion.identity) as UIButtonMaxi;
			itemShadow[idxShadow] = Instantiate(Resources.Load("InGame/box's shadow", typeof(UIButtonMaxi)), new Vector3(temp.x+65, temp.y-65, 840), Quaternion.identity) as UIButtonMaxi;
			itemShadow[idxShadow].transform.parent = item[idxItem].transform;
			if(gameMode == 2)
			{
				itemShadow[idxShadow].gotoAndStop(1);
			}
			idxShadow++;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			idxItem++;
		}
		else if(tipeItem == 10) //hole
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/hole", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 835), Quaternion.identity) as UIButtonMaxi;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			holeInGame.Add(item[idxItem]);
			idxItem++;
		}
		else if(tipeItem == 11) //sarung
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/glove", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 831), Quaternion.identity) as UIButtonMaxi;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			idxItem++;
		}
		else if(tipeItem == 12) //spring
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/spring", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 835), Quaternion.identity) as UIButtonMaxi;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			springInGame.Add(item[idxItem]);
			idxItem++;
		}
		else if(tipeItem == 13) //PORTAL
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/portal", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 835), Quaternion.identity) as UIButtonMaxi;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			portalInGame.Add(item[idxItem]);
			idxItem++;
		}
		else if(tipeItem == 14) //ESCALATOR
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/escalator", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 835), Quaternion.identity) as UIButtonMaxi;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			escalatorInGame.Add(item[idxItem]);
			idxItem++;
		}
		else if(tipeItem == 15) //LASER
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/laser", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 830), Quaternion.identity) as UIButtonMaxi;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			laserInGame.Add(item[idxItem]);

			// Each laser gets one LineRenderer child made at the origin, so in this method
			// laserInGame and rendererLine always grow by one together.
			LineRenderer beam = Instantiate(Resources.Load("InGame/lineRenderer", typeof(LineRenderer)),new Vector3(0, 0, 0), Quaternion.identity) as LineRenderer;
			rendererLine.Add(beam);
			beam.transform.parent = item[idxItem].transform;
			idxItem++;
		}
		else if(tipeItem == 16)//TRAPPED SWINE
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/trappedSwine", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 825), Quaternion.identity) as UIButtonMaxi;
			itemShadow[idxShadow] = Instantiate(Resources.Load("InGame/box's shadow", typeof(UIButtonMaxi)), new Vector3(temp.x+65, temp.y-65, 840), Quaternion.identity) as UIButtonMaxi;
			itemShadow[idxShadow].transform.parent = item[idxItem].transform;
			if(gameMode == 2)
			{
				itemShadow[idxShadow].gotoAndStop(1);
			}

			// The star is parented to the trapped swine at z 1000 and stored in star, so star
			// gains one entry for each trapped swine placed here.
			UIButtonMaxi tempStar = Instantiate(Resources.Load("InGame/star", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 1000), Quaternion.identity) as UIButtonMaxi;
			tempStar.transform.parent = item[idxItem].transform;
			star.Add(tempStar);

			idxShadow++;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			trappedSwine.Add(item[idxItem]);
			idxItem++;
		}
		else if(tipeItem == 17) //wolf
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/wolf", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 799), Quaternion.identity) as UIButtonMaxi;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			wolfInGame.Add(item[idxItem]);

			// The wolf prefab's hierarchy, its root included, must hold at least three
			// BoxColliders or the indexing below throws.
			BoxCollider[] wolfColliders = wolfInGame[wolfInGame.Count-1].gameObject.GetComponentsInChildren<BoxCollider>();
			// The first three colliders found are turned off as soon as the wolf is placed.
			wolfColliders[0].GetComponent<Collider>().enabled = false;
			wolfColliders[1].GetComponent<Collider>().enabled = false;
			wolfColliders[2].GetComponent<Collider>().enabled = false;

			if(gameMode == 2)
			{
				// GetComponentsInChildren puts the root UIButtonMaxi first, so index 1 is the
				// first such component below it; the wolf must have at least two.
				UIButtonMaxi[] wolfButtons = wolfInGame[wolfInGame.Count-1].gameObject.GetComponentsInChildren<UIButtonMaxi>();
				wolfButtons[1].gotoAndStop(1);
			}
			idxItem++;
		}
		else if(tipeItem == 18) //wall_big
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/wall_big", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 805), Quaternion.identity) as UIButtonMaxi;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			// Wall frames depend on mode and jenisLatar: with jenisLatar 1, mode 1 shows frame
			// |1-1| = 0 and mode 2 shows frame 2+1 = 3; with jenisLatar 0 they are 1 and 2. In any
			// other mode the frame is left alone.
			if(gameMode == 1)
			{
				item[idxItem].gotoAndStop(Mathf.Abs(gameMode-jenisLatar));
			}
			else if(gameMode == 2)
			{
				item[idxItem].gotoAndStop(gameMode+jenisLatar);
			}
			idxItem++;
		}
		else if(tipeItem == 19) //wall_small
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/wall_small", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 805), Quaternion.identity) as UIButtonMaxi;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			if(gameMode == 1)
			{
				item[idxItem].gotoAndStop(Mathf.Abs(gameMode-jenisLatar));
			}
			else if(gameMode == 2)
			{
				item[idxItem].gotoAndStop(gameMode+jenisLatar);
			}
			idxItem++;
		}
		else if(tipeItem == 21) //fan
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/fan", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 835), Quaternion.identity) as UIButtonMaxi;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			fanInGame.Add(item[idxItem]);
			idxItem++;
		}
		else if(tipeItem == 22) //scout
		{
			Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
			item[idxItem] = Instantiate(Resources.Load("InGame/scout", typeof(UIButtonMaxi)),new Vector3(temp.x, temp.y, 780), Quaternion.identity) as UIButtonMaxi;
			item[idxItem].transform.parent = GameObject.Find("allObstacle").transform;
			scoutInGame.Add(item[idxItem]);
			// The scout prefab must carry scout_script; its track is made at (-3000, 3000, 1000),
			// stored in track, and then parented to the scout.
			item[idxItem].gameObject.GetComponent<scout_script>().track = Instantiate(Resources.Load("InGame/scout_track", typeof(UIButtonMaxi)),new Vector3(-3000, 3000, 1000), Quaternion.identity) as UIButtonMaxi;
			item[idxItem].gameObject.GetComponent<scout_script>().track.transform.parent = item[idxItem].transform;
			// Fades the track toward white at 0.85 alpha, with duration and delay both passed as
			// 0.
			FadeSprite.Do(item[idxItem].gameObject.GetComponent<scout_script>().track, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0.85f), EZAnimation.linear, 0f, 0f, null, null);
			idxItem++;
		}
		// Runs for every call, matched type or not: before play is pressed blhMove becomes true,
		// after it becomes false.
		if(klikPlay == false)
		{
			blhMove = true;
		}
		else
		{
			blhMove = false;
		}
	}

	/// <summary>
	/// The EZAnimation parameter lets this run as an EZ GUI animation callback. It moves blur2 to
	/// (2500, 0, 500) and fades it to full opacity, again with zero duration and delay.
	/// </summary>
	void overBlur(EZAnimation anim)
	{
		blur2.transform.position = new Vector3(2500, 0, 500);
		FadeSprite.Do(blur2, EZAnimation.ANIM_MODE.To, new Color(1,1,1,1), EZAnimation.linear, 0f, 0f, null, null);
		// The scene is compared by its exact name, so blhKlik is set only in "PushTheBox - Game".
		if(SceneManager.GetActiveScene().name == "PushTheBox - Game")
		{
			blhKlik = true;
		}
		// Unity's equality reports a destroyed MonoBehaviour as null, and starting a coroutine on
		// one fails; this check skips that case.
		if(this != null)
		{
			StartCoroutine(delaySetBoolean());
		}
	}

	/// <summary>
	/// WaitForEndOfFrame resumes after the current frame has rendered, so Update in the frame where
	/// the blur ends still sees isEndBlur as false.
	/// </summary>
	IEnumerator delaySetBoolean()
	{
		yield return new WaitForEndOfFrame();
		isEndBlur = true;
	}

	/// <summary>
	/// Only ever clears justOn; calling it when justOn is already false changes nothing.
	/// </summary>
	void waitingLaser()
	{
		if(justOn == true)
		{
			justOn = false;
		}
	}

	/// <summary>
	/// The IUIObject parameter matches an EZ GUI input delegate. Only the first press while
	/// isStopped is true does anything, since the flag is cleared at once; later presses are
	/// ignored until isStopped is set true again.
	/// </summary>
	void gamePlay(IUIObject obj)
	{
		if(isStopped == true)
		{
			isStopped = false;
			// klikPlay is set before gamePlayReady runs, and from then on createItem sets blhMove
			// to false.
			klikPlay = true;
			gamePlayReady();
		}
	}
}
