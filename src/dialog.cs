using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Exit confirmation dialog; the displaying flag reports whether it is open.
/// </summary>
public class dialog : MonoBehaviour
{
	public	GameObject	goDialog;

	public	bool		bDisplaying;
	
	public bool Status()
	{
		return bDisplaying;
	}
	
    public void Show()
    {
        goDialog.SetActive(true);
        bDisplaying = true;
    }

    // Use this for initialization
    void Start()
    {
        /***
         * Hide dialog initially
        */
        goDialog.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Back()
    {
        // Cancels a pending quit request before hiding, so choosing Back keeps the app running.
        Application.CancelQuit();
        bDisplaying = false;
        goDialog.SetActive(false);
    }

    public void Close()
    {
        // Quits the application; the dialog state is not reset since the app ends.
        Application.Quit();
    }
}
