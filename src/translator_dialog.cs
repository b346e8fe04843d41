/*
 * Writes the quit-confirmation message and its back and forward button labels in the language
 * chosen in globals.iSettingsLanguage.
 */
using UnityEngine;
using UnityEngine.UI;

public class translator_dialog : MonoBehaviour
{
    public Text txtMessage;
    public Text txtBack;
    public Text txtForward;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // No previous value is cached here, so these three assignments repeat every frame for
        // languages 1–3. A language outside that range leaves the last texts in place.
        if (globals.iSettingsLanguage == 1)
        {
            txtMessage.text = "Olet lopettamassa\nBREAK PRO \nohjelman käyttöä ja taukoliikuntamuistutuksia.";
            txtBack.text = "TAKAISIN";
            txtForward.text = "LOPETA";
        }
        if (globals.iSettingsLanguage == 2)
        {
            txtMessage.text = "You are discontinuing the use of the BREAK PRO program and the \nreminders of  break exercise.";
            txtBack.text = "Cancel";
            txtForward.text = "Stop";
        }
        if (globals.iSettingsLanguage == 3)
        {
            txtMessage.text = "Du håller på att avsluta användningen av programmet BREAK PRO och \npåminnelserna om pausgymnastik.";
            txtBack.text = "Ångra";
            txtForward.text = "Avsluta";
        }
    }
}
