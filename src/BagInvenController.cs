/*
 * Drives the bag's item action panel. A slot click records the selected Slot, moves child 4 over
 * it and switches each action button between its grey and active image. ClickUse applies a food
 * item's hunger or life value and its chance-based ability through GameData and GameUiManager,
 * then removes one unit through the sibling Inventory component. Children 0/1, 2/3 and 5/6 are the
 * grey/active pairs for use, delete and explain. OnEnable localizes all six buttons and resets the
 * selection, so each opening starts with nothing picked.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagInvenController : MonoBehaviour
{
    public GameUiManager gameUiManager;
    public AlertManager alertManager;

    /// <summary>
    /// Slot that the action buttons act on; it is set by ClickItem and set to null by
    /// ClearClickItem.
    /// </summary>
    Slot selectSlot;

    // Use, UseOk, Del, DelOk, Explan, ExplanOk
    public Sprite[] btnUse;
    /// <summary>
    /// Each array is indexed by the integer value of GlobalData.language, so every array needs one
    /// sprite per language, in the same order.
    /// </summary>
    public Sprite[] btnUseOk;
    public Sprite[] btnDelete;
    public Sprite[] btnDeleteOk;
    public Sprite[] btnExplan;
    public Sprite[] btnExplanOk;

    private void OnEnable()
    {
        // Clearing first hides the marker and shows every grey button, so the panel never reopens
        // with a selection left over from the last time it was shown.
        ClearClickItem();        // 버튼 투명화.

        // 버튼 번역.
        transform.GetChild(0).GetComponent<Image>().sprite = btnUse[(int)GlobalData.language];
        // Child 4 is skipped because it is the selection marker, not a button; children 5 and 6
        // carry the explain pair.
        transform.GetChild(1).GetComponent<Image>().sprite = btnUseOk[(int)GlobalData.language];
        transform.GetChild(2).GetComponent<Image>().sprite = btnDelete[(int)GlobalData.language];
        transform.GetChild(3).GetComponent<Image>().sprite = btnDeleteOk[(int)GlobalData.language];
        transform.GetChild(5).GetComponent<Image>().sprite = btnExplan[(int)GlobalData.language];
        transform.GetChild(6).GetComponent<Image>().sprite = btnExplanOk[(int)GlobalData.language];
    }

    private void OnDisable()
    {

    }

    public void ClickItem(Slot _slot)
    {
        selectSlot = _slot;
        transform.GetChild(4).gameObject.SetActive(true);
        // Places the marker on a three-column grid. The column is slotNumber % 3 and the row is
        // slotNumber / 3 with integer division, each column 174 units right and each row 163 units
        // down from (-190, 260). Slot 4, for example, lands at column 1, row 1, giving (-16, 97).
        transform.GetChild(4).localPosition = new Vector3(-190 + 174 * (_slot.slotNumber % 3), 260 - 163 * (_slot.slotNumber / 3), 0);

        // Only food gets an active use button; every other item type leaves use greyed, which
        // matches ClickUse doing nothing for non-food.
        if(_slot.item.itemType == ITEMTYPE.FOOD) // 음식
        {
            // 회색버튼이미지 비활성 , 활성버튼이미지 활성.    
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            // 회색버튼이미지 활성 , 활성버튼이미지 비활성.
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(false);
        }
        // 회색버튼이미지 비활성 , 활성버튼이미지 활성.
        transform.GetChild(2).gameObject.SetActive(false);
        // Delete and explain become active for any selected item, whatever its type.
        transform.GetChild(3).gameObject.SetActive(true);

        // 회색버튼이미지 비활성 , 활성버튼이미지 활성.
        transform.GetChild(5).gameObject.SetActive(false);
        transform.GetChild(6).gameObject.SetActive(true);
    }

    /// <summary>
    /// Resets the panel to the no-selection state: the marker is hidden and every button shows its
    /// grey image. It runs on enable and when a used stack runs out.
    /// </summary>
    public void ClearClickItem()
    {
        selectSlot = null;
        transform.GetChild(4).gameObject.SetActive(false);

        // 회색버튼이미지 활성 , 활성버튼이미지 비활성.
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(3).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(6).gameObject.SetActive(false);
        transform.GetChild(5).gameObject.SetActive(true);
    }

    /// <summary>
    /// Consumes one unit of the selected food. Item index 46 restores 70 life with no hunger check.
    /// Every other food is used only while hunger is below 100, so at full hunger the click does
    /// nothing and the item is not consumed. Non-food selections and an empty selection are
    /// ignored.
    /// </summary>
    public void ClickUse()
    {
        if (selectSlot != null)
        {
            if (selectSlot.item.itemType == ITEMTYPE.FOOD)
            {
                if (selectSlot.item.itemIndex == 46) // 두루마리 치유붕대
                {
                    gameUiManager.AddLife(70);
                    this.GetComponent<Inventory>().DelItemSlot(selectSlot.slotNumber, selectSlot.itemIndex, 1);
                    // The selection is kept while units remain, so the player can use the same
                    // slot again; once the count for that item index reaches zero the panel
                    // resets.
                    if (this.GetComponent<Inventory>().GetItemCount(selectSlot.itemIndex) == 0)
                    {
                        ClearClickItem();
                    }
                }
                else
                {
                    // 허기가 가득하지 않을때만 사용
                    if (GameData.instance.playData.hunger < 100)
                    {
                        // 버프 식욕부진상태일때
                        if (GameData.instance.CheckBuff(ABILITY.DEBUFFNOAPPETITE))
                        {
                            // Under the no-appetite debuff only 60% of the item's value is
                            // applied, truncated by the int cast. A value of 25 gives 15; a value
                            // of 7 gives 4.2, stored as 4.
                            int _fullUp = (int)(selectSlot.item.itemValue * 0.6f);
                            gameUiManager.AddHunger(_fullUp);
                        }
                        else
                        {
                            gameUiManager.AddHunger(selectSlot.item.itemValue);
                        }

                        // 사용한 아이템이 가지는 부가능력 확률계산.
                        int ran = Random.Range(0, 100);
                        // Random.Range with int arguments yields 0 to 99, so abilityValue acts as
                        // a percentage. A value of 30 succeeds on 30 of 100 rolls, 0 or less never
                        // succeeds, and 100 or more always does.
                        if (ran < selectSlot.item.abilityValue)
                        {
                            // Each case either removes a matching debuff or adds a timed buff. A
                            // case whose condition is not met changes nothing, and abilities
                            // without a case are ignored.
                            switch (selectSlot.item.itemAbility)
                            {
                                case ABILITY.OFFBUFFBLEEDING: // 딱지, 반창고
                                    if (GameData.instance.CheckBuff(ABILITY.DEBUFFBLEEDING)) // 디버프 출혈이면 해제.
                                    {
                                        GameData.instance.RemoveBuff(ABILITY.DEBUFFBLEEDING);
                                    }
                                    break;
                                case ABILITY.OFFBUFFFRACTURE: // 부목
                                    if (GameData.instance.CheckBuff(ABILITY.DEBUFFFRACTURE)) // 디버프 골절이면 해제.
                                    {
                                        GameData.instance.RemoveBuff(ABILITY.DEBUFFFRACTURE);
                                    }
                                    break;
                                case ABILITY.OFFBUFFPOSIONING: // 응급조치키트, 해독제
                                    if (GameData.instance.CheckBuff(ABILITY.DEBUFFPOISONING)) // 디버프 중독이면 해제.
                                    {
                                        GameData.instance.RemoveBuff(ABILITY.DEBUFFPOISONING);
                                    }
                                    break;
                                case ABILITY.DEBUFFFOODPOISONING: // 음식중독
                                    if (!GameData.instance.CheckBuff(ABILITY.DEBUFFFOODPOISONING))
                                    {
                                        // Added only when absent; unlike the buffs below, an
                                        // existing food poisoning entry keeps its remaining time.
                                        // The duration 24 * 30 equals 720.
                                        GameData.instance.gameBuff.Add(new GameBuff(ABILITY.DEBUFFFOODPOISONING, 24 * 30));
                                    }
                                    break;
                                case ABILITY.BUFFFRESH: // 신선
                                    // While weak or apraxic, the fresh buff is neither added nor
                                    // refreshed and the stamina cap stays unchanged.
                                    if (GameData.instance.CheckBuff(ABILITY.DEBUFFWEAK) || GameData.instance.CheckBuff(ABILITY.DEBUFFAPRAXIC))
                                    {
                                        break;
                                    }

                                    if (!GameData.instance.CheckBuff(ABILITY.BUFFFRESH))
                                    {
                                        GameData.instance.gameBuff.Add(new GameBuff(ABILITY.BUFFFRESH, 2880));
                                    }
                                    else // 버프신선이 있었으면 시간 초기화.
                                    {
                                        // An existing entry has its timer reset instead of a
                                        // duplicate being added, and the loop stops at the first
                                        // match.
                                        for (int i =0; i < GameData.instance.gameBuff.Count; i++)
                                        {
                                            if (GameData.instance.gameBuff[i].buff == ABILITY.BUFFFRESH)
                                            {
                                                GameData.instance.gameBuff[i].buffTime = 2880;
                                                break;
                                            }
                                        }
                                    }
                                    // The stamina cap of 150 is applied both when the buff is new
                                    // and when it is refreshed.
                                    gameUiManager.SetMaxStamina(150);
                                    break;
                                case ABILITY.BUFFSOHOT: // 확 끼쳤지
                                    if (!GameData.instance.CheckBuff(ABILITY.BUFFSOHOT))
                                    {
                                        GameData.instance.gameBuff.Add(new GameBuff(ABILITY.BUFFSOHOT, 2880));
                                    }
                                    else // 버프확끼쳤지가 있었으면 시간 초기화.
                                    {
                                        for (int i = 0; i < GameData.instance.gameBuff.Count; i++)
                                        {
                                            if (GameData.instance.gameBuff[i].buff == ABILITY.BUFFSOHOT)
                                            {
                                                GameData.instance.gameBuff[i].buffTime = 2880;
                                                break;
                                            }
                                        }
                                    }
                                    // The heat buff also clears chill, whether the buff was new or
                                    // refreshed.
                                    if (GameData.instance.CheckBuff(ABILITY.DEBUFFCHILL))
                                    {
                                        GameData.instance.RemoveBuff(ABILITY.DEBUFFCHILL);
                                    }
                                    break;
                                case ABILITY.BUFFSOCOOL: // 화끈해졌지
                                    if (!GameData.instance.CheckBuff(ABILITY.BUFFSOCOOL))
                                    {
                                        GameData.instance.gameBuff.Add(new GameBuff(ABILITY.BUFFSOCOOL, 2880));
                                    }
                                    else // 버프화끈해졌지가 있었으면 시간 초기화.
                                    {
                                        for (int i = 0; i < GameData.instance.gameBuff.Count; i++)
                                        {
                                            if (GameData.instance.gameBuff[i].buff == ABILITY.BUFFSOCOOL)
                                            {
                                                GameData.instance.gameBuff[i].buffTime = 2880;
                                                break;
                                            }
                                        }
                                    }
                                    // Likewise, the cooling buff clears the heat debuff in both
                                    // the new and the refreshed case.
                                    if (GameData.instance.CheckBuff(ABILITY.DEBUFFHOT))
                                    {
                                        GameData.instance.RemoveBuff(ABILITY.DEBUFFHOT);
                                    }
                                    break;
                            }
                        }

                        // 아이템 이름 체크.
                        if (selectSlot.item.itemIndex == 24)
                        {
                            // Item index 24 bumps a log counter on every use, even when the
                            // ability roll failed.
                            GameData.instance.logData.hobby2++;
                        }
                        // Removal comes after every effect has read selectSlot.item. The item is
                        // consumed whether or not its ability roll succeeded.
                        this.GetComponent<Inventory>().DelItemSlot(selectSlot.slotNumber, selectSlot.itemIndex, 1);
                        if (this.GetComponent<Inventory>().GetItemCount(selectSlot.itemIndex) == 0)
                        {
                            ClearClickItem();
                        }
                        // The use sound is set only on this path; the index 46 path sets none.
                        GlobalData.effectSound = EFFECTSOUND.USE;
                    }
                }
            }
        }
    }

    public void ClickDelete()
    {
        // Confirmation and the actual removal are left to the alert manager, which receives the
        // current selection as it stands.
        alertManager.ShowDeleItemAlert(selectSlot);
    }

    public void ClickExplan()
    {
        // The description popup is likewise built by the alert manager from the current selection.
        alertManager.ShowExplanAlert(selectSlot);
    }
}
