/// <summary>
/// Names each state the game can be in; NONE is the first member and so the enum's default value.
/// </summary>
public enum GAMESTATE
{
    NONE,
    TITLE,
    MENU,
    INTRO,
    WORLDMAP,
    BATTLE,
    MAPMOVE,
    DETAILEMAP,
    POPUP,
    SLEEPING,
    MEDITATE,
    PLAYERDIE,
    ENDING
}
