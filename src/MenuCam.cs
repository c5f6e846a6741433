/************************************************
 ************** C# UnityScript Port *************
*************************************************/

using UnityEngine;
using System.Collections;
using System;
	
/// <summary>
/// Runs the start menu's account flow and then hands the patient scene to the Mouth component. It
/// slides the login, sign-up, password-reset, profile and logout panels with iTween, and posts
/// forms to the server in WWW coroutines. PlayerPrefs carries the current user, session count, user
/// id and class id between these steps.
/// </summary>
[System.Serializable]
public class MenuCam : MonoBehaviour
{
	public MenuFunctions menuFunctions;
	public Manager manager;
	public Mouth pacienteVirtual;
	/// <summary>
	/// Text fields in focus order. currentFieldOrder indexes this array: FindCurrentIndex syncs it
	/// from the UI manager's focus, and ShowInscrever sets it to 2.
	/// </summary>
	public UITextField[] fieldsOrder;
	public int currentFieldOrder;
	public Light mainLight;
	/// <summary>
	/// Login fields: index 0 is the e-mail and index 1 the password, as Entrar and LoginTrue read
	/// them.
	/// </summary>
	public Field[] entrarFields;
	/// <summary>
	/// Sign-up fields: 0 name, 1 e-mail, 2 password, 3 class (turma). Only the class may be left
	/// blank.
	/// </summary>
	public Field[] inscreverFields;
	public GameObject entrarPanel;
	public GameObject inscreverPanel;
	public GameObject naotemconta;
	public SpriteText erroEntrar;
	public SpriteText erroInscrever;
	public GameObject loadingIcon;
	public GameObject loadingIconInscrever;
	public BtnCheck check;
	public GameObject userIcon;
	public SpriteText userTxt;
	public GameObject dirPanel;
	public GameObject esqPanel;
	public GameObject escolhaPanel;
	public GameObject polegarPanel;
	public GameObject indicadorPanel;
	public GameObject escolhaDedoPanel;
	public GameObject title;
	public GameObject pivotCamera;
	/// <summary>
	/// Set true by LoginTrue; nothing else in this class reads or clears it.
	/// </summary>
	public bool flag;
	public Camera cam;
	public GameObject esqueceuSenhaPanel;
	public Field esqueceuSenhaField;
	public GameObject esqueceuSenhaLoadingIcon;
	public SpriteText esqueceuSenhaTxt;
	public SpriteText esqueceuSenhaMsgTxt;
	public GameObject esqueceuSenhaCancelBtn;
	public SpriteText esqueceuSenhaCancelBtnTxt;
	public GameObject esqueceuSenhaEnviarBtn;
	public GameObject editarPerfilPanel;
	/// <summary>
	/// Profile fields: 0 name, 1 password, 2 class. LoadPerfilInfo fills them and SavePerfilInfo
	/// posts them.
	/// </summary>
	public Field[] editarPerfilFields;
	public SpriteText editarPerfilMsgText;
	public GameObject editarPerfilLoadingIcon;
	public SpriteText editarPerfilEmailTxt;
	public GameObject editarPerfilSucessIcon;
	public GameObject editarPerfilSalvarBtn;
	public GameObject deslogarPanel;
	/// <summary>
	/// Time.time at the start of the current session. Every start path and LoginTrue reset it, and
	/// Deslogar and OnApplicationQuit subtract it from Time.time to get sessionDuration in seconds.
	/// </summary>
	public float sessionStart;
	public float sessionDuration;
	public GameObject modoEstudoBtn;
	public GameObject modoSimulacaoBtn;
	public GameObject btnSairTutorial;
	public GameObject helpPanel;
	public GameObject helpBtn;
	/// <summary>
	/// While true, Update quits the app on Escape. Every start path and LoginTrue set it false, and
	/// nothing in this class sets it back to true.
	/// </summary>
	public bool canQuit = true;
	public GameObject btnSair;
	public bool inscreverShowing;
	public GameObject tutorialPanel;
	public GameObject[] btnsSair;
	public SpriteText txtSair;
	
	public virtual void Start()
	{
		// manager stays unassigned when no object carries the "Manager" tag. OnApplicationQuit is
		// the only method here that tests it before use.
		if (GameObject.FindGameObjectWithTag("Manager"))
		{
			manager = (Manager)GameObject.FindGameObjectWithTag("Manager").GetComponent("Manager");
		}
	}
	
	public virtual void StartTutorial()
	{
		// Picks the welcome text from the "lang" preference, 0 to 3. PlayerPrefs.GetInt returns 0
		// for a missing key, so that case gets the first text; any other value leaves the panel's
		// previous text in place.
		if (PlayerPrefs.GetInt("lang") == 0)
		{
			pacienteVirtual.tutorialPanelTxt.text = "Bem vindo! \nVamos fazer um tutorial rápido.\nPrimeiro, vamos ver como mudar o ângulo da câmera.";
		}
		else if (PlayerPrefs.GetInt("lang") == 1)
		{
			pacienteVirtual.tutorialPanelTxt.text = "Welcome! \nLet's do a quick tutorial.\nFirst, let's see how to change the camera angle.";
		}
		else if (PlayerPrefs.GetInt("lang") == 2)
		{
			pacienteVirtual.tutorialPanelTxt.text = "¡Bienvenido! \nVamos a hacer un tutorial rápido.\nEn primer lugar, vamos a ver cómo cambiar el ángulo de la cámara.";
		}
		else if (PlayerPrefs.GetInt("lang") == 3)
		{
			pacienteVirtual.tutorialPanelTxt.text = "Dobrodošli!\nOvo je kratak priručnik.\nPrvo, pogledajte kako da promenite ugao gledanja";
		}
		pacienteVirtual.tutorialPanel.SetActive(true);
		// Starting any session disables Escape-to-quit.
		canQuit = false;
		sessionStart = Time.time;
		// The Mouth play timer and the session timer share the same start time.
		pacienteVirtual.playStart = Time.time;
		pacienteVirtual.isTutorial = true;
		pacienteVirtual.gameOver = false;
		pacienteVirtual.CloseMouth();
	}
	
	public virtual void StartNewGame()
	{
		canQuit = false;
		sessionStart = Time.time;
		pacienteVirtual.playStart = Time.time;
		pacienteVirtual.isTutorial = false;
	}
	
	public virtual void StartNewStudyGame()
	{
		canQuit = false;
		sessionStart = Time.time;
		pacienteVirtual.playStart = Time.time;
		pacienteVirtual.isTutorial = false;
		// Same as StartNewGame, but it also puts the Mouth component into study mode.
		pacienteVirtual.isStudy = true;
	}
	
	/// <summary>
	/// Linear scan of fieldsOrder, so the last matching entry wins. If the focused object is not in
	/// the array, currentFieldOrder keeps its old value.
	/// </summary>
	public virtual void FindCurrentIndex()
	{
		for (int i = 0; i < fieldsOrder.Length; i++)
		{
			if (Equals(fieldsOrder[i], UIManager.instance.FocusObject))
			{
				currentFieldOrder = i;
			}
		}
	}
	
	public virtual void Update()
	{
		if (canQuit)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Application.Quit();
			}
		}
	}
	
	/// <summary>
	/// Called after the server accepts a login (isFromLoginPanel true) or a sign-up (false).
	/// isFirstTime is true when the returned session count is "1", which sends the user to the
	/// tutorial instead of the main menu.
	/// </summary>
	public virtual void LoginTrue( bool isFromLoginPanel,  bool isFirstTime)
	{
		flag = true;
		erroEntrar.renderer.enabled = false;
		HideEntrar();
		HideInscrever();
		userIcon.SetActive(true);
		// The displayed name and the stored currentUser are the e-mail typed in the panel that
		// succeeded. LoadPerfilInfo, SavePerfilInfo and OnApplicationQuit all rely on this
		// preference.
		if (isFromLoginPanel)
		{
			userTxt.text = entrarFields[0].textField.text;
			PlayerPrefs.SetString("currentUser", entrarFields[0].textField.text);
		}
		else
		{
			userTxt.text = inscreverFields[1].textField.text;
			PlayerPrefs.SetString("currentUser", inscreverFields[1].textField.text);
		}
		userTxt.SetColor(userTxt.color);
		// The 0.4 s delay matches the 0.4 s slide-out of the panels hidden just above, so the user
		// icon drops in once they have left.
		iTween.MoveBy(userIcon, new Hashtable {{"y", -1.3f}, {"time", 0.4f}, {"delay", 0.4f}, {"easetype", "easeOutBack"}, {"islocal", true}});
		if (isFirstTime)
		{
			// StartTutorial makes this same language choice again, so the text ends up the same
			// either way.
			if (PlayerPrefs.GetInt("lang") == 0)
			{
				pacienteVirtual.tutorialPanelTxt.text = "Bem vindo! \nVamos fazer um tutorial rápido.\nPrimeiro, vamos ver como mudar o ângulo da câmera.";
			}
			else if (PlayerPrefs.GetInt("lang") == 1)
			{
				pacienteVirtual.tutorialPanelTxt.text = "Welcome! \nLet's do a quick tutorial.\nFirst, let's see how to change the camera angle.";
			}
			else if (PlayerPrefs.GetInt("lang") == 2)
			{
				pacienteVirtual.tutorialPanelTxt.text = "¡Bienvenido! \nVamos a hacer un tutorial rápido.\nEn primer lugar, vamos a ver cómo cambiar el ángulo de la cámara.";
			}
			else if (PlayerPrefs.GetInt("lang") == 3)
			{
				pacienteVirtual.tutorialPanelTxt.text = "Dobrodošli!\nOvo je kratak priručnik.\nPrvo, pogledajte kako da promenite ugao gledanja";
			}
			StartTutorial();
		}
		else
		{
			// Shows the main menu after 0.7 s, once the panel slide-outs have finished.
			Invoke("ShowStartButtons", 0.7f);
		}
		// Must run after currentUser is written above, because LoadPerfilInfo posts that
		// preference as the e-mail.
		StartCoroutine(LoadPerfilInfo());
		StartCoroutine(manager.SendUserAction("Login", string.Empty, string.Empty, string.Empty));
		// Resets the session clock after StartTutorial may already have set it; both read the same
		// frame time.
		sessionStart = Time.time;
		pacienteVirtual.playStart = Time.time;
		canQuit = false;
	}
	
	public virtual void ShowStartButtons()
	{
		menuFunctions.ShowMenuPrincipal();
	}
	
	public virtual IEnumerator Entrar()
	{
		// Both fields must be non-empty as typed. Whitespace alone counts as filled here.
		if (entrarFields[0].textField.text != string.Empty && entrarFields[1].textField.text != string.Empty)
		{
			// The e-mail check only looks for an '@' and a '.' anywhere in the text; for example
			// "a.b@c" passes. On failure the e-mail text turns red and nothing is sent.
			if (!entrarFields[0].textField.text.Contains("@") || !entrarFields[0].textField.text.Contains("."))
			{
				entrarFields[0].textField.spriteText.SetColor(new Color(0.706f, 0f, 0f, 1f));
			}
			else
			{
				// With remember-me on, the trimmed e-mail is kept; the stored password is blanked
				// in both branches.
				if (check.check)
				{
					PlayerPrefs.SetInt("lembreme", 1);
					PlayerPrefs.SetString("email", entrarFields[0].textField.text.Trim());
					PlayerPrefs.SetString("senha", string.Empty);
				}
				else
				{
					PlayerPrefs.SetInt("lembreme", 0);
					PlayerPrefs.SetString("email", string.Empty);
					PlayerPrefs.SetString("senha", string.Empty);
				}
				loadingIcon.SetActive(true);
				WWWForm form = new WWWForm();
				form.AddField("email", entrarFields[0].textField.text.Trim());
				form.AddField("senha", entrarFields[1].textField.text.Trim());
				// Device model, operating system and app version are sent along with the
				// credentials.
				form.AddField("device", SystemInfo.deviceModel);
				form.AddField("SO", SystemInfo.operatingSystem);
				form.AddField("appVersion", pacienteVirtual.appVersion);
				WWW download = new WWW("http://www.dental-sim.example/odonto/checkLogin_v05.php", form);
				// The coroutine is suspended here until the request finishes.
				yield return download;
				// On a network error it shows the message, hides the spinner and stops. The
				// remember-me preferences written above are already saved.
				if (!string.IsNullOrEmpty(download.error))
				{
					erroEntrar.text = "Sem conexão com a internet";
					erroEntrar.SetColor(erroEntrar.color);
					erroEntrar.renderer.enabled = true;
					print("Error: " + download.error);
					download.Dispose();
					loadingIcon.SetActive(false);
					yield break;
				}
				// An exact "ERRO" reply means the credentials were rejected.
				if (download.text == "ERRO")
				{
					erroEntrar.text = "Senha e/ou e-mail incorretos";
					erroEntrar.SetColor(erroEntrar.color);
					print(download.text);
					erroEntrar.renderer.enabled = true;
				}
				else
				{
					// Any other reply is read as "numSession#userid#turmaid". For example,
					// "1#42#7" stores session 1, user 42 and class 7, and because the session
					// count is "1" it calls LoginTrue(true, true), which starts the tutorial.
					string[] pieces = download.text.Split('#');
					PlayerPrefs.SetString("numSession", pieces[0]);
					PlayerPrefs.SetString("userid", pieces[1]);
					PlayerPrefs.SetString("turmaid", pieces[2]);
					if (pieces[0] == "1")
					{
						LoginTrue(true, true);
					}
					else
					{
						LoginTrue(true, false);
					}
				}
				download.Dispose();
				loadingIcon.SetActive(false);
			}
		}
		else
		{
			// Flags each empty field. The e-mail is tested after trimming and the password as
			// typed.
			if (entrarFields[0].textField.text.Trim() == string.Empty)
			{
				entrarFields[0].EmptyWarning();
			}
			if (entrarFields[1].textField.text == string.Empty)
			{
				entrarFields[1].EmptyWarning();
			}
			if (!entrarFields[0].textField.text.Contains("@") || !entrarFields[0].textField.text.Contains("."))
			{
				entrarFields[0].textField.spriteText.SetColor(new Color(0.706f, 0f, 0f, 1f));
			}
		}
	}
	
	public virtual IEnumerator Inscrever()
	{
		// Name and e-mail must be non-empty after trimming and the password as typed; the class
		// field is optional.
		if (inscreverFields[0].textField.text.Trim() != string.Empty && inscreverFields[1].textField.text.Trim() != string.Empty && inscreverFields[2].textField.text != string.Empty)
		{
			if (inscreverFields[1].textField.text.Contains("@") && inscreverFields[1].textField.text.Contains("."))
			{
				loadingIconInscrever.renderer.enabled = true;
				WWWForm form = new WWWForm();
				form.AddField("nome", inscreverFields[0].textField.text.Trim());
				form.AddField("email", inscreverFields[1].textField.text.Trim());
				form.AddField("senha", inscreverFields[2].textField.text.Trim());
				form.AddField("turma", inscreverFields[3].textField.text.Trim());
				form.AddField("device", SystemInfo.deviceModel);
				form.AddField("SO", SystemInfo.operatingSystem);
				form.AddField("appVersion", pacienteVirtual.appVersion);
				WWW download = new WWW("http://www.dental-sim.example/odonto/insertUser.php", form);
				yield return download;
				if (!string.IsNullOrEmpty(download.error))
				{
					print("Error: " + download.error);
					erroInscrever.text = "Sem conexão com a internet";
					erroInscrever.SetColor(new Color(0.706f, 0f, 0f, 1f));
					erroInscrever.renderer.enabled = true;
					download.Dispose();
					loadingIconInscrever.SetActive(false);
					yield break;
				}
				// Server codes: "ERRO1" is a generic failure, "ERRO2" an e-mail already
				// registered, "ERRO3" an unknown class (which also turns the class field red).
				if (download.text == "ERRO1")
				{
					print("ERRO");
					erroInscrever.text = "erro. tente mais tarde.";
					erroInscrever.SetColor(new Color(0.706f, 0f, 0f, 1f));
					erroInscrever.renderer.enabled = true;
				}
				else if (download.text == "ERRO2")
				{
					print("ERRO2");
					erroInscrever.text = "e-mail já cadastrado.";
					erroInscrever.SetColor(new Color(0.706f, 0f, 0f, 1f));
					erroInscrever.renderer.enabled = true;
				}
				else if (download.text == "ERRO3")
				{
					print("ERRO3");
					erroInscrever.text = "esta turma não existe. Você pode deixar em branco e editar mais tarde.";
					erroInscrever.SetColor(new Color(0.706f, 0f, 0f, 1f));
					erroInscrever.renderer.enabled = true;
					inscreverFields[3].textField.spriteText.SetColor(new Color(0.706f, 0f, 0f, 1f));
				}
				else
				{
					erroInscrever.renderer.enabled = false;
					// Success replies use the same "numSession#userid#turmaid" format as login,
					// with a count of "1" meaning first session.
					string[] pieces = download.text.Split('#');
					PlayerPrefs.SetString("numSession", pieces[0]);
					PlayerPrefs.SetString("userid", pieces[1]);
					PlayerPrefs.SetString("turmaid", pieces[2]);
					if (pieces[0] == "1")
					{
						LoginTrue(false, true);
					}
					else
					{
						LoginTrue(false, false);
					}
				}
				download.Dispose();
				loadingIconInscrever.SetActive(false);
			}
			else
			{
				inscreverFields[1].textField.spriteText.SetColor(new Color(0.706f, 0f, 0f, 1f));
			}
		}
		else
		{
			if (inscreverFields[0].textField.text.Trim() == string.Empty)
			{
				inscreverFields[0].EmptyWarning();
			}
			if (inscreverFields[1].textField.text.Trim() == string.Empty)
			{
				inscreverFields[1].EmptyWarning();
			}
			if (inscreverFields[2].textField.text.Trim() == string.Empty)
			{
				inscreverFields[2].EmptyWarning();
			}
			if (!inscreverFields[1].textField.text.Contains("@") && !inscreverFields[1].textField.text.Contains("."))
			{
				inscreverFields[1].textField.spriteText.SetColor(new Color(0.706f, 0f, 0f, 1f));
			}
		}
	}
	
	public virtual void ShowEntrar()
	{
		// Panels are parked off-screen at y -8 and slide to -2.94. The 0.4 s delay lets any 0.4 s
		// slide-out finish first.
		iTween.MoveTo(entrarPanel, new Hashtable {{"y", -2.941495f}, {"time", 0.4f}, {"delay", 0.4f}, {"easetype", "easeOutBack"}, {"islocal", true}});
		iTween.MoveTo(naotemconta, new Hashtable {{"y", -4.803381f}, {"time", 0.4f}, {"delay", 0.4f}, {"easetype", "easeOutBack"}, {"islocal", true}});
	}
	
	public virtual void ShowInscrever()
	{
		// Focuses fieldsOrder[2], so the array needs at least three entries.
		currentFieldOrder = 2;
		UIManager.instance.FocusObject = fieldsOrder[currentFieldOrder];
		inscreverShowing = true;
		// The "no account" prompt moves lower at once, and the sign-up panel arrives after it.
		iTween.MoveTo(naotemconta, new Hashtable {{"y", -7.336755f}, {"time", 0.4f}, {"easetype", "easeOutBack"}, {"islocal", true}});
		iTween.MoveTo(inscreverPanel, new Hashtable {{"y", -2.941495f}, {"time", 0.4f}, {"delay", 0.4f}, {"easetype", "easeOutBack"}, {"islocal", true}});
	}
	
	public virtual void HideInscrever()
	{
		inscreverShowing = false;
		iTween.MoveTo(inscreverPanel, new Hashtable {{"y", -8}, {"time", 0.4f}, {"easetype", "easeInBack"}, {"islocal", true}});
	}
	
	public virtual void HideEntrar()
	{
		iTween.MoveTo(entrarPanel, new Hashtable {{"y", -8}, {"time", 0.4f}, {"easetype", "easeInBack"}, {"islocal", true}});
		iTween.MoveTo(naotemconta, new Hashtable {{"y", -8}, {"time", 0.4f}, {"easetype", "easeInBack"}, {"islocal", true}});
	}
	
	public virtual void LadoDireito()
	{
		// sideChosen is "0" for the right side and "1" for the left. The camera pivot turns to -30
		// degrees of yaw here and +30 in LadoEsquerdo, keeping its current roll.
		pacienteVirtual.sideChosen = "0";
		if (GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("LadoDireito_" + PlayerPrefs.GetString("turma"));
		}
		pacienteVirtual.SetIsRightSide(true);
		iTween.RotateTo(pivotCamera, new Hashtable {{"rotation", new Vector3(0, -30f, pivotCamera.transform.localEulerAngles.z)}, {"time", 1f}, {"easetype", "easeInOutQuad"}});
		// Gives the light a small relative turn, opposite in sign to the one in LadoEsquerdo.
		iTween.RotateBy(mainLight.gameObject, new Hashtable {{"y", -0.05f}, {"time", 1f}, {"easetype", "easeInOutQuad"}});
		// Tweens the field of view from its current value to 40 over 1 s. iTween passes each
		// intermediate value to an UpdateCam method on pivotCamera.
		iTween.ValueTo(pivotCamera, new Hashtable {{"from", cam.fieldOfView}, {"to", 40f}, {"time", 1f}, {"easetype", "easeInOutQuad"}, {"onupdate", "UpdateCam"}});
		pacienteVirtual.CloseMouth();
		// Choosing a side closes the mouth and restarts missions from 0.
		pacienteVirtual.currentMission = 0;
	}
	
	public virtual void LadoEsquerdo()
	{
		pacienteVirtual.sideChosen = "1";
		if (GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("LadoEsquerdo_" + PlayerPrefs.GetString("turma"));
		}
		pacienteVirtual.SetIsRightSide(false);
		iTween.RotateTo(pivotCamera, new Hashtable {{"rotation", new Vector3(0, 30f, pivotCamera.transform.localEulerAngles.z)}, {"time", 1f}, {"easetype", "easeInOutQuad"}});
		iTween.RotateBy(mainLight.gameObject, new Hashtable {{"y", 0.05f}, {"time", 1f}, {"easetype", "easeInOutQuad"}});
		iTween.ValueTo(pivotCamera, new Hashtable {{"from", cam.fieldOfView}, {"to", 40f}, {"time", 1f}, {"easetype", "easeInOutQuad"}, {"onupdate", "UpdateCam"}});
		pacienteVirtual.CloseMouth();
		pacienteVirtual.currentMission = 0;
	}
	
	public virtual IEnumerator EnviarEsqueci()
	{
		if (esqueceuSenhaField.textField.text.Trim() != string.Empty)
		{
			// '@' and '.' are checked separately; each failure turns the field red and sends
			// nothing.
			if (esqueceuSenhaField.textField.text.Contains("@"))
			{
				if (esqueceuSenhaField.textField.text.Contains("."))
				{
					esqueceuSenhaLoadingIcon.SetActive(true);
					WWWForm form = new WWWForm();
					form.AddField("email", esqueceuSenhaField.textField.text.Trim());
					WWW download = new WWW("http://www.dental-sim.example/odonto/esqueciMinhaSenha.php", form);
					yield return download;
					if (!string.IsNullOrEmpty(download.error))
					{
						print("Error: " + download.error);
						esqueceuSenhaTxt.text = "Sem conexão com a internet";
						esqueceuSenhaTxt.SetColor(new Color(0.706f, 0f, 0f, 1f));
						esqueceuSenhaTxt.renderer.enabled = true;
						download.Dispose();
						esqueceuSenhaLoadingIcon.SetActive(false);
						yield break;
					}
					// "ERRO1" means the e-mail was not found. "OK" switches to the confirmation
					// layout. Any other reply changes nothing except hiding the spinner.
					if (download.text == "ERRO1")
					{
						print("ERRO1");
						esqueceuSenhaTxt.text = "não encontramos seu e-mail";
						esqueceuSenhaTxt.SetColor(new Color(0.706f, 0f, 0f, 1f));
						esqueceuSenhaTxt.renderer.enabled = true;
					}
					else if (download.text == "OK")
					{
						print("OK");
						esqueceuSenhaMsgTxt.renderer.enabled = true;
						// On success the cancel button moves to the centre and becomes "OK", and
						// the send button and field are hidden.
						Vector3 localPosition = esqueceuSenhaCancelBtn.transform.localPosition;
						localPosition.x = 0;
						esqueceuSenhaCancelBtn.transform.localPosition = localPosition;
						esqueceuSenhaCancelBtnTxt.text = "OK";
						esqueceuSenhaCancelBtnTxt.SetColor(esqueceuSenhaCancelBtnTxt.color);
						esqueceuSenhaEnviarBtn.SetActive(false);
						esqueceuSenhaTxt.renderer.enabled = false;
						esqueceuSenhaField.gameObject.SetActive(false);
					}
					download.Dispose();
					esqueceuSenhaLoadingIcon.SetActive(false);
				}
				else
				{
					esqueceuSenhaField.textField.spriteText.SetColor(new Color(0.706f, 0f, 0f, 1f));
				}
			}
			else
			{
				esqueceuSenhaField.textField.spriteText.SetColor(new Color(0.706f, 0f, 0f, 1f));
			}
		}
		else
		{
			if (esqueceuSenhaField.textField.text.Trim() == string.Empty)
			{
				esqueceuSenhaField.EmptyWarning();
			}
			if (!esqueceuSenhaField.textField.text.Contains("@") && !esqueceuSenhaField.textField.text.Contains("."))
			{
				esqueceuSenhaField.textField.spriteText.SetColor(new Color(0.706f, 0f, 0f, 1f));
			}
		}
	}
	
	public virtual void CancelEsqueci()
	{
		HideEsqueceuPanel();
	}
	
	public virtual void ShowEsqueceuPanel()
	{
		// Restores the layout that a successful send changed, so reopening the panel always starts
		// at the input step.
		esqueceuSenhaTxt.renderer.enabled = true;
		esqueceuSenhaField.gameObject.SetActive(true);
		esqueceuSenhaMsgTxt.renderer.enabled = false;
		Vector3 localPosition = esqueceuSenhaCancelBtn.transform.localPosition;
		localPosition.x = -0.2266371f;
		esqueceuSenhaCancelBtn.transform.localPosition = localPosition;
		esqueceuSenhaCancelBtnTxt.text = "CANCELAR";
		esqueceuSenhaCancelBtnTxt.SetColor(esqueceuSenhaCancelBtnTxt.color);
		esqueceuSenhaEnviarBtn.SetActive(true);
		esqueceuSenhaTxt.text = "Digite seu e-mail e lhe enviaremos sua senha!";
		esqueceuSenhaTxt.SetColor(new Color(0f, 0f, 0f, 1f));
		HideEntrar();
		HideInscrever();
		iTween.MoveTo(esqueceuSenhaPanel, new Hashtable {{"y", -0.9074237f}, {"time", 0.4f}, {"delay", 0.4f}, {"easetype", "easeOutBack"}, {"islocal", true}});
	}
	
	public virtual void HideEsqueceuPanel()
	{
		ShowEntrar();
		// Parks the reset panel off-screen at y -11, while ShowEntrar brings the login panel back
		// after 0.4 s.
		iTween.MoveTo(esqueceuSenhaPanel, new Hashtable {{"y", -11}, {"time", 0.4f}, {"easetype", "easeInBack"}, {"islocal", true}});
	}
	
	public virtual void SalvarEditar()
	{
		// Name and password must be filled in; the class may be blank.
		if (editarPerfilFields[0].textField.text != string.Empty && editarPerfilFields[1].textField.text != string.Empty)
		{
			StartCoroutine(SavePerfilInfo());
			// Disabling the save button's collider blocks a second submission. ShowEditPerfilPanel
			// re-enables it.
			editarPerfilSalvarBtn.collider.enabled = false;
		}
		else
		{
			if (editarPerfilFields[0].textField.text.Trim() == string.Empty)
			{
				editarPerfilFields[0].EmptyWarning();
			}
			if (editarPerfilFields[1].textField.text == string.Empty)
			{
				editarPerfilFields[1].EmptyWarning();
			}
		}
	}
	
	public virtual void CancelarEditar()
	{
		HideEditPerfilPanel();
	}
	
	public virtual void ShowEditPerfilPanel()
	{
		editarPerfilSalvarBtn.collider.enabled = true;
		editarPerfilMsgText.renderer.enabled = false;
		editarPerfilSucessIcon.renderer.enabled = false;
		// The edit, logout and help panels share one layout: y 0 is on-screen and y -11.5 is
		// parked.
		iTween.MoveTo(editarPerfilPanel, new Hashtable {{"y", 0}, {"time", 1f}, {"easetype", "easeOutBounce"}, {"islocal", true}});
	}
	
	public virtual void HideEditPerfilPanel()
	{
		iTween.MoveTo(editarPerfilPanel, new Hashtable {{"y", -11.5f}, {"time", 0.4f}, {"easetype", "easeInQuad"}, {"islocal", true}});
	}
	
	public virtual IEnumerator LoadPerfilInfo()
	{
		WWWForm form = new WWWForm();
		form.AddField("email", PlayerPrefs.GetString("currentUser"));
		WWW download = new WWW("http://www.dental-sim.example/odonto/getPerfilInfo.php", form);
		yield return download;
		if (!string.IsNullOrEmpty(download.error))
		{
			print("Error: " + download.error);
			download.Dispose();
			yield break;
		}
		// The reply is read as "name#password#class". The class field is only overwritten when the
		// class is non-empty, but the "turma" preference is always set, possibly to empty.
		string[] _fields = download.text.Split('#');
		editarPerfilFields[0].SetText(_fields[0]);
		editarPerfilFields[1].SetText(_fields[1]);
		if (_fields[2] != string.Empty)
		{
			editarPerfilFields[2].SetText(_fields[2]);
		}
		PlayerPrefs.SetString("turma", _fields[2]);
		editarPerfilEmailTxt.text = PlayerPrefs.GetString("currentUser");
		editarPerfilEmailTxt.SetColor(editarPerfilEmailTxt.color);
		if (GoogleAnalytics.instance)
		{
			// "turma" is the suffix of every analytics screen name logged in this class.
			GoogleAnalytics.instance.LogScreen("Login_" + PlayerPrefs.GetString("turma"));
		}
	}
	
	public virtual IEnumerator SavePerfilInfo()
	{
		editarPerfilLoadingIcon.SetActive(true);
		WWWForm form = new WWWForm();
		// The account is identified by the stored currentUser e-mail, not by a field on the panel.
		form.AddField("email", PlayerPrefs.GetString("currentUser"));
		form.AddField("nome", editarPerfilFields[0].textField.text.Trim());
		form.AddField("senha", editarPerfilFields[1].textField.text.Trim());
		form.AddField("turma", editarPerfilFields[2].textField.text.Trim());
		WWW download = new WWW("http://www.dental-sim.example/odonto/setPerfilInfo.php", form);
		yield return download;
		if (!string.IsNullOrEmpty(download.error))
		{
			print("Error: " + download.error);
			editarPerfilMsgText.text = "Sem conexão com a internet";
			editarPerfilMsgText.SetColor(new Color(0.706f, 0f, 0f, 1f));
			editarPerfilMsgText.renderer.enabled = true;
			download.Dispose();
			editarPerfilLoadingIcon.SetActive(false);
			yield break;
		}
		// "ERRO1" means an unknown class and turns the class field red. "OK" shows the success
		// icon and closes the panel after 1 s. Any other reply shows a generic failure.
		if (download.text == "ERRO1")
		{
			print("ERRO1");
			editarPerfilMsgText.text = "esta turma não existe. Você pode deixar em branco e editar mais tarde.";
			editarPerfilMsgText.SetColor(new Color(0.706f, 0f, 0f, 1f));
			editarPerfilMsgText.renderer.enabled = true;
			editarPerfilFields[2].textField.spriteText.SetColor(new Color(0.706f, 0f, 0f, 1f));
		}
		else if (download.text == "OK")
		{
			editarPerfilMsgText.renderer.enabled = false;
			editarPerfilSucessIcon.renderer.enabled = true;
			Invoke("HideEditPerfilPanel", 1f);
		}
		else
		{
			editarPerfilMsgText.text = "não foi possível gravar as alterações, tente mais tarde";
			editarPerfilMsgText.SetColor(new Color(0.706f, 0f, 0f, 1f));
			editarPerfilMsgText.renderer.enabled = true;
		}
		editarPerfilLoadingIcon.SetActive(false);
	}
	
	public virtual void Deslogar()
	{
		if (GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("Logoff_" + PlayerPrefs.GetString("turma"));
		}
		// Hides the exit buttons and shows a loading label while the session is reported.
		for (int i = 0; i < btnsSair.Length; i++)
		{
			btnsSair[i].SetActive(false);
		}
		txtSair.text = "Carregando...";
		txtSair.SetColor(txtSair.color);
		// Duration in seconds, formatted with "0" so it is rounded to a whole number; for example,
		// 125.6 is sent as "126".
		sessionDuration = Time.time - sessionStart;
		StartCoroutine(manager.SendUserSession(sessionDuration.ToString("0"), pacienteVirtual.appVersion));
		manager.SendUnfinishedPlay();
	}
	
	public virtual void Load1()
	{
		// Loads the scene at build index 1.
		Application.LoadLevel(1);
	}
	
	public virtual void HideDeslogarPanel()
	{
		iTween.MoveTo(deslogarPanel, new Hashtable {{"y", -11.5f}, {"time", 0.4f}, {"easetype", "easeInQuad"}, {"islocal", true}});
		// ShowUIMenus waits 0.4 s, the length of the slide-out.
		Invoke("ShowUIMenus", 0.4f);
	}
	
	public virtual void ShowDeslogarPanel()
	{
		iTween.MoveTo(deslogarPanel, new Hashtable {{"y", 0}, {"time", 1f}, {"easetype", "easeOutBounce"}, {"islocal", true}});
		HideUIMenus();
	}
	
	public virtual void HideUIMenus()
	{
		menuFunctions.HideMenus(true);
	}
	
	public virtual void ShowUIMenus()
	{
		menuFunctions.HideMenus(false);
	}
	
	public virtual void RestartSyringe()
	{
		pacienteVirtual.RestartSyringe();
	}
	
	public virtual void OnApplicationQuit()
	{
		// Runs only while someone is logged in. It reports the session, then clears currentUser
		// and resets both ids to "0", so the stored state reads as logged out.
		if (PlayerPrefs.GetString("currentUser") != string.Empty)
		{
			if (GoogleAnalytics.instance)
			{
				GoogleAnalytics.instance.LogScreen("Saiu_do_aplicativo_" + PlayerPrefs.GetString("turma"));
			}
			sessionDuration = Time.time - sessionStart;
			if (manager)
			{
				// manager is checked here because it may never have been found in Start.
				StartCoroutine(manager.SendUserSession(sessionDuration.ToString("0"), pacienteVirtual.appVersion));
				manager.SendUnfinishedPlay();
			}
			PlayerPrefs.SetString("currentUser", string.Empty);
			PlayerPrefs.SetString("turmaid", "0");
			PlayerPrefs.SetString("userid", "0");
		}
	}
	
	public virtual void ShowHelp()
	{
		iTween.MoveTo(helpPanel, new Hashtable {{"y", 0}, {"time", 1f}, {"easetype", "easeOutBounce"}, {"islocal", true}});
	}
	
	public virtual void HideHelp()
	{
		iTween.MoveTo(helpPanel, new Hashtable {{"y", -11.5f}, {"time", 0.4f}, {"easetype", "easeInQuad"}, {"islocal", true}});
	}
	
	public virtual void NextTutorialStep()
	{
		// Delegates to the Mouth component, which owns the tutorial steps.
		pacienteVirtual.NextTutorialStep();
	}
}
