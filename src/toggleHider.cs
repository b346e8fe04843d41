using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows this object's Image only while the toggle is on.
/// </summary>
public class toggleHider : MonoBehaviour
{
    public Toggle tgl;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (true == tgl.isOn)
        {
            gameObject.GetComponent<Image>().enabled = true;
        }
        else
        {
            gameObject.GetComponent<Image>().enabled = false;
        }
    }
}
