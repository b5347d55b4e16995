/*
 * Moves the pig one grid cell per animation step in a blown direction. The integer codes in map
 * decide which cells it may enter, what it leaves behind and when it stops, and a separate pass
 * lets conveyor cells push boxes one cell along. callBlowSwine is the UI entry: it clears the
 * drawn path, resets getArahGerak and starts blowingSwine. Each accepted step starts a 0.65 s
 * tween whose callback, cekNextBlow, lets discovered wolves save their next move and then calls
 * blowingSwine again with the stored direction. The loop ends when a cell or the board edge blocks
 * the move, when the pig lands on a stain or on a 5 or 10 cell, or when stopcek is set, with map,
 * mapObj, koorSwineX/Y, getArahGerak, blhKlik and isBlowing shared across these calls.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Xml.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Advertisements;

public partial class Main_Script : MonoBehaviour 
{
	// mengecek posisi box dan extra item (foward), apabila babi tiupan tidak mengenai item. maka item tsb akan bergerak maju saat blow babi selesai
	// arah pergakan item tergantung yang sudah di tentukan di scene masing-masing
	private void cekItemOnEscalator(){

		UIButtonMaxi[] babi = swine.GetComponentsInChildren<UIButtonMaxi>();

		// agar item yang ada di greenhouse tdk tiupan tidak jadi anak bagi tiupan babi, item tsb menjadi anak dari allObstacle
		for (int k = 0; k < babi.Length; k++) {
			// GetComponentsInChildren also returns the swine's own button, so this name test keeps
			// the pig and its shadow sprites where they are; every other UIButtonMaxi found under
			// the swine is moved under allObstacle.
			if (babi[k].name != "swine" && babi[k].name != "swine's shadow1" && babi[k].name != "swine's shadow2" && babi[k].name != "box's shadow(Clone)") {
				babi [k].transform.parent = null;
				// GameObject.Find returns null when no object named allObstacle is active in the
				// scene, so that object must exist before this runs.
				babi [k].transform.parent = GameObject.Find ("allObstacle").transform;
			}
		}

		// x,y are the cell under the current conveyor and name the box that gets moved; a,b start
		// equal to them and are stepped one cell further along to look past it.
		int x, y, a, b;
		for (int i=0;i<escalatorInGame.Count;i++){
			// Cells are 128 units and the board offsets turn world position into column and row:
			// position x 640 with xLatarNow 0 gives column 5, and y - yLatarNow of -384 gives row
			// 3 through Mathf.Abs.
			a = x = (int)(Mathf.Abs(escalatorInGame [i].transform.position.x + xLatarNow) / 128);
			b = y = (int)(Mathf.Abs(escalatorInGame [i].transform.position.y - yLatarNow) / 128);
			// Only conveyors under a cell coded 1, 2, 7 or 9 act, and the branches below expect
			// mapObj at that cell to carry a box_script.
			if (map [y, x] == 1 || map [y, x] == 2 || map [y, x] == 7 || map [y, x] == 9) {  // map berisi box yg di pasteur babi ato di gerakkan item escalator 
				// arahExtraItem is set per conveyor in the scene and is passed on unchanged as the
				// direction string to movingBox.
				if (escalatorInGame [i].gameObject.GetComponent<extraItems_script> ().arahExtraItem == "atas") { // mengecek arah item yg di pasteur babi atau di gerakkan oleh item escalator, dan babi ambil arah ke atas
					// The last conveyor in the list has none after it to compare, so its box moves
					// at once and the scan ends.
					if (i == escalatorInGame.Count - 1) { // posisi item / box tdk lagi ada kemungkinan di dorong oleh item escalator lain ke arah tersebut
						// A null animMoveItem is taken to mean the box is not already tweening, so
						// a moving box is not given a second move.
						if (mapObj [y, x].GetComponent<box_script> ().animMoveItem == null) {  // anim not bergerak					
							mapObj [y, x].GetComponent<box_script> ().movingBox (mapObj[y, x].GetComponent<UIButtonMaxi>(), y, x, "atas"); // item bergerak 1 kotak dari posisi akhir babi, (item di set sesuai arah tiupan babi)
						}
						break;		
					} 
					else {
						// b now names the row after this conveyor's row; later conveyors in the
						// list are compared against it.
						b++;
						// A match moves the box and leaves this loop; a miss sets the shared
						// ketemu field false and the next conveyor is tried.
						for (int j=i+1;j<escalatorInGame.Count;j++){
							// cek bila ada item escalator lain tepat di depan item escalator yg masih membawa boxnya
							if ((int)(Mathf.Abs(escalatorInGame [j].transform.position.y - yLatarNow) / 128) == b) { // bila koordinat y sama
								if ((int)(Mathf.Abs(escalatorInGame [j].transform.position.x + xLatarNow) / 128) == a) { // bila koordinat x sama
									if (map [b, a] != 1 || map [b, a] != 2 || map [b, a] != 3 || map [b, a] != 7 || map [b, a] != 9) { // tidak bertumpuk box dengan extra item
										if (mapObj [y, x].GetComponent<box_script> ().animMoveItem == null) {
											mapObj [y, x].GetComponent<box_script> ().movingBox (mapObj[y, x].GetComponent<UIButtonMaxi>(), y, x,"atas"); // item bergerak 1 kotak dari posisi akhir babi, (item di set sesuai arah tiupan babi)
										}
										ketemu = true; // the box has moved: no second move from the cell it left
										break;
									} 
									else {
										// Here the box cell becomes b and b steps one row further,
										// so the next later conveyor is compared one row on.
										y = b;
										b++;
										ketemu = true;
										continue;
									}
								} else {
									ketemu = false;
								}
							} 
							else {
								ketemu = false;
							}
						}
						// ketemu is a field, so it holds whatever the last inner pass left; when
						// it is false the box moves one cell from its own cell.
						if (!ketemu) {		
							if (mapObj [y, x].GetComponent<box_script> ().animMoveItem == null) {
								mapObj [y, x].GetComponent<box_script> ().movingBox (mapObj[y, x].GetComponent<UIButtonMaxi>(), y, x,"atas");// item bergerak 1 kotak dari posisi akhir babi, (item di set sesuai arah tiupan babi)
							}
						}
						// An atas conveyor always ends the outer scan, so conveyors later in
						// escalatorInGame are not visited on this call.
						break;
					}
				} else if (escalatorInGame [i].gameObject.GetComponent<extraItems_script> ().arahExtraItem == "bawah") { // dan babi ambil arah ke bawah
						// bawah has no break, so the outer loop goes on and more than one box can
						// move in a single call.
						if (mapObj [y, x].GetComponent<box_script> ().animMoveItem == null) { // posisi item / box tdk lagi ada kemungkinan di dorong oleh item escalator lain ke arah tersebut
							mapObj [y, x].GetComponent<box_script> ().movingBox (mapObj[y, x].GetComponent<UIButtonMaxi>(), y, x,"bawah");// item bergerak 1 kotak dari posisi akhir babi, (item di set sesuai arah tiupan babi)
						}
				} 
				else if (escalatorInGame [i].gameObject.GetComponent<extraItems_script> ().arahExtraItem == "kiri") { // dan babi ambil arah ke kiri
						if (i == escalatorInGame.Count - 1) { // posisi item / box tdk lagi ada kemungkinan di dorong oleh item escalator lain ke arah tersebut
							if (mapObj [y, x].GetComponent<box_script> ().animMoveItem == null) { // item bergerak 1 kotak dari posisi akhir babi, (item di set sesuai arah tiupan babi)
								mapObj [y, x].GetComponent<box_script> ().movingBox (mapObj[y, x].GetComponent<UIButtonMaxi>(), y, x,"kiri");
							}
							break;	
					} else {
							// a is the column after this conveyor's; the loop below mirrors the
							// atas one with columns in place of rows.
							a++; // cek bila ada item escalator lain tepat di depan item escalator yg masih membawa boxnya
						for (int j=i+1;j<escalatorInGame.Count;j++){
								if ((int)(Mathf.Abs(escalatorInGame [j].transform.position.y - yLatarNow) / 128) == b) { // bila koordinat y sama
									if ((int)(Mathf.Abs(escalatorInGame [j].transform.position.x + xLatarNow) / 128) == a) { // bila koordinat x sama
										if (map [b, a] != 1 || map [b, a] != 2 || map [b, a] != 3 || map [b, a] != 7 || map [b, a] != 9) { // tidak bertumpuk box dengan extra item
											if (mapObj [y, x].GetComponent<box_script> ().animMoveItem == null) {
												mapObj [y, x].GetComponent<box_script> ().movingBox (mapObj[y, x].GetComponent<UIButtonMaxi>(), y, x,"kiri"); // item bergerak 1 kotak dari posisi akhir babi, (item di set sesuai arah tiupan babi)
											}
											ketemu = true; // the box has moved: no second move from the cell it left
											break;
										} 
										else {
											// The box cell moves to column a and a steps one
											// column on for the next comparison.
											x = a;
											a++;
											ketemu = true;
											continue;
										}
									} else {
										ketemu = false;
									}
								} else {
									ketemu = false;
								}
						}
							if (!ketemu) {
								if (mapObj [y, x].GetComponent<box_script> ().animMoveItem == null) {
									mapObj [y, x].GetComponent<box_script> ().movingBox (mapObj[y, x].GetComponent<UIButtonMaxi>(), y, x,"kiri");// item bergerak 1 kotak dari posisi akhir babi, (item di set sesuai arah tiupan babi)
								}
							}
							// As with atas, a kiri conveyor that is not last always ends the outer
							// scan.
							break;
					}
				} 
				else if (escalatorInGame [i].gameObject.GetComponent<extraItems_script> ().arahExtraItem == "kanan") { // dan babi ambil arah ke kanan, 
						// kanan moves its box if it is idle and then ends the outer scan like
						// atas.
						if (mapObj [y, x].GetComponent<box_script> ().animMoveItem == null) { // posisi item / box tdk lagi ada kemungkinan di dorong oleh item escalator lain ke arah tersebut
							mapObj [y, x].GetComponent<box_script> ().movingBox (mapObj[y, x].GetComponent<UIButtonMaxi>(), y, x,"kanan");// item bergerak 1 kotak dari posisi akhir babi, (item di set sesuai arah tiupan babi)
						}
						break;
				}
				}
			}
		}

	// untuk dipanggil di UI, supaya prog nungu selesai tiup baru trmasuk di blowSwine
	void callBlowSwine(string arahGerak){
		// stopcek blocks input here and also halts every later step of a blow in blowingSwine and
		// cekNextBlow.
		if (!stopcek) {
			// When getType is 14 no tap passes, and when it is 13 a tap passes only while blhKlik
			// is true; for any other getType every tap passes. blhKlik is cleared here and set
			// again only when a blow ends, so after a stain stop a second tap during the blow is
			// ignored.
			if ((getType != 13 && getType != 14) || (getType == 13 && blhKlik)) {
				blhKlik = false;
				// Stops the repeating idle call that was scheduled when the previous blow ended.
				CancelInvoke ("quietSwine");
				isBlowing = true;
				// When idx does not exceed the size of jalur, every line object in myLine is
				// destroyed and both lists are emptied, so the new blow records a fresh path.
				if (idx <= jalur.Count) {
					for (int i = 0; i < myLine.Count; i++) {
						if (myLine [i] != null) {
							Destroy (myLine [i].gameObject);
						}
					}
					myLine.Clear ();
					jalur.Clear ();
				}
				// The direction must be empty before the first step, because the stain check in
				// blowingSwine needs a non-empty one; a pig that starts on a stain (13) is not
				// stopped there and can blow off it.
				getArahGerak = string.Empty;
				blowingSwine (arahGerak);
			}
		}
	}

	// untuk tiupan babi kalo nggk ada yang menghalanginya & kalo nggk ada noda
	void blowingSwine(string arahGerak){
		if (!stopcek) {
			// awal cek
			// sebelum babi ditiup
			if (map [koorSwineY, koorSwineX] == 11) {  // 11 : black wall triangle
				blhDorong = true;
				map [koorSwineY, koorSwineX] = 20;
				mapObj [koorSwineY, koorSwineX].GetComponent<UIButtonMaxi> ().Hide (true);
				mapObj [koorSwineY, koorSwineX] = swine.gameObject;
			}

			// setelah ditiup berada di posisi 5 atau 10
			if (map [koorSwineY, koorSwineX] == 5 || map [koorSwineY, koorSwineX] == 10) { // 10: rumah battery
				// Cells 5 and 10 can be entered but end the blow: stepping onto them keeps their
				// code, and the following call lands here, marks dead and records the cell in
				// getType, di and dj.
				isBlowing = false;
				dead = true;
				getType = map [koorSwineY, koorSwineX];
				di = koorSwineY;
				dj = koorSwineX;
				// The zero-length tween to the current position only serves to call nextMove
				// through the EZAnimation callback.
				animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (swine.transform.position.x, swine.transform.position.y, swine.transform.position.z), EZAnimation.linear, 0f, 0, null, nextMove);
			} 

			// kalo ada noda kacang
			// insert to jalur
			else if (map [koorSwineY, koorSwineX] == 13 && getArahGerak != string.Empty) { // 13: noda kacang
				// A stain stops the pig only when it arrived by moving (getArahGerak set); its
				// emptyObj is added to jalur, which callBlowSwine later clears.
				isBlowing = false;
				jalur.Add (emptyObj [koorSwineY, koorSwineX]);
				getType = map [koorSwineY, koorSwineX];
				di = koorSwineY;
				dj = koorSwineX;
				animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (swine.transform.position.x, swine.transform.position.y, swine.transform.position.z), EZAnimation.linear, 0f, 0, null, nextMove);
			}

			// bila arahnya gerak ke atas
			else if (arahGerak == "atas") {
				// Row 0 is the top edge: atas subtracts one from the row and adds 128 to world y,
				// so rows grow downward.
				if (koorSwineY > 0) {
					// Enterable codes are 0, 4, 5, 6, 10, 11, 13, 16 and 20. Any other code, or
					// the board edge, leaves getArahGerak empty and ends the blow.
					if (map [koorSwineY - 1, koorSwineX] == 0 || map [koorSwineY - 1, koorSwineX] == 4 || map [koorSwineY - 1, koorSwineX] == 5 || map [koorSwineY - 1, koorSwineX] == 6 || map [koorSwineY - 1, koorSwineX] == 10 || map [koorSwineY - 1, koorSwineX] == 11 || map [koorSwineY - 1, koorSwineX] == 13 || map [koorSwineY - 1, koorSwineX] == 16 || map [koorSwineY - 1, koorSwineX] == 20) { 
						// posisi yg dilalui babi bukan black wall (kita pura pura boleh lewat di posisi black wall)
						// posisi yg dilalui nampak bukan merupakan posisi tengah tombol

						// yellow star
						if (map [koorSwineY - 1, koorSwineX] == 16) { // 16 :yellow star
							for (int s = 0; s < star.Count; s++) { 
								// The star sprite is matched to the tile by rounded world x and y,
								// so both must sit on the same rounded position.
								if (Mathf.Round (star [s].transform.position.x) == Mathf.Round (mapObj [koorSwineY - 1, koorSwineX].transform.position.x)) { // bila posX sama
									if (Mathf.Round (star [s].transform.position.y) == Mathf.Round (mapObj [koorSwineY - 1, koorSwineX].transform.position.y)) { // bila posY sama
										// The star is detached from its parent and set to z 800,
										// then floats up 128 units over 0.8 s and fades over 1 s.
										star [s].transform.parent = null;
										star [s].transform.position = new Vector3 (star [s].transform.position.x, star [s].transform.position.y, 800);
										star [s].playAnimCode (0);
										// Unity's GetComponentsInChildren includes the tile's own
										// UIButtonMaxi. The code expects at least two results,
										// since index 0 and index 1 are both faded below.
										UIButtonMaxi[] itemsInStar = mapObj [koorSwineY - 1, koorSwineX].GetComponentsInChildren<UIButtonMaxi> ();
										// getIdxItem becomes the last index below idxItem whose
										// item entry is that first button; it keeps its old value
										// when none match.
										for (int i = 0; i < idxItem; i++) {
											if (item [i] == itemsInStar [0]) { // item == sprite bintang gold
												getIdxItem = i;
											}
										}
										mapObj [koorSwineY - 1, koorSwineX].GetComponent<UIButtonMaxi> ().playAnimCode ("free");
										AnimatePosition.Do (star [s].gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (star [s].transform.position.x, star [s].transform.position.y + 128, 800), EZAnimation.linear, 0.8f, 0f, null, null);

										// Two slots let two collected stars fade at once: if the
										// star in getIdxStar1 is still tweening, this one takes
										// getIdxStar2 and endFadeStar2, otherwise slot 1 and
										// endFadeStar1.
										if (star [getIdxStar1].IsAnimating ()) {  // cek bintang yg satu bergerak
											getIdxStar2 = s;
											FadeSprite.Do (star [s], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 1f, 0f, null, endFadeStar2);
										} else {
											getIdxStar1 = s;
											FadeSprite.Do (star [s], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 1f, 0f, null, endFadeStar1);
										}
										// Only the first of the two fades carries a callback,
										// endFade2.
										FadeSprite.Do (itemsInStar [0], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 0.6f, 0f, null, endFade2);
										FadeSprite.Do (itemsInStar [1], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 0.6f, 0f, null, null);
										break;
									}
								}
							}
						}

						// dan swine bergerak ke atas 1 kotak tiap blowing -> duration 0.65f
						animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (swine.transform.position.x, swine.transform.position.y + 128, swine.transform.position.z), EZAnimation.linear, 0.65f, 0f, null, cekNextBlow);

						// cek posisi tujuan, bila bukan box/item yg dilalui, maka posisi tsb set jd 20 dan obj nya swine
						if (map [koorSwineY - 1, koorSwineX] != 4 && map [koorSwineY - 1, koorSwineX] != 5 && map [koorSwineY - 1, koorSwineX] != 6 && map [koorSwineY - 1, koorSwineX] != 10 && map [koorSwineY - 1, koorSwineX] != 11 && map [koorSwineY - 1, koorSwineX] != 13) {
							// The destination becomes 20 with the swine as its object unless it is
							// 4, 5, 6, 10, 11 or 13, which keep their code so the next call can
							// react to them; a collected star's 16 is overwritten. The tween
							// started above calls back only after 0.65 s, so these updates are
							// done before the next step reads the map.
							map [koorSwineY - 1, koorSwineX] = 20;
							mapObj [koorSwineY - 1, koorSwineX] = swine.gameObject;
						}
						// kosongkan posisi sekarang, kecuali posisi 4 dan 6
						if(map [koorSwineY, koorSwineX] != 4 && map [koorSwineY, koorSwineX] != 6) {
							// The cell left behind is cleared to 0 unless it is 4 or 6; a stain
							// the pig starts a blow from is cleared here too.
							map [koorSwineY, koorSwineX] = 0;
							mapObj [koorSwineY, koorSwineX] = null;
						}

						// ganti koordinat
						koorSwineY = koorSwineY - 1;
						// For example, a pig at row 2, column 3 with map[1,3] = 0 tweens up 128,
						// map[1,3] becomes 20, map[2,3] becomes 0 and koorSwineY becomes 1;
						// cekNextBlow then passes this direction back in, and the next call tests
						// row 0.
						getArahGerak = arahGerak;
					}
					else {
						getArahGerak = string.Empty;
					}
				} else {
					getArahGerak = string.Empty;
				}
			} 


			//bila arahnya gerak ke bawah
			else if (arahGerak == "bawah") {
				// l bounds the row index for the downward move, as p bounds the column index for
				// kanan.
				if (koorSwineY < l - 1) {
					if (map [koorSwineY + 1, koorSwineX] == 0 || map [koorSwineY + 1, koorSwineX] == 4 || map [koorSwineY + 1, koorSwineX] == 5 || map [koorSwineY + 1, koorSwineX] == 6 || map [koorSwineY + 1, koorSwineX] == 10 || map [koorSwineY + 1, koorSwineX] == 11 || map [koorSwineY + 1, koorSwineX] == 13 || map [koorSwineY + 1, koorSwineX] == 16 || map [koorSwineY + 1, koorSwineX] == 20) {

						// yellow star
						if (map [koorSwineY + 1, koorSwineX] == 16) {
							// This is the same star pickup as for atas; the star still floats up
							// in world y whatever the move direction.
							for (int s = 0; s < star.Count; s++) {
								if (Mathf.Round (star [s].transform.position.x) == Mathf.Round (mapObj [koorSwineY + 1, koorSwineX].transform.position.x)) { // bila posX sama
									if (Mathf.Round (star [s].transform.position.y) == Mathf.Round (mapObj [koorSwineY + 1, koorSwineX].transform.position.y)) { // bila posY sama
										star [s].transform.parent = null;
										star [s].transform.position = new Vector3 (star [s].transform.position.x, star [s].transform.position.y, 800);
										star [s].playAnimCode (0);
										UIButtonMaxi[] itemsInStar = mapObj [koorSwineY + 1, koorSwineX].GetComponentsInChildren<UIButtonMaxi> ();
										for (int i = 0; i < idxItem; i++) {
											if (item [i] == itemsInStar [0]) {
												getIdxItem = i;
											}
										}
										mapObj [koorSwineY + 1, koorSwineX].GetComponent<UIButtonMaxi> ().playAnimCode ("free");
										AnimatePosition.Do (star [s].gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (star [s].transform.position.x,star [s].transform.position.y + 128, 800), EZAnimation.linear, 0.8f, 0f, null, null);

										if (star [getIdxStar1].IsAnimating ()) {  // cek bintang yg satu bergerak
											getIdxStar2 = s;
											FadeSprite.Do (star [s], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 1f, 0f, null, endFadeStar2);
										} else {
											getIdxStar1 = s;
											FadeSprite.Do (star [s], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 1f, 0f, null, endFadeStar1);
										}
										FadeSprite.Do (itemsInStar [0], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 0.6f, 0f, null, endFade2);
										FadeSprite.Do (itemsInStar [1], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 0.6f, 0f, null, null);
										break;
									}
								}
							}
						}

						// dan swine bergerak ke bawah 1 kotak tiap blowing -> duration 0.65f
						animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (swine.transform.position.x, swine.transform.position.y - 128, swine.transform.position.z), EZAnimation.linear, 0.65f, 0f, null, cekNextBlow);

						// cek posisi tujuan, bila bukan box/item yg dilalui, maka posisi tsb set jd 20 dan obj nya swine
						if (map [koorSwineY + 1, koorSwineX] != 4 && map [koorSwineY + 1, koorSwineX] != 5 && map [koorSwineY + 1, koorSwineX] != 6 && map [koorSwineY + 1, koorSwineX] != 10 && map [koorSwineY + 1, koorSwineX] != 11 && map [koorSwineY + 1, koorSwineX] != 13) {
							// This is the same cell bookkeeping as for atas, one row down.
							map [koorSwineY + 1, koorSwineX] = 20;
							mapObj [koorSwineY + 1, koorSwineX] = swine.gameObject;
						}
						// kosongkan posisi sekarang, kecuali posisi 4 dan 6
						if (map [koorSwineY, koorSwineX] != 4 && map [koorSwineY, koorSwineX] != 6) {
							map [koorSwineY, koorSwineX] = 0;
							mapObj [koorSwineY, koorSwineX] = null;
						}

						// ganti koordinat
						koorSwineY = koorSwineY + 1;
						getArahGerak = arahGerak;
					}
					else {
						getArahGerak = string.Empty;
					}
				} else {
					getArahGerak = string.Empty;
				}
			} 


			//bila arahnya gerak ke kiri
			else if (arahGerak == "kiri") {
				if (koorSwineX > 0) {
					if (map [koorSwineY, koorSwineX - 1] == 0 || map [koorSwineY, koorSwineX - 1] == 4 || map [koorSwineY, koorSwineX - 1] == 5 || map [koorSwineY, koorSwineX - 1] == 6 || map [koorSwineY, koorSwineX - 1] == 10 || map [koorSwineY, koorSwineX - 1] == 11 || map [koorSwineY, koorSwineX - 1] == 13 || map [koorSwineY, koorSwineX - 1] == 16 || map [koorSwineY, koorSwineX - 1] == 20) {

						// yellow star
						if (map [koorSwineY, koorSwineX - 1] == 16) {
							// This is the same star pickup as for atas, for the cell to the left.
							for (int s = 0; s < star.Count; s++) {
								if (Mathf.Round (star [s].transform.position.x) == Mathf.Round (mapObj [koorSwineY, koorSwineX - 1].transform.position.x)) { // bila posX sama
									if (Mathf.Round (star [s].transform.position.y) == Mathf.Round (mapObj [koorSwineY, koorSwineX - 1].transform.position.y)) { // bila posY sama
										star [s].transform.parent = null;
										star [s].transform.position = new Vector3 (star [s].transform.position.x, star [s].transform.position.y, 800);
										star [s].playAnimCode (0);
										UIButtonMaxi[] itemsInStar = mapObj [koorSwineY, koorSwineX - 1].GetComponentsInChildren<UIButtonMaxi> ();
										for (int i = 0; i < idxItem; i++) {
											if (item [i] == itemsInStar [0]) { // item == sprite bintang gold
												getIdxItem = i;
											}
										}
										mapObj [koorSwineY, koorSwineX - 1].GetComponent<UIButtonMaxi> ().playAnimCode ("free");
										AnimatePosition.Do (star [s].gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (star [s].transform.position.x, star [s].transform.position.y + 128, 800), EZAnimation.linear, 0.8f, 0f, null, null);

										if (star [getIdxStar1].IsAnimating ()) {  // cek bintang yg satu bergerak
											getIdxStar2 = s;
											FadeSprite.Do (star [s], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 1f, 0f, null, endFadeStar2);
										} else {
											getIdxStar1 = s;
											FadeSprite.Do (star [s], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 1f, 0f, null, endFadeStar1);
										}
										FadeSprite.Do (itemsInStar [0], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 0.6f, 0f, null, endFade2);
										FadeSprite.Do (itemsInStar [1], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 0.6f, 0f, null, null);
										break;
									}
								}
							}
						}

						// dan swine bergerak ke kiri 1 kotak tiap blowing -> duration 0.65f
						animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (swine.transform.position.x - 128, swine.transform.position.y, swine.transform.position.z), EZAnimation.linear, 0.65f, 0f, null, cekNextBlow);

						// cek posisi tujuan, bila bukan box/item yg dilalui, maka posisi tsb set jd 20 dan obj nya swine
						if (map [koorSwineY, koorSwineX - 1] != 4 && map [koorSwineY, koorSwineX - 1] != 5 && map [koorSwineY, koorSwineX - 1] != 6 && map [koorSwineY, koorSwineX - 1] != 10 && map [koorSwineY, koorSwineX - 1] != 11 && map [koorSwineY, koorSwineX - 1] != 13) {
							// The target is claimed, and the cell left behind is cleared, by the
							// same rules as for atas.
							map [koorSwineY, koorSwineX - 1] = 20;
							mapObj [koorSwineY, koorSwineX - 1] = swine.gameObject;
						}
						// kosongkan posisi sekarang, kecuali posisi 4 dan 6
						if (map [koorSwineY, koorSwineX] != 4 && map [koorSwineY, koorSwineX] != 6) {
							map [koorSwineY, koorSwineX] = 0;
							mapObj [koorSwineY, koorSwineX] = null;
						}
						// The column changes by one per step while the swine moves 128 world
						// units.
						koorSwineX = koorSwineX - 1;
						getArahGerak = arahGerak;
					} else {
						getArahGerak = string.Empty;
					}
				} else {
					getArahGerak = string.Empty;
				}
			} 


			//bila arahnya gerak ke kanan
			else if (arahGerak == "kanan") {
				if (koorSwineX < p - 1) {
					if (map [koorSwineY, koorSwineX + 1] == 0 || map [koorSwineY, koorSwineX + 1] == 4 || map [koorSwineY, koorSwineX + 1] == 5 || map [koorSwineY, koorSwineX + 1] == 6 || map [koorSwineY, koorSwineX + 1] == 10 || map [koorSwineY, koorSwineX + 1] == 11 || map [koorSwineY, koorSwineX + 1] == 13 || map [koorSwineY, koorSwineX + 1] == 16 || map [koorSwineY, koorSwineX + 1] == 20) {
						
						// yellow star
						if (map [koorSwineY, koorSwineX + 1] == 16) {
							// This is the same star pickup as for atas, for the cell to the right.
							for (int s = 0; s < star.Count; s++) {
								if (Mathf.Round (star [s].transform.position.x) == Mathf.Round (mapObj [koorSwineY, koorSwineX + 1].transform.position.x)) { // bila posX sama
									if (Mathf.Round (star [s].transform.position.y) == Mathf.Round (mapObj [koorSwineY, koorSwineX + 1].transform.position.y)) { // bila posY sama
										star [s].transform.parent = null;
										star [s].transform.position = new Vector3 (star [s].transform.position.x, star [s].transform.position.y, 800);
										star [s].playAnimCode (0);
										UIButtonMaxi[] itemsInStar = mapObj [koorSwineY, koorSwineX + 1].GetComponentsInChildren<UIButtonMaxi>();
										for (int i = 0; i < idxItem; i++) {
											if (item [i] == itemsInStar [0]) { // item == sprite bintang gold
												getIdxItem = i;
											}
										}
										mapObj [koorSwineY, koorSwineX + 1].GetComponent<UIButtonMaxi> ().playAnimCode ("free");
										AnimatePosition.Do (star [s].gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (star [s].transform.position.x, star [s].transform.position.y + 128, 800), EZAnimation.linear, 0.8f, 0f, null, null);

										if (star [getIdxStar1].IsAnimating ()) {  // cek bintang yg satu bergerak
											getIdxStar2 = s;
											FadeSprite.Do (star [s], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 1f, 0f, null, endFadeStar2);
										} else {
											getIdxStar1 = s;
											FadeSprite.Do (star [s], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 1f, 0f, null, endFadeStar1);
										}
										FadeSprite.Do (itemsInStar [0], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 0.6f, 0f, null, endFade2);
										FadeSprite.Do (itemsInStar [1], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 0.6f, 0f, null, null);
										break;
									}
								}
							}
						}

						// dan swine bergerak ke kanan 1 kotak tiap blowing -> duration 0.65f
						animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (swine.transform.position.x + 128, swine.transform.position.y, swine.transform.position.z), EZAnimation.linear, 0.65f, 0f, null, cekNextBlow);

						// cek posisi tujuan, bila bukan box/item yg dilalui, maka posisi tsb set jd 20 dan obj nya swine
						if (map [koorSwineY, koorSwineX + 1] != 4 && map [koorSwineY, koorSwineX + 1] != 5 && map [koorSwineY, koorSwineX + 1] != 6 && map [koorSwineY, koorSwineX + 1] != 10 && map [koorSwineY, koorSwineX + 1] != 11 && map [koorSwineY, koorSwineX + 1] != 13) {
							// The target is claimed by the same rules as for atas.
							map [koorSwineY, koorSwineX + 1] = 20;
							mapObj [koorSwineY, koorSwineX + 1] = swine.gameObject;
						}

						// kosongkan posisi sekarang, kecuali posisi 4 dan 6
						if (map [koorSwineY, koorSwineX] != 4 && map [koorSwineY, koorSwineX] != 6) {
							map [koorSwineY, koorSwineX] = 0;
							mapObj [koorSwineY, koorSwineX] = null;
						}
						koorSwineX = koorSwineX + 1;
						getArahGerak = arahGerak;
					}
					else {
						getArahGerak = string.Empty;
					}
				} else {
					getArahGerak = string.Empty;
				}
			}

			// getArahGerak is empty only when no move was made on this call, so the blow ends
			// here: input is allowed again and quietSwine runs after 5 s and every 7 s after that.
			// The 5/10 branch leaves getArahGerak unchanged, so it reaches this only on the first
			// call of a blow; the stain branch never does.
			if (getArahGerak == string.Empty) {
				isBlowing = false;
				InvokeRepeating ("quietSwine", 5f, 7f);
				blhKlik = true;
			}
		}
	}

	// dipanggil tiap babi selesai bergerak 1 kotak: wolf yg sudah menemukan babi menyimpan langkah berikutnya, lalu tiupan dilanjutkan
	void cekNextBlow(EZAnimation anim){
		// This is the tween callback for every step; if stopcek was set during the step, no
		// further step is taken.
		if (!stopcek) {
			// Only wolves whose discovered flag is set save their next move, once per pig step and
			// before the pig's next step starts.
			if(wolfInGame.Count > 0){
				for(int i=0;i<wolfInGame.Count;i++){
					if(wolfInGame[i].gameObject.GetComponent<wolf_script>().discovered){
						wolfInGame [i].gameObject.GetComponent<wolf_script> ().saveNextMove ();
					}
				}
			}
			// The stored direction continues the blow; blowingSwine itself decides whether the
			// next cell can be entered.
			blowingSwine (getArahGerak);
		}
	}


}
