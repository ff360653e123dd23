using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job the game offers, through the host's scenes and commands.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void Start_FillsTheLoadingBarSavesFirstRunValuesAndOpensTheMainMenu()
    {
        Run("wait 1");
        Assert.Equal("Loading", PlayerLoop.sceneName);
        Assert.InRange(Find("Bar").GetComponent<UISlider>().sliderValue, 0.45f, 0.55f);
        Assert.InRange(int.Parse(Label("Percent").TrimEnd('%')), 45, 55);
        Assert.Equal(500, PlayerPrefs.GetInt("totalPoints", -1));
        Assert.Equal(1, PlayerPrefs.GetInt("totalHealth", -1));
        Assert.Equal(2, PlayerPrefs.GetInt("totalSprays", -1));
        Run("wait 1.1");
        Assert.Equal("MainMenu", PlayerLoop.sceneName);
        Assert.Equal(1, TimesPrinted("scene: MainMenu"));
    }

    [Fact]
    public void MainMenu_PlaysInStartsOneSessionShowsTheBannerAndPlayLeadsToTheMissions()
    {
        Run("wait 2.1", "wait 4.5");
        Assert.Equal(0f, Find("Fader").GetComponent<TweenAlpha>().alpha);
        Assert.Equal(0f, Find("PlayButton").transform.localPosition.x);
        Assert.DoesNotContain("ad: banner", Printed);
        Run("wait 0.1");
        Assert.Contains("ad: banner", Printed);
        Run("load Store", "load MainMenu", "wait 0.02");
        Assert.Equal(1, TimesPrinted("analytics: session"));
        Assert.Equal(2, TimesPrinted("analytics: screen MainMenu"));
        Run("send MainMenu Play", "wait 1.4");
        Assert.Equal("MainMenu", PlayerLoop.sceneName);
        Run("wait 0.2");
        Assert.Equal("MissionSelection", PlayerLoop.sceneName);
    }

    [Fact]
    public void MainMenu_OpensItsPanelsAndStorePages()
    {
        Run("wait 2.1", "send MainMenu settingPressed", "send MainMenu crossPressed", "wait 0.2");
        Assert.Equal("MainMenu", Find("Settings").transform.parent.gameObject.name);
        Assert.Equal("MainMenu", Find("Quite").transform.parent.gameObject.name);
        Run("send MainMenu ratePressed", "send MainMenu moreGamesPressed", "wait 0.2");
        Assert.Equal(2, TimesPrinted("open url: https://play.google.com/store/apps/developer?id="));
        Run("send MainMenu HotGame1Pressed", "send MainMenu HotGame2Pressed", "send MainMenu HotGame3Pressed");
        Assert.Equal(3, TimesPrinted("open url: https://play.google.com/store/apps/details?id="));
    }

    [Fact]
    public void MissionSelection_LocksFollowProgressAndAnUnlockedMissionStartsItsStage()
    {
        PlayerPrefs.SetString("unlockedMissions", "2_2");
        Run("load MissionSelection", "wait 0.02");
        Assert.False(Find("Mission2").GetComponent<ItemClick>().lockSprite.activeSelf);
        Assert.True(Find("Mission3").GetComponent<ItemClick>().lockSprite.activeSelf);
        Assert.False(Find("Mission1").GetComponent<ItemClick>().lockSprite.activeSelf);
        Run("send Mission3 OnClick", "wait 0.1");
        Assert.Equal("MissionSelection", PlayerLoop.sceneName);
        Run("send Mission2 OnClick");
        Assert.Equal("GamePlay", PlayerLoop.sceneName);
        Assert.Equal(2, Singleton<GameController>.Instance.SelectedMission);
        Assert.Equal(2, Singleton<GameController>.Instance.selectedStage);
    }

    [Fact]
    public void Store_SellsPacksAndSpraysForPointsAndLeavesAfterASecond()
    {
        PlayerPrefs.SetInt("totalPoints", 800);
        Run("load Store", "wait 0.02", "send Store HealthBuy", "wait 0.5");
        Assert.Equal("2", Label("MediPacks"));
        Assert.InRange(int.Parse(Label("Points")), 501, 799);
        // A purchase while the label still counts down pays from the saved total.
        Run("send Store SprayBuy");
        Assert.Equal(0, PlayerPrefs.GetInt("totalPoints"));
        Run("wait 2.5");
        Assert.Equal("0", Label("Points"));
        Assert.Equal(3, PlayerPrefs.GetInt("totalSprays"));
        Run("send Store HealthBuy");
        Assert.Equal("not enough Points!!", Label("NotEnoughText"));
        Assert.Equal("2", Label("MediPacks"));
        Run("wait 1.1");
        Assert.Null(Find("NotEnoughText"));
        Run("send Store HomePressed", "wait 0.9");
        Assert.Equal("Store", PlayerLoop.sceneName);
        Run("wait 0.2");
        Assert.Equal("MainMenu", PlayerLoop.sceneName);
    }

    [Fact]
    public void Stage_LoadsPlacesTheWaveAndPlayerThenTheEnemiesWalkAndTheTimeCounts()
    {
        PlayerPrefs.SetString("unlockedMissions", "2_1");
        Run("load MissionSelection", "send Mission2 OnClick", "wait 1");
        Assert.NotNull(Find("Loading"));
        Assert.Null(Find("Mission2"));
        Run("wait 1");
        Assert.NotNull(Find("Mission2"));
        Run("wait 0.9");
        GameObject[] soldiers = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(3, soldiers.Length);
        Assert.Equal("(-20.0, 0.0, 30.0)", soldiers[0].transform.position.ToString());
        Assert.Equal("(-10.0, 0.0, 0.0)", Find("Player").transform.position.ToString());
        Assert.Equal(1.8f, Find("FpsMain").transform.localPosition.y);
        Assert.DoesNotContain("ad: interstitial", Printed);
        Run("wait 1");
        Assert.Null(Find("Loading"));
        Assert.NotNull(Find("TouchToPlay"));
        Assert.Contains("ad: interstitial", Printed);
        Run("wait 1");
        Assert.Equal("(-20.0, 0.0, 30.0)", soldiers[0].transform.position.ToString());
        Run("send GameScene StartGame", "wait 1");
        Assert.Null(Find("TouchToPlay"));
        Assert.InRange(soldiers[0].transform.position.z, 25f, 29f);
        Assert.Equal("1", Label("Time"));
    }

    [Fact]
    public void Shooting_CountsBulletsHurtsBodiesKillsWithAHeadShotAndRefillsAnEmptyGun()
    {
        PlayStage(1);
        Run("aim Body", "press Fire", "release Fire");
        Assert.Equal("29", Label("Bullets"));
        Assert.Equal(0.7f, Find("EnemyHealthBar").GetComponent<UISlider>().sliderValue, 3);
        Transform hit = Find("Head").transform.parent;
        Run("wait 0.2", "aim Head", "press Fire", "release Fire");
        Assert.Equal("1", Label("Kills"));
        Assert.Equal(1, Scene.headShotsCount);
        float z = hit.position.z;
        Run("wait 1");
        Assert.Equal(z, hit.position.z);
        Assert.Null(Find("Warning"));
        Run("aim UICamera", "press Fire", "wait 5", "release Fire");
        Assert.Equal("0", Label("Bullets"));
        Assert.NotNull(Find("Warning"));
        Run("send UIRoot AddBullets");
        Assert.Equal("30", Label("Bullets"));
        Assert.Null(Find("Warning"));
    }

    [Fact]
    public void Waves_TheNextComesAtItsKillCountAndTheLastClearsTheStage()
    {
        PlayerPrefs.SetString("unlockedMissions", "1_2");
        PlayerPrefs.SetInt("totalSprays", 2);
        PlayStage(1);
        GameObject[] first = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(2, first.Length);
        Run("send UIRoot SprayTapped", "wait 1.62");
        float z = first[0].transform.position.z;
        Run("wait 1.9");
        Assert.Equal(z, first[0].transform.position.z);
        Run("wait 0.18");
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Run("send UIRoot SprayTapped", "wait 3.5");
        Assert.Equal("5", Label("Kills"));
        Assert.Null(Find("MissionCompleteUI"));
        Run("wait 0.2");
        Assert.Equal("UIRoot", Find("MissionCompleteUI").transform.parent.gameObject.name);
        Assert.Contains("analytics: event StageStatus Completed", Printed);
        Assert.Equal("2_1", PlayerPrefs.GetString("unlockedMissions"));
    }

    [Fact]
    public void EnemiesAttack_HurtThePlayerOncePerAttackTimeUntilTheStageFails()
    {
        PlayStage(1);
        WaitForFirstHit();
        Assert.Equal("95", Label("Health"));
        Assert.Equal(0.95f, Find("HealthBar").GetComponent<UISlider>().sliderValue);
        Assert.True(Find("FpsMain").GetComponent<CameraShake>().enabled);
        Run("wait 0.34");
        Assert.False(Find("FpsMain").GetComponent<CameraShake>().enabled);
        Assert.True(Find("Blood1") != null || Find("Blood2") != null);
        Run("wait 1.5");
        Assert.Equal("90", Label("Health"));
        Run("wait 0.2");
        Assert.Equal("85", Label("Health"));
        Assert.DoesNotContain("StageStatus", Printed);
        Run("wait 20");
        Assert.Equal("0", Label("Health"));
        Assert.NotNull(Find("MissionFailedUI"));
        Assert.Equal(1, TimesPrinted("analytics: event StageStatus Failed"));
    }

    [Fact]
    public void MediPack_RestoresFullHealthUntilNoneIsLeft()
    {
        PlayStage(1);
        WaitForFirstHit();
        Run("send UIRoot HealthPlusTapped");
        Assert.Equal("100", Label("Health"));
        Assert.Equal("0", Label("MediPacks"));
        Assert.Equal(0, PlayerPrefs.GetInt("totalHealth", -1));
        Run("send UIRoot HealthPlusTapped");
        Assert.Equal("Medi pack is Empty!!", Label("NotEnoughText"));
    }

    [Fact]
    public void Spray_KillsEveryEnemyLaterAndOnlyOnceAtATime()
    {
        PlayerPrefs.SetInt("totalSprays", 1);
        PlayStage(1);
        Run("send UIRoot SprayTapped", "send UIRoot SprayTapped");
        Assert.Equal("0", Label("Sprays"));
        Assert.Null(Find("NotEnoughText"));
        Transform hit = Find("Head").transform.parent;
        Run("wait 1", "aim Body", "press Fire", "release Fire", "wait 0.44");
        Assert.Equal("", Label("Kills"));
        Run("wait 0.1");
        Assert.Equal("2", Label("Kills"));
        float z = hit.position.z;
        Run("wait 1");
        Assert.Equal(z, hit.position.z);
        Run("send UIRoot SprayTapped");
        Assert.Equal("Spray pack is Empty!!", Label("NotEnoughText"));
    }

    [Fact]
    public void ZoomAndSwitchGun_ToggleTheViewAndStepThroughTheWeapons()
    {
        PlayStage(1);
        Run("send UIRoot Zoom");
        Assert.Equal(20f, Find("FpsMain").camera.fieldOfView);
        Run("send UIRoot Zoom");
        Assert.Equal(60f, Find("FpsMain").camera.fieldOfView);
        Run("send UIRoot SwitchGun", "send UIRoot SwitchGun");
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentWeapon"));
        Find("Soldier").GetComponent<UIEnemy>().rootjoint = null;
        Run("aim Body", "press Fire", "release Fire");
        Assert.Equal("1", Label("Kills"));
        Run("send UIRoot SwitchGun", "send UIRoot SwitchGun");
        Assert.Equal(0, Singleton<WeaponManager>.Instance.getCurrentWeapon());
        Assert.Equal(20, Singleton<WeaponManager>.Instance.GetCurrentWeaponDamage());
    }

    [Fact]
    public void Pause_StopsTimeAndShowsThePausePanel()
    {
        PlayStage(1);
        Run("wait 1", "send UIRoot Pause", "wait 3");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("1", Label("Time"));
        Assert.Equal("UIRoot", Find("GamePaused").transform.parent.gameObject.name);
    }

    [Fact]
    public void Tutorials_ShowOneAfterAnotherStoppingTimeAndNeverAgainOnceTapped()
    {
        PlayStage(1, false);
        Run("wait 2.1");
        string[] tutorials = { "FireTutorial", "ChangeGunTutorial", "HealthTutorial", "AutoBuyTutorial", "SprayTutorial" };
        string[] taps = { "TutfireTapped", "TutchangeGunTapped", "TutHealthTapped", "TutAutoBuyTapped", "TutSprayTapped" };
        for (int i = 0; i < tutorials.Length; i++)
        {
            Assert.NotNull(Find(tutorials[i]));
            Assert.Equal(0f, Time.timeScale);
            Run("send UIRoot " + taps[i]);
            Assert.Null(Find(tutorials[i]));
        }
        Assert.Equal(1f, Time.timeScale);
        Run("load GamePlay", "wait 4", "send GameScene StartGame", "wait 2.1");
        Assert.Equal(1f, Time.timeScale);
        foreach (string tutorial in tutorials)
            Assert.Null(Find(tutorial));
    }

    [Fact]
    public void Escape_InPlayGoesBackToTheLoadingSceneAndOnToTheMainMenu()
    {
        PlayStage(1);
        Run("key Escape");
        Assert.Equal("Loading", PlayerLoop.sceneName);
        Run("wait 2.1");
        Assert.Equal("MainMenu", PlayerLoop.sceneName);
        Assert.Equal(1, TimesPrinted("analytics: session"));
    }

    [Fact]
    public void Progress_UnlocksTheNextStageOrMissionOnlyFromTheFurthestStage()
    {
        PlayerPrefs.SetString("unlockedMissions", "3_1");
        GameController game = Singleton<GameController>.Instance;
        Run("wait 0.02");
        Singleton<MissionReader>.Instance.setCurrentMission(3);
        Assert.Equal(3, game.getUnlockedMissions());
        Assert.Equal(1, game.getUnlockedStages());
        game.SelectedMission = 2;
        Assert.Equal(0, game.UnlockNextStage());
        Assert.Equal("3_1", PlayerPrefs.GetString("unlockedMissions"));
        game.SelectedMission = 3;
        Assert.Equal(1, game.UnlockNextStage());
        Assert.Equal("3_2", PlayerPrefs.GetString("unlockedMissions"));
        game.selectedStage = 2;
        Assert.Equal(2, game.UnlockNextStage());
        Assert.Equal("4_1", PlayerPrefs.GetString("unlockedMissions"));
        game.SetGameMode(2);
        Assert.Equal(2, game.GetGameMode());
    }

    [Fact]
    public void Effects_TheLoadingIconTurnsModelsFadeInAndTheDetectionPointLogs()
    {
        Run("wait 0.1");
        Assert.Equal(335f, Find("Icon").transform.localEulerAngles.z, 2);
        PlayStage(1);
        Assert.InRange(Find("Model").GetComponent<SkinnedMeshRenderer>().material.color.a, 0.98f, 1f);
        Assert.Equal(0, TimesPrinted("Yahoo"));
        Run("wait 6");
        // The enemies' own trigger and their detection points each log once per enemy.
        Assert.Equal(4, TimesPrinted("Yahoo"));
    }
}
