/*
 * Builds and runs the university class menu: it downloads the user's class list, draws one list
 * item per class and sends a tapped class to the procedures menu or to a web page.
 * RequestMyClasses parses the server reply into menuFunctions.manager.minhasTurmas and
 * nMinhasTurmas, which MountClassesList, AddClassItem and SelectClass all read. MountClassesList
 * then calls AddClassItem for each class, and AddClassItem resizes the scroll list after each one.
 * The same panel holds the flow for joining a class by code and the logout dialog, whose tweens
 * call update methods by name on menuFunctions.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

[System.Serializable]
public class MenuFunctionsUniversity : MonoBehaviour {
	/// <summary>
	/// Shared owner of the manager data, the current class selection, the blur and logout overlay,
	/// and the procedures menu this script switches to.
	/// </summary>
	public MenuFunctions menuFunctions;

	public RectTransform classesScrollList;

	public GameObject btnProfessorPanel;

	public Button btnRefresh;
	public GameObject refreshLoading;

	public GameObject btnAddClass;
	public GameObject btnAddClassExpanded;

	/// <summary>
	/// Must carry a MyClassListItem component, since AddClassItem casts the result of GetComponent
	/// to that type.
	/// </summary>
	public GameObject classListItemPrefab;

	/// <summary>
	/// Set to true when a class named "professor" is mounted. Nothing in this class sets it back to
	/// false, so it lasts until the scene reloads.
	/// </summary>
	public bool isProfessor = false;

	public GameObject pnlLogout;

	public InputField inputClass;
	public GameObject classLoading;
	public Text errorClass;
	
	/// <summary>
	/// Sizes the list from the current nMinhasTurmas and scrolls it to the top before any refresh
	/// has run.
	/// </summary>
	public virtual void Start () {
		AdjustClassesListSize();
		GoToTopClassesList();
	}

	public virtual void ExpandAddClassBtn () {
		btnAddClass.SetActive(false);
		btnAddClassExpanded.SetActive(true);
	}
	
	public virtual void CollipseAddClassBtn () {
		btnAddClass.SetActive(true);
		btnAddClassExpanded.SetActive(false);
	}

	/// <summary>
	/// Leftover list items for slots at or above nMinhasTurmas are destroyed first, so a list that
	/// shrank after a refresh drops its old rows. Items for the remaining slots are replaced inside
	/// AddClassItem.
	/// </summary>
	public virtual void MountClassesList () {
		string moreInfo = string.Empty;
		for (int t = menuFunctions.manager.nMinhasTurmas; t < menuFunctions.manager.minhasTurmas.Length; t++) {
			if (menuFunctions.manager.minhasTurmas[t].instanceObj != null) Destroy(menuFunctions.manager.minhasTurmas[t].instanceObj);
		}
		for (int t = 0; t < menuFunctions.manager.nMinhasTurmas; t++) {
			// A class named "professor" is the professor's own area, not a real class. The lang
			// values 0 to 3 pick the label text, and any other value leaves the labels empty.
			if (menuFunctions.manager.minhasTurmas[t].nome == "professor") {
				string professorsLabel = string.Empty;
				string myClassTitle = string.Empty;
				if (PlayerPrefs.GetInt("lang") == 0) {
					myClassTitle = "Área do professor";
					professorsLabel = "Olá, Professor " + PlayerPrefs.GetString("username");
				} else if (PlayerPrefs.GetInt("lang") == 1) {
					myClassTitle = "Professor's area";
					professorsLabel = "Hello, Professor " + PlayerPrefs.GetString("username");
				} else if (PlayerPrefs.GetInt("lang") == 2) {
					myClassTitle = "Área del profesor";
					professorsLabel = "Hola, Profesor " + PlayerPrefs.GetString("username");
				} else if (PlayerPrefs.GetInt("lang") == 3) {
					myClassTitle = "Odeljak za profesore";
					professorsLabel = "Dobrodošao, profesor " + PlayerPrefs.GetString("username");
				}
				isProfessor = true;
				AddClassItem(menuFunctions.manager.minhasTurmas[t].turmaid, t, "professor",myClassTitle, null, professorsLabel, string.Empty);
				btnProfessorPanel.SetActive(true);
				btnRefresh.gameObject.SetActive(true);
				btnAddClass.SetActive(false);
				print ("btnAddClass.active = " + btnAddClass.active);
			} else {
				// The order of classes matters. isProfessor is set only when the "professor" entry
				// is reached, so entries that come before it are drawn in the student form with
				// professor names.
				if (isProfessor) {
					string classCode = string.Empty;
					if (PlayerPrefs.GetInt("lang") == 0) {
						classCode = "Código de turma: " + menuFunctions.manager.minhasTurmas[t].code;
						moreInfo = "mais informações:<color=\"#FF7700\">info.example/professor</color>";
					} else if (PlayerPrefs.GetInt("lang") == 1) {
						classCode = "Class code: " + menuFunctions.manager.minhasTurmas[t].code;
						moreInfo = "more info: <color=\"#FF7700\">info.example/professor</color>";
					} else if (PlayerPrefs.GetInt("lang") == 2) {
						classCode = "Código de clase: " + menuFunctions.manager.minhasTurmas[t].code;
						moreInfo = "más información:<color=\"#FF7700\">info.example/professor</color>";
					} else if (PlayerPrefs.GetInt("lang") == 3) {
						classCode = "studijska šifra: " + menuFunctions.manager.minhasTurmas[t].code;
						moreInfo = "visit: <color=\"#FF7700\">info.example/professor</color>";
					}
					AddClassItem(menuFunctions.manager.minhasTurmas[t].turmaid, t,menuFunctions.manager.minhasTurmas[t].code, menuFunctions.manager.minhasTurmas[t].nome, menuFunctions.manager.minhasTurmas[t].sprite, classCode, moreInfo);
				} else {
					string labelProf = string.Empty;
					if (PlayerPrefs.GetInt("lang") == 0) labelProf = "Professor ";
					else if (PlayerPrefs.GetInt("lang") == 1) labelProf = "Professor ";
					else if (PlayerPrefs.GetInt("lang") == 2) labelProf = "Profesor ";
					else if (PlayerPrefs.GetInt("lang") == 3) labelProf = "Profesor ";

					string professorsLabel = string.Empty;
					// Joins the professor names with ", ", each one prefixed. For example, names A
					// and B with lang 1 give "Professor A, Professor B". An empty array gives an
					// empty label.
					for (int i = 0; i < menuFunctions.manager.minhasTurmas[t].professores.Length ; i++) {
						if (i != 0) professorsLabel += ", ";
						professorsLabel += labelProf + menuFunctions.manager.minhasTurmas[t].professores[i];
					}
					AddClassItem(menuFunctions.manager.minhasTurmas[t].turmaid, t,menuFunctions.manager.minhasTurmas[t].code, menuFunctions.manager.minhasTurmas[t].nome, menuFunctions.manager.minhasTurmas[t].sprite, professorsLabel, string.Empty);
				}
			}
		}
	}
	
	/// <summary>
	/// Height is (n+1)*150 + n*10 + 20, plus 80 for professors. For example, n = 3 gives 600 + 30 +
	/// 20 = 650, or 730 for a professor.
	/// </summary>
	public virtual void AdjustClassesListSize () {
		if (isProfessor) classesScrollList.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, (menuFunctions.manager.nMinhasTurmas + 1) * 150 + menuFunctions.manager.nMinhasTurmas * 10 + 20 + 80);
		else classesScrollList.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, (menuFunctions.manager.nMinhasTurmas + 1) * 150 + menuFunctions.manager.nMinhasTurmas * 10 + 20);
	}
	
	/// <summary>
	/// id indexes manager.minhasTurmas and is stored on the item so that SelectClass receives it
	/// back.
	/// </summary>
	public virtual void AddClassItem (string turmaid, int id, string code, string title, Sprite sprite, string professors, string moreInfo) {
		// The four buttons are unparented here and reparented after the new item is added. Setting
		// a parent appends the child last, so this keeps the buttons below every class item in
		// sibling order.
		btnAddClass.transform.parent = null;
		btnAddClassExpanded.transform.parent = null;
		btnProfessorPanel.transform.parent = null;
		btnRefresh.gameObject.transform.parent = null;

		// Replaces any earlier item for this slot, so repeated mounts do not duplicate rows.
		if (menuFunctions.manager.minhasTurmas[id].instanceObj != null) Destroy(menuFunctions.manager.minhasTurmas[id].instanceObj);
		GameObject classItemObj = Instantiate (classListItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		menuFunctions.manager.minhasTurmas[id].instanceObj = classItemObj;
		classItemObj.transform.parent = classesScrollList.transform;
		// Reparenting keeps the world scale, so the local scale is reset to one after the item
		// joins the list.
		classItemObj.transform.localScale = Vector3.one;
		MyClassListItem classItem = (MyClassListItem)classItemObj.GetComponent("MyClassListItem");
		classItem.menuFunctionsUniversity = this;
		classItem.turmaid = turmaid;
		classItem.id = id;
		classItem.code = code;
		classItem.title.text = title;
		classItem.professors.text = professors;
		classItem.moreInfo.text = moreInfo;
		// A null sprite keeps the prefab's default image.
		if (sprite != null) classItem.img.sprite = sprite;
		classItem.title.color = menuFunctions.barUniversityColor;
		classItem.professors.color = menuFunctions.barUniversityColor;
		classItem.moreInfo.color = menuFunctions.barUniversityColor;
		
		btnAddClass.transform.parent = classesScrollList.transform;
		btnAddClassExpanded.transform.parent = classesScrollList.transform;
		btnProfessorPanel.transform.parent = classesScrollList.transform;
		btnRefresh.gameObject.transform.parent = classesScrollList.transform;

		AdjustClassesListSize();
	}
	
	/// <summary>
	/// Collapses the add-class control and scrolls down to where the buttons sit after the last
	/// item.
	/// </summary>
	public virtual void QuickAddClassItem () {
		CollipseAddClassBtn();
		GoToBottomClassesList();
	}
	
	/// <summary>
	/// Sets a fixed anchored y of -2000 rather than a value taken from the content size. The bottom
	/// case uses +2000.
	/// </summary>
	public virtual void GoToTopClassesList () {
		classesScrollList.anchoredPosition = new Vector2(classesScrollList.anchoredPosition.x, -2000);
	}
	
	public virtual void GoToBottomClassesList () {
		classesScrollList.anchoredPosition = new Vector2(classesScrollList.anchoredPosition.x, 2000);
	}
	
	/// <summary>
	/// The class id is saved to PlayerPrefs before the branch, so every path leaves it as the
	/// current one.
	/// </summary>
	public virtual void SelectClass (string turmaid, int id, string name, string code) {
		PlayerPrefs.SetString("currentturmaid", turmaid);
		if (isProfessor) {
			if (code == "professor") {
				menuFunctions.currentClassName = name;
				menuFunctions.currentClassId = id;
				// The professor area turns on the first three procedure entries and opens menu 15.
				for (int p = 0; p < 3; p++) menuFunctions.universityProcedures[p].SetActive(true);
				menuFunctions.ShowMenu(15);
			} else {
				// Other professor classes open in the browser, with the code and the stored user
				// credentials URL-escaped into the query.
				Application.OpenURL ("http://www.classes.example/professor/webservice/showClass.php?c=" + WWW.EscapeURL(code) + "&e=" + WWW.EscapeURL(PlayerPrefs.GetString("currentUser")) + "&p=" + WWW.EscapeURL(PlayerPrefs.GetString("userpassword")));
			}
		} else {
			menuFunctions.currentClassName = name;
			menuFunctions.currentClassId = id;
			// An empty procedures string hides all three entries, shows the nothing-available
			// marker and uses a width of 320.
			if (menuFunctions.manager.minhasTurmas[id].procedimentos == string.Empty) {
				for (int q = 0; q < 3; q++) menuFunctions.universityProcedures[q].SetActive(false);
				menuFunctions.universityProcedures_NothingAvailable.SetActive(true);
				menuFunctions.universityProceduresScroll.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, 320);
			} else {
				string[] procedimentos = menuFunctions.manager.minhasTurmas[id].procedimentos.Split(","[0]);
				// Width is 320 per procedure plus 10 between them. For example, "0,2" gives 2
				// entries and 320*2 + 10 = 650.
				menuFunctions.universityProceduresScroll.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, 320 * procedimentos.Length + 10 * (procedimentos.Length-1));
				menuFunctions.universityProcedures_NothingAvailable.SetActive(false);
				for (int q = 0; q < 3; q++) menuFunctions.universityProcedures[q].SetActive(false);
				for (int k = 0; k < procedimentos.Length; k++) {
					// Each listed value is parsed as an index into universityProcedures. For
					// example, "0,2" turns on entries 0 and 2 after all three were hidden.
					int procNum = int.Parse(procedimentos[k]);
					menuFunctions.universityProcedures[procNum].SetActive(true);
				}
			}
			menuFunctions.ShowMenu(15);
		}
	}
	
	/// <summary>
	/// Waits for the request, logs any error and disposes it. The downloaded data is not kept.
	/// </summary>
	public virtual IEnumerator GetImage (string imgURL) {
		WWW download = new WWW(imgURL);
		
		yield return download;
		
		if(!string.IsNullOrEmpty(download.error)){
			print("Error: " + download.error );
		}
		download.Dispose();
	}
	
	public virtual void CreateNewClass () {
		Application.OpenURL ("http://www.classes.example/professor/webservice/professorAccess.php?e=" + WWW.EscapeURL(PlayerPrefs.GetString("currentUser")) + "&p=" + WWW.EscapeURL(PlayerPrefs.GetString("userpassword")));
	}
	
	/// <summary>
	/// Disabling the button stops overlapping refreshes. RequestMyClasses enables it again on both
	/// its error path and its success path.
	/// </summary>
	public virtual void Refresh () {
		btnRefresh.interactable = false;
		StartCoroutine(RequestMyClasses());
	}
	
	public virtual IEnumerator RequestMyClasses () {
		refreshLoading.SetActive(true);
		
		WWWForm form = new WWWForm();
		form.AddField("email", PlayerPrefs.GetString("currentUser"));
		// The loading marker stays visible until this request and every image download below it
		// have finished.
		WWW download = new WWW("http://www.server.example/dentalsimulator/professor/webservice/getTurmas.php", form);
		
		yield return download;
		
		if(!string.IsNullOrEmpty(download.error)){
			print("Error: " + download.error );
			download.Dispose();
			refreshLoading.SetActive(false);
			btnRefresh.interactable = true;
		}else{
			print ("download.text = " + download.text);
			// Records are separated by '@', and the text after the last '@' is not counted. For
			// example, "A%1%X%%p1,p2%0,2@" yields one class named A with id 1, code X, no image,
			// professors p1 and p2, and procedures "0,2".
			string[] minhasTurmasInfo = download.text.Split("@"[0]);
			// The minhasTurmas array is not resized, so it must already hold at least this many
			// slots.
			menuFunctions.manager.nMinhasTurmas = minhasTurmasInfo.Length - 1;
			for (int c = 0; c < menuFunctions.manager.nMinhasTurmas; c++) {
				string[] pieces = minhasTurmasInfo[c].Split("%"[0]);
				menuFunctions.manager.minhasTurmas[c].nome = pieces[0];
				menuFunctions.manager.minhasTurmas[c].turmaid = pieces[1];
				menuFunctions.manager.minhasTurmas[c].code = pieces[2];
				menuFunctions.manager.minhasTurmas[c].arquivoImagem = pieces[3];
				// The sprite is cleared first, so a class with no image, or a failed image
				// download, shows the prefab default.
				menuFunctions.manager.minhasTurmas[c].sprite = null;
				if (pieces[3] != string.Empty) {
					// Images download one at a time, and each yield pauses parsing until that
					// image arrives.
					WWW downloadImg = new WWW("http://www.server.example/dentalsimulator/professor/turmas/"  + pieces[3]);
					yield return downloadImg;
					if (!string.IsNullOrEmpty(downloadImg.error)) print("ErrorImg: " + downloadImg.error );
					else {
						// The sprite covers the whole texture with a centered pivot.
						menuFunctions.manager.minhasTurmas[c].sprite = Sprite.Create(downloadImg.texture, new Rect(0,0,downloadImg.texture.width,downloadImg.texture.height), new Vector2(0.5f,0.5f));
					}
					downloadImg.Dispose();
				}
				
				string[] profs = pieces[4].Split(","[0]);
				menuFunctions.manager.minhasTurmas[c].professores = new string[profs.Length];
				for (int i = 0; i < profs.Length; i++) {
					menuFunctions.manager.minhasTurmas[c].professores[i] = profs[i];
				}
				menuFunctions.manager.minhasTurmas[c].procedimentos = pieces[5];
			}
			// Mounting happens only after every record and image has been processed, so the list
			// is redrawn once per refresh.
			MountClassesList ();
			download.Dispose();
			refreshLoading.SetActive(false);
			btnRefresh.interactable = true;
		}
	}
	
	/// <summary>
	/// Blur and overlay alpha are tweened through callbacks named on menuFunctions. Blur is used
	/// only when canAddBlur is set.
	/// </summary>
	public virtual void ShowLogoutDialog () {
		if (menuFunctions.canAddBlur) {
			menuFunctions.cameraBlur.enabled = true;
			iTween.ValueTo (menuFunctions.gameObject, iTween.Hash ( "from", menuFunctions.cameraBlur.blurSize, "to", 6f, "time", 0.4f, "easetype", "linear", "onupdate", "UpdateBlurSize"));
		}

		menuFunctions.alphaBG_Logout.gameObject.SetActive(true);
		iTween.ValueTo (menuFunctions.gameObject, iTween.Hash ( "from", menuFunctions.alphaBG_Logout.color.a, "to", 0.6f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBGLogout"));

		pnlLogout.SetActive(true);
	}
	
	public virtual void LogoutYes () {
		// Session length in seconds is formatted with "0", which rounds to a whole number. For
		// example, 125.6 s is sent as "126".
		float sessionTime = Time.time - menuFunctions.sessionStart;
		menuFunctions.manager.SendUnfinishedPlay();

		// Unfinished play and the session report are sent before the user is cleared and the scene
		// reloads.
		StartCoroutine(menuFunctions.manager.SendUserSession(sessionTime.ToString("0"), menuFunctions.pacienteVirtual.appVersion));
		if (menuFunctions.canAddBlur) {
			iTween.ValueTo (menuFunctions.gameObject, iTween.Hash ( "from", menuFunctions.cameraBlur.blurSize, "to", 0f, "time", 0.4f, "easetype", "linear", "onupdate", "UpdateBlurSize", "oncomplete", "DisableBlur"));
			iTween.ValueTo (menuFunctions.gameObject, iTween.Hash ( "from", menuFunctions.alphaBG_Logout.color.a, "to", 0f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBGLogout"));
		}
		menuFunctions.gamePaused = false;
		menuFunctions.loadingTxtCenter.SetActive(true);
		pnlLogout.SetActive(false);
		// Clearing the stored user before reloading the current scene means the reload starts
		// without a logged-in user.
		PlayerPrefs.SetString("currentUser", string.Empty);
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public virtual void LogoutNo () {
		iTween.ValueTo (menuFunctions.gameObject, iTween.Hash ( "from", menuFunctions.alphaBG_Logout.color.a, "to", 0f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBGLogout", "oncomplete", "HideBGLogout"));
		menuFunctions.gamePaused = false;
		// Game panels come back only while the game is not over. Controls return only after
		// mission 3.
		if (!menuFunctions.pacienteVirtual.gameOver) {
			if (menuFunctions.pacienteVirtual.isStudy) menuFunctions.pacienteVirtual.pnlTransparency.SetActive(true);
			menuFunctions.pnlMission.SetActive(true);
			if (menuFunctions.pacienteVirtual.currentMission > 3) menuFunctions.pacienteVirtual.pnlControls.SetActive(true);
		}
		pnlLogout.SetActive(false);
		if (menuFunctions.canAddBlur) {
			iTween.ValueTo (menuFunctions.gameObject, iTween.Hash ( "from", menuFunctions.cameraBlur.blurSize, "to", 0f, "time", 0.4f, "easetype", "linear", "onupdate", "UpdateBlurSize", "oncomplete", "DisableBlur"));
			iTween.ValueTo (menuFunctions.gameObject, iTween.Hash ( "from", menuFunctions.alphaBG_Logout.color.a, "to", 0f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBGLogout"));
		}
	}

	// ADD CLASSES ===========
	public virtual void BtnAddClass () {
		StartCoroutine(RequestAddClass());
	}
	
	/// <summary>
	/// The error label is hidden at the start, so a message from an earlier attempt does not
	/// linger.
	/// </summary>
	public virtual IEnumerator RequestAddClass () {
		errorClass.gameObject.SetActive(false);
		if (inputClass.text.Trim() != string.Empty) {
			classLoading.SetActive(true);
			
			WWWForm form = new WWWForm();
			print ("currentuser = " + PlayerPrefs.GetString("currentUser"));
			form.AddField("email", PlayerPrefs.GetString("currentUser"));
			// The field text is sent as typed. The trim is used only to check that the field is
			// not empty.
			form.AddField("turma", inputClass.text);
			form.AddField("lang", PlayerPrefs.GetInt("lang").ToString());
			
			WWW download = new WWW("http://www.server.example/dentalsimulator/professor/webservice/addClass.php", form);

			yield return download;

			if(!string.IsNullOrEmpty(download.error)) {
				
				// A transport error shows a fixed message in the user's language and leaves the
				// field contents in place.
				if (PlayerPrefs.GetInt("lang") == 0) 		errorClass.text = "Sem conexão com a internet";
				else if (PlayerPrefs.GetInt("lang") == 1) 	errorClass.text = "No internet connection";
				else if (PlayerPrefs.GetInt("lang") == 2) 	errorClass.text = "Sin conexión a internet";
				else if (PlayerPrefs.GetInt("lang") == 3) 	errorClass.text = "Nema internet konekcije";
				errorClass.color = Color.red;
				errorClass.gameObject.SetActive(true);
				print("Error: " + download.error );
				download.Dispose();
				classLoading.SetActive(false);
			} else {
				// A reply that splits on '#' into exactly two parts is an error, and the second
				// part is shown. For example, "x#Invalid code" shows "Invalid code". Any other
				// reply counts as success.
				string[] pieces = download.text.Split("#"[0]);
				if (pieces.Length == 2) {
					errorClass.text = pieces[1];
					errorClass.color = Color.red;
					print (download.text);
					errorClass.gameObject.SetActive(true);
				} else {
					// On success the class list is requested again, the field is cleared and the
					// control collapses.
					StartCoroutine(RequestMyClasses());
					inputClass.text = string.Empty;
					CollipseAddClassBtn();
				}
				
				download.Dispose();
				classLoading.SetActive(false);
			}
		} else if (inputClass.text.Trim() == string.Empty) {
			Color tempRed = new Color(1,0.88f,0.88f,1);
			ColorBlock colors = inputClass.colors;
			colors.normalColor = tempRed;
			inputClass.colors = colors;
		}
	}
	
	/// <summary>
	/// Upper-cases the entered code and resets the normal color to white, which clears the red tint
	/// set for an empty submission.
	/// </summary>
	public virtual void RestoreClassField () {
		inputClass.text = inputClass.text.ToUpper();
		Color tempNormal = new Color(1,1,1,1);
		ColorBlock colors = inputClass.colors;
		colors.normalColor = tempNormal;
		inputClass.colors = colors;
	}
}
