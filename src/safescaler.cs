/*
 * Keeps a UI panel fitted to the screen's safe area. Each frame, Update reads Screen.safeArea.
 * When it differs from the last applied rect, ApplySafeArea divides its pixel corners by the
 * screen size to get 0–1 anchors.
 */
using UnityEngine;

public class safescaler : MonoBehaviour
{
    public RectTransform panel = null;

    Rect lastSafeArea = new Rect(0, 0, 0, 0);

    Rect GetSafeArea()
    {
        return Screen.safeArea;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    void ApplySafeArea(Rect area)
    {
        // For example, a 1000×2000 screen with a safe area at (0,100) of size 1000×1800 gives
        // anchors (0,0.05) to (1,0.95).
        var anchorMin = area.position;
        var anchorMax = area.position + area.size;

        anchorMin.x /= Screen.width;
        anchorMin.y /= Screen.height;
        anchorMax.x /= Screen.width;
        anchorMax.y /= Screen.height;

        panel.anchorMin = anchorMin;
        panel.anchorMax = anchorMax;

        lastSafeArea = area;
    }



    // Update is called once per frame
    void Update()
    {

        Rect safeArea = GetSafeArea();

        if (safeArea != lastSafeArea)
        {
            ApplySafeArea(safeArea);
        }
    }
}
