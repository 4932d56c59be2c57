/// <summary>
/// Item kinds: food, general items, weapons, and five worn pieces by body part; NONE is the default
/// value.
/// </summary>
public enum ITEMTYPE
{
    NONE,
    FOOD,
    ITEM,
    WEAPON,
    HEAD,
    BODY,
    PANTS,
    HAND,
    FOOT
}
