/*
 * Parses the game's XML tables from Resources at startup and pushes their rows into Database,
 * GameData, the assigned DetailPopupController and MoveProcess, keeping only the localized strings
 * it serves itself. Awake publishes the instance and runs the loaders in a fixed order. Every
 * loader reads parallel node lists by tag name and treats position i of each list as one record.
 * The grouped loaders (monster drops, upgrades, crafting, map drops, map monsters) collect
 * consecutive rows that share a key and flush a group when the key changes, so rows with the same
 * key must be adjacent in the file. LodingLanguage is public and clears its lists before refilling
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class XmlManager : MonoBehaviour
{
    /// <summary>
    /// Receives per-map data, drop tables and monster tables during Awake, so it must be assigned
    /// in the scene before this component awakens.
    /// </summary>
    public DetailPopupController detailPopupController;
    /// <summary>
    /// Receives each map name by row position when LodingLanguage reads the MapName file.
    /// </summary>
    public MoveProcess moveProcess;
    /// <summary>
    /// Set in Awake; other components, such as the popup controllers, read localized text through
    /// it.
    /// </summary>
    public static XmlManager instance = null;

    /// <summary>
    /// Localized strings kept for lookup, each in the row order of its XML file; LodingLanguage
    /// clears and refills them and GetLocalizingText reads them by position.
    /// </summary>
    List<string> TutorialText = new List<string>();
    List<string> GameText = new List<string>();
    List<string> MapNameText = new List<string>();
    /// <summary>
    /// Parallel to ItemHintText: entry i holds the item number whose hint is ItemHintText[i], and
    /// GetLocalizingTextHint searches this list.
    /// </summary>
    List<int> ItemHintIndex = new List<int>();
    List<string> ItemHintText = new List<string>();
    List<string> MapDescriptionText = new List<string>();

    /// <summary>
    /// Runs every loader once, in order. LodingLanguage comes last because it writes names into
    /// Database.instance.items and monsters by row index, which LoadingItemData and LoadingMonster
    /// must have filled first. An exception in any loader leaves the later ones unrun.
    /// </summary>
    void Awake()
    {
        instance = this;
        LoadingMapData();
        LoadingItemData();
        LoadingMonster();
        LoadingDropTable();
        LoadingUpgrade();
        LoadingMakeItem();
        LoadingMapDropItem();
        LoadingMapMonster();
        LodingLanguage();
    }

    /// <summary>
    /// Builds one Database item per ItemData record, converting the ability and type strings to
    /// enums before calling AddItem.
    /// </summary>
    void LoadingItemData()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("xmlData/ItemData");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(textAsset.text);

        // GetElementsByTagName collects matching elements from the whole document in document
        // order, so these lists line up record by record only if every record has each tag exactly
        // once; a missing tag shifts later fields onto the wrong record.
        XmlNodeList xmlIndex = xmlDoc.GetElementsByTagName("index");
        XmlNodeList xmlName = xmlDoc.GetElementsByTagName("name");
        XmlNodeList xmlValue = xmlDoc.GetElementsByTagName("value");
        XmlNodeList xmlAbility = xmlDoc.GetElementsByTagName("ability");
        XmlNodeList xmlAbilityValue = xmlDoc.GetElementsByTagName("abilityvalue");
        XmlNodeList xmlType = xmlDoc.GetElementsByTagName("type");
        XmlNodeList xmlSprite = xmlDoc.GetElementsByTagName("image");

        int index = 0;
        string name = string.Empty;
        int value = 0;
        string ab = string.Empty;
        // ability and itemType live outside the loop, so a string that matches no case label keeps
        // the previous row's value, or NONE on the first row.
        ABILITY ability = ABILITY.NONE;
        int abValue = 0;
        string type = string.Empty;
        ITEMTYPE itemType = ITEMTYPE.NONE;
        string sprite = string.Empty;

        for (int i = 0; i < xmlIndex.Count; i++)
        {
            // Only space characters are stripped before conversion, so "1 200" becomes 1200; text
            // that is still not an integer makes Convert.ToInt32 throw FormatException.
            index = Convert.ToInt32(xmlIndex[i].InnerText.Replace(" ", string.Empty));
            // Names lose their spaces as well, e.g. "Iron Sword" is passed as "IronSword";
            // LodingLanguage later assigns itemName from ItemText.
            name = xmlName[i].InnerText.Replace(" ", string.Empty);
            value = Convert.ToInt32(xmlValue[i].InnerText.Replace(" ", string.Empty));
            ab = xmlAbility[i].InnerText.Replace(" ", string.Empty);
            abValue = Convert.ToInt32(xmlAbilityValue[i].InnerText.Replace(" ", string.Empty));
            type = xmlType[i].InnerText.Replace(" ", string.Empty);
            sprite = xmlSprite[i].InnerText.Replace(" ", string.Empty);

            switch (ab)
            {
                case "NONE":
                    ability = ABILITY.NONE;
                    break;
                case "ATTACK":
                    ability = ABILITY.ATTACK;
                    break;
                case "DEFENSE":
                    ability = ABILITY.DEFENSE;
                    break;
                case "MOVE":
                    ability = ABILITY.MOVE;
                    break;
                case "ATTSPEED":
                    ability = ABILITY.ATTSPEED;
                    break;
                case "SEARCH":
                    ability = ABILITY.SEARCH;
                    break;
                case "BUFFFRESH":
                    ability = ABILITY.BUFFFRESH;
                    break;
                // The XML spellings BUFFHOT and BUFFCOOL map to the enum members BUFFSOHOT and
                // BUFFSOCOOL; matching is exact and case-sensitive.
                case "BUFFHOT":
                    ability = ABILITY.BUFFSOHOT;
                    break;
                case "BUFFCOOL":
                    ability = ABILITY.BUFFSOCOOL;
                    break;
                case "DEBUFFFOODPOISONING":
                    ability = ABILITY.DEBUFFFOODPOISONING;
                    break;
                case "DEBUFFPOISONING":
                    ability = ABILITY.DEBUFFPOISONING;
                    break;
                case "OFFBUFFBLEEDING":
                    ability = ABILITY.OFFBUFFBLEEDING;
                    break;
                case "OFFBUFFPOSIONING":
                    ability = ABILITY.OFFBUFFPOSIONING;
                    break;
                case "OFFBUFFFRACTURE":
                    ability = ABILITY.OFFBUFFFRACTURE;
                    break;
            }

            switch (type)
            {
                case "NONE":
                    itemType = ITEMTYPE.NONE;
                    break;
                case "FOOD":
                    itemType = ITEMTYPE.FOOD;
                    break;
                case "ITEM":
                    itemType = ITEMTYPE.ITEM;
                    break;
                case "WEAPON":
                    itemType = ITEMTYPE.WEAPON;
                    break;
                case "HEAD":
                    itemType = ITEMTYPE.HEAD;
                    break;
                case "BODY":
                    itemType = ITEMTYPE.BODY;
                    break;
                case "PANTS":
                    itemType = ITEMTYPE.PANTS;
                    break;
                case "HAND":
                    itemType = ITEMTYPE.HAND;
                    break;
                case "FOOT":
                    itemType = ITEMTYPE.FOOT;
                    break;
            }
            Database.instance.AddItem(index, name, value, ability, abValue, itemType, sprite);
        }
    }

    /// <summary>
    /// Adds one Database monster per record of the Monster file, parsing each field the same way as
    /// the item loader.
    /// </summary>
    void LoadingMonster()
    {
        //load xml
        TextAsset textAsset = (TextAsset)Resources.Load("xmlData/Monster");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(textAsset.text);

        XmlNodeList xmlIndex = xmlDoc.GetElementsByTagName("index");
        XmlNodeList xmlName = xmlDoc.GetElementsByTagName("name");
        XmlNodeList xmlMinAttack = xmlDoc.GetElementsByTagName("minattack");
        XmlNodeList xmlMaxAttack = xmlDoc.GetElementsByTagName("maxattack");
        XmlNodeList xmlLife = xmlDoc.GetElementsByTagName("life");
        XmlNodeList xmlEvasion = xmlDoc.GetElementsByTagName("evasion");
        XmlNodeList xmlCooldown = xmlDoc.GetElementsByTagName("cooldown");
        XmlNodeList xmlSprite = xmlDoc.GetElementsByTagName("image");

        int index = 0;
        string name = string.Empty;
        int minattack = 0;
        int maxattack = 0;
        int life = 0;
        int evasion = 0;
        float cooldown = 0.0f;
        string sprite = string.Empty;

        //Excute Data Parse
        for (int i = 0; i < xmlIndex.Count; i++)
        {
            index = Convert.ToInt32(xmlIndex[i].InnerText.Replace(" ", string.Empty));
            name = xmlName[i].InnerText.Replace(" ", string.Empty);
            minattack = Convert.ToInt32(xmlMinAttack[i].InnerText.Replace(" ", string.Empty));
            maxattack = Convert.ToInt32(xmlMaxAttack[i].InnerText.Replace(" ", string.Empty));
            life = Convert.ToInt32(xmlLife[i].InnerText.Replace(" ", string.Empty));
            evasion = Convert.ToInt32(xmlEvasion[i].InnerText.Replace(" ", string.Empty));
            cooldown = (float)Convert.ToDouble(xmlCooldown[i].InnerText.Replace(" ", string.Empty));
            sprite = xmlSprite[i].InnerText.Replace(" ", string.Empty);

            Database.instance.AddMonster(index, name, minattack, maxattack, life, evasion, cooldown, sprite);
        }
    }

    /// <summary>
    /// Groups DropItem rows by monster number and hands each group to Database.SetDropTable; a
    /// group is flushed as soon as the monster number changes, so one monster's rows must be
    /// adjacent.
    /// </summary>
    void LoadingDropTable()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("xmlData/DropItem");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(textAsset.text);

        XmlNodeList xmlIndex = xmlDoc.GetElementsByTagName("index");
        XmlNodeList xmlMonster = xmlDoc.GetElementsByTagName("monster");
        XmlNodeList xmlItem = xmlDoc.GetElementsByTagName("item");
        XmlNodeList xmlPercent = xmlDoc.GetElementsByTagName("percent");

        int monster = 0;
        int item = 0;
        int percent = 0;
        List<Monster.DropTable> lDropTable = new List<Monster.DropTable>();
        // The running key starts at 0 rather than at the first row's monster, so if the first row
        // is not for monster 0, the first change flushes an empty table for monster 0.
        int compareTableNum = 0;
        //Excute Data Parse
        for (int i = 0; i < xmlIndex.Count; i++)
        {
            monster = Convert.ToInt32(xmlMonster[i].InnerText.Replace(" ", string.Empty));
            item = Convert.ToInt32(xmlItem[i].InnerText.Replace(" ", string.Empty));
            percent = Convert.ToInt32(xmlPercent[i].InnerText.Replace(" ", string.Empty));

            // Example: monster numbers 0, 0, 2 add two entries; the 2 then flushes monster 0's two
            // entries, clears the list and starts monster 2's group with one entry.
            if (compareTableNum == monster)
            {
                lDropTable.Add(new Monster.DropTable(item, percent));
            }
            else
            {
                // The same list object is passed on each flush and is then cleared and refilled
                // for the next monster.
                Database.instance.SetDropTable(compareTableNum, lDropTable);
                compareTableNum = monster;
                lDropTable.Clear();
                lDropTable.Add(new Monster.DropTable(item, percent));
            }
        }
        // Flushes the last group; with no rows at all this still calls SetDropTable for monster 0
        // with an empty list.
        Database.instance.SetDropTable(compareTableNum, lDropTable);
    }

    /// <summary>
    /// Builds GameData.upgradeLevel entries, one per run of consecutive rows sharing popup and
    /// level, each listing the material items and counts named by those rows.
    /// </summary>
    void LoadingUpgrade()
    {
        //load xml
        TextAsset textAsset = (TextAsset)Resources.Load("xmlData/Upgrade");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(textAsset.text);

        XmlNodeList xmlIndex = xmlDoc.GetElementsByTagName("index");
        XmlNodeList xmlPopup = xmlDoc.GetElementsByTagName("popup");
        XmlNodeList xmlLevel = xmlDoc.GetElementsByTagName("level");
        XmlNodeList xmlItem = xmlDoc.GetElementsByTagName("item");
        XmlNodeList xmlCount = xmlDoc.GetElementsByTagName("count");

        int index = 0;
        int popup = 0;
        int level = 0;
        int item = 0;
        int count = 0;
        int compareTableGamePopup = 0;
        int compareTableLevel = 0;

        List<MaterialItem> lMaterialItem = new List<MaterialItem>();

        //Excute Data Parse
        for (int i = 0; i < xmlIndex.Count; i++)
        {
            index = Convert.ToInt32(xmlIndex[i].InnerText.Replace(" ", string.Empty));
            popup = Convert.ToInt32(xmlPopup[i].InnerText.Replace(" ", string.Empty));
            level = Convert.ToInt32(xmlLevel[i].InnerText.Replace(" ", string.Empty));
            item = Convert.ToInt32(xmlItem[i].InnerText.Replace(" ", string.Empty));
            count = Convert.ToInt32(xmlCount[i].InnerText.Replace(" ", string.Empty));

            // A row whose index is 0 seeds the key instead of comparing; without such a row the
            // key starts at popup 0, level 0, and an index 0 appearing later re-seeds the key
            // without flushing, so its item joins the group in progress.
            if (index == 0)
            {
                compareTableGamePopup = popup;
                compareTableLevel = level;
                lMaterialItem.Add(new MaterialItem(item, count));
            }
            else
            {
                // Example: rows (popup 3, level 1), (3, 1), (3, 2) collect two materials for level
                // 1, flush them as one entry when the third row arrives, and open the level 2
                // group with that row.
                if (compareTableGamePopup == popup && compareTableLevel == level)
                {
                    lMaterialItem.Add(new MaterialItem(item, count));
                }
                else
                {
                    // Casting an int to POPUP accepts any number, so the popup column must hold
                    // the numeric values of POPUP members.
                    GameData.instance.upgradeLevel.Add(new UpgradeLevel((POPUP)compareTableGamePopup, compareTableLevel, lMaterialItem));
                    compareTableGamePopup = popup;
                    compareTableLevel = level;
                    lMaterialItem.Clear();
                    lMaterialItem.Add(new MaterialItem(item, count));
                }
            }
        }
        // Adds the last group; an empty file still adds one entry with popup 0, level 0 and no
        // materials.
        GameData.instance.upgradeLevel.Add(new UpgradeLevel((POPUP)compareTableGamePopup, compareTableLevel, lMaterialItem));
    }

    /// <summary>
    /// Uses the same run grouping as LoadingUpgrade, keyed on popup, level and the made item
    /// together, producing GameData.makeItem recipes whose materials are each row's item and count.
    /// </summary>
    void LoadingMakeItem()
    {
        //load xml
        TextAsset textAsset = (TextAsset)Resources.Load("xmlData/MakeItem");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(textAsset.text);

        XmlNodeList xmlIndex = xmlDoc.GetElementsByTagName("index");
        XmlNodeList xmlPopup = xmlDoc.GetElementsByTagName("popup");
        XmlNodeList xmlLevel = xmlDoc.GetElementsByTagName("level");
        // makeitem is the product and item is one material, so a recipe with three materials spans
        // three consecutive rows with equal popup, level and makeitem.
        XmlNodeList xmlMakeItem = xmlDoc.GetElementsByTagName("makeitem");
        XmlNodeList xmlItem = xmlDoc.GetElementsByTagName("item");
        XmlNodeList xmlCount = xmlDoc.GetElementsByTagName("count");

        int index = 0;
        int popup = 0;
        int level = 0;
        int makeitem = 0;
        int importItem = 0;
        int count = 0;
        int compareTablePopup = 0;
        int compareTableLevel = 0;
        int compareTableMakeItem = 0;

        List<MaterialItem> lMaterialItem = new List<MaterialItem>();

        //Excute Data Parse
        for (int i = 0; i < xmlIndex.Count; i++)
        {
            index = Convert.ToInt32(xmlIndex[i].InnerText.Replace(" ", string.Empty));
            popup = Convert.ToInt32(xmlPopup[i].InnerText.Replace(" ", string.Empty));
            level = Convert.ToInt32(xmlLevel[i].InnerText.Replace(" ", string.Empty));
            makeitem = Convert.ToInt32(xmlMakeItem[i].InnerText.Replace(" ", string.Empty));
            importItem = Convert.ToInt32(xmlItem[i].InnerText.Replace(" ", string.Empty));
            count = Convert.ToInt32(xmlCount[i].InnerText.Replace(" ", string.Empty));

            if (index == 0)
            {
                compareTablePopup = popup;
                compareTableLevel = level;
                compareTableMakeItem = makeitem;
                lMaterialItem.Add(new MaterialItem(importItem, count));
            }
            else
            {
                if (compareTablePopup == popup && compareTableLevel == level && compareTableMakeItem == makeitem)
                {
                    lMaterialItem.Add(new MaterialItem(importItem, count));
                }
                else
                {
                    GameData.instance.makeItem.Add(new MakeItem((POPUP)compareTablePopup, compareTableLevel, compareTableMakeItem, lMaterialItem));
                    compareTablePopup = popup;
                    compareTableLevel = level;
                    compareTableMakeItem = makeitem;
                    lMaterialItem.Clear();
                    lMaterialItem.Add(new MaterialItem(importItem, count));
                }
            }
        }
        // Flushes the final recipe, which is added even when no rows were read.
        GameData.instance.makeItem.Add(new MakeItem((POPUP)compareTablePopup, compareTableLevel, compareTableMakeItem, lMaterialItem));
    }

    /// <summary>
    /// Reloads every localized text source for the current GlobalData.language. The kept lists are
    /// cleared first so a second call replaces rather than appends, and item, monster and map names
    /// are overwritten in place.
    /// </summary>
    public void LodingLanguage()
    {
        TutorialText.Clear();
        GameText.Clear();
        MapNameText.Clear();
        ItemHintIndex.Clear();
        ItemHintText.Clear();
        MapDescriptionText.Clear();

        string fileName = string.Empty;
        string language = string.Empty;

        // Chooses the child element name read from each record; a language without a case here
        // falls back to English.
        switch(GlobalData.language)
        {
            case LANGUAGE.LANGUAGE_KOREAN:
                language = "kor";
                break;
            case LANGUAGE.LANGUAGE_ENGLISH:
                language = "eng";
                break;
            case LANGUAGE.LANGUAGE_JAPANESE:
                language = "jap";
                break;
            case LANGUAGE.LANGUAGE_CHINESESIMPLIFIED:
                language = "zhcn";
                break;
            case LANGUAGE.LANGUAGE_CHINESETRADITIONAL:
                language = "zhhk";
                break;
            default:
                language = "eng";
                break;
        }

        // The file number j matches the _intType that GetLocalizingText accepts for the four files
        // kept in lists (0, 1, 5, 7); the other files are written straight into Database,
        // moveProcess or the hint lists.
        for (int j = 0; j < 8; j++)
        {
            switch (j)
            {
                case 0:
                    fileName = "TutorialText";
                    break;
                case 1:
                    fileName = "GameText";
                    break;
                case 2:
                    fileName = "ItemText";
                    break;
                case 3:
                    fileName = "ItemDecText";
                    break;
                case 4:
                    fileName = "MonsterName";
                    break;
                case 5:
                    fileName = "MapName";
                    break;
                case 6:
                    fileName = "ItemHintText";
                    break;
                case 7:
                    fileName = "MapDescription";
                    break;
            }
            TextAsset textAsset = (TextAsset)Resources.Load("xmlData/" + fileName);
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(textAsset.text);

            XmlNodeList xmlIndex = xmlDoc.GetElementsByTagName("index");
            // Each text record needs an element named after the selected language, e.g. eng; a
            // record without it shifts later strings onto earlier indices.
            XmlNodeList xmlLanguage = xmlDoc.GetElementsByTagName(language);
            XmlNodeList xmlItemNum = null;

            // Only the hint file has itemnum; for other files xmlItemNum stays null, and case 6 is
            // its only reader.
            if (j == 6)
            {
                xmlItemNum = xmlDoc.GetElementsByTagName("itemnum");
            }

            //Excute Data Parse

            for (int i = 0; i < xmlIndex.Count; i++)
            {
                switch (j)
                {
                    case 0:
                        // InnerText is kept whole here, unlike in the data loaders, because
                        // localized sentences contain spaces.
                        TutorialText.Add(xmlLanguage[i].InnerText);
                        break;
                    case 1:
                        GameText.Add(xmlLanguage[i].InnerText);
                        break;
                    case 2:
                        // Row i names Database.instance.items[i] by position, not by the index
                        // tag, so ItemText and ItemDecText must list items in ItemData's order,
                        // and a longer text file runs past the end of items.
                        Database.instance.items[i].itemName = xmlLanguage[i].InnerText;
                        break;
                    case 3:
                        Database.instance.items[i].SetDiscription(xmlLanguage[i].InnerText);
                        break;
                    case 4:
                        // Monster names follow the same positional rule against the Monster file's
                        // order.
                        Database.instance.monsters[i].monsterName = xmlLanguage[i].InnerText;
                        break;
                    case 5:
                        // Map names go both to moveProcess, by row position, and to MapNameText
                        // for GetLocalizingText type 5.
                        moveProcess.SetMapName(i, xmlLanguage[i].InnerText);
                        MapNameText.Add(xmlLanguage[i].InnerText);
                        break;
                    case 6:
                        // Spaces are stripped from the item number only; the hint text keeps its
                        // own spacing.
                        ItemHintIndex.Add(Convert.ToInt32(xmlItemNum[i].InnerText.Replace(" ", string.Empty)));
                        ItemHintText.Add(xmlLanguage[i].InnerText);
                        break;
                    case 7:
                        MapDescriptionText.Add(xmlLanguage[i].InnerText);
                        break;
                }
            }
        }
        Debug.Log("Text Load OK ~~ :");
    }

    /// <summary>
    /// Returns entry _index of the list chosen by _intType: 0 tutorial, 1 game text, 5 map names, 7
    /// map descriptions. Any other type returns null, and an index past the list's end throws
    /// ArgumentOutOfRangeException; for example, (1, 157) yields the 158th GameText string.
    /// </summary>
    public string GetLocalizingText(int _intType, int _index)
    {
        switch (_intType)
        {
            case 0:
                return TutorialText[_index];
            case 1:
                return GameText[_index];
            case 5:
                return MapNameText[_index];
            case 7:
                return MapDescriptionText[_index];
        }
        return null;
    }

    /// <summary>
    /// Searches the hint pairs in load order for an item number and returns the first matching
    /// text, so a duplicate item number later in the file is never reached; an item with no hint
    /// returns null.
    /// </summary>
    public string GetLocalizingTextHint(int _index)
    {
        for (int i = 0; i < ItemHintIndex.Count; i++)
        {
            if(ItemHintIndex[i] == _index)
            {
                return ItemHintText[i].ToString();
            }
        }
        return null;
    }

    /// <summary>
    /// Groups MapDropItem rows by map and passes each group to detailPopupController.SetDropTable;
    /// each row gives an item, its percent and a fixed item number or -1.
    /// </summary>
    void LoadingMapDropItem()
    {
        //load xml
        TextAsset textAsset = (TextAsset)Resources.Load("xmlData/MapDropItem");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(textAsset.text);

        XmlNodeList xmlIndex = xmlDoc.GetElementsByTagName("index");
        XmlNodeList xmlMap = xmlDoc.GetElementsByTagName("mapname");
        XmlNodeList xmlItem = xmlDoc.GetElementsByTagName("item");
        XmlNodeList xmlPercent = xmlDoc.GetElementsByTagName("percent");
        XmlNodeList xmlFixItem = xmlDoc.GetElementsByTagName("fixitem");

        string mapName = string.Empty;
        int dropIndex = 0;
        int dropValue = 0;
        int fixIndex = 0;
        DETAILMAP detailMap = DETAILMAP.NONE;

        List<SearchProcess.DropTable> lDropTable = new List<SearchProcess.DropTable>();
        DETAILMAP compareDetailMap = DETAILMAP.NONE;

        //Excute Data Parse
        for (int i = 0; i < xmlIndex.Count; i++)
        {
            mapName = xmlMap[i].InnerText.Replace(" ", string.Empty);
            dropIndex = Convert.ToInt32(xmlItem[i].InnerText.Replace(" ", string.Empty));
            dropValue = Convert.ToInt32(xmlPercent[i].InnerText.Replace(" ", string.Empty));
            // The literal NONE in fixitem is stored as -1; any other text must be an integer.
            if(!xmlFixItem[i].InnerText.Replace(" ", string.Empty).Equals("NONE"))
            {
                fixIndex = Convert.ToInt32(xmlFixItem[i].InnerText.Replace(" ", string.Empty));
            }
            else
            {
                fixIndex = -1;
            }

            // Map names unknown to GetDetailMap become DETAILMAP.NONE and are grouped like any
            // other map.
            detailMap = GetDetailMap(mapName);

            // Unlike LoadingDropTable, the first row seeds the key, so no empty group is flushed
            // at the start.
            if(i == 0)
            {
                compareDetailMap = detailMap;
            }

            // Example: BEACH, BEACH, MEADOW flushes BEACH with two rows when MEADOW arrives; a map
            // whose rows are not adjacent gets one SetDropTable call per run.
            if(compareDetailMap == detailMap)
            {
                lDropTable.Add(new SearchProcess.DropTable(dropIndex, dropValue, fixIndex));
            }
            else
            {
                detailPopupController.SetDropTable(compareDetailMap, lDropTable);
                compareDetailMap = detailMap;
                lDropTable.Clear();
                lDropTable.Add(new SearchProcess.DropTable(dropIndex, dropValue, fixIndex));
            }
        }

        // Flushes the last map; an empty file calls it once for DETAILMAP.NONE with an empty list.
        detailPopupController.SetDropTable(compareDetailMap, lDropTable);
    }

    /// <summary>
    /// Same grouping as LoadingMapDropItem, with monster rows instead of drops.
    /// </summary>
    void LoadingMapMonster()
    {
        //load xml
        TextAsset textAsset = (TextAsset)Resources.Load("xmlData/MapMonster");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(textAsset.text);

        XmlNodeList xmlIndex = xmlDoc.GetElementsByTagName("index");
        XmlNodeList xmlMap = xmlDoc.GetElementsByTagName("mapname");
        XmlNodeList xmlMonster = xmlDoc.GetElementsByTagName("monster"); 
        XmlNodeList xmlPercent = xmlDoc.GetElementsByTagName("percent");

        string mapName = string.Empty;
        int monster = 0;
        int percent = 0;
        DETAILMAP detailMap = DETAILMAP.NONE;

        List<SearchProcess.MonsterTable> lMonster = new List<SearchProcess.MonsterTable>();
        DETAILMAP compareDetailMap = DETAILMAP.NONE;

        //Excute Data Parse
        for (int i = 0; i < xmlIndex.Count; i++)
        {
            mapName = xmlMap[i].InnerText.Replace(" ", string.Empty);
            monster = Convert.ToInt32(xmlMonster[i].InnerText.Replace(" ", string.Empty));
            percent = Convert.ToInt32(xmlPercent[i].InnerText.Replace(" ", string.Empty));
            detailMap = GetDetailMap(mapName);

            if (i == 0)
            {
                compareDetailMap = detailMap;
            }

            if (compareDetailMap == detailMap)
            {
                lMonster.Add(new SearchProcess.MonsterTable(monster, percent));
            }
            else
            {
                detailPopupController.SetMonsterTable(compareDetailMap, lMonster);
                compareDetailMap = detailMap;
                lMonster.Clear();
                lMonster.Add(new SearchProcess.MonsterTable(monster, percent));
            }
        }

        // Flushes the final map's monsters, even when the file had no rows.
        detailPopupController.SetMonsterTable(compareDetailMap, lMonster);
    }

    /// <summary>
    /// Sends each MapData row straight to detailPopupController.SetMapData with no grouping, so a
    /// map listed twice gets two calls. The mapnum element holds map name text matched by
    /// GetDetailMap; every other field is an integer.
    /// </summary>
    void LoadingMapData()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("xmlData/MapData");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(textAsset.text);

        XmlNodeList xmlIndex = xmlDoc.GetElementsByTagName("index");
        XmlNodeList xmlMap = xmlDoc.GetElementsByTagName("mapnum");
        XmlNodeList xmlItem = xmlDoc.GetElementsByTagName("itemtime");
        XmlNodeList xmlMonster = xmlDoc.GetElementsByTagName("monstertime");
        XmlNodeList xmlTrap = xmlDoc.GetElementsByTagName("traptime");
        XmlNodeList xmlTrapCount = xmlDoc.GetElementsByTagName("trapcount");
        XmlNodeList xmlTrapState1 = xmlDoc.GetElementsByTagName("trapstate1");
        XmlNodeList xmlTrapState2 = xmlDoc.GetElementsByTagName("trapstate2");

        string mapName = string.Empty;
        int itemSearch = 0;
        int monsterTime = 0;
        int trapTime = 0;
        int trapCount = 0;
        int trapState1 = 0;
        int trapState2 = 0;
        DETAILMAP detailMap = DETAILMAP.NONE;

        //Excute Data Parse
        for (int i = 0; i < xmlIndex.Count; i++)
        {
            mapName = xmlMap[i].InnerText.Replace(" ", string.Empty);
            itemSearch = Convert.ToInt32(xmlItem[i].InnerText.Replace(" ", string.Empty));
            monsterTime = Convert.ToInt32(xmlMonster[i].InnerText.Replace(" ", string.Empty));
            trapTime = Convert.ToInt32(xmlTrap[i].InnerText.Replace(" ", string.Empty));
            trapCount = Convert.ToInt32(xmlTrapCount[i].InnerText.Replace(" ", string.Empty));
            trapState1 = Convert.ToInt32(xmlTrapState1[i].InnerText.Replace(" ", string.Empty));
            trapState2 = Convert.ToInt32(xmlTrapState2[i].InnerText.Replace(" ", string.Empty));
            detailMap = GetDetailMap(mapName);
            detailPopupController.SetMapData(detailMap, itemSearch, monsterTime, trapTime, trapCount, trapState1, trapState2);
        }
    }

    /// <summary>
    /// Converts a map name to DETAILMAP by exact, case-sensitive match on the case labels; callers
    /// strip spaces first, and anything unmatched returns NONE.
    /// </summary>
    DETAILMAP GetDetailMap(string _mapName)
    {
        DETAILMAP detailMap = DETAILMAP.NONE;

        switch (_mapName)
        {
            case "BEACH":
                detailMap = DETAILMAP.BEACH;
                break;
            case "MEADOW":
                detailMap = DETAILMAP.MEADOW;
                break;
            case "WATERFALL":
                detailMap = DETAILMAP.WATERFALL;
                break;
            case "VALLEY":
                detailMap = DETAILMAP.VALLEY;
                break;
            case "FOREST":
                detailMap = DETAILMAP.FOREST;
                break;
            case "TEMPLEOUT":
                detailMap = DETAILMAP.TEMPLEOUT;
                break;
            case "CAVEIN":
                detailMap = DETAILMAP.CAVEIN;
                break;
            case "CAVEINOUT":
                detailMap = DETAILMAP.CAVEINOUT;
                break;
            case "SEASHORE":
               detailMap = DETAILMAP.SEASHORE;
               break;
            case "WRECK":
                detailMap = DETAILMAP.WRECK;
                break;
            case "DEEPFOREST":
                detailMap = DETAILMAP.DEEPFOREST;
                break;
            case "STONEPIT":
                detailMap = DETAILMAP.STONEPIT;
                break;
            case "VOLCANO":
                detailMap = DETAILMAP.VOLCANO;
                break;
            case "CANYON":
                detailMap = DETAILMAP.CANYON;
                break;
            // Matched from the label text IUNGLE, which is what the map files must contain to
            // reach DETAILMAP.JUNGLE.
            case "IUNGLE":
                detailMap = DETAILMAP.JUNGLE;
                break;
            case "CRATER":
                detailMap = DETAILMAP.CRATER;
                break;
            case "EMPTYFOREST":
                detailMap = DETAILMAP.EMPTYFOREST;
                break;
            case "BRIDGE":
                detailMap = DETAILMAP.BRIDGE;
                break;
            case "TEMPLE":
                detailMap = DETAILMAP.TEMPLE;
                break;
            case "LAKE":
                detailMap = DETAILMAP.LAKE;
                break;
            case "SWAMP":
                detailMap = DETAILMAP.SWAMP;
                break;
            case "CLIFF":
                detailMap = DETAILMAP.CLIFF;
                break;
            case "CRASHEDPLANE":
                detailMap = DETAILMAP.CRASHEDPLANE;
                break;
            case "SNOWMOUNTAIN":
                detailMap = DETAILMAP.SNOWMOUNTAIN;
                break;
            case "SHRINE":
                detailMap = DETAILMAP.SHRINE;
                break;
            case "HATCH":
                detailMap = DETAILMAP.HATCH;
                break;
            case "MACHINE":
                detailMap = DETAILMAP.MACHINE;
                break;
        }

        return detailMap;
    }
}
