/*
 * Switches the mouth scene into a per-tooth mode. SetCurrentTooth stores the id. For ids 12, 16,
 * 22 and 26 it aims currentTarget at that tooth's first collider, calls ConfigInf to open the
 * mouth, enables that tooth's colliders and moves the camera pivot to a fixed position. Any other
 * id only moves the camera to a default view. Every id then slides the mouth model locally on z
 * and turns off the right and left target colliders and both cubeAlvos objects.
 */
using System.Collections;
using UnityEngine;

public partial class Mouth : MonoBehaviour
{
    /// <summary>
    /// Tweens both opening values over one second, mouthOpenValue to 50 and mouthOpenValueInf to
    /// 80. iTween calls each "onupdate" method by name on this GameObject, so UpdateMouthOpen and
    /// UpdateMouthOpenInf must be present to receive the values.
    /// </summary>
    public virtual void ConfigInf()
    {
        SetSmallNeedle();
        // Only the first entry is enabled, so collidersToEnable needs at least one element.
        collidersToEnable[0].SetActive(true);
        iTween.ValueTo(gameObject, new Hashtable{{"from", mouthOpenValue}, {"to", 50f}, {"time", 1f}, {"onupdate", "UpdateMouthOpen"}});
        iTween.ValueTo(gameObject, new Hashtable{{"from", mouthOpenValueInf}, {"to", 80f}, {"time", 1f}, {"onupdate", "UpdateMouthOpenInf"}});
    }

    public virtual void SetCurrentTooth(int id)
    {
        currentTooth = id;
        int i;
        if (id == 12)
        {
            // The target comes from element 0, so each tooth's collider array must be non-empty or
            // this indexing throws.
            currentTarget = tooth12Colliders[0].transform;
            ConfigInf();
            i = 0;
            while (i < tooth12Colliders.Length)
            {
                tooth12Colliders[i].SetActive(true);
                ++i;
            }
            iTween.MoveTo(menu.pivotCamera, new Hashtable{{"position", new Vector3(2.6F, 0, 15)}, {"time", 1f}, {"easetype", "easeInOutQuad"}});
        }
        else
        {
            if (id == 16)
            {
                currentTarget = tooth16Colliders[0].transform;
                ConfigInf();
                i = 0;
                while (i < tooth16Colliders.Length)
                {
                    tooth16Colliders[i].SetActive(true);
                    ++i;
                }
                iTween.MoveTo(menu.pivotCamera, new Hashtable{{"position", new Vector3(5.13F, 1.38F, 7.11F)}, {"time", 1f}, {"easetype", "easeInOutQuad"}});
                // Only teeth 16 and 26 disable blocking colliders: indices 0–1 for 16 and 2–3 for
                // 26, so the array needs four entries.
                cantPassCollidersToDisable[0].SetActive(false);
                cantPassCollidersToDisable[1].SetActive(false);
            }
            else
            {
                if (id == 22)
                {
                    currentTarget = tooth22Colliders[0].transform;
                    ConfigInf();
                    i = 0;
                    while (i < tooth22Colliders.Length)
                    {
                        tooth22Colliders[i].SetActive(true);
                        ++i;
                    }
                    iTween.MoveTo(menu.pivotCamera, new Hashtable{{"position", new Vector3(-2.6F, 0, 15)}, {"time", 1f}, {"easetype", "easeInOutQuad"}});
                }
                else
                {
                    if (id == 26)
                    {
                        currentTarget = tooth26Colliders[0].transform;
                        ConfigInf();
                        i = 0;
                        while (i < tooth26Colliders.Length)
                        {
                            tooth26Colliders[i].SetActive(true);
                            ++i;
                        }
                        iTween.MoveTo(menu.pivotCamera, new Hashtable{{"position", new Vector3(-5.13F, 1.38F, 7.11F)}, {"time", 1f}, {"easetype", "easeInOutQuad"}});
                        cantPassCollidersToDisable[2].SetActive(false);
                        cantPassCollidersToDisable[3].SetActive(false);
                    }
                    else
                    {
                        // Unlisted ids skip ConfigInf and leave currentTarget at its previous
                        // value.
                        iTween.MoveTo(menu.pivotCamera, new Hashtable{{"position", new Vector3(0, -4.5F, 6.59F)}, {"time", 1f}, {"easetype", "easeInOutQuad"}});
                    }
                }
            }
        }
        // Runs for every id, listed or not.
        iTween.MoveTo(mouth.gameObject, new Hashtable{{"z", -1.509F}, {"time", 1f}, {"easetype", "easeInOutQuad"}, {"islocal", true}});
        i = 0;
        while (i < rightTargetColliders.Length)
        {
            rightTargetColliders[i].SetActive(false);
            ++i;
        }
        i = 0;
        while (i < leftTargetColliders.Length)
        {
            leftTargetColliders[i].SetActive(false);
            ++i;
        }
        cubeAlvos[0].SetActive(false);
        cubeAlvos[1].SetActive(false);
    }

}
