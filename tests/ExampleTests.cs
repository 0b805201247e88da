using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ExampleTests
{
    static string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (string line in lines) Program.Run(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void CommandsReachTheGameAndMistakesAreReported()
    {
        Play.NewRun();
        string output = Run("show PanelUI/_goldNumber", "click PanelUI/Button_right OnZhuoButton", "wait 0.5",
            "show PanelUI/Button_right/_biaoti", "click PanelUI/Nothing OnZhuoButton", "click PanelUI/Button_right NoSuchMethod", "load 1001_1");
        Assert.Contains("_goldNumber pos (0, 0, 0) scale (1, 1, 1) text \"20000\"", output);
        Assert.Contains("sprite \"logo_baoshijie\"", output);
        Assert.Contains("no object at PanelUI/Nothing", output);
        Assert.Contains("Button_right has no method NoSuchMethod", output);
        Assert.Equal("1001_1", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("Button_Socket"));
    }
}
