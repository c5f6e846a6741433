/*
 * Ends an injection attempt. It plays the syringe animation, grades the attempt from flags set
 * while the needle moved, and reports the result. Injetar reads isInVein, aspirou,
 * aspiracaoPositiva, isInTarget, nWrongTargets, currentWrongTarget, tocouOsso and the
 * finger-position flags, so IsInTarget, IsInWrongTarget and IsInVein must already reflect the
 * final needle position when it runs. Each error it finds can add a localized Text under
 * feedbackGroup, an AddError entry and an analytics screen. It then hides the controls, schedules
 * ShowFeedback and starts the coroutine that uploads the play record.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityEngine.UI;

public partial class Mouth : MonoBehaviour
{
	/// <summary>
	/// Sets gameOver and grades only the "NAI" and "INF" procedures. For any other currentProcedure
	/// there is no feedback text, no ShowFeedback and no upload, though the animation still plays
	/// and the controls are still hidden.
	/// </summary>
	public virtual void Injetar()
	{
		menuFunctions.pnlMission.SetActive(false);
		// The mission panel is hidden and the arm collider enabled before SelectMode(2), so both
		// are in place when the mode changes.
		rArm.collider.enabled = true;
		SelectMode(2);
		// FindGameObjectsWithTag returns only active objects, so this hides every blood particle
		// currently shown. Particles that are already inactive are left as they are.
		GameObject[] bloods = GameObject.FindGameObjectsWithTag("BloodParticle");
		for (int i = 0; i < bloods.Length; i++)
		{
			GameObject blood = bloods[i];
			blood.SetActive(false);
		}
		gameOver = true;
		// iTween takes its arguments as Boo.Lang Hash tables keyed by name. All four tweens run
		// for 1.5 seconds with linear easing, so liquid, plunger arm and fingers move together and
		// finish before ShowFeedback fires at 2.5 seconds.
		Hash scaleArgs = new Hash();
		scaleArgs.Add("x", 0.25f);
		scaleArgs.Add("time", 1.5f);
		scaleArgs.Add("easetype", "linear");
		// The 0.25 is an absolute target for the liquid's x scale, not a factor applied to its
		// current scale.
		iTween.ScaleTo(syringeLiquid, scaleArgs);
		Hash moveArgs = new Hash();
		moveArgs.Add("y", -3.47316f);
		moveArgs.Add("time", 1.5f);
		moveArgs.Add("easetype", "linear");
		moveArgs.Add("islocal", true);
		// With islocal true, the y target of -3.47316 is measured in the syringe arm's parent
		// space rather than world space.
		iTween.MoveTo(syringeArm, moveArgs);
		Hash finger12Args = new Hash();
		finger12Args.Add("z", -0.03f);
		finger12Args.Add("time", 1.5f);
		finger12Args.Add("easetype", "linear");
		finger12Args.Add("islocal", true);
		// RotateBy treats the amount as a fraction of a full turn, so -0.03 turns the finger about
		// -10.8 degrees (-0.03 × 360) on its local z axis. Because the rotation is relative,
		// calling this again would add another turn on top.
		iTween.RotateBy(finger12, finger12Args);
		Hash finger22Args = new Hash();
		finger22Args.Add("z", -0.03f);
		finger22Args.Add("time", 1.5f);
		finger22Args.Add("easetype", "linear");
		finger22Args.Add("islocal", true);
		iTween.RotateBy(finger22, finger22Args);
		// NAI is graded in a fixed order: vein, then aspiration, then target, then finger
		// position, then bone contact.
		if (currentProcedure == "NAI")
		{
			// A needle inside a vein fails the attempt whatever the target or bone state. Only the
			// wording of the error depends on aspirou, and both branches show the same learn-more
			// button.
			if (isInVein)
			{
				sucess = false;
				// The prefabs are Text components, so Instantiate returns a Text clone. SetParent
				// with false keeps the prefab's local layout values under feedbackGroup instead of
				// preserving its world position.
				Text txtErro = (Text)UnityEngine.Object.Instantiate(feedbackTxtPrefab, Vector3.zero, Quaternion.identity);
				txtErro.transform.SetParent(feedbackGroup, false);
				Text txtBotao = (Text)UnityEngine.Object.Instantiate(feedbackButtonPrefab, Vector3.zero, Quaternion.identity);
				txtBotao.transform.SetParent(feedbackGroup, false);
				if (aspirou)
				{
					// Each language block compares PlayerPrefs "lang" with 0 to 3. GetInt returns
					// 0 when the key is missing, which gives the first text, while a value outside
					// 0–3 leaves the prefab's own text in place.
					if (PlayerPrefs.GetInt("lang") == 0)
					{
						txtErro.text = "\n- Você obteve aspiração positiva e não mudou a posição da agulha. Desta forma realizou uma injeção intravascular acidental. Este tipo de injeção pode levar a complicações sistêmicas desde leves até a morte do paciente.";
					}
					else if (PlayerPrefs.GetInt("lang") == 1)
					{
						txtErro.text = "You did not aspirate prior to the injection of the anesthetic solution, hit the blood vessel and made an accidental intravascular injection. This type of injection can lead to mild systemic complications to even death of the patient.";
					}
					else if (PlayerPrefs.GetInt("lang") == 2)
					{
						txtErro.text = "Usted tuvo aspiración positiva y no cambiaste la posición de la aguja. De esta forma realizaste una inyección intravascular accidental. Este tipo de inyección puede llevar a complicaciones sistémicas leves hasta la muerte del paciente.";
					}
					else if (PlayerPrefs.GetInt("lang") == 3)
					{
						txtErro.text = "Niste aspirirali pre ubrizgavanja i anestetik ste aplikovali u krvni sud. Ovo može dovesti od blagih sistemskih komplikacija do smrti pacijenta.";
					}
					if (PlayerPrefs.GetInt("lang") == 0)
					{
						txtBotao.text = "(clique aqui e saiba mais sobre a importância da aspiração prévia)";
					}
					else if (PlayerPrefs.GetInt("lang") == 1)
					{
						txtBotao.text = "(click here to learn more about the importance of prior aspiration)";
					}
					else if (PlayerPrefs.GetInt("lang") == 2)
					{
						txtBotao.text = "(clique aquí e sepas más sobre la importancia de la aspiración previa)";
					}
					else if (PlayerPrefs.GetInt("lang") == 3)
					{
						txtBotao.text = "(za više informacija o važnosti aspiriranja tapnite ovde)";
					}
				}
				else
				{
					if (PlayerPrefs.GetInt("lang") == 0)
					{
						txtErro.text = "\n- Você não realizou aspiração prévia à injeção da solução anestésica, acertou o vaso sanguíneo e fez uma injeção intravascular acidental. Este tipo de injeção pode levar a complicações sistêmicas desde graus mais leves até mesmo a morte do paciente.";
					}
					else if (PlayerPrefs.GetInt("lang") == 1)
					{
						txtErro.text = "\n- You did not aspirate prior to the injection of the anesthetic solution, hit the blood vessel and made an accidental intravascular injection. This type of injection can lead to mild systemic complications to even death of the patient";
					}
					else if (PlayerPrefs.GetInt("lang") == 2)
					{
						txtErro.text = "\n- Usted no realizo la aspiración previa a la inyección anestésica, acertaste el vaso sanguíneo e no realizaste una inyección intravascular accidental. Este tipo de inyección puede llevar a complicaciones sistémicas leves hasta la muerte del paciente";
					}
					else if (PlayerPrefs.GetInt("lang") == 3)
					{
						txtErro.text = "\n- Niste aspirirali pre ubrizgavanja i anestetik ste aplikovali u krvni sud. Ovo može dovesti od blagih sistemskih komplikacija do smrti pacijenta.";
					}
					if (PlayerPrefs.GetInt("lang") == 0)
					{
						txtBotao.text = "(clique aqui e saiba mais sobre a importância da aspiração prévia)";
					}
					else if (PlayerPrefs.GetInt("lang") == 1)
					{
						txtBotao.text = "(click here to learn more about the importance of prior aspiration)";
					}
					else if (PlayerPrefs.GetInt("lang") == 2)
					{
						txtBotao.text = "(clique aquí e sepas más sobre la importancia de la aspiración previa)";
					}
					else if (PlayerPrefs.GetInt("lang") == 3)
					{
						txtBotao.text = "(za više informacija o važnosti aspiriranja tapnite ovde)";
					}
				}
				// Error 5 marks the in-vein injection. The analytics screen name gets the stored
				// "turma" string appended, and logging is skipped when no analytics instance
				// exists.
				AddError(5, "1");
				if (GoogleAnalytics.instance)
				{
					GoogleAnalytics.instance.LogScreen("Erro_injetou_na_corrente_" + PlayerPrefs.GetString("turma"));
				}
			}
			else
			{
				// Outside a vein, skipping aspiration is an error even when the target is hit. The
				// extra paragraph appears only when aspiracaoPositiva is set but aspirou is false,
				// for example after IsInVein cleared aspirou when the needle left a vein.
				if (!aspirou)
				{
					Text txtErroAspiracao = (Text)UnityEngine.Object.Instantiate(feedbackTxtPrefab, Vector3.zero, Quaternion.identity);
					txtErroAspiracao.transform.SetParent(feedbackGroup, false);
					if (aspiracaoPositiva)
					{
						// Error 4 is recorded only in the positive-aspiration case. The plain
						// missed aspiration below adds text and analytics but no AddError entry.
						AddError(4, "asp positiva mas nao aspirou depois");
						if (PlayerPrefs.GetInt("lang") == 0)
						{
							txtErroAspiracao.text = "\n- Você obteve aspiração positiva e mudou a posição da agulha. Esta etapa está correta. Entretanto, após o reposicionamento da agulha, é necessário realizar novamente o teste de aspiração prévia à injeção. Isto deve ser feito para certificar-se de que o reposicionamento proporcionou uma resposta negativa à aspiração evidenciando uma localização segura, extra-vascular da ponta da agulha. Prevenir a ocorrência de injeção intravascular acidental é de extrema importância para a segurança da técnica. Este tipo de injeção pode levar a complicações sistêmicas desde leves até a morte do paciente.";
						}
						else if (PlayerPrefs.GetInt("lang") == 1)
						{
							txtErroAspiracao.text = "\n- You got a positive aspiration and changed the position of the needle. This step is correct. However, after the repositioning of the needle, we must re-perform the vacuum test prior to injection. This should be done to make sure that the repositioning provided a negative response to the aspiration demonstrating the safe extra-vascular location of the needle tip. Preventing the chances of an accidental intravascular injection is of utmost importance to the safety of the technique. This type of injection can cause mild systemic complications to death of the patient.";
						}
						else if (PlayerPrefs.GetInt("lang") == 2)
						{
							txtErroAspiracao.text = "\n- Usted obtuvo una aspiración positiva muda la posición de la aguja. Esta etapa esta correcta, entonces después del reposicionamiento de la aguja es necesario realizar nuevamente el teste de aspiración previa a la inyección, esto debe ser realizado para certificarse de que el reposicionamiento proporciono una respuesta negativa a la aspiración evidenciando una localización segura, extravascular de la punta de la aguja. Prevenir la ocurrencia de inyección intravascular accidental es de extrema importancia para la seguridad de la técnica. Este tipo de inyección puede llevar a condiciones sistémicas leves hasta la muerte del paciente";
						}
						else if (PlayerPrefs.GetInt("lang") == 3)
						{
							txtErroAspiracao.text = "\n- Aspiriranje je pozitivno, promenite položaj igle. Ponovite postupak dok ne dobijete negativnu aspiraciju. Aplikacija anestetika u krvni sud može dovesti od blagih sistemskih komplikacija do smrti pacijenta.";
						}
					}
					// Every missed aspiration gets this generic line and the learn-more button, in
					// addition to the paragraph above when that one applies.
					Text txtErroBotao = (Text)UnityEngine.Object.Instantiate(feedbackTxtPrefab, Vector3.zero, Quaternion.identity);
					txtErroBotao.transform.SetParent(feedbackGroup, false);
					Text txtBotao2 = (Text)UnityEngine.Object.Instantiate(feedbackButtonPrefab, Vector3.zero, Quaternion.identity);
					txtBotao2.transform.SetParent(feedbackGroup, false);
					if (PlayerPrefs.GetInt("lang") == 0)
					{
						txtErroBotao.text = "\n- Você não realizou a aspiração prévia à injeção da solução anestésica";
					}
					else if (PlayerPrefs.GetInt("lang") == 1)
					{
						txtErroBotao.text = "\n- You did not aspirate prior to the injection of the anesthetic solution";
					}
					else if (PlayerPrefs.GetInt("lang") == 2)
					{
						txtErroBotao.text = "\n- Usted no realizo la aspiración previa a la inyección anestésica";
					}
					else if (PlayerPrefs.GetInt("lang") == 3)
					{
						txtErroBotao.text = "\n- Niste aspirirali pre aplikacije anestetika";
					}
					if (PlayerPrefs.GetInt("lang") == 0)
					{
						txtBotao2.text = "(clique aqui e saiba mais sobre a importância da aspiração prévia)";
					}
					else if (PlayerPrefs.GetInt("lang") == 1)
					{
						txtBotao2.text = "(click here to learn more about the importance of prior aspiration)";
					}
					else if (PlayerPrefs.GetInt("lang") == 2)
					{
						txtBotao2.text = "(clique aquí e sepas más sobre la importancia de la aspiración previa)";
					}
					else if (PlayerPrefs.GetInt("lang") == 3)
					{
						txtBotao2.text = "(za više informacija o važnosti aspiriranja tapnite ovde)";
					}
					sucess = false;
					if (GoogleAnalytics.instance)
					{
						GoogleAnalytics.instance.LogScreen("Erro_nao_aspirou_" + PlayerPrefs.GetString("turma"));
					}
				}
				// This overwrites the false set above, so hitting the target decides first, and
				// the else-if below restores false when aspiration was skipped. Example:
				// isInTarget true with aspirou false gives false; isInTarget true with aspirou
				// true gives true; isInTarget false gives false.
				sucess = isInTarget;
				if (!isInTarget)
				{
					// Debug output only; NAI reports a miss with one generic text and does not
					// look at which wrong target was touched.
					print("nWrongTargets = " + nWrongTargets + "  currentWrongTarget = " + currentWrongTarget);
					AddError(6, "nao acertou");
					Text txtErroAlvo = (Text)UnityEngine.Object.Instantiate(feedbackTxtPrefab, Vector3.zero, Quaternion.identity);
					txtErroAlvo.transform.SetParent(feedbackGroup, false);
					if (PlayerPrefs.GetInt("lang") == 0)
					{
						txtErroAlvo.text = "\n- A agulha não atingiu a área correta";
					}
					else if (PlayerPrefs.GetInt("lang") == 1)
					{
						txtErroAlvo.text = "\n- You didn’t hit the target";
					}
					else if (PlayerPrefs.GetInt("lang") == 2)
					{
						txtErroAlvo.text = "\n- La aguja no se ha llegado a la zona correcta";
					}
					else if (PlayerPrefs.GetInt("lang") == 3)
					{
						txtErroAlvo.text = "\n- Niste pogodili mesto uboda";
					}
					if (GoogleAnalytics.instance)
					{
						GoogleAnalytics.instance.LogScreen("Erro_nao_acertou_alvo_" + PlayerPrefs.GetString("turma"));
					}
				}
				else if (!aspirou)
				{
					sucess = false;
				}
			}
			// A failed attempt gets this positioning hint when the reference finger was out of
			// place (posxNotOK or posyNotOK).
			if (!sucess && (posxNotOK || posyNotOK))
			{
				Text txtOgiva = (Text)UnityEngine.Object.Instantiate(feedbackTxtPrefab, Vector3.zero, Quaternion.identity);
				txtOgiva.transform.SetParent(feedbackGroup, false);
				// All three combinations of posxNotOK and posyNotOK show the same sentence; the
				// branches differ only in the language they pick.
				if (posxNotOK && posyNotOK)
				{
					if (PlayerPrefs.GetInt("lang") == 0)
					{
						txtOgiva.text = "\n- O dedo de referência precisa ir o mais posterior possível";
					}
					else if (PlayerPrefs.GetInt("lang") == 1)
					{
						txtOgiva.text = "\n- The finger needs to go as far back as possible";
					}
					else if (PlayerPrefs.GetInt("lang") == 2)
					{
						txtOgiva.text = "\n- El dedo necesita ir lo mas posterior posible";
					}
					else if (PlayerPrefs.GetInt("lang") == 3)
					{
						txtOgiva.text = "\n- Prst postavite što je dalje moguće";
					}
				}
				else if (!posxNotOK && posyNotOK)
				{
					if (PlayerPrefs.GetInt("lang") == 0)
					{
						txtOgiva.text = "\n- O dedo de referência precisa ir o mais posterior possível";
					}
					else if (PlayerPrefs.GetInt("lang") == 1)
					{
						txtOgiva.text = "\n- The finger needs to go as far back as possible";
					}
					else if (PlayerPrefs.GetInt("lang") == 2)
					{
						txtOgiva.text = "\n- El dedo necesita ir lo mas posterior posible";
					}
					else if (PlayerPrefs.GetInt("lang") == 3)
					{
						txtOgiva.text = "\n- Prst postavite što je dalje moguće";
					}
				}
				else if (posxNotOK && !posyNotOK)
				{
					if (PlayerPrefs.GetInt("lang") == 0)
					{
						txtOgiva.text = "\n- O dedo de referência precisa ir o mais posterior possível";
					}
					else if (PlayerPrefs.GetInt("lang") == 1)
					{
						txtOgiva.text = "\n- The finger needs to go as far back as possible";
					}
					else if (PlayerPrefs.GetInt("lang") == 2)
					{
						txtOgiva.text = "\n- El dedo necesita ir lo mas posterior posible";
					}
					else if (PlayerPrefs.GetInt("lang") == 3)
					{
						txtOgiva.text = "\n- Prst postavite što je dalje moguće";
					}
				}
			}
			// Missing bone contact adds error 3 and its text but leaves sucess unchanged, so an
			// attempt can still be reported as successful without bone contact.
			if (!tocouOsso)
			{
				Text txtErroTocouOsso = (Text)UnityEngine.Object.Instantiate(feedbackTxtPrefab, Vector3.zero, Quaternion.identity);
				txtErroTocouOsso.transform.SetParent(feedbackGroup, false);
				if (PlayerPrefs.GetInt("lang") == 0)
				{
					txtErroTocouOsso.text = "\n- A agulha não encontrou resistência óssea";
				}
				else if (PlayerPrefs.GetInt("lang") == 1)
				{
					txtErroTocouOsso.text = "\n- The needle did not find bone resistance.";
				}
				else if (PlayerPrefs.GetInt("lang") == 2)
				{
					txtErroTocouOsso.text = "\n- la aguja no encontró resistencia ósea";
				}
				else if (PlayerPrefs.GetInt("lang") == 3)
				{
					txtErroTocouOsso.text = "\n- Igla nema kontakt sa kosti.";
				}
				AddError(3, "1");
				if (GoogleAnalytics.instance)
				{
					GoogleAnalytics.instance.LogScreen("Erro_nao_encontrou_resistencia_ossea_" + PlayerPrefs.GetString("turma"));
				}
			}
			// The result is reported as strSucess "1" or "0", as INF's is below.
			if (sucess)
			{
				strSucess = "1";
				if (GoogleAnalytics.instance)
				{
					GoogleAnalytics.instance.LogScreen("Finalizou_com_suceesso_" + PlayerPrefs.GetString("turma"));
				}
				// Invoke finds ShowFeedback by name, so this string must match the method's name.
				// The 2.5-second delay lets the 1.5-second animation finish first.
				Invoke("ShowFeedback", 2.5f);
			}
			else
			{
				strSucess = "0";
				if (GoogleAnalytics.instance)
				{
					GoogleAnalytics.instance.LogScreen("Finalizou_sem_suceesso_" + PlayerPrefs.GetString("turma"));
				}
				Invoke("ShowFeedback", 2.5f);
			}
		}
		else if (currentProcedure == "INF")
		{
			// INF is graded on the target alone; the vein, aspiration and bone flags are not
			// checked, although teveAspiracao is still sent.
			sucess = isInTarget;
			strSucess = sucess ? "1" : "0";
			if (sucess)
			{
				Invoke("ShowFeedback", 2.5f);
			}
			else
			{
				sucess = isInTarget;
				Text txtErroInf = (Text)UnityEngine.Object.Instantiate(feedbackTxtPrefab, Vector3.zero, Quaternion.identity);
				txtErroInf.transform.SetParent(feedbackGroup, false);
				// Only the failure branch reaches this point, so isInTarget is false here and one
				// error text is always filled.
				if (!isInTarget)
				{
					// A non-zero nWrongTargets means at least one wrong-target zone is still
					// counted as entered. currentWrongTarget holds the tag reported last, so with
					// overlapping zones the most recent tag decides. A tag other than the three
					// listed leaves the prefab text and adds no error.
					if (nWrongTargets != 0)
					{
						if (currentWrongTarget == "AlvoErrado1")
						{
							// The second AddError argument records which wrong zone was hit
							// (distal, mesial or coronal), while the error number stays 6 as for a
							// plain miss.
							AddError(6, "distalmente");
							if (PlayerPrefs.GetInt("lang") == 0)
							{
								txtErroInf.text = "\nVocê depositou a solução anestésica muito distalmente da região apical do dente a ser anestesiado. Desta forma, a solução anestésica pode não chegar em volume suficiente à zona alvo levando ao insucesso anestésico.";
							}
							else if (PlayerPrefs.GetInt("lang") == 1)
							{
								txtErroInf.text = "\nYou injected the anesthetic solution distally to the target area. The anesthetic solution does not reach the target in adequate amount because this point is far from the apex of the target tooth resulting in inadequate anesthesia.";
							}
							else if (PlayerPrefs.GetInt("lang") == 2)
							{
								txtErroInf.text = "\nUsted deposito la solución anestésica muy distante de la región apical del diente a ser anestesiado. De esta forma la solución anestésica no podrá no llegar al volumen suficiente a la zona de elección llevando al fracaso anestésico.";
							}
							else if (PlayerPrefs.GetInt("lang") == 3)
							{
								txtErroInf.text = "\nAplikovali ste anestetik distalnije od pravilnog mesta anesteziranja. Ova tačka je daleko od vrha korena zuba i anestezija neće biti adekvatna.";
							}
						}
						else if (currentWrongTarget == "AlvoErrado2")
						{
							AddError(6, "mesialmente");
							if (PlayerPrefs.GetInt("lang") == 0)
							{
								txtErroInf.text = "\nVocê depositou a solução anestésica muito mesialmente da região apical do dente a ser anestesiado. Desta forma, a solução anestésica pode não chegar em volume suficiente à zona alvo levando ao insucesso anestésico.";
							}
							else if (PlayerPrefs.GetInt("lang") == 1)
							{
								txtErroInf.text = "\nYou injected the anesthetic solution mesially to the target area. The anesthetic solution does not reach the target in adequate amount because this point is far from the apex of the target tooth resulting in inadequate anesthesia.";
							}
							else if (PlayerPrefs.GetInt("lang") == 2)
							{
								txtErroInf.text = "\nUsted deposito la solución anestésica muy mesialmente de la región apical del diente a ser anestesiado. De esta forma la solución anestésica no podrá llegar al volumen suficiente a la zona de elección llevando al fracaso anestésico.";
							}
							else if (PlayerPrefs.GetInt("lang") == 3)
							{
								txtErroInf.text = "\nAplikovali ste anestetik mezijalnije od pravilnog mesta anesteziranja. Ova tačka je daleko od vrha korena zuba i anestezija neće biti adekvatna.";
							}
						}
						else if (currentWrongTarget == "AlvoErrado3")
						{
							AddError(6, "coronariamente");
							if (PlayerPrefs.GetInt("lang") == 0)
							{
								txtErroInf.text = "\nVocê depositou o anestésico abaixo (coronariamente) do ápice do dente a ser anestesiado. Desta forma, a solução anestésica pode não chegar em volume suficiente à zona alvo levando ao insucesso anestésico.";
							}
							else if (PlayerPrefs.GetInt("lang") == 1)
							{
								txtErroInf.text = "\nYou injected the anesthetic solution below the apex of the tooth resulting in inadequate anesthesia";
							}
							else if (PlayerPrefs.GetInt("lang") == 2)
							{
								txtErroInf.text = "\nUsted deposito el anestésico abajo (coronariamente) del ápice del diente a ser anestesiado. De esta forma la solución anestésica podrá no llegar al volumen suficiente a la zona de elección llevando al fracaso anestésico.";
							}
							else if (PlayerPrefs.GetInt("lang") == 3)
							{
								txtErroInf.text = "\nAplikovali ste anestetik ispod nivoa vrha korena zuba. Ovo će dovesti do neadekvatnog dejstva anestezije";
							}
						}
					}
					else
					{
						// Used when no wrong-target zone is counted, so the needle missed the
						// target without entering any named wrong zone.
						AddError(6, "nao acertou");
						if (PlayerPrefs.GetInt("lang") == 0)
						{
							txtErroInf.text = "\n- A agulha não atingiu a área correta";
						}
						else if (PlayerPrefs.GetInt("lang") == 1)
						{
							txtErroInf.text = "\n- You didn’t hit the target";
						}
						else if (PlayerPrefs.GetInt("lang") == 2)
						{
							txtErroInf.text = "\n- La aguja no se ha llegado a la zona correcta";
						}
						else if (PlayerPrefs.GetInt("lang") == 3)
						{
							txtErroInf.text = "\n- Niste pogodili mesto uboda";
						}
					}
				}
				Invoke("ShowFeedback", 2.5f);
			}
		}
		pnlControls.SetActive(false);
		// playStart must be set when the attempt begins. The difference is in seconds, and
		// ToString("0") below rounds it to a whole number, so 42.6 is sent as "43".
		playDuration = Time.time - playStart;
		if (currentProcedure == "INF")
		{
			// INF sends the tooth and leaves side and finger empty. NAI sends side and finger and
			// leaves the tooth empty. Both pass strSucess, nTotalErrors, the six strE fields and
			// distTarget in the same positions.
			StartCoroutine(menuFunctions.manager.SendUserPlay(false, playDuration.ToString("0"), currentProcedure, currentTooth.ToString(), string.Empty, string.Empty, teveAspiracao, strSucess, nTotalErrors.ToString(), strE1, strE2, strE3, strE4, strE5, strE6, distTarget));
		}
		else if (currentProcedure == "NAI")
		{
			StartCoroutine(menuFunctions.manager.SendUserPlay(false, playDuration.ToString("0"), currentProcedure, string.Empty, sideChosen, fingerChosen, teveAspiracao, strSucess, nTotalErrors.ToString(), strE1, strE2, strE3, strE4, strE5, strE6, distTarget));
		}
	}

	/// <summary>
	/// Stores only the latest reported state. Injetar reads it once when the injection is made, so
	/// only the value at that moment counts.
	/// </summary>
	public virtual void IsInTarget(bool b)
	{
		isInTarget = b;
	}

	/// <summary>
	/// Uses a counter rather than a flag so overlapping wrong-target zones are tracked: entering
	/// two and leaving one leaves 1. The tag is stored on both enter and leave, so after leaving a
	/// zone currentWrongTarget still names it; INF grading uses it only while the count is
	/// non-zero.
	/// </summary>
	public virtual void IsInWrongTarget(string currentTag, bool b)
	{
		currentWrongTarget = currentTag;
		if (b)
		{
			nWrongTargets++;
		}
		else
		{
			nWrongTargets--;
		}
	}

	/// <summary>
	/// Leaving a vein after a positive aspiration clears aspirou, so the user must aspirate again
	/// before Injetar counts aspiration as done. Entering a vein, or leaving one without a positive
	/// aspiration, leaves aspirou unchanged.
	/// </summary>
	public virtual void IsInVein(bool b)
	{
		isInVein = b;
		print("IsInVein = " + isInVein);
		if (!b && aspiracaoPositiva)
		{
			aspirou = false;
		}
	}
}
