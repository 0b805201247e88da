/*
 * Drives the Garage scene's shop code through a headless game host and checks its effects. Each
 * test starts a fresh run with Play.NewRun, finds components by scene path and calls their button
 * handlers. It then asserts on widget positions, sprite names, the recorded billing orders and
 * analytics events, saved preferences and the loaded level. The paid-offer tests point an offer's
 * private url field at a loopback port and pump frames until the asynchronous report finishes.
 * Delayed orders and tweens are checked by advancing simulated time with Host.Run in two steps,
 * one before and one after the expected moment.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>The Garage's pack panel, paid offers, about and navigation, and the map pager.</summary>
public class ShopTests
{
    /// <summary>
    /// DaoJu is the pack list inside the pack panel; the pack buttons and the Bj_/Tp_ sprites are
    /// found under it.
    /// </summary>
    const string Close = "PanelUI/JHLB_Close/", DaoJu = Close + "panel/Sprite_Di/Sprite_DaoJu";

    static float Y(string path) { return Play.Obj(path).transform.localPosition.y; }

    /// <summary>
    /// Reads the sprite names of the five page-indicator dots, dian1 to dian5, in page order.
    /// </summary>
    static string[] Dots() { return Enumerable.Range(1, 5).Select(i => Play.Sprite("HuanYe/dian" + i)).ToArray(); }

    /// <summary>
    /// Reads the x position of each of the five map pages, so a pager test can check the whole
    /// strip at once.
    /// </summary>
    static float[] Pages() { return Enumerable.Range(1, 5).Select(i => Play.Obj("HuanYe/sprite" + i).transform.localPosition.x).ToArray(); }

    /// <summary>
    /// Binding port 0 lets the OS choose an unused port; the listener is stopped at once so the
    /// test's HttpListener can take the port, or so nothing is listening on it when a failed post
    /// is wanted.
    /// </summary>
    static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static void PointAt(Component offer, int port)
    {
        // The offer keeps its report address in a private instance field, so reflection is the
        // only way to redirect it; if the field were renamed, GetField would return null and this
        // line would throw.
        offer.GetType().GetField("url", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(offer, "http://127.0.0.1:" + port + "/");
    }

    static void FramesUntil(Func<bool> done)
    {
        // Runs at most 200 frames with 20 ms sleeps, roughly four seconds. The loop returns
        // quietly on timeout, and the assertion that follows reports the failure.
        for (int i = 0; i < 200 && !done(); i++)
        {
            Host.Frame();
            Thread.Sleep(20);
        }
    }

    [Fact]
    public void PackPanelOpensStackedAndOrdersTheChosenPack()
    {
        Play.NewRun();
        JHLB_Close panel = Play.Get<JHLB_Close>("PanelUI/JHLB_Close");
        panel.OnOpen();
        Assert.Equal(0f, Y(Close + "panel"));
        Assert.Equal(Vector3.zero, panel.Number.transform.localScale);
        // The four slots are 115 units apart, from 85 at the top down to -260.
        Assert.Equal(new[] { 85f, -30f, -145f, -260f }, Enumerable.Range(0, 4).Select(i => Y(Close + "buttom_" + i)));
        Assert.Equal("libao_goumai", panel.button_huodong.normalSprite);
        Assert.Equal("libao_10_1", Play.Sprite(DaoJu + "/Bj_1"));

        // OnButton_4 selects the fourth pack: its item sprites and background replace the
        // defaults, and the next buy orders point 011.
        Play.Get<LB_Butoon>(DaoJu).OnButton_4();
        Assert.Equal(new[] { "A-30 (13)", "A-30 (16)", "A-30 (3)" }, new[] { 1, 2, 4 }.Select(i => Play.Sprite(DaoJu + "/Tp_" + i)));
        Assert.Equal("libao_0.1_1", Play.Sprite(DaoJu + "/Bj_1"));
        Play.Get<LBHJ_Buy>("PanelUI/LBHJ_Buy").OnBuyLB();
        Assert.Equal(new[] { "011" }, AndroidActivity.Orders);
        Assert.Equal(new[] { "011" }, Umeng.Analytics.Events);
        panel.OnClose();
        // Closing moves the panel far off screen instead of deactivating it.
        Assert.Equal(22000f, Y(Close + "panel"));
    }

    [Fact]
    public void PackPanelFollowsTheSwitchesAndHiddenButtonsTakeNoSlot()
    {
        // The before hook changes the player's saved fields before the scene starts, so OnOpen
        // sees them on its first pass.
        Play.NewRun(before: p =>
        {
            p.libao_xianzhi[0] = false;
            p.isshow = "true";
            p.Iskey = "true";
        });
        foreach (string s in new[] { "NewHand_Function=0", "Upgrade_Function=0", "Buy_Function=2", "NewFirstPay_Control=1", "OSneeds_Function=3" })
        {
            // Each entry is split at '=' into a setting key and its value, which the panel reads
            // when it opens.
            AndroidActivity.Settings[s.Split('=')[0]] = s.Split('=')[1];
        }
        JHLB_Close panel = Play.Get<JHLB_Close>("PanelUI/JHLB_Close");
        // The panel is moved away first, so the later assert at 0 proves that OnOpen brought it
        // back.
        panel.panel2.transform.localPosition = new Vector3(0f, 6000f, 0f);
        panel.OnOpen();
        Assert.Equal(new[] { false, true, false, false }, Enumerable.Range(0, 4).Select(i => Play.Obj(Close + "buttom_" + i).activeSelf));
        // Only button 1 stays active, and it moves up into the first slot at 85 instead of its
        // usual -30, so hidden buttons leave no gap.
        Assert.Equal(85f, Y(Close + "buttom_1"));
        Assert.Equal("lijiqianggou", panel.buy2.normalSprite);
        Assert.Equal("libao_10", panel.jiSuDaLiBao.spriteName);
        Assert.Equal(0f, Y(Close + "panel2"));

        LB_Butoon packs = Play.Get<LB_Butoon>(DaoJu);
        // Each chooser is called in turn, and the background sprite it leaves on Bj_1 is recorded.
        string[] seen = new Action[] { packs.OnButton_1, packs.OnButton_3, packs.OnButton_5 }
            .Select(choose => { choose(); return packs.Bj_1.spriteName; }).ToArray();
        Assert.Equal(new[] { "libao_29", "libao_6_1", "newHand_0.1" }, seen);
    }

    [Fact]
    public void EachPackOrdersItsPointUnlessNotAllowed()
    {
        Play.NewRun();
        LB_Butoon packs = Play.Get<LB_Butoon>(DaoJu);
        LBHJ_Buy buy = Play.Get<LBHJ_Buy>("PanelUI/LBHJ_Buy");
        Action[] choose = { packs.OnButton_1, packs.OnButton_2, packs.OnButton_3, packs.OnButton_4, packs.OnButton_5 };
        foreach (Action c in choose)
        {
            c();
            buy.OnBuyLB();
        }
        // Choosing buttons 1 to 5 in order and buying each maps to points 002, 008, 003, 011 and
        // 001.
        Assert.Equal(new[] { "002", "008", "003", "011", "001" }, AndroidActivity.Orders);

        Player player = Player.GetInstance();
        // Clearing these flags blocks packs 1, 3, 4 and 5. Pack 2 has no flag here and is used
        // below for the delayed order.
        player.LB_XZ_1 = player.LB_XZ_3 = player.LB_XZ_4 = player.LB_XZ_5 = false;
        foreach (int i in new[] { 0, 2, 3, 4 })
        {
            // The buy sprite is reset to zero scale each time, so scale one shows the blocked buy
            // revealed it rather than placing an order.
            buy.spr.transform.localScale = Vector3.zero;
            choose[i]();
            buy.OnBuyLB();
            Assert.Equal(Vector3.one, buy.spr.transform.localScale);
        }
        Assert.Equal(5, AndroidActivity.Orders.Count);

        player.isretard = "true";
        choose[1]();
        buy.OnBuyLB();
        // With isretard set, the order arrives after a delay: it is still missing at 0.4 s and
        // present by 0.6 s.
        Host.Run(0.4f);
        Assert.Equal(5, AndroidActivity.Orders.Count);
        Host.Run(0.2f);
        Assert.Equal("008", AndroidActivity.Orders.Last());
    }

    [Fact]
    public void PaidOfferPostsTheSignedReportAndKeepsTheAnswer()
    {
        Play.NewRun();
        int port = FreePort();
        using HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        string posted = null;
        Task.Run(() =>
        {
            HttpListenerContext context = server.GetContext();
            // The background task keeps the body the offer posted and answers with a fixed text,
            // which the offer must store on the player.
            posted = new StreamReader(context.Request.InputStream).ReadToEnd();
            byte[] answer = Encoding.UTF8.GetBytes("pay-ok 42");
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        });
        OnBuyJiShuLibao offer = Play.Get<OnBuyJiShuLibao>("PanelUI/OnBuyJiShuLibao");
        PointAt(offer, port);
        offer.OnBuyJiShuLiBao();
        Assert.Equal(new[] { "002" }, AndroidActivity.Orders);
        // The report completes over later frames, so the test waits until SDK_002 is filled in.
        FramesUntil(() => Player.GetInstance().SDK_002 != null);
        Assert.Equal("pay-ok 42", Player.GetInstance().SDK_002);

        Assert.StartsWith("str=", posted);
        // The body is "str=" followed by a URL-encoded Base64 string. Decoded, it holds eight
        // '|'-separated fields: seven fixed values and then a 32-digit lowercase hex value.
        string[] fields = Encoding.UTF8.GetString(Convert.FromBase64String(WebUtility.UrlDecode(posted.Substring(4)))).Split('|');
        Assert.Equal(new[] { SystemInfo.deviceUniqueIdentifier, "71", "com.jalledex.jisupiaoyi", "002", "1", "29", "10001" }, fields.Take(7));
        Assert.Matches("^[0-9a-f]{32}$", fields[7]);
        Assert.Equal(8, fields.Length);
    }

    [Fact]
    public void FailedPayReportIsLoggedAndKeepsNoAnswer()
    {
        Play.NewRun();
        int port = FreePort();
        OnBuyXinShouLibao offer = Play.Get<OnBuyXinShouLibao>("PanelUI/OnBuyXinShouLibao");
        PointAt(offer, port);
        // Console output is captured while the offer posts to a port with no listener, and
        // restored in finally so later tests still write to the real console.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            offer.OnBuyXinShouLiBao();
            FramesUntil(() => log.ToString().Contains("127.0.0.1:" + port));
        }
        finally
        {
            Console.SetOut(console);
        }
        // The failure is logged with the target address, and no answer is stored on the player,
        // but the billing order still went out.
        Assert.Contains("127.0.0.1:" + port, log.ToString());
        Assert.Null(Player.GetInstance().SDK_001);
        Assert.Equal(new[] { "001" }, AndroidActivity.Orders);
    }

    [Fact]
    public void OffersOrderTheirPointsWhenNotShown()
    {
        Play.NewRun();
        Play.Get<Chongzhi>("PanelUI/Chongzhi").Ontanchuang();
        Play.Get<OnOneFenQian>("PanelUI/OnOneFenQian").OnBuyOnefenqian();
        Play.Get<OnBuyShengJi>("PanelUI/OnBuyShengJi").OnBuy();
        Play.Get<OnBuyXinShouLibao>("PanelUI/OnBuyXinShouLibao").OnBuyXinShouLiBao();
        Play.Get<OnShengji>("PanelUI/OnShengji").OnBuyShengJiLiBao();
        Play.Get<OnBuyItem>("PanelUI/OnBuyItem").OnDaoDan();
        Play.Get<OnBuyItem>("PanelUI/OnBuyItem").OnDanQi();
        // Seven handlers give seven orders. OnDaoDan and OnDanQi both order 008.
        Assert.Equal(new[] { "010", "003", "011", "001", "011", "008", "008" }, AndroidActivity.Orders);
        // Only four of the seven orders also send an analytics event.
        Assert.Equal(new[] { "011", "003", "008", "008" }, Umeng.Analytics.Events);

        Player.GetInstance().isretard = "true";
        Play.Get<Chongzhi>("PanelUI/Chongzhi").Ontanchuang();
        Play.Get<OnOneFenQian>("PanelUI/OnOneFenQian").OnBuyOnefenqian();
        // These delayed orders need longer: none has arrived at 0.9 s, and both are present by 1.1
        // s, in call order.
        Host.Run(0.9f);
        Assert.Equal(7, AndroidActivity.Orders.Count);
        Host.Run(0.2f);
        Assert.Equal(new[] { "010", "003" }, AndroidActivity.Orders.Skip(7));
    }

    [Fact]
    public void OffersShowTheirPanelWhenIsshowAndClosesMoveThemAway()
    {
        // isshow set to true makes the offers open their own panels instead of ordering, and isBuy
        // is set before the scene loads.
        Play.NewRun(before: p =>
        {
            p.isshow = "true";
            p.isBuy = "0";
        });
        OnBuyJiShuLibao jishu = Play.Get<OnBuyJiShuLibao>("PanelUI/OnBuyJiShuLibao");
        OnBuyXinShouLibao xinshou = Play.Get<OnBuyXinShouLibao>("PanelUI/OnBuyXinShouLibao");
        OnShengji shengji = Play.Get<OnShengji>("PanelUI/OnShengji");
        Chongzhi chongzhi = Play.Get<Chongzhi>("PanelUI/Chongzhi");
        OnOneFenQian fenqian = Play.Get<OnOneFenQian>("PanelUI/OnOneFenQian");
        UIPanel[] panels = { jishu.pJiShuLibao, xinshou.pXinshouLibao, shengji.shengji, chongzhi.tanchuang, fenqian.panel_shouchong };
        jishu.OnCloseJiShuLibao();
        xinshou.OnCloseXinShouLibao();
        shengji.OnCloseShengJiLibao();
        chongzhi.OnBack();
        fenqian.OnClose();
        // Each close handler moves its panel to its own off-screen height; they are not all the
        // same.
        Assert.Equal(new[] { 8000f, 6000f, 14000f, -2000f, 14000f }, panels.Select(p => p.transform.localPosition.y));

        jishu.OnBuyJiShuLiBao();
        xinshou.OnBuyXinShouLiBao();
        shengji.OnBuyShengJiLiBao();
        Assert.All(panels.Take(3), p => Assert.Equal(Vector3.zero, p.transform.localPosition));
        // When shown, each offer's buy button uses the same sprite, and no order is placed.
        Assert.All(new[] { jishu.sprite, xinshou.sprite, shengji.sprite }, b => Assert.Equal("lingquanniuAYX", b.normalSprite));
        Assert.Empty(AndroidActivity.Orders);
    }

    [Fact]
    public void StageAwardIsOrderedWhenChargedAndGivenOnlyWhenFree()
    {
        Play.NewRun();
        Player player = Player.GetInstance();
        JiangLiGuanka award = Play.Get<JiangLiGuanka>("PanelUI/JiangLiGuanka");
        // player.award selects the stage. While charging is on, confirming orders point 009, keeps
        // the panel open and saves nothing.
        player.award = 3;
        award.OnQueDing();
        Assert.Equal(new[] { "009" }, AndroidActivity.Orders);
        Assert.Equal(new[] { "008" }, Umeng.Analytics.Events);
        Assert.Equal(0f, award.panel.transform.localPosition.y);
        Assert.Equal(0, PlayerPrefs.GetInt("award_3", 0));

        // With charging off, confirming gives the award for free: award_3 is saved as 1,
        // player.award resets to 0 and the panel moves to 2000.
        player.IsCharge = false;
        award.OnQueDing();
        Assert.Equal(1, PlayerPrefs.GetInt("award_3", 0));
        Assert.Equal(0, player.award);
        Assert.Equal(2000f, award.panel.transform.localPosition.y);

        // Stage 7 gets no free award: player.award stays 7, yet the panel still closes.
        player.award = 7;
        award.panel.transform.localPosition = Vector3.zero;
        award.OnQueDing();
        Assert.Equal(7, player.award);
        Assert.Equal(2000f, award.panel.transform.localPosition.y);
        award.panel.transform.localPosition = Vector3.zero;
        award.Back();
        Assert.Equal(2000f, award.panel.transform.localPosition.y);
        Assert.Single(AndroidActivity.Orders);
    }

    [Fact]
    public void MapPagerStopsAtTheFifthPage()
    {
        Play.NewRun("Xuanzhemoshi");
        HuanYe pager = Play.Get<HuanYe>("HuanYe");
        // Six presses against five pages: the index goes up to 4 and then stays there.
        for (int i = 0; i < 6; i++)
        {
            pager.OnZhouButton();
            Host.Frame();
        }
        Host.Run(0.5f);
        Assert.Equal(4, Globe.list_currentIndex);
        Assert.Equal(new[] { "map_dian1", "map_dian1", "map_dian1", "map_dian1", "map_dian2" }, Dots());
        // Pages are 1800 apart, and the current one sits at 0, so page index 4 puts page 1 at -4 ×
        // 1800 = -7200.
        Assert.Equal(new[] { -7200f, -5400f, -3600f, -1800f, 0f }, Pages());
    }

    [Fact]
    public void MapPagerTweensBackAndStaysBeforeTheFirstPage()
    {
        Play.NewRun("Xuanzhemoshi");
        HuanYe pager = Play.Get<HuanYe>("HuanYe");
        Transform first = Play.Obj("HuanYe/sprite1").transform;
        // Pressing back on the first page leaves the index at 0 and page 1 at x 0.
        pager.OnYouButton();
        Host.Run(0.5f);
        Assert.Equal(0, Globe.list_currentIndex);
        Assert.Equal(0f, first.localPosition.x);

        pager.OnZhouButton();
        Host.Run(0.1f);
        // After 0.1 s of a 0.5 s move, page 1 is strictly between its start and end, which shows
        // it tweens instead of jumping.
        Assert.InRange(first.localPosition.x, -1799f, -1f);
        Host.Run(0.4f);
        Assert.Equal(new Vector3(-1800f, -387f, 0f), first.localPosition);
        Assert.Equal("map_dian2", Play.Sprite("HuanYe/dian2"));

        pager.OnYouButton();
        Host.Run(0.5f);
        Assert.Equal(0, Globe.list_currentIndex);
        Assert.Equal(new[] { "map_dian2", "map_dian1", "map_dian1", "map_dian1", "map_dian1" }, Dots());
        Assert.Equal(new[] { 0f, 1800f, 3600f, 5400f, 7200f }, Pages());
    }

    [Fact]
    public void AboutShowsTheActivityTextAndCertificationReachesTheActivity()
    {
        // The about text comes from the activity's AboutInfo setting, which must be set before the
        // scene loads.
        Play.NewRun(before: p => AndroidActivity.Settings["AboutInfo"] = "About this game");
        GuanYuWoMen about = Play.Get<GuanYuWoMen>("PanelUI/AboutInfo");
        about.OnClose();
        Assert.Equal(-2000f, Y("PanelUI/AboutInfo/sprite"));
        about.OnGuanYuWoMen();
        Assert.Equal("About this game", Play.Text("PanelUI/AboutInfo/sprite/Content"));
        Assert.Equal(0f, Y("PanelUI/AboutInfo/sprite"));

        Assert.True(Play.Obj("PanelUI/MMCer").activeSelf);
        // Calls is cleared first because starting the run may already have recorded activity
        // calls.
        AndroidActivity.Calls.Clear();
        Play.Get<MMCer>("PanelUI/MMCer").Confirm();
        Assert.Equal(new[] { "MMCertificationClick" }, AndroidActivity.Calls);
    }

    [Fact]
    public void AboutAndCertificationHideWhenTheActivityTurnsThemOff()
    {
        Play.NewRun(before: p =>
        {
            AndroidActivity.Settings["AboutInfo"] = "";
            AndroidActivity.Settings["MMCertificationCtl"] = "0";
        });
        Assert.False(Play.Obj("PanelUI/AboutInfo").activeSelf);
        Assert.False(Play.Obj("PanelUI/MMCer").activeSelf);
        // With both panels hidden, the start button is placed at the origin.
        Assert.Equal(Vector3.zero, Play.Obj("PanelUI/InitGuanKa/Button_kaishi").transform.localPosition);
    }

    [Fact]
    public void WideScreenLayoutAndNavigationAtTheEndOfTheFrame()
    {
        Play.NewRun(before: p => Screen.width = 1920);
        // The widgets as an NGUI scene places them: away from the origin of a root scaled to the screen.
        Host.LoadLevel("Garage");
        // The root is scaled to a small value, as a scene fitted to the screen would have, so the
        // layout must work in local units.
        Play.Obj("PanelUI").transform.localScale = new Vector3(0.0025f, 0.0025f, 0.0025f);
        InitGuanKa layout = Play.Get<InitGuanKa>("PanelUI/InitGuanKa");
        layout.Button_kaishi.transform.localPosition = new Vector3(300f, -200f, 0f);
        layout.Button_libao.transform.localPosition = new Vector3(-300f, -200f, 0f);
        layout._huadongtiao.transform.localPosition = new Vector3(0f, 250f, 0f);
        Host.Frame();
        // At 1920 wide, after one frame both buttons have moved down by 100 and the slider right
        // by 100.
        Assert.Equal(new Vector3(300f, -300f, 0f), layout.Button_kaishi.transform.localPosition);
        Assert.Equal(new Vector3(-300f, -300f, 0f), layout.Button_libao.transform.localPosition);
        Assert.Equal(new Vector3(100f, 250f, 0f), layout._huadongtiao.transform.localPosition);

        Play.Get<OnGoDitu>("PanelUI/OnGoDitu").OnGoDituScene();
        // Scene changes are deferred: the level still reads Garage right after the call and
        // changes only on the next frame.
        Assert.Equal("Garage", Application.loadedLevelName);
        Host.Frame();
        Assert.Equal("Xuanzhemoshi", Application.loadedLevelName);
        Assert.NotNull(Play.Get<HuanYe>("HuanYe"));

        Host.LoadLevel("Garage");
        Host.Frame();
        Play.Get<HuaFei>("PanelUI/HuaFei").OnHuaFei();
        Assert.Equal("Garage", Application.loadedLevelName);
        Host.Frame();
        Assert.Equal("PlayerChallenge2", Application.loadedLevelName);
    }
}
