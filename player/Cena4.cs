// Scene 4 (and 5, its tutorial on): the animation variant. MouthAnimacao has an empty Update: each step is reached
// through its public methods, as the scene's animation events call them, recorded on the object Animacao (NextMission, SelectMode, NeedleIsInside,
// IsInTarget, IsInVein, BoneTouch, Aspirar, Injetar, FinishTutorialStep...). RotateCameraAnimacao orbits and zooms the camera.
// Made here: what those methods move, show or read (renderers, colliders, the syringe's pivots, points, targets).
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	public static partial class Scenes
	{
		static partial void Cena4Objetos(bool tutorial)
		{
			var boca = Add<MouthAnimacao>("PacienteVirtualAnimacao");
			boca.isTutorial = tutorial;
			// No step of MouthAnimacao starts a play (in scene 1 the menu clears Mouth.gameOver): the scene holds
			// it cleared, so the modes answer from the start.
			boca.gameOver = false;

			// The camera pivot: RotateCameraAnimacao orbits it; ShowFeedback flies it to the target.
			var pivot = Add<RotateCameraAnimacao>("PivotCamera");
			var cam = Add<Camera>("Main Camera", pivot.transform, "MainCamera");
			cam.transform.localPosition = new Vector3(0, 0, -10);
			cam.fieldOfView = 40;
			pivot.cam = cam;
			pivot.mouth = boca;
			boca.rotateCamera = pivot;
			boca.cam = cam;

			// MouthAnimacao only holds a MenuCam and calls none of its members; disabled, so that its quit key and
			// session report, which belong to scene 1's menus, don't run here.
			boca.menu = Add<MenuCam>("MenuCam");
			boca.menu.enabled = false;
			Add<GoogleAnalytics>("GoogleAnalytics");

			// The patient: the mouth (opaque and see-through materials), the back of the mouth, the tongue.
			boca.mouth = Add<SkinnedMeshRenderer>("Boca", boca.transform);
			boca.mouthBack = Add<SkinnedMeshRenderer>("BocaFundo", boca.transform);
			boca.tongue = Add<SkinnedMeshRenderer>("Lingua", boca.transform);
			boca.gambiarraObj = Add<MeshRenderer>("BocaOpaca", boca.transform).gameObject;
			boca.materials = new[] { new Material { name = "Boca" }, new Material { name = "BocaTransparente" } };
			boca.materialsGums = new[] { new Material { name = "Gengiva" }, new Material { name = "GengivaTransparente" } };
			boca.mouth.material = boca.materials[0];
			boca.mouthBack.material = boca.materialsGums[0];
			boca.leftFinger = Obj("DedoReferencia", boca.transform);
			boca.leftFinger2 = Obj("DedoReferencia2", boca.transform);
			boca.innerCheekCollisionPoint = Obj("PontoBochecha", boca.transform);
			// The puncture point and the targets of each side (the feedback camera flies to the chosen one).
			boca.ponto1 = Obj("PontoPuncao", boca.transform);
			boca.ponto1.transform.position = new Vector3(2.5f, -2f, 1f);
			boca.ponto2 = Obj("PontoPuncao2", boca.transform);
			boca.cubeAlvos = new[] { Obj("AlvoDireito", boca.transform), Obj("AlvoEsquerdo", boca.transform) };
			boca.cubeAlvos[0].transform.position = new Vector3(1.8f, -1.5f, 2.5f);
			boca.cubeAlvos[1].transform.position = new Vector3(-1.8f, -1.5f, 2.5f);

			// The syringe: pivot X > arm X > pivot Z > arm (depth, with its collider) > needle tip, plunger, liquid, body.
			var pivotX = Obj("SeringaPivotX", boca.transform);
			boca.rArm_X = Obj("SeringaX", pivotX.transform);
			var pivotZ = Obj("SeringaPivotZ", boca.rArm_X.transform);
			boca.rArm = Add<BoxCollider>("Seringa", pivotZ.transform).gameObject;
			boca.pontaAgulha = Obj("PontaAgulha", boca.rArm.transform);
			boca.syringeArm = Obj("EmboloSeringa", boca.rArm.transform);
			boca.syringeLiquid = Obj("LiquidoSeringa", boca.rArm.transform);
			boca.seringaCorpoCollider = Add<BoxCollider>("CorpoSeringa", boca.rArm.transform).gameObject;
			// The blood that aspiration in a vein shows: each aspiration clones it; Injetar hides the tagged ones.
			boca.bloodParticle2 = Add<ParticleSystem>("Sangue", boca.pontaAgulha.transform, "BloodParticle");

			// The 3D buttons and texts, hidden until the missions show them.
			boca.objetivoTxtPanel = Botao("PainelObjetivo", false);
			boca.objetivoTxt = Add<SpriteText>("TextoObjetivo", boca.objetivoTxtPanel.transform);
			boca.nextBtn = Botao("SetaDireita", true);
			boca.btnPrev = Botao("SetaEsquerda", true);
			boca.restartSyringeBtn = Botao("BtnReiniciarSeringa", true);
			boca.btnAspirar = Botao("BtnAspirar", true);
			boca.btnAspirarTxt = Botao("TextoAspirar", false, boca.btnAspirar.transform).AddComponent<SpriteText>();
			boca.btnInjetar = Botao("BtnInjetar", true);
			boca.btnInjetarTxt = Botao("TextoInjetar", false, boca.btnInjetar.transform);
			// The mode buttons (depth, angle, position): their BtnControl reaches a Mouth, which this scene has
			// not, so their component stays off; the scene's buttons call MouthAnimacao.SelectMode.
			string[] modos = { "BtnProfundidade", "BtnAngulo", "BtnPosicao" };
			boca.btnControl = new BtnControl[modos.Length];
			for (int i = 0; i < modos.Length; i++)
			{
				boca.btnControl[i] = Botao(modos[i], true).AddComponent<BtnControl>();
				boca.btnControl[i].id = i;
				boca.btnControl[i].enabled = false;
			}
			boca.cursorHelp = Obj("CursorAjuda", null, null, false);
			boca.tutorialPanel = Obj("PainelTutorial", null, null, false);
			boca.tutorialPanelTxt = Add<SpriteText>("TextoTutorial", boca.tutorialPanel.transform);

			// The feedback: a panel below the screen that rises, with the right or wrong icon and the errors' text.
			boca.feedbackWrongPanel = Obj("PainelFeedback");
			boca.feedbackWrongPanel.transform.localPosition = new Vector3(0, -10, 0);
			boca.feedbackCorrectIcon = Obj("IconeCerto", boca.feedbackWrongPanel.transform, null, false);
			boca.feedbackWrongIcon = Obj("IconeErrado", boca.feedbackWrongPanel.transform, null, false);
			boca.feedbackTxt = Add<SpriteText>("TextoFeedback", boca.feedbackWrongPanel.transform);

			// The transparency slider (shown in study mode), opaque at the start.
			boca.transparencySlider = Add<Slider>("SliderTransparencia", null, null, false);
			boca.transparencySlider.value = 1;
			boca.transparencySlider.onValueChanged.AddListener(v => boca.SetTransparency());

			// The animation's events: each step of the variant, as the animation calls MouthAnimacao's methods.
			var animacao = Obj("Animacao").transform;
			foreach (var metodo in new[] { "NextMission", "PrevMission", "FinishedReferenceFingerPosition", "FinishedSyringePosition", "RestartSyringe", "Aspirar", "Injetar", "ShowFeedback", "NextTutorialStep" })
				Chama(animacao, boca, metodo);
			foreach (var metodo in new[] { "SetIsRightSide", "SetIsThumb", "NeedleIsInside", "BoneTouch", "IsInTarget", "IsInVein" })
				foreach (var b in new[] { true, false }) Chama(animacao, boca, metodo, b);
			for (int i = 0; i < 3; i++) Chama(animacao, boca, "SelectMode", i);
			for (int i = 1; i <= 6; i++) Chama(animacao, boca, "FinishTutorialStep", i);
			// The quit button: reports the play as abandoned and returns to the menu.
			Chama(Add<Button>("BtnSair"), boca, "SendUnfinishedPlay");
		}

		// A 3D button or text: a renderer (and a collider to touch), off until the missions turn them on.
		static GameObject Botao(string name, bool toque, Transform parent = null)
		{
			var go = Obj(name, parent);
			go.AddComponent<MeshRenderer>().enabled = false;
			if (toque) go.AddComponent<BoxCollider>().enabled = false;
			return go;
		}
	}
}
