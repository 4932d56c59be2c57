/*
 * Spawns the trap and item icons of a search area as children of its own transform, and gives
 * those icons access to the bag, alerts, ads and UI through small forwarding methods. Because
 * every icon is parented here, DeleteAllDropItem clears traps and items alike.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropItemController : MonoBehaviour
{
    public Inventory bagInventory;
    public Transform dropItem;
    public Transform trap;
    public GameUiManager gameUiManager;
    public AdmobManager admobManager;
    public AlertManager alertManager;

    public void CreateTrap(int _trapNum)
    {
        Transform _item = Instantiate(trap);
        _item.name = "Item" + _trapNum;
        _item.transform.SetParent(transform);
        _item.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        // Random.Range with integers excludes the upper bound, so icons land at x 0 to 799 and y
        // -350 to 349 in local space.
        _item.GetComponent<RectTransform>().localPosition = new Vector3(Random.Range(0, 800), Random.Range(-350, 350), 0);
    }

    public void CreateDropItem(int _itemNum, bool _isFixItem, int _itemIndex,bool _isRare)
    {
        Transform _item = Instantiate(dropItem);
        _item.name = "Item" + _itemNum;
        _item.transform.SetParent(transform);
        _item.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

        // Only a fixed item gets a sprite from Resources under item/ plus the catalogue image name
        // of _itemIndex; otherwise the prefab's own child 1 image is kept, and child 2 is shown
        // only for rare finds.
        if (_isFixItem)
        {
            _item.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("item/" + Database.instance.items[_itemIndex].itemImage);
        }
        _item.GetComponent<RectTransform>().localPosition = new Vector3(Random.Range(0, 800), Random.Range(-350, 350), 0);
        _item.GetComponent<DropItem>().dropItemIndex = _itemIndex;
        _item.GetComponent<DropItem>().isFixed = _isFixItem;

        if (_isRare)
        {
            _item.GetChild(2).gameObject.SetActive(true);
        }
    }

    public void DeleteAllDropItem()
    {
        foreach (Transform _child in transform)
        {
            Destroy(_child.gameObject);
        }
    }

    public bool IsBagItem(int _itemIndex)
    {
        return bagInventory.IsAddItem(_itemIndex, 1);
    }

    public void AddBagItem(int _itemIndex)
    {
        bagInventory.AddItem(_itemIndex, 1);
        if(_itemIndex == 213)
        {
            GameData.instance.logData.hobby1++;
        }
    }

    public void ShowBagFullAlert()
    {
        alertManager.ShowNomalOkAlert(1);
    }

    public void ShowBagAnimaion()
    {
        gameUiManager.ShowBagAnimation();
    }

    public void AddTrap()
    {
        gameUiManager.AddTrap();
    }

    public void ShowInterstitial()
    {
        admobManager.ShowInterstitial();
    }

    public Vector3 GetBagIconPosition()
    {
        return gameUiManager.GetBagIconPosition();
    }
}
