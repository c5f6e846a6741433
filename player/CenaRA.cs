// Scenes 2 (AR) and 3 (VR): the Vuforia camera with AimButton and the gaze buttons, the syringe image target
// whose pose SeryngeAR2 follows, the syringe itself (body, needle axis, needle, head, tip), the patient image
// target holding Mouth2 and its target colliders, the virtual buttons on the syringe marker, and in VR the extras.
//
// Layout, in world units. The camera stands at (0, 0, -10) looking along +z. The gaze buttons stand 4 in front
// of it around the vertical axis, at yaw -60 BtnQuit, -30 BtnAspirar, 30 BtnInjetar, 60 BtnTransparencia,
// 90 BtnReset (`set AimButton.transform.eulerAngles 0,330,0` looks at BtnAspirar). Straight ahead, at the origin,
// lies the patient marker; the syringe marker lies 2 above it, needle down. The tracker's pose of a marker is
// its transform (`set TrackableBehaviour#MarcadorSeringa.transform.position x,y,z`). In VR the gaze panel of
// AR_Interaction stands apart, at (0, 30, -10) looking along +z: BotaoVR (id "AR_Button") 4 ahead, BotaoVRVoltar
// at yaw 30.
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

namespace Player
{
	public static partial class Scenes
	{
		static partial void CenaRAObjetos(bool vr)
		{
			// ---- the camera and the screen ----
			var cam = Add<Camera>("ARCamera", null, "MainCamera");
			cam.transform.position = new Vector3(0, 0, -10);
			cam.fieldOfView = 60;
			var aim = cam.gameObject.AddComponent<AimButton>();
			cam.gameObject.AddComponent<DeviceFlashlight>().turnFlashOn = !vr;
			if (vr)
			{
				// One camera an eye, moving with the centre one that casts the gaze ray.
				Add<Camera>("CameraEsq", cam.transform).transform.localPosition = new Vector3(-0.03f, 0, 0);
				Add<Camera>("CameraDir", cam.transform).transform.localPosition = new Vector3(0.03f, 0, 0);
			}
			aim.cam = cam;
			aim.cams = cam.gameObject;
			aim.backGroundPlane = Obj("FundoCamera", cam.transform);
			aim.backGroundPlane.transform.localPosition = new Vector3(0, 0, 50);

			var canvas = Obj("Canvas").transform;
			aim.aimProgress = new[] { Add<Image>("MiraEsq", canvas), Add<Image>("MiraDir", canvas) };
			foreach (var m in aim.aimProgress) m.fillAmount = 0;
			aim.feedbackText = new[] { Add<Text>("FeedbackEsq", canvas, null, false), Add<Text>("FeedbackDir", canvas, null, false) };
			aim.tutorialText = new[] { Add<Text>("TutorialEsq", canvas), Add<Text>("TutorialDir", canvas) };
			aim.tutorialTxt = aim.tutorialText[0].gameObject;
			aim.loadingTxt = Obj("Carregando", canvas, null, false);

			// The play reports go through the Manager: the one kept from the menu, else one made from this prefab.
			var manager = Engine.NewPrefab("Manager");
			manager.tag = "Manager";
			var managerComp = manager.AddComponent<Manager>();
			managerComp.trialInfo = new int[3];
			managerComp.pacienteVirtual = Nenhum<Mouth>();
			aim.managerPrefab = manager;
			aim.manager = Nenhum<Manager>();

			// ---- the gaze buttons ----
			var botoes = Obj("BotoesMira").transform;
			botoes.position = cam.transform.position;
			GameObject Botao(string tag, float yaw)
			{
				var b = Obj(tag, botoes, tag);
				b.transform.localPosition = Quaternion.Euler(0, yaw, 0) * new Vector3(0, 0, 4);
				b.transform.localEulerAngles = new Vector3(0, yaw, 0);
				b.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.1f);
				b.AddComponent<MeshRenderer>();
				return b;
			}
			Botao("BtnQuit", -60);
			var btnAspirar = Botao("BtnAspirar", -30);
			var btnInjetar = Botao("BtnInjetar", 30);
			var btnTransparencia = Botao("BtnTransparencia", 60);
			Botao("BtnReset", 90);
			aim.transpTxt = Add<SpriteText>("TextoTransparencia", btnTransparencia.transform);
			btnTransparencia.AddComponent<TransparencyTouch>();

			// ---- the patient marker ----
			var marcadorPaciente = Add<TrackableBehaviour>("MarcadorPaciente");
			marcadorPaciente.mTrackableName = "Paciente";
			var handlerPaciente = marcadorPaciente.gameObject.AddComponent<DefaultTrackableEventHandler>();
			var paciente = Add<Mouth2>("PacienteVirtual", marcadorPaciente.transform, "PacienteVirtual");
			var p = paciente.transform;
			paciente.aimButton = aim;
			paciente.mouth = Add<SkinnedMeshRenderer>("Boca", p);
			paciente.mouthBack = Add<SkinnedMeshRenderer>("BocaFundo", p);
			paciente.maxilar = Obj("Maxilar", p);
			paciente.armModel = Obj("Braco", p);
			paciente.armModel.AddComponent<MeshRenderer>();
			paciente.gambiarraObj = Obj("Gambiarra", p);
			paciente.gambiarraObj.AddComponent<MeshRenderer>();
			paciente.materials = new[] { new Material { name = "Pele" }, new Material { name = "PeleTransparente" } };
			paciente.materialsGums = new[] { new Material { name = "Gengiva" }, new Material { name = "GengivaTransparente" } };
			paciente.collidersMission3 = new Collider[0];
			paciente.cubeDentro = new Collider[0];
			// The 3D simulator's links, left empty in this scene.
			paciente.menu = Nenhum<MenuCam>();
			paciente.rotateCamera = Nenhum<RotateCamera>();
			paciente.btnControl = new BtnControl[0];
			paciente.cam = cam;
			GameObject Colisor(string nome, Transform pai, string tag, Vector3 pos, float lado)
			{
				var c = Obj(nome, pai, tag);
				c.transform.localPosition = pos;
				var box = c.AddComponent<BoxCollider>();
				box.isTrigger = true;
				box.size = new Vector3(lado, lado, lado);
				return c;
			}
			// Soft tissue first: a reported contact with "TecidoMole" comes from it.
			var nai = Obj("ColisoresNAI", p).transform;
			paciente.collidersNAIdir = new[] {
				Colisor("TecidoMoleNAI", nai, "TecidoMole", Vector3.zero, 1.2f),
				Colisor("AlvoNAI", nai, "Alvo", new Vector3(0.3f, -0.2f, 0.2f), 0.2f),
				Colisor("VeiaNAI", nai, "Veia", new Vector3(0.3f, -0.4f, 0.2f), 0.15f),
				Colisor("OssoNAI", nai, "Osso", new Vector3(0.45f, -0.2f, 0.2f), 0.2f) };
			GameObject[] ColisoresINF(int dente, float x)
			{
				var g = Obj("ColisoresINF" + dente, p).transform;
				return new[] {
					Colisor("AlvoINF" + dente, g, "Alvo", new Vector3(x, 0.3f, 0.3f), 0.2f),
					Colisor("TecidoMoleINF" + dente, g, "TecidoMole", new Vector3(x, 0.35f, 0.3f), 0.4f),
					Colisor("OssoINF" + dente, g, "Osso", new Vector3(x, 0.45f, 0.35f), 0.2f) };
			}
			paciente.collidersINF12 = ColisoresINF(12, 0.1f);
			paciente.collidersINF16 = ColisoresINF(16, 0.4f);
			paciente.collidersINF22 = ColisoresINF(22, -0.1f);
			paciente.collidersINF26 = ColisoresINF(26, -0.4f);
			paciente.collidersToDisable = new[] { Colisor("PeleInferior", p, "Pele", new Vector3(0, -0.5f, 0), 0.8f) };
			// The syringe left in the patient, shown once the play is over.
			var seringaFinal = Obj("SeringaFinal", marcadorPaciente.transform, null, false);
			seringaFinal.AddComponent<MeshRenderer>();
			handlerPaciente.seryngeModel = seringaFinal;
			handlerPaciente.pacienteVirtual = paciente.gameObject;
			handlerPaciente.tutorialTxt = new GameObject[0];
			handlerPaciente.tutorialTxtStr = new Text[0];

			// ---- the syringe marker: the tracked pose and its tip ----
			var marcadorSeringa = Add<TrackableBehaviour>("MarcadorSeringa");
			marcadorSeringa.mTrackableName = "Seringa";
			marcadorSeringa.transform.position = new Vector3(0, 2, 0);
			var handlerSeringa = marcadorSeringa.gameObject.AddComponent<DefaultTrackableEventHandler>();
			var ar2 = Add<SeryngeAR2>("SeringaRastreada", marcadorSeringa.transform);
			ar2.isVR = vr;
			ar2.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.3f, 2, 0.3f);
			ar2.gameObject.AddComponent<MeshRenderer>();
			// The older follower, kept switched off: SeryngeAR2 moves the syringe.
			var antiga = ar2.gameObject.AddComponent<SeryngeAR>();
			antiga.enabled = false;
			// In NAI the tracked tip lies pontaOffsetAdjustment (1.5) past the syringe's tip pivot; INF moves it onto it.
			ar2.pontaPivotTracked = Obj("PontaRastreada", ar2.transform);
			ar2.pontaPivotTracked.transform.localPosition = new Vector3(0, -2.1287f, 0);
			handlerSeringa.seryngeObj = ar2;
			handlerSeringa.seryngeModel = Nenhum<GameObject>();
			handlerSeringa.pacienteVirtual = paciente.gameObject;
			handlerSeringa.tutorialTxt = new[] { aim.tutorialText[0].gameObject, aim.tutorialText[1].gameObject };
			handlerSeringa.tutorialTxtStr = aim.tutorialText;
			handlerPaciente.seryngeObj = ar2;

			// ---- the syringe shown: it follows the tracked pose until the needle meets tissue ----
			var seringa = Obj("Seringa");
			seringa.transform.position = marcadorSeringa.transform.position;
			ar2.syringeObj = seringa;
			antiga.syringeObj = seringa;
			handlerSeringa.seryngeModel2 = seringa;
			ar2.pontaPivot = Obj("PontaPivot", seringa.transform);
			ar2.pontaPivot.transform.localPosition = new Vector3(0, -0.6287f, 0);
			// The needle axis: at rest its tip (pontaRef) sits on the pivot; it slides along y.
			ar2.eixo = Obj("Eixo", ar2.pontaPivot.transform);
			ar2.eixo.transform.localPosition = new Vector3(0, 2, 0);
			var ponta = Obj("PontaAgulha", ar2.eixo.transform, "Ponta");
			ponta.transform.localPosition = new Vector3(0, -2, 0);
			ar2.pontaRef = ponta;
			var distancia = ponta.AddComponent<dist>();
			distancia.alvo = paciente.collidersNAIdir[1];
			distancia.enabled = false;

			var agulha = Add<SeryngeNeedle>("Agulha", ar2.eixo.transform);
			agulha.transform.localPosition = new Vector3(0, -1.5f, 0);
			agulha.seringa = ar2;
			agulha.pontaTracker = ar2.pontaPivotTracked;
			agulha.capsuleCollider = agulha.gameObject.AddComponent<CapsuleCollider>();
			agulha.capsuleCollider.isTrigger = true;
			agulha.capsuleCollider.size = new Vector3(0.05f, 1, 0.05f);
			agulha.gameObject.AddComponent<MeshRenderer>();

			var cabeca = Add<SeryngeNeedleHead>("CabecaAgulha", ar2.eixo.transform);
			cabeca.transform.localPosition = new Vector3(0, -1.95f, 0);
			cabeca.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.05f, 0.1f, 0.05f);
			cabeca.seringa = ar2;
			cabeca.aimButton = aim.gameObject;
			cabeca.needleObj = agulha.gameObject;
			cabeca.agulhaTracker = ar2.gameObject;
			cabeca.pontaTracker = ar2.pontaPivotTracked;
			cabeca.objsToHideOnViewMode = new[] { btnAspirar, btnInjetar };
			var sangue = Add<ParticleSystem>("Sangue", cabeca.transform, "BloodParticle");
			aim.bloodParticle2 = sangue;

			var corpo = Add<SeryngeInternBody>("Corpo", ar2.eixo.transform);
			corpo.seringa = ar2;
			corpo.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.4f, 2, 0.4f);
			corpo.gameObject.AddComponent<MeshRenderer>();
			aim.seringaPresser = Obj("Embolo", corpo.transform);
			aim.seringaPresser.transform.localPosition = new Vector3(0, -1.389494f, 0);
			aim.syringeLiquid = Obj("Liquido", corpo.transform);
			aim.syringeLiquid.transform.localScale = new Vector3(0.5f, 1, 0.5f);
			aim.seringaAR2 = ar2.gameObject;

			// The syringe's own buttons, grown from nothing while the needle is in tissue (model units: 1/100).
			var botoesSeringa = Obj("BotoesSeringa", ar2.eixo.transform).transform;
			botoesSeringa.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			ar2.btnsSeringa = new[] { Obj("BtnSeringaAspirar", botoesSeringa), Obj("BtnSeringaInjetar", botoesSeringa) };
			for (int i = 0; i < 2; i++)
			{
				ar2.btnsSeringa[i].transform.localPosition = new Vector3(30, -50 - 30 * i, 0);
				ar2.btnsSeringa[i].transform.localScale = Vector3.zero;
				ar2.btnsSeringa[i].AddComponent<MeshRenderer>();
			}
			ar2.btnsCanvas = new[] { Obj("BtnCanvasAspirar", canvas, null, false), Obj("BtnCanvasInjetar", canvas, null, false) };
			cabeca.controlBtns = ar2.btnsSeringa;

			// The virtual buttons printed on the syringe marker: covering "Aspirar" pulls the plunger, "Injetar" pushes it.
			foreach (var rotulo in new[] { "Aspirar", "Injetar" })
			{
				var vb = Add<VirtualButtonBehaviour>(rotulo, marcadorSeringa.transform);
				var vbi = vb.gameObject.AddComponent<VirtualBtnInjetar>();
				vbi.strWwarning = rotulo;
				vbi.seringaPresser = aim.seringaPresser;
			}

			// The feedback panel turns to face the camera.
			var painel = Obj("PainelFeedback");
			painel.transform.position = new Vector3(0, 1.5f, -3);
			painel.AddComponent<LookAt>().target = cam.transform;

			if (vr) CenaVRExtras(cam);
		}

		static void CenaVRExtras(Camera cam)
		{
			// The gaze panel: AR_Interaction casts its own ray at the AR_Buttons in front of it.
			var mira = Add<AR_Interaction>("MiraVR");
			mira.transform.position = new Vector3(0, 30, -10);
			var canvas = Obj("CanvasVR").transform;
			mira.aimProgress = new[] { Add<Image>("ProgressoVREsq", canvas), Add<Image>("ProgressoVRDir", canvas) };
			foreach (var (id, yaw) in new[] { ("AR_Button", 0f), ("Voltar", 30f) })
			{
				var b = Add<AR_Button>(id == "AR_Button" ? "BotaoVR" : "BotaoVRVoltar");
				b.id = id;
				b.transform.position = mira.transform.position + Quaternion.Euler(0, yaw, 0) * new Vector3(0, 0, 4);
				b.transform.eulerAngles = new Vector3(0, yaw, 0);
				b.gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.1f);
			}

			var oculos = Add<UpdateTextVRGlasses>("BotaoOculosVR", canvas);
			oculos.btn = oculos.gameObject.AddComponent<Button>();
			oculos.txt = Add<Text>("TextoOculosVR", oculos.transform);
			oculos.translations = new[] {
				"Coloque o celular nos óculos de RV",
				"Place the phone in the VR glasses",
				"Coloque el teléfono en las gafas de RV",
				"Stavite telefon u VR naočare" };
			oculos.translationsDisabled = new[] {
				"Óculos de RV desativados", "VR glasses off", "Gafas de RV desactivadas", "VR naočare isključene" };

			var carregando = Add<Image>("CarregandoVR", canvas);
			carregando.gameObject.AddComponent<LoadingUI>().loadingImg = carregando;

			var modelo = Add<RotateModel>("ModeloSeringaVR");
			modelo.transform.position = new Vector3(0, 31.5f, -6);
			modelo.vel = 30;

			// The head-up display, drawn by its own orthographic camera: its items pinned to the screen's edges.
			var hud = Add<Camera>("CameraHUD");
			hud.orthographic = true;
			hud.orthographicSize = 5;
			hud.transform.position = new Vector3(0, -50, -10);
			foreach (var (nome, pos, offset) in new[] { ("HUDVoltar", POS.LEFT, 0.5f), ("HUDTitulo", POS.TOP, -0.5f) })
			{
				var a = Add<AlignObject>(nome);
				a.transform.position = hud.transform.position + new Vector3(0, 0, 10);
				a.cam = hud;
				a.pos = pos;
				a.offset = offset;
			}
		}

		// A reference the scene leaves empty (None): an object already gone, so it equals null and the filling
		// of unassigned fields leaves it alone.
		static T Nenhum<T>() where T : Object
		{
			var go = Obj("(nenhum)");
			Object r = typeof(T) == typeof(GameObject) ? (Object)go : go.AddComponent(typeof(T));
			Object.Destroy(go);
			return (T)r;
		}
	}
}
