using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The 3D simulation of scene 1: the runs go from the menu through the player's input, as a user.
	public class SimulacaoTests
	{
		// The procedure started from the main menu, the tutorial switched off there: bought (only a test may call
		// BuyNAI/BuyINF) and requested on the anaesthesia panel, or in university mode (with the web-service
		// stand-in) from the professor's own area, which holds every procedure.
		static Sessao Abrir(string procedimento, bool universidade = false)
		{
			var s = new Sessao(0, servidor: universidade);
			s.Run("set MenuFunctions.showTutorial.isOn false\ncall MenuFunctions.ChangedShowTutorial");
			if (universidade)
				s.Run("call MenuFunctions.GoToUniversityMode\nset MenuFunctions.loginFields[0].text professor@dentalsim.example\nset MenuFunctions.loginFields[1].text prof123\n"
					+ "call MenuFunctions.CheckLoginButtonAction\nframes 4\ncall MyClassListItem#0.ButtonClick\ncall MenuFunctions.ShowMenu " + (procedimento == "NAI" ? 3 : 11));
			else
			{
				var mf = s.Get<MenuFunctions>();
				if (procedimento == "NAI") mf.BuyNAI(true); else mf.BuyINF(true);
				s.Run("call MenuFunctions.StartBtn\ncall MenuFunctions.Request" + procedimento);
			}
			s.Run("call MenuFunctions.StartSimulation");
			return s;
		}

		static string Escolhas(int lado = 0) { return "call MenuFunctions.ChooseSide " + lado + "\nwait 1.1\ncall MenuFunctions.ChooseFinger 0\n"; }

		// One finger dragged down the screen opens the mouth fully (mission 1 -> 2); the finger is raised 0.5 s.
		const string AbrirBoca = "pointer 640 650 down touches 1\nframes 1\npointer 640 50 hold touches 1\nframes 1\npointer 640 50 up touches 1\nwait 0.6\n";

		// Two drags up and right (right side, camera at yaw -30) take the reference finger fully back and down.
		const string Dedo = "pointer 200 150 down touches 1\nframes 1\npointer 520 330 hold touches 1\nframes 1\npointer 840 510 hold touches 1\nframes 1\npointer 840 510 up touches 1\nframes 1\n";

		// A tap at the screen centre: on the gums.
		const string Tocar = "pointer 640 360 down touches 1\nframes 1\npointer 640 360 up touches 1\nframes 1\n";

		// From the side choice to mission 5, the needle at the puncture point (right side, thumb).
		static readonly string AteMissao5 = Escolhas() + AbrirBoca + Dedo + Dedo + "call MenuFunctions.ControlMission 1\n" + Tocar
			+ "call MenuFunctions.ControlMission 1\nwait 0.6\ncall MenuFunctions.ControlMission 1\n";

		const string Dentro = "trigger Collision2 enter Dentro\n";
		const string Osso = "collision Collision2 enter Osso\n";
		const string Aspirar = "call Mouth.Aspirar\nwait 0.5\n";
		const string Ponta = "trigger Collision4_pontaAgulha ";

		static string[] Textos(Mouth m) { return m.feedbackGroup.GetComponentsInChildren<UnityEngine.UI.Text>(true).Select(t => t.text).ToArray(); }

		// Side and finger, the mouth opened, the finger placed, the gums tapped, the syringe adjusted and pushed in,
		// aspirated and injected on target with bone contact: success, no error listed, the play posted (university mode).
		[Fact]
		public void NAI_DoLadoAoFeedbackEnviado()
		{
			using (var s = Abrir("NAI", universidade: true))
			{
				s.Run(Escolhas());
				var m = s.Get<Mouth>();
				Assert.Equal(1, m.currentMission);
				s.Run(AbrirBoca);
				Assert.Equal(2, m.currentMission);
				Assert.Equal(80, m.mouthOpenValue);
				s.Run(Dedo + Dedo + "call MenuFunctions.ControlMission 1");
				Assert.Equal(3, m.currentMission);
				Assert.Equal(0, m.nTotalErrors);
				s.Run(Tocar);
				Assert.Equal("True", s.Run("print MenuFunctions.btnNextMission"));
				s.Run("call MenuFunctions.ControlMission 1\nwait 0.6");
				Assert.Equal(4, m.currentMission);
				Assert.True(Vector3.Distance(m.ponto1.transform.position, m.rArm.transform.position) < 1e-3f);
				Assert.Equal(-5, m.zValue, 3);
				s.Run("call Mouth.SelectMode 0");
				Assert.Equal(0, m.currentMode);
				s.Run("tap BtnControl#1");
				Assert.Equal(1, m.currentMode);
				s.Run("call MenuFunctions.ControlMission 1");
				Assert.Equal(5, m.currentMission);
				Assert.Equal(2, m.currentMode);
				Assert.False(m.btnAspirarNewUI.gameObject.activeInHierarchy);
				s.Run(Dentro);
				Assert.True(m.btnAspirarNewUI.gameObject.activeInHierarchy && m.btnInjetarNewUI.gameObject.activeInHierarchy);
				// The EZ GUI buttons act once: a second touch on inject finds its collider off.
				s.Run(Ponta + "enter Alvo\n" + Osso + "tap BtnInjetar#BtnAspirar\nwait 0.5\ntap BtnInjetar#BtnInjetar\ntap BtnInjetar#BtnInjetar\nwait 2");
				Assert.False(m.feedbackWrongPanel.activeSelf);
				s.Run("wait 0.6");
				Assert.True(m.feedbackCorrectIcon.activeInHierarchy);
				Assert.False(m.feedbackWrongIcon.activeSelf);
				Assert.Empty(Textos(m));
				// The feedback fades the soft tissue through the slider's event.
				Assert.Equal(0.337f, m.mouth.renderer.material.color.a, 3);
				var jogada = WebService.ServicoWeb.Dados.Jogadas.Single();
				Assert.Equal(new[] { "NAI", "", "0", "0", "0", "1", "0", "", "0" },
					new[] { "procedure", "option", "side", "finger", "aspiracao", "sucess", "totalErrors", "e6", "isStudy" }.Select(c => jogada[c]));
			}
		}

		// Injetar's NAI rules after the needle is inside: what each contact and aspiration leads to.
		[Theory]
		// In the vein without aspirating: the intravascular injection, error 5.
		[InlineData(Ponta + "enter Veia\n" + Osso, false, 5, "1", "hit the blood vessel")]
		// In the vein after a positive aspiration, the needle not moved: error 5 as well.
		[InlineData(Ponta + "enter Veia\n" + Osso + Aspirar, false, 5, "1", "intravascular injection")]
		// On target, no aspiration: failure, though no error is recorded.
		[InlineData(Ponta + "enter Alvo\n" + Osso, false, 0, null, "You did not aspirate prior to the injection of the anesthetic solution")]
		// Positive aspiration, then out of the vein onto the target without aspirating again: error 4.
		[InlineData(Ponta + "enter Veia\n" + Osso + Aspirar + Ponta + "exit Veia\n" + Ponta + "enter Alvo\n", false, 4, "asp positiva mas nao aspirou depois", "You got a positive aspiration and changed the position")]
		// Aspirated, bone met, target missed: error 6.
		[InlineData(Osso + Aspirar, false, 6, "nao acertou", "You didn’t hit the target")]
		// Target hit and aspirated, no bone contact: error 3 listed, yet a success.
		[InlineData(Ponta + "enter Alvo\n" + Aspirar, true, 3, "1", "The needle did not find bone resistance.")]
		public void NAI_RegrasDaInjecao(string contatos, bool sucesso, int erro, string valor, string texto)
		{
			using (var s = Abrir("NAI"))
			{
				s.Run(AteMissao5 + Dentro + contatos + "call Mouth.Injetar\nwait 2.6");
				var m = s.Get<Mouth>();
				Assert.Equal(sucesso, m.sucess);
				Assert.Equal(sucesso ? "1" : "0", m.strSucess);
				Assert.Equal(sucesso, m.feedbackCorrectIcon.activeInHierarchy);
				Assert.Equal(!sucesso, m.feedbackWrongIcon.activeInHierarchy);
				var erros = new[] { m.strE1, m.strE2, m.strE3, m.strE4, m.strE5, m.strE6 };
				Assert.Equal(erro == 0 ? 0 : 1, m.nTotalErrors);
				Assert.Equal(Enumerable.Range(1, 6).Select(i => i == erro ? valor : ""), erros);
				Assert.Contains(Textos(m), t => t.Contains(texto));
				Assert.Equal(contatos.Contains("Aspirar") && contatos.Contains("Veia") ? "1" : "0", m.teveAspiracao);
			}
		}

		// A tooth chosen, the gums tapped, the syringe placed and adjusted; where the tip ends decides the result.
		[Theory]
		[InlineData("enter Alvo", true, "")]
		[InlineData("enter AlvoErrado1", false, "distalmente")]
		[InlineData("enter AlvoErrado2", false, "mesialmente")]
		[InlineData("enter AlvoErrado3", false, "coronariamente")]
		// A wrong zone entered and left again: the target missed.
		[InlineData("enter AlvoErrado1\n" + Ponta + "exit AlvoErrado1", false, "nao acertou")]
		public void INF_DenteEscolhidoAteOFeedback(string ponta, bool sucesso, string erro)
		{
			using (var s = Abrir("INF"))
			{
				var m = s.Get<Mouth>();
				s.Run("call MenuFunctions.ChooseTooth 16\nwait 1.1\n" + Tocar);
				Assert.Equal(0, m.currentMission);
				Assert.True(m.ponto1.activeSelf);
				s.Run("call MenuFunctions.ControlMission 1\nwait 0.6");
				Assert.Equal(1, m.currentMission);
				Assert.True(Vector3.Distance(m.ponto1.transform.position, m.rArm.transform.position) < 1e-3f);
				s.Run("call MenuFunctions.ControlMission 1\n" + Dentro + Ponta + ponta + "\ncall Mouth.Injetar\nwait 2.6");
				Assert.Equal(2, m.currentMission);
				Assert.Equal(sucesso, m.sucess);
				Assert.Equal(sucesso ? "1" : "0", m.strSucess);
				Assert.Equal(sucesso, m.feedbackCorrectIcon.activeInHierarchy);
				Assert.Equal(erro, m.strE6);
				Assert.Equal(sucesso ? 0 : 1, Textos(m).Length);
			}
		}

		// CheckDedoReferenciaPosition, on leaving mission 2: the side's finger too little back (local y below 0.45:
		// "1" from 0, "2" below) or too high (z above 0.1: "1", above 0.5: "2").
		[Theory]
		[InlineData(0, 0.45f, 0.1f, "", "")]
		[InlineData(0, 0.44f, 0.11f, "1", "1")]
		[InlineData(1, -0.01f, 0.51f, "2", "2")]
		public void DedoDeReferencia_Limiares(int lado, float y, float z, string e1, string e2)
		{
			using (var s = Abrir("NAI"))
			{
				s.Run(Escolhas(lado) + AbrirBoca);
				var m = s.Get<Mouth>();
				s.Run(FormattableString.Invariant($"set Mouth.{(lado == 0 ? "leftFinger" : "leftFinger2")}.transform.localPosition 0,{y},{z}\ncall MenuFunctions.ControlMission 1"));
				Assert.Equal(3, m.currentMission);
				Assert.Equal(e1, m.strE1);
				Assert.Equal(e2, m.strE2);
				Assert.Equal(e1 == "" ? 0 : 2, m.nTotalErrors);
			}
		}

		// Keys for the mission steps, the quit dialog, the mission arrows, modes by key, the syringe reset by key
		// and button, aspirate and inject by key, and the reload on quitting.
		[Fact]
		public void EmJogo_SairSetasTeclasEReinicio()
		{
			using (var s = Abrir("NAI"))
			{
				var m = s.Get<Mouth>();
				var mf = s.Get<MenuFunctions>();
				s.Run(Escolhas() + AbrirBoca + "key Space\nframes 1\n" + Tocar + "key Space\nwait 0.6");
				Assert.Equal(4, m.currentMission);

				s.Run("call MenuFunctions.Quit");
				Assert.True(mf.pnlQuit.activeSelf && mf.gamePaused);
				Assert.False(mf.pnlMission.activeSelf || m.pnlControls.activeSelf);
				s.Run("call MenuFunctions.QuitNo");
				Assert.False(mf.pnlQuit.activeSelf || mf.gamePaused);
				Assert.True(mf.pnlMission.activeSelf && m.pnlControls.activeSelf);

				s.Run("call MenuFunctions.ControlMission 0");
				Assert.Equal(3, m.currentMission);
				// Back at mission 3 the next arrow shows again once the gums are tapped (the syringe risen out of the way).
				s.Run("wait 0.6\n" + Tocar + "call MenuFunctions.ControlMission 1\nwait 0.6");
				Assert.Equal(4, m.currentMission);

				foreach (var (tecla, modo) in new[] { ("Alpha3", 0), ("Alpha2", 1), ("Alpha1", 2) })
				{
					s.Run("key " + tecla + "\nframes 1");
					Assert.Equal(modo, m.currentMode);
				}

				// Mode 0: a drag moves the syringe across the view; R, then the reset button, tween it back to the stored pose.
				const string Arrastar = "key Alpha3\nframes 1\npointer 600 300 down touches 1\nframes 1\npointer 700 350 hold touches 1\nframes 1\npointer 800 400 hold touches 1\nframes 1\npointer 800 400 up touches 1\nframes 1\n";
				foreach (var reiniciar in new[] { "key R", "tap BtnMenu#restartSyringe" })
				{
					s.Run(Arrastar);
					Assert.True(Vector3.Distance(m.ponto1.transform.position, m.rArm.transform.position) > 0.05f);
					s.Run(reiniciar + "\nwait 0.6");
					Assert.True(Vector3.Distance(m.pos3, m.rArm.transform.localPosition) < 1e-3f);
					Assert.True(Vector3.Distance(m.ponto1.transform.position, m.rArm.transform.position) < 1e-3f);
				}

				s.Run("key Space\nframes 1\nkey A\nframes 1");
				Assert.Equal(5, m.currentMission);
				Assert.True(m.aspirou);
				s.Run("key I\nwait 2.6");
				Assert.True(m.gameOver && m.feedbackWrongPanel.activeSelf);

				s.Run("call MenuFunctions.Quit\ncall MenuFunctions.QuitYes\nframes 2");
				var nova = s.Get<Mouth>();
				Assert.NotSame(m, nova);
				Assert.Equal(-1, nova.currentMission);
				Assert.Equal(1, Application.loadedLevel);
			}
		}
	}
}
