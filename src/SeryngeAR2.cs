/*
 * Drives a tracked syringe model. Each frame it either copies this object's pose onto syringeObj
 * when nothing is in contact, or, once the head touches "TecidoMole", holds the syringe and slides
 * eixo along local Y by the distance between pontaPivotTracked and pontaPivot. The counters and
 * flags that choose between the two are written by this class's triggers and by the needle,
 * needle-head and inner-body scripts. DefaultTrackableEventHandler resets them whenever tracking
 * is found. Once gameOver is set, pose updates and trigger handling stop.
 */
using UnityEngine;

public class SeryngeAR2 : MonoBehaviour {

	public GameObject pontaRef;

	public bool isVR;
	public bool isiPad;	

	public bool canTrack = true;

	public GameObject syringeObj;
	public GameObject eixo;
	public GameObject pontaPivot;
	public GameObject pontaPivotTracked;
	/// <summary>
	/// Needle depth along eixo's local Y. After the clamp in Update it always lies between
	/// minYAgulha and 0.
	/// </summary>
	public float localY;
	public float pontaOffsetAdjustment = 1.5f;

	public Vector3 lastRotation;
	public Vector3 currentRotation;
	public Vector3 diffRotation;

	public Vector3 lastPosition;
	public Vector3 currentPosition;

	public bool needleIsColliding;

	public int nCollisions;
	public int nCollisionsNeedle;
	public int nInternCollisions;

	/// <summary>
	/// Floor for localY. The head and inner-body scripts set it to the current depth on contact,
	/// and other scripts put it back to -10.
	/// </summary>
	public float minYAgulha = -10;
	public bool seryngeheadIsTouching;
	public bool seryngeheadIsTouchingBone;

	public bool seryngeIsCollidingSoftTissue;
	public bool seryngeNeedleIsCollidingSoftTissue;

	public bool gameOver;

	public GameObject[] btnsSeringa;
	public GameObject[] btnsCanvas;


	/// <summary>
	/// Bounds set from the direction of movement when a tagged trigger is entered, and opened to
	/// ±10000 on exit.
	/// </summary>
	public Vector3 clampToPositionMax;
	public Vector3 clampToPositionMin;

	public string currentProcedure;

	// Use this for initialization
	void Start () {
		// PlayerPrefs returns an empty string for a missing key, so no procedure branch below or
		// in the other scripts matches.
		currentProcedure = PlayerPrefs.GetString("currentProcedure");	

		if (isVR) {
			if(currentProcedure == "INF")
				transform.localPosition = new Vector3(0, .2000014f, 0);		
		}

		if (currentProcedure == "VIEW") {
			if (isVR) {
				transform.localPosition = new Vector3(0f, -0.274f, 0);
			}
			else {
				transform.localPosition = new Vector3(0, 1.11001f, 0);
			}
		}
		
	}

	void Update () {	

	
		// This runs even after game over, so OnTriggerEnter always sees the movement over the last
		// frame.
		lastPosition = currentPosition;
		currentPosition = syringeObj.transform.position; // sempre atualiza as posições para comparar ao longo do tempo
		

		if (!gameOver) {
			
			if (syringeObj.gameObject.activeSelf) {
				// The trackable handler zeroes both rotations when tracking is found or lost, so
				// the pair restarts after reacquisition.
				lastRotation = currentRotation;
				currentRotation = transform.forward;
			}
			

			if (seryngeheadIsTouching) {

				// Depth is frozen while the inner body overlaps any tagged collider.
				if (nInternCollisions == 0) {
					// Example: pivots 3 apart give -3, and NAI with an adjustment of 1.5 gives
					// -1.5. A distance of 0.5 under NAI gives +1.0, which the clamp turns into 0.
					localY = -Vector3.Distance (pontaPivotTracked.transform.position, pontaPivot.transform.position);
					if (currentProcedure == "NAI") {
						localY = localY + pontaOffsetAdjustment;
					}
				
					localY = Mathf.Clamp(localY, minYAgulha, 0f);
					// Because eixo's y is -pontaRef.y + localY, the scripts that compute eixo.y +
					// pontaRef.y get back exactly the current localY.
					eixo.transform.localPosition = new Vector3 (0, -pontaRef.transform.localPosition.y + localY, 0f);

					if (currentProcedure == "NAI" && !seryngeheadIsTouchingBone) {
						pontaPivot.transform.eulerAngles = transform.eulerAngles;
					}
				}
			} else if (!seryngeNeedleIsCollidingSoftTissue && !seryngeIsCollidingSoftTissue && nCollisions == 0 && nCollisionsNeedle == 0){

				// Free motion needs all four contact indicators clear. The syringe snaps to the
				// tracked pose, and eixo returns to rest depth, which is localY 0.
				syringeObj.transform.eulerAngles = transform.eulerAngles;
				syringeObj.transform.position = transform.position;
				Quaternion delta = Quaternion.FromToRotation(lastRotation, currentRotation);

				eixo.transform.localPosition = new Vector3 (0, -pontaRef.transform.localPosition.y, 0f);
				pontaPivot.transform.localEulerAngles = Vector3.zero;
			}
		}
		
	}

	/// <summary>
	/// Expects at least two entries in btnsCanvas on iPad, or in btnsSeringa otherwise. While the
	/// syringe buttons are shown, this object's collider is disabled.
	/// </summary>
	public void ShowSeryngeButtons(bool b){
		if (isiPad) {
			btnsCanvas[0].SetActive(b);		
			btnsCanvas[1].SetActive(b);		
		}
		else{
			if(b){			
				this.collider.enabled = false;			
				iTween.ScaleTo(btnsSeringa[0], iTween.Hash("scale", new Vector3(40, 40, 40), "time", 1.0, "easetype", "easeOutElastic"));		
				iTween.ScaleTo(btnsSeringa[1], iTween.Hash("scale", new Vector3(40, 40, 40), "time", 1.0, "easetype", "easeOutElastic"));		
			}
			else{
				this.collider.enabled = true;
				iTween.ScaleTo(btnsSeringa[0], iTween.Hash("scale", Vector3.zero, "time", .5, "easetype", "easeInQuad"));		
				iTween.ScaleTo(btnsSeringa[1], iTween.Hash("scale", Vector3.zero, "time", .5, "easetype", "easeInQuad"));		
			}
		}		
	}

	void OnTriggerEnter(Collider col){	
		if (!gameOver) {
			if (col.tag == "Osso" || col.tag == "CantPass" || col.tag == "TecidoMole" || col.tag == "Pele") {
				// Counts overlapping tagged colliders. OnTriggerExit takes one off, never going
				// below zero.
				nCollisions++;

				float posMaxx = 0;
				float posMaxy = 0;
				float posMaxz = 0;


				float posMinx = 0;
				float posMiny = 0;
				float posMinz = 0;

				// Each axis follows the same rule: moving positive puts the max at the current
				// value and the min 1000 below, otherwise the reverse. Example: x going from 2 to
				// 3 gives max 3 and min -997.
				if (currentPosition.x > lastPosition.x) {
					posMaxx = currentPosition.x;
					posMinx = currentPosition.x - 1000;
				} else {
					posMinx = currentPosition.x;
					posMaxx = currentPosition.x + 1000;
				}
				
				if (currentPosition.y > lastPosition.y) {
					posMaxy = currentPosition.y;
					posMiny = currentPosition.y - 1000;
				} else {
					posMiny = currentPosition.y;
					posMaxy = currentPosition.y + 1000;
				}

				if (currentPosition.z > lastPosition.z) {
					posMaxz = currentPosition.z;
					posMinz = currentPosition.z - 1000;
				} else {
					posMinz = currentPosition.z;
					posMaxz = currentPosition.z + 1000;
				}




				clampToPositionMax = new Vector3 (posMaxx, posMaxy, posMaxz);
				clampToPositionMin = new Vector3 (posMinx, posMiny, posMinz);


			}
			if(col.tag == "TecidoMole"){
				seryngeIsCollidingSoftTissue = true;
			}
		}
	}

	void OnTriggerExit(Collider col){
		if (!gameOver) {
			if (col.tag == "Osso" || col.tag == "CantPass" || col.tag == "TecidoMole" || col.tag == "Pele") {
				// A contact that the tracker's reset already cleared is not counted again.
				if (nCollisions > 0)
					nCollisions--;

				// Bounds are opened on any tagged exit, even if other contacts remain.
				clampToPositionMax = new Vector3 (10000, 10000, 10000);
				clampToPositionMin = new Vector3 (-10000, -10000, -10000);		
			}
			if(col.tag == "TecidoMole"){
				seryngeIsCollidingSoftTissue = false;
			}
		}
		
	}

	/// <summary>
	/// Setting this freezes Update and every trigger handler here and in the needle, head and
	/// inner-body scripts.
	/// </summary>
	void SetGameOver(bool b){
		gameOver = b;
	}
}
