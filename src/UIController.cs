/*
 * Drives the in-game HUD: labels, the health slider, the shoot button, damage flashes, tutorials,
 * and the medkit and spray buttons. Consumables use the same PlayerPrefs keys as the store, but
 * the defaults here are 1 health and 2 sprays. Tutorials freeze time with timeScale 0, and each
 * dismissal saves a flag, destroys its panel and may open the next one, chaining fire, change gun,
 * health, auto-buy and spray. Player actions are routed through GameController's
 * gameSceneController.
 */
using UnityEngine;
using System.Collections;

public class UIController : MonoBehaviour {
	
	public GameObject loading;
	
	public GameObject Show_touch_to_play;
	
	public UILabel playerHealth,enemiesKilledCount,time,bulletsCount,sprayCount,healthCount;
	
	public UISlider player_health_slider;
	public GameObject ShootBtn,warning;
	public TweenAlpha playerDamageEffect,playerDamageEffect1;
	
	private bool autoBuy;
	
	public GameObject sprayEffect;
	
	// Use this for initialization
	void Awake () {
		
		// A missing or zero autoShoot value shows the manual shoot button.
		if(PlayerPrefs.GetInt("autoShoot",0) == 0){
			ShowShootBtn();
		}else{
			HideShootBtn();
		}
	}
	
	#region Function :: Start
	void Start(){
		
		// autoBuy is on only when the saved value is 0; a missing key defaults to 1, which leaves
		// it off.
		if(PlayerPrefs.GetInt("autoBuy",1)==0){
			autoBuy=true;
		}else{
			autoBuy=false;
		}
		
		sprayCount.text=PlayerPrefs.GetInt("totalSprays",2)+string.Empty;
		healthCount.text=PlayerPrefs.GetInt("totalHealth",1)+string.Empty;
		// Tutorial panels whose seen-flag is nonzero are destroyed at start.
		if(PlayerPrefs.GetInt("fireTut",0)!=0){
			Destroy(fireTut);
		}
		
		if(PlayerPrefs.GetInt("changeGun",0)!=0){
			Destroy(changeGunTut);
		}
		
		if(PlayerPrefs.GetInt("AutoBuyTut",0)!=0){
			Destroy(autoBuyTut);
		}
		
		if(PlayerPrefs.GetInt("HealthBuyTut",0)!=0){
			Destroy(healthBuyTut);
		}
		
		if(PlayerPrefs.GetInt("SprayTut",0)!=0){
			Destroy(sprayTut);
		}
	}
	#endregion
	
	#region Functions ::  loading
	public void ShowLoading(){
		loading.SetActive(true);
	}
	
	public void HideLoading(){
		loading.SetActive(false);
	}
	#endregion
	
	#region  Functions :: ShootBtn
	public void ShowShootBtn(){
		ShootBtn.SetActive(true);
	}
	
	public void HideShootBtn(){
		ShootBtn.SetActive(false);
	}
	#endregion
	
	#region Function :: Touch to Play
	
	public void ShowTouchToPlay(){
		Show_touch_to_play.SetActive(true);
	}
	public void HideTouchToPlay(){
		Show_touch_to_play.SetActive(false);
	}
	
	#endregion
	
	#region  Function :: sets HUD values
	public void setPlayerHealth(int health){
		// Health on a 0–100 scale maps to the slider's 0–1 range, for example 45 becomes 0.45.
		player_health_slider.sliderValue=health/100f;
		playerHealth.text=health.ToString();
		// Cancels a pending hide so an earlier hit does not clear the new flash too soon.
		CancelInvoke("disableDamage");
		StartCoroutine(showBlood());
		
	}
	
	IEnumerator showBlood(){
		yield return new WaitForSeconds(0.3f);
		// The integer Range excludes its upper bound, so this yields 1 or 2 and picks one of two
		// effects with equal chance.
		int rand = Random.Range(1,3);
		if(rand ==1){
			playerDamageEffect.gameObject.SetActive(true);
			playerDamageEffect.enabled=true;
			playerDamageEffect.Play(true);
		}else{
			playerDamageEffect1.gameObject.SetActive(true);
			playerDamageEffect1.enabled=true;
			playerDamageEffect1.Play(true);
		}
		// Both effects are hidden one second after the flash.
		Invoke("disableDamage",1f);
	}
	private void disableDamage(){
		playerDamageEffect.gameObject.SetActive(false);
		playerDamageEffect1.gameObject.SetActive(false);
	}
	
	public void setEnemiesKilled(int count){
		enemiesKilledCount.text=count.ToString();
	}
	
	public void setTime(int t){
		time.text=t.ToString();
	}
	#endregion
	
	#region Function :: Player functions
	public void Zoom(){
		Singleton<GameController>.Instance.gameSceneController.Player.GetComponent<MyFpsController>().Zoom();
	}
	
	public void SwitchGun(){
		Singleton<GameController>.Instance.gameSceneController.Player.GetComponent<MyFpsController>().SwitchGun();
	}
	#endregion
	
	
	
	#region Function :: Sets Bullets
	public void setBullets(int count){
		
		bulletsCount.text=count+string.Empty;
		// At zero bullets, auto-buy calls AddBullets, but the warning is still shown; it is hidden
		// on a later call with a positive count.
		if(count <=0){
			if(autoBuy){
				AddBullets();
			}
			ShowAddBulletsDialog();
		}else{
			HideAddBulletsDialog();
		}
	}
	
	public void AddBullets(){
		if(Constants.isSoundOn()){
			audio.PlayOneShot(clickClip);
		}
		Singleton<GameController>.Instance.gameSceneController.Player.GetComponent<GunHanddle>().addBullets();
	}
	
	public void ShowAddBulletsDialog(){
		warning.SetActive(true);
	}
	
	public void HideAddBulletsDialog(){
		warning.SetActive(false);
	}
	#endregion
	
	#region  Function :: health buys
	public void HealthPlusTapped(){
		
		if(Constants.isSoundOn()){
			audio.PlayOneShot(clickClip);
		}
		
		int totalhealth=PlayerPrefs.GetInt("totalHealth",1);
		// A medkit sets health to 100 and uses one pack. The slider and label are set directly,
		// not through setPlayerHealth, so no blood flash plays.
		if(totalhealth>0){
			Singleton<GameController>.Instance.gameSceneController.playerhealth=100;
			player_health_slider.sliderValue=1f;
			playerHealth.text="100";
			totalhealth--;
			PlayerPrefs.SetInt("totalHealth",totalhealth);
			healthCount.text=totalhealth+string.Empty;
		}else{
			
			// health  is Empty!!
			
			GameObject text = Instantiate(Resources.Load("NotEnoughText")) as GameObject;
			text.transform.parent = transform;
			text.transform.localPosition = new Vector3(0,0,0);
			text.transform.localScale= new Vector3 (1,1,1);
			text.SendMessage("SetText","Medi pack is Empty!!",SendMessageOptions.DontRequireReceiver);
		}
	}
	#endregion
	
	#region function :: Spray buys
	
	/// <summary>
	/// Blocks further sprays until waitForSpray runs, 1.6 seconds after a spray starts.
	/// </summary>
	private bool sprayreturn  =false;
	public void SprayTapped(){
		
		if(sprayreturn){
			return ;
		}
		
		if(Constants.isSoundOn()){
			audio.PlayOneShot(clickClip);
		}
		
		// The pack count is lowered and saved at once, while the enemies are affected only when
		// waitForSpray fires.
		int totalsprays=PlayerPrefs.GetInt("totalSprays",2);
		if(totalsprays>0){
			sprayreturn = true;
			
			sprayEffect.SetActive(true);
			Invoke("waitForSpray",1.6f);
			
			totalsprays--;
			PlayerPrefs.SetInt("totalSprays",totalsprays);
			sprayCount.text=totalsprays+string.Empty;
			if(Constants.isSoundOn()){
				audio.PlayOneShot(sprayclip);
			}
		}else{
			
			// spray pack  is Empty!!
			
			GameObject text = Instantiate(Resources.Load("NotEnoughText")) as GameObject;
			text.transform.parent = transform;
			text.transform.localPosition = new Vector3(0,0,0);
			text.transform.localScale= new Vector3 (1,1,1);
			text.SendMessage("SetText","Spray pack is Empty!!",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	#endregion
	
	#region tutorial buttons
	public void ShowTutorial(int id){
		// Freezes game time while a panel shows; the dismiss handlers set timeScale back to 1. Id
		// 5 only freezes.
		Time.timeScale=0;
		switch(id){
			case 0:
					fireTut.SetActive(true);
					break;
			case 1:
					changeGunTut.SetActive(true);
					break;
			case 2:
					healthBuyTut.SetActive(true);
					break;
			case 3:
					autoBuyTut.SetActive(true);
					break;
			case 4:
					sprayTut.SetActive(true);
					break;
			case 5:
				break;
		}
		
		
	}
	
	/// <summary>
	/// Each dismissal saves its flag and opens the next tutorial in the chain.
	/// </summary>
	public void TutfireTapped(){
		Time.timeScale=1;
		PlayerPrefs.SetInt("fireTut",1);
		Destroy(fireTut);
		ShowTutorial(1);
	}
	
	public void TutchangeGunTapped(){
		Time.timeScale=1;
		PlayerPrefs.SetInt("changeGun",1);
		Destroy(changeGunTut);
		ShowTutorial(2);
	}
	
	/// <summary>
	/// Spray is the last tutorial in the chain and opens no further panel.
	/// </summary>
	public void TutSprayTapped(){
		Time.timeScale=1;
		PlayerPrefs.SetInt("SprayTut",1);
		Destroy(sprayTut);
	}
	
	public void TutHealthTapped(){
		Time.timeScale=1;
		PlayerPrefs.SetInt("HealthBuyTut",1);
		Destroy(healthBuyTut);
		ShowTutorial(3);
	}
	
	public void TutAutoBuyTapped(){
		Time.timeScale=1;
		PlayerPrefs.SetInt("AutoBuyTut",1);
		Destroy(autoBuyTut);
		ShowTutorial(4);
	}
	
	public void TutGiftTapped(){
		Time.timeScale=1;
		PlayerPrefs.SetInt("GiftTut",1);
		Destroy(GiftTut);
	}
	#endregion
	
	public GameObject autoBuyTut,healthBuyTut,sprayTut,fireTut,changeGunTut,GiftTut;
	public AudioClip clickClip;
	public AudioClip sprayclip;
	/// <summary>
	/// Applies the spray to all enemies after the delay, then allows another spray.
	/// </summary>
	private void waitForSpray(){
		Singleton<GameController>.Instance.gameSceneController.sprayOnAllEnemies();
		sprayreturn = false;
	}
	
	/// <summary>
	/// Marks the game paused, stops time and adds the GamePaused prefab under this UI; nothing in
	/// this method resumes play.
	/// </summary>
	public void Pause(){
		if(Constants.isSoundOn()){
			audio.PlayOneShot(clickClip);
		}
		Singleton<GameController>.Instance.isPaused=true;
		Time.timeScale=0;
		GameObject paused =Instantiate(Resources.Load("GamePaused")) as GameObject;
		paused.transform.parent =transform;
		paused.transform.localPosition=new Vector3(0,0,0);
		paused.transform.localScale = new Vector3(1,1,1);
	}
}
