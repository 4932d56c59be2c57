/*
 * Shows the mental popup. On enable it marks the game state as showing this popup, writes the
 * title and the current mental value, and fills up to five slot children (indices 5 to 9) from
 * GameData.instance.gameBuff. Update counts the shown timers down once per second and rebuilds the
 * slots when one reaches zero. ClickBuff toggles a highlight (child 10) over a slot and swaps the
 * description between the clicked buff's text and the mental summary. The buffState and buffTimer
 * arrays mirror the five slots, and every SetBuffMental call rewrites them.
 */
using UnityEngine;
using UnityEngine.UI;

public class MentalPopupController : MonoBehaviour
{
    public Sprite[] gameBuffImage;          //어빌리티 이미지

    /// <summary>
    /// Parallel to slot children 5 to 9, where NONE marks an unused slot. Slots fill from index 0,
    /// so the first NONE ends every scan in Update.
    /// </summary>
    private ABILITY[] buffState = new ABILITY[5];   //버프창 버프상태
    /// <summary>
    /// Seconds left for each slot, copied from the buff's buffTime on each rebuild and then counted
    /// down here for display only.
    /// </summary>
    private int[] buffTimer = new int[5];   //버프창 버프시간
    private string buffTime;                //UI용 비교시간 구하기용
    private float deltaTimer;               //1초재기용 시간변수
    /// <summary>
    /// Index of the slot whose highlight is open, or -1 when none is. ClickBuff compares against it
    /// to decide between opening and closing.
    /// </summary>
    private int clickBuffNum;               //버프창 클릭버프수

    //팝업켜지면 초기화
    private void OnEnable()
    {
        // Paired with OnDisable, which sets it back to POPUP.NONE.
        GameData.instance.stateData.gamePopup = POPUP.MENTAL;

        // 팝업창 텍스트 세팅
        this.transform.GetChild(3).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1, 0);       //멘탈
        this.transform.GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = "<size=36><color='#FF0000'> "
            + GameData.instance.playData.mental + "</color></size>\n"
            + XmlManager.instance.GetLocalizingText(1, 1);    //멘탈값

        // The rebuild also hides the highlight and resets clickBuffNum, so each opening starts
        // with no slot selected.
        SetBuffMental();        //버프창 버프세팅

        //버프 토글표시 클릭 닫기 리셋
        GlobalData.effectSound = EFFECTSOUND.POPUP;
        clickBuffNum = -1;
        deltaTimer = 0;
    }

    //팝업꺼지면 상태 초기화
    private void OnDisable()
    {
        GameData.instance.stateData.gamePopup = POPUP.NONE;
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    //버프가 걸린경우 UI 실시간 변경
    void Update()
    {
        deltaTimer += Time.deltaTime;

        if (deltaTimer >= 1)
        {
            // Subtracting 1 instead of zeroing keeps the leftover fraction. A single 2.5 second
            // frame still gives only one tick in that frame, and the remaining 1.5 carries over to
            // later frames.
            deltaTimer -= 1;
            for (int i = 0; i < 5; ++i)
            {
                //버프없고 위치이상없는데 버프시간0이아니면(단중 버프는 무시)
                if (buffState[i] == ABILITY.NONE)
                    break;

                //디버프만(짜증, 불면)
                if (buffState[i] == ABILITY.DEBUFFNOAPPETITE || 
                    buffState[i] == ABILITY.DEBUFFINSOMNIA || 
                    buffState[i] == ABILITY.BUFFFRESH)
                {
                    // Only NOAPPETITE, INSOMNIA and FRESH count down. VIRUS slots are passed over
                    // without ending the loop.
                    if (buffTimer[i] > 0)
                    {
                        buffTimer[i]--;
                        SetBuffTimer(i);
                    }
                    else
                    {
                        //지속시간이 다된버프면 화면재갱신
                        SetBuffMental();
                        // The rebuild rewrites buffState and buffTimer from GameData, so the scan
                        // stops instead of reading the replaced entries.
                        break;
                    }
                }
            }
        }
    }

    //버프 UI 갱신
    private void SetBuffMental()
    {
        // Next free slot. Slots fill left to right in gameBuff order, skipping buffs this popup
        // does not map.
        int deIndex = 0;
        int tempBuffNum = 0;
        
        //UI 표시 초기화
        for (int i = deIndex; i < 5; ++i)
        {
            this.transform.GetChild(5 + i).gameObject.SetActive(false);
            buffState[i] = ABILITY.NONE;
            buffTimer[i] = 0;
            this.transform.GetChild(5 + i).GetChild(0).GetComponent<Text>().text = string.Empty;
        }

        //UI 표시 설정
        for (int i = 0; i < GameData.instance.gameBuff.Count; ++i)
        {
            // -1 means the buff has no sprite in this popup and is left out.
            tempBuffNum = -1;
            //버프 목록 표시
            switch (GameData.instance.gameBuff[i].buff)
            {
                // The numbers set in this switch index gameBuffImage, so its sprites follow the
                // order NOAPPETITE, INSOMNIA, VIRUS1, VIRUS2, FRESH.
                case ABILITY.DEBUFFNOAPPETITE:  // ABILITY.DEBUFFNOAPPETITE 버프 UI 표시
                    tempBuffNum = 0;
                    break;
                case ABILITY.DEBUFFINSOMNIA:    // ABILITY.DEBUFFINSOMNIA 버프 UI 표시
                    tempBuffNum = 1;
                    break;
                case ABILITY.DEBUFFVIRUS1:  // ABILITY.DEBUFFVIRUS1 버프 UI 표시
                    tempBuffNum = 2;
                    break;
                case ABILITY.DEBUFFVIRUS2:  // ABILITY.DEBUFFVIRUS2 버프 UI 표시
                    tempBuffNum = 3;
                    break;
                case ABILITY.BUFFFRESH: // ABILITY.BUFFFRESH 버프 UI 표시
                    tempBuffNum = 4;
                    break;
            }

            //버프 들어감
            if (tempBuffNum > -1)
            {
                this.transform.GetChild(5 + deIndex).gameObject.SetActive(true);
                //이미지 지정
                this.transform.GetChild(5 + deIndex).GetComponent<Image>().sprite = gameBuffImage[tempBuffNum];
                //버프 state timer
                buffState[deIndex] = GameData.instance.gameBuff[i].buff;
                buffTimer[deIndex] = GameData.instance.gameBuff[i].buffTime;
                //device에 text 갱신(시간마다 바뀜)
                SetBuffTimer(deIndex);

                ++deIndex;
            }
        }

        // Any open highlight is closed because the slot contents may have changed.
        this.transform.GetChild(10).gameObject.SetActive(false);
        clickBuffNum = -1;
        this.transform.GetChild(11).GetComponent<Text>().text = string.Empty;
    }
    
    //버프 걸린 시간 갱신
    private void SetBuffTimer(int _buffNum)
    {
        // Cleared first because the seconds are appended with +=, which would otherwise extend the
        // previous call's text.
        buffTime = string.Empty;

        //있는 버프칸
        if (this.transform.GetChild(5 + _buffNum).gameObject.activeSelf)
        {
            //디버프만(짜증, 불면)
            if (buffState[_buffNum] == ABILITY.DEBUFFNOAPPETITE ||
                buffState[_buffNum] == ABILITY.DEBUFFINSOMNIA ||
                buffState[_buffNum] == ABILITY.BUFFFRESH)
            {
                // 125 shows "2h 5s"; values under 60 show only the remainder.
                if (buffTimer[_buffNum] >= 60)       //1시간
                {
                    buffTime = (buffTimer[_buffNum] / 60) + "h ";
                }
                buffTime += (buffTimer[_buffNum] % 60) + "s";

                // Slots holding VIRUS buffs keep the empty label set during the rebuild.
                this.transform.GetChild(5 + _buffNum).GetChild(0).GetComponent<Text>().text = buffTime;
            }
        }
    }

    //버프 클릭(_btnNum: 0~4 좌측부터 )
    public void ClickBuff(int _btnNum)
    {
        //다른버튼 또는 버튼꺼진상황
        if (clickBuffNum != _btnNum)
        {
            clickBuffNum = _btnNum;

            Vector3 clickImagePos = this.transform.GetChild(5 + _btnNum).position;
            this.transform.GetChild(10).gameObject.SetActive(true);
            this.transform.GetChild(10).position = clickImagePos;

            // The highlight has two variants: child 0 for BUFFFRESH and child 1 for every other
            // buff.
            if (buffState[_btnNum] == ABILITY.BUFFFRESH)
            {
                this.transform.GetChild(10).GetChild(0).gameObject.SetActive(true);
                this.transform.GetChild(10).GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                this.transform.GetChild(10).GetChild(0).gameObject.SetActive(false);
                this.transform.GetChild(10).GetChild(1).gameObject.SetActive(true);
            }
            //버프설명 적용
            this.transform.GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1, (int)buffState[_btnNum] - (int)ABILITY.DEBUFFNOAPPETITE + 49);
        }
        //현재 활성화된 버튼 
        else
        {
            // Clicking the open slot again closes it and restores the same mental summary that
            // OnEnable writes.
            clickBuffNum = -1;
            this.transform.GetChild(10).gameObject.SetActive(false);
            //설명 초기화
            this.transform.GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = "<size=36><color='#FF0000'> "
                + GameData.instance.playData.mental + "</color></size>\n"
                + XmlManager.instance.GetLocalizingText(1, 1);    //멘탈값
        }
    }
}
