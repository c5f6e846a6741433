// Small working replacement of the EZ GUI controls the scripts use (SpriteText, UITextField, UIManager,
// UIScrollList), written from their callers: they hold text, colour and focus; nothing is drawn.
using UnityEngine;

public interface IUIObject
{
}

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public void SetColor(Color c) { color = c; }
	public string Text { get { return text; } set { text = value; } }
}

public class UITextField : MonoBehaviour, IUIObject
{
	SpriteText shown;
	string value = "";

	// The text typed in the field; the field shows it through its SpriteText.
	public string text
	{
		get { return value; }
		set { this.value = value ?? ""; if (spriteText != null) spriteText.text = this.value; }
	}
	public SpriteText spriteText
	{
		get
		{
			if (shown == null)
			{
				shown = GetComponentsInChildren<SpriteText>(true) is SpriteText[] all && all.Length > 0 ? all[0] : gameObject.AddComponent<SpriteText>();
				shown.text = value;
			}
			return shown;
		}
	}
}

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
