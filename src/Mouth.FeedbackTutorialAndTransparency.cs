/*
 * Drives the on-screen feedback, tutorial and see-through controls of the mouth model, all through
 * fields shared across this partial class. ShowFeedback switches the mouth, gums and bones to
 * their alternate materials and tweens the camera depending on the procedure. It then parks the
 * transparency slider and gives it a fixed value. NextTutorialStep advances currentMission by one
 * per call and sets the objective text from the "lang" preference; mission 3 places the syringe
 * rig and mission 7 ends the tutorial. SetTransparency and SetTransparencyBone read their sliders
 * and pick an opaque, faded or hidden state, while CloseMouth and ResetSeryngeToInitialPos animate
 * back to rest poses with iTween.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Mouth : MonoBehaviour {

	/// <summary>
	/// Only "NAI" and "INF" change the icons, materials and camera; any other currentProcedure
	/// skips straight to the slider repositioning at the end.
	/// </summary>
	public virtual void ShowFeedback() {
		if(currentProcedure == "NAI")
		{
			// sucess mainly decides which of the two icons shows, because index 1 of each material
			// array is used on both outcomes; in NAI the bone materials are swapped only on
			// failure.
			if(sucess)
			{
				feedbackWrongIcon.SetActive(false);
				feedbackCorrectIcon.SetActive(true);

				currentMaterial = 1;
				mouth.renderer.material = materials[currentMaterial];
				mouthBack.material = materialsGums[currentMaterial];

				// The side picks the camera target: the left side goes to cubeAlvos[1] with yaw
				// 30, the right side to cubeAlvos[0] with yaw -30, both over one second.
				if(!isRightSide) 
				{
					iTween.MoveTo(rotateCamera.gameObject,iTween.Hash("position", cubeAlvos[1].transform.position, "time", 1, "easetype" , "easeInOutQuad"));
					iTween.RotateTo(rotateCamera.gameObject,iTween.Hash("rotation", new Vector3(6.499947f,30,-5.486744f), "time", 1, "easetype" , "easeInOutQuad"));


				}
				else
				{
					iTween.MoveTo(rotateCamera.gameObject,iTween.Hash("position", cubeAlvos[0].transform.position, "time", 1, "easetype" , "easeInOutQuad"));
					iTween.RotateTo(rotateCamera.gameObject,iTween.Hash("rotation", new Vector3(6.499947f,-30,-5.486744f), "time", 1, "easetype" , "easeInOutQuad"));
				}

				// iTween calls UpdateCam on rotateCamera's GameObject each frame, with the field
				// of view easing from its current value to 27 over one second.
				iTween.ValueTo(rotateCamera.gameObject,iTween.Hash("from", cam.fieldOfView, "to", 27f, "time", 1,"easetype" , "easeInOutQuad","onupdate","UpdateCam"));

				// NAI sets only limitX to 60 here; INF sets its own three limits below.
				rotateCamera.limitX = 60;
			}
			else
			{
				feedbackWrongIcon.SetActive(true);
				feedbackCorrectIcon.SetActive(false);

				currentMaterial = 1;
				mouth.renderer.material = materials[currentMaterial];
				mouthBack.material = materialsGums[currentMaterial];
				// Unlike the success branch, failure also switches both bones to materialsBone[1].
				bones[0].renderer.material = materialsBone[currentMaterial];
				bones[1].renderer.material = materialsBone[currentMaterial];

				if(!isRightSide) 
				{
					iTween.MoveTo(rotateCamera.gameObject,iTween.Hash("position", cubeAlvos[1].transform.position, "time", 1, "easetype" , "easeInOutQuad"));
					iTween.RotateTo(rotateCamera.gameObject,iTween.Hash("rotation", new Vector3(6.499947f,30,-5.486744f), "time", 1, "easetype" , "easeInOutQuad"));

				}
				else
				{
					iTween.MoveTo(rotateCamera.gameObject,iTween.Hash("position", cubeAlvos[0].transform.position, "time", 1, "easetype" , "easeInOutQuad"));
					iTween.RotateTo(rotateCamera.gameObject,iTween.Hash("rotation", new Vector3(6.499947f,-30,-5.486744f), "time", 1, "easetype" , "easeInOutQuad"));
				}
				iTween.ValueTo(rotateCamera.gameObject,iTween.Hash("from", cam.fieldOfView, "to", 27f, "time", 1,"easetype" , "easeInOutQuad"	,"onupdate","UpdateCam"));

				rotateCamera.limitX = 60;
			}


			// The same panel opens whatever sucess is; only the icons inside it differ.
			feedbackWrongPanel.SetActive(true);
		}

		else if(currentProcedure == "INF")
		{
			// INF sets its camera limits before branching, so they apply on both outcomes.
			rotateCamera.limitX = 70;
			rotateCamera.limitYmin = 300;
			rotateCamera.limitYmax = 50;

			if(sucess)
			{
				feedbackWrongIcon.SetActive(false);
				feedbackCorrectIcon.SetActive(true);

				currentMaterial = 1;
				mouth.renderer.material = materials[currentMaterial];
				mouthBack.material = materialsGums[currentMaterial];
				bones[0].renderer.material = materialsBone[currentMaterial];
				bones[1].renderer.material = materialsBone[currentMaterial];

				// INF zooms in further than NAI: the field of view eases to 11 instead of 27.
				iTween.ValueTo(rotateCamera.gameObject,iTween.Hash("from", cam.fieldOfView, "to", 11f, "time", 1,"easetype" , "easeInOutQuad","onupdate","UpdateCam"));
			}
			else
			{
				feedbackWrongIcon.SetActive(true);
				feedbackCorrectIcon.SetActive(false);

				currentMaterial = 1;
				mouth.renderer.material = materials[currentMaterial];
				mouthBack.material = materialsGums[currentMaterial];
				bones[0].renderer.material = materialsBone[currentMaterial];
				bones[1].renderer.material = materialsBone[currentMaterial];

				iTween.ValueTo(rotateCamera.gameObject,iTween.Hash("from", cam.fieldOfView, "to", 11f, "time", 1,"easetype" , "easeInOutQuad","onupdate","UpdateCam"));
			}

			feedbackWrongPanel.SetActive(true);
			// MoveBy is relative, so pivotCamera rises 2 units from wherever it is, and repeated
			// calls stack.
			iTween.MoveBy(menu.pivotCamera,iTween.Hash("y", 2f, "time", 1,"easetype" , "easeInOutQuad"));
		}

		// The two assignments run in order: the first sets y to -70 and keeps x, then the second
		// reads that new y and sets x to -500. A slider at (120, 40) therefore ends at (-500,
		// -70).
		menuFunctions.transparencySlider.anchoredPosition = new Vector2(menuFunctions.transparencySlider.anchoredPosition.x, -70);

		menuFunctions.transparencySlider.anchoredPosition = new Vector2(-500, menuFunctions.transparencySlider.anchoredPosition.y);

		transparencySlider.value = 0.3372549f;

	}








	/// <summary>
	/// Both tweens run on this GameObject for one second and feed the setters below each frame.
	/// They take mouthOpenValue and lipsOpenValue from their current values down to 0, and leave
	/// mouthOpenValueInf unchanged.
	/// </summary>
	public virtual void CloseMouth()
	{
		iTween.ValueTo(gameObject,iTween.Hash("from", mouthOpenValue, "to", 0, "time", 1, "onupdate" , "UpdateMouthOpen"));
		iTween.ValueTo(gameObject,iTween.Hash("from", lipsOpenValue, "to", 0, "time", 1, "onupdate" , "UpdateLips"));
	}

	/// <summary>
	/// Per-frame target of the iTween value tweens: it only stores v, so whatever reads
	/// mouthOpenValue decides how the mouth moves.
	/// </summary>
	public virtual void UpdateMouthOpen(float v)
	{
		mouthOpenValue = v;
	}

	/// <summary>
	/// Same pattern for mouthOpenValueInf; CloseMouth does not drive it.
	/// </summary>
	public virtual void UpdateMouthOpenInf(float v)
	{
		mouthOpenValueInf = v;
	}

	public virtual void UpdateLips(float v)
	{
		lipsOpenValue = v;
	}

	public virtual void ShowObjetivo ()
	{
		if(currentMission < 3) return;
	}

	/// <summary>
	/// Resets the per-step progress fields, then increments currentMission before choosing the
	/// text, so a currentMission of -1 shows step 0. The text for each step comes from the integer
	/// "lang" preference, 0 to 3; any other value leaves the previous text in place. Missions above
	/// 7 only reset the fields.
	/// </summary>
	public virtual void NextTutorialStep()
	{
		valueTutorial = 0;
		invokedNextStep = false;
		currentMission++;

		switch(currentMission)
		{
			case 0:
				if(PlayerPrefs.GetInt("lang") == 0) menuFunctions.objetivoTxt.text = "Arraste 2 dedos na tela para mudar o ângulo da câmera.";
				else if(PlayerPrefs.GetInt("lang") == 1) menuFunctions.objetivoTxt.text = "Drag two fingers on the screen to change the camera angle.";
				else if(PlayerPrefs.GetInt("lang") == 2) menuFunctions.objetivoTxt.text = "Arrastre dos dedos en la pantalla para cambiar el ángulo de la cámara.";
				else if(PlayerPrefs.GetInt("lang") == 3) menuFunctions.objetivoTxt.text = "Provucite dva prsta da promenite ugao gledanja";
			break;

			case 1:
				if(PlayerPrefs.GetInt("lang") == 0) menuFunctions.objetivoTxt.text = "Com 2 dedos na tela, faça o movimento de afastá-los e aproximá-los para mudar o zoom.";
				else if(PlayerPrefs.GetInt("lang") == 1) menuFunctions.objetivoTxt.text = "Pinch to zoom.";
				else if(PlayerPrefs.GetInt("lang") == 2) menuFunctions.objetivoTxt.text = "Con dos dedos en la pantalla, hacer el movimiento para ahuyentarlos y llevarlos a cambiar el zoom.";
				else if(PlayerPrefs.GetInt("lang") == 3) menuFunctions.objetivoTxt.text = "Širenjem i skupljanjem dva prsta podešavate zoom";
			break;

			case 2:
			// Step 2 also widens the view to a field of view of 40 alongside the instruction to
			// open the mouth.
			iTween.ValueTo(rotateCamera.gameObject,iTween.Hash("from", cam.fieldOfView, "to", 40f, "time", 1,"easetype" , "easeInOutQuad","onupdate","UpdateCam"));

			if(PlayerPrefs.GetInt("lang") == 0) menuFunctions.objetivoTxt.text = "Com 1 dedo na tela, arraste para baixo até que a boca esteja totalmente aberta.";
			else if(PlayerPrefs.GetInt("lang") == 1) menuFunctions.objetivoTxt.text = "With one finger, drag down until the mouth is wide open.";
			else if(PlayerPrefs.GetInt("lang") == 2) menuFunctions.objetivoTxt.text = "Con un dedo, arrastre hacia abajo hasta que la boca está abierta.";
			else if(PlayerPrefs.GetInt("lang") == 3) menuFunctions.objetivoTxt.text = "Povucite jedan prst preko usta da ih otvorite";
			break;
		}

		// Missions 3 to 7 share this block, since the switch above only covers 0 to 2.
		if(currentMission == 3 || currentMission == 4 || currentMission == 5|| currentMission == 6 || currentMission == 7)
		{
			if(currentMission == 3)
			{
				// Step 3 enters mode 1, caps the syringe height at -60 and shows the control panel
				// before positioning the rig.
				SelectMode(1);
				SetMaxSyringeY(-60f);
				
				pnlControls.SetActive(true);

				pos1 = new Vector3(0, 0, 0);
				angle1 = new Vector3(0, 180, 180);

				pos2 = new Vector3(0, 0, 0);
				angle2 = new Vector3(0, 0, 180);

				pos3 = new Vector3(-1.080123f,-5,0.8832819f);
				angle3 = new Vector3(0,180,0);

				// The three nested transforms are placed directly, outer parent first, so each
				// child's local values apply under parents that are already set.
				rArm_X.transform.parent.gameObject.transform.localEulerAngles = angle1;
				rArm_X.transform.parent.gameObject.transform.localPosition = pos1;

				rArm.transform.parent.gameObject.transform.localEulerAngles = angle2;
				rArm.transform.parent.gameObject.transform.localPosition = pos2;

				rArm.gameObject.transform.localEulerAngles = angle3;
				rArm.gameObject.transform.localPosition = pos3;
				
				
				
				// The fields are overwritten with what the transforms report. For euler angles
				// this can be an equivalent but different triple than the one assigned.
				pos1 = rArm_X.transform.parent.gameObject.transform.localPosition;
				angle1 = rArm_X.transform.parent.gameObject.transform.localEulerAngles;

				pos2 = rArm.transform.parent.gameObject.transform.localPosition;
				angle2 = rArm.transform.parent.gameObject.transform.localEulerAngles;

				pos3 = rArm.gameObject.transform.localPosition;
				angle3 = rArm.gameObject.transform.localEulerAngles;

				zValue = -10;

				// rArm is snapped to local y 5 and then eased down to zValue, -10, over half a
				// second. pos3 was captured before this, so it keeps y -5. CanClick is called on
				// this GameObject when the drop finishes.
				rArm.transform.localPosition = new Vector3(rArm.transform.localPosition.x,5,rArm.transform.localPosition.z);
				iTween.MoveTo(rArm.gameObject, iTween.Hash("y", zValue, "time", 0.5f, "islocal", true,"oncompletetarget",gameObject,"oncomplete","CanClick"));

			}

			if(currentMission == 3)
			{
				if(PlayerPrefs.GetInt("lang") == 0) menuFunctions.objetivoTxt.text = "Selecione o <color=\"#FF6600\">primeiro botão</color> na parte inferior direita da tela, arraste 1 dedo na tela para controlar a <color=\"#FF6600\">profundidade</color> da seringa.";
				else if(PlayerPrefs.GetInt("lang") == 1) menuFunctions.objetivoTxt.text = "Select the <color=\"#FF6600\">first button</color> at the bottom right of the screen, drag 1 finger to control the <color=\"#FF6600\">depth</color> of the syringe.";
				else if(PlayerPrefs.GetInt("lang") == 2) menuFunctions.objetivoTxt.text = "Seleccione el <color=\"#FF6600\">primer botón</color> en la parte inferior derecha de la pantalla, arrastre 1 dedo por la pantalla para controlar la <color = \"#FF6600\"> profundidad </color> de la jeringa.";
				else if(PlayerPrefs.GetInt("lang") == 3) menuFunctions.objetivoTxt.text = "Odaberite <color=\"#FF6600\">prvo dugme</color> u donjem desnom uglu, jednim prstom kontrolišite <color=\"#FF6600\">dubinu</color> igle";

			}
			else if(currentMission == 4)
			{
				if(PlayerPrefs.GetInt("lang") == 0) menuFunctions.objetivoTxt.text = "Selecione o <color=\"#FF6600\">segundo botão</color> na parte inferior direita da tela, arraste 1 dedo na tela para controlar o <color=\"#FF6600\">ângulo</color> da seringa.";
				else if(PlayerPrefs.GetInt("lang") == 1) menuFunctions.objetivoTxt.text = "Select the <color=\"#FF6600\">second button</color> at the bottom right of the screen, drag 1 finger to control the <color=\"#FF6600\">angle</color> of the syringe.";
				else if(PlayerPrefs.GetInt("lang") == 2) menuFunctions.objetivoTxt.text = "Seleccione el <color=\"#FF6600\">segundo botón</color> en la parte inferior derecha de la pantalla, arrastre 1 dedo por la pantalla para controlar el <color = \"#FF6600\"> ángulo </color> de la jeringa.";
				else if(PlayerPrefs.GetInt("lang") == 3) menuFunctions.objetivoTxt.text = "Odaberite <color=\"#FF6600\">drugo dugme</color> u donjem desnom uglu, jednim prstom kontrolišite <color=\"#FF6600\">pravac unošenja</color> igle";

			}
			else if(currentMission == 5)
			{
				if(PlayerPrefs.GetInt("lang") == 0) menuFunctions.objetivoTxt.text = "Selecione o <color=\"#FF6600\">terceiro botão</color> na parte inferior direita da tela, arraste 1 dedo na tela para controlar a <color=\"#FF6600\">posição</color> da seringa.";
				else if(PlayerPrefs.GetInt("lang") == 1) menuFunctions.objetivoTxt.text = "Select the <color=\"#FF6600\">third button</color> at the bottom right of the screen, drag 1 finger to control the <color=\"#FF6600\">position</color> of the syringe.";
				else if(PlayerPrefs.GetInt("lang") == 2) menuFunctions.objetivoTxt.text = "Seleccione el <color=\"#FF6600\">tercer botón</color> en la parte inferior derecha de la pantalla, arrastre 1 dedo por la pantalla para controlar la <color = \"#FF6600\"> posición </color> de la jeringa.";
				else if(PlayerPrefs.GetInt("lang") == 3) menuFunctions.objetivoTxt.text = "Odaberite <color=\"#FF6600\">treće dugme</color> u donjem desnom uglu, jednim prstom kontrolišite <color=\"#FF6600\">pravac unošenja</color> igle";

			}

			else if(currentMission == 6)
			{
				if(PlayerPrefs.GetInt("lang") == 0) menuFunctions.objetivoTxt.text = "Você pode <color=\"#FF6600\">resetar</color> a posição da seringa, para isso, toque no <color=\"#FF6600\">quarto botão</color> no canto inferior esquerdo da tela.";
				else if(PlayerPrefs.GetInt("lang") == 1) menuFunctions.objetivoTxt.text = "You can <color=\"#FF6600\">reset</color> the position of the syringe, to do it, touch the <color=\"#FF6600\">fourth button</color>.";
				else if(PlayerPrefs.GetInt("lang") == 2) menuFunctions.objetivoTxt.text = "Usted puede <color=\"#FF6600\">restablecer</color> la posición de la jeringa, para ello, toque el <color=\"#FF6600\">cuarto botón</color>";
				else if(PlayerPrefs.GetInt("lang") == 3) menuFunctions.objetivoTxt.text = "Za <color=\"#FF6600\">resetovanje</color> položaja brizgalice, odaberite <color=\"#FF6600\">četvrto dugme</color> u donjem desnom uglu";
			}

			else if(currentMission == 7)
			{
				// In the final step, NAI opens menu 7. INF resets currentMission to -1 so the next
				// NextTutorialStep call begins again at step 0; it also marks the procedure as
				// INF, slides the mouth to local z -1.509 and opens menu 12. A new game starts
				// either way, as a study game when isStudy is set.
				menuFunctions.CompletedTutorial();
				if(chosenProcedure == "NAI") menuFunctions.ShowMenu(7);
				else if(chosenProcedure == "INF")
				{
					currentMission = -1;
					currentProcedure = "INF";
					iTween.MoveTo(mouth.gameObject,iTween.Hash("z", -1.509f, "time", 1, "easetype" , "easeInOutQuad", "islocal", true));
					menuFunctions.ShowMenu(12);
				}

				if(isStudy)  menu.StartNewStudyGame();
				else menu.StartNewGame();
			}

		}

	}

	/// <summary>
	/// Three states come from the slider value. Exactly 1 restores the opaque materials[0] pair,
	/// and exactly 0 hides the mouth and gums. Anything between reactivates them if hidden and uses
	/// the index 1 materials with alpha set to the value, so 0.4 gives alpha 0.4.
	/// </summary>
	public virtual void SetTransparency()
	{
		float a = transparencySlider.value;
		if (a == 1f)
				{
				mouth.renderer.material = materials[0];
				mouthBack.material = materialsGums[0];
				}
				else if(a == 0)
				{
				mouth.gameObject.SetActive(false);
				mouthBack.gameObject.SetActive(false);
				}
				else
				{
				if(!mouth.gameObject.activeSelf) mouth.gameObject.SetActive(true);
				if(!mouthBack.gameObject.activeSelf) mouthBack.gameObject.SetActive(true);
				mouth.renderer.material = materials[1];
				mouthBack.material = materialsGums[1];
				// Color is a struct, so it is copied out, its alpha changed and the copy written
				// back; assigning to material.color.a directly would not compile.
				var color = mouth.renderer.material.color; color.a = a; mouth.renderer.material.color = color;
				var color2 = mouthBack.renderer.material.color; color2.a = a; mouthBack.renderer.material.color = color2;
				}

				// The tongue follows the same three-state rule, but only while the procedure is
				// VIEW.
				if(currentProcedure == "VIEW")
				{
					if (a == 1f)
								tongue.material = materialsTongue[0];
								else if(a == 0)
								tongue.gameObject.SetActive(false);
								else
								{
								if(!tongue.gameObject.activeSelf) tongue.gameObject.SetActive(true);
								tongue.material = materialsTongue[1];
								var color = tongue.renderer.material.color; color.a = a; tongue.renderer.material.color = color;
								}
				}
	}

	/// <summary>
	/// Same pattern as SetTransparency for both bones, except hiding starts at 0.01 or below rather
	/// than exactly 0: 0.005 hides them, and 0.5 gives materialsBone[1] at alpha 0.5.
	/// </summary>
	public virtual void SetTransparencyBone()
	{
		float a = transparencyBoneSlider.value;
				if (a == 1f)
				{
				bones[0].renderer.material = materialsBone[0];
				bones[1].renderer.material = materialsBone[0];
				}
				else if(a <= 0.01f)
				{
				// bones[0] is deactivated as a GameObject while bones[1] only has its renderer
				// switched off; reactivation below checks bones[0] alone and restores both
				// together.
				bones[0].SetActive(false);
				bones[1].renderer.enabled = false;
				}
				else
				{
				if(!bones[0].gameObject.activeSelf)
				{
				bones[0].SetActive(true);
				bones[1].renderer.enabled = true;
				}
				bones[0].renderer.material = materialsBone[1];
				bones[1].renderer.material = materialsBone[1];
				var color = bones[0].renderer.material.color; color.a = a; bones[0].renderer.material.color = color;
				var color2 = bones[1].renderer.material.color; color2.a = a; bones[1].renderer.material.color = color2;
				}
	}

	public virtual void TransparencyMouseDown()
	{
		// isChangingTransparency stays true from a press until the matching release call.
		isChangingTransparency = true;
	}

	public virtual void TransparencyMouseUp()
	{
		isChangingTransparency = false;
	}

	public virtual void ShowAspiracaoInfo(bool b)
	{
	    // The aspiration panel's visibility follows b directly.
	    pnlAspiracao.SetActive(b);
	}

	/// <summary>
	/// Eases the three rig transforms back to their local starting pose over 0.5 seconds. The
	/// angles match tutorial step 3, but the inner arm goes to y 27.38002 instead of -5. The pos
	/// and angle fields take the target values at once, before the tweens finish.
	/// </summary>
	public virtual void ResetSeryngeToInitialPos()
	{
		float t = 0.5f;
		pos1 = new Vector3(0, 0, 0);
		angle1 = new Vector3(0, 180, 180);

		pos2 = new Vector3(0, 0, 0);
		angle2 = new Vector3(0, 0, 180);

		pos3 = new Vector3(-1.080123f,27.38002f,0.8832819f);
		angle3 = new Vector3(0,180,0);

		iTween.MoveTo(rArm_X.transform.parent.gameObject, iTween.Hash("position", pos1, "time", t, "islocal", true));
		iTween.RotateTo(rArm_X.transform.parent.gameObject, iTween.Hash("rotation", angle1, "time", t, "islocal", true));

		iTween.MoveTo(rArm.transform.parent.gameObject, iTween.Hash("position", pos2, "time", t, "islocal", true));
		iTween.RotateTo(rArm.transform.parent.gameObject, iTween.Hash("rotation", angle2, "time", t, "islocal", true));

		iTween.MoveTo(rArm.gameObject, iTween.Hash("position", pos3, "time", t, "islocal", true));
		iTween.RotateTo(rArm.gameObject, iTween.Hash("rotation", angle3, "time", t, "islocal", true));

	}
}
