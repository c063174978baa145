using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state and write to the console: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a fresh game run; what the scripts log and the stand-ins print is captured.
public abstract class GameRun : IDisposable
{
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();

    protected GameRun()
    {
        Engine.NewRun();
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    // What was written since the last call.
    protected string Take()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    // The lines of the text that start with that.
    protected static int Count(string text, string start)
    {
        return text.Split(Environment.NewLine).Count(line => line.StartsWith(start));
    }

    // An Ads as the scene holds it, loaded and started.
    protected static Ads LoadAds(params (string, object)[] fields)
    {
        var ads = (Ads)Engine.Load(typeof(Ads), [("UnityID_Android", "1234"), ("AdmobID_Android", "admob-inter"),
            ("AdmobID_Banner_Android", "admob-banner"), ("adsEvery", 3), ("adsCrossPromotionEvery", 2), .. fields]);
        Engine.Frame();
        return ads;
    }
}
