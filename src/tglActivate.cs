using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Switches its assigned toggle on when SetSelected is called.
/// </summary>
public class tglActivate : MonoBehaviour
{
    public Toggle tglToggle;

    public void SetSelected()
    {
        tglToggle.isOn = true;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
