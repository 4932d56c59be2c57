/*
 * Keeps the last six lines of a text log and shows them joined in one Text component, with
 * SetTitle writing a separate heading on child 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZoneTextController : MonoBehaviour
{
    public Text text;
    int textCount = 0;
    string[] arrText = new string[6];

    public void SetTitle(string _title)
    {
        transform.GetChild(0).GetComponent<Text>().text = _title;
    }

    public void AddString(string _addStr)
    {
        // Until six lines exist, new text fills the next slot; after that every line shifts up
        // one, dropping the oldest, and the new line goes last.
        if (textCount < arrText.Length)
        {
            arrText[textCount] = _addStr + "\n";
            textCount++;
        }
        else
        {
            for (int i = 0; i < arrText.Length - 1; i++)
            {
                arrText[i] = arrText[i + 1];
            }
            arrText[arrText.Length - 1] = _addStr + "\n";
        }
        SetText();
    }

    public void ResetString()
    {
        for(int i=0; i< arrText.Length; i++)
        {
            arrText[i] = string.Empty;
        }
        textCount = 0;
        SetText();
    }

    void SetText()
    {
        text.text = string.Empty;
        for(int i=0; i < arrText.Length; i++)
        {
            text.text += arrText[i];
        }
    }
}
