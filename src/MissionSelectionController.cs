using UnityEngine;

/// <summary>
/// Mission selection: locks the missions above the saved progress and starts the clicked one.
/// </summary>
public class MissionSelectionController : MonoBehaviour
{
    public ItemClick[] items;

    void Start()
    {
        int unlockedMissions = Singleton<GameController>.Instance.getUnlockedMissions();
        foreach (ItemClick item in items)
        {
            if (item.missionNumb > unlockedMissions)
                item.showLock();
            else
                item.hideLock();
        }
    }

    public void MissionClicked(int missionNumb)
    {
        GameController gameController = Singleton<GameController>.Instance;
        int unlockedMissions = gameController.getUnlockedMissions();
        if (missionNumb > unlockedMissions)
            return;

        gameController.SelectedMission = missionNumb;
        // The furthest unlocked mission goes on at its furthest stage; an earlier one starts again at 1.
        gameController.selectedStage = (missionNumb == unlockedMissions) ? gameController.getUnlockedStages() : 1;
        Application.LoadLevel("GamePlay");
    }
}
