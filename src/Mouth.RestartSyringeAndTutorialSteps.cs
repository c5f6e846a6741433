/*
 * Resets the syringe arm rig and drives the localized tutorial messages for the Mouth behaviour.
 * RestartSyringe turns movement back on for both axes. It then tweens three linked transforms,
 * over half a second in local space, to a pose chosen by procedure and mission. In the NAI
 * tutorial at mission 6 it calls FinishTutorialStep(7) once. FinishTutorialStep picks text by the
 * PlayerPrefs "lang" value (0–3). Its step 7 ends the tutorial and schedules FimDoTutorial one
 * second later through Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Mouth : MonoBehaviour {

	public virtual void RestartSyringe() {
		canMoveX = true;
		canMoveY = true;
		// Every tween in this method shares this 0.5 s duration.
		float time = 0.5f;
		
		if (currentProcedure == "NAI") {
			if (isTutorial) {
				// These assignments overwrite the shared pose fields pos1..angle3. The
				// non-tutorial NAI mission 4 branch and the INF mission 1 branch read the same
				// fields.
				if (currentMission >= 3) {
					pos1 = new Vector3(0,0,0);
					angle1 = new Vector3(0,180,180);
					
					pos2 = new Vector3(0,0,0);
					angle2 = new Vector3(0,0,180);
					
					pos3 = new Vector3(-1.080123f, -10f, 0.8832819f);
					angle3 = new Vector3(0,180,0);
					
					// The three targets form a chain: rArm_X's parent, rArm's parent, then rArm.
					// Each gets a move and a rotate with islocal true, so the values are relative
					// to each object's own parent.
					iTween.MoveTo(rArm_X.transform.parent.gameObject, iTween.Hash ("position", pos1, "time" , time, "islocal", true));
					iTween.RotateTo(rArm_X.transform.parent.gameObject, iTween.Hash ("rotation", angle1, "time" , time, "islocal", true));
					
					iTween.MoveTo(rArm.transform.parent.gameObject, iTween.Hash ("position", pos2, "time" , time, "islocal", true));
					iTween.RotateTo(rArm.transform.parent.gameObject, iTween.Hash ("rotation", angle2, "time" , time, "islocal", true));

					iTween.MoveTo(rArm.gameObject, iTween.Hash ("position", pos3, "time" , time, "islocal", true));
					iTween.RotateTo(rArm.gameObject, iTween.Hash ("rotation", angle3, "time" , time, "islocal", true));
				}
				
				// invokedNextStep limits the end-of-tutorial call to a single run. Step 7 also
				// sets isTutorial to false, so later calls take the non-tutorial branches instead.
				if (currentMission == 6 && !invokedNextStep) {
					invokedNextStep = true;
					FinishTutorialStep(7);
				}
			} else if (currentMission == 4) { 
				iTween.MoveTo(rArm_X.transform.parent.gameObject, iTween.Hash ("position", pos1, "time" , time, "islocal", true));
				iTween.RotateTo(rArm_X.transform.parent.gameObject, iTween.Hash ("rotation", angle1, "time" , time, "islocal", true));
				
				iTween.MoveTo(rArm.transform.parent.gameObject, iTween.Hash ("position", pos2, "time" , time, "islocal", true));
				iTween.RotateTo(rArm.transform.parent.gameObject, iTween.Hash ("rotation", angle2, "time" , time, "islocal", true));
				
				iTween.MoveTo(rArm.gameObject, iTween.Hash ("position", pos3, "time" , time, "islocal", true));
				iTween.RotateTo(rArm.gameObject, iTween.Hash ("rotation", angle3, "time" , time, "islocal", true));
			}  else if (currentMission == 5) {
				// Mission 5 switches to mode 2 before tweening to the alternate _2 pose set. INF
				// mission 2 follows the same pattern.
				SelectMode(2);
				
				iTween.MoveTo(rArm_X.transform.parent.gameObject, iTween.Hash ("position", pos1_2, "time" , time, "islocal", true));
				iTween.RotateTo(rArm_X.transform.parent.gameObject, iTween.Hash ("rotation", angle1_2, "time" , time, "islocal", true));
				
				iTween.MoveTo(rArm.transform.parent.gameObject, iTween.Hash ("position", pos2_2, "time" , time, "islocal", true));
				iTween.RotateTo(rArm.transform.parent.gameObject, iTween.Hash ("rotation", angle2_2, "time" , time, "islocal", true));
				
				iTween.MoveTo(rArm.gameObject, iTween.Hash ("position", pos3_2, "time" , time, "islocal", true));
				iTween.RotateTo(rArm.gameObject, iTween.Hash ("rotation", angle3_2, "time" , time, "islocal", true));
			}
		}  else if (currentProcedure == "INF") { 
			// INF mirrors the NAI layout: mission 1 uses the first pose set and mission 2 uses the
			// _2 set. Any other procedure or mission leaves the arm where it is, but canMoveX and
			// canMoveY are still re-enabled.
			if (currentMission == 1) {
				iTween.MoveTo(rArm_X.transform.parent.gameObject, iTween.Hash ("position", pos1, "time" , time, "islocal", true));
				iTween.RotateTo(rArm_X.transform.parent.gameObject, iTween.Hash ("rotation", angle1, "time" , time, "islocal", true));
				
				iTween.MoveTo(rArm.transform.parent.gameObject, iTween.Hash ("position", pos2, "time" , time, "islocal", true));
				iTween.RotateTo(rArm.transform.parent.gameObject, iTween.Hash ("rotation", angle2, "time" , time, "islocal", true));
				
				iTween.MoveTo(rArm.gameObject, iTween.Hash ("position", pos3, "time" , time, "islocal", true));
				iTween.RotateTo(rArm.gameObject, iTween.Hash ("rotation", angle3, "time" , time, "islocal", true));
			} else if (currentMission == 2) {
				SelectMode(2);
				
				iTween.MoveTo(rArm_X.transform.parent.gameObject, iTween.Hash ("position", pos1_2, "time" , time, "islocal", true));
				iTween.RotateTo(rArm_X.transform.parent.gameObject, iTween.Hash ("rotation", angle1_2, "time" , time, "islocal", true));
				
				iTween.MoveTo(rArm.transform.parent.gameObject, iTween.Hash ("position", pos2_2, "time" , time, "islocal", true));
				iTween.RotateTo(rArm.transform.parent.gameObject, iTween.Hash ("rotation", angle2_2, "time" , time, "islocal", true));
				
				iTween.MoveTo(rArm.gameObject, iTween.Hash ("position", pos3_2, "time" , time, "islocal", true));
				iTween.RotateTo(rArm.gameObject, iTween.Hash ("rotation", angle3_2, "time" , time, "islocal", true));
			}
		}
	}
	
	/// <summary>
	/// For steps 1–6, the message is chosen by lang. A lang value outside 0–3 keeps the previous
	/// text, but the panel and blur are still shown. Steps below 1 also only show the panel, and
	/// steps above 7 do nothing.
	/// </summary>
	public virtual void FinishTutorialStep(int step) {
		if (step == 1) {
			if (PlayerPrefs.GetInt("lang") == 0)
				tutorialPanelTxt.text = "Muito bem. Lembre-se que pode mudar o ângulo de visão a qualquer momento arrastando 2 dedos.\n\nVamos aprender agora como mudar o zoom.";
			else if (PlayerPrefs.GetInt("lang") == 1)
				tutorialPanelTxt.text = "Very well! Remember that you can change the angle at any time by dragging two fingers.\n\nLet's see how to change the zoom.";
			else if (PlayerPrefs.GetInt("lang") == 2)
				tutorialPanelTxt.text = "¡Muy bien! Recuerde que usted puede cambiar el ángulo en cualquier momento arrastrando dos dedos. \n\nVamos a ver cómo cambiar el zoom.";
			else if (PlayerPrefs.GetInt("lang") == 3)
				tutorialPanelTxt.text = "Vrlo dobro! Ne zaboravite da u svakom momentu možete da promenite ugao gledanja povlačenjem dva prsta. \n\nHajde da vidimo kako se koristi zoom.";
		} else if (step == 2) {
			if (PlayerPrefs.GetInt("lang") == 0)
				tutorialPanelTxt.text = "Muito bem. Lembre-se que pode mudar o zoom a qualquer momento afastando 2 dedos.\n\nVamos aprender agora como abrir a boca da paciente.";
			else if (PlayerPrefs.GetInt("lang") == 1)
				tutorialPanelTxt.text = "Very well! Remember that you can pinch to zoom at any time. \n\nLet's see how to open the mouth of the patient.";
			else if (PlayerPrefs.GetInt("lang") == 2)
				tutorialPanelTxt.text = "¡Muy bien! Recuerde que usted puede pellizcar para hacer zoom en cualquier momento. \n\nVeamos cómo abrir la boca del paciente.";
			else if (PlayerPrefs.GetInt("lang") == 3)
				tutorialPanelTxt.text = "Vrlo dobro! Zoom možete koristiti u svakom trenutku.  \n\nPogledajmo kako da otvorite usta pacijentu.";
		} else if (step == 3) {
			if (PlayerPrefs.GetInt("lang") == 0)
				tutorialPanelTxt.text = "Muito bem.\n\nVamos aprender agora a controlar a seringa.";
			else if (PlayerPrefs.GetInt("lang") == 1)
				tutorialPanelTxt.text = "Very well!\n\nLet's see how to control the serynge.";
			else if (PlayerPrefs.GetInt("lang") == 2)
				tutorialPanelTxt.text = "¡Muy bien!\n\nVeamos cómo controlar la jeringa.";
			else if (PlayerPrefs.GetInt("lang") == 3)
				tutorialPanelTxt.text = "Vrlo dobro!\n\nPogledajte kako da kontrolišete brizgalicu.";
		} else if (step == 4) {
			// Steps 4, 5 and 6 all show the same short praise in each language.
			if (PlayerPrefs.GetInt("lang") == 0)
				tutorialPanelTxt.text = "Muito bem!";
			else if (PlayerPrefs.GetInt("lang") == 1)
				tutorialPanelTxt.text = "Very well!";
			else if (PlayerPrefs.GetInt("lang") == 2)
				tutorialPanelTxt.text = "¡Muy bien!";
			else if (PlayerPrefs.GetInt("lang") == 3)
				tutorialPanelTxt.text = "Vrlo dobro!";
		} else if (step == 5) {
			if (PlayerPrefs.GetInt("lang") == 0)
				tutorialPanelTxt.text = "Muito bem!";
			else if (PlayerPrefs.GetInt("lang") == 1)
				tutorialPanelTxt.text = "Very well!";
			else if (PlayerPrefs.GetInt("lang") == 2)
				tutorialPanelTxt.text = "¡Muy bien!";
			else if (PlayerPrefs.GetInt("lang") == 3)
				tutorialPanelTxt.text = "Vrlo dobro!";
		} else if (step == 6) {
			if (PlayerPrefs.GetInt("lang") == 0)
				tutorialPanelTxt.text = "Muito bem!";
			else if (PlayerPrefs.GetInt("lang") == 1)
				tutorialPanelTxt.text = "Very well!";
			else if (PlayerPrefs.GetInt("lang") == 2)
				tutorialPanelTxt.text = "¡Muy bien!";
			else if (PlayerPrefs.GetInt("lang") == 3)
				tutorialPanelTxt.text = "Vrlo dobro!";
		} else if (step == 7) {
			// Step 7 writes to the objective text on menuFunctions, not to the tutorial panel. The
			// panel text is filled in later by FimDoTutorial.
			if (PlayerPrefs.GetInt("lang") == 0)
				menuFunctions.objetivoTxt.text = "Fim do tutorial.";
			else if (PlayerPrefs.GetInt("lang") == 1)
				menuFunctions.objetivoTxt.text = "End of tutorial.";
			else if (PlayerPrefs.GetInt("lang") == 2)
				menuFunctions.objetivoTxt.text = "Fin del tutorial.";
			else if (PlayerPrefs.GetInt("lang") == 3)
				menuFunctions.objetivoTxt.text = "Kraj priručnika.";
			// The mouth is closed and the syringe reset before the camera starts moving back.
			CloseMouth();
			ResetSeryngeToInitialPos();
			
			// Keeps the camera pivot's current z roll and zeroes x and y over 1 s;
			// ConfigCameraClamp runs on MenuFunctions' object once the rotation finishes.
			iTween.RotateTo(menu.pivotCamera, iTween.Hash ("rotation", new Vector3(0,0,menu.pivotCamera.transform.localEulerAngles.z), "time", 1f, "easetype", "easeInOutQuad", "oncompletetarget", menuFunctions.gameObject, "oncomplete", "ConfigCameraClamp"));
			// Tweens the field of view from its current value to 25 over 1 s, with the same
			// duration and easing as the rotation. Each frame, iTween sends the interpolated value
			// to UpdateCam on the pivotCamera object.
			iTween.ValueTo(menu.pivotCamera, iTween.Hash ( "from", menu.cam.fieldOfView , "to", 25f , "time", 1f, "easetype", "easeInOutQuad" , "onupdate", "UpdateCam"));
			// The 1 s delay matches the tween durations, so the final message appears once the
			// camera settles. Invoke finds FimDoTutorial by its string name, so renaming the
			// method breaks the call without a compile error.
			Invoke("FimDoTutorial", 1f);
			// Clearing the flag routes every later RestartSyringe call away from the tutorial
			// branch.
			isTutorial = false;
		}
		// Only steps below 7 show the panel and blur immediately. For step 7, the panel is shown
		// by FimDoTutorial after the delay.
		if (step < 7) {
			tutorialPanel.SetActive(true);
			menuFunctions.AddBlurOnly(true);
		}
	}
	
	/// <summary>
	/// Runs through Invoke from step 7 and uses the same lang lookup. An unknown lang leaves the
	/// earlier panel text in place.
	/// </summary>
	public virtual void FimDoTutorial() {
		if (PlayerPrefs.GetInt("lang") == 0)
			tutorialPanelTxt.text = "Muito bom!\n\nAgora você está pronto para a simulação!";
		else if (PlayerPrefs.GetInt("lang") == 1)
			tutorialPanelTxt.text = "Very good!\n\nYou are ready to start the simulation!";
		else if (PlayerPrefs.GetInt("lang") == 2)
			tutorialPanelTxt.text = "Muy bueno!\n\nUsted está listo para comenzar la simulación!";
		else if (PlayerPrefs.GetInt("lang") == 3)
			tutorialPanelTxt.text = "Odlično!\n\nSpremni ste da započnete simulaciju!";
		// Shows the panel without calling AddBlurOnly, unlike steps 1–6.
		tutorialPanel.SetActive(true);
	}
} 
