/*
 * Checks the base camp's facilities through scripted clicks: building upgrades paid for with bag
 * materials, crafting at the oven and the sewing table, sleeping and resting in the bed, and
 * hobbies and the theme music. Each test opens the camp with Camp, sets camp levels, stats and bag
 * contents directly, then clicks and checks screen texts, bag counts and saved levels. Shown and
 * ActiveKids read whether objects found by path are active.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CampTests : GameTest
{
    // Opens the base camp from the world map, as a player does.
    void Camp()
    {
        NewGame();
        Run("tap Tap_BASECAMP", "click MoveSearchAlert ClickSearch", "click TutorialAlert ClickCheck");
        Assert.True(Find("DetailPopup/BASECAMP").activeSelf);
        Printed();
    }

    static bool Shown(string name) { return Find(name).activeSelf; }

    /// <summary>
    /// Counts only active direct children. The tests use it to count unlocked bed options and
    /// worktable recipes.
    /// </summary>
    static int ActiveKids(string name) { return Program.Children(Find(name)).Count(o => o.activeSelf); }

    [Fact]
    public void BuildingTheBedTakesItsMaterialsAndShowsItsLevel()
    {
        Camp();
        Bag.AddItem(1, 5);
        Bag.AddItem(4, 5);
        // Id 8 selects the bed, as the tutorial title and the badLevel check below show.
        Run("click BASECAMP ClickUpgrade 8");
        Assert.StartsWith("Bed", TextOf("TutorialAlert/Child4/Child0/Child0"));
        Run("click TutorialAlert ClickCheck");
        // A material row reads "have / need". Here the 5 of item 4 in the bag cover the 5 needed.
        Assert.Equal("5 / 5", TextOf("UpgradeAlert/List/Rows/Item4/Child0"));
        // Child6 is shown when every material is present. Child5 is shown instead when one is
        // short, as the next test checks.
        Assert.True(Shown("UpgradeAlert/Child6"));
        Run("click UpgradeAlert ClickUpgrade");
        Assert.Contains("sound: UPGREADE", Printed());
        Assert.False(Shown("UpgradeAlert"));
        Assert.Equal(1, Game.campData.badLevel);
        // After building, the bed shows LV 1, and the 5 of item 1 and 5 of item 4 are gone from
        // the bag.
        Assert.False(Shown("BASECAMP/Child2"));
        Assert.Equal("LV 1", TextOf("BASECAMP/Child3/Child0"));
        Assert.Equal(0, Bag.GetItemCount(1) + Bag.GetItemCount(4));
    }

    [Fact]
    public void UpgradesNeedTheirMaterialsAndStopAtTheLastLevel()
    {
        Camp();
        Bag.AddItem(1, 2);
        Run("click PopupManager ClickUpgrade 8", "click UpgradeAlert ClickUpgrade");
        // With 2 of the 5 needed, the row turns red and the upgrade click changes neither the
        // level nor the bag.
        Assert.Equal("<color=#ff0000>2 / 5</color>", TextOf("UpgradeAlert/List/Rows/Item1/Child0"));
        Assert.True(Shown("UpgradeAlert/Child5"));
        Assert.False(Shown("UpgradeAlert/Child6"));
        Assert.Equal(0, Game.campData.badLevel);
        Assert.Equal(2, Bag.GetItemCount(1));
        Run("close UpgradeAlert");

        Game.campData.worktableLevel = 1;
        Bag.AddItem(10, 5);
        Bag.AddItem(2, 12);
        Run("open Worktable", "click PopupManager ClickUpgrade 12", "click UpgradeAlert ClickUpgrade");
        Assert.Equal(2, Game.campData.worktableLevel);
        // Worked numbers: the worktable upgrade from 1 to 2 takes all 5 of item 10 and 10 of the
        // 12 of item 2. The 2 of item 1 left over from the bed attempt are untouched.
        Assert.Equal(new[] { 2, 0, 2 }, new[] { Bag.GetItemCount(1), Bag.GetItemCount(10), Bag.GetItemCount(2) });
        // At level 2 the worktable lists 5 recipes.
        Assert.Equal(5, ActiveKids("Worktable/List/Recipes"));

        Bag.AddItem(1, 8);
        Bag.AddItem(3, 4);
        Get<Camp2Controller>("CAMP2").ClickUpgrade(13);
        Run("click UpgradeAlert ClickUpgrade");
        Assert.Equal(1, Game.campData.storageLevel);
        // Storage (id 13) is upgraded through the CAMP2 controller. It takes 8 of item 1: 2 + 8 =
        // 10 before, 2 after.
        Assert.Equal(2, Bag.GetItemCount(1));
        Get<Camp2Controller>("CAMP2").ClickUpgrade(9);
        Game.campData.badLevel = 4;
        // With the bed already at level 4, the bed upgrade opens no alert and the level stays.
        // Level 4 is also the highest level the bed table in a later test covers.
        Run("click PopupManager ClickUpgrade 8");
        Assert.False(Shown("UpgradeAlert"));
        Assert.Equal(4, Game.campData.badLevel);
    }

    [Fact]
    public void CraftingAtTheOvenTurnsMaterialsIntoTheItem()
    {
        Camp();
        Game.campData.ovenLevel = 1;
        Bag.AddItem(26, 1);
        Bag.AddItem(1, 3);
        Run("open Oven", "tap Oven/List/Recipes/Slot0", "close Oven", "open Oven", "click Oven ClickMakeButton");
        Assert.DoesNotContain("exception", Printed()); // closing the popup dropped the choice
        // Nothing was made, because the choice did not survive the closing.
        Assert.Equal(0, Bag.GetItemCount(30));
        Run("tap Oven/List/Recipes/Slot0");
        Assert.StartsWith("<color=#ff0000>Grilled Meat</color>", TextOf("Oven/Info/Child0"));
        // "have/need" for the first material: 1 of item 26 needed, 1 held.
        Assert.Equal("1/1", TextOf("Oven/Materials/Slot0/Child0"));
        // MakeOn is shown only when every material is present.
        Assert.True(Shown("Oven/MakeOn"));
        Run("click Oven ClickMakeButton");
        Assert.Equal("Item made!", TextOf("OkAlert/Child3"));
        // Worked numbers: 1 of item 30 is made from 1 of item 26 (1 → 0) and 1 of item 1 (3 → 2).
        Assert.Equal(1, Bag.GetItemCount(30));
        Assert.Equal(0, Bag.GetItemCount(26));
        Assert.Equal(2, Bag.GetItemCount(1));
        // With item 26 used up, the recipe can no longer be made, so MakeOn goes.
        Assert.False(Shown("Oven/MakeOn"));
    }

    [Fact]
    public void CraftingNeedsEveryMaterialAndRoomInTheBag()
    {
        Camp();
        Game.campData.sewingLevel = 1;
        Bag.AddItem(5, 3);
        Bag.AddItem(3, 1);
        Run("open Sewing", "tap Sewing/List/Recipes/Slot0", "click Sewing ClickMakeButton");
        // The second material of recipe 0 needs 2 of item 3 and only 1 is held, so its row is red.
        // MakeOff shows, and the click makes nothing and keeps item 5 at 3.
        Assert.Equal("<color=#ff0000>1/2</color>", TextOf("Sewing/Materials/Slot1/Child0"));
        Assert.True(Shown("Sewing/MakeOff"));
        Assert.False(Shown("Sewing/MakeOn"));
        Assert.False(Shown("OkAlert"));
        Assert.Equal(3, Bag.GetItemCount(5));

        Bag.AddItem(4, 3);
        while (Bag.IsAddItem(50, 1)) Bag.AddItem(50, 1);
        Run("tap Sewing/List/Recipes/Slot1", "click Sewing ClickMakeButton");
        Assert.Equal("Your bag is full.", TextOf("OkAlert/Child3"));
        // A full bag stops the craft before anything is spent: item 4 stays at 3 and no item 53
        // appears.
        Assert.Equal(3, Bag.GetItemCount(4));
        Assert.Equal(0, Bag.GetItemCount(53));
    }

    [Fact]
    public void SleepingRaisesStaminaAndRestingLowersStress()
    {
        Camp();
        Game.campData.badLevel = 1;
        Game.playData.stamina = 50;
        Game.playData.mental = 50;
        Run("open Bed", "click Bed/Sleep/Sleep1 SleepingSelect 1");
        // At bed level 1, option Sleep1 with value 1 reads as a two-hour sleep worth 9 stamina
        // points.
        Assert.Equal("2 Hours Sleep", TextOf("Bed/TextBox/Child0"));
        Assert.Equal("Stamina + 9 pts\n", TextOf("Bed/TextBox/Child1"));
        Assert.True(Shown("Bed/SleepOn"));
        long start = GameTimer.instance.playTime;
        Run("click Bed ClickSleep");
        Assert.True(Shown("SleepAlert/Sleeping"));
        // Waits at most 5 seconds (50 × 0.1) for the sleep alert to close by itself.
        for (int i = 0; i < 50 && Shown("SleepAlert"); i++) Run("wait 0.1");
        Assert.False(Shown("SleepAlert"));
        // playTime advances by more than 120 during the sleep, and stamina goes from 50 to 60.
        Assert.True(GameTimer.instance.playTime - start > 120);
        Assert.Equal(60, Game.playData.stamina);
        Assert.Equal(GAMESTATE.DETAILEMAP, Game.stateData.gameState);

        // Option Rest1 with value 5 runs the meditating version of the same alert, and lowers
        // mental instead of raising stamina.
        Run("click Bed/Rest/Rest1 SleepingSelect 5", "click Bed ClickSleep");
        Assert.True(Shown("SleepAlert/Meditating"));
        for (int i = 0; i < 50 && Shown("SleepAlert"); i++) Run("wait 0.1");
        Assert.False(Shown("SleepAlert"));
        Assert.True(Game.playData.mental < 50);
    }

    [Fact]
    public void BedLevelUnlocksOptionsAndSetsTheAmounts()
    {
        Camp();
        // Indexed by bed level 0 to 4: the number of unlocked sleep options, the number of rest
        // options, and the stamina shown for option Sleep2. For example, level 2 gives 3 sleeps, 2
        // rests and +21. Level 0 unlocks nothing, so no option is clicked for it.
        int[] sleeps = { 0, 2, 3, 4, 4 }, rests = { 0, 1, 2, 3, 4 }, amounts = { 0, 19, 21, 25, 30 };
        for (int level = 0; level <= 4; level++)
        {
            Game.campData.badLevel = level;
            Run("open Bed");
            Assert.Equal(sleeps[level], ActiveKids("Bed/Sleep"));
            Assert.Equal(rests[level], ActiveKids("Bed/Rest"));
            if (level > 0)
            {
                Run("click Bed/Sleep/Sleep2 SleepingSelect 2");
                Assert.Equal("Stamina + " + amounts[level] + " pts\n", TextOf("Bed/TextBox/Child1"));
            }
            Run("close Bed");
        }
    }

    [Fact]
    public void HobbiesLowerStressAndTheThemeGivesWayToTheAreaMusic()
    {
        Camp();
        Game.campData.hobbyLevel = 1;
        Game.logData.hobby1 = 10;
        Game.logData.hobby2 = 1;
        Game.playData.mental = 100;
        Run("open Hobby");
        // A hobby counter at 10 reads "10/10" and shows the completion mark (Child4). hobby2 at 1
        // shows its mark too.
        Assert.Equal("10/10", TextOf("Hobby/Child5/Child5"));
        Assert.True(Shown("Hobby/Child5/Child4"));
        Assert.True(Shown("Hobby/Child6/Child4"));
        Run("click Hobby Hobby1Complete", "click Hobby Hobby2Complete");
        // Completing both hobbies takes mental from 100 to 40.
        Assert.Equal(40, Game.playData.mental);
        Assert.False(Shown("Hobby/Child5/Child4"));
        Assert.False(Shown("Hobby/Child6/Child4"));
        Printed();
        Run("click Hobby PlayOst");
        // Playing the theme lowers mental by another 10, from 40 to 30, as read from the top-left
        // display.
        Assert.Equal("30", TextOf("TopLeft/Mental/Child2"));
        // An exact match works here because Printed was drained just before, so the theme's sound
        // is the only output.
        Assert.Equal("sound: OST\n", Printed());
        Run("wait 3.5");
        // After 3.5 seconds the area music for the base camp plays again.
        Assert.Equal("sound: BASECAMP\n", Printed());
    }

    [Fact]
    public void TheThemeNeedsMusicOn()
    {
        Camp();
        GlobalData.isMusic = false;
        Game.playData.mental = 50;
        Run("open Hobby", "click Hobby PlayOst");
        Assert.Equal("Music is off. See Options.", TextOf("OkAlert/Child3"));
        // With music off, the theme shows the options message and leaves mental at 50.
        Assert.Equal(50, Game.playData.mental);
    }
}
