/*
 * Holds game-wide selection state (mission, stage, mode, pause) and keeps mission progress in one
 * PlayerPrefs string of the form mission_stage. Start seeds or loads that string, the getters
 * re-read it, and UnlockNextStage advances it after a cleared stage, using the stage count of
 * MissionReader's current mission.
 */
using UnityEngine;
using System;

public class GameController : Singleton<GameController>
{

  

    public GameSceneController gameSceneController;
    public bool zooming = false;
    public int SelectedMission = 1;
    public int unlockedMissions { get; set; }

    public int unlockedStages { get; set; }

    public int selectedStage = 1;
    public bool isPaused = false; 

    public bool isSessionCreated = false;

    // Use this for initialization
    void Start()
    {
      


        if (!PlayerPrefs.HasKey("unlockedMissions"))
        {
            PlayerPrefs.SetString("unlockedMissions", "1_1");
            this.unlockedMissions = 1;
            this.unlockedStages = 1;
        }
        else
        {
            string s = PlayerPrefs.GetString("unlockedMissions", "1_1");
            // A saved "3_2" yields mission 3 and stage 2.
            String[] values = s.Split('_');
            this.unlockedMissions = Convert.ToInt16(values[0]);
            this.unlockedStages = Convert.ToInt16(values[1]);
        }
    }

    /// <summary>
    /// Refreshes the cached field from storage, so it reflects saves made after Start.
    /// </summary>
    public int getUnlockedMissions(){
    
        string s = PlayerPrefs.GetString("unlockedMissions", "1_1");
        String[] values = s.Split('_');
        this.unlockedMissions = Convert.ToInt16(values[0]);

        return unlockedMissions;
    }

    public int getUnlockedStages()
    {

        string s = PlayerPrefs.GetString("unlockedMissions", "1_1");
        String[] values = s.Split('_');
        this.unlockedStages = Convert.ToInt16(values[1]);

        return unlockedStages;
    }

    public int UnlockNextStage()
    {
        Debug.Log(" unlockedMissions : " + unlockedMissions + "  selectedMission :" + SelectedMission);
        Debug.Log(" selectedStage : " + selectedStage + "  unlockedStages : " + unlockedStages);

        Debug.Log(" selectedStage : " + selectedStage + "  unlockedStages : " + unlockedStages);


        Debug.Log(" unlocked  " + PlayerPrefs.GetString("unlockedMissions","null"));
        int returnCode = 0;
        // Progress moves only when the player clears the furthest unlocked stage; replaying an
        // earlier one saves nothing and returns 0.
        if (this.unlockedMissions == this.SelectedMission && this.selectedStage == this.unlockedStages)
        {
           


           

            // With 3 stages, clearing stage 2 saves "1_3" and returns 1, while clearing stage 3
            // moves to the next mission's first stage, saving "2_1" and returning 2.
            if (unlockedStages < Singleton<MissionReader>.Instance.currentMission.stages.Count)
            {
                unlockedStages = selectedStage + 1;

                PlayerPrefs.SetString("unlockedMissions", SelectedMission + "_" + unlockedStages);

                returnCode = 1;
            }
            else if (this.unlockedStages == Singleton<MissionReader>.Instance.currentMission.stages.Count)
            {
                unlockedMissions = SelectedMission + 1;
                unlockedStages = 1;

                PlayerPrefs.SetString("unlockedMissions", unlockedMissions + "_1");
                returnCode = 2;
            }

        
        }
        Debug.Log(" unlocked after " + PlayerPrefs.GetString("unlockedMissions", "null"));

        return returnCode;
    }
    int SelectedGameMode { get; set; }
    

    public int GetGameMode()
    {
        return SelectedGameMode;
    }

    public void SetGameMode(int mode)
    {
        SelectedGameMode = mode;
    }
}
