using UnityEngine;

public class RotateModel : MonoBehaviour {

	public float vel = 10;
	public Vector3 dir = Vector3.up;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Scaling by deltaTime makes vel degrees per second, independent of frame rate.
		transform.Rotate(dir * Time.deltaTime * vel);
	
	}
}
