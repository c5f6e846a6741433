/*
 * Keeps itself alive across scene loads and posts the simulator's usage to a web service: session
 * summaries, single user actions and play results. Each post is sent as a form only when the
 * PlayerPrefs key "UniversityMode" is 1. The user and class identifiers in each form come from
 * PlayerPrefs. SendUnfinishedPlay reads the current play's state from the Mouth in pacienteVirtual
 * and hands it to SendUserPlay. The three senders are coroutines, so they must run through
 * StartCoroutine to do anything.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class Manager : MonoBehaviour 
{
	/// <summary>
	/// CheckTrial writes indexes 1 and 2 at Start, so this array needs at least three elements or
	/// Start throws IndexOutOfRangeException.
	/// </summary>
	public int[] trialInfo;
	public Turmas[] minhasTurmas;
	public int nMinhasTurmas;
	/// <summary>
	/// SendUnfinishedPlay and SendUserAction read this without a null check; only SendUserPlay
	/// falls back to PlayerPrefs when it is null.
	/// </summary>
	public Mouth pacienteVirtual;

	public void Start ()
	{
		// Without this, the object and any running coroutines would be destroyed by LoadLevel
		// before a pending post finishes.
		DontDestroyOnLoad(gameObject);
		CheckTrial();
	}
	
	/// <summary>
	/// On success it clears currentUser and loads scene index 1; on error it only logs, leaving the
	/// scene and the stored user unchanged.
	/// </summary>
	public IEnumerator SendUserSession (string interval, string appVersion)
	{
		if(PlayerPrefs.GetInt("UniversityMode") == 1)
		{
			print("SendUserSession");
			
			WWWForm form = new WWWForm();
			form.AddField("useremail", PlayerPrefs.GetString("currentUser"));
			// Sends "0" when no user id has been stored.
			form.AddField("userid", PlayerPrefs.GetString("userid", "0"));
			form.AddField("interval", interval);
			form.AddField("device", SystemInfo.deviceModel);
			form.AddField("SO", SystemInfo.operatingSystem);
			form.AddField("appVersion", appVersion);
			form.AddField("numSession", PlayerPrefs.GetString("numSession"));
			
			WWW download = new WWW("http://www.simulator-service.example/gamescamp/odonto/sendUserSession.php", form);
			// Suspends the coroutine until the request completes or fails.
			yield return download;
			
			if(!string.IsNullOrEmpty(download.error)) 
			{
				print("Error: " + download.error);
				download.Dispose();
				yield break;
			}
			else
			{
				// Later posts send an empty email until currentUser is set again.
				PlayerPrefs.SetString("currentUser", string.Empty);
				print("LoadLevel 0 ");
				Application.LoadLevel(1);
			}
			
			download.Dispose();
		}		
	}
	
	public void SendUnfinishedPlay ()
	{
		print("SendUnfinishedPlay gameOver = " + pacienteVirtual.gameOver + " isTutorial = " + pacienteVirtual.isTutorial);			
		// Plays already marked gameOver are not reported here.
		if(!pacienteVirtual.gameOver)
		{			
			// Seconds since playStart; the "0" format rounds to whole seconds, so 12.6 is sent as
			// "13".
			pacienteVirtual.playDuration = Time.time - pacienteVirtual.playStart;
			if(!pacienteVirtual.isTutorial)
			{
				// INF sends the tooth as the option and leaves side and finger empty; NAI does the
				// reverse. Both send sucess "-1" with no scene change. Other procedures send
				// nothing.
				if(pacienteVirtual.currentProcedure == "INF")
				{
					StartCoroutine(SendUserPlay(false, pacienteVirtual.playDuration.ToString("0"), pacienteVirtual.currentProcedure, pacienteVirtual.currentTooth.ToString(), string.Empty, string.Empty, pacienteVirtual.teveAspiracao, "-1", pacienteVirtual.nTotalErrors.ToString(),pacienteVirtual.strE1, pacienteVirtual.strE2, pacienteVirtual.strE3, 
						pacienteVirtual.strE4, pacienteVirtual.strE5, pacienteVirtual.strE6, pacienteVirtual.distTarget)); 
				}else if(pacienteVirtual.currentProcedure == "NAI")
				{
					StartCoroutine(SendUserPlay(false, pacienteVirtual.playDuration.ToString("0"), pacienteVirtual.currentProcedure, string.Empty, pacienteVirtual.sideChosen, pacienteVirtual.fingerChosen, pacienteVirtual.teveAspiracao, "-1", pacienteVirtual.nTotalErrors.ToString(),pacienteVirtual.strE1, pacienteVirtual.strE2, pacienteVirtual.strE3, 
						pacienteVirtual.strE4, pacienteVirtual.strE5, pacienteVirtual.strE6, pacienteVirtual.distTarget)); 
				}
				
			}	
		}
	}
	
	/// <summary>
	/// Logs one action with up to three values; a failed post is only printed and not retried.
	/// </summary>
	public IEnumerator SendUserAction (string strAcao, string v1, string v2, string v3) 
	{
		if(PlayerPrefs.GetInt("UniversityMode") == 1)
		{
			WWWForm form = new WWWForm();
			form.AddField("useremail", PlayerPrefs.GetString("currentUser"));
			form.AddField("userid", PlayerPrefs.GetString("userid", "0"));
			form.AddField("turmaid", PlayerPrefs.GetString("currentturmaid", "0"));
			form.AddField("action", strAcao);
			form.AddField("v1", v1);
			form.AddField("v2", v2);
			form.AddField("v3", v3);
			form.AddField("appVersion", pacienteVirtual.appVersion);
	
			WWW download = new WWW("http://www.simulator-service.example/dentalsimulator/professor/webservice/sendUserAction.php", form);
			yield return download;
			
			if(!string.IsNullOrEmpty(download.error)) 
			{
				print("Error: " + download.error);
				download.Dispose();
				yield break;
			}
			
			download.Dispose();	
		}
	}
	
	/// <summary>
	/// After a successful post it loads scene 1 when backToMenu is true; an error returns early, so
	/// the scene stays.
	/// </summary>
	public IEnumerator SendUserPlay (bool backToMenu, string interval, string procedure, string option, string side, string finger, string aspiracao, string sucess_, string totalErrors, string e1, string e2, string e3, string e4, string e5, string e6, float dist)
	{
		if(PlayerPrefs.GetInt("UniversityMode") == 1)
		{
			print("SendUserPlay = " + backToMenu);
			
			WWWForm form = new WWWForm();
			form.AddField("useremail", PlayerPrefs.GetString("currentUser"));
			form.AddField("userid", PlayerPrefs.GetString("userid", "0"));
			form.AddField("turmaid", PlayerPrefs.GetString("currentturmaid", "0"));
			form.AddField("numSession", PlayerPrefs.GetString("numSession"));
			form.AddField("interval", interval);
			form.AddField("procedure", procedure);
			form.AddField("option", option);
			form.AddField("side", side);
			form.AddField("finger", finger);
			form.AddField("aspiracao", aspiracao);
			form.AddField("sucess", sucess_);
	
			form.AddField("totalErrors", totalErrors);
			form.AddField("e1", e1);
			form.AddField("e2", e2);
			form.AddField("e3", e3);
			form.AddField("e4", e4);
			form.AddField("e5", e5);
			form.AddField("e6", e6);
			
			form.AddField("appVersion", PlayerPrefs.GetString("appVersion"));
			// Two decimals with a point whatever the device's culture: 3.456 becomes "3.46".
			form.AddField("dist", dist.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
			
			// With a Mouth the flag is sent as "1" or "0"; without one the stored PlayMode string
			// is sent as is.
			if(pacienteVirtual != null)
			{
				if(pacienteVirtual.isStudy)
					form.AddField("isStudy", "1");
				else
					form.AddField("isStudy", "0");
			}
			else
			{
				form.AddField("isStudy", PlayerPrefs.GetString("PlayMode"));
			}
						
			WWW download = new WWW("http://www.simulator-service.example/dentalsimulator/professor/webservice/sendUserPlay.php", form);
			yield return download;
			
			if(!string.IsNullOrEmpty(download.error)) 
			{
				print("Error: " + download.error);
				download.Dispose();
				yield break;
			}
			else
			{
				print("SendUserPlay = " + download.text);
			}
			
			download.Dispose();	
			
			if(backToMenu)
			{
				print("backToMenu");
				Application.LoadLevel(1);
			}
		}
	}
		
	public void CheckTrial ()
	{
		// Keys that were never saved read as 0.
		trialInfo[1] = PlayerPrefs.GetInt("nTriesINF", 0);	
		trialInfo[2] = PlayerPrefs.GetInt("nTriesNAI", 0);		
	}
	
	public void UpdateInfos ()
	{
	}
}
