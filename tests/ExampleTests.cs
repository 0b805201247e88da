/*
 * Drives the example's text commands through Program.Run, and through Program.Main reading
 * Console.In. It then checks both the printed output and the game state the commands leave.
 * Capture redirects Console.Out into a StringWriter for the length of one action.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ExampleTests
{
    static string Capture(Action action)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            // Restoring in finally keeps Console.Out pointing at the real console for later tests
            // even when a command throws.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static string Run(params string[] lines)
    {
        // The lines run in order inside one capture, so each command sees the state the previous
        // ones left.
        return Capture(() => { foreach (string line in lines) Program.Run(line); });
    }

    [Fact]
    public void CommandsReachTheGameAndMistakesAreReported()
    {
        Play.NewRun();
        // Bad paths and bad method names are only reported, and the run goes on: the final load
        // still switches the level.
        string output = Run("show PanelUI/_goldNumber", "click PanelUI/Button_right OnZhuoButton", "wait 0.5",
            "show PanelUI/Button_right/_biaoti", "click PanelUI/Nothing OnZhuoButton", "click PanelUI/Button_right NoSuchMethod", "load 1001_1");
        Assert.Contains("_goldNumber pos (0, 0, 0) scale (1, 1, 1) text \"20000\"", output);
        Assert.Contains("sprite \"logo_baoshijie\"", output);
        Assert.Contains("no object at PanelUI/Nothing", output);
        Assert.Contains("Button_right has no method NoSuchMethod", output);
        Assert.Equal("1001_1", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("Button_Socket"));
    }

    [Fact]
    public void ClicksNoPlayerCanMakeAreRefused()
    {
        Play.NewRun();
        Assert.Contains("error: Upgrade answers a paid order", Run("click Sprite_shuxing/Button_gaizhuang Upgrade"));
        Assert.Equal(1, Player.GetInstance()._Car1.nItemLevel_jiasu);

        Play.NewRun();
        // AddSocket is refused and the count stays 0, while launching with no missiles places
        // order "008".
        string socket = Run("load 1001_1", "click HUD/Button_Socket AddSocket", "click HUD/Button_Socket LaunchSocket");
        Assert.Contains("error: AddSocket answers a paid order", socket);
        Assert.Equal("0", Play.Text("HUD/Button_Socket/Label_Num"));
        Assert.Equal(new[] { "008" }, AndroidActivity.Orders);

        Play.NewRun("Garage", p => p.SetItemNum(1, 2));
        string output = Run("load 1000", "set PlayerCar Transform.localPosition 0,0,30", "wait 0.1", "click HUD/Button_Socket LaunchSocket");
        Assert.Contains("error: Button_Socket is disabled", output);
        Assert.Equal(0, Play.Get<LaunchSocket>("PlayerCar")._launchCount);
    }

    [Fact]
    public void TheCommandLineGivesTheScreenWidthAndShowPrintsTheWheels()
    {
        Play.NewRun();
        TextReader input = Console.In;
        // Main must return once the scripted reader runs out, or this test would not end.
        Console.SetIn(new StringReader("show PanelUI/InitGuanKa\nload 1001_1\ndrag 2\ndrag 3\nshow PlayerCar\n"));
        string output;
        try
        {
            output = Capture(() => Program.Main(new[] { "width", "1920" }));
        }
        finally
        {
            Console.SetIn(input);
        }
        Assert.Contains("Button_kaishi pos (0, -100, 0)", output);
        Assert.Contains("_huadongtiao pos (100, 0, 0)", output);
        // Two drags of 2 and 3 leave the front wheel at angle 5, matching the mouse steering in
        // the race tests.
        Assert.Contains("WheelFL pos (0, 0, 0) scale (1, 1, 1) angle 5", output);
    }
}
