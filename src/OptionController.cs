/*
 * Settings popup for the language label, music, sound effects and outside links. Enabling it marks
 * the popup as SETTING, writes the current language's own name into the text under child 6, shows
 * child 17 only for Korean, and sets the on/off toggle children from the stored flags. Disabling
 * it clears the popup state and calls FileManager's SaveNewFile.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionController : MonoBehaviour
{
    public SoundManager soundManager;
    public FileManager fileManager;

    private void OnEnable()
    {
        GameData.instance.stateData.gamePopup = POPUP.SETTING;
        // Child 17 is hidden first so only the Korean case turns it back on.
        transform.GetChild(17).gameObject.SetActive(false);
        // A LANGUAGE value outside these five cases leaves the label text unchanged.
        switch (GlobalData.language) {
            case LANGUAGE.LANGUAGE_KOREAN:
                transform.GetChild(6).GetChild(0).GetComponent<Text>().text = "한글";
                transform.GetChild(17).gameObject.SetActive(true);
                break;

            case LANGUAGE.LANGUAGE_ENGLISH:
                transform.GetChild(6).GetChild(0).GetComponent<Text>().text = "English";
                break;

            case LANGUAGE.LANGUAGE_JAPANESE:
                transform.GetChild(6).GetChild(0).GetComponent<Text>().text = "日本";
                break;

            case LANGUAGE.LANGUAGE_CHINESESIMPLIFIED:
                transform.GetChild(6).GetChild(0).GetComponent<Text>().text = "中文(简体)";
                break;

            case LANGUAGE.LANGUAGE_CHINESETRADITIONAL:
                transform.GetChild(6).GetChild(0).GetComponent<Text>().text = "中文(繁體)";
                break;
        }

        // Music uses children 7 to 10 and effects use 11 to 14 in the same layout: on shows the
        // first and last, and off shows the middle two.
        if (GlobalData.isMusic)
        {
            transform.GetChild(7).gameObject.SetActive(true);
            transform.GetChild(8).gameObject.SetActive(false);
            transform.GetChild(9).gameObject.SetActive(false);
            transform.GetChild(10).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(7).gameObject.SetActive( false);
            transform.GetChild(8).gameObject.SetActive(true);
            transform.GetChild(9).gameObject.SetActive(true);
            transform.GetChild(10).gameObject.SetActive(false);
        }
        if (GlobalData.isEffect)
        {
            transform.GetChild(11).gameObject.SetActive(true);
            transform.GetChild(12).gameObject.SetActive(false);
            transform.GetChild(13).gameObject.SetActive(false);
            transform.GetChild(14).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(11).gameObject.SetActive(false);
            transform.GetChild(12).gameObject.SetActive(true);
            transform.GetChild(13).gameObject.SetActive(true);
            transform.GetChild(14).gameObject.SetActive(false);
        }
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    private void OnDisable()
    {
        GameData.instance.stateData.gamePopup = POPUP.NONE;
        // SaveNewFile runs on each close rather than at each toggle click.
        fileManager.SaveNewFile();
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    /// <summary>
    /// Unlike ClickSoundEffect, this does not set GlobalData.isMusic here; it calls SoundManager
    /// instead.
    /// </summary>
    public void ClickMusic(bool isOn)
    {
        if (isOn)
        {
            transform.GetChild(7).gameObject.SetActive(true);
            transform.GetChild(8).gameObject.SetActive(false);
            transform.GetChild(9).gameObject.SetActive(false);
            transform.GetChild(10).gameObject.SetActive(true);
            soundManager.ClickMusicOn();
        }
        else
        {
            transform.GetChild(7).gameObject.SetActive(false);
            transform.GetChild(8).gameObject.SetActive(true);
            transform.GetChild(9).gameObject.SetActive(true);
            transform.GetChild(10).gameObject.SetActive(false);
            soundManager.ClickMusicOff();
        }
    }

    /// <summary>
    /// Only flips GlobalData.isEffect and the toggle children; nothing is played or stopped here.
    /// </summary>
    public void ClickSoundEffect(bool isOn)
    {
        if (isOn)
        {
            transform.GetChild(11).gameObject.SetActive(true);
            transform.GetChild(12).gameObject.SetActive(false);
            transform.GetChild(13).gameObject.SetActive(false);
            transform.GetChild(14).gameObject.SetActive(true);
            GlobalData.isEffect = true;
        }
        else
        {
            transform.GetChild(11).gameObject.SetActive(false);
            transform.GetChild(12).gameObject.SetActive(true);
            transform.GetChild(13).gameObject.SetActive(true);
            transform.GetChild(14).gameObject.SetActive(false);
            GlobalData.isEffect = false;
        }
    }

    /// <summary>
    /// Opens the store developer page for the running platform: the App Store link on iPhone and
    /// the Google Play link everywhere else.
    /// </summary>
    public void ClickMoreGame()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            Application.OpenURL("https://itunes.apple.com/developer/id000000000");
        } else {
            Application.OpenURL("http://play.google.com/store/apps/dev?id=0000000000000000000");
        }
    }

    /// <summary>
    /// Opens a fixed web page in the system browser.
    /// </summary>
    public void ClickFaceBook()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }

    /// <summary>
    /// Opens a fixed web page in the system browser.
    /// </summary>
    public void ClickPolicy()
    {
        Application.OpenURL("http://examplestudio.example/customer/privacy.asp");
    }
}
