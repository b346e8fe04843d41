using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using UnityEngine.Networking;
using System;


/// <summary>
/// Has no behaviour; both Unity callbacks are empty.
/// </summary>
public class screensaver : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
