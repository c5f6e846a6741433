/*
 * Orbits this object and zooms cam from player input every frame, following the same scheme as the
 * tutorial-aware camera but reading MouthAnimacao and clamping zoom to a fixed 9..40 degrees. On
 * non-desktop devices both rotation and pinch zoom need exactly two touches, with rotation driven
 * by Input.mousePosition and mouse button 0; on desktop a right-drag rotates and the scroll wheel
 * changes the view by one degree per frame. Input is ignored while mouth is in a tutorial whose
 * mission index is below zero.
 */
using UnityEngine;

public class RotateCameraAnimacao : MonoBehaviour {

	public MouthAnimacao mouth;
	public bool mouseDown = false;
	public   Vector3 lastPos;
	public   Vector3 currentPos;
	public bool canRotate = true;
	/// <summary>
	/// Yaw (y) stays within limitX degrees of zero on either side: 0..30 or 330..360 with the
	/// default.
	/// </summary>
	public float limitX = 30;
	/// <summary>
	/// Pitch above 180 is held at or over this value, allowing 18 degrees in the negative
	/// direction.
	/// </summary>
	public float limitYmin = 342;
	public float limitYmax = 25;
	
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
		// lastPos keeps the previous frame's position so the difference below is one frame of
		// movement.
		lastPos = currentPos;
        currentPos = Input.mousePosition;

        if (mouth.isTutorial && mouth.currentMission < 0)
        {
            return;
        }

        if (SystemInfo.deviceType != DeviceType.Desktop)
        {
            if (Input.touchCount == 2)
            {

                // Any press or newly begun touch resets lastPos to the current position, making
                // that frame's rotation delta zero.
                if (Input.GetMouseButtonDown(0))
                {
                    lastPos = Input.mousePosition;
                }

                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    lastPos = Input.mousePosition;
                }

                if (Input.GetTouch(1).phase == TouchPhase.Began)
                {
                    lastPos = Input.mousePosition;
                }


				if (Input.GetMouseButton(0))
                {
					Vector3   yawAngles = transform.localEulerAngles;
					// Each 10 pixels of movement turns one degree, so a 30 pixel drag adds 3
					// degrees.
					yawAngles.y = transform.localEulerAngles.y + ((currentPos.x - lastPos.x) / 10);
					transform.localEulerAngles = yawAngles;

					Vector3   pitchAngles = transform.localEulerAngles;
					pitchAngles.x = transform.localEulerAngles.x + ((currentPos.y - lastPos.y) / 10);
					transform.localEulerAngles = pitchAngles;


					// Angles read back in 0..360: under 180 clamps to 0..limitX, over 180 to
					// 360-limitX..360, so 45 becomes 30 and 320 becomes 330.
					if (transform.localEulerAngles.y < 180)
                    {
						Vector3   clampedAngles = transform.localEulerAngles;
						clampedAngles.y = Mathf.Clamp(transform.localEulerAngles.y, 0, limitX);
						transform.localEulerAngles = clampedAngles;
					}
					if (transform.localEulerAngles.y > 180)
                    {
						Vector3   clampedAngles = transform.localEulerAngles;
						clampedAngles.y = Mathf.Clamp(transform.localEulerAngles.y, 360 - limitX, 360);
						transform.localEulerAngles = clampedAngles;
					}


					// Pitch is clamped the same way: 40 becomes 25 and 300 becomes 342.
					if (transform.localEulerAngles.x < 180)
                    {
						Vector3   clampedAngles = transform.localEulerAngles;
						clampedAngles.x = Mathf.Clamp(transform.localEulerAngles.x, 0, limitYmax);
						transform.localEulerAngles = clampedAngles;
					}
					if (transform.localEulerAngles.x > 180)
                    {
						Vector3   clampedAngles = transform.localEulerAngles;
						clampedAngles.x = Mathf.Clamp(transform.localEulerAngles.x, limitYmin, 360);
						transform.localEulerAngles = clampedAngles;
					}
				}

                var firstVector = Input.GetTouch(0).position;
                var secondVector = Input.GetTouch(1).position;

                var distance = Vector2.Distance(firstVector, secondVector);

                fingerDist = distance.ToString("0.00");

                // The first frame of a pinch only records the baseline distance and camera field
                // of view.
                if (isZooming == false)
                {
                    isZooming = true;
                    initialDist = distance;
                    initialCamSize = cam.fieldOfView;
                }
                else
                {

                    // Closer fingers widen the view: a baseline of 500 and a current 400 pixels
                    // add 100 times 0.05, or 5 degrees.
                    float actualDist = initialDist - distance;
                    float newValue = initialCamSize + (actualDist * 0.05f);

                    fieldOfView = newValue;

                    // Zoom limits are fixed here at 9..40 rather than taken from fields.
                    fieldOfView = Mathf.Clamp(fieldOfView, 9, 40);
                    cam.fieldOfView = fieldOfView;
                }

            }
            else
            {
                // Resetting the flag outside a two-touch gesture makes the next pinch start from a
                // new baseline.
                isZooming = false;
            }
        }
        else
        {
            // On desktop the right mouse button rotates, with the same lastPos reset on press.
            if (Input.GetMouseButtonDown(1))
            {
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


            // Wheel up narrows the view one degree per frame, wheel down widens it.
            if (Input.GetAxis("Mouse ScrollWheel") > 0 ){
                fieldOfView = fieldOfView - 1;
			}

            if (Input.GetAxis("Mouse ScrollWheel") < 0){
                fieldOfView = fieldOfView + 1;
			}

            // Clamping every desktop frame also bounds values set through UpdateCam.
            fieldOfView = Mathf.Clamp(fieldOfView, 9, 40);
            cam.fieldOfView = fieldOfView;
        }
			
	}
	
	/// <summary>
	/// Writes a field of view straight to cam without clamping; the next desktop frame or pinch
	/// baseline picks it up.
	/// </summary>
	public  void  UpdateCam ( float v  )
	{
		fieldOfView = v;
		cam.fieldOfView = fieldOfView;
	}

}
