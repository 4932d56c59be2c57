/// <summary>
/// Names each popup the game can show, such as shop, bag and settings; NONE is the default value.
/// </summary>
public enum POPUP
{
    NONE,
    SHOP,
    BAG,  //배낭
    SETTING,   //설정
    MENTAL,   //정신력
    HUNGER,   //허기
    STAMINA,   //체력
    LIFE,
    BAD,
    OVEN,
    SEWING,
    HOBBY,
    WORKTABLE,
    STORAGE,
    SEARCH,
    MOVEALERT,
    DATA1,
    DATA2,
    DATA3,
    DATA4
}
