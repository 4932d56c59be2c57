/*
 * Keeps the item and monster catalogues as two lists, reached through the static instance that
 * Awake sets. AddItem and AddMonster append entries in call order, so list position rather than
 * the _index argument is what SetDropTable and item lookups elsewhere index by.
 */
using System.Collections.Generic;
using UnityEngine;

public class Database : MonoBehaviour
{

    public static Database instance;
    public List<Item> items = new List<Item>();
    public List<Monster> monsters = new List<Monster>();

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
    }

    public void AddItem(int _index, string _itemName, int _itemValue, ABILITY _itemAbility, int _abilityValue, ITEMTYPE _itemType, string _image)
    {
        items.Add(new Item(_index, _itemName, _itemValue, _itemAbility, _abilityValue, _itemType, _image));
    }

    public void AddMonster(int _index,string _monsterName, int _minAttack, int _maxAttack, int _life, int _evasion,float _coolDown, string _monsterImage)
    {
        // The monster's sprite is loaded from Resources under monster/ followed by the given image
        // name.
        monsters.Add(new Monster(_index,_monsterName,_minAttack,_maxAttack,_life,_evasion,_coolDown,Resources.Load<Sprite>("monster/"+_monsterImage)));
    }

    public void SetDropTable(int _monster, List<Monster.DropTable> _dropTable)
    {
        monsters[_monster].SetDropTable(_dropTable);
    }

    
}
