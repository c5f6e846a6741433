/*
 * Each frame, reads keyboard, mouse and touch input and turns it into edits of the mouth model:
 * the mouth opening, a reference finger, a marker on the gums and a syringe that can be
 * translated, rotated or pushed along its axis. Control branches first on isTutorial, then on
 * currentProcedure ("NAI", "INF" or neither), then on currentMission and currentMode, so the same
 * drag does different things at each step. Every branch reads the same per-frame drag delta from
 * currentPos and lastPos in viewport units. The results are written as blend-shape weights on the
 * mouth meshes and, last, as a jaw pose interpolated from the opening value.
 */
using System.Collections;
using Boo.Lang;
using UnityEngine;

public partial class Mouth : MonoBehaviour
{
	/// <summary>
	/// Runs once per frame and drives the whole lesson. It handles the keyboard shortcuts, then the
	/// drag input for the current procedure and mission, then poses the jaw bone from the mouth
	/// opening value. While the game is paused only the keyboard shortcuts run: the drag section
	/// and the jaw pose are skipped.
	/// </summary>
	public virtual void  Update (){
if (Input.GetKeyDown (KeyCode.A)) {
		Aspirar ();
		}
		if (Input.GetKeyDown (KeyCode.I)) {
			Injetar ();
		}
// Space advances differently per procedure. In NAI, mission 2 ends the finger placement, mission 3
// calls NextMission and mission 4 ends the syringe placement; any other NAI mission ignores it. In
// INF every mission calls NextMission.
if (Input.GetKeyDown (KeyCode.Space)) {
		if(currentProcedure=="NAI"){
		if (currentMission == 2) {
			FinishedReferenceFingerPosition ();
		} else if (currentMission == 3) {
			NextMission ();
		} else if (currentMission == 4) {
			FinishedSyringePosition();
		}
		}else if (currentProcedure == "INF") {
		NextMission ();
		}
		}
		if(!menuFunctions.gamePaused){
		// Camera pitch is mirrored (360 minus the angle) and then folded into -180..180. For
		// example, a local x of 20 gives 340 and then -20, and a local x of 350 gives 10.
		float maxilarAngX =360-rotateCamera.transform.localEulerAngles.x;
		if (!(maxilarAngX <= 180)){maxilarAngX=maxilarAngX-360;
				}
		float maxilarAngY =rArm_X.transform.localEulerAngles.z-198;
		float distMaxilar = (maxilarAngX- maxilarAngY);
		// xAngle and yAngle fold the camera yaw and the syringe parent's pitch into -180..180 the
		// same way. Only the sign of their difference, distXY, is used later: it decides which way
		// a horizontal drag pushes the syringe in mode 2.
		float xAngle =360-rotateCamera.transform.localEulerAngles.y; 
		if (!(xAngle <= 180)){xAngle=xAngle-360;
			}
		float yAngle =rArm_X.transform.parent.transform.localEulerAngles.x;
		if (!(yAngle <= 180)){yAngle=yAngle-360;}
		float distXY = (xAngle- yAngle);
		
		// lastPos keeps the previous frame's pointer and currentPos the new one, both in viewport
		// units (0..1), so every drag below works on the per-frame difference.
		lastPos = currentPos;
		currentPos = Camera.main.ScreenToViewportPoint (Input.mousePosition);
		// On the press frame lastPos is reset to the current point. This makes the first delta
		// zero, so the pointer's jump since the last release is not read as a drag.
		if (Input.GetMouseButtonDown (0)) {
			lastPos = Camera.main.ScreenToViewportPoint (Input.mousePosition);	
		}
		// In the tutorial branch each mission waits for one gesture. invokedNextStep makes
		// FinishTutorialStep fire only once while the flag stays set.
		if(isTutorial){
		if (currentMission == 0) {
		// Mission 0 adds up the length of right-button drags; once the total reaches 0.5 viewport
		// units (half the screen), step 1 is finished.
		if (Input.GetMouseButton (1)) {
		mouseDownPosTutorial += Vector3.Distance (currentPos, lastPos);
		if (!(mouseDownPosTutorial < 0.5f)) {
			if (!invokedNextStep) {
		invokedNextStep = true;
		FinishTutorialStep (1);
				}
			}
		}
		} else if (currentMission == 1) {
				// Mission 1 sums the absolute frame-to-frame change of cam.fieldOfView, so zooming
				// in and zooming out both count; 50 degrees in total finishes step 2.
				lastWheel = currentWheel;
				currentWheel = cam.fieldOfView;
				mouseWheelTutorial += Mathf.Abs (currentWheel - lastWheel);
					if (!(mouseWheelTutorial < 50)) {
						if (!invokedNextStep) {
				invokedNextStep = true;
				FinishTutorialStep (2);
					}
				}
		} else if (currentMission == 2) {
			// Mission 2 opens the mouth with a one-finger vertical drag. Dragging down raises both
			// values by 100 per viewport unit, so a drag of 0.1 adds 10. The jaw value is clamped
			// to 0..80 and the lips value to 0..60.
			if (Input.GetMouseButton (0)) {
				if (!isChangingTransparency) {
					if (Input.touchCount == 1) {
						if (canOpenMouthTutorial) {
							mouthOpenValue -= ((currentPos.y - lastPos.y) * 100);
							mouthOpenValue = Mathf.Clamp (mouthOpenValue, 0, 80);
							lipsOpenValue -= ((currentPos.y - lastPos.y) * 100);
							lipsOpenValue = Mathf.Clamp (lipsOpenValue, 0, 60);
					}
				}
			}
		}
			// Reaching the full opening of 80 blocks further opening through canOpenMouthTutorial
			// and finishes step 3.
			if (mouthOpenValue == 80) {
				if (!invokedNextStep) {
	canOpenMouthTutorial = false;
	invokedNextStep = true;
	FinishTutorialStep (3);
				}
			}
		} else if (currentMission >= 3) {
					// Missions 3, 4 and 5 each wait for the syringe mode they teach: mode 2 with
					// vertical drag, then mode 1 and mode 0 with drags in any direction. Each
					// needs 0.5 viewport units accumulated in valueTutorial.
					if (currentMission == 3) {
					if (currentMode == 2) {
					if (Input.GetMouseButton (0)) {
					valueTutorial += Mathf.Abs (currentPos.y - lastPos.y);
					if (!(valueTutorial <= 0.5f)) {
						if (!invokedNextStep) {
	invokedNextStep = true;
	FinishTutorialStep (4);
								}
							}
						}
					}
				}
		if (currentMission == 4) {
					if (currentMode == 1) {
					if (Input.GetMouseButton (0)) {
					valueTutorial += Vector3.Distance(currentPos, lastPos);
					if (!(valueTutorial <= 0.5f)) {
					if (!invokedNextStep) {
					invokedNextStep = true;
	FinishTutorialStep (5);
								}
							}
						}
					}
				}
			if (currentMission == 5) {
					if (currentMode == 0) {
					if (Input.GetMouseButton (0)) {
					valueTutorial += Vector3.Distance(currentPos, lastPos);
					if (!(valueTutorial <= 0.5f)) {
					if (!invokedNextStep) {
					invokedNextStep = true;
	FinishTutorialStep (6);
									}
								}
							}
						}
					}
				// From mission 3 on, the real syringe controls also run in the selected mode, so
				// the tutorial gesture moves the syringe as well as counting toward the step.
				if (currentMode == 0) {
		if (Input.GetMouseButton (0)) {
			if (!isChangingTransparency) {
				if (Input.touchCount == 1) {
					// Mode 0 translates the syringe in the camera's screen plane. The horizontal
					// delta is scaled by 10 and negated on the right side, and the Translate call
					// negates it again there. The two negations cancel, so on both sides the
					// syringe follows the drag; only the sign stored in posValue.z differs.
					if (isRightSide){
				posValue.z = ((-(currentPos.x - lastPos.x))) * 10;
						}else{
				posValue.z = ((currentPos.x - lastPos.x)) * 10;
				}
							posValue.y = ((currentPos.y - lastPos.y)) * 10;
							// Clamping to ±0.4 caps the speed. A 0.02 viewport step gives 0.2, but
							// a 0.1 jump would give 1.0 and is cut to 0.4.
							posValue.y = Mathf.Clamp (posValue.y, -0.4f, 0.4f);
							posValue.z = Mathf.Clamp (posValue.z, -0.4f, 0.4f);
							// These samples are taken before this frame's Translate, so offset
							// holds the syringe movement from the previous frame, and offsetMouse
							// holds the raw pointer delta.
							lastPosSyringe = currentPosSyringe;
							currentPosSyringe = rArm.transform.position;
							offset = currentPosSyringe - lastPosSyringe;
							offsetMouse.x = currentPos.x - lastPos.x;
							offsetMouse.y = currentPos.y - lastPos.y;
					// canMoveX and canMoveY gate each axis separately. Each step is posValue times
					// deltaTime times translateVel, along the camera's right or up vector in world
					// space.
					if (canMoveX) {
						if (isRightSide){
					rArm.transform.Translate (((-posValue.z) * cam.transform.right * Time.deltaTime) * translateVel, Space.World);
						}else{
					rArm.transform.Translate (((posValue.z) * cam.transform.right * Time.deltaTime) * translateVel, Space.World);
					}		
						}
					if (canMoveY) {
					rArm.transform.Translate (((posValue.y) * cam.transform.up * Time.deltaTime) * translateVel, Space.World);
					}
						
				}
			}
		}
			} else if (currentMode == 1) {
		if (Input.GetMouseButton (0)) {
			if (!isChangingTransparency) {
				if (Input.touchCount == 1) {
					// Mode 1 rotates the syringe. The current and last local angles of rArm_X are
					// recorded first, which gives per-frame angle offsets measured before this
					// frame's rotation.
					lastAngleZSyringe = currentAngleZSyringe;
					currentAngleZSyringe = rArm_X.transform.localEulerAngles.z;
					offsetAngleZ = currentAngleZSyringe - lastAngleZSyringe;
					lastAngleXSyringe = currentAngleXSyringe;
					currentAngleXSyringe = rArm_X.transform.parent.transform.localEulerAngles.x;
					offsetAngleX = currentAngleXSyringe - lastAngleXSyringe;
					// Vertical drag becomes a roll step about the parent's forward axis. For
					// example, dy = 0.01 at deltaTime 0.016 gives 0.32 degrees, and every step is
					// capped at ±0.5.
					float deltaAngZ = ((currentPos.y - lastPos.y)) * Time.deltaTime*2000;
								
								deltaAngZ = Mathf.Clamp(deltaAngZ,-0.5f,0.5f);
								float ang1 = rArm.transform.parent.transform.localEulerAngles.z;
								// The target angle is clamped to minArmAngZ..maxArmAngZ and only
								// the difference is applied, so the arm stops at its limits
								// instead of having its angle set outright.
								float rot = Mathf.Clamp(ang1+deltaAngZ,minArmAngZ,maxArmAngZ);
								float dif = rot-ang1;

					// While the needle is inside, the turn pivots on innerCheekCollisionPoint so
					// the needle keeps its entry point; otherwise it pivots on the syringe's own
					// position.
					if (needleIsInside) {
					rArm.transform.parent.transform.RotateAround(innerCheekCollisionPoint.transform.position,rArm.transform.parent.transform.forward, dif);
					}else {
					rArm.transform.parent.transform.RotateAround(rArm.transform.position,rArm.transform.parent.transform.forward, dif);
					}
					// Horizontal drag gives a yaw step, capped at ±1 degree and applied around
					// world down.
					float deltaAngX = ((currentPos.x - lastPos.x)) * Time.deltaTime*2000;
								
								deltaAngX = Mathf.Clamp(deltaAngX,-1,1);
								float ang2 = rArm_X.transform.parent.transform.localEulerAngles.x;
								
								// localEulerAngles reports 0..360, so the parent pitch is folded
								// into -180..180 before clamping. For example, 350 becomes -10; a
								// step of 1 then gives rot2 = -9 and dif2 = 1.
								if (!(ang2 <= 180)){
							ang2-=360;
                        }		
							float rot2;						
								if (!(ang2+deltaAngX <= 180)){
								rot2 = ang2+deltaAngX-360;
                        }else{
								rot2 = ang2+deltaAngX;
                        }		
								rot2 = Mathf.Clamp(rot2,minArmAngX,maxArmAngX);
								float dif2 = rot2-ang2;
					if (needleIsInside) {
					rArm_X.transform.parent.transform.RotateAround(innerCheekCollisionPoint.transform.position,Vector3.down, dif2);
					}else {
					rArm_X.transform.parent.transform.RotateAround(rArm.transform.position,Vector3.down, dif2);
					}
					
				} 
			}
		}
			} else if (currentMode == 2) {
		if (Input.GetMouseButton (0)) {
			if (!isChangingTransparency) {
				if (Input.touchCount == 1) {
					if (canClick) {
						// Mode 2 pushes the syringe along its own axis by changing its local y.
						// This only happens while clicks are allowed and no aspiration is running.
						if (!estaAspirando) {
							// zValue is resynced from the transform on press, so the push starts
							// from where the syringe actually is.
							if (Input.GetMouseButtonDown (0)) {
							zValue = rArm.transform.localPosition.y;
							}
							
							if (canMove) {
								
								// The two syringe reference points are projected to the viewport,
								// which gives the direction of the syringe axis on screen.
								Vector3 Point1 = Camera.main.WorldToViewportPoint (points_Syringe [0].transform.position);
								Vector3 Point2 = Camera.main.WorldToViewportPoint (points_Syringe [1].transform.position);
								
								// Both slopes are dx/dy. A drag with no vertical change divides by
								// zero, giving infinity, or NaN if there was no motion at all; the
								// check below catches both cases.
								float slope_AB_c3 = (Point2.x - Point1.x) * 1 / (Point2.y - Point1.y) * 1;
								float slope_delta_c3 = (currentPos.x - lastPos.x) * 1 / (currentPos.y - lastPos.y) * 1;
								
								// distX is positive for a leftward drag and is capped at ±0.4
								// viewport units.
								float distX =  lastPos.x - currentPos.x;
								distX = Mathf.Clamp(distX,-0.4f,0.4f);
								if (!(float.IsNaN (slope_delta_c3) || float.IsInfinity (slope_delta_c3) || float.IsNegativeInfinity (slope_delta_c3) || float.IsPositiveInfinity (slope_delta_c3))) {
									float slopediff = slope_AB_c3 - slope_delta_c3;
									float lastdist_AB_c3 = Vector3.Distance (Point2, lastPos);
									float dist_AB_c3 = Vector3.Distance (Point2, currentPos);
									float difdist_AB_c3 = lastdist_AB_c3 - dist_AB_c3;
									float dist = Vector3.Distance (currentPos, lastPos);
									
									dist = Mathf.Clamp(dist,0,0.4f);
								// An axis with |dx/dy| of 2 or more lies mostly horizontal on
								// screen. Only the horizontal drag counts then, and the sign of
								// distXY chooses the direction. Example: axis points at x 0.4 and
								// 0.6, y 0.5 and 0.55 give a slope of 4; a drag from x 0.50 to
								// 0.48 gives distX 0.02, which at deltaTime 0.016 changes zValue
								// by 0.096.
								if (Mathf.Abs (slope_AB_c3) >= 2) {
									print("distX = "+distX);
										if (distXY < 0){
										zValue -= distX*Time.deltaTime*300;
										}else{
										zValue += distX*Time.deltaTime*300;}
								} else {
									print("dist = "+dist);
										// For a steeper axis the drag counts only if its dx/dy is
										// within 0.5 of the axis slope. Its length then moves
										// zValue: down when the pointer got closer to Point2, up
										// when it moved away.
										if (Mathf.Abs (slopediff) < 0.5f) {
											if (difdist_AB_c3 > 0) {

												zValue -= (dist*Time.deltaTime*300);
											} else {
												zValue += dist*Time.deltaTime*300;
											}
										}
									}
								} else {
									// A purely horizontal drag has no finite slope, so it can only
									// act through the mostly-horizontal-axis case.
									print("distX = "+distX);
										if (Mathf.Abs (slope_AB_c3) >= 2) {
											if (distXY < 0){
										zValue -= distX*Time.deltaTime*300;
										}else{
										zValue += distX*Time.deltaTime*300;}
									}
								}
								
								// The result is clamped between maxSyringeY and -5 and written
								// back as the local y, leaving local x and z untouched.
								zValue = Mathf.Clamp (zValue, maxSyringeY, -5);
								Vector3 syringePos = rArm.transform.localPosition;
								syringePos.y = zValue;
								rArm.transform.localPosition = syringePos;
							}
						}
					}
				}
			}
		}
			}	
			// The number keys select modes in reverse order: 3 selects translate (0), 2 selects
			// rotate (1) and 1 selects push (2).
			if (Input.GetKeyDown (KeyCode.Alpha3)) {
			SelectMode (0);
			}
			if (Input.GetKeyDown (KeyCode.Alpha2)) {
			SelectMode (1);
			}
			if (Input.GetKeyDown (KeyCode.Alpha1)) {
			SelectMode (2);
			}
			if (Input.GetKeyDown (KeyCode.R)) {
			RestartSyringe ();
		}
			// Releasing the left button clears syringeColliding.
			if (Input.GetMouseButtonUp (0)) {
			syringeColliding = false;
		}
		}
		// Blend shape 0 on both mouth meshes follows the jaw opening, and shape 46 follows the
		// lips opening.
		mouth.SetBlendShapeWeight (0, mouthOpenValue);
		mouthBack.SetBlendShapeWeight (0, mouthOpenValue);
		mouth.SetBlendShapeWeight (46, lipsOpenValue);
		} else if (currentProcedure == "NAI") {
		// In NAI missions 4 and 5, the R key calls RestartSyringe.
		if (currentMission == 4 || currentMission == 5) {	
		if (Input.GetKeyDown (KeyCode.R)) {
			RestartSyringe ();
		}
		}
		// When the mouth reaches its full opening of 80 in mission 1, clicks are blocked and the
		// finger on the active side is animated to local y -15 over half a second, with CanClick
		// called on completion. posLeftFinger is set to -15, 1 so the finger drag starts from that
		// pose, and then NextMission runs.
		if (mouthOpenValue == 80 && currentMission == 1) {
					canClick = false;
					if (isRightSide) {
			iTween.MoveTo (leftFinger.gameObject, new Hashtable { {"y", -15.0f}, {"time", 0.5f}, {"islocal", true}, {"oncompletetarget", gameObject}, 
						{"oncomplete", "CanClick"} });	
			posLeftFinger.x = -15;
			posLeftFinger.y = 1;
					} else {
			iTween.MoveTo (leftFinger2.gameObject, new Hashtable { {"y", -15.0f}, {"time", 0.5f}, {"islocal", true}, {"oncompletetarget", gameObject}, 
						{"oncomplete", "CanClick"} });
			posLeftFinger.x = -15;
			posLeftFinger.y = 1;
		}
					NextMission ();
		}
		
		// Missions -1 and 1 open the mouth by vertical drag at the same scale as the tutorial,
		// gated here by canInteract.
		if (currentMission == -1 || currentMission == 1) {
			if (Input.GetMouseButton (0)) {
				if (canInteract) {
				if (!isChangingTransparency) {
					if (Input.touchCount == 1) {
						if (!isTutorial) {
							mouthOpenValue -= ((currentPos.y - lastPos.y) * 100);
							mouthOpenValue = Mathf.Clamp (mouthOpenValue, 0, 80);
							
							lipsOpenValue -= ((currentPos.y - lastPos.y) * 100);
							lipsOpenValue = Mathf.Clamp (lipsOpenValue, 0, 60);
							// Once the opening reaches 5, the pending help invokes are cancelled
							// and the help cursor, if active, is stopped and hidden.
							if (mouthOpenValue >= 5) {
							CancelInvoke ("MoveCursorHelp");
							CancelInvoke ("OpenMouthHelp");

							if (cursorHelp.active) {

							iTween.Stop (cursorHelp);
							cursorHelp.SetActive (false);
							}
						}
					
					// Once the mission has started, side-specific shapes also follow the opening:
					// 8 and 11 on the right side, 9 and 13 on the left.
					if (missionStarted) {
					if (isRightSide) {
					mouth.SetBlendShapeWeight (8, mouthOpenValue);
					mouth.SetBlendShapeWeight (11, mouthOpenValue);
					} else {
					mouth.SetBlendShapeWeight (9, mouthOpenValue);
					mouth.SetBlendShapeWeight (13, mouthOpenValue);
						}	
					}
				}
			}
		}
				}
			}
	} else if (currentMission == 2) {
			if (Input.GetMouseButton (0)) {
				if (!isChangingTransparency) {
					if (Input.touchCount == 1) {
						if (canClick) {
							// Mission 2 moves the reference finger. When the camera rig's yaw is
							// within 10 degrees of 0, only vertical drag counts. delta.y is last
							// minus current, so dragging up makes it negative and raises
							// posLeftFinger.x by 300 times the distance per second.
							if (rotateCamera.transform.eulerAngles.y > 350 || rotateCamera.transform.eulerAngles.y < 10) {
							Vector3 delta = lastPos - currentPos;
							posLeftFinger.x -= (delta.y * Time.deltaTime * 300);
							
							} else {

							Vector3 Point1;
							Vector3 Point2;
						if (isRightSide) {
							Point1 = Camera.main.WorldToViewportPoint (points_R_finger [0].transform.position);
							Point2 = Camera.main.WorldToViewportPoint (points_R_finger [1].transform.position);
						} else {
							Point1 = Camera.main.WorldToViewportPoint (points_L_finger [0].transform.position);
							Point2 = Camera.main.WorldToViewportPoint (points_L_finger [1].transform.position);
						}

						// pontos de toque atual e último 
						Vector3 delta2 = lastPos - currentPos;
						float slope_AB_c = (Point1.y - Point2.y) * 1 / (Point1.x - Point2.x) * 1;
						float angulo =Mathf.Atan(slope_AB_c);
						float angle ;
						float currentAngleCameraX;
						float currentAngleCameraY;
						if(isRightSide){
						// At other views the drag is rotated by the angle, in radians, between the
						// camera's forward and the side's reference transform. This angle replaces
						// the one computed from the finger points.
						currentAngleCameraX = Vector3.Angle (Camera.main.transform.forward,vetor3_R.forward) * Mathf.Deg2Rad;
						currentAngleCameraY = Vector3.Angle (Camera.main.transform.up,vetor3_R.up) * Mathf.Deg2Rad;
						}else{
						currentAngleCameraX = Vector3.Angle (Camera.main.transform.forward,vetor3_L.forward) * Mathf.Deg2Rad;
						currentAngleCameraY= Vector3.Angle (Camera.main.transform.up,vetor3_L.up) * Mathf.Deg2Rad;
						}
						 angle = currentAngleCameraX;
						 angulo = currentAngleCameraX;
						
						// This is a 2D rotation of the drag: x2 = dx cos a - dy sin a, y2 = dx sin
						// a + dy cos a. For a = 0 the drag passes through unchanged.
						float x2 = delta2.x*Mathf.Cos (angulo) - delta2.y*Mathf.Sin (angulo);
						float y2 = delta2.x*Mathf.Sin (angulo) + delta2.y*Mathf.Cos (angulo);
						// y2 moves posLeftFinger.x at a gain of 600 and x2 moves posLeftFinger.y
						// at 300. The sign of the x move depends on which yaw range the camera rig
						// is in, with different ranges for each side.
						if(isRightSide){
							if (!(rotateCamera.transform.eulerAngles.y < 10) && (rotateCamera.transform.eulerAngles.y  < 180)) {	
							posLeftFinger.x += y2 * Time.deltaTime*600;
							} else {						
							posLeftFinger.x -= y2 * Time.deltaTime*600;							
							}	
						}else{
							if (rotateCamera.transform.eulerAngles.y > 180  && rotateCamera.transform.eulerAngles.y <= 350) {
							posLeftFinger.x -= y2 * Time.deltaTime*600;
							}else {
							posLeftFinger.x += y2 * Time.deltaTime*600;
							}
						}
						posLeftFinger.y += x2 * Time.deltaTime*300;

						}
						// Limits differ by side and by whether the thumb is used. In all four
						// cases x has -15 as its low end, which is the pose the finger is sent to
						// when the mouth reaches full opening.
						if (isRightSide) {
							if (isThumb) {
							posLeftFinger.x = Mathf.Clamp (posLeftFinger.x, -15, 0.9f);
							posLeftFinger.y = Mathf.Clamp (posLeftFinger.y, 0, 1.93f);
							} else {
							posLeftFinger.x = Mathf.Clamp (posLeftFinger.x, -15, 0.79f);
							posLeftFinger.y = Mathf.Clamp (posLeftFinger.y, 0, 2.80f);
							}
						
						} else if (!isRightSide) {
						if (isThumb) {
						posLeftFinger.x = Mathf.Clamp (posLeftFinger.x, -15, 1.57f);
						posLeftFinger.y = Mathf.Clamp (posLeftFinger.y, 0, 1.93f);
						} else {
						posLeftFinger.x = Mathf.Clamp (posLeftFinger.x, -15, 0.79f);
						posLeftFinger.y = Mathf.Clamp (posLeftFinger.y, 0, 2.80f);
							}
						}
						//y é vertical e x é horizontal na mão
						if (isRightSide) {
						// posLeftFinger.x is written to the finger's local y and posLeftFinger.y
						// to its local z, each through a read-modify-write of localPosition.
						Vector3 fingerPos = leftFinger.transform.localPosition;
						fingerPos.y = posLeftFinger.x;
						leftFinger.transform.localPosition = fingerPos;
						fingerPos = leftFinger.transform.localPosition;
						fingerPos.z = posLeftFinger.y;
						leftFinger.transform.localPosition = fingerPos;
						} else {
						Vector3 fingerPos2 = leftFinger2.transform.localPosition;
						fingerPos2.y = posLeftFinger.x;
						leftFinger2.transform.localPosition = fingerPos2;
						fingerPos2 = leftFinger2.transform.localPosition;
						fingerPos2.z = posLeftFinger.y;
						leftFinger2.transform.localPosition = fingerPos2;
							}
					}
				}
			}
		}
		} else if (currentMission == 3) {
			// Mission 3 places the marker ponto1. The ray from the pointer is cast up to 100
			// units; when nothing is hit, hit.collider stays null and the marker is not moved.
			if (!isChangingTransparency) {
		if (Input.touchCount == 1) {
		Ray ray = cam.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		Physics.Raycast (ray, out hit, 100);
		
		
		if (Input.GetMouseButtonDown (0)) {
		// Presses in the bottom 18% of the viewport are ignored, so taps on that strip neither
		// show nor move the marker.
		if (!(Camera.main.ScreenToViewportPoint (Input.mousePosition).y < 0.18f)) {
		ponto1.SetActive (true);
		}
		}
		
		if (Input.GetMouseButton (0)) {
		if (!(Camera.main.ScreenToViewportPoint (Input.mousePosition).y < 0.18f)) {
			if (!(hit.collider == null)) {
				// Only hits on objects tagged Gums move the marker. It is placed on the hit point
				// with its up axis along the surface normal, and the next-mission button is shown.
				if (hit.collider.tag == "Gums") {
					ponto1.transform.position = hit.point;
					ponto1.transform.up = hit.normal;
					menuFunctions.btnNextMission.SetActive (true);
		
					}
				}
		}
		}
			}
		}
		} else if (currentMission == 4 || currentMission == 5) {
			// While the game is not over, missions 4 and 5 measure distTarget from the syringe to
			// the side's target cube (index 1 on the left, 0 on the right). They then run the same
			// three syringe modes as the tutorial.
			if (!gameOver) {
				if (!isRightSide) {
					distTarget = Vector3.Distance (cubeAlvos [1].transform.position, rArm.transform.position);
				} else {
					distTarget = Vector3.Distance (cubeAlvos [0].transform.position, rArm.transform.position);
				}
				if (currentMode == 0) {
					if (Input.GetMouseButton (0)) {
						if (!isChangingTransparency) {
							if (Input.touchCount == 1) {
					// Translation works as in the tutorial: the double negation on the right side
					// cancels, and each axis is capped at ±0.4 per frame.
					if (isRightSide){
				posValue.z = (-(currentPos.x - lastPos.x)) * 10;
						}else{
				posValue.z = (currentPos.x - lastPos.x) * 10;
				}
							posValue.y = (currentPos.y - lastPos.y) * 10;
							posValue.y = Mathf.Clamp (posValue.y, -0.4f, 0.4f);
							posValue.z = Mathf.Clamp (posValue.z, -0.4f, 0.4f);
							lastPosSyringe = currentPosSyringe;
							currentPosSyringe = rArm.transform.position;
							offset = currentPosSyringe - lastPosSyringe;
							offsetMouse.x = currentPos.x - lastPos.x;
							offsetMouse.y = currentPos.y - lastPos.y;
					if (canMoveX) {
						if (isRightSide){
					rArm.transform.Translate (((-posValue.z) * cam.transform.right * Time.deltaTime) * translateVel, Space.World);
						}else{
					rArm.transform.Translate (((posValue.z) * cam.transform.right * Time.deltaTime) * translateVel, Space.World);
					}		
						}
					if (canMoveY) {
					rArm.transform.Translate (((posValue.y) * cam.transform.up * Time.deltaTime) * translateVel, Space.World);
					}
							}
						}
					}
				} else if (currentMode == 1) {
					if (Input.GetMouseButton (0)) {
						if (!isChangingTransparency) {
							if (Input.touchCount == 1) {
					lastAngleZSyringe = currentAngleZSyringe;
					currentAngleZSyringe = rArm_X.transform.localEulerAngles.z;
					offsetAngleZ = currentAngleZSyringe - lastAngleZSyringe;
					lastAngleXSyringe = currentAngleXSyringe;
					currentAngleXSyringe = rArm_X.transform.parent.transform.localEulerAngles.x;
					offsetAngleX = currentAngleXSyringe - lastAngleXSyringe;
					// Rotation here uses a gain of 3000 instead of 2000, so the same drag turns
					// faster, though the ±0.5 and ±1 degree caps still bound each step. For
					// example, dy 0.01 at deltaTime 0.016 gives 0.48 degrees.
					float deltaAngZ = ((currentPos.y - lastPos.y)) * Time.deltaTime*3000;
								
								deltaAngZ = Mathf.Clamp(deltaAngZ,-0.5f,0.5f);
								float ang1 = rArm.transform.parent.transform.localEulerAngles.z;
								float rot = Mathf.Clamp(ang1+deltaAngZ,minArmAngZ,maxArmAngZ);
								float dif = rot-ang1;
								
					if (needleIsInside) {
					rArm.transform.parent.transform.RotateAround(innerCheekCollisionPoint.transform.position,rArm.transform.parent.transform.forward, dif);
					}else {
					rArm.transform.parent.transform.RotateAround(rArm.transform.position,rArm.transform.parent.transform.forward, dif);
					}
					float deltaAngX = ((currentPos.x - lastPos.x)) * Time.deltaTime*3000;
								
								deltaAngX = Mathf.Clamp(deltaAngX,-1,1);
								float ang2 = rArm_X.transform.parent.transform.localEulerAngles.x;
								
								// The pitch is folded into -180..180 the same way before clamping
								// to minArmAngX..maxArmAngX.
								if (!(ang2 <= 180)){
							ang2-=360;
                        }		
							float rot2;						
								if (!(ang2+deltaAngX <= 180)){
								rot2 = ang2+deltaAngX-360;
                        }else{
								rot2 = ang2+deltaAngX;
                        }		
								rot2 = Mathf.Clamp(rot2,minArmAngX,maxArmAngX);
								float dif2 = rot2-ang2;
					// The pivot choice matches the tutorial: the inner-cheek contact point while
					// the needle is inside, otherwise the syringe's own position.
					if (needleIsInside) {
					rArm_X.transform.parent.transform.RotateAround(innerCheekCollisionPoint.transform.position,Vector3.down, dif2);
					}else {
					rArm_X.transform.parent.transform.RotateAround(rArm.transform.position,Vector3.down, dif2);
					}
					
							}
						}
					}
				} else if (currentMode == 2) {
					if (Input.GetMouseButton (0)) {
						if (!isChangingTransparency) {
							if (Input.touchCount == 1) {
								if (canClick) {
									if (!estaAspirando) {
										if (Input.GetMouseButtonDown (0)) {
											zValue = rArm.transform.localPosition.y;
										}
										
										if (canMove) {
											Vector3 Point1 = Camera.main.WorldToViewportPoint (points_Syringe [0].transform.position);
											Vector3 Point2 = Camera.main.WorldToViewportPoint (points_Syringe [1].transform.position);
											
											float slope_AB_c3 = (Point2.x - Point1.x) * 1 / (Point2.y - Point1.y) * 1;
											float slope_delta_c3 = (currentPos.x - lastPos.x) * 1 / (currentPos.y - lastPos.y) * 1;
											Vector3 delta = lastPos - currentPos;
											delta.x =Mathf.Clamp(delta.x,-0.01f,0.01f);
											delta.y =Mathf.Clamp(delta.y,-0.01f,0.01f);
											float angulo =Mathf.Atan(slope_AB_c3);
											float x2 = delta.x*Mathf.Cos (angulo) - delta.y*Mathf.Sin (angulo);
											float y2 = delta.x*Mathf.Sin (angulo) + delta.y*Mathf.Cos (angulo);
											float distX =  lastPos.x - currentPos.x;
											distX = Mathf.Clamp(distX,-0.4f,0.4f);
											// The push rules match tutorial mode 2. A mostly
											// horizontal axis uses the horizontal drag, signed by
											// distXY. Otherwise the drag must lie within 0.5 of
											// the axis slope, and its direction depends on whether
											// the pointer nears Point2.
											if (!(float.IsNaN (slope_delta_c3) || float.IsInfinity (slope_delta_c3) || float.IsNegativeInfinity (slope_delta_c3) || float.IsPositiveInfinity (slope_delta_c3))) {
												float slopediff = slope_AB_c3 - slope_delta_c3;
												float lastdist_AB_c3 = Vector3.Distance (Point2, lastPos);
												float dist_AB_c3 = Vector3.Distance (Point2, currentPos);
												float difdist_AB_c3 = lastdist_AB_c3 - dist_AB_c3;
												float dist = Vector3.Distance (currentPos, lastPos);
												
												dist = Mathf.Clamp(dist,0,0.4f);
												
												if (Mathf.Abs (slope_AB_c3) >= 2) {
													if (distXY < 0){
										zValue -= distX*Time.deltaTime*300;
										}else{
										zValue += distX*Time.deltaTime*300;}
												} else {
													if (Mathf.Abs (slopediff) < 0.5f) {
														if (difdist_AB_c3 > 0) {

															zValue -= (dist*Time.deltaTime*300);
														} else {
															zValue += dist*Time.deltaTime*300;
														}
													}
												}
											} else {
												if (Mathf.Abs (slope_AB_c3) >= 2) {
													if (distXY < 0){
											zValue -= distX*Time.deltaTime*300;
										}else{
										zValue += distX*Time.deltaTime*300;}
												}
											}
											
											// The same clamp between maxSyringeY and -5 is applied
											// to the local y.
											zValue = Mathf.Clamp (zValue, maxSyringeY, -5);
											Vector3 syringePos = rArm.transform.localPosition;
											syringePos.y = zValue;
											rArm.transform.localPosition = syringePos;
										}
									}
								}
							}
						}
					}
				}
			}
				
				// The mode keys and the button-up reset sit outside the gameOver check, so they
				// still run after the game is over.
				if (Input.GetKeyDown (KeyCode.Alpha3)) {
					SelectMode (0);
				}
				if (Input.GetKeyDown (KeyCode.Alpha2)) {
					SelectMode (1);
				}
				if (Input.GetKeyDown (KeyCode.Alpha1)) {
					SelectMode (2);
				}
				
				if (Input.GetMouseButtonUp (0)) {
					syringeColliding = false;
				}
		}
		// Shape 0 on both meshes and shape 46 follow the opening values, as in the tutorial.
		mouth.SetBlendShapeWeight (0, mouthOpenValue);
		mouthBack.SetBlendShapeWeight (0, mouthOpenValue);
		mouth.SetBlendShapeWeight (46, lipsOpenValue);
		} else if (currentProcedure == "INF") {
			// INF mission 0 places ponto1 on the gums like NAI mission 3, but casts up to 200
			// units and rejects hits whose world y is below -0.8, instead of filtering by screen
			// region. The marker is only shown if the press itself lands on an accepted gum point.
			if (currentMission == 0) {
			if (!isChangingTransparency) {
			if (Input.touchCount == 1) {
			Ray ray = cam.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;

			Physics.Raycast (ray, out hit, 200);
						if (!(hit.collider == null)) {
							if (hit.collider.tag == "Gums") {
								if (!(hit.point.y < -0.8f)) {
									if (Input.GetMouseButtonDown (0)) {
									ponto1.SetActive (true);
									}
									if (Input.GetMouseButton (0)) {
										ponto1.transform.position = hit.point;
										ponto1.transform.up = hit.normal;
										menuFunctions.btnNextMission.SetActive (true);
									}
								}
							}			
				}
			}
			}
		} else if (currentMission == 1 || currentMission == 2) {
			// Missions 1 and 2 measure distTarget to currentTarget and run the same three syringe
			// modes.
			if (!gameOver) {
				distTarget = Vector3.Distance (currentTarget.position, rArm.transform.position);
				if (currentMode == 0) {
					if (Input.GetMouseButton (0)) {
						if (!isChangingTransparency) {
							if (Input.touchCount == 1) {
					if (isRightSide){
				posValue.z = ((-(currentPos.x - lastPos.x))) * 10;
						}else{
				posValue.z = ((currentPos.x - lastPos.x)) * 10;
				}
							posValue.y = ((currentPos.y - lastPos.y)) * 10;
							posValue.y = Mathf.Clamp (posValue.y, -0.4f, 0.4f);
							posValue.z = Mathf.Clamp (posValue.z, -0.4f, 0.4f);
							lastPosSyringe = currentPosSyringe;
							currentPosSyringe = rArm.transform.position;
							offset = currentPosSyringe - lastPosSyringe;
							offsetMouse.x = currentPos.x - lastPos.x;
							offsetMouse.y = currentPos.y - lastPos.y;
					if (canMoveX) {
						if (isRightSide){
					rArm.transform.Translate (((-posValue.z) * cam.transform.right * Time.deltaTime) * translateVel, Space.World);
						}else{
					rArm.transform.Translate (((posValue.z) * cam.transform.right * Time.deltaTime) * translateVel, Space.World);
					}		
						}
					if (canMoveY) {
					rArm.transform.Translate (((posValue.y) * cam.transform.up * Time.deltaTime) * translateVel, Space.World);
					}

							}
						}
					}
				} else if (currentMode == 1) {
					if (Input.GetMouseButton (0)) {
						if (!isChangingTransparency) {
							if (Input.touchCount == 1) {
					lastAngleZSyringe = currentAngleZSyringe;
					currentAngleZSyringe = rArm_X.transform.localEulerAngles.z;
					offsetAngleZ = currentAngleZSyringe - lastAngleZSyringe;
					lastAngleXSyringe = currentAngleXSyringe;
					currentAngleXSyringe = rArm_X.transform.parent.transform.localEulerAngles.x;
					offsetAngleX = currentAngleXSyringe - lastAngleXSyringe;
					// The rotation gain here is 2000, as in the tutorial.
					float deltaAngZ = ((currentPos.y - lastPos.y)) * Time.deltaTime*2000;
								
								deltaAngZ = Mathf.Clamp(deltaAngZ,-0.5f,0.5f);
								float ang1 = rArm.transform.parent.transform.localEulerAngles.z;
								float rot = Mathf.Clamp(ang1+deltaAngZ,minArmAngZ,maxArmAngZ);
								float dif = rot-ang1;
								
					if (needleIsInside) {
					rArm.transform.parent.transform.RotateAround(innerCheekCollisionPoint.transform.position,rArm.transform.parent.transform.forward, dif);
					}else {
					rArm.transform.parent.transform.RotateAround(rArm.transform.position,rArm.transform.parent.transform.forward, dif);
					}
					float deltaAngX = ((currentPos.x - lastPos.x)) * Time.deltaTime*2000;
								
								deltaAngX = Mathf.Clamp(deltaAngX,-1,1);
								float ang2 = rArm_X.transform.parent.transform.localEulerAngles.x;
								
								if (!(ang2 <= 180)){
							ang2-=360;
                        }		
							float rot2;						
								if (!(ang2+deltaAngX <= 180)){
								rot2 = ang2+deltaAngX-360;
                        }else{
								rot2 = ang2+deltaAngX;
                        }		
								rot2 = Mathf.Clamp(rot2,minArmAngX,maxArmAngX);
								float dif2 = rot2-ang2;
					if (needleIsInside) {
					rArm_X.transform.parent.transform.RotateAround(innerCheekCollisionPoint.transform.position,Vector3.down, dif2);
					}else {
					rArm_X.transform.parent.transform.RotateAround(rArm.transform.position,Vector3.down, dif2);
					}			
							}
						}
					}
				} else if (currentMode == 2) {
					if (Input.GetMouseButton (0)) {
						if (!isChangingTransparency) {
							if (Input.touchCount == 1) {
								if (canClick) {
									if (!estaAspirando) {
										if (Input.GetMouseButtonDown (0)) {
											zValue = rArm.transform.localPosition.y;
										}
										
										if (canMove) {
											Vector3 Point1 = Camera.main.WorldToViewportPoint (points_Syringe [0].transform.position);
											Vector3 Point2 = Camera.main.WorldToViewportPoint (points_Syringe [1].transform.position);
											
											float slope_AB_c3 = (Point2.x - Point1.x) * 1 / (Point2.y - Point1.y) * 1;
											float slope_delta_c3 = (currentPos.x - lastPos.x) * 1 / (currentPos.y - lastPos.y) * 1;
											// delta is last minus current, so dragging down gives
											// a positive delta.y. Each component is capped at
											// ±0.01 per frame.
											Vector3 delta = lastPos - currentPos;
											delta.x =Mathf.Clamp(delta.x,-0.01f,0.01f);
											delta.y =Mathf.Clamp(delta.y,-0.01f,0.01f);
								print("delta = "+delta.x+", "+delta.y);
											// INF mode 2 rotates the clamped drag into the axis
											// frame, using angulo = atan of the axis dx/dy, and
											// moves zValue by y2, the component along the axis.
											// Example: with an axis of slope 0 (angulo 0) and
											// delta.y 0.01, y2 = 0.01 and zValue rises by
											// 0.01·0.016·300 = 0.048.
											float angulo =Mathf.Atan(slope_AB_c3);
											float x2 = delta.x*Mathf.Cos (angulo) - delta.y*Mathf.Sin (angulo);
											float y2 = delta.x*Mathf.Sin (angulo) + delta.y*Mathf.Cos (angulo);
											zValue += y2*Time.deltaTime*300;
											// The upper clamp is 3 here, against -5 in NAI and the
											// tutorial.
											zValue = Mathf.Clamp (zValue, maxSyringeY, 3);
											Vector3 syringePos = rArm.transform.localPosition;
											syringePos.y = zValue;
											rArm.transform.localPosition = syringePos;
										}
									}
								}
							}
						}
					}
				}
			}
				if (Input.GetKeyDown (KeyCode.Alpha3)) {
					SelectMode (0);
				}
				if (Input.GetKeyDown (KeyCode.Alpha2)) {
					SelectMode (1);
				}
				if (Input.GetKeyDown (KeyCode.Alpha1)) {
					SelectMode (2);
				}
				
				if (Input.GetMouseButtonUp (0)) {
					syringeColliding = false;
				}
		}
		// In INF, shape 46 follows mouthOpenValue rather than lipsOpenValue. mouthBack follows
		// mouthOpenValueInf, which is also the value that drives the jaw pose below.
		mouth.SetBlendShapeWeight (0, mouthOpenValue);
		mouth.SetBlendShapeWeight (46, mouthOpenValue);
			mouthBack.SetBlendShapeWeight (0, mouthOpenValueInf);	
				if (missionStarted) {
			// Once the mission has started, each handled tooth number (12, 16, 22, 26) drives its
			// own set of shapes, some at twice the opening; any other tooth number adds no shapes.
			if (currentTooth == 12) {
				mouth.SetBlendShapeWeight (1, mouthOpenValue);
				mouth.SetBlendShapeWeight (2, mouthOpenValue);
				mouth.SetBlendShapeWeight (3, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight (32, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight (33, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight (12, mouthOpenValue);
			} else if (currentTooth == 16) {
				mouth.SetBlendShapeWeight (1, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight (3, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight (9, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight (12, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight (22, mouthOpenValue);
				mouth.SetBlendShapeWeight (35, mouthOpenValue);
				mouth.SetBlendShapeWeight (46, mouthOpenValue);
			} else if (currentTooth == 22) {
				mouth.SetBlendShapeWeight (1, mouthOpenValue);
				mouth.SetBlendShapeWeight (2, mouthOpenValue);
				mouth.SetBlendShapeWeight (3, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight (32, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight (33, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight (10, mouthOpenValue);
			} else if (currentTooth == 26) {
				mouth.SetBlendShapeWeight (1, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight (3, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight (22, mouthOpenValue);
				mouth.SetBlendShapeWeight (8, mouthOpenValue * 2);
				
				mouth.SetBlendShapeWeight (10, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight (34, mouthOpenValue);
				mouth.SetBlendShapeWeight (46, mouthOpenValue);
			}
		}
		}else{
		// Outside the tutorial and both procedures, only the mouth-opening drag and the help
		// dismissal run.
		if (Input.GetMouseButton (0)) {
			if (canInteract) {
				if (!isChangingTransparency) {
					if (Input.touchCount == 1) {
						if (!isTutorial) {
							mouthOpenValue -= ((currentPos.y - lastPos.y) * 100);
							mouthOpenValue = Mathf.Clamp (mouthOpenValue, 0, 80);
							
							lipsOpenValue -= ((currentPos.y - lastPos.y) * 100);
							lipsOpenValue = Mathf.Clamp (lipsOpenValue, 0, 60);
							if (mouthOpenValue >= 5) {
							CancelInvoke ("MoveCursorHelp");
							CancelInvoke ("OpenMouthHelp");

							if (cursorHelp.active) {
							iTween.Stop (cursorHelp);
	cursorHelp.SetActive (false);
							}
						}
					}
				}
			}
		}
	}
		// The weights are written every frame, so the meshes always show the latest opening
		// values.
		mouth.SetBlendShapeWeight (0, mouthOpenValue);
		mouthBack.SetBlendShapeWeight (0, mouthOpenValue);
		mouth.SetBlendShapeWeight (46, lipsOpenValue);
		}	
		//+++++++++++ Move bone++++++++++++++++++++++++++++++++

		float posX =0.0065f;
		// intervaloMin and intervaloMax mark the band the opening falls in. They and the band
		// vectors start at zero and are filled by the chains below.
		float intervaloMin = 0;
		float intervaloMax = 0;
		Vector2 AngYInter = Vector2.zero;
		Vector2 AngXInter = Vector2.zero;
		Vector2 AngZInter = Vector2.zero;
		Vector2 PosXInter = Vector2.zero;
		Vector2 varInter = Vector2.zero;
		Vector2 PosYInter = Vector2.zero;
		Vector2 PosZInter = Vector2.zero;
				
			// These are the bands for the jaw pose. Each band holds the endpoint values at its
			// lower and upper opening (intervaloMin..intervaloMax), and the upper bounds are
			// inclusive. PosXInter and varInter are filled but not used below.
			if (!(mouthOpenValue > 30)) {
			PosXInter[0] =  0;
			PosXInter[1] =  30;
			varInter[0]= 0.004018155f;
			varInter[1]= 0.004498233f;
			}else if (!(mouthOpenValue > 80)) {
			PosXInter[0] =  30;
			PosXInter[1] =  80;
			varInter[0]= 0.004498233f;
			varInter[1]= 0.006142707f;
			}
			// The band edges line up: the 0..5 band ends at the values the 5..10 band starts from,
			// and so on, so the pose stays continuous as the opening crosses 5, 10 or 30. The drag
			// code here clamps mouthOpenValue to 0..80, so one band is always picked for it.
			if (!(mouthOpenValue > 5)) {
				intervaloMin = 0;
				intervaloMax = 5;
				PosYInter[0] = 1.54343f;
				PosYInter[1] = 1.5429f;
				PosZInter[0]= 0.02979f;
				PosZInter[1]= 0.0288f;
				AngXInter[0] = -85.931f;
				AngXInter[1] = -85.042f;
				AngYInter[0]= 0.007f;
				AngYInter[1]= 0.014f;
				AngZInter[0] = 178.594f;
				AngZInter[1] = 178.622f;
			} else if (!(mouthOpenValue > 10)) {
				intervaloMin = 5;
				intervaloMax = 10;
				PosYInter[0] = 1.5429f;
				PosYInter[1] = 1.54237f;
				PosZInter[0]= 0.0288f;
				PosZInter[1]= 0.02781f;
				AngXInter[0] = -85.042f;
				AngXInter[1] = -84.143f;
				AngYInter[0]= 0.014f;
				AngYInter[1]= 0.024f;
				AngZInter[0] = 178.622f;
				AngZInter[1] = 178.651f;
			} else if (!(mouthOpenValue > 30)) {
				intervaloMin = 10;
				intervaloMax = 30;
				PosYInter[0] = 1.54237f;
				PosYInter[1] = 1.54087f;
				PosZInter[0]= 0.02781f;
				PosZInter[1]= 0.02613f;
				AngXInter[0] = -84.143f;
				AngXInter[1] = -81.838f;
				AngYInter[0]= 0.024f;
				AngYInter[1]= -0.037f;
				AngZInter[0] = 178.651f;
				AngZInter[1] = 178.657f;
			} else if (!(mouthOpenValue > 80)) {
				intervaloMin = 30;
				intervaloMax = 80;
				PosYInter[0] = 1.54087f;
				PosYInter[1] = 1.52936f;
				PosZInter[0]= 0.02613f;
				PosZInter[1]= 0.01545f;
				AngXInter[0] = -81.838f;
				AngXInter[1] = -65.459f;
				AngYInter[0]= -0.037f;
				AngYInter[1]= -0.435f;
				AngZInter[0] = 178.657f;
				AngZInter[1] = 178.7f;
			}
			
			// In INF the bands are chosen again from mouthOpenValueInf and overwrite those picked
			// from mouthOpenValue, so the jaw follows the INF value.
			if(currentProcedure=="INF" ){ 
				if (!(mouthOpenValueInf > 30)) {
				PosXInter[0] =  0;
				PosXInter[1] =  30;
				varInter[0]= 0.004018155f;
				varInter[1]= 0.004498233f;
				}else if (!(mouthOpenValueInf > 80)) {
				PosXInter[0] =  30;
				PosXInter[1] =  80;
				varInter[0]= 0.004498233f;
				varInter[1]= 0.006142707f;
				}
				if (!(mouthOpenValueInf > 5)) {
					intervaloMin = 0;
					intervaloMax = 5;
					PosYInter[0] = 1.54343f;
					PosYInter[1] = 1.5429f;
					PosZInter[0]= 0.02979f;
					PosZInter[1]= 0.0288f;
					AngXInter[0] = -85.931f;
					AngXInter[1] = -85.042f;
					AngYInter[0]= 0.007f;
					AngYInter[1]= 0.014f;
					AngZInter[0] = 178.594f;
					AngZInter[1] = 178.622f;
				} else if (!(mouthOpenValueInf > 10)) {
					intervaloMin = 5;
					intervaloMax = 10;
					PosYInter[0] = 1.5429f;
					PosYInter[1] = 1.54237f;
					PosZInter[0]= 0.0288f;
					PosZInter[1]= 0.02781f;
					AngXInter[0] = -85.042f;
					AngXInter[1] = -84.143f;
					AngYInter[0]= 0.014f;
					AngYInter[1]= 0.024f;
					AngZInter[0] = 178.622f;
					AngZInter[1] = 178.651f;
				} else if (!(mouthOpenValueInf > 30)) {
					intervaloMin = 10;
					intervaloMax = 30;
					PosYInter[0] = 1.54237f;
					PosYInter[1] = 1.54087f;
					PosZInter[0]= 0.02781f;
					PosZInter[1]= 0.02613f;
					AngXInter[0] = -84.143f;
					AngXInter[1] = -81.838f;
					AngYInter[0]= 0.024f;
					AngYInter[1]= -0.037f;
					AngZInter[0] = 178.651f;
					AngZInter[1] = 178.657f;
				} else if (!(mouthOpenValueInf > 80)) {
					intervaloMin = 30;
					intervaloMax = 80;
					PosYInter[0] = 1.54087f;
					PosYInter[1] = 1.52936f;
					PosZInter[0]= 0.02613f;
					PosZInter[1]= 0.01545f;
					AngXInter[0] = -81.838f;
					AngXInter[1] = -65.459f;
					AngYInter[0]= -0.037f;
					AngYInter[1]= -0.435f;
					AngZInter[0] = 178.657f;
					AngZInter[1] = 178.7f;
				}
		}
		// Each pose value is interpolated linearly within its band. For example, at an opening of
		// 55 in the 30..80 band, posY = 1.54087 + (1.52936 - 1.54087) / 50 * 25 = 1.535115, and
		// angX = -81.838 + 16.379 / 50 * 25 = -73.6485.
		float posY = (PosYInter[1] - PosYInter[0]) / (intervaloMax - intervaloMin) * ((currentProcedure=="INF" ?mouthOpenValueInf:mouthOpenValue) - intervaloMin) + PosYInter[0];
		// The same band and opening feed z and the three angles. The conditional uses
		// mouthOpenValueInf in INF and mouthOpenValue otherwise.
		float posZ = (PosZInter[1] - PosZInter[0]) / (intervaloMax - intervaloMin) * ((currentProcedure=="INF" ?mouthOpenValueInf:mouthOpenValue) - intervaloMin) + PosZInter[0];
		float angX = (AngXInter[1] - AngXInter[0]) / (intervaloMax - intervaloMin) * ((currentProcedure=="INF" ?mouthOpenValueInf:mouthOpenValue) - intervaloMin) + AngXInter[0];
		float angY = (AngYInter[1] - AngYInter[0]) / (intervaloMax - intervaloMin) * ((currentProcedure=="INF" ?mouthOpenValueInf:mouthOpenValue) - intervaloMin) + AngYInter[0];
		float angZ = (AngZInter[1] - AngZInter[0]) / (intervaloMax - intervaloMin) * ((currentProcedure=="INF" ?mouthOpenValueInf:mouthOpenValue) - intervaloMin) + AngZInter[0];
		
		// The angles come from AngXInter, AngYInter and AngZInter. The position uses a fixed x of
		// posX with PosYInter and PosZInter as y and z.
		maxilar.transform.localEulerAngles = new Vector3 (angX, angY, angZ);
	
		maxilar.transform.localPosition = new Vector3 (posX, posY, posZ);

		// Releasing the left button re-enables canMove and canClick, including after the finger
		// animation in NAI mission 1 cleared canClick; like the rest of this section, this is
		// skipped while paused.
		if (Input.GetMouseButtonUp (0)) {
		canMove = true;
		canClick = true;
		}
		}
	}
}
