/*
 * Shows and hides the inventory's child panels by index and moves items between the two install
 * slots and GameData. Children 0 to 2 are mutually exclusive pages, 3 and 4 are the bag and misc
 * panels, and 5 and 6 hold install Slot components. OpenSearchUi loads the current location's
 * stored pair into those slots, and CloseSearchUi writes them back and clears them, so the two
 * calls belong together at the same location. Awake publishes the component as a static instance,
 * with the last one to wake taking the slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvenController : MonoBehaviour
{
    public static InvenController instance;

    public Transform draggingItem;

    public Slot enteredSlot;

    private void Awake()
    {
        instance = this;
    }

    public void OpenSearchUi()
    {
        // Outside the detail map, or at a location whose enum value is not above BASECAMP, nothing
        // opens and nothing is loaded.
        if (GameData.instance.stateData.gameState == GAMESTATE.DETAILEMAP)
        {
            if ((int)GameData.instance.stateData.playerLocal > (int)DETAILMAP.BASECAMP) // 말 목장 전장 메인큐비는 이 기능 막음.
            {
                transform.GetChild(5).gameObject.SetActive(true);
                transform.GetChild(6).gameObject.SetActive(true);
                GetInstallSlot();
            }
        }
    }

    public void CloseSearchUi()
    {
        if (GameData.instance.stateData.gameState == GAMESTATE.DETAILEMAP)
        {
            if ((int)GameData.instance.stateData.playerLocal > (int)DETAILMAP.BASECAMP) // 말 목장 전장 메인큐비는 이 기능 막음.
            {
                transform.GetChild(5).gameObject.SetActive(false);
                transform.GetChild(6).gameObject.SetActive(false);
                // Saving reads the UI slots, so it must follow the OpenSearchUi load at the same
                // location.
                SetInstallSlot();
            }
        }
    }

    public void SetBagPosion(float _posX)
    {
        // Only x changes; the y and z of the bag's local position are kept.
        Vector3 _pos = transform.GetChild(3).gameObject.GetComponent<RectTransform>().localPosition;
        _pos.x = _posX;
        transform.GetChild(3).gameObject.GetComponent<RectTransform>().localPosition = _pos;

    }
    public void OpenBag()
    {
        // 가방 , 잡템
        transform.GetChild(3).gameObject.SetActive(true);
        transform.GetChild(4).gameObject.SetActive(true);

        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    /// <summary>
    /// Numbers 1 to 3 show one of pages 0 to 2 and hide the other two. Numbers 4 and 5 swap between
    /// the bag and misc panels without touching the pages. Any other number changes no panel but
    /// still sets the popup sound.
    /// </summary>
    public void OpenInventory(int num)
    {
        switch (num)
        {
            case 1:
                transform.GetChild(0).gameObject.SetActive(true);
                transform.GetChild(1).gameObject.SetActive(false);
                transform.GetChild(2).gameObject.SetActive(false);
                break;
            case 2:
                transform.GetChild(0).gameObject.SetActive(false);
                transform.GetChild(1).gameObject.SetActive(true);
                transform.GetChild(2).gameObject.SetActive(false);
                break;
            case 3:
                transform.GetChild(0).gameObject.SetActive(false);
                transform.GetChild(1).gameObject.SetActive(false);
                transform.GetChild(2).gameObject.SetActive(true);
                break;
            case 4:
                transform.GetChild(3).gameObject.SetActive(true);
                transform.GetChild(4).gameObject.SetActive(false);
                break;
            case 5:
                transform.GetChild(3).gameObject.SetActive(false);
                transform.GetChild(4).gameObject.SetActive(true);
                break;
        }
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    public void CloseInventory()
    {
        // Only children 0 to 4 are hidden; the install slots at 5 and 6 keep their state.
        for (int i = 0; i < 5; i ++)
        {
            if (transform.GetChild(i).gameObject.activeSelf == true)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void ShowInstall()
    {
        // Unlike OpenSearchUi, this only toggles visibility and neither loads nor saves slot data.
        transform.GetChild(5).gameObject.SetActive(true);
        transform.GetChild(6).gameObject.SetActive(true);
    }

    public void CloseInstall()
    {
        transform.GetChild(5).gameObject.SetActive(false);
        transform.GetChild(6).gameObject.SetActive(false);
    }

    void GetInstallSlot()
    {
        // Each location owns two consecutive entries, left at playerLocal * 2 and right at
        // playerLocal * 2 + 1. A location whose enum value is 7, for example, uses entries 14 and
        // 15.
        SlotData leftSlot = GameData.instance.installSlot[(int)GameData.instance.stateData.playerLocal * 2];
        SlotData rightSlot = GameData.instance.installSlot[(int)GameData.instance.stateData.playerLocal * 2 + 1];

        if (leftSlot == null)
        {
            // An empty stored entry gets slot number 1, or 2 on the right side, before being reset
            // to empty.
            transform.GetChild(5).GetComponent<Slot>().slotNumber = 1;
            transform.GetChild(5).GetComponent<Slot>().InitSlotData();
        }
        else
        {
            transform.GetChild(5).GetComponent<Slot>().SetSlotData(leftSlot.itemIndex, leftSlot.itemCount, leftSlot.item);
        }

        if (rightSlot == null)
        {
            transform.GetChild(6).GetComponent<Slot>().slotNumber = 2;
            transform.GetChild(6).GetComponent<Slot>().InitSlotData();
        }
        else
        {
            transform.GetChild(6).GetComponent<Slot>().SetSlotData(rightSlot.itemIndex, rightSlot.itemCount, rightSlot.item);
        }
    }

    void SetInstallSlot()
    {
        // New SlotData objects are built on every close, and their index, count and item are then
        // copied from the two UI slots.
        SlotData leftSlot = new SlotData(1, -1, 0, new Item());
        SlotData rightSlot = new SlotData(2, -1, 0, new Item());

        leftSlot.itemIndex = transform.GetChild(5).GetComponent<Slot>().itemIndex;
        leftSlot.itemCount = transform.GetChild(5).GetComponent<Slot>().itemCount;
        leftSlot.item = transform.GetChild(5).GetComponent<Slot>().item;

        rightSlot.itemIndex = transform.GetChild(6).GetComponent<Slot>().itemIndex;
        rightSlot.itemCount = transform.GetChild(6).GetComponent<Slot>().itemCount;
        rightSlot.item = transform.GetChild(6).GetComponent<Slot>().item;

        GameData.instance.installSlot[(int)GameData.instance.stateData.playerLocal * 2] = leftSlot;
        GameData.instance.installSlot[(int)GameData.instance.stateData.playerLocal * 2 + 1] = rightSlot;

        // Clearing the UI slots after saving keeps one location's installed items from showing at
        // the next location.
        transform.GetChild(5).GetComponent<Slot>().InitSlotData();
        transform.GetChild(6).GetComponent<Slot>().InitSlotData();
    }

    public bool CheckInstallItem(int _itemIndex)
    {
        bool isInstall = false;
        // Both slots are checked with no early exit; the result is true if either slot holds the
        // given item index.
        if (transform.GetChild(5).GetComponent<Slot>().itemIndex == _itemIndex)
        {
            isInstall = true;
        }

        if (transform.GetChild(6).GetComponent<Slot>().itemIndex == _itemIndex)
        {
            isInstall = true;
        }
        return isInstall;
    }
}
