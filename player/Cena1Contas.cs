// Scene 1, the accounts part (university mode): the class list with its item prefab, the add-class and
// professor buttons, the log-out dialog, the class's procedure buttons, and the Manager prefab's class slots.
// Log-in, sign-up and forgot-password fields are left to the filling (one blank field each, its own box).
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

			// My classes: a scroll list whose content holds one item a class and, after them, the add-class,
			// professor-area and refresh buttons (AddClassItem moves these to the end each time).
			if (!mf.pnlMyClasses) mf.pnlMyClasses = Ui("pnlMyClasses", null, false).gameObject;
			mfu.classesScrollList = Ui("ClassesScrollList", mf.pnlMyClasses.transform);
			var lista = mfu.classesScrollList.transform;
			mfu.btnAddClass = Ui("BtnAddClass", lista).gameObject;
			mfu.btnAddClassExpanded = Ui("BtnAddClassExpanded", lista, false).gameObject;
			mfu.inputClass = UiCom<InputField>("InputClass", mfu.btnAddClassExpanded.transform);
			mfu.classLoading = Ui("ClassLoading", mfu.btnAddClassExpanded.transform, false).gameObject;
			mfu.errorClass = UiCom<Text>("ErrorClass", mfu.btnAddClassExpanded.transform, false);
			mfu.btnProfessorPanel = Ui("BtnProfessorPanel", lista, false).gameObject;
			mfu.btnRefresh = UiCom<Button>("BtnRefresh", lista, false);
			mfu.refreshLoading = Ui("RefreshLoading", mfu.btnRefresh.transform, false).gameObject;

			// The list item prefab: its own image and texts, so each item shows and sends its own title.
			var item = Engine.NewPrefab("ClassListItem");
			item.AddComponent<RectTransform>();
			item.AddComponent<Button>();
			var s = item.AddComponent<MyClassListItem>();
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
				mf.universityProcedures = new[] { UiCom<Button>("BtnUnivNAI", procs).gameObject, UiCom<Button>("BtnUnivINF", procs).gameObject, UiCom<Button>("BtnUnivView", procs).gameObject };
				mf.universityProcedures_NothingAvailable = UiCom<Text>("TxtNothingAvailable", procs, false).gameObject;
			}

			// The logged-in bar and the log-out dialog over its dimmed background (shared with the in-play quit dialog).
			if (!mf.pnlLogged)
			{
				mf.pnlLogged = Ui("pnlLogged", null, false).gameObject;
				mf.txtLoggedAs = UiCom<Text>("TxtLoggedAs", mf.pnlLogged.transform);
			}
			if (!mf.alphaBG_Logout)
			{
				mf.alphaBG_Logout = UiCom<Image>("AlphaBG_Logout", null, false);
				mf.alphaBG_Logout.color = new Color(0, 0, 0, 0);
			}
			mfu.pnlLogout = Ui("pnlLogout", null, false).gameObject;

			// The Manager prefab's class slots, as the prefab holds them: empty entries, no object or image yet.
			var turmas = new Turmas[Engine.BlankArrayLength];
			for (int i = 0; i < turmas.Length; i++) turmas[i] = new Turmas { turmaid = "", nome = "", code = "", arquivoImagem = "", professores = new string[0], procedimentos = "" };
			c.managerPrefab.minhasTurmas = turmas;
		}
	}
}
