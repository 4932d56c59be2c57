/*
 * Builds the crafting popup for one station, chosen by the popup field. On open it creates a
 * button in content for each recipe in GameData.makeItem that belongs to this station and whose
 * openLevel the station's level has reached. Clicking a button highlights it, fills itemView with
 * each material's have/need count and the product's description, and enables the make button only
 * if every material suffices. ClickMakeButton adds the product to the bag, removes the materials
 * and clears the selection view; OnDisable and ResetButton tear the lists down so they can be
 * rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable so Unity can store and edit its public fields.
/// </summary>
[System.Serializable]
public class MakeButton
{
    public int openLevel;
    public ITEMTYPE makeItemType;
    public int makeItemNum;
    public List<MakeItem> itemList;
    public List<string> explicationList;
}

public class MakeItemController : MonoBehaviour
{
    public POPUP popup;
    public Transform content;
    public Transform itemView;
    public Transform transMakeButton;
    public Transform itemImage;
    public Inventory bag;
    public AlertManager alertManager;
    public Sprite[] btnTitle;
    public Sprite[] btnUpgrade;
    public Sprite[] btnMake1;
    public Sprite[] btnMake2;

    /// <summary>
    /// Index of the highlighted slot in content, or -1 when none is selected.
    /// </summary>
    int selectButton;
    int makeItemNum;
    /// <summary>
    /// True only while the shown recipe has enough of every material; ClickMakeButton refuses to
    /// craft otherwise.
    /// </summary>
    bool isMakeItem;

    private void OnEnable()
    {
        MakeItemButton();

        transform.GetChild(7).GetChild(0).GetComponent<Text>().text = string.Empty;

        transform.GetChild(2).GetComponent<Image>().sprite = btnTitle[(int)GlobalData.language];
        transform.GetChild(4).GetComponent<Image>().sprite = btnUpgrade[(int)GlobalData.language];
        transform.GetChild(5).GetComponent<Image>().sprite = btnMake1[(int)GlobalData.language];
        transform.GetChild(6).GetComponent<Image>().sprite = btnMake2[(int)GlobalData.language];

        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    private void OnDisable()
    {
        DeleteAllItem();
        DelItemView();

        selectButton = -1;
        makeItemNum = -1;
        isMakeItem = false;
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    private void MakeItemButton()
    {
        // count numbers only the buttons actually added, so slot names and listener indices follow
        // content's child order rather than recipe indices.
        int count = 0;
        for (int i = 0; i < GameData.instance.makeItem.Count; i++)
        {
            if (GameData.instance.makeItem[i].popupIndex == popup)
            {
                switch (popup)
                {
                    case POPUP.OVEN:
                        // A recipe appears once its openLevel is at or below the station's level;
                        // e.g. openLevel 2 shows at oven level 2 and above.
                        if (GameData.instance.makeItem[i].openLevel <= GameData.instance.campData.ovenLevel)
                        {
                            AddButton(count, i);
                            count++;
                        }
                        break;
                    case POPUP.SEWING:
                        if (GameData.instance.makeItem[i].openLevel <= GameData.instance.campData.sewingLevel)
                        {
                            AddButton(count, i);
                            count++;
                        }
                        break;
                    case POPUP.WORKTABLE:
                        if (GameData.instance.makeItem[i].openLevel <= GameData.instance.campData.worktableLevel)
                        {
                            AddButton(count, i);
                            count++;
                        }
                        break;
                }
            }
        }
    }

    public void ResetButton()
    {
        DeleteAllItem();
        DelItemView();

        selectButton = -1;
        makeItemNum = -1;
        isMakeItem = false;
        MakeItemButton();

        transform.GetChild(7).GetChild(0).GetComponent<Text>().text = string.Empty;
    }

    public void AddButton(int _btnNum, int _makeItemNum)
    {
        Transform clone = Instantiate(transMakeButton);
        clone.name = "Slot" + _btnNum;
        // SetParent keeps world scale by default, so the local scale is reset to 1 afterwards to
        // undo any parent scaling.
        clone.transform.SetParent(content);
        RectTransform cloneRect = clone.GetComponent<RectTransform>();
        cloneRect.localScale = new Vector3(1, 1, 1);

        clone.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("item/" + Database.instance.items[GameData.instance.makeItem[_makeItemNum].makeItem].itemImage);

        Button btn = clone.transform.GetComponent<Button>();
        // The lambda captures this call's own parameters, so each button keeps its own slot and
        // recipe index.
        btn.onClick.AddListener(() => ClickButton(_btnNum, _makeItemNum));
    }

    private void DeleteAllItem()
    {
        foreach (Transform child in content.transform)
        {
            Destroy(child.gameObject);
        }
    }

    private void ClickButton(int btnNum, int _makeItemNum)
    {
        // Switching selection first unhighlights the previous slot's child 0 and clears the
        // material slots before showing the new recipe.
        if (selectButton == -1)
        {
            selectButton = btnNum;
            makeItemNum = _makeItemNum;
            content.GetChild(btnNum).GetChild(0).gameObject.SetActive(true);
            SetItemView();
        }
        else
        {
            content.GetChild(selectButton).GetChild(0).gameObject.SetActive(false);
            DelItemView();

            selectButton = btnNum;
            makeItemNum = _makeItemNum;
            content.GetChild(btnNum).GetChild(0).gameObject.SetActive(true);

            SetItemView();
        }

        GlobalData.effectSound = EFFECTSOUND.SELECT;
    }

    private void SetItemView()
    {
        // Starts true and any short material turns it false, so it ends true only when all
        // materials suffice; a recipe with no materials counts as makeable.
        isMakeItem = true;

        //재련 아이템 아이콘, 개수, 제작 아이템 설명
        List<MaterialItem> materialList = GameData.instance.makeItem[makeItemNum].itemList;
        for (int i = 0; i < materialList.Count; i++)
        {
            Transform clone = Instantiate(itemImage);
            clone.name = "Slot" + i;
            clone.transform.SetParent(itemView);
            RectTransform cloneRect = clone.GetComponent<RectTransform>();
            cloneRect.localScale = new Vector3(1, 1, 1);

            clone.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("item/" + Database.instance.items[materialList[i].itemIndex].itemImage);

            int needItemCount = materialList[i].itemCount;
            int haveItemCount = bag.GetItemCount(materialList[i].itemIndex);

            // A shortfall is shown in red as have/need, e.g. need 3 and have 1 gives a red "1/3".
            if (needItemCount > haveItemCount)
            {
                clone.GetChild(0).GetComponent<Text>().text = "<color=#ff0000>" + haveItemCount + "/" + needItemCount + "</color>";
                isMakeItem = false;
            }
            else
            {
                clone.GetChild(0).GetComponent<Text>().text = string.Empty + haveItemCount + "/" + needItemCount;
            }
        }

        //제작 아이템 설명
        Item makeItem = Database.instance.items[GameData.instance.makeItem[makeItemNum].makeItem];
        transform.GetChild(7).GetChild(0).GetComponent<Text>().text = string.Empty;
        transform.GetChild(7).GetChild(0).GetComponent<Text>().text = "<color=#ff0000>" + makeItem.itemName + "</color>\n";
        transform.GetChild(7).GetChild(0).GetComponent<Text>().text += makeItem.discription + "\n";

        // Child 6 is shown when crafting is possible and child 5 otherwise; the swap is skipped
        // when the right one is already active.
        if (isMakeItem)
        {
            if (!transform.GetChild(6).gameObject.activeSelf)
            {
                transform.GetChild(5).gameObject.SetActive(false);
                transform.GetChild(6).gameObject.SetActive(true);
            }
        }
        else
        {
            if (transform.GetChild(6).gameObject.activeSelf)
            {
                transform.GetChild(5).gameObject.SetActive(true);
                transform.GetChild(6).gameObject.SetActive(false);
            }
        }
    }

    private void DelItemView()
    {
        foreach (Transform child in itemView.transform)
        {
            Destroy(child.gameObject);
        }
    }

    public void ClickMakeButton()
    {
        if (!isMakeItem)
            return;

        // The product is added before materials are removed; a return of 1 shows alert 1 and
        // removes no materials, while any other value consumes every material and shows alert 2.
        int result = bag.AddItem(GameData.instance.makeItem[makeItemNum].makeItem, 1);
        if (result == 1)
        {
            alertManager.ShowNomalOkAlert(1);
        }
        else
        {
            //재료 사용
            List<MaterialItem> materialList = GameData.instance.makeItem[makeItemNum].itemList;
            for (int i = 0; i < materialList.Count; i++)
            {
                bag.DelItem(materialList[i].itemIndex, materialList[i].itemCount);
            }

            alertManager.ShowNomalOkAlert(2);
        }

        // The view is cleared after either outcome, so the player must pick the recipe again to
        // refresh the counts before crafting once more.
        isMakeItem = false;

        //팝업 화면 초기화
        content.GetChild(selectButton).GetChild(0).gameObject.SetActive(false);
        DelItemView();

        transform.GetChild(5).gameObject.SetActive(true);
        transform.GetChild(6).gameObject.SetActive(false);

        GlobalData.effectSound = EFFECTSOUND.UPGREADE;
    }
}
