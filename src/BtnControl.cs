/// <summary>
/// Clickable control that passes its id to mouth.SelectMode on press and, when showHint is set,
/// shows hinObj while the pointer is over it.
/// </summary>
[System.Serializable]
public class BtnControl : UnityEngine.MonoBehaviour
{
    public int id;
    public Mouth mouth;
    public SpriteText txt;
    public bool showHint;
    public UnityEngine.GameObject hinObj;

    public virtual void Start()
    {
    }

    public virtual void OnMouseDown()
    {
        this.mouth.SelectMode(this.id);
    }

    public virtual void OnMouseEnter()
    {
        if (this.showHint)
        {
            this.hinObj.SetActive(true);
        }
    }

    public virtual void OnMouseExit()
    {
        if (this.showHint)
        {
            this.hinObj.SetActive(false);
        }
    }
}
