/*
 * Shows the hunger popup with the hunger percentage and up to five icons for the food poisoning,
 * hunger and famine buffs found in GameData.instance.gameBuff. SetBuffHunger rebuilds the icons
 * and the parallel buffState and buffTimer arrays from that list. Update ticks once a second,
 * counts down the food poisoning time locally and rebuilds when a shown buff has run out or is
 * gone. ClickBuff toggles a description of the clicked icon in place of the hunger text.
 */
using UnityEngine;
using UnityEngine.UI;

public class HungerPopupController : MonoBehaviour 
{
    public Sprite[] gameBuffImage;


    private string buffTime;
    private float deltaTimer = 0;

    /// <summary>
    /// Slot i of both arrays describes icon child 5 + i. NONE marks an empty slot, and slots are
    /// filled from the front.
    /// </summary>
    private ABILITY[] buffState = new ABILITY[5];
    private int[] buffTimer = new int[5];

    /// <summary>
    /// Index of the icon whose description is shown, or -1 when the hunger text is shown.
    /// </summary>
    private int clickBuffNum;
    void OnEnable()
    {
        GameData.instance.stateData.gamePopup = POPUP.HUNGER;

       transform.GetChild(3).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1, 2);
       transform.GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = "<size=36><color='#FF0000'> "+GameData.instance.playData.hunger+"%</color></size>\n"+XmlManager.instance.GetLocalizingText(1, 3);

       SetBuffHunger();    

        GlobalData.effectSound = EFFECTSOUND.POPUP;

        clickBuffNum = -1;
    }

    void OnDisable()
    {
        GameData.instance.stateData.gamePopup = POPUP.NONE;
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    void Update()
    {
        deltaTimer += Time.deltaTime;
        if(deltaTimer >= 1)
        {
            // Subtracting 1 instead of zeroing keeps the leftover fraction, so the ticks stay one
            // second apart on average.
            deltaTimer -= 1;
            // Only the first three slots are checked, and the scan stops at the first empty one
            // because slots are filled from the front.
            for(int i=0; i<3; i++)
            {
                if(buffState[i] == ABILITY.NONE)
                {
                    break;
                }
                else if(buffState[i] == ABILITY.DEBUFFFOODPOISONING)
                {
                    // The countdown works on the local copy only; at 0 the icons are rebuilt from
                    // GameData instead of ticking further.
                    if(buffTimer[i] > 0)
                    {
                        buffTimer[i]--;

                        SetBuffTimer(i);
                    }
                    else
                    {
                        SetBuffHunger();
                        break;
                    }
                }
                else if(buffState[i] == ABILITY.DEBUFFHUNGER)
                {
                    // Hunger and famine show no timer; their icon is dropped by a rebuild once
                    // CheckBuff reports that the buff is gone.
                    if(GameData.instance.CheckBuff(ABILITY.DEBUFFHUNGER) == false)
                    {
                        SetBuffHunger();
                    }
                }
                else if(buffState[i] == ABILITY.DEBUFFFAMINE)
                {
                    if(GameData.instance.CheckBuff(ABILITY.DEBUFFFAMINE) == false)
                    {
                        SetBuffHunger();
                    }
                }
            }
        }
    }

    private void SetBuffHunger()
    {
        // 버프에 대한 아이콘 수를 게임 데이터 디버프 숫자만큼만 활성화시킨다
        // 그리고 활성화 시킨 이미지에 해당 버프에 적당한 이미지를 부여한다
        // 버프 텍스트 초기화
        int _icon = 0;  // 활성화 이미지 순번
        int _num = 0;   // 버프에 대한 적당한 이미지 검색을 위한 순번
        // _icon is 0 here, so all five slots are hidden and cleared before refilling.
        for(int j= _icon; j<5; j++)
        {
            transform.GetChild(5+j).gameObject.SetActive(false);
            buffState[j] = ABILITY.NONE;
            buffTimer[j] = 0;
            transform.GetChild(5+j).GetChild(0).GetComponent<Text>().text = "";
        }
        for(int i=0; i<GameData.instance.gameBuff.Count; i++)
        {
            _num = -1;
            // _num picks the sprite: 0 for food poisoning, 1 for hunger and 2 for famine. Other
            // buffs stay at -1 and get no icon.
            switch(GameData.instance.gameBuff[i].buff)
            {
                case ABILITY.DEBUFFFOODPOISONING:
                    _num = 0;
                    break;
                case ABILITY.DEBUFFHUNGER:
                    _num = 1;
                    break;
                case ABILITY.DEBUFFFAMINE:
                    _num = 2;
                    break;
            }
            if(_num > -1)
            {
                transform.GetChild(5+_icon).gameObject.SetActive(true);
                transform.GetChild(5+_icon).GetComponent<Image>().sprite = gameBuffImage[_num];
                buffState[_icon] = GameData.instance.gameBuff[i].buff;
                buffTimer[_icon] = GameData.instance.gameBuff[i].buffTime;
                SetBuffTimer(_icon);
                _icon++;
            }
        }
        // Rebuilding the icons also hides the description marker and clears the selection.
        transform.GetChild(10).gameObject.SetActive(false);
        clickBuffNum = -1;
        transform.GetChild(11).GetComponent<Text>().text = "";        
    }

    private void SetBuffTimer(int _buffNum)
    {
        buffTime = "";
        // 버프 표시 아이콘이 활성화 되어있으면
        // 버프가 표시되는 배열 중 버프에 뮬질적 걸리는 기간이 있는 대상의 시간값을 갱신해서 출력함.
        if(transform.GetChild(5+_buffNum).gameObject.activeSelf)
        {
            if(buffState[_buffNum] == ABILITY.DEBUFFFOODPOISONING)
            {
                // Exactly 60 shows as "1h 0s"; 125 shows as "2h 5s".
                if(buffTimer[_buffNum] >= 60)
                {
                    buffTime +=(buffTimer[_buffNum]/60)+"h ";
                }
                buffTime += (buffTimer[_buffNum]%60)+"s";
                transform.GetChild(5+_buffNum).GetChild(0).GetComponent<Text>().text = buffTime;
            }
        }
    }

    public void ClickBuff(int _btnNum)
    {
        if(clickBuffNum != _btnNum) // 클릭된 버프 아이콘 밑에 버프 아이콘에 대한 설명을 출력함
        {
            clickBuffNum = _btnNum;
            // The marker, child 10, moves onto the clicked icon and switches to its second child.
            Vector3 _tempPosition = transform.GetChild(5+_btnNum).position;
            transform.GetChild(10).gameObject.SetActive(true);
            transform.GetChild(10).position = _tempPosition;
            transform.GetChild(10).GetChild(0).gameObject.SetActive(false);
            transform.GetChild(10).GetChild(1).gameObject.SetActive(true);
            // The text id relies on the ABILITY order: DEBUFFNOAPPETITE maps to 49 and each later
            // member maps to the next id.
            transform.GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1, (int)buffState[_btnNum]-(int)ABILITY.DEBUFFNOAPPETITE+49);
        }
        else // (연속으로 같은 아이콘을 클릭한 경우) 클릭된 버프 아이콘에 대한 설명을 출력을 차단시키고 배고품에 대한 설명을 다시 출력함
        {
            clickBuffNum = -1;
            transform.GetChild(10).gameObject.SetActive(false);
            transform.GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = "<size=36><color='#FF0000'> "+GameData.instance.playData.hunger+"%</color></size>\n"+XmlManager.instance.GetLocalizingText(1, 3);
        }
        
    }



    

}
