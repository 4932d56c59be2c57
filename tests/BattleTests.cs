/*
 * Drives battles on the meadow through the game's own objects, using scripted clicks, taps and
 * waits, then checks the screens, printed sounds, player stats and loot. Meadow opens the area the
 * way a player does. Meet starts a chosen monster directly. FightUntil advances time in
 * quarter-second steps until a condition holds, and collects the printed output along the way.
 * Finds lists the fixed finds on the drop layer, which lets the loot checks tell loot already on
 * the field from loot still pending in Game.dropItems.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    // Travels from the base camp to the meadow and opens it, as a player does.
    void Meadow()
    {
        NewGame();
        Game.tutorial[1] = true;
        Run("tap Tap_MEADOW", "click MoveSearchAlert ClickMove");
        // Waits at most 40 half-second steps (20 seconds) for the walk to reach the meadow, and
        // stops as soon as playerLocal is MEADOW.
        for (int i = 0; i < 40 && Game.stateData.playerLocal != DETAILMAP.MEADOW; i++) Run("wait 0.5");
        Run("tap Tap_MEADOW", "click MoveSearchAlert ClickSearch", "click TutorialAlert ClickCheck");
        Assert.True(Find("DetailPopup/MEADOW").activeSelf);
        Printed();
    }

    // A monster appears as SearchProcess makes it appear.
    static void Meet(int monster)
    {
        Get<PopupManager>("PopupManager").BattleStart(monster);
        GameTimer.instance.isBattle = Game.stateData.isBattle = true;
    }

    string FightUntil(System.Func<bool> done)
    {
        string printed = "";
        // At most 80 steps of 0.25 s, so 20 seconds of play. The output of every step is kept, so
        // sounds printed at any point of the fight can still be asserted afterwards.
        for (int i = 0; i < 80 && !done(); i++) { Run("wait 0.25"); printed += Printed(); }
        // Fails the test if the condition still does not hold after the last step.
        Assert.True(done());
        return printed;
    }

    static List<int> Finds()
    {
        // A DropLayer child is kept only when its DropItem is marked fixed, and the list holds
        // each kept child's item index.
        return Program.Children(Find("DropLayer")).Select(o => o.GetComponent<DropItem>()).Where(d => d.isFixed).Select(d => d.dropItemIndex).ToList();
    }

    [Fact]
    public void MonsterMetOnTheMeadowIsFoughtToDeathAndDropsLoot()
    {
        Meadow();
        // Waits up to 120 one-second steps for the meadow's search to raise an encounter.
        for (int i = 0; i < 120 && !Find("Battle").activeSelf; i++) Run("wait 1");
        Assert.Equal("Wild Boar appeared!", TextOf("Battle/Approach/Title"));
        Assert.Contains("sound: BATTLE_ALERT", Printed());
        Run("click TutorialAlert ClickCheck", "click Battle ClickAttack");
        Assert.Equal("HP 30/30", TextOf("Battle/Fight/HP/Child2"));
        // The trailing newline makes this match the battle music only, and not BATTLE_ALERT.
        Assert.Contains("sound: BATTLE\n", Printed());
        string fight = FightUntil(() => !Find("Battle").activeSelf);
        Assert.Contains("sound: ATTACK", fight);
        Assert.Contains("sound: MOB00", fight);
        Assert.Contains("sound: MEADOW", fight);
        Assert.Equal("HP 0/30", TextOf("Battle/Fight/HP/Child2"));
        // After the fight the monster is at 0 of 30 HP, stamina has been spent, and the game is
        // back on the detail map. Loot item 26 has moved from the pending Game.dropItems list onto
        // the field as a fixed find.
        Assert.True(Game.playData.stamina < 100);
        Assert.Equal(GAMESTATE.DETAILEMAP, Game.stateData.gameState);
        Assert.Contains(26, Finds());
        Assert.Empty(Game.dropItems);
    }

    [Fact]
    public void HidingEndsOrStartsTheFightAndFleeingLeavesTheArea()
    {
        Meadow();
        Game.tutorial[11] = Game.tutorial[8] = true;
        var seen = new HashSet<string>();
        // Hiding has two outcomes. Up to 20 encounters are tried until both the hidden and the
        // spotted texts have been seen, and the check after the loop fails if both never came up.
        for (int i = 0; i < 20 && seen.Count < 2; i++)
        {
            Meet(0);
            Run("click Battle ClickHiding");
            string text = TextOf("MessageAlert/Child3");
            // 3.1 seconds is long enough for the message alert to close by itself, as the next
            // line checks.
            Run("wait 3.1");
            Assert.False(Find("MessageAlert").activeSelf);
            if (text.Contains("Hidden!")) Assert.False(Find("Battle").activeSelf);
            else
            {
                Assert.Equal("<color=#ff0000>Spotted!</color>\nIt attacks!", text);
                Assert.True(Find("Battle/Fight").activeSelf);
                // Ends a spotted fight at once, so the next Meet starts from a closed battle.
                Get<BattleProcess>("Battle").EndBattle();
            }
            seen.Add(text);
        }
        Assert.Equal(2, seen.Count);
        Meet(0);
        // Fleeing goes through the main menu button and the world map confirmation. It closes both
        // the battle and the meadow, and leaves the game on the world map.
        Run("click Battle ClickMainMenu", "click WorldMapAlert ClickCheck");
        Assert.False(Find("Battle").activeSelf);
        Assert.False(Find("DetailPopup/MEADOW").activeSelf);
        Assert.Equal(GAMESTATE.WORLDMAP, Game.stateData.gameState);
    }

    [Fact]
    public void BlowsFollowAttackAndDefenceAndSpillFromStaminaToLife()
    {
        Meadow();
        Game.tutorial[11] = true;
        // Worked example: the player's blow takes the monster from 30 to 23 HP, shown as -7. The
        // monster's blow of 2 first uses the single point of stamina (1 → 0), and the remaining 1
        // spills into life (100 → 99).
        Game.playData.defence = 50;
        Game.playData.stamina = 1;
        Game.gameBuff.Add(new GameBuff(ABILITY.DEBUFFMUSCLEPAIN, 0));
        Meet(0);
        Run("click Battle ClickAttack");
        // Fights only until the first point of damage reaches life.
        FightUntil(() => Game.playData.life < 100);
        Assert.Equal("-7", TextOf("Battle/Fight/PlayerHit"));
        Assert.Equal("HP 23/30", TextOf("Battle/Fight/HP/Child2"));
        Assert.Equal("-2", TextOf("Battle/Fight/MonsterHit"));
        Assert.Equal(0, Game.playData.stamina);
        Assert.Equal(99, Game.playData.life);
    }

    [Fact]
    public void LootRowsDropByPercentAndSpawnAsFixedFindsAfterTheFight()
    {
        Meadow();
        Game.tutorial[11] = true;
        // Attack 100 ends the fight quickly. Monster 2's drop table is replaced with item 6 at 100
        // percent and item 7 at 0, so the loot is certain.
        Game.playData.attack = 100;
        Database.instance.monsters[2].dropTable = new List<Monster.DropTable> { new Monster.DropTable(6, 100), new Monster.DropTable(7, 0) };
        Meet(2);
        Run("click Battle ClickAttack");
        FightUntil(() => Game.dropItems.Count > 0);
        // While the battle screen is still up, the loot waits in Game.dropItems and is not yet on
        // the field.
        Assert.True(Find("Battle").activeSelf);
        Assert.Equal(new[] { 6 }, Game.dropItems.Select(d => d.itemNum));
        Assert.DoesNotContain(6, Finds());
        FightUntil(() => !Find("Battle").activeSelf);
        Assert.Empty(Game.dropItems);
        // Only items 6 and 7 are checked, because the meadow's search may have put other finds on
        // the field.
        Assert.Equal(new[] { 6 }, Finds().Where(i => i == 6 || i == 7));
        Run("tap DropLayer/Item6");
        Assert.Equal(1, Bag.GetItemCount(6));
    }
}
