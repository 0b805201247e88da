/*
 * Runs the race scenes through their HUD, missile button, pickups, result screens and tutorial
 * points. A test either calls a component directly or moves PlayerCar and runs a frame so triggers
 * fire. It then checks labels, Player values, and the platform calls and orders recorded by
 * AndroidActivity. Me reads the Player singleton on each use, so it follows the Player of the
 * current run. Has turns the ArgumentException that Play.Obj throws for a missing path into false,
 * for objects that pickups or closed dialogs remove.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The race scenes: HUD, missile button, pickups, result and the tutorial of "1000".</summary>
public class RaceTests
{
    static RaceUI Hud { get { return Play.Get<RaceUI>("HUD"); } }

    static Player Me { get { return Player.GetInstance(); } }

    static string Labels(params string[] labels) { return string.Join(" ", labels.Select(l => Play.Text("HUD/" + l))); }

    /// <summary>
    /// Places the car in world space, then runs one frame so trigger zones at that spot react.
    /// </summary>
    static void MoveCar(float z)
    {
        Play.Obj("PlayerCar").transform.position = new Vector3(0f, 0f, z);
        Host.Frame();
    }

    static void Launch() { Play.Get<SocketUI>("HUD/Button_Socket").LaunchSocket(); }

    static bool Has(string path)
    {
        try { return Play.Obj(path) != null; } catch (ArgumentException) { return false; }
    }

    [Fact]
    public void HudFollowsTheCarAndTheRace()
    {
        Play.NewRun("1001_1");
        // The race must be marked started for the time labels to fill. A single 62.5-second frame
        // shows as 1 minute, 2 seconds, 500 milliseconds.
        Play.Get<Car>("PlayerCar")._currentSpeed = 30f;
        Play.Get<TrackManager>("TrackManager")._IsStarted = true;
        Play.Get<RaceCount>("TrackManager")._curDriftDist = 12.7f;
        Input.mouseButtons[0] = true;
        Input.mouseX = 2f;
        Host.Frame(62.5f);
        Assert.Equal(2f, Play.Get<CarWheel>("PlayerCar/WheelFL")._currentWheelAngle);
        Assert.Equal(0.5f, Play.Get<UISprite>("HUD/_speedProgress").fillAmount);
        // A speed of 30 shows as 150, with the speed bar half full.
        Assert.Equal("150", Play.Text("HUD/_uiSpeed"));
        Assert.Equal("1 2 500", Labels("_minuteLabel_runTime", "_secondLabel_runTime", "_millisecondLabel_runTime"));
        Assert.True(Play.Obj("HUD/_driftSprite").activeSelf);
        // A drift distance of 12.7 is shown as 12.
        Assert.Equal("12", Play.Text("HUD/_driftDistance"));
        Me.SetItemNum(1, 3);
        Assert.Equal("3", Play.Text("HUD/Button_Socket/Label_Num"));
        Assert.Equal("0", Play.Text("HUD/Button_No2/Label_Num"));
    }

    [Fact]
    public void SteeringTimeAndDriftFollowTheirRules()
    {
        Play.NewRun("1001_1");
        CarWheel fl = Play.Get<CarWheel>("PlayerCar/WheelFL"), fr = Play.Get<CarWheel>("PlayerCar/WheelFR");
        Car car = Play.Get<Car>("PlayerCar");
        Func<(float, float, float)> steer = () => (fl._currentWheelAngle, fr._currentWheelAngle, car._driftValue);
        RaceCount count = Play.Get<RaceCount>("TrackManager");
        Input.mouseButtons[0] = true;
        // Mouse moves of 2 then 3 add up to 5 on both front wheels and the drift value.
        Input.mouseX = 2f;
        count._curDriftDist = 5f;
        Host.Frame();
        Input.mouseX = 3f;
        Host.Frame();
        Assert.Equal((5f, 5f, 5f), steer());
        Assert.True(Play.Obj("HUD/_driftSprite").activeSelf);
        Input.mouseButtons[0] = false;
        // Releasing the button returns the steering to 0, and a drift distance of 0.1 hides the
        // drift sprite.
        count._curDriftDist = 0.1f;
        Host.Frame();
        Assert.Equal((0f, 0f, 0f), steer());
        Assert.False(Play.Obj("HUD/_driftSprite").activeSelf);
        // The race is not started here, so the time label stays empty.
        Assert.Equal("", Play.Text("HUD/_secondLabel_runTime"));
        // On Android, steering comes from the tilt instead; -0.5 gives -20 after two frames.
        Application.platform = RuntimePlatform.Android;
        Input.acceleration = new Vector3(-0.5f, 0f, 0f);
        Host.Frame();
        Host.Frame();
        Assert.Equal((-20f, -20f, -20f), steer());
    }

    [Fact]
    public void HintCountdownGoldAndPlace()
    {
        Play.NewRun("1001_1");
        Hud.OnHint("Go", 40, 3f);
        UILabel hint = Play.Get<UILabel>("HUD/_uiHint");
        TweenAlpha fade = Play.Get<TweenAlpha>("HUD/_uiHint");
        // One OnHint call sets the hint's text, font size and fade duration, and starts the fade.
        Assert.Equal(("Go", 40, 3f, true), (hint.text, hint.fontSize, fade.duration, fade.enabled));
        UISprite number = Play.Get<UISprite>("HUD/_startNumber");
        Assert.Equal("", number.spriteName);
        Hud.CountDown(2);
        // Each count shows its Lsgo sprite. After the last one the number is still shown at 0.9 s
        // and hidden by 1.1 s.
        Host.Run(1.5f);
        Assert.Equal(("Lsgo_2", true), (number.spriteName, number.enabled));
        Hud.CountDown(1);
        Host.Run(0.9f);
        Assert.Equal(("Lsgo_1", true), (number.spriteName, number.enabled));
        Host.Run(0.2f);
        Assert.False(number.enabled);
        Hud.AddGold(50);
        Hud.AddGold(25);
        // Gold adds up across calls: 50 + 25 = 75.
        Assert.Equal("75", Play.Text("HUD/_totalGoldLabel"));
        Hud.ShowNo(3);
        Assert.Equal("3", Play.Text("HUD/_no"));
    }

    [Fact]
    public void TutorialRaceOffersTheGuideGiftChain()
    {
        Play.NewRun("1000");
        // Loading the tutorial makes these three platform calls at once; the gift orders wait
        // about a second.
        Assert.Equal(new[] { "OnEvent useract guide 1", "StartGuide", "ShowAndroidTip" }, AndroidActivity.Calls);
        Host.Run(0.9f);
        Assert.Empty(AndroidActivity.Orders);
        Host.Run(0.3f);
        Assert.Equal(new[] { "002", "004" }, AndroidActivity.Orders);
        Assert.Equal(new[] { "002", "004" }, Umeng.Analytics.Events);
        // Without switch settings, the official-account panel opens after both orders.
        Assert.True(Play.Obj("UIManager/XCOfficialPanel").activeInHierarchy);
    }

    static void Guide(string setting, string value, Action<Player> before = null)
    {
        // Sets one platform setting, plus any Player setup, before the tutorial builds. It then
        // runs past the delayed offers.
        Play.NewRun("1000", p => { AndroidActivity.Settings[setting] = value; if (before != null) before(p); });
        Host.Run(1.2f);
    }

    [Fact]
    public void GuideChainFollowsTheSwitches()
    {
        // With DropD off only "002" is ordered, and OfficialAccount_Control "3" still opens the
        // panel. With "2" both orders happen but no panel, and with WeChatGift already 1 no panel
        // shows either.
        Guide("DropD_Function", "0", p => AndroidActivity.Settings["OfficialAccount_Control"] = "3");
        Assert.Equal(new[] { "002" }, AndroidActivity.Orders);
        Assert.True(Has("UIManager/XCOfficialPanel"));
        Guide("OfficialAccount_Control", "2");
        Assert.Equal(new[] { "002", "004" }, AndroidActivity.Orders);
        Assert.False(Has("UIManager/XCOfficialPanel"));
        Guide("OfficialAccount_Control", "1", p => p.WeChatGift = 1);
        Assert.False(Has("UIManager/XCOfficialPanel"));
        // With DropC off, Random_Act 1 and package 211 give only order "011". They also move
        // Random_Act to 2 and set DropC_Act to 1.
        Guide("DropC_Function", "0", p => { p.Random_Act = 1; p.Random_PackageID = 211; });
        Assert.Equal(new[] { "011" }, AndroidActivity.Orders);
        Assert.Equal((2, 1), (Me.Random_Act, Me.DropC_Act));
        // Once the tutorial is marked found, loading it makes no platform calls and no orders.
        Guide("DropC_Function", "1", p => p._found = true);
        Assert.Empty(AndroidActivity.Calls);
        Assert.Empty(AndroidActivity.Orders);
    }

    [Fact]
    public void MissileButtonLaunchesAndCounts()
    {
        Play.NewRun("1001_1", p => p.SetItemNum(1, 2));
        Assert.Equal("2", Play.Text("HUD/Button_Socket/Label_Num"));
        Launch();
        // One launch fires once, counts one use, takes one missile from the save and updates the
        // label.
        Assert.Equal(1, Play.Get<LaunchSocket>("PlayerCar")._launchCount);
        Assert.Equal(1, Play.Get<RaceCount>("TrackManager").UseMissileCount);
        Assert.Equal(1, Me._Missile);
        Assert.Equal("1", Play.Text("HUD/Button_Socket/Label_Num"));
        Assert.Empty(AndroidActivity.Orders);
    }

    [Fact]
    public void EmptyMissileButtonOffersOrAsks()
    {
        Play.NewRun("1001_1");
        Launch();
        // With no missiles and no switch set, a launch places order "008" and does not fire.
        Assert.Equal(new[] { "008" }, AndroidActivity.Orders);
        Assert.Equal(0, Play.Get<LaunchSocket>("PlayerCar")._launchCount);

        // PublishMentGame "2" asks first: Cancel orders nothing, Confirm orders "008", and either
        // one removes the tip after a frame.
        Play.NewRun("1001_1", p => AndroidActivity.Settings["PublishMentGame"] = "2");
        Launch();
        Assert.Empty(AndroidActivity.Orders);
        Assert.Equal("道具不足是否购买", Play.Text("UIManager/Tip/Label"));
        Play.Get<UIButton>("UIManager/Tip/Button_Cancel").OnClick();
        Host.Frame();
        Assert.Empty(AndroidActivity.Orders);
        Assert.False(Has("UIManager/Tip"));
        Launch();
        Play.Get<UIButton>("UIManager/Tip/Button_Confirm").OnClick();
        Host.Frame();
        Assert.Equal(new[] { "008" }, AndroidActivity.Orders);
        Assert.False(Has("UIManager/Tip"));

        // In the tutorial with found set, an empty launch neither orders nor asks.
        Play.NewRun("1000", p => p._found = true);
        Launch();
        Host.Frame();
        Assert.Empty(AndroidActivity.Orders);
        Assert.False(Has("UIManager/Tip"));
    }

    [Fact]
    public void PickupsGrantWhenThePlayersCarEnters()
    {
        Play.NewRun("1001_1");
        AudioSource audio = Play.Get<AudioSource>("PlayerCar");
        // At z 70 the car enters DengLong: a sound plays, order "004" is placed and the pickup is
        // removed. At z 80, HongBao adds one to hb_numer.
        MoveCar(70f);
        Assert.Equal(1, audio.playCount);
        Assert.Equal(new[] { "004" }, AndroidActivity.Orders);
        Assert.False(Has("DengLong"));
        MoveCar(80f);
        Assert.Equal(2, audio.playCount);
        Assert.Equal(1, Me.hb_numer);
        Assert.False(Has("HongBao"));
    }

    [Fact]
    public void PickupsIgnoreOtherColliders()
    {
        Play.NewRun("1001_1");
        // A pickup moved onto the other's spot triggers nothing, so only the player's car counts.
        Play.Obj("HongBao").transform.position = new Vector3(0f, 0f, 70f);
        Host.Frame();
        Assert.True(Has("DengLong") && Has("HongBao"));
        Assert.Empty(AndroidActivity.Orders);
        Assert.Equal(0, Me.hb_numer);
        Assert.Equal(0, Play.Get<AudioSource>("PlayerCar").playCount);
    }

    /// <summary>Loads a race from the Garage as the example's `load NAME [TYPE]` does.</summary>
    static void Load(string command, Action<Player> before = null)
    {
        // The run starts in the Garage and the race is loaded by the example's load command, with
        // an optional race type.
        Play.NewRun("Garage", before);
        Program.Run("load " + command);
    }

    [Fact]
    public void RaceEndShowsTheResultAndOffersTheStageAwards()
    {
        Load("1005_5");
        Play.Obj("Car_AI2").transform.localPosition = new Vector3(0f, 0f, 50f);
        // 125.5 seconds shows as 2 minutes, 5 seconds, 500. A drift distance of 33.7 shows as 33.
        Hud.ShowWin(125.5f, 1, 2, 33.7f, 0, 100, 50, 150, 2, 1);
        Assert.Equal("2 5 500 100 50 150 33", Labels("_minuteLabel", "_secondLabel", "_millisecondLabel", "_goldLabel", "_rewardGoldLabel", "_totalGoldLabel1", "_DriftLabel"));
        Assert.Equal(new[] { true, true, false }, new[] { 1, 2, 3 }.Select(i => Play.Obj("HUD/_star/star" + i).activeSelf));
        Assert.Equal("no1", Play.Sprite("HUD/_cup"));
        Assert.Equal("第 1 名", Play.Text("HUD/_playerRanking"));
        Assert.True(Play.Obj("HUD/_winPanel").activeSelf);
        // The ranking lines are ordered as the cars stand after Car_AI2 is moved ahead to z 50.
        Assert.Equal(new[] { "1.AI 2", "2.Player", "3.AI 1", "4.AI 3" }, Play.Get<UITextList>("HUD/RankingUI").lines);
        Assert.Equal(new[] { "FinishLevel 25" }, AndroidActivity.Calls);
        // The stage awards are ordered after a delay: none by 0.9 s, and for 1005_5 three orders
        // by 1.2 s.
        Host.Run(0.9f);
        Assert.Empty(AndroidActivity.Orders);
        Host.Run(0.3f);
        Assert.Equal(new[] { "004", "008", "008" }, AndroidActivity.Orders);

        // Stage 1001_2 gives a different finish number and one "008" fewer.
        Load("1001_2");
        Hud.ShowWin(125.5f, 1, 2, 33.7f, 0, 100, 50, 150, 2, 1);
        Host.Run(1.2f);
        Assert.Equal(new[] { "FinishLevel 2" }, AndroidActivity.Calls);
        Assert.Equal(new[] { "004", "008" }, AndroidActivity.Orders);
    }

    [Fact]
    public void RaceEndFollowsTheRaceType()
    {
        // A loss in race type 2001 shows the fail sprite and no stars. It records neither a best
        // time nor honour, and with DropD off it orders nothing.
        Load("2001_1", p => AndroidActivity.Settings["DropD_Function"] = "0");
        Hud.ShowLose(80f, 0, 0, 0f, 0, 0, 0, 0, 0, 4);
        Assert.Equal("dikuang_shibai", Play.Sprite("HUD/_cup"));
        Assert.False(Play.Obj("HUD/_star/star1").activeSelf);
        Assert.Equal(new[] { "FailLevel 0" }, AndroidActivity.Calls);
        Assert.Equal((0f, 0, false), (Me.PHB_Player_Time, Me.rongyu_number, Me.isVictory_flag));
        Host.Run(1.2f);
        Assert.Empty(AndroidActivity.Orders);

        Load("1002_1 2");
        Hud.ShowWin(91f, 0, 0, 0f, 0, 0, 0, 0, 0, 1);
        // Reloading and winning again in race type 2 leaves 88.25 as the stored time, with no
        // platform calls.
        Program.Run("load 1002_1 2");
        Hud.ShowWin(88.25f, 0, 0, 0f, 0, 0, 0, 0, 0, 1);
        Assert.Equal((88.25f, 0), (Me.PHB_Player_Time, Me.rongyu_number));
        Assert.Empty(AndroidActivity.Calls);

        // In race type 1 the honour panel opens on a win and honour becomes 4, while the time
        // stays 0. The Garage shows that 4 after returning.
        Load("1002_1 1");
        GameObject honour = Play.Get<Honor>("HUD")._panel.gameObject;
        Assert.False(honour.activeSelf);
        Hud.ShowWin(95.5f, 0, 0, 0f, 0, 0, 0, 0, 3, 2);
        Assert.True(honour.activeSelf);
        Assert.Equal((4, 0f), (Me.rongyu_number, Me.PHB_Player_Time));
        Program.Run("click HUD/_winPanel/WinUI returnHall");
        Assert.Equal("4", Play.Text("PanelUI/rongyu"));
    }

    static void ReturnHall(string level, Action<Player> before)
    {
        Play.NewRun(level, before);
        Play.Get<WinUI>("HUD/_winPanel/WinUI").returnHall();
    }

    [Fact]
    public void ReturnHallClearsTheStageAndGoesToTheGarage()
    {
        // A won 1003_2 sets guanka_12 to 1, clears the victory flag, sets guankaLibao and plays
        // music once.
        ReturnHall("1003_2", p => { p.player_guankaID = "1003_2"; p.isVictory_flag = true; });
        Assert.Equal((1, false, true, 1), (Me.guanka_12, Me.isVictory_flag, Me.guankaLibao, Me._Music.playCount));
        Assert.Equal("1003_2", Application.loadedLevelName);
        // The level changes only on the next frame; until then the race level stays loaded.
        Host.Frame();
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.True(Has("PanelUI"));
    }

    [Fact]
    public void ReturnHallBranches()
    {
        // With shibai at 1 the stage is not marked. 1005 marks guanka_105, and 2001_1 stays on its
        // own level while still playing music.
        ReturnHall("1003_2", p => { p.player_guankaID = "1003_2"; p.shibai = 1; });
        Host.Frame();
        Assert.Equal(("Garage", 0), (Application.loadedLevelName, Me.guanka_12));
        ReturnHall("1005", p => p.player_guankaID = "1005");
        Host.Frame();
        Assert.Equal(("Garage", 1), (Application.loadedLevelName, Me.guanka_105));
        ReturnHall("2001_1", p => p.player_guankaID = "2001_1");
        Host.Frame();
        Assert.Equal(("2001_1", 1), (Application.loadedLevelName, Me._Music.playCount));
    }

    [Fact]
    public void TutorialPointStopsTimeUntilSteeredAndKdd2EndsIt()
    {
        Play.NewRun("1000");
        // At z 10 the steer point shows its hint and stops time.
        MoveCar(10f);
        GameObject steer = Play.Obj("TeachPos1/TeachSteer");
        Assert.Equal((true, 0f), (steer.activeSelf, Time.timeScale));
        // A tilt of 0.2 only updates the debug label; -0.5 closes the hint and time runs again.
        Input.acceleration = new Vector3(0.2f, 0f, 0f);
        Host.Frame();
        Assert.Equal((true, "10"), (steer.activeSelf, Play.Text("TeachPos1/TeachSteer/_debug")));
        Input.acceleration = new Vector3(-0.5f, 0f, 0f);
        Host.Frame();
        Assert.Equal((false, 1f), (steer.activeSelf, Time.timeScale));
        Input.acceleration = Vector3.zero;
        MoveCar(60f);
        // KDD_2's OnBuy marks the tutorial found, sets missiles and nitro to 5 and restores time.
        // The Garage loads on the next frame.
        Play.Get<KDD_2>("TeachPos6/TeachOver/KDD_2").OnBuy();
        Assert.Equal((true, 5, 5, 1f), (Me._found, Me._Missile, Me._Nitrogen, Time.timeScale));
        Host.Frame();
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void TutorialStepsSwitchTheItemButtonsAndGrantProps()
    {
        Play.NewRun("1000");
        // Free releases the given teach point so the next one can be reached.
        Action<int> free = n => Play.Get<TeachPos>("TeachPos" + n).Free();
        UIButton no2 = Play.Get<UIButton>("HUD/Button_No2"), socket = Play.Get<UIButton>("HUD/Button_Socket");
        // HongBao moved to the first teach point's spot does not open its hint, since only the
        // player's car counts.
        Play.Obj("HongBao").transform.position = new Vector3(0f, 0f, 10f);
        Host.Frame();
        Assert.False(Play.Obj("TeachPos1/TeachSteer").activeSelf);
        MoveCar(20f);
        // The second point stops time within 0.3 s; after 1.1 s more its finger sits at (100,
        // -100).
        Host.Run(0.3f);
        Assert.Equal(0f, Time.timeScale);
        Host.Run(1.1f);
        Assert.Equal(new Vector3(100f, -100f, 0f), Play.Obj("TeachPos2/TeachFinger").transform.localPosition);
        free(2);
        // The third point disables both item buttons and keeps time stopped.
        MoveCar(30f);
        Assert.Equal((false, false, 0f), (no2.enabled, socket.enabled, Time.timeScale));
        free(3);
        MoveCar(40f);
        // The fourth point grants one nitro.
        Assert.Equal((1, "1"), (Me._Nitrogen, Play.Text("HUD/Button_No2/Label_Num")));
        free(4);
        MoveCar(50f);
        // The fifth enables only the missile button and grants one missile, which a launch fires.
        Assert.Equal((false, true, "1"), (no2.enabled, socket.enabled, Play.Text("HUD/Button_Socket/Label_Num")));
        Launch();
        Assert.Equal(1, Play.Get<LaunchSocket>("PlayerCar")._launchCount);
        free(5);
        // At the last point both item buttons are disabled again.
        MoveCar(60f);
        Assert.Equal((false, false), (no2.enabled, socket.enabled));
    }
}
