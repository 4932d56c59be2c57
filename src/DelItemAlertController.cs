/*
 * Lets the player choose how many items to drop from one bag slot, from one up to the whole stack,
 * and then removes them. SetItem must be called first: it stores the slot and starts the count at
 * the full stack. The arrow buttons step the count within those bounds, and ClickDelete passes
 * slot number, item index and count to Inventory.DelItemSlot before clearing the bag view's
 * selection.
 */
using UnityEngine;

public class DelItemAlertController : MonoBehaviour
{
    public BagInvenController bagInvenController;
    public Inventory bag;
    

    private Slot tempSlot;
    private int tempCount;
    public Sprite[] btnOut;
    public Sprite[] btnCancle;


    public void SetItem(Slot _slot)
    {
        tempSlot = _slot;
        // Starting at the full stack means a confirm with no arrow clicks drops everything.
        tempCount = _slot.itemCount;
        transform.GetChild(4).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 164);
        transform.GetChild(5).GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("item/"+Database.instance.items[_slot.item.itemIndex].itemImage);
        SetCountText();
        transform.GetChild(2).GetComponent<UnityEngine.UI.Image>().sprite = btnOut[(int)GlobalData.language];
        transform.GetChild(3).GetComponent<UnityEngine.UI.Image>().sprite = btnCancle[(int)GlobalData.language];

        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    public void ClickLeft()
    {
        // The count never goes below one.
        if (tempCount > 1)
        {
            tempCount--;
        }
        SetCountText();
        GlobalData.effectSound = EFFECTSOUND.SELECT;
    }

    public void ClickRight()
    {
        // The upper bound is read from the slot on each click.
        if (tempCount < tempSlot.itemCount)
        {
            tempCount++;
        }
        SetCountText();
        GlobalData.effectSound = EFFECTSOUND.SELECT;
    }

    public void ClickDelete()
    {
        // Inventory.DelItemSlot is given the slot number, the item index and the chosen count.
        bag.DelItemSlot(tempSlot.slotNumber, tempSlot.itemIndex, tempCount);
        gameObject.SetActive(false);
        GlobalData.effectSound = EFFECTSOUND.SELECT;
        bagInvenController.ClearClickItem();
    }
    void SetCountText()
    {
        transform.GetChild(8).GetComponent<UnityEngine.UI.Text>().text = "" + tempCount;
    }
}
