// Stand-in for DMAD, the studio's ad manager: a plain one that shows no ad and prints one line a call.
// ShowInterstitial reports every placement shown, so the loading overlays run.
using System;

public class DMAD
{
    public static DMAD Instance { get; } = new DMAD();

    public bool ShowInterstitial(string placement)
    {
        Console.WriteLine("DMAD.ShowInterstitial " + placement);
        return true;
    }

    public void LogScreen(string screen) { Console.WriteLine("DMAD.LogScreen " + screen); }

    public string ShowRateUs()
    {
        Console.WriteLine("DMAD.ShowRateUs");
        return "http://www.studio-games.example/rate-us/";
    }

    public string ShowMoreFun()
    {
        Console.WriteLine("DMAD.ShowMoreFun");
        return "http://www.studio-games.example/more-games/";
    }
}
