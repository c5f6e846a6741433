// Scene 1, the menus part: the uGUI canvas that MenuFunctions drives (title bar, main menu, procedure and study
// panels, AR panel, purchase panels and the free-trial dialog, the blur overlays), its language labels
// (ChangeLanguage, ChangeLanguageSpriteText, ChangeTextureLang, UpdateTextVRGlasses: one text a language,
// pt, en, es, sr, as "lang" indexes them) and MainMenu. Panels start as the menu scene opens them: only the
// main menu shown. What stays unassigned (art, the account and simulation parts) the engine fills.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Runs first of the scene's parts, right after Cena1 has made MenuFunctions and the
		/// cameras. Cena1Contas runs later and makes pnlSubtitle and alphaBG_Logout only when they
		/// are missing, so the ones made here are the ones kept. Every panel but the main menu is
		/// made inactive, and every button is wired through Chama to a method named by string on
		/// MenuFunctions.
		/// </summary>
		static partial void Cena1Menus(Cena1 c)
		{
			var mf = c.menuFunctions;
			// The canvas hangs from MenuFunctions' object, so HideMenus hides every menu.
			var canvas = Ui("Canvas", mf.transform);

			// ---- title bar ----
			var barra = Ui("Barra", canvas);
			// barObj is the bar's Image and the only entry of imgsBar, so a colour change made
			// through that array reaches this bar.
			mf.barObj = barra.gameObject.AddComponent<Image>();
			// Two bar colours: the normal one is applied just below, and the university one is
			// kept for the switch to university mode.
			mf.barNormalColor = new Color(0.16f, 0.45f, 0.73f);
			mf.barUniversityColor = new Color(0.18f, 0.6f, 0.35f);
			mf.barObj.color = mf.barNormalColor;
			mf.objTitle = Ui("Titulo", barra).gameObject;
			mf.titleTxt = mf.objTitle.AddComponent<Text>();
			mf.titleTxt.text = "Dental Simulator";
			// The subtitle starts hidden, 19 units below the bar's anchor. This object is the
			// pnlSubtitle that Cena1Contas finds already set.
			var subtitulo = Ui("Subtitulo", barra, false);
			subtitulo.anchoredPosition = new Vector2(0, -19f);
			mf.pnlSubtitle = subtitulo.gameObject;
			mf.txtSubtitle = Add<Text>("TxtSubtitulo", subtitulo);
			// Back starts hidden because the scene opens on the main menu, which has nothing to go
			// back to.
			mf.btnBack = Chama(Ui("BtnVoltar", barra, false), mf, "Back").gameObject;
			mf.txtBeta = Ui("Beta", barra, false);
			mf.txtBeta.gameObject.AddComponent<Text>().text = "Beta";
			var iconeBarra = Add<Image>("IconeBarra", barra);
			// The one-element arrays pair by index: imgsToBeChanged[0] shows
			// imgsToBeChanged_orig[0] in normal mode and imgsToBeChanged_university[0] in
			// university mode. The icon starts with the normal sprite.
			mf.imgsBar = new[] { mf.barObj };
			mf.imgsIcon = new[] { iconeBarra };
			mf.imgsToBeChanged = new[] { iconeBarra };
			mf.imgsToBeChanged_orig = new[] { MenuSprite("icone") };
			mf.imgsToBeChanged_university = new[] { MenuSprite("icone_universidade") };
			iconeBarra.sprite = mf.imgsToBeChanged_orig[0];

			// ---- main menu ----
			var principal = Ui("PnlMainMenu", canvas);
			mf.pnlMainMenu = principal.gameObject;
			// About sits on the main menu, the one panel ShowAboutPanel hides and its Back (ShowMenu -1) returns to.
			mf.btnSobre = Chama(Ui("BtnSobre", principal), mf, "ShowAboutPanel");
			mf.btnSobre.anchoredPosition = new Vector2(0, -44f);
			MenuRotulo(mf.btnSobre, "Sobre", "About", "Acerca de", "O aplikaciji");
			// Chama returns the component it was given, so a call can be wrapped in MenuRotulo or
			// stored in a field directly.
			mf.btnStart = Chama(Ui("BtnStart", principal), mf, "StartBtn").gameObject;
			MenuRotulo(mf.btnStart.transform, "Iniciar", "Start", "Iniciar", "Započni");
			mf.showTutorial = Chama(Add<Toggle>("ToggleTutorial", principal), mf, "ChangedShowTutorial");
			MenuRotulo(mf.showTutorial.transform, "Mostrar tutorial", "Show tutorial", "Mostrar tutorial", "Prikaži uputstvo");
			// Only one mode button is shown at a time. The university-mode button starts visible
			// and the leave-university button starts hidden, which matches opening in normal mode.
			mf.btnGoToUniversityMode = Chama(Ui("BtnModoUniversidade", principal), mf, "GoToUniversityMode").gameObject;
			MenuRotulo(mf.btnGoToUniversityMode.transform, "Modo Universidade", "University mode", "Modo Universidad", "Univerzitetski režim");
			mf.btnGoToNormalMode = Chama(Ui("BtnModoNormal", principal, false), mf, "GoToNormalMode").gameObject;
			MenuRotulo(mf.btnGoToNormalMode.transform, "Sair do modo Universidade", "Leave university mode", "Salir del modo Universidad", "Napusti univerzitetski režim");
			// This order, pt, en, es, sr, is the language index used everywhere:
			// SelectLanguage(i), the flag sprites, the translation arrays and the title textures
			// all follow it. For example, i = 2 is es.
			string[] linguas = { "pt", "en", "es", "sr" };
			mf.langButtons = new Image[4];
			mf.langTextures = new Sprite[4];
			mf.langSelectedTextures = new Sprite[4];
			for (int i = 0; i < 4; i++)
			{
				// Each flag button passes its own index, so BtnLingua_en calls SelectLanguage(1).
				mf.langButtons[i] = Chama(Add<Image>("BtnLingua_" + linguas[i], principal), mf, "SelectLanguage", i);
				// The plain and selected flag sprites share an index with langButtons. They carry
				// only a name; see MenuSprite.
				mf.langTextures[i] = MenuSprite("bandeira_" + linguas[i]);
				mf.langSelectedTextures[i] = MenuSprite("bandeira_" + linguas[i] + "_selecionada");
			}

			// ---- procedures ----
			mf.pnlProcidures = Ui("PnlProcedimentos", canvas, false).gameObject;
			MenuRotulo(Chama(Ui("BtnAnestesia", mf.pnlProcidures.transform), mf, "ShowMenu", 2), "Anestesia", "Anesthesia", "Anestesia", "Anestezija");
			var anestesia = Ui("PnlAnestesia", canvas, false);
			mf.pnlAnesthesia = anestesia.gameObject;
			// btnNAI and btnINF are kept in locals so that the lock icons below can be made as
			// their children.
			var btnNAI = Chama(Ui("BtnNAI", anestesia), mf, "RequestNAI");
			MenuRotulo(btnNAI, "Bloqueio do Nervo Alveolar Inferior", "Inferior Alveolar Nerve Block", "Bloqueo del Nervio Alveolar Inferior", "Blok anestezija za n. alveolaris inferior");
			var btnINF = Chama(Ui("BtnINF", anestesia), mf, "RequestINF");
			MenuRotulo(btnINF, "Anestesia Local Infiltrativa para a Maxila", "Maxillary Infiltration", "Anestesia Infiltrativa Local para la Maxila", "Pleksus anestezija");
			MenuRotulo(Chama(Ui("BtnModoVisualizacao", anestesia), mf, "ShowMenu", 13), "Modo Visualização", "View Mode", "Modo Visualización", "Režim za gledanje");
			// locks[0] on INF, locks[1] on NAI, as VeriftAndUnlockINF/NAI read them.
			mf.locks = new[] { Ui("Cadeado", btnINF).gameObject, Ui("Cadeado", btnNAI).gameObject };
			// The view-mode submenu either enters view mode with GoToViewMode or opens menu 6, the
			// AR panel, which the procedure menu below also opens.
			var principalVisualizacao = Ui("PnlPrincipalModoVisualizacao", canvas, false);
			mf.pnlPrincipalViewMode = principalVisualizacao.gameObject;
			Chama(Ui("BtnVisualizar", principalVisualizacao), mf, "GoToViewMode");
			Chama(Ui("BtnRealidadeAumentada", principalVisualizacao), mf, "ShowMenu", 6);

			// The procedure menu leads to study mode, simulation, and the same AR menu 6.
			var menuProcedimento = Ui("PnlPrincipal", canvas, false);
			mf.pnlPrincipal = menuProcedimento.gameObject;
			MenuRotulo(Chama(Ui("BtnModoEstudo", menuProcedimento), mf, "ShowMenuEstudo"), "Modo Estudo", "Study Mode", "Modo de Estudio", "Režim za učenje");
			MenuRotulo(Chama(Ui("BtnSimulacao", menuProcedimento), mf, "StartSimulation"), "Simulação", "Simulation", "Simulación", "Simulacija");
			MenuRotulo(Chama(Ui("BtnRealidadeAumentada", menuProcedimento), mf, "ShowMenu", 6), "Realidade Aumentada", "Augmented Reality", "Realidad Aumentada", "Proširena stvarnost");

			// ---- study mode ----
			var estudo = Ui("PnlModoEstudo", canvas, false);
			// Study mode lists four actions. Only the technique description opens another panel
			// made here; practice, clinical video and animation run their MenuFunctions methods.
			mf.pnlModoEstudo = estudo.gameObject;
			MenuRotulo(Chama(Ui("BtnDescricaoTecnica", estudo), mf, "ShowMenuTecnica"), "Descrição técnica", "Technique description", "Descripción de la Técnica", "Opis tehnike");
			MenuRotulo(Chama(Ui("BtnPraticar", estudo), mf, "StartStudy"), "Praticar", "Practice", "Practicar", "Vežbaj");
			MenuRotulo(Chama(Ui("BtnVideoClinico", estudo), mf, "PlayVideo"), "Vídeo clínico", "Clinical video", "Video clínico", "Klinički video");
			MenuRotulo(Chama(Ui("BtnAnimacao", estudo), mf, "PlayAnimacao"), "Animação", "Animation", "Animación", "Animacija");
			var tecnica = Ui("PnlMenuTecnica", canvas, false);
			mf.pnlMenuTecnica = tecnica.gameObject;
			Chama(Ui("BtnVoltar", tecnica), mf, "ShowMenuEstudo");
			MenuRotulo(Chama(Ui("BtnDescricao", tecnica), mf, "ShowDescTecnica"), "Descrição", "Description", "Descripción", "Opis");
			MenuRotulo(Chama(Ui("BtnAnatomia", tecnica), mf, "ShowAnatomia"), "Anatomia", "Anatomy", "Anatomía", "Anatomija");
			MenuRotulo(Chama(Ui("BtnAspiracao", tecnica), mf, "ShowAspiracao"), "Aspiração", "Aspiration", "Aspiración", "Aspiracija");
			// The variations button is kept in a field, unlike its siblings, so the code can reach
			// it after setup.
			mf.btnVariacoes = Chama(Ui("BtnVariacoes", tecnica), mf, "ShowVariacoes").gameObject;
			MenuRotulo(mf.btnVariacoes.transform, "Variações anatômicas", "Anatomical variations", "Variaciones anatómicas", "Anatomske varijacije");
			// These text panels all start hidden. The three after pnlVariacoes are the "read more"
			// texts, and their back buttons are wired just below.
			mf.pnlDescTecnica = Ui("PnlDescTecnica", canvas, false).gameObject;
			mf.pnlDescTecnicaINF = Ui("PnlDescTecnicaINF", canvas, false).gameObject;
			mf.pnlAnatomia = Ui("PnlAnatomia", canvas, false).gameObject;
			mf.pnlAnatomiaINF = Ui("PnlAnatomiaINF", canvas, false).gameObject;
			mf.pnlAspiracao = Ui("PnlAspiracao", canvas, false).gameObject;
			mf.pnlVariacoes = Ui("PnlVariacoes", canvas, false).gameObject;
			mf.pnlVasopressora = Ui("PnlVasopressora", canvas, false).gameObject;
			mf.pnlAspiracao2 = Ui("PnlAspiracao2", canvas, false).gameObject;
			mf.pnlResistenciaOssea = Ui("PnlResistenciaOssea", canvas, false).gameObject;
			// Each text's back button: to the technique menu, or from a "read more" text to the description.
			foreach (var leitura in new[] { mf.pnlDescTecnica, mf.pnlDescTecnicaINF, mf.pnlAnatomia, mf.pnlAnatomiaINF, mf.pnlAspiracao, mf.pnlVariacoes })
				Chama(Ui("BtnVoltar", leitura.transform), mf, "ShowMenuTecnica");
			// The "read more" texts go back to the description, not to the technique menu.
			foreach (var leitura in new[] { mf.pnlVasopressora, mf.pnlAspiracao2, mf.pnlResistenciaOssea })
				Chama(Ui("BtnVoltar", leitura.transform), mf, "ShowDescTecnica");
			// The "read more" buttons sit on the NAI description only: the LeiaMais methods hide that panel alone.
			var descNAI = mf.pnlDescTecnica.transform;
			MenuRotulo(Chama(Ui("BtnLeiaMaisVasopressora", descNAI), mf, "LeiaMaisVasopressora"), "Leia mais: vasoconstritor", "Read more: vasoconstrictor", "Leer más: vasoconstrictor", "Pročitaj više: vazokonstriktor");
			MenuRotulo(Chama(Ui("BtnLeiaMaisAspiracao", descNAI), mf, "LeiaMaisAspiracao"), "Leia mais: aspiração", "Read more: aspiration", "Leer más: aspiración", "Pročitaj više: aspiracija");
			MenuRotulo(Chama(Ui("BtnLeiaMaisResistenciaOssea", descNAI), mf, "LeiaMaisResistenciaOssea"), "Leia mais: resistência óssea", "Read more: bone resistance", "Leer más: resistencia ósea", "Pročitaj više: otpor kosti");

			// ---- choices before a run: side, finger, tooth ----
			var lado = Ui("PnlLado", canvas, false);
			// Side and finger pass their choice as an index: right 0, left 1, thumb 0, index
			// finger 1.
			mf.pnlSide = lado.gameObject;
			MenuRotulo(Chama(Ui("BtnLadoDireito", lado), mf, "ChooseSide", 0), "Lado direito", "Right side", "Lado derecho", "Desna strana");
			MenuRotulo(Chama(Ui("BtnLadoEsquerdo", lado), mf, "ChooseSide", 1), "Lado esquerdo", "Left side", "Lado izquierdo", "Leva strana");
			var dedo = Ui("PnlDedo", canvas, false);
			mf.pnlFinger = dedo.gameObject;
			MenuRotulo(Chama(Ui("BtnPolegar", dedo), mf, "ChooseFinger", 0), "Polegar", "Thumb", "Pulgar", "Palac");
			MenuRotulo(Chama(Ui("BtnIndicador", dedo), mf, "ChooseFinger", 1), "Indicador", "Index finger", "Índice", "Kažiprst");
			var dente = Ui("PnlDente", canvas, false);
			mf.pnlTooth = dente.gameObject;
			// Each tooth button is a Text that shows its own number and passes that number to
			// ChooseTooth, so BtnDente16 calls ChooseTooth(16) and reads "16".
			foreach (int d in new[] { 12, 16, 22, 26 }) Chama(Add<Text>("BtnDente" + d, dente), mf, "ChooseTooth", d).text = d.ToString();

			// ---- augmented reality ----
			var ra = Ui("PnlRA", canvas, false);
			mf.pnlAR = ra.gameObject;
			MenuRotulo(Chama(Ui("BtnIniciarRA", ra), mf, "LoadAR"), "Iniciar", "Start", "Iniciar", "Započni");
			MenuRotulo(Chama(Ui("BtnComoUsar", ra), mf, "PlayVideoHowToUseAR"), "Como usar", "How to use", "Cómo usar", "Kako koristiti");
			MenuRotulo(Chama(Ui("BtnBaixarMarcadores", ra), mf, "DownloadTrackers"), "Baixar marcadores", "Download trackers", "Descargar marcadores", "Preuzmi markere");
			// The VR-glasses button holds a label for each language twice over: translations and
			// translationsDisabled, in the pt, en, es, sr order. It keeps its Button and its Text
			// in fields.
			var oculos = Add<UpdateTextVRGlasses>("BtnOculosVR", ra);
			oculos.btn = Chama(oculos.gameObject.AddComponent<Button>(), mf, "LoadVR");
			oculos.txt = Add<Text>("Texto", oculos.transform);
			oculos.translations = new[] { "Óculos de RV", "VR glasses", "Gafas de RV", "VR naočare" };
			oculos.translationsDisabled = new[] { "Óculos de RV (indisponível)", "VR glasses (unavailable)", "Gafas de RV (no disponible)", "VR naočare (nedostupno)" };

			// ---- purchase panels and the free-trial dialog ----
			mf.lbBtnTryForFree = new Text[3];
			mf.btnTryForFree = new Button[3];
			mf.pnlIAP_INF = MenuCompra(mf, canvas, "PnlIAP_INF", 1);
			mf.pnlIAP_NAI = MenuCompra(mf, canvas, "PnlIAP_NAI", 2);
			var teste = Ui("PnlTesteGratis", canvas, false);
			mf.pnlTryForFree = teste.gameObject;
			mf.lbDialogTry = Add<Text>("TxtDialogo", teste);
			// Yes runs TryForFreeYes. No and the hidden OK button both run TryForFreeNo.
			mf.btnTryYes = Chama(Add<Button>("BtnSim", teste), mf, "TryForFreeYes");
			MenuRotulo(mf.btnTryYes.transform, "Sim", "Yes", "Sí", "Da");
			mf.btnTryNo = Chama(Ui("BtnNao", teste), mf, "TryForFreeNo").gameObject;
			MenuRotulo(mf.btnTryNo.transform, "Não", "No", "No", "Ne");
			mf.btnTryOk = Chama(Ui("BtnOk", teste, false), mf, "TryForFreeNo").gameObject;
			MenuRotulo(mf.btnTryOk.transform, "OK", "OK", "OK", "OK");
			// The dialog's spinner starts hidden.
			mf.loadingTryForFree = Ui("Carregando", teste, false).gameObject;

			// ---- about ----
			var sobre = Ui("PnlSobre", canvas, false);
			mf.pnlSobre = sobre.gameObject;
			// ShowMenu(-1) goes back to the main menu, the panel that ShowAboutPanel hid.
			Chama(Ui("BtnVoltar", sobre), mf, "ShowMenu", -1);
			Chama(Ui("BtnSite", sobre), mf, "OpenURL", "http://www.app-media.example/");
			MenuRotulo(Chama(Ui("BtnAvaliar", sobre), mf, "RateTheApp"), "Avalie o aplicativo", "Rate the app", "Califica la aplicación", "Oceni aplikaciju");
			MenuRotulo(Chama(Ui("BtnFacebook", sobre), mf, "OpenFacebook"), "Curta no Facebook", "Like us on Facebook", "Síguenos en Facebook", "Lajkujte nas na Facebook-u");

			// ---- the blur overlays and loading notes ----
			mf.alphaBG = Add<Image>("AlphaBG", canvas);
			mf.alphaBG.color = new Color(0, 0, 0, 0);
			mf.alphaBG_Logout = Add<Image>("AlphaBG_Logout", canvas, null, false);
			mf.alphaBG_Logout.color = new Color(0, 0, 0, 0);
			// Two loading notes with the same label text, one in the middle and one at the bottom.
			// Both start hidden.
			mf.loadingTxt = Ui("LoadingTxt", canvas, false).gameObject;
			MenuRotulo(mf.loadingTxt.transform, "Carregando...", "Loading...", "Cargando...", "Učitavanje...");
			mf.loadingTxtBottom = Ui("LoadingTxtBottom", canvas, false).gameObject;
			MenuRotulo(mf.loadingTxtBottom.transform, "Carregando...", "Loading...", "Cargando...", "Učitavanje...");

			// ---- the older 3D menu's EZ GUI labels and the title plate, one text or texture a language ----
			var menu3D = Obj("Menu3D");
			// Each label is named "Rotulo_" plus its English text, so these three get distinct
			// names under Menu3D.
			MenuRotuloEZ(menu3D.transform, "Entrar", "Log in", "Entrar", "Prijava");
			MenuRotuloEZ(menu3D.transform, "Inscrever-se", "Sign up", "Registrarse", "Registracija");
			MenuRotuloEZ(menu3D.transform, "Ajuda", "Help", "Ayuda", "Pomoć");
			var placa = Obj("PlacaTitulo", menu3D.transform);
			placa.AddComponent<MeshRenderer>();
			var texturas = placa.AddComponent<ChangeTextureLang>();
			texturas.langTextures = new Texture[4];
			// One 512×128 texture per language, named titulo_ plus the language code, in the
			// linguas order that ChangeTextureLang indexes.
			for (int i = 0; i < 4; i++) texturas.langTextures[i] = new Texture2D(512, 128) { name = "titulo_" + linguas[i] };

			// The button handler that opens the AR scene straight from the AR menu.
			Chama(Ui("BtnJogarRA", ra), Add<MainMenu>("MainMenu", ra), "GoToGame");
		}

		// A label that ChangeLanguage fills from the saved language: pt, en, es, sr.
		static ChangeLanguage MenuRotulo(Transform parent, string pt, string en, string es, string sr)
		{
			// The label object is named after its English text. Two labels with the same English
			// text under one parent would share a name.
			var label = Obj("Rotulo_" + en, parent);
			label.AddComponent<RectTransform>();
			label.AddComponent<Text>();
			var cl = label.AddComponent<ChangeLanguage>();
			cl.translations = new[] { pt, en, es, sr };
			cl.underline = Ui("Sublinhado", label.transform);
			// The underline width is 9 units per character of each translation. For example,
			// "About" has 5 characters, giving 45, and "Inscrever-se" would give 108.
			cl.underlineSizes = new[] { pt.Length * 9f, en.Length * 9f, es.Length * 9f, sr.Length * 9f };
			return cl;
		}

		// A label of the EZ GUI menu, filled by ChangeLanguageSpriteText.
		static void MenuRotuloEZ(Transform parent, string pt, string en, string es, string sr)
		{
			var label = Obj("Rotulo_" + en, parent);
			// The SpriteText is white and starts with no text. ChangeLanguageSpriteText fills it
			// from translations in the pt, en, es, sr order.
			label.AddComponent<SpriteText>().color = Color.white;
			label.AddComponent<ChangeLanguageSpriteText>().translations = new[] { pt, en, es, sr };
		}

		/// <summary>
		/// Makes a Sprite that carries only the given name and no image data of its own.
		/// </summary>
		static Sprite MenuSprite(string name) { return new Sprite { name = name }; }

		// A purchase panel: its buy button and its "try for free" button, whose label the code writes.
		static GameObject MenuCompra(MenuFunctions mf, Transform canvas, string name, int procedimento)
		{
			// Each purchase panel starts hidden under the shared canvas.
			var p = Ui(name, canvas, false);
			// The buy button runs the store, and there is none here: nothing is recorded on it.
			MenuRotulo(Ui("BtnComprar", p), "Comprar", "Buy", "Comprar", "Kupi");
			Chama(Ui("BtnVoltar", p), mf, "BackFromIAP");
			Chama(Ui("BtnBloquearCompras", p), mf, "LockAllPurchases");
			// A procedure number of 2 plays the NAI video; any other number plays the INF video.
			MenuRotulo(Chama(Ui("BtnVideo", p), mf, procedimento == 2 ? "PlayVideoIAP_NAI" : "PlayVideoIAP_INF"), "Assista ao vídeo", "Watch the video", "Mira el video", "Pogledaj video");
			// The try-for-free button and its label go into the slot for this procedure number, so
			// panels for 1 and 2 never overwrite each other.
			mf.btnTryForFree[procedimento] = Chama(Add<Button>("BtnTesteGratis", p), mf, "ShowTryForFreeDialog");
			mf.lbBtnTryForFree[procedimento] = Add<Text>("Texto", mf.btnTryForFree[procedimento].transform);
			return p.gameObject;
		}
	}
}
