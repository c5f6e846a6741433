/*
 * Switches the syringe between three tool modes and runs the timed aspiration animation.
 * SelectMode records the mode, turns the syringe-body and arm colliders on or off, and tints the
 * matching button. Aspirar forces mode 2, then chains iTween callbacks by method name: Aspirar,
 * then Aspirar2, then EnableAspirarBtn, and finally StopBlood one second later. The shared flags
 * estaAspirando, aspirou, teveAspiracao and aspiracaoPositiva record that the sequence ran and
 * whether blood was drawn.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityEngine.UI;

public partial class Mouth : MonoBehaviour
{
    /// <summary>
    /// id must be a valid index into btnControlNewUI. The tutorial branch skips every guard, while
    /// the normal branch does nothing once gameOver is set.
    /// </summary>
    public virtual void SelectMode(int id)
    {
        if (isTutorial)
        {
            currentMode = id;
            if (currentMode == 2)
                seringaCorpoCollider.GetComponent<Collider>().enabled = false;
            else
                seringaCorpoCollider.GetComponent<Collider>().enabled = true;
            if (currentMode == 0)
                rArm.GetComponent<Collider>().enabled = true;
            else if (currentMode == 1)
            {
                // In mode 1 the arm collider is only switched off after tocouPonta. Otherwise it
                // keeps whatever state the previous mode left.
                if (tocouPonta)
                    rArm.GetComponent<Collider>().enabled = false;
            }
            else if (currentMode == 2)
            {
                rArm.GetComponent<Collider>().enabled = true;
            }
            // Every button is reset to a white normal colour with an orange highlight and press
            // tint. The selected one then also gets an orange normal colour, so it alone stays
            // tinted.
            for (int i = 0; i < btnControlNewUI.Length; i++)
            {
                Color32 c = Color.white;

                // ColorBlock is a struct, so it must be copied, edited and assigned back for the
                // button to change.
                ColorBlock cb1 = btnControlNewUI[i].colors;
                cb1.normalColor = c;
                btnControlNewUI[i].colors = cb1;

                Color32 hc = new Color32(255, 200, 120, 255);
                ColorBlock cb2 = btnControlNewUI[i].colors;
                cb2.highlightedColor = hc;
                btnControlNewUI[i].colors = cb2;

                Color32 pc = new Color32(255, 200, 120, 255);
                ColorBlock cb3 = btnControlNewUI[i].colors;
                cb3.pressedColor = pc;
                btnControlNewUI[i].colors = cb3;
            }

            Color32 co = new Color32(255, 200, 120, 255);
            ColorBlock cb4 = btnControlNewUI[id].colors;
            cb4.normalColor = co;
            btnControlNewUI[id].colors = cb4;

            Color32 hco = new Color32(255, 200, 120, 255);
            ColorBlock cb5 = btnControlNewUI[id].colors;
            cb5.highlightedColor = hco;
            btnControlNewUI[id].colors = cb5;

            Color32 pc3 = new Color32(255, 200, 120, 255);
            ColorBlock cb6 = btnControlNewUI[id].colors;
            cb6.pressedColor = pc3;
            btnControlNewUI[id].colors = cb6;
        }
        else if (!gameOver)
        {
            // Example: in mission 5, id 0 is always refused, and id 1 is refused until the needle
            // is inside. In other missions, id 0 is refused only while the needle is inside.
            if (id == 0 && needleIsInside)
                return;
            if (currentMission == 5 && id == 1 && !needleIsInside)
                return;
            if (id == 0 && currentMission == 5)
                return;
            currentMode = id;
            if (currentMode == 2)
                seringaCorpoCollider.GetComponent<Collider>().enabled = false;
            else
                seringaCorpoCollider.GetComponent<Collider>().enabled = true;
            if (currentMode == 0)
                rArm.GetComponent<Collider>().enabled = true;
            else if (currentMode == 1)
            {
                if (tocouPonta)
                    rArm.GetComponent<Collider>().enabled = false;
            }
            else if (currentMode == 2)
            {
                rArm.GetComponent<Collider>().enabled = true;
            }
            for (int i = 0; i < btnControlNewUI.Length; i++)
            {
                Color32 c = Color.white;

                ColorBlock cb1 = btnControlNewUI[i].colors;
                cb1.normalColor = c;
                btnControlNewUI[i].colors = cb1;

                Color32 hc = new Color32(255, 200, 120, 255);
                ColorBlock cb2 = btnControlNewUI[i].colors;
                cb2.highlightedColor = hc;
                btnControlNewUI[i].colors = cb2;

                Color32 pc = new Color32(255, 200, 120, 255);
                ColorBlock cb3 = btnControlNewUI[i].colors;
                cb3.pressedColor = pc;
                btnControlNewUI[i].colors = cb3;
            }

            Color32 co = new Color32(255, 200, 120, 255);
            ColorBlock cb4 = btnControlNewUI[id].colors;
            cb4.normalColor = co;
            btnControlNewUI[id].colors = cb4;

            Color32 hco = new Color32(255, 200, 120, 255);
            ColorBlock cb5 = btnControlNewUI[id].colors;
            cb5.highlightedColor = hco;
            btnControlNewUI[id].colors = cb5;

            Color32 pc3 = new Color32(255, 200, 120, 255);
            ColorBlock cb6 = btnControlNewUI[id].colors;
            cb6.pressedColor = pc3;
            btnControlNewUI[id].colors = cb6;
        }
    }

    public virtual void Aspirar()
    {
        btnAspirarNewUI.interactable = false;
        estaAspirando = true;
        rArm.GetComponent<Collider>().enabled = true;
        SelectMode(2);
        aspirou = true;
        // Shrinks the liquid to 0.48 over 0.3 s while the arm moves back. On completion iTween
        // calls "Aspirar2" on this object by name, so renaming that method breaks the chain.
        iTween.ScaleTo(syringeLiquid, iTween.Hash("x", 0.48f, "time", 0.3f, "easetype", "linear", "oncompletetarget", gameObject, "oncomplete", "Aspirar2"));
        iTween.MoveTo(syringeArm, iTween.Hash("y", -1.56f, "time", 0.3f, "easetype", "linear", "islocal", true));
    }

    public virtual void Aspirar2()
    {
        if (isInVein)
        {
            // Each aspiration in a vein clones a new particle system under the template's parent.
            // currentBloodParticle then points only to the newest clone.
            currentBloodParticle = (ParticleSystem)UnityEngine.Object.Instantiate(bloodParticle2);
            currentBloodParticle.transform.parent = bloodParticle2.transform.parent.transform;
            currentBloodParticle.transform.localPosition = bloodParticle2.transform.localPosition;
            currentBloodParticle.transform.localEulerAngles = bloodParticle2.transform.localEulerAngles;
            currentBloodParticle.Play();
            teveAspiracao = "1";
            aspiracaoPositiva = true;
        }
        // Restores the liquid to 0.5 and the arm to its rest height over 0.1 s, then calls
        // "EnableAspirarBtn".
        iTween.ScaleTo(syringeLiquid, iTween.Hash("x", 0.5f, "time", 0.1f, "easetype", "linear", "oncompletetarget", gameObject, "oncomplete", "EnableAspirarBtn"));
        iTween.MoveTo(syringeArm, iTween.Hash("y", -1.389494f, "time", 0.1f, "easetype", "linear", "islocal", true));
    }

    public virtual void EnableAspirarBtn()
    {
        estaAspirando = false;
        btnAspirarNewUI.interactable = true;
        // Invoke resolves "StopBlood" by name, so the blood plays for one second after the button
        // returns.
        Invoke("StopBlood", 1f);
    }

    public virtual void StopBlood()
    {
        if (currentBloodParticle)
            currentBloodParticle.Pause();
    }
}
