using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;

[System.Serializable()]
public class LoadingUI : MonoBehaviour
{ public Image loadingImg;

// Use this for initialization
public virtual void Start() => FillClockwise();

public virtual void UpdateFill(float f) => loadingImg.fillAmount = f;

/// <summary>
/// Fills from 0 to 1 over one second, then Unfill empties it, which calls back here, so the loop
/// never ends.
/// </summary>
public virtual void FillClockwise()
{ loadingImg.fillClockwise = true;
GameObject __tweenComponent = (GameObject)gameObject;
Hash __tweenArgs = new Hash();
__tweenArgs.Add((object)"from", (object)0f);
__tweenArgs.Add((object)"to", (object)1f);
__tweenArgs.Add((object)"time", (object)1f);
__tweenArgs.Add((object)"easetype", (object)"linear");
// iTween calls these by method name, so renaming UpdateFill, Unfill or FillClockwise silently
// breaks the loop.
__tweenArgs.Add((object)"onupdate", (object)"UpdateFill");
__tweenArgs.Add((object)"oncomplete", (object)"Unfill");
iTween.ValueTo(__tweenComponent, (Hash)__tweenArgs);
}

public virtual void Unfill()
{ loadingImg.fillClockwise = false;
GameObject __tweenComponent1 = (GameObject)gameObject;
Hash __tweenArgs1 = new Hash();
__tweenArgs1.Add((object)"from", (object)1f);
__tweenArgs1.Add((object)"to", (object)0f);
__tweenArgs1.Add((object)"time", (object)1f);
__tweenArgs1.Add((object)"easetype", (object)"linear");
__tweenArgs1.Add((object)"onupdate", (object)"UpdateFill");
__tweenArgs1.Add((object)"oncomplete", (object)"FillClockwise");
iTween.ValueTo(__tweenComponent1, (Hash)__tweenArgs1);
}
}
