/*
 * Runs one attempt at a simulated dental anesthetic injection, in either a scored mode or a
 * tutorial mode. NextMission and NextTutorialStep increment currentMission, and PrevMission
 * decrements it. Each new value sets the objective text, shows or hides the buttons, and places
 * the syringe rig, which is built from three nested transforms (the parent of rArm_X, the parent
 * of rArm, and rArm). Public setters such as IsInTarget, IsInVein, BoneTouch and NeedleIsInside
 * record flags. Aspirar and Injetar then read those flags. Injetar uses them to grade the attempt,
 * build feedbackStr and the error codes, show feedback after a delay, and post the result through
 * SendUserPlay. Most animation runs through iTween, whose onupdate and oncomplete callbacks name
 * methods of this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Holds the whole state of one attempt in public fields. Later methods depend on values that
/// earlier steps left behind, such as the saved poses, the angle windows and the grading flags, so
/// the order in which the methods are called matters.
/// </summary>
[System.Serializable]
public class MouthAnimacao : MonoBehaviour {
	
	public MenuCam menu;
	
	/// <summary>
	/// Sent as the appVersion field in every form that this component posts.
	/// </summary>
	public string appVersion = "0.3";
	
	public SpriteText appVersionTxt;
	
	/// <summary>
	/// Makes SelectMode and RestartSyringe take their tutorial branches. FinishTutorialStep(7)
	/// clears it, and after that the scored branches apply.
	/// </summary>
	public bool isTutorial;
	
	/// <summary>
	/// Index 0 serves the right side and index 1 the left side. ShowFeedback moves the camera to
	/// the cube for the chosen side, and SetIsRightSide deactivates the other one.
	/// </summary>
	public GameObject[] cubeAlvos;
	
	public GameObject nextBtn; // seta direita
	public GameObject btnPrev; // seta esquerda
	public GameObject innerCheekCollisionPoint;
	
	/// <summary>
	/// -1 means no step has started yet. NextMission and NextTutorialStep increment it before they
	/// branch, so their first call handles step 0.
	/// </summary>
	public int currentMission = -1;
	
	public GameObject objetivoTxtPanel;
	public SpriteText objetivoTxt;
	
	public RotateCameraAnimacao rotateCamera;
	
	public Camera cam;
	
	// materiais da boca
	public Material[] materials;
	public Material[] materialsGums;
	
	/// <summary>
	/// Index used for materials and materialsGums together. ShowFeedback sets it to 1.
	/// </summary>
	public int currentMaterial;
	
	public int mode = 0;
	
	// objeto da boca
	public SkinnedMeshRenderer mouth;
	
	public SkinnedMeshRenderer mouthBack;
	
	// objeto da lingua
	public SkinnedMeshRenderer tongue;
	
	/// <summary>
	/// CloseMouth tweens this value and lipsOpenValue to 0 through UpdateMouthOpen and UpdateLips.
	/// </summary>
	public float mouthOpenValue;
	
	public float lipsOpenValue;
	
	public float lipRightDownValue;
	public float lipLeftDownValue;
	
	public float alphaValue = 0.804f; // (205/255)
	// posição do maxilar
	public float maxilarPosZ = -0.00195f;
	
	public float tongueValue;
	public float tongueValue2;
	
	public GameObject maxilar;
	
	public float maxilarAngleX;
	
	public Vector3 maxilarAngle;
	public Vector3 maxilarPos;
	
	public float a = 1;
	public float b = 1;
	public float c = 0.01f;
	public float d = 0.01f;

	public Vector3 lastPos = Vector3.zero;
	public Vector3 currentPos = Vector3.zero;
	public bool mouseDown = false;
	public Vector3 lastPosRelativeToCamera;
	public Vector3 currentPosRelativeToCamera;
	/// <summary>
	/// Local y that rArm tweens down to after it is dropped in from y 5. Mission 4 takes it from
	/// the randomized pose, tutorial step 3 uses -10, and PrevMission to step 2 uses 27.38.
	/// </summary>
	public float zValue = -0.5441965f;
	
	public GameObject rArm;
	public GameObject rArm_X;
	public GameObject rArm2;
	public Vector3 angleValue;
	public Vector3 posValue;
	/// <summary>
	/// canClick is set back to true by CanClick, which runs as the oncomplete of the syringe
	/// drop-in tween.
	/// </summary>
	public bool canMove = true;
	public bool canClick = true;
	
	public int currentMode = 0;
	
	public Vector2 posLeftFinger;
	public GameObject leftFinger;
	public GameObject leftFinger2;
	
	/// <summary>
	/// Indexed by the mode id, 0 to 2. SelectMode paints all of them white and then highlights
	/// btnControl[id], so any grey tint applied before a SelectMode call is lost.
	/// </summary>
	public BtnControl[] btnControl;
	/// <summary>
	/// Element 0 is shown on btnControl[1] during mission 4, and element 1 from mission 5 on.
	/// </summary>
	public Texture[] btnControl1Textures;
	
	public GameObject btnAspirar;
	public SpriteText btnAspirarTxt;
	public GameObject btnInjetar;
	public GameObject btnInjetarTxt;
	/// <summary>
	/// -60 is the value that SetMaxSyringeY treats as "no limit reached". Any other value marks
	/// tocouPonta.
	/// </summary>
	public float maxSyringeY = -50;
	
	public GameObject musclesObj;
	
	public bool needleIsInside = false;
	
	public GameObject syringeArm;
	public GameObject syringeLiquid;
	
	/// <summary>
	/// Starts as true, and Injetar sets it to true again. While it is true, SelectMode ignores
	/// every call outside the tutorial and SendUnfinishedPlay posts nothing.
	/// </summary>
	public bool gameOver = true;
	
	public GameObject finger12;
	public GameObject finger22;
	
	/// <summary>
	/// Set through IsInTarget and IsInVein and read by Injetar and Aspirar2. Aspirar2 reads
	/// isInVein at the moment the plunger pull finishes.
	/// </summary>
	public bool isInTarget;
	public bool isInVein;
	
	public GameObject feedbackCorrectIcon;	
	public GameObject feedbackWrongIcon;	
	public GameObject feedbackPanel;
	public SpriteText feedbackText;
	
	public GameObject feedbackWrongPanel;
	
	/// <summary>
	/// Final grade written by Injetar and read by ShowFeedback to choose the icon and the text.
	/// </summary>
	public bool sucess;
	
	public bool isRightSide = true;
	
	public bool isThumb = true;
	
	/// <summary>
	/// leftArmBones needs at least 5 entries and leftArmBones_LeftSide at least 8, because
	/// SetIsThumb writes fixed local poses into those indices.
	/// </summary>
	public Transform[] leftArmBones;
	public Transform[] leftArmBones_LeftSide;
	
	public float translateVel = 10f;
	
	public ParticleEmitter bloodParticle;
	public ParticleSystem bloodParticle2;
	
	/// <summary>
	/// Enabled while mission 4 runs, both when entered forward and when entered back through
	/// PrevMission, and disabled when mission 5 starts.
	/// </summary>
	public bool Mission3ColliderEnter;
	public Collider[] collidersMission3;
	
	public Collider[] cubeDentro;
	
	public GameObject gambiarraObj;
	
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
	
	public GameObject restartSyringeBtn;
	
	public bool missionStarted;
	
	/// <summary>
	/// Pose of the three syringe transforms, stored as the parent of rArm_X, the parent of rArm and
	/// rArm itself. It is captured after mission 4 (or tutorial step 3) places the syringe, so
	/// RestartSyringe can tween back to it.
	/// </summary>
	public Vector3 pos1;
	public Vector3 angle1;
	public Vector3 pos2;
	public Vector3 angle2;
	public Vector3 pos3;
	public Vector3 angle3;
	
	/// <summary>
	/// The same three poses, captured as the user left them when mission 5 starts. RestartSyringe
	/// during mission 5 returns to them instead of the mission 4 start.
	/// </summary>
	public Vector3 pos1_2;
	public Vector3 angle1_2;
	public Vector3 pos2_2;
	public Vector3 angle2_2;
	public Vector3 pos3_2;
	public Vector3 angle3_2;
	
	/// <summary>
	/// Grows by one paragraph for each detected error, and every paragraph ends with two newlines.
	/// ShowFeedback displays it only when the attempt failed.
	/// </summary>
	public string feedbackStr = "";
	
	public SpriteText feedbackTxt;
	
	public bool aspirou = false;
	public bool tocouOsso = false;
	
	/// <summary>
	/// playStart is read here but never assigned in this component. Injetar and SendUnfinishedPlay
	/// subtract it from Time.time to get the duration they post.
	/// </summary>
	public float playStart;
	public float playDuration;
	
	/// <summary>
	/// Values posted as is by SendUserPlay. strSucess stays "inacabado" until Injetar writes "1" or
	/// "0", and teveAspiracao changes to "1" only when blood appears during an aspiration.
	/// </summary>
	public string sideChosen = "";
	public string fingerChosen = "";
	public string teveAspiracao = "0";
	public string strSucess = "inacabado";
	public int nTotalErrors = 0;
	/// <summary>
	/// Error slots 1 to 6 filled by AddError. Slots 1 and 2 hold "1" or "2" to grade how far the
	/// reference finger was off, and slots 3 to 6 hold "1" when that error happened.
	/// </summary>
	public string strE1 = "";
	public string strE2 = "";
	public string strE3 = "";
	public string strE4 = "";
	public string strE5 = "";
	public string strE6 = "";
	
	public GameObject seringaCorpoCollider;
	
	/// <summary>
	/// Follows SetMaxSyringeY. While it is true, mode 1 disables the rArm collider.
	/// </summary>
	public bool tocouPonta = false;
	
	public bool estaAspirando;
	
	/// <summary>
	/// Moved in a loop by OpenMouthHelp and MoveCursorHelp until mission 2 cancels both Invokes.
	/// </summary>
	public GameObject cursorHelp;
	public Texture[] cursorHelpTextures;
	
	Vector3 camMouseDown = Vector3.zero;
	
	/// <summary>
	/// The needle tip is turned to local yaw 90 for the right side and -90 for the left. ponto1's
	/// world position is where mission 4 places the syringe.
	/// </summary>
	public GameObject pontaAgulha;
	public GameObject ponto1;
	public GameObject ponto2;
	
	public GameObject tutorialPanel;
	public SpriteText tutorialPanelTxt;
	
	public float lastWheel;
	public float currentWheel;
	public float mouseDownPosTutorial;
	public float mouseWheelTutorial;
	public float valueTutorial;
	
	/// <summary>
	/// Keeps RestartSyringe from finishing tutorial step 7 more than once. NextTutorialStep clears
	/// it.
	/// </summary>
	public bool invokedNextStep;
	
	public bool canOpenMouthTutorial = true;
	
	public Texture objetivoTextureTutorial;
	
	/// <summary>
	/// Posted as the dist field, with two decimals.
	/// </summary>
	public float distTarget;
	
	/// <summary>
	/// When true, mission 1 shows the transparency slider.
	/// </summary>
	public bool isStudy;
	
	public bool isChangingTransparency;
	
	/// <summary>
	/// Resetting currentMission here means the first NextMission or NextTutorialStep after load
	/// always starts at step 0.
	/// </summary>
	void Start () 
	{
		currentMission = -1;
		
		// força o dedo de referencia a ficar 1 pouco atras do 2o molar
		leftFinger2.transform.localPosition = new Vector3(leftFinger2.transform.localPosition.x, -60, leftFinger2.transform.localPosition.z);
		leftFinger.transform.localPosition = new Vector3(leftFinger.transform.localPosition.x, -60, leftFinger.transform.localPosition.z);
	
		mouth.SetBlendShapeWeight(46, 0);
	}
	
	/// <summary>
	/// Every call adds one to nTotalErrors, even when n is outside 1 to 6 and nothing is stored.
	/// Calling the same slot again overwrites its code but still counts. For example, leaving
	/// mission 3 back to 2 and entering it again grades the finger twice and adds up to 2 more
	/// errors.
	/// </summary>
	public void AddError(int n, string s)
	{
		nTotalErrors++;
		switch(n)
		{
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
	/// Only deactivates a target cube and never reactivates one. Choosing the right side hides
	/// cubeAlvos[1], choosing the left side hides cubeAlvos[0], and calling it for both sides hides
	/// both.
	/// </summary>
	public void SetIsRightSide(bool b)
	{
		isRightSide = b;
		
		if(!isRightSide)
		{
			pontaAgulha.transform.localEulerAngles = new Vector3(pontaAgulha.transform.localEulerAngles.x, -90, pontaAgulha.transform.localEulerAngles.z);
			cubeAlvos[0].SetActive(false);
		}
		else
		{
			pontaAgulha.transform.localEulerAngles = new Vector3(pontaAgulha.transform.localEulerAngles.x, 90, pontaAgulha.transform.localEulerAngles.z);
			cubeAlvos[1].SetActive(false);
		}
	}
	
	/// <summary>
	/// Poses the hand for only two combinations: thumb on the left side, using
	/// leftArmBones_LeftSide, and finger on the right side, using leftArmBones. The other two
	/// combinations only store isThumb, which makes the call order relative to SetIsRightSide
	/// significant.
	/// </summary>
	public void SetIsThumb(bool b)
	{
		isThumb = b;
		
		if(b)
		{
			// thumb
			if(!isRightSide)
			{
				leftArmBones_LeftSide[0].localPosition = new Vector3(-5.715646f, -2.907846f, 1.068647f);
				leftArmBones_LeftSide[0].localEulerAngles = new Vector3(-61.40207f, 22.30939f, -9.205566f);
				
				leftArmBones_LeftSide[1].localPosition = new Vector3(-6.077881f, -138.6923f, 55.49154f);
				leftArmBones_LeftSide[1].localEulerAngles = new Vector3(49.99352f, -170.2913f, -86.83322f);
				
				leftArmBones_LeftSide[2].localEulerAngles = new Vector3(69.50252f, 307.0689f, 359.7339f);
				
				leftArmBones_LeftSide[3].localEulerAngles = new Vector3(1.184311f, 1.514053f, 317.6838f);
			
				leftArmBones_LeftSide[4].localEulerAngles = new Vector3(357.6285f, 1.745911f, 350.2048f);
				
				leftArmBones_LeftSide[5].localEulerAngles = new Vector3(0, 0, 278.054f);
				
				leftArmBones_LeftSide[6].localEulerAngles = new Vector3(0, 0, 265.5223f);
				
				leftArmBones_LeftSide[7].localEulerAngles = new Vector3(0, 0, 276.4069f);
			}
		}
		else
		{
			// finger
			if(isRightSide)
			{
				leftArmBones[0].localPosition = new Vector3(83.9858f, -144.65f, -6.610744f);
				leftArmBones[0].localEulerAngles = new Vector3(33.15773f, -48.71863f, -51.22461f);
				
				leftArmBones[1].localPosition = new Vector3(-0.2443673f, 0f, 0f);
				leftArmBones[1].localEulerAngles = new Vector3(286.0799f, 195.5722f, 177.8236f);
				
				leftArmBones[2].localEulerAngles = new Vector3(0f, 0f, -6.392395f);
				
				leftArmBones[3].localEulerAngles = new Vector3(3.485428f, -1.267334f, -26.99231f);
			
				leftArmBones[4].localEulerAngles = new Vector3(-11.93884f, -7.654968f, 2.172714f);
			}
		}
	}
	
	/// <summary>
	/// Entering the tissue freezes angle windows around the syringe's current orientation, switches
	/// to mode 2 and shows the aspirate and inject buttons. Leaving it clears the bone touch and
	/// the aspiration, so a new entry has to aspirate again before injecting.
	/// </summary>
	public void NeedleIsInside(bool b)
	{
		if(b)
		{
			// Marks the point where the needle entered the cheek, taken as rArm's world position
			// at this moment.
			innerCheekCollisionPoint.transform.position = rArm.transform.position;
			
			// The Z window spans 15 degrees either side of the parent's current local Z. For
			// example, 190 gives limits of 175 to 205, and the initial window gets the same
			// values.
			float parentLocalAngleZ = rArm.transform.parent.transform.localEulerAngles.z;
			
			minArmAngZ = parentLocalAngleZ-15;
			maxArmAngZ = parentLocalAngleZ+15;
			
			minArmAngZ_initial = parentLocalAngleZ-15;
			maxArmAngZ_initial = parentLocalAngleZ+15;
			
			// Euler angles come in the range 0 to 360, so values above 180 are turned into
			// negatives before the ±15 window is built. For example, 350 becomes -10, which gives
			// limits of -25 to 5.
			float parentLocalAngleX = rArm_X.transform.parent.transform.localEulerAngles.x;
			
			float signedAngleX;
			if (parentLocalAngleX <= 180) signedAngleX = parentLocalAngleX; else signedAngleX = parentLocalAngleX - 360;
			
			minArmAngX = signedAngleX - 15;
			maxArmAngX = signedAngleX + 15;
			
			// The initial X limits are ints, so the cast truncates toward zero. For example, a
			// signed angle of -10.7 stores -25 as the minimum and 4 as the maximum.
			minArmAngX_initial = (int)(signedAngleX - 15);
			maxArmAngX_initial = (int)(signedAngleX + 15);
			
			// SelectMode repaints every control button, so btnControl[1] is set back to white
			// after this call, not before it.
			SelectMode(2);
			
			if(isRightSide)
			{
				iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 15.0f, "time", 0.5f, "easetype", "easeInOutQuad", "onupdate", "UpdateTongue"));
			}
			else
			{
				iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 15.0f, "time", 0.5f, "easetype", "easeInOutQuad", "onupdate", "UpdateTongue2"));
			}
			
			// With the needle inside, button 1 is shown active at full white.
			btnControl[1].renderer.material.color = new Color(1, 1, 1, 1);
			
			btnInjetar.renderer.enabled = true;
			btnInjetar.collider.enabled = true;
			btnInjetarTxt.renderer.enabled = true;
			
			btnAspirar.renderer.enabled = true;
			btnAspirar.collider.enabled = true;
			btnAspirarTxt.renderer.enabled = true;
		}
		else
		{
			// BoneTouch(false) only clears tocouOsso. The tongue tween here runs back from 15 to 0
			// on the same side-specific blend shapes that the entry tween used.
			BoneTouch(false);
			aspirou = false;
			
			if(isRightSide)
			{
				iTween.ValueTo(gameObject, iTween.Hash("from", 15.0f, "to", 0.0f, "time", 0.5f, "easetype", "easeInOutQuad", "onupdate", "UpdateTongue"));
			}
			else
			{
				iTween.ValueTo(gameObject, iTween.Hash("from", 15.0f, "to", 0.0f, "time", 0.5f, "easetype", "easeInOutQuad", "onupdate", "UpdateTongue2"));
			}
			
			// Control 0
			btnControl[0].renderer.material.color = new Color(1, 1, 1, 1);
			
			// Control 1
			btnControl[1].renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			
			// Btn Injetar
			btnInjetar.renderer.enabled = false;
			btnInjetar.collider.enabled = false;
			btnInjetarTxt.renderer.enabled = false;
			
			btnAspirar.renderer.enabled = false;
			btnAspirar.collider.enabled = false;
			btnAspirarTxt.renderer.enabled = false;
			
		}
		// Assigned last, so the SelectMode(2) call in the entry branch still sees the previous
		// value.
		needleIsInside = b;
	}
	
	/// <summary>
	/// A touch plays a short twitch on tongue blend shape 9: 30 to 28 over 0.3 s, then BackToNormal
	/// returns it to 30 over another 0.3 s. Passing false only clears the flag.
	/// </summary>
	public void BoneTouch(bool b)
	{
		if(b)
		{
			iTween.ValueTo(gameObject, iTween.Hash("from", 30.0f, "to", 28.0f, "time", 0.3f, "easetype", "easeInQuad", "onupdate", "UpdateTongueBoneTouch", "oncomplete", "BackToNormal"));
		}
		tocouOsso = b;
	}
	
	public void BackToNormal ()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 28.0f, "to", 30.0f, "time", 0.3f, "easetype", "easeOutQuad", "onupdate", "UpdateTongueBoneTouch"));
	}
	
	/// <summary>
	/// iTween onupdate callback. Blend shape 4 is shared by both sides, and the right side adds
	/// shape 12 while UpdateTongue2 for the left side adds shape 11.
	/// </summary>
	public void UpdateTongue(float v)
	{
		tongue.SetBlendShapeWeight(4, v);
		tongue.SetBlendShapeWeight(12, v);
	}
	
	public void UpdateTongue2(float v)
	{
		tongue.SetBlendShapeWeight(4, v);
		tongue.SetBlendShapeWeight(11, v);
	}
	
	public void UpdateTongueBoneTouch(float v)
	{
		tongue.SetBlendShapeWeight(9, v);
	}

	/// <summary>
	/// Grades the reference finger for the chosen side (leftFinger on the right side, leftFinger2
	/// on the left) against fixed thresholds. It appends one combined feedback sentence and records
	/// error slots 1 and 2. The log labels call the local y check "pos x" and the z check "pos y".
	/// </summary>
	public void CheckDedoReferenciaPosition()
	{
		string logText = "Dedo de ref ";
		
		string xMessage = string.Empty;
		string yMessage = string.Empty;
			
		GameObject dedoReferencia = null;
		
		// The right side grades leftFinger and the left side grades leftFinger2, the same objects
		// that Start pushed to local y -60.
		if(isRightSide) dedoReferencia = leftFinger; else dedoReferencia = leftFinger2;
		
		bool posxNotOK = false;
		bool posyNotOK = false;
		
		// Local y of at least 0.45 passes, 0 up to 0.45 counts as slightly behind (code "1"), and
		// anything below 0 counts as far behind (code "2"). A finger never moved from Start's -60
		// always grades as far behind.
		if(dedoReferencia.transform.localPosition.y >= 0.45f)
        {
            logText = logText + "pos x OK. ";
        }
        else
        {
            if(dedoReferencia.transform.localPosition.y >= 0)
            {
                logText = logText + "pouco atras. ";
                xMessage = "um pouco atrás ";
	            posxNotOK = true;
	            AddError(1, "1");
            }
            else
            {
                logText = logText + "muito atras. ";
                xMessage = "muito atrás ";
	            posxNotOK = true;
	            AddError(1, "2");
            }
        }
		
		// Local z of at most 0.1 passes, up to 0.5 counts as slightly above (code "1"), and more
		// counts as far above (code "2"). For example, y 0.2 and z 0.7 record "1" in slot 1 and
		// "2" in slot 2.
		if(dedoReferencia.transform.localPosition.z <= 0.1f)
        {
            logText = logText + "pos y OK. ";
        }
        else
        {
            if(dedoReferencia.transform.localPosition.z <= 0.5f)
            {
                logText = logText + "pouco acima. ";
                yMessage = "um pouco acima ";
	            posyNotOK = true;
	            AddError(2, "1");
            }
            else
            {
                logText = logText + "muito acima. ";
                yMessage = "muito acima ";
	            posyNotOK = true;
	            AddError(2, "2");
            }
        }
		
        // The messages end with a space, so they join directly into one sentence. When both checks
        // pass, nothing is appended.
        if(posxNotOK && posyNotOK)
        {
            feedbackStr += "- O dedo de referência está "+xMessage+"e "+yMessage+"do que deveria estar\n\n";
        }
        else if(!posxNotOK && posyNotOK)
        {
            feedbackStr += "- O dedo de referência está "+yMessage+"do que deveria estar\n\n";
        }
        else if(posxNotOK && !posyNotOK)
        {
            feedbackStr += "- O dedo de referência está "+xMessage+"do que deveria estar\n\n";
        }
        // The log goes to GoogleAnalytics only when its instance exists, and the "turma"
        // PlayerPrefs string is appended as a suffix.
        if(GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen(logText+"_"+PlayerPrefs.GetString("turma"));
	}
	
	/// <summary>
	/// Steps back one mission and rebuilds the UI for missions 2, 3 and 4. Any other resulting
	/// value only changes the counter. Going back from 5 to 4 reuses case 4, which does not rerun
	/// the random placement of the syringe.
	/// </summary>
	public void PrevMission()
	{		
		
		currentMission--;
		
		switch(currentMission)
		{
		  // Lifts the syringe away to local y 27.38 and hides every syringe control, so only the
		  // reference finger step stays active.
		  case 2:
		  	iTween.MoveTo(rArm.gameObject, iTween.Hash("y", 27.38002f, "time", 0.5f, "islocal", true, "oncompletetarget", gameObject));
			zValue = 27.38002f;
			
			if(SystemInfo.deviceType == DeviceType.Desktop)
			  	objetivoTxt.text = "Posicione o dedo de referência e clique na seta direita para continuar";
			else
				objetivoTxt.text = "Posicione o dedo de referência e toque na seta direita para continuar";
		
		  	objetivoTxt.SetColor(objetivoTxt.color);
		  	
		  	nextBtn.collider.enabled = true;
			nextBtn.renderer.enabled = true;
			
			btnPrev.collider.enabled = false;
			btnPrev.renderer.enabled = false;
		  	
		  	for(int i=0; i<btnControl.Length; i++)
		  	{
		  		btnControl[i].gameObject.renderer.enabled = false;
		  		btnControl[i].gameObject.collider.enabled = false;
		  	}
		  	
		  	restartSyringeBtn.renderer.enabled = false;
		  	restartSyringeBtn.collider.enabled = false;
			
			ponto1.SetActive(false);
			
		    break;
		  // The next arrow stays hidden until a puncture point is chosen.
		  case 3:
		  	
			if(SystemInfo.deviceType == DeviceType.Desktop)
			  	objetivoTxt.text = "Clique no ponto de punção e depois na seta direita para continuar";
			else
				objetivoTxt.text = "Toque no ponto de punção e depois na seta direita para continuar";
		
			objetivoTxt.SetColor(objetivoTxt.color);
		  	
		  	nextBtn.collider.enabled = false;
			nextBtn.renderer.enabled = false;

			btnPrev.collider.enabled = true;
			btnPrev.renderer.enabled = true;
			
			ponto1.SetActive(false);
			
		  	for(int i=0; i<btnControl.Length; i++)
		  	{
		  		btnControl[i].gameObject.renderer.enabled = false;
		  		btnControl[i].gameObject.collider.enabled = false;
		  	}
		  	
		  	restartSyringeBtn.renderer.enabled = false;
		  	restartSyringeBtn.collider.enabled = false;
			
		    iTween.MoveTo(rArm.gameObject, iTween.Hash("y", 20f, "time", 0.5f, "islocal", true, "oncompletetarget", gameObject));
		    break;
			
		  // Restores the default angle windows that NeedleIsInside narrowed. It also resets the Y
		  // limit to -60, which clears tocouPonta, and then selects mode 1.
		  case 4:
		  	btnControl[1].renderer.material.mainTexture = btnControl1Textures[0];
		  	
		  	ponto1.SetActive(false);
		  	
		  	minArmAngZ_initial = 165f;
		  	maxArmAngZ_initial = 215f;
		  	minArmAngX_initial = -70;
		  	maxArmAngX_initial = 70;
				
		  	for(int i=0; i<collidersMission3.Length; i++) collidersMission3[i].enabled = true;
		  	
		  	SetMaxSyringeY(-60);
		  	
		  	for(int i=0; i<btnControl.Length; i++)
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
			
			if(SystemInfo.deviceType == DeviceType.Desktop)
			  	objetivoTxt.text = "Encontre o ângulo correto, faça os ajustes finais e clique na seta para continuar";
			else
				objetivoTxt.text = "Encontre o ângulo correto, faça os ajustes finais e toque na seta para continuar";
		
			objetivoTxt.SetColor(objetivoTxt.color);
			
			SelectMode(1);
			
		    break;
		}
	}
	
	/// <summary>
	/// Together with MoveCursorHelp, this forms a loop of about 5 s. The cursor reappears at local
	/// (0, 0, -1.71), waits 1 s, waits another 1 s as the tween delay, slides to y -2 over 2 s, and
	/// then starts again.
	/// </summary>
	public void OpenMouthHelp()
	{
		cursorHelp.SetActive(true);
		cursorHelp.transform.localPosition = new Vector3(0, 0, -1.71f);
		
		Invoke("MoveCursorHelp", 1f);
	}
	
	public void MoveCursorHelp()
	{
		iTween.MoveTo(cursorHelp, iTween.Hash("y", -2, "time", 2f, "delay", 1f, "easetype", "easeInOutQuad", "islocal", true));
		
		// Restarts the loop 4 s after the slide is scheduled. Only the CancelInvoke calls in
		// mission 2 end it.
		Invoke("OpenMouthHelp", 4f);
	}
	
	/// <summary>
	/// Advances one mission and sets up missions 1 to 5. Other values only increment the counter.
	/// Mission 3 grades the finger where it was left, mission 4 places the syringe at ponto1 with a
	/// random tilt, and mission 5 saves the adjusted pose and moves into the injection phase.
	/// </summary>
	public void NextMission()
	{
		currentMission++;
		if(currentMission == 1)
		{
			// transparencySlider is shown only when isStudy is set. The help cursor starts 3 s
			// after mission 1 opens.
			if(isStudy) transparencySlider.gameObject.SetActive(true);
			Invoke("OpenMouthHelp", 3f);
			
			objetivoTxtPanel.renderer.enabled = true;
			objetivoTxt.text = "Abra totalmente a boca da paciente";
		
			objetivoTxt.SetColor(objetivoTxt.color);
		}
		else if(currentMission == 2)
		{
			// Both Invokes are cancelled and the running tween is stopped, otherwise the help loop
			// would keep bringing the cursor back.
			CancelInvoke("MoveCursorHelp");
			CancelInvoke("OpenMouthHelp");
			if(cursorHelp.active) {iTween.Stop(cursorHelp); cursorHelp.SetActive(false);}
			
			if(SystemInfo.deviceType == DeviceType.Desktop)
				objetivoTxt.text = "Posicione o dedo de referência e clique na seta direita para continuar";
			else
				objetivoTxt.text = "Posicione o dedo de referência e toque na seta direita para continuar";
		
		  	objetivoTxt.SetColor(objetivoTxt.color);
			
			nextBtn.collider.enabled = true;
			nextBtn.renderer.enabled = true;
			
			btnPrev.collider.enabled = false;
			btnPrev.renderer.enabled = false;
		}
		else if(currentMission == 3)
		{
			btnPrev.collider.enabled = true;
			btnPrev.renderer.enabled = true;
			
			// The finger is graded as it stands when the user leaves mission 2, so each pass
			// through this branch grades it again.
			CheckDedoReferenciaPosition();
			
			// The next arrow stays hidden until the puncture point is chosen.
			nextBtn.collider.enabled = false;
			nextBtn.renderer.enabled = false;
			
			if(SystemInfo.deviceType == DeviceType.Desktop)
			  	objetivoTxt.text = "Clique no ponto de punção e depois na seta direita para continuar";
			else
				objetivoTxt.text = "Toque no ponto de punção e depois na seta direita para continuar";
			
			objetivoTxt.SetColor(objetivoTxt.color);
		}
		else if(currentMission == 4)
		{
			// Mode 1 comes first. The three transforms are then snapped to a fixed base pose
			// before rArm is moved onto ponto1.
			SelectMode(1);
			
			ponto1.SetActive(false);
			ponto2.SetActive(false);
			
			restartSyringeBtn.renderer.enabled = true;
			restartSyringeBtn.collider.enabled = true;
			
			SetMaxSyringeY(-60);
			
			for(int i=0; i<btnControl.Length; i++)
			{
				btnControl[i].gameObject.renderer.enabled = true;
				btnControl[i].gameObject.collider.enabled = true;
			}
			
			// Fixed base pose. The random rotations below start from this pose each time mission 4
			// begins.
			pos1 = new Vector3(0, 0, 0);
			angle1	= new Vector3(0, 180, 180);
			pos2 = new Vector3(0, 0, 0);
			angle2 = new Vector3(0, 0, 180);
			pos3 = new Vector3(-1.080123f, -5f, 0.8832819f);
			angle3 = new Vector3(0, 180, 0);
			
			rArm_X.transform.parent.gameObject.transform.localEulerAngles = angle1;
			rArm_X.transform.parent.gameObject.transform.localPosition = pos1;
			
			rArm.transform.parent.gameObject.transform.localEulerAngles = angle2;
			rArm.transform.parent.gameObject.transform.localPosition = pos2;
			
			rArm.gameObject.transform.localEulerAngles = angle3;
			rArm.gameObject.transform.localPosition = pos3;
			
			// Moving rArm in world space changes its local position, which is read back into pos3
			// and zValue below.
			rArm.transform.position = ponto1.transform.position+new Vector3(0, 0, 0);
			
			// The integer overload of Random.Range excludes its maximum, so a low point (world y
			// of -3 or less) tilts 10 to 14 degrees around the parent's forward axis, and any
			// other point tilts -1 to 14.
			if(ponto1.transform.position.y <= -3)
			{
				rArm.transform.parent.transform.RotateAround(rArm.transform.position, rArm.transform.parent.transform.forward,
				    Random.Range(10, 15)
				    );
			}
			else
			{
				rArm.transform.parent.transform.RotateAround(rArm.transform.position, rArm.transform.parent.transform.forward,
				    Random.Range(-1, 15)
				    );
			}
			
			// Yaw around the world down axis is mirrored by side. On the right side it is 20 to 49
			// degrees when ponto1.x is at least 3, otherwise 0 to 19. On the left side it is -50
			// to -21 when ponto1.x is at most -3, otherwise -20 to -1.
			if(isRightSide)
			{
				if(ponto1.transform.position.x >= 3)
				{
				    rArm_X.transform.parent.transform.RotateAround(rArm.transform.position, Vector3.down,
				    Random.Range(20, 50)
				    );
				}
				else
				{
				    rArm_X.transform.parent.transform.RotateAround(rArm.transform.position, Vector3.down,
				    Random.Range(0, 20)
				    );
				}
			
			}
			else
			{
				if(ponto1.transform.position.x <= -3)
				{
				    rArm_X.transform.parent.transform.RotateAround(rArm.transform.position, Vector3.down,
				    Random.Range(-50, -20)
				    );
				}
				else
				{
				    rArm_X.transform.parent.transform.RotateAround(rArm.transform.position, Vector3.down,
				    Random.Range(-20, 0)
				    );
				}
			}
			
			// The randomized start pose is saved here so RestartSyringe can return to it during
			// mission 4.
			pos1 = rArm_X.transform.parent.gameObject.transform.localPosition;
			angle1	= rArm_X.transform.parent.gameObject.transform.localEulerAngles;
			pos2 = rArm.transform.parent.gameObject.transform.localPosition;
			angle2 = rArm.transform.parent.gameObject.transform.localEulerAngles;
			pos3 = rArm.gameObject.transform.localPosition;
			angle3 = rArm.gameObject.transform.localEulerAngles;
			
			// The final local y is kept as the landing target before the syringe is lifted to y 5.
			// It then drops back, and CanClick runs when the drop completes.
			zValue = rArm.transform.localPosition.y;
			
			rArm.transform.localPosition = new Vector3(rArm.transform.localPosition.x, 5, rArm.transform.localPosition.z);
			iTween.MoveTo(rArm.gameObject, iTween.Hash("y", zValue, "time", 0.5f, "islocal", true, "oncompletetarget", gameObject, "oncomplete", "CanClick"));
			
			if(SystemInfo.deviceType == DeviceType.Desktop)
			  	objetivoTxt.text = "Encontre o ângulo correto, faça os ajustes finais e clique na seta para continuar";
			else
				objetivoTxt.text = "Encontre o ângulo correto, faça os ajustes finais e toque na seta para continuar";
		
			objetivoTxt.SetColor(objetivoTxt.color);
			
			btnControl[1].renderer.material.mainTexture = btnControl1Textures[0];
		}
		else if(currentMission == 5)
		{
			// Saves the pose as adjusted in mission 4. RestartSyringe during mission 5 tweens back
			// to these values.
			pos1_2 = rArm_X.transform.parent.gameObject.transform.localPosition;
			angle1_2	= rArm_X.transform.parent.gameObject.transform.localEulerAngles;
			pos2_2 = rArm.transform.parent.gameObject.transform.localPosition;
			angle2_2 = rArm.transform.parent.gameObject.transform.localEulerAngles;
			pos3_2 = rArm.gameObject.transform.localPosition;
			angle3_2 = rArm.gameObject.transform.localEulerAngles;
			
			// The colliders are disabled and the Y limit is reset to -60, which clears tocouPonta
			// before injecting starts.
			for(int i=0; i<collidersMission3.Length; i++) collidersMission3[i].enabled = false;
		  	
			SetMaxSyringeY(-60);
			
			SelectMode(2);
			
			// Button 0 is hidden, and SelectMode refuses mode 0 during mission 5. Button 1 is
			// greyed after SelectMode(2), so the repaint does not undo the grey.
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
	
	public void Stop()
	{
		canMove = false;
	}
	
	public void CanClick()
	{
		canClick = true;
	}
	
	/// <summary>
	/// Any value other than exactly -60 marks tocouPonta. For example, -45 sets it to true, while
	/// the -60 calls from the mission setups reset it. The comparison uses exact float equality.
	/// </summary>
	public void SetMaxSyringeY(float y)
	{
		if(y != -60) tocouPonta = true;
		else tocouPonta = false;
		
		maxSyringeY = y;
	}
	
	/// <summary>
	/// Advances only from mission 2, so a late or repeated call at another mission does nothing.
	/// </summary>
	public void FinishedReferenceFingerPosition()
	{
		if(currentMission == 2) NextMission();
	}
	
	/// <summary>
	/// Advances on every call, whatever the current mission is.
	/// </summary>
	public void FinishedSyringePosition()
	{
		NextMission();
	}
	
	// syringe limits
	
	public void SetMaxArmPosY(float v)
	{
		// Each setter in this group only stores its value, with no clamping and no check that the
		// minimum stays below the maximum.
		maxArmPosY = v;
	}
	public void SetMinArmPosY(float v)
	{
		minArmPosY = v;
	}
	public void SetMaxArmPosX(float v)
	{
		maxArmPosX = v;
	}
	public void SetMinArmPosX(float v)
	{
		minArmPosX = v;
	}
	
	public void SetMaxArmAngZ(float v)
	{
		maxArmAngZ = v;
	}
	public void SetMinArmAngZ(float v)
	{
		minArmAngZ = v;
	}
	
	public void SetMaxArmAngX(float v)
	{
		maxArmAngX = v;
	}
	public void SetMinArmAngX(float v)
	{
		minArmAngX = v;
	}
	
	public void SetMaxArmX_Pos(Vector3 v)
	{
		maxArmX_Pos = v;
	}
	public void SetMinArmX_Pos(Vector3 v)
	{
		minArmX_Pos = v;
	}
	
	public void SetMaxArmX_PosZ(float v)
	{
		maxArmX_PosZ = v;
	}
	public void SetMinArmX_PosZ(float v)
	{
		minArmX_PosZ = v;
	}
	
	// RESTART SETTINGS ==============================
	
	public Vector3 currentParentPos = Vector3.zero;
		
	/// <summary>
	/// RestartSyringe sets both of these back to true.
	/// </summary>
	public bool canMoveX = true;
	public bool canMoveY = true;
	
	/// <summary>
	/// The initial windows start at the defaults, are narrowed to ±15 by NeedleIsInside, and are
	/// restored to 165 to 215 and -70 to 70 by PrevMission into mission 4.
	/// </summary>
	public float minArmAngZ_initial = 165f;
	public float maxArmAngZ_initial = 215f;
	public int minArmAngX_initial = -70;
	public int maxArmAngX_initial = 70;
	
	/// <summary>
	/// The ±1000 values leave positions effectively unbounded until the setters above are called.
	/// </summary>
	public float minArmPosY = -1000f;
	public float maxArmPosY = 1000f;
	public float minArmPosX = -1000f;
	public float maxArmPosX = 1000f;
	
	public Vector3 minArmX_Pos = new Vector3(-100, -100, -100);
	public Vector3 maxArmX_Pos = new Vector3(100, 100, 100);
	public float minArmX_PosZ = -1000f;
	public float maxArmX_PosZ = 1000f;
	
	/// <summary>
	/// Active angle window. NeedleIsInside overwrites it around the current orientation.
	/// </summary>
	public float minArmAngZ = 145f;
	public float maxArmAngZ = 200f;
	public float minArmAngX = -70f;
	public float maxArmAngX = 70f;
	
	public bool PosYLastTouchCima = false;
	public bool PosXLastTouchDir = false;
	
	/// <summary>
	/// Holds the most recent blood clone. StopBlood pauses only this one, and Injetar deactivates
	/// every object tagged BloodParticle.
	/// </summary>
	public ParticleSystem currentBloodParticle;
	
	public Slider transparencySlider;
	
	/// <summary>
	/// Tweens the three syringe transforms back over 0.5 s to a pose that depends on the mode and
	/// the mission. Outside the tutorial, it only moves the syringe in missions 4 and 5. In every
	/// case it restores canMoveX and canMoveY.
	/// </summary>
	public void RestartSyringe()
	{
		canMoveX = true;
		canMoveY = true;
		
		float t = 0.5f;
		
		// From tutorial step 3 on, the syringe returns to the fixed base pose. pos3.y is -10 here,
		// matching the zValue of -10 that tutorial step 3 uses.
		if(isTutorial)
		{
			if(currentMission >= 3)
			{
			   	pos1 = new Vector3(0, 0, 0);
				angle1	= new Vector3(0, 180, 180);
				pos2 = new Vector3(0, 0, 0);
				angle2 = new Vector3(0, 0, 180);
				pos3 = new Vector3(-1.080123f, -10f, 0.8832819f);
				angle3 = new Vector3(0, 180, 0);
				
			   	iTween.MoveTo(rArm_X.transform.parent.gameObject, iTween.Hash("position", pos1, "time", t, "islocal", true));
				iTween.RotateTo(rArm_X.transform.parent.gameObject, iTween.Hash("rotation", angle1, "time", t, "islocal", true));
				
				iTween.MoveTo(rArm.transform.parent.gameObject, iTween.Hash("position", pos2, "time", t, "islocal", true));
				iTween.RotateTo(rArm.transform.parent.gameObject, iTween.Hash("rotation", angle2, "time", t, "islocal", true));
				
				iTween.MoveTo(rArm.gameObject, iTween.Hash("position", pos3, "time", t, "islocal", true));
				iTween.RotateTo(rArm.gameObject, iTween.Hash("rotation", angle3, "time", t, "islocal", true));
			}
			
			// The first reset during tutorial step 6 finishes the tutorial. invokedNextStep blocks
			// repeated resets until NextTutorialStep clears it.
			if(currentMission == 6 && !invokedNextStep)
			{
				invokedNextStep = true;
				FinishTutorialStep(7);
			}
		}
		else
		{
			
			// In mission 4, the syringe returns to the random start pose saved when the mission
			// began.
			if(currentMission == 4)
			{
				iTween.MoveTo(rArm_X.transform.parent.gameObject, iTween.Hash("position", pos1, "time", t, "islocal", true));
				iTween.RotateTo(rArm_X.transform.parent.gameObject, iTween.Hash("rotation", angle1, "time", t, "islocal", true));
				
				iTween.MoveTo(rArm.transform.parent.gameObject, iTween.Hash("position", pos2, "time", t, "islocal", true));
				iTween.RotateTo(rArm.transform.parent.gameObject, iTween.Hash("rotation", angle2, "time", t, "islocal", true));
				
				iTween.MoveTo(rArm.gameObject, iTween.Hash("position", pos3, "time", t, "islocal", true));
				iTween.RotateTo(rArm.gameObject, iTween.Hash("rotation", angle3, "time", t, "islocal", true));
			}
			else if(currentMission == 5)
			{
				// In mission 5, mode 2 is reselected and the syringe returns to the pose saved
				// when mission 5 began.
				SelectMode(2);
				
				iTween.MoveTo(rArm_X.transform.parent.gameObject, iTween.Hash("position", pos1_2, "time", t, "islocal", true));
				iTween.RotateTo(rArm_X.transform.parent.gameObject, iTween.Hash("rotation", angle1_2, "time", t, "islocal", true));
				
				iTween.MoveTo(rArm.transform.parent.gameObject, iTween.Hash("position", pos2_2, "time", t, "islocal", true));
				iTween.RotateTo(rArm.transform.parent.gameObject, iTween.Hash("rotation", angle2_2, "time", t, "islocal", true));
				
				iTween.MoveTo(rArm.gameObject, iTween.Hash("position", pos3_2, "time", t, "islocal", true));
				iTween.RotateTo(rArm.gameObject, iTween.Hash("rotation", angle3_2, "time", t, "islocal", true));
			}
		}
	}

	/// <summary>
	/// Steps 1 to 3 show a congratulation panel. Steps 4 to 6 advance straight to the next tutorial
	/// step. Step 7 ends the tutorial and shows the closing panel 1 s later.
	/// </summary>
	public void FinishTutorialStep(int step)
	{
		if(step == 1)
		{
			if(SystemInfo.deviceType == DeviceType.Desktop)
				tutorialPanelTxt.text = "Muito bem. Lembre-se que pode mudar o ângulo de visão a qualquer momento com o botão direito do mouse.\n\nVamos aprender agora como mudar o zoom.";
			else
				tutorialPanelTxt.text = "Muito bem. Lembre-se que pode mudar o ângulo de visão a qualquer momento arrastando 2 dedos.\n\nVamos aprender agora como mudar o zoom.";
		}
		else if(step == 2)
		{
			if(SystemInfo.deviceType == DeviceType.Desktop)
				tutorialPanelTxt.text = "Muito bem. Lembre-se que pode mudar o zoom a qualquer momento com a roda do mouse.\n\nVamos aprender agora como abrir a boca da paciente.";
			else
				tutorialPanelTxt.text = "Muito bem. Lembre-se que pode mudar o zoom a qualquer momento afastando 2 dedos.\n\nVamos aprender agora como abrir a boca da paciente.";
		}
		else if(step == 3)
		{
			tutorialPanelTxt.text = "Muito bem.\n\nVamos aprender agora a controlar a seringa.";
		}
		else if(step == 4)
		{
			// These steps skip the panel because step < 4 is false, and move on at once.
			NextTutorialStep();
		}
		else if(step == 5)
		{
			NextTutorialStep();
		}
		else if(step == 6)
		{
			NextTutorialStep();
		}
		else if(step == 7)
		{
			// Clearing isTutorial switches SelectMode and RestartSyringe to their scored branches.
			objetivoTxt.text = "[#000000]Fim do tutorial.";
			objetivoTxt.SetColor(Color.white);
			Invoke("FimDoTutorial", 1f);
		    isTutorial = false;
		}
		
		// The panel drops in from local y 10 to 0 for any step below 4, including 0 or negative
		// values, which leave the text unchanged.
		if(step < 4)
		{
			tutorialPanel.SetActive(true);
			tutorialPanel.transform.localPosition = new Vector3(tutorialPanel.transform.localPosition.x, 10, tutorialPanel.transform.localPosition.z);
			iTween.MoveTo(tutorialPanel, iTween.Hash("y", 0, "time", 0.5f, "delay", 0.2f, "easetype", "easeOutBack", "islocal", true));
		}
		
		tutorialPanelTxt.SetColor(tutorialPanelTxt.color);
	}
	
	/// <summary>
	/// Runs 1 s after step 7 and slides in the closing panel with the same animation as the step
	/// panels.
	/// </summary>
	public void FimDoTutorial()
	{
		tutorialPanelTxt.text = "Muito bem!\n\nVocê está pronto para começar a simulação!";
		tutorialPanel.SetActive(true);
		tutorialPanelTxt.SetColor(tutorialPanelTxt.color);
		tutorialPanel.transform.localPosition = new Vector3(tutorialPanel.transform.localPosition.x, 10, tutorialPanel.transform.localPosition.z);
		iTween.MoveTo(tutorialPanel, iTween.Hash("y", 0, "time", 0.5f, "delay", 0.2f, "easetype", "easeOutBack", "islocal", true));
	}

	void Update ()
	{
	}

	/// <summary>
	/// In the tutorial every mode is accepted. In scored play nothing changes after game over. Mode
	/// 0 is refused while the needle is inside or during mission 5, and mode 1 is refused during
	/// mission 5 until the needle is inside.
	/// </summary>
	public void SelectMode(int id)
	{
		if(isTutorial)
		{
			currentMode = id;
			
			// Mode 2 disables the syringe body collider, and every other mode enables it.
			if(currentMode == 2) seringaCorpoCollider.collider.enabled = false;
			else seringaCorpoCollider.collider.enabled = true;
			   
			if(currentMode == 0) rArm.collider.enabled = true;
			else if(currentMode == 1)
			{
				// Mode 1 disables the rArm collider only after tocouPonta. Otherwise the collider
				// keeps whatever state it had.
				if(tocouPonta) rArm.collider.enabled = false;
			}
			else if(currentMode == 2) rArm.collider.enabled = true;
			
			// All buttons are reset to white first, and then the selected one gets the yellow tint
			// (0.87, 0.87, 0).
			for(int i=0; i<btnControl.Length; i++) btnControl[i].renderer.material.color = new Color(1, 1, 1, 1);
			
			btnControl[id].renderer.material.color = new Color(0.87f, 0.87f, 0, 1);
		}
		else
		{
		    if(!gameOver)
		    {
			    // A refused call returns before currentMode changes, so the previous mode and its
			    // colliders stay as they were.
			    if(id == 0 && needleIsInside) return;
			    if(currentMission == 5 && id == 1 && !needleIsInside) return;
			
			    if(id == 0 && currentMission == 5) return;
			
			    currentMode = id;
			
			    if(currentMode == 2) seringaCorpoCollider.collider.enabled = false;
			    else seringaCorpoCollider.collider.enabled = true;
			   
			    if(currentMode == 0) rArm.collider.enabled = true;
			    else if(currentMode == 1)
			    {
				    if(tocouPonta) rArm.collider.enabled = false;
			    }
			    else if(currentMode == 2) rArm.collider.enabled = true;
			
			    for(int i=0; i<btnControl.Length; i++) btnControl[i].renderer.material.color = new Color(1, 1, 1, 1);
			
			    btnControl[id].renderer.material.color = new Color(0.87f, 0.87f, 0, 1);
		    }
		}
	}
	
	/// <summary>
	/// Pulls the plunger back over 0.3 s. Aspirar2 then returns it over 0.1 s and calls
	/// EnableAspirarBtn. The chain is started by oncomplete callbacks aimed at this object.
	/// </summary>
	public void Aspirar()
	{
		estaAspirando = true;
		
		rArm.collider.enabled = true;
		
		SelectMode(2);
		
		// aspirou is set at the start of the pull, so an injection started during the animation
		// already counts as aspirated.
		aspirou = true;
		
		iTween.ScaleTo(syringeLiquid, iTween.Hash("x", 0.48f, "time", 0.3f, "easetype", "linear", "oncompletetarget", gameObject, "oncomplete", "Aspirar2"));
		
		iTween.MoveTo(syringeArm, iTween.Hash("y", -1.56f, "time", 0.3f, "easetype", "linear", "islocal", true));
	}
	
	public void Aspirar2()
	{
		// Blood appears only if the needle is in a vein when the 0.3 s pull ends.
		if(isInVein)
		{
			// The template is cloned under the same parent with the same local transform, so each
			// aspiration gets its own particle system and the template stays unchanged.
			currentBloodParticle = (ParticleSystem)Instantiate(bloodParticle2);
			currentBloodParticle.transform.parent = bloodParticle2.transform.parent.transform;
			currentBloodParticle.transform.localPosition = bloodParticle2.transform.localPosition;
			currentBloodParticle.transform.localEulerAngles = bloodParticle2.transform.localEulerAngles;
			
			currentBloodParticle.Play();
			teveAspiracao = "1";
		}
		
		iTween.ScaleTo(syringeLiquid, iTween.Hash("x", 0.5f, "time", 0.1f, "easetype", "linear", "oncompletetarget", gameObject, "oncomplete", "EnableAspirarBtn"));
		
		iTween.MoveTo(syringeArm, iTween.Hash("y", -1.389494f, "time", 0.1f, "easetype", "linear", "islocal", true));
	}
	
	/// <summary>
	/// Runs when the plunger return completes. It restores the aspirate button, and 1 s later
	/// StopBlood pauses the latest blood clone.
	/// </summary>
	public void EnableAspirarBtn()
	{
		estaAspirando = false;
		
		btnAspirar.collider.enabled = true;
		
		btnAspirar.renderer.material.color = new Color(1, 1, 1, 1);
		btnAspirarTxt.SetColor(new Color(0, 0, 0, 1));
		
		Invoke("StopBlood", 1f);
	}
	
	public void StopBlood()
	{
		if(currentBloodParticle) currentBloodParticle.Pause();
	}
	
	/// <summary>
	/// Ends the attempt. It sets gameOver, plays the 1.5 s injection, grades the flags into error
	/// slots 3 to 6, shows feedback after 2.5 s and posts the result without returning to the menu.
	/// </summary>
	public void Injetar()
	{
		rArm.collider.enabled = true;
		SelectMode(2);
		
		// Every object tagged BloodParticle is deactivated, including clones made by earlier
		// aspirations.
		GameObject[] bloodParticles = GameObject.FindGameObjectsWithTag("BloodParticle");
        foreach(GameObject g in bloodParticles)
        {
        	g.SetActive(false);
        }
        
		btnAspirar.collider.enabled = false;
		restartSyringeBtn.collider.enabled = false;
		
		// With gameOver set, SelectMode ignores input and SendUnfinishedPlay posts nothing.
		gameOver = true;
		
		btnControl[2].renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		
		iTween.ScaleTo(syringeLiquid, iTween.Hash("x", 0.25f, "time", 1.5f, "easetype", "linear"));
		
		iTween.MoveTo(syringeArm, iTween.Hash("y", -3.47316f, "time", 1.5f, "easetype", "linear", "islocal", true));
		
		iTween.RotateBy(finger12, iTween.Hash("z", -0.03f, "time", 1.5f, "easetype", "linear", "islocal", true));
		iTween.RotateBy(finger22, iTween.Hash("z", -0.03f, "time", 1.5f, "easetype", "linear", "islocal", true));
		
		// Missing the bone adds error 3 and a feedback line but does not change sucess.
		if(!tocouOsso)
		{
			feedbackStr += "- A agulha não tocou no osso\n\n";
			
			AddError(3, "1");
			
			if(GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("Erro_nao_toucou_no_osso_"+PlayerPrefs.GetString("turma"));
		}
		
		// Skipping aspiration fails the attempt and adds error 4.
		if(!aspirou)
		{
			feedbackStr += "- Você não aspirou antes de injetar\n\n";
			
			sucess = false;
			
			AddError(4, "1");
			
			if(GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("Erro_nao_aspirou_"+PlayerPrefs.GetString("turma"));
		}
		
		// Injecting into a vein fails the attempt and adds error 5. If the user aspirated, an
		// extra line reports that the blood was missed.
		if(isInVein)
		{
			sucess = false;
			
			if(aspirou)
			{
				feedbackStr += "- Você aspirou, mas não percebeu o sangue entrando no tubo\n\n";
			}
			AddError(5, "1");
			
			feedbackStr += "- Você injetou anestésico na corrente sanguínea\n\n";
			
			if(GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("Erro_injetou_na_corrente_"+PlayerPrefs.GetString("turma"));
		}
		else
		{
			// isInTarget overwrites the false set by the aspiration check, so the later !aspirou
			// test is needed to fail again. For example, in target, aspirated, with no bone touch
			// gives success with 1 error and the bone line in feedbackStr.
			sucess = isInTarget;
			
			if(!isInTarget)
			{
				AddError(6, "1");
				
				feedbackStr += "- Você não acertou o alvo\n\n";
				
				if(GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("Erro_nao_acertou_alvo_"+PlayerPrefs.GetString("turma"));
			}
			else if(!aspirou) sucess = false;
		}
		
		
		// Both results show feedback 2.5 s later and differ only in strSucess and the logged
		// event.
		if(sucess)
		{
			strSucess = "1";
			if(GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("Finalizou_com_suceesso_"+PlayerPrefs.GetString("turma"));
			
            Invoke("ShowFeedback", 2.5f);
		}
		else
		{
			strSucess = "0";
			if(GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("Finalizou_sem_suceesso_"+PlayerPrefs.GetString("turma"));
			
			Invoke("ShowFeedback", 2.5f);
		}
		
		// The UI tweens off screen after a 2 s delay, just before ShowFeedback runs at 2.5 s.
		btnPrev.collider.enabled = false;
		
		iTween.MoveTo(btnPrev, iTween.Hash("y", -8f, "time", 0.3f, "delay", 2f, "easetype", "easeInBack", "islocal", true));
		iTween.MoveTo(objetivoTxtPanel, iTween.Hash("y", -8f, "time", 0.3f, "delay", 2f, "easetype", "easeInBack", "islocal", true));
		
		iTween.MoveTo(btnControl[0].gameObject, iTween.Hash("y", 8f, "time", 0.3f, "delay", 2f, "easetype", "easeInBack", "islocal", true));
		iTween.MoveTo(btnControl[1].gameObject, iTween.Hash("y", 8f, "time", 0.3f, "delay", 2f, "easetype", "easeInBack", "islocal", true));
		iTween.MoveTo(btnControl[2].gameObject, iTween.Hash("y", 8f, "time", 0.3f, "delay", 2f, "easetype", "easeInBack", "islocal", true));
		
		iTween.MoveTo(btnInjetar.gameObject, iTween.Hash("y", 8f, "time", 0.3f, "delay", 2f, "easetype", "easeInBack", "islocal", true));
		iTween.MoveTo(btnAspirar.gameObject, iTween.Hash("y", 8f, "time", 0.3f, "delay", 2f, "easetype", "easeInBack", "islocal", true));
		
		iTween.MoveTo(restartSyringeBtn.gameObject, iTween.Hash("y", -8f, "time", 0.3f, "delay", 2f, "easetype", "easeInBack", "islocal", true));
		
		// The duration is rounded to whole seconds by ToString("0"), so 83.6 s is posted as "84".
		playDuration = Time.time-playStart;
		
		StartCoroutine(SendUserPlay(false, playDuration.ToString("0"), sideChosen, fingerChosen, teveAspiracao, strSucess, nTotalErrors.ToString(), strE1, strE2, strE3, strE4, strE5, strE6, distTarget));
	}
	
	/// <summary>
	/// Both setters print the new value to the console.
	/// </summary>
	public void IsInTarget(bool b)
	{
		isInTarget = b;
		
		print("isInTarget = "+isInTarget);
	}
	
	public void IsInVein(bool b)
	{
		isInVein = b;
		
		print("IsInVein = "+isInVein);
	}
	
	/// <summary>
	/// The two branches differ only in which icon is shown and in the text, which is empty on
	/// success and feedbackStr on failure. Both switch to material index 1, move the camera rig to
	/// the target cube for the chosen side with a yaw of ±30, and zoom the field of view to 27.
	/// </summary>
	public void ShowFeedback()
	{
		if(sucess)
		{
			feedbackWrongIcon.SetActive(false);
			feedbackCorrectIcon.SetActive(true);
			
			feedbackTxt.text = "";
			
			feedbackTxt.SetColor(feedbackTxt.color);
			
			// Index 1 is used for both the mouth and the gums, and gambiarraObj's renderer is
			// hidden, as SetTransparency does for slider values below 1.
			currentMaterial = 1;
			gambiarraObj.renderer.enabled = false;
			mouth.renderer.material = materials[currentMaterial];
		    mouthBack.material = materialsGums[currentMaterial];
		    
		    if(!isRightSide)
		    {
		 	    iTween.MoveTo(rotateCamera.gameObject, iTween.Hash("position", cubeAlvos[1].transform.position, "time", 1f, "easetype", "easeInOutQuad"));
				iTween.RotateTo(rotateCamera.gameObject, iTween.Hash("rotation", new Vector3(6.499947f, 30, -5.486744f), "time", 1f, "easetype", "easeInOutQuad"));
			}
		    else
		    {
		 	    iTween.MoveTo(rotateCamera.gameObject, iTween.Hash("position", cubeAlvos[0].transform.position, "time", 1f, "easetype", "easeInOutQuad"));
				iTween.RotateTo(rotateCamera.gameObject, iTween.Hash("rotation", new Vector3(6.499947f, -30, -5.486744f), "time", 1f, "easetype", "easeInOutQuad"));
		    }
			
			// The tween runs on the camera rig's object, so its UpdateCam callback is looked up
			// there rather than on this component.
			iTween.ValueTo(rotateCamera.gameObject, iTween.Hash("from", cam.fieldOfView, "to", 27f, "time", 1f, "easetype", "easeInOutQuad", "onupdate", "UpdateCam"));
			rotateCamera.limitX = 60;
			
		    iTween.MoveTo(feedbackWrongPanel, iTween.Hash("y", 0f, "time", 0.6f, "easetype", "easeOutBack", "islocal", true));
		}
		else
		{
			feedbackWrongIcon.SetActive(true);
			feedbackCorrectIcon.SetActive(false);
			
			feedbackTxt.text = feedbackStr;
			
			feedbackTxt.SetColor(feedbackTxt.color);
			
			currentMaterial = 1;
			gambiarraObj.renderer.enabled = false;
			mouth.renderer.material = materials[currentMaterial];
		    mouthBack.material = materialsGums[currentMaterial];
		    
		    if(!isRightSide)
		    {
		 	    iTween.MoveTo(rotateCamera.gameObject, iTween.Hash("position", cubeAlvos[1].transform.position, "time", 1f, "easetype", "easeInOutQuad"));
				iTween.RotateTo(rotateCamera.gameObject, iTween.Hash("rotation", new Vector3(6.499947f, 30, -5.486744f), "time", 1f, "easetype", "easeInOutQuad"));
			}
		    else
		    {
		 	    iTween.MoveTo(rotateCamera.gameObject, iTween.Hash("position", cubeAlvos[0].transform.position, "time", 1f, "easetype", "easeInOutQuad"));
				iTween.RotateTo(rotateCamera.gameObject, iTween.Hash("rotation", new Vector3(6.499947f, -30, -5.486744f), "time", 1f, "easetype", "easeInOutQuad"));
		    }
			
			iTween.ValueTo(rotateCamera.gameObject, iTween.Hash("from", cam.fieldOfView, "to", 27f, "time", 1f, "easetype", "easeInOutQuad", "onupdate", "UpdateCam"));
			rotateCamera.limitX = 60;
			
		    iTween.MoveTo(feedbackWrongPanel, iTween.Hash("y", 0f, "time", 0.6f, "easetype", "easeOutBack", "islocal", true));
		}
	}
	
	/// <summary>
	/// Both values tween from their current levels to 0 over 1 s.
	/// </summary>
	public void CloseMouth()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", mouthOpenValue, "to", 0.0f, "time", 1f, "onupdate", "UpdateMouthOpen"));
		iTween.ValueTo(gameObject, iTween.Hash("from", lipsOpenValue, "to", 0.0f, "time", 1f, "onupdate", "UpdateLips"));
	}
	
	public void UpdateMouthOpen(float v)
	{
		mouthOpenValue = v;
	}
	
	public void UpdateLips(float v)
	{
		lipsOpenValue = v;
	}
	
	/// <summary>
	/// Posts one user action with the stored user email and id (the id defaults to "0"). On failure
	/// it prints the error, and in either case the response is disposed without being read.
	/// </summary>
	public IEnumerator SendUserAction(string strAcao, string v1, string v2, string v3)
	{
		WWWForm form = new WWWForm();
		form.AddField("useremail", PlayerPrefs.GetString("currentUser"));
		form.AddField("userid", PlayerPrefs.GetString("userid", "0"));
		form.AddField("action", strAcao);
		form.AddField("v1", v1);
		form.AddField("v2", v2);
		form.AddField("v3", v3);
		form.AddField("appVersion", appVersion);
		
		
		WWW download = new WWW("http://www.odonto-sim.example/odonto/sendUserAction.php", form);
		
		yield return download;
		
		if(!string.IsNullOrEmpty(download.error))
		{
			print("Error: " + download.error);
			download.Dispose();
			
			yield break;
		}
		
		download.Dispose();
	}

	/// <summary>
	/// Posts the session interval with the device model and the operating system. The response text
	/// is only printed.
	/// </summary>
	public IEnumerator SendUserSession(string interval)
	{
		Debug.Log("SendUserSession");
		WWWForm form = new WWWForm();
		form.AddField("useremail", PlayerPrefs.GetString("currentUser"));
		form.AddField("userid", PlayerPrefs.GetString("userid", "0"));
		form.AddField("interval", interval);
		form.AddField("device", SystemInfo.deviceModel);
		form.AddField("SO", SystemInfo.operatingSystem);
		form.AddField("appVersion", appVersion);
		
		WWW download = new WWW("http://www.odonto-sim.example/odonto/sendUserSession.php", form);
		Debug.Log("teste1");
		yield return download;
		
		Debug.Log("teste2");
		
		if(!string.IsNullOrEmpty(download.error))
		{
			Debug.Log("Error: " + download.error);
			download.Dispose();
			yield break;
		}
		
		print("SendUserSession = "+download.text);
		Debug.Log("teste3");
		download.Dispose();
		Debug.Log("teste4");
	}
	
	/// <summary>
	/// backToMenu is true only for an abandoned attempt, and the menu scene loads after the post,
	/// whether or not it failed.
	/// </summary>
	public IEnumerator SendUserPlay(bool backToMenu, string interval, string side, string finger, string aspiracao, string sucess_, string totalErrors, string e1, string e2, string e3, string e4, string e5, string e6, float dist)
	{
		print("SendUserPlay = "+backToMenu);
		WWWForm form = new WWWForm();
		// All result values arrive as preformatted strings. numSession is read from PlayerPrefs,
		// as the user fields are.
		form.AddField("useremail", PlayerPrefs.GetString("currentUser"));
		form.AddField("userid", PlayerPrefs.GetString("userid", "0"));
		form.AddField("numSession", PlayerPrefs.GetString("numSession"));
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
		// The distance is sent with two decimals and a point, whatever the device's culture.
		form.AddField("dist", (dist).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
		
		WWW download = new WWW("http://www.odonto-sim.example/odonto/sendUserPlay.php", form);
		
		yield return download;
		
		if(!string.IsNullOrEmpty(download.error))
		{
			print("Error: " + download.error);
			download.Dispose();
			if(backToMenu) Application.LoadLevel(1);
			
			yield break;
		}
		
		print("SendUserPlay = "+download.text);
		
		download.Dispose();
		
		if(backToMenu)
		{
			print("backToMenu");
			Application.LoadLevel(1);
		}
	}
	
	public void SendUnfinishedPlay()
	{
		print("SendUnfinishedPlay gameOver = "+gameOver+" isTutorial = "+isTutorial);
		
		// Posts only an attempt still in progress, outside the tutorial, with sucess "-1". Because
		// backToMenu is true, the menu scene loads once the post finishes.
		if(!gameOver)
		{
			playDuration = Time.time-playStart;
			
			if(!isTutorial)
			    StartCoroutine(SendUserPlay(true, playDuration.ToString("0"), sideChosen, fingerChosen, teveAspiracao, "-1", nTotalErrors.ToString(), strE1, strE2, strE3, strE4, strE5, strE6, distTarget));
		}
	}
	
	/// <summary>
	/// Runs as the oncomplete of NextTutorialStep's slide-out and brings the panel back up to y
	/// -4.51. From step 3 on, the text is recoloured white so its inline colour tags apply.
	/// </summary>
	public void ShowObjetivo()
	{
		iTween.MoveTo(objetivoTxtPanel, iTween.Hash("y", -4.511363f, "time", 0.4f, "islocal", true));
		
		if(currentMission >= 3) objetivoTxt.SetColor(Color.white);
		else objetivoTxt.SetColor(objetivoTxt.color);
	}
	
	/// <summary>
	/// Clears the per-step values and advances. Step 0 snaps the panel to y -7 and slides it in.
	/// Later steps slide it down to -7 first and let ShowObjetivo raise it again.
	/// </summary>
	public void NextTutorialStep()
	{
		valueTutorial = 0;
		invokedNextStep = false;
		
		currentMission++;
		Debug.Log("currentMission = "+currentMission);
		if(currentMission == 0)
		{
			objetivoTxtPanel.transform.localPosition = new Vector3(objetivoTxtPanel.transform.localPosition.x, -7, objetivoTxtPanel.transform.localPosition.z);
		    
		    iTween.MoveTo(objetivoTxtPanel, iTween.Hash("y", -4.511363f, "time", 0.4f, "islocal", true));
		}
		else
		{
			 iTween.MoveTo(objetivoTxtPanel, iTween.Hash("y", -7, "time", 0.4f, "easetype", "easeOutQuad", "oncompletetarget", gameObject, "oncomplete", "ShowObjetivo", "islocal", true));
		}

		
		switch (currentMission) {
			case 0:
				// Step 0 swaps in the tutorial texture and fixed scales for the panel and the
				// text, and later steps keep them.
				objetivoTxtPanel.renderer.material.mainTexture = objetivoTextureTutorial;
				objetivoTxtPanel.transform.localScale = new Vector3(7.822223f, 1.599851f, 0.8990719f);
				
				objetivoTxt.transform.localScale = new Vector3(0.05480836f, 0.2679771f, 0.4768511f);
				objetivoTxtPanel.renderer.enabled = true;
				
			    if(SystemInfo.deviceType == DeviceType.Desktop)
			  	    objetivoTxt.text = "Mantenha o botão direito do mouse apertado e arraste para o ângulo desejado.";
			    else
				    objetivoTxt.text = "Arraste 2 dedos na tela para mudar o ângulo da câmera.";
			
		  	    objetivoTxt.SetColor(objetivoTxt.color);
		  	    break;
		    
			case 1:
		    	objetivoTxtPanel.renderer.enabled = true;
		    	
		    	if(SystemInfo.deviceType == DeviceType.Desktop)
			  	    objetivoTxt.text = "Gire a roda do mouse para mudar o zoom.";
			    else
				    objetivoTxt.text = "Com 2 dedos na tela, faça o movimento de afastá-los e aproximá-los para mudar o zoom.";
		    	break;
		    
			case 2:
			// Step 2 zooms the field of view to 40 through the rig's UpdateCam, so the mouth is
			// visible for opening.
			iTween.ValueTo(rotateCamera.gameObject, iTween.Hash("from", cam.fieldOfView, "to", 40f, "time", 1f, "easetype", "easeInOutQuad", "onupdate", "UpdateCam"));
				objetivoTxtPanel.renderer.enabled = true;
				
				if(SystemInfo.deviceType == DeviceType.Desktop)
			  	    objetivoTxt.text = "Aperte o botão esquerdo do mouse e arraste para baixo até que a boca esteja totalmente aberta.";
			    else
				    objetivoTxt.text = "Com 1 dedo na tela, arraste para baixo até que a boca esteja totalmente aberta.";
		    	break;
		    
			case 3:
		    case 4:
		    case 5:
		    case 6:
		    case 7:
		    	
		    	// Step 3 mirrors mission 4's syringe setup but without the random tilt, using a
		    	// landing y of -10 and then CanClick.
		    	if(currentMission == 3)
			    {
			    	SelectMode(1);
			    	restartSyringeBtn.renderer.enabled = true;
		            restartSyringeBtn.collider.enabled = true;
		            SetMaxSyringeY(-60);
			
		            for(int i=0; i<btnControl.Length; i++)
			        {
				        btnControl[i].gameObject.renderer.enabled = true;
				        btnControl[i].gameObject.collider.enabled = true;
			        }
			
			        pos1 = new Vector3(0, 0, 0);
			        angle1	= new Vector3(0, 180, 180);
			        pos2 = new Vector3(0, 0, 0);
			        angle2 = new Vector3(0, 0, 180);
			        pos3 = new Vector3(-1.080123f, -5f, 0.8832819f);
			        angle3 = new Vector3(0, 180, 0);
			
			        rArm_X.transform.parent.gameObject.transform.localEulerAngles = angle1;
			        rArm_X.transform.parent.gameObject.transform.localPosition = pos1;
			
			        rArm.transform.parent.gameObject.transform.localEulerAngles = angle2;
			        rArm.transform.parent.gameObject.transform.localPosition = pos2;
			
			        rArm.gameObject.transform.localEulerAngles = angle3;
			        rArm.gameObject.transform.localPosition = pos3;
				    	
				        // Saves the base pose that RestartSyringe in the tutorial returns to.
				        pos1 = rArm_X.transform.parent.gameObject.transform.localPosition;
				        angle1 = rArm_X.transform.parent.gameObject.transform.localEulerAngles;
				        pos2 = rArm.transform.parent.gameObject.transform.localPosition;
				        angle2 = rArm.transform.parent.gameObject.transform.localEulerAngles;
				        pos3 = rArm.gameObject.transform.localPosition;
				        angle3 = rArm.gameObject.transform.localEulerAngles;
				
				        zValue = -10;
				        
				        rArm.transform.localPosition = new Vector3(rArm.transform.localPosition.x, 5, rArm.transform.localPosition.z);
				        iTween.MoveTo(rArm.gameObject, iTween.Hash("y", zValue, "time", 0.5f, "islocal", true, "oncompletetarget", gameObject, "oncomplete", "CanClick"));
			   }
			    
			if(SystemInfo.deviceType == DeviceType.Desktop)
			{
				if(currentMission == 3) objetivoTxt.text = "[#000000]Selecione o [#0000FF]primeiro botão[#000000] na parte superior esquerda da tela, clique e arraste o mouse para controlar a [#0000FF]profundidade[#000000] da seringa.";
				else if(currentMission == 4) objetivoTxt.text = "[#000000]Selecione o [#0000FF]segundo botão[#000000] na parte superior esquerda da tela, clique e arraste o mouse para controlar o [#0000FF]ângulo[#000000] da seringa.";
				else if(currentMission == 5) objetivoTxt.text = "[#000000]Selecione o [#0000FF]terceiro botão[#000000] na parte superior esquerda da tela, clique e arraste o mouse para controlar a [#0000FF]posição[#000000] da seringa.";
				else if(currentMission == 6) objetivoTxt.text = "[#000000]Você pode [#0000FF]resetar[#000000] a posição da seringa, para isso, clique no botão de reset no canto inferior esquerdo da tela.";
				else if(currentMission == 7)
				{
					objetivoTxt.text = "[#000000]Fim do tutorial.";
					
					// Reloading the current level restarts the scene at the end of step 7. Steps
					// beyond 7 do nothing.
					Application.LoadLevel(Application.loadedLevel);
				}
			}
			else
			{
				if(currentMission == 3) objetivoTxt.text = "[#000000]Selecione o [#0000FF]primeiro botão[#000000] na parte superior esquerda da tela, arraste 1 dedo na tela para controlar a [#0000FF]profundidade[#000000] da seringa.";
				else if(currentMission == 4) objetivoTxt.text = "[#000000]Selecione o [#0000FF]segundo botão[#000000] na parte superior esquerda da tela, arraste 1 dedo na tela para controlar o [#0000FF]ângulo[#000000] da seringa.";
				else if(currentMission == 5) objetivoTxt.text = "[#000000]Selecione o [#0000FF]terceiro botão[#000000] na parte superior esquerda da tela, arraste 1 dedo na tela para controlar a [#0000FF]posição[#000000] da seringa.";
				else if(currentMission == 6) objetivoTxt.text = "[#000000]Você pode [#0000FF]resetar[#000000] a posição da seringa, para isso, toque no botão de reset no canto inferior esquerdo da tela.";
				else if(currentMission == 7)
				{
					objetivoTxt.text = "[#000000]Fim do tutorial.";
					
					Application.LoadLevel(Application.loadedLevel);
				}
			}
			
		    break;
		}
	}
	
	/// <summary>
	/// The slider's top value, exactly 1, restores the opaque material 0 and shows gambiarraObj.
	/// Any lower value switches to material 1 with that alpha; for example, 0.4 gives alpha 0.4 on
	/// both the mouth and the gums.
	/// </summary>
	public void SetTransparency()
	{
		float v = transparencySlider.value;
		
		if(v == 1)
		{
			gambiarraObj.renderer.enabled = true;
			mouth.renderer.material = materials[0];
		    mouthBack.material = materialsGums[0];
		}
		else
		{
			gambiarraObj.renderer.enabled = false;
			mouth.renderer.material = materials[1];
		    mouthBack.material = materialsGums[1];
		    
		    // Color is a struct, so the alpha is changed on a copy and must be written back to the
		    // material.
		    Color c = mouth.renderer.material.color;
		    c.a = v;
		    mouth.renderer.material.color = c;
		    
		    c = mouthBack.renderer.material.color;
		    c.a = v;
		    mouthBack.renderer.material.color = c;
		}
	}
	
	/// <summary>
	/// These two calls mark the start and end of a drag on the transparency slider.
	/// </summary>
	public void TransparencyMouseDown()
	{
		isChangingTransparency = true;
	}
	
	public void TransparencyMouseUp()
	{
		isChangingTransparency = false;
	}
}
