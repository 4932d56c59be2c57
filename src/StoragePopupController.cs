/*
 * Drives the storage popup, which has three storage tabs plus bag and gear tabs. Enabling it
 * selects storage 1 and the bag through ClickTap, opens inventories 1 and 4, moves the bag, and
 * sets the localized tab sprites. ClickTap shows and hides entries of arrTabObject and opens the
 * matching inventory. Storage 2 and 3 first require a high enough storageLevel, and otherwise the
 * upgrade popup opens. Closing is refused while an item is being dragged.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoragePopupController : MonoBehaviour {
	//창고탭 관련 오브젝트
	public GameObject[] arrTabObject;

	//인벤컨트롤러
	public InvenController invenCtr;

	//창고 스프라이트
	public Sprite[] btnStorage1;
	public Sprite[] btnStorage1b;
	public Sprite[] btnStorage2;
	public Sprite[] btnStorage2b;
	public Sprite[] btnStorage3;
	public Sprite[] btnStorage3b;

	//가방 스프라이트
	public Sprite[] btnBag1;
	public Sprite[] btnBag1b;
	//장비 스프라이트
	public Sprite[] btnGear1;
	public Sprite[] btnGear1b;

	void OnEnable()
	{
		GlobalData.effectSound = EFFECTSOUND.POPUP;

		//기본 스프라이트 바꾸기
		ClickTap(1);
		ClickTap(4);

		//인벤토리 활성화(RBG)
		invenCtr.OpenInventory(1);
		invenCtr.OpenInventory(4);
		invenCtr.SetBagPosion(-250f);

		// Each sprite array is indexed by the LANGUAGE enum value. Children 2 to 7 take the
		// storage sprites, 8 and 9 the bag sprites, and 10 and 11 the gear sprites.
		transform.GetChild(2).GetComponent<Image>().sprite = btnStorage1[(int)GlobalData.language];
		transform.GetChild(3).GetComponent<Image>().sprite = btnStorage1b[(int)GlobalData.language];
		transform.GetChild(4).GetComponent<Image>().sprite = btnStorage2[(int)GlobalData.language];
		transform.GetChild(5).GetComponent<Image>().sprite = btnStorage2b[(int)GlobalData.language];
		transform.GetChild(6).GetComponent<Image>().sprite = btnStorage3[(int)GlobalData.language];
		transform.GetChild(7).GetComponent<Image>().sprite = btnStorage3b[(int)GlobalData.language];

		transform.GetChild(8).GetComponent<Image>().sprite = btnBag1[(int)GlobalData.language];
		transform.GetChild(9).GetComponent<Image>().sprite = btnBag1b[(int)GlobalData.language];

		transform.GetChild(10).GetComponent<Image>().sprite = btnGear1[(int)GlobalData.language];
		transform.GetChild(11).GetComponent<Image>().sprite = btnGear1b[(int)GlobalData.language];

		GlobalData.effectSound = EFFECTSOUND.POPUP;
	}

	void OnDisable()
	{

	}

	/// <summary>
	/// 탭 버튼 클릭 이벤트.
	/// </summary>
	public void ClickTap(int num)
	{
		// Tabs 1 to 3 toggle entries 0 to 5, and tabs 4 and 5 toggle entries 6 to 9. Any other
		// number changes no object but still reaches OpenInventory.
		switch(num)
		{
		//창고1 클릭
		case 1:
			arrTabObject[0].SetActive(true);
			arrTabObject[1].SetActive(false);
			arrTabObject[2].SetActive(false);

			//RGB
			arrTabObject[3].SetActive(true);
			arrTabObject[4].SetActive(false);
			arrTabObject[5].SetActive(true);
			break;
		//창고2 클릭
		case 2:
			// Storage 2 needs storageLevel 2 or more. Below that, the parent PopupManager opens
			// the upgrade popup, and the return skips OpenInventory and the sound.
			if(GameData.instance.campData.storageLevel >= 2)
			{
				arrTabObject[0].SetActive(false);
				arrTabObject[1].SetActive(true);
				arrTabObject[2].SetActive(true);

				arrTabObject[3].SetActive(false);
				arrTabObject[4].SetActive(false);
				arrTabObject[5].SetActive(true);
			}
			else
			{
				transform.parent.GetComponent<PopupManager>().ClickUpgrade((int)POPUP.STORAGE);
				return;
			}
			break;

		//창고3 클릭
		case 3:
			// The same check applies for storage 3 at level 3.
			if(GameData.instance.campData.storageLevel >= 3)
			{
				arrTabObject[0].SetActive(false);
				arrTabObject[1].SetActive(true);
				arrTabObject[2].SetActive(false);

				arrTabObject[3].SetActive(true);
				arrTabObject[4].SetActive(true);
				arrTabObject[5].SetActive(false);
			}
			else
			{
				transform.parent.GetComponent<PopupManager>().ClickUpgrade((int)POPUP.STORAGE);
				return;
			}
			break;

		//가방 클릭
		case 4:
			arrTabObject[6].SetActive(true);
			arrTabObject[7].SetActive(false);
			arrTabObject[8].SetActive(false);

			arrTabObject[9].SetActive(true);
			break;

		//장비 클릭
		case 5:
			arrTabObject[6].SetActive(false);
			arrTabObject[7].SetActive(true);
			arrTabObject[8].SetActive(true);

			arrTabObject[9].SetActive(false);
			break;
		}

		invenCtr.OpenInventory(num);
		GlobalData.effectSound = EFFECTSOUND.POPUP;
	}

	/// <summary>
	/// 팝업 닫기.
	/// </summary>
	public void CloseStorage()
	{
		// While GlobalData.isItemDrag is set, the popup stays open and its inventories stay open.
		if(!GlobalData.isItemDrag)
		{
			this.gameObject.SetActive(false);
			invenCtr.CloseInventory();

			GlobalData.effectSound = EFFECTSOUND.POPUP;
		}
	}
}
