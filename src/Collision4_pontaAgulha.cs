/*
 * Forwards needle-tip trigger contacts to mouth, with true on enter and false on exit. An "Alvo"
 * contact goes to IsInTarget, a "Veia" contact to IsInVein, and each of the nine wrong-target tags
 * to IsInWrongTarget together with the tag, so mouth can tell which one was hit.
 */
using UnityEngine;
using System;

[Serializable]
public class Collision4_pontaAgulha : MonoBehaviour
{
	
	public Mouth mouth;
	
	// Use this for initialization
	public void Start ()
	{
	}
	
	public void OnTriggerEnter (Collider col)
	{
		if (col.tag == "Alvo")
			mouth.IsInTarget(true);

		// Matches only AlvoErrado1 to AlvoErrado9 exactly. A new numbered tag must be added here
		// and in OnTriggerExit so that its enter and exit stay paired.
		if (col.tag == "AlvoErrado1" || col.tag == "AlvoErrado2" || col.tag == "AlvoErrado3" ||
		    col.tag == "AlvoErrado4" || col.tag == "AlvoErrado5" || col.tag == "AlvoErrado6" ||
		    col.tag == "AlvoErrado7" || col.tag == "AlvoErrado8" || col.tag == "AlvoErrado9")
			mouth.IsInWrongTarget(col.tag, true);
		
		if (col.tag == "Veia")
			mouth.IsInVein(true);
	}
	
	public void OnTriggerExit (Collider col)
	{
		if (col.tag == "Alvo")
			mouth.IsInTarget(false);

		if (col.tag == "AlvoErrado1" || col.tag == "AlvoErrado2" || col.tag == "AlvoErrado3" ||
		    col.tag == "AlvoErrado4" || col.tag == "AlvoErrado5" || col.tag == "AlvoErrado6" ||
		    col.tag == "AlvoErrado7" || col.tag == "AlvoErrado8" || col.tag == "AlvoErrado9")
			mouth.IsInWrongTarget(col.tag, false);
		
		if (col.tag == "Veia")
			mouth.IsInVein(false);
	}
}
