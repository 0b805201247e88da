/*
 * Checks Player's upgrade steps, gold spending, saving and change notification. Each test starts a
 * new run, and Play.Restart creates a new Player on the same save to show what was stored.
 */
using UnityEngine;
using Xunit;

/// <summary>Player's rules that the garage's screens rest on.</summary>
public class PlayerTests
{
    /// <summary>
    /// A listener that only counts its UpdateUI calls, to check how often SDUILogic notifies it.
    /// </summary>
    class Screen : ISDUILogic
    {
        public int calls;
        public void UpdateUI(Player player) { calls++; }
    }

    [Fact]
    public void UpgradeStepsAreThoseTheUpgradeScreenPreviews()
    {
        Play.NewRun();
        Player player = Player.GetInstance();
        CarAttribute car = player._Car1;
        float jiasu = car.nJiasu, danqi = car.nDanQiTime, daodan = car.nDaoDanTime;
        CarUpgrade screen = Play.Get<CarUpgrade>("PanelUI/Sprite_shuxing/Button_gaizhuang");
        // Top speed rises 3 per level for levels 1 to 10, 2 for levels 11 to 20 and 1 after that:
        // 30 + 20 + 2 = 52 over 22 upgrades.
        for (int level = 1; level <= 22; level++)
        {
            float speed = car.nMaxjiasu;
            string preview = level > 1 ? Play.Text("PanelUI/Sprite_shuxing/Button_gaizhuang/Label_New_2") : null;
            screen.Upgrade();
            Assert.Equal(level <= 10 ? 3f : level <= 20 ? 2f : 1f, car.nMaxjiasu - speed);
            // The preview the screen shows before an upgrade must equal the current value it shows
            // after.
            if (preview != null) Assert.Equal(preview, Play.Text("PanelUI/Sprite_shuxing/Button_gaizhuang/Label_Now_2"));
        }
        Assert.Equal(23, car.nItemLevel_Maxjiasu);
        Assert.Equal(jiasu + 22 * 0.002f, car.nJiasu, 4);
        Assert.Equal(danqi + 22 * 0.1f, car.nDanQiTime, 4);
        // The other three stats move linearly: +0.002 acceleration, +0.1 nitro time and -0.01
        // missile time per level.
        Assert.Equal(daodan - 22 * 0.01f, car.nDaoDanTime, 4);

        // A hundred upgrades clamp car 1006 at the bar maxima the garage divides by: 0.4, 0
        // missile time, 700 and 15.
        for (int i = 0; i < 100; i++) player.Upgrade(1006);
        Assert.Equal(0.4f, player._Car6.nJiasu, 4);
        Assert.Equal(0f, player._Car6.nDaoDanTime, 4);
        Assert.InRange(player._Car6.nMaxjiasu, 0f, 700f);
        Assert.InRange(player._Car6.nDanQiTime, 0f, 15f);
    }

    [Fact]
    public void GoldIsRefusedWhenShortAndNothingIsSpent()
    {
        Play.NewRun();
        Player player = Player.GetInstance();
        // Asking for more than the balance returns false and spends nothing, even after a restart;
        // spending exactly all of it is allowed and saves 0.
        Assert.False(player.UseGold(20001));
        Assert.Equal(20000, player._gold);
        player = Play.Restart();
        Assert.Equal(20000, player._gold);
        Assert.True(player.UseGold(20000));
        Assert.Equal(0, Play.Restart()._gold);
    }

    [Fact]
    public void UnlocksAndTheCarIdAreTheSavedGameData()
    {
        Play.NewRun();
        Player player = Player.GetInstance();
        GameDataManager data = Play.Get<GameDataManager>("PanelUI/Button_right");
        player.SetCarBool(1005);
        player.SetPlayerCarId(1005);
        data.Load();
        Assert.True(data.gameData.Carlock_five);
        Assert.False(data.gameData.Carlock_two || data.gameData.Carlock_three || data.gameData.Carlock_four || data.gameData.Carlock_six);
        Assert.Equal(1005, data.gameData._id);

        // The car id a restarted Player uses comes from the saved GameData, and ReturnCarData
        // returns that car's own attribute object.
        data.gameData._id = 1002;
        data.Save();
        player = Play.Restart();
        Assert.Equal(1002, player.Id);
        Assert.Same(player._Car2, player.ReturnCarData());
    }

    [Fact]
    public void SavedValuesSurviveANewPlayer()
    {
        Play.NewRun();
        Player player = Player.GetInstance();
        player.SetItemNum(1, 2);
        player.AddProp(2, 3);
        player.UseMissileNum();
        player.SetHB();
        player.SavePlayerName("Ace");
        player.SetRongYu(2);
        player.Car_level(1003, 4);
        player.Set_NovicePackage();
        player.SetNumber(3);
        player.SetXinShouJiaoCheng();
        player.Set_GuanKa_7();

        // Every setter above is read back from a new Player. For example, 2 missiles minus one
        // used leaves 1, and AddProp(2, 3) gives 3 nitro.
        Player next = Play.Restart();
        Assert.NotSame(player, next);
        Assert.Equal(1, next._Missile);
        Assert.Equal(3, next._Nitrogen);
        Assert.Equal(1, next.hb_numer);
        Assert.Equal("Ace", next.player_name);
        Assert.Equal(4, next.rongyu_number);
        Assert.Equal(2, next._Car3.nItemLevel_daodan);
        Assert.Equal(player._Car3.nDaoDanTime, next._Car3.nDaoDanTime);
        Assert.True(next._Newbie_buy);
        Assert.Equal(3, next.number);
        Assert.True(next._found);
        Assert.Equal(1, next.guanka_7);
    }

    [Fact]
    public void AScreenRegisteredTwiceIsToldOnceUntilUnregistered()
    {
        Play.NewRun();
        Player player = Player.GetInstance();
        Screen screen = new Screen();
        // Registering the same screen twice still gives one UpdateUI per change, and after
        // unregistering it gets none.
        SDUILogic.Instance.RegisterNotify(screen);
        SDUILogic.Instance.RegisterNotify(screen);
        player.SetHB();
        Assert.Equal(1, screen.calls);
        SDUILogic.Instance.UnregisterNotify(screen);
        player.SetHB();
        Assert.Equal(1, screen.calls);
    }
}
