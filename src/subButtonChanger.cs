/*
 * Shows firstImage while the toggle is on and secondImage while it is off, setting the sprite on
 * the first frame and afterwards only when the toggle changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class subButtonChanger : MonoBehaviour
{
    /// <summary>
    /// Forces the sprite to be set on the first frame.
    /// </summary>
    private bool bInit = true;
    public Toggle toggle;
    public Image myButton;
    public Sprite firstImage;
    public Sprite secondImage;

    private bool bPrev;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (bPrev != toggle.isOn || bInit)
        {
            if (true == toggle.isOn)
            {
                myButton.sprite = firstImage;
            }
            else
            {
                myButton.sprite = secondImage;
            }
        }

        bPrev = toggle.isOn;

        if (true == bInit)
        {
            bInit = false;
        }
    }
}
