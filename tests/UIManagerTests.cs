/*
 * Checks UIManager's billing, tip and panel helpers and the level award table loaded from the data
 * file. Gift ids are placed through UIManager.Instance, and the test reads the recorded orders,
 * analytics events and callback calls. Tips are opened and then closed through their buttons,
 * which destroys them by the next frame. The manager itself must survive a scene load but be
 * replaced by a new run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>UIManager's gift orders, tips and panels, and the stages' awards from the data file.</summary>
public class UIManagerTests
{
    [Fact]
    public void GiftIdIsOrderedAsItsBillingPointWithItsEvent()
    {
        Play.NewRun();
        // A gift id 2xx maps to billing point 0xx: 204 orders 004 and 211 orders 011, each also
        // sending the same analytics event.
        UIManager.Instance.GiftClick(204);
        UIManager.Instance.GiftClick(211);
        Assert.Equal(new[] { "004", "011" }, AndroidActivity.Orders);
        Assert.Equal(new[] { "004", "011" }, Umeng.Analytics.Events);
    }

    [Fact]
    public void GiftClickSingleAndListCallBackOnceAfterOrderingAndAllowNoCallback()
    {
        Play.NewRun();
        List<string> calls = new List<string>();
        // The callback records the paid flag and the orders placed so far, so its text shows
        // whether it ran after ordering.
        Action<bool> record = paid => calls.Add(paid + " " + string.Join(",", AndroidActivity.Orders));
        UIManager.Instance.GiftClickSingle(207, record);
        UIManager.Instance.GiftClickList(new List<int> { 202, 203 }, record, 1);
        UIManager.Instance.GiftClickSingle(201, null);
        UIManager.Instance.GiftClickList(new List<int> { 204 }, null, 1);
        // GiftClickList orders every id but calls back once, reporting False. The null-callback
        // calls still order 001 and 004.
        Assert.Equal(new[] { "False 007", "False 007,002,003" }, calls);
        Assert.Equal(new[] { "007", "002", "003", "001", "004" }, AndroidActivity.Orders);
    }

    [Fact]
    public void TipButtonsCallTheirCallbackWithTheTipAndCloseIt()
    {
        Play.NewRun();
        List<string> calls = new List<string>();
        GameObject shown = null;
        UIManager.Instance.ShowTip(t => calls.Add("ok"), t => { calls.Add("cancel"); shown = t; }, TipType.ConfirmCancle, "Buy more?");
        GameObject tip = Play.Obj("UIManager/Tip");
        Assert.Equal("Buy more?", Play.Text("UIManager/Tip/Label"));
        Play.Get<UIButton>("UIManager/Tip/Button_Cancel").OnClick();
        // The tip is destroyed at the end of the frame, so Unity's destroyed-object check makes
        // Assert.False pass only after Host.Frame.
        Host.Frame();
        Assert.Same(tip, shown);
        Assert.False(tip);
        Assert.Equal(new[] { "cancel" }, calls);

        UIManager.Instance.ShowTip(null, null, TipType.Confirm, "Go to the shop");
        tip = Play.Obj("UIManager/Tip");
        // A Confirm-only tip is built without a cancel button.
        Assert.Null(tip.transform.FindChild("Button_Cancel"));
        Play.Get<UIButton>("UIManager/Tip/Button_Confirm").OnClick();
        Host.Frame();
        Assert.False(tip);
    }

    [Fact]
    public void PanelsAreMadeUnderTheUIManagerWhichOutlivesScenesButNotARun()
    {
        Play.NewRun();
        UIManager manager = UIManager.Instance;
        XCOfficialPanel panel = manager.CreateUIManagerPanel<XCOfficialPanel>("XCOfficialPanel");
        Host.LoadLevel("Xuanzhemoshi");
        Host.Frame();
        Assert.Same(panel, Play.Get<XCOfficialPanel>("UIManager/XCOfficialPanel"));
        Assert.Same(manager, UIManager.Instance);

        Play.NewRun();
        // A new run destroys the old manager, so its reference tests false, and Instance creates a
        // new one.
        Assert.False(manager);
        Assert.True(UIManager.Instance);
        Assert.NotSame(manager, UIManager.Instance);
    }

    [Fact]
    public void LevelAwardsAreReadFromTheDataFile()
    {
        Dictionary<int, LevelPassData> levels = ConfigDataT<LevelPassData>.dataMap;
        // The data file has 30 levels. Level 5 awards gift ids 204 and 208, one each, while level
        // 1 awards only 204.
        Assert.Equal(30, levels.Count);
        Assert.Equal(new Dictionary<int, int> { { 204, 1 } }, levels[1].getAward);
        Assert.Equal(new Dictionary<int, int> { { 204, 1 }, { 208, 1 } }, levels[5].getAward);
    }
}
