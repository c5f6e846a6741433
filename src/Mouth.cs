/*
 * Drives a Unity mouth-injection simulation from a single MonoBehaviour whose inspector-wired
 * fields hold the scene objects, limits and scoring state. Start positions the reference fingers
 * and opens the mouth. SetIsRightSide then picks which set of target colliders is live, and
 * SetIsThumb poses the hand bones for the chosen side. NeedleIsInside reacts to the needle
 * entering or leaving tissue by narrowing arm angle limits, switching mode and tweening tongue
 * blend shapes through iTween callbacks. Errors are counted through AddError, which
 * CheckDedoReferenciaPosition feeds when the reference finger is misplaced. Because several
 * methods branch on isRightSide, the side must be set before the thumb pose or the finger check
 * runs.
 */
using System;
using UnityEngine;

[Serializable]
public partial class Mouth : MonoBehaviour
{
	public bool startedViewMode;
	public GameObject[] cantPassColliders;
	public CapsuleCollider syringeNeedleCollider;
	public GameObject syringeNeedle;
	/// <summary>
	/// Compared with "NAI" in NeedleIsInside; only that value makes needle entry narrow the arm
	/// angle limits.
	/// </summary>
	public string currentProcedure = string.Empty;
	public string chosenProcedure = string.Empty;
	public int currentTooth;
	public GameObject[] modelsToHide;
	public Transform vetor3_Syringe;
	public Transform vetor3_R;
	public Transform vetor3_L;
	public Transform[] points_R_finger;
	public Transform[] points_L_finger;
	public Transform[] points_Syringe;
	public bool canInteract = true;
	public MenuFunctions menuFunctions;
	public MenuCam menu;
	/// <summary>
	/// Written to PlayerPrefs under "appVersion" every time Start runs.
	/// </summary>
	public string appVersion = "0.3";
	public bool isTutorial;
	public GameObject[] cubeAlvos;
	public GameObject nextBtn;
	public GameObject innerCheekCollisionPoint;
	/// <summary>
	/// Start resets this to -1 regardless of the inspector value.
	/// </summary>
	public int currentMission = -1;
	public GameObject objetivoTxtPanel;
	public SpriteText objetivoTxt;
	public RotateCamera rotateCamera;
	public Camera cam;
	public GameObject[] bones;
	public Material[] materials;
	public Material[] materialsGums;
	public Material[] materialsTongue;
	public Material[] materialsBone;
	public int currentMaterial;
	public int mode;
	public SkinnedMeshRenderer mouth;
	public SkinnedMeshRenderer mouthBack;
	public SkinnedMeshRenderer tongue;
	public float mouthOpenValueInf;
	public float mouthOpenValue;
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
	public Vector3 lastPos = Vector3.zero;
	public Vector3 currentPos = Vector3.zero;
	public bool mouseDown;
	public float zValue = -0.5441965f;
	public GameObject rArm;
	public GameObject rArm_X;
	public GameObject rArm2;
	public Vector3 angleValue;
	public Vector3 posValue;
	public Vector2 posLeftFinger;
	public GameObject leftFinger;
	public GameObject leftFinger2;
	public GameObject musclesObj;
	public bool canMove = true;
	public bool canClick = true;
	public GameObject pnlControls;
	public int currentMode;
	public BtnControl[] btnControl;
	public Texture[] btnControl1Textures;
	public UnityEngine.UI.Button[] btnControlNewUI;
	public UnityEngine.UI.Image[] btnControlImageNewUI;
	public Texture[] btnControl1TexturesewUI;
	public UnityEngine.UI.Button btnAspirarNewUI;
	public UnityEngine.UI.Button btnInjetarNewUI;
	public GameObject btnAspirar;
	public SpriteText btnAspirarTxt;
	public GameObject btnInjetar;
	public GameObject btnInjetarTxt;
	public float maxSyringeY = -50f;
	public bool needleIsInside;
	public GameObject syringeArm;
	public GameObject syringeLiquid;
	public bool gameOver = true;
	public GameObject finger12;
	public GameObject finger22;
	public bool isInTarget;
	public bool isInVein;
	public GameObject feedbackCorrectIcon;
	public GameObject feedbackWrongIcon;
	public GameObject feedbackPanel;
	public SpriteText feedbackText;
	public GameObject feedbackWrongPanel;
	public UnityEngine.UI.Text feedbackTxtPrefab;
	public UnityEngine.UI.Text feedbackButtonPrefab;
	public Transform feedbackGroup;
	public bool sucess;
	public bool isRightSide = true;
	public bool isThumb = true;
	/// <summary>
	/// SetIsThumb writes indices 0 to 4 here and 0 to 7 in leftArmBones_LeftSide, so the arrays
	/// need at least 5 and 8 entries.
	/// </summary>
	public Transform[] leftArmBones;
	public Transform[] leftArmBones_LeftSide;
	public float translateVel = 10f;
	public ParticleEmitter bloodParticle;
	public ParticleSystem bloodParticle2;
	public bool Mission3ColliderEnter;
	public Collider[] collidersMission3;
	public Collider[] cubeDentro;
	public bool syringeColliding;
	public Vector3 offset = Vector3.zero;
	public Vector3 offsetMouse = Vector3.zero;
	public float offsetAngleZ;
	public Vector3 lastPosSyringe = Vector3.zero;
	public Vector3 currentPosSyringe = Vector3.zero;
	public float lastAngleZSyringe;
	public float currentAngleZSyringe;
	public float lastAngleXSyringe;
	public float currentAngleXSyringe;
	public float offsetAngleX;
	public bool missionStarted;
	public Vector3 pos1;
	public Vector3 angle1;
	public Vector3 pos2;
	public Vector3 angle2;
	public Vector3 pos3;
	public Vector3 angle3;
	public Vector3 pos1_2;
	public Vector3 angle1_2;
	public Vector3 pos2_2;
	public Vector3 angle2_2;
	public Vector3 pos3_2;
	public Vector3 angle3_2;
	public string feedbackStr;
	public SpriteText feedbackTxt;
	/// <summary>
	/// Cleared whenever the needle is withdrawn (NeedleIsInside(false)).
	/// </summary>
	public bool aspirou;
	/// <summary>
	/// Set by BoneTouch; withdrawal clears it through BoneTouch(false) without playing the bump
	/// animation.
	/// </summary>
	public bool tocouOsso;
	public float playStart;
	public float playDuration;
	public string sideChosen = string.Empty;
	public string fingerChosen = string.Empty;
	public string teveAspiracao = "0";
	public string strSucess = "inacabado";
	/// <summary>
	/// Incremented by every AddError call, even when the slot number matches no strE field.
	/// </summary>
	public int nTotalErrors;
	/// <summary>
	/// strE1 to strE6 are the six slots AddError writes; a later call for the same slot overwrites
	/// the earlier text.
	/// </summary>
	public string strE1 = string.Empty;
	public string strE2 = string.Empty;
	public string strE3 = string.Empty;
	public string strE4 = string.Empty;
	public string strE5 = string.Empty;
	public string strE6 = string.Empty;
	public GameObject seringaCorpoCollider;
	public bool tocouPonta;
	public bool estaAspirando;
	public GameObject cursorHelp;
	public Texture[] cursorHelpTextures;
	Vector3 camMouseDown = Vector3.zero;
	public GameObject pontaAgulha;
	public GameObject ponto1;
	public GameObject tutorialPanel;
	public UnityEngine.UI.Text tutorialPanelTxt;
	public float lastWheel;
	public float currentWheel;
	public float mouseDownPosTutorial;
	public float mouseWheelTutorial;
	public float valueTutorial;
	public bool invokedNextStep;
	public bool canOpenMouthTutorial = true;
	public Texture objetivoTextureTutorial;
	public Transform currentTarget;
	public float distTarget;
	public bool isStudy;
	public bool isChangingTransparency;
	public UIScrollList errorScrollList;
	public GameObject errorItem;
	public GameObject errorItem2;
	public string currentWrongTarget = string.Empty;
	public int nWrongTargets;
	public bool aspiracaoPositiva;
	/// <summary>
	/// Set to true by CheckDedoReferenciaPosition when the finger fails the matching axis test.
	/// </summary>
	public bool posxNotOK;
	public bool posyNotOK;
	/// <summary>
	/// These four initial limits are replaced with a ±15° window around the current arm angles when
	/// a "NAI" needle enters.
	/// </summary>
	public float minArmAngZ_initial = 165f;
	public float maxArmAngZ_initial = 215f;
	public int minArmAngX_initial = -70;
	public int maxArmAngX_initial = 70;
	/// <summary>
	/// Right and left collider sets are kept mutually exclusive by SetIsRightSide.
	/// </summary>
	public GameObject[] rightTargetColliders;
	public GameObject[] leftTargetColliders;
	public GameObject[] tooth12Colliders;
	public GameObject[] tooth16Colliders;
	public GameObject[] tooth22Colliders;
	public GameObject[] tooth26Colliders;
	public Collider[] gumsCollider;
	public GameObject[] cantPassCollidersToDisable;
	public GameObject[] collidersToEnable;
	public float minArmPosY = -1000f;
	public float maxArmPosY = 1000f;
	public float minArmPosX = -1000f;
	public float maxArmPosX = 1000f;
	public Vector3 minArmX_Pos = new Vector3(-100f, -100f, -100f);
	public Vector3 maxArmX_Pos = new Vector3(100f, 100f, 100f);
	public float minArmX_PosZ = -1000f;
	public float maxArmX_PosZ = 1000f;
	/// <summary>
	/// Working arm angle limits, rewritten together with the _initial values on "NAI" needle entry.
	/// </summary>
	public float minArmAngZ = 145f;
	public float maxArmAngZ = 200f;
	public float minArmAngX = -70f;
	public float maxArmAngX = 70f;
	public Vector3 currentParentPos = Vector3.zero;
	public bool canMoveX = true;
	public bool canMoveY = true;
	public bool PosYLastTouchCima;
	public bool PosXLastTouchDir;
	public ParticleSystem currentBloodParticle;
	public UnityEngine.UI.Slider transparencyBoneSlider;
	public UnityEngine.UI.Slider transparencySlider;
	public GameObject pnlTransparency;
	public GameObject pnlAspiracao;
	
	/// <summary>
	/// Drops both reference fingers to local y -60 and sets the mouth and lip open values; a finger
	/// left at -60 later fails CheckDedoReferenciaPosition as "2" on the x test.
	/// </summary>
	public virtual void Start()
	{
		PlayerPrefs.SetString("appVersion", appVersion);
		currentMission = -1;
		float fingerY = -60f;
		Vector3 fingerPos = leftFinger.transform.localPosition;
		fingerPos.y = fingerY;
		leftFinger.transform.localPosition = fingerPos;
		int finger2Y = -60;
		Vector3 finger2Pos = leftFinger2.transform.localPosition;
		finger2Pos.y = finger2Y;
		leftFinger2.transform.localPosition = finger2Pos;
		mouthOpenValue = 63.91484f;
		lipsOpenValue = 43.91485f;
	}
	
	/// <summary>
	/// Turns the needle 180° around its local Y and squashes the arm's local Y scale to 0.7; other
	/// axes keep their current values.
	/// </summary>
	public virtual void SetSmallNeedle()
	{
		float needleAngleY = 180f;
		Vector3 needleAngles = syringeNeedle.transform.localEulerAngles;
		needleAngles.y = needleAngleY;
		syringeNeedle.transform.localEulerAngles = needleAngles;
		float armScaleY = 0.7f;
		Vector3 armScale = rArm.transform.localScale;
		armScale.y = armScaleY;
		rArm.transform.localScale = armScale;
	}
	
	/// <summary>
	/// n picks the error slot 1 to 6, and any other n still increments nTotalErrors but stores
	/// nothing. For example, AddError(1,"2") followed by AddError(1,"1") leaves nTotalErrors at 2
	/// and strE1 at "1".
	/// </summary>
	public virtual void AddError(int n, string s)
	{
		nTotalErrors++;
		switch (n) { case 1: 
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
			break; }
	}
	
	/// <summary>
	/// cubeAlvos index 0 belongs to the right side and index 1 to the left, so the array needs at
	/// least two entries. The opposite side is disabled before the chosen side is enabled, so only
	/// one set is active when the method returns.
	/// </summary>
	public virtual void SetIsRightSide(bool b)
	{
		isRightSide = b;
		int i;
		if (!isRightSide)
		{
			// The needle tip's local Y angle mirrors with the side: -90 on the left, 90 on the
			// right.
			float tipAngleLeft = -90f;
			Vector3 tipAnglesLeft = pontaAgulha.transform.localEulerAngles;
			tipAnglesLeft.y = tipAngleLeft;
			pontaAgulha.transform.localEulerAngles = tipAnglesLeft;
			cubeAlvos[0].SetActive(false);
			for (i = 0; i < rightTargetColliders.Length; i += 1)
			{
				rightTargetColliders[i].SetActive(false);
			}
			cubeAlvos[1].SetActive(true);
			for (i = 0; i < leftTargetColliders.Length; i += 1)
			{
				leftTargetColliders[i].SetActive(true);
			}
		}
		else
		{
			float tipAngleRight = 90f;
			Vector3 tipAnglesRight = pontaAgulha.transform.localEulerAngles;
			tipAnglesRight.y = tipAngleRight;
			pontaAgulha.transform.localEulerAngles = tipAnglesRight;
			cubeAlvos[1].SetActive(false);
			for (i = 0; i < leftTargetColliders.Length; i += 1)
			{
				leftTargetColliders[i].SetActive(false);
			}
			cubeAlvos[0].SetActive(true);
			for (i = 0; i < rightTargetColliders.Length; i += 1)
			{
				rightTargetColliders[i].SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Reads isRightSide, so call SetIsRightSide first. Only two combinations pose bones: thumb on
	/// the left side (eight bones) and no thumb on the right side (five bones). The other two
	/// combinations only store the flag and leave the current pose in place.
	/// </summary>
	public virtual void SetIsThumb(bool b)
	{
		isThumb = b;
		if (b)
		{
			if (!isRightSide)
			{
				leftArmBones_LeftSide[0].localPosition = new Vector3(-5.715646f, -2.907846f, 1.068647f);
				leftArmBones_LeftSide[0].localEulerAngles = new Vector3(-61.40207f, 22.30939f, -9.205566f);
				leftArmBones_LeftSide[1].localPosition = new Vector3(-6.077881f, -138.6923f, 55.49154f);
				leftArmBones_LeftSide[1].localEulerAngles = new Vector3(49.99352f, -170.2913f, -86.83322f);
				leftArmBones_LeftSide[2].localEulerAngles = new Vector3(69.50252f, 307.0689f, 359.7339f);
				leftArmBones_LeftSide[3].localEulerAngles = new Vector3(1.184311f, 1.514053f, 317.6838f);
				leftArmBones_LeftSide[4].localEulerAngles = new Vector3(357.6285f, 1.745911f, 350.2048f);
				leftArmBones_LeftSide[5].localEulerAngles = new Vector3(0f, 0f, 278.054f);
				leftArmBones_LeftSide[6].localEulerAngles = new Vector3(0f, 0f, 265.5223f);
				leftArmBones_LeftSide[7].localEulerAngles = new Vector3(357.6285f, 1.745916f, 357.0583f);
			}
		}
		else if (isRightSide)
		{
			leftArmBones[0].localPosition = new Vector3(83.9858f, -144.65f, -6.610744f);
			leftArmBones[0].localEulerAngles = new Vector3(33.15773f, -48.71863f, -51.22461f);
			leftArmBones[1].localPosition = new Vector3(-0.2443673f, 0f, 0f);
			leftArmBones[1].localEulerAngles = new Vector3(286.0799f, 195.5722f, 177.8236f);
			leftArmBones[2].localEulerAngles = new Vector3(0f, 0f, -6.392395f);
			leftArmBones[3].localEulerAngles = new Vector3(3.287932f, 358.3445f, 332.9847f);
			leftArmBones[4].localEulerAngles = new Vector3(348.2944f, 351.0245f, 10.36301f);
		}
	}
	
	public virtual void NeedleIsInside(bool b)
	{
		if (b)
		{
			// Records where the arm was when the needle went in.
			innerCheekCollisionPoint.transform.position = rArm.transform.position;
			float parentAngleZ = rArm.transform.parent.transform.localEulerAngles.z;
			if (currentProcedure == "NAI")
			{
				minArmAngZ = parentAngleZ - 15;
				maxArmAngZ = parentAngleZ + 15;
				minArmAngZ_initial = parentAngleZ - 15;
				maxArmAngZ_initial = parentAngleZ + 15;
			}
			// Unity reports Euler angles as 0 to 360; values above 180 are shifted to a signed
			// form, so 350 becomes -10 and gives limits of -25 to 5. The Z angle is used
			// unshifted, so a parent Z of 180 gives 165 to 195.
			float parentAngleX = rArm_X.transform.parent.transform.localEulerAngles.x;
			float signedAngleX;
			if (parentAngleX <= 180)
			{
				signedAngleX = parentAngleX;
			}
			else
			{
				signedAngleX = parentAngleX - 360;
			}
			if (currentProcedure == "NAI")
			{
				minArmAngX = signedAngleX - 15;
				maxArmAngX = signedAngleX + 15;
				// The int cast truncates toward zero, so a limit of -24.6 becomes -24.
				minArmAngX_initial = (int) (signedAngleX - 15);
				maxArmAngX_initial = (int) (signedAngleX + 15);
			}
			SelectMode(2);
			if (isRightSide)
			{
				// Tweens the tongue weight from 0 to 15 over 0.5 s. iTween invokes the onupdate
				// handler by name, so UpdateTongue for the right side or UpdateTongue2 for the
				// left must keep those names.
				iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 15f, "time", 0.5f, "easetype", "easeInOutQuad", "onupdate", "UpdateTongue"));
			}
			else
			{
				iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 15f, "time", 0.5f, "easetype", "easeInOutQuad", "onupdate", "UpdateTongue2"));
			}
			btnInjetarNewUI.gameObject.SetActive(true);
			btnAspirarNewUI.gameObject.SetActive(true);
		}
		// Withdrawal undoes the entry: it clears the bone-touch and aspiration flags, tweens the
		// tongue back from 15 to 0 and hides the inject and aspirate buttons. The arm limits set
		// on entry are left unchanged.
		if (!b)
		{
			BoneTouch(false);
			aspirou = false;
			if (isRightSide)
			{
				iTween.ValueTo(gameObject, iTween.Hash("from", 15f, "to", 0f, "time", 0.5f, "easetype", "easeInOutQuad", "onupdate", "UpdateTongue"));
			}
			else
			{
				iTween.ValueTo(gameObject, iTween.Hash("from", 15f, "to", 0f, "time", 0.5f, "easetype", "easeInOutQuad", "onupdate", "UpdateTongue2"));
			}
			btnInjetarNewUI.gameObject.SetActive(false);
			btnAspirarNewUI.gameObject.SetActive(false);
		}
		// Assigned last, so while the method runs needleIsInside still holds the previous state.
		needleIsInside = b;
	}
	
	/// <summary>
	/// With true, weight 9 dips from 30 to 28 in 0.3 s, and the oncomplete callback BackToNormal
	/// brings it back to 30. With false, only the flag is cleared.
	/// </summary>
	public virtual void BoneTouch(bool b)
	{
		if (b)
		{
			iTween.ValueTo(gameObject, iTween.Hash("from", 30f, "to", 28f, "time", 0.3f, "easetype", "easeInQuad", "onupdate", "UpdateTongueBoneTouch", "oncomplete", "BackToNormal"));
		}
		tocouOsso = b;
	}
	
	/// <summary>
	/// Runs as the iTween oncomplete of BoneTouch and is found by name, so renaming it silently
	/// stops the return half of the bump.
	/// </summary>
	public virtual void BackToNormal()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 28f, "to", 30f, "time", 0.3f, "easetype", "easeOutQuad", "onupdate", "UpdateTongueBoneTouch"));
	}
	
	/// <summary>
	/// Right-side tongue shape drives blend shapes 4 and 12 together with one tweened weight.
	/// </summary>
	public virtual void UpdateTongue(float v)
	{
		tongue.SetBlendShapeWeight(4, v);
		tongue.SetBlendShapeWeight(12, v);
	}
	
	/// <summary>
	/// Left-side counterpart of UpdateTongue: shape 4 is shared and shape 11 replaces 12.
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
	/// Picks leftFinger on the right side and leftFinger2 on the left. Each axis that fails adds
	/// its own error, so a finger failing both adds 2 to nTotalErrors.
	/// </summary>
	public virtual void CheckDedoReferenciaPosition()
	{
		string logText = "Dedo de ref ";
		string xMessage = string.Empty;
		string yMessage = string.Empty;
		GameObject dedoReferencia = null;
		if (isRightSide)
		{
			dedoReferencia = leftFinger;
		}
		else
		{
			dedoReferencia = leftFinger2;
		}
		// The x test reads localPosition.y. Below 0.45 is an error: 0 to 0.45 records "1" in slot
		// 1 and any negative value records "2". For example, y = 0.2 records "1", and y = -60, the
		// value set in Start, records "2".
		if (dedoReferencia.transform.localPosition.y < 0.45f)
		{
			if (dedoReferencia.transform.localPosition.y >= 0)
			{
				logText += "pouco atras. ";
				xMessage = "um pouco atrás ";
				posxNotOK = true;
				AddError(1, "1");
			}
			else
			{
				logText += "muito atras. ";
				xMessage = "muito atrás ";
				posxNotOK = true;
				AddError(1, "2");
			}
		}
		else
		{
			logText += "pos x OK. ";
		}
		// The y test reads localPosition.z: at most 0.1 passes, above 0.1 up to 0.5 records "1" in
		// slot 2, and above 0.5 records "2".
		if (dedoReferencia.transform.localPosition.z > 0.1f)
		{
			if (dedoReferencia.transform.localPosition.z > 0.5f)
			{
				logText += "muito acima. ";
				yMessage = "muito acima ";
				posyNotOK = true;
				AddError(2, "2");
			}
			else
			{
				logText += "pouco acima. ";
				yMessage = "um pouco acima ";
				posyNotOK = true;
				AddError(2, "1");
			}
		}
		else
		{
			logText += "pos y OK. ";
		}
		// The log is sent only when a GoogleAnalytics instance exists, with "_" and the stored
		// "turma" value appended; an unset key contributes an empty string.
		if (GoogleAnalytics.instance != null)
		{
			GoogleAnalytics.instance.LogScreen((logText + "_") + PlayerPrefs.GetString("turma"));
		}
	}
}
