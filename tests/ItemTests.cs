/*
 * Drives the inventory through the game's own commands and through direct calls. It covers eating
 * and explaining bag items, deleting part of a stack, dragging between bag, gear, storage and an
 * install slot, stack limits, removal order, worn-gear stats, and eating while debuffed. Each test
 * starts from NewGame, so the bag is empty and the play scene is active. Items are placed with
 * AddItem and checked through slotScripts, on-screen text and GameData. At indexes slots from
 * zero, so Bag/Slot1.1 is At(Bag, 0) and Bag/Slot1.2 is At(Bag, 1).
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
    static Inventory Gear { get { return Get<Inventory>("Inven/Gear"); } }
    static Slot At(Inventory inv, int n) { return inv.slotScripts[n]; }

    [Fact]
    public void BagSlotsEatExplainAndThrowAwayItems()
    {
        NewGame();
        // Three of item 27 go to the first slot and four cloth (item 5) to the second. Hunger 50
        // and a chill debuff let one use show all of its effects.
        Bag.AddItem(27, 3);
        Bag.AddItem(5, 4);
        Game.playData.hunger = 50;
        Game.gameBuff.Add(new GameBuff(ABILITY.DEBUFFCHILL, 0));
        Run("open BagPopup", "tap Bag/Slot1.1");
        // UseOn shows only for a usable item. One use raises hunger from 50 to 80, replaces chill
        // with so-hot and drops the stack from 3 to 2.
        Assert.True(Find("Inven/Bag/UseOn").activeSelf);
        Run("click Inven/Bag ClickUse");
        Assert.Equal(80, Game.playData.hunger);
        Assert.True(Game.CheckBuff(ABILITY.BUFFSOHOT));
        Assert.False(Game.CheckBuff(ABILITY.DEBUFFCHILL));
        Assert.Equal(2, At(Bag, 0).itemCount);
        Assert.Contains("sound: USE", Printed());
        Game.playData.hunger = 100; // a full stomach eats nothing
        Run("click Inven/Bag ClickUse");
        Assert.Equal(2, At(Bag, 0).itemCount);
        Assert.DoesNotContain("sound: USE", Printed());

        // Cloth has no use, so selecting it hides UseOn. The explanation shows its red name over
        // the description.
        Run("tap Bag/Slot1.2", "click Inven/Bag ClickExplan");
        Assert.False(Find("Inven/Bag/UseOn").activeSelf);
        Assert.Equal("<color=#ff0000>Cloth</color>\nFor sewing.\n", TextOf("ExplanAlert/Child3"));

        // The delete alert starts at the whole stack of 4. Right does not go past it, so the two
        // Left clicks reach 2. Deleting leaves 2 cloth and clears the selection.
        Run("click Inven/Bag ClickDelete");
        Assert.Equal("4", TextOf("DelItemAlert/Child8"));
        Run("click DelItemAlert ClickRight", "click DelItemAlert ClickLeft", "click DelItemAlert ClickLeft");
        Assert.Equal("2", TextOf("DelItemAlert/Child8"));
        Run("click DelItemAlert ClickDelete");
        Assert.False(Find("DelItemAlert").activeSelf);
        Assert.Equal(2, Bag.GetItemCount(5));
        Assert.False(Find("Inven/Bag/Selected").activeSelf);
    }

    [Fact]
    public void DraggingMovesStacksSwapsAndEquipsItems()
    {
        NewGame();
        // Items 51 and 50 go to the gear's sixth slot, and item 1 is a stackable material.
        Bag.AddItem(51, 1);
        Bag.AddItem(50, 1);
        Bag.AddItem(1, 5);
        // Wearing 51 shows attack 16, and the bag closes its gap so 50 moves to the front.
        // Dropping 50 on the worn 51 swaps them: attack becomes 13 and 51 returns to the bag.
        Run("open BagPopup", "drag Bag/Slot1.1 Gear/Slot6");
        Assert.Equal("16", TextOf("Gear/Attack"));
        Assert.Equal(50, At(Bag, 0).itemIndex);
        Run("drag Bag/Slot1.1 Gear/Slot6");
        Assert.Equal(13, Game.playData.attack);
        Assert.Equal(51, At(Bag, 0).itemIndex);
        // Dropping one bag slot on another swaps their contents.
        Run("drag Bag/Slot1.1 Bag/Slot1.2");
        Assert.Equal(1, At(Bag, 0).itemIndex);
        Assert.Equal(51, At(Bag, 1).itemIndex);

        // The five of item 1 move into storage, and three more are added. Dropping those on the
        // storage stack merges them into 8.
        Run("click BagPopup CloseBag", "open Storage", "drag Bag/Slot1.1 Storage1/Slot1.1");
        Bag.AddItem(1, 3);
        Run("drag Bag/Slot1.2 Storage1/Slot1.1");
        Inventory storage = Get<Inventory>("Inven/Storage1");
        Assert.Equal(8, At(storage, 0).itemCount);
        Assert.Equal(51, At(Bag, 0).itemIndex);
        // Tab 5 shows the gear. Moving the worn 50 into storage empties gear index 5 and brings
        // attack back to 10.
        Run("click Storage ClickTap 5", "drag Gear/Slot6 Storage1/Slot1.2");
        Assert.Equal(50, At(storage, 1).itemIndex);
        Assert.Equal(-1, At(Gear, 5).itemIndex);
        Assert.Equal("10", TextOf("Gear/Attack"));
    }

    [Fact]
    public void StorageTabsAskForAnUpgradeUntilBuilt()
    {
        NewGame();
        // At storage level 1, only tab 1 opens a storage. Tab 2 shows the upgrade alert with a red
        // 0 / 15 for its first material.
        Game.campData.storageLevel = 1;
        Run("open Storage");
        Assert.True(Find("Inven/Storage1").activeSelf && Find("Inven/Bag").activeSelf);
        Run("click Storage ClickTap 2");
        Assert.True(Find("UpgradeAlert").activeSelf);
        Assert.False(Find("Inven/Storage2").activeSelf);
        Assert.Equal("<color=#ff0000>0 / 15</color>", TextOf("Rows/Item1/Child0"));
        // The upgrade consumes all 15 of item 1 and raises the level to 2. Tab 2 then shows
        // Storage2 in place of Storage1.
        Bag.AddItem(1, 15);
        Bag.AddItem(4, 10);
        Run("close UpgradeAlert", "click Storage ClickTap 2", "click UpgradeAlert ClickUpgrade", "click Storage ClickTap 2");
        Assert.Equal(2, Game.campData.storageLevel);
        Assert.Equal(0, Bag.GetItemCount(1));
        Assert.True(Find("Inven/Storage2").activeSelf);
        Assert.False(Find("Inven/Storage1").activeSelf);
        // Tab 3 asks for its own upgrade while Storage2 stays shown. Tab 5 trades the bag for the
        // gear, and tabs 1 then 4 bring back Storage1 with the bag.
        Run("click Storage ClickTap 3");
        Assert.Equal("<color=#ff0000>0 / 5</color>", TextOf("Rows/Item10/Child0"));
        Assert.True(Find("Inven/Storage2").activeSelf);
        Run("close UpgradeAlert", "click Storage ClickTap 5");
        Assert.True(Find("Inven/Gear").activeSelf);
        Assert.False(Find("Inven/Bag").activeSelf);
        Run("click Storage ClickTap 1", "click Storage ClickTap 4");
        Assert.True(Find("Inven/Storage1").activeSelf && Find("Inven/Bag").activeSelf);
        Assert.False(Find("Inven/Storage2").activeSelf || Find("Inven/Gear").activeSelf);
    }

    // Issue 2: stacks of types below 3 hold 99 and spill over; gear never stacks.
    [Fact]
    public void BagStacksUpToNinetyNineAndNeverStacksGear()
    {
        NewGame();
        // AddItem returns what did not fit, here 0. 95 + 10 fills one stack to 99 and spills 6
        // into a second. Item 47's 2 + 3 share one slot, and each 51 takes its own slot.
        Assert.Equal(0, Bag.AddItem(1, 95));
        Assert.Equal(0, Bag.AddItem(1, 10));
        Assert.Equal(0, Bag.AddItem(47, 2));
        Assert.Equal(0, Bag.AddItem(47, 3));
        Bag.AddItem(51, 1);
        Bag.AddItem(51, 1);
        Assert.Equal(new[] { 1, 1, 47, 51, 51, -1 }, Bag.slotScripts.GetRange(0, 6).ConvertAll(s => s.itemIndex));
        Assert.Equal(new[] { 99, 6, 5, 1, 1, 0 }, Bag.slotScripts.GetRange(0, 6).ConvertAll(s => s.itemCount));
        Assert.Equal("99", TextOf("Bag/Slot1.1/Icon/Count"));
        Assert.False(Find("Bag/Slot2.1/Icon/Count").activeSelf);
        // Seven gear items fill every remaining slot. Item 1 can now only top up the stack of 6,
        // which has 99 − 6 = 93 free: 90 fits, 94 does not and leaves 1 over. Item 2 has no stack,
        // so all 3 return.
        for (int i = 0; i < 7; i++) Bag.AddItem(60, 1);
        Assert.Equal(0, Bag.GetFreeSlotCount());
        Assert.True(Bag.IsAddItem(1, 90));
        Assert.False(Bag.IsAddItem(1, 94));
        Assert.Equal(1, Bag.AddItem(1, 94));
        Assert.Equal(3, Bag.AddItem(2, 3));
    }

    [Fact]
    public void RemovalTakesFromTheFirstMatchingSlotAndClosesGaps()
    {
        NewGame();
        Bag.AddItem(1, 99);
        Bag.AddItem(1, 10);
        Bag.AddItem(2, 3);
        // The 5 come off the first stack, which drops from 99 to 94. Removing the other 94 empties
        // it, the stacks shift up, and Slot1.3 loses its icon.
        Bag.DelItem(1, 5);
        Assert.Equal(94, At(Bag, 0).itemCount);
        Bag.DelItem(1, 94);
        Assert.Equal(new[] { 1, 2, -1 }, Bag.slotScripts.GetRange(0, 3).ConvertAll(s => s.itemIndex));
        Assert.Equal("10", TextOf("Bag/Slot1.1/Icon/Count"));
        Assert.False(Find("Bag/Slot1.3/Icon").activeSelf);
        // DelItemSlot removes nothing when the item given does not match the slot. The second call
        // takes 2 of the 3 of item 2. Emptying slot 0 moves item 2 to the front.
        Bag.DelItemSlot(1, 1, 3);
        Assert.Equal(3, At(Bag, 1).itemCount);
        Bag.DelItemSlot(1, 2, 2);
        Assert.Equal(1, At(Bag, 1).itemCount);
        Bag.DelItemSlot(0, 1, 10);
        Assert.Equal(2, At(Bag, 0).itemIndex);
        Assert.Equal(-1, At(Bag, 1).itemIndex);
        // The bag becomes item 2, 99 and 5 of item 1. Deleting 100 takes 99 and then 1, leaving 4.
        Bag.AddItem(1, 99);
        Bag.AddItem(1, 5);
        Bag.DelItem(1, 100); // more than the first stack: the rest comes off the next
        Assert.Equal(4, Bag.GetItemCount(1));
    }

    [Fact]
    public void GearStatsCountEachWornItemOnce()
    {
        NewGame();
        // Six items go straight into the gear. Calling SetPlayerTool twice gives the same totals
        // as once.
        foreach (int id in new[] { 51, 56, 58, 59, 54, 61 }) Gear.AddItem(id, 1);
        Gear.SetPlayerTool();
        Gear.SetPlayerTool();
        PlayData p = Game.playData;
        Assert.Equal((16, 4, 20, 1.8f, 1f), (p.attack, p.defence, p.move, p.atkSpeed, p.search));
        Assert.Equal(new[] { "16", "4", "20", "1.8" }, new[] { "Attack", "Defence", "Move", "AtkSpeed" }.Select(n => TextOf("Gear/" + n)));
        // Asking to delete 5 of item 61 removes the single one worn, which drops move from 20 to
        // 10.
        Gear.DelItem(61, 5);
        Gear.SetPlayerTool();
        Assert.Equal(10, p.move);
        Assert.Equal(58, At(Gear, 2).itemIndex);
    }

    [Fact]
    public void SlotsRefuseDropsOfTheWrongKind()
    {
        NewGame();
        // Gear item 54 is refused by Gear/Slot6 and material is refused by Gear/Slot1. Both drops
        // leave every gear slot empty.
        Bag.AddItem(54, 1);
        Bag.AddItem(1, 3);
        Bag.AddItem(47, 2);
        Run("open BagPopup", "drag Bag/Slot1.1 Gear/Slot6", "drag Bag/Slot1.2 Gear/Slot1");
        Assert.All(Gear.slotScripts, s => Assert.Equal(-1, s.itemIndex));
        Run("drag Bag/Slot1.1 Gear/Slot1");
        Assert.Equal(54, At(Gear, 0).itemIndex);
        Assert.Equal(1f, Game.playData.search);

        Slot install = Get<Slot>("InstallL");
        // The install slot refuses item 47 and the worn 54. From item 1's stack it takes one unit,
        // leaving 2 in the bag, and a second drop on the filled slot changes nothing.
        Run("open InstallL", "drag Bag/Slot1.2 InstallL", "drag Gear/Slot1 InstallL");
        Assert.Equal(-1, install.itemIndex);
        Run("drag Bag/Slot1.1 InstallL", "drag Bag/Slot1.1 InstallL");
        Assert.Equal((1, 1), (install.itemIndex, install.itemCount));
        Assert.Equal(2, Bag.GetItemCount(1));
        // Dropping the install slot on itself, or on gear, keeps its item. Dropping it on the bag
        // returns the unit to item 1's stack, which goes back to 3.
        Run("drag InstallL InstallL");
        Assert.DoesNotContain("exception", Printed());
        Assert.Equal(1, install.itemIndex);
        Run("drag InstallL Gear/Slot2");
        Assert.Equal(1, install.itemIndex);
        Run("drag InstallL Bag/Slot3.1");
        Assert.Equal(-1, install.itemIndex);
        Assert.Equal(3, At(Bag, 0).itemCount);
    }

    // Issue 5, slip 3: a fresh fruit eaten while weak or frail is used up without the buff.
    [Fact]
    public void FreshFoodWhileWeakIsUsedUpWithoutTheBuff()
    {
        NewGame();
        // Each of the two debuffs lets a fruit raise hunger from 50 to 70 without the fresh buff.
        // That uses two of the three fruits. The last, eaten with no debuff, gives the buff.
        Bag.AddItem(29, 3);
        Run("open BagPopup", "tap Bag/Slot1.1");
        foreach (ABILITY debuff in new[] { ABILITY.DEBUFFWEAK, ABILITY.DEBUFFAPRAXIC })
        {
            Game.gameBuff.Clear();
            Game.gameBuff.Add(new GameBuff(debuff, 0));
            Game.playData.hunger = 50;
            Get<BagInvenController>("Inven/Bag").ClickUse();
            Assert.Equal(70, Game.playData.hunger);
            Assert.False(Game.CheckBuff(ABILITY.BUFFFRESH));
        }
        Assert.Equal(1, Bag.GetItemCount(29));
        Game.gameBuff.Clear();
        Get<BagInvenController>("Inven/Bag").ClickUse();
        Assert.True(Game.CheckBuff(ABILITY.BUFFFRESH));
        Assert.Equal(0, Bag.GetItemCount(29));
        Get<GameUiManager>("GameUI").AddStamina(40); // fresh raises the cap to 150
        Assert.Equal("140/150", TextOf("TopLeft/Stamina/Child2"));
    }
}
