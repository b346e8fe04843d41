using UnityEngine;

/// <summary>
/// Start and Update are both empty, so this component changes no text.
/// </summary>
public class translator_buy : MonoBehaviour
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
