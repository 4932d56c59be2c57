/*
 * Shows the hobby popup: on open it fills localized labels and language-specific button sprites,
 * and for each of three hobby rows shows either child 3 or child 4 depending on saved progress.
 * Hobby1Complete and Hobby2Complete spend progress and lower mental by 30, flipping the row back
 * once too little is left. PlayOst starts the soundtrack for a cost of 10 mental when music is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class HobbyController : MonoBehaviour
{
    public AlertManager alertManager;
    public GameUiManager gameUiManager;
    public Sprite[] btnHobbyTitle;
    public Sprite[] btnProgress;
    public Sprite[] btnFinish;
    public Sprite[] btnPlay;

    private void OnEnable()
    {
        GlobalData.effectSound = EFFECTSOUND.POPUP;

        // Rows 4 to 7 get text IDs 118 to 121 in order.
        for (int i = 0; i < 4; i++)
        {
            transform.GetChild(i + 4).GetChild(1).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1, 118 + i);
        }

        // hobby1 is counted in units of 10: at 10 or more child 4 replaces child 3, and the
        // counter reads e.g. "12/10".
        if (GameData.instance.logData.hobby1 > 9)
        {
            transform.GetChild(5).GetChild(3).gameObject.SetActive(false);
            transform.GetChild(5).GetChild(4).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(5).GetChild(3).gameObject.SetActive(true);
            transform.GetChild(5).GetChild(4).gameObject.SetActive(false);
        }
        transform.GetChild(5).GetChild(5).GetComponent<Text>().text = GameData.instance.logData.hobby1 + "/10";

        // hobby2 needs only one unit, so any positive count shows child 4.
        if (GameData.instance.logData.hobby2 > 0)
        {
            transform.GetChild(6).GetChild(3).gameObject.SetActive(false);
            transform.GetChild(6).GetChild(4).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(6).GetChild(3).gameObject.SetActive(true);
            transform.GetChild(6).GetChild(4).gameObject.SetActive(false);
        }
        transform.GetChild(6).GetChild(5).GetComponent<Text>().text = GameData.instance.logData.hobby2 + "/1";

        if (GlobalData.isOstPlay)
        {
            transform.GetChild(7).GetChild(3).gameObject.SetActive(false);
            transform.GetChild(7).GetChild(4).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(7).GetChild(3).gameObject.SetActive(true);
            transform.GetChild(7).GetChild(4).gameObject.SetActive(false);
        }

        // All sprite arrays are indexed by the language enum value and need one entry per
        // language.
        transform.GetChild(2).GetComponent<Image>().sprite = btnHobbyTitle[(int)GlobalData.language];
        transform.GetChild(5).GetChild(3).GetComponent<Image>().sprite = btnProgress[(int)GlobalData.language];
        transform.GetChild(5).GetChild(4).GetComponent<Image>().sprite = btnFinish[(int)GlobalData.language];
        transform.GetChild(6).GetChild(3).GetComponent<Image>().sprite = btnProgress[(int)GlobalData.language];
        transform.GetChild(6).GetChild(4).GetComponent<Image>().sprite = btnFinish[(int)GlobalData.language];
        transform.GetChild(7).GetChild(3).GetComponent<Image>().sprite = btnPlay[(int)GlobalData.language];
        transform.GetChild(7).GetChild(4).GetComponent<Image>().sprite = btnProgress[(int)GlobalData.language];

        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    private void OnDisable()
    {
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    public void Hobby1Complete()
    {
        // One completion costs 10 units; the row flips back only when the remainder drops below
        // 10, e.g. 23 becomes 13 and stays, while 13 becomes 3 and flips.
        GameData.instance.logData.hobby1 -= 10;

        gameUiManager.MinusMental(30);

        if (GameData.instance.logData.hobby1 < 10)
        {
            transform.GetChild(5).GetChild(3).gameObject.SetActive(true);
            transform.GetChild(5).GetChild(4).gameObject.SetActive(false);
        }

        GlobalData.effectSound = EFFECTSOUND.OK;
    }

    public void Hobby2Complete()
    {
        GameData.instance.logData.hobby2--;

        gameUiManager.MinusMental(30);

        // Flips back when the last unit is spent; a count still above 0 leaves child 4 showing.
        if (GameData.instance.logData.hobby2 == 0)
        {
            transform.GetChild(6).GetChild(3).gameObject.SetActive(true);
            transform.GetChild(6).GetChild(4).gameObject.SetActive(false);
        }

        GlobalData.effectSound = EFFECTSOUND.OK;
    }

    public void PlayOst()
    {
        // With music off nothing is charged and alert 18 is shown instead.
        if (GlobalData.isMusic)
        {
            transform.GetChild(7).GetChild(3).gameObject.SetActive(false);
            transform.GetChild(7).GetChild(4).gameObject.SetActive(true);

            GlobalData.bgSound = BGSOUND.OST;

            gameUiManager.MinusMental(10);
        }
        else
        {
            alertManager.ShowNomalOkAlert(18);
        }
    }
}
