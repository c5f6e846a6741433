/*
 * About 0.2 seconds after start, sets the Vuforia camera torch to turnFlashOn and, only when
 * turning it on, switches to continuous autofocus.
 */
using UnityEngine;
using System;

[Serializable]
public class DeviceFlashlight : MonoBehaviour
{
	public bool turnFlashOn;
	
	public void Start ()
	{
		Invoke("TurnOn", 0.2F);
	}
	
	public void TurnOn() 
	{
	    if(turnFlashOn)
		Vuforia.CameraDevice.Instance.SetFocusMode(Vuforia.CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
		
		Vuforia.CameraDevice.Instance.SetFlashTorchMode(turnFlashOn);
	}

}
