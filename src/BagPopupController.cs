/*
 * Opens the bag popup. Enabling it shows the bag panels through InvenController, slides the bag to
 * x = -930, localizes both tab buttons and records BAG as the current popup. CloseBag reverses all
 * of this.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagPopupController : MonoBehaviour
{
    public InvenController invenCtr;

    // Bag, Gear
    public Sprite[] btnBag;
    public Sprite[] btngear;

    private void OnEnable()
    {
        invenCtr.OpenBag();
        invenCtr.SetBagPosion(-930f); // Bag init positionX
        GlobalData.effectSound = EFFECTSOUND.POPUP;
        GameData.instance.stateData.gamePopup = POPUP.BAG;

        // 버튼 번역.
        transform.GetChild(2).GetComponent<Image>().sprite = btnBag[(int)GlobalData.language];
        transform.GetChild(3).GetComponent<Image>().sprite = btngear[(int)GlobalData.language];

        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }
    private void OnDisable()
    {

    }

    public void CloseBag()
    {
        // Closing is ignored while an item is being dragged.
        if (!GlobalData.isItemDrag)
        {
            this.gameObject.SetActive(false);
            invenCtr.CloseInventory();
            GameData.instance.stateData.gamePopup = POPUP.NONE;
            GlobalData.effectSound = EFFECTSOUND.POPUP;
        }
     
    }
}
