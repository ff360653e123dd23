using UnityEngine;

public class LoadingBarController : MonoBehaviour {

    public UISlider slider;
    public UILabel percent;
    private float startTime;
    private float percentage;

    void Start() {
        startTime = Time.time;

        Singleton<MissionReader>.Instantiate();


        // Reset to 0 every time this scene starts.
        PlayerPrefs.SetInt("isStageCleared", 0);

        // These keys are set only when absent, to the main menu's first-run defaults.
        if (!PlayerPrefs.HasKey("totalSprays"))
            PlayerPrefs.SetInt("totalSprays", 2);

        if (!PlayerPrefs.HasKey("totalHealth"))
            PlayerPrefs.SetInt("totalHealth", 1);

        if (!PlayerPrefs.HasKey("totalPoints"))
            PlayerPrefs.SetInt("totalPoints", 500);
    }

    void StartScene()
    {
        Application.LoadLevel("MainMenu");
        Resources.UnloadUnusedAssets();
        
    }

    void Update() {
        // The bar fills over a 2 s load, then the main menu opens.
        percentage = Mathf.Min((Time.time - startTime) / 2f, 1f);
        slider.sliderValue = percentage;
        percent.text = Mathf.FloorToInt(percentage * 100) + "%";
        if (percentage >= 1f)
            StartScene();
    }
}
