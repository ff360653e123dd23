/*
 * Runs one stage of play. Start loads the selected mission's current stage from MissionReader and
 * shows loading, then a coroutine builds the environment, spawns the first wave and places the
 * player before the touch-to-play prompt. StartGame moves the spawned enemies and starts the
 * clock. Update then drives wave progression by mode, watches player health and the countdown, and
 * ends in ClearMission or GameOver. Kills reported through IncrementEnemiesCount are compared with
 * the cumulative enemy count of the waves reached so far.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameSceneController : MonoBehaviour
{
    public GoogleAnalyticsV3 googleAnalytics;
    private int currentWaveNo = 1;
    private int totalWavesInMission = 1;
    public int playerhealth = 100;

    private float startTime = 0, elapsedTime;
    private float stageTime = 30.0f;
    private int totalEnemiesInMission = 1;
    /// <summary>
    /// This is the sum of enemies in waves 1 through currentWaveNo, because it is compared with
    /// enemiesCount, which is never reset between waves.
    /// </summary>
    private int enemiesCountUptoCurrentWave = 1;
    private int timeDependent;
    public int headShotsCount { get; set; }
    private int selectedMission = 1;
    /// <summary>
    /// Counts how many times survival play has cycled through all waves, and scales the kill target
    /// in performAccordingToMode.
    /// </summary>
    private int waveMultiplier = 1;

    
    public GameObject Player;

    private UIController uiController;
    public GameObject loadingBg;

    public Mission currentMission;
    public Stage currentStage;
    public List<Wave> Waves;

    public int enemiesCount = 0;
    public bool isGameStarted = false;
    public bool isGameOver = false;
    public bool isMissionCleared = false;
    int missionMode = 0;
    Vector3 playerPos = new Vector3();

    float timeForWaveGeneration = 0;
    float waveStartTime;
    float timeDecreasingFactor = 0;
    /// <summary>
    /// Sets the seconds between spawns in InitEnemies and is also used by WaveMoveDelay.
    /// </summary>
    const float enemySpawnInterval = 0.15f;


    public GameObject FPSCam;

    void Awake()
    {
        Singleton<GameController>.Instance.gameSceneController = this;

        if (Singleton<MissionReader>.Instance.currentMission != null)
        {
            

        }
    }

   

    // Use this for initialization
    void Start()
    {
        Debug.Log(" Play Scene : Awake");
        Singleton<GameController>.Instance.isPaused = false;
        // The mission must be selected before its stage data is read below.
        Singleton<MissionReader>.Instance.setCurrentMission(Singleton<GameController>.Instance.SelectedMission);
        if (Singleton<MissionReader>.Instance.currentMission != null)
        {
            Debug.Log(" Play Scene : Awake not null");
            currentMission = Singleton<MissionReader>.Instance.currentMission;
            currentStage = Singleton<MissionReader>.Instance.getCurrentStage();
            Waves = currentStage.waves;
            stageTime = currentStage.stageTime;

            totalWavesInMission = Waves.Count;
            // Only wave 1 is counted here; later waves update this through
            // GetEnemiesCountInCurrentWave.
            enemiesCountUptoCurrentWave = Waves[0].enemies.Count;
            totalEnemiesInMission = currentStage.totalEnemies;
            playerPos = currentStage.playerPos;
            // Mode is set to 0 here, so wave logic takes the kill-count branch.
            missionMode = 0;
            timeForWaveGeneration = currentStage.timeForWaveGeneration;
            timeDecreasingFactor = currentStage.timeDecreasingFactor;



        }


        uiController = GameObject.FindGameObjectWithTag("UIRoot").GetComponent<UIController>();
        showLoading();
        selectedMission = Singleton<GameController>.Instance.SelectedMission;

        if (Constants.isMusicOn())
        {
            audio.Play();
        }
        

        GetAllComponents();
        StartCoroutine(LoadEnvironment());
    }

    private void showLoading()
    {


        uiController.ShowLoading();
    }

    private void HideLoading()
    {
        uiController.HideLoading();
        uiController.ShowTouchToPlay();
        // The interstitial is requested only while the stored purchase flag is still 0.
        int AddsBought = PlayerPrefs.GetInt("AddsBought", 0);
        if (AddsBought == 0)
        {
            GameObject adsObj = GameObject.FindGameObjectWithTag("Admob");
            if (adsObj != null)
            {
                adsObj.SendMessage("ShowInterstitial");

            }
        }

        googleAnalytics.LogScreen("GamePlay");
    }

    IEnumerator InitEnemies()
    {
        // Spawns one enemy per model in the current wave, waiting enemySpawnInterval after each,
        // so 12 enemies take about 1.8 s.
        foreach (Enemy enemyRef in Waves[currentWaveNo - 1].enemies)
        {
            GameObject enemy = Instantiate(Resources.Load(enemyRef.prefabName)) as GameObject;
            enemy.GetComponent<UIEnemy>().SetEnemyModel(enemyRef);


            yield return new WaitForSeconds(enemySpawnInterval);

        }

    }    

    void GetAllComponents()
    {        
              
        Player = GameObject.FindGameObjectWithTag("Player");
       
    }

    IEnumerator LoadEnvironment()
    {
        // The waits keep the loading screen up while the environment, enemies and player are
        // placed; it is hidden about 3.7 s after this starts.
        yield return new WaitForSeconds(1.8f);
        GameObject environment = Instantiate(Resources.Load("Mission" + selectedMission)) as GameObject;

        yield return new WaitForSeconds(0.7f);

        StartCoroutine(InitEnemies());

        SetPlayer();
        yield return new WaitForSeconds(1.2f);
        HideLoading();
        

    }

    void SetPlayer()
    {
                
             Player.transform.localPosition = playerPos; 
             // Only the camera rig's height comes from the stage; x and z are set to 0.
             Player.GetComponent<MyFpsController>().FpsMain.transform.localPosition = new Vector3(0,currentStage.fpsY,0);
           
    }

    public void StartGame()
    {
        uiController.HideTouchToPlay();
        startTime = Time.time;
        isGameStarted = true;
        // Only enemies already spawned and tagged Enemy are moved here; later waves are moved by
        // the delayed Invoke in the wave generators.
        GetAndMoveEnemies();
        StartCoroutine(checkForTutorial());
    }

    IEnumerator checkForTutorial() {

        // Shows at most one tutorial per game start, the first whose flag is still 0, in order 0
        // to 4. Tutorials 0 and 1 are not marked here, so they repeat until their flags become
        // nonzero.
        yield return new WaitForSeconds(2f) ; 

        if(PlayerPrefs.GetInt("fireTut",0) == 0)
            uiController.ShowTutorial(0);
        else if (PlayerPrefs.GetInt("changeGun", 0) == 0)
            uiController.ShowTutorial(1);
        else if (PlayerPrefs.GetInt("HealthBuyTut", 0) == 0)
        {
            PlayerPrefs.SetInt("HealthBuyTut",1) ;
            uiController.ShowTutorial(2);
        }
        else if (PlayerPrefs.GetInt("AutoBuyTut", 0) == 0)
        {
            uiController.ShowTutorial(3);
            PlayerPrefs.SetInt("AutoBuyTut", 1);
        }
        else if (PlayerPrefs.GetInt("SprayTut", 0) == 0)
        {
            uiController.ShowTutorial(4);
            PlayerPrefs.SetInt("SprayTut", 1);
        }
        
    

    }

    // The wave moves once all of it has spawned, and never before 1.4 s.
    float WaveMoveDelay()
    {
        return Mathf.Max(1.4f, Waves[currentWaveNo - 1].enemies.Count * enemySpawnInterval);
    }

    void GetAndMoveEnemies()
    {
        GameObject[] armyMen = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < armyMen.Length; i++)
            armyMen[i].GetComponent<UIEnemy>().MoveEnemy();


        waveStartTime = Time.time;
    }

    void GenerateNextWave()
    {
        // performAccordingToMode calls this each frame once kills reach the cumulative target, and
        // the new target adds the next wave, so it fires once per wave.
        currentWaveNo++;
        if (currentWaveNo <= totalWavesInMission)
        {
            this.enemiesCountUptoCurrentWave = GetEnemiesCountInCurrentWave();
            StartCoroutine(InitEnemies());
            Invoke("GetAndMoveEnemies", WaveMoveDelay());
        }
        else
        {
            // Setting the flag first stops Update from calling this again during the 2 s wait.
            isMissionCleared = true;
            Invoke("ClearMission", 2.0f);
        }

    }

    void GenerateWaveForSurviveMode()
    {
        currentWaveNo++;
        // Resetting the start time restarts the timer that forces the next survival wave.
        waveStartTime = Time.time;

        if (currentWaveNo <= totalWavesInMission)
        {
            this.enemiesCountUptoCurrentWave = GetEnemiesCountInCurrentWave();
            StartCoroutine(InitEnemies());
            Invoke("GetAndMoveEnemies", WaveMoveDelay());
        }
        else
        {
            // After the last wave the cycle restarts at wave 1, and waveMultiplier raises the kill
            // target by another full set of stage enemies.
            this.currentWaveNo = 1;
            waveMultiplier++;
            this.enemiesCountUptoCurrentWave = GetEnemiesCountInCurrentWave();
            StartCoroutine(InitEnemies());
            Invoke("GetAndMoveEnemies", WaveMoveDelay());

            // The interval shrinks only while the result stays at least 10 s: 30 with a factor of
            // 5 becomes 25, but 12 stays 12 rather than dropping to 7.
            timeForWaveGeneration = (timeForWaveGeneration - timeDecreasingFactor >= 10)? (timeForWaveGeneration - timeDecreasingFactor):timeForWaveGeneration;

        }
    }

    int GetEnemiesCountInCurrentWave()
    {
        int totalEnemies = 0;

        // The count is cumulative: with waves of 4, 6 and 5 enemies and currentWaveNo 2, this
        // returns 10.
        for (int i = 0; i < currentWaveNo; i++)
            totalEnemies = totalEnemies + Waves[i].enemies.Count;

        return totalEnemies;
  
    }


    void ClearMission()
    {
        // Progress is saved before the completion panel is built.
        Singleton<GameController>.Instance.UnlockNextStage();
        GameObject adsObj = GameObject.FindGameObjectWithTag("Admob");
        if (adsObj != null)
        {
            adsObj.SendMessage("ShowInterstitial");

        }

        GameObject missionCompleteUI = Instantiate(Resources.Load("MissionCompleteUI")) as GameObject;
        // Parenting under the UI root and then resetting local position and scale centres the
        // panel at unit size.
        missionCompleteUI.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;

        missionCompleteUI.transform.localPosition = new Vector3(0, 0, 0);
        missionCompleteUI.transform.localScale = new Vector3(1, 1, 1);
    

        googleAnalytics.LogEvent(new EventHitBuilder()
        .SetEventCategory("StageStatus")
        .SetEventAction("Completed"));

    }

    void GameOver()
    {
        googleAnalytics.LogEvent(new EventHitBuilder()
        .SetEventCategory("StageStatus")
        .SetEventAction("Failed"));
        GameObject missionFailedUI = Instantiate(Resources.Load("MissionFailedUI")) as GameObject;
        missionFailedUI.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;

        missionFailedUI.transform.localPosition = new Vector3(0, 0, 0);
        missionFailedUI.transform.localScale = new Vector3(1, 1, 1);


        GameObject adsObj = GameObject.FindGameObjectWithTag("Admob");
        if (adsObj != null)
        {
            adsObj.SendMessage("ShowInterstitial");

        }
    
    }

    public void IncrementEnemiesCount()
    {
         
        // In mode 0 counting stops one past totalEnemiesInMission, so with 20 enemies it can reach
        // 21. Other modes count with no limit.
        if(missionMode == 0)
        {
             if (enemiesCount <= totalEnemiesInMission)
                {
                    enemiesCount++;
                    uiController.setEnemiesKilled(enemiesCount);

                }
        }else
        {
             enemiesCount++;
             uiController.setEnemiesKilled(enemiesCount);
        }
    }


    public bool shootPlayer(int damageFactor)
    {
        // Damage applies only while health is positive. With 100 health and four hits of 30, the
        // first three leave 70, 40 and 10 and return true; the fourth leaves -20, shows 0 and
        // returns false.
        if(playerhealth > 0)
        {
            FPSCam.GetComponent<CameraShake>().enabled = true;
            playerhealth = playerhealth - damageFactor;
        }
        if (playerhealth > 0)
        {
            uiController.setPlayerHealth(playerhealth);
            return true;
        }

        uiController.setPlayerHealth(0);
        return false;

        
    }

    public void sprayOnAllEnemies()
    {
        GameObject[] armyMen = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < armyMen.Length; i++)
            armyMen[i].GetComponent<UIEnemy>().sprayDetected(); 
    }

    void performAccordingToMode() {
        switch (missionMode)
        {
            case 0:
                if (this.enemiesCount >= this.enemiesCountUptoCurrentWave)
                    GenerateNextWave();
                break;
            case 1:
            case 2:
                // Survival modes move on when the wave timer runs out or when kills reach
                // waveMultiplier times the stage enemy total, for example 2 × 20 = 40 on the
                // second cycle.
                if ((Time.time - waveStartTime) >= timeForWaveGeneration || this.enemiesCount >= (waveMultiplier * totalEnemiesInMission))
                    GenerateWaveForSurviveMode();
                break;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape returns to scene 0 at any point, even during loading or after the game ends.
            Application.LoadLevel(0) ; 
        }

        if (this.isGameOver || this.isMissionCleared)
            return;

        if (!this.isGameStarted)
            return;

        performAccordingToMode();

        // GameOver runs once, because isGameOver makes later frames return early above.
        if (playerhealth <= 0)
        {
            isGameOver = true;
            GameOver();
        }

        if (isGameStarted && startTime >= 0 && isGameOver == false)
        {
            elapsedTime = Time.time - startTime;
            // Convert.ToInt32 rounds to the nearest whole second, with halves going to even,
            // rather than truncating.
            int elapsedSec = System.Convert.ToInt32(elapsedTime);

            // Mode 1 shows a countdown from stageTime: with 30 s and 29.6 s elapsed, 0.4 rounds to
            // 0 and the timer ends.
            if( missionMode == 1)
                elapsedSec = System.Convert.ToInt32(stageTime - elapsedTime);

            if (elapsedSec > 0)
            {

                uiController.setTime(elapsedSec);
            }
            else
            {
                if (missionMode == 1)
                    startTime = -1;
                uiController.setTime(0);
            }

        }

        // Ends the game when the countdown expired this frame; the isGameOver check prevents a
        // second GameOver after the health check.
        if (startTime == -1 && isGameOver == false)
        {
            isGameOver = true;
            GameOver();
        }

    }


}
