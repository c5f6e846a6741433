/*
 * Needle collider. For "INF" it repositions itself and pontaTracker, and in VR also the capsule
 * centre; in "VIEW" it disables itself. Contacts with "Osso", "CantPass" and "Pele" are counted in
 * nCollisionsNeedle on the shared SeryngeAR2, while "TecidoMole" is tracked as a flag. Leaving
 * "TecidoMole" also clears the head-touching state and resets minYAgulha, which returns the
 * syringe to free motion.
 */
using UnityEngine;

public class SeryngeNeedle : MonoBehaviour {

	public SeryngeAR2 seringa;
	public GameObject pontaTracker;
	public CapsuleCollider capsuleCollider;

	// Use this for initialization
	void Start () {


		string currentProcedure = PlayerPrefs.GetString("currentProcedure");
		if (currentProcedure == "INF") {
			if(seringa.isVR){
				transform.localPosition = new Vector3(0, -0.533f, 0);	
				pontaTracker.transform.localPosition = new Vector3(0f, -1.288f, 0f);
				// Only the VR layout moves the capsule centre.
				capsuleCollider.center = new Vector3(0f, .55f, 0f);	
			}
			else{
				transform.localPosition = new Vector3(0, -0.1979f, 0);	
				pontaTracker.transform.localPosition = new Vector3(0f, -.6287f, 0f);
			}
		}

		if (currentProcedure == "VIEW") {
			gameObject.SetActive(false);		
		}
	}

	void OnTriggerEnter(Collider col){		
		if (!seringa.gameOver) {
			if (col.tag == "Osso" || col.tag == "CantPass" || col.tag == "Pele") {
				seringa.nCollisionsNeedle ++;
			}

			if(col.tag == "TecidoMole"){
				seringa.seryngeNeedleIsCollidingSoftTissue = true;
				print("seryngeNeedleIsCollidingSoftTissue = true");
			}
		}
		
	}
	
	void OnTriggerExit(Collider col){
		if (!seringa.gameOver) {
			if (col.tag == "Osso" || col.tag == "CantPass" || col.tag == "Pele") {
				// The trackable handler zeroes this counter when tracking is found, so an exit
				// from an older contact must not push it negative.
				if (seringa.nCollisionsNeedle > 0)
					seringa.nCollisionsNeedle--;
			}

			if(col.tag == "TecidoMole"){
				// This is where head contact ends; SeryngeNeedleHead sets the flag but never
				// clears it.
				seringa.seryngeheadIsTouching = false;
				seringa.minYAgulha = -10f;
				
				seringa.seryngeNeedleIsCollidingSoftTissue = false;
				print("seryngeNeedleIsCollidingSoftTissue = false");
			}
		}
		
	}

}
