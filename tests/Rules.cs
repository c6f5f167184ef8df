using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class Rules : Play
{
    [Fact]
    public void AHoldWhoseWindowLapsesStartsAgain()
    {
        Start("sclevel");
        Do("tap Lv2 69", "wait 3.1", "tap Lv2");
        Assert.True(Shown("Lv2"));
        Assert.Equal(1f / 70f, Fill("Lv2 bar"), 4);

        Start("scupgrade", ("PLYSTEEL", 50), ("PLYGUNPOWDER", 50), ("PLYTOOLKIT", 50));
        Do("look GUNPOWER", "wait 1.65", "look Steel", "wait 3.1", "look GUNPOWER", "wait 0.02");
        Assert.Equal(0, Int("GUNPOWERLV"));
        Assert.Equal(0.01f, Fill("Gunpower bar"), 4);

        Start("scmain");
        Do("tap Start 2", "wait 5.1", "tap Start", "wait 1.1");
        Assert.False(Shown("Easy"));
    }

    [Fact]
    public void MainMenuUpgradeAndBackLoadTheirScenesAndTheAndroidBackKeyQuits()
    {
        Start("scmain");
        Do("tap Upgrade 3", "wait 1.1");
        Assert.Equal("scupgrade", Host.Scene);

        Start("scmain");
        Do("tap Start 3", "wait 1.1", "tap Back");
        Assert.False(Shown("Back"));

        foreach (string scene in new[] { "scmain", "scplay", "scplayhard" })
        {
            Start(scene);
            Do("wait 0.1");
            Host.Platform = RuntimePlatform.Android;
            Do("wait 0.02");
            Assert.False(Host.Quitting);
            Host.HeldKeys.Add(KeyCode.Escape);
            Do("wait 0.02");
            Assert.True(Host.Quitting);
            Host.Quitting = false;
            Host.HeldKeys.Clear();
            Host.Platform = RuntimePlatform.LinuxPlayer;
        }
    }

    [Theory]
    [InlineData("GUNPOWER", "GUNPOWERLV", 8, 10, "RPMLV", "PLYSTEEL=100 PLYGUNPOWDER=100 PLYTOOLKIT=100")]
    [InlineData("BULB", "BULBLV", 1, 2, "FLASHLV", "PLYSTEEL=30 PLYGLASS=30 PLYTOOLKIT=30")]
    [InlineData("FULLHP", "FULLHPLV", 2, 4, "LUCKEYLV", "PLYFOOD=70")]
    [InlineData("BARRELPOWER", "BARRELPOLV", 4, 6, "BARRELAREALV", "PLYSTEEL=20 PLYPLASTIC=35 PLYGLASS=20 PLYGUNPOWDER=20 PLYTOOLKIT=20")]
    [InlineData("BARRICATE", "BARRICATELV", 1, 2, null, "PLYSTEEL=100 PLYPLASTIC=200 PLYGLASS=150 PLYGUNPOWDER=100 PLYTOOLKIT=100")]
    public void EachUpgradeStepCostsItsPriceAndRaisesItsLevels(string button, string level, int from, int to, string mirror, string costs)
    {
        string[] balances = { "PLYSTEEL", "PLYGLASS", "PLYPLASTIC", "PLYGUNPOWDER", "PLYTOOLKIT", "PLYFOOD" };
        Start("scupgrade", balances.Select(b => (b, 500f)).Append((level, from)).Append((mirror ?? level, from)).ToArray());
        Do("look " + button, "wait 1.67");
        Assert.Equal(to, Int(level));
        if (mirror != null) Assert.Equal(to, Int(mirror));
        var cost = costs.Split(' ').Select(c => c.Split('=')).ToDictionary(c => c[0], c => float.Parse(c[1]));
        foreach (string b in balances) Assert.Equal(500f - cost.GetValueOrDefault(b), Float(b));
        Assert.Equal("buy", GameObject.Find(button).GetComponent<AudioSource>().lastPlayed.name);
    }

    [Theory]
    [InlineData("GUNPOWER", "GUNPOWERLV", "PLYTOOLKIT", "Gunpower")]
    [InlineData("BULB", "BULBLV", "PLYGLASS", "Bulb")]
    [InlineData("FULLHP", "FULLHPLV", "PLYFOOD", "FullHP")]
    [InlineData("BARRELPOWER", "BARRELPOLV", "PLYPLASTIC", "Barrel")]
    [InlineData("BARRICATE", "BARRICATELV", "PLYGLASS", "Barricade")]
    public void APurchaseShortOfAnyBalanceIsRefusedAndKeepsBalancesAndLevel(string button, string level, string shortOf, string label)
    {
        string[] balances = { "PLYSTEEL", "PLYGLASS", "PLYPLASTIC", "PLYGUNPOWDER", "PLYTOOLKIT", "PLYFOOD" };
        Start("scupgrade", balances.Select(b => (b, b == shortOf ? 9f : 500f)).ToArray());
        Do("look " + button, "wait 1.67");
        Assert.Equal(0, Int(level));
        foreach (string b in balances) Assert.Equal(b == shortOf ? 9f : 500f, Float(b));
        Assert.Equal("refuse", GameObject.Find(button).GetComponent<AudioSource>().lastPlayed.name);
        Assert.Equal(0f, Fill(label + " bar"));
    }

    [Theory]
    [InlineData("GUNPOWER", "GUNPOWERLV", 10, "Gunpower")]
    [InlineData("BULB", "BULBLV", 5, "Bulb")]
    [InlineData("FULLHP", "FULLHPLV", 10, "FullHP")]
    [InlineData("BARRELPOWER", "BARRELPOLV", 10, "Barrel")]
    [InlineData("BARRICATE", "BARRICATELV", 2, "Barricade")]
    public void AMaxedLevelBuysNothing(string button, string level, int max, string label)
    {
        Start("scupgrade", ("PLYSTEEL", 500), ("PLYGLASS", 500), ("PLYPLASTIC", 500), ("PLYGUNPOWDER", 500), ("PLYTOOLKIT", 500), ("PLYFOOD", 500),
            (level, max), ("BARRELAREALV", 10));
        Do("look " + button, "wait 2");
        Assert.Equal(max, Int(level));
        Assert.Equal(500f, Float("PLYSTEEL"));
        Assert.Equal(500f, Float("PLYFOOD"));
        Assert.Contains("MAX", Text(label + " cost"));
        Assert.Equal(1f, Fill(label + " bar"));
    }
}
