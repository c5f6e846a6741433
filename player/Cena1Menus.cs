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
		static partial void Cena1Menus(Cena1 c)
		{
			var mf = c.menuFunctions;
			// The canvas hangs from MenuFunctions' object, so HideMenus hides every menu.
			var canvas = Ui("Canvas", mf.transform);

			// ---- title bar ----
			var barra = Ui("Barra", canvas);
			mf.barObj = barra.gameObject.AddComponent<Image>();
			mf.barNormalColor = new Color(0.16f, 0.45f, 0.73f);
			mf.barUniversityColor = new Color(0.18f, 0.6f, 0.35f);
			mf.barObj.color = mf.barNormalColor;
			mf.objTitle = Ui("Titulo", barra).gameObject;
			mf.titleTxt = mf.objTitle.AddComponent<Text>();
			mf.titleTxt.text = "Dental Simulator";
			var subtitulo = Ui("Subtitulo", barra, false);
			subtitulo.anchoredPosition = new Vector2(0, -19f);
			mf.pnlSubtitle = subtitulo.gameObject;
			mf.txtSubtitle = Add<Text>("TxtSubtitulo", subtitulo);
			mf.btnBack = Ui("BtnVoltar", barra, false).gameObject;
			mf.txtBeta = Ui("Beta", barra, false);
			mf.txtBeta.gameObject.AddComponent<Text>().text = "Beta";
			mf.btnSobre = Ui("BtnSobre", barra);
			mf.btnSobre.anchoredPosition = new Vector2(0, -44f);
			MenuRotulo(mf.btnSobre, "Sobre", "About", "Acerca de", "O aplikaciji");
			var iconeBarra = Add<Image>("IconeBarra", barra);
			mf.imgsBar = new[] { mf.barObj };
			mf.imgsIcon = new[] { iconeBarra };
			mf.imgsToBeChanged = new[] { iconeBarra };
			mf.imgsToBeChanged_orig = new[] { MenuSprite("icone") };
			mf.imgsToBeChanged_university = new[] { MenuSprite("icone_universidade") };
			iconeBarra.sprite = mf.imgsToBeChanged_orig[0];

			// ---- main menu ----
			var principal = Ui("PnlMainMenu", canvas);
			mf.pnlMainMenu = principal.gameObject;
			mf.btnStart = Ui("BtnStart", principal).gameObject;
			MenuRotulo(mf.btnStart.transform, "Iniciar", "Start", "Iniciar", "Započni");
			mf.showTutorial = Add<Toggle>("ToggleTutorial", principal);
			MenuRotulo(mf.showTutorial.transform, "Mostrar tutorial", "Show tutorial", "Mostrar tutorial", "Prikaži uputstvo");
			mf.btnGoToUniversityMode = Ui("BtnModoUniversidade", principal).gameObject;
			MenuRotulo(mf.btnGoToUniversityMode.transform, "Modo Universidade", "University mode", "Modo Universidad", "Univerzitetski režim");
			mf.btnGoToNormalMode = Ui("BtnModoNormal", principal, false).gameObject;
			MenuRotulo(mf.btnGoToNormalMode.transform, "Sair do modo Universidade", "Leave university mode", "Salir del modo Universidad", "Napusti univerzitetski režim");
			string[] linguas = { "pt", "en", "es", "sr" };
			mf.langButtons = new Image[4];
			mf.langTextures = new Sprite[4];
			mf.langSelectedTextures = new Sprite[4];
			for (int i = 0; i < 4; i++)
			{
				mf.langButtons[i] = Add<Image>("BtnLingua_" + linguas[i], principal);
				mf.langTextures[i] = MenuSprite("bandeira_" + linguas[i]);
				mf.langSelectedTextures[i] = MenuSprite("bandeira_" + linguas[i] + "_selecionada");
			}

			// ---- procedures ----
			mf.pnlProcidures = Ui("PnlProcedimentos", canvas, false).gameObject;
			MenuRotulo(mf.pnlProcidures.transform, "Anestesia", "Anesthesia", "Anestesia", "Anestezija");
			var anestesia = Ui("PnlAnestesia", canvas, false);
			mf.pnlAnesthesia = anestesia.gameObject;
			var btnNAI = Ui("BtnNAI", anestesia);
			MenuRotulo(btnNAI, "Bloqueio do Nervo Alveolar Inferior", "Inferior Alveolar Nerve Block", "Bloqueo del Nervio Alveolar Inferior", "Blok anestezija za n. alveolaris inferior");
			var btnINF = Ui("BtnINF", anestesia);
			MenuRotulo(btnINF, "Anestesia Local Infiltrativa para a Maxila", "Maxillary Infiltration", "Anestesia Infiltrativa Local para la Maxila", "Pleksus anestezija");
			MenuRotulo(Ui("BtnModoVisualizacao", anestesia), "Modo Visualização", "View Mode", "Modo Visualización", "Režim za gledanje");
			// locks[0] on INF, locks[1] on NAI, as VeriftAndUnlockINF/NAI read them.
			mf.locks = new[] { Ui("Cadeado", btnINF).gameObject, Ui("Cadeado", btnNAI).gameObject };
			mf.pnlPrincipalViewMode = Ui("PnlPrincipalModoVisualizacao", canvas, false).gameObject;

			var menuProcedimento = Ui("PnlPrincipal", canvas, false);
			mf.pnlPrincipal = menuProcedimento.gameObject;
			MenuRotulo(Ui("BtnModoEstudo", menuProcedimento), "Modo Estudo", "Study Mode", "Modo de Estudio", "Režim za učenje");
			MenuRotulo(Ui("BtnSimulacao", menuProcedimento), "Simulação", "Simulation", "Simulación", "Simulacija");
			MenuRotulo(Ui("BtnRealidadeAumentada", menuProcedimento), "Realidade Aumentada", "Augmented Reality", "Realidad Aumentada", "Proširena stvarnost");

			// ---- study mode ----
			var estudo = Ui("PnlModoEstudo", canvas, false);
			mf.pnlModoEstudo = estudo.gameObject;
			MenuRotulo(Ui("BtnDescricaoTecnica", estudo), "Descrição técnica", "Technique description", "Descripción de la Técnica", "Opis tehnike");
			MenuRotulo(Ui("BtnPraticar", estudo), "Praticar", "Practice", "Practicar", "Vežbaj");
			MenuRotulo(Ui("BtnVideoClinico", estudo), "Vídeo clínico", "Clinical video", "Video clínico", "Klinički video");
			MenuRotulo(Ui("BtnAnimacao", estudo), "Animação", "Animation", "Animación", "Animacija");
			var tecnica = Ui("PnlMenuTecnica", canvas, false);
			mf.pnlMenuTecnica = tecnica.gameObject;
			MenuRotulo(Ui("BtnDescricao", tecnica), "Descrição", "Description", "Descripción", "Opis");
			MenuRotulo(Ui("BtnAnatomia", tecnica), "Anatomia", "Anatomy", "Anatomía", "Anatomija");
			MenuRotulo(Ui("BtnAspiracao", tecnica), "Aspiração", "Aspiration", "Aspiración", "Aspiracija");
			mf.btnVariacoes = Ui("BtnVariacoes", tecnica).gameObject;
			MenuRotulo(mf.btnVariacoes.transform, "Variações anatômicas", "Anatomical variations", "Variaciones anatómicas", "Anatomske varijacije");
			mf.pnlDescTecnica = Ui("PnlDescTecnica", canvas, false).gameObject;
			mf.pnlDescTecnicaINF = Ui("PnlDescTecnicaINF", canvas, false).gameObject;
			mf.pnlAnatomia = Ui("PnlAnatomia", canvas, false).gameObject;
			mf.pnlAnatomiaINF = Ui("PnlAnatomiaINF", canvas, false).gameObject;
			mf.pnlAspiracao = Ui("PnlAspiracao", canvas, false).gameObject;
			mf.pnlVariacoes = Ui("PnlVariacoes", canvas, false).gameObject;
			mf.pnlVasopressora = Ui("PnlVasopressora", canvas, false).gameObject;
			mf.pnlAspiracao2 = Ui("PnlAspiracao2", canvas, false).gameObject;
			mf.pnlResistenciaOssea = Ui("PnlResistenciaOssea", canvas, false).gameObject;
			// The "read more" buttons sit on the NAI description only: the LeiaMais methods hide that panel alone.
			var descNAI = mf.pnlDescTecnica.transform;
			MenuRotulo(Ui("BtnLeiaMaisVasopressora", descNAI), "Leia mais: vasoconstritor", "Read more: vasoconstrictor", "Leer más: vasoconstrictor", "Pročitaj više: vazokonstriktor");
			MenuRotulo(Ui("BtnLeiaMaisAspiracao", descNAI), "Leia mais: aspiração", "Read more: aspiration", "Leer más: aspiración", "Pročitaj više: aspiracija");
			MenuRotulo(Ui("BtnLeiaMaisResistenciaOssea", descNAI), "Leia mais: resistência óssea", "Read more: bone resistance", "Leer más: resistencia ósea", "Pročitaj više: otpor kosti");

			// ---- choices before a run: side, finger, tooth ----
			var lado = Ui("PnlLado", canvas, false);
			mf.pnlSide = lado.gameObject;
			MenuRotulo(Ui("BtnLadoDireito", lado), "Lado direito", "Right side", "Lado derecho", "Desna strana");
			MenuRotulo(Ui("BtnLadoEsquerdo", lado), "Lado esquerdo", "Left side", "Lado izquierdo", "Leva strana");
			var dedo = Ui("PnlDedo", canvas, false);
			mf.pnlFinger = dedo.gameObject;
			MenuRotulo(Ui("BtnPolegar", dedo), "Polegar", "Thumb", "Pulgar", "Palac");
			MenuRotulo(Ui("BtnIndicador", dedo), "Indicador", "Index finger", "Índice", "Kažiprst");
			var dente = Ui("PnlDente", canvas, false);
			mf.pnlTooth = dente.gameObject;
			foreach (int d in new[] { 12, 16, 22, 26 }) Add<Text>("BtnDente" + d, dente).text = d.ToString();

			// ---- augmented reality ----
			var ra = Ui("PnlRA", canvas, false);
			mf.pnlAR = ra.gameObject;
			MenuRotulo(Ui("BtnIniciarRA", ra), "Iniciar", "Start", "Iniciar", "Započni");
			MenuRotulo(Ui("BtnComoUsar", ra), "Como usar", "How to use", "Cómo usar", "Kako koristiti");
			MenuRotulo(Ui("BtnBaixarMarcadores", ra), "Baixar marcadores", "Download trackers", "Descargar marcadores", "Preuzmi markere");
			var oculos = Add<UpdateTextVRGlasses>("BtnOculosVR", ra);
			oculos.btn = oculos.gameObject.AddComponent<Button>();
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
			mf.btnTryYes = Add<Button>("BtnSim", teste);
			MenuRotulo(mf.btnTryYes.transform, "Sim", "Yes", "Sí", "Da");
			mf.btnTryNo = Ui("BtnNao", teste).gameObject;
			MenuRotulo(mf.btnTryNo.transform, "Não", "No", "No", "Ne");
			mf.btnTryOk = Ui("BtnOk", teste, false).gameObject;
			MenuRotulo(mf.btnTryOk.transform, "OK", "OK", "OK", "OK");
			mf.loadingTryForFree = Ui("Carregando", teste, false).gameObject;

			// ---- about ----
			var sobre = Ui("PnlSobre", canvas, false);
			mf.pnlSobre = sobre.gameObject;
			MenuRotulo(Ui("BtnAvaliar", sobre), "Avalie o aplicativo", "Rate the app", "Califica la aplicación", "Oceni aplikaciju");
			MenuRotulo(Ui("BtnFacebook", sobre), "Curta no Facebook", "Like us on Facebook", "Síguenos en Facebook", "Lajkujte nas na Facebook-u");

			// ---- the blur overlays and loading notes ----
			mf.alphaBG = Add<Image>("AlphaBG", canvas);
			mf.alphaBG.color = new Color(0, 0, 0, 0);
			mf.alphaBG_Logout = Add<Image>("AlphaBG_Logout", canvas, null, false);
			mf.alphaBG_Logout.color = new Color(0, 0, 0, 0);
			mf.loadingTxt = Ui("LoadingTxt", canvas, false).gameObject;
			MenuRotulo(mf.loadingTxt.transform, "Carregando...", "Loading...", "Cargando...", "Učitavanje...");
			mf.loadingTxtBottom = Ui("LoadingTxtBottom", canvas, false).gameObject;
			MenuRotulo(mf.loadingTxtBottom.transform, "Carregando...", "Loading...", "Cargando...", "Učitavanje...");

			// ---- the older 3D menu's EZ GUI labels and the title plate, one text or texture a language ----
			var menu3D = Obj("Menu3D");
			MenuRotuloEZ(menu3D.transform, "Entrar", "Log in", "Entrar", "Prijava");
			MenuRotuloEZ(menu3D.transform, "Inscrever-se", "Sign up", "Registrarse", "Registracija");
			MenuRotuloEZ(menu3D.transform, "Ajuda", "Help", "Ayuda", "Pomoć");
			var placa = Obj("PlacaTitulo", menu3D.transform);
			placa.AddComponent<MeshRenderer>();
			var texturas = placa.AddComponent<ChangeTextureLang>();
			texturas.langTextures = new Texture[4];
			for (int i = 0; i < 4; i++) texturas.langTextures[i] = new Texture2D(512, 128) { name = "titulo_" + linguas[i] };

			// The button handler that opens the AR scene straight from the menu.
			Add<MainMenu>("MainMenu");
		}

		// A uGUI object: a RectTransform under its parent.
		// A label that ChangeLanguage fills from the saved language: pt, en, es, sr.
		static ChangeLanguage MenuRotulo(Transform parent, string pt, string en, string es, string sr)
		{
			var label = Obj("Rotulo_" + en, parent);
			label.AddComponent<RectTransform>();
			label.AddComponent<Text>();
			var cl = label.AddComponent<ChangeLanguage>();
			cl.translations = new[] { pt, en, es, sr };
			cl.underline = Ui("Sublinhado", label.transform);
			cl.underlineSizes = new[] { pt.Length * 9f, en.Length * 9f, es.Length * 9f, sr.Length * 9f };
			return cl;
		}

		// A label of the EZ GUI menu, filled by ChangeLanguageSpriteText.
		static void MenuRotuloEZ(Transform parent, string pt, string en, string es, string sr)
		{
			var label = Obj("Rotulo_" + en, parent);
			label.AddComponent<SpriteText>().color = Color.white;
			label.AddComponent<ChangeLanguageSpriteText>().translations = new[] { pt, en, es, sr };
		}

		static Sprite MenuSprite(string name) { return new Sprite { name = name }; }

		// A purchase panel: its buy button and its "try for free" button, whose label the code writes.
		static GameObject MenuCompra(MenuFunctions mf, Transform canvas, string name, int procedimento)
		{
			var p = Ui(name, canvas, false);
			MenuRotulo(Ui("BtnComprar", p), "Comprar", "Buy", "Comprar", "Kupi");
			MenuRotulo(Ui("BtnVideo", p), "Assista ao vídeo", "Watch the video", "Mira el video", "Pogledaj video");
			mf.btnTryForFree[procedimento] = Add<Button>("BtnTesteGratis", p);
			mf.lbBtnTryForFree[procedimento] = Add<Text>("Texto", mf.btnTryForFree[procedimento].transform);
			return p.gameObject;
		}
	}
}
