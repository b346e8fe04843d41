/*
 * Keeps at least one of eight toggles switched on. When a toggle is the only one left on, it is
 * locked; when the count changes to anything else, all eight are unlocked. Update counts the
 * toggles that are on every frame, but acts only when that count differs from the previous
 * frame's, so the interactable flags are not rewritten each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingOwnTimes : MonoBehaviour
{
    public Toggle tglOwnTime1;

    public Toggle tglOwnTime2;

    public Toggle tglOwnTime3;

    public Toggle tglOwnTime4;

    public Toggle tglOwnTime5;

    public Toggle tglOwnTime6;

    public Toggle tglOwnTime7;

    public Toggle tglOwnTime8;

    /// <summary>
    /// Count seen on the previous frame. Because it starts at 0, the first frame with any toggle on
    /// counts as a change.
    /// </summary>
    private int iGroupCountPrev = 0;

    /// <summary>
    /// Returns 0 to 8, one for each toggle that is on.
    /// </summary>
    private int iCountSelectedGroups()
    {
        int iGroups = 0;

        if (tglOwnTime1.isOn) iGroups++;
        if (tglOwnTime2.isOn) iGroups++;
        if (tglOwnTime3.isOn) iGroups++;
        if (tglOwnTime4.isOn) iGroups++;
        if (tglOwnTime5.isOn) iGroups++;
        if (tglOwnTime6.isOn) iGroups++;
        if (tglOwnTime7.isOn) iGroups++;
        if (tglOwnTime8.isOn) iGroups++;

        return iGroups;
    }

    /// <summary>
    /// Only called when exactly one toggle is on, so in practice it locks that single toggle while
    /// the toggles that are off stay interactable.
    /// </summary>
    private void DisableSelectedGroups()
    {
        if (tglOwnTime1.isOn) tglOwnTime1.interactable = false;
        if (tglOwnTime2.isOn) tglOwnTime2.interactable = false;
        if (tglOwnTime3.isOn) tglOwnTime3.interactable = false;
        if (tglOwnTime4.isOn) tglOwnTime4.interactable = false;
        if (tglOwnTime5.isOn) tglOwnTime5.interactable = false;
        if (tglOwnTime6.isOn) tglOwnTime6.interactable = false;
        if (tglOwnTime7.isOn) tglOwnTime7.interactable = false;
        if (tglOwnTime8.isOn) tglOwnTime8.interactable = false;
    }

    /// <summary>
    /// Restores all eight, including a toggle locked earlier, for example when the count goes from
    /// 1 to 2, or to 0.
    /// </summary>
    private void EnableGroups()
    {
        tglOwnTime1.interactable = true;
        tglOwnTime2.interactable = true;
        tglOwnTime3.interactable = true;
        tglOwnTime4.interactable = true;
        tglOwnTime5.interactable = true;
        tglOwnTime6.interactable = true;
        tglOwnTime7.interactable = true;
        tglOwnTime8.interactable = true;
    }


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        /*
         * Disable group selection if only one group is left on
        */
        int iCurrCount = iCountSelectedGroups();

        // Example: turning a second toggle on moves the count from 1 to 2, so EnableGroups runs.
        // Turning it off again goes from 2 to 1 and locks the remaining toggle.
        if (iCurrCount != iGroupCountPrev)
        {
            // Counts a second time rather than reusing iCurrCount; both counts read the same
            // toggles in the same frame.
            if (1 == iCountSelectedGroups())
            {
                DisableSelectedGroups();
            }
            else
            {
                EnableGroups();
            }
        }

        // Stored after the check so that the next frame compares against this frame's count.
        iGroupCountPrev = iCurrCount;
    }
}
