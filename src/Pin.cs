using UnityEngine;

public class Pin : MonoBehaviour {
	
	public Transform pivot;
	public ViewModeManager viewModeManager;
	public string[] nameStr;
	public bool isNotPin;
	
	// Use this for initialization
	void Start () {
	
	}

	
	void  OnMouseDown ()
	{
		if(viewModeManager.pacienteVirtual.currentProcedure == "VIEW")
        {
           if(isNotPin)
           {
                // Only a single touch, or a mouse click on a desktop, clears the selection, so the
                // first finger of a two-finger orbit or zoom does not unselect.
                if(Input.touchCount == 1 || SystemInfo.deviceType == DeviceType.Desktop){
				 viewModeManager.UnselectPin();
                }
           }
           else
           {
			    // The index is the stored "lang" value, so nameStr needs one entry per language
			    // Splash can store (0 to 3).
			    viewModeManager.SetSelectedPin(this,nameStr[PlayerPrefs.GetInt("lang")]);
           }
        }
		
	}
}
