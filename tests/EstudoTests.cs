using System;
using System.Text;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class EstudoTests
	{
		// A drag of `passos` frames, `dx`/`dy` pixels a frame, from (x, y): with two fingers, one finger, or the right button.
		static string Arrasto(float x, float y, float dx, float dy, int passos, string dedos = "touches 2")
		{
			var sb = new StringBuilder($"pointer {x} {y} hold\nframes 1\npointer {x} {y} down {dedos}\nframes 1\n");
			for (int i = 1; i <= passos; i++) sb.Append($"pointer {x + dx * i} {y + dy * i} hold {dedos}\nframes 1\n");
			return sb.Append($"pointer {x + dx * passos} {y + dy * passos} up {dedos}\nframes 2\n").ToString();
		}

		// A pinch: two fingers landing `de` pixels apart, then standing `para` pixels apart.
		static string Pinca(float de, float para)
		{
			return $"pointer 400 360 down touches 2 spread {de}\nframes 1\npointer 400 360 hold touches 2 spread {para}\nframes 1\npointer 400 360 up touches 2 spread {para}\nframes 2\n";
		}

		// The NAI simulation, bought (only a test may buy) and requested on the anaesthesia panel; the tutorial on.
		static void Simulacao(Sessao s)
		{
			s.Get<MenuFunctions>().BuyNAI(true);
			s.Run("call MenuFunctions.StartBtn\nframes 30\ncall MenuFunctions.RequestNAI\nwait 1.2\ncall MenuFunctions.StartSimulation\nwait 1.2");
		}

		static string Rolagem(int vezes, int delta)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < vezes; i++) sb.Append($"scroll {delta}\nframes 1\n");
			return sb.ToString();
		}

		// A practice NAI play (university mode) shows the transparency panel; the slider makes the soft tissue
		// opaque, see-through and hidden (the bone's slider shows in view mode only: tested there); while the slider
		// is held a drag opens nothing; the aspiration trigger opens its panel; the play is posted as a practice one.
		[Fact]
		public void PraticaComTransparencia()
		{
			using (var s = new Sessao(0, servidor: true))
			{
				// The professor's own area holds every procedure; the practice is on the NAI's study menu.
				s.Run("call MenuFunctions.GoToUniversityMode\nset MenuFunctions.showTutorial.isOn false\ncall MenuFunctions.ChangedShowTutorial\n"
					+ "set MenuFunctions.loginFields[0].text professor@dentalsim.example\nset MenuFunctions.loginFields[1].text prof123\ncall MenuFunctions.CheckLoginButtonAction\nframes 4\n"
					+ "call MyClassListItem#0.ButtonClick\ncall MenuFunctions.ShowMenu 3\nwait 1.2\ncall MenuFunctions.ShowMenuEstudo\ncall MenuFunctions.StartStudy\nwait 1.2\n"
					+ "call MenuFunctions.ChooseSide 0\nwait 1.2\ncall MenuFunctions.ChooseFinger 0\nframes 2");
				var m = s.Get<Mouth>();
				Assert.True(m.isStudy);
				Assert.True(m.pnlTransparency.activeInHierarchy);
				Assert.Equal(-140, s.Get<MenuFunctions>().transparencySlider.anchoredPosition.y);

				var pele = m.mouth.renderer;
				s.Run("set Mouth.transparencySlider.value 1\ncall Mouth.SetTransparency");
				Assert.Same(m.materials[0], pele.material);
				Assert.Same(m.materialsGums[0], m.mouthBack.material);
				s.Run("set Mouth.transparencySlider.value 0.5\ncall Mouth.SetTransparency");
				Assert.Same(m.materials[1], pele.material);
				Assert.Equal(0.5f, pele.material.color.a);
				Assert.Equal(0.5f, m.mouthBack.material.color.a);
				s.Run("set Mouth.transparencySlider.value 0\ncall Mouth.SetTransparency");
				Assert.False(m.mouth.gameObject.activeSelf);
				Assert.False(m.mouthBack.gameObject.activeSelf);
				s.Run("set Mouth.transparencySlider.value 0.25\ncall Mouth.SetTransparency");
				Assert.True(m.mouth.gameObject.activeSelf);
				Assert.Equal(0.25f, pele.material.color.a);

				// The tongue fades in view mode only.
				Assert.Same(m.materialsTongue[0], m.tongue.material);

				s.Run("call Mouth.TransparencyMouseDown\n" + Arrasto(640, 700, 0, -100, 3, "touches 1"));
				Assert.Equal(0, m.mouthOpenValue);
				s.Run("call Mouth.TransparencyMouseUp\n" + Arrasto(640, 700, 0, -100, 3, "touches 1"));
				Assert.True(m.mouthOpenValue > 40);

				Assert.False(m.pnlAspiracao.activeSelf);
				s.Run("tap AspirationInfoTrigger");
				Assert.True(m.pnlAspiracao.activeSelf);

				s.Run("key I\nframes 2");
				var jogada = System.Linq.Enumerable.Single(WebService.ServicoWeb.Dados.Jogadas);
				Assert.Equal("NAI", jogada["procedure"]);
				Assert.Equal("1", jogada["isStudy"]);
			}
		}

		// The whole tutorial from StartSimulation: nothing moves before the first step; each step finishes on its own
		// input only (a right-button drag of half the screen, a zoom, a one-finger drag opening the mouth fully) and shows the next text;
		// the syringe steps count only a drag in the mode they teach; the reset ends it with ConfigCameraClamp's
		// limits, then the OK turns the tutorial off and the side choice follows.
		[Fact]
		public void TutorialCompleto()
		{
			using (var s = new Sessao(0, "en_US.UTF-8"))
			{
				var m = s.Get<Mouth>();
				var mf = s.Get<MenuFunctions>();
				var pivo = s.Get<RotateCamera>();
				Simulacao(s);
				Assert.True(m.isTutorial);
				Assert.True(m.tutorialPanel.activeSelf);
				Assert.StartsWith("Welcome!", m.tutorialPanelTxt.text);
				s.Run(Arrasto(640, 360, 20, 20, 5) + Pinca(100, 300));
				Assert.Equal(Vector3.zero, pivo.transform.localEulerAngles);
				Assert.Equal(40, pivo.cam.fieldOfView, 3);

				s.Run("call MenuFunctions.BtnTutorialOK\nframes 1");
				Assert.Equal(0, m.currentMission);
				Assert.False(m.tutorialPanel.activeSelf);
				Assert.Equal("Drag two fingers on the screen to change the camera angle.", mf.objetivoTxt.text);
				s.Run(Arrasto(640, 360, 40, 0, 20, "touches 1") + Arrasto(640, 360, 40, 0, 10, "button 1"));
				Assert.False(m.tutorialPanel.activeSelf);
				s.Run(Arrasto(640, 360, 40, 0, 7, "button 1"));
				Assert.True(m.tutorialPanel.activeSelf);
				Assert.StartsWith("Very well! Remember that you can change the angle", m.tutorialPanelTxt.text);

				s.Run("call MenuFunctions.BtnTutorialOK\nframes 1\n" + Arrasto(640, 360, -40, 0, 20, "button 1") + Arrasto(640, 360, 20, 0, 10));
				Assert.False(m.tutorialPanel.activeSelf);
				s.Run(Pinca(100, 1100) + Pinca(1100, 100));
				Assert.True(m.tutorialPanel.activeSelf);
				Assert.StartsWith("Very well! Remember that you can pinch to zoom", m.tutorialPanelTxt.text);

				s.Run("call MenuFunctions.BtnTutorialOK\nwait 1.1\n" + Arrasto(640, 100, 0, 60, 10) + Arrasto(640, 700, 0, -60, 5, "touches 1"));
				Assert.Equal(40, pivo.cam.fieldOfView, 3);
				Assert.False(m.tutorialPanel.activeSelf);
				Assert.True(m.mouthOpenValue < 80);
				s.Run(Arrasto(640, 700, 0, -60, 5, "touches 1"));
				Assert.Equal(80, m.mouthOpenValue);
				Assert.Equal("Very well!\n\nLet's see how to control the serynge.", m.tutorialPanelTxt.text);

				// Depth (mode 2), angle (mode 1), position (mode 0): a drag in the mode left from before counts nothing.
				string[] passos = { "depth", "angle", "position" };
				for (int i = 0; i < 3; i++)
				{
					s.Run("call MenuFunctions.BtnTutorialOK\nwait 0.6\n" + Arrasto(640, 200, 10, 60, 7, "touches 1"));
					Assert.Equal(3 + i, m.currentMission);
					Assert.Contains(passos[i], mf.objetivoTxt.text);
					Assert.False(m.tutorialPanel.activeSelf);
					s.Run($"tap BtnControl#{2 - i}\nframes 1\n" + Arrasto(640, 200, 10, 60, 7, "touches 1"));
					Assert.True(m.tutorialPanel.activeSelf);
					Assert.Equal("Very well!", m.tutorialPanelTxt.text);
				}

				s.Run("call MenuFunctions.BtnTutorialOK\nframes 1");
				Assert.Contains("reset", mf.objetivoTxt.text);
				Assert.Equal(336, pivo.limitYmin);
				s.Run("tap BtnMenu#restartSyringe\nframes 1");
				Assert.Equal("End of tutorial.", mf.objetivoTxt.text);
				Assert.False(m.isTutorial);
				s.Run("wait 1.1");
				Assert.Equal(new float[] { 360, 50, 9, 40 }, new[] { pivo.limitYmin, pivo.limitYmax, pivo.limitZoomMin, pivo.limitZoomMax });
				Assert.Equal(25, pivo.cam.fieldOfView, 3);
				Assert.True(m.tutorialPanel.activeSelf);
				Assert.Equal("Very good!\n\nYou are ready to start the simulation!", m.tutorialPanelTxt.text);

				s.Run("call MenuFunctions.BtnTutorialOK\nframes 2");
				Assert.Equal(0, PlayerPrefs.GetInt("showTutorial"));
				Assert.False(mf.showTutorial.isOn);
				Assert.Equal(7, mf.currentMenu);
				Assert.True(mf.pnlSide.activeInHierarchy);
			}
		}

		// In view mode a pin shows its name in the saved language, the study panel and the line, whose first
		// point follows the pin as the camera turns; a one-finger tap off the pins hides them, a two-finger one
		// does not; the bone's transparency slider.
		[Fact]
		public void ModoVisualizacaoMostraOPinoEscolhido()
		{
			using (var s = new Sessao(0, "es_ES.UTF-8"))
			{
				s.Run("call MenuFunctions.StartBtn\nframes 30\ncall MenuFunctions.ShowMenu 13\nwait 1.2\ncall MenuFunctions.GoToViewMode\nwait 1.2");
				var vmm = s.Get<ViewModeManager>();
				var pino = s.Get<Pin>("PinoForameMandibular");
				s.Run("tap Pin#PinoForameMandibular\nframes 1");
				Assert.Equal("Agujero mandibular", vmm.studyTxt.text);
				Assert.True(vmm.studyPanel.gameObject.activeSelf);
				Assert.True(vmm.lineStudy.gameObject.activeSelf);
				var ponto = vmm.orthoCam.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(pino.pivot.position));
				Assert.Equal(ponto, vmm.lineStudy.positions[0]);
				Assert.Equal(new Vector3(2000, -5.526f, 68), vmm.lineStudy.positions[1]);

				s.Run(Arrasto(640, 360, 20, 0, 5));
				Assert.NotEqual(ponto, vmm.lineStudy.positions[0]);
				Assert.Equal(vmm.orthoCam.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(pino.pivot.position)), vmm.lineStudy.positions[0]);

				s.Run("pointer 100 100 down touches 2\ntap Pin#ForaDosPinos\npointer 100 100 up touches 2\nframes 1");
				Assert.Same(pino, vmm.selectedPin);
				s.Run("pointer 100 100 down touches 1\ntap Pin#ForaDosPinos\npointer 100 100 up touches 1\nframes 1");
				Assert.Null(vmm.selectedPin);
				Assert.Equal("", vmm.studyTxt.text);
				Assert.False(vmm.studyPanel.gameObject.activeSelf);
				Assert.False(vmm.lineStudy.gameObject.activeSelf);

				// Another pin shows its own name. (View mode has no Back: Quit reloads the scene, so no user meets the pins outside VIEW.)
				s.Run("tap Pin#PinoLingula\nframes 1");
				Assert.Equal("Língula", vmm.studyTxt.text);
				Assert.True(vmm.studyPanel.gameObject.activeSelf);
				// On a desktop a mouse click off the pins, with no touch, hides them too.
				Environment.SetEnvironmentVariable("DEVICE_TYPE", "Desktop");
				try { s.Run("pointer 100 100 down\ntap Pin#ForaDosPinos\npointer 100 100 up\nframes 1"); }
				finally { Environment.SetEnvironmentVariable("DEVICE_TYPE", null); }
				Assert.Null(vmm.selectedPin);
				s.Run("tap Pin#PinoLingula\nframes 1");

				// The bone slider shows in view mode only: the bone opaque, see-through, hidden and back.
				var m = s.Get<Mouth>();
				var osso = m.bones;
				s.Run("set Mouth.transparencyBoneSlider.value 1\ncall Mouth.SetTransparencyBone");
				Assert.Same(m.materialsBone[0], osso[1].renderer.material);
				s.Run("set Mouth.transparencyBoneSlider.value 0.5\ncall Mouth.SetTransparencyBone");
				Assert.Same(m.materialsBone[1], osso[0].renderer.material);
				Assert.Equal(0.5f, osso[1].renderer.material.color.a);
				s.Run("set Mouth.transparencyBoneSlider.value 0.01\ncall Mouth.SetTransparencyBone");
				Assert.False(osso[0].activeSelf);
				Assert.False(osso[1].renderer.enabled);
				s.Run("set Mouth.transparencyBoneSlider.value 0.3\ncall Mouth.SetTransparencyBone");
				Assert.True(osso[0].activeSelf);
				Assert.True(osso[1].renderer.enabled);
			}
		}

		// Two fingers turn the camera pivot and a pinch zooms, each held within the limits RestoreCameraClamp
		// sets, then within ConfigCameraClamp's; on a desktop the right button turns and the wheel zooms, a degree a notch.
		[Fact]
		public void OrbitaEZoomFicamNosLimites()
		{
			using (var s = new Sessao(0))
			{
				s.Run("frames 2\ncall MenuFunctions.StartBtn\nwait 1.2");
				var pivo = s.Get<RotateCamera>();
				var cam = pivo.cam;
				Assert.Equal(58, pivo.limitZoomMax);
				Assert.Equal(40, cam.fieldOfView, 3);

				s.Run(Arrasto(640, 360, 20, 0, 10));
				Assert.Equal(20, pivo.transform.localEulerAngles.y, 2);
				s.Run(Arrasto(640, 360, 20, 0, 10));
				Assert.Equal(30, pivo.transform.localEulerAngles.y, 2);
				s.Run(Arrasto(640, 360, -40, 0, 20));
				Assert.Equal(330, pivo.transform.localEulerAngles.y, 2);
				s.Run(Arrasto(640, 100, 0, 30, 20));
				Assert.Equal(40, pivo.transform.localEulerAngles.x, 2);
				s.Run(Arrasto(640, 700, 0, -30, 30));
				Assert.Equal(336, pivo.transform.localEulerAngles.x, 2);

				s.Run(Pinca(100, 300));
				Assert.Equal(30, cam.fieldOfView, 3);
				s.Run(Pinca(100, 900));
				Assert.Equal(9, cam.fieldOfView, 3);
				s.Run(Pinca(900, 100));
				Assert.Equal(49, cam.fieldOfView, 3);
				s.Run(Pinca(900, 0));
				Assert.Equal(58, cam.fieldOfView, 3);

				// View mode's way in turns the camera back, then ConfigCameraClamp narrows the zoom to 40 and the tilt to 0..50.
				s.Run("call MenuFunctions.ShowMenu 13\nwait 1.2");
				Assert.Equal(40, pivo.limitZoomMax);
				s.Run(Pinca(900, 0));
				Assert.Equal(40, cam.fieldOfView, 3);
				s.Run(Arrasto(640, 100, 0, 40, 20));
				Assert.Equal(50, pivo.transform.localEulerAngles.x, 2);
				s.Run(Arrasto(640, 700, 0, -40, 20));
				Assert.Equal(0, pivo.transform.localEulerAngles.x, 2);

				Environment.SetEnvironmentVariable("DEVICE_TYPE", "Desktop");
				try
				{
					s.Run(Rolagem(5, 1));
					Assert.Equal(35, cam.fieldOfView, 3);
					s.Run(Rolagem(30, 1));
					Assert.Equal(9, cam.fieldOfView, 3);
					s.Run(Rolagem(40, -1));
					Assert.Equal(40, cam.fieldOfView, 3);
					s.Run(Arrasto(640, 360, 20, 0, 10, "button 1"));
					Assert.Equal(20, pivo.transform.localEulerAngles.y, 2);
					// Two fingers do nothing on a desktop.
					s.Run(Arrasto(640, 360, 20, 0, 5) + Pinca(100, 300));
					Assert.Equal(20, pivo.transform.localEulerAngles.y, 2);
					Assert.Equal(40, cam.fieldOfView, 3);
				}
				finally { Environment.SetEnvironmentVariable("DEVICE_TYPE", null); }
			}
		}
	}
}
