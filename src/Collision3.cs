/*
 * When a "Gums"-tagged trigger is entered, caps the syringe's maximum Y at the parent's current
 * local Y. Exiting changes nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class Collision3 : MonoBehaviour
{
	
	public Mouth mouth;

	// Use this for initialization
	public void Start ()
	{
	}
	
	public void OnTriggerEnter (Collider col)
	{
		if (col.tag == "Gums")
			mouth.SetMaxSyringeY (transform.parent.transform.localPosition.y);
	}
	
	public void OnTriggerExit (Collider col)
	{
		if (col.tag == "Gums")
		{

		}

	}

}
