using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tooltip panel whose own GameObject is toggled to show or hide it.
/// </summary>
public class Tooltip : MonoBehaviour
{
    public Text txtTooltip;

    /**
     * Show tooltip
    */
    public void TooltipShow()
    {
        gameObject.SetActive(true);
        print("show tip");
    }

    /**
     * Hide tooltip
    */
    public void TooltipHide()
    {
        gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        // Hidden at start so it only appears after TooltipShow is called.
        TooltipHide();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
