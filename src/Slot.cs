/*
 * Handles clicks and drag-and-drop for one inventory slot. Pointer enter and exit store the
 * hovered slot in InvenController's shared enteredSlot. OnEndDrag reads that field to choose the
 * action: swap within one inventory, equip into the matching gear slot, place one unit into a slot
 * with no Inventory, take such a unit back into the bag, or move a stack to another inventory with
 * AddItem and DelItemSlot. While dragging, the icon is re-parented under draggingItem and
 * GlobalData.isItemDrag is set, which blocks clicks. OnEndDrag restores both.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;

public class Slot : MonoBehaviour, IPointerClickHandler, IDragHandler, IPointerEnterHandler, IPointerExitHandler, IEndDragHandler
{
	//슬롯이 들어 있는 인벤토리
	public Inventory inventory;
	//슬롯 번호
	public int slotNumber;
	//슬롯에 들어있는 아이템 번호 (비어있으면 -1)
	public int itemIndex;
	//슬롯에 들어있는 아이템 갯수
	public int itemCount;
	//슬롯에 들어있는 아이템
	public Item item;

	/// <summary>
	/// 슬롯 클릭 이벤트.
	/// </summary>
	public void OnPointerClick(PointerEventData pointerEventData)
	{
		// Slots that belong to no Inventory ignore clicks.
		if(inventory == null)
		{
			return;
		}

		if(GlobalData.isItemDrag)
		{
			return;
		}
			
		// Only bag slots react to a click, and only when the hovered slot holds an item.
		if(inventory.invenName == InventoryName.BAG && InvenController.instance.enteredSlot.itemIndex != -1)
		{
			transform.parent.GetComponent<BagInvenController>().ClickItem(this);
			GlobalData.effectSound = EFFECTSOUND.SELECT;
		}
	}

	/// <summary>
	/// 슬롯 포인터가 들어옴.
	/// </summary>
	public void OnPointerEnter(PointerEventData data)
	{
		InvenController.instance.enteredSlot = this;
	}

	/// <summary>
	/// 슬롯 포인터가 나감.
	/// </summary>
	public void OnPointerExit(PointerEventData data)
	{
		InvenController.instance.enteredSlot = null;
	}

	/// <summary>
	/// 아이템 아이콘 드레그 시작.
	/// </summary>
	public void OnDrag(PointerEventData data)
	{
		GlobalData.isItemDrag = true;

		// On the first call this moves the icon (child 0) under draggingItem. Each call then sets
		// the position of draggingItem's first child to the pointer.
		if(transform.childCount > 0)
		{
			transform.GetChild(0).transform.SetParent(InvenController.instance.draggingItem);
		}

		InvenController.instance.draggingItem.GetChild(0).position = data.position;

		if(inventory == null)
		{
			return;
		}

		if(inventory.invenName == InventoryName.BAG)
		{	
			transform.parent.GetComponent<BagInvenController>().ClearClickItem();
			GlobalData.effectSound = EFFECTSOUND.SELECT;
		}
	}

	/// <summary>
	/// 아이템 아이콘 드레그 종료.
	/// </summary>
	public void OnEndDrag(PointerEventData data)
	{
		GlobalData.isItemDrag = false;

		// The icon is returned to this slot and re-centred before the drop is evaluated, so it
		// comes back even when the drop is rejected.
		InvenController.instance.draggingItem.GetChild(0).transform.SetParent(transform);
		transform.GetChild(0).localPosition = Vector3.zero;

		// Nothing moves when the pointer is over no slot or this slot is empty (itemIndex -1).
		if(InvenController.instance.enteredSlot != null && itemIndex >= 0)
		{
			//캐릭터 스텟 부분. 이동 불가
			if(inventory == null)
			{
				// An item in a slot without an Inventory goes back only when it is dropped on a
				// bag slot.
				if(InvenController.instance.enteredSlot.inventory != null
					&& InvenController.instance.enteredSlot.inventory.invenName == InventoryName.BAG)
				{
					BackInstallItem();
				}
			}
			else
			{
				//장착칸으로 이동
				if(InvenController.instance.enteredSlot.inventory == null)
				{
					// Only ITEM-type entries from the bag may go into an empty slot that has no
					// Inventory.
					if(inventory.invenName == InventoryName.BAG 
						&& item.itemType == ITEMTYPE.ITEM
						&& InvenController.instance.enteredSlot.itemIndex == -1)
					{
						SetInstallItem();
					}
				}
				//같은 인벤토리
				else if(inventory.invenName == InvenController.instance.enteredSlot.inventory.invenName)
				{
					// Within one inventory, dropping onto an empty slot does nothing. Only
					// occupied targets are swapped.
					if(InvenController.instance.enteredSlot.itemIndex >= 0)
					{
						ChangeItem();
					}
				}
				//서로 다른 인벤토리
				else
				{
					//이전 인벤에서 이동하려고 하는 곳 gear일경우
					if(InvenController.instance.enteredSlot.inventory.invenName == InventoryName.GEAR)
					{
						// Only types at or above WEAPON can enter the gear inventory. Gear slots 0
						// to 5 accept head, body, pants, hand, foot and weapon, and a mismatch
						// returns with the icon already restored.
						if(item.itemType >= ITEMTYPE.WEAPON)
						{
							//아이템 타입과 맞는 슬롯인지
							switch(item.itemType)
							{
							case ITEMTYPE.HEAD:
								if(InvenController.instance.enteredSlot.slotNumber != 0)
								{
									return;
								}
								break;
							case ITEMTYPE.BODY:
								if(InvenController.instance.enteredSlot.slotNumber != 1)
								{
									return;
								}
								break;
							case ITEMTYPE.PANTS:
								if(InvenController.instance.enteredSlot.slotNumber != 2)
								{
									return;
								}
								break;
							case ITEMTYPE.HAND:
								if(InvenController.instance.enteredSlot.slotNumber != 3)
								{
									return;
								}
								break;
							case ITEMTYPE.FOOT:
								if(InvenController.instance.enteredSlot.slotNumber != 4)
								{
									return;
								}
								break;
							case ITEMTYPE.WEAPON:
								if(InvenController.instance.enteredSlot.slotNumber != 5)
								{
									return;
								}
								break;
							}

							// An occupied gear slot is swapped and an empty one is filled.
							if(InvenController.instance.enteredSlot.itemIndex >= 0)
							{
								ChangeItem();
							}
							else
							{
								MoveItem();
							}
						}
					}
					//다른 이전 인벤
					else
					{
						//아이템 추가
						int itemNum = itemIndex;
						int itemCnt = itemCount;

						// AddItem returns the count it could not place. For example, with a stack
						// of 10 and a remainder of 3, 7 are deleted here and 3 stay in this slot.
						int remainCnt = InvenController.instance.enteredSlot.inventory.AddItem(itemNum, itemCnt);

						//추가하고 남은게 있을때
						if(remainCnt > 0)
						{
							inventory.DelItemSlot(slotNumber, itemIndex, itemCount - remainCnt);
						}
						//전부 다 들어갈때
						else
						{
							inventory.DelItemSlot(slotNumber, itemIndex, itemCount);
						}

						// Taking an item out of the gear inventory must recompute the player's
						// stats.
						if(inventory.invenName == InventoryName.GEAR)
						{
							inventory.SetPlayerTool();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// 설치 인벤에 아이템 삽입.
	/// </summary>
	void SetInstallItem()
	{
		// Exactly one unit goes into the target, and one unit is removed from this bag slot below.
		InvenController.instance.enteredSlot.itemIndex = itemIndex;
		InvenController.instance.enteredSlot.itemCount = 1;
		InvenController.instance.enteredSlot.item = item;

		InvenController.instance.enteredSlot.transform.GetChild(0).gameObject.SetActive(true);
		InvenController.instance.enteredSlot.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("item/"+item.itemImage);

		inventory.DelItemSlot(slotNumber, itemIndex, 1);
		GlobalData.effectSound = EFFECTSOUND.SELECT;

		//엔딩
		if(InvenController.instance.enteredSlot.itemIndex == 166)
		{
			// Placing item index 166 while the player is on the beach map moves endingState from 0
			// to 1. Other states are left unchanged.
			if(GameData.instance.stateData.playerLocal == DETAILMAP.BEACH)
			{
				if(GameData.instance.endingState == 0)
				{
					GameData.instance.endingState = 1;
				}
			}
		}
	}

	/// <summary>
	/// 설치 인벤 아이템 위치 회수.
	/// </summary>
	void BackInstallItem()
	{
		int itemNum = itemIndex;

		// The slot is cleared only when the bag took the unit. If AddItem returns a remainder, the
		// item stays here.
		int remainCnt = InvenController.instance.enteredSlot.inventory.AddItem(itemNum, 1);

		//가방에 들어갈때만 삭제
		if(remainCnt == 0)
		{
			InitSlotData();
		}
		GlobalData.effectSound = EFFECTSOUND.SELECT;
	}

	/// <summary>
	/// 아이템 이동.
	/// </summary>
	void MoveItem()
	{
		//아이템 위치 이동
		InvenController.instance.enteredSlot.itemIndex = itemIndex;
		InvenController.instance.enteredSlot.itemCount = itemCount;
		InvenController.instance.enteredSlot.item = item;
		InvenController.instance.enteredSlot.inventory.ItemImageChange(InvenController.instance.enteredSlot);

		// The target is filled first. The arguments are read from this slot, which still holds the
		// item until DelItemSlot clears or shifts it.
		inventory.DelItemSlot(slotNumber, itemIndex, itemCount);

		// For a target inventory other than gear, SetPlayerTool changes nothing.
		InvenController.instance.enteredSlot.inventory.SetPlayerTool();
		GlobalData.effectSound = EFFECTSOUND.SELECT;
	}
	
	/// <summary>
	/// 아이템 위치 변경.(인벤끼리만)
	/// </summary>
	void ChangeItem()
	{
		// Swaps the index, count and Item reference with the hovered slot through temporaries.
		int itemNum = itemIndex;
		int itemCnt = itemCount;
		Item tempItem = item;

		//아이템 위치 변경
		itemIndex = InvenController.instance.enteredSlot.itemIndex;
		itemCount = InvenController.instance.enteredSlot.itemCount;
		item = InvenController.instance.enteredSlot.item;

		InvenController.instance.enteredSlot.itemIndex = itemNum;
		InvenController.instance.enteredSlot.itemCount = itemCnt;
		InvenController.instance.enteredSlot.item = tempItem;

		// Both slots are redrawn through this slot's inventory.
		inventory.ItemImageChange(this);
		inventory.ItemImageChange(InvenController.instance.enteredSlot);

		//인벤이 없을경우 (캐릭터)
		if(InvenController.instance.enteredSlot.inventory == null)
		{
			// A target with no Inventory ends here, before the sound is set.
			return;
		}
		else if(InvenController.instance.enteredSlot.inventory.invenName == InventoryName.GEAR)
		{
			InvenController.instance.enteredSlot.inventory.SetPlayerTool();
		}

		GlobalData.effectSound = EFFECTSOUND.SELECT;
	}

	/// <summary>
	/// 아이템 데이터 초기화.
	/// </summary>
	public void InitSlotData()
	{
		// Resets to the empty state (-1, 0, new Item) and hides the icon.
		itemIndex = -1;
		itemCount = 0;
		item = new Item();

		transform.GetChild(0).gameObject.SetActive(false);
	}

	/// <summary>
	/// 아이템 데이터 할당.
	/// </summary>
	public void SetSlotData(int _itemNum, int _itemCount, Item _item)
	{
		itemIndex = _itemNum;
		itemCount = _itemCount;
		item = _item;

		// Either an index of -1 or a count of 0 hides the icon. The count text is not updated
		// here.
		if(itemIndex == -1 || _itemCount == 0)
		{
			transform.GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			transform.GetChild(0).gameObject.SetActive(true);
			transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("item/"+item.itemImage);
		}
	}
}
