/*
 * Drives the game world end to end through the GameTest harness. Each fact calls NewGame, steers
 * play with scripted Run commands (wait, tap, pan, scroll, click, close) or by setting game state
 * directly, then reads back UI text, active objects and buffs. Clock-dependent facts set
 * GameTimer.instance.playTime, in minutes, before waiting, so hour and day boundaries fall at
 * known points. The four helpers shorten localized-text lookup, buff checks, the darkness alpha
 * and space-joined table dumps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : GameTest
{
    /// <summary>
    /// Expected UI text comes from the loaded localization tables, so these asserts follow the data
    /// rather than literals.
    /// </summary>
    static string GT(int table, int i) { return XmlManager.instance.GetLocalizingText(table, i); }
    static bool Has(ABILITY a) { return GameData.instance.CheckBuff(a); }
    static float Dark() { return Get<Image>("Weather/Dark").color.a; }
    /// <summary>
    /// Formats each element and joins them with single spaces, so a whole table compares as one
    /// string; an empty sequence gives "".
    /// </summary>
    static string Rows<T>(IEnumerable<T> rows, Func<T, string> row) { return string.Join(" ", rows.Select(row)); }

    [Fact] // J5
    public void WaitingRunsTheClockTheDayTheDarknessAndTheBody()
    {
        NewGame();
        Assert.Equal("0", TextOf("DownLeft/Day/Child0"));
        Assert.Equal(150 / 255f, Dark(), 4);
        // 1440 + 300 = 1740 minutes. The wait adds 200, reaching 1940, which is day 1 at 500
        // minutes past midnight: 08:20.
        GameTimer.instance.playTime = 1440 + 5 * 60; // day 1, 05:00, nearly starved and spent: 200 minutes follow
        // The chained assignment sets both to 1, so the 200 minutes drain each to 0.
        Game.playData.hunger = Game.playData.stamina = 1;
        Game.gameBuff.Add(new GameBuff(ABILITY.BUFFEXCITEMENT, 30));
        Run("wait 100");
        // TopLeft bars read their Child2 text and DownLeft readouts their Child0. Mental is
        // compared with its own current value, so only its display is checked.
        Assert.Equal(new[] { "1", "08:20", "0%", "0/100", "99/100", "" + Game.playData.mental },
            new[] { "DownLeft/Day", "DownLeft/Clock", "TopLeft/Hunger", "TopLeft/Stamina", "TopLeft/Life", "TopLeft/Mental" }
                .Select(n => TextOf(n + (n.StartsWith("Top") ? "/Child2" : "/Child0"))));
        Assert.Equal(0f, Dark());
        Assert.True(Game.playData.mental > 0);
        Assert.True(Has(ABILITY.DEBUFFHUNGER) && Has(ABILITY.DEBUFFFAMINE) && Has(ABILITY.DEBUFFCOMA));
        // The 30-minute excitement buff has to expire during the 200 minutes.
        Assert.False(Has(ABILITY.BUFFEXCITEMENT));
    }

    [Fact] // J6
    public void WeatherTurnsOnEvenHoursAndTemperatureEveryHour()
    {
        NewGame();
        // The per-hour offset is added to a 12.5 base, then weather shifts it.
        float[] hourly = { -4, -4, -4, -5, -5, -5, -6, -4, -2, 0, 2, 4, 5, 6, 6, 7, 4, 1, -1, -1, -1, -2, -2, -3 };
        var seen = new HashSet<WEATHER>();
        // Skip(1) leaves out the first child of Weather, so only the sky layers are counted.
        GameObject[] sky = Program.Children(Find("Weather")).Skip(1).ToArray();
        var rolls = new List<int>();
        for (int h = 0; h < 36; h++)
        {
            foreach (GameObject s in sky) s.SetActive(true); // a roll hides all but its own
            GameTimer.instance.playTime = h * 60 + 29; // on to the hour: its checks run on its second tick
            Run("wait 1");
            // A roll leaves fewer than two layers active, which marks hour h as a roll.
            if (sky.Count(s => s.activeSelf) < 2) rolls.Add(h);
            WEATHER w = Game.stateData.weather;
            seen.Add(w);
            // Example: at hour 15, sunny gives 12.5 + 7 + 5 = 24.5, shown as "24" with no chill.
            // At hour 6, snow gives 12.5 - 6 - 5 = 1.5, shown as "1" with chill.
            float t = 12.5f + hourly[h % 24] + (w == WEATHER.SUNNY ? 5 : w == WEATHER.RAIN || w == WEATHER.STORM ? -3 : w == WEATHER.SNOW ? -5 : 0);
            Assert.Equal("" + (int)t, TextOf("DownLeft/Temp/Child0"));
            Assert.Equal(t <= 10, Has(ABILITY.DEBUFFCHILL));
            Assert.False(Has(ABILITY.DEBUFFHOT));
            int icon = Program.Children(Find("WeatherIcons")).Single(c => c.activeSelf).transform.GetSiblingIndex();
            // The enum value indexes the expected icon. For weathers up to PARTLYCLOUDY the low
            // bit of the icon index is cleared, so icon 1 matches expected 0 as well as icon 0.
            Assert.Equal(new[] { 0, 0, 2, 4, 5, 6, 7, 8, 9 }[(int)w], w <= WEATHER.PARTLYCLOUDY ? icon & ~1 : icon);
        }
        Assert.True(seen.Count > 1 && rolls.Count > 2 && rolls[0] == 0);
        // Zip pairs each roll hour with the next one, so every gap between consecutive rolls is
        // checked.
        Assert.All(rolls.Zip(rolls.Skip(1), (a, b) => b - a), gap => Assert.Contains(gap, new[] { 8, 10, 12, 14, 16 })); // held 3..7 even hours
        // Day 60 at 15:29 must be hot: 25 or more, with the hot debuff and no chill.
        GameTimer.instance.playTime = 60 * 1440 + 15 * 60 + 29;
        Run("wait 1");
        Assert.True(Has(ABILITY.DEBUFFHOT) && !Has(ABILITY.DEBUFFCHILL));
        Assert.True(int.Parse(TextOf("DownLeft/Temp/Child0")) >= 25);
    }

    [Fact] // J7
    public void PanningMovesTheCameraAndZoomStaysWithinItsLimits()
    {
        NewGame();
        Transform cam = Find("MainCamera").transform;
        Vector3 start = cam.position;
        Run("pan MainCamera -100 0"); // 100 px at size 5 is 1 unit; the view stops at the map edge, 20.48
        Assert.Equal(start.x + 1, cam.position.x, 3);
        Run("pan MainCamera 0 -1000");
        // With a half-height of 5 at size 5, the downward pan stops at y = 20.48 - 5 = 15.48.
        Assert.Equal(20.48f - 5, cam.position.y, 3);
        // Twenty zoom-ins clamp the size at 3 and fifty zoom-outs clamp it at 10. At size 10 the
        // edge clamp moves y to 10.48.
        for (int i = 0; i < 20; i++) Run("scroll 1");
        Assert.Equal(3f, Camera.main.orthographicSize);
        for (int i = 0; i < 50; i++) Run("scroll -1");
        Assert.Equal(10f, Camera.main.orthographicSize);
        Assert.Equal(20.48f - 10, cam.position.y, 3);
        Vector3 held = cam.position;
        // Once the base camp is tapped, panning and scrolling leave both position and size
        // unchanged.
        Run("tap Tap_BASECAMP", "pan MainCamera -100 0", "scroll 1");
        Assert.Equal(held, cam.position);
        Assert.Equal(10f, Camera.main.orthographicSize);
    }

    [Fact] // J8
    public void TravelWalksTheShortestRouteInTheTimeTheAlertShows()
    {
        NewGame();
        Run("tap Tap_MEADOW");
        // The first tap on the meadow shows an OkAlert instead of a move prompt. Closing it and
        // setting tutorial flags 1 and 10 lets the next tap reach the move alert.
        Assert.Equal(GT(1, 196), TextOf("OkAlert/Child3"));
        Run("close OkAlert");
        Game.tutorial[1] = Game.tutorial[10] = true;
        Game.stateData.weather = WEATHER.SUNNY; // clear midday, held: the walk runs at full speed
        Game.stateData.ufoTime = 9999;
        GameTimer.instance.playTime = 12 * 60;
        Run("wait 1", "tap Tap_WATERFALL");
        // 1h15m is 75 minutes; the elapsed-time check below accepts 74 to 78.
        Assert.Equal(GT(5, 3) + "(<color=#ff9000>1h15m</color>)", TextOf("MoveSearchAlert/Child2"));
        long start = GameTimer.instance.playTime;
        Run("click MoveSearchAlert ClickMove");
        Assert.False(Find("Point_BEACH/View").activeSelf);
        // Walkers stand at a point's local position minus (0.02, 0.4). PlayerIdle uses the same
        // offset on arrival.
        Vector3 beach = Find("Point_BEACH").transform.localPosition - new Vector3(0.02f, 0.4f, 0);
        float nearest = 99;
        GameObject[] walkers = { Find("WalkRight"), Find("WalkLeft") };
        // The loop is capped at 600 steps of wait 0.02, so a walk that never leaves MAPMOVE ends
        // the loop instead of hanging.
        for (int i = 0; i < 600 && Game.stateData.gameState == GAMESTATE.MAPMOVE; i++)
        {
            Run("wait 0.02");
            foreach (GameObject w in walkers.Where(w => w.activeSelf))
                nearest = Math.Min(nearest, Vector3.Distance(w.transform.localPosition, beach));
        }
        // Passing within 0.01 of the beach shows the route runs through the beach. The beach view
        // is hidden during the walk and shown again afterwards.
        Assert.True(nearest < 0.01f);
        Assert.Equal(DETAILMAP.WATERFALL, Game.stateData.playerLocal);
        Assert.InRange(GameTimer.instance.playTime - start, 74, 78);
        Assert.True(Find("PlayerIdle").activeSelf && Find("Point_BEACH/View").activeSelf);
        Assert.Equal(Find("Point_WATERFALL").transform.localPosition - new Vector3(0.02f, 0.4f, 0), Find("PlayerIdle").transform.localPosition);
    }

    [Fact] // issue 5, slip 1: Floyd-Warshall with k outermost
    public void RoutesAreShortestAndTheSameBothWays()
    {
        NewGame();
        var move = Get<MoveProcess>("WorldMap");
        // Sets the start location and calls MoveMap, then returns the distance and the path. The
        // path excludes the start and includes the destination, as in "40: 3" from 1.
        string Route(int from, int to)
        {
            Game.stateData.playerLocal = (DETAILMAP)from;
            move.MoveMap((DETAILMAP)to);
            return move.moveDistance + ": " + string.Join(" ", move.pathList);
        }
        Assert.Equal("175: 23 25 18", Route(22, 18));
        // 175 minutes is shown as 2h55m.
        Assert.Equal(GT(5, 17) + "(<color=#ff9000>2h55m</color>)", TextOf("MoveSearchAlert/Child2"));
        Assert.Equal("175: 25 23 22", Route(18, 22));
        Assert.Equal("125: 2 4 7 29", Route(1, 29));
        Assert.Equal("40: 3", Route(1, 3));
        // Across every pair from 1 to 29 only the distances are compared. Full reversed paths are
        // checked just for the 22 and 18 pair above.
        for (int a = 1; a <= 29; a++)
            for (int b = a + 1; b <= 29; b++)
                Assert.Equal(Route(a, b).Split(':')[0], Route(b, a).Split(':')[0]);
    }

    [Fact]
    public void TheClockDrainsByItsIntervalsAndCountsDownOnlyTimedBuffs()
    {
        NewGame();
        Game.RemoveBuff(ABILITY.DEBUFFCHILL);
        Game.gameBuff.Add(new GameBuff(ABILITY.BUFFSOHOT, 2880));
        Game.gameBuff.Add(new GameBuff(ABILITY.DEBUFFBLEEDING, 130));
        Game.gameBuff.Add(new GameBuff(ABILITY.DEBUFFPOISONING, 200));
        Game.stateData.gameState = GAMESTATE.DETAILEMAP;
        Game.stateData.playerLocal = DETAILMAP.MEADOW;
        // Wait counts two minutes per unit here, as in the first test: 250 gives 500 minutes.
        Run("wait 250"); // 500 min away from camp
        // Drops fall at minutes 32 to 497 in steps of 31, which is 16 drops, so 100 - 16 = 84.
        Assert.Equal(84, Game.playData.hunger);  // -1 per 31 min from minute 1: 32, 63, ..., 497
        // Drops at 121, 242, 363 and 484 give 3 + 1 + 1 + 1 = 6, so 100 - 6 = 94.
        Assert.Equal(94, Game.playData.stamina); // -1 per 121 min, the first -3 while bleeding
        // Poisoning drops at 91 and 182 fall within its 200 minutes, so life ends at 98.
        Assert.Equal(98, Game.playData.life);    // poisoning: -1 per 91 min for its 200
        Assert.False(Has(ABILITY.DEBUFFBLEEDING) || Has(ABILITY.DEBUFFPOISONING));
        Assert.True(Has(ABILITY.DEBUFFMUSCLEPAIN));
        Game.stateData.playerLocal = DETAILMAP.BASECAMP;
        Game.playData.hunger = 0;
        Game.playData.stamina = 1;
        Run("wait 80"); // hungry: stamina -1 after 91 min, then life -1 per 61 min at stamina 0
        Assert.Equal(new[] { 0, 0, 97 }, new[] { Game.playData.hunger, Game.playData.stamina, Game.playData.life });
        Assert.False(Has(ABILITY.DEBUFFMUSCLEPAIN));
        // The remaining time equals 2880 minus playTime, so timed buffs count down exactly with
        // the clock.
        Assert.Equal(2880 - GameTimer.instance.playTime, Game.gameBuff.Single(b => b.buff == ABILITY.BUFFSOHOT).buffTime);
    }

    [Fact]
    public void StatusThresholdsAddAndRemoveTheirDebuffs()
    {
        NewGame();
        GameTimer.instance.isPush = true;
        var ui = Get<GameUiManager>("GameUI");
        // Famine comes first; hunger is added on the further drop, and adding 21 back clears both.
        ui.MinusHunger(80);
        Assert.True(Has(ABILITY.DEBUFFFAMINE) && !Has(ABILITY.DEBUFFHUNGER));
        ui.MinusHunger(30);
        Assert.True(Has(ABILITY.DEBUFFFAMINE) && Has(ABILITY.DEBUFFHUNGER));
        ui.AddHunger(21);
        Assert.False(Has(ABILITY.DEBUFFFAMINE) || Has(ABILITY.DEBUFFHUNGER));
        // The stamina maximum follows mental: 80 at 500 and 50 at 1000. Dropping just below 1000
        // restores 80 but leaves current stamina at 50.
        Game.playData.mental = 500;
        ui.SetMental();
        Assert.True(Has(ABILITY.DEBUFFVIRUS1) && Has(ABILITY.DEBUFFWEAK) && !Has(ABILITY.DEBUFFVIRUS2));
        Assert.Equal("80/80", TextOf("TopLeft/Stamina/Child2"));
        Game.playData.mental = 1000;
        ui.SetMental();
        Assert.True(Has(ABILITY.DEBUFFVIRUS2) && Has(ABILITY.DEBUFFAPRAXIC));
        Assert.Equal("50/50", TextOf("TopLeft/Stamina/Child2"));
        ui.MinusMental(1);
        Assert.True(Has(ABILITY.DEBUFFWEAK) && !Has(ABILITY.DEBUFFAPRAXIC) && !Has(ABILITY.DEBUFFVIRUS2));
        Assert.Equal("50/80", TextOf("TopLeft/Stamina/Child2"));
        ui.MinusMental(600);
        Assert.False(Has(ABILITY.DEBUFFWEAK) || Has(ABILITY.DEBUFFVIRUS1));
        Assert.Equal("50/100", TextOf("TopLeft/Stamina/Child2"));
        // The second drop also adds coma and costs life, down to 95.
        ui.MinusStamina(30);
        Assert.True(Has(ABILITY.DEBUFFDISCHARGE) && !Has(ABILITY.DEBUFFCOMA));
        ui.MinusStamina(25);
        Assert.True(Has(ABILITY.DEBUFFDISCHARGE) && Has(ABILITY.DEBUFFCOMA));
        Assert.Equal(95, Game.playData.life);
        ui.AddStamina(21);
        Assert.False(Has(ABILITY.DEBUFFDISCHARGE) || Has(ABILITY.DEBUFFCOMA));
    }

    [Fact] // issue 3
    public void TheDataTablesLoadGroupedAsWritten()
    {
        NewGame();
        // Appends "/fixItemIndex" only when that index is zero or more.
        Func<SearchProcess.DropTable, string> drop = d => d.itemIndex + "@" + d.dropPercent + (d.fixItemIndex < 0 ? "" : "/" + d.fixItemIndex);
        var meadow = Get<SearchProcess>("MEADOW");
        Assert.Equal("1@20 2@15 3@15 4@10 13@10 25@10 24@5 213@5 1000@5", Rows(meadow.dropList, drop));
        Assert.Equal("0@20", Rows(meadow.monsterList, m => m.monsterNum + "@" + m.monsterPercent));
        Assert.Equal("10 60 120 3 0 1", string.Join(" ", meadow.searchInterval, meadow.monsterInterval, meadow.trapInterval, meadow.trapCount, meadow.trapState1, meadow.trapState2));
        Assert.EndsWith("47@5 166@5/20", Rows(Get<SearchProcess>("WRECK").dropList, drop));
        Func<MaterialItem, string> mat = m => m.itemIndex + "x" + m.itemCount;
        // Single throws unless exactly one row matches, so the lookup also checks the row is
        // unique.
        Assert.Equal("1x5 4x5", Rows(Game.upgradeLevel.Single(u => u.popupIndex == POPUP.BAD && u.upgradeLevel == 1).itemList, mat));
        Assert.Equal("10x5 1x20", Rows(Game.upgradeLevel.Single(u => u.popupIndex == POPUP.STORAGE && u.upgradeLevel == 3).itemList, mat));
        MakeItem soup = Game.makeItem.Single(m => m.makeItem == 30), beacon = Game.makeItem.Single(m => m.makeItem == 166);
        Assert.Equal("OVEN 1 26x1 1x1", soup.popupIndex + " " + soup.openLevel + " " + Rows(soup.itemList, mat));
        Assert.Equal("WORKTABLE 2 10x5 11x3 12x1", beacon.popupIndex + " " + beacon.openLevel + " " + Rows(beacon.itemList, mat));
        Func<Monster.DropTable, string> loot = d => d.itemNum + "@" + d.dropPercent;
        Assert.Equal("26@99 6@50 7@30", Rows(Database.instance.monsters[0].dropTable, loot));
        Assert.Equal("26@70 7@60 213@30", Rows(Database.instance.monsters[2].dropTable, loot));
        // Each lookup must give non-blank text, covering several localization tables and the item,
        // monster and hint data.
        Assert.All(new[] { GT(0, 12), GT(1, 205), GT(5, 28), GT(7, 28), Database.instance.items[213].itemName,
            Database.instance.items[213].discription, Database.instance.monsters[2].monsterName, XmlManager.instance.GetLocalizingTextHint(20) },
            t => Assert.False(string.IsNullOrWhiteSpace(t)));
    }
}
