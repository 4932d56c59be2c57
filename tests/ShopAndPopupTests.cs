/*
 * Checks what the status popups show: values, buff timers, and descriptions that toggle when a
 * buff is clicked. It also checks day, weather, season and time of day in the data popups, and the
 * three shops' purchase paths and refusals. Value reads a popup's scrolling description, and Head
 * builds the red, size-36 heading expected at its top. The gold shop adds to GlobalData.gold
 * through a purchase, while the item and etc shops spend it and put goods in the bag.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopAndPopupTests : GameTest
{
    static string Value(string popup) { return TextOf(popup + "/Scroll/Child0/Child0"); }
    static string Head(string text) { return "<size=36><color='#FF0000'> " + text + "</color></size>\n"; }

    [Fact]
    public void StatusPopupsShowValuesBuffsTimesAndDescriptions()
    {
        NewGame();
        Game.playData.mental = 42;
        Game.playData.stamina = 60;
        // Timers show whole hours and the remainder with an s: 125 gives 2h 5s and 2880 gives 48h
        // 0s. The mental popup lists two of the four buffs, so Buff2 is hidden.
        Game.gameBuff.Add(new GameBuff(ABILITY.DEBUFFNOAPPETITE, 125));
        Game.gameBuff.Add(new GameBuff(ABILITY.BUFFFRESH, 2880));
        Game.gameBuff.Add(new GameBuff(ABILITY.DEBUFFWEAK, 0));
        Game.gameBuff.Add(new GameBuff(ABILITY.BUFFSOHOT, 90));
        Run("open MentalPopup");
        Assert.Equal(Head("42") + "Rises over time. Rest to lower it.", Value("MentalPopup"));
        Assert.Equal(("2h 5s", "48h 0s"), (TextOf("MentalPopup/Buff0/Child0"), TextOf("MentalPopup/Buff1/Child0")));
        Assert.False(Find("MentalPopup/Buff2").activeSelf);
        // Clicking a buff swaps the value for its description and shows the marker. Clicking it
        // again brings the value back.
        Run("click MentalPopup ClickBuff 1");
        Assert.Equal("Fresh: max stamina 150.", Value("MentalPopup"));
        Assert.True(Find("MentalPopup/Marker").activeSelf);
        Run("click MentalPopup ClickBuff 1");
        Assert.StartsWith(Head("42"), Value("MentalPopup"));

        Run("close MentalPopup", "open StaminaPopup");
        // Weak caps stamina at 80, so stamina 60 reads 60/80. So-hot, at 90, shows as 1h 30s.
        Assert.StartsWith(Head("60/80"), Value("StaminaPopup"));
        Assert.Equal("1h 30s", TextOf("StaminaPopup/Buff1/Child0"));
        Run("click StaminaPopup ClickBuff 0");
        Assert.Equal("Weak: max stamina 80.", Value("StaminaPopup"));

        Game.playData.hunger = 35;
        Game.gameBuff.Add(new GameBuff(ABILITY.DEBUFFFOODPOISONING, 700));
        Run("close StaminaPopup", "open HungerPopup", "click HungerPopup ClickBuff 0");
        Assert.Equal("Food poisoning.", Value("HungerPopup"));
        Run("click HungerPopup ClickBuff 0");
        Assert.StartsWith(Head("35%"), Value("HungerPopup"));

        // Every buff from bleeding to exploration runs past one page. ClickRight swaps the visible
        // arrow child and shows the next buffs.
        for (ABILITY a = ABILITY.DEBUFFBLEEDING; a <= ABILITY.DEBUFFEXPLORATION; a++) Game.gameBuff.Add(new GameBuff(a, 300));
        Run("close HungerPopup", "open LifePopup");
        Assert.StartsWith(Head("100/100"), Value("LifePopup"));
        Assert.True(Find("LifePopup/Buff4").activeSelf && Find("LifePopup/Child12").activeSelf);
        Assert.False(Find("LifePopup/Child11").activeSelf);
        Run("click LifePopup ClickRight", "click LifePopup ClickBuff 4");
        Assert.Equal("Dull senses: slower finds.", Value("LifePopup"));
        Assert.True(Find("LifePopup/Child11").activeSelf);
        Assert.False(Find("LifePopup/Child12").activeSelf);
        Run("click LifePopup ClickLeft", "click LifePopup ClickBuff 0");
        Assert.Equal("Bleeding: use aloe.", Value("LifePopup"));
    }

    [Fact]
    public void DataPopupsShowDayWeatherSeasonAndTimeOfDay()
    {
        NewGame();
        Run("open TimeOfDay");
        Assert.Equal("Night", TextOf("TimeOfDay/Child3"));
        // The clock is set to 100 × 1440 + 12 × 60. The popups read that as 100 days survived,
        // autumn and day, where the start read night.
        GameTimer.instance.playTime = 100 * 1440 + 12 * 60;
        Run("close TimeOfDay", "wait 0.5");
        Game.stateData.weather = WEATHER.STORM;
        Run("open PopupManager/Day", "open WeatherPopup", "open Season", "open TimeOfDay");
        string[] day = TextOf("PopupManager/Day/Child3").Split('\n');
        Assert.Equal(("Journal", Head("Survived 100 days").TrimEnd('\n')), (TextOf("PopupManager/Day/Child2"), day[0]));
        // The journal's second line is one of the 24 localized texts from 88 to 111.
        Assert.Contains(day[1], Enumerable.Range(88, 24).Select(i => XmlManager.instance.GetLocalizingText(1, i)));
        Assert.Equal(("Weather", "Storm"), (TextOf("WeatherPopup/Child2"), TextOf("WeatherPopup/Child3")));
        Assert.Equal(("Season", "Autumn"), (TextOf("Season/Child2"), TextOf("Season/Child3")));
        Assert.Equal("Day", TextOf("TimeOfDay/Child3"));
    }

    [Fact]
    public void ShopsSellGoldThroughBillingAndGoodsForGold()
    {
        NewGame();
        Assert.Equal(3000, GlobalData.gold);
        // Gold pack 1 costs 11,000. The first purchase fails and keeps 3000 gold.
        Run("open GoldShop", "click AlertManager ShowBuyItem 1");
        Assert.Equal("11,000 Gold", TextOf("BuyItemAlert/Child3"));
        Run("click BuyItemAlert ClickBuy");
        Assert.Equal("Purchase failed.", TextOf("OkAlert/Child3"));
        Assert.Equal(3000, GlobalData.gold);
        // After ApproveNextPurchase the purchase succeeds: 3000 + 11000 gives 14000, shown with a
        // separator and saved to newsave.json.
        StandInStore.ApproveNextPurchase();
        Run("close OkAlert", "click AlertManager ShowBuyItem 1", "click BuyItemAlert ClickBuy");
        Assert.Equal(14000, GlobalData.gold);
        Assert.Equal("11000 Gold  purchased.", TextOf("OkAlert/Child3"));
        Assert.Equal("14,000", TextOf("GoldShop/Child7/Child0"));
        Assert.Contains("\"gold\":14000", File.ReadAllText(Path.Combine(saveDir, "newsave.json")));

        // Item pack 4 costs 3000 and fills the first six bag slots with items 206 to 211. Etc item
        // 7 costs 1500 and sets ufoTime to 10080, less one tick if a frame passed.
        Run("close GoldShop", "close OkAlert", "open ItemShop", "click ItemShop ClickBuy 4", "click BuyItemAlert ClickBuy");
        Assert.Equal(11000, GlobalData.gold);
        Assert.Equal(new[] { 206, 207, 208, 209, 210, 211 }, Bag.slotScripts.GetRange(0, 6).ConvertAll(s => s.itemIndex));
        Assert.Equal("11,000", TextOf("ItemShop/Child7/Child0"));
        Run("close ItemShop", "close OkAlert", "open EtcShop", "click EtcShop ClickBuy 7", "click BuyItemAlert ClickBuy");
        Assert.Equal(9500, GlobalData.gold);
        Assert.InRange(Game.stateData.ufoTime, 10079, 10080);
        GlobalData.gold = 999;
        // With 999 gold, item 9 opens the not-enough-gold alert instead of the buy alert.
        Run("close OkAlert", "click EtcShop ClickBuy 9");
        Assert.True(Find("NotGoldAlert").activeSelf);
        Assert.False(Find("BuyItemAlert").activeSelf);
        Assert.Equal("Not enough gold.\nBuy gold in the shop.", TextOf("NotGoldAlert/Child3"));
    }

    [Fact]
    public void GoldPurchasesNeedFreeSlotsAndEnoughGold()
    {
        NewGame();
        BuyItemAlert buy = Get<BuyItemAlert>("BuyItemAlert");
        // Seven single items leave too few free slots for the expert set. The refusal keeps the
        // gold and the items. With one removed, the set is bought and the 10000 gold is spent.
        for (int i = 0; i < 7; i++) Bag.AddItem(50, 1);
        GlobalData.gold = 10000;
        Get<ItemShopController>("ItemShop").ClickBuy(6);
        buy.ClickBuy();
        Assert.Equal("Your bag is full.", TextOf("OkAlert/Child3"));
        Assert.Equal((10000, 7), (GlobalData.gold, Bag.GetItemCount(50)));
        Bag.DelItem(50, 1);
        Get<ItemShopController>("ItemShop").ClickBuy(6);
        buy.ClickBuy();
        Assert.Equal(0, GlobalData.gold);
        Assert.Equal("Expert set purchased.", TextOf("OkAlert/Child3"));
        // Etc item 8 is refused for the full bag. Item 7 needs no slot and takes 3000 down to
        // 1500. Item 9, after a slot is freed, costs 1000 and adds one item 46.
        GlobalData.gold = 3000;
        Get<EtcShopController>("EtcShop").ClickBuy(8);
        buy.ClickBuy();
        Assert.Equal("Your bag is full.", TextOf("OkAlert/Child3"));
        Get<EtcShopController>("EtcShop").ClickBuy(7);
        buy.ClickBuy();
        Assert.Equal((1500, 10080), (GlobalData.gold, Game.stateData.ufoTime));
        Bag.DelItem(50, 1);
        Get<EtcShopController>("EtcShop").ClickBuy(9);
        buy.ClickBuy();
        Assert.Equal(500, GlobalData.gold);
        Assert.Equal(1, Bag.GetItemCount(46));
    }
}
