/*
 * Localizes the quit-game confirmation popup whenever it is enabled by setting its button sprites,
 * title and message for the current language.
 */
using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// 게임 종료 팝업.
/// </summary>
public class ExitGameController : MonoBehaviour {
	//버튼 스프라이트
	public Sprite[] btnCancle;
	public Sprite[] btnCheck;

	/// <summary>
	/// Runs on each activation, so the popup follows any language change made while it was hidden.
	/// </summary>
	void OnEnable()
	{
		//버튼 바꾸기
		transform.GetChild(4).GetComponent<Image>().sprite = btnCancle[(int)GlobalData.language];
		// Children 4 and 5 are the buttons, and their sprite arrays must follow the LANGUAGE enum
		// order.
		transform.GetChild(5).GetComponent<Image>().sprite = btnCheck[(int)GlobalData.language];

		// A language without a case keeps the previous texts.
		switch(GlobalData.language)
		{
		case LANGUAGE.LANGUAGE_KOREAN:
			transform.GetChild(2).GetComponent<Text>().text = "알림";
			transform.GetChild(3).GetComponent<Text>().text = "게임을 종료 하시겠습니까?";
			break;
		case LANGUAGE.LANGUAGE_ENGLISH:
			transform.GetChild(2).GetComponent<Text>().text = "notice";
			transform.GetChild(3).GetComponent<Text>().text = "Are you sure you want to quit the game?";
			break;
		case LANGUAGE.LANGUAGE_JAPANESE:
			transform.GetChild(2).GetComponent<Text>().text = "通知";
			transform.GetChild(3).GetComponent<Text>().text = "あなたはゲームを終了してもよろしいですか？";
			break;
		case LANGUAGE.LANGUAGE_CHINESESIMPLIFIED:
			transform.GetChild(2).GetComponent<Text>().text = "注意";
			transform.GetChild(3).GetComponent<Text>().text = "你确定要退出游戏吗？";
			break;
		case LANGUAGE.LANGUAGE_CHINESETRADITIONAL:
			transform.GetChild(2).GetComponent<Text>().text = "注意";
			transform.GetChild(3).GetComponent<Text>().text = "你確定要退出遊戲嗎？";
			break;
		}
	}

	void OnDisable()
	{

	}
}
