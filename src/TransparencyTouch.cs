/*
 * Logs mouse press and release on this object's collider to the console.
 */
using UnityEngine;

[System.Serializable]
public class TransparencyTouch : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	void OnMouseDown () {
		print ("OnMouseDown");
	}
	
	void OnMouseUp () {
		print ("OnMouseUp");
	}
}
