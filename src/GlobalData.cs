using UnityEngine;

public class GlobalData : MonoBehaviour
{
    /// <summary>
    /// When true, first-run gold is 3000 instead of 0.
    /// </summary>
    public static bool isLive = true;

    public static LANGUAGE language;

    //전체적인 배경음악 체크
    public static BGSOUND bgSound;

    //전체 골드 체크
    public static int gold;

    //전체효과음 체크
    public static EFFECTSOUND effectSound;

    //배경음 플레이 체크
    public static bool isOstPlay;

    //아이템 드래그 체크
    public static bool isItemDrag;

    //배경음 설정
    public static bool isMusic;

    //효과음 설정
    public static bool isEffect;

    //저장된 데이터 체크
    public static bool isSaveData;

    //게임 불러오기 체크
    public static bool isLoadGame;

    //구글 로그인 체크
    public static bool isGooglePlay;

    //게임 시작 체크
    public static bool isPlayGame;
}
