/*
 * Checks exploring a detail map: searching, finds that appear over time on the drop layer, picking
 * them up, traps and the trap meter, installed items that unlock rare finds, the beacon ending,
 * leaving the map, and the rolls behind finds and trap debuffs. Enter prepares a map's
 * SearchProcess before opening it, so that monster encounters do not break into the timed waits.
 * Expected texts are built from the game's localized tables through GT and Found, so the checks
 * follow the loaded text rather than fixed wording.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ExploreTests : GameTest
{
    static string GT(int table, int i) { return XmlManager.instance.GetLocalizingText(table, i); }
    /// <summary>
    /// Splits the search log into its lines and drops empty ones.
    /// </summary>
    static string[] Log() { return TextOf("SearchLog/Log").Split('\n', StringSplitOptions.RemoveEmptyEntries); }
    /// <summary>
    /// Keeps only the DropLayer children that carry a T component.
    /// </summary>
    static List<T> Drops<T>() { return Program.Children(Find("DropLayer")).Select(g => g.GetComponent<T>()).Where(c => c != null).ToList(); }
    /// <summary>
    /// The log line for a find: the item's name in red brackets, followed by entry 146 of text
    /// table 1.
    /// </summary>
    static string Found(int item) { return "<color=#ff0000>[" + Database.instance.items[item].itemName + "]</color>" + GT(1, 146); }

    /// <summary>Opens the map through its point and the search alert, its tutorials seen, with no monsters (and a drop table, if given).</summary>
    void Enter(DETAILMAP map, params SearchProcess.DropTable[] drops)
    {
        var search = Get<SearchProcess>(map.ToString());
        // An empty monster table, so no battle interrupts the waits.
        search.SetMonsterTable(new List<SearchProcess.MonsterTable>());
        if (drops.Length > 0) search.SetDropTable(drops.ToList());
        Game.tutorial[1] = Game.tutorial[10] = Game.tutorial[12] = true;
        // The player is placed on the map first, so the tap offers the search there without
        // travelling.
        Game.stateData.playerLocal = map;
        Run("tap Tap_" + map, "click MoveSearchAlert ClickSearch");
        Printed();
    }

    [Fact] // J9
    public void SearchingTheCurrentPlaceOpensItAndFindsComeOverTime()
    {
        NewGame();
        Game.tutorial[1] = true;
        Game.stateData.playerLocal = DETAILMAP.MEADOW;
        Run("tap Tap_MEADOW");
        // When the tapped place is the current one, the alert shows Child6.
        Assert.True(Find("MoveSearchAlert/Child6").activeSelf);
        Run("click MoveSearchAlert ClickSearch");
        Assert.True(Find("MEADOW").activeSelf);
        Assert.Equal(GT(0, 10), TextOf("TutorialAlert/Child4/Child0/Child0"));
        Run("click TutorialAlert ClickCheck", "wait 61");
        Assert.Contains("sound: MEADOW", Printed());
        Assert.Equal(GT(5, 2), TextOf("SearchLog/Title"));
        // After 61 seconds of searching, the checks are: 3 active parts in DownRight, five find
        // lines in the log followed by entry 145 of table 1, 11 finds, and exactly one trap.
        Assert.Equal(3, Program.Children(Find("DownRight")).Count(c => c.activeSelf));
        string[] log = Log();
        Assert.Equal(GT(1, 145), log[5]);
        Assert.All(log.Take(5), line => Assert.EndsWith("</color>" + GT(1, 146), line));
        Assert.Equal(11, Drops<DropItem>().Count);
        Assert.Single(Drops<TrapItemController>());
    }

    [Fact] // J10
    public void TappingAFindPutsItInTheBagUnlessFullAndTheAdItemShowsAnAd()
    {
        NewGame();
        Enter(DETAILMAP.MEADOW);
        Run("wait 6");
        int item = Get<DropItem>("Item1").dropItemIndex;
        // Twelve different items, 50 to 61, fill the bag, so tapping the find brings up the
        // full-bag text (entry 130 of table 1) and leaves the find in place.
        for (int i = 50; i < 62; i++) Bag.AddItem(i, 1);
        Run("tap Item1");
        Assert.Equal(GT(1, 130), TextOf("OkAlert/Child3"));
        Assert.True(Find("OkAlert").activeSelf);
        Run("close OkAlert");
        Bag.DeleteAllItem();
        Run("tap Item1", "tap Item1", "wait 1"); // the second tap meets it on its way to the bag
        Assert.Equal(1, Bag.GetItemCount(item));
        Assert.Contains("sound: ITEMGET", Printed());
        Assert.Empty(Drops<DropItem>());
        Assert.DoesNotContain(Engine.Roots, r => r.name.StartsWith("Item")); // a find is not a scene root
        // The two battle drops of item 184 spawn when the 0.1-second wait runs with isBattle set.
        // The second one is named Item184#2.
        Game.dropItems.Add(new BattleDropItem(184)); // battle loot, spawned when the battle has ended
        Game.dropItems.Add(new BattleDropItem(184));
        Game.stateData.isBattle = true;
        Run("wait 0.1");
        Assert.Contains("Item184#2", Program.Show(Find("DropLayer")));
        // Tapping an item 184 find shows an interstitial ad instead of adding it to the bag, and
        // both finds are gone afterwards.
        Run("tap Item184#2", "wait 0.1", "tap Item184", "wait 0.1");
        Assert.Contains("ad: interstitial", Printed());
        Assert.Empty(Drops<DropItem>());
        Assert.Equal(0, Bag.GetItemCount(184));
    }

    [Fact] // J11
    public void ATappedTrapIsDisarmedAndTrapsLeftAloneFillTheMeterThenDebuff()
    {
        NewGame();
        // The trap interval is set before Enter, and after 16 seconds Single requires exactly one
        // trap on the field.
        Get<SearchProcess>("MEADOW").trapInterval = 30;
        Enter(DETAILMAP.MEADOW);
        Run("wait 16");
        TrapItemController trap = Drops<TrapItemController>().Single();
        Run("tap " + trap.name, "wait 1");
        Assert.Contains("sound: TRAPDEL", Printed());
        Assert.Empty(Drops<TrapItemController>());
        // The tapped trap is removed, and the first meter light (Trap0) is off.
        Assert.False(Find("DownRight/Trap0/Idle").activeSelf);
        GameObject second = Find("DownRight/Trap1/Idle"), alert = Find("TrapAlert");
        // Waits up to 120 seconds (6000 × 0.02) for the meter's second light. By then the first
        // light is lit again, and no trap debuff has been given yet.
        for (int i = 0; i < 6000 && !second.activeSelf; i++) Run("wait 0.02");
        Assert.True(Find("DownRight/Trap0/Idle").activeSelf);
        Assert.False(Game.CheckBuff(ABILITY.DEBUFFEXPLORATION) || Game.CheckBuff(ABILITY.DEBUFFLOSTDIRECTION));
        // Then waits up to another 60 seconds for the trap alert, which comes with the debuff.
        for (int i = 0; i < 3000 && !alert.activeSelf; i++) Run("wait 0.02");
        GameBuff debuff = Game.gameBuff.Single(b => b.buff == ABILITY.DEBUFFEXPLORATION || b.buff == ABILITY.DEBUFFLOSTDIRECTION);
        // On the meadow a full meter gives either the exploration debuff for 1440 or lost
        // direction for 240. The alert texts come from entry state + 8 and from entry buff − 10 +
        // 24 of table 1.
        int state = debuff.buff == ABILITY.DEBUFFEXPLORATION ? 0 : 1; // MEADOW's trap states
        Assert.Equal(state == 0 ? 1440 : 240, debuff.buffTime);
        Assert.Equal(GT(1, state + 8), TextOf("TrapAlert/Child0/Child9"));
        Assert.Equal(GT(1, (int)debuff.buff - 10 + 24), TextOf("TrapAlert/Child0/Child8"));
        // The meter is cleared after the alert.
        Assert.False(Find("DownRight/Trap0/Idle").activeSelf);
    }

    [Fact] // J12
    public void AnInstalledItemUnlocksRareFindsAndTheBeaconAtTheBeachStartsTheEnding()
    {
        NewGame();
        // The Wreck's single drop row: item 166 at 100 percent, with 20 as its third argument. The
        // checks below show that 166 becomes a fixed find only while item 20 is installed.
        Enter(DETAILMAP.WRECK, new SearchProcess.DropTable(166, 100, 20));
        Bag.AddItem(20, 1);
        // Dragging the bag slot onto InstallL installs item 20 and takes it out of the bag.
        Run("open BagPopup", "drag Bag/Slot1.1 InstallL");
        Assert.Equal(20, Get<Slot>("InstallL").itemIndex);
        Assert.Equal(0, Bag.GetItemCount(20));
        Run("wait 11");
        Assert.Equal(Found(166), Log().Last());
        DropItem rare = Drops<DropItem>().Single();
        // With 20 installed, 166 is logged as found and spawns fixed, with its child 2 shown.
        Assert.True(rare.isFixed && rare.transform.GetChild(2).gameObject.activeSelf);
        Run("drag InstallL Bag/Slot1.1");
        // Dragging it back uninstalls it: the slot index becomes -1 and item 20 returns to the
        // bag.
        Assert.Equal(-1, Get<Slot>("InstallL").itemIndex);
        Assert.Equal(1, Bag.GetItemCount(20));
        Run("click BagPopup CloseBag");
        Get<DetailPopupController>("DetailPopup").CloseMap();
        Enter(DETAILMAP.BEACH);
        Bag.DeleteAllItem();
        Bag.AddItem(166, 1);
        Run("open BagPopup");
        Program.Drag(Find("Bag/Slot1.1"), Find("InstallL")); // the drag without its frame: the ending itself is not run here
        Assert.Equal(166, Get<Slot>("InstallL").itemIndex);
        // Installing item 166 on the beach sets endingState to 1.
        Assert.Equal(1, Game.endingState);
    }

    [Fact] // J13
    public void LeavingGoesBackToTheWorldMapUnlessLost()
    {
        NewGame();
        Game.tutorial[1] = true;
        Enter(DETAILMAP.MEADOW);
        // Tutorial 12 is cleared after Enter, so the first ShowWorldMapAlert shows a tutorial
        // alert instead of the world map alert.
        Game.tutorial[12] = false;
        Run("wait 6");
        var alerts = Get<AlertManager>("AlertManager");
        alerts.ShowWorldMapAlert();
        Assert.Equal(GT(0, 8), TextOf("TutorialAlert/Child4/Child0/Child0"));
        Assert.False(Find("WorldMapAlert").activeSelf);
        Run("click TutorialAlert ClickCheck");
        Game.gameBuff.Add(new GameBuff(ABILITY.DEBUFFLOSTDIRECTION, 240));
        alerts.ShowWorldMapAlert();
        // While lost direction is active, the alert shows entry 123, and confirming leaves the
        // player on the meadow.
        Assert.Equal(GT(1, 123), TextOf("WorldMapAlert/Child3"));
        Run("click WorldMapAlert ClickCheck");
        Assert.False(Find("WorldMapAlert").activeSelf);
        Assert.True(Find("MEADOW").activeSelf);
        Game.RemoveBuff(ABILITY.DEBUFFLOSTDIRECTION);
        alerts.ShowWorldMapAlert();
        // Without the debuff, the alert shows entry 122 plus a red note with entry 124. Confirming
        // closes the map and the log, clears the finds, plays the world map music, and shows the
        // next tutorial.
        Assert.Equal(GT(1, 122) + "\n<color=#ff0000>( " + GT(1, 124) + ")</color>", TextOf("WorldMapAlert/Child3"));
        Printed();
        Run("click WorldMapAlert ClickCheck");
        Assert.False(Find("MEADOW").activeSelf || Find("SearchLog").activeSelf);
        Assert.Equal(GAMESTATE.WORLDMAP, Game.stateData.gameState);
        Assert.Empty(Drops<DropItem>());
        Assert.Contains("sound: WORLDMAP", Printed());
        Assert.Equal(GT(0, 12), TextOf("TutorialAlert/Child4/Child0/Child0"));
    }

    [Fact]
    public void AFindIsRolledAcrossThePercentBands()
    {
        NewGame();
        Enter(DETAILMAP.MEADOW);
        var search = Get<SearchProcess>("MEADOW");
        Run("wait 0.5");
        // Sets a two-row drop table, resets the log and waits 5.5 seconds for one find. It returns
        // the log and, if a new find spawned, that find's item index, fixed flag and whether its
        // child 2 is active.
        string Roll(int item, int percent, int fix = -1)
        {
            var rows = new List<SearchProcess.DropTable> { new SearchProcess.DropTable(1, 0, -1), new SearchProcess.DropTable(item, percent, fix) };
            search.SetDropTable(rows); // a zero band first: the roll lands in the second
            Get<ZoneTextController>("SearchLog").ResetString();
            List<DropItem> before = Drops<DropItem>();
            Run("wait 5.5"); // one find every 11 minutes
            DropItem d = Drops<DropItem>().Except(before).SingleOrDefault();
            return string.Join("", Log()) + (d == null ? "" : " | " + d.dropItemIndex + " " + d.isFixed + " " + d.transform.GetChild(2).gameObject.activeSelf);
        }
        // Worked results: item 2 at 100 percent is found fixed without child 2. At 0 percent the
        // log shows entry 144 and nothing spawns. Item 1000 logs hint 1000 and spawns nothing.
        Assert.Equal(Found(2) + " | 2 True False", Roll(2, 100));
        Assert.Equal(GT(1, 144), Roll(2, 0));
        Assert.Equal(XmlManager.instance.GetLocalizingTextHint(1000), Roll(1000, 100));
        // While GlobalData.isLive is true, item 184 gives neither a log line nor a find. Once it
        // is false, item 184 is found fixed.
        Assert.Equal("", Roll(184, 100));
        GlobalData.isLive = false;
        Assert.Equal(Found(184) + " | 184 True False", Roll(184, 100));
        // Without item 20 installed, 166 logs hint 20 and spawns unfixed with child 2 on. With 20
        // in InstallL, it logs as found and spawns fixed.
        Assert.Equal(XmlManager.instance.GetLocalizingTextHint(20) + " | 166 False True", Roll(166, 100, 20));
        Get<Slot>("InstallL").itemIndex = 20;
        Assert.Equal(Found(166) + " | 166 True True", Roll(166, 100, 20));
    }

    [Fact]
    public void AFullTrapMeterGivesTheDebuffOfItsTrapState()
    {
        NewGame();
        GameTimer.instance.isPush = true; // the clock held: debuff times stay as given
        var meter = Get<DownRightUiManager>("DownRight");
        ABILITY E = ABILITY.DEBUFFEXPLORATION, L = ABILITY.DEBUFFLOSTDIRECTION, B = ABILITY.DEBUFFBLEEDING;
        // The expected debuff for each trap state from 0 to 16. State 16 gives NONE with 0
        // minutes.
        ABILITY[] debuffs = { E, L, L, E, ABILITY.DEBUFFDISCHARGE, B, ABILITY.DEBUFFHALLUCINOSIS, E, B, E, L,
            ABILITY.DEBUFFPOISONING, ABILITY.DEBUFFFRACTURE, B, L, E, ABILITY.NONE };
        var minutes = new Dictionary<ABILITY, int> { { E, 1440 }, { L, 240 }, { B, 720 }, { ABILITY.DEBUFFDISCHARGE, 720 },
            { ABILITY.DEBUFFHALLUCINOSIS, 720 }, { ABILITY.DEBUFFPOISONING, 1440 }, { ABILITY.DEBUFFFRACTURE, 2880 }, { ABILITY.NONE, 0 } };
        for (int state = 0; state < debuffs.Length; state++)
        {
            Game.gameBuff.Clear();
            // One trap added to a meter opened with 1 and this state is enough, after 1.1 seconds,
            // for Assert.Single to find exactly one buff.
            meter.OpenSearchUi(1, state, state);
            meter.AddTrap();
            Run("wait 1.1");
            GameBuff b = Assert.Single(Game.gameBuff);
            Assert.Equal((debuffs[state], minutes[debuffs[state]]), (b.buff, b.buffTime));
            Assert.Equal(GT(1, state + 8), TextOf("TrapAlert/Child0/Child9"));
            Assert.Equal(GT(1, (int)b.buff - 10 + 24), TextOf("TrapAlert/Child0/Child8"));
        }
        Game.gameBuff.Add(new GameBuff(B, 300));
        meter.OpenSearchUi(1, 5, 5);
        meter.AddTrap();
        Run("wait 1.1");
        // Worked example: an existing bleeding of 300 plus a new one of 720 makes a single entry
        // of 1020. The time is added onto the existing buff, not placed in a second entry.
        Assert.Equal(1020, Game.gameBuff.Single(b => b.buff == B).buffTime);
    }
}
