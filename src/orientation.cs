/*
 * Sets the shared orientation to landscape-left at start and every frame.
 */
using UnityEngine;

public class orientation : MonoBehaviour {
	void Start () {
        globals.Orientation = DeviceOrientation.LandscapeLeft;
    }

    void Update () {
        globals.Orientation = DeviceOrientation.LandscapeLeft;
    }
}
