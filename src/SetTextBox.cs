/*
 * Fills a title and body text pair from a string array and clears them again.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetTextBox : MonoBehaviour
{
    public Text textBoxTitle;
    public Text textBox;

    public void SetText(string[] arrText)
    {
        // Element 0 is the title and each later element becomes a body line ending in a newline,
        // so the array must be non-empty.
        textBoxTitle.text = arrText[0];
        textBox.text = string.Empty;
        for (int i = 1; i < arrText.Length; i++)
        {
            textBox.text += arrText[i] + "\n";
        }
    }

    public void CloseText()
    {
        textBoxTitle.text = string.Empty;
        textBox.text = string.Empty;
    }
}
