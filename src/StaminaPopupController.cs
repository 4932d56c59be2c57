/*
 * Shows the stamina popup with a paged list of buffs. On enable it writes the title and the
 * current stamina against its maximum. SetBuffStamina then fills slot children 5 to 9 from
 * GameData.instance.gameBuff, starting after buffPage matching buffs. Update counts the shown
 * timers down once per second and rebuilds the slots when one expires, while ClickLeft and
 * ClickRight move the page and rebuild. ClickBuff places a highlight (child 10) over a slot and
 * shows that buff's description, or restores the stamina summary on a second click. buffState and
 * buffTimer mirror the visible slots, and every rebuild rewrites them.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaminaPopupController : MonoBehaviour
{
    public Sprite[] gameBuffImage;          //어빌리티 이미지

    private ABILITY[] buffState = new ABILITY[5];   //버프창 버프상태
    private int[] buffTimer = new int[5];   //버프창 버프시간
    private string buffTime;                //UI용 비교시간 구하기용
    private float deltaTimer;               //1초재기용 시간변수
    /// <summary>
    /// Number of matching buffs to skip before the first slot, not a count of five-slot pages. With
    /// buffPage 2 the slots show the third to seventh matching buffs.
    /// </summary>
    private int buffPage;                   //버프창 페이지
    private int clickBuffNum;               //버프창 클릭버프수

    //팝업켜지면 초기화
    private void OnEnable()
    {
        GameData.instance.stateData.gamePopup = POPUP.STAMINA;
        
        // 팝업창 텍스트 세팅
        this.transform.GetChild(3).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1, 4);       //체력

        // The maximum after the slash is picked in a fixed priority. APRAXIC gives 50 even if WEAK
        // or FRESH is also active, then WEAK gives 80, then FRESH gives 150, and otherwise it is
        // 100.
        int tempMaxStamina = 100;
        if (GameData.instance.CheckBuff(ABILITY.DEBUFFAPRAXIC))
        {
            tempMaxStamina = 50;
        }
        else if (GameData.instance.CheckBuff(ABILITY.DEBUFFWEAK))
        {
            tempMaxStamina = 80;
        }
        else if (GameData.instance.CheckBuff(ABILITY.BUFFFRESH))
        {
            tempMaxStamina = 150;
        }
        this.transform.GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = "<size=36><color='#FF0000'> "
            + GameData.instance.playData.stamina + "/" + tempMaxStamina + "</color></size>\n"
            + XmlManager.instance.GetLocalizingText(1, 5);    //체력
        // Each opening starts from the first matching buff.
        buffPage = 0;
        SetBuffStamina();       //버프창 버프세팅

        //버프 토글표시 클릭 닫기 리셋
        GlobalData.effectSound = EFFECTSOUND.POPUP;
        deltaTimer = 0;
        clickBuffNum = -1;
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
            // Keeping the fraction spaces the ticks one second apart on average, though a single
            // frame still produces at most one tick.
            deltaTimer -= 1;
            for (int i = 0; i < 5; ++i)
            {
                //버프없고 위치이상없는데 버프시간0이아니면(단중 버프는 무시)
                if (buffState[i] == ABILITY.NONE)
                    break;

                //디버프만(체력증진, 흥분상태, 발가락열기, 발가락냉기)
                if (buffState[i] == ABILITY.BUFFINSTINCT ||
                    buffState[i] == ABILITY.BUFFEXCITEMENT ||
                    buffState[i] == ABILITY.BUFFSOHOT ||
                    buffState[i] == ABILITY.BUFFSOCOOL)
                {
                    // Only these four buffs count down. Other stamina buffs sit in slots without a
                    // timer and are passed over without ending the loop.
                    if (buffTimer[i] > 0)
                    {
                        buffTimer[i]--;
                        SetBuffTimer(i);
                    }
                    else
                    {
                        //지속시간이 다된버프면 화면재갱신
                        SetBuffStamina();
                        // SetBuffStamina rewrites the slot arrays from GameData, so the scan stops
                        // instead of reading the replaced entries.
                        break;
                    }
                }
            }
        }
    }

    //버프 UI 갱신
    private void SetBuffStamina()
    {
        // Counts every matching buff from the page start, including those past the fifth slot,
        // which only turn on the right arrow.
        int deIndex = 0;
        int tempBuffNum = 0;
        // Matching buffs skipped so far on the way to buffPage.
        int tempPage = 0;

        //UI 표시 초기화
        for (int i = 0; i < 5; ++i)
        {
            this.transform.GetChild(5 + i).gameObject.SetActive(false);
            buffState[i] = ABILITY.NONE;
            buffTimer[i] = 0;
            this.transform.GetChild(5 + i).GetChild(0).GetComponent<Text>().text = string.Empty;
        }

        // Both arrows start hidden and are shown again below only when there are buffs on that
        // side.
        this.transform.GetChild(11).gameObject.SetActive(false);        //페이지 왼쪽
        this.transform.GetChild(12).gameObject.SetActive(false);        //페이지 오른쪽

        //UI 표시 설정
        for (int i = 0; i < GameData.instance.gameBuff.Count; ++i)
        {
            // -1 leaves the buff out of this popup. The numbers set below index gameBuffImage, so
            // its eleven sprites follow the order of these cases.
            tempBuffNum = -1;
            //버프 목록 표시
            switch (GameData.instance.gameBuff[i].buff)
            {
                case ABILITY.DEBUFFMUSCLEPAIN:  // ABILITY.DEBUFFMUSCLEPAIN 버프 UI 표시
                    tempBuffNum = 0;
                    break;
                case ABILITY.DEBUFFCHILL:   // ABILITY.DEBUFFCHILL 버프 UI 표시
                    tempBuffNum = 1;
                    break;
                case ABILITY.DEBUFFHOT: // ABILITY.DEBUFFHOT 버프 UI 표시
                    tempBuffNum = 2;
                    break;
                case ABILITY.DEBUFFDISCHARGE:   // ABILITY.DEBUFFDISCHARGE 버프 UI 표시
                    tempBuffNum = 3;
                    break;
                case ABILITY.DEBUFFCOMA:    // ABILITY.DEBUFFCOMA 버프 UI 표시
                    tempBuffNum = 4;
                    break;
                case ABILITY.BUFFINSTINCT:  // ABILITY.BUFFINSTINCT 버프 UI 표시
                    tempBuffNum = 5;
                    break;
                case ABILITY.BUFFEXCITEMENT:    // ABILITY.BUFFEXCITEMENT 버프 UI 표시
                    tempBuffNum = 6;
                    break;
                case ABILITY.BUFFSOHOT: // ABILITY.BUFFSOHOT 버프 UI 표시
                    tempBuffNum = 7;
                    break;
                case ABILITY.BUFFSOCOOL:    // ABILITY.BUFFSOCOOL 버프 UI 표시
                    tempBuffNum = 8;
                    break;
                case ABILITY.DEBUFFWEAK:    // ABILITY.DEBUFFWEAK 버프 UI 표시
                    tempBuffNum = 9;
                    break;
                case ABILITY.DEBUFFAPRAXIC: // ABILITY.DEBUFFAPRAXIC 버프 UI 표시
                    tempBuffNum = 10;
                    break;
            }

            //버프 들어감
            if (tempBuffNum > -1)
            {
                // Skips the first buffPage matching buffs. For example, with buffPage 1 and
                // matching buffs A, B and C, A is skipped and B and C fill slots 0 and 1.
                if (tempPage < buffPage)
                {
                    tempPage++;
                }
                else
                {
                    //버프들어갈 공간
                    if (deIndex < 5)
                    {
                        this.transform.GetChild(5 + deIndex).gameObject.SetActive(true);
                        //이미지 지정
                        this.transform.GetChild(5 + deIndex).GetComponent<Image>().sprite = gameBuffImage[tempBuffNum];
                        //버프 state timer
                        buffState[deIndex] = GameData.instance.gameBuff[i].buff;
                        buffTimer[deIndex] = GameData.instance.gameBuff[i].buffTime;
                        //device에 text 갱신(시간마다 바뀜)
                        SetBuffTimer(deIndex);
                    }
                    //버프 공간 없음 나머지 버프는 텍스트로 표시 (기존버프에 덮어버림)
                    else
                    {
                        // A sixth matching buff counted from the page start means more buffs
                        // remain to the right.
                        this.transform.GetChild(12).gameObject.SetActive(true);        //현재 페이지에서 표시하지 못하는 버프 표시
                    }

                    ++deIndex;
                }
            }
        }

        // The left arrow is offered whenever at least one buff was skipped.
        if (buffPage > 0)
        {
            this.transform.GetChild(11).gameObject.SetActive(true);
        }

        // Closes any open highlight, since the slot contents may have shifted.
        this.transform.GetChild(10).gameObject.SetActive(false);
        clickBuffNum = -1;
        this.transform.GetChild(13).GetComponent<Text>().text = string.Empty;
    }
    
    //버프 걸린 시간 갱신
    private void SetBuffTimer(int _buffNum)
    {
        // Cleared first because the seconds are appended with +=. A value of 45 gives "45s", and
        // 125 gives "2h 5s".
        buffTime = string.Empty;

        //있는 버프칸
        if (this.transform.GetChild(5 + _buffNum).gameObject.activeSelf)
        {
            //디버프만(체력증진, 흥분상태, 발가락열기, 발가락냉기)
            if (buffState[_buffNum] == ABILITY.BUFFINSTINCT ||
                    buffState[_buffNum] == ABILITY.BUFFEXCITEMENT ||
                    buffState[_buffNum] == ABILITY.BUFFSOHOT ||
                    buffState[_buffNum] == ABILITY.BUFFSOCOOL)
            {
                if (buffTimer[_buffNum] >= 60)       //1시간
                {
                    buffTime = (buffTimer[_buffNum] / 60) + "h ";
                }
                buffTime += (buffTimer[_buffNum] % 60) + "s";

                // Slots holding buffs without a timer keep the empty label set by the rebuild.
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

            // Child 0 of the highlight is used for SOHOT and SOCOOL, and child 1 for all other
            // buffs.
            if (buffState[_btnNum] == ABILITY.BUFFSOHOT ||
                    buffState[_btnNum] == ABILITY.BUFFSOCOOL)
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
            // A second click on the same slot closes it. The maximum is recomputed because buffs
            // may have changed since OnEnable.
            clickBuffNum = -1;
            this.transform.GetChild(10).gameObject.SetActive(false);
            //설명 초기화
            int tempMaxStamina = 100;
            if (GameData.instance.CheckBuff(ABILITY.DEBUFFAPRAXIC))
            {
                tempMaxStamina = 50;
            }
            else if (GameData.instance.CheckBuff(ABILITY.DEBUFFWEAK))
            {
                tempMaxStamina = 80;
            }
            else if (GameData.instance.CheckBuff(ABILITY.BUFFFRESH))
            {
                tempMaxStamina = 150;
            }
            this.transform.GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = "<size=36><color='#FF0000'> "
                + GameData.instance.playData.stamina + "/" + tempMaxStamina + "</color></size>\n"
                + XmlManager.instance.GetLocalizingText(1, 5);    //체력
        }
    }

    //버프리스트 왼쪽 클릭
    // 버튼 지정 필수
    public void ClickLeft()
    {
        // buffPage is not bounded here. Which of these two handlers can be reached depends on the
        // arrow visibility set by SetBuffStamina.
        buffPage--;

        SetBuffStamina();
    }

    //버프리스트 오른쪽 클릭
    // 버튼 지정 필수
    public void ClickRight()
    {
        // Moves the start one matching buff later, then rebuilds the slots and arrows.
        buffPage++;

        SetBuffStamina();
    }

}
