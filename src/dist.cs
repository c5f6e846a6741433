using UnityEngine;

public class dist : MonoBehaviour {

	public GameObject alvo;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// This logs the distance every frame.
		print(Vector3.Distance(alvo.transform.position, transform.position));
	}
}
