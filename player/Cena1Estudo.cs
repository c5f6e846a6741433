// Scene 1, the study part: the tutorial panel and its text, the practice mode's transparency panel (soft tissue
// and bone sliders, the materials they swap and fade, the aspiration info trigger and panel), and the view
// mode (the Pins with their pivots and names, the tap target off the pins, ViewModeManager's study text,
// panel, line and orthographic camera). What another part of the scene already made is kept as it is.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	public static partial class Scenes
	{
		static partial void Cena1Estudo(Cena1 c)
		{
			var m = c.mouth;
			var mf = c.menuFunctions;
			var vmm = c.viewModeManager;
			var canvas = EstudoUi("CanvasEstudo", null);

			// ---- tutorial ----
			var tutorial = EstudoUi("PnlTutorial", canvas, false);
			m.tutorialPanel = tutorial.gameObject;
			m.tutorialPanelTxt = Add<Text>("TxtTutorial", tutorial);
			// The mission panel whose text gives each step's instruction, where no other part made it.
			if (mf.pnlMission == null)
			{
				mf.pnlMissionRect = EstudoUi("PnlMissao", canvas, false);
				mf.pnlMission = mf.pnlMissionRect.gameObject;
			}
			if (mf.objetivoTxt == null) mf.objetivoTxt = Add<Text>("TxtObjetivo", mf.pnlMission.transform);

			// ---- practice mode: transparency ----
			var transparencia = EstudoUi("PnlTransparencia", canvas, false);
			m.pnlTransparency = transparencia.gameObject;
			var tecidoMole = EstudoUi("SliderTecidoMole", transparencia);
			m.transparencySlider = tecidoMole.gameObject.AddComponent<Slider>();
			m.transparencySlider.value = 1;
			mf.transparencySlider = tecidoMole;
			var rotulo = Obj("Rotulo", tecidoMole);
			rotulo.AddComponent<RectTransform>();
			rotulo.AddComponent<Text>();
			mf.txtSoftIssueTransparency = rotulo.AddComponent<ChangeLanguage>();
			mf.txtSoftIssueTransparency.translations = new[] { "Transparência", "Transparency", "Transparencia", "Providnost" };
			// The bone slider shows in view mode only (GoToViewMode turns it on).
			m.transparencyBoneSlider = EstudoUi("SliderOsso", transparencia, false).gameObject.AddComponent<Slider>();
			m.transparencyBoneSlider.value = 1;

			// The renderers the sliders change and their materials: index 0 opaque, index 1 the one faded by alpha.
			if (m.mouth == null) m.mouth = Add<SkinnedMeshRenderer>("Boca", m.transform);
			if (m.mouthBack == null) m.mouthBack = Add<SkinnedMeshRenderer>("Gengiva", m.transform);
			if (m.tongue == null) m.tongue = Add<SkinnedMeshRenderer>("Lingua", m.transform);
			if (m.bones == null) m.bones = new[] { Add<MeshRenderer>("Mandibula", m.transform).gameObject, Add<MeshRenderer>("Maxila", m.transform).gameObject };
			if (m.materials == null) m.materials = EstudoMateriais("Pele");
			if (m.materialsGums == null) m.materialsGums = EstudoMateriais("Gengiva");
			if (m.materialsTongue == null) m.materialsTongue = EstudoMateriais("Lingua");
			if (m.materialsBone == null) m.materialsBone = EstudoMateriais("Osso");
			m.mouth.material = m.materials[0];
			m.mouthBack.material = m.materialsGums[0];
			m.tongue.material = m.materialsTongue[0];
			m.bones[0].renderer.material = m.materialsBone[0];
			m.bones[1].renderer.material = m.materialsBone[0];

			// The aspiration info: a touch on its trigger opens its panel.
			m.pnlAspiracao = EstudoUi("PnlAspiracaoInfo", canvas, false).gameObject;
			Add<Text>("Texto", m.pnlAspiracao.transform);
			var gatilho = Add<AspirationInfoTrigger>("GatilhoAspiracao", m.transform);
			gatilho.transform.localPosition = new Vector3(2.5f, -1.5f, -1f);
			gatilho.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);

			// ---- view mode ----
			var estudo = EstudoUi("PnlEstudo", canvas, false);
			estudo.anchoredPosition = new Vector2(1000, 360);
			vmm.studyPanel = estudo;
			vmm.studyTxt = Add<Text>("TxtEstudo", estudo);
			vmm.lineStudy = Add<LineRenderer>("LinhaEstudo", canvas, null, false);
			// The camera that draws the line: orthographic, 10 units behind the patient's depth, so the line's end
			// (2000, -5.526, 68) stands at the right edge of the screen.
			vmm.orthoCam = Add<Camera>("CameraOrtografica");
			vmm.orthoCam.orthographic = true;
			vmm.orthoCam.orthographicSize = 1125;
			vmm.orthoCam.transform.position = new Vector3(0, 0, 58);
			vmm.pacienteVirtual = m;

			// The pins, hidden until GoToViewMode shows them; each names its structure in pt, en, es and sr.
			var pinos = Obj("Pinos", m.transform);
			mf.pins = new[]
			{
				EstudoPino(vmm, pinos.transform, "ForameMandibular", new Vector3(1.6f, -0.9f, 1.2f), "Forame mandibular", "Mandibular foramen", "Agujero mandibular", "Foramen mandibulae"),
				EstudoPino(vmm, pinos.transform, "Lingula", new Vector3(1.5f, -0.6f, 1.0f), "Língula", "Lingula", "Língula", "Lingula mandibulae"),
				EstudoPino(vmm, pinos.transform, "RafePterigomandibular", new Vector3(1.1f, -0.5f, 0.6f), "Rafe pterigomandibular", "Pterygomandibular raphe", "Rafe pterigomandibular", "Raphe pterygomandibularis"),
				EstudoPino(vmm, pinos.transform, "NervoLingual", new Vector3(1.3f, -1.1f, 0.9f), "Nervo lingual", "Lingual nerve", "Nervio lingual", "Nervus lingualis"),
				EstudoPino(vmm, pinos.transform, "NervoAlveolarSuperior", new Vector3(-1.2f, 0.6f, -0.4f), "Nervo alveolar superior", "Superior alveolar nerve", "Nervio alveolar superior", "Nervus alveolaris superior"),
			};
			// Off the pins: a touch on what stands behind the patient clears the selection.
			var fora = Add<Pin>("ForaDosPinos", m.transform);
			fora.isNotPin = true;
			fora.viewModeManager = vmm;
			fora.pivot = fora.transform;
			fora.nameStr = new[] { "", "", "", "" };
			fora.transform.localPosition = new Vector3(0, 0, 20);
			fora.gameObject.AddComponent<BoxCollider>().size = new Vector3(200, 200, 1);
		}

		// A uGUI object of the study part: a RectTransform under its parent.
		static RectTransform EstudoUi(string name, Transform parent, bool active = true)
		{
			return Obj(name, parent, null, active).AddComponent<RectTransform>();
		}

		static Material[] EstudoMateriais(string name)
		{
			return new[] { new Material { name = name }, new Material { name = name + "Transparente" } };
		}

		static GameObject EstudoPino(ViewModeManager vmm, Transform parent, string name, Vector3 pos, string pt, string en, string es, string sr)
		{
			var pin = Add<Pin>("Pino" + name, parent, null, false);
			pin.transform.localPosition = pos;
			pin.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
			pin.pivot = Obj("Pivo", pin.transform).transform;
			pin.nameStr = new[] { pt, en, es, sr };
			pin.viewModeManager = vmm;
			return pin.gameObject;
		}
	}
}
