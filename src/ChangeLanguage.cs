/*
 * Shows the translation for the stored language in a UI Text and sizes an optional underline to
 * match it.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable()]
public class ChangeLanguage : MonoBehaviour
{ public Text txt;
public string[] translations;
public RectTransform underline;
public float[] underlineSizes;

// Use this for initialization
public virtual void Start()
{ txt = (Text)GetComponent("Text");
UpdateText();
}

public virtual void UpdateText()
{ if (txt)
txt.text = translations[PlayerPrefs.GetInt("lang")];
if (underline)
underline.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, underlineSizes[PlayerPrefs.GetInt("lang")]);
}
}
