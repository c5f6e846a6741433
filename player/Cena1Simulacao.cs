// Scene 1, the simulation part: what Mouth (Mouth.cs and its pieces Mouth.*.cs) poses, casts rays at and hears from
// the physics in a run of NAI or INF: the patient's meshes and bones, the gums a tap places the puncture point on,
// the target zones, the syringe with its pivots and contact scripts (Collision2, Collision3, Collision4_pontaAgulha),
// the EZ GUI control buttons (BtnControl, BtnInjetar, BtnMenu "restartSyringe"), the in-play uGUI (mission panel,
// quit dialog, control panel) and the feedback panel with its prefabs. Each part has its own method below, so the
// tutorial, practice and view modes can add to it; everything reaches Mouth through its fields. What stays
// unassigned (art: hand bones, materials' looks, help cursor...) the engine fills.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	public static partial class Scenes
	{
		static partial void Cena1Simulacao(Cena1 c)
		{
			var paciente = c.mouth.transform;
			SimPaciente(c.mouth, paciente);
			Vector3 puncaoNAI = SimGengivas(c, paciente);
			SimAlvos(c, paciente);
			SimSeringa(c.mouth, paciente, puncaoNAI);
			SimMao(c.mouth, paciente);
			SimBotoesEZ(c);
			SimFeedback(c.mouth, SimInterface(c));
		}

		// ---- the patient ----
		// The face (blend shapes open the mouth and lips; ShowMenu and SetCurrentTooth keep it at local z -1.5), the
		// back of the mouth, the tongue, the jaw bone Update poses, and the two bones the needle can meet: tagged Osso,
		// with renderers that ShowFeedback and SetTransparencyBone switch.
		static void SimPaciente(Mouth m, Transform paciente)
		{
			m.mouth = Add<SkinnedMeshRenderer>("Boca", paciente);
			m.mouth.transform.localPosition = new Vector3(0, 0, -1.5f);
			m.mouthBack = Add<SkinnedMeshRenderer>("BocaFundo", m.mouth.transform);
			m.tongue = Add<SkinnedMeshRenderer>("Lingua", m.mouth.transform);
			m.maxilar = Obj("Maxilar", m.mouth.transform);
			// Index 0 opaque, 1 the see-through set SetTransparency fades.
			m.materials = SimMateriais("Pele");
			m.materialsGums = SimMateriais("Gengiva");
			m.materialsTongue = SimMateriais("Lingua");
			m.materialsBone = SimMateriais("Osso");
			m.bones = new[]
			{
				SimColisor("Mandibula", paciente, "Osso", new Vector3(0, -0.6f, 0.7f), new Vector3(3, 0.6f, 1.2f)).gameObject,
				SimColisor("Maxila", paciente, "Osso", new Vector3(0, 0.6f, 0.7f), new Vector3(3, 0.6f, 1.2f)).gameObject,
			};
			foreach (var osso in m.bones) osso.AddComponent<MeshRenderer>().material = m.materialsBone[0];
			m.mouth.material = m.materials[0];
			m.mouthBack.material = m.materialsGums[0];
			m.tongue.material = m.materialsTongue[0];
		}

		static Material[] SimMateriais(string nome)
		{
			return new[] { new Material { name = nome }, new Material { name = nome + "Transparente" } };
		}

		// A box collider (centre and size in world units, the patient standing at the origin unturned).
		static BoxCollider SimColisor(string nome, Transform pai, string tag, Vector3 centro, Vector3 tamanho, bool ativo = true)
		{
			var col = Add<BoxCollider>(nome, pai, tag, ativo);
			col.transform.position = centro;
			col.size = tamanho;
			col.isTrigger = true;
			return col;
		}

		// ---- the gums (tag Gums) a tap places the puncture point on ----
		// NAI (Mouth.Update, mission 3): the tap is read through the main camera, which MenuCam.LadoDireito/LadoEsquerdo
		// turn about the camera pivot; the ray through the screen centre then runs through the pivot (the camera looks
		// at it from 10 units back), so the lower gums stand around the pivot, first on that ray whichever side is
		// chosen. INF (mission 0): SetCurrentTooth moves the pivot over the tooth; each tooth's gums stand on the
		// centre ray of that view, 4 units ahead of the camera (above y -0.8, as the code asks). Returns where the
		// NAI right-side tap lands, found with the engine's own ray cast. (Mouth's collider fields are all set here: a
		// blank collider would stand at the origin, in front of the gums.)
		static readonly int[] dentes = { 12, 16, 22, 26 };
		static readonly Vector3[] pivoDente = { new Vector3(2.6f, 0, 15), new Vector3(5.13f, 1.38f, 7.11f), new Vector3(-2.6f, 0, 15), new Vector3(-5.13f, 1.38f, 7.11f) };

		static Vector3 SimGengivas(Cena1 c, Transform paciente)
		{
			var gengivas = Obj("Gengivas", paciente);
			c.mouth.gumsCollider = new Collider[dentes.Length + 1];
			c.mouth.gumsCollider[0] = SimColisor("GengivaInferior", gengivas.transform, "Gums", Vector3.zero, new Vector3(3, 0.4f, 0.4f));
			for (int i = 0; i < dentes.Length; i++)
				c.mouth.gumsCollider[i + 1] = SimColisor("GengivaDente" + dentes[i], gengivas.transform, "Gums", SimGengivaDente(c, i), new Vector3(0.8f, 0.6f, 0.2f));

			// The view after ChooseSide(0): the pivot turned to yaw -30.
			var pivo = c.rotateCamera.transform;
			var antes = pivo.localRotation;
			pivo.localEulerAngles = new Vector3(0, -30, 0);
			RaycastHit hit;
			bool acertou = Physics.Raycast(c.cam.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0)), out hit, 100);
			pivo.localRotation = antes;
			if (!acertou || hit.collider.tag != "Gums") throw new System.InvalidOperationException("scene 1: the screen centre misses the gums");
			return hit.point;
		}

		static Vector3 SimGengivaDente(Cena1 c, int i)
		{
			return pivoDente[i] + new Vector3(0, 0, c.cam.transform.localPosition.z + 4);
		}

		// ---- where the needle can end ----
		// Per NAI side (rightTargetColliders, leftTargetColliders, which SetIsRightSide switches): the target (Alvo) and
		// the vein (Veia), for Collision4_pontaAgulha on the tip; the target cubes (cubeAlvos: 0 right, 1 left) the
		// feedback view flies to. Per INF tooth (tooth12Colliders...): the target first (SetCurrentTooth aims at it),
		// then the wrong zones Injetar names: AlvoErrado1 distal, 2 mesial, 3 coronal. The inside of the cheek (Dentro,
		// Collision2 marks the needle inside) and the gums' entry (Mission3Collider, collidersMission3). All stand
		// behind the gums as the cameras see them, so taps still land on the gums.
		static void SimAlvos(Cena1 c, Transform paciente)
		{
			var m = c.mouth;
			var alvos = Obj("Alvos", paciente).transform;
			var lados = new[] { 1, -1 };
			m.cubeAlvos = new GameObject[2];
			var colisores = new GameObject[2][];
			for (int i = 0; i < 2; i++)
			{
				string lado = i == 0 ? "Direito" : "Esquerdo";
				var centro = new Vector3(0.9f * lados[i], 0, 0.9f);
				m.cubeAlvos[i] = Obj("CuboAlvo" + lado, alvos, null, false);
				m.cubeAlvos[i].transform.position = centro;
				colisores[i] = new[]
				{
					SimColisor("Alvo" + lado, alvos, "Alvo", centro, new Vector3(0.3f, 0.3f, 0.3f), false).gameObject,
					SimColisor("Veia" + lado, alvos, "Veia", centro + new Vector3(0, 0.3f, 0), new Vector3(0.3f, 0.2f, 0.3f), false).gameObject,
				};
			}
			m.rightTargetColliders = colisores[0];
			m.leftTargetColliders = colisores[1];

			var zonas = new GameObject[dentes.Length][];
			for (int i = 0; i < dentes.Length; i++)
			{
				var apice = SimGengivaDente(c, i) + new Vector3(0, 0, 0.5f);
				var tam = new Vector3(0.3f, 0.3f, 0.3f);
				zonas[i] = new[]
				{
					SimColisor("AlvoDente" + dentes[i], alvos, "Alvo", apice, tam, false).gameObject,
					SimColisor("DistalDente" + dentes[i], alvos, "AlvoErrado1", apice + new Vector3(System.Math.Sign(pivoDente[i].x) * 0.4f, 0, 0), tam, false).gameObject,
					SimColisor("MesialDente" + dentes[i], alvos, "AlvoErrado2", apice - new Vector3(System.Math.Sign(pivoDente[i].x) * 0.4f, 0, 0), tam, false).gameObject,
					SimColisor("CoronalDente" + dentes[i], alvos, "AlvoErrado3", apice + new Vector3(0, -0.4f, 0), tam, false).gameObject,
				};
			}
			m.tooth12Colliders = zonas[0];
			m.tooth16Colliders = zonas[1];
			m.tooth22Colliders = zonas[2];
			m.tooth26Colliders = zonas[3];

			m.cubeDentro = new Collider[] { SimColisor("Dentro", alvos, "Dentro", new Vector3(0, 0, 0.5f), new Vector3(2.5f, 0.5f, 0.4f)) };
			m.collidersMission3 = new Collider[] { SimColisor("EntradaGengiva", alvos, "Mission3Collider", new Vector3(0, 0, 0.35f), new Vector3(3, 0.3f, 0.1f)) };
			m.innerCheekCollisionPoint = Obj("PontoBochecha", paciente);
			m.ponto1 = Obj("PontoPuncao", paciente, null, false);
		}

		// ---- the syringe ----
		// As Mouth, Collision2 and Collision3 read it: Seringa (scale 0.03) > PivoX (rArm_X's parent, turned about the
		// world's down axis in mode 1) > rArm_X, the Z pivot (rArm's parent, turned about its forward in mode 1; Collision2
		// reads parent and parent.parent) > rArm, the arm that slides along its local y, deeper as y falls from -5 to
		// maxSyringeY (Collision2 and a collider on it) > the needle (Collision3), the tip pontaAgulha (Collision4_pontaAgulha,
		// the blood particle), the two points whose on-screen slope steers a push (points_Syringe: back, front) and the
		// barrel (seringaCorpoCollider) with the plunger (syringeArm) and the liquid. The needle points down and into the
		// mouth; the syringe stands where the NAI start pose (NextMission, mission 4) puts the arm on the right-side
		// puncture point at its resting depth, so the snap there keeps y at -5; it starts drawn back, at the pose
		// ResetSeryngeToInitialPos gives.
		static void SimSeringa(Mouth m, Transform paciente, Vector3 puncao)
		{
			var raiz = Obj("Seringa", paciente).transform;
			var agulhaPara = new Vector3(0, -0.586f, 0.81f).normalized;
			raiz.rotation = Quaternion.FromToRotation(Vector3.up, -agulhaPara);
			raiz.localScale = Vector3.one * 0.03f;
			var pivoX = Obj("PivoX", raiz).transform;
			m.rArm_X = Obj("rArm_X", pivoX);
			m.rArm = Obj("rArm", m.rArm_X.transform);
			var braco = m.rArm.transform;
			m.rArm.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
			m.rArm.AddComponent<Collision2>();

			var agulha = Obj("Agulha", braco);
			agulha.transform.localPosition = new Vector3(0, -1, 0);
			m.syringeNeedle = agulha;
			m.syringeNeedleCollider = agulha.AddComponent<CapsuleCollider>();
			m.syringeNeedleCollider.isTrigger = true;
			agulha.AddComponent<Collision3>();
			m.pontaAgulha = Obj("pontaAgulha", braco);
			m.pontaAgulha.transform.localPosition = new Vector3(0, -2, 0);
			m.pontaAgulha.AddComponent<BoxCollider>().isTrigger = true;
			m.pontaAgulha.AddComponent<Collision4_pontaAgulha>();
			m.bloodParticle2 = Add<ParticleSystem>("Sangue", m.pontaAgulha.transform, "BloodParticle");
			m.points_Syringe = new[] { Obj("PontoSeringaTras", braco).transform, Obj("PontoSeringaFrente", braco).transform };
			m.points_Syringe[0].localPosition = new Vector3(0, 10, 0);
			m.points_Syringe[1].localPosition = new Vector3(0, -2, 0);
			var corpo = Add<BoxCollider>("Corpo", braco);
			corpo.transform.localPosition = new Vector3(0, 17, 0);
			corpo.size = new Vector3(3, 30, 3);
			m.seringaCorpoCollider = corpo.gameObject;
			m.syringeArm = Obj("Embolo", corpo.transform);
			m.syringeArm.transform.localPosition = new Vector3(0, -1.389494f, 0);
			m.syringeLiquid = Obj("Liquido", corpo.transform);
			m.syringeLiquid.transform.localScale = new Vector3(0.5f, 1, 1);

			// The NAI start pose (Mouth.NextMission.cs, mission 4) over the puncture point, then drawn back.
			pivoX.localEulerAngles = new Vector3(0, 180, 180);
			m.rArm_X.transform.localEulerAngles = new Vector3(0, 0, 180);
			braco.localEulerAngles = new Vector3(0, 180, 0);
			braco.localPosition = new Vector3(-1.080123f, -5, 0.8832819f);
			raiz.position += puncao - braco.position;
			braco.localPosition = new Vector3(-1.080123f, 27.38002f, 0.8832819f);
		}

		// ---- the operator's hand: the reference finger of each side (its local y and z are what the drag moves and
		// CheckDedoReferenciaPosition judges) ----
		static void SimMao(Mouth m, Transform paciente)
		{
			var mao = Obj("MaoEsquerda", paciente);
			m.leftFinger = Obj("DedoReferenciaLadoDireito", mao.transform);
			m.leftFinger2 = Obj("DedoReferenciaLadoEsquerdo", mao.transform);
		}

		// ---- the EZ GUI buttons (3D, with colliders, on the interface layer far from the patient): mode buttons
		// BtnControl 0-2 (tap BtnControl#id), aspirate and inject (tap BtnInjetar#BtnAspirar, BtnInjetar#BtnInjetar),
		// the syringe reset (tap BtnMenu#restartSyringe) ----
		static void SimBotoesEZ(Cena1 c)
		{
			var m = c.mouth;
			var ez = Obj("ControlesEZ").transform;
			ez.position = new Vector3(0, -100, 0);
			m.btnControl = new BtnControl[3];
			for (int i = 0; i < 3; i++)
			{
				m.btnControl[i] = SimBotaoEZ<BtnControl>("BtnControl" + i, ez, i);
				m.btnControl[i].id = i;
			}
			var aspirar = SimBotaoEZ<BtnInjetar>("BtnAspirar", ez, 3);
			aspirar.isAspirar = true;
			m.btnAspirar = aspirar.gameObject;
			m.btnInjetar = SimBotaoEZ<BtnInjetar>("BtnInjetar", ez, 4).gameObject;
			var reiniciar = SimBotaoEZ<BtnMenu>("BtnRestartSyringe", ez, 5);
			reiniciar.id = "restartSyringe";
			reiniciar.icon = Add<MeshRenderer>("Icone", reiniciar.transform).gameObject;
		}

		static T SimBotaoEZ<T>(string nome, Transform pai, int ordem) where T : Component
		{
			var b = Add<T>(nome, pai);
			b.transform.localPosition = new Vector3(ordem * 2, 0, 0);
			b.gameObject.AddComponent<BoxCollider>();
			b.gameObject.AddComponent<MeshRenderer>();
			return b;
		}

		// ---- the in-play uGUI: the mission panel (objective text, previous and next arrows), the quit button and
		// dialog, the loading note QuitYes shows; the control panel (mode buttons, aspirate and inject, shown once the
		// needle is inside). Hidden until a run shows them. ----
		static Transform SimInterface(Cena1 c)
		{
			var mf = c.menuFunctions;
			var m = c.mouth;
			var canvas = Ui("CanvasSimulacao", mf.transform);
			mf.pnlMissionRect = Ui("PnlMissao", canvas, false);
			mf.pnlMission = mf.pnlMissionRect.gameObject;
			mf.objetivoTxt = Add<Text>("TxtObjetivo", mf.pnlMissionRect);
			mf.btnPrevMission = Chama(Ui("BtnMissaoAnterior", mf.pnlMissionRect, false), mf, "ControlMission", 0).gameObject;
			mf.btnNextMission = Chama(Ui("BtnMissaoSeguinte", mf.pnlMissionRect, false), mf, "ControlMission", 1).gameObject;
			mf.btnQuit = Chama(Ui("BtnSair", canvas, false), mf, "Quit").gameObject;
			mf.pnlQuit = Ui("PnlSair", canvas, false).gameObject;
			Chama(Ui("BtnSim", mf.pnlQuit.transform), mf, "QuitYes");
			Chama(Ui("BtnNao", mf.pnlQuit.transform), mf, "QuitNo");
			mf.loadingTxtCenter = Ui("CarregandoCentro", canvas, false).gameObject;

			var controles = Ui("PnlControles", canvas, false);
			m.pnlControls = controles.gameObject;
			m.btnControlNewUI = new Button[3];
			m.btnControlImageNewUI = new Image[3];
			for (int i = 0; i < 3; i++)
			{
				m.btnControlNewUI[i] = Chama(Add<Button>("BtnModo" + i, controles), m, "SelectMode", i);
				m.btnControlImageNewUI[i] = m.btnControlNewUI[i].gameObject.AddComponent<Image>();
			}
			m.btnAspirarNewUI = Chama(Add<Button>("BtnAspirarUI", controles, null, false), m, "Aspirar");
			m.btnInjetarNewUI = Chama(Add<Button>("BtnInjetarUI", controles, null, false), m, "Injetar");
			return canvas;
		}

		// ---- the feedback: the panel ShowFeedback opens, its right and wrong icons, and the group Injetar fills with
		// one text (or "learn more" button) a message, cloned from the two prefabs ----
		static void SimFeedback(Mouth m, Transform canvas)
		{
			var painel = Ui("PnlFeedback", canvas, false);
			m.feedbackWrongPanel = painel.gameObject;
			m.feedbackCorrectIcon = Ui("IconeCerto", painel, false).gameObject;
			m.feedbackWrongIcon = Ui("IconeErrado", painel, false).gameObject;
			m.feedbackGroup = Ui("GrupoFeedback", painel);
			var texto = Engine.NewPrefab("TxtFeedback");
			texto.AddComponent<RectTransform>();
			m.feedbackTxtPrefab = texto.AddComponent<Text>();
			var botao = Engine.NewPrefab("BtnFeedback");
			botao.AddComponent<RectTransform>();
			botao.AddComponent<Button>();
			m.feedbackButtonPrefab = botao.AddComponent<Text>();
		}
	}
}
