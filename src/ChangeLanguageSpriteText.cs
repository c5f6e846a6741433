using UnityEngine;

[System.Serializable()]
public class ChangeLanguageSpriteText : MonoBehaviour
{ public SpriteText txt;
/// <summary>
/// Indexed by the saved "lang" value; index 0 is used when none is saved.
/// </summary>
public string[] translations;

// Use this for initialization
public virtual void Start()
{ txt = (SpriteText)GetComponent("SpriteText");
if (txt)
{ txt.text = translations[PlayerPrefs.GetInt("lang")];
// Reapplies the current color after the text changes.
txt.SetColor(txt.color);
}
}

// Update is called once per frame
public virtual void Update()
{
}
}
