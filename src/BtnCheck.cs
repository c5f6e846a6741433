/// <summary>
/// Check box on a clickable object: the check flag selects textures[1] when set and textures[0]
/// when clear, and the choice is applied to the renderer's material.
/// </summary>
[System.Serializable]
public class BtnCheck : UnityEngine.MonoBehaviour
{
    public string id = string.Empty;
    public MenuCam menu;
    public SpriteText txt;
    private UnityEngine.Color initialColorTxt;
    private UnityEngine.Color initialColorBG;
    public UnityEngine.Color hitColorTxt;
    public UnityEngine.Color hitColorBG;
    public UnityEngine.Texture[] textures;
    public bool check;

    public virtual void Start()
    {
    }

    public virtual void OnMouseDown()
    {
        // Each press toggles the state, so two presses return to the start; textures needs at
        // least two entries.
        this.check = !this.check;
        if (this.check)
        {
            this.renderer.material.mainTexture = this.textures[1];
        }
        else
        {
            this.renderer.material.mainTexture = this.textures[0];
        }
    }

    public virtual void OnMouseUpAsButton()
    {
    }

    public virtual void OnMouseExit()
    {
    }

    /// <summary>
    /// Sets a given state without toggling and updates the texture to match.
    /// </summary>
    public virtual void Check(bool b)
    {
        this.check = b;
        if (this.check)
        {
            this.renderer.material.mainTexture = this.textures[1];
        }
        else
        {
            this.renderer.material.mainTexture = this.textures[0];
        }
    }
}
