using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	// Scene 4, the animation variant: MouthAnimacao's steps through its public methods (as the scene's buttons
	// and animation events call them) and RotateCameraAnimacao's orbit.
	public class AnimacaoTests
	{
		// From the start to the syringe in the tissue at mission 5 (right side, reference finger in place).
		const string AteAgulha = "call MouthAnimacao.SetIsRightSide true\ncall MouthAnimacao.NextMission\ncall MouthAnimacao.NextMission\n" +
			"call MouthAnimacao.NextMission\nset MouthAnimacao.leftFinger.transform.localPosition 0,0.5,0\ncall MouthAnimacao.NextMission\n" +
			"call MouthAnimacao.NextMission\nwait 0.6\ncall MouthAnimacao.NextMission\ncall MouthAnimacao.NeedleIsInside true\n";

		static string Jogada(bool osso, bool alvo, bool veia, bool aspira)
		{
			return AteAgulha + "call MouthAnimacao.BoneTouch " + osso + "\ncall MouthAnimacao.IsInTarget " + alvo + "\ncall MouthAnimacao.IsInVein " + veia +
				(aspira ? "\ncall MouthAnimacao.Aspirar\nwait 0.5" : "") + "\ncall MouthAnimacao.Injetar";
		}

		static void Angulos(Sessao s, float x, float y)
		{
			Vector3 a = s.Get<RotateCameraAnimacao>().transform.localEulerAngles;
			Assert.True(Mathf.Abs(a.x - x) < 0.01f && Mathf.Abs(a.y - y) < 0.01f, a.ToString());
		}

		// `player 4`, a play through the missions: the needle on the target after aspirating scores a success,
		// the play reaches the web service, and the feedback shows the right icon with the camera on the target.
		[Fact]
		public void JogadaDaAnimacaoAteOFeedback()
		{
			using (var s = new Sessao(4, servidor: true))
			{
				var boca = s.Get<MouthAnimacao>();
				s.Run(AteAgulha + "call MouthAnimacao.BoneTouch true\ncall MouthAnimacao.IsInTarget true");
				Assert.Equal((5, 2, "Complete a anestesia"), (boca.currentMission, boca.currentMode, boca.objetivoTxt.text));
				Assert.True(boca.btnAspirar.renderer.enabled && boca.btnInjetar.collider.enabled);
				s.Run("call MouthAnimacao.SelectMode 1\ncall MouthAnimacao.Aspirar\nwait 0.5\ncall MouthAnimacao.Injetar");
				Assert.Equal(("1", 0), (boca.strSucess, boca.nTotalErrors));
				Assert.False(boca.feedbackCorrectIcon.activeSelf);
				s.Run("wait 4");
				var jogada = WebService.ServicoWeb.Dados.Jogadas.Single();
				Assert.Equal(("odonto/sendUserPlay", "1", "0", ""), (jogada.Rota, jogada["sucess"], jogada["totalErrors"], jogada["e6"]));
				Assert.True(boca.feedbackCorrectIcon.activeSelf && !boca.feedbackWrongIcon.activeSelf);
				Assert.Equal(0f, boca.feedbackWrongPanel.transform.localPosition.y, 3);
				Assert.True(Vector3.Distance(boca.cubeAlvos[0].transform.position, s.Get<RotateCameraAnimacao>().transform.position) < 1e-3f);
				Assert.Equal(27f, s.Get<Camera>().fieldOfView, 3);
				Assert.Same(boca.materials[1], boca.mouth.material);
			}
		}

		// Quitting a play reports it abandoned (sucess -1) and opens the menu, its procedures still locked; with no
		// server the menu opens all the same.
		[Fact]
		public void SairDaJogadaPostaAbandonoEVoltaAoMenu()
		{
			using (var s = new Sessao(4, servidor: true))
			{
				s.Run(AteAgulha + "call MouthAnimacao.SendUnfinishedPlay\nwait 1");
				Assert.Equal("-1", WebService.ServicoWeb.Dados.Jogadas.Single()["sucess"]);
				Assert.Equal(1, Application.loadedLevel);
				var mf = s.Get<MenuFunctions>();
				Assert.True(mf.pnlMainMenu.activeInHierarchy && mf.locks.All(l => l.activeSelf));
			}
			using (var s = new Sessao(4))
			{
				s.Run(AteAgulha + "call MouthAnimacao.SendUnfinishedPlay\nwait 1");
				Assert.Equal(1, Application.loadedLevel);
			}
		}

		// Scene 5: the tutorial's finished steps 1 to 3 slide in their panel with its text; 4 to 6 move straight on.
		[Fact]
		public void TutorialDaAnimacaoMostraCadaPasso()
		{
			using (var s = new Sessao(5))
			{
				var boca = s.Get<MouthAnimacao>();
				Assert.False(boca.tutorialPanel.activeSelf);
				s.Run("call MouthAnimacao.NextTutorialStep\ncall MouthAnimacao.FinishTutorialStep 1\nwait 1");
				Assert.True(boca.tutorialPanel.activeSelf);
				Assert.Equal(0f, boca.tutorialPanel.transform.localPosition.y, 3);
				Assert.StartsWith("Muito bem. Lembre-se que pode mudar o ângulo de visão a qualquer momento arrastando 2 dedos.", boca.tutorialPanelTxt.text);
				s.Run("call MouthAnimacao.FinishTutorialStep 3");
				Assert.Equal("Muito bem.\n\nVamos aprender agora a controlar a seringa.", boca.tutorialPanelTxt.text);
				s.Run("call MouthAnimacao.FinishTutorialStep 4");
				Assert.Equal(1, boca.currentMission);
			}
		}

		// Where its scoring differs from Mouth's: no aspiration is an error of its own (4), in a vein and on the target
		// too, and every error is recorded as "1"; no bone contact is recorded but fails nothing.
		[Theory]
		[InlineData(true, false, true, false, "0", ",1,1,", 2, "Você injetou anestésico na corrente sanguínea")]
		[InlineData(true, true, false, false, "0", ",1,,", 1, "Você não aspirou antes de injetar")]
		[InlineData(true, true, true, true, "0", ",,1,", 1, "Você aspirou, mas não percebeu o sangue")]
		[InlineData(false, false, false, true, "0", "1,,,1", 2, "Você não acertou o alvo")]
		[InlineData(false, true, false, true, "1", "1,,,", 1, "A agulha não tocou no osso")]
		public void InjetarPontuaCadaErro(bool osso, bool alvo, bool veia, bool aspira, string sucesso, string erros, int total, string aviso)
		{
			using (var s = new Sessao(4))
			{
				var boca = s.Get<MouthAnimacao>();
				s.Run(Jogada(osso, alvo, veia, aspira) + "\nwait 3");
				Assert.Equal((sucesso, erros, total), (boca.strSucess, string.Join(",", boca.strE3, boca.strE4, boca.strE5, boca.strE6), boca.nTotalErrors));
				Assert.Contains(aviso, boca.feedbackStr);
				// The feedback lists the errors on a failure only.
				Assert.Equal((sucesso == "0", sucesso == "0" ? boca.feedbackStr : ""), (boca.feedbackWrongIcon.activeSelf, boca.feedbackTxt.text));
			}
		}

		// Aspirating in a vein shows the blood (one clone per aspiration, paused a second later) and Injetar hides it;
		// leaving the tissue discards the aspiration; after the injection the modes no longer change.
		[Fact]
		public void AspiracaoNaVeiaSangueEModos()
		{
			using (var s = new Sessao(4))
			{
				var boca = s.Get<MouthAnimacao>();
				s.Run(AteAgulha + "call MouthAnimacao.IsInVein true\ncall MouthAnimacao.Aspirar\nwait 0.5");
				var sangue = boca.currentBloodParticle;
				Assert.True(sangue && sangue != boca.bloodParticle2 && sangue.isPlaying);
				Assert.Equal(("1", true), (boca.teveAspiracao, boca.btnAspirar.collider.enabled));
				s.Run("wait 1");
				Assert.True(sangue.isPaused);
				s.Run("call MouthAnimacao.NeedleIsInside false\ncall MouthAnimacao.NeedleIsInside true");
				Assert.False(boca.aspirou);
				s.Run("call MouthAnimacao.Injetar\ncall MouthAnimacao.SelectMode 1");
				Assert.False(sangue.gameObject.activeSelf);
				Assert.Equal(("1", 2), (boca.strE4, boca.currentMode));
			}
		}

		// Mission 3 grades the reference finger where it stands (Start leaves it far behind); depth is refused at
		// mission 5 and with the needle in, angle at mission 5 until the needle is in; PrevMission restores mission 4's
		// controls and then mission 3's prompt; a late finger event doesn't skip a mission.
		[Fact]
		public void MissoesEModosSeguemAsRegras()
		{
			using (var s = new Sessao(4))
			{
				var boca = s.Get<MouthAnimacao>();
				s.Run("call MouthAnimacao.NextMission\ncall MouthAnimacao.NextMission\ncall MouthAnimacao.NextMission\ncall MouthAnimacao.NextMission");
				Assert.Equal(("2", ""), (boca.strE1, boca.strE2));
				Assert.Contains("muito atrás", boca.feedbackStr);
				s.Run("call MouthAnimacao.NextMission\nwait 0.6\ncall MouthAnimacao.SelectMode 0");
				Assert.Equal((4, 0), (boca.currentMission, boca.currentMode));
				s.Run("call MouthAnimacao.NextMission\ncall MouthAnimacao.SelectMode 0\ncall MouthAnimacao.SelectMode 1");
				Assert.Equal(2, boca.currentMode);
				s.Run("call MouthAnimacao.NeedleIsInside true\ncall MouthAnimacao.SelectMode 1\ncall MouthAnimacao.SelectMode 0");
				Assert.Equal(1, boca.currentMode);
				s.Run("call MouthAnimacao.NeedleIsInside false\ncall MouthAnimacao.PrevMission");
				Assert.Equal((4, 1, true, true), (boca.currentMission, boca.currentMode, boca.nextBtn.renderer.enabled, boca.btnControl[0].collider.enabled));
				s.Run("call MouthAnimacao.PrevMission\ncall MouthAnimacao.FinishedReferenceFingerPosition");
				Assert.Equal((3, false), (boca.currentMission, boca.nextBtn.collider.enabled));
				Assert.StartsWith("Toque no ponto de punção", boca.objetivoTxt.text);
			}
		}

		// A two-finger drag turns the camera within its limits, a pinch zooms within 9 to 40 degrees; the tutorial
		// (scene 5) locks both before its first step; after the feedback the orbit widens to 60 degrees.
		[Fact]
		public void CameraGiraEAproximaDentroDosLimites()
		{
			using (var s = new Sessao(4))
			{
				var cam = s.Get<Camera>();
				s.Run("pointer 600 300 down touches 2\nframes 1\npointer 700 350 hold touches 2\nframes 1");
				Angulos(s, 5, 10);
				s.Run("pointer 0 0 hold touches 2\nframes 1");
				Angulos(s, 342, 330);
				s.Run("pointer 0 0 up touches 2\nframes 1\npointer 600 300 down touches 2\nframes 1\npointer 600 300 hold touches 2 spread 300\nframes 1");
				Assert.Equal(30f, cam.fieldOfView, 3);
				s.Run("pointer 600 300 hold touches 2 spread 900\nframes 1");
				Assert.Equal(9f, cam.fieldOfView, 3);
			}
			using (var s = new Sessao(5))
			{
				s.Run("pointer 600 300 down touches 2\nframes 1\npointer 900 400 hold touches 2\nframes 1");
				Angulos(s, 0, 0);
			}
			using (var s = new Sessao(4))
			{
				s.Run(Jogada(true, true, false, true) + "\nwait 4\npointer 600 300 down touches 2\nframes 1\npointer 400 300 hold touches 2\nframes 1");
				Angulos(s, 6.5f, 310);
			}
		}

		// On a computer the wheel zooms, within the same 9 to 40 degrees, and the right button orbits.
		[Fact]
		public void NoComputadorARodaAproxima()
		{
			Environment.SetEnvironmentVariable("DEVICE_TYPE", "Desktop");
			try
			{
				using (var s = new Sessao(4))
				{
					s.Run("scroll 1\nframes 1\nscroll 1\nframes 1");
					Assert.Equal(38f, s.Get<Camera>().fieldOfView);
					s.Run("scroll -1\nframes 1\nscroll -1\nframes 1\nscroll -1\nframes 1");
					Assert.Equal(40f, s.Get<Camera>().fieldOfView);
					s.Run("pointer 600 300 down button 1\nframes 1\npointer 500 350 hold button 1\nframes 1");
					Angulos(s, 5, 350);
				}
			}
			finally { Environment.SetEnvironmentVariable("DEVICE_TYPE", null); }
		}
	}
}
