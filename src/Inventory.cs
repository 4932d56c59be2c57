using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds one storage area's slots; a slot with itemIndex -1 is empty, and only item types below 3
/// stack, capped at itemMax.
/// </summary>
public class Inventory : MonoBehaviour {
	public InventoryName invenName;
	public int xCount;
	public int yCount;
	public float startX;
	public float startY;
	public Transform slot;
	public Sprite[] gearSprite;
	public List<Slot> slotScripts = new List<Slot>();
	//아이템 최대 갯수
	private int itemMax = 99;

	/// <summary>
	/// 슬롯 초기화 메소드.
	/// </summary>
	public void InitSlot()
	{
		// Slots are added row by row, so the list index equals slotNumber: in a 4-wide grid, row 1
		// column 2 is 1*4+2 = 6.
		for(int i=0; i<yCount; i++)
		{
			for(int j=0; j<xCount; j++)
			{
				Transform mySlot = Instantiate(slot);
				mySlot.name = "Slot" + (i+1) + "." + (j+1);
				mySlot.transform.SetParent(transform);

				RectTransform rtSlot = mySlot.GetComponent<RectTransform>();

				rtSlot.localScale = new Vector3(1f, 1f, 1f);
				// Each slot is placed one slot size right per column and one down per row from
				// (startX, startY); the slot's rect size must be set in the prefab.
				rtSlot.localPosition = new Vector3(startX + rtSlot.rect.width * j, startY - rtSlot.rect.height * i, 0);

				//슬롯 스크립트
				slotScripts.Add(mySlot.GetComponent<Slot>());
				mySlot.GetComponent<Slot>().inventory = this;
				mySlot.GetComponent<Slot>().slotNumber = i * xCount + j;
				mySlot.GetComponent<Slot>().itemIndex = -1;
				mySlot.GetComponent<Slot>().itemCount = 0;
			}
		}
	}

	/// <summary>
	/// Builds the six gear slots; slotNumber 0 to 5 must match the HEAD, BODY, PANTS, HAND, FOOT,
	/// WEAPON order that Slot.OnEndDrag checks.
	/// </summary>
	public void InitGearSlot()
	{
		int posX = -190;
		int posY = 260;

		for(int i=0; i<6; i++)
		{
			Transform mySlot = Instantiate(slot);
			mySlot.name = "Slot" + (i+1);
			mySlot.transform.SetParent(transform);

			RectTransform rtSlot = mySlot.GetComponent<RectTransform>();

			rtSlot.localScale = new Vector3(1f, 1f, 1f);
			// Slots 0 to 2 go in the left column and 3 to 5 in the right, with i%3 picking the
			// row, so gearSprite needs six entries in that order.
			if(i<3)
			{
				posX = -190;
			}
			else
			{
				posX = 190;
			}

			if(i%3 == 0)
			{
				posY = 260;
			}
			else if(i%3 == 1)
			{
				posY = 40;
			}
			else
			{
				posY = -180;
			}
			rtSlot.localPosition = new Vector3(posX, posY, 0);
			mySlot.GetComponent<Image>().sprite = gearSprite[i];

			//슬롯 스크립트
			slotScripts.Add(mySlot.GetComponent<Slot>());
			mySlot.GetComponent<Slot>().inventory = this;
			mySlot.GetComponent<Slot>().slotNumber = i;
			mySlot.GetComponent<Slot>().itemIndex = -1;
			mySlot.GetComponent<Slot>().itemCount = 0;
		}

		//초기화 시 능력치 처리
		SetPlayerTool();
	}

	/// <summary>
	/// 아이템 추가 여부 확인 (true 추가 가능 / false 추가 불가능)
	/// </summary>
	/// <param name="_itemNum">Item number.</param>
	/// <param name="_itemCount">Item count.</param>
	public bool IsAddItem(int _itemNum, int _itemCount)
	{
		// Starts from the full request and subtracts what partly filled stacks can take; any empty
		// slot means everything fits.
		int tempCount = _itemCount;

		for(int i=0; i<slotScripts.Count; i++)
		{
			if(slotScripts[i].itemIndex == -1)
			{
				tempCount = 0;
				break;
			}
			else if(slotScripts[i].itemIndex == _itemNum)
			{
				// Non-stacking matching items are skipped, so they count as fitting only if an
				// empty slot appears before the loop ends.
				if(slotScripts[i].item.itemType < ITEMTYPE.WEAPON)
				{
					if(slotScripts[i].itemCount + _itemCount > itemMax)
					{
						// Example: a stack of 95 takes 4 more, so a request of 10 still needs 6
						// somewhere else.
						tempCount -= itemMax - slotScripts[i].itemCount;
					}
					else
					{
						tempCount = 0;
						break;
					}	
				}
			}
		}

		//그외
		if(tempCount > 0)
		{
			return false;
		}
		//가능할때
		else
		{
			return true;
		}
	}

	/// <summary>
	/// 인벤토리에 아이템 추가.
	/// </summary>
	/// <returns>남은 갯수 리턴.</returns>
	/// <param name="_itemNum">Item number.</param>
	/// <param name="_itemCount">Item count.</param>
	public int AddItem(int _itemNum, int _itemCount)
	{
		// Slots are filled in list order, so an empty slot met before a matching stack takes the
		// whole count even if that count is over itemMax.
		for(int i=0; i<slotScripts.Count; i++)
		{
			//비어있는 슬롯
			if(slotScripts[i].itemIndex == -1)
			{
				slotScripts[i].itemIndex = _itemNum;
				slotScripts[i].itemCount = _itemCount;
				slotScripts[i].item = Database.instance.items[_itemNum];

				ItemImageChange(slotScripts[i]);

				_itemCount = 0;
				break;
			}
			//이미 적용된 슬롯
			else if(slotScripts[i].itemIndex == _itemNum)
			{
				if(slotScripts[i].item.itemType < ITEMTYPE.WEAPON)
				{
					//아이템 최대 갯수 표현 했을때
					if(slotScripts[i].itemCount + _itemCount > itemMax)
					{
						// Fills this stack to itemMax and carries the rest on: 95 plus 10 leaves
						// 99 here and 6 to place.
						int temp = itemMax - slotScripts[i].itemCount;
						slotScripts[i].itemCount += temp;
						_itemCount -= temp;

						ItemImageChange(slotScripts[i]);
					}
					//최대 갯수 표시 전
					else
					{
						slotScripts[i].itemCount += _itemCount;
						ItemImageChange(slotScripts[i]);
						_itemCount = 0;
						break;
					}	
				}
			}
		}

		// A non-zero result means the slots had no room for that many.
		return _itemCount;
	}

	/// <summary>
	/// 아이템 감소.
	/// </summary>
	/// <param name="_itemNum">Item number.</param>
	/// <param name="_itemCount">Item count.</param>
	public void DelItem(int _itemNum, int _itemCount)
	{
		for(int i=0; i<slotScripts.Count; i++)
		{
			if(slotScripts[i].itemIndex == _itemNum)
			{
				// In gear only the first matching slot is cleared, whatever count was asked for.
				if(invenName == InventoryName.GEAR)
				{
					slotScripts[i].itemIndex = -1;
					slotScripts[i].itemCount = 0;
					slotScripts[i].item = new Item();

					ItemImageChange(slotScripts[i]);
				}
				else
				{
					slotScripts[i].itemCount -= _itemCount;
					// What this stack could not cover is taken from the next matching stack.
					_itemCount = -slotScripts[i].itemCount;

					// A stack at or below zero is removed and later slots move up one place, so
					// slot indices held elsewhere may then point to a different item, and the next
					// stack is looked at in this same slot.
					if(slotScripts[i].itemCount <= 0)
					{
						SortItem(i);
						i--;
					}
					else
					{
						ItemImageChange(slotScripts[i]);
					}
				}
				if(invenName == InventoryName.GEAR || _itemCount <= 0)
				{
					break;
				}
			}
		}	
	}

	/// <summary>
	/// 슬롯넘버에서 아이템 제거.
	/// </summary>
	/// <param name="_slotNum">Slot number.</param>
	/// <param name="_itemNum">Item number.</param>
	/// <param name="_itemCount">Item count.</param>
	public void DelItemSlot(int _slotNum, int _itemNum, int _itemCount)
	{
		if(slotScripts[_slotNum].itemIndex == _itemNum)
		{
			slotScripts[_slotNum].itemCount -= _itemCount;

			if(slotScripts[_slotNum].itemCount <= 0)
			{
				//설치,방어구,무기 슬롯은 지우고 다시 생성
				if(invenName == InventoryName.GEAR
					|| invenName == InventoryName.INSTALL)
				{
					slotScripts[_slotNum].itemIndex = -1;
					slotScripts[_slotNum].itemCount = 0;
					slotScripts[_slotNum].item = new Item();

					ItemImageChange(slotScripts[_slotNum]);
				}
				else
				{
					SortItem(_slotNum);	
				}
			}
			else
			{
				ItemImageChange(slotScripts[_slotNum]);
			}
		}
	}

	/// <summary>
	/// 전체 인벤 삭제.
	/// </summary>
	public void DeleteAllItem()
	{
		for(int i=0; i<slotScripts.Count; i++)
		{
			if(slotScripts[i].itemIndex >= 0)
			{
				slotScripts[i].itemIndex = -1;
				slotScripts[i].itemCount = 0;
				slotScripts[i].item = new Item();

				ItemImageChange(slotScripts[i]);
			}
		}
	}

	/// <summary>
	/// 아이템 비우고 정렬.
	/// </summary>
	/// <param name="index">Index.</param>
	void SortItem(int index)
	{
		// Shifts each later slot down by one and empties the last one, which keeps the filled
		// slots together at the front.
		for(int i=index; i<slotScripts.Count-1; i++)
		{
			slotScripts[i].itemIndex = slotScripts[i+1].itemIndex;
			slotScripts[i].itemCount = slotScripts[i+1].itemCount;
			slotScripts[i].item = slotScripts[i + 1].item;

			ItemImageChange(slotScripts[i]);
		}

		slotScripts[slotScripts.Count - 1].itemIndex = -1;
		slotScripts[slotScripts.Count - 1].itemCount = 0;
		slotScripts[slotScripts.Count - 1].item = new Item();

		ItemImageChange(slotScripts[slotScripts.Count - 1]);
	}

	/// <summary>
	/// 슬롯 인덱스값에따라 이미지 변경.
	/// </summary>
	/// <param name="_slot">Slot.</param>
	public void ItemImageChange(Slot _slot)
	{
		//빈 슬롯일때
		if(_slot.itemIndex == -1)
		{
			// Child 0 is the icon and its child 0 is the count label; this layout is required of
			// every slot prefab.
			_slot.transform.GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			_slot.transform.GetChild(0).gameObject.SetActive(true);
			_slot.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("item/"+_slot.item.itemImage);

			//아이템 갯수 표시(장비류 이외)
			if(_slot.item.itemType >= ITEMTYPE.WEAPON)
			{
				_slot.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
			}
			else
			{
				_slot.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
				_slot.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "" + _slot.itemCount;
			}
		}
	}

	/// <summary>
	/// 인벤토리에 있는 아이템 갯수.
	/// </summary>
	public int GetItemCount(int _itemNum)
	{
		int tempCount = 0;

		for(int i=0; i<slotScripts.Count; i++)
		{
			if(slotScripts[i].itemIndex == _itemNum)
			{
				tempCount += slotScripts[i].itemCount;
			}
		}

		return tempCount;
	}

	/// <summary>
	/// 가방 데이터 전달.
	/// </summary>
	public List<SlotData> GetInvenList()
	{
		List<SlotData> tempList = new List<SlotData>();

		for(int i=0; i<slotScripts.Count; i++)
		{
			SlotData slotData = new SlotData(slotScripts[i].slotNumber, slotScripts[i].itemIndex, slotScripts[i].itemCount, slotScripts[i].item);
			tempList.Add(slotData);
		}

		return tempList;
	}

	/// <summary>
	/// 가방 아이템 삽입.
	/// </summary>
	public void SetInvenList(List<SlotData> _list)
	{
		// Copies by list position, so _list must have no more entries than slotScripts; slotNumber
		// is overwritten from the saved data.
		for(int i=0; i<_list.Count; i++)
		{
			slotScripts[i].slotNumber = _list[i].slotNumber;
			slotScripts[i].itemIndex = _list[i].itemIndex;
			slotScripts[i].itemCount = _list[i].itemCount;
			slotScripts[i].item = _list[i].item;

			ItemImageChange(slotScripts[i]);
		}

		SetPlayerTool();
	}

	/// <summary>
	/// 장비슬롯에 슬롯에 따른 능력치 적용.
	/// </summary>
	public void SetPlayerTool()
	{
		//장비창일때만 작용.
		if(invenName == InventoryName.GEAR)
		{
			// Stats are reset before the worn items are added again, so calling this more than
			// once does not add bonuses twice.
			GameData.instance.InitItemAbility();

			for(int i=0; i<slotScripts.Count; i++)
			{
				if(slotScripts[i].itemIndex >= 0)
				{
					switch(slotScripts[i].item.itemAbility)
					{
					case ABILITY.ATTACK:
						GameData.instance.playData.attack += slotScripts[i].item.abilityValue;
						break;
					case ABILITY.ATTSPEED:
						// Attack speed goes down by a tenth of the value, so a value of 5 takes
						// 0.5 off atkSpeed; search goes up by the same tenth.
						GameData.instance.playData.atkSpeed -= slotScripts[i].item.abilityValue / 10f;
						break;
					case ABILITY.DEFENSE:
						GameData.instance.playData.defence += slotScripts[i].item.abilityValue;
						break;
					case ABILITY.MOVE:
						GameData.instance.playData.move += slotScripts[i].item.abilityValue;
						break;
					case ABILITY.SEARCH:
						GameData.instance.playData.search += slotScripts[i].item.abilityValue / 10f;
						break;
					}	
				}
			}

			// Children 0 to 3 of the gear panel must be the attack, defence, move and attack speed
			// labels, in that order.
			transform.GetChild(0).GetComponent<Text>().text = "" + GameData.instance.playData.attack;
			transform.GetChild(1).GetComponent<Text>().text = "" + GameData.instance.playData.defence;
			transform.GetChild(2).GetComponent<Text>().text = "" + GameData.instance.playData.move;
			transform.GetChild(3).GetComponent<Text>().text = "" + GameData.instance.playData.atkSpeed;
		}
	}

	/// <summary>
	/// 비어있는 슬롯 수 확인.
	/// </summary>
	public int GetFreeSlotCount()
	{
		int tempCount = 0;

		for(int i=0; i<slotScripts.Count; i++)
		{
			if(slotScripts[i].itemIndex == -1)
			{
				tempCount++;
			}
		}

		return tempCount;
	}
}

[System.Serializable]
public class Item
{
	//아이템 이름
	public string itemName;
	//아이템 식별 숫자
	public int itemIndex;
	//아이템 가격
	public int itemValue;
	//아이템 능력종류
	public ABILITY itemAbility;
	//아이템 능력수치
	public int abilityValue;
	//아이템 타입
	public ITEMTYPE itemType;
	//아이템 설명
	public string discription;
	//아이템 이미지 경로
	public string itemImage;

	public Item(int _index, string _itemName, int _itemValue, ABILITY _itemAbility, int _abilityValue, ITEMTYPE _itemType, string _itemImage)
	{
		itemIndex = _index;
		itemName = _itemName;
		itemValue = _itemValue;
		itemAbility = _itemAbility;
		abilityValue = _abilityValue;
		itemType = _itemType;
		itemImage = _itemImage;
	}

	public Item()
	{

	}

	public void SetDiscription(string _discription)
	{
		discription = _discription;
	}
}
