/*
 * Runs the sleep/meditate choice popup: when it opens it fills four sleeping rows (child 12) and
 * four meditating rows (child 13) with titles and HP/stamina amounts scaled by
 * GameData.instance.campData.badLevel, then ResetButton shows only the rows that level unlocks.
 * Pressing a row runs ClickSleeping.SleepingSelect, which writes selectNum, moves the marker at
 * child 14, fills the text box at child 9 and swaps child 7 for child 8. ClickSleep then turns
 * selectNum into minutes, sets the game state and alert, and passes the minutes to GameTimer.
 * OnEnable clears the marker, text box and button swap, but selectNum keeps its last value until a
 * row is pressed again.
 */
using UnityEngine;
using UnityEngine.UI;

public class BadPopupController : MonoBehaviour
{
    public NomalAlertController noamlAlert;
    /// <summary>
    /// Written by ClickSleeping.SleepingSelect; ClickSleep reads values 1–4 as sleeping and 5–8 as
    /// meditating.
    /// </summary>
    public int selectNum;
    /// <summary>
    /// Each sprite array is indexed by (int)GlobalData.language, so it needs one entry for every
    /// language value that can occur.
    /// </summary>
    public Sprite[] btnBadTitle;
    public Sprite[] btnUpgrade;
    public Sprite[] btnSleeping1;
    public Sprite[] btnSleeping2;

    void OnEnable()
    {
        GlobalData.effectSound = EFFECTSOUND.POPUP;
        // Undoes what ClickSleeping.SleepingSelect sets up: hides the marker, closes the text box,
        // and shows child 7 again in place of child 8.
        transform.GetChild(14).gameObject.SetActive(false);
        transform.GetChild(9).GetComponent<SetTextBox>().CloseText();
        transform.GetChild(7).gameObject.SetActive(true);
        transform.GetChild(8).gameObject.SetActive(false);        
        transform.GetChild(4).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1,116);
        transform.GetChild(5).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1,117);
        transform.GetChild(2).GetComponent<Image>().sprite = btnBadTitle[(int)GlobalData.language];
        transform.GetChild(6).GetComponent<Image>().sprite = btnUpgrade[(int)GlobalData.language];
        transform.GetChild(7).GetComponent<Image>().sprite = btnSleeping1[(int)GlobalData.language];
        transform.GetChild(8).GetComponent<Image>().sprite = btnSleeping2[(int)GlobalData.language];

        // Each pass builds one sleeping row (index a under child 12) and one meditating row (index
        // a under child 13).
        for(int a = 0; a < 4; a++)
        {
            string title1 = null;
            string content1 = null;

            string title2 = null;
            string content2 = null;
            int hpStamina = 0;
            
            float coefficient = 0;

            // A badLevel outside 1–4 leaves the coefficient at 0, so every amount shown becomes 0.
            switch(GameData.instance.campData.badLevel)
            {
                case 1: coefficient = 0.08f; break;
                case 2: coefficient = 0.09f; break;
                case 3: coefficient = 0.105f; break;
                case 4: coefficient = 0.125f; break;
            }

            switch(a)
            {
                case 0:
                    title1 = "2 "+ XmlManager.instance.GetLocalizingText(1,160) + " " + XmlManager.instance.GetLocalizingText(1,116);
                    title2 = "2 "+ XmlManager.instance.GetLocalizingText(1,160) + " " + XmlManager.instance.GetLocalizingText(1,117);
                    // The amount is coefficient × 60 × the hour count in the title, cut down to an
                    // int. At badLevel 4, for example, 0.125 × 60 × 2 = 15.
                    hpStamina = (int)(coefficient * 60 * 2);
                    content1 = XmlManager.instance.GetLocalizingText(1,4) + " + " + hpStamina + " " + XmlManager.instance.GetLocalizingText(1,137);
                    content2 = XmlManager.instance.GetLocalizingText(1,0) + " - " + hpStamina+ " " + XmlManager.instance.GetLocalizingText(1,137);
                    break;
                case 1:
                    title1 = "4 "+ XmlManager.instance.GetLocalizingText(1,160) + " " + XmlManager.instance.GetLocalizingText(1,116);
                    title2 = "4 "+ XmlManager.instance.GetLocalizingText(1,160) + " " + XmlManager.instance.GetLocalizingText(1,117);
                    hpStamina = (int)(coefficient * 60 * 4);
                    content1 = XmlManager.instance.GetLocalizingText(1,4) + " + " +hpStamina+ " " + XmlManager.instance.GetLocalizingText(1,137);
                    content2 = XmlManager.instance.GetLocalizingText(1,0) + " - " +hpStamina+ " " + XmlManager.instance.GetLocalizingText(1,137);                    
                    break;
                case 2:
                    title1 = "8 "+ XmlManager.instance.GetLocalizingText(1,160) + " " + XmlManager.instance.GetLocalizingText(1,116);
                    // From this row on the two columns use different hour counts (8 and 6), so
                    // hpStamina is worked out again before content2. At badLevel 4 the two values
                    // are 60 and 45.
                    title2 = "6 "+ XmlManager.instance.GetLocalizingText(1,160) + " " + XmlManager.instance.GetLocalizingText(1,117);
                    hpStamina = (int)(coefficient * 60 * 8);
                    content1 = XmlManager.instance.GetLocalizingText(1,4) + " + " +hpStamina+ " " + XmlManager.instance.GetLocalizingText(1,137);
                    hpStamina = (int)(coefficient * 60 * 6);
                    content2 = XmlManager.instance.GetLocalizingText(1,0) + " - " +hpStamina+ " " + XmlManager.instance.GetLocalizingText(1,137);
                    break;
                case 3:
                    title1 = "12 "+ XmlManager.instance.GetLocalizingText(1,160) + " " + XmlManager.instance.GetLocalizingText(1,116);
                    title2 = "8 "+ XmlManager.instance.GetLocalizingText(1,160) + " " + XmlManager.instance.GetLocalizingText(1,117);
                    hpStamina = (int)(coefficient * 60 * 12);
                    content1 = XmlManager.instance.GetLocalizingText(1,4) + " + " +hpStamina+ " " + XmlManager.instance.GetLocalizingText(1,137);
                    hpStamina = (int)(coefficient * 60 * 8);
                    content2 = XmlManager.instance.GetLocalizingText(1,0) + " - " +hpStamina+ " " + XmlManager.instance.GetLocalizingText(1,137);
                    break;               
            }

            // This writes into textSleeping arrays that already exist on each row, so every array
            // needs at least two slots. Children 12 and 13 each need four children that carry
            // ClickSleeping.
            transform.GetChild(12).GetChild(a).GetComponent<ClickSleeping>().textSleeping[0] = title1;
            transform.GetChild(12).GetChild(a).GetComponent<ClickSleeping>().textSleeping[1] = content1;
            transform.GetChild(13).GetChild(a).GetComponent<ClickSleeping>().textSleeping[0] = title2;
            transform.GetChild(13).GetChild(a).GetComponent<ClickSleeping>().textSleeping[1] = content2;
        }

        GlobalData.effectSound = EFFECTSOUND.POPUP;
        // Runs after the texts are filled and decides which of the eight rows stay visible.
        ResetButton();
    }

    private void OnDisable()
    {
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    /// <summary>
    /// Turns the chosen row into a duration in minutes and starts the rest. Values 1–4 give 120,
    /// 240, 480 and 720, which match the 2, 4, 8 and 12 hours in the sleeping titles. Values 5–8
    /// give 120, 240, 360 and 480, which match the 2, 4, 6 and 8 hours in the meditating titles.
    /// </summary>
    public void ClickSleep()
    {
        int sleepMinute = 0;

        // Any selectNum outside 1–8 leaves sleepMinute at 0, and the else branch below still
        // treats it as meditating.
        switch(selectNum)
        {
            case 1:
                sleepMinute = 120;
                break;
            case 2:
                sleepMinute = 240;
                break;
            case 3:
                sleepMinute = 480;
                break;
            case 4:
                sleepMinute = 720;
                break;
            case 5:
                sleepMinute = 120;
                break;
            case 6:
                sleepMinute = 240;
                break;
            case 7:
                sleepMinute = 360;
                break;
            case 8:
                sleepMinute = 480;
                break;
        }
        
        // The state changes to SLEEPING or MEDITATE before GameTimer gets the duration.
        if(selectNum < 5)
        {
            GameData.instance.stateData.gameState = GAMESTATE.SLEEPING;
            noamlAlert.SetNomalAlert(1);
        }            
        else
        {
            GameData.instance.stateData.gameState = GAMESTATE.MEDITATE;
            noamlAlert.SetNomalAlert(2);
        }     
            
        
        GameTimer.instance.SetNextTime(sleepMinute);
        GlobalData.effectSound = EFFECTSOUND.OK;
    }

    public void ResetButton()
    {
        // Hides all eight rows first, so lowering badLevel also removes rows that were shown
        // before.
        for(int a = 0; a < 4; a++)
        {
            transform.GetChild(12).GetChild(a).gameObject.SetActive(false);
            transform.GetChild(13).GetChild(a).gameObject.SetActive(false);
        }
        
        // The checks add up. At badLevel 3, for example, sleeping rows 0–3 and meditating rows 0–2
        // are visible, and meditating row 3 needs level 4.
        if(GameData.instance.campData.badLevel >= 1)
        {
            transform.GetChild(12).GetChild(0).gameObject.SetActive(true);
            transform.GetChild(12).GetChild(1).gameObject.SetActive(true);
            transform.GetChild(13).GetChild(0).gameObject.SetActive(true);
        }
        
        if(GameData.instance.campData.badLevel >= 2)
        {
            transform.GetChild(12).GetChild(2).gameObject.SetActive(true);
            transform.GetChild(13).GetChild(1).gameObject.SetActive(true);
        }
        
        if(GameData.instance.campData.badLevel >= 3)
        {
            transform.GetChild(12).GetChild(3).gameObject.SetActive(true);
            transform.GetChild(13).GetChild(2).gameObject.SetActive(true);
        }
        
        if(GameData.instance.campData.badLevel >= 4)
        {
            transform.GetChild(13).GetChild(3).gameObject.SetActive(true);
        }
    }
    
}
