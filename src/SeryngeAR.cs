/*
 * Copies this object's world position and rotation onto syringeObj every frame, pausing while this
 * trigger overlaps a collider tagged TecidoMole and resuming when it leaves.
 */
using UnityEngine;

public class SeryngeAR : MonoBehaviour {

	public GameObject syringeObj;
	public bool canTrack = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(canTrack){
		syringeObj.transform.position = transform.position;
		syringeObj.transform.eulerAngles = transform.eulerAngles;
		}
	}

	void OnTriggerEnter (Collider col){

		if(col.tag == "TecidoMole"){
			canTrack = false;
		}

	}

	void OnTriggerExit (Collider col){
		
		if(col.tag == "TecidoMole"){
			canTrack = true;
		}
		
	}

}
