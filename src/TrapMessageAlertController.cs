/*
 * Shows a short trap message with a debuff icon and two localized lines, then closes itself when
 * its animation ends. The Animator is cached in OnEnable, and Update checks it every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrapMessageAlertController : MonoBehaviour
{
    public Sprite[] imageArr;
    Animator trapAnimator;

    private void OnEnable()
    {
        // This is taken on each enable, before Update first runs, so Update always reads the
        // Animator of the current child 0.
        trapAnimator = transform.GetChild(0).GetComponent<Animator>();
    }

    private void OnDisable()
    {
    }
        
    public void SetTrapMessageAlert(int _state, ABILITY _debuff)
    {
        // Only these seven debuffs change the icon. Any other value keeps whatever sprite child 7
        // already shows.
        switch(_debuff)
        {
            case ABILITY.DEBUFFEXPLORATION: transform.GetChild(0).GetChild(7).GetComponent<Image>().sprite = imageArr[0]; break;            
            case ABILITY.DEBUFFLOSTDIRECTION: transform.GetChild(0).GetChild(7).GetComponent<Image>().sprite = imageArr[1]; break;            
            case ABILITY.DEBUFFDISCHARGE: transform.GetChild(0).GetChild(7).GetComponent<Image>().sprite = imageArr[2]; break;            
            case ABILITY.DEBUFFBLEEDING: transform.GetChild(0).GetChild(7).GetComponent<Image>().sprite = imageArr[3]; break;            
            case ABILITY.DEBUFFHALLUCINOSIS: transform.GetChild(0).GetChild(7).GetComponent<Image>().sprite = imageArr[4]; break;            
            case ABILITY.DEBUFFPOISONING: transform.GetChild(0).GetChild(7).GetComponent<Image>().sprite = imageArr[5]; break;            
            case ABILITY.DEBUFFFRACTURE: transform.GetChild(0).GetChild(7).GetComponent<Image>().sprite = imageArr[6]; break;            
        }
        transform.GetChild(0).GetChild(9).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1,_state + 8);
        // The text index is the debuff's enum value minus DEBUFFNOAPPETITE's, plus 24, so
        // DEBUFFNOAPPETITE itself reads entry 24. The state text above uses _state + 8 in the same
        // way.
        transform.GetChild(0).GetChild(8).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1, (int)_debuff - (int)ABILITY.DEBUFFNOAPPETITE + 24);
    }
    
    void Update()
    {
        // A normalizedTime of 1 or more on layer 0 means the current state has played through at
        // least once, so the alert closes then.
        if(trapAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
        {
            EndEvent();
        }
    }

    void EndEvent()
    {
        gameObject.SetActive(false);
    }
}
