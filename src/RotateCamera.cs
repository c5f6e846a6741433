/*
 * Orbits this object and zooms cam from player input every frame. On non-desktop devices rotation
 * and pinch zoom run only while exactly two touches are down, with rotation reading
 * Input.mousePosition and mouse button 0; on desktop a right-drag rotates and the scroll wheel
 * steps the view. Yaw and pitch are clamped to bands around zero, and all input is skipped while
 * mouth reports a tutorial with a negative mission.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour
{

	public Mouth mouth;
	public bool mouseDown = false;
	public Vector3 lastPos;
	public Vector3 currentPos;
	public bool canRotate = true;
	/// <summary>
	/// Bounds the yaw (y) angle to limitX degrees either side of zero, so 30 allows 0..30 or
	/// 330..360.
	/// </summary>
	public float limitX = 30;
	public float limitYmin = 342;
	public float limitYmax = 25;
	public float limitZoomMin = 9;
	public float limitZoomMax = 58;
	
	public  Camera cam;
	
	public float fieldOfView;
	
	
	public string fingerDist = "";
	public bool isZooming = false;
	public float initialDist;
	public float initialCamSize;
	
	void  Start ()
	{
		fieldOfView = cam.fieldOfView;
	}
	
	void  Update ()
	{
		// Shifting currentPos into lastPos before reading the new position makes their difference
		// the movement since last frame.
		lastPos = currentPos;
        currentPos = Input.mousePosition;
		
		// Positions are refreshed before this return, so rotation resumes without a jump from a
		// stale lastPos.
		if(mouth.isTutorial && mouth.currentMission < 0){
			return;
		}

		
		    if(SystemInfo.deviceType != DeviceType.Desktop){
				if(Input.touchCount == 2){
				  
                    // When a press or either touch has just begun, lastPos is set to the current
                    // position so that frame's delta is zero instead of a leap across the screen.
                    if (Input.GetMouseButtonDown(0)){
                       lastPos = Input.mousePosition;
                    }
				
                    if (Input.GetTouch(0).phase == TouchPhase.Began){
                            lastPos = Input.mousePosition;
                    }

                    if (Input.GetTouch(1).phase == TouchPhase.Began){
                            lastPos = Input.mousePosition;
                    }
				
			
					
					if (Input.GetMouseButton (0)) {
						Vector3   yawAngles = transform.localEulerAngles;
						// The pixel delta divided by 10 gives degrees: a 50 pixel drag turns 5
						// degrees.
						yawAngles.y = transform.localEulerAngles.y + ((currentPos.x - lastPos.x) / 10);
						transform.localEulerAngles = yawAngles;
						
						Vector3   pitchAngles = transform.localEulerAngles;
						pitchAngles.x = transform.localEulerAngles.x + ((currentPos.y - lastPos.y) / 10);
						transform.localEulerAngles = pitchAngles;


						// localEulerAngles reads back in 0..360, so below 180 is a positive turn
						// clamped to 0..limitX and above 180 a negative one clamped to 330..360;
						// 40 becomes 30, 300 becomes 330.
						if (transform.localEulerAngles.y < 180){
							Vector3   clampedAngles = transform.localEulerAngles;
							clampedAngles.y = Mathf.Clamp (transform.localEulerAngles.y, 0, limitX);
							transform.localEulerAngles = clampedAngles;
						}
						if (transform.localEulerAngles.y > 180){
							Vector3   clampedAngles = transform.localEulerAngles;
							clampedAngles.y = Mathf.Clamp (transform.localEulerAngles.y, 360 - limitX, 360);
							transform.localEulerAngles = clampedAngles;
						}


						// Pitch uses the same split with limitYmax and limitYmin: 30 becomes 25,
						// 330 becomes 342.
						if (transform.localEulerAngles.x < 180){
							Vector3   clampedAngles = transform.localEulerAngles;
							clampedAngles.x = Mathf.Clamp (transform.localEulerAngles.x, 0, limitYmax);
							transform.localEulerAngles = clampedAngles;
						}
						if (transform.localEulerAngles.x > 180){
							Vector3   clampedAngles = transform.localEulerAngles;
							clampedAngles.x = Mathf.Clamp (transform.localEulerAngles.x, limitYmin, 360);
							transform.localEulerAngles = clampedAngles;
						}
					}
						
					var firstVector = Input.GetTouch(0).position;
					var secondVector = Input.GetTouch(1).position;
					
					var distance = Vector2.Distance(firstVector, secondVector);
					
					fingerDist = distance.ToString("0.00");
					
					// The first two-touch frame stores finger distance and field of view as a
					// baseline; later frames zoom relative to it.
					if(isZooming == false){
						isZooming = true;
						initialDist = distance;
						initialCamSize = cam.fieldOfView;
					}else{
						
						// Pinching in widens the view: going from 400 to 300 pixels apart gives
						// actualDist 100 and adds 5 degrees.
						float actualDist = initialDist - distance;
						float newValue = initialCamSize + (actualDist * 0.05f);
						
						fieldOfView = newValue;
						
						fieldOfView = Mathf.Clamp (fieldOfView, limitZoomMin, limitZoomMax);
						cam.fieldOfView = fieldOfView;
					}
					
				}else{
					// Clearing the flag whenever the touch count is not two makes the next pinch
					// take a fresh baseline.
					isZooming = false;
				}
		}else{
            if (Input.GetMouseButtonDown(1)){
                lastPos = Input.mousePosition;
            }

            if (Input.GetMouseButton(1))
            {
                Vector3 yawAngles = transform.localEulerAngles;
                yawAngles.y = transform.localEulerAngles.y + ((currentPos.x - lastPos.x) / 10);
                transform.localEulerAngles = yawAngles;

                Vector3 pitchAngles = transform.localEulerAngles;
                pitchAngles.x = transform.localEulerAngles.x + ((currentPos.y - lastPos.y) / 10);
                transform.localEulerAngles = pitchAngles;


                if (transform.localEulerAngles.y < 180)
                {
                    Vector3 clampedAngles = transform.localEulerAngles;
                    clampedAngles.y = Mathf.Clamp(transform.localEulerAngles.y, 0, limitX);
                    transform.localEulerAngles = clampedAngles;
                }
                if (transform.localEulerAngles.y > 180)
                {
                    Vector3 clampedAngles = transform.localEulerAngles;
                    clampedAngles.y = Mathf.Clamp(transform.localEulerAngles.y, 360 - limitX, 360);
                    transform.localEulerAngles = clampedAngles;
                }


                if (transform.localEulerAngles.x < 180)
                {
                    Vector3 clampedAngles = transform.localEulerAngles;
                    clampedAngles.x = Mathf.Clamp(transform.localEulerAngles.x, 0, limitYmax);
                    transform.localEulerAngles = clampedAngles;
                }
                if (transform.localEulerAngles.x > 180)
                {
                    Vector3 clampedAngles = transform.localEulerAngles;
                    clampedAngles.x = Mathf.Clamp(transform.localEulerAngles.x, limitYmin, 360);
                    transform.localEulerAngles = clampedAngles;
                }

            }


            // Each frame the wheel reads up narrows the view one degree; down widens it one.
            if (Input.GetAxis("Mouse ScrollWheel") > 0 ){
				fieldOfView = fieldOfView - 1;
			}

            if (Input.GetAxis("Mouse ScrollWheel") < 0){
				fieldOfView = fieldOfView + 1;
			}

            fieldOfView = Mathf.Clamp(fieldOfView, limitZoomMin, limitZoomMax);
            cam.fieldOfView = fieldOfView;
        }
	
	}
	
	/// <summary>
	/// Sets the field of view without clamping; the next desktop Update clamps it, and a new pinch
	/// uses it as its baseline.
	/// </summary>
	public  void  UpdateCam ( float v  )
	{
		fieldOfView = v;
		cam.fieldOfView = fieldOfView;
	}
}
