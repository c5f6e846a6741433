// Small working replacement of the EZ GUI controls the scripts use (SpriteText, UITextField, UIManager,
// UIScrollList), written from their callers: they hold text, colour and focus; nothing is drawn.
using UnityEngine;

// What UIManager.FocusObject holds: any control that can take the keyboard focus.
public interface IUIObject
{
}

// A text drawn as a mesh: its renderer (callers switch txt.renderer.enabled) comes with it.
[RequireComponent(typeof(MeshRenderer))]
public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	// Shows the text in that colour.
	public void SetColor(Color c) { color = c; }
}

// A text input: what is typed is its text, shown by its SpriteText (the first one on it or under it).
public class UITextField : MonoBehaviour, IUIObject
{
	SpriteText shown;
	string value = "";

	public string text
	{
		get { return value; }
		set { this.value = value ?? ""; spriteText.text = this.value; }
	}
	public SpriteText spriteText
	{
		get
		{
			if (shown == null)
			{
				var all = GetComponentsInChildren<SpriteText>(true);
				shown = all.Length > 0 ? all[0] : gameObject.AddComponent<SpriteText>();
				shown.text = value;
			}
			return shown;
		}
	}
}

// The controls' manager: the scene holds one (made on first use when it holds none); it keeps the focus.
public class UIManager : MonoBehaviour
{
	static UIManager current;
	public static UIManager instance
	{
		get
		{
			if (current == null) current = new GameObject("UIManager").AddComponent<UIManager>();
			return current;
		}
	}
	public UIManager() { current = this; }
	// The control that has the keyboard focus.
	public IUIObject FocusObject { get; set; }
}

// Declared by the scripts, never used.
public class UIScrollList : MonoBehaviour
{
}
