/*
 * Seeds PlayerPrefs, drives the game through the GameTest harness with PlayStage and scripted Run
 * commands, then checks labels, scene fields, singletons, PlayerPrefs and the text collected in
 * Printed. Singleton instances such as MissionReader and GameController are read and set directly,
 * so a test can pick a mission and stage before asking for it.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void MissionReader_ReadsMissionsStagesWavesAndEnemies()
    {
        // The asserts expect three missions in the loaded data, each with exactly two stages.
        MissionReader reader = Singleton<MissionReader>.Instance;
        Assert.Equal(3, reader.missions.Count);
        Assert.All(reader.missions, mission => Assert.Equal(2, mission.stages.Count));
        // The stage comes from both the reader's current mission and the controller's
        // selectedStage, so both must be set before getCurrentStage.
        reader.setCurrentMission(1);
        Singleton<GameController>.Instance.selectedStage = 2;
        Stage stage = reader.getCurrentStage();
        Assert.Equal(new[] { 2, 3 }, stage.waves.ConvertAll(wave => wave.enemies.Count));
        // The stage's waves hold 2 and 3 enemies, and totalEnemies is 2 + 3 = 5.
        Assert.Equal(5, stage.totalEnemies);
        Assert.Equal(1.6f, stage.fpsY);
        Enemy enemy = stage.waves[1].enemies[0];
        Assert.Equal("Soldier", enemy.prefabName);
        Assert.Equal(6, enemy.damage);
        Assert.Equal(4.5f, enemy.speed);
        // The position is compared through its ToString form, which prints one decimal per axis.
        Assert.Equal("(-5.0, 0.0, 36.0)", enemy.pos.ToString());
    }

    [Fact]
    public void MissionSelection_AnEarlierMissionStartsAtItsFirstStage()
    {
        // Even with "2_2" unlocked, clicking Mission1 is expected to give stage 1.
        PlayerPrefs.SetString("unlockedMissions", "2_2");
        Run("load MissionSelection", "wait 0.02", "send Mission1 OnClick");
        Assert.Equal(1, Singleton<GameController>.Instance.SelectedMission);
        Assert.Equal(1, Singleton<GameController>.Instance.selectedStage);
    }

    [Fact]
    public void Waves_TheKillTargetAddsUpTheWavesSoFar()
    {
        PlayerPrefs.SetString("unlockedMissions", "1_2");
        PlayStage(1);
        // After the spray, the waits and one head shot, the label reads three kills, yet the
        // mission is not cleared and no MissionCompleteUI exists.
        Run("send UIRoot SprayTapped", "wait 3.7", "aim Head", "press Fire", "release Fire", "wait 2.5");
        Assert.Equal("3", Label("Kills"));
        Assert.False(Scene.isMissionCleared);
        Assert.Null(Find("MissionCompleteUI"));
    }

    [Fact]
    public void Enemies_AreCountedOnceHoweverTheyDie()
    {
        PlayerPrefs.SetInt("CurrentWeapon", 3);
        PlayStage(1);
        // Both shots together are expected to give one kill and zero head shots; the spray then
        // adds exactly one more kill.
        Run("aim Body", "press Fire", "release Fire", "wait 0.2", "aim Head", "press Fire", "release Fire");
        Assert.Equal("1", Label("Kills"));
        Assert.Equal(0, Scene.headShotsCount);
        Run("send UIRoot SprayTapped", "wait 1.7");
        Assert.Equal("2", Label("Kills"));
    }

    [Fact]
    public void BodyHits_TakeTheEnemysHitFactor()
    {
        PlayerPrefs.SetString("unlockedMissions", "2_1");
        PlayStage(2);
        Run("aim Body", "press Fire", "release Fire");
        // The last argument compares to 3 decimal places.
        Assert.Equal(0.73f, Find("EnemyHealthBar").GetComponent<UISlider>().sliderValue, 3);
    }

    [Fact]
    public void Interstitial_IsSkippedOnceAddsAreBought()
    {
        PlayerPrefs.SetInt("AddsBought", 1);
        PlayStage(1);
        // The analytics line shows the stage did load, so the missing ad line is not from an early
        // failure.
        Assert.DoesNotContain("ad: interstitial", Printed);
        Assert.Contains("analytics: screen GamePlay", Printed);
    }

    [Fact]
    public void AutoBuy_RefillsAnEmptyGun()
    {
        PlayerPrefs.SetInt("autoBuy", 0);
        PlayStage(1);
        // After this hold, the label reads 30 with autoBuy at 0, and one more shot takes it to 29.
        Run("aim UICamera", "press Fire", "wait 4.7", "release Fire");
        Assert.Equal("30", Label("Bullets"));
        Run("wait 0.2", "press Fire", "release Fire");
        Assert.Equal("29", Label("Bullets"));
    }

    [Fact]
    public void Store_LockFollowsProgressAndTheSixteenthHiddenPressGivesPoints()
    {
        PlayerPrefs.SetString("unlockedMissions", "2_1");
        Run("load Store", "wait 0.02");
        Assert.False(Find("Store").GetComponent<StoreUIController>().Lock.activeSelf);
        // Fifteen presses leave 500 points; the sixteenth brings it to 1500, and totalPoints is
        // saved with the same value.
        for (int i = 0; i < 15; i++)
            Run("send Store HiddenPressed");
        Assert.Equal("500", Label("Points"));
        Run("send Store HiddenPressed");
        Assert.Equal("1500", Label("Points"));
        Assert.Equal(1500, PlayerPrefs.GetInt("totalPoints"));
        Run("send Store BackPressed", "wait 1");
        Assert.Equal("MissionSelection", PlayerLoop.sceneName);
    }

    [Fact]
    public void Host_ReportsUnknownCommandsAndObjectsAndGoesOn()
    {
        // The script goes on after each reported error, so show still prints the scene name and
        // its objects indented by two spaces.
        Run("jump", "send Nobody Play", "wait 2.1", "show");
        Assert.Contains("unknown command: jump", Printed);
        Assert.Contains("no object: Nobody", Printed);
        // Carriage returns are stripped so the checks hold for either line ending.
        Assert.Contains("scene: MainMenu\n", Printed.Replace("\r", ""));
        Assert.Contains("\n  PlayButton\n", Printed.Replace("\r", ""));
    }
}
