using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the exercise area references and records the small-screen flag at start.
/// </summary>
public class areaScaler : MonoBehaviour {
    public RectTransform    exArea;
    public GameObject       exGroups;

    // Use this for initialization
    void Start () {
        // The flag is stored globally before any area adjustment so other scripts can read it.
        globals.bGuiSmallScreen = globals.isSmallScreen();

        /* Adjust middle area if needed */
        shrinkMiddleArea();
    }

    public void expandMiddleArea()
    {
    }

    public void shrinkMiddleArea()
    {
    }
}
