// Scene 1, the study part: the tutorial panel's text, the practice mode's transparency panel (soft tissue and bone
// sliders) and aspiration info (trigger and panel), and the view mode: the Pins with their pivots and names, the tap
// target off the pins, ViewModeManager's study text, panel, line and orthographic camera. The renderers and materials
// the sliders change, and the mission panel the tutorial writes to, are the simulation part's.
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
			var canvas = Ui("CanvasEstudo", null);

			// ---- tutorial: the panel (the older panel's OK button may already stand under it) and its text ----
			if (!m.tutorialPanel) m.tutorialPanel = Ui("PnlTutorial", canvas, false).gameObject;
			m.tutorialPanelTxt = Add<Text>("TxtTutorial", m.tutorialPanel.transform);
			Chama(Ui("BtnTutorialOK", m.tutorialPanel.transform), mf, "BtnTutorialOK");

			// ---- practice mode: transparency ----
			var transparencia = Ui("PnlTransparencia", canvas, false);
			m.pnlTransparency = transparencia.gameObject;
			var tecidoMole = Ui("SliderTecidoMole", transparencia);
			// Each slider's value change and pointer down and up run Mouth's methods, as the scene's events do.
			m.transparencySlider = Chama(Chama(Chama(tecidoMole.gameObject.AddComponent<Slider>(), m, "SetTransparency"), m, "TransparencyMouseDown"), m, "TransparencyMouseUp");
			m.transparencySlider.value = 1;
			m.transparencySlider.onValueChanged.AddListener(v => m.SetTransparency());
			mf.transparencySlider = tecidoMole;
			var rotulo = Obj("Rotulo", tecidoMole);
			rotulo.AddComponent<RectTransform>();
			rotulo.AddComponent<Text>();
			mf.txtSoftIssueTransparency = rotulo.AddComponent<ChangeLanguage>();
			mf.txtSoftIssueTransparency.translations = new[] { "Transparência", "Transparency", "Transparencia", "Providnost" };
			// The bone slider shows in view mode only (GoToViewMode turns it on).
			m.transparencyBoneSlider = Chama(Chama(Chama(Ui("SliderOsso", transparencia, false).gameObject.AddComponent<Slider>(), m, "SetTransparencyBone"), m, "TransparencyMouseDown"), m, "TransparencyMouseUp");
			m.transparencyBoneSlider.value = 1;
			m.transparencyBoneSlider.onValueChanged.AddListener(v => m.SetTransparencyBone());

			// The aspiration info: a touch on its trigger opens its panel.
			m.pnlAspiracao = Ui("PnlAspiracaoInfo", canvas, false).gameObject;
			Add<Text>("Texto", m.pnlAspiracao.transform);
			// Its 3D button stands on the interface layer, far from the patient, so rays at the gums never meet it.
			var gatilho = Add<AspirationInfoTrigger>("GatilhoAspiracao");
			gatilho.transform.position = new Vector3(20, -100, 0);
			gatilho.gameObject.AddComponent<BoxCollider>();

			// ---- view mode ----
			var estudo = Ui("PnlEstudo", canvas, false);
			estudo.anchoredPosition = new Vector2(1000, 360);
			vmm.studyPanel = estudo;
			vmm.studyTxt = Add<Text>("TxtEstudo", estudo);
			vmm.lineStudy = Add<LineRenderer>("LinhaEstudo", canvas, null, false);
			// The camera that draws the line, orthographic: a pin as deep as the patient (10 units from the main camera)
			// lands 10 units ahead of it, at z 68, as the line's fixed end (2000, -5.526, 68) at the screen's right edge.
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
