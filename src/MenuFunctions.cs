/*
 * Runs the simulator's menu scene as a set of numbered screens. ShowMenu(id) switches panels, sets
 * the localized title and subtitle, tweens the camera and resets patient flags, and Back maps the
 * current id to its parent screen. Start finds or creates the shared Manager, applies saved
 * PlayerPrefs settings (language, tutorial toggle, university mode, remembered login) and opens
 * screen -1. Button handlers lead from choosing a procedure through side, finger or tooth
 * selection into a mission, or store the choice and load the AR or VR scene. Login, signup and
 * password recovery post forms in coroutines and parse replies split on '#'. Purchases and free
 * trials are tracked in PlayerPrefs and Manager.trialInfo, and blur and overlay fades run through
 * iTween callbacks on this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// One MonoBehaviour holds every menu reference. Apart from manager, the public fields are never
/// assigned in this code, so they must be set on the component; a missing reference throws as soon
/// as a screen that uses it is shown.
/// </summary>
[System.Serializable]
public class MenuFunctions : MonoBehaviour
{
  /// <summary>
  /// Found by tag or created from managerPrefab in Start. Every SendUserAction report, every trial
  /// count and the class list read at login go through this instance.
  /// </summary>
  public Manager manager;
  public GameObject managerPrefab;

  public MenuFunctionsUniversity menuFunctionsUniversity;
  /// <summary>
  /// Shown with the mission panel in university mode and by GoToViewMode. Hidden when the side,
  /// finger or tooth choice screens open.
  /// </summary>
  public GameObject bgLogged;

  public int currentIAPprocedure; //1: INF, 2:NAI

  public GameObject pnlTryForFree;
  public Text lbDialogTry;
  public Button btnTryYes;
  /// <summary>
  /// Parts of the shared dialog used for both the free-trial question and the purchase
  /// confirmation. Yes and No ask a question; Ok alone only acknowledges a message.
  /// </summary>
  public GameObject btnTryNo, btnTryOk, loadingTryForFree;
  public Button[] btnTryForFree;
  /// <summary>
  /// Indices 1 (INF) and 2 (NAI) get the "try for free (n)" text. They match the procedure codes in
  /// currentIAPprocedure and the slots of manager.trialInfo.
  /// </summary>
  public Text[] lbBtnTryForFree;

  /// <summary>
  /// Parallel arrays. In university mode imgsToBeChanged[i] gets imgsToBeChanged_university[i], and
  /// in normal mode imgsToBeChanged_orig[i], so both sprite arrays need at least as many entries as
  /// imgsToBeChanged.
  /// </summary>
  public Image[] imgsToBeChanged;
  public Sprite[] imgsToBeChanged_orig;
  public Sprite[] imgsToBeChanged_university;

  public RectTransform universityProceduresScroll;

  public GameObject[] universityProcedures;
  public GameObject universityProcedures_NothingAvailable;

  /// <summary>
  /// Shown in university mode and on screen 14, hidden on screen 15 and on screen -1 in normal
  /// mode. GoToUniversityMode sets its x position per language.
  /// </summary>
  public RectTransform txtBeta;

  /// <summary>
  /// Turned on only when a login error reply carries code "1". Every new login attempt hides it
  /// again.
  /// </summary>
  public GameObject btnUpdateApp;

  //MODO UNIVERSIDADE
  public string currentClassName = string.Empty;
  public int currentClassId;

  public GameObject pnlMyClasses;
  public GameObject pnlProceduresUniversity;
  public GameObject pnlLogged;
  public Text txtLoggedAs;

  public RectTransform btnSobre;

  /// <summary>
  /// These three arrays are recolored with barUniversityColor or barNormalColor when the mode
  /// changes. Null entries are skipped, so gaps in the arrays are allowed.
  /// </summary>
  public Image[] imgsBar;
  public Image[] imgsIcon;
  public Text[] txtBlue;

  public GameObject btnGoToUniversityMode, btnGoToNormalMode;
  public Color barNormalColor;
  public Color barUniversityColor;
  public Image barObj;
  public ViewModeManager viewModeManager;
  /// <summary>
  /// GoToViewMode turns all of these on.
  /// </summary>
  public GameObject[] pins;
  public GameObject loadingTxtBottom;
  /// <summary>
  /// GoToViewMode replaces its four translations, indexed by the same language id as the "lang"
  /// pref, and then refreshes the text.
  /// </summary>
  public ChangeLanguage txtSoftIssueTransparency;

  /// <summary>
  /// Index 0 covers INF and index 1 covers NAI. This is not the 1/2 numbering used by
  /// currentIAPprocedure and trialInfo.
  /// </summary>
  public GameObject[] locks;
  public Text[] priceTags;
  public GameObject pnlIAP_NAI, pnlIAP_INF;

  public GameObject loadingTxtCenter, loadingTxt;

  /// <summary>
  /// Indexed by language id in step with langButtons. The selected language shows
  /// langSelectedTextures[id] and the others show langTextures.
  /// </summary>
  public Sprite[] langTextures;
  public Sprite[] langSelectedTextures;

  public Image[] langButtons;

  public GameObject btnStart;

  public GameObject loginPanel;
  public InputField[] loginFields;
  public Text loginError;
  public GameObject loginLoading;
  public Toggle loginRemeberMe;

  public GameObject signupPanel;
  public InputField[] signupFields;
  public Text signupError;
  public GameObject signupLoading;
  public GameObject dontHaveAnAccountBtn;

  public GameObject forgotPanel;
  public InputField[] forgotFields;
  public Text forgotError;

  /// <summary>
  /// Whole seconds of Time.time at the moment LoginTrue ran.
  /// </summary>
  public int sessionStart;
  public Toggle showTutorial;

  /// <summary>
  /// cameraBlur is faded through blurSize between 0 and 6. alphaBG is a light dimmer (alpha 0.22)
  /// for menus. alphaBG_Logout is a stronger dimmer (alpha 0.6) behind the quit, trial and purchase
  /// dialogs.
  /// </summary>
  public Blur cameraBlur;
  public Image alphaBG;
  public Image alphaBG_Logout;

  public Mouth pacienteVirtual;
  public MenuCam menu;

  public GameObject pnlSobre;
  public GameObject pnlPrincipalViewMode;
  public GameObject pnlPrincipal;
  public GameObject pnlModoEstudo;
  public GameObject pnlMenuTecnica;
  public GameObject pnlDescTecnica;
  public GameObject pnlAnatomia;
  public GameObject pnlAspiracao;
  public GameObject pnlVariacoes;
  public GameObject pnlDescTecnicaINF;
  public GameObject pnlAnatomiaINF;
  public GameObject pnlTooth;
  public GameObject pnlResistenciaOssea;
  public GameObject pnlVasopressora;
  public GameObject pnlAspiracao2;
  public GameObject btnSairParaMenu;

  /// <summary>
  /// currentMenu holds the id last passed to ShowMenu, and Back decides where to go from it alone.
  /// lastMenu keeps the id it replaced.
  /// </summary>
  public int lastMenu;
  public int currentMenu;

  public GameObject btnBack;
  public GameObject objTitle;
  public Text titleTxt;
  public GameObject pnlSubtitle;
  public Text txtSubtitle;
  public GameObject pnlMainMenu;
  public GameObject pnlProcidures;
  public GameObject pnlAnesthesia;
  public GameObject pnlAR;
  public GameObject pnlSide;
  public GameObject pnlFinger;
  public GameObject btnQuit;
  public GameObject pnlQuit;
  public GameObject pnlMission;
  public RectTransform pnlMissionRect;
  public Text objetivoTxt;
  public GameObject btnPrevMission;
  public GameObject btnNextMission;
  /// <summary>
  /// True only while the quit dialog is open (set by Quit, cleared by QuitYes and QuitNo).
  /// </summary>
  public bool gamePaused;
  public RectTransform transparencySlider;
  /// <summary>
  /// Set true in Start. When false, every blur and alphaBG tween in this class is skipped, but the
  /// alphaBG_Logout fades still run.
  /// </summary>
  public bool canAddBlur;

  public GameObject btnVariacoes;

	/// <summary>
	/// isARmenu makes the tooth screen (12) store the tooth and load the AR or VR scene instead of
	/// starting a mission. It also picks screen 12's title and where Back goes from it. isVR picks
	/// scene 3 over scene 2 in ChooseTooth. isTrial hides Back on the side and tooth screens.
	/// </summary>
	public bool isARmenu = false;
	public bool isVR = false;
	public bool isTrial = false;

  // Use this for initialization
  public virtual void Start()
  {
    // An object tagged Manager that already exists is reused. Only when none is found is a new one
    // created from managerPrefab, so scene reloads through LoadLevel do not stack a second
    // instance when one survives.
    if (GameObject.FindGameObjectWithTag("Manager")) 
    {
      // The component is looked up by its type name as a string, so renaming the Manager class
      // breaks this cast silently, which then fails at runtime.
      manager = (Manager)GameObject.FindGameObjectWithTag("Manager").GetComponent("Manager");
    }
    else
    {
      GameObject tmp = (GameObject)Instantiate(managerPrefab, Vector3.zero, Quaternion.identity);
      manager = (Manager)tmp.GetComponent("Manager");
    }

    // Manager needs the patient before UpdateInfos and CheckTrial run, so this assignment must
    // come first.
    manager.pacienteVirtual = pacienteVirtual;
    manager.UpdateInfos();
    manager.CheckTrial(); //a new Manager runs its Start after this one: read the trial counts before the labels show them

    // The saved mode is applied before the lock labels and login state are set. GoToUniversityMode
    // rewrites layout and colors and calls ShowMenu(-1) itself.
    if (PlayerPrefs.GetInt("UniversityMode") == 1) GoToUniversityMode();

    canAddBlur = true;

    // Each lock is hidden only when its PlayerPrefs marker equals this device's unique identifier.
    // Each label shows 2 minus the Manager's trial count for that procedure.
    VeriftAndUnlockINF();
    VeriftAndUnlockNAI();

    //lang
    for (int v = 0; v < langButtons.Length; v++)
    {
      // An unset "lang" reads as 0, so on a first run button 0 gets the selected sprite.
      if (v == PlayerPrefs.GetInt("lang")) langButtons[v].sprite = langSelectedTextures[v];
      else langButtons[v].sprite = langTextures[v];
    }

    //Show Tutorial
    int showTutorialINT = PlayerPrefs.GetInt("showTutorial", 1);
    // "showTutorial" defaults to 1, so the tutorial stays on until the toggle or CompletedTutorial
    // stores 0.
    if (showTutorialINT == 1) showTutorial.isOn = true;
    else showTutorial.isOn = false;

    //checar se ja fez login
    if (PlayerPrefs.GetString("currentUser") != "")
    {
      // A non-empty currentUser means a login survived the last scene reload. The class list is
      // rebuilt from data already in manager, with no new login request.
      menuFunctionsUniversity.MountClassesList();
      ShowMenu(-1);
    }
    else if (PlayerPrefs.GetInt("lembreme", 1) == 1)
    {
      // "lembreme" defaults to 1. The saved password is always written as empty by CheckLogin, so
      // only the email field is actually refilled.
      loginRemeberMe.isOn = true;
      loginFields[0].text = PlayerPrefs.GetString("email");
      loginFields[1].text = PlayerPrefs.GetString("senha");
    }
    else
    {
      loginRemeberMe.isOn = false;
    }

    // Runs in every branch, so the scene always opens on screen -1. For a logged-in user this
    // means ShowMenu(-1) runs twice in a row.
    ShowMenu(-1);
  }

  /// <summary>
  /// Hides the study screens and both technique descriptions, leaving the procedure's main panel
  /// visible. The Back state in currentMenu is not changed.
  /// </summary>
  public virtual void ShowMenuPrincipal() //do modo estudo
  {
    pnlPrincipal.SetActive(true);
    pnlModoEstudo.SetActive(false);
    pnlMenuTecnica.SetActive(false);
    pnlDescTecnica.SetActive(false);
    pnlDescTecnicaINF.SetActive(false); 
  }

  public virtual void ShowMenuTecnica() //do modo estudo
  {
    // In university mode each study-screen action is reported through manager.SendUserAction with
    // the current procedure code. The report runs as a coroutine and nothing waits for its result.
    if (PlayerPrefs.GetInt("UniversityMode") == 1) StartCoroutine(manager.SendUserAction("MenuTechnique", pacienteVirtual.currentProcedure, "", ""));

    // The four language ids used throughout are 0 Portuguese, 1 English, 2 Spanish and 3 Serbian.
    // Any other value leaves the previous text in place.
    if (PlayerPrefs.GetInt("lang") == 0) titleTxt.text = "Descrição técnica";
    else if (PlayerPrefs.GetInt("lang") == 1) titleTxt.text = "Technique description";
    else if (PlayerPrefs.GetInt("lang") == 2) titleTxt.text = "Descripción de la Técnica";
    else if (PlayerPrefs.GetInt("lang") == 3) titleTxt.text = "Opis tehnike";

    // The variations entry exists only for NAI. For any other procedure, such as "VIEW", the
    // button keeps whatever state it had.
    if (pacienteVirtual.currentProcedure == "NAI")
    {
      btnVariacoes.SetActive(true);
    }
    else if (pacienteVirtual.currentProcedure == "INF")
    {
      btnVariacoes.SetActive(false);
    }

    // Every technique sub-panel is hidden so that coming back from any of them leaves only the
    // technique menu showing.
    pnlPrincipal.SetActive(false);
    pnlModoEstudo.SetActive(false);
    pnlMenuTecnica.SetActive(true);
    pnlDescTecnica.SetActive(false);
    pnlDescTecnicaINF.SetActive(false);
    pnlAnatomia.SetActive(false);
    pnlAnatomiaINF.SetActive(false);
    pnlAspiracao.SetActive(false);
    pnlVariacoes.SetActive(false);

    btnBack.SetActive(false);
  }

  public virtual void ShowMenuEstudo()
  {
    ShowMenu(4);
  }

  public virtual void ShowDescTecnica() //do modo estudo
  {
    if (PlayerPrefs.GetInt("UniversityMode") == 1) StartCoroutine(manager.SendUserAction("ReadDescription", pacienteVirtual.currentProcedure, "", ""));

    // The description panel is chosen by procedure. The read-more panels that LeiaMais* opened are
    // hidden here, so closing one returns to the description.
    if (pacienteVirtual.currentProcedure == "NAI")
    {
      pnlDescTecnica.SetActive(true);
    }
    else if (pacienteVirtual.currentProcedure == "INF")
    {
      pnlDescTecnicaINF.SetActive(true);
    }

    pnlMenuTecnica.SetActive(false);
    pnlVasopressora.SetActive(false);
    pnlAspiracao2.SetActive(false);
    pnlResistenciaOssea.SetActive(false);

    btnBack.SetActive(false);
  }

  public virtual void ShowAnatomia() //do modo estudo
  {
    if (PlayerPrefs.GetInt("UniversityMode") == 1) StartCoroutine(manager.SendUserAction("ReadAnatomy", pacienteVirtual.currentProcedure, "", ""));

    // NAI and INF have separate anatomy panels. Any other procedure code opens neither and only
    // closes the technique menu.
    if (pacienteVirtual.currentProcedure == "NAI")
    {
      pnlAnatomia.SetActive(true);
    }
    else if (pacienteVirtual.currentProcedure == "INF")
    {
      pnlAnatomiaINF.SetActive(true);
    }

    pnlMenuTecnica.SetActive(false);

    btnBack.SetActive(false);
  }

  public virtual void ShowAspiracao() //do modo estudo
  {
    if (PlayerPrefs.GetInt("UniversityMode") == 1) StartCoroutine(manager.SendUserAction("ReadAspiration", pacienteVirtual.currentProcedure, "", ""));

    pnlMenuTecnica.SetActive(false);
    pnlAspiracao.SetActive(true);

    btnBack.SetActive(false);
  }

  public virtual void ShowVariacoes() //do modo estudo
  {
    if (PlayerPrefs.GetInt("UniversityMode") == 1) StartCoroutine(manager.SendUserAction("ReadVariations", pacienteVirtual.currentProcedure, "", ""));

    pnlMenuTecnica.SetActive(false);
    pnlVariacoes.SetActive(true);

    btnBack.SetActive(false);
  }

  public virtual void PlayVideo() //do modo estudo
  {
    if (PlayerPrefs.GetInt("UniversityMode") == 1) StartCoroutine(manager.SendUserAction("PlayClinicalVideo", pacienteVirtual.currentProcedure, "", ""));

    // The clip is streamed full screen by procedure. A code other than NAI or INF plays nothing,
    // and the report above is still sent.
    if (pacienteVirtual.currentProcedure == "NAI")
    {
      Handheld.PlayFullScreenMovie("http://www.app-media.example/videosApp/DentalSimulator_NAI.mp4", Color.black, FullScreenMovieControlMode.Full);
    }
    else if (pacienteVirtual.currentProcedure == "INF")
    {
      Handheld.PlayFullScreenMovie("http://www.app-media.example/videosApp/DentalSimulator_INF.mp4", Color.black, FullScreenMovieControlMode.Full);
    }
  }

  public virtual void PlayAnimacao() //do modo estudo
  {
    if (PlayerPrefs.GetInt("UniversityMode") == 1) StartCoroutine(manager.SendUserAction("PlayAnimationVideo", pacienteVirtual.currentProcedure, "", ""));

    if (pacienteVirtual.currentProcedure == "NAI")
    {
      Handheld.PlayFullScreenMovie("http://www.app-media.example/videosApp/DentalSimulator_NAI_Simul.mp4", Color.black, FullScreenMovieControlMode.Full);
    }
    else if (pacienteVirtual.currentProcedure == "INF")
    {
      Handheld.PlayFullScreenMovie("http://www.app-media.example/videosApp/DentalSimulator_INF_Simul.mp4", Color.black, FullScreenMovieControlMode.Full);
    }
  }

  /// <summary>
  /// Starts a full simulation (isStudy false). With the tutorial on, both procedures go to screen
  /// 10 and the tutorial. Otherwise NAI goes to the side choice (7) and INF to the tooth choice
  /// (12) before a new game starts.
  /// </summary>
  public virtual void StartSimulation()
  {
		// Clearing isARmenu makes a later tooth choice start a mission here instead of loading the
		// AR scene.
		isARmenu = false;
    pacienteVirtual.isStudy = false;
    if (pacienteVirtual.currentProcedure == "NAI")
    {
      int showTutorialINT = PlayerPrefs.GetInt("showTutorial", 1);      
      if (showTutorialINT == 1)
      {
        ShowMenu(10);
        menu.StartTutorial();
      }
      else
      {
        ShowMenu(7);
        menu.StartNewGame();
      }
    }
    else if (pacienteVirtual.currentProcedure == "INF")
    {
      int showTutorialINT = PlayerPrefs.GetInt("showTutorial", 1);      
      if (showTutorialINT == 1)
      
      {
        // The tutorial exists only for NAI, so an INF start with the tutorial on switches the
        // procedure to NAI and moves the mouth back to local z -1.5 before starting it.
        pacienteVirtual.currentProcedure = "NAI";
        iTween.MoveTo(pacienteVirtual.mouth.gameObject, iTween.Hash("z", -1.5f, "time", 1.0f, "easetype", "easeInOutQuad", "islocal", true));
        ShowMenu(10);
        menu.StartTutorial();
      }
      else
      {
        ShowMenu(12);
        menu.StartNewGame();
      }
    }
  }

  /// <summary>
  /// Hides the procedure panel and starts the tutorial directly. currentMenu is not changed, so
  /// Back keeps acting on the last screen shown.
  /// </summary>
  public virtual void StartTutorial()
  {
    pnlPrincipal.SetActive(false);
    menu.StartTutorial();
  }

  /// <summary>
  /// Same branching as StartSimulation but with isStudy true. NAI without the tutorial calls
  /// StartNewStudyGame; INF without it calls StartNewGame with the study flag already set.
  /// </summary>
  public virtual void StartStudy() //do modo estudo
  {
		isARmenu = false;
    pacienteVirtual.isStudy = true;

    if (pacienteVirtual.currentProcedure == "NAI")
    {
      int showTutorialINT = PlayerPrefs.GetInt("showTutorial", 1);      
      if (showTutorialINT == 1)
      {
        ShowMenu(10);
        menu.StartTutorial();
      }
      else
      {
        ShowMenu(7);
        menu.StartNewStudyGame();
      }
    }
    else if (pacienteVirtual.currentProcedure == "INF")
    {
      int showTutorialINT = PlayerPrefs.GetInt("showTutorial", 1);      
      if (showTutorialINT == 1)
      {
        // As in StartSimulation, the tutorial is NAI-only, so INF is switched to NAI and the mouth
        // moved back first.
        pacienteVirtual.currentProcedure = "NAI";
        iTween.MoveTo(pacienteVirtual.mouth.gameObject, iTween.Hash("z", -1.5f, "time", 1.0f, "easetype", "easeInOutQuad", "islocal", true));
        ShowMenu(10);
        menu.StartTutorial();
      }
      else
      {
        ShowMenu(12);
        menu.StartNewGame();
      }
    }
  }

  public virtual void LeiaMaisVasopressora() //do modo estudo
  {
    // Each read-more panel replaces the NAI description. ShowDescTecnica hides all three again
    // when the description is reopened.
    pnlVasopressora.SetActive(true);
    pnlDescTecnica.SetActive(false);
  }

  public virtual void LeiaMaisAspiracao() //do modo estudo
  {
    pnlAspiracao2.SetActive(true);
    pnlDescTecnica.SetActive(false);
  }

  public virtual void LeiaMaisResistenciaOssea() //do modo estudo
  {
    pnlResistenciaOssea.SetActive(true);
    pnlDescTecnica.SetActive(false);
  }

  public virtual void HideMenus(bool b) //oculta os menus
  {
    // Deactivating the menu object also stops any coroutine this component started, such as a
    // login or signup request still waiting on the network.
    gameObject.SetActive(!b);
  }

  public virtual void Back()
  {
    // Each branch maps the screen in currentMenu to its parent. Ids 0, 9, 10 and any unknown id do
    // nothing.
    if (currentMenu == 1) //menu tecnica -> menu principal
    {
      ShowMenu(-1);
    }
    else if (currentMenu == 2) //procedimentos -> menu tecnica
    {
      // Like screen 1, screen 2 returns to the main screen -1.
      ShowMenu(-1);
    }
    else if (currentMenu == 3) //anesthesia -> menu procedimentos
    {
      // Leaving a procedure (3 or 11) or view mode (13) returns to the anesthesia list (2) in
      // normal mode, or to the class's procedure list (15) in university mode.
      if (PlayerPrefs.GetInt("UniversityMode") == 0) ShowMenu(2);
      else ShowMenu(15);
    }
    else if (currentMenu == 4) // -> do modo de estudo
    {
      // Both study screens return to the main panel of the current procedure: 3 for NAI and 11 for
      // INF.
      if (pacienteVirtual.currentProcedure == "NAI")
      {
        ShowMenu(3);
      }
      else if (pacienteVirtual.currentProcedure == "INF")
      {
        ShowMenu(11);
      }
    }
    else if (currentMenu == 5) // submenu do modo estudo -> modo estudo
    {
      if (pacienteVirtual.currentProcedure == "NAI")
      {
        ShowMenu(3);
      }
      else if (pacienteVirtual.currentProcedure == "INF")
      {
        ShowMenu(11);
      }
    }
    else if (currentMenu == 6) //base de realidade aumentada
    {
      // The AR screen also serves view mode, so "VIEW" returns to screen 13.
      if (pacienteVirtual.currentProcedure == "NAI")
      {
        ShowMenu(3);
      }
      else if (pacienteVirtual.currentProcedure == "INF")
      {
        ShowMenu(11);
      }
      else if (pacienteVirtual.currentProcedure == "VIEW")
      {
        ShowMenu(13);
      }
    }
    else if (currentMenu == 7) //escolha do lado
    {
      // Side choice is reached only from NAI starts, so Back goes to the study menu or to the NAI
      // panel depending on isStudy.
      if (pacienteVirtual.isStudy) ShowMenu(4);
      else ShowMenu(3);
    }
    else if (currentMenu == 8) // de escolha timo indicador -> escolha do lado
    {
      ShowMenu(7);
    }
    else if (currentMenu == 11) //inf -> menu procedimentos
    {
      if (PlayerPrefs.GetInt("UniversityMode") == 0) ShowMenu(2);
      else ShowMenu(15);
    }
    else if (currentMenu == 12) //escolha de dente
    {
      // The tooth screen has three origins, checked in this order: the AR/VR path (6), the study
      // menu (4), or the INF panel (11).
      if (isARmenu) ShowMenu(6);
			else if (pacienteVirtual.isStudy) ShowMenu(4);
      else ShowMenu(11);
    }
    else if (currentMenu == 13) //view mode -> menu principal
    {
      if (PlayerPrefs.GetInt("UniversityMode") == 0) ShowMenu(2);
      else ShowMenu(15);
    }
    else if (currentMenu == 14) //my classes -> sem universidade
    {
      ShowMenu(-1);
    }
    else if (currentMenu == 15) //na universidade de minhas turmas -> selecao de procedimentos
    {
      ShowMenu(14);
    }
  }

  /// <summary>
  /// Blocks patient input, fades the blur to 6 and the dimmer to alpha 0.22 over 0.4 s, then opens
  /// the class list (14) in university mode or the anesthesia list (2) otherwise.
  /// </summary>
  public virtual void StartBtn()
  {
    pacienteVirtual.canInteract = false;

    if (canAddBlur)
    {
      cameraBlur.enabled = true;
      iTween.ValueTo(gameObject, iTween.Hash("from", cameraBlur.blurSize, "to", 6f, "time", 0.4f, "easetype", "linear", "onupdate", "UpdateBlurSize"));
      iTween.ValueTo(gameObject, iTween.Hash("from", alphaBG.color.a, "to", 0.22f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBG"));
    }

    if (PlayerPrefs.GetInt("UniversityMode") == 1) ShowMenu(14);
    else ShowMenu(2);
  }

  public virtual void UpdateBlurSize(float f)
  {
    cameraBlur.blurSize = f;
  }

  public virtual void UpdateAlphaBG(float f)
  {
    alphaBG.color = new Color(alphaBG.color.r, alphaBG.color.g, alphaBG.color.b, f);
  }

  public virtual void UpdateAlphaBGLogout(float f)
  {
    alphaBG_Logout.color = new Color(alphaBG_Logout.color.r, alphaBG_Logout.color.g, alphaBG_Logout.color.b, f);
  }

  /// <summary>
  /// Used as the oncomplete of every blur fade-out, so the effect is off only once blurSize has
  /// reached 0.
  /// </summary>
  public virtual void DisableBlur()
  {
    cameraBlur.enabled = false;
  }

  public virtual void ShowMenu(int id)
  {
    // The previous id is stored before switching. Ids with no case below still become currentMenu
    // and change only what Back does.
    lastMenu = currentMenu;
    currentMenu = id;

    switch (currentMenu)
    {
      //menu principal
      case -1:
        // Fades the blur to 0 (then DisableBlur) and the dimmer to alpha 0, so the patient is seen
        // clearly behind the main screen.
        if (canAddBlur)
        {
          iTween.ValueTo(gameObject, iTween.Hash("from", cameraBlur.blurSize, "to", 0f, "time", 0.4f, "easetype", "linear", "onupdate", "UpdateBlurSize", "oncomplete", "DisableBlur"));
          iTween.ValueTo(gameObject, iTween.Hash("from", alphaBG.color.a, "to", 0f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBG"));
        }

        loginPanel.SetActive(false);
        signupPanel.SetActive(false);
        dontHaveAnAccountBtn.SetActive(false);

        pnlMainMenu.SetActive(true);
        pnlProcidures.SetActive(false);
        btnBack.SetActive(false);
        pnlSubtitle.SetActive(false);
        pnlAnesthesia.SetActive(false);
        pnlMyClasses.SetActive(false);
        pnlSide.SetActive(false);
        // Resets the patient to a free, non-tutorial state with no mission (-1), whatever screen
        // was open before.
        pacienteVirtual.canInteract = true;
        pacienteVirtual.isTutorial = false;
        pacienteVirtual.currentMission = -1;
        pnlSobre.SetActive(false);

        // In university mode, Start is shown only to a stored user. Without one the login panel
        // appears and Start stays hidden.
        if (PlayerPrefs.GetInt("UniversityMode") == 1)
        {
          if (PlayerPrefs.GetString("currentUser") != "")
          {
            btnStart.SetActive(true);
            UpdateLoggedInInfo();
            btnStart.SetActive(true);
          }
          else
          {
            btnStart.SetActive(false);
            loginPanel.SetActive(true);
            signupPanel.SetActive(false);
          }
        }
        else
        {
          txtBeta.gameObject.SetActive(false);
          btnStart.SetActive(true);
          loginPanel.SetActive(false);
          signupPanel.SetActive(false);
        }
        break;

      //modo estudo -> inicio
      case 0:
        // Same blur and dimmer fade-out as screen -1, but login panels, classes and patient
        // tutorial flags are left untouched.
        if (canAddBlur)
        {
          iTween.ValueTo(gameObject, iTween.Hash("from", cameraBlur.blurSize, "to", 0f, "time", 0.4f, "easetype", "linear", "onupdate", "UpdateBlurSize", "oncomplete", "DisableBlur"));
          iTween.ValueTo(gameObject, iTween.Hash("from", alphaBG.color.a, "to", 0f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBG"));
        }
        
        pnlMainMenu.SetActive(true);
        pnlProcidures.SetActive(false);
        btnBack.SetActive(false);
        pnlSubtitle.SetActive(false);
        pnlSide.SetActive(false);
        pacienteVirtual.canInteract = true;
        break;

      //menu -> procedimentos
      case 1:
        // Lists the procedures under the plain product title. The subtitle is localized by "lang"
        // like the other screens.
        titleTxt.text = "Dental Simulator";
        pnlMainMenu.SetActive(false);
        pnlProcidures.SetActive(true);
        pnlAnesthesia.SetActive(false);
        btnBack.SetActive(true);
        pnlSubtitle.SetActive(true);
        if (PlayerPrefs.GetInt("lang") == 0) txtSubtitle.text = "Escolha um procedimento";
        else if (PlayerPrefs.GetInt("lang") == 1) txtSubtitle.text = "Choose a dental procedure";
        else if (PlayerPrefs.GetInt("lang") == 2) txtSubtitle.text = "Elegir un procedimiento dental";
        else if (PlayerPrefs.GetInt("lang") == 3) txtSubtitle.text = "Izaberite tehniku";
        break;

      //menu -> anestesia
      case 2:
        // Returning to the anesthesia list undoes procedure state: default camera limits, closed
        // mouth and an empty procedure code.
        RestoreCameraClamp();
        pacienteVirtual.CloseMouth();
        pacienteVirtual.currentProcedure = "";

        // The pivot's x and y rotation go back to 0, keeping its current z. The FOV tween names
        // "UpdateCam" without oncompletetarget, so iTween calls it on menu.pivotCamera, not on
        // this object.
        iTween.RotateTo(menu.pivotCamera, iTween.Hash("rotation", new Vector3(0, 0, menu.pivotCamera.transform.localEulerAngles.z), "time", 1.0f, "easetype", "easeInOutQuad"));
        iTween.ValueTo(menu.pivotCamera, iTween.Hash("from", menu.cam.fieldOfView, "to", 40f, "time", 1.0f, "easetype", "easeInOutQuad", "onupdate", "UpdateCam"));

        // Moves the mouth to local z -1.5 over 1 s, the same position the class screens and the
        // NAI tutorial switch use.
        iTween.MoveTo(pacienteVirtual.mouth.gameObject, iTween.Hash("z", -1.5f, "time", 1.0f, "easetype", "easeInOutQuad", "islocal", true));

        titleTxt.text = "Dental Simulator";
        pnlMainMenu.SetActive(false);
        pnlPrincipal.SetActive(false);
        pnlProcidures.SetActive(false);
        pnlAnesthesia.SetActive(true);
        pnlPrincipalViewMode.SetActive(false);
        btnBack.SetActive(true);
        pnlSubtitle.SetActive(true);
        if (PlayerPrefs.GetInt("lang") == 0) txtSubtitle.text = "Escolha um procedimento";
        else if (PlayerPrefs.GetInt("lang") == 1) txtSubtitle.text = "Choose a dental procedure";
        else if (PlayerPrefs.GetInt("lang") == 2) txtSubtitle.text = "Elegir un procedimiento dental";
        else if (PlayerPrefs.GetInt("lang") == 3) txtSubtitle.text = "Izaberite tehniku";
        break;

      //anestesia -> NAI
      case 3:
        // The NAI panel can be reached from the class procedure list, so that list is hidden here.
        pnlProceduresUniversity.SetActive(false);

        if (PlayerPrefs.GetInt("lang") == 0) titleTxt.text = "Anestesia";
        else if (PlayerPrefs.GetInt("lang") == 1) titleTxt.text = "Anesthesia";
        else if (PlayerPrefs.GetInt("lang") == 2) titleTxt.text = "Anestesia";
        else if (PlayerPrefs.GetInt("lang") == 3) titleTxt.text = "Anestezija";

        RestoreCameraClamp();
        pnlPrincipal.SetActive(true);
        pnlAnesthesia.SetActive(false);
        pnlModoEstudo.SetActive(false);
        pnlMenuTecnica.SetActive(false);
        pnlAR.SetActive(false);
        pnlSide.SetActive(false);
        btnBack.SetActive(true);

        if (PlayerPrefs.GetInt("lang") == 0) txtSubtitle.text = "Bloqueio do Nervo Alveolar Inferior";
        else if (PlayerPrefs.GetInt("lang") == 1) txtSubtitle.text = "Inferior Alveolar Nerve Block";
        else if (PlayerPrefs.GetInt("lang") == 2) txtSubtitle.text = "Bloqueo del Nervio Alveolar Inferior";
        else if (PlayerPrefs.GetInt("lang") == 3) txtSubtitle.text = "Blok anestezija za n. alveolaris inferior";

        // Sets both the current and chosen procedure to NAI, then applies NAI's arm angle range
        // through SetAngleYCarpuleClampValues, which reads currentProcedure.
        pacienteVirtual.currentProcedure = "NAI";
        pacienteVirtual.chosenProcedure = "NAI";
        SetAngleYCarpuleClampValues();
        break;

      //menu de estudo
      case 4:
        if (PlayerPrefs.GetInt("lang") == 0) titleTxt.text = "Modo Estudo";
        else if (PlayerPrefs.GetInt("lang") == 1) titleTxt.text = "Study Mode";
        else if (PlayerPrefs.GetInt("lang") == 2) titleTxt.text = "Modo de Estudio";
        else if (PlayerPrefs.GetInt("lang") == 3) titleTxt.text = "Režim za učenje";

        pnlPrincipal.SetActive(false);
        pnlModoEstudo.SetActive(true);
        pnlSide.SetActive(false);
        pnlTooth.SetActive(false);
        pnlMenuTecnica.SetActive(false);
        pnlDescTecnica.SetActive(false);
        btnBack.SetActive(true);

        // The study menu title is fixed, and the subtitle names the procedure. A code other than
        // INF or NAI keeps the previous subtitle.
        if (pacienteVirtual.currentProcedure == "INF")
        {
          if (PlayerPrefs.GetInt("lang") == 0) txtSubtitle.text = "Anestesia Local Infiltrativa para a Maxila";
          else if (PlayerPrefs.GetInt("lang") == 1) txtSubtitle.text = "Maxillary Infiltration";
          else if (PlayerPrefs.GetInt("lang") == 2) txtSubtitle.text = "Anestesia Infiltrativa Local para la Maxila";
          else if (PlayerPrefs.GetInt("lang") == 3) txtSubtitle.text = "Pleksus anestezija";
        }
        else if (pacienteVirtual.currentProcedure == "NAI")
        {
          if (PlayerPrefs.GetInt("lang") == 0) txtSubtitle.text = "Bloqueio do Nervo Alveolar Inferior";
          else if (PlayerPrefs.GetInt("lang") == 1) txtSubtitle.text = "Inferior Alveolar Nerve Block";
          else if (PlayerPrefs.GetInt("lang") == 2) txtSubtitle.text = "Bloqueo del Nervio Alveolar Inferior";
          else if (PlayerPrefs.GetInt("lang") == 3) txtSubtitle.text = "Blok anestezija za n. alveolaris inferior";
        }
        break;

      //submenu do modo estudo
      case 5:
        // Opens the technique submenu over the study menu and hides Back. From here, Back is
        // reached through screen 5's mapping to the procedure panel.
        btnBack.SetActive(false);
        pnlMenuTecnica.SetActive(true);
        pnlSide.SetActive(false);
        break;

      //base de realidade aumentada
      case 6:
        if (PlayerPrefs.GetInt("lang") == 0) titleTxt.text = "Realidade Aumentada";
        else if (PlayerPrefs.GetInt("lang") == 1) titleTxt.text = "Augmented Reality";
        else if (PlayerPrefs.GetInt("lang") == 2) titleTxt.text = "Realidad Aumentada";
        else if (PlayerPrefs.GetInt("lang") == 3) titleTxt.text = "Proširena stvarnost";

        // The AR screen replaces both the procedure panel and the view-mode panel, since LoadAR is
        // used from either.
        pnlPrincipal.SetActive(false);
        pnlAR.SetActive(true);
        pnlTooth.SetActive(false);
        pnlPrincipalViewMode.SetActive(false);
        break;

      //escolha do lado do paciente virtual
      case 7:
        // Turns the main light back to local y 0 over 1 s before the side is chosen.
        iTween.RotateTo(menu.mainLight.gameObject, iTween.Hash("y", 0f, "time", 1.0f, "easetype", "easeInOutQuad", "islocal", true));

        if (PlayerPrefs.GetInt("lang") == 0) txtSubtitle.text = "Escolha o lado do paciente";
        else if (PlayerPrefs.GetInt("lang") == 1) txtSubtitle.text = "Choose the side of the patient";
        else if (PlayerPrefs.GetInt("lang") == 2) txtSubtitle.text = "Seleccione el lado del paciente";
        else if (PlayerPrefs.GetInt("lang") == 3) txtSubtitle.text = "Izaberite stranu pacijenta";

        objTitle.SetActive(true);
        bgLogged.SetActive(false);
        pnlModoEstudo.SetActive(false);
        pnlMenuTecnica.SetActive(false);
        pnlPrincipal.SetActive(false);
        pnlSide.SetActive(true);
        pnlFinger.SetActive(false);
        pnlSubtitle.SetActive(true);
        pnlMission.SetActive(false);
        // Input and mission controls stay off until FinishedChoosingOptions after the finger
        // choice.
        pacienteVirtual.canInteract = false;
        btnQuit.SetActive(false);
        pacienteVirtual.pnlControls.SetActive(false);

				// During a free trial Back is hidden, so the trial cannot leave the flow.
				// Otherwise Back keeps its previous state.
				if (isTrial) btnBack.SetActive(false);
        break;

      //escolha do dedo de referência
      case 8:
        bgLogged.SetActive(false);

        if (PlayerPrefs.GetInt("lang") == 0) txtSubtitle.text = "Escolha o dedo de referência";
        else if (PlayerPrefs.GetInt("lang") == 1) txtSubtitle.text = "Choose the reference finger";
        else if (PlayerPrefs.GetInt("lang") == 2) txtSubtitle.text = "Elija el dedo referencia";
        else if (PlayerPrefs.GetInt("lang") == 3) txtSubtitle.text = "Izaberite referentni prst";

        pnlFinger.SetActive(true);
        pnlSide.SetActive(false);
        break;

      //missão
      case 9:
        // The mission panel replaces the finger choice. Mission step buttons start hidden.
        btnBack.SetActive(false);
        pnlFinger.SetActive(false);
        pnlMission.SetActive(true);
        // In university mode bgLogged is shown and the panel is placed lower (y -72) than in
        // normal mode (-36.1). QuitNo and BtnTutorialOK repeat the same rule.
        if (PlayerPrefs.GetInt("UniversityMode") == 1) {
          bgLogged.SetActive(true);
          pnlMissionRect.anchoredPosition = new Vector2(pnlMissionRect.anchoredPosition.x, -72f);
        } else {
          pnlMissionRect.anchoredPosition = new Vector2(pnlMissionRect.anchoredPosition.x, -36.1f);
        }
            
        
        btnPrevMission.SetActive(false);
        btnNextMission.SetActive(false);

        pnlTooth.SetActive(false);
        break;

      //menu hidden tutorial
      case 10:
        // Hides every title and navigation element so the tutorial runs without menus. btnBack is
        // turned off twice with no other effect.
        pnlModoEstudo.SetActive(false);
        pnlPrincipal.SetActive(false);
        objTitle.SetActive(false);
        btnBack.SetActive(false);
        pnlSubtitle.SetActive(false);
        btnBack.SetActive(false);

        pnlFinger.SetActive(false);
        btnPrevMission.SetActive(false);
        btnNextMission.SetActive(false);
        break;

      //universidade -> INF  
      case 11:
        // INF entered from the class procedure list must hide that list, as screen 3 does.
        pnlProceduresUniversity.SetActive(false);

        if (PlayerPrefs.GetInt("lang") == 0) titleTxt.text = "Anestesia";
        else if (PlayerPrefs.GetInt("lang") == 1) titleTxt.text = "Anesthesia";
        else if (PlayerPrefs.GetInt("lang") == 2) titleTxt.text = "Anestesia";
        else if (PlayerPrefs.GetInt("lang") == 3) titleTxt.text = "Anestezija";

        pnlPrincipal.SetActive(false);
        pnlAnesthesia.SetActive(false);
        pnlModoEstudo.SetActive(false);
        pnlMenuTecnica.SetActive(false);
        pnlAR.SetActive(false);
        pnlSide.SetActive(false);
        btnBack.SetActive(true);
        pnlTooth.SetActive(false);
        pnlPrincipal.SetActive(true);

        if (PlayerPrefs.GetInt("lang") == 0) txtSubtitle.text = "Anestesia Local Infiltrativa para a Maxila";
        else if (PlayerPrefs.GetInt("lang") == 1) txtSubtitle.text = "Maxillary Infiltration";
        else if (PlayerPrefs.GetInt("lang") == 2) txtSubtitle.text = "Anestesia Infiltrativa Local para la Maxila";
        else if (PlayerPrefs.GetInt("lang") == 3) txtSubtitle.text = "Pleksus anestezija";

        // INF always starts on tooth index 0 with the mouth closed, and uses INF's arm angle
        // range.
        pacienteVirtual.currentProcedure = "INF";
        pacienteVirtual.chosenProcedure = "INF";
        SetAngleYCarpuleClampValues();

        pacienteVirtual.SetCurrentTooth(0);
        pacienteVirtual.CloseMouth();

        //camera
        iTween.RotateTo(menu.pivotCamera, iTween.Hash("rotation", new Vector3(0, 0, menu.pivotCamera.transform.localEulerAngles.z), "time", 1.0f, "easetype", "easeInOutQuad", "oncompletetarget", gameObject, "oncomplete", "ConfigCameraClamp"));
        iTween.ValueTo(menu.pivotCamera, iTween.Hash("from", menu.cam.fieldOfView, "to", 25f, "time", 1.0f, "easetype", "easeInOutQuad", "onupdate", "UpdateCam"));
        break;

      //choose tooth
      case 12:
        // The title follows the entry path: AR/VR tooth choice or a normal INF mission.
        if (isARmenu) {
          if (PlayerPrefs.GetInt("lang") == 0) titleTxt.text = "Realidade Aumentada";
          else if (PlayerPrefs.GetInt("lang") == 1) titleTxt.text = "Augmented Reality";
          else if (PlayerPrefs.GetInt("lang") == 2) titleTxt.text = "Realidad Aumentada";
          else if (PlayerPrefs.GetInt("lang") == 3) titleTxt.text = "Proširena stvarnost";
        } else {
          if (PlayerPrefs.GetInt("lang") == 0) titleTxt.text = "Anestesia";
          else if (PlayerPrefs.GetInt("lang") == 1) titleTxt.text = "Anesthesia";
          else if (PlayerPrefs.GetInt("lang") == 2) titleTxt.text = "Anestesia";
          else if (PlayerPrefs.GetInt("lang") == 3) titleTxt.text = "Anestezija";
        }
        
        bgLogged.SetActive(false);
        pnlPrincipal.SetActive(false);
        pnlAnesthesia.SetActive(false);
        pnlModoEstudo.SetActive(false);
        pnlMenuTecnica.SetActive(false);
        pnlAR.SetActive(false);
				pnlSide.SetActive(false);
				// During a free trial Back is hidden here as on the side screen.
				if (isTrial) btnBack.SetActive(false);
        pnlTooth.SetActive(true);

        if (PlayerPrefs.GetInt("lang") == 0) txtSubtitle.text = "Escolha o dente";
        else if (PlayerPrefs.GetInt("lang") == 1) txtSubtitle.text = "Choose the tooth";
        else if (PlayerPrefs.GetInt("lang") == 2) txtSubtitle.text = "Elija el diente";
        else if (PlayerPrefs.GetInt("lang") == 3) txtSubtitle.text = "Izaberite zub";

        pnlModoEstudo.SetActive(false);
        pnlMenuTecnica.SetActive(false);
        pnlPrincipal.SetActive(false);
        pnlFinger.SetActive(false);
        pnlSubtitle.SetActive(true);
        pnlMission.SetActive(false);
        // As on the side screen, input and controls stay off until ChooseTooth finishes the
        // choice.
        pacienteVirtual.canInteract = false;

        btnQuit.SetActive(false);
        pacienteVirtual.pnlControls.SetActive(false);

        objTitle.SetActive(true);
        break;

      //menu -> view mode
      case 13:
        // View mode can be opened from the class procedure list, so that list is hidden.
        pnlProceduresUniversity.SetActive(false);

        titleTxt.text = "Dental Simulator";

        pnlPrincipal.SetActive(false);
        pnlAnesthesia.SetActive(false);
        pnlModoEstudo.SetActive(false);
        pnlMenuTecnica.SetActive(false);
        pnlAR.SetActive(false);
        pnlSide.SetActive(false);
        btnBack.SetActive(true);
        pnlTooth.SetActive(false);
        pnlPrincipalViewMode.SetActive(true);

        if (PlayerPrefs.GetInt("lang") == 0) txtSubtitle.text = "Modo Visualização";
        else if (PlayerPrefs.GetInt("lang") == 1) txtSubtitle.text = "View Mode";
        else if (PlayerPrefs.GetInt("lang") == 2) txtSubtitle.text = "Modo Visualización";
        else if (PlayerPrefs.GetInt("lang") == 3) txtSubtitle.text = "Režim za gledanje";

        // "VIEW" as current and chosen procedure is what Back, LoadAR and LoadVR test to treat
        // this as view mode.
        pacienteVirtual.currentProcedure = "VIEW";
        pacienteVirtual.chosenProcedure = "VIEW";
        pacienteVirtual.CloseMouth();

        //camera
        iTween.RotateTo(menu.pivotCamera, iTween.Hash("rotation", new Vector3(0, 0, menu.pivotCamera.transform.localEulerAngles.z), "time", 1.0f, "easetype", "easeInOutQuad", "oncompletetarget", gameObject, "oncomplete", "ConfigCameraClamp"));
        iTween.ValueTo(menu.pivotCamera, iTween.Hash("from", menu.cam.fieldOfView, "to", 40f, "time", 1.0f, "easetype", "easeInOutQuad", "onupdate", "UpdateCam"));

        break;

      //my classes (university mode)
      case 14:
        // Shows the class list with the same camera, mouth and procedure reset as screen 2, plus
        // the txtBeta label.
        txtBeta.gameObject.SetActive(true);
        RestoreCameraClamp();
        pacienteVirtual.CloseMouth();
        pacienteVirtual.currentProcedure = "";

        iTween.RotateTo(menu.pivotCamera, iTween.Hash("rotation", new Vector3(0, 0, menu.pivotCamera.transform.localEulerAngles.z), "time", 1.0f, "easetype", "easeInOutQuad"));
        iTween.ValueTo(menu.pivotCamera, iTween.Hash("from", menu.cam.fieldOfView, "to", 40f, "time", 1.0f, "easetype", "easeInOutQuad", "onupdate", "UpdateCam"));
        iTween.MoveTo(pacienteVirtual.mouth.gameObject, iTween.Hash("z", -1.5f, "time", 1.0f, "easetype", "easeInOutQuad", "islocal", true));

        if (PlayerPrefs.GetInt("lang") == 0) titleTxt.text = "Dental Simulator Universidade";
        else if (PlayerPrefs.GetInt("lang") == 1) titleTxt.text = "Dental Simulator University";
        else if (PlayerPrefs.GetInt("lang") == 2) titleTxt.text = "Dental Simulator Universidad";
        else if (PlayerPrefs.GetInt("lang") == 3) titleTxt.text = "Dental Simulator Univerzitet";

        pnlMainMenu.SetActive(false);
        pnlPrincipal.SetActive(false);
        pnlProcidures.SetActive(false);
        pnlProceduresUniversity.SetActive(false);
        pnlPrincipalViewMode.SetActive(false);
        pnlMyClasses.SetActive(true);
        btnBack.SetActive(true);
        pnlSubtitle.SetActive(true);
        if (PlayerPrefs.GetInt("lang") == 0) txtSubtitle.text = "Minhas turmas";
        else if (PlayerPrefs.GetInt("lang") == 1) txtSubtitle.text = "My classes";
        else if (PlayerPrefs.GetInt("lang") == 2) txtSubtitle.text = "Mis clases";
        else if (PlayerPrefs.GetInt("lang") == 3) txtSubtitle.text = "Moje grupe";
        break;

      //universidade -> selecao de procedimentos de acordo com a turma  
      case 15:
        // Lists the procedures of the selected class, titled with currentClassName. The camera,
        // mouth and procedure reset matches screen 14.
        txtBeta.gameObject.SetActive(false);
        RestoreCameraClamp();
        pacienteVirtual.CloseMouth();
        pacienteVirtual.currentProcedure = "";

        iTween.RotateTo(menu.pivotCamera, iTween.Hash("rotation", new Vector3(0, 0, menu.pivotCamera.transform.localEulerAngles.z), "time", 1.0f, "easetype", "easeInOutQuad"));
        iTween.ValueTo(menu.pivotCamera, iTween.Hash("from", menu.cam.fieldOfView, "to", 40f, "time", 1.0f, "easetype", "easeInOutQuad", "onupdate", "UpdateCam"));
        iTween.MoveTo(pacienteVirtual.mouth.gameObject, iTween.Hash("z", -1.5f, "time", 1.0f, "easetype", "easeInOutQuad", "islocal", true));

        titleTxt.text = currentClassName;

        pnlMainMenu.SetActive(false);
        pnlPrincipal.SetActive(false);
        pnlProcidures.SetActive(false);
        pnlProceduresUniversity.SetActive(true);
        pnlPrincipalViewMode.SetActive(false);
        pnlMyClasses.SetActive(false);
        btnBack.SetActive(true);
        pnlSubtitle.SetActive(true);
        if (PlayerPrefs.GetInt("lang") == 0) txtSubtitle.text = "Escolha um procedimento";
        else if (PlayerPrefs.GetInt("lang") == 1) txtSubtitle.text = "Choose a dental procedure";
        else if (PlayerPrefs.GetInt("lang") == 2) txtSubtitle.text = "Elegir un procedimiento dental";
        else if (PlayerPrefs.GetInt("lang") == 3) txtSubtitle.text = "Izaberite tehniku";
        break;
    }
  }

  /// <summary>
  /// The wider orbit and zoom limits used after INF and view-mode camera moves (zoom 9 to 40).
  /// RestoreCameraClamp sets the defaults back.
  /// </summary>
  public virtual void ConfigCameraClamp()
  {
    pacienteVirtual.rotateCamera.limitYmin = 360;
    pacienteVirtual.rotateCamera.limitYmax = 50;
    pacienteVirtual.rotateCamera.limitZoomMin = 9;
    pacienteVirtual.rotateCamera.limitZoomMax = 40;
  }

  /// <summary>
  /// The default limits (zoom 9 to 58), restored whenever the anesthesia list, NAI panel or a class
  /// screen opens.
  /// </summary>
  public virtual void RestoreCameraClamp()
  {
    pacienteVirtual.rotateCamera.limitYmin = 336;
    pacienteVirtual.rotateCamera.limitYmax = 40;
    pacienteVirtual.rotateCamera.limitZoomMin = 9;
    pacienteVirtual.rotateCamera.limitZoomMax = 58;
  }

  //começa o jogo
  public virtual void FinishedChoosingOptions()
  {
    // Starts the mission phase. The start is reported as practice or full simulation whether or
    // not university mode is on, unlike the study actions.
    pacienteVirtual.gameOver = false;

    if (pacienteVirtual.isStudy) StartCoroutine(manager.SendUserAction("StartedPracticeSimulation", pacienteVirtual.currentProcedure, "", ""));
    else StartCoroutine(manager.SendUserAction("StartedSimulation", pacienteVirtual.currentProcedure, "", ""));

    // Input and the quit button come back here, and the title, Back and subtitle from the choice
    // screens are hidden.
    pacienteVirtual.canInteract = true;
    btnQuit.SetActive(true);

    objTitle.SetActive(false);
    btnBack.SetActive(false);
    pnlSubtitle.SetActive(false);

    if (canAddBlur)
    {
      iTween.ValueTo(gameObject, iTween.Hash("from", cameraBlur.blurSize, "to", 0f, "time", 0.4f, "easetype", "linear", "onupdate", "UpdateBlurSize", "oncomplete", "DisableBlur"));
      iTween.ValueTo(gameObject, iTween.Hash("from", alphaBG.color.a, "to", 0f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBG"));
    }
  }

  /// <summary>
  /// Fades out the blur and dimmer and gives control back to the patient with quit available. The
  /// tutorial uses this after its panel.
  /// </summary>
  public virtual void RemoveBlur()
  {
    if (canAddBlur)
    {
      iTween.ValueTo(gameObject, iTween.Hash("from", cameraBlur.blurSize, "to", 0f, "time", 0.4f, "easetype", "linear", "onupdate", "UpdateBlurSize", "oncomplete", "DisableBlur"));
      iTween.ValueTo(gameObject, iTween.Hash("from", alphaBG.color.a, "to", 0f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBG"));
    }

    pacienteVirtual.canInteract = true;
    btnQuit.SetActive(true);
  }

  /// <summary>
  /// true fades the blur in to 6 and the dimmer to 0.22; false fades both out and disables the
  /// blur. Does nothing when canAddBlur is false.
  /// </summary>
  public virtual void AddBlurOnly(bool b)
  {
    if (canAddBlur)
    {
      if (b)
      {
        cameraBlur.enabled = true;
        iTween.ValueTo(gameObject, iTween.Hash("from", cameraBlur.blurSize, "to", 6f, "time", 0.4f, "easetype", "linear", "onupdate", "UpdateBlurSize"));
        iTween.ValueTo(gameObject, iTween.Hash("from", alphaBG.color.a, "to", 0.22f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBG"));
      }
      else
      {
        iTween.ValueTo(gameObject, iTween.Hash("from", cameraBlur.blurSize, "to", 0f, "time", 0.4f, "easetype", "linear", "onupdate", "UpdateBlurSize", "oncomplete", "DisableBlur"));
        iTween.ValueTo(gameObject, iTween.Hash("from", alphaBG.color.a, "to", 0f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBG"));
      }
    }
  }

  public virtual void LoadAR()
  {
    // The "PlayMode" pref tells the next scene how it was opened ("2" for AR, "3" for VR).
    // "currentProcedure" carries the procedure across the scene load.
    PlayerPrefs.SetString("PlayMode", "2");

    if (PlayerPrefs.GetInt("UniversityMode") == 1) StartCoroutine(manager.SendUserAction("PlayAR", pacienteVirtual.currentProcedure, "", ""));
		isVR = false;
    PlayerPrefs.SetString("currentProcedure", pacienteVirtual.currentProcedure);

    // NAI and view mode load scene 2 at once. INF first needs a tooth, so isARmenu is set and
    // screen 12 opens; ChooseTooth then stores the tooth and loads.
    if (pacienteVirtual.currentProcedure == "NAI")
    {
      loadingTxtBottom.SetActive(true);
      Application.LoadLevel(2);
    }
    else if (pacienteVirtual.currentProcedure == "INF")
    {
			isARmenu = true;
			ShowMenu(12);  
    }
    else if (pacienteVirtual.currentProcedure == "VIEW")
    {
      loadingTxtBottom.SetActive(true);
      Application.LoadLevel(2);
    }
  }

  public virtual void LoadVR()
  {
    PlayerPrefs.SetString("PlayMode", "3");

    if (PlayerPrefs.GetInt("UniversityMode") == 1) StartCoroutine(manager.SendUserAction("PlayVR", pacienteVirtual.currentProcedure, "", ""));
    // On devices whose model name contains "iPad" only PlayMode is stored and the action reported.
    // No scene loads and isVR is not set.
    if (!SystemInfo.deviceModel.Contains("iPad"))
    {
			// isVR makes ChooseTooth load scene 3 after an INF tooth choice.
			isVR = true;
      PlayerPrefs.SetString("currentProcedure", pacienteVirtual.currentProcedure);

      if (pacienteVirtual.currentProcedure == "NAI")
      {
        loadingTxtBottom.SetActive(true);
        Application.LoadLevel(3);
      }
      else if (pacienteVirtual.currentProcedure == "INF")
      {
		isARmenu = true;
				ShowMenu(12);  
      }
      else if (pacienteVirtual.currentProcedure == "VIEW")
      {
        loadingTxtBottom.SetActive(true);
        Application.LoadLevel(3);
      }
    }
  }

  public virtual void ChooseSide(int id)
  {
    // 0 is the right side; any other id is the left. Either way the finger choice (8) follows.
    if (id == 0)
    {
      menu.LadoDireito();
    }
    else
    {
      menu.LadoEsquerdo();
    }

    ShowMenu(8);
  }

  public virtual void ChooseFinger(int id)
  {
    // 0 selects the thumb ("0"); any other id selects the other finger ("1").
    if (id == 0)
    {
      pacienteVirtual.fingerChosen = "0";
      pacienteVirtual.SetIsThumb(true);
    }
    else
    {
      pacienteVirtual.fingerChosen = "1";
      pacienteVirtual.SetIsThumb(false);
    }
    // The mission screen is shown first, then the first mission starts, and only then does
    // FinishedChoosingOptions restore input and hide the choice title.
    ShowMenu(9);
    pacienteVirtual.NextMission();
    pacienteVirtual.missionStarted = true;
    FinishedChoosingOptions();
  }

  public virtual void ControlMission(int id)
  {
    // 0 steps back; any other id steps forward.
    if (id == 0)
    {
      PrevMissionStep();
    }
    else
    {
      NextMissionStep();
    }
  }

  public virtual void NextMissionStep()
  {
    // For NAI only missions 2, 3 and 4 react. 2 and 4 complete the finger and syringe positioning
    // and 3 advances directly; other missions ignore the button.
    if (pacienteVirtual.currentProcedure == "NAI")
    {
      if (pacienteVirtual.currentMission == 2)
      {
        pacienteVirtual.FinishedReferenceFingerPosition();
      }
      else if (pacienteVirtual.currentMission == 3)
      {
        pacienteVirtual.NextMission();
      }
      else if (pacienteVirtual.currentMission == 4)
      {
        pacienteVirtual.FinishedSyringePosition();
      }
    }
    else if (pacienteVirtual.currentProcedure == "INF")
    {
      // INF advances on every press, whatever the mission number.
      pacienteVirtual.NextMission();
    }
  }

  public virtual void PrevMissionStep()
  {
    // NAI can step back only from missions 3 to 5. Every other procedure always calls PrevMission.
    if (pacienteVirtual.currentProcedure == "NAI")
    {
      if (pacienteVirtual.currentMission == 3)
      {
        pacienteVirtual.PrevMission();
      }
      else if (pacienteVirtual.currentMission == 4)
      {
        pacienteVirtual.PrevMission();
      }
      else if (pacienteVirtual.currentMission == 5)
      {
        pacienteVirtual.PrevMission();
      }
    }
    else
    {
      pacienteVirtual.PrevMission();
    }
  }

  public virtual void Quit()
  {
    // Opens the pause dialog. The view-mode pin selection is cleared first, and the transparency
    // panel is hidden in study mode until QuitNo shows it again.
    viewModeManager.UnselectPin();

    if (pacienteVirtual.isStudy) pacienteVirtual.pnlTransparency.SetActive(false);

    gamePaused = true;
    pnlMission.SetActive(false);
    pnlQuit.SetActive(true);
    btnQuit.SetActive(false);

    if (canAddBlur)
    {
      cameraBlur.enabled = true;
      iTween.ValueTo(gameObject, iTween.Hash("from", cameraBlur.blurSize, "to", 6f, "time", 0.4f, "easetype", "linear", "onupdate", "UpdateBlurSize"));
    }

    // The dark overlay is activated before its fade to 0.6 starts. HideBGLogout turns it off again
    // after QuitNo's fade-out.
    alphaBG_Logout.gameObject.SetActive(true);
    iTween.ValueTo(gameObject, iTween.Hash("from", alphaBG_Logout.color.a, "to", 0.6f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBGLogout"));

    // Mission controls exist only after mission 3, so only then are they hidden, and QuitNo checks
    // the same bound to restore them.
    if (pacienteVirtual.currentMission > 3) pacienteVirtual.pnlControls.SetActive(false);
  }

  public virtual void QuitYes()
  {
    // Leaving reloads the current scene, which rebuilds the menu through Start. A stored
    // currentUser keeps the login.
    gamePaused = false;
    loadingTxtCenter.SetActive(true);
    pnlQuit.SetActive(false);
    Application.LoadLevel(Application.loadedLevel);
  }

  public virtual void HideBGLogout()
  {
    alphaBG_Logout.gameObject.SetActive(false);
  }

  public virtual void QuitNo()
  {
    // Fades the overlay to 0 and only then deactivates it through HideBGLogout.
    iTween.ValueTo(gameObject, iTween.Hash("from", alphaBG_Logout.color.a, "to", 0f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBGLogout", "oncomplete", "HideBGLogout"));

    if (pacienteVirtual.isStudy) pacienteVirtual.pnlTransparency.SetActive(true);

    gamePaused = false;
    // After game over the mission panel and controls stay hidden, and only the quit button
    // returns.
    if (!pacienteVirtual.gameOver)
    {
      pnlMission.SetActive(true);
      if (PlayerPrefs.GetInt("UniversityMode") == 1) {
        bgLogged.SetActive(true);
        pnlMissionRect.anchoredPosition = new Vector2(pnlMissionRect.anchoredPosition.x, -72f);
      } else {
        pnlMissionRect.anchoredPosition = new Vector2(pnlMissionRect.anchoredPosition.x, -36.1f);
      }

      if (pacienteVirtual.currentMission > 3) pacienteVirtual.pnlControls.SetActive(true);
    }
    pnlQuit.SetActive(false);
    btnQuit.SetActive(true);

    if (canAddBlur)
    {
      iTween.ValueTo(gameObject, iTween.Hash("from", cameraBlur.blurSize, "to", 0f, "time", 0.4f, "easetype", "linear", "onupdate", "UpdateBlurSize", "oncomplete", "DisableBlur"));
      iTween.ValueTo(gameObject, iTween.Hash("from", alphaBG.color.a, "to", 0f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBG"));
    }
  }

  public virtual void ChangedShowTutorial()
  {
    // Stores the toggle as 1 or 0. StartSimulation, StartStudy and Start read the same key.
    if (showTutorial.isOn)
    {
      PlayerPrefs.SetInt("showTutorial", 1);
    }
    else
    {
      PlayerPrefs.SetInt("showTutorial", 0);
    }
  }

  public virtual void BtnTutorialOK()
  {
    // Closes the tutorial's intro panel and opens the mission panel with the university offset and
    // hidden step buttons, then moves the tutorial to its next step.
    pacienteVirtual.tutorialPanel.SetActive(false);
    RemoveBlur();
    pnlMission.SetActive(true);
    if (PlayerPrefs.GetInt("UniversityMode") == 1) {
      bgLogged.SetActive(true);
      pnlMissionRect.anchoredPosition = new Vector2(pnlMissionRect.anchoredPosition.x, -72f);
    } else {
      pnlMissionRect.anchoredPosition = new Vector2(pnlMissionRect.anchoredPosition.x, -36.1f);
    }
    btnPrevMission.SetActive(false);
    btnNextMission.SetActive(false);
    AddBlurOnly(false);
    pacienteVirtual.NextTutorialStep();
  }

  public virtual void CompletedTutorial()
  {
    // Finishing the tutorial once turns it off for later runs, both in PlayerPrefs and on the
    // toggle.
    PlayerPrefs.SetInt("showTutorial", 0);
    showTutorial.isOn = false;
  }

  public virtual void DownloadTrackers()
  {
    // The tracker document opens in the browser by language. Language 3 opens the same English
    // document as language 1.
    if (PlayerPrefs.GetInt("UniversityMode") == 1) StartCoroutine(manager.SendUserAction("DownloadTrackers", pacienteVirtual.currentProcedure, "", ""));

    if (PlayerPrefs.GetInt("lang") == 0) Application.OpenURL("http://www.app-media.example/download/DentalSimulatorTrackers_PT.pdf");
    else if (PlayerPrefs.GetInt("lang") == 1) Application.OpenURL("http://www.app-media.example/download/DentalSimulatorTrackers_EN.pdf");
    else if (PlayerPrefs.GetInt("lang") == 2) Application.OpenURL("http://www.app-media.example/download/DentalSimulatorTrackers_ES.pdf");
    else if (PlayerPrefs.GetInt("lang") == 3) Application.OpenURL("http://www.app-media.example/download/DentalSimulatorTrackers_EN.pdf");
  }

  //LOGIN
  public virtual void ShowSignupPanel()
  {
    // Login and signup panels never show together.
    loginPanel.SetActive(false);
    signupPanel.SetActive(true);
  }

  public virtual void HideSignupPanel()
  {
    // Returning to login clears the login message and all six signup fields (indices 0 to 5), so
    // signupFields needs at least six entries.
    loginError.transform.parent.gameObject.SetActive(false);
    loginPanel.SetActive(true);
    signupPanel.SetActive(false);

    for (int i = 0; i <= 5; i++)
    {
      signupFields[i].text = "";
      RestoreSignupField(i);
    }
  }

  public virtual void CheckLoginButtonAction()
  {
    // Button entry point that starts the login coroutine.
    StartCoroutine(CheckLogin());
  }

  public virtual IEnumerator CheckLogin()
  {
    // Old error text and the update button are hidden at the start of every attempt.
    loginError.transform.parent.gameObject.SetActive(false);
    btnUpdateApp.SetActive(false);

    // Both fields must be non-empty, and the login field must contain '@' or '.'. Failures only
    // tint the fields light red.
    if (loginFields[0].text != "" && loginFields[1].text != "")
    {
      if (loginFields[0].text.Contains("@") || loginFields[0].text.Contains("."))
      {
        //salvar preferencias
        if (loginRemeberMe.isOn)
        {
          // Remember-me stores the trimmed email. The password pref is always written as empty, so
          // a password is never kept by this code.
          PlayerPrefs.SetInt("lembreme", 1);
          PlayerPrefs.SetString("email", loginFields[0].text.Trim());
          PlayerPrefs.SetString("senha", "");
        }
        else
        {
          PlayerPrefs.SetInt("lembreme", 0);
          PlayerPrefs.SetString("email", "");
          PlayerPrefs.SetString("senha", "");
        }

        loginLoading.SetActive(true);
        // The form carries the trimmed credentials plus device model, OS, app version and
        // language.
        WWWForm form = new WWWForm();
        form.AddField("email", loginFields[0].text.Trim());
        form.AddField("senha", loginFields[1].text.Trim());
        form.AddField("device", SystemInfo.deviceModel);
        form.AddField("SO", SystemInfo.operatingSystem);
        form.AddField("appVersion", pacienteVirtual.appVersion);

        form.AddField("lang", PlayerPrefs.GetInt("lang").ToString());

        WWW download = new WWW("http://www.app-backend.example/dentalsimulator/professor/webservice/checkLogin.php", form);        
        // The coroutine waits here for the request. A transport error shows a localized
        // no-connection message and hides the loading indicator.
        yield return download;
        if (!string.IsNullOrEmpty(download.error))
        {
          if (PlayerPrefs.GetInt("lang") == 0) loginError.text = "Sem conexão com a internet";
          else if (PlayerPrefs.GetInt("lang") == 1) loginError.text = "No internet connection";
          else if (PlayerPrefs.GetInt("lang") == 2) loginError.text = "Sin conexión a internet";
          else if (PlayerPrefs.GetInt("lang") == 3) loginError.text = "Nema internet konekcije";

          loginError.color = Color.red;
          loginError.transform.parent.gameObject.SetActive(true);
          print("Error: " + download.error);
          loginLoading.SetActive(false);
        }
        else
        {
          // A reply with exactly two '#'-separated parts is an error: code in part 0, message in
          // part 1. Any other count is read as a successful login.
          string[] pieces = download.text.Split("#"[0]);
          if (pieces.Length == 2) //se error
          {
            // Error code "1" also offers the update button.
            if (pieces[0] == "1") btnUpdateApp.SetActive(true);

            loginError.text = pieces[1];
            loginError.color = Color.red;
            print(download.text);
            loginError.transform.parent.gameObject.SetActive(true);
          }
          else //login certo
          {
            // On success the parts are, in order: session number, user id, user name, stored
            // password, user type, and the '@'-separated class list.
            PlayerPrefs.SetString("numSession", pieces[0]);
            PlayerPrefs.SetString("userid", pieces[1]);
            PlayerPrefs.SetString("username", pieces[2]);
            PlayerPrefs.SetString("userpassword", pieces[3]);
            PlayerPrefs.SetString("tipo", pieces[4]);

            // The class list ends with '@', so the last split item is empty and is not counted.
            // For "A%1%X%%p1,p2%NAI@" the split gives 2 items and nMinhasTurmas is 1.
            string[] minhasTurmasInfo = pieces[5].Split("@"[0]);
            manager.nMinhasTurmas = minhasTurmasInfo.Length - 1;
            // manager.minhasTurmas is filled in place, not allocated here, so it must already hold
            // at least nMinhasTurmas entries.
            for (int i = 0; i < manager.nMinhasTurmas; i++)
            {
              print("turmas[i] = " + minhasTurmasInfo[i]);
              // Each class splits on '%' into name, id, code, image file, a comma-separated list
              // and a procedures string, in that order.
              string[] turmasInfo = minhasTurmasInfo[i].Split("%"[0]);
              manager.minhasTurmas[i].nome = turmasInfo[0];
              manager.minhasTurmas[i].turmaid = turmasInfo[1];
              manager.minhasTurmas[i].code = turmasInfo[2];
              manager.minhasTurmas[i].arquivoImagem = turmasInfo[3];
              manager.minhasTurmas[i].sprite = null;

              // An image is downloaded only when a file name is given. Downloads run one at a
              // time, and a failed one leaves the sprite null without stopping the loop.
              if (turmasInfo[3] != "")
              {
                WWW downloadImg = new WWW("http://www.app-backend.example/dentalsimulator/professor/turmas/" + turmasInfo[3]);
                yield return downloadImg;
                if (!string.IsNullOrEmpty(downloadImg.error)) print("ErrorImg: " + downloadImg.error);
                else
                {
                  // The sprite covers the whole downloaded texture with its pivot at the center.
                  manager.minhasTurmas[i].sprite = Sprite.Create(downloadImg.texture, new Rect(0, 0, downloadImg.texture.width, downloadImg.texture.height), new Vector2(0.5f, 0.5f));
                  downloadImg.Dispose();
                }
              }
                  
              string[] professores = turmasInfo[4].Split(","[0]);
              manager.minhasTurmas[i].professores = new string[professores.Length];
              for (int j = 0; j < professores.Length; j++) manager.minhasTurmas[i].professores[j] = professores[j];
                  
              manager.minhasTurmas[i].procedimentos = turmasInfo[5];
            }

            // The class list UI is rebuilt only after every class and image has been read, then
            // LoginTrue finishes the login.
            menuFunctionsUniversity.MountClassesList();
            LoginTrue(true);
          }

          // Both reply branches dispose the request and hide the loading indicator.
          download.Dispose();
          loginLoading.SetActive(false);
        }
      }
      else
      {
        // A non-empty login lacking both '@' and '.' tints only the login field.
        SetNormalColor(loginFields[0], new Color(1, 0.88f, 0.88f, 1));
      }        
    }
    else
    {
      // Each empty field is tinted separately, and the login field is also tinted when it lacks
      // both '@' and '.'.
      if (loginFields[0].text.Trim() == "") SetNormalColor(loginFields[0], new Color(1, 0.88f, 0.88f, 1));
      if (loginFields[1].text == "") SetNormalColor(loginFields[1], new Color(1, 0.88f, 0.88f, 1));

      if (!loginFields[0].text.Contains("@") && !loginFields[0].text.Contains(".")) SetNormalColor(loginFields[0], new Color(1, 0.88f, 0.88f, 1));
    }
  }

  public virtual void LoginTrue(bool isFromLoginPanel)
  {
    loginError.transform.parent.gameObject.SetActive(false);
    btnUpdateApp.SetActive(false);

    // A login from the login panel uses the login field. Otherwise signup field 1 supplies the
    // name.
    string login = "";
    if (isFromLoginPanel)
    {
      login = loginFields[0].text;

    }
    else
    {
      login = signupFields[1].text;
    }

    //salvar login
    PlayerPrefs.SetString("currentUser", login);

    StartCoroutine(manager.SendUserAction("Login", "", "", ""));
    // The session start is kept in whole seconds here and as a float on the patient.
    sessionStart = (int)Time.time;
    pacienteVirtual.playStart = Time.time;

    pnlMainMenu.SetActive(false);
    pnlLogged.SetActive(true);
    txtLoggedAs.text = login;
    // The main panel is swapped for the logged-in panel, then StartBtn blurs the scene and opens
    // the class list in university mode.
    StartBtn();
  }

  public virtual void SignupButtonAction()
  {
    // Clears the previous signup message before the request coroutine starts.
    signupError.transform.parent.gameObject.SetActive(false);

    StartCoroutine(RequestSignup());
  }

  /// <summary>
  /// Signup fields by index are sent as: 0 "nome", 1 "email", 2 "senha" (3 is its repeat), 4
  /// "turma", 5 "universidade". All six must be non-empty, the email must contain both '@' and '.',
  /// and the two passwords must match exactly before anything is sent.
  /// </summary>
  public virtual IEnumerator RequestSignup() {
    //checar se tem algum campo em branco
    if (signupFields[0].text.Trim() != "" && signupFields[1].text.Trim() != "" && signupFields[2].text != "" && signupFields[3].text != "" && signupFields[4].text != "" && signupFields[5].text != "")
    {
      // Signup needs both '@' and '.', which is stricter than the login check.
      if (signupFields[1].text.Contains("@") && signupFields[1].text.Contains("."))
      {
        // The passwords are compared untrimmed, but only the trimmed first one is sent.
        if (signupFields[2].text == signupFields[3].text)
        {

          signupLoading.SetActive(true);

          WWWForm form = new WWWForm();
          // The device's unique identifier is sent along with the typed values and the device
          // details.
          form.AddField("deviceid", SystemInfo.deviceUniqueIdentifier);
          form.AddField("nome", signupFields[0].text.Trim());
          form.AddField("email", signupFields[1].text.Trim());
          form.AddField("senha", signupFields[2].text.Trim());
          form.AddField("turma", signupFields[4].text.Trim());
          form.AddField("universidade", signupFields[5].text.Trim());
          form.AddField("device", SystemInfo.deviceModel);
          form.AddField("SO", SystemInfo.operatingSystem);
          form.AddField("appVersion", pacienteVirtual.appVersion);

          form.AddField("lang", PlayerPrefs.GetInt("lang").ToString());

          WWW download = new WWW("http://www.app-backend.example/dentalsimulator/professor/webservice/insertUser.php", form);
          yield return download;
          if (!string.IsNullOrEmpty(download.error))
          {
            if (PlayerPrefs.GetInt("lang") == 0) signupError.text = "Sem conexão com a internet";
            else if (PlayerPrefs.GetInt("lang") == 1) signupError.text = "No internet connection";
            else if (PlayerPrefs.GetInt("lang") == 2) signupError.text = "Sin conexión a internet";
            else if (PlayerPrefs.GetInt("lang") == 3) signupError.text = "Nema internet konekcije";

            signupError.transform.parent.gameObject.SetActive(true);
            print("Error: " + download.error);
            signupLoading.SetActive(false);
          }
          else
          {
            print ("download.text = " + download.text);
            string[] pieces = download.text.Split("#"[0]);
            //se ja existe
            if (pieces.Length == 2)
            {
              // A two-part reply is a refusal with its message in part 1. Code "1" tints field 4
              // and code "2" tints the email field.
              signupError.text = pieces[1];
              if (pieces[0] == "1")
              {
                SetNormalColor(signupFields[4], new Color(1, 0.88f, 0.88f, 1));
              }
              else if (pieces[0] == "2")
              {
                SetNormalColor(signupFields[1], new Color(1, 0.88f, 0.88f, 1));
              }
              print(download.text);
              signupError.transform.parent.gameObject.SetActive(true);
            }
            //se nao existe
            else
            {
              signupError.transform.parent.gameObject.SetActive(false);

              // On success the new email and password are copied to the login fields, the signup
              // panel is cleared, and a blue success message appears on the login panel.
              loginFields[0].text = signupFields[1].text.Trim();
              loginFields[1].text = signupFields[2].text.Trim();
              HideSignupPanel();
              loginError.transform.parent.gameObject.SetActive(true);
              if (PlayerPrefs.GetInt("lang") == 0) loginError.text = "Cadastro feito com sucesso.\nPor favor, faça o login";
              else if (PlayerPrefs.GetInt("lang") == 1) loginError.text = "Register successfully done.\nPlease, login";
              else if (PlayerPrefs.GetInt("lang") == 2) loginError.text = "Register hecho con éxito.\nPor favor, conectarse";
              else if (PlayerPrefs.GetInt("lang") == 3) loginError.text = "Uspešna registracija.\nMolimo, ulogujte se";
              loginError.color = Color.blue;
            }

            download.Dispose();

            signupLoading.SetActive(false);
          }
        }
        else
        {
          // Mismatched passwords tint the confirmation field and show a localized message without
          // contacting the server.
          SetNormalColor(signupFields[3], new Color(1, 0.88f, 0.88f, 1));
          if (PlayerPrefs.GetInt("lang") == 0) signupError.text = "senhas diferem";
          else if (PlayerPrefs.GetInt("lang") == 1) signupError.text = "passwords are differents";
          else if (PlayerPrefs.GetInt("lang") == 2) signupError.text = "contraseñas difieren";
          else if (PlayerPrefs.GetInt("lang") == 3) signupError.text = "lozinke se ne poklapaju";

          signupError.transform.parent.gameObject.SetActive(true);
        }
      }
      else
      {
        // An email missing '@' or '.' only tints that field, with no message.
        SetNormalColor(signupFields[1], new Color(1, 0.88f, 0.88f, 1));
      }
    }
    else
    {
      // Every empty field is tinted. The email is also tinted when it lacks both '@' and '.'.
      if (signupFields[0].text.Trim() == "") SetNormalColor(signupFields[0], new Color(1, 0.88f, 0.88f, 1));
      if (signupFields[1].text.Trim() == "") SetNormalColor(signupFields[1], new Color(1, 0.88f, 0.88f, 1));
      if (signupFields[2].text.Trim() == "") SetNormalColor(signupFields[2], new Color(1, 0.88f, 0.88f, 1));
      if (!signupFields[1].text.Contains("@") && !signupFields[1].text.Contains(".")) SetNormalColor(signupFields[1], new Color(1, 0.88f, 0.88f, 1));
      if (signupFields[3].text.Trim() == "") SetNormalColor(signupFields[3], new Color(1, 0.88f, 0.88f, 1));
      if (signupFields[4].text.Trim() == "") SetNormalColor(signupFields[4], new Color(1, 0.88f, 0.88f, 1));
      if (signupFields[5].text.Trim() == "") SetNormalColor(signupFields[5], new Color(1, 0.88f, 0.88f, 1));
    }
  }

  public virtual void Deslogar()
  {
    // Logging out clears currentUser and reloads the scene, so Start shows the login panel again
    // in university mode.
    PlayerPrefs.SetString("currentUser", "");
    Application.LoadLevel(Application.loadedLevel);
  }

  public virtual void RestoreLoginField(int id)
  {
    // Clears the light-red error tint, typically when the user edits the field.
    SetNormalColor(loginFields[id], new Color(1, 1, 1, 1));
  }

  public virtual void RestoreSignupField(int id)
  {
    SetNormalColor(signupFields[id], new Color(1, 1, 1, 1));
    // Field 4 is uppercased whenever its tint is cleared.
    if (id == 4) signupFields[id].text = signupFields[id].text.ToUpper();
  }

  public virtual void RestoreForgotField(int id)
  {
    SetNormalColor(forgotFields[id], new Color(1, 1, 1, 1));
  }

  /// <summary>
  /// ColorBlock is a struct, so it is copied, changed and assigned back; changing
  /// field.colors.normalColor directly would have no effect.
  /// </summary>
  private static void SetNormalColor(InputField field, Color color)
  {
    ColorBlock colors = field.colors;
    colors.normalColor = color;
    field.colors = colors;
  }

  public virtual void SelectLanguage(int id)
  {
    // Choosing the language already in use does nothing. Otherwise the new id is saved and
    // reported, and the scene is reloaded so every text set from "lang" is rebuilt.
    if (PlayerPrefs.GetInt("lang") != id)
    {
      PlayerPrefs.SetInt("lang", id);
      StartCoroutine(manager.SendUserAction("ChangedLanguage", id.ToString(), "", ""));
      for (int v = 0; v < langButtons.Length; v++)
      {
        if (v == id) langButtons[id].sprite = langSelectedTextures[id];
        else langButtons[v].sprite = langTextures[v];
      }

      loadingTxt.SetActive(true);
      Application.LoadLevel(Application.loadedLevel);
    }
  }

  public virtual void OpenFacebook()
  {
    // Opens the external page in the system browser.
    Application.OpenURL("http://www.app-media.example/facebook.php");
  }

  public virtual void GoToViewMode()
  {
    // Turns the scene into free exploration: models and colliders used only by the missions are
    // switched off, the target colliders and every pin are switched on, and the camera is lifted
    // to y -2.
    bgLogged.SetActive(true);
    iTween.MoveTo(menu.pivotCamera, iTween.Hash("y", -2f, "time", 1.0f, "easetype", "easeInOutQuad"));

    // The transparency label reads "soft tissue" here, and the new texts apply at once through
    // UpdateText.
    txtSoftIssueTransparency.translations[0] = "Transparência do tecido mole";
    txtSoftIssueTransparency.translations[1] = "Soft tissue transparency";
    txtSoftIssueTransparency.translations[2] = "Transparencia de tejidos blandos";
    txtSoftIssueTransparency.translations[3] = "Providnost mekih tkiva";
    txtSoftIssueTransparency.UpdateText();

    pacienteVirtual.currentProcedure = "VIEW";
    for (int i = 0; i < pacienteVirtual.modelsToHide.Length; i++) pacienteVirtual.modelsToHide[i].SetActive(false);
    for (int i = 0; i < pacienteVirtual.rightTargetColliders.Length; i++) pacienteVirtual.rightTargetColliders[i].SetActive(true);
    for (int i = 0; i < pacienteVirtual.leftTargetColliders.Length; i++) pacienteVirtual.leftTargetColliders[i].SetActive(true);
    for (int i = 0; i < pacienteVirtual.cantPassColliders.Length; i++) pacienteVirtual.cantPassColliders[i].SetActive(false);
    for (int i = 0; i < pacienteVirtual.collidersMission3.Length; i++) pacienteVirtual.collidersMission3[i].gameObject.SetActive(false);

    for (int i = 0; i < pins.Length; i++) pins[i].SetActive(true);

    pacienteVirtual.cubeAlvos[0].SetActive(false);
    pacienteVirtual.cubeAlvos[1].SetActive(false);

    // View mode gets its own wider orbit limits, separate from both ConfigCameraClamp and
    // RestoreCameraClamp.
    pacienteVirtual.rotateCamera.limitX = 360;
    pacienteVirtual.rotateCamera.limitYmin = 271;
    pacienteVirtual.rotateCamera.limitYmax = 80;
    pacienteVirtual.rotateCamera.limitZoomMax = 80;

    pacienteVirtual.canInteract = true;
    btnQuit.SetActive(true);

    objTitle.SetActive(false);
    btnBack.SetActive(false);
    pnlSubtitle.SetActive(false);

    pnlPrincipalViewMode.SetActive(false);

    // The bone transparency slider is shown along with the soft-tissue panel below.
    pacienteVirtual.transparencyBoneSlider.gameObject.SetActive(true);

    if (canAddBlur)
    {
      iTween.ValueTo(gameObject, iTween.Hash("from", cameraBlur.blurSize, "to", 0f, "time", 0.4f, "easetype", "linear", "onupdate", "UpdateBlurSize", "oncomplete", "DisableBlur"));
      iTween.ValueTo(gameObject, iTween.Hash("from", alphaBG.color.a, "to", 0f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBG"));
    }

    pnlPrincipal.SetActive(false);
    pnlAnesthesia.SetActive(false);
    // isStudy true makes Quit and QuitNo hide and restore the transparency panel. The slider is
    // moved to y -69.
    pacienteVirtual.isStudy = true;
    pacienteVirtual.pnlTransparency.SetActive(true);
    transparencySlider.anchoredPosition = new Vector2(transparencySlider.anchoredPosition.x, -69f);
    // Of the target colliders turned on above, index 1 on each side is switched off again.
    pacienteVirtual.rightTargetColliders[1].SetActive(false);
    pacienteVirtual.leftTargetColliders[1].SetActive(false);

    iTween.RotateTo(menu.pivotCamera, iTween.Hash("rotation", new Vector3(0, 0, menu.pivotCamera.transform.localEulerAngles.z), "time", 1.0f, "easetype", "easeOutQuad"));
    iTween.ValueTo(menu.pivotCamera, iTween.Hash("from", menu.cam.fieldOfView, "to", 40f, "time", 0.5f, "easetype", "easeOutQuad", "onupdate", "UpdateCam"));

    pacienteVirtual.startedViewMode = true;
  }

  public virtual void ChooseTooth(int id)
  {
		// On the AR/VR path the tooth is stored with INF for the next scene, which loads as 3 for
		// VR and 2 for AR.
		if (isARmenu) {
			PlayerPrefs.SetString("currentProcedure", "INF");
			PlayerPrefs.SetInt("currentTooth", id);

			loadingTxtBottom.SetActive(true);
			
			if (isVR) Application.LoadLevel(3);
			else Application.LoadLevel(2);
		} else {
				// In a normal run the tooth is set and the mission screen opened.
				// FinishedChoosingOptions runs before NextMission here, the reverse of
				// ChooseFinger.
				pacienteVirtual.SetCurrentTooth(id);
				ShowMenu(9);
				FinishedChoosingOptions();
				pacienteVirtual.NextMission();
				pacienteVirtual.missionStarted = true;
		}
  }

  //IAP
  public virtual void BackFromIAP()
  {
    // Closes either purchase panel and shows the anesthesia list again.
    pnlIAP_INF.SetActive(false);
    pnlIAP_NAI.SetActive(false);
    pnlAnesthesia.SetActive(true);
  }

  public virtual void RequestNAI()
  {
    // An owned procedure opens directly. Otherwise its code (2 for NAI) is stored for the trial
    // dialog and UseTrial, and its purchase panel replaces the list.
    if (PlayerPrefs.GetString("NAI") == SystemInfo.deviceUniqueIdentifier) ShowMenu(3);
    else
    {
      currentIAPprocedure = 2;
      pnlIAP_NAI.SetActive(true);
      pnlAnesthesia.SetActive(false);
    }
  }

  public virtual void RequestINF()
  {
    // Same as RequestNAI with code 1 and the INF panel.
    if (PlayerPrefs.GetString("INF") == SystemInfo.deviceUniqueIdentifier) ShowMenu(11);
    else
    {
      currentIAPprocedure = 1;
      pnlIAP_INF.SetActive(true);
      pnlAnesthesia.SetActive(false);
    }
  }

  public virtual void VeriftAndUnlockINF()
  {
    // The lock shows unless the "INF" pref equals this device's unique identifier.
    if (PlayerPrefs.GetString("INF") == SystemInfo.deviceUniqueIdentifier) locks[0].SetActive(false);           
    else locks[0].SetActive(true);

    // Remaining trials are 2 minus the Manager's INF count. With trialInfo[1] = 1 the label reads
    // "(1)", and with 2 it reads "(0)".
    int remainingTials = 2 - manager.trialInfo[1];

    if (PlayerPrefs.GetInt("lang") == 0) lbBtnTryForFree[1].text = "Teste gratuitamente (" + remainingTials + ")";
    else if (PlayerPrefs.GetInt("lang") == 1) lbBtnTryForFree[1].text = "Try for free (" + remainingTials + ")";
    else if (PlayerPrefs.GetInt("lang") == 2) lbBtnTryForFree[1].text = "Prueba gratis (" + remainingTials + ")";
    else if (PlayerPrefs.GetInt("lang") == 3) lbBtnTryForFree[1].text = "Try for free (" + remainingTials + ")";
  }

  public virtual void VeriftAndUnlockNAI()
  {
    if (PlayerPrefs.GetString("NAI") == SystemInfo.deviceUniqueIdentifier) locks[1].SetActive(false);
    else locks[1].SetActive(true);

    // Same rule for NAI, using trialInfo[2] and label slot 2.
    int remainingTials = 2 - manager.trialInfo[2];

    if (PlayerPrefs.GetInt("lang") == 0) lbBtnTryForFree[2].text = "Teste gratuitamente (" + remainingTials + ")";
    else if (PlayerPrefs.GetInt("lang") == 1) lbBtnTryForFree[2].text = "Try for free (" + remainingTials + ")";
    else if (PlayerPrefs.GetInt("lang") == 2) lbBtnTryForFree[2].text = "Prueba gratis (" + remainingTials + ")";
    else if (PlayerPrefs.GetInt("lang") == 3) lbBtnTryForFree[2].text = "Try for free (" + remainingTials + ")";
  }

  public virtual void LockAllPurchases()
  {
    // Clears both purchase markers and shows both locks. The trial labels are not refreshed.
    PlayerPrefs.SetString("NAI", "");
    PlayerPrefs.SetString("INF", "");

    locks[0].SetActive(true);
    locks[1].SetActive(true);
  }

  public virtual void BuyNAI(bool isRestore)
  {
    // The purchase report runs in the background and its result is not checked. The local marker
    // and lock update right away.
    StartCoroutine(SendPurchase("NAI"));

    PlayerPrefs.SetString("NAI", SystemInfo.deviceUniqueIdentifier);
    VeriftAndUnlockNAI();

    // The purchase panel is closed only if it is open. A restore skips the success dialog.
    if (pnlIAP_NAI.active) BackFromIAP();

    if (!isRestore) ShowSucessPurchaseDialog();
  }

  public virtual void BuyINF(bool isRestore)
  {
    // Same steps as BuyNAI for INF.
    StartCoroutine(SendPurchase("INF"));

    PlayerPrefs.SetString("INF", SystemInfo.deviceUniqueIdentifier);
    VeriftAndUnlockINF();

    if (pnlIAP_INF.active) BackFromIAP();

    if (!isRestore) ShowSucessPurchaseDialog();
  }

  public virtual IEnumerator SendPurchase(string proced)
  {
    print ("CheckTrial");
    WWWForm form = new WWWForm();
    // The report sends the device id and name, the procedure code and purchase "1". Both success
    // and error are only printed.
    form.AddField("deviceid", SystemInfo.deviceUniqueIdentifier);
    form.AddField("deviciename", SystemInfo.deviceName);
    form.AddField("currentprocedure", proced);
    form.AddField("purchase", "1");
    WWW download = new WWW("http://www.app-backend.example/dentalsimulator/professor/webservice/checkTrial_v14.php", form);
    yield return download;
    if (!string.IsNullOrEmpty(download.error))
    {
      print("Error: " + download.error);
      yield break;
    }
    else
    {
      print("SendPurchase = " + download.text);
      download.Dispose();
    }
  }

  public virtual void PlayVideoIAP_NAI()
  {
    // The purchase video is chosen by language, and language 3 uses the same English clip as
    // language 1.
    if (PlayerPrefs.GetInt("lang") == 0) Handheld.PlayFullScreenMovie("http://www.app-media.example/videosApp/DentalSimulator_IAP_NAI_PT.mp4", Color.black, FullScreenMovieControlMode.Full);
    else if (PlayerPrefs.GetInt("lang") == 1) Handheld.PlayFullScreenMovie("http://www.app-media.example/videosApp/DentalSimulator_IAP_NAI_US.mp4", Color.black, FullScreenMovieControlMode.Full);
    else if (PlayerPrefs.GetInt("lang") == 2) Handheld.PlayFullScreenMovie("http://www.app-media.example/videosApp/DentalSimulator_IAP_NAI_ES.mp4", Color.black, FullScreenMovieControlMode.Full);
    else if (PlayerPrefs.GetInt("lang") == 3) Handheld.PlayFullScreenMovie("http://www.app-media.example/videosApp/DentalSimulator_IAP_NAI_US.mp4", Color.black, FullScreenMovieControlMode.Full);
  }

  public virtual void PlayVideoIAP_INF()
  {
    if (PlayerPrefs.GetInt("lang") == 0) Handheld.PlayFullScreenMovie("http://www.app-media.example/videosApp/DentalSimulator_IAP_INF_PT.mp4", Color.black, FullScreenMovieControlMode.Full);
    else if (PlayerPrefs.GetInt("lang") == 1) Handheld.PlayFullScreenMovie("http://www.app-media.example/videosApp/DentalSimulator_IAP_INF_US.mp4", Color.black, FullScreenMovieControlMode.Full);
    else if (PlayerPrefs.GetInt("lang") == 2) Handheld.PlayFullScreenMovie("http://www.app-media.example/videosApp/DentalSimulator_IAP_INF_ES.mp4", Color.black, FullScreenMovieControlMode.Full);
    else if (PlayerPrefs.GetInt("lang") == 3) Handheld.PlayFullScreenMovie("http://www.app-media.example/videosApp/DentalSimulator_IAP_INF_US.mp4", Color.black, FullScreenMovieControlMode.Full);
  }

  public virtual void PlayVideoHowToUseAR()
  {
    // The AR how-to clip is the same for every language. Only its report depends on university
    // mode.
    if (PlayerPrefs.GetInt("UniversityMode") == 1) StartCoroutine(manager.SendUserAction("PlayHowToUseARVideo", pacienteVirtual.currentProcedure, "", ""));
    Handheld.PlayFullScreenMovie("http://www.app-media.example/videosApp/DentalSimulator_HowTo_AR.mp4", Color.black, FullScreenMovieControlMode.Full);
  }

  public virtual void SetAngleYCarpuleClampValues()
  {
    //config inicial dos menus Y
    if (pacienteVirtual.currentProcedure == "NAI")
    {
      // Arm angle range for the syringe: 165 to 215 for NAI and 110 to 200 for INF. Any other code
      // keeps the previous initial values but still applies them.
      pacienteVirtual.minArmAngZ_initial = 165;
      pacienteVirtual.maxArmAngZ_initial = 215;
    }
    else if (pacienteVirtual.currentProcedure == "INF")
    {
      pacienteVirtual.minArmAngZ_initial = 110;
      pacienteVirtual.maxArmAngZ_initial = 200;
    }

    // The maximum is applied before the minimum.
    pacienteVirtual.SetMaxArmAngZ(pacienteVirtual.maxArmAngZ_initial);
    pacienteVirtual.SetMinArmAngZ(pacienteVirtual.minArmAngZ_initial);
  }

  //SOBRE
  public virtual void ShowAboutPanel()
  {
    // The About screen is reported whatever the mode and replaces the main panel.
    StartCoroutine(manager.SendUserAction("AboutScreen", "", "", ""));
    pnlMainMenu.SetActive(false);
    pnlSobre.SetActive(true);
  }

  public virtual void OpenURL(string url)
  {
    // Opens a caller-supplied link in the system browser.
    Application.OpenURL(url);
  }

  public virtual void GoToUniversityMode()
  {
    // Moves the subtitle down to y -31 and the About button to y -57 to make room in the
    // university layout. GoToNormalMode puts them back at -19 and -44.
    RectTransform subtitleRect = pnlSubtitle.GetComponent<RectTransform>();
    subtitleRect.anchoredPosition = new Vector2(subtitleRect.anchoredPosition.x, -31f);
    btnSobre.anchoredPosition = new Vector2(btnSobre.anchoredPosition.x, -57f);
    // The mode is saved first, so the ShowMenu(-1) at the end already reads university mode and
    // shows the login panel when no user is stored.
    PlayerPrefs.SetInt("UniversityMode", 1);
    barObj.color = barUniversityColor;
    txtBeta.gameObject.SetActive(true);

    // The title and the x position of the beta label depend on the language. A language outside 0
    // to 3 keeps both as they were.
    if (PlayerPrefs.GetInt("lang") == 0)
    {
      titleTxt.text = "Dental Simulator Universidade";
      txtBeta.anchoredPosition = new Vector2(565f, txtBeta.anchoredPosition.y);
    }
    else if (PlayerPrefs.GetInt("lang") == 1)
    {
      titleTxt.text = "Dental Simulator University";
      txtBeta.anchoredPosition = new Vector2(520f, txtBeta.anchoredPosition.y);
    }
    else if (PlayerPrefs.GetInt("lang") == 2)
    {
      titleTxt.text = "Dental Simulator Universidad";
      txtBeta.anchoredPosition = new Vector2(550f, txtBeta.anchoredPosition.y);
    }
    else if (PlayerPrefs.GetInt("lang") == 3)
    {
      titleTxt.text = "Dental Simulator Univerzitet";
      txtBeta.anchoredPosition = new Vector2(550f, txtBeta.anchoredPosition.y);
    }

    btnGoToUniversityMode.SetActive(false);
    btnGoToNormalMode.SetActive(true);

    for (int i = 0; i < imgsBar.Length; i++) if (imgsBar[i]) imgsBar[i].color = barUniversityColor;
    for (int i = 0; i < imgsIcon.Length; i++) if (imgsIcon[i]) imgsIcon[i].color = barUniversityColor;
    for (int i = 0; i < txtBlue.Length; i++) if (txtBlue[i]) txtBlue[i].color = barUniversityColor;
    for (int i = 0; i < imgsToBeChanged.Length; i++) if (imgsToBeChanged[i]) imgsToBeChanged[i].sprite = imgsToBeChanged_university[i];

    ShowMenu(-1);
  }

  public virtual void UpdateLoggedInInfo()
  {
    // Only shows the logged-in panel; txtLoggedAs is filled by LoginTrue.
    pnlLogged.SetActive(true);
  }

  public virtual void GoToNormalMode()
  {
    // Reverts the university layout, colors and sprites and saves mode 0. currentUser is left as
    // it is, so switching back later finds the same login.
    pnlLogged.SetActive(false);
    RectTransform subtitleRect = pnlSubtitle.GetComponent<RectTransform>();
    subtitleRect.anchoredPosition = new Vector2(subtitleRect.anchoredPosition.x, -19f);
    btnSobre.anchoredPosition = new Vector2(btnSobre.anchoredPosition.x, -44f);
    PlayerPrefs.SetInt("UniversityMode", 0);

    barObj.color = barNormalColor;
    titleTxt.text = "Dental Simulator";
    btnGoToUniversityMode.SetActive(true);
    btnGoToNormalMode.SetActive(false);

    for (int i = 0; i < imgsBar.Length; i++) if (imgsBar[i]) imgsBar[i].color = barNormalColor;
    for (int i = 0; i < imgsIcon.Length; i++) if (imgsIcon[i]) imgsIcon[i].color = barNormalColor;
    for (int i = 0; i < txtBlue.Length; i++) if (txtBlue[i]) txtBlue[i].color = barNormalColor;
    for (int i = 0; i < imgsToBeChanged.Length; i++) if (imgsToBeChanged[i]) imgsToBeChanged[i].sprite = imgsToBeChanged_orig[i];

    ShowMenu(-1);
  }

  public virtual void RateTheApp()
  {
    // Reports the action, then opens the store page.
    StartCoroutine(manager.SendUserAction("RateTheApp", "", "", ""));
    Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
  }

  public virtual void ForgotPassword()
  {
    // The recovery panel replaces the login panel with its email field's tint cleared.
    loginPanel.SetActive(false);
    forgotPanel.SetActive(true);
    RestoreForgotField(0);
  }

  public virtual void HideForgotPasswordPnl()
  {
    // The recovery message is hidden along with the panel so it does not reappear next time.
    loginPanel.SetActive(true);
    forgotPanel.SetActive(false);
    forgotError.transform.parent.gameObject.SetActive(false);
  }

  public virtual void ForgotButtonAction()
  {
    // Button entry point that starts the recovery coroutine.
    StartCoroutine(SendForgottenPassword());
  }

  public virtual IEnumerator SendForgottenPassword()
  {
    // A non-empty email lacking both '@' and '.' is only tinted. An empty one is tinted in the
    // last branch.
    if (forgotFields[0].text != "")
    {
      if (!forgotFields[0].text.Contains("@") && !forgotFields[0].text.Contains("."))
      {
        SetNormalColor(forgotFields[0], new Color(1, 0.88f, 0.88f, 1));
      }
      else
      {
        WWWForm form = new WWWForm();
        form.AddField("email", forgotFields[0].text.Trim());

        form.AddField("lang", PlayerPrefs.GetInt("lang").ToString());

        // Posts the trimmed email and language and waits for the reply. A transport error shows
        // the localized no-connection message and ends the coroutine.
        WWW download = new WWW("http://www.app-backend.example/dentalsimulator/professor/webservice/esqueciMinhaSenha.php", form);
        yield return download;
        if (!string.IsNullOrEmpty(download.error))
        {
          if (PlayerPrefs.GetInt("lang") == 0) forgotError.text = "Sem conexão com a internet";
          else if (PlayerPrefs.GetInt("lang") == 1) forgotError.text = "No internet connection";
          else if (PlayerPrefs.GetInt("lang") == 2) forgotError.text = "Sin conexión a internet";
          else if (PlayerPrefs.GetInt("lang") == 3) forgotError.text = "Nema internet konekcije";

          forgotError.color = Color.red;
          forgotError.transform.parent.gameObject.SetActive(true);
          print("Error: " + download.error);
          yield break;
        }

        // The reply splits on '#' into a code and a message. "1" colors the message red, "2" blue,
        // and any other code keeps the previous color.
        string[] pieces = download.text.Split("#"[0]);
        print (download.text);
        if (pieces[0] == "1") forgotError.color = Color.red;
        else if (pieces[0] == "2") forgotError.color = Color.blue;
        forgotError.text = pieces[1];

        print(download.text);
        forgotError.transform.parent.gameObject.SetActive(true);
        download.Dispose();
      }
    }
    else
    {
      if (forgotFields[0].text.Trim() == "") SetNormalColor(forgotFields[0], new Color(1, 0.88f, 0.88f, 1));
      if (!forgotFields[0].text.Contains("@") && !forgotFields[0].text.Contains(".")) SetNormalColor(forgotFields[0], new Color(1, 0.88f, 0.88f, 1));
    }
  }

  /// <summary>
  /// Opens the trial dialog for the procedure in currentIAPprocedure, with the dark overlay and
  /// blur behind it. Its text and buttons depend on how many trials the Manager reports as used.
  /// </summary>
  public virtual void ShowTryForFreeDialog()
  {
    if (canAddBlur)
    {
      cameraBlur.enabled = true;
      iTween.ValueTo(gameObject, iTween.Hash("from", cameraBlur.blurSize, "to", 6f, "time", 0.4f, "easetype", "linear", "onupdate", "UpdateBlurSize"));
    }

    alphaBG_Logout.gameObject.SetActive(true);
    iTween.ValueTo(gameObject, iTween.Hash("from", alphaBG_Logout.color.a, "to", 0.6f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBGLogout"));
    pnlTryForFree.SetActive(true);

    // For example, NAI (code 2) with trialInfo[2] = 1 shows the "last free trial" text with Yes
    // and No. A count of 2 shows only Ok.
    int nTries = manager.trialInfo[currentIAPprocedure];

    if (nTries == 0)
    {
      if (PlayerPrefs.GetInt("lang") == 0) lbDialogTry.text = "Você pode testar gratuitamente apenas 2 vezes.\nDeseja testar agora?";
      else if (PlayerPrefs.GetInt("lang") == 1) lbDialogTry.text = "You can try it for free only 2 times.\nWould you like to try it now?";
      else if (PlayerPrefs.GetInt("lang") == 2) lbDialogTry.text = "Puede probarlo de forma gratuita sólo 2 veces.\n¿Quieres probarlo ahora?";
      else if (PlayerPrefs.GetInt("lang") == 3) lbDialogTry.text = "You can try it for free only 2 times.\nWould you like to try it now?";
      btnTryYes.gameObject.SetActive(true);
      btnTryNo.SetActive(true);
      btnTryOk.SetActive(false);
    }
    else if (nTries == 1)
    {
      if (PlayerPrefs.GetInt("lang") == 0) lbDialogTry.text = "Este é seu último teste gratuito.\nDeseja testar agora?";
      else if (PlayerPrefs.GetInt("lang") == 1) lbDialogTry.text = "This is your last free trial.\nWould you like to try it now?";
      else if (PlayerPrefs.GetInt("lang") == 2) lbDialogTry.text = "Esta es la última prueba de forma gratuita.\n¿Quieres probarlo ahora?";
      else if (PlayerPrefs.GetInt("lang") == 3) lbDialogTry.text = "This is your last free trial.\nWould you like to try it now?";
      btnTryYes.gameObject.SetActive(true);
      btnTryNo.SetActive(true);
      btnTryOk.SetActive(false);
    }
    else if (nTries == 2)
    {
      // A count of 2 allows no new trial. A count above 2 matches no branch and leaves the
      // dialog's previous text and buttons.
      if (PlayerPrefs.GetInt("lang") == 0) lbDialogTry.text = "Você já usou todas suas tentativas gratuitas para este procedimento.";
      else if (PlayerPrefs.GetInt("lang") == 1) lbDialogTry.text = "You've already used your free trial for this procedure.";
      else if (PlayerPrefs.GetInt("lang") == 2) lbDialogTry.text = "Ha utilizado todos sus intentos gratuitos para este procedimiento.";
      else if (PlayerPrefs.GetInt("lang") == 3) lbDialogTry.text = "You've already used your free trial for this procedure.";
      btnTryYes.gameObject.SetActive(false);
      btnTryNo.SetActive(false);
      btnTryOk.SetActive(true);
    }    
  }

  public virtual void ShowSucessPurchaseDialog()
  {
    if (canAddBlur)
    {
      cameraBlur.enabled = true;
      iTween.ValueTo(gameObject, iTween.Hash("from", cameraBlur.blurSize, "to", 6f, "time", 0.4f, "easetype", "linear", "onupdate", "UpdateBlurSize"));
    }

    alphaBG_Logout.gameObject.SetActive(true);
    iTween.ValueTo(gameObject, iTween.Hash("from", alphaBG_Logout.color.a, "to", 0.6f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBGLogout"));
    pnlTryForFree.SetActive(true);

    if (PlayerPrefs.GetInt("lang") == 0) lbDialogTry.text = "Procedimento comprado com sucesso!";
    else if (PlayerPrefs.GetInt("lang") == 1) lbDialogTry.text = "Successfully purchased procedure!";
    else if (PlayerPrefs.GetInt("lang") == 2) lbDialogTry.text = "¡Comprado con éxito el procedimiento!";
    else if (PlayerPrefs.GetInt("lang") == 3) lbDialogTry.text = "Successfully purchased procedure!";
    btnTryYes.gameObject.SetActive(false);
    btnTryNo.SetActive(false);
    btnTryOk.SetActive(true);
  }

  public virtual void TryForFreeYes()
  {
    // Fades out the blur and starts the trial check. The dimmer fade here starts from
    // alphaBG_Logout's alpha but updates alphaBG.
    if (canAddBlur)
    {
      iTween.ValueTo(gameObject, iTween.Hash("from", cameraBlur.blurSize, "to", 0f, "time", 0.4f, "easetype", "linear", "onupdate", "UpdateBlurSize", "oncomplete", "DisableBlur"));
      iTween.ValueTo(gameObject, iTween.Hash("from", alphaBG_Logout.color.a, "to", 0f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBG"));
    }

    UseTrial();
  }

  public virtual void UseTrial()
  {
    // The loading indicator turns on and Yes stops responding, so the count cannot be raised again
    // from the same dialog.
    loadingTryForFree.SetActive(true);
    btnTryYes.interactable = false;
    print ("UseTrial");

    int nTries = 0;

    // The local counter for the chosen procedure is raised and saved first, then the Manager
    // refreshes its own trial counts.
    if (currentIAPprocedure == 1)
    {
      nTries = PlayerPrefs.GetInt("nTriesINF", 0);
      nTries++;
      PlayerPrefs.SetInt("nTriesINF", nTries);
    }
    else if (currentIAPprocedure == 2)
    {
      nTries = PlayerPrefs.GetInt("nTriesNAI", 0);
      nTries++;
      PlayerPrefs.SetInt("nTriesNAI", nTries);
    }

    manager.CheckTrial();

    // The trial runs while the local count is at most 2. For example, nTriesNAI going from 2 to 3
    // shows the used-up message with only Ok.
    if (nTries <= 2) BeginTrial();
    else
    {
      if (PlayerPrefs.GetInt("lang") == 0) lbDialogTry.text = "Vocêásou todas suas tentativas gratuitas para este procedimento.";
      else if (PlayerPrefs.GetInt("lang") == 1) lbDialogTry.text = "You've already used your free trial for this procedure.";
      else if (PlayerPrefs.GetInt("lang") == 2) lbDialogTry.text = "Ha utilizado todos sus intentos gratuitos para este procedimiento.";
      else if (PlayerPrefs.GetInt("lang") == 3) lbDialogTry.text = "You've already used your free trial for this procedure.";
      btnTryYes.gameObject.SetActive(false);
      btnTryNo.SetActive(false);
      btnTryOk.SetActive(true);
    }
  }

  public virtual void BeginTrial()
  {
    // isTrial hides Back on the side and tooth screens for the rest of this run. The purchase
    // panel for the chosen procedure closes.
    isTrial = true;
    if (currentIAPprocedure == 1)
    {
      //INF
      pacienteVirtual.chosenProcedure = "INF";
      pacienteVirtual.currentProcedure = "INF";
      pnlIAP_INF.SetActive(false);
    }
    else if (currentIAPprocedure == 2)
    {
      //NAI
      pacienteVirtual.chosenProcedure = "NAI";
      pacienteVirtual.currentProcedure = "NAI";
      pnlIAP_NAI.SetActive(false);
    }
  
    // The dialog and overlay are dismissed before StartStudy picks the tutorial, the side choice
    // or the tooth choice.
    TryForFreeNo();
    StartStudy();
  }

  public virtual void TryForFreeNo()
  {
    // Fades the overlay out and then deactivates it through HideBGLogout. The dialog hides at once
    // and the blur fades out when canAddBlur allows it.
    iTween.ValueTo(gameObject, iTween.Hash("from", alphaBG_Logout.color.a, "to", 0f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBGLogout", "oncomplete", "HideBGLogout"));
    pnlTryForFree.SetActive(false);
    if (canAddBlur)
    {
      iTween.ValueTo(gameObject, iTween.Hash("from", cameraBlur.blurSize, "to", 0f, "time", 0.4f, "easetype", "linear", "onupdate", "UpdateBlurSize", "oncomplete", "DisableBlur"));
      iTween.ValueTo(gameObject, iTween.Hash("from", alphaBG_Logout.color.a, "to", 0f, "time", 0.4f, "easetype", "easeOutQuad", "onupdate", "UpdateAlphaBG"));
    }
  }
  //IAP
}
