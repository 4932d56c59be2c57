/*
 * Localizes the popup that asks for confirmation before earlier game data is reset, each time it
 * is shown. It picks the cancel and confirm button sprites for the current language and fills the
 * title and message texts.
 */
using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// 게임 데이터 초기화 확인 팝업.
/// </summary>
public class ContinueAlert : MonoBehaviour {
	//버튼 스프라이트
	public Sprite[] btnCancle;
	public Sprite[] btnCheck;

	/// <summary>
	/// Runs on every activation, so a language change made between showings takes effect the next
	/// time the popup opens.
	/// </summary>
	void OnEnable()
	{
		//버튼 바꾸기
		transform.GetChild(4).GetComponent<Image>().sprite = btnCancle[(int)GlobalData.language];
		// Both sprite arrays are indexed by the LANGUAGE enum's integer value, so their element
		// order must match the enum order.
		transform.GetChild(5).GetComponent<Image>().sprite = btnCheck[(int)GlobalData.language];

		// Child 2 is the title and child 3 the message. A language with no case leaves both texts
		// as they were last set.
		switch(GlobalData.language)
		{
		case LANGUAGE.LANGUAGE_KOREAN:
			transform.GetChild(2).GetComponent<Text>().text = "알림";
			transform.GetChild(3).GetComponent<Text>().text = "이전의 게임데이터가 초기화 됩니다.\n계속 하시겠습니까.";
			break;
		case LANGUAGE.LANGUAGE_ENGLISH:
			transform.GetChild(2).GetComponent<Text>().text = "notice";
			transform.GetChild(3).GetComponent<Text>().text = "The stored game data is initialized.\nWould you like to continue.";
			break;
		case LANGUAGE.LANGUAGE_JAPANESE:
			transform.GetChild(2).GetComponent<Text>().text = "通知";
			transform.GetChild(3).GetComponent<Text>().text = "格納されたゲームデータは初期化される。\n続行しますか？";
			break;
		case LANGUAGE.LANGUAGE_CHINESESIMPLIFIED:
			transform.GetChild(2).GetComponent<Text>().text = "注意";
			transform.GetChild(3).GetComponent<Text>().text = "存储的游戏数据被初始化。\n你想继续吗。";
			break;
		case LANGUAGE.LANGUAGE_CHINESETRADITIONAL:
			transform.GetChild(2).GetComponent<Text>().text = "注意";
			transform.GetChild(3).GetComponent<Text>().text = "存儲的遊戲數據被初始化。\n你想繼續嗎。";
			break;
		}
	}

	void OnDisable()
	{

	}
}
