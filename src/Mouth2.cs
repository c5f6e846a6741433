/*
 * Runs a Unity simulation scene of a mouth model with a movable syringe arm. Start shapes the
 * mouth through blend shapes and turns on collider groups for the procedure (and tooth) stored in
 * PlayerPrefs. NextMission, PrevMission and NextTutorialStep walk a shared currentMission counter
 * through steps that show or hide buttons and place the arm, while SelectMode picks how drags
 * control it. Every frame, Update interpolates the jaw bone's pose from mouthOpenValue. Injetar
 * judges the result from flags set by IsInTarget, IsInVein, BoneTouch and Aspirar, builds feedback
 * text and error codes, and posts them with WWW form coroutines.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine.UI;

/// <summary>
/// Unity calls Start and Update itself. iTween and Invoke call several methods here by their string
/// names (UpdateTongue, BackToNormal, Aspirar2, EnableAspirarBtn, StopBlood, CanClick,
/// ShowFeedback, ShowObjetivo, FimDoTutorial, UpdateMouthOpen, UpdateLips), so renaming any of them
/// silently breaks its callback.
/// </summary>
[Serializable]
public class Mouth2 : MonoBehaviour
{
	/// <summary>
	/// Deactivated only on the "INF" path of Start. No other path here touches it.
	/// </summary>
	public GameObject[] collidersToDisable;
	/// <summary>
	/// Start deactivates this group and the four INF groups below before choosing any of them, so
	/// at most one group is active after Start. For "NAI", element [1] becomes aimButton.alvo, so
	/// this array needs at least two entries.
	/// </summary>
	public GameObject[] collidersNAIdir;
	/// <summary>
	/// Active only when currentProcedure is "INF" and currentTooth is 16. Element [0] becomes
	/// aimButton.alvo.
	/// </summary>
	public GameObject[] collidersINF16;
	public GameObject[] collidersINF12;
	public GameObject[] collidersINF22;
	public GameObject[] collidersINF26;
	public GameObject armModel; //vr
	public AimButton aimButton;
	public MenuCam menu;
	/// <summary>
	/// Sent as the appVersion field in every form posted by the three Send coroutines.
	/// </summary>
	public String appVersion = "0.3";
	public SpriteText appVersionTxt;
	public bool isTutorial = false;
	/// <summary>
	/// Two target markers. SetIsRightSide hides index 0 for the left side and index 1 for the right
	/// side. ShowFeedback flies the camera to the one left visible.
	/// </summary>
	public GameObject[] cubeAlvos;
	public GameObject nextBtn;
	public GameObject btnPrev;
	public GameObject innerCheekCollisionPoint;
	/// <summary>
	/// Starts at -1. NextMission acts on values 1 to 5 and NextTutorialStep on 0 to 7. Both
	/// increment before they branch, so the first tutorial call lands on 0.
	/// </summary>
	public int currentMission = -1;
	public GameObject objetivoTxtPanel;
	public SpriteText objetivoTxt;
	public RotateCamera rotateCamera;
	public Camera cam;
	public Material[] materials;
	public Material[] materialsGums;
	/// <summary>
	/// Index into both materials and materialsGums, so each array needs at least two entries. Index
	/// 1 is chosen in transparent mode and for failed feedback.
	/// </summary>
	public int currentMaterial;
	public int mode;
	public SkinnedMeshRenderer mouth;
	public SkinnedMeshRenderer mouthBack;
	public SkinnedMeshRenderer tongue;
	/// <summary>
	/// Drives the jaw pose in Update outside the INF procedure. The interpolation bands cover 0 to
	/// 80. CloseMouth tweens it to 0.
	/// </summary>
	public float mouthOpenValue;
	/// <summary>
	/// Used by Update instead of mouthOpenValue when the procedure is "INF". Start lowers it to 70
	/// for teeth 12 and 22, and it also sets the mouthBack weight there.
	/// </summary>
	public float mouthOpenValueInf = 80f;
	public float lipsOpenValue;
	public float lipRightDownValue;
	public float lipLeftDownValue;
	public float alphaValue = 0.804f;
	public float tongueValue;
	public float tongueValue2;
	public GameObject maxilar;
	public float maxilarAngleX;
	public float maxilarPosZ = -0.00195f;
	public Vector3 maxilarAngle;
	public Vector3 maxilarPos;
	public float a = 1f;
	public float b = 1f;
	public float c = 0.01f;
	public float d = 0.01f;
	/// <summary>
	/// Mouse positions from the previous and the current frame. Update resets lastPos on button
	/// press so the first drag delta is zero.
	/// </summary>
	public Vector3 lastPos = new Vector3();
	public Vector3 currentPos = new Vector3();
	public bool mouseDown;
	/// <summary>
	/// Local y that the arm descends to. NextMission (mission 4) and the tutorial set it to the
	/// placed or fixed depth, and PrevMission (mission 2) to 27.38002.
	/// </summary>
	public float zValue = -0.5441965f;
	public GameObject rArm; //RA4
	public GameObject rArm_X; //RA4.001
	public GameObject rArm2; //RLowerArm1.001
	public Vector3 angleValue;
	public Vector3 posValue;
	public Vector2 posLeftFinger;
	public GameObject leftFinger; //LA12
	public GameObject leftFinger2; //LA22
	public GameObject musclesObj;
	/// <summary>
	/// Cleared by Stop. Update sets it again on left-button release, together with canClick.
	/// </summary>
	public bool canMove = true;
	public bool canClick = true;
	//INJECAO
	public int currentMode;
	public BtnControl[] btnControl;
	public Texture[] btnControl1Textures;
	public GameObject btnAspirar;
	public SpriteText btnAspirarTxt;
	public GameObject btnInjetar;
	public GameObject btnInjetarTxt;
	/// <summary>
	/// SetMaxSyringeY stores this. Any value other than -60 also marks tocouPonta.
	/// </summary>
	public float maxSyringeY = -50;
	public bool needleIsInside = false;
	public GameObject syringeArm;
	public GameObject syringeLiquid;
	/// <summary>
	/// Starts true. While it is true outside the tutorial, SelectMode ignores every request, and
	/// SendUnfinishedPlay sends nothing. Injetar sets it back to true.
	/// </summary>
	public bool gameOver = true;
	public GameObject finger12;
	public GameObject finger22;
	public bool isInTarget = false;
	public bool isInVein = false;
	//FEEDBACK
	public GameObject feedbackCorrectIcon;
	public GameObject feedbackWrongIcon;
	public GameObject feedbackPanel;
	public SpriteText feedbackText;
	public GameObject feedbackWrongPanel;
	/// <summary>
	/// Decided only in Injetar, then read by ShowFeedback to pick the success panel or the failure
	/// review.
	/// </summary>
	public bool sucess;
	//LADOS
	public bool isRightSide = true;
	public bool isThumb = true;
	public Transform[] leftArmBones;
	public Transform[] leftArmBones_LeftSide;
	public float translateVel = 10f;
	//IST INTERFACE
	public ParticleEmitter bloodParticle;
	public ParticleSystem bloodParticle2;
	public bool Mission3ColliderEnter = false;
	public Collider[] collidersMission3;
	public Collider[] cubeDentro;
	public GameObject gambiarraObj;
	public bool syringeColliding = false;
	public Vector3 offset = Vector3.zero;
	public Vector3 offsetMouse = Vector3.zero;
	public float offsetAngleZ = 0f;
	public Vector3 lastPosSyringe = Vector3.zero;
	public Vector3 currentPosSyringe = Vector3.zero;
	public float lastAngleZSyringe = 0f;
	public float currentAngleZSyringe = 0f;
	public float lastAngleXSyringe = 0f;
	public float currentAngleXSyringe = 0f;
	public float offsetAngleX = 0f;
	public GameObject restartSyringeBtn;
	public bool missionStarted = false;
	/// <summary>
	/// Arm pose captured when mission 4 starts, after the random placement. RestartSyringe returns
	/// to it while in mission 4.
	/// </summary>
	public Vector3 pos1;
	public Vector3 angle1;
	public Vector3 pos2;
	public Vector3 angle2;
	public Vector3 pos3;
	public Vector3 angle3;
	/// <summary>
	/// Second arm snapshot, taken when mission 5 starts. RestartSyringe returns to it while in
	/// mission 5.
	/// </summary>
	public Vector3 pos1_2;
	public Vector3 angle1_2;
	public Vector3 pos2_2;
	public Vector3 angle2_2;
	public Vector3 pos3_2;
	public Vector3 angle3_2;
	//ANALYTICS
	public String feedbackStr;
	public SpriteText feedbackTxt;
	public bool aspirou = false;
	public bool tocouOsso = false;
	public float playStart = 0f;
	public float playDuration = 0f;
	public string sideChosen = string.Empty;
	public string fingerChosen = string.Empty;
	/// <summary>
	/// "1" once an aspiration while in a vein has spawned blood in Aspirar2, otherwise "0". Sent as
	/// the aspiracao field.
	/// </summary>
	public string teveAspiracao = "0";
	/// <summary>
	/// Replaced by "1" or "0" in Injetar. SendUnfinishedPlay sends "-1" rather than this field.
	/// </summary>
	public string strSucess = "inacabado";
	/// <summary>
	/// Incremented once per AddError call, so repeated codes still count.
	/// </summary>
	public int nTotalErrors = 0;
	/// <summary>
	/// Slots for error codes 1 to 6. AddError writes the slot matching its number and overwrites
	/// any earlier value.
	/// </summary>
	public string strE1 = string.Empty;
	public string strE2 = string.Empty;
	public string strE3 = string.Empty;
	public string strE4 = string.Empty;
	public string strE5 = string.Empty;
	public string strE6 = string.Empty;
	public GameObject seringaCorpoCollider;
	/// <summary>
	/// True when the last SetMaxSyringeY value was anything but -60. SelectMode reads it to decide
	/// whether mode 1 disables the arm collider.
	/// </summary>
	public bool tocouPonta = false;
	public bool estaAspirando = false;
	private Vector3 camMouseDown = Vector3.zero;
	//Tutorial
	public GameObject pontaAgulha;
	public GameObject ponto1;
	public GameObject ponto2;
	public GameObject tutorialPanel;
	public SpriteText tutorialPanelTxt;
	public float lastWheel = 0f;
	public float currentWheel = 0f;
	public float mouseDownPosTutorial = 0f;
	public float mouseWheelTutorial = 0f;
	public float valueTutorial = 0f;
	/// <summary>
	/// Keeps RestartSyringe from ending the tutorial twice in step 6. NextTutorialStep clears it.
	/// </summary>
	public bool invokedNextStep = false;
	public bool canOpenMouthTutorial = true;
	public Texture objetivoTextureTutorial;
	public float distTarget = 0f;
	public string currentProcedure = string.Empty;
	//PosArm
	public float minArmAngZ_initial = 165f;
	public float maxArmAngZ_initial = 215f;
	public Int32 minArmAngX_initial = -70;
	public Int32 maxArmAngX_initial = 70;
	public float minArmPosY = -1000f;
	public float maxArmPosY = 1000f;
	public float minArmPosX = -1000f;
	public float maxArmPosX = 1000f;
	public Vector3 minArmX_Pos = new Vector3(-100, -100, -100);
	public Vector3 maxArmX_Pos = new Vector3(100, 100, 100);
	public float minArmX_PosZ = -1000f;
	public float maxArmX_PosZ = 1000f;
	/// <summary>
	/// Current angle limits. NeedleIsInside sets them to the same ±15 window, and the setter
	/// methods below overwrite them.
	/// </summary>
	public float minArmAngZ = 145f;
	public float maxArmAngZ = 200f;
	public float minArmAngX = -70;
	public float maxArmAngX = 70;
	public Vector3 currentParentPos = Vector3.zero;
	public bool canMoveX = true;
	public bool canMoveY = true;
	public bool PosYLastTouchCima = false;
	public bool PosXLastTouchDir = false;
	public ParticleSystem currentBloodParticle;
	
    /// <summary>
    /// Reads currentProcedure from PlayerPrefs and poses the mouth to match. Any value other than
    /// "NAI", "INF" or "VIEW" leaves every collider group off and the mouth untouched.
    /// </summary>
    public virtual void  Start()
    {
		int i = 0;
		// All procedure groups are switched off first, so only the branch below decides which
		// group ends up active.
		for (i = 0; i < collidersNAIdir.Length; i++)
			collidersNAIdir[i].SetActive(false);
		for (i = 0; i < collidersINF16.Length; i++)
			collidersINF16[i].SetActive(false);
		for (i = 0; i < collidersINF12.Length; i++)
			collidersINF12[i].SetActive(false);
		for (i = 0; i < collidersINF22.Length; i++)
			collidersINF22[i].SetActive(false);
		for (i = 0; i < collidersINF26.Length; i++)
			collidersINF26[i].SetActive(false);
		
		currentProcedure = PlayerPrefs.GetString("currentProcedure");
		
		if (currentProcedure == "NAI")
		{
			aimButton.alvo = collidersNAIdir[1];
			for (i = 0; i < collidersNAIdir.Length; i++)
				collidersNAIdir[i].SetActive(true);
			
			mouthOpenValue = 80f;
			lipsOpenValue = 60;
			currentMission = -1;
			// Opens the mouth to 80 on several blend shapes plus mouthBack, and sets the lips
			// shape (46) to 60.
			mouth.SetBlendShapeWeight(8, mouthOpenValue);
			mouth.SetBlendShapeWeight(11, mouthOpenValue);
			mouth.SetBlendShapeWeight(9, mouthOpenValue);
			mouth.SetBlendShapeWeight(13, mouthOpenValue);
			mouth.SetBlendShapeWeight(0, mouthOpenValue);
			mouthBack.SetBlendShapeWeight(0, mouthOpenValue);
			mouth.SetBlendShapeWeight(46, lipsOpenValue);
		}
		else if (currentProcedure == "INF")
		{
			for (i = 0; i < collidersToDisable.Length; i++)
				collidersToDisable[i].SetActive(false);
			
			// The INF procedure moves the mouth mesh to local z -1.509 and hides the arm model
			// before posing for one tooth.
			Vector3 mouthLocalPos = mouth.transform.localPosition;
			mouthLocalPos.z = -1.509f;
			mouth.transform.localPosition = mouthLocalPos;
			armModel.SetActive(false);
			// Tooth number saved by another scene. A value other than 12, 16, 22 or 26 enables no
			// INF group and leaves aimButton.alvo unchanged, but mouthBack still gets
			// mouthOpenValueInf.
			var currentTooth = PlayerPrefs.GetInt("currentTooth");
			print("currentTooth = " + currentTooth);
			mouthOpenValue = 50f;
			currentMission = -1;
			mouth.SetBlendShapeWeight(0, mouthOpenValue);
			
			//INFERIOR
			if (currentTooth == 12)
			{
				aimButton.alvo = collidersINF12[0];
				mouthOpenValueInf = 70f;
				for (i = 0; i < collidersINF12.Length; i++)
					collidersINF12[i].SetActive(true);
				mouth.SetBlendShapeWeight(1, mouthOpenValue);
				mouth.SetBlendShapeWeight(2, mouthOpenValue);
				// With mouthOpenValue at 50, these doubled weights come to 100.
				mouth.SetBlendShapeWeight(3, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight(32, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight(33, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight(46, mouthOpenValue);
				mouth.SetBlendShapeWeight(12, mouthOpenValue);
			}
			else if (currentTooth == 16)
			{
				aimButton.alvo = collidersINF16[0];
				for (i = 0; i < collidersINF16.Length; i++)
					collidersINF16[i].SetActive(true);
				mouth.SetBlendShapeWeight(1, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight(3, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight(9, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight(12, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight(21, mouthOpenValue);
				mouth.SetBlendShapeWeight(34, mouthOpenValue);
				mouth.SetBlendShapeWeight(45, mouthOpenValue);
			}
			else if (currentTooth == 22)
			{
				aimButton.alvo = collidersINF22[0];
				mouthOpenValueInf = 70f;
				for (i = 0; i < collidersINF22.Length; i++)
					collidersINF22[i].SetActive(true);
				mouth.SetBlendShapeWeight(1, mouthOpenValue);
				mouth.SetBlendShapeWeight(2, mouthOpenValue);
				mouth.SetBlendShapeWeight(3, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight(32, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight(33, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight(46, mouthOpenValue);
				mouth.SetBlendShapeWeight(10, mouthOpenValue);
			}
			else if (currentTooth == 26)
			{
				aimButton.alvo = collidersINF26[0];
				for (i = 0; i < collidersINF26.Length; i++)
					collidersINF26[i].SetActive(true);
				mouth.SetBlendShapeWeight(1, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight(3, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight(21, mouthOpenValue);
				mouth.SetBlendShapeWeight(8, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight(10, mouthOpenValue * 2);
				mouth.SetBlendShapeWeight(33, mouthOpenValue);
				mouth.SetBlendShapeWeight(45, mouthOpenValue);
			}
			// Applies to every tooth branch: 70 for teeth 12 and 22, and the unchanged value (80
			// by default) for 16, 26 and unknown teeth.
			mouthBack.SetBlendShapeWeight(0, mouthOpenValueInf);
		}
		else if (currentProcedure == "VIEW")
		{
			armModel.SetActive(false);
			mouthOpenValue = 80f;
			lipsOpenValue = 60;
			currentMission = -1;
			mouth.SetBlendShapeWeight(0, mouthOpenValue);
			mouthBack.SetBlendShapeWeight(0, mouthOpenValue);
			mouth.SetBlendShapeWeight(46, lipsOpenValue);
		}
    }
    
    /// <summary>
    /// Counts one error and records code s in slot n. An n outside 1–6 still raises nTotalErrors
    /// but stores nothing. For example, AddError(2, "2") after AddError(2, "1") leaves strE2 at "2"
    /// and the count at 2.
    /// </summary>
    public virtual void  AddError(int n, String s)
    {
		nTotalErrors++;
        switch (n) {
			case 1:
				strE1 = s;
				break;
			case 2:
				strE2 = s;
				break;
			case 3:
				strE3 = s;
				break;
			case 4:
				strE4 = s;
				break;
			case 5:
				strE5 = s;
				break;
			case 6:
				strE6 = s;
				break;
		}
    }
    
    /// <summary>
    /// Turns the needle tip to local y -90 for the left side or 90 for the right side, and hides
    /// the target marker of the other side.
    /// </summary>
    public virtual void SetIsRightSide(bool b)
    {
		isRightSide = b;
		if (!isRightSide)
		{
			Vector3 locEuler = pontaAgulha.transform.localEulerAngles;
			locEuler.y = -90f;
			pontaAgulha.transform.localEulerAngles = locEuler;
			cubeAlvos[0].SetActive(false);
		}
		else
		{
			Vector3 locEuler = pontaAgulha.transform.localEulerAngles;
			locEuler.y = 90f;
			pontaAgulha.transform.localEulerAngles = locEuler;
			cubeAlvos[1].SetActive(false);
		}
    }
    
    /// <summary>
    /// Poses finger bones from fixed values. A thumb choice applies only when the left side is
    /// selected (needs eight leftArmBones_LeftSide entries). A finger choice applies only on the
    /// right side (five leftArmBones entries). Other combinations change only isThumb.
    /// </summary>
    public virtual void SetIsThumb(bool b)
    {
		isThumb = b;
		if (b == true)
		{
			//ThumbSelected
			if (!isRightSide)
			{
				leftArmBones_LeftSide[0].localPosition = new Vector3(-5.715646f, -2.907846f, 1.068647f);
				leftArmBones_LeftSide[0].localEulerAngles = new Vector3(-61.40207f, 22.30939f, -9.205566f);
				leftArmBones_LeftSide[1].localPosition = new Vector3(-6.077881f, -138.6923f, 55.49154f);
				leftArmBones_LeftSide[1].localEulerAngles = new Vector3(49.99352f, -170.2913f, -86.83322f);
				leftArmBones_LeftSide[2].localEulerAngles = new Vector3(69.50252f, 307.0689f, 359.7339f);
				leftArmBones_LeftSide[3].localEulerAngles = new Vector3(1.184311f, 1.514053f, 317.6838f);
				leftArmBones_LeftSide[4].localEulerAngles = new Vector3(357.6285f, 1.745911f, 350.2048f);
				leftArmBones_LeftSide[5].localEulerAngles = new Vector3(0, 0.0f, 278.054f);
				leftArmBones_LeftSide[6].localEulerAngles = new Vector3(0, 0.0f, 265.5223f);
				leftArmBones_LeftSide[7].localEulerAngles = new Vector3(0, 0.0f, 276.4069f);
			}
		}
		else 
		{
			if (isRightSide)
			{
				//FingerSelected = left2
				leftArmBones[0].localPosition = new Vector3(83.9858f, -144.65f, -6.610744f);
				leftArmBones[0].localEulerAngles = new Vector3(33.15773f, -48.71863f, -51.22461f);
				leftArmBones[1].localPosition = new Vector3(-0.2443673f, 0.0f, 0.0f);
				leftArmBones[1].localEulerAngles = new Vector3(286.0799f, 195.5722f, 177.8236f);
				leftArmBones[2].localEulerAngles = new Vector3(0, 0.0f, -6.392395f);
				leftArmBones[3].localEulerAngles = new Vector3(3.485428f, -1.267334f, -26.99231f);
				leftArmBones[4].localEulerAngles = new Vector3(-11.93884f, -7.654968f, 2.172714f);
			}
		}
    }
    
    /// <summary>
    /// Called when the needle enters or leaves tissue. Entering recentres the angle limits on the
    /// current pose, switches to mode 2, pulls the tongue aside and shows the inject and aspirate
    /// buttons. Leaving undoes the tongue and buttons and clears the bone-touch and aspiration
    /// flags.
    /// </summary>
    public virtual void NeedleIsInside(bool b)
    {
		if (b == true)
		{
			// Marks where the needle entered by moving the collision point onto the arm.
			innerCheekCollisionPoint.transform.position = rArm.transform.position;
			
			//angulo dinamico
			float angleZ = rArm.transform.parent.transform.localEulerAngles.z;
			// The Z window is built from the raw angle. For example, 190 gives 175 to 205, and
			// nothing wraps at 0/360.
			minArmAngZ = angleZ - 15;
			maxArmAngZ = angleZ + 15;
			minArmAngZ_initial = angleZ - 15;
			maxArmAngZ_initial = angleZ + 15;
			
			float angleX = rArm_X.transform.parent.transform.localEulerAngles.x;
			float signedAngleX;
			// Euler x comes back in 0–360, so values above 180 are shifted to a signed angle. For
			// example, 350 becomes -10, giving limits -25 to 5.
			if (angleX <= 180)
				signedAngleX = angleX;
			else
				signedAngleX = angleX - 360;
			
			minArmAngX = signedAngleX - 15;
			maxArmAngX = signedAngleX + 15;
			minArmAngX_initial = (Int32)(signedAngleX - 15);
			maxArmAngX_initial = (Int32)(signedAngleX + 15);
			
			// Runs before needleIsInside is updated at the end. Mode 2 has no guard that reads
			// that flag, so the order does not block it.
			SelectMode(2);
			// Both tongue callbacks drive shape 4. The right side also drives shape 12 and the
			// left side shape 11, rising from 0 to 15 over 0.5 s.
			if (isRightSide)
			{
				iTween.ValueTo(gameObject, new Hash{{"from", 0f}, {"to", 15f}, {"time", 0.5f}, 
						{"easetype", "easeInOutQuad"}, {"onupdate", "UpdateTongue"}});
			}
			else
			{
				iTween.ValueTo(gameObject, new Hash{{"from", 0f}, {"to", 15f}, {"time", 0.5f}, 
						{"easetype", "easeInOutQuad"}, {"onupdate", "UpdateTongue2"}});
			}
			btnControl[1].renderer.material.color = new Color(1f, 1f, 1f, 1f);
			btnInjetar.renderer.enabled = true;
			btnInjetar.collider.enabled = true;
			btnInjetarTxt.renderer.enabled = true;
			btnAspirar.renderer.enabled = true;
			btnAspirar.collider.enabled = true;
			btnAspirarTxt.renderer.enabled = true;
		}
		else 
		{
			// Leaving the tissue clears tocouOsso and aspirou, so a later injection needs a fresh
			// bone touch and aspiration.
			BoneTouch(false);
			aspirou = false;
			if (isRightSide)
			{
				iTween.ValueTo(gameObject, new Hash{{"from", 15f}, {"to", 0f}, {"time", 0.5f}, 
						{"easetype", "easeInOutQuad"}, {"onupdate", "UpdateTongue"}});
			}
			else
			{
				iTween.ValueTo(gameObject, new Hash{{"from", 15f}, {"to", 0f}, {"time", 0.5f}, 
						{"easetype", "easeInOutQuad"}, {"onupdate", "UpdateTongue2"}});
			}
			btnControl[0].renderer.material.color = new Color(1f, 1f, 1f, 1f);
			// Button 1 is dimmed to half grey with alpha 0.5, while button 0 returns to full
			// white.
			btnControl[1].renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			btnInjetar.renderer.enabled = false;
			btnInjetar.collider.enabled = false;
			btnInjetarTxt.renderer.enabled = false;
			btnAspirar.renderer.enabled = false;
			btnAspirar.collider.enabled = false;
			btnAspirarTxt.renderer.enabled = false;
		}
		// Updated last, after the mode change and button updates above.
		needleIsInside = b;
    }
    
    /// <summary>
    /// A true value plays a short tongue twitch: shape 9 goes from 30 to 28 over 0.3 s, then
    /// BackToNormal returns it to 30. A false value only clears the flag.
    /// </summary>
    public virtual void BoneTouch(bool b)
    {
		if (b == true)
		{
			iTween.ValueTo(gameObject, new Hash{{"from", 30f}, {"to", 28f}, {"time", 0.3f}, {"easetype", "easeInQuad"},
					{"onupdate", "UpdateTongueBoneTouch"}, {"oncomplete", "BackToNormal"}});
		}
		tocouOsso = b;
    }
    
    /// <summary>
    /// Called by iTween as the completion callback of the twitch started in BoneTouch.
    /// </summary>
    public virtual void  BackToNormal()
    {
		iTween.ValueTo(gameObject, new Hash{{"from", 28f}, {"to", 30f}, {"time", 0.3f}, {"easetype", "easeOutQuad"},
				{"onupdate", "UpdateTongueBoneTouch"}});
    }
    
    /// <summary>
    /// iTween calls this each frame with the tweened value while the tongue moves on the right
    /// side.
    /// </summary>
    public virtual void UpdateTongue(float v)
    {
		tongue.SetBlendShapeWeight(4, v);
		tongue.SetBlendShapeWeight(12, v);
    }
    
    /// <summary>
    /// Left-side version of UpdateTongue. It drives shape 11 instead of 12.
    /// </summary>
    public virtual void UpdateTongue2(float v)
    {
		tongue.SetBlendShapeWeight(4, v);
		tongue.SetBlendShapeWeight(11, v);
    }
    
    public virtual void UpdateTongueBoneTouch(float v)
    {
		tongue.SetBlendShapeWeight(9, v);
    }
    
    /// <summary>
    /// Grades the reference finger against fixed local-position thresholds. It logs error codes 1
    /// (y) and 2 (z), appends one combined feedback line, and sends a screen log when the analytics
    /// instance exists.
    /// </summary>
    public virtual void  CheckDedoReferenciaPosition()
    {
		System.String debugTest = "Dedo de ref ";
		System.String posY = string.Empty;
		System.String posZ = string.Empty;
		GameObject dedoReferencia = null;
		// The right side uses leftFinger and the left side uses leftFinger2, matching the fingers
		// moved on success in Injetar.
		if (isRightSide)
			dedoReferencia = leftFinger;
		else
			dedoReferencia = leftFinger2;
		bool posyEntrou = false;
		bool poszEntrou = false;
		
		// Bands for y: 0.45 or more passes, 0 up to 0.45 gives code "1", and below 0 gives code
		// "2". For example, y = 0.2 records AddError(1, "1").
		if (dedoReferencia.transform.localPosition.y >= 0.45f)
		{
			debugTest += "pos x OK. ";
		}
		else if (dedoReferencia.transform.localPosition.y >= 0)
		{
			debugTest += "pouco atras. ";
			posY = "um pouco atrás ";
			posyEntrou = true;
			AddError(1, "1");
		}
		else 
		{
			debugTest += "muito atras. ";
			posY = "muito atrás ";
			posyEntrou = true;
			AddError(1, "2");
		}
		
		// Bands for z: 0.1 or less passes, up to 0.5 gives code "1", and above 0.5 gives code "2".
		// For example, y 0.2 with z 0.7 adds two errors and one sentence naming both faults.
		if (dedoReferencia.transform.localPosition.z <= 0.1f)
		{
			debugTest += "pos y OK. ";
		}
		else if (dedoReferencia.transform.localPosition.z <= 0.5f)
		{
			debugTest += "pouco acima. ";
			posZ = "um pouco acima ";
			poszEntrou = true;
			AddError(2, "1");
		}
		else 
		{
			debugTest += "muito acima. ";
			posZ = "muito acima ";
			poszEntrou = true;
			AddError(2, "2");
		}
		
		// Writes one line when either axis failed and nothing when both passed.
		if (posyEntrou && poszEntrou != false)
			feedbackStr += "- O dedo de referência está " + posY + "e " + posZ + "do que deveria estar\n\n";
		else if (!posyEntrou && poszEntrou != false)
			feedbackStr += "- O dedo de referência está " + posZ + "do que deveria estar\n\n";
		else if (posyEntrou && !poszEntrou)
			feedbackStr += "- O dedo de referência está " + posY + "do que deveria estar\n\n";

			
		if (GoogleAnalytics.instance)
			GoogleAnalytics.instance.LogScreen(debugTest + "_" + PlayerPrefs.GetString("turma"));
    }
    
    /// <summary>
    /// Steps back one mission. Because it decrements first, calling from mission 3 runs the
    /// mission-2 branch. Errors already recorded by CheckDedoReferenciaPosition stay.
    /// </summary>
    public virtual void  PrevMission()
    {
		currentMission--;
		if (currentMission == 2)
		{
			// Going back to mission 2 lifts the arm to local y 27.38002 and hides the syringe
			// controls and the reset button.
			iTween.MoveTo(rArm.gameObject, new Hash{{"y", 27.38002f}, {"time", 0.5f}, {"islocal", true}, 
					{"oncompletetarget", gameObject}});
			zValue = 27.38002f;
			objetivoTxt.text = "Posicione o dedo de referência e clique na seta direita para continuar";
			objetivoTxt.SetColor(objetivoTxt.color);
			nextBtn.collider.enabled = true;
			nextBtn.renderer.enabled = true;
			btnPrev.collider.enabled = false;
			btnPrev.renderer.enabled = false;
			for (int i = 0; i < btnControl.Length; i++)
			{
				btnControl[i].gameObject.renderer.enabled = false;
				btnControl[i].gameObject.collider.enabled = false;
			}
			restartSyringeBtn.renderer.enabled = false;
			restartSyringeBtn.collider.enabled = false;
			ponto1.SetActive(false);
		}
		else if (currentMission == 3)
		{
			objetivoTxt.text = "Clique no ponto de punção e clique na seta direita para continuar";
			objetivoTxt.SetColor(objetivoTxt.color);
			nextBtn.collider.enabled = false;
			nextBtn.renderer.enabled = false;
			btnPrev.collider.enabled = true;
			btnPrev.renderer.enabled = true;
			ponto1.SetActive(false);
			for (int i = 0; i < btnControl.Length; i++)
			{
				btnControl[i].gameObject.renderer.enabled = false;
				btnControl[i].gameObject.collider.enabled = false;
			}
			restartSyringeBtn.renderer.enabled = false;
			restartSyringeBtn.collider.enabled = false;
			iTween.MoveTo(rArm.gameObject, new Hash{{"y", 20f}, {"time", 0.5f}, {"islocal", true}, 
					{"oncompletetarget", gameObject}});
		}
		else if (currentMission == 4)
		{
			// Returning to mission 4 from 5 restores the default angle limits and the mission-3
			// colliders that NextMission turned off at mission 5.
			btnControl[1].renderer.material.mainTexture = btnControl1Textures[0];
			ponto1.SetActive(false);
			
			minArmAngZ_initial = 165f;
			maxArmAngZ_initial = 215f;
			minArmAngX_initial = -70;
			maxArmAngX_initial = 70;
			for (int i = 0; i < collidersMission3.Length; i++)
				collidersMission3[i].enabled = true;
			SetMaxSyringeY(-60f);
			for (int i = 0; i < btnControl.Length; i++)
			{
				btnControl[i].gameObject.renderer.enabled = true;
				btnControl[i].gameObject.collider.enabled = true;
			}
			restartSyringeBtn.renderer.enabled = true;
			restartSyringeBtn.collider.enabled = true;
			nextBtn.collider.enabled = true;
			nextBtn.renderer.enabled = true;
			btnPrev.collider.enabled = true;
			btnPrev.renderer.enabled = true;
			objetivoTxt.text = "Encontre o ângulo correto, faça os ajustes finais e clique na seta para continuar";
			objetivoTxt.SetColor(objetivoTxt.color);
			SelectMode(1);
		}
    }
    
    /// <summary>
    /// Advances the mission counter and sets up that step's UI. Mission 3 grades the reference
    /// finger on entry, so grading happens when the player leaves mission 2. Values outside 1–5
    /// only change the counter.
    /// </summary>
    public virtual void  NextMission()
    {
		currentMission++;
		if (currentMission == 1)
		{
			objetivoTxtPanel.renderer.enabled = true;
			objetivoTxt.text = "Abra totalmente a boca da paciente";
			objetivoTxt.SetColor(objetivoTxt.color);
		}
		else if (currentMission == 2)
		{
			objetivoTxt.text = "Posicione o dedo de referência e clique na seta direita para continuar";
			objetivoTxt.SetColor(objetivoTxt.color);
			nextBtn.collider.enabled = true;
			nextBtn.renderer.enabled = true;
			btnPrev.collider.enabled = false;
			btnPrev.renderer.enabled = false;
		}
		else if (currentMission == 3)
		{
			btnPrev.collider.enabled = true;
			btnPrev.renderer.enabled = true;
			CheckDedoReferenciaPosition();
			nextBtn.collider.enabled = false;
			nextBtn.renderer.enabled = false;
			objetivoTxt.text = "Clique no ponto de punção e clique na seta direita para continuar";
			objetivoTxt.SetColor(objetivoTxt.color);
		}
		else if (currentMission == 4)
		{
			SelectMode(1);
			ponto1.SetActive(false);
			ponto2.SetActive(false);
			restartSyringeBtn.renderer.enabled = true;
			restartSyringeBtn.collider.enabled = true;
			SetMaxSyringeY(-60f);
			for (int i = 0; i < btnControl.Length; i++)
			{
				btnControl[i].gameObject.renderer.enabled = true;
				btnControl[i].gameObject.collider.enabled = true;
			}
			
			// Resets the three arm transforms to a fixed base pose before the random placement
			// below.
			pos1 = new Vector3(0, 0, 0);
			angle1 = new Vector3(0, 180, 180);
			pos2 = new Vector3(0, 0, 0);
			angle2 = new Vector3(0, 0, 180);
			pos3 = new Vector3(-1.080123f, -5, 0.8832819f);
			angle3 = new Vector3(0, 180, 0);
			
			rArm_X.transform.parent.gameObject.transform.localEulerAngles = angle1;
			rArm_X.transform.parent.gameObject.transform.localPosition = pos1;
			rArm.transform.parent.gameObject.transform.localEulerAngles = angle2;
			rArm.transform.parent.gameObject.transform.localPosition = pos2;
			rArm.gameObject.transform.localEulerAngles = angle3;
			rArm.gameObject.transform.localPosition = pos3;
			
			//posicionamento dinâmico
			rArm.transform.position = ponto1.transform.position + new Vector3(0f, 0, 0);
			
			// These Random.Range calls use the integer overload, so the maximum is excluded. A
			// point at y ≤ -3 tilts 10 to 14 degrees, and any other point tilts -1 to 14.
			if (ponto1.transform.position.y <= -3)
				rArm.transform.parent.transform.RotateAround(rArm.transform.position, rArm.transform.parent.transform.forward, UnityEngine.Random.Range(10, 15));
			else
				rArm.transform.parent.transform.RotateAround(rArm.transform.position, rArm.transform.parent.transform.forward, UnityEngine.Random.Range(-1, 15));
			
			// The sideways tilt is mirrored by side. Right-side points at x ≥ 3 turn 20 to 49
			// degrees, left-side points at x ≤ -3 turn -50 to -21, and others turn less.
			if (isRightSide)
			{
				if (ponto1.transform.position.x >= 3)
					rArm_X.transform.parent.transform.RotateAround(rArm.transform.position, Vector3.down, UnityEngine.Random.Range(20, 50));
				else 
					rArm_X.transform.parent.transform.RotateAround(rArm.transform.position, Vector3.down, UnityEngine.Random.Range(0, 20));
			}
			else
			{
				if (ponto1.transform.position.x <= -3)
					rArm_X.transform.parent.transform.RotateAround(rArm.transform.position, Vector3.down, UnityEngine.Random.Range(-50, -20));
				else 
					rArm_X.transform.parent.transform.RotateAround(rArm.transform.position, Vector3.down, UnityEngine.Random.Range(-20, 0));
			}
			// Snapshot is taken after the randomization, so RestartSyringe in mission 4 returns to
			// this random start and not to the fixed base pose.
			pos1 = rArm_X.transform.parent.gameObject.transform.localPosition;
			angle1 = rArm_X.transform.parent.gameObject.transform.localEulerAngles;
			pos2 = rArm.transform.parent.gameObject.transform.localPosition;
			angle2 = rArm.transform.parent.gameObject.transform.localEulerAngles;
			pos3 = rArm.gameObject.transform.localPosition;
			angle3 = rArm.gameObject.transform.localEulerAngles;
			zValue = rArm.transform.localPosition.y;
			
			// Raises the arm to local y 5 and tweens it back down to the captured zValue. CanClick
			// fires when it arrives.
			Vector3 armLocalPos = rArm.transform.localPosition;
			armLocalPos.y = 5f;
			rArm.transform.localPosition = armLocalPos;
			
			iTween.MoveTo(rArm.gameObject, new Hash{{"y", zValue}, {"time", 0.5f}, {"islocal", true}, 
					{"oncompletetarget", gameObject}, {"oncomplete", "CanClick"}});
			objetivoTxt.text = "Encontre o ângulo correto, faça os ajustes finais e clique na seta para continuar";
			objetivoTxt.SetColor(objetivoTxt.color);
			btnControl[1].renderer.material.mainTexture = btnControl1Textures[0];
		}
		else if (currentMission == 5)
		{
			// Stores the pose reached in mission 4 as the restart point for mission 5.
			pos1_2 = rArm_X.transform.parent.gameObject.transform.localPosition;
			angle1_2 = rArm_X.transform.parent.gameObject.transform.localEulerAngles;
			pos2_2 = rArm.transform.parent.gameObject.transform.localPosition;
			angle2_2 = rArm.transform.parent.gameObject.transform.localEulerAngles;
			pos3_2 = rArm.gameObject.transform.localPosition;
			angle3_2 = rArm.gameObject.transform.localEulerAngles;
			for (int i = 0; i < collidersMission3.Length; i++)
				collidersMission3[i].enabled = false;
			SetMaxSyringeY(-60f);
			// Mission 5 switches to mode 2 and hides button 0. SelectMode's mission-5 guards then
			// also refuse mode 0.
			SelectMode(2);
			btnControl[0].renderer.enabled = false;
			btnControl[0].collider.enabled = false;
			btnControl[1].renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			btnControl[1].collider.enabled = true;
			btnControl[1].renderer.material.mainTexture = btnControl1Textures[1];
			nextBtn.collider.enabled = false;
			nextBtn.renderer.enabled = false;
			btnPrev.collider.enabled = true;
			btnPrev.renderer.enabled = true;
			objetivoTxt.text = "Complete a anestesia";
			objetivoTxt.SetColor(objetivoTxt.color);
		}
    }
    
    /// <summary>
    /// Blocks movement until Update sees the left mouse button released.
    /// </summary>
    public virtual void  Stop()
    {
		canMove = false;
    }
    
    /// <summary>
    /// iTween calls this when the arm finishes its descent.
    /// </summary>
    public virtual void  CanClick()
    {
		canClick = true;
    }
    
    /// <summary>
    /// -60 is the value every mission and tutorial setup passes, and it clears tocouPonta. Any
    /// other value, such as -45, sets it. For example, SetMaxSyringeY(-45f) leaves tocouPonta true,
    /// and a later SelectMode(1) then disables the arm collider.
    /// </summary>
    public virtual void  SetMaxSyringeY(float y)
    {
		if (y != -60)
			tocouPonta = true;
		else
			tocouPonta = false;
		
		maxSyringeY = y;
    }
    
    /// <summary>
    /// Advances only from mission 2, so calls during other missions are ignored.
    /// </summary>
    public virtual void  FinishedReferenceFingerPosition()
    {
		if (currentMission == 2)
			NextMission();
    }
    
    /// <summary>
    /// Advances without checking the current mission.
    /// </summary>
    public virtual void  FinishedSyringePosition()
    {
		NextMission();
    }
    
    /// <summary>
    /// These limit setters store the value as given. None of them checks it against the matching
    /// min or max.
    /// </summary>
    public virtual void  SetMaxArmPosY(float v)
    {
		maxArmPosY = v;
    }
    
    public virtual void  SetMinArmPosY(float v)
    {
		minArmPosY = v;
    }
    
    public virtual void  SetMaxArmPosX(float v)
    {
		maxArmPosX = v;
    }
    
    public virtual void  SetMinArmPosX(float v)
    {
		minArmPosX = v;
    }
    
    public virtual void  SetMaxArmAngZ(float v)
    {
		maxArmAngZ = v;
    }
    
    public virtual void  SetMinArmAngZ(float v)
    {
		minArmAngZ = v;
    }
    
    public virtual void  SetMaxArmAngX(float v)
    {
		maxArmAngX = v;
    }
    
    public virtual void  SetMinArmAngX(float v)
    {
		minArmAngX = v;
    }
    
    public virtual void  SetMaxArmX_Pos(Vector3 v)
    {
		maxArmX_Pos = v;
    }
    
    public virtual void  SetMinArmX_Pos(Vector3 v)
    {
		minArmX_Pos = v;
    }
    
    public virtual void  SetMaxArmX_PosZ(float v)
    {
		maxArmX_PosZ = v;
    }
    
    public virtual void  SetMinArmX_PosZ(float v)
    {
		minArmX_PosZ = v;
    }
    
    /// <summary>
    /// Tweens the arm back to a stored start pose over 0.5 s and re-allows movement on both axes.
    /// The tutorial uses a fixed pose with depth -10, mission 4 the pose captured at its start, and
    /// mission 5 the pose captured when it began, in mode 2.
    /// </summary>
    public virtual void  RestartSyringe()
    {
		canMoveX = true;
		canMoveY = true;
		float time = 0.5f;
		if (isTutorial)
		{
			if (currentMission >= 3)
			{
				pos1 = new Vector3(0, 0, 0);
				angle1 = new Vector3(0, 180, 180);
				pos2 = new Vector3(0, 0, 0);
				angle2 = new Vector3(0, 0, 180);
				pos3 = new Vector3(-1.080123f, -10, 0.8832819f);
				angle3 = new Vector3(0, 180, 0);
				iTween.MoveTo(rArm_X.transform.parent.gameObject, new Hash{{"position", pos1}, {"time", time}, {"islocal", true}});
				iTween.RotateTo(rArm_X.transform.parent.gameObject, new Hash{{"rotation", angle1}, {"time", time}, {"islocal", true}});
				iTween.MoveTo(rArm.transform.parent.gameObject, new Hash{{"position", pos2}, {"time", time}, {"islocal", true}});
				iTween.RotateTo(rArm.transform.parent.gameObject, new Hash{{"rotation", angle2}, {"time", time}, {"islocal", true}});
				iTween.MoveTo(rArm.gameObject, new Hash{{"position", pos3}, {"time", time}, {"islocal", true}});
				iTween.RotateTo(rArm.gameObject, new Hash{{"rotation", angle3}, {"time", time}, {"islocal", true}});
			}
			// Step 6 of the tutorial asks for a reset. The first reset there ends the tutorial,
			// and invokedNextStep stops a second one from repeating it.
			if (currentMission == 6 && !invokedNextStep)
			{
				invokedNextStep = true;
				FinishTutorialStep(7);
			}
		}
		else if (currentMission == 4)
		{
			iTween.MoveTo(rArm_X.transform.parent.gameObject, new Hash{{"position", pos1}, {"time", time}, {"islocal", true}});
			iTween.RotateTo(rArm_X.transform.parent.gameObject, new Hash{{"rotation", angle1}, {"time", time}, {"islocal", true}});
			iTween.MoveTo(rArm.transform.parent.gameObject, new Hash{{"position", pos2}, {"time", time}, {"islocal", true}});
			iTween.RotateTo(rArm.transform.parent.gameObject, new Hash{{"rotation", angle2}, {"time", time}, {"islocal", true}});
			iTween.MoveTo(rArm.gameObject, new Hash{{"position", pos3}, {"time", time}, {"islocal", true}});
			iTween.RotateTo(rArm.gameObject, new Hash{{"rotation", angle3}, {"time", time}, {"islocal", true}});
		}
		else if (currentMission == 5)
		{
			SelectMode(2);
			iTween.MoveTo(rArm_X.transform.parent.gameObject, new Hash{{"position", pos1_2}, {"time", time}, {"islocal", true}});
			iTween.RotateTo(rArm_X.transform.parent.gameObject, new Hash{{"rotation", angle1_2}, {"time", time}, {"islocal", true}});
			iTween.MoveTo(rArm.transform.parent.gameObject, new Hash{{"position", pos2_2}, {"time", time}, {"islocal", true}});
			iTween.RotateTo(rArm.transform.parent.gameObject, new Hash{{"rotation", angle2_2}, {"time", time}, {"islocal", true}});
			iTween.MoveTo(rArm.gameObject, new Hash{{"position", pos3_2}, {"time", time}, {"islocal", true}});
			iTween.RotateTo(rArm.gameObject, new Hash{{"rotation", angle3_2}, {"time", time}, {"islocal", true}});
		}
	}
    
    /// <summary>
    /// Handles a completed tutorial action. Steps 1–3 show a message panel the player must dismiss,
    /// steps 4–6 advance immediately, and step 7 ends the tutorial and schedules FimDoTutorial
    /// after 1 s.
    /// </summary>
    public virtual void  FinishTutorialStep(int step)
    {
		if (step == 1)
		{
			tutorialPanelTxt.text = "Muito bem. Lembre-se que pode mudar o ângulo de visão a qualquer momento com o botão direito do mouse.\n\nVamos aprender agora como mudar o zoom.";
		}
		else if (step == 2)
		{
			tutorialPanelTxt.text = "Muito bem. Lembre-se que pode mudar o zoom a qualquer momento com a roda do mouse.\n\nVamos aprender agora como abrir a boca da paciente.";
		}
		else if (step == 3)
		{
			tutorialPanelTxt.text = "Muito bem.\n\nVamos aprender agora a controlar a seringa.";
		}
		else if (step == 4)
		{
			NextTutorialStep();
		}
		else if (step == 5)
		{
			NextTutorialStep();
		}
		else if (step == 6)
		{
			NextTutorialStep();
		}
		else if (step == 7)
		{
			objetivoTxt.text = "[#000000]Fim do tutorial.";
			objetivoTxt.SetColor(Color.white);
			Invoke("FimDoTutorial", 1f);
			isTutorial = false;
		}
		// For steps 1–3, the panel is placed at local y 10 and slides to 0 after a 0.2 s delay.
		if (step < 4)
		{
			tutorialPanel.SetActive(true);
			Vector3 panelLocalPos = tutorialPanel.transform.localPosition;
			panelLocalPos.y = 10f;
			tutorialPanel.transform.localPosition = panelLocalPos;
			iTween.MoveTo(tutorialPanel, new Hash{{"y", 0}, {"time", 0.5f}, {"delay", 0.2f}, {"easetype", "easeOutBack"},
					{"islocal", true}});
		}
		tutorialPanelTxt.SetColor(tutorialPanelTxt.color);
    }
    
    /// <summary>
    /// Invoked one second after tutorial step 7. It shows the closing message with the same
    /// slide-in as FinishTutorialStep.
    /// </summary>
    public virtual void  FimDoTutorial()
    {
		tutorialPanelTxt.text = "Muito bem!\n\nVocê está pronto para começar a simulação!";
		tutorialPanel.SetActive(true);
		tutorialPanelTxt.SetColor(tutorialPanelTxt.color);
		Vector3 panelLocalPos = tutorialPanel.transform.localPosition;
		panelLocalPos.y = 10f;
		tutorialPanel.transform.localPosition = panelLocalPos;
		iTween.MoveTo(tutorialPanel, new Hash{{"y", 0}, {"time", 0.5f}, {"delay", 0.2f}, {"easetype", "easeOutBack"},
				{"islocal", true}});
    }
    
    /// <summary>
    /// Switches the mouth and gums between material index 1 (when aimButton.transp is set, also
    /// hiding gambiarraObj) and index 0.
    /// </summary>
    public virtual void UpdateTransparency()
    {
		if (aimButton.transp)
		{
			currentMaterial = 1;
			if (gambiarraObj != null)
				gambiarraObj.renderer.enabled = false;
		}
		else
		{
			currentMaterial = 0;
			if (gambiarraObj != null)
				gambiarraObj.renderer.enabled = true;
		}
		mouth.renderer.material = materials[currentMaterial];
		mouthBack.material = materialsGums[currentMaterial];
    }

    /// <summary>
    /// Each frame, rebuilds the jaw bone's local rotation and position by linear interpolation
    /// inside the band that contains the mouth-open value. Bands are 0–5, 5–10, 10–30 and 30–80,
    /// and the tables are continuous at each border.
    /// </summary>
    public virtual void  Update()
    {
		lastPos = currentPos;
		currentPos = Input.mousePosition;
		
		if (Input.GetMouseButtonDown(0))
			lastPos = Input.mousePosition;
			
		float posX = 0.0065f;
		float intervaloMin = 0;
		float intervaloMax = 0;
		Vector2 PosXInter = new Vector2();
		Vector2 PosYInter = new Vector2();
		Vector2 PosZInter = new Vector2();
		Vector2 AngXInter = new Vector2();
		Vector2 AngYInter = new Vector2();
		Vector2 AngZInter = new Vector2();
		Vector2 varInter = new Vector2();
		
		// Fills PosXInter and varInter by the same bands. The final position below takes x from
		// posX, not from these.
		if (mouthOpenValue <= 30)
		{
			PosXInter[0] = 0;
			PosXInter[1] = 30;
			varInter[0] = 0.004018155f;
			varInter[1] = 0.004498233f;
		}
		else if (mouthOpenValue <= 80)
		{
			PosXInter[0] = 30;
			PosXInter[1] = 80;
			varInter[0] = 0.004498233f;
			varInter[1] = 0.006142707f;
		}
		
		if (mouthOpenValue <= 5)
		{
			intervaloMin = 0;
			intervaloMax = 5;
			PosYInter[0] = 1.54343f;
			PosYInter[1] = 1.5429f;
			PosZInter[0] = 0.02979f;
			PosZInter[1] = 0.0288f;
			AngXInter[0] = -85.931f;
			AngXInter[1] = -85.042f;
			AngYInter[0] = 0.007f;
			AngYInter[1] = 0.014f;
			AngZInter[0] = 178.594f;
			AngZInter[1] = 178.622f;
		}
		else if (mouthOpenValue <= 10)
		{
			intervaloMin = 5;
			intervaloMax = 10;
			PosYInter[0] = 1.5429f;
			PosYInter[1] = 1.54237f;
			PosZInter[0] = 0.0288f;
			PosZInter[1] = 0.02781f;
			AngXInter[0] = -85.042f;
			AngXInter[1] = -84.143f;
			AngYInter[0] = 0.014f;
			AngYInter[1] = 0.024f;
			AngZInter[0] = 178.622f;
			AngZInter[1] = 178.651f;
		}
		else if (mouthOpenValue <= 30)
		{
			intervaloMin = 10;
			intervaloMax = 30;
			PosYInter[0] = 1.54237f;
			PosYInter[1] = 1.54087f;
			PosZInter[0] = 0.02781f;
			PosZInter[1] = 0.02613f;
			AngXInter[0] = -84.143f;
			AngXInter[1] = -81.838f;
			AngYInter[0] = 0.024f;
			AngYInter[1] = -0.037f;
			AngZInter[0] = 178.651f;
			AngZInter[1] = 178.657f;
		}
		else if (mouthOpenValue <= 80)
		{
			intervaloMin = 30;
			intervaloMax = 80;
			PosYInter[0] = 1.54087f;
			PosYInter[1] = 1.52936f;
			PosZInter[0] = 0.02613f;
			PosZInter[1] = 0.01545f;
			AngXInter[0] = -81.838f;
			AngXInter[1] = -65.459f;
			AngYInter[0] = -0.037f;
			AngYInter[1] = -0.435f;
			AngZInter[0] = 178.657f;
			AngZInter[1] = 178.7f;
		}
		
		// The INF procedure repeats the band choice using mouthOpenValueInf, overwriting the
		// values chosen above.
		if (currentProcedure == "INF")
		{
			if (mouthOpenValueInf <= 30)
			{
				PosXInter[0] = 0;
				PosXInter[1] = 30;
				varInter[0] = 0.004018155f;
				varInter[1] = 0.004498233f;
			}
			else if (mouthOpenValueInf <= 80)
			{
				PosXInter[0] = 30;
				PosXInter[1] = 80;
				varInter[0] = 0.004498233f;
				varInter[1] = 0.006142707f;
			}
			
			if (mouthOpenValueInf <= 5)
			{
				intervaloMin = 0;
				intervaloMax = 5;
				PosYInter[0] = 1.54343f;
				PosYInter[1] = 1.5429f;
				PosZInter[0] = 0.02979f;
				PosZInter[1] = 0.0288f;
				AngXInter[0] = -85.931f;
				AngXInter[1] = -85.042f;
				AngYInter[0] = 0.007f;
				AngYInter[1] = 0.014f;
				AngZInter[0] = 178.594f;
				AngZInter[1] = 178.622f;
			}
			else if (mouthOpenValueInf <= 10)
			{
				intervaloMin = 5;
				intervaloMax = 10;
				PosYInter[0] = 1.5429f;
				PosYInter[1] = 1.54237f;
				PosZInter[0] = 0.0288f;
				PosZInter[1] = 0.02781f;
				AngXInter[0] = -85.042f;
				AngXInter[1] = -84.143f;
				AngYInter[0] = 0.014f;
				AngYInter[1] = 0.024f;
				AngZInter[0] = 178.622f;
				AngZInter[1] = 178.651f;
			}
			else if (mouthOpenValueInf <= 30)
			{
				intervaloMin = 10;
				intervaloMax = 30;
				PosYInter[0] = 1.54237f;
				PosYInter[1] = 1.54087f;
				PosZInter[0] = 0.02781f;
				PosZInter[1] = 0.02613f;
				AngXInter[0] = -84.143f;
				AngXInter[1] = -81.838f;
				AngYInter[0] = 0.024f;
				AngYInter[1] = -0.037f;
				AngZInter[0] = 178.651f;
				AngZInter[1] = 178.657f;
			}
			else if (mouthOpenValueInf <= 80)
			{
				intervaloMin = 30;
				intervaloMax = 80;
				PosYInter[0] = 1.54087f;
				PosYInter[1] = 1.52936f;
				PosZInter[0] = 0.02613f;
				PosZInter[1] = 0.01545f;
				AngXInter[0] = -81.838f;
				AngXInter[1] = -65.459f;
				AngYInter[0] = -0.037f;
				AngYInter[1] = -0.435f;
				AngZInter[0] = 178.657f;
				AngZInter[1] = 178.7f;
			}
		}
	
		float posY;
		float posZ;
		float angX;
		float angY;
		float angZ;
		if (currentProcedure == "INF")
		{
			// Linear interpolation within the band. For example, an open value of 55 lies in
			// 30–80, so posY = (1.52936 - 1.54087) / 50 * 25 + 1.54087 = 1.535115, and angX =
			// 16.379 / 50 * 25 - 81.838 = -73.6485.
			posY = (PosYInter[1] - PosYInter[0]) / (intervaloMax - intervaloMin) * (mouthOpenValueInf - intervaloMin) 
					+ PosYInter[0];
			posZ = (PosZInter[1] - PosZInter[0]) / (intervaloMax - intervaloMin) * (mouthOpenValueInf - intervaloMin) 
					+ PosZInter[0];
			angX = (AngXInter[1] - AngXInter[0]) / (intervaloMax - intervaloMin) * (mouthOpenValueInf - intervaloMin) 
					+ AngXInter[0];
			angY = (AngYInter[1] - AngYInter[0]) / (intervaloMax - intervaloMin) * (mouthOpenValueInf - intervaloMin) 
					+ AngYInter[0];
			angZ = (AngZInter[1] - AngZInter[0]) / (intervaloMax - intervaloMin) * (mouthOpenValueInf - intervaloMin) 
					+ AngZInter[0];
		}
		else
		{
			posY = (PosYInter[1] - PosYInter[0]) / (intervaloMax - intervaloMin) * (mouthOpenValue - intervaloMin) 
					+ PosYInter[0];
			posZ = (PosZInter[1] - PosZInter[0]) / (intervaloMax - intervaloMin) * (mouthOpenValue - intervaloMin) 
					+ PosZInter[0];
			angX = (AngXInter[1] - AngXInter[0]) / (intervaloMax - intervaloMin) * (mouthOpenValue - intervaloMin) 
					+ AngXInter[0];
			angY = (AngYInter[1] - AngYInter[0]) / (intervaloMax - intervaloMin) * (mouthOpenValue - intervaloMin) 
					+ AngYInter[0];
			angZ = (AngZInter[1] - AngZInter[0]) / (intervaloMax - intervaloMin) * (mouthOpenValue - intervaloMin) 
					+ AngZInter[0];
		}
		
		maxilar.transform.localEulerAngles = new Vector3(angX, angY, angZ);
		// The vector is (x, y, z). x is always the fixed 0.0065. y comes from the PosY table. z
		// comes from the PosZ table.
		maxilar.transform.localPosition = new Vector3(posX, posY, posZ);
		// Releasing the left button undoes Stop and re-arms clicks.
		if (Input.GetMouseButtonUp(0))
		{
			canMove = true;
			canClick = true;
		}
	}
    
    /// <summary>
    /// Sets the syringe control mode, switches colliders to suit it and highlights its button in
    /// yellow. id indexes btnControl directly, so it must be a valid index.
    /// </summary>
    public virtual void  SelectMode(int id)
    {
		// The tutorial path skips the gameOver and mission guards.
		if (isTutorial == true)
		{
			currentMode = id;
			// Mode 2 turns off the syringe body collider, and other modes turn it on. Mode 1
			// disables the arm collider only when tocouPonta is set. Otherwise it keeps its
			// current state.
			if (currentMode == 2)
				seringaCorpoCollider.collider.enabled = false;
			else
				seringaCorpoCollider.collider.enabled = true;
			if (currentMode == 0)
				rArm.collider.enabled = true;
			else if (currentMode == 1)
			{
				if (tocouPonta == true)
					rArm.collider.enabled = false;
			}
			else if (currentMode == 2)
				rArm.collider.enabled = true;
			for (int i = 0; i < btnControl.Length; i++)
				btnControl[i].renderer.material.color = new Color(1f, 1f, 1f);
			btnControl[id].renderer.material.color = new Color(0.87f, 0.87f, 0f, 1f);
		}
		else
		{
			// Outside the tutorial, the rules are: no mode 0 while the needle is inside, no mode 1
			// in mission 5 until it is inside, and never mode 0 in mission 5.
			if (!gameOver)
			{
				if (id == 0 && needleIsInside == true)
					return;
				if (currentMission == 5 && id == 1 && !needleIsInside)
					return;
				if (id == 0 && currentMission == 5)
					return;
				currentMode = id;
				if (currentMode == 2)
					seringaCorpoCollider.collider.enabled = false;
				else
					seringaCorpoCollider.collider.enabled = true;
				if (currentMode == 0)
					rArm.collider.enabled = true;
				else if (currentMode == 1)
				{
					if (tocouPonta == true)
						rArm.collider.enabled = false;
				}
				else if (currentMode == 2)
					rArm.collider.enabled = true;
				for (int i = 0; i < btnControl.Length; i++)
					btnControl[i].renderer.material.color = new Color(1f, 1f, 1f);
				btnControl[id].renderer.material.color = new Color(0.87f, 0.87f, 0f, 1f);
			}
		}
    }
    
    /// <summary>
    /// Starts the aspiration animation. The liquid scales to 0.48 and the plunger arm moves to
    /// -1.56 over 0.3 s, then Aspirar2 runs. aspirou is set whether or not the needle is in a vein.
    /// </summary>
    public virtual void Aspirar()
    {
		estaAspirando = true;
		rArm.collider.enabled = true;
		SelectMode(2);
		aspirou = true;
		iTween.ScaleTo(syringeLiquid, new Hash{{"x", 0.48f}, {"time", 0.3f}, {"easetype", "linear"}, 
				{"oncompletetarget", gameObject}, {"oncomplete", "Aspirar2"}});
		iTween.MoveTo(syringeArm, new Hash{{"y", -1.56f}, {"time", 0.3f}, {"easetype", "linear"}, {"islocal", true}});
    }
    
    /// <summary>
    /// If the needle is in a vein, clones bloodParticle2 under the same parent and records the
    /// aspiration. It then returns the liquid to 0.5 and the arm to -1.389494 over 0.1 s, and
    /// EnableAspirarBtn runs at the end.
    /// </summary>
    public virtual void Aspirar2()
    {
    	if (isInVein)
    	{
			currentBloodParticle = (ParticleSystem)ParticleSystem.Instantiate(bloodParticle2);
			currentBloodParticle.transform.parent = bloodParticle2.transform.parent.transform;
			currentBloodParticle.transform.localPosition = bloodParticle2.transform.localPosition;
			currentBloodParticle.transform.localEulerAngles = bloodParticle2.transform.localEulerAngles;
			currentBloodParticle.Play();
			teveAspiracao = "1";
		}
		iTween.ScaleTo(syringeLiquid, new Hash{{"x", 0.5f}, {"time", 0.1f}, {"easetype", "linear"}, 
				{"oncompletetarget", gameObject}, {"oncomplete", "EnableAspirarBtn"}});
		iTween.MoveTo(syringeArm, new Hash{{"y", -1.389494f}, {"time", 0.1f}, {"easetype", "linear"}, {"islocal", true}});
    }
    
    /// <summary>
    /// Clears estaAspirando, makes the aspirate button clickable again, and pauses any blood one
    /// second later.
    /// </summary>
    public virtual void  EnableAspirarBtn()
    {
		estaAspirando = false;
		btnAspirar.collider.enabled = true;
		btnAspirar.renderer.material.color = new Color(1f, 1f, 1f, 1f);
		btnAspirarTxt.SetColor(new Color(0f, 0f, 0f, 1f));
		Invoke("StopBlood", 1f);
    }

    /// <summary>
    /// The null check covers runs where Aspirar2 spawned no blood because the needle was outside a
    /// vein.
    /// </summary>
    public virtual void StopBlood()
    {
		if (currentBloodParticle != null) 
			currentBloodParticle.Pause();
    }

    /// <summary>
    /// Finishes the run. It hides blood effects, locks controls, plays the injection, judges the
    /// outcome, retracts the UI after 2 s, schedules ShowFeedback and uploads the play record.
    /// </summary>
    public virtual void Injetar()
    {
		rArm.collider.enabled = true;
		SelectMode(2);
		GameObject[] bloodParticles = GameObject.FindGameObjectsWithTag("BloodParticle");
		for (int i = 0; i < bloodParticles.Length; i++)
            bloodParticles[i].SetActive(false);

		btnAspirar.collider.enabled = false;
		restartSyringeBtn.collider.enabled = false;
		gameOver = true;
		btnControl[2].renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		iTween.ScaleTo(syringeLiquid, new Hash{{"x", 0.25f}, {"time", 1.5f}, {"easetype", "linear"}});
		iTween.MoveTo(syringeArm, new Hash{{"y", -3.47316f}, {"time", 1.5f}, {"easetype", "linear"}, {"islocal", true}});
		iTween.RotateBy(finger12, new Hash{{"z", -0.03f}, {"time", 1.5f}, {"easetype", "linear"}, {"islocal", true}});
		iTween.RotateBy(finger22, new Hash{{"z", -0.03f}, {"time", 1.5f}, {"easetype", "linear"}, {"islocal", true}});
		
		// A missing bone touch logs error 3 but does not by itself make sucess false.
		if (!tocouOsso)
		{
			feedbackStr += "- A agulha não tocou no osso\n\n";
			AddError(3, "1");
			if (GoogleAnalytics.instance)
				GoogleAnalytics.instance.LogScreen("Erro_nao_toucou_no_osso_" + PlayerPrefs.GetString("turma"));
		}
		if (!aspirou)
		{
			feedbackStr += "- Você não aspirou antes de injetar\n\n";
			sucess = false;
			AddError(4, "1");
			if (GoogleAnalytics.instance)
				GoogleAnalytics.instance.LogScreen("Erro_nao_aspirou_" + PlayerPrefs.GetString("turma"));
		}
		// Error 5 (vein) and error 6 (target missed) exclude each other. Success needs the needle
		// outside a vein, inside the target and an aspiration. For example, in target without
		// aspiration gives errors 4 and sucess false.
		if (isInVein)
		{
			sucess = false;
			if (aspirou)
			{
				feedbackStr += "- Você aspirou, mas não percebeu o sangue entrando no tubo\n\n";
			}
			AddError(5, "1");
			feedbackStr += "- Você injetou anestésico na corrente sanguínea\n\n";
			if (GoogleAnalytics.instance)
				GoogleAnalytics.instance.LogScreen("Erro_injetou_na_corrente_" + PlayerPrefs.GetString("turma"));
		}
		else
		{
			sucess = isInTarget;
			if (!isInTarget)
			{
				AddError(6, "1");
				feedbackStr += "- Você não acertou o alvo\n\n";
				if (GoogleAnalytics.instance)
					GoogleAnalytics.instance.LogScreen("Erro_nao_acertou_alvo_" + PlayerPrefs.GetString("turma"));
			}
			else if (!aspirou)
				sucess = false;
		}

		if (sucess)
		{
			strSucess = "1";
			if (GoogleAnalytics.instance)
				GoogleAnalytics.instance.LogScreen("Finalizou_com_suceesso_" + PlayerPrefs.GetString("turma"));
			// On success the arm lifts away and the reference finger withdraws after short delays.
			// The feedback panel follows at 3.5 s, versus 2.5 s on failure.
			iTween.MoveTo(rArm.gameObject, new Hash{{"y", 50f}, {"time", 7f}, {"delay", 2f}, {"islocal", true}});
			if (isRightSide)
			{
				iTween.MoveTo(leftFinger.gameObject, new Hash{{"y", -45f}, {"time", 4f}, {"delay", 3f}, {"islocal", true}});
			}
			else
			{
				iTween.MoveTo(leftFinger2.gameObject, new Hash{{"y", -45f}, {"time", 4f}, {"delay", 3f}, {"islocal", true}});
			}
			Invoke("ShowFeedback", 3.5f);
		}
		else
		{
			strSucess = "0";
			if (GoogleAnalytics.instance)
				GoogleAnalytics.instance.LogScreen("Finalizou_sem_suceesso_" + PlayerPrefs.GetString("turma"));
			Invoke("ShowFeedback", 2.5f);
		}
		btnPrev.collider.enabled = false;
		iTween.MoveTo(btnPrev, new Hash{{"y", -8f}, {"time", 0.3f}, {"delay", 2f}, {"easetype", "easeInBack"}, {"islocal", true}});
		iTween.MoveTo(objetivoTxtPanel, new Hash{{"y", -8f}, {"time", 0.3f}, {"delay", 2f}, {"easetype", "easeInBack"}, {"islocal", true}});
		iTween.MoveTo(btnControl[0].gameObject, new Hash{{"y", 8f}, {"time", 0.3f}, {"delay", 2f}, {"easetype", "easeInBack"}, {"islocal", true}});
		iTween.MoveTo(btnControl[1].gameObject, new Hash{{"y", 8f}, {"time", 0.3f}, {"delay", 2f}, {"easetype", "easeInBack"}, {"islocal", true}});
		iTween.MoveTo(btnControl[2].gameObject, new Hash{{"y", 8f}, {"time", 0.3f}, {"delay", 2f}, {"easetype", "easeInBack"}, {"islocal", true}});
		iTween.MoveTo(btnInjetar.gameObject, new Hash{{"y", 8f}, {"time", 0.3f}, {"delay", 2f}, {"easetype", "easeInBack"}, {"islocal", true}});
		iTween.MoveTo(btnAspirar.gameObject, new Hash{{"y", 8f}, {"time", 0.3f}, {"delay", 2f}, {"easetype", "easeInBack"}, {"islocal", true}});
		iTween.MoveTo(restartSyringeBtn.gameObject, new Hash{{"y", -8f}, {"time", 0.3f}, {"delay", 2f}, {"easetype", "easeInBack"}, {"islocal", true}});
		
		// Duration is sent as whole seconds. For example, playStart 12.0 and Time.time 100.4 give
		// "88".
		playDuration = Time.time - playStart;
		StartCoroutine(SendUserPlay(false, playDuration.ToString("0"), sideChosen, fingerChosen, teveAspiracao, strSucess, 
				nTotalErrors.ToString(), strE1, strE2, strE3, strE4, strE5, strE6, distTarget));
    }
    
    /// <summary>
    /// Setter called as the needle enters or leaves the target. Injetar reads it when judging the
    /// run.
    /// </summary>
    public virtual void IsInTarget(bool b)
    {
		isInTarget = b;
		print("isInTarget = " + isInTarget);
    }
    
    /// <summary>
    /// Setter called as the needle enters or leaves a vein. Aspirar2 and Injetar read it.
    /// </summary>
    public virtual void IsInVein(bool b)
    {
		isInVein = b;
		print("IsInVein = " + isInVein);
    }
    
    /// <summary>
    /// On success, slides the success panel in. On failure, shows feedbackStr, turns the mouth
    /// transparent, and flies the camera to the visible target marker with field of view 27 before
    /// showing the failure panel.
    /// </summary>
    public virtual void ShowFeedback()
    {
		if (sucess == true)
		{
			iTween.MoveTo(feedbackPanel, new Hash{{"y", 0f}, {"time", 0.6f}, {"easetype", "easeOutBack"}, {"islocal", true}});
		}
		else
		{
			feedbackTxt.text = feedbackStr;
			feedbackTxt.SetColor(feedbackTxt.color);
			currentMaterial = 1;
			if (gambiarraObj != null)
				gambiarraObj.renderer.enabled = false;
			mouth.renderer.material = materials[currentMaterial];
			mouthBack.material = materialsGums[currentMaterial];
			if (!isRightSide)
			{
				iTween.MoveTo(rotateCamera.gameObject, new Hash{{"position", cubeAlvos[1].transform.position}, {"time", 1f},
						{"easetype", "easeInOutQuad"}});
				iTween.RotateTo(rotateCamera.gameObject, new Hash{{"rotation", new Vector3(6.499947f, 30, -5.486744f)}, {"time", 1f},
						{"easetype", "easeInOutQuad"}});
			}
			else
			{
				iTween.MoveTo(rotateCamera.gameObject, new Hash{{"position", cubeAlvos[0].transform.position}, {"time", 1f},
						{"easetype", "easeInOutQuad"}});
				iTween.RotateTo(rotateCamera.gameObject, new Hash{{"rotation", new Vector3(6.499947f, -30, -5.486744f)}, {"time", 1f},
						{"easetype", "easeInOutQuad"}});
			}
			iTween.ValueTo(rotateCamera.gameObject, new Hash{{"from", cam.fieldOfView}, {"to", 27f}, {"time", 1f},
					{"easetype", "easeInOutQuad"}, {"onupdate", "UpdateCam"}});
			// Sets the rotate camera's limitX to 60 for the failure review.
			rotateCamera.limitX = 60f;
			iTween.MoveTo(feedbackWrongPanel, new Hash{{"y", 0f}, {"time", 0.6f}, {"easetype", "easeOutBack"}, {"islocal", true}});
		}
    }
    
    /// <summary>
    /// Tweens both the mouth and lip openings to 0 over one second. Update then closes the jaw
    /// frame by frame from the changing mouthOpenValue.
    /// </summary>
    public virtual void CloseMouth()
    {
		iTween.ValueTo(gameObject, new Hash{{"from", mouthOpenValue}, {"to", 0f}, {"time", 1f}, 
				{"onupdate", "UpdateMouthOpen"}});
		iTween.ValueTo(gameObject, new Hash{{"from", lipsOpenValue}, {"to", 0f}, {"time", 1f}, 
				{"onupdate", "UpdateLips"}});
    }
    
    /// <summary>
    /// iTween update callback used by CloseMouth.
    /// </summary>
    public virtual void UpdateMouthOpen(float v)
    {
		mouthOpenValue = v;
    }
    
    public virtual void UpdateLips(float v)
    {
		lipsOpenValue = v;
    }
    
    /// <summary>
    /// Posts one user action with three free values. On a network error it prints the error,
    /// disposes the request and stops. userid falls back to "0" when none is stored.
    /// </summary>
    public virtual System.Collections.IEnumerator SendUserAction(string strAcao, string v1, string v2, string v3)
    {
		WWWForm form = new WWWForm();
		form.AddField("useremail", UnityEngine.PlayerPrefs.GetString("currentUser"));
		form.AddField("userid", UnityEngine.PlayerPrefs.GetString("userid", "0"));
		form.AddField("action", strAcao);
		form.AddField("v1", v1);
		form.AddField("v2", v2);
		form.AddField("v3", v3);
		form.AddField("appVersion", appVersion);
		WWW download = new WWW("http://www.odonto-sim.example/odonto/sendUserAction.php", form);
		yield return download;
		if (!String.IsNullOrEmpty(download.error))
		{
			UnityEngine.MonoBehaviour.print("Error: " + download.error);
			download.Dispose();
			yield break;
		}
		download.Dispose();
    }
    
    /// <summary>
    /// Posts session length and device details. It prints the response text, or the error, before
    /// disposing the request.
    /// </summary>
    public virtual System.Collections.IEnumerator SendUserSession(string interval)
    {
		UnityEngine.MonoBehaviour.print("SendUserSession");
		WWWForm form = new WWWForm();
		form.AddField("useremail", UnityEngine.PlayerPrefs.GetString("currentUser"));
		form.AddField("userid", UnityEngine.PlayerPrefs.GetString("userid", "0"));
		form.AddField("interval", interval);
		form.AddField("device", UnityEngine.SystemInfo.deviceModel);
		form.AddField("SO", UnityEngine.SystemInfo.operatingSystem);
		form.AddField("appVersion", appVersion);
		WWW download = new WWW("http://www.odonto-sim.example/odonto/sendUserSession.php", form);
		UnityEngine.MonoBehaviour.print("teste1");
		yield return download;
		UnityEngine.MonoBehaviour.print("teste2");
		if (!String.IsNullOrEmpty(download.error))
		{
			UnityEngine.MonoBehaviour.print("Error: " + download.error);
			download.Dispose();
			yield break;
		}
		UnityEngine.MonoBehaviour.print("SendUserSession = " + download.text);
		UnityEngine.MonoBehaviour.print("teste3");
		download.Dispose();
		UnityEngine.MonoBehaviour.print("teste4");
    }
    
    /// <summary>
    /// Posts the run summary. dist uses two decimals in the invariant culture, so 3.14159 is sent
    /// as "3.14" with a dot in any locale. When backToMenu is true, scene 1 is loaded after the
    /// request finishes.
    /// </summary>
    public virtual System.Collections.IEnumerator SendUserPlay(bool backToMenu, string interval, string side, string finger, string aspiracao, string sucess_, string totalErrors, string e1, string e2, string e3, string e4, string e5, string e6, float dist)
    {
		
		UnityEngine.MonoBehaviour.print("SendUserPlay = " + backToMenu);
		WWWForm form = new WWWForm();
		form.AddField("useremail", UnityEngine.PlayerPrefs.GetString("currentUser"));
		form.AddField("userid", UnityEngine.PlayerPrefs.GetString("userid", "0"));
		form.AddField("numSession", UnityEngine.PlayerPrefs.GetString("numSession"));
		form.AddField("interval", interval);
		form.AddField("side", side);
		form.AddField("finger", finger);
		form.AddField("aspiracao", aspiracao);
		form.AddField("sucess", sucess_);
		form.AddField("totalErrors", totalErrors);
		form.AddField("e1", e1);
		form.AddField("e2", e2);
		form.AddField("e3", e3);
		form.AddField("e4", e4);
		form.AddField("e5", e5);
		form.AddField("e6", e6);
		form.AddField("appVersion", appVersion);
		form.AddField("dist", dist.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
		WWW download = new WWW("http://www.odonto-sim.example/odonto/sendUserPlay.php", form);
		yield return download;
		if (!String.IsNullOrEmpty(download.error))
		{
			UnityEngine.MonoBehaviour.print("Error: " + download.error);
			download.Dispose();
			// An abandoned play still returns to the menu when the upload fails.
			if (backToMenu) Application.LoadLevel(1);
			yield break;
		}
		UnityEngine.MonoBehaviour.print("SendUserPlay = " + download.text);
		download.Dispose();
		if (backToMenu)
		{
			UnityEngine.MonoBehaviour.print("backToMenu");
			Application.LoadLevel(1);
		}
    }
    
    /// <summary>
    /// Reports an abandoned run with sucess "-1" and returns to the menu. It sends nothing when the
    /// run already ended (gameOver) or during the tutorial.
    /// </summary>
    public virtual void SendUnfinishedPlay()
    {
		UnityEngine.MonoBehaviour.print("SendUnfinishedPlay gameOver = " + gameOver + " isTutorial = " + isTutorial);
		if (gameOver == false)
		{
			playDuration = Time.time - playStart;
			if (!isTutorial)
				StartCoroutine(SendUserPlay(true, playDuration.ToString("0"), sideChosen, fingerChosen, teveAspiracao, "-1", 
						nTotalErrors.ToString(), strE1, strE2, strE3, strE4, strE5, strE6, distTarget));
		}
    }
    
    /// <summary>
    /// Completion callback of the panel slide-out in NextTutorialStep. It slides the objective
    /// panel back in and tints the text white from mission 3 on.
    /// </summary>
    public virtual void ShowObjetivo()
    {
		iTween.MoveTo(objetivoTxtPanel, new Hash{{"y", -4.511363f}, {"time", 0.4f}, {"islocal", true}});
		if (currentMission >= 3)
			objetivoTxt.SetColor(Color.white);
		else
			objetivoTxt.SetColor(objetivoTxt.color);
    }
    
    /// <summary>
    /// Advances the tutorial. It resets the per-step wheel value and the restart guard, swaps the
    /// objective panel text and, at step 3, sets up the syringe like mission 4 but without random
    /// placement. Step 7 reloads the current scene.
    /// </summary>
    public virtual void NextTutorialStep()
    {
		valueTutorial = 0;
		invokedNextStep = false;
		currentMission++;
		if (currentMission == 0)
		{
			// The first step places the panel off screen at local y -7 and slides it in. Later
			// steps slide it out first, and ShowObjetivo brings it back.
			Vector3 panelLocalPos = objetivoTxtPanel.transform.localPosition;
			panelLocalPos.y = -7;
			objetivoTxtPanel.transform.localPosition = panelLocalPos;
			iTween.MoveTo(objetivoTxtPanel, new Hash{{"y", -4.511363f}, {"time", 0.4f}, {"islocal", true}});
		}
		else
		{
			iTween.MoveTo(objetivoTxtPanel, new Hash{{"y", -7}, {"time", 0.4f}, {"easetype", "easeOutQuad"}, 
					{"oncompletetarget", gameObject}, {"oncomplete", "ShowObjetivo"}, {"islocal", true}});
		}
		switch (currentMission)
		{
			case 0:
				objetivoTxtPanel.renderer.material.mainTexture = objetivoTextureTutorial;
				objetivoTxtPanel.transform.localScale = new Vector3(7.822223f, 1.599851f, 0.8990719f);
				objetivoTxt.transform.localScale = new Vector3(0.05480836f, 0.2679771f, 0.4768511f);
				objetivoTxtPanel.renderer.enabled = true;
				objetivoTxt.text = "Mantenha o botão direito do mouse apertado e arraste para o ângulo desejado.";
				objetivoTxt.SetColor(objetivoTxt.color);
				break;
			case 1:
				objetivoTxtPanel.renderer.enabled = true;
				objetivoTxt.text = "Gire a roda do mouse para mudar o zoom.";
				break;
			case 2:
				iTween.ValueTo(rotateCamera.gameObject, new Hash{{"from", cam.fieldOfView}, {"to", 40f}, {"time", 1f}, 
						{"easetype", "easeInOutQuad"}, {"onupdate", "UpdateCam"}});
				objetivoTxtPanel.renderer.enabled = true;
				objetivoTxt.text = "Aperte o botão esquerdo do mouse e arraste para baixo até que a boca esteja totalmente aberta.";
				break;
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
				{
					if (currentMission == 3)
					{
						SelectMode(1);
						restartSyringeBtn.renderer.enabled = true;
						restartSyringeBtn.collider.enabled = true;
						SetMaxSyringeY(-60f);
						for (int i = 0; i < btnControl.Length; i++)
						{
							btnControl[i].gameObject.renderer.enabled = true;
							btnControl[i].gameObject.collider.enabled = true;
						}
						pos1 = new Vector3(0, 0, 0);
						angle1 = new Vector3(0, 180, 180);
						pos2 = new Vector3(0, 0, 0);
						angle2 = new Vector3(0, 0, 180);
						pos3 = new Vector3(-1.080123f, -5, 0.8832819f);
						angle3 = new Vector3(0, 180, 0);
						
						rArm_X.transform.parent.gameObject.transform.localEulerAngles = angle1;
						rArm_X.transform.parent.gameObject.transform.localPosition = pos1;
						rArm.transform.parent.gameObject.transform.localEulerAngles = angle2;
						rArm.transform.parent.gameObject.transform.localPosition = pos2;
						rArm.gameObject.transform.localEulerAngles = angle3;
						rArm.gameObject.transform.localPosition = pos3;

						pos1 = rArm_X.transform.parent.gameObject.transform.localPosition;
						angle1 = rArm_X.transform.parent.gameObject.transform.localEulerAngles;
						pos2 = rArm.transform.parent.gameObject.transform.localPosition;
						angle2 = rArm.transform.parent.gameObject.transform.localEulerAngles;
						pos3 = rArm.gameObject.transform.localPosition;
						angle3 = rArm.gameObject.transform.localEulerAngles;
						
						// The tutorial uses a fixed depth of -10, the same depth that
						// RestartSyringe uses for the tutorial pose.
						zValue = -10;
						Vector3 armLocalPos = rArm.transform.localPosition;
						armLocalPos.y = 5f;
						rArm.transform.localPosition = armLocalPos;
						iTween.MoveTo(rArm.gameObject, new Hash{{"y", zValue}, {"time", 0.5f}, {"islocal", true}, 
								{"oncompletetarget", gameObject}, {"oncomplete", "CanClick"}});
					}
					if (currentMission == 3)
						objetivoTxt.text = "[#000000]Selecione o [#0000FF]primeiro botão[#000000] na parte superior esquerda da tela, clique e arraste o mouse para controlar a [#0000FF]profundidade[#000000] da seringa.";
					else if (currentMission == 4)
						objetivoTxt.text = "[#000000]Selecione o [#0000FF]segundo botão[#000000] na parte superior esquerda da tela, clique e arraste o mouse para controlar o [#0000FF]ângulo[#000000] da seringa.";
					else if (currentMission == 5)
						objetivoTxt.text = "[#000000]Selecione o [#0000FF]terceiro botão[#000000] na parte superior esquerda da tela, clique e arraste o mouse para controlar a [#0000FF]posição[#000000] da seringa.";
					else if (currentMission == 6)
						objetivoTxt.text = "[#000000]Você pode [#0000FF]resetar[#000000] a posição da seringa, para isso, clique no botão de reset no canto inferior esquerdo da tela.";
					else if (currentMission == 7)
					{
						objetivoTxt.text = "[#000000]Fim do tutorial.";
						Application.LoadLevel(Application.loadedLevel);
					}
					break;
				}
		}
    }
}
