/*
 * Serializable monster definition holding combat stats, a sprite and a drop table of item-number
 * and drop-percent pairs. The parameterless constructor leaves every field at its default, so
 * dropTable stays null until SetDropTable is called.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Monster
{
    public string monsterName;
    public int monsterIndex;
    public List<DropTable> dropTable;  // 아이템번호,드랍확률

    public int minAttack, maxAttack, life, evasion;
    public float coolDown;
    public Sprite monsterImage;

    [System.Serializable]
    public class DropTable
    {
        public int itemNum;
        public int dropPercent;

        public DropTable(int _itemNum, int _dropPercent)
        {
            this.itemNum = _itemNum;
            this.dropPercent = _dropPercent;
        }
    }

    public Monster(int _index, string _monsterName, int _minAttack, int _maxAttack, int _life, int _evasion, float _coolDown, Sprite _monsterImage)
    {
        this.monsterIndex = _index;
        this.monsterName = _monsterName;
        this.minAttack = _minAttack;
        this.maxAttack = _maxAttack;
        this.life = _life;
        this.evasion = _evasion;
        this.coolDown = _coolDown;
        this.monsterImage = _monsterImage;
    }

    public Monster()
    {
    }

    public void SetDropTable(List<DropTable> _dropTable)
    {
        // Copies the list into a new one, so later changes to the caller's list don't alter this
        // table. The DropTable entries themselves are still shared objects.
        this.dropTable = new List<DropTable>(_dropTable);
    }
    
}
