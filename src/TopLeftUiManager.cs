/*
 * Keeps the top-left status bars in step with GameData.instance.playData. Each stat has a Set
 * method that redraws its bar and text, plus Add and Minus methods that change the stored value,
 * clamp it and call the Set method. The Set methods for hunger, mental and stamina also add or
 * remove threshold debuffs in GameData.instance.gameBuff, and mental thresholds change the stamina
 * cap through SetMaxStamina. The bars sit at children 0, 2, 4 and 6 (mental, hunger, stamina,
 * life). The odd children 1, 3, 5 and 7 hold one-shot effects, which the Minus methods and
 * AddMental start and Update hides once their animation ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopLeftUiManager : MonoBehaviour
{
    /// <summary>
    /// anim[i] is the effect animator under child i*2+1: 0 is mental, 1 hunger, 2 stamina and 3
    /// life. It is filled in Start, so any method that calls Play needs Start to have run first.
    /// </summary>
    Animator[] anim = new Animator[4];

    private void Start()
    {
        SetLife();
        SetHunger();
        SetMental();
        SetStamina();
        for (int i = 0; i < 4; ++i)
        {
            anim[i] = this.transform.GetChild(i * 2 + 1).GetChild(0).GetComponent<Animator>();
        }
    }

    private void Update()
    {
        for (int i = 0; i < 4; ++i)
        {
            //비활성화가 아닌경우
            if (this.transform.GetChild(i * 2 + 1).GetChild(0).gameObject.activeSelf)
            {
                // normalizedTime reaches 1 after one full play, so each effect is hidden after a
                // single run.
                if (anim[i].GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
                {
                    this.transform.GetChild(i * 2 + 1).GetChild(0).gameObject.SetActive(false);
                }
            }
        }
    }

    public void SetLife()
    {
        int tempNum = GameData.instance.playData.life;
        // Life is always shown out of a fixed 100.
        this.transform.GetChild(6).GetChild(2).GetComponent<Text>().text = string.Empty + tempNum + "/100";
        this.transform.GetChild(6).GetComponent<Slider>().value = tempNum;
    }
    public void AddLife(int num)
    {
        GameData.instance.playData.life += num;

        // Capped at 100 to match the fixed maximum shown in SetLife.
        if (GameData.instance.playData.life > 100)
        {
            GameData.instance.playData.life = 100;
        }

        SetLife();
    }
    public void MinusLife(int num)
    {
        // Clamps at zero instead of going negative.
        if (GameData.instance.playData.life - num < 0)
        {
            GameData.instance.playData.life = 0;
        }
        else
        {
            GameData.instance.playData.life -= num;
        }

        // Shows the life effect under child 7 and restarts its animator from the first state.
        // Update hides it again afterwards.
        this.transform.GetChild(7).GetChild(0).gameObject.SetActive(true);
        anim[3].Play(0);
        SetLife();
    }


    public void SetHunger()
    {
        int tempNum = GameData.instance.playData.hunger;
        this.transform.GetChild(2).GetChild(2).GetComponent<Text>().text = string.Empty + tempNum + "%";
        // The text shows the raw value while the slider is held at 100, so a stored value above
        // 100 still appears in the text.
        if (tempNum > 100)
        {
            this.transform.GetChild(2).GetComponent<Slider>().value = 100;
        }
        else
        {
            this.transform.GetChild(2).GetComponent<Slider>().value = tempNum;
        }


        //음식이 0일경우 아사 0 ~ 기절 -1
        if (tempNum == 0)
        {
            // At hunger 0, HUNGER is added with buffTime 0, and any other value removes it.
            // Because 0 also passes the next check, HUNGER and FAMINE are both active at 0.
            if (!GameData.instance.CheckBuff(ABILITY.DEBUFFHUNGER))
            {
                GameData.instance.gameBuff.Add(new GameBuff(ABILITY.DEBUFFHUNGER, 0));
            }
        }
        else
        {
            if (GameData.instance.CheckBuff(ABILITY.DEBUFFHUNGER))
            {
                GameData.instance.RemoveBuff(ABILITY.DEBUFFHUNGER);
            }
        }

        //음식이 20일경우 기아 0
        if (tempNum <= 20)
        {
            // FAMINE stays active at 20 or below; for example, a value of 21 removes it.
            if (!GameData.instance.CheckBuff(ABILITY.DEBUFFFAMINE))
            {
                GameData.instance.gameBuff.Add(new GameBuff(ABILITY.DEBUFFFAMINE, 0));
            }
        }
        else
        {
            if (GameData.instance.CheckBuff(ABILITY.DEBUFFFAMINE))
            {
                GameData.instance.RemoveBuff(ABILITY.DEBUFFFAMINE);
            }
        }
    }
    public void AddHunger(int num)
    {
        GameData.instance.playData.hunger += num;

        if (GameData.instance.playData.hunger > 100)
        {
            GameData.instance.playData.hunger = 100;
        }

        SetHunger();
    }
    public void MinusHunger(int num)
    {
        GameData.instance.playData.hunger -= num;

        if (GameData.instance.playData.hunger < 0)
        {
            GameData.instance.playData.hunger = 0;
        }

        this.transform.GetChild(3).GetChild(0).gameObject.SetActive(true);
        // anim[1] plays the hunger effect under child 3.
        anim[1].Play(0);
        SetHunger();
    }

    public void SetMental()
    {
        int tempNum = GameData.instance.playData.mental;

        // Mental has no slider, so only the number is written.
        this.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = string.Empty + tempNum;

        //바이러스 발생
        if (tempNum >= 500)
        {
            //감염
            if (!GameData.instance.CheckBuff(ABILITY.DEBUFFVIRUS1))
            {
                // At 500 or more, VIRUS1 and WEAK are each added once. Stamina is clamped to 80
                // and the slider maximum is set only when WEAK is first added.
                GameData.instance.gameBuff.Add(new GameBuff(ABILITY.DEBUFFVIRUS1, 0));
            }

            //쇠약
            if (!GameData.instance.CheckBuff(ABILITY.DEBUFFWEAK))
            {
                GameData.instance.gameBuff.Add(new GameBuff(ABILITY.DEBUFFWEAK, 0));
                if (GameData.instance.playData.stamina > 80)
                {
                    GameData.instance.playData.stamina = 80;
                }
                SetMaxStamina(80);
            }
        }
        else
        {
            if (GameData.instance.CheckBuff(ABILITY.DEBUFFVIRUS1))
            {
                GameData.instance.RemoveBuff(ABILITY.DEBUFFVIRUS1);
            }

            if (GameData.instance.CheckBuff(ABILITY.DEBUFFWEAK))
            {
                GameData.instance.RemoveBuff(ABILITY.DEBUFFWEAK);
                // Dropping below 500 resets the displayed maximum to 100.
                SetMaxStamina(100);
            }
        }

        //바이러스 진행
        if (tempNum >= 1000)
        {
            //감염
            if (!GameData.instance.CheckBuff(ABILITY.DEBUFFVIRUS2))
            {
                // At 1000 or more this block and the one above both apply, so VIRUS1, WEAK, VIRUS2
                // and APRAXIC are active together and the cap drops to 50.
                GameData.instance.gameBuff.Add(new GameBuff(ABILITY.DEBUFFVIRUS2, 0));
            }

            //쇠약해짐
            if (!GameData.instance.CheckBuff(ABILITY.DEBUFFAPRAXIC))
            {
                GameData.instance.gameBuff.Add(new GameBuff(ABILITY.DEBUFFAPRAXIC, 0));
                if (GameData.instance.playData.stamina > 50)
                {
                    GameData.instance.playData.stamina = 50;
                }
                SetMaxStamina(50);
            }
        }
        else
        {
            if (GameData.instance.CheckBuff(ABILITY.DEBUFFVIRUS2))
            {
                GameData.instance.RemoveBuff(ABILITY.DEBUFFVIRUS2);
            }

            if (GameData.instance.CheckBuff(ABILITY.DEBUFFAPRAXIC))
            {
                GameData.instance.RemoveBuff(ABILITY.DEBUFFAPRAXIC);
                // Falling below 1000 while still at 500 or more returns the cap to 80, since WEAK
                // is still active.
                if (GameData.instance.CheckBuff(ABILITY.DEBUFFWEAK))
                {
                    SetMaxStamina(80);
                }
            }
        }
    }
    public void AddMental(int num)
    {
        // Integer Random.Range excludes 100, so the values 0 to 99 give a 70 in 100 chance. num is
        // not read, so each call adds at most 1.
        int tempNum = Random.Range(0, 100);
        if (tempNum < 70)
        {
            GameData.instance.playData.mental++;

            this.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
            anim[0].Play(0);

            SetMental();
        }
    }
    public void MinusMental(int num)
    {
        // Goes through SetMental, so lowering mental can drop the virus debuffs and raise the
        // stamina cap again.
        GameData.instance.playData.mental -= num;

        if (GameData.instance.playData.mental < 0)
        {
            GameData.instance.playData.mental = 0;
        }

        SetMental();
    }

    public void SetStamina()
    {
        int tempNum = GameData.instance.playData.stamina;
        // Uses the same priority as the popup: APRAXIC 50, then WEAK 80, then FRESH 150, otherwise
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

        this.transform.GetChild(4).GetChild(2).GetComponent<Text>().text = string.Empty + tempNum + "/" + tempMaxStamina;
        // Only the value is set here; the slider's maximum is changed only by SetMaxStamina.
        this.transform.GetChild(4).GetComponent<Slider>().value = tempNum;

        // DISCHARGE is active at 20 or below, and at 0 COMA is added as well.
        if (tempNum <= 20)
        {
            if (!GameData.instance.CheckBuff(ABILITY.DEBUFFDISCHARGE))
            {
                GameData.instance.gameBuff.Add(new GameBuff(ABILITY.DEBUFFDISCHARGE, 0));
            }
        }
        else
        {
            if (GameData.instance.CheckBuff(ABILITY.DEBUFFDISCHARGE))
            {
                GameData.instance.RemoveBuff(ABILITY.DEBUFFDISCHARGE);
            }
        }

        if (tempNum == 0)
        {
            if (!GameData.instance.CheckBuff(ABILITY.DEBUFFCOMA))
            {
                GameData.instance.gameBuff.Add(new GameBuff(ABILITY.DEBUFFCOMA, 0));
            }
        }
        else
        {
            if (GameData.instance.CheckBuff(ABILITY.DEBUFFCOMA))
            {
                GameData.instance.RemoveBuff(ABILITY.DEBUFFCOMA);
            }
        }

    }
    public void AddStamina(int num)
    {
        int tempMaxStamina = 100;
        GameData.instance.playData.stamina += num;

        // Same cap order as SetStamina shows: APRAXIC, then WEAK, then FRESH.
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

        // Example: with WEAK active, stamina 70 plus 20 gives 90, which is clamped to 80.
        if (GameData.instance.playData.stamina > tempMaxStamina)
        {
            GameData.instance.playData.stamina = tempMaxStamina;
        }

        SetStamina();
    }
    public void MinusStamina(int num)
    {
        // Any shortfall is taken from life. With stamina 10 and num 25, this calls MinusLife(15)
        // and leaves stamina at 0, showing the life effect instead of the stamina one.
        if (GameData.instance.playData.stamina - num < 0)
        {
            MinusLife(num - GameData.instance.playData.stamina);
            GameData.instance.playData.stamina = 0;
        }
        else
        {
            GameData.instance.playData.stamina -= num;
            this.transform.GetChild(5).GetChild(0).gameObject.SetActive(true);
            anim[2].Play(0);
        }

        SetStamina();
    }

    //강제 최대 스테미너 갱신
    public void SetMaxStamina(int _maxStamina)
    {
        // Called when mental thresholds change the cap. It redraws from the stored stamina, which
        // SetMental clamps first when it lowers the cap.
        int tempNum = GameData.instance.playData.stamina;
        this.transform.GetChild(4).GetComponent<Slider>().maxValue = _maxStamina;
        this.transform.GetChild(4).GetComponent<Slider>().value = tempNum;
        this.transform.GetChild(4).GetChild(2).GetComponent<Text>().text = string.Empty + tempNum + "/" + _maxStamina;
    }
}
