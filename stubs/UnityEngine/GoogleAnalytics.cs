// Plain stand-in of the analytics service: the scene holds one; it logs each screen name it is given.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	public GoogleAnalytics() { instance = this; }

	public void LogScreen(string title)
	{
		Debug.Log("GoogleAnalytics: " + title);
	}
}
