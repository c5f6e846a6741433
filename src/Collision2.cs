/*
 * Trigger and collision callbacks on the syringe that limit how the user can move it, writing the
 * limits into a shared Mouth object. Which rules apply depends on mouth.currentProcedure ("NAI" or
 * "INF"), isTutorial, currentMission and currentMode. In mode 0, touching a "CantPass" or
 * "Mission3Collider" surface blocks one position axis through canMoveX or canMoveY, and Update
 * unblocks it once the mouse offset turns back. In mode 1, the same surfaces clamp one rotation
 * axis at the arm's current angle; the latches AngleZTouched and AngleXTouched make each clamp
 * happen once per contact until exit or mouse release. Other contacts set the syringe's maximum Y,
 * report needle-inside ("Dentro") and bone ("Osso") contact, and exits restore the Y limit and the
 * initial angle limits.
 */
using UnityEngine;
using System;

[Serializable]
public class Collision2 : MonoBehaviour
{

	public Mouth mouth;
	/// <summary>
	/// Latch so NeedleIsInside(true) is sent once per "Dentro" contact in the paths that check it.
	/// It is cleared on exit.
	/// </summary>
	public bool isIn;
	/// <summary>
	/// Set when the Z angle limit has been clamped during the current contact, so later Stay frames
	/// do not move the limit again.
	/// </summary>
	public bool AngleZTouched;
	public bool AngleZLastTouchCima;
	public bool AngleXTouched;
	public bool AngleXLastTouchDir;
	public bool flag;
	public Vector3 offset = Vector3.zero;
	public Vector3 lastPosSyringe = Vector3.zero;
	public Vector3 currentPosSyringe = Vector3.zero;
	public int nGumsColliding;
	
	// Use this for initialization
	public void Start ()
	{
	}
	
	/// <summary>
	/// Runs every physics frame while in contact, so the angle clamps in mode 1 can catch a
	/// rotation that starts after the trigger was entered.
	/// </summary>
	public void OnTriggerStay (Collider col)
	{
		if (mouth.currentProcedure == "NAI")
		{
			if (mouth.isTutorial)
			{
				// The Y cap is re-applied each Stay frame at the current local Y, so the cap
				// follows wherever the syringe stands while it touches this collider.
				if (col.tag == "Mission3Collider")
				mouth.SetMaxSyringeY (transform.localPosition.y);
				
				if (col.tag == "Dentro")
				mouth.Mission3ColliderEnter = true;
				
				if (col.tag == "CantPass" || col.tag == "Mission3Collider")
				{
					
					if (mouth.currentMode == 1) // angle Z, limits syringe rotations in Z and X axis
					{
						// The axis with the larger offset is the one that hit the surface. For
						// example, offsetAngleZ 5 and offsetAngleX -2 give 5-2=3>0, so Z is
						// clamped. Because 3>0 forces Z≠0, the direction below is always set. A
						// difference of exactly 0 clamps neither axis.
						float angleDiff = Mathf.Abs (mouth.offsetAngleZ) - Mathf.Abs (mouth.offsetAngleX);						
						if (angleDiff > 0 && !AngleZTouched)
						{
							AngleZTouched = true;
							
							// A positive Z offset caps the maximum Z at the parent's current
							// angle, and a negative one caps the minimum Z.
							if (mouth.offsetAngleZ > 0)
							AngleZLastTouchCima = true;
							
							else if (mouth.offsetAngleZ < 0)
							AngleZLastTouchCima = false;
														
							if (AngleZLastTouchCima)
							mouth.SetMaxArmAngZ (transform.parent.transform.localEulerAngles.z);
							
							else
							mouth.SetMinArmAngZ (transform.parent.transform.localEulerAngles.z);
						}
						
						if (angleDiff < 0 && !AngleXTouched)
						{
							AngleXTouched = true;
							
							// A negative X offset sets the minimum X and any other value sets the
							// maximum X. Both use the grandparent's local X angle, not the
							// parent's.
							if (mouth.offsetAngleX < 0)
							AngleXLastTouchDir = true;
							
							else
							AngleXLastTouchDir = false;
							
							if (AngleXLastTouchDir)
							mouth.SetMinArmAngX (transform.parent.transform.parent.transform.localEulerAngles.x);
							
							else
							mouth.SetMaxArmAngX (transform.parent.transform.parent.transform.localEulerAngles.x);
						}
					}

				}

			}

			else
			{
					if(	mouth.currentMission == 4) // Mission3Collider collision (GUMS) in order to allow syringe press down knob completely
					{
						if (col.tag == "Mission3Collider")
							mouth.SetMaxSyringeY (transform.localPosition.y);
						
						if (col.tag == "Dentro")
							mouth.Mission3ColliderEnter = true;
					}
					 
					// This path checks isIn before reporting, unlike the mission 5 path in
					// OnTriggerEnter.
					if(	mouth.currentMission == 5) // tags (CantPass or Gums) Gums collider collision with needle inside hole
					{
						if(col.tag == "Dentro" && !isIn)
						{
							isIn = true;
							mouth.NeedleIsInside(true); 
						} 
					}
					 
					// Together with the tag and mode tests inside, this means only "CantPass"
					// contacts in mode 1 reach the angle clamp in this path, never
					// "Mission3Collider".
					if (col.tag != "Mission3Collider" || mouth.currentMode != 1) // just happens in mode 1
					{
						if (mouth.currentMission == 4 || mouth.currentMission == 5)
						{
							if (col.tag == "CantPass" || col.tag == "Mission3Collider")
							{
								if (mouth.currentMode == 1) // angle Z, limits syringe rotations in Z and X axis
								{
										float angleDiff = Mathf.Abs (mouth.offsetAngleZ) - Mathf.Abs (mouth.offsetAngleX);
										if (angleDiff > 0 && !AngleZTouched)
										{
											AngleZTouched = true;
											
											if (mouth.offsetAngleZ > 0)
											AngleZLastTouchCima = true;
											
											else if (mouth.offsetAngleZ < 0)
											AngleZLastTouchCima = false;
																		
											if (AngleZLastTouchCima)
											mouth.SetMaxArmAngZ (transform.parent.transform.localEulerAngles.z);
											
											else
											mouth.SetMinArmAngZ (transform.parent.transform.localEulerAngles.z);
								}
								
									if (angleDiff < 0 && !AngleXTouched)
									{
										AngleXTouched = true;
										
										if (mouth.offsetAngleX < 0)
										AngleXLastTouchDir = true;
										
										else
										AngleXLastTouchDir = false;
										
										if (AngleXLastTouchDir)
										mouth.SetMinArmAngX (transform.parent.transform.parent.transform.localEulerAngles.x);
										
										else
										mouth.SetMaxArmAngX (transform.parent.transform.parent.transform.localEulerAngles.x);
									}
								}
							}		
						}
					}
				
			}
			
		}
		
		else if (mouth.currentProcedure == "INF")
		{
			// No constraints are applied during an INF tutorial.
			if (mouth.isTutorial)
				return;
			
			if (col.tag != "Mission3Collider" || mouth.currentMode != 1) // just happens in mode 1
			{
				if (mouth.currentMission == 1 || mouth.currentMission == 2)
				{
					if (col.tag == "CantPass" || col.tag == "Mission3Collider")
					{
						if (mouth.currentMode == 1) // angle Z, limits syringe rotations in Z and X axis
						{
								float angleDiff = Mathf.Abs (mouth.offsetAngleZ) - Mathf.Abs (mouth.offsetAngleX);
								if (angleDiff > 0 && !AngleZTouched)
								{
									AngleZTouched = true;
									
									if (mouth.offsetAngleZ > 0)
									AngleZLastTouchCima = true;
									
									else if (mouth.offsetAngleZ < 0)
									AngleZLastTouchCima = false;
																
									if (AngleZLastTouchCima)
									mouth.SetMaxArmAngZ (transform.parent.transform.localEulerAngles.z);
									
									else
									mouth.SetMinArmAngZ (transform.parent.transform.localEulerAngles.z);
						}
						
							if (angleDiff < 0 && !AngleXTouched)
							{
								AngleXTouched = true;
								
								if (mouth.offsetAngleX < 0)
								AngleXLastTouchDir = true;
								
								else
								AngleXLastTouchDir = false;
								
								if (AngleXLastTouchDir)
								mouth.SetMinArmAngX (transform.parent.transform.parent.transform.localEulerAngles.x);
								
								else
								mouth.SetMaxArmAngX (transform.parent.transform.parent.transform.localEulerAngles.x);
							}
						}
					}		
				}
			}
		}
	}
		
	public void OnTriggerEnter (Collider col)
	{
		if (mouth.currentProcedure == "NAI")
		{

			if (mouth.isTutorial)
			{
				if (col.tag == "Mission3Collider")
				mouth.SetMaxSyringeY (transform.localPosition.y);
				
				if (col.tag == "Dentro")
				mouth.Mission3ColliderEnter = true;
				
				// In mode 2 the syringe is capped in Y at its current local position when it meets
				// "CantPass" or "Gums", so it cannot go further toward that surface.
				if(mouth.currentMode == 2) // Sued (pressing needle), syringe could go opposite against gums or cheek
				if (col.tag == "CantPass" || col.tag == "Gums") // gums need to be mapped with CantPass tag in gumScene, or with Gums tag
				mouth.SetMaxSyringeY (transform.localPosition.y);
				
				if (col.tag == "CantPass" || col.tag == "Mission3Collider")
				{
					if (mouth.currentMode == 0) // angle X and Y Limits Handler (syringe cannot go against cheek or tongue anymore)
					{
						// Blocks the axis whose offset is larger. For example, offset (0.2, 0.5)
						// gives 0.5-0.2=0.3>0, so Y is blocked. A tie of 0 falls to the else
						// branch and blocks X.
						float posDiff = Mathf.Abs (mouth.offset.y) - Mathf.Abs (mouth.offset.x);
						if (posDiff > 0)
						{
							mouth.canMoveY = false;
							
							// The side being pushed toward is recorded for Update's unblock test.
							// An offsetMouse.y of exactly 0 leaves the previous value.
							if (mouth.offsetMouse.y > 0)
							mouth.PosYLastTouchCima = true;
							
							else if (mouth.offsetMouse.y < 0)
							mouth.PosYLastTouchCima = false; // could be >= and else, in order to cover X = 0 case
						} 
							
						else
						{
							mouth.canMoveX = false;
							
							if (mouth.offsetMouse.x > 0)
							mouth.PosXLastTouchDir = true;
							
							else if (mouth.offsetMouse.x < 0)
							mouth.PosXLastTouchDir = false;
						}
						
					}
					
				}
			}
			
			else
			{
				if (mouth.currentMission == 4)
				{
					if (col.tag == "Mission3Collider")
						mouth.SetMaxSyringeY (transform.localPosition.y);
					
					if (col.tag == "Dentro")
						mouth.Mission3ColliderEnter = true;
				}
				
				else if(	mouth.currentMission == 5)
				{
					// Reports inside on every entry, without the isIn check used elsewhere.
					if (col.tag == "Dentro")
					{
						isIn = true;
						mouth.NeedleIsInside(true);	
					}
						
				}
				
				if (mouth.currentMode == 2) {
					if (col.tag == "CantPass")
						mouth.SetMaxSyringeY (transform.localPosition.y);
				}
				
				
					
					if (mouth.currentMission == 4 || mouth.currentMission == 5)
					{
						if (col.tag == "CantPass" || col.tag == "Mission3Collider")
						{							
							if (mouth.currentMode == 0) // angle X and Y Limits Handler (syringe cannot go against cheek or tongue anymore)
							{
								 float posDiff = Mathf.Abs (mouth.offset.y) - Mathf.Abs (mouth.offset.x);
								
								if (posDiff > 0)
								{
									mouth.canMoveY = false;
									
									if (mouth.offsetMouse.y > 0)
									mouth.PosYLastTouchCima = true;
									
									else if (mouth.offsetMouse.y < 0)
									mouth.PosYLastTouchCima = false; // could be >= and else, in order to cover X = 0 case
								} 
									
								else
								{
									mouth.canMoveX = false;
									
									if (mouth.offsetMouse.x > 0)
									mouth.PosXLastTouchDir = true;
									
									else if (mouth.offsetMouse.x < 0)
									mouth.PosXLastTouchDir = false;
								}
							}	
							
						}
						
					}
				
			}
		
		} 
		
		else if (mouth.currentProcedure == "INF")
		{
			// No constraints are applied during an INF tutorial.
			if (mouth.isTutorial)
				return;

			if (mouth.currentMission == 1)
			{
				if (col.tag == "Gums")
					mouth.SetMaxSyringeY (transform.localPosition.y);
			}
			
			
			else if(	mouth.currentMission == 2)
			{

			}
			
			if(	mouth.currentMission == 1 || mouth.currentMission == 2)
			{
				if (col.tag == "Dentro" && !isIn)
				{
					isIn = true;
					mouth.NeedleIsInside(true);	
				}
					
			}
			
			// As in OnTriggerStay, this passes only "CantPass" contacts into the mode 1 angle
			// clamp.
			if (col.tag != "Mission3Collider" || mouth.currentMode != 1) // just happens in mode 1
			{
				if (mouth.currentMission == 1 || mouth.currentMission == 2)
				{
					if (col.tag == "CantPass" || col.tag == "Mission3Collider")
					{
						if (mouth.currentMode == 1) // angle Z, limits syringe rotations in Z and X axis
						{
							float angleDiff = Mathf.Abs (mouth.offsetAngleZ) - Mathf.Abs (mouth.offsetAngleX);
							if (angleDiff > 0 && !AngleZTouched)
							{
								AngleZTouched = true;
								
								if (mouth.offsetAngleZ > 0)
								AngleZLastTouchCima = true;
								
								else if (mouth.offsetAngleZ < 0)
								AngleZLastTouchCima = false;
															
								if (AngleZLastTouchCima)
								mouth.SetMaxArmAngZ (transform.parent.transform.localEulerAngles.z);
								
								else
								mouth.SetMinArmAngZ (transform.parent.transform.localEulerAngles.z);
							}
							
							if (angleDiff < 0 && !AngleXTouched)
							{
								AngleXTouched = true;
								
								if (mouth.offsetAngleX < 0)
								AngleXLastTouchDir = true;
								
								else
								AngleXLastTouchDir = false;
								
								if (AngleXLastTouchDir)
								mouth.SetMinArmAngX (transform.parent.transform.parent.transform.localEulerAngles.x);
								
								else
								mouth.SetMaxArmAngX (transform.parent.transform.parent.transform.localEulerAngles.x);
							}
						}
					}		
				}
			}
		} //else if INF
	}
	
	/// <summary>
	/// Undoes the limits set on entry. Every Y reset uses the fixed value -60. Unlike Enter and
	/// Stay, the INF branch runs during tutorials too.
	/// </summary>
	public void OnTriggerExit (Collider col)
	{
		if (mouth.currentProcedure == "NAI")
		{
			if (mouth.isTutorial)
			{
				if (col.tag == "Mission3Collider")
				mouth.SetMaxSyringeY (-60);
				
				if (col.tag == "Dentro")
					mouth.Mission3ColliderEnter = false;
				
				if (col.tag == "CantPass" || col.tag == "Mission3Collider")
				{
					mouth.SetMaxSyringeY (-60);

					if (mouth.currentMode == 1) // angle Z, limits syringe rotations in Z and X axis
					{
						AngleZTouched = false;
						AngleXTouched = false;
						// Clears both latches and restores all four angle limits from the initial
						// values stored on mouth, so the next contact can clamp again.
						mouth.SetMaxArmAngZ (mouth.maxArmAngZ_initial);
						mouth.SetMinArmAngZ (mouth.minArmAngZ_initial);
						mouth.SetMinArmAngX (mouth.minArmAngX_initial);
						mouth.SetMaxArmAngX (mouth.maxArmAngX_initial);
					}

				}

			}

			else
			{
				if (mouth.currentMission == 4)
				{
					if (col.tag == "Mission3Collider")
						mouth.SetMaxSyringeY (-60);
					
					if (col.tag == "Dentro")
						mouth.Mission3ColliderEnter = false;
				}
				
				else if(	mouth.currentMission == 5)
				{
					if (col.tag == "Dentro")
					{
						isIn = false;
						mouth.NeedleIsInside(false); 
						mouth.SetMaxSyringeY (-60);
					}
						
				}
				
				if (mouth.currentMission == 4 || mouth.currentMission == 5)
				{
					if (col.tag == "CantPass" || col.tag == "Mission3Collider") {
						
						mouth.SetMaxSyringeY (-60);

						if (mouth.currentMode == 1) // angle Z, limits syringe rotations in Z and X axis
						{
							AngleZTouched = false;
							AngleXTouched = false;
							mouth.SetMaxArmAngZ (mouth.maxArmAngZ_initial);
							mouth.SetMinArmAngZ (mouth.minArmAngZ_initial);
							mouth.SetMinArmAngX (mouth.minArmAngX_initial);
							mouth.SetMaxArmAngX (mouth.maxArmAngX_initial);
						}
					}
				}
			}
		}
		
		else if (mouth.currentProcedure == "INF")
		{
			if(	mouth.currentMission == 1)
			{
				if (col.tag == "CantPass" || col.tag == "Gums")
				{
					mouth.SetMaxSyringeY (-60);

					if (mouth.currentMode == 1) // angle Z, limits syringe rotations in Z and X axis
					{
						AngleZTouched = false;
						AngleXTouched = false;
						mouth.SetMaxArmAngZ (mouth.maxArmAngZ_initial);
						mouth.SetMinArmAngZ (mouth.minArmAngZ_initial);
						mouth.SetMinArmAngX (mouth.minArmAngX_initial);
						mouth.SetMaxArmAngX (mouth.maxArmAngX_initial);
					}
				}
				
				if (col.tag == "Dentro")
				{
					isIn = false;
					mouth.NeedleIsInside(false);
					mouth.SetMaxSyringeY (-60);
				}
					
			}
			
			else if(	mouth.currentMission == 2)
			{
				if (col.tag == "CantPass" || col.tag == "Gums")
				{
					mouth.SetMaxSyringeY (-60);

					if (mouth.currentMode == 1) // angle Z, limits syringe rotations in Z and X axis
					{
						AngleZTouched = false;
						AngleXTouched = false;
						mouth.SetMaxArmAngZ (mouth.maxArmAngZ_initial);
						mouth.SetMinArmAngZ (mouth.minArmAngZ_initial);
						mouth.SetMinArmAngX (mouth.minArmAngX_initial);
						mouth.SetMaxArmAngX (mouth.maxArmAngX_initial);
					}
				}
				
				if (col.tag == "Dentro")
				{
					isIn = false;
					mouth.NeedleIsInside(false); 
					mouth.SetMaxSyringeY (-60);
				}
					
			} 
		}
		
	}
	
	
	/// <summary>
	/// A bone contact caps Y at the current position and reports the touch. This happens only
	/// outside tutorials.
	/// </summary>
	public void OnCollisionEnter (Collision collision)
	{
		if (mouth.isTutorial) 
			return;

		if (collision.collider.tag == "Osso")
		{
				mouth.SetMaxSyringeY (transform.localPosition.y);
				mouth.BoneTouch(true);
		}
	}
	
	/// <summary>
	/// Reports that the bone is no longer touched, even in tutorials, and leaves the Y cap
	/// unchanged.
	/// </summary>
	public void OnCollisionExit (Collision collision)
	{

		if (collision.collider.tag == "Osso")
		{
			mouth.BoneTouch(false);
		}
	}
	
	public void Update ()
	{
		// Releasing the mouse ends any drag, so the latches clear. Mode 1 gets its initial angle
		// limits back, and mode 0 gets position limits of ±100 on both axes.
		if (Input.GetMouseButtonUp (0))
		{
						AngleZTouched = false;
						AngleXTouched = false;
						
						if (mouth.currentMode == 1) // angle Z, limits syringe rotations in Z and X axis
						{
							mouth.SetMaxArmAngZ (mouth.maxArmAngZ_initial);
							mouth.SetMinArmAngZ (mouth.minArmAngZ_initial);
							mouth.SetMinArmAngX (mouth.minArmAngX_initial);
							mouth.SetMaxArmAngX (mouth.maxArmAngX_initial);
						}
			
						else if (mouth.currentMode == 0)
						{
							mouth.SetMaxArmPosY (100);
							mouth.SetMinArmPosY (-100);
							mouth.SetMaxArmPosX (100);
							mouth.SetMinArmPosX (-100);
						}		

		}
		
		// Each frame of a mode 0 drag, movement is re-enabled once the mouse offset is no longer
		// pushing toward the recorded side. For example, after a block while moving right
		// (PosXLastTouchDir true), an offsetMouse.x of -0.3 is ≤ 0.01, so canMoveX becomes true.
		// The ±0.01 margin also accepts an offset that is near zero.
		if(Input.GetMouseButton(0) && mouth.currentMode == 0)
		{			
			if(mouth.PosXLastTouchDir)
			{
				if(mouth.offsetMouse.x <= 0.01f)
					mouth.canMoveX = true;
			}
			else if(mouth.offsetMouse.x >= -0.01f )
				mouth.canMoveX = true;
	
			if(mouth.PosYLastTouchCima)
			{
				if(mouth.offsetMouse.y <= 0.01f)
					mouth.canMoveY = true;
			}
			else if(mouth.offsetMouse.y >= -0.01f)
				mouth.canMoveY = true;
		}	
	}
}
