using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;

public class localeset : MonoBehaviour
{
    /// <summary>
    /// Resolves only where KERNEL32.DLL exists, so a call elsewhere throws.
    /// </summary>
    [DllImport("KERNEL32.DLL")]
    static extern int GetSystemDefaultLCID();

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
