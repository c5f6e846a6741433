/*
 * Animates a radial loading image without end: FillClockwise tweens the fill from 0 to 1 over one
 * second, and its completion callback starts Unfill, which empties it back and calls FillClockwise
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;

[System.Serializable()]
public class LoadingUI : MonoBehaviour
{ public Image loadingImg;

// Use this for initialization
public virtual void Start() => FillClockwise();

/// <summary>
/// iTween calls this by name on every tween update, passing the current tweened value.
/// </summary>
public virtual void UpdateFill(float f) => loadingImg.fillAmount = f;

public virtual void FillClockwise()
{ loadingImg.fillClockwise = true;
Hash tweenArgs = new Hash();
tweenArgs.Add("from", 0f);
tweenArgs.Add("to", 1f);
tweenArgs.Add("time", 1f);
tweenArgs.Add("easetype", "linear");
tweenArgs.Add("onupdate", "UpdateFill");
tweenArgs.Add("oncomplete", "Unfill");
iTween.ValueTo(gameObject, tweenArgs);
}

public virtual void Unfill()
{ loadingImg.fillClockwise = false;
Hash tweenArgs = new Hash();
tweenArgs.Add("from", 1f);
tweenArgs.Add("to", 0f);
tweenArgs.Add("time", 1f);
tweenArgs.Add("easetype", "linear");
tweenArgs.Add("onupdate", "UpdateFill");
tweenArgs.Add("oncomplete", "FillClockwise");
iTween.ValueTo(gameObject, tweenArgs);
}
}
