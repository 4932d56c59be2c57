/*
 * Shows the trap slots during a search and applies a trap debuff once all of them have fired.
 * OpenSearchUi sets how many of the slot children are used and the two candidate trap indices.
 * Each AddTrap plays the slot animation at trapCount, and Update waits for that animation to
 * finish, marks the slot and advances trapCount. When trapCount reaches the maximum, a debuff is
 * picked, added to or extended in GameData.instance.gameBuff, an alert is shown and the slots
 * reset for another round.
 */
using UnityEngine;
using UnityEngine.UI;

public class DownRightUiManager : MonoBehaviour 
{
    public AlertManager alertManager;
    /// <summary>
    /// One Animator per slot, taken in Start from child 1 of the first five children, so the object
    /// needs at least five slot children that each have that child.
    /// </summary>
    private Animator[] anim = new Animator[5];

    private int trapMaxCount;
    private int trapState1;  // 함정발동 여부를 결정하는 수치
    private int trapState2;  // 함정 종류를 결정하는 수치
    private int trapCount;   // 본 함정이 몇 번째인지 나타내는 수치

    private bool isBuff;

    void Start()
    {
        for(int i=0; i<5; i++)
        {
            anim[i] =transform.GetChild(i).GetChild(1).GetComponent<Animator>();
        }
    }

    void Update()
    {
        if(transform.GetChild(trapCount).GetChild(1).gameObject.activeSelf)       // 선택된 애니메이션이 Play중이면
        {
            if(anim[trapCount].GetCurrentAnimatorStateInfo(0).normalizedTime >= 1) // 애니메이션 재생이 종료되었다면
            {
                transform.GetChild(trapCount).GetChild(1).gameObject.SetActive(false); // 본애니메이션을 잠시 비활성화 시키고
                transform.GetChild(trapCount).GetChild(0).gameObject.SetActive(true); // 기본 애니메이션을 다시 활성화 시킨다
                trapCount++; // 함정 수치 값을 증가시킨다

                // Reaching the slot count set by OpenSearchUi ends the round; with a count of 3,
                // the third finished animation triggers the debuff.
                if(trapCount == trapMaxCount)
                {
                    isBuff = false;
                    int _trapRoll = Random.Range(0,100);
                    int _trapIndex = 0;
                    ABILITY _trapDebuff = ABILITY.NONE;
                    int _trapTime = 0;


                    // Range(0,100) yields 0 to 99, so trapState1 is used on 70 of the 100 values
                    // and trapState2 on the other 30.
                    if(_trapRoll < 70)
                    {
                        _trapIndex = trapState1;
                    }
                    else
                    {
                        _trapIndex = trapState2;
                    }

                    // Each trap index maps to a debuff and a duration that is added to buffTime;
                    // an index outside 0 to 15 keeps ABILITY.NONE and a duration of 0.
                    switch(_trapIndex)
                    {
                        case 0: case 3: case 7: case 9: case 15:
                            _trapDebuff = ABILITY.DEBUFFEXPLORATION;
                            _trapTime = 1440;
                            break;
                        case 1: case 2: case 10: case 14:
                            _trapDebuff = ABILITY.DEBUFFLOSTDIRECTION;
                            _trapTime = 240;
                            break;
                        case 5: case 8: case 13:
                            _trapDebuff = ABILITY.DEBUFFBLEEDING;
                            _trapTime = 720;
                            break;
                        case 11:
                            _trapDebuff = ABILITY.DEBUFFPOISONING;
                            _trapTime = 1440;
                            break;
                        case 12:
                            _trapDebuff = ABILITY.DEBUFFFRACTURE;
                            _trapTime = 2880;
                            break;
                        case 6:
                            _trapDebuff = ABILITY.DEBUFFHALLUCINOSIS;
                            _trapTime = 720;
                            break;
                        case 4:
                            _trapDebuff = ABILITY.DEBUFFDISCHARGE;
                            _trapTime = 720;
                            break;

                        default:
                            break;
                    }
                    // An existing buff of the same kind gets the duration added, so two bleeding
                    // traps give 720 + 720 = 1440; a new entry is added only when none is found.
                    for(int i=0; i<GameData.instance.gameBuff.Count; i++)
                    {
                        if(GameData.instance.gameBuff[i].buff == _trapDebuff)
                        {
                            GameData.instance.gameBuff[i].buffTime+=_trapTime;
                            isBuff = true;
                            break;
                        }
                    }
                    if(isBuff == false)
                    {
                        GameData.instance.gameBuff.Add(new GameBuff(_trapDebuff,_trapTime));
                    }

                    alertManager.ShowTrapMessageAlert(_trapIndex, _trapDebuff);

                    // trapCount is reset before ClearTrap so the next AddTrap starts again at the
                    // first slot.
                    trapCount = 0;
                    ClearTrap();
                    
                    
                }
            }
        }
    }
	
    /// <summary>
    /// Must be called before AddTrap or Update rely on trapMaxCount and the trap indices. Slots
    /// with a sibling index below the count are shown with both images hidden; other slots keep
    /// their current active state.
    /// </summary>
    public void OpenSearchUi(int _trapCount, int _trapState1, int _trapState2)
    {
        // 필요한 변수를 받아온 후 여기서 모든 객체가 활성화 되도록 함
        // 미리 최대치 만큼 활성화
        trapMaxCount = _trapCount;
        trapState1 = _trapState1;
        trapState2 = _trapState2;
        foreach(Transform child in transform)
        {
            if(child.GetSiblingIndex() < _trapCount)
            {
                child.gameObject.SetActive(true);
                child.GetChild(0).gameObject.SetActive(false);
                child.GetChild(1).gameObject.SetActive(false);
            }
        }
        trapCount = 0;
    }

    public void CloseSearchUi()
    {
        foreach(Transform child in transform)
        {           
            child.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Starts the animation on the current slot. Until Update sees it finish and advances
    /// trapCount, another call targets the same slot.
    /// </summary>
    public void AddTrap()
    {     
        transform.GetChild(trapCount).GetChild(1).gameObject.SetActive(true);
        anim[trapCount].Play(0);       
    }

    /// <summary>
    /// Only the first trapMaxCount slots are reset, so the base images that Update showed after
    /// each finished animation are hidden again.
    /// </summary>
    public void ClearTrap()
    {
        foreach(Transform child in transform)
        {           
            // 함정의 max치 만큼의 객체를 활성화하고 하위 이미지는 비활성화 시킨다  
            if(child.GetSiblingIndex() < trapMaxCount)
            {
                child.gameObject.SetActive(true);
                child.GetChild(0).gameObject.SetActive(false);
                child.GetChild(1).gameObject.SetActive(false);
            }
        }
    }


}
