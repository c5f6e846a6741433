// Stand-in of the Unity engine's uGUI (UnityEngine.UI): controls hold their values; nothing is drawn.
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}
	public class MaskableGraphic : Graphic { }
	public class Text : MaskableGraphic
	{
		public string text = "";
	}
	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
		public bool fillClockwise = true;
	}

	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white };
	}
	public class Button : Selectable { }
	public class Toggle : Selectable
	{
		public bool isOn;
	}
	public class Slider : Selectable
	{
		/// <summary>What the scene wires to the slider: each listener hears every change of value.</summary>
		public class SliderEvent
		{
			readonly System.Collections.Generic.List<System.Action<float>> ouvintes = new System.Collections.Generic.List<System.Action<float>>();
			public void AddListener(System.Action<float> ouvinte) { ouvintes.Add(ouvinte); }
			public void Invoke(float v) { foreach (var o in ouvintes.ToArray()) o(v); }
		}
		public SliderEvent onValueChanged = new SliderEvent();
		/// <summary>
		/// Changing minValue or maxValue here leaves value as it is, while Unity clamps it again to
		/// the new range.
		/// </summary>
		public float minValue = 0, maxValue = 1;
		float v;
		public float value
		{
			get { return v; }
			set
			{
				float novo = Mathf.Clamp(value, minValue, maxValue);
				if (novo == v) return;
				v = novo;
				onValueChanged.Invoke(v);
			}
		}
	}
	public class InputField : Selectable
	{
		public string text = "";
	}
}
