using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UpdateTextVRGlasses : MonoBehaviour {

	public Button btn;
	public Text txt;
	public string[] translationsDisabled;
	public string[] translations;

	// Use this for initialization
	void Start () {
		// The saved lang index picks the string and defaults to 0 when unset, so index 0 must
		// exist.
		txt.text = translations[PlayerPrefs.GetInt("lang")];
	}
	
	// Update is called once per frame
	void Update () {

	}

}
