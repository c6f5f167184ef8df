/*
 * Checks the rules the jobs rest on: tap and gaze holds that lapse and start over, menu navigation
 * and the Android back key, and each shop step with its price, refusal and cap. RoundRules covers
 * a round's payouts, punches, barricade falls, barrel blasts, pause undo and hard-mode spawns.
 * Each theory runs one data row per upgrade or scene through the same steps, so the button name,
 * preference keys and label prefix in a row must match the scene's objects.
 */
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
        // A 3.1 s gap lets the 69 taps lapse, so the 70th tap counts as the first again and leaves
        // the bar at 1/70.
        Do("tap Lv2 69", "wait 3.1", "tap Lv2");
        Assert.True(Shown("Lv2"));
        Assert.Equal(1f / 70f, Fill("Lv2 bar"), 4);

        Start("scupgrade", ("PLYSTEEL", 50), ("PLYGUNPOWDER", 50), ("PLYTOOLKIT", 50));
        // Looking away for 3.1 s discards the gaze built up so far, so one more step back on the
        // button reads 0.01, one hundredth of the hold.
        Do("look GUNPOWER", "wait 1.65", "look Steel", "wait 3.1", "look GUNPOWER", "wait 0.02");
        Assert.Equal(0, Int("GUNPOWERLV"));
        Assert.Equal(0.01f, Fill("Gunpower bar"), 4);

        Start("scmain");
        // The same lapse resets the main menu's three-tap count: 2 taps, a 5.1 s pause, then 1 tap
        // does not open the grid.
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
        // On the main menu's grid a single tap on Back hides it again.
        Assert.False(Shown("Back"));

        // Each pass sets the static Host fields itself and restores them at the end, because the
        // constructor's reset runs only once per test.
        foreach (string scene in new[] { "scmain", "scplay", "scplayhard" })
        {
            Start(scene);
            Do("wait 0.1");
            Host.Platform = RuntimePlatform.Android;
            // Android alone does not quit. Quitting needs Escape held as well, and each scene is
            // checked within 0.02 s.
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
        // Every balance starts at 500. Both the level key and its paired key start at from. With
        // no pair, the level key is simply written twice.
        Start("scupgrade", balances.Select(b => (b, 500f)).Append((level, from)).Append((mirror ?? level, from)).ToArray());
        Do("look " + button, "wait 1.67");
        Assert.Equal(to, Int(level));
        if (mirror != null) Assert.Equal(to, Int(mirror));
        // Parses "PLYSTEEL=100 PLYGLASS=30" into a key-to-price map. A balance not listed keeps
        // all 500, since GetValueOrDefault gives 0 for it. For example, GUNPOWER from 8 to 10
        // leaves 400 steel and 500 food.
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
        // Only the balance named by shortOf is set to 9, below every price. The expected refusal
        // shows that each balance is checked, not just the first.
        Start("scupgrade", balances.Select(b => (b, b == shortOf ? 9f : 500f)).ToArray());
        Do("look " + button, "wait 1.67");
        Assert.Equal(0, Int(level));
        foreach (string b in balances) Assert.Equal(b == shortOf ? 9f : 500f, Float(b));
        Assert.Equal("refuse", GameObject.Find(button).GetComponent<AudioSource>().lastPlayed.name);
        // After a refused hold the bar reads 0.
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
        // BARRELAREALV is also set to 10, the cap, beside the level under test.
        Start("scupgrade", ("PLYSTEEL", 500), ("PLYGLASS", 500), ("PLYPLASTIC", 500), ("PLYGUNPOWDER", 500), ("PLYTOOLKIT", 500), ("PLYFOOD", 500),
            (level, max), ("BARRELAREALV", 10));
        // The 2 s hold is longer than the 1.67 s that completes a purchase elsewhere, yet neither
        // balance moves.
        Do("look " + button, "wait 2");
        Assert.Equal(max, Int(level));
        Assert.Equal(500f, Float("PLYSTEEL"));
        Assert.Equal(500f, Float("PLYFOOD"));
        Assert.Contains("MAX", Text(label + " cost"));
        Assert.Equal(1f, Fill(label + " bar"));
    }
}

/// <summary>
/// Exercises the in-round rules, mostly by seeding levels and polling until an event occurs.
/// </summary>
public class RoundRules : Play
{
    /// <summary>
    /// Counts a kill by sending the player object its death message directly, without a shot.
    /// </summary>
    static void Kill() => GameObject.FindWithTag("Player").SendMessage("OnMonsterDie");

    /// <summary>
    /// The order here, plastic, steel, food, glass, gunpowder, toolkit, must match the low and span
    /// arrays below.
    /// </summary>
    static float[] Totals() => new[] { "PLYPLASTIC", "PLYSTEEL", "PLYFOOD", "PLYGLASS", "PLYGUNPOWDER", "PLYTOOLKIT" }.Select(Float).ToArray();

    [Fact]
    public void KillsPayWithinTheirRangesAndTheWinAt10Plus5LvKillsAddsItsBonus()
    {
        // With LV 2 the win comes at 10 + 5 × 2 = 20 kills.
        Start("scplay", ("LV", 2), ("LUCKEYLV", 4), ("HARD", 1));
        Do("wait 0.1");
        // Each kill pays resource r between low[r] and low[r] + span[r]; for plastic that is 0.68
        // to 1.68.
        float[] low = { 0.68f, 0.68f, 2.54f, 0.6f, 0.6f, 1.18f }, span = { 1f, 1f, 1.4f, 0.8f, 1f, 1.8f };
        for (int kill = 1; kill <= 20; kill++)
        {
            float[] before = Totals();
            Kill();
            float[] paid = Totals().Zip(before, (a, b) => a - b).ToArray();
            float bonus = kill == 20 ? 8f : 0f;
            for (int r = 0; r < 6; r++)
                Assert.InRange(paid[r], low[r] + bonus - 1e-4f, low[r] + span[r] + bonus + (kill == 20 ? 5f : 0f) + 1e-4f);
            Do("wait 0.02");
            // The canvas checked here is shown after the 20th kill and after no earlier one.
            Assert.Equal(kill == 20, Shown("canvase"));
        }
        Assert.Equal("Killcount = 20", Text("Kills"));
        // The win screen shows within 6 s of the 20th kill, and PAUSE is then 1.
        Do("wait 6");
        Assert.Equal("WIN", Text("WINLOSE"));
        Assert.Equal(1, Int("PAUSE"));
    }

    [Theory]
    [InlineData("scplay")]
    [InlineData("scplayhard")]
    public void PunchesCost5PlusLvAndAnEmptyHpLosesTheRound(string scene)
    {
        Start(scene, ("LV", 4));
        Do("look WALL");
        for (int i = 0; i < 120 && Fill("HP bar") == 1f; i++) Do("wait 1");
        // At LV 4 a punch costs 5 + 4 = 9% of the HP bar. The loss divided by 0.09 must be a whole
        // number of at least 1.
        float punches = (1f - Fill("HP bar")) / 0.09f;
        Assert.True(punches > 0.999f && Math.Abs(punches - MathF.Round(punches)) < 1e-3f);
        // Polls once a second, for up to 120 s, until the round ends. Losing also leaves
        // ATTACKSOUND at 0.
        for (int i = 0; i < 120 && !Shown("WINLOSE"); i++) Do("wait 1");
        Assert.Equal("LOSE", Text("WINLOSE"));
        Assert.Equal(0.001f, Time.timeScale);
        Assert.Equal(0, Int("ATTACKSOUND"));
    }

    [Theory]
    [InlineData("scplay", "barricate1", "BARRICATEDES", "monster(Clone)")]
    [InlineData("scplayhard", "barricate01", "BARRICATEDES0", "monsterback(Clone)")]
    public void ABarricadesFallTurnsTheMonstersToThePlayer(string scene, string barricade, string flag, string monster)
    {
        Start(scene, ("BARRICATELV", 1), ("LV", 10));
        Do("wait 0.1");
        Assert.Equal(0, Int(flag));
        // Polls every 0.5 s, for up to 100 s, until the flag marks the barricade as fallen.
        for (int i = 0; i < 200 && Int(flag) == 0; i++) Do("wait 0.5");
        Assert.Equal(1, Int(flag));
        Do("wait 1.2");
        Assert.False(Shown(barricade));
        var monsters = UnityEngine.Object.FindObjectsOfType<NavMeshAgent>().Where(a => a.name == monster).ToArray();
        Assert.NotEmpty(monsters);
        // Each agent with the monster's name now heads for the origin, to within 3 decimal places.
        Assert.All(monsters, a => Assert.Equal(0f, a.destination.magnitude, 3));
    }

    [Fact]
    public void ABarrelBlastHurtsEveryMonsterAndThePlayerByTheBarrelLevels()
    {
        Start("scplay", ("LV", 3), ("BARRELPOLV", 4), ("BARRELAREALV", 4));
        Do("wait 22.1");
        GameObject barrel = GameObject.Find("barrel(Clone)");
        int monsters = Count("monster(Clone)");
        // Waits until at least three monsters are up, so "every monster" covers more than one.
        Assert.True(monsters >= 3);
        barrel.SendMessage("OnDamage");
        Do("wait 0.02");
        Assert.Equal(0.88f, Fill("HP bar"), 4);
        // At LV 3 a monster's maximum HP is 40 + 7 × 3 = 61, and 6 of it is left. The blast at
        // BARRELPOLV 4 therefore dealt 55, and the player's bar fell by 0.12.
        Assert.Equal(monsters, UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Image>().Count(i => i.name == "monster HP" && Math.Abs(i.fillAmount - 6f / 61f) < 1e-4f));
        Assert.Equal(0, Count("barrel(Clone)"));
        Assert.Equal(1, Count("explosion(Clone)"));
        Do("wait 2.9");
        // The explosion is removed between 2.92 and 3.12 s after it was spawned.
        Assert.Equal(1, Count("explosion(Clone)"));
        Do("wait 0.2");
        Assert.Equal(0, Count("explosion(Clone)"));
    }

    [Theory]
    [InlineData("scplay", "RESTARTBTN", "scplay")]
    [InlineData("scplayhard", "RESTARTBTN", "scplayhard")]
    [InlineData("scplay", "BACKBTN", "sclevel")]
    public void RestartAndBackUndoThePause(string scene, string button, string loads)
    {
        Start(scene);
        Do("look PAUSEBTN", "wait 1.7");
        Assert.Equal((1, 0.001f), (Int("PAUSE"), Time.timeScale));
        Do("look " + button, "wait 1.65");
        // After 1.65 s of gaze the scene has not changed yet. It loads within the next 0.02 s and
        // clears the pause.
        Assert.Equal(scene, Host.Scene);
        Do("wait 0.02");
        Assert.Equal(loads, Host.Scene);
        Assert.Equal((0, 1f), (Int("PAUSE"), Time.timeScale));
    }

    [Fact]
    public void HardRoundSpawnsFromBothSidesAtTheHardInterval()
    {
        Start("scplayhard", ("LV", 10), ("HARD", 1));
        // The hard round at LV 10 spawns nothing by 9.4 s, and by 9.6 s it has one monster from
        // each side.
        Do("wait 9.4");
        Assert.Equal(0, Count("monster(Clone)") + Count("monsterback(Clone)"));
        Do("wait 0.2");
        Assert.Equal((1, 1), (Count("monster(Clone)"), Count("monsterback(Clone)")));
        Assert.Contains("HP : 110 / 110<", Text("monsterback HP text"));
    }
}
