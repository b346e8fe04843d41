// Stand-in for the EasyFeedback form package: the form and its two dropdowns, whose option
// labels follow the language number given to UpdateValues (1 Finnish, 2 English, 3 Swedish).
using UnityEngine;

namespace EasyFeedback
{
    public class FeedbackBoard : MonoBehaviour { }

    public class PriorityDropdown : MonoBehaviour
    {
        public string[] sOptions = new string[0];

        public void UpdateValues(int iLanguage)
        {
            if (1 == iLanguage) sOptions = new[] { "Matala", "Normaali", "Korkea" };
            if (2 == iLanguage) sOptions = new[] { "Low", "Normal", "High" };
            if (3 == iLanguage) sOptions = new[] { "Låg", "Normal", "Hög" };
        }
    }

    public class CategoryDropdown : MonoBehaviour
    {
        public string[] sOptions = new string[0];

        public void UpdateValues(int iLanguage)
        {
            if (1 == iLanguage) sOptions = new[] { "Palaute", "Virhe", "Idea" };
            if (2 == iLanguage) sOptions = new[] { "Feedback", "Bug", "Idea" };
            if (3 == iLanguage) sOptions = new[] { "Respons", "Fel", "Idé" };
        }
    }
}
