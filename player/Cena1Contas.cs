// Scene 1, the accounts part (university mode): the class list with its item prefab, the add-class and
// professor buttons, the log-out dialog, the class's procedure buttons, and the Manager prefab's class slots.
// The log-in, sign-up and forgot-password panels: their fields, error line (shown through its parent), spinner and buttons.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	public static partial class Scenes
	{
		static partial void Cena1Contas(Cena1 c)
		{
			static T UiCom<T>(string name, Transform parent = null, bool active = true) where T : Component { return Ui(name, parent, active).gameObject.AddComponent<T>(); }

			var mf = c.menuFunctions;
			var mfu = c.menuFunctionsUniversity;

			// Panels the menus part may have made already are made here only when it has not.
			// The subtitle bar that GoToUniversityMode moves.
			if (!mf.pnlSubtitle) mf.pnlSubtitle = Ui("pnlSubtitle", null, false).gameObject;

			// Log in (the main menu shows it in university mode while no one is logged in), sign up, forgot password.
			mf.loginPanel = Ui("pnlLogin", mf.transform, false).gameObject;
			var login = mf.loginPanel.transform;
			// Each field's end-of-edit event clears its error tint (and upper-cases a class code).
			mf.loginFields = new[] { AoEditar(UiCom<InputField>("InputEmail", login), mf, "RestoreLoginField", 0), AoEditar(UiCom<InputField>("InputSenha", login), mf, "RestoreLoginField", 1) };
			mf.loginRemeberMe = UiCom<Toggle>("ToggleLembrar", login);
			mf.loginError = UiCom<Text>("TxtErro", Ui("PnlErro", login, false));
			mf.loginLoading = Ui("Carregando", login, false).gameObject;
			mf.btnUpdateApp = Ui("BtnAtualizar", login, false).gameObject;
			Chama(Ui("BtnEntrar", login), mf, "CheckLoginButtonAction");
			Chama(Ui("BtnEsqueci", login), mf, "ForgotPassword");
			Chama(Ui("BtnInscrever", login), mf, "ShowSignupPanel");
			mf.signupPanel = Ui("pnlSignup", mf.transform, false).gameObject;
			var signup = mf.signupPanel.transform;
			mf.signupFields = new InputField[6];
			string[] campos = { "Nome", "Email", "Senha", "ConfirmarSenha", "Turma", "Universidade" };
			for (int i = 0; i < campos.Length; i++) mf.signupFields[i] = AoEditar(UiCom<InputField>("Input" + campos[i], signup), mf, "RestoreSignupField", i);
			mf.signupError = UiCom<Text>("TxtErro", Ui("PnlErro", signup, false));
			mf.signupLoading = Ui("Carregando", signup, false).gameObject;
			Chama(Ui("BtnInscrever", signup), mf, "SignupButtonAction");
			Chama(Ui("BtnVoltar", signup), mf, "HideSignupPanel");
			mf.forgotPanel = Ui("pnlForgot", mf.transform, false).gameObject;
			var esqueci = mf.forgotPanel.transform;
			mf.forgotFields = new[] { AoEditar(UiCom<InputField>("InputEmail", esqueci), mf, "RestoreForgotField", 0) };
			mf.forgotError = UiCom<Text>("TxtErro", Ui("PnlErro", esqueci, false));
			Chama(Ui("BtnEnviar", esqueci), mf, "ForgotButtonAction");
			Chama(Ui("BtnVoltar", esqueci), mf, "HideForgotPasswordPnl");

			// My classes: a scroll list whose content holds one item a class and, after them, the add-class,
			// professor-area and refresh buttons (AddClassItem moves these to the end each time).
			if (!mf.pnlMyClasses) mf.pnlMyClasses = Ui("pnlMyClasses", null, false).gameObject;
			mfu.classesScrollList = Ui("ClassesScrollList", mf.pnlMyClasses.transform);
			var lista = mfu.classesScrollList.transform;
			mfu.btnAddClass = Chama(Ui("BtnAddClass", lista), mfu, "ExpandAddClassBtn").gameObject;
			mfu.btnAddClassExpanded = Ui("BtnAddClassExpanded", lista, false).gameObject;
			mfu.inputClass = AoEditar(UiCom<InputField>("InputClass", mfu.btnAddClassExpanded.transform), mfu, "RestoreClassField");
			Chama(Ui("BtnEnviarTurma", mfu.btnAddClassExpanded.transform), mfu, "BtnAddClass");
			mfu.classLoading = Ui("ClassLoading", mfu.btnAddClassExpanded.transform, false).gameObject;
			mfu.errorClass = UiCom<Text>("ErrorClass", mfu.btnAddClassExpanded.transform, false);
			mfu.btnProfessorPanel = Chama(Ui("BtnProfessorPanel", lista, false), mfu, "CreateNewClass").gameObject;
			mfu.btnRefresh = Chama(UiCom<Button>("BtnRefresh", lista, false), mfu, "Refresh");
			mfu.refreshLoading = Ui("RefreshLoading", mfu.btnRefresh.transform, false).gameObject;

			// The list item prefab: its own image and texts, so each item shows and sends its own title.
			var item = Engine.NewPrefab("ClassListItem");
			item.AddComponent<RectTransform>();
			item.AddComponent<Button>();
			var s = item.AddComponent<MyClassListItem>();
			Chama(s, s, "ButtonClick");
			s.img = UiCom<Image>("Img", item.transform);
			s.title = UiCom<Text>("Title", item.transform);
			s.professors = UiCom<Text>("Professors", item.transform);
			s.moreInfo = UiCom<Text>("MoreInfo", item.transform);
			mfu.classListItemPrefab = item;

			// The class's procedures: 0 NAI, 1 INF, 2 view mode (as Back() returns from menus 3, 11 and 13).
			if (mf.universityProcedures == null)
			{
				mf.pnlProceduresUniversity = Ui("pnlProceduresUniversity", null, false).gameObject;
				mf.universityProceduresScroll = Ui("UniversityProceduresScroll", mf.pnlProceduresUniversity.transform);
				var procs = mf.universityProceduresScroll.transform;
				mf.universityProcedures = new[] { Chama(UiCom<Button>("BtnUnivNAI", procs), mf, "ShowMenu", 3).gameObject, Chama(UiCom<Button>("BtnUnivINF", procs), mf, "ShowMenu", 11).gameObject, Chama(UiCom<Button>("BtnUnivView", procs), mf, "ShowMenu", 13).gameObject };
				mf.universityProcedures_NothingAvailable = UiCom<Text>("TxtNothingAvailable", procs, false).gameObject;
			}

			// The logged-in bar and the log-out dialog over its dimmed background (shared with the in-play quit dialog).
			if (!mf.pnlLogged)
			{
				mf.pnlLogged = Ui("pnlLogged", null, false).gameObject;
				mf.txtLoggedAs = UiCom<Text>("TxtLoggedAs", mf.pnlLogged.transform);
			}
			Chama(Ui("BtnSair", mf.pnlLogged.transform), mfu, "ShowLogoutDialog");
			Chama(Ui("BtnDeslogar", mf.pnlLogged.transform), mf, "Deslogar");
			if (!mf.alphaBG_Logout)
			{
				mf.alphaBG_Logout = UiCom<Image>("AlphaBG_Logout", null, false);
				mf.alphaBG_Logout.color = new Color(0, 0, 0, 0);
			}
			mfu.pnlLogout = Ui("pnlLogout", null, false).gameObject;
			Chama(Ui("BtnSim", mfu.pnlLogout.transform), mfu, "LogoutYes");
			Chama(Ui("BtnNao", mfu.pnlLogout.transform), mfu, "LogoutNo");

			// The Manager prefab's class slots, as the prefab holds them: empty entries, no object or image yet.
			var turmas = new Turmas[Engine.BlankArrayLength];
			for (int i = 0; i < turmas.Length; i++) turmas[i] = new Turmas { turmaid = "", nome = "", code = "", arquivoImagem = "", professores = new string[0], procedimentos = "" };
			c.managerPrefab.minhasTurmas = turmas;
		}
	}
}
