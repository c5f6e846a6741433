/// <summary>
/// One-shot button: Start stores the text and background colours, a press shows the hit colours,
/// and a release over the button disables its collider, dims it and calls mouth.Aspirar or
/// mouth.Injetar depending on isAspirar.
/// </summary>
[System.Serializable]
public class BtnInjetar : UnityEngine.MonoBehaviour
{
    public Mouth mouth;
    public SpriteText txt;
    private UnityEngine.Color initialColorTxt;
    private UnityEngine.Color initialColorBG;
    public UnityEngine.Color hitColorTxt;
    public UnityEngine.Color hitColorBG;
    public bool isAspirar;

    public virtual void Start()
    {
        this.initialColorTxt = this.txt.color;
        this.initialColorBG = this.renderer.material.color;
    }

    public virtual void OnMouseDown()
    {
        this.txt.SetColor(this.hitColorTxt);
        this.renderer.material.color = this.hitColorBG;
    }

    public virtual void OnMouseUpAsButton()
    {
        // Disabling the collider blocks further clicks and makes OnMouseExit skip its restore, so
        // the button stays dimmed; nothing in this class enables it again.
        this.collider.enabled = false;
        this.renderer.material.color = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.5f);
        this.txt.SetColor(new UnityEngine.Color(0, 0, 0, 0.5f));
        if (this.isAspirar)
        {
            this.mouth.Aspirar();
        }
        else
        {
            this.mouth.Injetar();
        }
    }

    public virtual void OnMouseExit()
    {
        // Leaving after a press that was not released here restores the stored colours.
        if (this.collider.enabled)
        {
            this.txt.SetColor(this.initialColorTxt);
            this.renderer.material.color = this.initialColorBG;
        }
    }
}
