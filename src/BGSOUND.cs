/// <summary>
/// The values are presumably used as BGM indices, so reordering would change which track plays.
/// </summary>
public enum BGSOUND
{
    NONE,						//NONE

    WORLDMAP,					//세계지도
    WATERFALL,					//폭포
    VALLEY,						//골짜기
    VOLCANO,					//분화구
    TEMPLEOUT,					//신전 입구
    SEASHORE,					//해변
    MENU,						//메뉴
    MEADOW,						//초원
    MACHINE,					//기계 오즈마 발전장치
    INTRO,						//인트로
    DEEPFOREST,					//밀림
    CAVEINOUT,					//동굴 입구
    CAVEIN,						//동굴 안
    CANYON,						//협곡
    BEACH,						//바닷가
    BASECAMP,					//베이스캠프
    BATTLE,						//전투
    OST,
    ENDING,
}
