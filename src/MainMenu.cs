using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour 
{
	// Use this for initialization
	public void Start () 
	{
	
	}
	public void GoToGame ()
	{
		// Loads scene index 2 in the build settings.
		Application.LoadLevel(2);	
	}
}
