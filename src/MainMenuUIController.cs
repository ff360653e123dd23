/*
 * Runs the main menu. On start it plays music if enabled, seeds default points, health and spray
 * counts, and starts an analytics session only while GameController's session flag is unset, then
 * fades in and slides the buttons in. Button handlers play a click sound, wait briefly, then open
 * a panel or an external store page. Play reverses the animations before loading the mission
 * selection scene.
 */
using UnityEngine;
using System.Collections;

using DecalSystemDemo;

public class MainMenuUIController : MonoBehaviour
{
    public GoogleAnalyticsV3 googleAnalytics;

    public TweenAlpha tweener;
    public TweenPosition[] arrayOfAnims;
    
    public AudioClip clickClip;
    public GameObject adssObj;

    private GameObject adsManager;
    
    void Start()
    {
                    // play background song
        if (Constants.isMusicOn())
        {
            audio.Play();
        }

       

        // Defaults are written only for absent keys, so existing balances are kept.
        SetInitialPrefs();
        
        // The fade starts after 0.6 s, the buttons follow 0.8 s later, and the banner is requested
        // 4 s after the fade.
        Invoke("faderOut", 0.6f);

        if (!Singleton<GameController>.Instance.isSessionCreated)
        {
            Debug.Log(":: Main menu session created");
            Singleton<GameController>.Instance.isSessionCreated = true;
            googleAnalytics.StartSession();

        }

        googleAnalytics.LogScreen("MainMenu");

    }

    void SetInitialPrefs()
    {
        if (!PlayerPrefs.HasKey("totalPoints"))
        {
            PlayerPrefs.SetInt("totalPoints", 500);
        }

        if (!PlayerPrefs.HasKey("totalHealth"))
        {
            PlayerPrefs.SetInt("totalHealth", 1);
        }

        if (!PlayerPrefs.HasKey("totalSprays"))
        {
            PlayerPrefs.SetInt("totalSprays", 2);
        }

       

         adsManager = GameObject.FindGameObjectWithTag("Admob");


    }


    void faderOut()
    {
        tweener.enabled = true;
        tweener.Play(true);
        StartCoroutine(PlayForwardBtnsAnimation());
        Invoke("showBanner", 4f);
    }

    void showBanner()
    {
       // The ad object is looked up again at call time rather than taken from the field, and
       // nothing is sent if it is absent.
       adsManager = GameObject.FindGameObjectWithTag("Admob");
       if (adsManager != null)
           adsManager.SendMessage("ShowBanner");
     }

    IEnumerator PlayForwardBtnsAnimation()
    {
        yield return new WaitForSeconds(0.8f);

        // Each button tween is enabled and then played forward.
        for (int i = 0; i < arrayOfAnims.Length; i++)
        {
            arrayOfAnims[i].enabled = true;
            arrayOfAnims[i].Play(true);

        }
    }

    IEnumerator PlayBackBtnsAnimation()
    {

        // Reverses the buttons, then the fade 0.5 s later, and loads the next scene 1 s after
        // that, about 1.5 s after the press.
        for (int i = 0; i < arrayOfAnims.Length; i++)
        {
            arrayOfAnims[i].enabled = true;
            arrayOfAnims[i].Play(false);

        }

        yield return new WaitForSeconds(0.5f);
        tweener.Play(false);
        yield return new WaitForSeconds(1f);
        PlayFaderCompleteCB();
    }

    public void Play()
    {
        if (Constants.isSoundOn())
        {
            audio.PlayOneShot(clickClip);
        }

        StartCoroutine(PlayBackBtnsAnimation());
    }

    public void PlayFaderCompleteCB()
    {
        Application.LoadLevel("MissionSelection");
    }

    public void ratePressed()
    {
        // The id chooses the action in waitforSound: 1 opens settings, 2 rate, 3 more games, 4 the
        // Quite panel.
        StartCoroutine(waitforSound(2));
        
    }

    public void settingPressed()
    {
        StartCoroutine(waitforSound(1));
    }

    public void moreGamesPressed()
    {
        StartCoroutine(waitforSound(3));
    }

    public void crossPressed()
    {
        StartCoroutine(waitforSound(4));
    }

  
        public void HotGame1Pressed()
    {

     // Opens a store page directly, without the click sound or delay the other buttons use.
     Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.run.thief.run");
    }

   public void  HotGame2Pressed()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.jungle.hunting.deer.hunter");

    }

   public void  HotGame3Pressed()
    {
       Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.army.convoy.ambush.attack");
    }

   
  IEnumerator waitforSound(int id)
    {

        if (Constants.isSoundOn())
        {
            audio.PlayOneShot(clickClip);
        }

        // The 0.2 s wait lets the click sound start before a panel opens or the app leaves for a
        // store page.
        yield return new WaitForSeconds(0.2f);
        switch (id)
        {
            case 1:
                GameObject settings = Instantiate(Resources.Load("Settings")) as GameObject;
                // The panel is parented to this menu and reset to the local origin at unit scale,
                // so it sits centred.
                settings.transform.parent = transform;

                settings.transform.localPosition = new Vector3(0, 0, 0);
                settings.transform.localScale = new Vector3(1, 1, 1);

           
                break;


            case 2:
                // Ids 2 and 3 open the same developer page.
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");

                break;

            case 3:
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");


                break;
            case 4:
                GameObject Quite = Instantiate(Resources.Load("Quite")) as GameObject;
                Quite.transform.parent = transform;

                Quite.transform.localPosition = new Vector3(0, 0, 0);
                Quite.transform.localScale = new Vector3(1, 1, 1);

                break;

        }
      

    }
}
