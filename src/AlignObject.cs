/// <summary>
/// Places this object on one screen axis: pos picks a pixel coordinate, a camera turns it into a
/// world coordinate, and offset is added before only that axis of the position is replaced. Start
/// schedules Align once, 0.01 s later, unless id is "userIcon"; after that it runs only when
/// called.
/// </summary>
[System.Serializable]
public class AlignObject : UnityEngine.MonoBehaviour
{
    public string id;
    public UnityEngine.Camera cam;
    /// <summary>
    /// World units added after conversion, shifting the object away from the chosen edge or centre
    /// line.
    /// </summary>
    public float offset;
    public POS pos;
    public AlignObject()
    {
        this.id = string.Empty;
        this.offset = 0.5f;
    }

    public virtual void Start()
    {
        // An id of userIcon skips the automatic alignment; Align can still be called directly.
        if (this.id != "userIcon")
        {
            this.Invoke("Align", 0.01f);
        }
    }

    public virtual void Align()
    {
        // Pixel coordinate on the axis named by pos: LEFT and BOTTOM use 0, RIGHT the width, TOP
        // the height, and the centres half the size. Example: a 1024 by 768 screen gives CENTER_X
        // 512 and TOP 768.
        int length;
        length = 0;
        if (this.pos == POS.LEFT)
        {
            length = 0;
        }
        else if (this.pos == POS.RIGHT)
        {
            length = UnityEngine.Screen.width;
        }
        else if (this.pos == POS.CENTER_X)
        {
            // The int cast truncates odd sizes, so a width of 1025 gives 512.
            length = (int)(UnityEngine.Screen.width / 2.0f);
        }
        else if (this.pos == POS.TOP)
        {
            length = UnityEngine.Screen.height;
        }
        else if (this.pos == POS.BOTTOM)
        {
            length = 0;
        }
        else if (this.pos == POS.CENTER_Y)
        {
            length = (int)(UnityEngine.Screen.height / 2.0f);
        }
        // A pos outside these six cases matches no branch, and the object stays where it is.
        switch (this.pos)
        {
            case POS.LEFT:
            case POS.RIGHT:
            case POS.CENTER_X:
                {
                    // Uses cam when assigned, otherwise Camera.main; the point is converted with a
                    // screen depth of 0.
                    if (this.cam)
                    {
                        float x;
                        UnityEngine.Vector3 position;
                        x = this.cam.ScreenToWorldPoint(new UnityEngine.Vector3(length, 0, 0)).x + this.offset;
                        position = this.transform.position;
                        // Only x changes; y and z keep their current values.
                        position.x = x;
                        this.transform.position = position;
                    }
                    else
                    {
                        float xPos;
                        UnityEngine.Vector3 position;
                        xPos = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(length, 0, 0)).x + this.offset;
                        position = this.transform.position;
                        position.x = xPos;
                        this.transform.position = position;
                    }
                    break;
                }

            case POS.TOP:
            case POS.BOTTOM:
            case POS.CENTER_Y:
                {
                    if (this.cam)
                    {
                        float y;
                        UnityEngine.Vector3 position;
                        y = this.cam.ScreenToWorldPoint(new UnityEngine.Vector3(0, length, 0)).y + this.offset;
                        position = this.transform.position;
                        // Only y changes; x and z keep their current values.
                        position.y = y;
                        this.transform.position = position;
                    }
                    else
                    {
                        float yPos;
                        UnityEngine.Vector3 position;
                        yPos = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(0, length, 0)).y + this.offset;
                        position = this.transform.position;
                        position.y = yPos;
                        this.transform.position = position;
                    }
                    break;
                }
        }
    }
}
