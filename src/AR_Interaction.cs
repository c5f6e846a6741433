/// <summary>
/// Each frame casts a 100-unit ray along this object's forward axis and measures how long it stays
/// on the same AR_Button id. The two aimProgress images fill with that time and turn green once it
/// reaches counterLimit. A change of target or a miss clears the fill, the colour and the latch.
/// </summary>
[System.Serializable]
public class AR_Interaction : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Seconds of steady aim needed to complete a press; the fill ratio also divides by it.
    /// </summary>
    public float counterLimit;
    public string lastColliderId;
    public string currentColliderId;
    /// <summary>
    /// Aim time in seconds on the current id, clamped to 0..counterLimit at the end of each Update.
    /// </summary>
    public double counter;
    /// <summary>
    /// Latch that keeps a completed press from repeating while the ray stays on the same target.
    /// </summary>
    public bool pressButton;
    /// <summary>
    /// Update writes indexes 0 and 1, so the array needs at least two images.
    /// </summary>
    public UnityEngine.UI.Image[] aimProgress;
    public AR_Interaction()
    {
        this.counterLimit = 1f;
        // The two start ids differ, so the first hit frame counts as a change of target and starts
        // from a zero counter.
        this.lastColliderId = "1";
        this.currentColliderId = "2";
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        UnityEngine.Ray ray;
        ray = new UnityEngine.Ray(this.transform.position, this.transform.forward);
        UnityEngine.RaycastHit hit;
        // A hit collider without an AR_Button, such as the floor, counts as a target with an empty id.
        if (UnityEngine.Physics.Raycast(ray, out hit, 100f))
        {
            this.lastColliderId = this.currentColliderId;
            AR_Button button = (AR_Button)hit.collider.gameObject.GetComponent("AR_Button");
            this.currentColliderId = button ? button.id : string.Empty;
            // Time only builds up when the hit button's id equals the literal "AR_Button"; any
            // other id, the empty one included, never fills the ring.
            if (this.currentColliderId == "AR_Button")
            {
                if (this.lastColliderId == this.currentColliderId)
                {
                    this.counter = this.counter + UnityEngine.Time.deltaTime;
                    // The rings go green once and stay green until the target changes or the ray
                    // misses. Example: with counterLimit 1 and 0.02 s frames, the 50th frame on
                    // the same button reaches 1.
                    if (!(this.counter < this.counterLimit) && !this.pressButton)
                    {
                        this.pressButton = true;
                        this.aimProgress[0].color = UnityEngine.Color.green;
                        this.aimProgress[1].color = UnityEngine.Color.green;
                    }
                }
                else
                {
                    this.counter = 0;
                    this.aimProgress[0].color = new UnityEngine.Color(0.7058824f, 0.7058824f, 0.7058824f, 1f);
                    this.aimProgress[1].color = new UnityEngine.Color(0.7058824f, 0.7058824f, 0.7058824f, 1f);
                    this.pressButton = false;
                }
            }
            // Also covers targets that skipped the block above, so leaving any target clears the
            // fill.
            if (this.lastColliderId != this.currentColliderId)
            {
                this.counter = 0;
                this.aimProgress[0].color = new UnityEngine.Color(0.7058824f, 0.7058824f, 0.7058824f, 1f);
                this.aimProgress[1].color = new UnityEngine.Color(0.7058824f, 0.7058824f, 0.7058824f, 1f);
                this.pressButton = false;
            }
        }
        else
        {
            this.counter = 0;
            this.aimProgress[0].color = new UnityEngine.Color(0.7058824f, 0.7058824f, 0.7058824f, 1f);
            this.aimProgress[1].color = new UnityEngine.Color(0.7058824f, 0.7058824f, 0.7058824f, 1f);
            this.pressButton = false;
        }
        // Clamping keeps the fill within 0..1: with limit 1, a counter of 1.3 becomes 1 and fills
        // fully, while 0.25 shows a quarter ring.
        this.counter = UnityEngine.Mathf.Clamp((float)this.counter, 0f, this.counterLimit);
        this.aimProgress[0].fillAmount = System.Convert.ToSingle(this.counter / this.counterLimit);
        this.aimProgress[1].fillAmount = System.Convert.ToSingle(this.counter / this.counterLimit);
    }
}
