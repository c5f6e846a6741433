/// <summary>
/// Serializable Unity component holding only a string id; Start and DoAction are empty.
/// </summary>
[System.Serializable]
public class AR_Button : UnityEngine.MonoBehaviour
{
    public string id;
    public AR_Button()
    {
        this.id = string.Empty;
    }
    public virtual void Start()
    {
    }

    public virtual void DoAction()
    {
    }
}
