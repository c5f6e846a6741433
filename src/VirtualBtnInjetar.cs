/*
 * Vuforia virtual button. On press it stops any tween on seringaPresser and moves it in local Y
 * over one second: to 0 when strWwarning is "Aspirar", otherwise to -4.5. Releasing does nothing,
 * and Start needs a VirtualButtonBehaviour on the same object.
 */
using UnityEngine;
using Vuforia;

public class VirtualBtnInjetar : MonoBehaviour, IVirtualButtonEventHandler {

	public string strWwarning;

	public GameObject seringaPresser;

	// Use this for initialization
	void Start () {
		VirtualButtonBehaviour vbs = (VirtualButtonBehaviour)gameObject.GetComponent(typeof(VirtualButtonBehaviour));
		vbs.RegisterEventHandler(this);
	}

	public void OnButtonPressed(VirtualButtonAbstractBehaviour vb)
	{
		Debug.Log("Button pressed! " + strWwarning);

		// Stopping first keeps a press during a running move from competing with the earlier
		// tween.
		iTween.Stop (seringaPresser);		
		if (strWwarning == "Aspirar") {
			iTween.MoveTo (seringaPresser, iTween.Hash ("y", 0.0, "time", 1.0, "islocal", true));			
		} else {
			iTween.MoveTo (seringaPresser, iTween.Hash ("y", -4.5, "time", 1.0, "islocal", true));			
		}
	}

	public void OnButtonReleased(VirtualButtonAbstractBehaviour vb)
		{
		}
	}
