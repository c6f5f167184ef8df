/*
 * Drives each job a player can reach, each from its scene's start, through the helpers of Play:
 * Start seeds preferences and loads a scene, Do feeds taps, gazes and waits, and the checks read
 * texts, fill bars, object counts and saved preferences. Timings are pinned as windows: a wait
 * just short of a threshold, a check, then a wait past it and the opposite check. A test that
 * calls Start twice keeps the preferences of its first part in the second, since only the
 * constructor clears them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test a job, each from the job's start, as a player would reach it.</summary>
public class Jobs : Play
{
    [Fact]
    public void MainMenuShowsTheLevelGridOneSecondAfterThreeTapsAndLevelBackReloadsIt()
    {
        Start("scmain");
        Do("tap Start 3");
        Assert.False(Shown("Easy"));
        Do("wait 1");
        Assert.True(Shown("Easy"));
        Assert.False(Shown("Start"));
        Do("tap LevelBack", "wait 1.1");
        Assert.True(Shown("Start"));
        Assert.False(Shown("Easy"));
    }

    [Fact]
    public void LevelButtonSwapsTheCanvasesAfter70TapsAndKeepsItsLevel()
    {
        Start("sclevel");
        Do("tap Lv12 69");
        // The trailing count is the number of taps: after 69 of them the bar reads 69/70 (about
        // 0.9857, checked to 4 places), so the 70th tap completes the hold.
        Assert.Equal(69f / 70f, Fill("Lv12 bar"), 4);
        Assert.False(Shown("Easy"));
        Do("tap Lv12");
        Assert.True(Shown("Easy"));
        Assert.False(Shown("Lv12"));
        // The level number taken from the button, 12 for Lv12, is saved under LV.
        Assert.Equal(12, Int("LV"));
    }

    [Fact]
    public void LevelSelectBackBringsTheGridBackAfter70Taps()
    {
        Start("sclevel");
        // Both holds take 70 taps, and after 69 on Back the grid is still hidden.
        Do("tap Lv1 70", "tap Back 69");
        Assert.False(Shown("Lv1"));
        Do("tap Back");
        Assert.True(Shown("Lv1"));
        Assert.False(Shown("Easy"));
    }

    [Fact]
    public void ModeSelectSetsHardAndLoadsTheRound()
    {
        Start("sclevel");
        // On the level select, Hard loads its scene with no delay, since the scene is checked
        // straight after the taps.
        Do("tap Lv2 70", "tap Hard 70");
        Assert.Equal("scplayhard", Host.Scene);
        Assert.Equal(1, Int("HARD"));

        // HARD is still 1 from the first part, so the 0 read below shows that Easy writes 0 rather
        // than leaving the key unset.
        Start("scmain");
        // From the main menu's grid, Easy needs only 3 taps, but the scene loads only after a
        // further 1 s wait.
        Do("tap Start 3", "wait 1.1", "tap Easy 3");
        Assert.Equal("scmain", Host.Scene);
        Do("wait 1.1");
        Assert.Equal("scplay", Host.Scene);
        Assert.Equal(0, Int("HARD"));
    }

    [Fact]
    public void UpgradeLoadsTheShopBackscTheMenuAndBackTheLevelSelect()
    {
        Start("sclevel");
        Do("tap Upgrade 70");
        Assert.Equal("sclevel", Host.Scene);
        // The purchase sound plays at once, while the scene change waits 0.5 s.
        Assert.Equal("upgrade", GameObject.Find("Upgrade").GetComponent<AudioSource>().lastPlayed.name);
        Do("wait 0.5");
        Assert.Equal("scupgrade", Host.Scene);
        // The shop's back button is worked by gaze, not taps: 1.7 s of looking returns to the
        // level select.
        Do("look BACKBTN", "wait 1.7");
        Assert.Equal("sclevel", Host.Scene);
        Do("tap Backsc 70", "wait 0.5");
        Assert.Equal("scmain", Host.Scene);
    }

    [Fact]
    public void ShopBuysGunpowerAfter100ClicksOfGaze()
    {
        // Balances of 12, 13 and 14 fall to 2, 3 and 4, so one step costs 10 each of steel,
        // gunpowder and toolkit. Both GUNPOWERLV and RPMLV rise from 0 to 2.
        Start("scupgrade", ("PLYSTEEL", 12), ("PLYGUNPOWDER", 13), ("PLYTOOLKIT", 14));
        // The purchase lands between 1.65 and 1.67 s of gaze.
        Do("look GUNPOWER", "wait 1.65");
        Assert.Equal(0, Int("GUNPOWERLV"));
        Do("wait 0.02");
        Assert.Equal((2, 2), (Int("GUNPOWERLV"), Int("RPMLV")));
        Assert.Equal((2f, 3f, 4f), (Float("PLYSTEEL"), Float("PLYGUNPOWDER"), Float("PLYTOOLKIT")));
        Do("wait 0.02");
        // With the stored level at 2, the label reads LV.1, and the next step's steel price has
        // become 30.
        Assert.Contains("LV.1<", Text("Gunpower LV"));
        Assert.Contains("Steel : 30", Text("Gunpower cost"));
        Assert.Equal("steel = 2", Text("Steel"));
        // At barricade level 0 the price is 50 steel, 100 plastic and 75 glass. The second part
        // checks that it doubles at level 1.
        Assert.Contains("Steel : 50\nPlastic : 100\nGlass : 75\n", Text("Barricade cost"));

        Start("scupgrade", ("BARRICATELV", 1));
        Do("wait 0.02");
        Assert.Contains("Steel : 100\nPlastic : 200\nGlass : 150\n", Text("Barricade cost"));
    }

    [Fact]
    public void RoundManagerSpawnsMonstersAndBarrelsByLevelAndShowsTheHud()
    {
        Start("scplay", ("LV", 2), ("BARRELAREALV", 2), ("PLYFOOD", 3.5f));
        // With LV 2 the first monster appears between 5.8 and 6.0 s.
        Do("wait 5.8");
        Assert.Equal(0, Count("monster(Clone)"));
        Do("wait 0.2");
        Assert.Equal(1, Count("monster(Clone)"));
        Assert.Contains("LV : 2<", Text("LV"));
        Assert.Contains(">3.5<", Text("Food"));
        // With BARRELAREALV 2 the first barrel appears between 25.9 and 26.1 s. Another test sees
        // it by 30.1 s at level 0, and another by 22.1 s at level 4.
        Do("wait 19.9");
        Assert.Equal(0, Count("barrel(Clone)"));
        Do("wait 0.2");
        Assert.Equal(1, Count("barrel(Clone)"));
    }

    [Fact]
    public void GunShotsDealDamageByGunpowerAtTheRateOfRpm()
    {
        Start("scplay", ("GUNPOWERLV", 2), ("RPMLV", 2));
        Do("look monster(Clone)", "wait 7.4");
        // The monster's maximum HP is 40 at LV 0. Elsewhere it is 47 at LV 1 and 110 at LV 10,
        // which fits 40 plus 7 a level.
        Assert.Contains("HP : 40 / 40<", Text("monster HP text"));
        Do("wait 0.1");
        // The second figure is the current HP, which has fallen from 40 to 4 within the 0.1 s
        // after 7.4 s.
        Assert.Contains("HP : 40 / 4<", Text("monster HP text"));
        Assert.Equal(1, Count("blood(Clone)"));
        Assert.Equal("shot", GameObject.Find("Gaze").GetComponent<AudioSource>().lastPlayed.name);
    }

    [Fact]
    public void MonstersWalkToThePlayerPunchAndDieWhenShot()
    {
        Start("scplay", ("LV", 1));
        Do("look monster(Clone)", "wait 6.3");
        Assert.Contains("HP : 47 / 47<", Text("monster HP text"));
        Do("wait 9");
        Assert.Equal("Killcount = 1", Text("Kills"));
        // The monster was shot dead before it could punch, so the player's HP bar is still full.
        Assert.Equal(1f, Fill("HP bar"));
        Do("look WALL");
        // Polls once a second, for up to 60 s, until the first punch lands. At LV 1 a punch costs
        // 0.06, so one or two punches in the last second leave 0.94 or 0.88.
        for (int i = 0; i < 60 && Fill("HP bar") == 1f; i++) Do("wait 1");
        Assert.Contains(System.Math.Round(Fill("HP bar"), 4), new[] { 0.94, 0.88 });
    }

    [Fact]
    public void PlayerWinsAfterTenKillsAndIsPaid()
    {
        Start("scplay");
        Do("look monster(Clone)");
        // Polls once a second, for up to 300 s, for the result to show. At LV 0 the round is won
        // after 10 kills.
        for (int i = 0; i < 300 && !Shown("WINLOSE"); i++) Do("wait 1");
        Assert.Equal("WIN", Text("WINLOSE"));
        Assert.Equal("Killcount = 10", Text("Kills"));
        Assert.True(Float("PLYSTEEL") > 0f);
        // A finished round leaves the time scale at 0.001, the same value the pause uses.
        Assert.Equal(0.001f, Time.timeScale);
    }

    [Fact]
    public void BarricadeOfTheBoughtLevelStandsAndTakesPunches()
    {
        Start("scplay", ("BARRICATELV", 2), ("LV", 10));
        Do("wait 0.1");
        // Only the barricade that matches the bought level, here 2, is shown. BARRICATEDES is 0
        // while it stands.
        Assert.True(Shown("barricate2"));
        Assert.False(Shown("barricate1") || Shown("barricate0"));
        Assert.Equal(0, Int("BARRICATEDES"));
        Do("wait 30");
        // After 30 s at LV 10, the barricade's bar has dropped below 1 while the player's bar is
        // still full, so the punches went to the barricade.
        Assert.True(Fill("barricate2 HP") < 1f);
        Assert.Equal(1f, Fill("HP bar"));
    }

    [Fact]
    public void BarrelTakesARandomTextureAndExplodesWhenShot()
    {
        Start("scplay");
        Do("wait 30.1");
        Assert.NotNull(GameObject.Find("barrel mesh").GetComponent<MeshRenderer>().material.mainTexture);
        Do("look barrel(Clone)", "wait 3");
        Assert.Equal(0, Count("barrel(Clone)"));
        // Shooting the barrel down takes 0.2 of the player's HP bar at barrel levels 0.
        Assert.Equal(0.8f, Fill("HP bar"), 4);
    }

    [Fact]
    public void PauseAfter100GazesAndResumeAfter100More()
    {
        Start("scplay");
        // After 1.65 s of gaze the menu is still hidden. It opens within the next 0.02 s.
        Do("look PAUSEBTN", "wait 1.65");
        Assert.False(Shown("menu"));
        Do("wait 0.02");
        Assert.True(Shown("menu"));
        Assert.Equal((1, 0.001f), (Int("PAUSE"), Time.timeScale));
        // Resuming needs the same hold, read after 1.67 s, and it resets PAUSE and the time scale.
        Do("look RESUMEBTN", "wait 1.67");
        Assert.False(Shown("menu"));
        Assert.Equal((0, 1f), (Int("PAUSE"), Time.timeScale));
    }

    [Fact]
    public void LightsGrowWithBulbAndFlashLevels()
    {
        Start("scplay", ("BULBLV", 2), ("FLASHLV", 5));
        Do("wait 0.02");
        Light bulb = GameObject.Find("bulb").GetComponent<Light>(), spot = GameObject.Find("spotlight").GetComponent<Light>();
        // Values expected at BULBLV 2 and FLASHLV 5.
        Assert.Equal((11f, 4f), (bulb.range, bulb.intensity));
        Assert.Equal((160f, 50f, 5.5f), (spot.range, spot.spotAngle, spot.intensity));
    }

    [Fact]
    public void EffectsAndDisplaysRun()
    {
        Start("scplay", ("PLYSTEEL", 5));
        // Looking at the wall for 3.05 s fires one shot, whose spark is gone within a further 1.1
        // s.
        Do("look WALL", "wait 3.05");
        Assert.Equal(1, Count("spark(Clone)"));
        Do("wait 1.1");
        Assert.Equal(0, Count("spark(Clone)"));
        Assert.Equal("60fps", Text("FPS"));
        Assert.Equal("bgm", GameObject.Find("bgm").GetComponent<AudioSource>().lastPlayed.name);
        // The stub's Gizmos only keeps the colour it was last set to, so this checks that the
        // scene set yellow.
        Assert.Equal(Color.yellow, Gizmos.color);

        // The shot at 3 s launched one bullet, which has flown along the gaze at 20 units a second since.
        Transform firePos = GameObject.Find("Gaze").GetComponent<FireCtrl>().firePos;
        Assert.Equal(1, Count("bullet(Clone)"));
        // The check passes only if the bullet is within 0.5 of the point 22.7 units along the gaze
        // from the fire position.
        Assert.True(Vector3.Distance(GameObject.Find("bullet(Clone)").transform.position, firePos.position + firePos.forward * 22.7f) < 0.5f);

        Start("scupgrade", ("PLYSTEEL", 5));
        Do("wait 0.02");
        // The shop shows the steel balance that was seeded when the scene started.
        Assert.Equal("steel = 5", Text("Steel"));
    }
}
