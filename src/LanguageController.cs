/*
 * Settings popup for choosing the language. Enabling it marks the popup as SETTING, and each click
 * stores the language, highlights the matching button and reloads text through XmlManager.
 */
using UnityEngine;

public class LanguageController : MonoBehaviour {
	void OnEnable()
	{
        GameData.instance.stateData.gamePopup = POPUP.SETTING;
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

	void OnDisable()
	{
        GameData.instance.stateData.gamePopup = POPUP.NONE;
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    public void ClickLanguage(int num)
    {
        int index = 0;
        GlobalData.language = (LANGUAGE)num;
        for(int i = 0; i < 5; i++)
        {
            // Buttons sit in pairs from child 3, normal then selected; language 2 uses children 7
            // and 8.
            index = i * 2 + 3;
            if(i == num)
            {
                transform.GetChild(index).gameObject.SetActive(false);
                transform.GetChild(index + 1).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(index).gameObject.SetActive(true);
                transform.GetChild(index + 1).gameObject.SetActive(false);
            }
        }
        XmlManager.instance.LodingLanguage();
    }
}
