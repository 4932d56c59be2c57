/*
 * Shows the materials needed for one facility upgrade and carries it out. SetUpgrade stores the
 * target facility, level and material list, builds one row per material comparing owned and needed
 * counts, and picks which upgrade button to show. ClickUpgrade then takes the materials out of the
 * bag, raises the level in GameData.instance.campData, and refreshes either the camp screen or the
 * facility popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeAlertController : MonoBehaviour
{
    public BaseCampController baseCampController;
    public PopupManager popupManager;
    public Transform content;
    public Transform item;
    public Inventory bag;

    
    POPUP targetName;
    int targetLevel;
    bool isUpgrade;
    List<MaterialItem> upgradeItem;

    public Sprite[] btnCancle;
    public Sprite[] btnUpgrade1;
    public Sprite[] btnUpgrade2;
    
    public void SetUpgrade(POPUP _targetName, int _targetLevel, List<MaterialItem> _itemList)
    {
        // isUpgrade starts true and turns false when any material is short.
        isUpgrade = true;
        transform.GetChild(2).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1, 162);
        transform.GetChild(4).GetComponent<Image>().sprite = btnCancle[(int)GlobalData.language];
        transform.GetChild(5).GetComponent<Image>().sprite = btnUpgrade1[(int)GlobalData.language];
        transform.GetChild(6).GetComponent<Image>().sprite = btnUpgrade2[(int)GlobalData.language];
        // Destroy is deferred until the end of the frame, so the old rows stay under content
        // during this call while the new ones are added.
        DeleteAllItem();
        targetName = _targetName;
        targetLevel = _targetLevel;
        upgradeItem = _itemList;

        for (int a = 0; a < _itemList.Count; a++)
        {
            Transform go = Instantiate(item);
            go.name = "Item" + _itemList[a].itemIndex;
            go.transform.SetParent(content);
            go.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);

            go.GetComponent<Image>().sprite = Resources.Load<Sprite>("item/" + Database.instance.items[_itemList[a].itemIndex].itemImage);
            int count = bag.GetItemCount(_itemList[a].itemIndex);

            // A short material is shown in red: holding 1 of 3 needed gives "<color=#ff0000>1 /
            // 3</color>".
            if(count < _itemList[a].itemCount)
            {
                isUpgrade = false;
                go.GetChild(0).GetComponent<Text>().text = "<color=#ff0000>";
            }

            go.GetChild(0).GetComponent<Text>().text += string.Empty + count + " / " + _itemList[a].itemCount;

            if (count < _itemList[a].itemCount)
            {
                go.GetChild(0).GetComponent<Text>().text += "</color>";
            }
        }
        // Child 6 is shown when every material is available. Child 5 is shown when any material is
        // short.
        if(isUpgrade == true)
        {
            transform.GetChild(5).gameObject.SetActive(false);
            transform.GetChild(6).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(5).gameObject.SetActive(true);
            transform.GetChild(6).gameObject.SetActive(false);
        }
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    public void ClickUpgrade()
    {
        // Before any SetUpgrade call, isUpgrade is false by default, so this returns early and
        // upgradeItem is never read.
        if (isUpgrade == false)
            return;

        // Each material's full required count is removed from the bag, using the list stored by
        // SetUpgrade.
        for(int a = 0; a < upgradeItem.Count; a++)
        {
            bag.DelItem(upgradeItem[a].itemIndex, upgradeItem[a].itemCount);
        }

        switch(targetName)
        {
            case POPUP.BAD: GameData.instance.campData.badLevel = targetLevel; break;
            case POPUP.OVEN: GameData.instance.campData.ovenLevel = targetLevel; break;
            case POPUP.HOBBY: GameData.instance.campData.hobbyLevel = targetLevel; break;
            case POPUP.SEWING: GameData.instance.campData.sewingLevel = targetLevel; break;
            case POPUP.WORKTABLE: GameData.instance.campData.worktableLevel = targetLevel; break;
            case POPUP.STORAGE: GameData.instance.campData.storageLevel = targetLevel; break;
        }

        // Going from level 0 to level 1 changes which child the camp screen shows, so SetBaseCamp
        // runs. Higher levels only refresh the popup for that facility.
        if (targetLevel == 1)
            baseCampController.SetBaseCamp();
        else
            popupManager.ResetPopup(targetName);

        gameObject.SetActive(false);
        GlobalData.effectSound = EFFECTSOUND.UPGREADE;
    }

    private void DeleteAllItem()
    {
        foreach (Transform child in content.transform)
            Destroy(child.gameObject);
    }
}
