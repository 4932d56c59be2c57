using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup for the life value with up to five timed condition slots per page; children 5-9 are the
/// slots, 11 and 12 are the left and right page arrows.
/// </summary>
public class LifePopupController : MonoBehaviour
{
    public Sprite[] gameBuffImage;          //어빌리티 이미지

    /// <summary>
    /// Parallel arrays indexed by slot 0-4. Slots are filled from 0 upward, so the first NONE entry
    /// ends the filled run.
    /// </summary>
    private ABILITY[] buffState = new ABILITY[5];   //버프창 버프상태
    private int[] buffTimer = new int[5];   //버프창 버프시간
    private string buffTime;                //UI용 비교시간 구하기용
    private float deltaTimer;               //1초재기용 시간변수
    private int buffPage;                   //버프창 페이지
    private int clickBuffNum;               //버프창 클릭버프수

    //팝업켜지면 초기화
    private void OnEnable()
    {
        // Marks this popup as the open one; OnDisable sets it back to NONE.
        GameData.instance.stateData.gamePopup = POPUP.LIFE;

        // 팝업창 텍스트 세팅
        this.transform.GetChild(3).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1, 6);       //생명력
        this.transform.GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = "<size=36><color='#FF0000'> " + GameData.instance.playData.life + "/100</color></size>\n" + XmlManager.instance.GetLocalizingText(1, 7);    //Life값

        buffPage = 0;
        SetBuffLife();      //버프창 버프세팅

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
        // Steps the countdowns once per whole second. Subtracting 1 instead of zeroing keeps the
        // leftover fraction: 0.98 + 0.05 leaves 0.03.
        deltaTimer += Time.deltaTime;

        if (deltaTimer >= 1)
        {
            deltaTimer -= 1;
            // Slots are packed from 0, so the scan stops at the first empty slot.
            for (int i = 0; i < 5; ++i)
            {
                //버프없고 위치이상없는데 버프시간0이아니면(단중 버프는 무시)
                if (buffState[i] == ABILITY.NONE)
                    break;

                //디버프만(출혈, 골절, 중독, 환각, 길잃음, 원기저하
                if (buffState[i] == ABILITY.DEBUFFBLEEDING ||
                    buffState[i] == ABILITY.DEBUFFFRACTURE ||
                    buffState[i] == ABILITY.DEBUFFPOISONING ||
                    buffState[i] == ABILITY.DEBUFFHALLUCINOSIS ||
                    buffState[i] == ABILITY.DEBUFFLOSTDIRECTION ||
                    buffState[i] == ABILITY.DEBUFFEXPLORATION)
                {
                    // A timer at zero means the condition ran out. The page is rebuilt from
                    // GameData.gameBuff, and the loop stops because the slot arrays were just
                    // replaced.
                    if (buffTimer[i] > 0)
                    {
                        buffTimer[i]--;
                        SetBuffTimer(i);
                    }
                    else
                    {
                        //지속시간이 다된버프면 화면재갱신
                        SetBuffLife();
                        break;
                    }
                }
            }
        }
    }

    //버프 UI 갱신
    private void SetBuffLife()
    {
        // deIndex counts conditions placed or overflowing on this page; tempPage counts matching
        // conditions skipped to reach buffPage.
        int deIndex = 0;
        int tempBuffNum = 0;
        int tempPage = 0;

        //UI 표시 초기화
        for (int i = deIndex; i < 5; ++i)
        {
            // Each slot shows its remaining time in the Text on its child 0, cleared here so a
            // reused slot keeps no old value.
            this.transform.GetChild(5 + i).gameObject.SetActive(false);
            buffState[i] = ABILITY.NONE;
            buffTimer[i] = 0;
            this.transform.GetChild(5 + i).GetChild(0).GetComponent<Text>().text = string.Empty;
        }

        this.transform.GetChild(11).gameObject.SetActive(false);        //페이지 왼쪽
        this.transform.GetChild(12).gameObject.SetActive(false);        //페이지 오른쪽

        //UI 표시 설정
        for (int i = 0; i < GameData.instance.gameBuff.Count; ++i)
        {
            // -1 marks conditions this popup does not show; only the six debuffs below get a
            // sprite index.
            tempBuffNum = -1;
            //버프 목록 표시
            switch (GameData.instance.gameBuff[i].buff)
            {
                // The number is the index into gameBuffImage, so that array must keep this order
                // and hold at least six sprites.
                case ABILITY.DEBUFFBLEEDING:    //출혈 0
                    tempBuffNum = 0;
                    break;
                case ABILITY.DEBUFFFRACTURE:    //골절 1
                    tempBuffNum = 1;
                    break;
                case ABILITY.DEBUFFPOISONING:   //중독 2
                    tempBuffNum = 2;
                    break;
                case ABILITY.DEBUFFHALLUCINOSIS:    //환각 3
                    tempBuffNum = 3;
                    break;
                case ABILITY.DEBUFFLOSTDIRECTION:   //길잃음 4
                    tempBuffNum = 4;
                    break;
                case ABILITY.DEBUFFEXPLORATION:     //원기저하 5
                    tempBuffNum = 5;
                    break;
            }

            //버프 들어감
            if (tempBuffNum > -1)
            {
                // Each step of buffPage skips one matching condition, not a page of five; buffPage
                // 2 starts the slots at the third match.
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
                        // Any match beyond the fifth slot only turns on the right arrow. deIndex
                        // still counts, but no slot is written.
                        this.transform.GetChild(12).gameObject.SetActive(true);        //현재 페이지에서 표시하지 못하는 버프 표시
                    }

                    ++deIndex;
                }
            }
        }

        // The left arrow appears only when earlier conditions were skipped.
        if (buffPage > 0)
        {
            this.transform.GetChild(11).gameObject.SetActive(true);
        }

        // Child 10 is the selection marker. It is hidden and child 13's text cleared because the
        // slot under the old selection may now hold something else.
        this.transform.GetChild(10).gameObject.SetActive(false);
        clickBuffNum = -1;
        this.transform.GetChild(13).GetComponent<Text>().text = string.Empty;
    }

    //버프 걸린 시간 갱신
    private void SetBuffTimer(int _buffNum)
    {
        // Starts empty because the hour part is only prepended for values of 60 or more.
        buffTime = string.Empty;

        //있는 버프칸
        if (this.transform.GetChild(5 + _buffNum).gameObject.activeSelf)
        {
            //디버프만(출혈, 골절, 중독, 환각, 길잃음, 원기저하
            if (buffState[_buffNum] == ABILITY.DEBUFFBLEEDING ||
                buffState[_buffNum] == ABILITY.DEBUFFFRACTURE ||
                buffState[_buffNum] == ABILITY.DEBUFFPOISONING ||
                buffState[_buffNum] == ABILITY.DEBUFFHALLUCINOSIS ||
                buffState[_buffNum] == ABILITY.DEBUFFLOSTDIRECTION ||
                buffState[_buffNum] == ABILITY.DEBUFFEXPLORATION)
            {
                // Splits the stored count by 60: a value of 125 shows "2h 5s".
                if (buffTimer[_buffNum] >= 60)       //1시간
                {
                    buffTime = (buffTimer[_buffNum] / 60) + "h ";
                }
                buffTime += (buffTimer[_buffNum] % 60) + "s";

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
            // Tapping a different slot moves the marker there. Tapping the same slot again takes
            // the else branch and restores the life text.
            clickBuffNum = _btnNum;

            Vector3 clickImagePos = this.transform.GetChild(5 + _btnNum).position;
            this.transform.GetChild(10).gameObject.SetActive(true);
            this.transform.GetChild(10).position = clickImagePos;

            this.transform.GetChild(10).GetChild(0).gameObject.SetActive(false);
            // The description key is the ABILITY value minus 10 plus 49. For example, an ABILITY
            // of 12 reads entry 51 of table 1.
            this.transform.GetChild(10).GetChild(1).gameObject.SetActive(true);
            //버프설명 적용
            this.transform.GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1, (int)buffState[_btnNum] - (int)ABILITY.DEBUFFNOAPPETITE + 49);
        }
        //현재 활성화된 버튼 
        else
        {
            // -1 means no slot is selected, so the next tap on any slot selects it.
            clickBuffNum = -1;
            this.transform.GetChild(10).gameObject.SetActive(false);
            //설명 초기화
            this.transform.GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = "<size=36><color='#FF0000'> "
                + GameData.instance.playData.life + "/100</color></size>\n"
                + XmlManager.instance.GetLocalizingText(1, 7);    //Life값
        }
    }

    //버프리스트 왼쪽 클릭
    // 버튼 지정 필수
    public void ClickLeft()
    {
        // The left arrow is the only guard here; it is shown only while buffPage > 0.
        buffPage--;

        SetBuffLife();
    }

    //버프리스트 오른쪽 클릭
    // 버튼 지정 필수
    public void ClickRight()
    {
        // The right arrow is shown only when more than five matches remain from the current start.
        buffPage++;

        SetBuffLife();
    }

}
