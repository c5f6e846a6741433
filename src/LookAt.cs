using UnityEngine;
using System;

[Serializable]
public class LookAt : MonoBehaviour
{
	public Transform target;

	// Use this for initialization
	public void Start ()
	{
	
	}
	
	// Update is called once per frame
	public void Update ()
	{
		// Called every frame, so the object keeps facing target; target must be assigned.
		transform.LookAt (target);
	}
}
