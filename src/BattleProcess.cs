/*
 * Runs one monster encounter as a small state machine driven by Update. PopupManager.BattleStart
 * activates the object, so OnEnable shows the countdown panel (child 1) and sets the game state to
 * battle. SetBattleMonster then picks the monster's child and animator under child 2. When the
 * countdown animation finishes, or the player clicks attack, StartBattle switches to the battle
 * panel. From then on per-frame cooldowns trigger PlayerAttack or MonsterAttack, each of which
 * plays a clip and waits for its length before returning to MONSTER_BATTLE; at zero life, drops
 * are rolled, a death clip plays and EndBattle returns to the map.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleProcess : MonoBehaviour
{
    /// <summary>
    /// Update compares states with "&lt;" and relies on this order: every state declared before
    /// MONSTER_BATTLE counts as the pre-battle countdown phase.
    /// </summary>
    public enum MONSTERSTATE { MONSTER_NONE, MONSTER_COUNT, MONSTER_HIDING, MONSTER_HIDEFAILD, MONSTER_HIDESUCESS, MONSTER_BATTLE, MONSTER_ATTACK, MONSTER_DAMAGE, MONSTER_DIE } //몬스터 상태:없음, 카운트, 숨는중, 숨기실패, 숨기성공

    public AlertManager alertManager;
    public GameUiManager gameUiManager;

    private int monsterNum;
    private Transform monster;
    private Animator loadAnimator;
    /// <summary>
    /// Set from the hallucination debuff in OnEnable and consumed by BattleTimer to grant the
    /// monster one immediate extra attack.
    /// </summary>
    private bool isHallucinosis;
    private MONSTERSTATE monState;
    private float monsterCoolDownTime;
    private float playerCoolDownTime;
    /// <summary>
    /// Seconds spent in the current attack, damage or death clip; zero marks the first frame, on
    /// which Update reads the clip length into aniStateTime.
    /// </summary>
    private float aniTime;
    private int monsterLife;
    private Animator battleAnimator;
    private float aniStateTime;

    private void OnEnable()
    {
        GameData.instance.stateData.gameState = GAMESTATE.BATTLE;

        // Puts the machine in the countdown phase; Update starts the battle once the countdown
        // animation's normalized time reaches 1.
        monState = MONSTERSTATE.MONSTER_COUNT;

        transform.GetChild(1).gameObject.SetActive(true);
        transform.GetChild(2).gameObject.SetActive(false);
        transform.GetChild(1).GetChild(2).gameObject.SetActive(true);

        // Under the hallucination debuff four of the countdown panel's children are hidden; child
        // 4 is left as it is in either branch.
        if (GameData.instance.CheckBuff(ABILITY.DEBUFFHALLUCINOSIS))
        {
            isHallucinosis = true;
            transform.GetChild(1).GetChild(2).GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).GetChild(2).GetChild(3).gameObject.SetActive(false);
            transform.GetChild(1).GetChild(2).GetChild(2).gameObject.SetActive(false);
            transform.GetChild(1).GetChild(2).GetChild(5).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(1).GetChild(2).GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).GetChild(2).GetChild(3).gameObject.SetActive(true);
            transform.GetChild(1).GetChild(2).GetChild(2).gameObject.SetActive(true);
            transform.GetChild(1).GetChild(2).GetChild(5).gameObject.SetActive(true);
        }

        loadAnimator = transform.GetChild(1).GetChild(0).GetComponent<Animator>();

        // While tutorial 11 is unseen the countdown is frozen at speed 0 until CloseTutorialAlert
        // resumes it; otherwise a speed left at 0 by an earlier pause is restored so the countdown
        // runs.
        if(!GameData.instance.tutorial[11])//튜토리얼
        {
            TutorialManager.instance.CheckTutorial(11);
            loadAnimator.speed = 0;
        }
        else if(loadAnimator.speed == 0)
        {
            loadAnimator.speed = 1;
        }
        GlobalData.effectSound = EFFECTSOUND.BATTLE_ALERT;
    }

    private void OnDisable()
    {
    }

    float GetAnimationTime()
    {
        // Returns the length of the first clip playing on layer 0 of the monster's animator; it
        // expects at least one clip there, since an empty array would throw on index 0.
        AnimatorClipInfo[] currentClipInfo = battleAnimator.GetCurrentAnimatorClipInfo(0);

        return currentClipInfo[0].clip.length;
    }

    public void SetBattleMonster(int _monsterNum)
    {
        monsterNum = _monsterNum;
        transform.GetChild(1).GetChild(1).GetComponent<Text>().text = string.Empty + Database.instance.monsters[monsterNum].monsterName + " " + XmlManager.instance.GetLocalizingText(1, 115);
        transform.GetChild(1).GetChild(2).GetChild(3).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1, 112);
        transform.GetChild(1).GetChild(2).GetChild(4).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1, 113);
        transform.GetChild(1).GetChild(2).GetChild(5).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1, 114);

        // The monster index doubles as the child index under child 2's first child, so the scene
        // must hold one child per Database monster in the same order.
        monster = transform.GetChild(2).GetChild(0).GetChild(_monsterNum).transform;
        battleAnimator = transform.GetChild(2).GetChild(0).GetChild(_monsterNum).GetComponent<Animator>();
    }

    public void ClickMainMenu()
    {
        // Freezing the countdown animator stops Update from reaching normalized time 1 while the
        // alert is open; CancleAlert sets the speed back.
        loadAnimator.speed = 0;
        alertManager.ShowWorldMapAlert();
    }

    public void CancleAlert()
    {
        loadAnimator.speed = 1;
    }

    public void ClickAttack()
    {
        StartBattle();
        GlobalData.effectSound = EFFECTSOUND.BATTLE_BATTLE;
    }

    public void ClickHiding()
    {
        loadAnimator.speed = 0;

        // Integer Random.Range excludes 10, so results 0 to 4 show message 1 and 5 to 9 show
        // message 2, an even split; the countdown stays frozen until something resumes it.
        int result = Random.Range(0, 10);
        if (result < 5)
        {
            alertManager.ShowMessageAlert(1);
        }
        else
        {
            alertManager.ShowMessageAlert(2);
        }
        GlobalData.effectSound = EFFECTSOUND.BATTLE_HIDE;
    }

    public void CloseTutorialAlert()
    {
        loadAnimator.speed = 1;
    }

    private void Update()
    {
        // Nothing advances while the game timer reports paused, so cooldowns and clip timers
        // freeze too.
        if (GameTimer.instance.isPush)
            return;

        if(GameData.instance.stateData.gameState == GAMESTATE.PLAYERDIE)
        {
            EndBattle();
            return;
        }

        if (monState < MONSTERSTATE.MONSTER_BATTLE)
        {
            if (loadAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
            {
                StartBattle();
            }
        }
        else if (monState == MONSTERSTATE.MONSTER_BATTLE)
        {
            BattleTimer(Time.deltaTime);
        }
        else if (monState == MONSTERSTATE.MONSTER_ATTACK || monState == MONSTERSTATE.MONSTER_DAMAGE)
        {
            // A clip's length is read only on its first frame; MonsterAttack and PlayerAttack set
            // aniTime to 0 so each new clip gets a fresh read.
            if(aniTime == 0)
            {
                aniStateTime = GetAnimationTime();
            }

            aniTime += Time.deltaTime;
            if (aniTime > aniStateTime)
            {
                // Both timers are cleared so the next state, including MONSTER_DIE, reads its own
                // clip length on its next frame.
                aniTime = 0;
                aniStateTime = 0;
                if (monState == MONSTERSTATE.MONSTER_ATTACK)
                {
                    transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
                    monState = MONSTERSTATE.MONSTER_BATTLE;
                }
                else if (monState == MONSTERSTATE.MONSTER_DAMAGE)
                {
                    transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
                    // The death check happens only after the hit clip has finished, so the killing
                    // blow's animation and damage text play fully before drops and the death clip.
                    if(monsterLife <= 0)
                    {
                        SetDropItem();
                        battleAnimator.Play("monset_motion_04");
                        monState = MONSTERSTATE.MONSTER_DIE;
                    }
                    else
                    {
                        monState = MONSTERSTATE.MONSTER_BATTLE;
                    }
                }
            }
        }
        else if (monState == MONSTERSTATE.MONSTER_DIE)
        {
            if (aniTime == 0)
            {
                aniStateTime = GetAnimationTime();
            }

            aniTime += Time.deltaTime;
            if (aniTime > aniStateTime)
            {
                    // EndBattle deactivates this object, which stops Update, so this runs once
                    // even though aniTime is not reset here.
                    EndBattle();
            }
        }
    }

    private void BattleTimer(float _deltatime)
    {
        // Both cooldowns grow each frame but at most one attack fires per frame, and the player
        // goes first: if both are ready the monster's attack waits for a later frame with its
        // surplus kept.
        monsterCoolDownTime += _deltatime;
        playerCoolDownTime += _deltatime;

        if (playerCoolDownTime >= GameData.instance.playData.atkSpeed)
        {
            PlayerAttack();
            // Subtracting instead of zeroing keeps the overshoot; e.g. atkSpeed 1.0 with 1.03
            // accumulated leaves 0.03 toward the next attack.
            playerCoolDownTime -= GameData.instance.playData.atkSpeed;
        }
        else if (monsterCoolDownTime >= Database.instance.monsters[monsterNum].coolDown)
        {
            MonsterAttack();
            monsterCoolDownTime -= Database.instance.monsters[monsterNum].coolDown;
        }
        else
        {
            // On a frame where neither cooldown is ready, the hallucination flag gives the monster
            // one free attack and is then cleared, so it fires at most once per battle.
            if (isHallucinosis)
            {
                isHallucinosis = false;
                MonsterAttack();
            }
        }
    }

    private void SetMonsterLife()
    {
        transform.GetChild(2).GetChild(1).GetComponent<Slider>().maxValue = Database.instance.monsters[monsterNum].life;
        transform.GetChild(2).GetChild(1).GetComponent<Slider>().value = monsterLife;
        transform.GetChild(2).GetChild(1).GetChild(2).GetComponent<Text>().text = "HP " + monsterLife + "/" + Database.instance.monsters[monsterNum].life;
    }

    private void MonsterAttack()
    {
        // Integer Random.Range excludes the upper bound, so rolls run from minAttack to
        // maxAttack-1. Damage is the roll minus defence but never below minAttack: with min 5,
        // roll 8 and defence 2 the hit is 6; with defence 4 it is 5.
        int monsterAtk = Random.Range(Database.instance.monsters[monsterNum].minAttack, Database.instance.monsters[monsterNum].maxAttack);
        int monsterDamage = Database.instance.monsters[monsterNum].minAttack;
        if (monsterAtk - GameData.instance.playData.defence > monsterDamage)
             monsterDamage = monsterAtk - GameData.instance.playData.defence;

        gameUiManager.MinusStamina(monsterDamage);

        battleAnimator.Play("monset_motion_02");
        transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
        transform.GetChild(2).GetChild(2).GetComponent<Text>().text = "-" + monsterDamage;
        monState = MONSTERSTATE.MONSTER_ATTACK;
        aniTime = 0;
        // Sound indexes wrap every 19 monsters from MOB00, so monster 20 uses MOB00+1.
        GlobalData.effectSound = (EFFECTSOUND)((int)EFFECTSOUND.MOB00+monsterNum%19);
    }

    private void PlayerAttack()
    {
        int playerAtk = GameData.instance.playData.attack;
        if (GameData.instance.CheckBuff(ABILITY.DEBUFFMUSCLEPAIN))
        {
            // The muscle-pain debuff cuts attack to 70% and truncates: attack 15 gives 10.5,
            // stored as 10.
            playerAtk = (int)(GameData.instance.playData.attack * 0.7);
        }

        monsterLife -= playerAtk;
        // Life is clamped at 0 so the slider and HP text never go negative; the damage text below
        // still shows the full attack value.
        if (monsterLife < 0)
            monsterLife = 0;
        
        SetMonsterLife();

        battleAnimator.Play("monset_motion_03");
        transform.GetChild(2).GetChild(3).gameObject.SetActive(true);
        transform.GetChild(2).GetChild(3).GetComponent<Text>().text = "-" + playerAtk;
        monState = MONSTERSTATE.MONSTER_DAMAGE;
        aniTime = 0;
        GlobalData.effectSound = EFFECTSOUND.ATTACK;
    }

    private void SetDropItem()
    {
        // Each drop table entry is rolled independently, so one kill can add several items or
        // none.
        for(int i=0; i< Database.instance.monsters[monsterNum].dropTable.Count; i++)
        {
            Monster.DropTable dropTable = Database.instance.monsters[monsterNum].dropTable[i];
            // Range 0..99 with "<": a 0% entry never drops, and 100 always does.
            int result = Random.Range(0, 100);
            if(result < dropTable.dropPercent)
            {          
                GameData.instance.dropItems.Add(new BattleDropItem(dropTable.itemNum));
            }
        }
    }

    public void StartBattle()
    {
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(true);
        monster.gameObject.SetActive(true);
        // Life, both cooldowns and the clip timers reset here, and Rebind returns the animator to
        // its default state, so a reused monster child starts each battle fresh.
        monsterLife = Database.instance.monsters[monsterNum].life;

        monsterCoolDownTime = 0;
        playerCoolDownTime = 0;
        SetMonsterLife();

        aniTime = 0;
        aniStateTime = 0;
        battleAnimator.Rebind();
        monState = MONSTERSTATE.MONSTER_BATTLE;
        GlobalData.bgSound = BGSOUND.BATTLE;
    }

    public void EndBattle()
    {
        // Clears the battle flag and asks the game timer to schedule its next monster time;
        // deactivating this object ends Update, and the state returns to the detail map.
        monster.gameObject.SetActive(false);
        GameTimer.instance.isBattle = false;
        GameTimer.instance.SetMonsterTime();
        gameObject.SetActive(false);
        GameData.instance.stateData.gameState = GAMESTATE.DETAILEMAP;
    }
}
