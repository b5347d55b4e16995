/*
 * Drives the pig's movement steps that follow an animation: portal travel, the landing after a
 * jump, and escalator rides. EZ GUI animation completion callbacks chain these steps, so each
 * method hands the next step to the one that follows it. Grid cells come from world positions:
 * take the offset from the board origin (xLatarNow, yLatarNow) and divide it by the 128-unit tile
 * size. The map and mapObj arrays are updated as the pig and boxes move. Every callback first
 * checks stopcek and does nothing once it is set. A ride ends in one of two ways: it resumes path
 * following through jalur, idx and ikutJalur, or it re-enables clicks with blhKlik and restarts
 * the quietSwine timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Main_Script : MonoBehaviour
{
	#region delay start Method
	/// <summary>
	/// Coroutine that returns control to the player half a second after it starts. It clears
	/// getType and cekArahSwine, shows frame 0 of the swine sprite and re-enables clicks. It also
	/// schedules quietSwine to fire first after 5 seconds and then every 7 seconds.
	/// </summary>
	private IEnumerator delayPush()
	{
		yield return new WaitForSeconds(0.5f);
			getType = 0;
			cekArahSwine = string.Empty;
			swine.gotoAndStop(0);
			blhKlik = true;
			InvokeRepeating("quietSwine",5,7);
	}
	#endregion

	#region method for gotoAndSeqCallback
	/// <summary>
	/// Completion callback that eases the swine back to unit scale over 0.2 seconds, after a 0.2
	/// second delay.
	/// </summary>
	private void setNormalScale(EZAnimation anim)
	{
		if(!stopcek)
		{
			scaleSwine = AnimateScale.Do(swine.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(1,1,1),EZAnimation.linear,0.2f,0.2f,null,null);
		}
	}
	
	/// <summary>
	/// Completion callback for a jump. It converts the swine's landed world position to a grid row
	/// and column and appends that tile to jalur. It then sets isJumpOver and restarts path
	/// following from index 0.
	/// </summary>
	private void jumpOver(EZAnimation anim)
	{
		if(!stopcek)
		{
			// The row comes from the vertical offset and the column from the horizontal offset.
			// The int cast truncates before the integer division: for example, x = 200 with
			// xLatarNow = 60 gives |260| = 260, and 260 / 128 = column 2.
			koorSwineY = (int)Mathf.Abs(swine.transform.position.y - yLatarNow) / 128;
			koorSwineX = (int)Mathf.Abs(swine.transform.position.x + xLatarNow) / 128;
			
			swine.playAnimCode("down");
			
			// The tile is appended without clearing the list; resetting idx to 0 makes ikutJalur
			// start from the list's first entry.
			jalur.Add(emptyObj[koorSwineY,koorSwineX]);
			
			idx = 0;
			isJumpOver = true;
			ikutJalur();
		}
	}
	
	/// <summary>
	/// Completion callback that starts the flight to the paired portal. saveIdxPortal selects the
	/// entry in portalInGame whose extraItems_script holds the destination row and column. The
	/// swine is then moved in a straight line to that emptyObj tile's position, with
	/// gotoNextPortal2 chained on arrival.
	/// </summary>
	private void gotoNextPortal1(EZAnimation anim)
	{
		if(!stopcek)
		{
			float jarak;
			
			float xa = swine.transform.position.x;
			float ya = swine.transform.position.y;
				
			
			// The destination world coordinates come from the target tile object, not from the
			// portal's own transform.
			float xb = emptyObj[portalInGame[saveIdxPortal].gameObject.GetComponent<extraItems_script>().koorPortalY,portalInGame[saveIdxPortal].gameObject.GetComponent<extraItems_script>().koorPortalX].transform.position.x;
			float yb = emptyObj[portalInGame[saveIdxPortal].gameObject.GetComponent<extraItems_script>().koorPortalY,portalInGame[saveIdxPortal].gameObject.GetComponent<extraItems_script>().koorPortalX].transform.position.y;
		
			// The grid coordinates switch to the destination before the flight starts, so
			// koorSwineX and koorSwineY already name the exit tile while isTransporting is true.
			koorSwineX = portalInGame[saveIdxPortal].gameObject.GetComponent<extraItems_script>().koorPortalX;
			koorSwineY = portalInGame[saveIdxPortal].gameObject.GetComponent<extraItems_script>().koorPortalY;
			
			// Duration scales with distance at 640 units per second: a 1280-unit gap takes 2
			// seconds and a 320-unit gap takes 0.5 seconds. A zero distance gives a zero-length
			// animation.
			jarak = Mathf.Sqrt(Mathf.Pow(xa - xb,2) + Mathf.Pow(ya - yb,2))/640; 
			
			animSwine = AnimatePosition.Do(swine.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(xb,yb,swine.transform.position.z),EZAnimation.linear,jarak,0,null,gotoNextPortal2);
			// Cleared again in gotoNextPortal2 when the flight completes.
			isTransporting = true;
			
			// Each wolf that has already been discovered records its next move when the teleport
			// starts; undiscovered wolves are left alone.
			if(wolfInGame.Count > 0)
			{
				for(int i=0; i < wolfInGame.Count; i++)
				{
					if(wolfInGame[i].gameObject.GetComponent<wolf_script>().discovered)
					{
						wolfInGame[i].gameObject.GetComponent<wolf_script>().saveNextMove();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Flight-complete callback. It rotates the swine a further 180 degrees on z and scales it back
	/// to 1 over 0.7 seconds. endPortalTransmission is chained on the scale animation, so path
	/// following resumes only after the exit effect ends.
	/// </summary>
	private void gotoNextPortal2(EZAnimation anim)
	{
		if(!stopcek)
		{
			isTransporting = false;
			// Even and odd portal indices run the same rotation and scale. A negative
			// saveIdxPortal gives a negative remainder and matches neither test, so no animation
			// is started that would call endPortalTransmission.
			if(saveIdxPortal % 2 == 0)
			{
				rotateSwine = AnimateRotation.Do(swine.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(0,0,swine.transform.eulerAngles.z-180),EZAnimation.linear,0.7f,0.1f,null,null);
				scaleSwine = AnimateScale.Do(swine.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(1,1,1),EZAnimation.linear,0.7f,0.2f,null,endPortalTransmission);
			}
			else if(saveIdxPortal % 2 == 1)
			{
				rotateSwine = AnimateRotation.Do(swine.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(0,0,swine.transform.eulerAngles.z-180),EZAnimation.linear,0.7f,0.1f,null,null);
				scaleSwine = AnimateScale.Do(swine.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(1,1,1),EZAnimation.linear,0.7f,0.2f,null,endPortalTransmission);
			}
			// The sound plays at once, before the 0.1 and 0.2 second animation delays have passed.
			SC.playTeleport2();
		}
	}
	
	/// <summary>
	/// Final portal step. It checks the portal achievement, sets both direction strings to
	/// "default", and restarts path following at the exit tile chosen in gotoNextPortal1.
	/// </summary>
	private void endPortalTransmission(EZAnimation anim)
	{
		if(!stopcek)
		{
			SaveValue.Instance.checkRequired(SaveValue.Instance.IDAch[19]); //achievement portal
			
			cekArahSwine = arahSwine = "default";
			
			// koorSwineX and koorSwineY were set to the exit portal's tile before the flight, so
			// this queues that tile as the next path entry.
			jalur.Add(emptyObj[koorSwineY,koorSwineX]);
			
			idx = 0;
			ikutJalur();
		}
	}
	
	/// <summary>
	/// Entry point for moving an object on an escalator. For the swine, it marks a move in
	/// progress, blocks clicks and stops the idle timer, then starts the tile-by-tile ride in
	/// movingObj. For any other object, it reads box_script and calls movingBox only when that box
	/// has no move animation running, so a box already moving is ignored.
	/// </summary>
	private void callMoveObj(UIButtonMaxi obj, int y, int x,string arahEscalator)
	{
		if(!stopcek)
		{
			if(obj == swine)
			{
				isMoving = true;
				
				//buat nari player gak perlu kliked lagi
				blhKlik = false;
				// Cancelled here; every path that ends the ride restarts it with InvokeRepeating.
				CancelInvoke("quietSwine");
				
				movingObj(obj,y,x,arahEscalator);
			}
			else if(obj.gameObject.GetComponent<box_script>().animMoveItem == null)
			{
				obj.gameObject.GetComponent<box_script>().movingBox(obj,y,x,arahEscalator);
			}
		}
	}
	
	/// <summary>
	/// Runs one tile of an escalator ride in the direction given by arahEscalator. "atas" goes to
	/// row y-1 and +128 world y; "bawah" goes to row y+1 and -128; "kiri" goes to column x-1 and
	/// -128 world x; "kanan" goes to column x+1 and +128. The arguments are stored in fields so
	/// cekNextMovingObj can call this again from the next tile. The result is a loop of 0.6 second
	/// steps that lasts while an escalator lies under the swine and the cell ahead is open.
	/// </summary>
	private void movingObj(UIButtonMaxi obj, int y, int x, string arahEscalator)
	{
		if(!stopcek)
		{
			// Saved before any test, so the fields hold this call's arguments even when the ride
			// stops here.
			getMoveObj = obj;
			xMoveObj = x;
			yMoveObj = y;
			this.arahEscalator = arahEscalator;
			
			int koorX, koorY;
			// noEscalatorUnder stays true only when no escalator in escalatorInGame sits on (y, x), or when
			// the direction's edge test fails. A true value then triggers the stop and path
			// restart at the end.
			bool noEscalatorUnder = true;
			
			// The y > 0 test keeps row y-1 inside the map.
			if(arahEscalator == "atas" && y > 0)
			{
				// Escalator positions are converted to grid cells the same way as the swine's, and
				// the first escalator found on (y, x) decides the step.
				for(int o = 0 ; o < escalatorInGame.Count; o++)
				{
					koorX = (int)(Mathf.Abs(escalatorInGame[o].transform.position.x + xLatarNow) / 128);
					koorY = (int)(Mathf.Abs(escalatorInGame[o].transform.position.y - yLatarNow)/ 128) ;
					
					if(koorY == y && koorX == x)
					{
						// Cell values 1, 2, 3, 7, 8 and 9 block the step. Any other value,
						// including 0 and 14, lets the swine move on.
						if(map[y-1,x] != 1 && map[y-1,x] != 2 && map[y-1,x] != 3 && map[y-1,x] != 7 && map[y-1,x] != 8 && map[y-1,x] != 9)
						{
							yMoveObj = yMoveObj - 1;
							
							// The target is one tile above obj's current position, and the
							// animation moves the swine's object. In this code, only the swine is
							// passed to movingObj.
							animSwine = AnimatePosition.Do(swine.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(obj.transform.position.x,obj.transform.position.y+128,obj.transform.position.z),EZAnimation.linear,0.6f,0,null,cekNextMovingObj);
							koorSwineY = yMoveObj;
							
							// An empty cell is marked 20, with the swine as its object; an open
							// cell that is not empty keeps its value. When the swine arrives,
							// cekNextMovingObj rewrites the cell to 14 if an escalator is there.
							if(map[y-1,x] == 0)
							{
								map[y-1,x] = 20;
								mapObj[y-1,x] = swine.gameObject;
							}
						}
						else
						{
							// The next cell is blocked. The ride can still go on if that cell is
							// itself an escalator and the cell beyond it is open, which the inner
							// search checks.
							bool escalatorAhead = false;
							
							for(int j = 0 ; j < escalatorInGame.Count; j++)
							{
								koorX = (int)(Mathf.Abs(escalatorInGame[j].transform.position.x + xLatarNow) / 128);
								koorY = (int)(Mathf.Abs(escalatorInGame[j].transform.position.y - yLatarNow)/ 128) ;
								
								// y-1 > 0 keeps row y-2 inside the map; with y = 1 the test fails
								// and the ride stops.
								if(koorY == y-1 && koorX == x && y-1 > 0)
								{
									if(map[y-2,x] != 1 && map[y-2,x] != 2 && map[y-2,x] != 3 && map[y-2,x] != 7 && map[y-2,x] != 8 && map[y-2,x] != 9)
									{
										yMoveObj = yMoveObj - 1;
							
										animSwine = AnimatePosition.Do(swine.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(obj.transform.position.x,obj.transform.position.y+128,obj.transform.position.z),EZAnimation.linear,0.6f,0,null,cekNextMovingObj);
										koorSwineY = yMoveObj;
										
										// The object on the escalator ahead is recorded one cell
										// further along: its box_script.myType goes into map and
										// its GameObject into mapObj. This assumes that object
										// carries box_script. Its old cell is overwritten with 14
										// by cekNextMovingObj when the swine arrives there.
										map[y-2,x] = mapObj[y-1,x].GetComponent<box_script>().myType;
										mapObj[y-2,x] = mapObj[y-1,x];
									}
									else
									{
										// The ride stops here. If getBox is set, it is reparented
										// under the object named allObstacle; for myType 1 or 2,
										// its current grid cell is written to nextKoorY and
										// nextKoorX before endBox runs. Then the move flag is
										// cleared, clicks are allowed and quietSwine is
										// rescheduled.
										if(getBox != null)
										{
											getBox.transform.parent = GameObject.Find("allObstacle").transform;
											if(getBox.GetComponent<box_script>().myType == 1 || getBox.GetComponent<box_script>().myType == 2)
											{
												getBox.GetComponent<box_script>().nextKoorY =(int)(Mathf.Abs(getBox.transform.position.y - yLatarNow)/ 128) ;
												getBox.GetComponent<box_script>().nextKoorX = (int)(Mathf.Abs(getBox.transform.position.x + xLatarNow) / 128);
												getBox.GetComponent<box_script>().endBox();
											}
										}
										
										isMoving = false;
										
										//biar player kliked lagi
										blhKlik = true;
										InvokeRepeating("quietSwine",5,7);
									}
									
									// Only the first escalator found on the cell ahead is used.
									escalatorAhead = true;
									break;
								}
							}
							
							// No escalator sits on the blocked cell ahead, so the ride stops with
							// the same box release and hand-back of control.
							if(!escalatorAhead)
							{
								if(getBox != null)
								{		
									getBox.transform.parent = GameObject.Find("allObstacle").transform;
									if(getBox.GetComponent<box_script>().myType == 1 || getBox.GetComponent<box_script>().myType == 2)
									{
										getBox.GetComponent<box_script>().nextKoorY =(int)(Mathf.Abs(getBox.transform.position.y - yLatarNow)/ 128) ;
										getBox.GetComponent<box_script>().nextKoorX = (int)(Mathf.Abs(getBox.transform.position.x + xLatarNow) / 128);
										getBox.GetComponent<box_script>().endBox();
									}
								}
								
								isMoving = false;
								
								//biar player kliked lagi
								blhKlik = true;
								InvokeRepeating("quietSwine",5,7);
							}
						}
						
						// An escalator was found under (y, x), so the stop and path restart at the
						// end are skipped, even when this branch stopped the ride itself.
						noEscalatorUnder = false;
						
						break;
					}
				}
				
				// No escalator under the swine, so the ride ends here. The block at the end also
				// runs, because noEscalatorUnder is still true.
				if(noEscalatorUnder)
				{
					if(getBox != null)
					{
						getBox.transform.parent = GameObject.Find("allObstacle").transform;
						if(getBox.GetComponent<box_script>().myType == 1 || getBox.GetComponent<box_script>().myType == 2)
						{
							getBox.GetComponent<box_script>().nextKoorY = (int)(Mathf.Abs(getBox.transform.position.y - yLatarNow) / 128);
							getBox.GetComponent<box_script>().nextKoorX = (int)(Mathf.Abs(getBox.transform.position.x + xLatarNow) / 128);
							getBox.GetComponent<box_script>().endBox();
						}
					}
					
					isMoving = false;
								
					//biar player kliked lagi
					blhKlik = true;
					InvokeRepeating("quietSwine",5,7);
				}
			}
			else if(arahEscalator == "bawah" && y < l-1)
			{
				// Mirror of the "atas" branch with rows increasing; y < l-1 in the guard keeps row
				// y+1 inside the map.
				for(int o = 0 ; o < escalatorInGame.Count; o++)
				{
					koorX = (int)(Mathf.Abs(escalatorInGame[o].transform.position.x + xLatarNow) / 128);
					koorY = (int)(Mathf.Abs(escalatorInGame[o].transform.position.y - yLatarNow)/ 128) ;
					
					if(koorY == y && koorX == x)
					{
						if(map[y+1,x] != 1 && map[y+1,x] != 2 && map[y+1,x] != 3 && map[y+1,x] != 7 && map[y+1,x] != 8 && map[y+1,x] != 9)
						{
							yMoveObj = yMoveObj + 1;
								
							animSwine = AnimatePosition.Do(swine.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(obj.transform.position.x,obj.transform.position.y-128,obj.transform.position.z),EZAnimation.linear,0.6f,0,null,cekNextMovingObj);
							koorSwineY = yMoveObj;
							
							if(map[y+1,x] == 0)
							{
								map[y+1,x] = 20;
								mapObj[y+1,x] = swine.gameObject;
							}
						}
						else
						{
							bool escalatorAhead = false;
							
							for(int j = 0 ; j < escalatorInGame.Count; j++)
							{
								koorX = (int)(Mathf.Abs(escalatorInGame[j].transform.position.x + xLatarNow) / 128);
								koorY = (int)(Mathf.Abs(escalatorInGame[j].transform.position.y - yLatarNow)/ 128) ;
								
								// y+1 < l-1 keeps row y+2 inside the map.
								if(koorY == y+1 && koorX == x && y+1 < l-1)
								{
									if(map[y+2,x] != 1 && map[y+2,x] != 2 && map[y+2,x] != 3 && map[y+2,x] != 7 && map[y+2,x] != 8 && map[y+2,x] != 9)
									{
										yMoveObj = yMoveObj + 1;
							
										animSwine = AnimatePosition.Do(swine.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(obj.transform.position.x,obj.transform.position.y-128,obj.transform.position.z),EZAnimation.linear,0.6f,0,null,cekNextMovingObj);
										koorSwineY = yMoveObj;
										
										// The same forward shift of the object ahead as in the
										// "atas" branch, one row down.
										map[y+2,x] = mapObj[y+1,x].GetComponent<box_script>().myType;
										mapObj[y+2,x] = mapObj[y+1,x];
									}
									else
									{
										if(getBox != null)
										{
											getBox.transform.parent = GameObject.Find("allObstacle").transform;
											if(getBox.GetComponent<box_script>().myType == 1 || getBox.GetComponent<box_script>().myType == 2)
											{
												getBox.GetComponent<box_script>().nextKoorY =(int)(Mathf.Abs(getBox.transform.position.y - yLatarNow)/ 128) ;
												getBox.GetComponent<box_script>().nextKoorX = (int)(Mathf.Abs(getBox.transform.position.x + xLatarNow) / 128);
												getBox.GetComponent<box_script>().endBox();
											}
										}
										
										isMoving = false;
										
										//biar player kliked lagi
										blhKlik = true;
										InvokeRepeating("quietSwine",5,7);
									}
									
									escalatorAhead = true;
									break;
								}
							}
							
							if(!escalatorAhead)
							{
								if(getBox != null)
								{		
									getBox.transform.parent = GameObject.Find("allObstacle").transform;
									if(getBox.GetComponent<box_script>().myType == 1 || getBox.GetComponent<box_script>().myType == 2)
									{
										getBox.GetComponent<box_script>().nextKoorY =(int)(Mathf.Abs(getBox.transform.position.y - yLatarNow)/ 128) ;
										getBox.GetComponent<box_script>().nextKoorX = (int)(Mathf.Abs(getBox.transform.position.x + xLatarNow) / 128);
										getBox.GetComponent<box_script>().endBox();
									}
								}
								
								isMoving = false;
								
								//biar player kliked lagi
								blhKlik = true;
								InvokeRepeating("quietSwine",5,7);
							}
						}
						
						noEscalatorUnder = false;
						break;
					}
				}
				
				if(noEscalatorUnder)
				{
					if(getBox != null)
					{
						getBox.transform.parent = GameObject.Find("allObstacle").transform;
						if(getBox.GetComponent<box_script>().myType == 1 || getBox.GetComponent<box_script>().myType == 2)
						{
							getBox.GetComponent<box_script>().nextKoorY = (int)(Mathf.Abs(getBox.transform.position.y - yLatarNow) / 128);
							getBox.GetComponent<box_script>().nextKoorX = (int)(Mathf.Abs(getBox.transform.position.x + xLatarNow) / 128);
							getBox.GetComponent<box_script>().endBox();
						}
					}
					
					isMoving = false;
								
					//biar player kliked lagi
					blhKlik = true;
					InvokeRepeating("quietSwine",5,7);
				}
			}
			else if(arahEscalator == "kiri" && x > 0)
			{
				// Mirror for columns decreasing; x > 0 in the guard keeps column x-1 in range.
				for(int o = 0 ; o < escalatorInGame.Count; o++)
				{
					koorX = (int)(Mathf.Abs(escalatorInGame[o].transform.position.x + xLatarNow) / 128);
					koorY = (int)(Mathf.Abs(escalatorInGame[o].transform.position.y - yLatarNow)/ 128) ;
					
					if(koorY == y && koorX == x)
					{
						if(map[y,x-1] != 1 && map[y,x-1] != 2 && map[y,x-1] != 3 && map[y,x-1] != 7 && map[y,x-1] != 8 && map[y,x-1] != 9)
						{
							xMoveObj = xMoveObj - 1;
					
							animSwine = AnimatePosition.Do(swine.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(obj.transform.position.x-128,obj.transform.position.y,obj.transform.position.z),EZAnimation.linear,0.6f,0,null,cekNextMovingObj);
							koorSwineX = xMoveObj;
							
							if(map[y,x-1] == 0)
							{
								map[y,x-1] = 20;
								mapObj[y,x-1] = swine.gameObject;
							}
						}
						else
						{
							bool escalatorAhead = false;
							
							for(int j = 0 ; j < escalatorInGame.Count; j++)
							{
								koorX = (int)(Mathf.Abs(escalatorInGame[j].transform.position.x + xLatarNow) / 128);
								koorY = (int)(Mathf.Abs(escalatorInGame[j].transform.position.y - yLatarNow)/ 128) ;
								
								// x-1 > 0 keeps column x-2 in range.
								if(koorY == y && koorX == x-1 && x-1 > 0)
								{
									if(map[y,x-2] != 1 && map[y,x-2] != 2 && map[y,x-2] != 3 && map[y,x-2] != 7 && map[y,x-2] != 8 && map[y,x-2] != 9)
									{
										xMoveObj = xMoveObj - 1;
								
										animSwine = AnimatePosition.Do(swine.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(obj.transform.position.x-128,obj.transform.position.y,obj.transform.position.z),EZAnimation.linear,0.6f,0,null,cekNextMovingObj);
										
										koorSwineX = xMoveObj;
										
										map[y,x-2] = mapObj[y,x-1].GetComponent<box_script>().myType;
										mapObj[y,x-2] = mapObj[y,x-1];
									}
									else
									{
										if(getBox != null)
										{
											getBox.transform.parent = GameObject.Find("allObstacle").transform;
											if(getBox.GetComponent<box_script>().myType == 1 || getBox.GetComponent<box_script>().myType == 2)
											{
												getBox.GetComponent<box_script>().nextKoorY =(int)(Mathf.Abs(getBox.transform.position.y - yLatarNow)/ 128) ;
												getBox.GetComponent<box_script>().nextKoorX = (int)(Mathf.Abs(getBox.transform.position.x + xLatarNow) / 128);
												getBox.GetComponent<box_script>().endBox();
											}
										}
										
										isMoving = false;
										
										//biar player kliked lagi
										blhKlik = true;
										InvokeRepeating("quietSwine",5,7);
									}
									
									escalatorAhead = true;
									break;
								}
							}
							
							if(!escalatorAhead)
							{
								if(getBox != null)
								{		
									getBox.transform.parent = GameObject.Find("allObstacle").transform;
									if(getBox.GetComponent<box_script>().myType == 1 || getBox.GetComponent<box_script>().myType == 2)
									{
										getBox.GetComponent<box_script>().nextKoorY =(int)(Mathf.Abs(getBox.transform.position.y - yLatarNow)/ 128) ;
										getBox.GetComponent<box_script>().nextKoorX = (int)(Mathf.Abs(getBox.transform.position.x + xLatarNow) / 128);
										getBox.GetComponent<box_script>().endBox();
									}
								}
								
								isMoving = false;
								
								//biar player kliked lagi
								blhKlik = true;
								InvokeRepeating("quietSwine",5,7);
							}
						}
						
						noEscalatorUnder = false;
						break;
					}
				}
				
				if(noEscalatorUnder)
				{
					if(getBox != null)
					{
						getBox.transform.parent = GameObject.Find("allObstacle").transform;
						if(getBox.GetComponent<box_script>().myType == 1 || getBox.GetComponent<box_script>().myType == 2)
						{
							getBox.GetComponent<box_script>().nextKoorY = (int)(Mathf.Abs(getBox.transform.position.y - yLatarNow) / 128);
							getBox.GetComponent<box_script>().nextKoorX = (int)(Mathf.Abs(getBox.transform.position.x + xLatarNow) / 128);
							getBox.GetComponent<box_script>().endBox();
						}
					}
					
					isMoving = false;
								
					//biar player kliked lagi
					blhKlik = true;
					InvokeRepeating("quietSwine",5,7);
				}
			}
			else if(arahEscalator == "kanan" && x < p-1)
			{
				// Mirror for columns increasing, with p bounding the columns.
				for(int o = 0 ; o < escalatorInGame.Count; o++)
				{
					koorX = (int)(Mathf.Abs(escalatorInGame[o].transform.position.x + xLatarNow) / 128);
					koorY = (int)(Mathf.Abs(escalatorInGame[o].transform.position.y - yLatarNow)/ 128) ;
					
					if(koorY == y && koorX == x)
					{
						if(map[y,x+1] != 1 && map[y,x+1] != 2 && map[y,x+1] != 3 && map[y,x+1] != 7 && map[y,x+1] != 8 && map[y,x+1] != 9)
						{
							xMoveObj = xMoveObj + 1;
					
							animSwine = AnimatePosition.Do(swine.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(obj.transform.position.x+128,obj.transform.position.y,obj.transform.position.z),EZAnimation.linear,0.6f,0f,null,cekNextMovingObj);
							koorSwineX = xMoveObj;
							
							if(map[y,x+1] == 0)
							{
								map[y,x+1] = 20;
								mapObj[y,x+1] = swine.gameObject;
							}
						}
						else
						{
							bool escalatorAhead = false;
							
							for(int j = 0 ; j < escalatorInGame.Count; j++)
							{
								koorX = (int)(Mathf.Abs(escalatorInGame[j].transform.position.x + xLatarNow) / 128);
								koorY = (int)(Mathf.Abs(escalatorInGame[j].transform.position.y - yLatarNow)/ 128) ;
								
								// x+1 < p-1 keeps column x+2 in range.
								if(koorY == y && koorX == x+1 && x+1 < p-1)
								{
									if(map[y,x+2] != 1 && map[y,x+2] != 2 && map[y,x+2] != 3 && map[y,x+2] != 7 && map[y,x+2] != 8 && map[y,x+2] != 9)
									{
										xMoveObj = xMoveObj + 1;
								
										animSwine = AnimatePosition.Do(swine.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(obj.transform.position.x+128,obj.transform.position.y,obj.transform.position.z),EZAnimation.linear,0.6f,0,null,cekNextMovingObj);
										
										koorSwineX = xMoveObj;
										
										map[y,x+2] = mapObj[y,x+1].GetComponent<box_script>().myType;
										mapObj[y,x+2] = mapObj[y,x+1];
									}
									else
									{
										if(getBox != null)
										{
											getBox.transform.parent = GameObject.Find("allObstacle").transform;
											if(getBox.GetComponent<box_script>().myType == 1 || getBox.GetComponent<box_script>().myType == 2)
											{
												getBox.GetComponent<box_script>().nextKoorY =(int)(Mathf.Abs(getBox.transform.position.y - yLatarNow)/ 128) ;
												getBox.GetComponent<box_script>().nextKoorX = (int)(Mathf.Abs(getBox.transform.position.x + xLatarNow) / 128);
												getBox.GetComponent<box_script>().endBox();
											}
										}
										
										isMoving = false;
										
										//biar player kliked lagi
										blhKlik = true;
										InvokeRepeating("quietSwine",5,7);
									}
									
									escalatorAhead = true;
									break;
								}
							}
							
							if(!escalatorAhead)
							{
								if(getBox != null)
								{		
									getBox.transform.parent = GameObject.Find("allObstacle").transform;
									if(getBox.GetComponent<box_script>().myType == 1 || getBox.GetComponent<box_script>().myType == 2)
									{
										getBox.GetComponent<box_script>().nextKoorY =(int)(Mathf.Abs(getBox.transform.position.y - yLatarNow)/ 128) ;
										getBox.GetComponent<box_script>().nextKoorX = (int)(Mathf.Abs(getBox.transform.position.x + xLatarNow) / 128);
										getBox.GetComponent<box_script>().endBox();
									}
								}
								
								isMoving = false;
								
								//biar player kliked lagi
								blhKlik = true;
								InvokeRepeating("quietSwine",5,7);
							}
						}
						
						noEscalatorUnder = false;
						break;
					}
				}
				
				if(noEscalatorUnder)
				{
					if(getBox != null)
					{
						getBox.transform.parent = GameObject.Find("allObstacle").transform;
						if(getBox.GetComponent<box_script>().myType == 1 || getBox.GetComponent<box_script>().myType == 2)
						{
							getBox.GetComponent<box_script>().nextKoorY = (int)(Mathf.Abs(getBox.transform.position.y - yLatarNow) / 128);
							getBox.GetComponent<box_script>().nextKoorX = (int)(Mathf.Abs(getBox.transform.position.x + xLatarNow) / 128);
							getBox.GetComponent<box_script>().endBox();
						}
					}
					
					isMoving = false;
								
					//biar player kliked lagi
					blhKlik = true;
					InvokeRepeating("quietSwine",5,7);
				}
			}
			
			// Reached when no escalator lay under (y, x), or when no direction branch ran, for
			// example "atas" with y = 0 or an unrecognised direction string. Besides releasing the
			// box and handing back control, this block restarts path following.
			if(noEscalatorUnder)
			{
				if(getBox != null)
				{
					getBox.transform.parent = GameObject.Find("allObstacle").transform;
					if(getBox.GetComponent<box_script>().myType == 1 || getBox.GetComponent<box_script>().myType == 2)
					{
						getBox.GetComponent<box_script>().nextKoorY =(int)(Mathf.Abs(getBox.transform.position.y - yLatarNow)/ 128) ;
						getBox.GetComponent<box_script>().nextKoorX = (int)(Mathf.Abs(getBox.transform.position.x + xLatarNow) / 128);
						getBox.GetComponent<box_script>().endBox();
					}
				}
				
				isMoving = false;
							
				//biar player kliked lagi
				blhKlik = true;
				// the stop block of the direction branch may have scheduled it already
				CancelInvoke("quietSwine");
				InvokeRepeating("quietSwine",5,7);
				
				// jalur is rebuilt with only the swine's current tile and idx is reset, so
				// ikutJalur continues from where the ride left the swine.
				jalur.Clear();
				idx = 0;
				jalur.Add(emptyObj[koorSwineY,koorSwineX]);
				ikutJalur();
			}
		}
	}
	
	/// <summary>
	/// Completion callback for each 0.6 second escalator step. Discovered wolves record their next
	/// move. If an escalator sits on the cell just reached, that cell is restored to 14. The ride
	/// then continues through movingObj from the stored fields, unless an arrow key is held.
	/// </summary>
	private void cekNextMovingObj(EZAnimation anim)
	{
		if(!stopcek)
		{
			if(wolfInGame.Count > 0)
			{
				for(int i=0; i < wolfInGame.Count; i++)
				{
					if(wolfInGame[i].gameObject.GetComponent<wolf_script>().discovered)
					{
						wolfInGame[i].gameObject.GetComponent<wolf_script>().saveNextMove();
					}
				}
			}
			
			// yMoveObj and xMoveObj already hold the cell just reached, because movingObj updated
			// them before starting the animation. Writing 14 replaces whatever movingObj left in
			// that cell.
			for(int i = 0; i < escalatorInGame.Count; i ++)
			{
				if((int)(Mathf.Abs(escalatorInGame[i].transform.position.y - yLatarNow) / 128) == yMoveObj)
				{
					if((int)(Mathf.Abs(escalatorInGame[i].transform.position.x + xLatarNow) / 128) == xMoveObj)
					{
						map[yMoveObj,xMoveObj] = 14;
						mapObj[yMoveObj,xMoveObj] = escalatorInGame[i].gameObject;
						
						break;
					}
				}
			}
			
			// With no arrow key held, movingObj uses the new cell to decide whether the ride goes
			// on, stops, or restarts path following.
			if(!Input.GetKey(KeyCode.UpArrow) && !Input.GetKey(KeyCode.DownArrow) && !Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow) )
			{
				movingObj(getMoveObj,yMoveObj,xMoveObj,arahEscalator);
			}
			else
			{
				// A held arrow key ends the ride at once: control returns to the player, then
				// cekItemOnEscalator runs.
				isMoving = false;
				
				//biar player kliked lagi
				blhKlik = true;
				InvokeRepeating("quietSwine",5,7);
				
				cekItemOnEscalator();
			}
		}
	}
	#endregion

}
