using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The menus of scene 1, opened from the splash as the built game starts.
	public class MenusTests
	{
		static MenuFunctions MF(Sessao s) { return s.Get<MenuFunctions>(); }
		static bool Ativo(GameObject go) { return go.activeInHierarchy; }

		// A log-in in university mode as a user makes it: the stand-in's professor account typed, then Log in.
		static void Entrar(Sessao s)
		{
			s.Run("set MenuFunctions.loginFields[0].text \"professor@dentalsim.example\"\nset MenuFunctions.loginFields[1].text prof123\ncall MenuFunctions.CheckLoginButtonAction\nframes 4");
		}

		// StartBtn blurs and darkens the scene and opens the procedures; NAI gives its panel and titles;
		// the main menu takes the blur away again; About and its Back.
		[Fact]
		public void NavegacaoAbrePaineisComTitulosEBlur()
		{
			using (var s = new Sessao(0))
			{
				var mf = MF(s);
				// As a user would: after the start-up's tweens have run.
				s.Run("wait 0.5\ncall MenuFunctions.StartBtn\nwait 0.5");
				Assert.Equal(2, mf.currentMenu);
				Assert.True(Ativo(mf.pnlAnesthesia) && Ativo(mf.btnBack) && !Ativo(mf.pnlMainMenu));
				Assert.Equal("Choose a dental procedure", mf.txtSubtitle.text);
				Assert.Equal(6f, mf.cameraBlur.blurSize, 3);
				Assert.Equal(0.22f, mf.alphaBG.color.a, 3);
				Assert.True(mf.cameraBlur.enabled);

				mf.BuyNAI(true);
				s.Run("call MenuFunctions.RequestNAI");
				Assert.True(Ativo(mf.pnlPrincipal) && !Ativo(mf.pnlAnesthesia));
				Assert.Equal("Anesthesia", mf.titleTxt.text);
				Assert.Equal("Inferior Alveolar Nerve Block", mf.txtSubtitle.text);
				Assert.Equal("NAI", mf.pacienteVirtual.currentProcedure);

				s.Run("call MenuFunctions.Back\ncall MenuFunctions.Back\nwait 0.5");
				Assert.True(Ativo(mf.pnlMainMenu) && Ativo(mf.btnStart) && !Ativo(mf.btnBack) && !Ativo(mf.loginPanel));
				Assert.Equal(0f, mf.cameraBlur.blurSize, 3);
				Assert.Equal(0f, mf.alphaBG.color.a, 3);
				Assert.False(mf.cameraBlur.enabled);

				s.Run("call MenuFunctions.ShowAboutPanel");
				Assert.True(Ativo(mf.pnlSobre) && !Ativo(mf.pnlMainMenu));
				s.Run("call MenuFunctions.ShowMenu -1");
				Assert.False(Ativo(mf.pnlSobre));
			}
		}

		// Back from each menu, with the branches on procedure, practice, AR and university mode.
		[Fact]
		public void VoltarSegueOMapaDosMenus()
		{
			using (var s = new Sessao(0, servidor: true))
			{
				var mf = MF(s);
				// From the main menu, the buttons that open the menus (MenuFunctions', or a class's), then Back.
				int Volta(string botoes)
				{
					for (int i = 0; i < 6 && mf.currentMenu != -1; i++) s.Run("call MenuFunctions.Back");
					foreach (var b in botoes.Split(',')) s.Run("call " + (b.Contains('.') ? b : "MenuFunctions." + b));
					s.Run("call MenuFunctions.Back\nframes 1");
					return mf.currentMenu;
				}
				mf.BuyNAI(true);
				mf.BuyINF(true);
				s.Run("set MenuFunctions.showTutorial.isOn false\ncall MenuFunctions.ChangedShowTutorial");
				Assert.Equal(-1, Volta("StartBtn"));
				Assert.Equal(2, Volta("StartBtn,RequestNAI"));
				Assert.Equal(3, Volta("StartBtn,RequestNAI,ShowMenuEstudo"));
				Assert.Equal(11, Volta("StartBtn,RequestINF,ShowMenuEstudo"));
				Assert.Equal(3, Volta("StartBtn,RequestNAI,ShowMenu 6"));
				Assert.Equal(11, Volta("StartBtn,RequestINF,ShowMenu 6"));
				Assert.Equal(13, Volta("StartBtn,ShowMenu 13,ShowMenu 6"));
				Assert.Equal(3, Volta("StartBtn,RequestNAI,StartSimulation"));
				Assert.Equal(7, Volta("StartBtn,RequestNAI,StartSimulation,ChooseSide 0"));
				Assert.Equal(2, Volta("StartBtn,RequestINF"));
				Assert.Equal(11, Volta("StartBtn,RequestINF,StartSimulation"));
				Assert.Equal(2, Volta("StartBtn,ShowMenu 13"));
				// Practice: side and tooth go back to the study menu.
				Assert.Equal(4, Volta("StartBtn,RequestNAI,ShowMenuEstudo,StartStudy"));
				Assert.Equal(4, Volta("StartBtn,RequestINF,ShowMenuEstudo,StartStudy"));
				// INF in AR asks for the tooth, which goes back to AR.
				Assert.Equal(6, Volta("StartBtn,RequestINF,ShowMenu 6,LoadAR"));
				Assert.Equal("Augmented Reality", mf.titleTxt.text);
				s.Run("call MenuFunctions.Back\ncall MenuFunctions.Back\ncall MenuFunctions.Back\ncall MenuFunctions.GoToUniversityMode");
				Entrar(s);
				Assert.Equal(-1, Volta("StartBtn"));
				Assert.Equal(14, Volta("StartBtn,MyClassListItem#0.ButtonClick"));
				Assert.Equal(15, Volta("StartBtn,MyClassListItem#0.ButtonClick,ShowMenu 3"));
				Assert.Equal(15, Volta("StartBtn,MyClassListItem#0.ButtonClick,ShowMenu 11"));
				Assert.Equal(15, Volta("StartBtn,MyClassListItem#0.ButtonClick,ShowMenu 13"));
			}
		}

		// The remember-me fields and the tutorial toggle are read at start; the toggle is saved.
		[Fact]
		public void InicioLeLembrarMeETutorial()
		{
			using (var s = new Sessao(0, servidor: true))
			{
				var mf = MF(s);
				Assert.True(mf.showTutorial.isOn && mf.loginRemeberMe.isOn);
				Assert.Equal("", mf.loginFields[0].text);
				s.Run("set MenuFunctions.showTutorial.isOn false\ncall MenuFunctions.ChangedShowTutorial");
				Assert.Equal(0, PlayerPrefs.GetInt("showTutorial"));
				// A log-in with "remember me" on keeps the e-mail, not the password; the restart's splash ends the session.
				s.Run("call MenuFunctions.GoToUniversityMode");
				Entrar(s);
				s.Reiniciar();
				mf = MF(s);
				Assert.False(mf.showTutorial.isOn);
				Assert.Equal("professor@dentalsim.example", mf.loginFields[0].text);
				Assert.Equal("", mf.loginFields[1].text);
				s.Run("set MenuFunctions.loginRemeberMe.isOn false");
				Entrar(s);
				s.Reiniciar();
				Assert.False(MF(s).loginRemeberMe.isOn);
				Assert.Equal("", MF(s).loginFields[0].text);
			}
		}

		// Spanish is saved, the scene reloads (the Manager kept), labels and titles come back in Spanish; the same language does nothing.
		[Fact]
		public void LinguaEscolhidaRecarregaOsRotulos()
		{
			using (var s = new Sessao(0))
			{
				Assert.Equal("About", s.Run("print ChangeLanguage#Rotulo_About.txt.text"));
				var antes = MF(s);
				s.Run("call MenuFunctions.SelectLanguage 2\nframes 3");
				Assert.Equal(2, PlayerPrefs.GetInt("lang"));
				var mf = MF(s);
				Assert.NotSame(antes, mf);
				// The Manager outlives the reload, one only.
				Assert.Same(antes.manager, Assert.Single(GameObject.FindGameObjectsWithTag("Manager")).GetComponent<Manager>());
				Assert.Same(antes.manager, mf.manager);
				Assert.Equal("Acerca de", s.Run("print ChangeLanguage#Rotulo_About.txt.text"));
				Assert.Equal("Ayuda", s.Run("print ChangeLanguageSpriteText#Rotulo_Help.txt.text"));
				Assert.Equal("titulo_es", s.Run("print ChangeTextureLang.renderer.material.mainTexture.name"));
				Assert.Equal("Prueba gratis (2)", mf.lbBtnTryForFree[2].text);
				Assert.Same(mf.langSelectedTextures[2], mf.langButtons[2].sprite);
				s.Run("call MenuFunctions.SelectLanguage 2\nframes 3");
				Assert.Same(mf, MF(s));
				Assert.False(Ativo(mf.loadingTxt));

				mf.BuyNAI(true);
				s.Run("call MenuFunctions.StartBtn\ncall MenuFunctions.RequestNAI\ncall MenuFunctions.ShowMenu 6\nframes 1");
				Assert.Equal("Realidad Aumentada", mf.titleTxt.text);
				Assert.Equal("Gafas de RV", s.Run("print UpdateTextVRGlasses.txt.text"));
			}
		}

		// University mode recolours the bars, retitles, and asks for a login while nobody is logged in.
		[Fact]
		public void ModoUniversidadeLigaEDesliga()
		{
			using (var s = new Sessao(0, servidor: true))
			{
				var mf = MF(s);
				s.Run("call MenuFunctions.GoToUniversityMode");
				Assert.Equal(1, PlayerPrefs.GetInt("UniversityMode"));
				Assert.True(mf.barObj.color == mf.barUniversityColor && mf.imgsIcon[0].color == mf.barUniversityColor);
				Assert.Same(mf.imgsToBeChanged_university[0], mf.imgsToBeChanged[0].sprite);
				Assert.Equal("Dental Simulator University", mf.titleTxt.text);
				Assert.True(Ativo(mf.loginPanel) && !Ativo(mf.btnStart) && Ativo(mf.btnGoToNormalMode) && !Ativo(mf.btnGoToUniversityMode));
				s.Run("call MenuFunctions.GoToNormalMode");
				Assert.Equal(0, PlayerPrefs.GetInt("UniversityMode"));
				Assert.True(mf.barObj.color == mf.barNormalColor && mf.imgsIcon[0].color == mf.barNormalColor);
				Assert.Equal("Dental Simulator", mf.titleTxt.text);
				Assert.True(!Ativo(mf.loginPanel) && Ativo(mf.btnStart) && Ativo(mf.btnGoToUniversityMode));

				// Kept across a restart; a log-in opens my classes, and the main menu then shows Start, not the login.
				s.Run("call MenuFunctions.GoToUniversityMode");
				s.Reiniciar();
				mf = MF(s);
				Assert.Equal("Dental Simulator University", mf.titleTxt.text);
				Entrar(s);
				Assert.Equal(14, mf.currentMenu);
				s.Run("call MenuFunctions.Back");
				Assert.True(!Ativo(mf.loginPanel) && Ativo(mf.btnStart) && Ativo(mf.pnlLogged));
			}
		}

		// A locked procedure shows its purchase panel; a free try starts the practice run without Back. Two tries a
		// procedure, the third refused, the counts kept across a restart of the player, each procedure apart.
		[Fact]
		public void ProcedimentoBloqueadoOfereceTesteGratis()
		{
			using (var s = new Sessao(0))
			{
				var mf = MF(s);
				s.Run("set MenuFunctions.showTutorial.isOn false\ncall MenuFunctions.ChangedShowTutorial");
				s.Run("call MenuFunctions.StartBtn\ncall MenuFunctions.RequestNAI");
				Assert.True(Ativo(mf.pnlIAP_NAI) && !Ativo(mf.pnlAnesthesia) && mf.locks[1].activeSelf);
				Assert.Equal(2, mf.currentMenu);
				Assert.Equal("Try for free (2)", mf.lbBtnTryForFree[2].text);
				s.Run("call MenuFunctions.BackFromIAP");
				Assert.True(Ativo(mf.pnlAnesthesia) && !Ativo(mf.pnlIAP_NAI));
				s.Run("call MenuFunctions.RequestNAI\ncall MenuFunctions.ShowTryForFreeDialog");
				Assert.Equal("You can try it for free only 2 times.\nWould you like to try it now?", mf.lbDialogTry.text);
				s.Run("call MenuFunctions.TryForFreeYes\nwait 0.5");
				Assert.Equal(1, PlayerPrefs.GetInt("nTriesNAI"));
				Assert.Equal(7, mf.currentMenu);
				Assert.True(Ativo(mf.pnlSide) && !Ativo(mf.btnBack) && !Ativo(mf.pnlIAP_NAI) && !Ativo(mf.pnlTryForFree));
				Assert.True(mf.isTrial && mf.pacienteVirtual.isStudy);
				Assert.Equal("NAI", mf.pacienteVirtual.currentProcedure);
				Assert.Equal(0f, mf.cameraBlur.blurSize, 3);

				// A practice run played and quit; then the next try of that procedure.
				string JogaESai(string proc) { return (proc == "NAI" ? "call MenuFunctions.ChooseSide 0\ncall MenuFunctions.ChooseFinger 0" : "call MenuFunctions.ChooseTooth 12") + "\nframes 3\ncall MenuFunctions.Quit\ncall MenuFunctions.QuitYes\nframes 3"; }
				string Tenta(string proc)
				{
					s.Run("call MenuFunctions.StartBtn\ncall MenuFunctions.Request" + proc + "\ncall MenuFunctions.ShowTryForFreeDialog");
					string dialogo = MF(s).lbDialogTry.text;
					if (Ativo(MF(s).btnTryYes.gameObject)) s.Run("call MenuFunctions.TryForFreeYes\nwait 0.5\n" + JogaESai(proc));
					return dialogo;
				}
				s.Run(JogaESai("NAI"));
				Assert.StartsWith("This is your last free trial.", Tenta("NAI"));
				s.Reiniciar();
				mf = MF(s);
				Assert.Equal(2, mf.manager.trialInfo[2]);
				Assert.Equal("Try for free (0)", mf.lbBtnTryForFree[2].text);
				Assert.Equal("You've already used your free trial for this procedure.", Tenta("NAI"));
				Assert.True(!Ativo(mf.btnTryYes.gameObject) && Ativo(mf.btnTryOk));
				// Its OK only closes the dialog: no third practice run, the count stays.
				s.Run("call MenuFunctions.TryForFreeNo\nframes 2");
				Assert.Equal(2, PlayerPrefs.GetInt("nTriesNAI"));
				Assert.False(mf.isTrial);
				Assert.Equal(2, mf.currentMenu);
				Assert.False(Ativo(mf.pnlTryForFree));
				// Each procedure counts apart.
				s.Reiniciar();
				Assert.StartsWith("You can try it for free only 2 times.", Tenta("INF"));
				Assert.Equal(1, PlayerPrefs.GetInt("nTriesINF"));
				Assert.Equal("Try for free (1)", MF(s).lbBtnTryForFree[1].text);
			}
		}

		// The lock check: only this device's id in "NAI"/"INF" opens a procedure; LockAllPurchases locks both.
		[Fact]
		public void SoACompraDesteAparelhoDesbloqueia()
		{
			using (var s = new Sessao(0))
			{
				var mf = MF(s);
				Assert.Contains("no control on screen calls MenuFunctions.BuyNAI", s.Run("call MenuFunctions.BuyNAI true"));
				// A purchase record from another device.
				PlayerPrefs.SetString("INF", "outro-aparelho");
				s.Reiniciar();
				mf = MF(s);
				Assert.True(mf.locks[0].activeSelf && mf.locks[1].activeSelf);
				s.Run("call MenuFunctions.StartBtn\ncall MenuFunctions.RequestINF");
				Assert.True(Ativo(mf.pnlIAP_INF));
				Assert.Equal(1, mf.currentIAPprocedure);

				// LockAllPurchases, on the purchase panel, locks what was bought too.
				mf.BuyNAI(true);
				Assert.False(mf.locks[1].activeSelf);
				s.Run("call MenuFunctions.LockAllPurchases\ncall MenuFunctions.BackFromIAP\ncall MenuFunctions.RequestNAI");
				Assert.True(mf.locks[0].activeSelf && mf.locks[1].activeSelf && Ativo(mf.pnlIAP_NAI));
				Assert.Equal(2, mf.currentMenu);
				Assert.Equal("", PlayerPrefs.GetString("INF"));

				s.Run("call MenuFunctions.BackFromIAP\ncall MenuFunctions.RequestINF");
				mf.BuyNAI(true);
				mf.BuyINF(true);
				Assert.False(mf.locks[0].activeSelf || mf.locks[1].activeSelf || Ativo(mf.pnlIAP_INF));
				s.Run("call MenuFunctions.RequestNAI");
				Assert.Equal(3, mf.currentMenu);
				s.Run("call MenuFunctions.Back\ncall MenuFunctions.RequestINF");
				Assert.Equal(11, mf.currentMenu);
			}
		}

		// Each study screen shows its panel for NAI and for INF; the videos print what they play.
		[Fact]
		public void EstudoMostraOsPaineisDeCadaProcedimento()
		{
			using (var s = new Sessao(0))
			{
				var mf = MF(s);
				mf.BuyNAI(true);
				mf.BuyINF(true);
				foreach (var proc in new[] { "NAI", "INF" })
				{
					bool nai = proc == "NAI";
					s.Run("call MenuFunctions.StartBtn\ncall MenuFunctions.Request" + proc + "\ncall MenuFunctions.ShowMenuEstudo\ncall MenuFunctions.ShowMenuTecnica");
					Assert.Equal("Technique description", mf.titleTxt.text);
					Assert.True(Ativo(mf.pnlMenuTecnica) && !Ativo(mf.pnlModoEstudo) && !Ativo(mf.btnBack));
					Assert.Equal(nai, Ativo(mf.btnVariacoes));
					s.Run("call MenuFunctions.ShowDescTecnica");
					Assert.True(Ativo(nai ? mf.pnlDescTecnica : mf.pnlDescTecnicaINF) && !Ativo(mf.pnlMenuTecnica));
					if (nai)
					{
						s.Run("call MenuFunctions.LeiaMaisVasopressora");
						Assert.True(Ativo(mf.pnlVasopressora) && !Ativo(mf.pnlDescTecnica));
						s.Run("call MenuFunctions.ShowDescTecnica\ncall MenuFunctions.LeiaMaisAspiracao");
						Assert.True(Ativo(mf.pnlAspiracao2) && !Ativo(mf.pnlVasopressora));
						s.Run("call MenuFunctions.ShowDescTecnica\ncall MenuFunctions.LeiaMaisResistenciaOssea");
						Assert.True(Ativo(mf.pnlResistenciaOssea));
						s.Run("call MenuFunctions.ShowDescTecnica");
					}
					s.Run("call MenuFunctions.ShowMenuTecnica\ncall MenuFunctions.ShowAnatomia");
					Assert.True(Ativo(nai ? mf.pnlAnatomia : mf.pnlAnatomiaINF));
					s.Run("call MenuFunctions.ShowMenuTecnica\ncall MenuFunctions.ShowAspiracao");
					Assert.True(Ativo(mf.pnlAspiracao));
					// INF's technique menu has no variations button.
					s.Run("call MenuFunctions.ShowMenuTecnica\ncall MenuFunctions.ShowVariacoes");
					Assert.Equal(nai, Ativo(mf.pnlVariacoes));
					s.Run((nai ? "call MenuFunctions.ShowMenuTecnica\n" : "") + "call MenuFunctions.ShowMenuEstudo");
					string videos = s.Run("call MenuFunctions.PlayVideo\ncall MenuFunctions.PlayAnimacao");
					Assert.Equal("PlayFullScreenMovie: http://www.app-media.example/videosApp/DentalSimulator_" + proc + ".mp4\n"
						+ "PlayFullScreenMovie: http://www.app-media.example/videosApp/DentalSimulator_" + proc + "_Simul.mp4", videos);
					s.Run("call MenuFunctions.Back\ncall MenuFunctions.Back\ncall MenuFunctions.Back");
				}
			}
		}

		// The purchase videos and the trackers follow the language; the other links open their pages;
		// in university mode the study screens and links are reported to the web service.
		[Fact]
		public void LigacoesPorLinguaEAcoesNoModoUniversidade()
		{
			using (var s = new Sessao(0, servidor: true))
			{
				string[] video = { "PT", "US", "ES", "US" }, pdf = { "PT", "EN", "ES", "EN" };
				for (int lang = 0; lang < 4; lang++)
				{
					s.Run("call MenuFunctions.SelectLanguage " + lang + "\nframes 3");
					// The two purchase panels, then the view mode's AR panel; back to the main menu.
					var saida = s.Run("call MenuFunctions.StartBtn\ncall MenuFunctions.RequestNAI\ncall MenuFunctions.PlayVideoIAP_NAI\ncall MenuFunctions.BackFromIAP\n"
						+ "call MenuFunctions.RequestINF\ncall MenuFunctions.PlayVideoIAP_INF\ncall MenuFunctions.BackFromIAP\ncall MenuFunctions.ShowMenu 13\ncall MenuFunctions.ShowMenu 6\n"
						+ "call MenuFunctions.DownloadTrackers\ncall MenuFunctions.Back\ncall MenuFunctions.Back\ncall MenuFunctions.Back").Split('\n');
					Assert.EndsWith("/videosApp/DentalSimulator_IAP_NAI_" + video[lang] + ".mp4", saida[0]);
					Assert.EndsWith("/videosApp/DentalSimulator_IAP_INF_" + video[lang] + ".mp4", saida[1]);
					Assert.Equal("OpenURL: http://www.app-media.example/download/DentalSimulatorTrackers_" + pdf[lang] + ".pdf", saida[2]);
				}
				// INF's study screen, its AR panel's video, then the about panel's links.
				MF(s).BuyINF(true);
				s.Run("call MenuFunctions.StartBtn\ncall MenuFunctions.RequestINF\ncall MenuFunctions.ShowMenuEstudo\ncall MenuFunctions.ShowMenuTecnica\ncall MenuFunctions.ShowMenuEstudo\ncall MenuFunctions.Back\nframes 1");
				Assert.Equal("PlayFullScreenMovie: http://www.app-media.example/videosApp/DentalSimulator_HowTo_AR.mp4\n"
					+ "OpenURL: http://www.app-media.example/facebook.php\nOpenURL: http://www.app-media.example/",
					s.Run("call MenuFunctions.ShowMenu 6\ncall MenuFunctions.PlayVideoHowToUseAR\ncall MenuFunctions.Back\ncall MenuFunctions.Back\ncall MenuFunctions.Back\n"
						+ "call MenuFunctions.ShowAboutPanel\ncall MenuFunctions.OpenFacebook\ncall MenuFunctions.OpenURL http://www.app-media.example/\nframes 2"));
				Assert.EndsWith("OpenURL: https://play.google.com/store/apps/details?id=YOUR_APP_ID", s.Run("call MenuFunctions.RateTheApp"));
				// None of it is reported outside university mode.
				Assert.Empty(WebService.ServicoWeb.Dados.Acoes);

				s.Run("call MenuFunctions.ShowMenu -1\ncall MenuFunctions.GoToUniversityMode");
				Entrar(s);
				s.Run("call MyClassListItem#0.ButtonClick\ncall MenuFunctions.ShowMenu 11\ncall MenuFunctions.ShowMenu 6\ncall MenuFunctions.DownloadTrackers\ncall MenuFunctions.Back\n"
					+ "call MenuFunctions.ShowMenuEstudo\ncall MenuFunctions.PlayVideo\ncall MenuFunctions.ShowMenuTecnica\ncall MenuFunctions.ShowAnatomia\nframes 2");
				var acoes = WebService.ServicoWeb.Dados.Acoes.Select(a => a["action"] + " " + a["v1"]).OrderBy(a => a).ToArray();
				Assert.Equal(new[] { "DownloadTrackers INF", "Login ", "MenuTechnique INF", "PlayClinicalVideo INF", "ReadAnatomy INF" }, acoes);
			}
		}

		// AR and VR open scenes 2 and 3 with the mode and procedure saved; INF in AR asks for the tooth first.
		[Fact]
		public void RealidadeAumentadaEVirtualAbremSuasCenas()
		{
			using (var s = new Sessao(0))
			{
				MF(s).BuyNAI(true);
				s.Run("call MenuFunctions.StartBtn\ncall MenuFunctions.RequestNAI\ncall MenuFunctions.ShowMenu 6\ncall MenuFunctions.LoadAR\nframes 2");
				Assert.Equal(2, Application.loadedLevel);
				Assert.Equal("2", PlayerPrefs.GetString("PlayMode"));
				Assert.Equal("NAI", PlayerPrefs.GetString("currentProcedure"));

				s.Reiniciar();
				s.Run("call MenuFunctions.StartBtn\ncall MenuFunctions.RequestNAI\ncall MenuFunctions.ShowMenu 6\ncall MenuFunctions.LoadVR\nframes 2");
				Assert.Equal(3, Application.loadedLevel);
				Assert.Equal("3", PlayerPrefs.GetString("PlayMode"));

				s.Reiniciar();
				var mf = MF(s);
				mf.BuyINF(true);
				s.Run("call MenuFunctions.StartBtn\ncall MenuFunctions.RequestINF\ncall MenuFunctions.ShowMenu 6\ncall MenuFunctions.LoadAR\nframes 2");
				Assert.Equal(1, Application.loadedLevel);
				Assert.Equal(12, mf.currentMenu);
				Assert.True(Ativo(mf.pnlTooth) && !Ativo(mf.pnlAR));
				s.Run("call MenuFunctions.ChooseTooth 16\nframes 2");
				Assert.Equal(2, Application.loadedLevel);
				Assert.Equal(16, PlayerPrefs.GetInt("currentTooth"));
				Assert.Equal("INF", PlayerPrefs.GetString("currentProcedure"));

				s.Reiniciar();
				s.Run("call MenuFunctions.StartBtn\ncall MenuFunctions.RequestNAI\ncall MenuFunctions.ShowMenu 6\ncall MainMenu.GoToGame\nframes 2");
				Assert.Equal(2, Application.loadedLevel);
			}
		}
	}
}
