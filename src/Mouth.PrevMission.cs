/*
 * Steps a guided procedure back by one stage. It restores the arm position, needle state,
 * on-screen controls, navigation arrows and localized instruction text for the stage being
 * returned to. PrevMission changes the shared currentMission counter before choosing a branch, so
 * each branch sets up the stage the user lands on. The "INF" procedure handles stages 0 and 1, and
 * the "NAI" procedure handles stages 2 to 4. OpenMouthHelp and MoveCursorHelp schedule each other
 * through Invoke to repeat a cursor animation.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Mouth : MonoBehaviour
{
	/// <summary>
	/// The counter is decremented first. For example, pressing back while on stage 3 sets
	/// currentMission to 2 and runs the stage 2 branch. Procedures other than "NAI" and "INF", and
	/// stage numbers with no branch, change only the counter.
	/// </summary>
	public virtual void PrevMission()
	{
		currentMission--;
		// The else-if chain below pairs with this test, so stages 2, 3 and 4 are reached only when
		// currentProcedure is "NAI".
		if (!(currentProcedure == "NAI"))
		{
			if (currentProcedure == "INF")
			{
				print("currentMission = " + currentMission);
				// Stage 0 is where the user taps the puncture point. Both arrows are hidden, so
				// moving on depends on that tap rather than on the navigation buttons.
				if (currentMission == 0)
				{
					pnlControls.SetActive(false);
					ponto1.SetActive(false);
					// Tweens the arm to local y 27.38002 over half a second. zValue is set to the
					// same number at once, before the tween finishes.
					iTween.MoveTo(rArm.gameObject, new Boo.Lang.Hash { {"y", 27.38002f}, {"time", 0.5f}, {"islocal", true}, {"oncompletetarget", gameObject} });
					zValue = 27.38002f;
					// The "lang" preference selects the instruction text: 0 is Portuguese, 1
					// English, 2 Spanish and 3 Serbian. Any other value leaves the previous text
					// on screen.
					if (PlayerPrefs.GetInt("lang") == 0)
						menuFunctions.objetivoTxt.text = "Toque no ponto de punção e depois na seta direita para continuar";
					else if (PlayerPrefs.GetInt("lang") == 1)
						menuFunctions.objetivoTxt.text = "Tap on the puncture point and then the right arrow to continue";
					else if (PlayerPrefs.GetInt("lang") == 2)
						menuFunctions.objetivoTxt.text = "Toque en el sitio de la punción y luego en la flecha derecha para continuar";
					else if (PlayerPrefs.GetInt("lang") == 3)
						menuFunctions.objetivoTxt.text = "Tapnite i označite mesto uboda, a potom strelicu za nastavak";
					menuFunctions.btnNextMission.SetActive(false);
					menuFunctions.btnPrevMission.SetActive(false);
				}
				else if (currentMission == 1)
				{
					// Returning to the aiming stage resets the needle: it is marked as outside,
					// the syringe is restarted under mode 2, and its travel is capped at y -60.
					NeedleIsInside(false);
					SelectMode(2);
					RestartSyringe();
					ponto1.SetActive(false);
					pnlControls.SetActive(true);
					SetMaxSyringeY(-60);
					// The handheld and non-handheld branches assign the same strings, so a wording
					// change has to be made in both.
					if (SystemInfo.deviceType == DeviceType.Handheld)
					{ 
						if (PlayerPrefs.GetInt("lang") == 0)
							menuFunctions.objetivoTxt.text = "Encontre o ângulo correto, faça os ajustes finais e toque na seta para continuar";
						else if (PlayerPrefs.GetInt("lang") == 1)
							menuFunctions.objetivoTxt.text = "Find the correct angle, make final adjustments and then tap the arrow to continue";
						else if (PlayerPrefs.GetInt("lang") == 2)
							menuFunctions.objetivoTxt.text = "Encuentra el ángulo correcto, hacer los ajustes finales y luego puntee en la flecha para continuar";
						else if (PlayerPrefs.GetInt("lang") == 3)
							menuFunctions.objetivoTxt.text = "Podesite pravi ugao i izvršite poslednja podešavanja pravca igle, a potom tapnite na strelicu za nastavak";
					}
					else
					{						
						if (PlayerPrefs.GetInt("lang") == 0)
							menuFunctions.objetivoTxt.text = "Encontre o ângulo correto, faça os ajustes finais e toque na seta para continuar";
						else if (PlayerPrefs.GetInt("lang") == 1)
							menuFunctions.objetivoTxt.text = "Find the correct angle, make final adjustments and then tap the arrow to continue";
						else if (PlayerPrefs.GetInt("lang") == 2)
							menuFunctions.objetivoTxt.text = "Encuentra el ángulo correcto, hacer los ajustes finales y luego puntee en la flecha para continuar";
						else if (PlayerPrefs.GetInt("lang") == 3)
							menuFunctions.objetivoTxt.text = "Podesite pravi ugao i izvršite poslednja podešavanja pravca igle, a potom tapnite na strelicu za nastavak";
					}
					menuFunctions.btnNextMission.SetActive(true);
					menuFunctions.btnPrevMission.SetActive(true);
					// Both of the first two control buttons become interactable on this stage.
					btnControlNewUI[0].interactable = true;
					btnControlNewUI[1].interactable = true;
					pnlControls.SetActive(true);
				}
			}
		}
		else if (currentMission == 2)
		{
			// Returning to stage 2 puts the arm back at local y 27.38002 and keeps zValue in step.
			// The back arrow is hidden, so this method offers no lower "NAI" stage to go back to.
			iTween.MoveTo(rArm.gameObject, new Boo.Lang.Hash { {"y", 27.38002f}, {"time", 0.5f}, {"islocal", true}, {"oncompletetarget", gameObject} });
			zValue = 27.38002f;
            if (SystemInfo.deviceType == DeviceType.Handheld)
			{
				if (PlayerPrefs.GetInt("lang") == 0)
					menuFunctions.objetivoTxt.text = "Posicione o dedo de referência e toque na seta direita para continuar";
				else if (PlayerPrefs.GetInt("lang") == 1)
					menuFunctions.objetivoTxt.text = "Place the reference finger and tap the right arrow to continue";
				else if (PlayerPrefs.GetInt("lang") == 2)
					menuFunctions.objetivoTxt.text = "Coloque el dedo de referencia y toque la flecha derecha para continuar";
				else if (PlayerPrefs.GetInt("lang") == 3)
					menuFunctions.objetivoTxt.text = "Postavite prst na pravo mesto i tapnite strelicu za nastavak";
			}
			else
			{
				if (PlayerPrefs.GetInt("lang") == 0)
					menuFunctions.objetivoTxt.text = "Posicione o dedo de referência e toque na seta direita para continuar";
				else if (PlayerPrefs.GetInt("lang") == 1)
					menuFunctions.objetivoTxt.text = "Place the reference finger and tap the right arrow to continue";
				else if (PlayerPrefs.GetInt("lang") == 2)
					menuFunctions.objetivoTxt.text = "Coloque el dedo de referencia y toque la flecha derecha para continuar";
				else if (PlayerPrefs.GetInt("lang") == 3)
					menuFunctions.objetivoTxt.text = "Postavite prst na pravo mesto i tapnite strelicu za nastavak";
			}
			menuFunctions.btnNextMission.SetActive(true);
			menuFunctions.btnPrevMission.SetActive(false);
			pnlControls.SetActive(false);
			ponto1.SetActive(false);
		}
		else if (currentMission == 3)
		{
			if (SystemInfo.deviceType == DeviceType.Handheld)
			{
				if (PlayerPrefs.GetInt("lang") == 0)
					menuFunctions.objetivoTxt.text = "Toque no ponto de punção e depois na seta direita para continuar";
				else if (PlayerPrefs.GetInt("lang") == 1)
					menuFunctions.objetivoTxt.text = "Tap on the puncture point and then the right arrow to continue";
				else if (PlayerPrefs.GetInt("lang") == 2)
					menuFunctions.objetivoTxt.text = "Toque en el sitio de la punción y luego en la flecha derecha para continuar";
				else if (PlayerPrefs.GetInt("lang") == 3)
					menuFunctions.objetivoTxt.text = "Tapnite i označite mesto uboda, a potom strelicu za nastavak";
			}
			else
			{
				if (PlayerPrefs.GetInt("lang") == 0)
					menuFunctions.objetivoTxt.text = "Toque no ponto de punção e depois na seta direita para continuar";
				else if (PlayerPrefs.GetInt("lang") == 1)
					menuFunctions.objetivoTxt.text = "Tap on the puncture point and then the right arrow to continue";
				else if (PlayerPrefs.GetInt("lang") == 2)
					menuFunctions.objetivoTxt.text = "Toque en el sitio de la punción y luego en la flecha derecha para continuar";
				else if (PlayerPrefs.GetInt("lang") == 3)
					menuFunctions.objetivoTxt.text = "Tapnite i označite mesto uboda, a potom strelicu za nastavak";
			}
			// As on stage 0, the forward arrow is hidden, so moving on depends on tapping the
			// puncture point. The back arrow stays available.
			menuFunctions.btnNextMission.SetActive(false);
			menuFunctions.btnPrevMission.SetActive(true);
			ponto1.SetActive(false);
			pnlControls.SetActive(false);
			// On this stage the arm goes to local y 20, and zValue is left unchanged.
			iTween.MoveTo(rArm.gameObject, new Boo.Lang.Hash { {"y", 20f}, {"time", 0.5f}, {"islocal", true}, {"oncompletetarget", gameObject} });
		}
		else if (currentMission == 4)
		{
			NeedleIsInside(false);
			SelectMode(2);
			RestartSyringe();
			ponto1.SetActive(false);
			// Restores the arm rotation limits for the aiming stage: Z between 165 and 215, and X
			// between -70 and 70. Every collider in collidersMission3 is then re-enabled.
			minArmAngZ_initial = 165;
			maxArmAngZ_initial = 215;
			minArmAngX_initial = -70;
			maxArmAngX_initial = 70;
			for (int i = 0; i < collidersMission3.Length; i++)
				collidersMission3[i].enabled = true;
			SetMaxSyringeY(-60);
			// Unlike stage 1, only the first control button is made interactable here.
			btnControlNewUI[0].interactable = true;
			pnlControls.SetActive(true);
			menuFunctions.btnNextMission.SetActive(true);
			menuFunctions.btnPrevMission.SetActive(true);
			if (SystemInfo.deviceType == DeviceType.Handheld)
			{
				if (PlayerPrefs.GetInt("lang") == 0)
					menuFunctions.objetivoTxt.text = "Encontre o ângulo correto, faça os ajustes finais e toque na seta para continuar";
				else if (PlayerPrefs.GetInt("lang") == 1)
					menuFunctions.objetivoTxt.text = "Find the correct angle, make final adjustments and then tap the arrow to continue";
				else if (PlayerPrefs.GetInt("lang") == 2)
					menuFunctions.objetivoTxt.text = "Encuentra el ángulo correcto, hacer los ajustes finales y luego puntee en la flecha para continuar";
				else if (PlayerPrefs.GetInt("lang") == 3)
					menuFunctions.objetivoTxt.text = "Podesite pravi ugao i izvršite poslednja podešavanja pravca igle, a potom tapnite na strelicu za nastavak";
			}
			else
			{
				if (PlayerPrefs.GetInt("lang") == 0)
					menuFunctions.objetivoTxt.text = "Encontre o ângulo correto, faça os ajustes finais e toque na seta para continuar";
				else if (PlayerPrefs.GetInt("lang") == 1)
					menuFunctions.objetivoTxt.text = "Find the correct angle, make final adjustments and then tap the arrow to continue";
				else if (PlayerPrefs.GetInt("lang") == 2)
					menuFunctions.objetivoTxt.text = "Encuentra el ángulo correcto, hacer los ajustes finales y luego puntee en la flecha para continuar";
				else if (PlayerPrefs.GetInt("lang") == 3)
					menuFunctions.objetivoTxt.text = "Podesite pravi ugao i izvršite poslednja podešavanja pravca igle, a potom tapnite na strelicu za nastavak";
			}
			// SelectMode(2) runs earlier, during the needle reset. This later call makes mode 1
			// the mode in effect when the method returns.
			SelectMode(1);
		}
	}
	
	/// <summary>
	/// Shows the help cursor at its local origin, then schedules MoveCursorHelp for one second
	/// later.
	/// </summary>
	public virtual void OpenMouthHelp()
	{
		cursorHelp.SetActive(true);
		cursorHelp.transform.localPosition = new Vector3(0, 0, 0);
		Invoke("MoveCursorHelp", 1);
	}
	
	public virtual void MoveCursorHelp()
	{
		// The tween waits 1 second, then eases to local y -70 over 2 seconds, finishing 3 seconds
		// after this call. OpenMouthHelp fires at 4 seconds, so the cursor rests at the bottom for
		// about 1 second before it jumps back to the origin. One full cycle lasts 5 seconds.
		iTween.MoveTo(cursorHelp, new Boo.Lang.Hash { {"y", -70f}, {"time", 2f}, {"delay", 1f}, {"easetype", "easeInOutQuad"}, {"islocal", true} });
		// Scheduling OpenMouthHelp closes the loop, so once started the pair keeps repeating as
		// long as the pending Invoke is not cancelled.
		Invoke("OpenMouthHelp", 4);
	}
}
