/*
 * Drives one trap icon: it times out after ten seconds counted only outside battles, then reports
 * a trap through the parent DropItemController's AddTrap, unless a click removes it first without
 * reporting anything.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TrapItemController : MonoBehaviour, IPointerClickHandler
{
    float currentTime = 0f;
    float delayTime = 10f;




    private void Update()
    {
        if (GameData.instance.stateData.isBattle)
        {
            return;
        }
        currentTime += Time.deltaTime;

        if (delayTime < currentTime)
        {
            TimeOver();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        enabled = false;
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(true);

        // Disabling the component first stops Update, so TimeOver cannot also run; the object is
        // destroyed after 60% of the newly shown animation's length.
        float _time = transform.GetChild(2).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length * 0.6f;
        Destroy(gameObject, _time);

        GlobalData.effectSound = EFFECTSOUND.TRAPDEL;
    }

    public void TimeOver()
    {
        enabled = false;
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(true);
        transform.parent.GetComponent<DropItemController>().AddTrap();

        float _time = transform.GetChild(1).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length * 0.6f;
        Destroy(gameObject, _time);
        GlobalData.effectSound = EFFECTSOUND.TRAP;
    }
}
