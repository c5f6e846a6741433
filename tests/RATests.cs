// Scenes 2 (AR) and 3 (VR): tracking and the tracked syringe, the patient and the gaze buttons,
// the VR extras. The gaze buttons stand around the camera: yaw -60 BtnQuit, -30 BtnAspirar, 30 BtnInjetar,
// 60 BtnTransparencia, 90 BtnReset; yaw 180 looks at nothing.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class RATests
	{
		// From a procedure's button (RequestNAI, RequestINF, the view mode's ShowMenu 13) to its "Augmented Reality"
		// menu, then Start (AR, scene 2) or the VR glasses (scene 3); INF then chooses its tooth.
		static string PeloMenu(int cena, string botao, int dente = 0)
		{
			return "call MenuFunctions." + botao + "\ncall MenuFunctions.ShowMenu 6\ncall MenuFunctions." + (cena == 2 ? "LoadAR" : "LoadVR") +
				(dente > 0 ? "\ncall MenuFunctions.ChooseTooth " + dente : "") + "\nframes 15";
		}

		// The scene opened from the start, the procedure bought by the test.
		static Sessao Abrir(int cena, string procedimento, int dente = 0)
		{
			var s = new Sessao(0);
			if (procedimento == "NAI") s.Get<MenuFunctions>().BuyNAI(true);
			if (procedimento == "INF") s.Get<MenuFunctions>().BuyINF(true);
			s.Run("call MenuFunctions.StartBtn\n" + PeloMenu(cena, procedimento == "VIEW" ? "ShowMenu 13" : "Request" + procedimento, dente));
			Assert.Equal(cena, Application.loadedLevel);
			return s;
		}

		static string Olhar(float yaw, float segundos) { return "set AimButton.transform.eulerAngles 0," + yaw + ",0\nwait " + segundos + "\n"; }
		const string Marcador = "set TrackableBehaviour#MarcadorSeringa.transform.position ";

		static void Perto(float esperado, float valor, float tol = 1e-3f) { Assert.InRange(valor, esperado - tol, esperado + tol); }

		// Lost and found, following the marker, the needle sliding in soft tissue (its depth within [minYAgulha, 0],
		// held while the body is in tissue) and stopping at bone,
		// the syringe buttons, the torch and focus.
		[Fact]
		public void SeringaSegueOMarcadorDeslizaNoTecidoEParaNoOsso()
		{
			using (var s = Abrir(2, "NAI"))
			{
				Assert.Contains("CameraDevice focus mode: FOCUS_MODE_CONTINUOUSAUTO", s.Saida);
				Assert.Contains("CameraDevice torch: on", s.Saida);
				var ar2 = s.Get<SeryngeAR2>();
				var mouth2 = s.Get<Mouth2>();
				var tecido = mouth2.collidersNAIdir[0].GetComponent<Collider>();
				s.Run("track NOT_FOUND");
				Assert.False(mouth2.mouth.enabled);
				Assert.False(tecido.enabled);
				Assert.False(ar2.syringeObj.activeSelf);
				s.Run("track TRACKED");
				Assert.True(mouth2.mouth.enabled);
				Assert.True(tecido.enabled);
				Assert.True(ar2.syringeObj.activeSelf);

				s.Run(Marcador + "0.5,1.5,0\nframes 1");
				Assert.Equal(new Vector3(0.5f, 1.5f, 0), ar2.syringeObj.transform.position);
				s.Run("trigger SeryngeNeedleHead enter TecidoMole\n" + Marcador + "0.5,0.5,0\nwait 1.2");
				Assert.Equal(new Vector3(0.5f, 1.5f, 0), ar2.syringeObj.transform.position);
				Perto(-1, ar2.localY);
				Perto(1, ar2.eixo.transform.localPosition.y);
				Assert.Equal(new Vector3(40, 40, 40), ar2.btnsSeringa[0].transform.localScale);
				Assert.False(ar2.collider.enabled);
				// The depth stays within [minYAgulha, 0]; while the body is in tissue it holds, and its depth is the new minimum.
				s.Run(Marcador + "0.5,3.5,0\nframes 1");
				Perto(0, ar2.localY);
				s.Run(Marcador + "0.5,-12,0\nframes 1");
				Perto(-10, ar2.localY);
				s.Run(Marcador + "0.5,0,0\nframes 1\ntrigger SeryngeInternBody enter TecidoMole\n" + Marcador + "0.5,-1,0\nframes 1");
				Perto(-1.5f, ar2.localY);
				Perto(-1.5f, ar2.minYAgulha);
				s.Run("trigger SeryngeInternBody exit TecidoMole\n" + Marcador + "0.5,-3,0\nframes 1");
				Perto(-1.5f, ar2.localY);
				s.Run(Marcador + "0.5,0.5,0\nframes 1");

				s.Run("trigger SeryngeNeedleHead enter Osso\n" + Marcador + "0.5,-0.5,0\nframes 1");
				Perto(-1, ar2.localY);
				Perto(1, ar2.eixo.transform.localPosition.y);
				Assert.Contains("Handheld.Vibrate", s.Saida);

				s.Run("trigger SeryngeNeedleHead exit TecidoMole\nwait 0.6");
				Assert.Equal(Vector3.zero, ar2.btnsSeringa[1].transform.localScale);
				Assert.True(ar2.collider.enabled);
			}
		}

		// Found again, the syringe forgets every contact it had; not once the play is over, when the patient
		// marker shows the syringe left in place instead. In VIEW the tutorial texts show while tracked.
		[Fact]
		public void RastreioReencontradoZeraASeringaForaDoFimDeJogo()
		{
			const string contatos = "trigger SeryngeAR2 enter TecidoMole\ntrigger SeryngeNeedle enter Osso\ntrigger SeryngeNeedle enter TecidoMole\n" +
				"trigger SeryngeInternBody enter TecidoMole\ntrigger SeryngeNeedleHead enter TecidoMole\ntrigger SeryngeNeedleHead enter Osso\n";
			using (var s = Abrir(2, "NAI"))
			{
				var ar2 = s.Get<SeryngeAR2>();
				s.Run("track TRACKED\n" + contatos + "frames 2\ntrack NOT_FOUND MarcadorSeringa");
				Assert.False(ar2.syringeObj.activeSelf);
				Assert.Equal(1, ar2.nInternCollisions);
				s.Run("track TRACKED MarcadorSeringa");
				Assert.True(ar2.syringeObj.activeSelf);
				Assert.True(ar2.collider.enabled);
				Assert.Equal(new[] { 0, 0, 0 }, new[] { ar2.nCollisions, ar2.nCollisionsNeedle, ar2.nInternCollisions });
				Assert.False(ar2.seryngeheadIsTouching || ar2.seryngeheadIsTouchingBone || ar2.seryngeIsCollidingSoftTissue || ar2.seryngeNeedleIsCollidingSoftTissue);
				Assert.Equal(-10, ar2.minYAgulha);
				// The contacts from before the loss end after the reset: the counts stay at zero.
				s.Run("trigger SeryngeAR2 exit TecidoMole\ntrigger SeryngeInternBody exit TecidoMole");
				Assert.Equal(new[] { 0, 0 }, new[] { ar2.nCollisions, ar2.nInternCollisions });
				s.Run(Marcador + "1,1,1\nframes 1");
				Assert.Equal(new Vector3(1, 1, 1), ar2.syringeObj.transform.position);

				var final = s.Get<Vuforia.DefaultTrackableEventHandler>("MarcadorPaciente").seryngeModel;
				s.Run(contatos + Olhar(30, 1.1f) + "track NOT_FOUND");
				Assert.True(ar2.gameOver);
				Assert.True(ar2.syringeObj.activeSelf);
				Assert.False(final.activeSelf);
				s.Run("track TRACKED");
				Assert.True(final.activeSelf);
				Assert.Equal(1, ar2.nInternCollisions);
				Assert.True(ar2.seryngeheadIsTouchingBone);
			}
			using (var s = Abrir(2, "VIEW"))
			{
				var tutorial = s.Get<AimButton>().tutorialText[0];
				Assert.Equal("Needle not available in View Mode", tutorial.text);
				Assert.False(tutorial.gameObject.activeSelf);
				Assert.False(s.Get<SeryngeNeedleHead>().gameObject.activeSelf);
				s.Run("track TRACKED");
				Assert.True(tutorial.gameObject.activeSelf);
				s.Run("track NOT_FOUND");
				Assert.False(tutorial.gameObject.activeSelf);
			}
		}

		// From the menu: NAI launched in AR from a class in university mode (the professor's area); the virtual
		// buttons move the plunger, transparency toggles, aspirate and inject on target: "Success!", the play posted
		// with PlayMode as isStudy; quit opens the menu.
		[Fact]
		public void PeloMenuAspirarEInjetarNoAlvoPostaAJogada()
		{
			using (var s = new Sessao(0, servidor: true))
			{
				s.Run("call MenuFunctions.GoToUniversityMode\nset MenuFunctions.loginFields[0].text professor@dentalsim.example\n" +
					"set MenuFunctions.loginFields[1].text prof123\ncall MenuFunctions.CheckLoginButtonAction\nframes 4\ncall MyClassListItem#0.ButtonClick\n" + PeloMenu(2, "ShowMenu 3"));
				Assert.Equal(2, Application.loadedLevel);
				var aim = s.Get<AimButton>();
				var embolo = aim.seringaPresser.transform;
				s.Run("vbutton press Aspirar\nwait 1.1");
				Perto(0, embolo.localPosition.y);
				s.Run("vbutton press Injetar\nwait 1.1");
				Perto(-4.5f, embolo.localPosition.y);

				s.Run(Olhar(60, 1.1f));
				Assert.True(aim.transp);
				Assert.Equal("PeleTransparente", s.Get<Mouth2>().mouth.material.name);
				Assert.Equal("Transparency ON", aim.transpTxt.text);

				s.Run("track TRACKED\ntrigger SeryngeNeedleHead enter TecidoMole\ntrigger SeryngeNeedleHead enter Alvo\n" + Olhar(-30, 1.1f) + Olhar(30, 1.1f) + "frames 2");
				Assert.Equal("Success!", aim.feedbackText[0].text);
				Assert.True(aim.feedbackText[1].gameObject.activeSelf);
				var jogada = WebService.ServicoWeb.Dados.Jogadas.Last();
				Assert.Equal("sendUserPlay", jogada.Rota);
				Assert.Equal(new[] { "NAI", "1", "2", "0", "professor@dentalsim.example" },
					new[] { jogada["procedure"], jogada["sucess"], jogada["isStudy"], jogada["totalErrors"], jogada["useremail"] });

				s.Run(Olhar(-60, 1.1f));
				Assert.Equal(1, Application.loadedLevel);
			}
		}

		// AimButton: a press needs a full second on one button and fires once until the gaze leaves; each
		// injection is scored (vein, no aspiration in NAI, off target); after it only reset and quit answer.
		// Mouth2 takes the procedure and tooth from the prefs; INF's depth has no offset; INF on target needs no aspiration.
		[Fact]
		public void AimButtonPermanenciaEPontuacao()
		{
			using (var s = Abrir(2, "NAI"))
			{
				var aim = s.Get<AimButton>();
				s.Run(Olhar(-30, 0.9f));
				Assert.False(aim.aspirou);
				Perto(0.88f, aim.aimProgress[0].fillAmount, 0.03f);
				s.Run("wait 0.2");
				Assert.True(aim.aspirou);
				Assert.Equal(Color.green, aim.aimProgress[1].color);
				s.Run(Olhar(60, 2.5f));
				Assert.True(aim.transp);
				s.Run(Olhar(180, 0.1f));
				Assert.Equal(0, aim.aimProgress[0].fillAmount);

				// In a vein: the aspiration draws blood, the injection is the vein error.
				s.Run("trigger SeryngeNeedleHead enter Veia\n" + Olhar(-30, 1.5f) + Olhar(30, 1.1f));
				Assert.Equal("1", aim.teveAspiracao);
				Assert.Equal("You injected anesthetic in the blood", aim.feedbackText[0].text);
				Assert.Equal(Color.red, aim.feedbackText[0].color);
				Assert.Equal(new[] { "0", "1", "2" }, new[] { aim.strSucess, aim.strE5, aim.nTotalErrors.ToString() });

				// On target without aspirating; BtnReset reloads the scene.
				s.Run(Olhar(90, 1.1f) + "frames 2");
				aim = s.Get<AimButton>();
				s.Run("trigger SeryngeNeedleHead enter Alvo\n" + Olhar(30, 1.1f));
				Assert.Equal("You need to aspire before injection", aim.feedbackText[0].text);
				Assert.Equal("1", aim.strE4);

				// Off target; once over, aspirating does nothing.
				s.Run(Olhar(90, 1.1f) + "frames 2");
				aim = s.Get<AimButton>();
				s.Run(Olhar(30, 1.1f) + Olhar(-30, 1.1f));
				Assert.Equal("Try again", aim.feedbackText[0].text);
				Assert.Equal(new[] { "0", "nao acertou", "6" }, new[] { aim.strSucess, aim.strE6, aim.nTotalErrors.ToString() });
				Assert.False(aim.aspirou);
			}
			using (var s = Abrir(2, "INF", 16))
			{
				var mouth2 = s.Get<Mouth2>();
				var aim = s.Get<AimButton>();
				Assert.Same(mouth2.collidersINF16[0], aim.alvo);
				Assert.True(mouth2.collidersINF16.All(c => c.activeSelf));
				Assert.False(mouth2.collidersINF12[0].activeSelf || mouth2.collidersNAIdir[0].activeSelf || mouth2.collidersToDisable[0].activeSelf);
				Assert.False(mouth2.armModel.activeSelf);
				Assert.Equal(100, mouth2.mouth.GetBlendShapeWeight(1));
				// INF's depth has no offset: the tracked tip starts on the pivot.
				var ar2 = s.Get<SeryngeAR2>();
				s.Run("track TRACKED\ntrigger SeryngeNeedleHead enter TecidoMole\nframes 1");
				Perto(0, ar2.localY);
				s.Run(Marcador + "0,1,0\nframes 1");
				Perto(-1, ar2.localY);
				s.Run("trigger SeryngeNeedleHead enter Alvo\n" + Olhar(30, 1.1f));
				Assert.Equal("Success!", aim.feedbackText[0].text);
			}
		}

		// The VR scene's extras.
		[Fact]
		public void ExtrasDoVR()
		{
			using (var s = Abrir(3, "NAI"))
			{
				Assert.True(s.Get<SeryngeAR2>().isVR);
				Assert.Equal("Place the phone in the VR glasses", s.Get<UpdateTextVRGlasses>().txt.text);

				// AR_Interaction's dwell on the AR_Button ahead: the reticle fills and one press latches.
				var mira = s.Get<AR_Interaction>();
				s.Run("set AR_Interaction.transform.eulerAngles 0,180,0\nframes 1\nset AR_Interaction.transform.eulerAngles 0,0,0\nwait 0.5");
				Perto(0.5f, mira.aimProgress[0].fillAmount, 0.1f);
				s.Run("wait 0.7");
				Assert.True(mira.pressButton);
				Assert.Equal(Color.green, mira.aimProgress[0].color);
				s.Run("set AR_Interaction.transform.eulerAngles 0,30,0\nframes 2");
				Assert.False(mira.pressButton);
				Assert.Equal(0, mira.aimProgress[1].fillAmount);
				// A collider that is no AR_Button (the gaze button BtnTransparencia, seen from the camera) only resets the reticle.
				s.Run("set AR_Interaction.transform.eulerAngles 0,0,0\nwait 0.5\nset AR_Interaction.transform.position 0,0,-10\nset AR_Interaction.transform.eulerAngles 0,60,0\nframes 2");
				Assert.Equal(("", 0f), (mira.currentColliderId, mira.aimProgress[0].fillAmount));
				Assert.DoesNotContain("NullReferenceException", s.Saida);
				s.Run("set AR_Interaction.transform.position 0,30,-10");

				// LoadingUI: fills clockwise over a second, empties the other way, and again.
				var carregando = s.Get<LoadingUI>().loadingImg;
				var amostras = Enumerable.Range(0, 22).Select(i => { s.Run("wait 0.1"); return (carregando.fillClockwise, carregando.fillAmount); }).ToList();
				Assert.True(Enumerable.Range(1, 21).Count(i => amostras[i].fillClockwise != amostras[i - 1].fillClockwise) >= 2);
				for (int i = 1; i < amostras.Count; i++)
					if (amostras[i].fillClockwise == amostras[i - 1].fillClockwise)
						Assert.True(amostras[i].fillClockwise == amostras[i].fillAmount > amostras[i - 1].fillAmount);

				// AlignObject on the orthographic HUD camera (size 5, 1280 x 720): left edge, top edge.
				Perto(-5 * 1280 / 720f + 0.5f, s.Get<AlignObject>("HUDVoltar").transform.position.x);
				Perto(-50 + 5 - 0.5f, s.Get<AlignObject>("HUDTitulo").transform.position.y);

				var painel = s.Get<LookAt>();
				Vector3 paraCamera = (Camera.main.transform.position - painel.transform.position).normalized;
				Perto(1, Vector3.Dot(painel.transform.forward, paraCamera));
				var modelo = s.Get<RotateModel>().transform;
				float antes = modelo.eulerAngles.y;
				s.Run("wait 1");
				Perto((antes + 30) % 360, modelo.eulerAngles.y, 0.05f);

				Assert.Equal("OnMouseDown\nOnMouseUp", s.Run("frames 1\ntap TransparencyTouch"));

				// Back in the menu by BtnQuit, the Spanish flag, and the VR glasses again.
				s.Run(Olhar(-60, 1.1f) + "call MenuFunctions.SelectLanguage 2\nframes 2\ncall MenuFunctions.StartBtn\n" + PeloMenu(3, "RequestNAI"));
				Assert.Equal(3, Application.loadedLevel);
				Assert.Equal("Coloque el teléfono en las gafas de RV", s.Get<UpdateTextVRGlasses>().txt.text);
			}
		}
	}
}
