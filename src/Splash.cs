/*
 * Stores a language index from the system language, resets the turma, currentUser, turmaid and
 * userid preferences, then loads scene index 1.
 */
using UnityEngine;

public class Splash : MonoBehaviour {

	// Use this for initialization
	void Start () {

		if(Application.systemLanguage == SystemLanguage.Portuguese)
        {
            PlayerPrefs.SetInt("lang", 0);
        }
		else if(Application.systemLanguage == SystemLanguage.Spanish)
        {
            PlayerPrefs.SetInt("lang", 2);
        }
		else if(Application.systemLanguage == SystemLanguage.SerboCroatian)
        {
            PlayerPrefs.SetInt("lang", 3);
        }else{
            // Any other system language gets index 1; Pin reads this index to choose its entry in
            // nameStr.
            PlayerPrefs.SetInt("lang", 1);
		}

		PlayerPrefs.SetString("turma", "");
		PlayerPrefs.SetString("currentUser", "");
		PlayerPrefs.SetString("turmaid", "0");
		PlayerPrefs.SetString("userid", "0");

		Application.LoadLevel(1);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
