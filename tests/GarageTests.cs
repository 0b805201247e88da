using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The garage's screens, run as a player taps them.</summary>
public class GarageTests
{
    /// <summary>
    /// Paths of the car-select panel and the upgrade button; most widget paths below are built from
    /// them.
    /// </summary>
    const string R = "PanelUI/Button_right", U = "PanelUI/Sprite_shuxing/Button_gaizhuang";

    static Vector3 Pos(string path) { return Play.Obj(path).transform.localPosition; }
    static Vector3 Scale(string path) { return Play.Obj(path).transform.localScale; }
    /// <summary>
    /// A progress bar's fill is its x scale. The asserts compare it with a stat over its maximum,
    /// such as nMaxjiasu / 700.
    /// </summary>
    static float Bar(string path) { return Scale(path).x; }

    /// <summary>
    /// Calls Load on the GameDataManager of the car-select panel and returns its gameData, so
    /// unlock flags are checked as read back from the save.
    /// </summary>
    static GameData Saved()
    {
        GameDataManager data = Play.Get<GameDataManager>(R);
        data.Load();
        return data.gameData;
    }

    [Fact]
    public void MainMenuShowsTheSaveFollowsPlayerAndTicksEvery20Seconds()
    {
        Play.NewRun("Garage", p => { p.SetItemNum(1, 2); p.SetHB(); p.isBuy = "0"; p.guankaLibao = true; p.Iskey = "true"; p.meizi2 = true; });
        Player player = Player.GetInstance();
        Assert.Equal("20000", Play.Text("PanelUI/_goldNumber"));
        Assert.Equal("2", Play.Text("PanelUI/_daodan"));
        Assert.Equal("0", Play.Text("PanelUI/_danqi"));
        Assert.Equal("1", Play.Text("PanelUI/Hb_number"));
        Assert.Equal(4, player.player_name.Length);
        Assert.Equal(player.player_name, Play.Text("PanelUI/playername"));
        // Restart gives a new Player on the same save, so an equal name shows the generated name
        // was saved.
        Assert.Equal(player.player_name, Play.Restart().player_name);
        Assert.Equal("lingquanniuAYX", Play.Get<UIButton>("PanelUI/button").normalSprite);
        Assert.Equal("lingquanniuAYX", Play.Get<UIButton>("PanelUI/gold1").normalSprite);
        Assert.Equal(Vector3.zero, Pos("PanelUI/DaoJu"));
        Assert.Equal(Vector3.one, Scale("PanelUI/Number"));
        Assert.True(Play.Obj("PanelUI/Gobject").activeSelf);

        // Restart replaced the singleton, so the current Player is fetched again before it is
        // changed.
        player = Player.GetInstance();
        player.SetRongYu(1);
        player.UseGold(500);
        // No frame runs between the Player calls and these reads, so the labels follow the changes
        // at once.
        Assert.Equal("5", Play.Text("PanelUI/rongyu"));
        Assert.Equal("19500", Play.Text("PanelUI/_goldNumber"));

        Assert.Equal("", Play.Text("PanelUI/player_name"));
        // The name label is empty until the 20-second tick fills it with four characters and the
        // gold label with one of four amounts.
        Host.Run(20.1f);
        Assert.Equal(4, Play.Text("PanelUI/player_name").Length);
        Assert.Contains(Play.Text("PanelUI/gold_label"), new[] { "30", "50", "100", "200" });
        Host.Run(10f);
        // Across later ticks, pos x lies in a band at 30.1 s, sits at -800 at 36.1 s, and is back
        // in the band at 50.1 s.
        Assert.InRange(Pos("PanelUI/pos").x, -790f, 240f);
        Host.Run(6f);
        Assert.Equal(-800f, Pos("PanelUI/pos").x);
        Host.Run(14f);
        Assert.InRange(Pos("PanelUI/pos").x, -790f, 240f);
    }

    [Fact]
    public void MainMenuOtherSwitchesAndASavedName()
    {
        Play.NewRun("Garage", p =>
        {
            // These switches and the saved name are set before the scene is built. The screen
            // shows "Ace" instead of a generated name, the other sprites, and DaoJu moved up to y
            // 10000.
            AndroidActivity.Settings["TouShu_Ctl"] = "0";
            p.SavePlayerName("Ace");
            p.isBuy = "2";
            p.guankaLibao = true;
        });
        Assert.Equal("Ace", Play.Text("PanelUI/playername"));
        Assert.Equal("lijiqianggou", Play.Get<UIButton>("PanelUI/gold1").normalSprite);
        Assert.Equal("kaishi_goumai", Play.Get<UIButton>("PanelUI/button").normalSprite);
        Assert.Equal(new Vector3(0f, 10000f, 0f), Pos("PanelUI/DaoJu"));
        Assert.Equal(Vector3.zero, Scale("PanelUI/Number"));
        Assert.False(Play.Obj("PanelUI/Gobject").activeSelf);
    }

    [Fact]
    public void CarSelectStepsRoundTheCarsAndTweensTheBars()
    {
        Play.NewRun();
        Player player = Player.GetInstance();
        Host.Run(0.3f);
        GenghuanCar select = Play.Get<GenghuanCar>(R);
        StringWriter printed = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(printed);
        // OnYouButton prints the chosen car id, so Console.Out is captured around it and restored
        // in finally.
        try { select.OnYouButton(); } finally { Console.SetOut(console); }
        Host.Frame();
        // One frame in, the speed bar is between its old and new values; after 0.3 s more it
        // equals the new car's stat over its maximum.
        Assert.InRange(Bar(R + "/_tiao1"), 0.51f, 0.74f);
        Host.Run(0.3f);
        Assert.Contains("当前车辆ID =1006", printed.ToString());
        Assert.Equal(1006, player.Id);
        Assert.Equal("logo_falali", Play.Sprite(R + "/_biaoti"));
        Assert.Equal("300000", Play.Text(R + "/_gold"));
        Assert.Equal(Vector3.one, Scale(R + "/_suo"));
        Assert.Equal(Vector3.zero, Scale(R + "/_XuanzeGuanka"));
        Assert.Equal(new Vector3(0.5f, 0.224f, 1.05f), Pos(R + "/Car_6"));
        Assert.Equal(new Vector3(0f, 200f, 0f), Pos(R + "/Car_1"));
        // Each bar has its own scale: acceleration over 0.4, top speed over 700, nitro time over
        // 15, and one minus the missile time.
        Assert.Equal(player._Car6.nJiasu / 0.4f, Bar(R + "/_tiao1"), 3);
        Assert.Equal(player._Car6.nMaxjiasu / 700f, Bar(R + "/_tiao2"), 3);
        Assert.Equal(player._Car6.nDanQiTime / 15f, Bar(R + "/_tiao3"), 3);
        Assert.Equal(1f - player._Car6.nDaoDanTime, Bar(R + "/_tiao4"), 3);

        // From 1006 the other button steps back to 1001: the unlocked car has its lock hidden, and
        // Car_6 moves aside to y 200.
        select.OnZhuoButton();
        Host.Frame();
        Assert.InRange(Bar(R + "/_tiao1"), 0.51f, 0.74f);
        Host.Run(0.3f);
        Assert.Equal(1001, player.Id);
        Assert.Equal("logo_TT", Play.Sprite(R + "/_biaoti"));
        Assert.Equal(Vector3.zero, Scale(R + "/_suo"));
        Assert.Equal(player._Car1.nJiasu / 0.4f, Bar(R + "/_tiao1"), 3);
        Assert.Equal(new Vector3(0f, 200f, 0f), Pos(R + "/Car_6"));
        Assert.Equal(new Vector3(0.28f, 0.27f, 1.05f), Pos(R + "/Car_1"));
    }

    [Fact]
    public void BuyingACarWithGoldChargesItsPriceOrOffersGold()
    {
        Play.NewRun("Garage", p => { p._gold = 100000; p.SetPlayerCarId(1002); });
        Player player = Player.GetInstance();
        OnBuyOneCars buy = Play.Get<OnBuyOneCars>("PanelUI/OnBuyOneCars");
        Func<Vector3[]> widgets = () => new[] { "_suo", "sprite_jinbigoumai", "_GoumaiCar", "_XuanzeGuanka", "_Gaizhuang_yes" }.Select(w => Scale(R + "/" + w)).ToArray();
        // With 100000 gold, buying car 1002 costs 60000 and leaves 40000. The lock and buy widgets
        // hide, the select and modify widgets show, and no order is placed.
        buy.OnBuyOneCar();
        Assert.Equal(40000, player._gold);
        Assert.Equal("40000", Play.Text("PanelUI/_goldNumber"));
        Assert.Equal(new[] { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.one, Vector3.one }, widgets());
        Assert.True(Saved().Carlock_two);
        Assert.Empty(AndroidActivity.Orders);

        // The next car's purchase places order "007" and logs the same event instead. Gold is
        // untouched, the widgets stay in the locked layout, and no unlock is saved.
        Play.Get<GenghuanCar>(R).OnZhuoButton();
        buy.OnBuyOneCar();
        Assert.Equal(new[] { "007" }, AndroidActivity.Orders);
        Assert.Contains("007", Umeng.Analytics.Events);
        Assert.Equal(40000, player._gold);
        Assert.Equal(new[] { Vector3.one, Vector3.one, Vector3.one, Vector3.zero, Vector3.zero }, widgets());
        Assert.False(Saved().Carlock_three);

        // Closing the offer moves the panel off to y 10000 and sets timeScale back to 1 even
        // though it was 0.
        Time.timeScale = 0f;
        buy.OnCloseOneCar();
        Assert.Equal(new Vector3(0f, 10000f, 0f), Pos("PanelUI/OnBuyOneCars/pOneCar"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ShortOfGoldWithoutThePublisherGiftShowsATip()
    {
        Play.NewRun("Garage", p => p.SetPlayerCarId(1002));
        AndroidActivity.Settings["PublishMentGame"] = "0";
        Play.Get<OnBuyOneCars>("PanelUI/OnBuyOneCars").OnBuyOneCar();
        // With PublishMentGame set to "0", lacking gold shows a tip instead of placing an order.
        Assert.Equal("金币不足，请前往商店购买", Play.Text("UIManager/Tip/Label"));
        Play.Get<UIButton>("UIManager/Tip/Button_Confirm").OnClick();
        Host.Frame();
        // One frame after Confirm the tip object is gone, so looking it up throws.
        Assert.Throws<ArgumentException>(() => Play.Obj("UIManager/Tip"));

        // With 999 gold the nitro upgrade shows another tip, places no order and spends nothing.
        Player.GetInstance()._gold = 999;
        Play.Get<Danqi>("PanelUI/Danqi").OnDanqi();
        Assert.Equal("请前往商店购买", Play.Text("UIManager/Tip/Label"));
        Assert.Empty(AndroidActivity.Orders);
        Assert.Equal(999, Player.GetInstance()._gold);
    }

    [Fact]
    public void UnlockingACarOrdersItWhenChargedElseUnlocksAtOnce()
    {
        Play.NewRun("Garage", p => p.SetPlayerCarId(1003));
        BuyCar buy = Play.Get<BuyCar>("PanelUI/BuyCar");
        buy.OnBuyOneCar();
        // A charged unlock only places an order. The lock flag stays false and the lock widget
        // stays shown.
        Assert.Equal(new[] { "6 1 False 1200" }, AndroidActivity.Orders);
        Assert.False(Saved().Carlock_three);
        Assert.Equal(Vector3.one, Scale(R + "/_suo"));

        // With IsCharge off, no second order is made and car 1003 is unlocked, saved and shown as
        // selectable at once.
        Player.GetInstance().IsCharge = false;
        buy.OnBuyOneCar();
        Assert.Single(AndroidActivity.Orders);
        Assert.True(Saved().Carlock_three);
        Assert.Equal(Vector3.zero, Scale(R + "/_suo"));
        Assert.Equal(Vector3.one, Scale(R + "/_XuanzeGuanka"));
        Assert.Equal(Vector3.zero, Scale(R + "/_GoumaiCar"));
        Assert.Equal(new Vector3(0f, 10000f, 0f), Pos("PanelUI/BuyCar/_OneCar"));
    }

    [Fact]
    public void CarUpgradeOffersItsGiftAndRaisesAllFourStats()
    {
        Play.NewRun();
        Host.Run(0.3f);
        CarUpgrade upgrade = Play.Get<CarUpgrade>(U);
        // OnCarUpgrade places order "010" and logs the same event. The upgrade itself comes from
        // Upgrade below.
        upgrade.OnCarUpgrade();
        Assert.Equal(new[] { "010" }, AndroidActivity.Orders);
        Assert.Contains("010", Umeng.Analytics.Events);

        // Upgrade raises all four stats to level 2 without spending gold: 20000 stays. Each next
        // level is priced at 1000.
        upgrade.Upgrade();
        Host.Run(0.3f);
        foreach (string label in new[] { "LV_1", "LV_2", "LV_3", "LV_4" }) Assert.Equal("2", Play.Text(U + "/" + label));
        foreach (string label in new[] { "jiasu_gold", "Maxjiasu_gold", "danqi_gold", "daodan_gold" }) Assert.Equal("1000", Play.Text(U + "/" + label));
        Assert.Equal(new[] { "2.38", "303", "3.1", "51" }, new[] { 1, 2, 3, 4 }.Select(i => Play.Text(U + "/Label_Now_" + i)));
        Assert.Equal(new[] { "2.35", "306", "3.2", "52" }, new[] { 1, 2, 3, 4 }.Select(i => Play.Text(U + "/Label_New_" + i)));
        Assert.Equal(0.505f, Bar(U + "/_tiao1"), 3);
        Assert.Equal(303f / 700f, Bar(U + "/_tiao6"), 3);
        Assert.Equal(3.1f / 15f, Bar(U + "/_tiao3"), 3);
        Assert.Equal(0.51f, Bar(U + "/_tiao8"), 3);
        Assert.Equal(20000, Player.GetInstance()._gold);
    }

    [Fact]
    public void NitroUpgradeCostsLevelTimesTheCarsStepOrOffersGold()
    {
        Play.NewRun();
        Host.Run(0.3f);
        Player player = Player.GetInstance();
        Danqi nitro = Play.Get<Danqi>("PanelUI/Danqi");
        // Two nitro upgrades on car 1001 cost level times 500: 1 × 500 + 2 × 500 = 1500, leaving
        // 18500. The next level shows 3 × 500 = 1500.
        nitro.OnDanqi();
        nitro.OnDanqi();
        Host.Run(0.3f);
        Assert.Equal(18500, player._gold);
        Assert.Equal("18500", Play.Text("PanelUI/_goldNumber"));
        Assert.Equal("3", Play.Text("PanelUI/Danqi/LV_3"));
        Assert.Equal("1500", Play.Text("PanelUI/Danqi/danqi_gold"));
        Assert.Equal("3.2", Play.Text("PanelUI/Danqi/Label_Now_3"));
        Assert.Equal("3.3", Play.Text("PanelUI/Danqi/Label_New_3"));
        Assert.Equal(3.2f / 15f, Bar("PanelUI/Danqi/_tiao3"), 3);
        Assert.Equal(3.2f / 15f, Bar("PanelUI/Danqi/_tiao7"), 3);
        Assert.Empty(AndroidActivity.Orders);

        // For car 1006, 2999 gold is short of the price, so order "007" is placed and the gold and
        // level stay as they were.
        player.SetPlayerCarId(1006);
        player._gold = 2999;
        nitro.OnDanqi();
        Assert.Equal(new[] { "007" }, AndroidActivity.Orders);
        Assert.Equal(2999, player._gold);
        Assert.Equal(1, player._Car6.nItemLevel_danqi);
    }

    [Fact]
    public void ChargedPacksAreOrderedASecondLaterWhenRetarded()
    {
        Play.NewRun();
        Player player = Player.GetInstance();
        BuyLiBao packs = Play.Get<BuyLiBao>("PanelUI/BuyLiBao");
        // Charged packs only place orders, "002" then "001". No missiles are granted and car 1004
        // stays locked.
        packs.OnBuyJishuLiBao();
        packs.OnBuyXinshouLiBao();
        Assert.Equal(new[] { "002", "001" }, AndroidActivity.Orders);
        Assert.Equal(0, player._Missile);
        Assert.False(Saved().Carlock_four);

        // With isretard set to "true", the same orders are made after a delay: none by 0.9 s and
        // both by 1.1 s.
        player.isretard = "true";
        packs.OnBuyJishuLiBao();
        packs.OnBuyXinshouLiBao();
        Host.Run(0.9f);
        Assert.Equal(2, AndroidActivity.Orders.Count);
        Host.Run(0.2f);
        Assert.Equal(new[] { "002", "001", "002", "001" }, AndroidActivity.Orders);
    }

    [Fact]
    public void FreePacksGiveItemsCar1004AndNewbieFlags()
    {
        Play.NewRun("Garage", p => { p.IsCharge = false; p.SetPlayerCarId(1004); });
        Player player = Player.GetInstance();
        BuyLiBao packs = Play.Get<BuyLiBao>("PanelUI/BuyLiBao");
        // Free, the skill pack grants items (12 shown on both counters) and unlocks car 1004. It
        // also hides the selected car's lock and moves the offer off to y 8000.
        packs.OnBuyJishuLiBao();
        Assert.Equal("12", Play.Text("PanelUI/BuyLiBao/_daodan"));
        Assert.Equal("12", Play.Text("PanelUI/_danqi"));
        Assert.True(Saved().Carlock_four);
        Assert.Equal(Vector3.zero, Scale(R + "/_suo"));
        Assert.Equal(Vector3.zero, Scale("PanelUI/BuyLiBao/_JiShuLibao"));
        Assert.Equal(new Vector3(0f, 8000f, 0f), Pos("PanelUI/BuyLiBao/_JiShuLiBao"));

        packs.OnBuyXinshouLiBao();
        Assert.Equal("13", Play.Text("PanelUI/BuyLiBao/_danqi"));
        Assert.Equal(1, player.number);
        Assert.Equal(1, player.libao);
        Assert.True(player._Newbie_buy);
        Assert.Equal(new Vector3(0f, 6000f, 0f), Pos("PanelUI/BuyLiBao/_XinShouLiBao"));
        // Buying the newbie pack again raises number from 1 to 3.
        packs.OnBuyXinshouLiBao();
        Assert.Equal(3, player.number);
        Assert.Empty(AndroidActivity.Orders);
    }
}
