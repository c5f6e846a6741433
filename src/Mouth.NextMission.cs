/*
 * Drives a step-by-step guided injection exercise. Each call to NextMission increments the mission
 * counter, then branches on the procedure code ("NAI" or "INF") and the new counter value. The
 * chosen branch sets which panels and navigation buttons are visible and writes the objective text
 * in the language picked by the "lang" preference. At the needle-placement step, three nested
 * transforms are reset to fixed local poses and the arm is moved onto ponto1. The arm then gets
 * random tilt and yaw, and the resulting poses are stored in the pos/angle fields. The arm then
 * drops in with an iTween animation whose completion calls CanClick. At the final step, those
 * poses are copied again into the _2 fields. The two Finished callbacks call NextMission again,
 * and the remaining setters only store limit values in fields of this partial class.
 */
using UnityEngine;
using UnityEngine.UI;
public partial class Mouth : MonoBehaviour
{
  /// <summary>
  /// The counter is incremented before any test, so each branch describes the step being entered,
  /// e.g. NAI at 3 moves to 4 and places the syringe. Counter values with no matching branch only
  /// change the counter.
  /// </summary>
  public virtual void NextMission()
  {
    currentMission++;
    if (currentProcedure == "NAI")
    {
      if (currentMission == 1)
      {
        if (isStudy)
        {
          // Study mode reveals the transparency panel and moves its slider vertically: y = -140
          // when "UniversityMode" is 1, and -116 for any other value, including when the key is
          // absent (GetInt then returns 0). anchoredPosition returns a struct copy, so it is read,
          // edited and assigned back.
          pnlTransparency.SetActive(true);
          if (PlayerPrefs.GetInt("UniversityMode") == 1)
          {
            float sliderY = -140;
            Vector2 sliderPos = menuFunctions.transparencySlider.anchoredPosition;
            sliderPos.y = sliderY;
            menuFunctions.transparencySlider.anchoredPosition = sliderPos;
          }
          else
          {
            float sliderY = -116;
            Vector2 sliderPos = menuFunctions.transparencySlider.anchoredPosition;
            sliderPos.y = sliderY;
            menuFunctions.transparencySlider.anchoredPosition = sliderPos;
          }

        }


        // Schedules OpenMouthHelp three seconds later. Entering step 2 cancels this, so if the
        // user advances within three seconds the hint never appears.
        Invoke("OpenMouthHelp", 3);
        // Language codes 0 to 3 each map to one string. Any other value leaves objetivoTxt with
        // whatever text it already had.
        if (PlayerPrefs.GetInt("lang") == 0)
          menuFunctions.objetivoTxt.text = "Abra totalmente a boca da paciente";
        else if (PlayerPrefs.GetInt("lang") == 1)
          menuFunctions.objetivoTxt.text = "Fully open the mouth of the patient";
        else if (PlayerPrefs.GetInt("lang") == 2)
          menuFunctions.objetivoTxt.text = "Abrir completamente la boca del paciente";
        else if (PlayerPrefs.GetInt("lang") == 3)
          menuFunctions.objetivoTxt.text = "Otvorite usta pacijenta";
      }
      else if (currentMission == 2)
      {
        // Cancels both pending help invokes and, if the cursor hint is showing, stops its tween
        // before hiding it, so no animation keeps running on a hidden object.
        CancelInvoke("MoveCursorHelp");
        CancelInvoke("OpenMouthHelp");
        if (cursorHelp.active)
        {
          iTween.Stop(cursorHelp);
          cursorHelp.SetActive(false);
        }

        // Both device branches set identical strings, so the device type does not change the text
        // here.
        if (SystemInfo.deviceType == DeviceType.Desktop)
        {
          if (PlayerPrefs.GetInt("lang") == 0)
            menuFunctions.objetivoTxt.text = "Posicione o dedo de referência e toque na seta direita para continuar";
          else if (PlayerPrefs.GetInt("lang") == 1)
            menuFunctions.objetivoTxt.text = "Place the reference finger and tap the right arrow to continue";
          else if (PlayerPrefs.GetInt("lang") == 2)
            menuFunctions.objetivoTxt.text = "Coloque el dedo de referencia y pulse la flecha derecha para continuar";
          else if (PlayerPrefs.GetInt("lang") == 3)
            menuFunctions.objetivoTxt.text = "Postavite prst na pravo mesto i tapnite strelicu za nastavak";
        }
        else
        {
          if (PlayerPrefs.GetInt("lang") == 0)
            menuFunctions.objetivoTxt.text = "Posicione o dedo de referência e toque na seta direita para continuar";
          else if (PlayerPrefs.GetInt("lang") == 1)
            menuFunctions.objetivoTxt.text = "Place the reference finger and tap the right arrow to continue";
          else if (PlayerPrefs.GetInt("lang") == 2)
            menuFunctions.objetivoTxt.text = "Coloque el dedo de referencia y pulse la flecha derecha para continuar";
          else if (PlayerPrefs.GetInt("lang") == 3)
            menuFunctions.objetivoTxt.text = "Postavite prst na pravo mesto i tapnite strelicu za nastavak";
        }

        // At this step the user can only go forward. FinishedReferenceFingerPosition also
        // advances, but only while the counter is exactly 2.
        menuFunctions.btnNextMission.SetActive(true);
        menuFunctions.btnPrevMission.SetActive(false);
      }
      else if (currentMission == 3)
      {
        CheckDedoReferenciaPosition();
        // The button states are swapped from step 2: the back button is available and forward is
        // hidden while the puncture point is chosen.
        menuFunctions.btnNextMission.SetActive(false);
        menuFunctions.btnPrevMission.SetActive(true);
        if (SystemInfo.deviceType == DeviceType.Desktop)
        {
          if (PlayerPrefs.GetInt("lang") == 0)
            menuFunctions.objetivoTxt.text = "Toque no ponto de punção e depois na seta direita para continuar";
          else if (PlayerPrefs.GetInt("lang") == 1)
            menuFunctions.objetivoTxt.text = "Tap on the puncture point and then the right arrow to continue";
          else if (PlayerPrefs.GetInt("lang") == 2)
            menuFunctions.objetivoTxt.text = "Pulse sobre el punto de punción y luego en la flecha derecha para continuar";
          else if (PlayerPrefs.GetInt("lang") == 3)
            menuFunctions.objetivoTxt.text = "Tapnite i označite mesto uboda, a potom strelicu za nastavak";
        }
        else
        {
          if (PlayerPrefs.GetInt("lang") == 0)
            menuFunctions.objetivoTxt.text = "Toque no ponto de punção e depois na seta direita para continuar";
          else if (PlayerPrefs.GetInt("lang") == 1)
            menuFunctions.objetivoTxt.text = "Tap on the puncture point and then the right arrow to continue";
          else if (PlayerPrefs.GetInt("lang") == 2)
            menuFunctions.objetivoTxt.text = "Pulse sobre el punto de punción y luego en la flecha derecha para continuar";
          else if (PlayerPrefs.GetInt("lang") == 3)
            menuFunctions.objetivoTxt.text = "Tapnite i označite mesto uboda, a potom strelicu za nastavak";
        }


      }
      else if (currentMission == 4)
      {
        // Switches to control mode 1, hides the ponto1 marker and shows the controls.
        // SetMaxSyringeY(-60) also resets tocouPonta to false.
        SelectMode(1);
        ponto1.SetActive(false);
        pnlControls.SetActive(true);
        SetMaxSyringeY(-60);
        // Fixed base poses for three levels: rArm_X's parent, rArm's parent and rArm itself. They
        // are applied before any randomisation, so each entry starts from the same pose.
        pos1 = new Vector3(0, 0, 0);
        angle1 = new Vector3(0, 180, 180);
        pos2 = new Vector3(0, 0, 0);
        angle2 = new Vector3(0, 0, 180);
        pos3 = new Vector3(-1.080123f, -5, 0.8832819f);
        angle3 = new Vector3(0, 180, 0);
        rArm_X.transform.parent.gameObject.transform.localEulerAngles = angle1;
        rArm_X.transform.parent.gameObject.transform.localPosition = pos1;
        rArm.transform.parent.gameObject.transform.localEulerAngles = angle2;
        rArm.transform.parent.gameObject.transform.localPosition = pos2;
        rArm.gameObject.transform.localEulerAngles = angle3;
        rArm.gameObject.transform.localPosition = pos3;
        // ponto1 was just deactivated, but its transform position is still readable and is used as
        // the world position of the arm tip.
        rArm.transform.position = ponto1.transform.position + new Vector3(0, 0, 0);
        // Tilt about the parent's forward axis through the arm's position. The int overload of
        // Random.Range excludes its maximum, so a point at y <= -3 gives 10 to 14 degrees and any
        // higher point gives -1 to 14.
        if (!(ponto1.transform.position.y > -3f))
          rArm.transform.parent.transform.RotateAround(rArm.transform.position, rArm.transform.parent.transform.forward, UnityEngine.Random.Range(10, 15));
        else
          rArm.transform.parent.transform.RotateAround(rArm.transform.position, rArm.transform.parent.transform.forward, UnityEngine.Random.Range(-1, 15));
        // Yaw about world down, pivoting on the arm. On the right side, x >= 3 gives 20 to 49
        // degrees, otherwise 0 to 19. On the left side, x <= -3 gives -50 to -21, otherwise -20 to
        // -1. The sign therefore follows the side.
        if (isRightSide)
        {
          if (!(ponto1.transform.position.x < 3f))
            rArm_X.transform.parent.transform.RotateAround(rArm.transform.position, Vector3.down, UnityEngine.Random.Range(20, 50));
          else
            rArm_X.transform.parent.transform.RotateAround(rArm.transform.position, Vector3.down, UnityEngine.Random.Range(0, 20));
        }
        else
        {
          if (!(ponto1.transform.position.x > -3f))
            rArm_X.transform.parent.transform.RotateAround(rArm.transform.position, Vector3.down, UnityEngine.Random.Range(-50, -20));
          else
            rArm_X.transform.parent.transform.RotateAround(rArm.transform.position, Vector3.down, UnityEngine.Random.Range(-20, 0));
        }

        // Replaces the base values with the poses produced by the random rotations, so pos1
        // through angle3 hold this run's starting placement.
        pos1 = rArm_X.transform.parent.gameObject.transform.localPosition;
        angle1 = rArm_X.transform.parent.gameObject.transform.localEulerAngles;
        pos2 = rArm.transform.parent.gameObject.transform.localPosition;
        angle2 = rArm.transform.parent.gameObject.transform.localEulerAngles;
        pos3 = rArm.gameObject.transform.localPosition;
        angle3 = rArm.gameObject.transform.localEulerAngles;
        // zValue keeps the placed local y. The arm is then lifted to local y 5 and tweened back to
        // zValue over 0.5 s in local space. For example, if zValue were -2 the arm would fall 7
        // units. When the tween finishes, iTween sends CanClick to this GameObject, which sets
        // canClick.
        zValue = rArm.transform.localPosition.y;
        float startY = 5;
        Vector3 armPos = rArm.transform.localPosition;
        armPos.y = startY;
        rArm.transform.localPosition = armPos;
        iTween.MoveTo(rArm.gameObject, new Boo.Lang.Hash { { "y", zValue }, { "time", 0.5f }, {"islocal",true},{"oncompletetarget",this.gameObject},{ "oncomplete", "CanClick" } });
        if (SystemInfo.deviceType == DeviceType.Desktop)
        {
          if (PlayerPrefs.GetInt("lang") == 0)
            menuFunctions.objetivoTxt.text = "Encontre o ângulo correto, faça os ajustes finais e toque na seta para continuar";
          else if (PlayerPrefs.GetInt("lang") == 1)
            menuFunctions.objetivoTxt.text = "Find the correct angle, make final adjustments and then tap the arrow to continue";
          else if (PlayerPrefs.GetInt("lang") == 2)
            menuFunctions.objetivoTxt.text = "Encuentra el ángulo correcto, hacer los ajustes finales y luego puntee en la flecha para continuar";
          else if (PlayerPrefs.GetInt("lang") == 3)
            menuFunctions.objetivoTxt.text = "Podesite pravi ugao i izvršite poslednja podešavanja pravca igle, a potom tapnite na strelicu za nastavak";
        }
        else
        {
          if (PlayerPrefs.GetInt("lang") == 0)
            menuFunctions.objetivoTxt.text = "Encontre o ângulo correto, faça os ajustes finais e toque na seta para continuar";
          else if (PlayerPrefs.GetInt("lang") == 1)
            menuFunctions.objetivoTxt.text = "Find the correct angle, make final adjustments and then tap the arrow to continue";
          else if (PlayerPrefs.GetInt("lang") == 2)
            menuFunctions.objetivoTxt.text = "Encuentra el ángulo correcto, hacer los ajustes finales y luego puntee en la flecha para continuar";
          else if (PlayerPrefs.GetInt("lang") == 3)
            menuFunctions.objetivoTxt.text = "Podesite pravi ugao i izvršite poslednja podešavanja pravca igle, a potom tapnite na strelicu za nastavak";
        }


      }
      else if (currentMission == 5)
      {
        // Takes a second snapshot, after the user's adjustments at step 4, into the _2 fields. The
        // step-4 snapshot in pos1 through angle3 is left untouched.
        pos1_2 = rArm_X.transform.parent.gameObject.transform.localPosition;
        angle1_2 = rArm_X.transform.parent.gameObject.transform.localEulerAngles;
        pos2_2 = rArm.transform.parent.gameObject.transform.localPosition;
        angle2_2 = rArm.transform.parent.gameObject.transform.localEulerAngles;
        pos3_2 = rArm.gameObject.transform.localPosition;
        angle3_2 = rArm.gameObject.transform.localEulerAngles;

        // Disables every collider in collidersMission3. An empty array just skips the loop.
        int i = 0;
        for (; i < collidersMission3.Length; i = i + 1)
          collidersMission3[i].enabled = false;
        SetMaxSyringeY(-60);
        SelectMode(2);
        // NAI disables only the first control button, while the INF final step also disables the
        // second.
        btnControlNewUI[0].interactable = false;
        menuFunctions.btnNextMission.SetActive(false);
        menuFunctions.btnPrevMission.SetActive(true);
        if (PlayerPrefs.GetInt("lang") == 0)
          menuFunctions.objetivoTxt.text = "Complete a anestesia";
        else if (PlayerPrefs.GetInt("lang") == 1)
          menuFunctions.objetivoTxt.text = "Complete the anesthesia procedure";
        else if (PlayerPrefs.GetInt("lang") == 2)
          menuFunctions.objetivoTxt.text = "Complete el procedimiento de anestesia";
        else if (PlayerPrefs.GetInt("lang") == 3)
          menuFunctions.objetivoTxt.text = "Dovršite proceduru";
      }
    }
    else if (currentProcedure == "INF")
    {
      // Because of the increment above, this branch runs only when the counter was -1 before the
      // call.
      if (currentMission == 0)
      {
        if (isStudy)
        {

          pnlTransparency.SetActive(true);
          if (PlayerPrefs.GetInt("UniversityMode") == 1)
          {
            float sliderY = -140;
            Vector2 sliderPos = menuFunctions.transparencySlider.anchoredPosition;
            sliderPos.y = sliderY;
            menuFunctions.transparencySlider.anchoredPosition = sliderPos;
          }
          else
          {
            float sliderY = -116;
            Vector2 sliderPos = menuFunctions.transparencySlider.anchoredPosition;
            sliderPos.y = sliderY;
            menuFunctions.transparencySlider.anchoredPosition = sliderPos;
          }

        }


        if (PlayerPrefs.GetInt("lang") == 0)
          menuFunctions.objetivoTxt.text = "Toque no ponto de punção e depois na seta direita para continuar";
        else if (PlayerPrefs.GetInt("lang") == 1)
          menuFunctions.objetivoTxt.text = "Tap on the puncture point and then the right arrow to continue";
        else if (PlayerPrefs.GetInt("lang") == 2)
          menuFunctions.objetivoTxt.text = "Toque en el sitio de la punción y luego en la flecha derecha para continuar";
        else if (PlayerPrefs.GetInt("lang") == 3)
          menuFunctions.objetivoTxt.text = "Tapnite i označite mesto uboda, a potom strelicu za nastavak";
        // Both navigation buttons are hidden while the puncture point is chosen.
        menuFunctions.btnNextMission.SetActive(false);
        menuFunctions.btnPrevMission.SetActive(false);
      }
      else if (currentMission == 1)
      {
        SelectMode(1);
        ponto1.SetActive(false);
        pnlControls.SetActive(true);
        SetMaxSyringeY(-60);
        pos1 = new Vector3(0, 0, 0);
        angle1 = new Vector3(0, 180, 180);
        pos2 = new Vector3(0, 0, 0);
        angle2 = new Vector3(0, 0, 180);
        pos3 = new Vector3(-1.080123f, -5, 0.8832819f);
        angle3 = new Vector3(0, 180, 0);
        rArm_X.transform.parent.gameObject.transform.localEulerAngles = angle1;
        rArm_X.transform.parent.gameObject.transform.localPosition = pos1;
        rArm.transform.parent.gameObject.transform.localEulerAngles = angle2;
        rArm.transform.parent.gameObject.transform.localPosition = pos2;
        rArm.gameObject.transform.localEulerAngles = angle3;
        rArm.gameObject.transform.localPosition = pos3;
        rArm.transform.position = ponto1.transform.position + new Vector3(0, 0, 0);
        // INF uses fixed ranges regardless of where ponto1 lies or which side is set: tilt -30 to
        // -11 degrees and yaw -20 to 19 degrees, both with exclusive maxima.
        rArm.transform.parent.transform.RotateAround(rArm.transform.position, rArm.transform.parent.transform.forward, UnityEngine.Random.Range(-30, -10));
        rArm_X.transform.parent.transform.RotateAround(rArm.transform.position, Vector3.down, UnityEngine.Random.Range(-20, 20));
        // Same pose capture and drop-in sequence as the NAI placement step, including the CanClick
        // callback when the 0.5 s tween ends.
        pos1 = rArm_X.transform.parent.gameObject.transform.localPosition;
        angle1 = rArm_X.transform.parent.gameObject.transform.localEulerAngles;
        pos2 = rArm.transform.parent.gameObject.transform.localPosition;
        angle2 = rArm.transform.parent.gameObject.transform.localEulerAngles;
        pos3 = rArm.gameObject.transform.localPosition;
        angle3 = rArm.gameObject.transform.localEulerAngles;
        zValue = rArm.transform.localPosition.y;
        float startY = 5;
        Vector3 armPos = rArm.transform.localPosition;
        armPos.y = startY;
        rArm.transform.localPosition = armPos;
        iTween.MoveTo(rArm.gameObject, new Boo.Lang.Hash { { "y", zValue }, { "time", 0.5f },{"islocal",true},{"oncompletetarget",this.gameObject}, { "oncomplete", "CanClick" } });
        if (SystemInfo.deviceType == DeviceType.Desktop)
        {

          if (PlayerPrefs.GetInt("lang") == 0)
            menuFunctions.objetivoTxt.text = "Encontre o ângulo correto, faça os ajustes finais e toque na seta para continuar";
          else if (PlayerPrefs.GetInt("lang") == 1)
            menuFunctions.objetivoTxt.text = "Find the correct angle, make final adjustments and then tap the arrow to continue";
          else if (PlayerPrefs.GetInt("lang") == 2)
            menuFunctions.objetivoTxt.text = "Encuentra el ángulo correcto, hacer los ajustes finales y luego puntee en la flecha para continuar";
          else if (PlayerPrefs.GetInt("lang") == 3)
            menuFunctions.objetivoTxt.text = "Podesite pravi ugao i izvršite poslednja podešavanja pravca igle, a potom tapnite na strelicu za nastavak";
        }
        else
        {
          if (PlayerPrefs.GetInt("lang") == 0)
            menuFunctions.objetivoTxt.text = "Encontre o ângulo correto, faça os ajustes finais e toque na seta para continuar";
          else if (PlayerPrefs.GetInt("lang") == 1)
            menuFunctions.objetivoTxt.text = "Find the correct angle, make final adjustments and then tap the arrow to continue";
          else if (PlayerPrefs.GetInt("lang") == 2)
            menuFunctions.objetivoTxt.text = "Encuentra el ángulo correcto, hacer los ajustes finales y luego puntee en la flecha para continuar";
          else if (PlayerPrefs.GetInt("lang") == 3)
            menuFunctions.objetivoTxt.text = "Podesite pravi ugao i izvršite poslednja podešavanja pravca igle, a potom tapnite na strelicu za nastavak";
        }

        // Unlike the NAI placement step, which leaves the buttons as they were, INF shows both
        // navigation buttons here.
        menuFunctions.btnNextMission.SetActive(true);
        menuFunctions.btnPrevMission.SetActive(true);
      }
      else if (currentMission == 2)
      {
        // SetMaxSyringeY only writes tocouPonta and maxSyringeY, so calling it before the snapshot
        // does not affect the recorded poses.
        SetMaxSyringeY(-60);
        pos1_2 = rArm_X.transform.parent.gameObject.transform.localPosition;
        angle1_2 = rArm_X.transform.parent.gameObject.transform.localEulerAngles;
        pos2_2 = rArm.transform.parent.gameObject.transform.localPosition;
        angle2_2 = rArm.transform.parent.gameObject.transform.localEulerAngles;
        pos3_2 = rArm.gameObject.transform.localPosition;
        angle3_2 = rArm.gameObject.transform.localEulerAngles;
        int i = 0;
        for (; i < collidersMission3.Length; i = i + 1)
          collidersMission3[i].enabled = false;
        SelectMode(2);
        // Both the first and second control buttons are made non-interactable for the final INF
        // step.
        btnControlNewUI[1].interactable = false;
        btnControlNewUI[0].interactable = false;
        menuFunctions.btnNextMission.SetActive(false);
        menuFunctions.btnPrevMission.SetActive(true);
        if (PlayerPrefs.GetInt("lang") == 0)
          menuFunctions.objetivoTxt.text = "Complete a anestesia";
        else if (PlayerPrefs.GetInt("lang") == 1)
          menuFunctions.objetivoTxt.text = "Complete the anesthesia procedure";
        else if (PlayerPrefs.GetInt("lang") == 2)
          menuFunctions.objetivoTxt.text = "Complete el procedimiento de anestesia";
        else if (PlayerPrefs.GetInt("lang") == 3)
          menuFunctions.objetivoTxt.text = "Dovršite proceduru";
      }
    }
  }
  /// <summary>
  /// Clears canMove and nothing else. canClick is left unchanged.
  /// </summary>
  public virtual void Stop()
  {
    canMove = false;
  }
  /// <summary>
  /// Target of the iTween oncomplete message sent after the arm finishes dropping in. It is invoked
  /// by name, so renaming it breaks that callback.
  /// </summary>
  public virtual void CanClick()
  {
    canClick = true;
  }
  /// <summary>
  /// -60 acts as the default limit: only that exact value clears tocouPonta, and any other value
  /// sets it. For example, SetMaxSyringeY(-45) gives tocouPonta true and maxSyringeY -45. The
  /// comparison is exact, and -60 is represented exactly as a float.
  /// </summary>
  public virtual void SetMaxSyringeY(float y)
  {
    if (y != -60)
      tocouPonta = true;
    else
    {
      tocouPonta = false;
    }

    maxSyringeY = y;
  }
  public virtual void FinishedReferenceFingerPosition()
  {
    // Advances only when the counter is exactly 2, which for NAI is the reference-finger step. For
    // INF, 2 would become 3, which has no INF branch, so only the counter would change.
    if (currentMission == 2)
    {
      NextMission();
    }

  }
  public virtual void FinishedSyringePosition()
  {
    // Advances unconditionally, whatever the current step.
    NextMission();
  }
  /// <summary>
  /// Stores the value as given, with no check against the matching minimum. The same holds for each
  /// setter below.
  /// </summary>
  public virtual void SetMaxArmPosY(float v)
  {
    maxArmPosY = v;
  }
  public virtual void SetMinArmPosY(float v)
  {
    minArmPosY = v;
  }
  public virtual void SetMaxArmPosX(float v)
  {
    maxArmPosX = v;
  }
  public virtual void SetMinArmPosX(float v)
  {
    minArmPosX = v;
  }
  public virtual void SetMaxArmAngZ(float v)
  {
    maxArmAngZ = v;
  }
  public virtual void SetMinArmAngZ(float v)
  {
    minArmAngZ = v;
  }
  public virtual void SetMaxArmAngX(float v)
  {
    maxArmAngX = v;
  }
  public virtual void SetMinArmAngX(float v)
  {
    minArmAngX = v;
  }
  /// <summary>
  /// Whole-vector limits for rArm_X, kept separately from the single-axis limit fields.
  /// </summary>
  public virtual void SetMaxArmX_Pos(Vector3 v)
  {
    maxArmX_Pos = v;
  }
  public virtual void SetMinArmX_Pos(Vector3 v)
  {
    minArmX_Pos = v;
  }
  /// <summary>
  /// Z-only limits, stored in their own fields beside the full vector limits above.
  /// </summary>
  public virtual void SetMaxArmX_PosZ(float v)
  {
    maxArmX_PosZ = v;
  }
  public virtual void SetMinArmX_PosZ(float v)
  {
    minArmX_PosZ = v;
  }
}
