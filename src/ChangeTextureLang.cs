using UnityEngine;

/// <summary>
/// Needs one texture per language index, read once at start.
/// </summary>
[System.Serializable()]
public class ChangeTextureLang : MonoBehaviour
{ public Texture[] langTextures;

// Use this for initialization
public virtual void Start() => renderer.material.mainTexture = langTextures[PlayerPrefs.GetInt("lang")];

// Update is called once per frame
public virtual void Update()
{
}
}
