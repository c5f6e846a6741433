/// <summary>
/// Runs a gaze-operated injection exercise: each frame a ray from this object reads the tag of the
/// collider it hits, and holding it on one button tag for counterLimit seconds fires that button
/// once. Aspirar plays a chain of iTween animations that, when isInVein is set, spawns a blood
/// effect and records an aspiration. Injetar ends the attempt, grades it from isInVein, isInTarget,
/// aspirou and the procedure, shows coloured feedback and starts the Manager's SendUserPlay upload.
/// While gameOver is set only the reset and quit tags respond, and HideFeedback clears the attempt
/// for another try.
/// </summary>
[System.Serializable]
public class AimButton : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Taken from the object tagged Manager in Start, or from a new instance of managerPrefab when
    /// none exists; Injetar needs it for the upload.
    /// </summary>
    public Manager manager;
    public UnityEngine.GameObject managerPrefab;
    public UnityEngine.GameObject loadingTxt;
    /// <summary>
    /// Seconds the ray must stay on one button tag before it fires; also the divisor for the
    /// progress fill.
    /// </summary>
    public float counterLimit;
    public UnityEngine.GameObject backGroundPlane;
    public UnityEngine.GameObject seringaAR2;
    public UnityEngine.GameObject cams;
    public UnityEngine.Camera cam;
    /// <summary>
    /// Tags of the previous and current hits; any difference restarts the dwell counter. The start
    /// values differ, so the first hit counts as a change.
    /// </summary>
    public string lastColliderTag;
    public string currentColliderTag;
    /// <summary>
    /// Dwell time in seconds on the current tag, clamped to 0..counterLimit each frame.
    /// </summary>
    public double counter;
    /// <summary>
    /// Set when a button fires so a held gaze does not fire it again; cleared on any change of tag
    /// or a miss.
    /// </summary>
    public bool pressButton;
    public UnityEngine.GameObject seringaPresser;
    public UnityEngine.GameObject syringeLiquid;
    /// <summary>
    /// Two progress images, indexes 0 and 1, always updated together.
    /// </summary>
    public UnityEngine.UI.Image[] aimProgress;
    /// <summary>
    /// Toggled by the transparency button and forced on by Injetar;
    /// pacienteVirtual.UpdateTransparency is called after each change.
    /// </summary>
    public bool transp;
    public SpriteText transpTxt;
    public Mouth2 pacienteVirtual;
    /// <summary>
    /// Set from outside through IsInTarget and IsInVein, read by Aspirar2 and Injetar, and cleared
    /// by HideFeedback.
    /// </summary>
    public bool isInTarget;
    public bool isInVein;
    public UnityEngine.UI.Text[] feedbackText;
    public UnityEngine.UI.Text[] tutorialText;
    /// <summary>
    /// Set by Injetar and cleared by HideFeedback; while set, Update ignores every button tag
    /// except BtnReset and BtnQuit.
    /// </summary>
    public bool gameOver;
    /// <summary>
    /// Set by Aspirar when its animation starts, whether or not the needle is in a vein; Injetar
    /// requires it for NAI.
    /// </summary>
    public bool aspirou;
    public UnityEngine.ParticleSystem bloodParticle2;
    /// <summary>
    /// Latest clone of bloodParticle2 made by Aspirar2; StopBlood pauses only this one.
    /// </summary>
    public UnityEngine.ParticleSystem currentBloodParticle;
    public UnityEngine.GameObject tutorialTxt;
    /// <summary>
    /// Time.time at Start or at HideFeedback; Injetar subtracts it to get playDuration.
    /// </summary>
    public float playStart;
    public float playDuration;
    /// <summary>
    /// Upload fields: teveAspiracao becomes "1" only after an aspiration in a vein, strSucess stays
    /// "inacabado" until Injetar sets "0" or "1", and nTotalErrors with strE4 to strE6 record the
    /// error found. strE1 to strE3 are never set to anything but empty in this class.
    /// </summary>
    public string teveAspiracao;
    public string strSucess;
    public int nTotalErrors;
    public string strE1;
    public string strE2;
    public string strE3;
    public string strE4;
    public string strE5;
    public string strE6;
    /// <summary>
    /// World distance from ponta to alvo, measured when Injetar runs and sent with the result.
    /// </summary>
    public float distTarget;
    /// <summary>
    /// Found by tag "Ponta" in Start; alvo is not assigned anywhere in this class.
    /// </summary>
    public UnityEngine.GameObject ponta;
    public UnityEngine.GameObject alvo;
    public AimButton()
    {
        this.counterLimit = 1f;
        this.lastColliderTag = "1";
        this.currentColliderTag = "2";
        this.teveAspiracao = "0";
        this.strSucess = "inacabado";
        this.strE1 = string.Empty;
        this.strE2 = string.Empty;
        this.strE3 = string.Empty;
        this.strE4 = string.Empty;
        this.strE5 = string.Empty;
        this.strE6 = string.Empty;
    }

    public virtual void Start()
    {
        // Starts the clock that Injetar turns into playDuration.
        this.playStart = UnityEngine.Time.time;
        // Reuses an object tagged Manager when the scene has one, so no second copy is made;
        // otherwise the prefab is instantiated at the origin.
        if (!UnityEngine.GameObject.FindGameObjectWithTag("Manager"))
        {
            UnityEngine.GameObject managerObject;
            managerObject = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.managerPrefab, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
            this.manager = (Manager)managerObject.GetComponent("Manager");
        }
        else
        {
            this.manager = (Manager)UnityEngine.GameObject.FindGameObjectWithTag("Manager").GetComponent("Manager");
        }
        // Injetar reads this object's position, so an object tagged Ponta has to exist before an
        // injection.
        this.ponta = UnityEngine.GameObject.FindGameObjectWithTag("Ponta");
        string currentProcedure;
        currentProcedure = UnityEngine.PlayerPrefs.GetString("currentProcedure");
        UnityEngine.MonoBehaviour.print("currentProcedure = " + currentProcedure);
        int i;
        // Every tutorial label gets the same text; in VIEW mode it is filled and then hidden,
        // otherwise it gets the placement hint and is shown.
        for (i = 0; i < this.tutorialText.Length; i++)
        {
            if (currentProcedure == "VIEW")
            {
                // lang values 0 to 3 each pick one text; any other value leaves the label's
                // existing text but still hides or shows it.
                if (UnityEngine.PlayerPrefs.GetInt("lang") == 0)
                {
                    this.tutorialText[i].text = "Agulha não disponível no Modo Visualização";
                }
                else if (UnityEngine.PlayerPrefs.GetInt("lang") == 1)
                {
                    this.tutorialText[i].text = "Needle not available in View Mode";
                }
                else if (UnityEngine.PlayerPrefs.GetInt("lang") == 2)
                {
                    this.tutorialText[i].text = "La aguja no está disponible en Modo Visualización";
                }
                else if (UnityEngine.PlayerPrefs.GetInt("lang") == 3)
                {
                    this.tutorialText[i].text = "Brizgalica nije dostupna u Režimu za gledanje";
                }
                this.tutorialText[i].gameObject.SetActive(false);
            }
            else
            {
                if (UnityEngine.PlayerPrefs.GetInt("lang") == 0)
                {
                    this.tutorialText[i].text = "Primeiro, posicione o marcador da seringa na frente da câmera e sempre mantenha-o focalizado";
                }
                else if (UnityEngine.PlayerPrefs.GetInt("lang") == 1)
                {
                    this.tutorialText[i].text = "First, place the syringe tracker in front of the camera and always keep it focused";
                }
                else if (UnityEngine.PlayerPrefs.GetInt("lang") == 2)
                {
                    this.tutorialText[i].text = "En primer lugar, colocar el marcador de la jeringa en frente de la cámara y siempre mantener su atención";
                }
                else if (UnityEngine.PlayerPrefs.GetInt("lang") == 3)
                {
                    this.tutorialText[i].text = "Prvo, postavite brizgalicu ispred kamere i držite je uvek u fokusu.";
                }
                this.tutorialText[i].gameObject.SetActive(true);
            }
        }
    }

    public virtual void ScalePlane()
    {
    }

    public virtual void Update()
    {
        UnityEngine.Ray ray;
        // The ray starts at this object and points along its forward axis; anything farther than
        // 100 units counts as a miss.
        ray = new UnityEngine.Ray(this.transform.position, this.transform.forward);
        UnityEngine.RaycastHit hit;
        if (UnityEngine.Physics.Raycast(ray, out hit, 100f))
        {
            this.lastColliderTag = this.currentColliderTag;
            // A tag outside the button lists below neither fills nor fires, but still clears the
            // counter when it differs from the previous tag.
            this.currentColliderTag = hit.collider.tag;
            if (!this.gameOver)
            {
                // Five button tags respond while the attempt is running.
                if (this.currentColliderTag == "BtnAspirar" || this.currentColliderTag == "BtnInjetar" || this.currentColliderTag == "BtnTransparencia" || this.currentColliderTag == "BtnReset" || this.currentColliderTag == "BtnQuit")
                {
                    if (this.lastColliderTag == this.currentColliderTag)
                    {
                        // Example: with counterLimit 1 and frames of about 0.0167 s, the action
                        // fires on roughly the 60th frame on the same tag.
                        this.counter = this.counter + UnityEngine.Time.deltaTime;
                        UnityEngine.MonoBehaviour.print(this.counter);
                        // Fires once per dwell; the pressButton latch holds until the tag changes
                        // or the ray misses.
                        if (!(this.counter < this.counterLimit) && !this.pressButton)
                        {
                            if (this.currentColliderTag == "BtnInjetar")
                            {
                                this.Injetar();
                            }
                            else if (this.currentColliderTag == "BtnAspirar")
                            {
                                this.Aspirar();
                            }
                            else if (this.currentColliderTag == "BtnTransparencia")
                            {
                                // transp is flipped first, so UpdateTransparency and the label
                                // below both see the new state.
                                this.transp = !this.transp;
                                this.pacienteVirtual.UpdateTransparency();
                                if (this.transp)
                                {
                                    if (UnityEngine.PlayerPrefs.GetInt("lang") == 0)
                                    {
                                        this.transpTxt.text = "Transparência ON";
                                    }
                                    else if (UnityEngine.PlayerPrefs.GetInt("lang") == 1)
                                    {
                                        this.transpTxt.text = "Transparency ON";
                                    }
                                    else if (UnityEngine.PlayerPrefs.GetInt("lang") == 2)
                                    {
                                        this.transpTxt.text = "Transparencia ON";
                                    }
                                    else if (UnityEngine.PlayerPrefs.GetInt("lang") == 3)
                                    {
                                        this.transpTxt.text = "Providnost ON";
                                    }
                                }
                                else
                                {
                                    if (UnityEngine.PlayerPrefs.GetInt("lang") == 0)
                                    {
                                        this.transpTxt.text = "Transparência OFF";
                                    }
                                    else if (UnityEngine.PlayerPrefs.GetInt("lang") == 1)
                                    {
                                        this.transpTxt.text = "Transparency OFF";
                                    }
                                    else if (UnityEngine.PlayerPrefs.GetInt("lang") == 2)
                                    {
                                        this.transpTxt.text = "Transparencia OFF";
                                    }
                                    else if (UnityEngine.PlayerPrefs.GetInt("lang") == 3)
                                    {
                                        this.transpTxt.text = "Providnost OFF";
                                    }
                                }
                                this.transpTxt.SetColor(this.transpTxt.color);
                            }
                            else if (this.currentColliderTag == "BtnReset")
                            {
                                // Reloads the current scene by its index, which discards this
                                // object's state.
                                UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel);
                            }
                            else if (this.currentColliderTag == "BtnQuit")
                            {
                                this.loadingTxt.SetActive(true);
                                // Shows the loading text, then loads the scene at build index 1.
                                UnityEngine.Application.LoadLevel(1);
                            }
                            // Set after the action so the same gaze does not repeat it; the green
                            // rings show the button has fired.
                            this.pressButton = true;
                            this.aimProgress[0].color = UnityEngine.Color.green;
                            this.aimProgress[1].color = UnityEngine.Color.green;
                        }
                    }
                    else
                    {
                        // A button tag reached from a different tag starts from zero.
                        this.counter = 0;
                        this.aimProgress[0].color = new UnityEngine.Color(0.7058824f, 0.7058824f, 0.7058824f, 1f);
                        this.aimProgress[1].color = new UnityEngine.Color(0.7058824f, 0.7058824f, 0.7058824f, 1f);
                        this.pressButton = false;
                    }
                }
            }
            else
            {
                // After an injection only reset and quit work, so the result stays on screen while
                // every other button is ignored.
                if (this.currentColliderTag == "BtnReset" || this.currentColliderTag == "BtnQuit")
                {
                    if (this.lastColliderTag == this.currentColliderTag)
                    {
                        this.counter = this.counter + UnityEngine.Time.deltaTime;
                        if (!(this.counter < this.counterLimit) && !this.pressButton)
                        {
                            if (this.currentColliderTag == "BtnReset")
                            {
                                UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel);
                            }
                            else if (this.currentColliderTag == "BtnQuit")
                            {
                                // This path loads scene 1 without showing loadingTxt.
                                UnityEngine.Application.LoadLevel(1);
                            }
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
            }
            // Any change of tag, button or not, clears the counter, colour and latch, including
            // tags the branches above skip.
            if (this.lastColliderTag != this.currentColliderTag)
            {
                this.counter = 0;
                this.aimProgress[0].color = new UnityEngine.Color(0.7058824f, 0.7058824f, 0.7058824f, 1f);
                this.aimProgress[1].color = new UnityEngine.Color(0.7058824f, 0.7058824f, 0.7058824f, 1f);
                this.pressButton = false;
            }
        }
        else
        {
            // A miss clears the dwell entirely.
            this.counter = 0;
            this.aimProgress[0].color = new UnityEngine.Color(0.7058824f, 0.7058824f, 0.7058824f, 1f);
            this.aimProgress[1].color = new UnityEngine.Color(0.7058824f, 0.7058824f, 0.7058824f, 1f);
            this.pressButton = false;
        }
        // Clamping keeps fillAmount within 0..1; with counterLimit 1, a counter of 0.5 draws half
        // a ring and anything past 1 draws a full one.
        this.counter = UnityEngine.Mathf.Clamp((float)this.counter, 0f, this.counterLimit);
        this.aimProgress[0].fillAmount = System.Convert.ToSingle(this.counter / this.counterLimit);
        this.aimProgress[1].fillAmount = System.Convert.ToSingle(this.counter / this.counterLimit);
    }

    public virtual void Aspirar()
    {
        // Set before the animation, so an injection right after this call already counts as
        // aspirated.
        this.aspirou = true;
        // The three tweens start together; the ScaleTo's oncomplete calls Aspirar2 by name on this
        // object, so renaming that method breaks the chain.
        iTween.MoveTo(this.seringaPresser, iTween.Hash("y", 0f, "time", 1.5f, "islocal", true));
        iTween.ScaleTo(this.syringeLiquid, iTween.Hash("x", 0.48f, "time", 0.3f, "easetype", "linear", "oncompletetarget", this.gameObject, "oncomplete", "Aspirar2"));
        iTween.MoveTo(this.seringaPresser, iTween.Hash("y", -1.56f, "time", 0.3f, "easetype", "linear", "islocal", true));
    }

    public virtual void Aspirar2()
    {
        // The chain goes on: after this 0.1 s scale, EnableAspirarBtn runs and schedules StopBlood
        // one second later.
        iTween.ScaleTo(this.syringeLiquid, iTween.Hash("x", 0.5f, "time", 0.1f, "easetype", "linear", "oncompletetarget", this.gameObject, "oncomplete", "EnableAspirarBtn"));
        // Returns the presser to its rest height, the same value HideFeedback uses.
        iTween.MoveTo(this.seringaPresser, iTween.Hash("y", -1.389494f, "time", 0.1f, "easetype", "linear", "islocal", true));
        // isInVein is read when the first tween ends, not when the aspiration started.
        if (this.isInVein)
        {
            // The clone gets the template's parent, local position and rotation; each aspiration
            // in a vein adds one more clone.
            this.currentBloodParticle = (UnityEngine.ParticleSystem) UnityEngine.Object.Instantiate(this.bloodParticle2);
            this.currentBloodParticle.transform.parent = this.bloodParticle2.transform.parent.transform;
            this.currentBloodParticle.transform.localPosition = this.bloodParticle2.transform.localPosition;
            this.currentBloodParticle.transform.localEulerAngles = this.bloodParticle2.transform.localEulerAngles;
            this.currentBloodParticle.Play();
            // Only an aspiration inside a vein marks teveAspiracao.
            this.teveAspiracao = "1";
        }
    }

    public virtual void EnableAspirarBtn()
    {
        // Invoke calls StopBlood by name after one second.
        this.Invoke("StopBlood", 1f);
    }

    public virtual void StopBlood()
    {
        // No clone exists until an aspiration in a vein has happened, so the check covers that
        // case.
        if (this.currentBloodParticle)
        {
            this.currentBloodParticle.Pause();
        }
    }

    /// <summary>
    /// Called from outside to report the needle's position; the flag is read later by Aspirar2 and
    /// Injetar.
    /// </summary>
    public virtual void IsInTarget(bool b)
    {
        this.isInTarget = b;
    }

    public virtual void IsInVein(bool b)
    {
        this.isInVein = b;
    }

    public virtual void Injetar()
    {
        UnityEngine.GameObject[] bloodParticles;
        // Hides every object tagged BloodParticle before the result is shown.
        bloodParticles = UnityEngine.GameObject.FindGameObjectsWithTag("BloodParticle");
        int i, count;
        for (i = 0, count = bloodParticles.Length; i < count; ++i)
        {
		    UnityEngine.GameObject particle;
            particle = bloodParticles[i];
            particle.SetActive(false);
        }
        // SendMessage calls ShowSeryngeButtons by name on seringaAR2's components, and Unity logs
        // an error when none of them has it.
        this.seringaAR2.SendMessage("ShowSeryngeButtons", false);
        // From here on, Update only accepts reset and quit.
        this.gameOver = true;
        // Update recomputes fillAmount from counter after this call returns, so zeroing counter
        // keeps the rings empty on this frame too.
        this.counter = 0;
        this.aimProgress[0].fillAmount = 0f;
        this.aimProgress[1].fillAmount = 0f;
        // Pushes the presser to local y -4.5 over 1.5 s; HideFeedback brings it back to -1.389494.
        iTween.MoveTo(this.seringaPresser, iTween.Hash("y", -4.5f, "time", 1.5f, "islocal", true));
        // Grading order: a vein hit overrides everything, then a target hit is checked against the
        // procedure, and a miss comes last.
        if (this.isInVein)
        {
            // In a vein: nTotalErrors 2, strE5 "1" and red feedback.
            this.nTotalErrors = 2;
            this.strSucess = "0";
            this.strE5 = "1";
            if (UnityEngine.PlayerPrefs.GetInt("lang") == 0)
            {
                this.feedbackText[0].text = "Você injetou anestésico na corrente sanguínea";
                this.feedbackText[1].text = "Você injetou anestésico na corrente sanguínea";
            }
            else if (UnityEngine.PlayerPrefs.GetInt("lang") == 1)
            {
                this.feedbackText[0].text = "You injected anesthetic in the blood";
                this.feedbackText[1].text = "You injected anesthetic in the blood";
            }
            else if (UnityEngine.PlayerPrefs.GetInt("lang") == 2)
            {
                this.feedbackText[0].text = "Se ha inyectado anestésico en el torrente sanguíneo";
                this.feedbackText[1].text = "Se ha inyectado anestésico en el torrente sanguíneo";
            }
            else if (UnityEngine.PlayerPrefs.GetInt("lang") == 3)
            {
                this.feedbackText[0].text = "Aplikovali ste anestetik u krvni sud";
                this.feedbackText[1].text = "Aplikovali ste anestetik u krvni sud";
            }
            this.feedbackText[0].color = UnityEngine.Color.red;
            this.feedbackText[1].color = UnityEngine.Color.red;
        }
        else
        {
            if (this.isInTarget)
            {
                // Grading uses pacienteVirtual.currentProcedure, while the upload below uses the
                // currentProcedure preference. A target hit with a procedure other than NAI or INF
                // leaves strSucess at "inacabado" and the feedback text unchanged.
                if (this.pacienteVirtual.currentProcedure == "NAI")
                {
                    // NAI also needs an earlier Aspirar call; without one the result is
                    // nTotalErrors 1 with strE4 "1".
                    if (!this.aspirou)
                    {
                        this.nTotalErrors = 1;
                        this.strSucess = "0";
                        this.strE4 = "1";
                        if (UnityEngine.PlayerPrefs.GetInt("lang") == 0)
                        {
                            this.feedbackText[0].text = "Você precisa aspirar antes de injetar";
                            this.feedbackText[1].text = "Você precisa aspirar antes de injetar";
                        }
                        else if (UnityEngine.PlayerPrefs.GetInt("lang") == 1)
                        {
                            this.feedbackText[0].text = "You need to aspire before injection";
                            this.feedbackText[1].text = "You need to aspire before injection";
                        }
                        else if (UnityEngine.PlayerPrefs.GetInt("lang") == 2)
                        {
                            this.feedbackText[0].text = "Es necesario para aspirar antes de la inyección";
                            this.feedbackText[1].text = "Es necesario para aspirar antes de la inyección";
                        }
                        else if (UnityEngine.PlayerPrefs.GetInt("lang") == 3)
                        {
                            this.feedbackText[0].text = "Potrebno je da aspirirate pre aplikacije";
                            this.feedbackText[1].text = "Potrebno je da aspirirate pre aplikacije";
                        }
                    }
                    else
                    {
                        this.strSucess = "1";
                        if (UnityEngine.PlayerPrefs.GetInt("lang") == 0)
                        {
                            this.feedbackText[0].text = "Sucesso!";
                            this.feedbackText[1].text = "Sucesso!";
                        }
                        else if (UnityEngine.PlayerPrefs.GetInt("lang") == 1)
                        {
                            this.feedbackText[0].text = "Success!";
                            this.feedbackText[1].text = "Success!";
                        }
                        else if (UnityEngine.PlayerPrefs.GetInt("lang") == 2)
                        {
                            this.feedbackText[0].text = "¡Éxito!";
                            this.feedbackText[1].text = "¡Éxito!";
                        }
                        else if (UnityEngine.PlayerPrefs.GetInt("lang") == 3)
                        {
                            this.feedbackText[0].text = "Uspešno!";
                            this.feedbackText[1].text = "Uspešno!";
                        }
                        this.feedbackText[0].color = UnityEngine.Color.green;
                        this.feedbackText[1].color = UnityEngine.Color.green;
                    }
                }
                else if (this.pacienteVirtual.currentProcedure == "INF")
                {
                    // INF succeeds on a target hit alone; aspiration is not checked.
                    this.strSucess = "1";
                    if (UnityEngine.PlayerPrefs.GetInt("lang") == 0)
                    {
                        this.feedbackText[0].text = "Sucesso!";
                        this.feedbackText[1].text = "Sucesso!";
                    }
                    else if (UnityEngine.PlayerPrefs.GetInt("lang") == 1)
                    {
                        this.feedbackText[0].text = "Success!";
                        this.feedbackText[1].text = "Success!";
                    }
                    else if (UnityEngine.PlayerPrefs.GetInt("lang") == 2)
                    {
                        this.feedbackText[0].text = "¡Éxito!";
                        this.feedbackText[1].text = "¡Éxito!";
                    }
                    else if (UnityEngine.PlayerPrefs.GetInt("lang") == 3)
                    {
                        this.feedbackText[0].text = "Uspešno!";
                        this.feedbackText[1].text = "Uspešno!";
                    }
                    this.feedbackText[0].color = UnityEngine.Color.green;
                    this.feedbackText[1].color = UnityEngine.Color.green;
                }
            }
            else
            {
                // Outside the target: nTotalErrors 6, strE6 set and red feedback.
                this.strSucess = "0";
                this.nTotalErrors = 6;
                this.strE6 = "nao acertou";
                if (UnityEngine.PlayerPrefs.GetInt("lang") == 0)
                {
                    this.feedbackText[0].text = "Tente de novo";
                    this.feedbackText[1].text = "Tente de novo";
                }
                else if (UnityEngine.PlayerPrefs.GetInt("lang") == 1)
                {
                    this.feedbackText[0].text = "Try again";
                    this.feedbackText[1].text = "Try again";
                }
                else if (UnityEngine.PlayerPrefs.GetInt("lang") == 2)
                {
                    this.feedbackText[0].text = "Inténtalo de nuevo";
                    this.feedbackText[1].text = "Inténtalo de nuevo";
                }
                else if (UnityEngine.PlayerPrefs.GetInt("lang") == 3)
                {
                    this.feedbackText[0].text = "Pokušaj ponovo";
                    this.feedbackText[1].text = "Pokušaj ponovo";
                }
                this.feedbackText[0].color = UnityEngine.Color.red;
                this.feedbackText[1].color = UnityEngine.Color.red;
            }
        }
        // Both feedback labels appear whichever branch ran.
        this.feedbackText[0].gameObject.SetActive(true);
        this.feedbackText[1].gameObject.SetActive(true);
        this.seringaAR2.SendMessage("SetGameOver", true);
        // Forces transparency on so the result is shown with it.
        this.transp = true;
        this.pacienteVirtual.UpdateTransparency();
        // Seconds since playStart; the "0" format rounds to a whole number, so 12.6 becomes "13".
        this.playDuration = UnityEngine.Time.time - this.playStart;
        string currentProcedure;
        currentProcedure = UnityEngine.PlayerPrefs.GetString("currentProcedure");
        int currTooth;
        currTooth = UnityEngine.PlayerPrefs.GetInt("currentTooth");
        // Measured from world positions at the moment of injection; needs both ponta and alvo set.
        this.distTarget = UnityEngine.Vector3.Distance(this.ponta.transform.position, this.alvo.transform.position);
        // Only INF and NAI upload: INF sends the currentTooth number followed by two empty
        // strings, and NAI sends an empty string followed by "0" and "0" in those three places.
        // Any other procedure sends nothing.
        if (currentProcedure == "INF")
        {
            // SendUserPlay runs as a coroutine owned by this component, so it stops if this object
            // is destroyed or its GameObject is deactivated.
            this.StartCoroutine(this.manager.SendUserPlay(false, this.playDuration.ToString("0"), currentProcedure, currTooth.ToString(), string.Empty, string.Empty, this.teveAspiracao, this.strSucess, this.nTotalErrors.ToString(), this.strE1, this.strE2, this.strE3, this.strE4, this.strE5, this.strE6, this.distTarget));
        }
        else if (currentProcedure == "NAI")
        {
            this.StartCoroutine(this.manager.SendUserPlay(false, this.playDuration.ToString("0"), currentProcedure, string.Empty, "0", "0", this.teveAspiracao, this.strSucess, this.nTotalErrors.ToString(), this.strE1, this.strE2, this.strE3, this.strE4, this.strE5, this.strE6, this.distTarget));
        }
    }

    /// <summary>
    /// Undoes Injetar so the same scene can be tried again.
    /// </summary>
    public virtual void HideFeedback()
    {
        this.feedbackText[0].gameObject.SetActive(false);
        this.feedbackText[1].gameObject.SetActive(false);
        // Mirrors the SetGameOver true that Injetar sends to seringaAR2.
        this.seringaAR2.SendMessage("SetGameOver", false);
        this.gameOver = false;
        // Moves the presser back to the rest height used by Aspirar2.
        iTween.MoveTo(this.seringaPresser, iTween.Hash("y", -1.389494f, "time", 0.1f, "easetype", "linear", "islocal", true));
        // Both position flags stay false until the outside code reports again through IsInVein and
        // IsInTarget.
        this.isInVein = false;
        this.isInTarget = false;
        // The next attempt is graded and timed afresh, as after Start.
        this.aspirou = false;
        this.teveAspiracao = "0";
        this.strSucess = "inacabado";
        this.nTotalErrors = 0;
        this.strE4 = string.Empty;
        this.strE5 = string.Empty;
        this.strE6 = string.Empty;
        this.playStart = UnityEngine.Time.time;
    }

    /// <summary>
    /// Same as the gaze quit path: shows loadingTxt, then loads scene 1.
    /// </summary>
    public virtual void BackBtn()
    {
        this.loadingTxt.SetActive(true);
        UnityEngine.Application.LoadLevel(1);
    }
}
