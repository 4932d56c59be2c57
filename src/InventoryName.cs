/// <summary>
/// NONE, at value 0, is what a default InventoryName holds.
/// </summary>
public enum InventoryName
{
    NONE,
    BAG,  //배낭
    STORAGE1,  //창고1
    STORAGE2,   //창고2
    STORAGE3,   //창고3
    GEAR,   //장비
    INSTALL   //설치된 아이템들
}
