/*
 * Runs the store screen, where saved points buy health packs and sprays, with every balance kept
 * in PlayerPrefs. Start loads the counts into labels and fades the screen in. Each purchase lowers
 * totalPointsValue at once and saves it, while Update counts the shown totalPoints down toward it
 * so the label animates. The navigation buttons fade out, play a click, then load another scene
 * after one second.
 */
using UnityEngine;
using System.Collections;

public class StoreUIController : MonoBehaviour {
	
	public UILabel totalPointsLbl;
	public UILabel totalHealth;
	public UILabel totalSprays;
	/// <summary>
	/// Number currently shown on the label; Update moves it down toward totalPointsValue, which
	/// holds the real balance after purchases.
	/// </summary>
	private int totalPoints;
	private int totalPointsValue;
	public AudioClip purchaseClip;
	public AudioClip btnClip;
	
	
	#region Function :: Start
	// Use this for initialization
	void Start () {
		if(Constants.isMusicOn()){
			audio.Play();
		}
		// With no saved key the balance starts at 500.
		totalPoints=PlayerPrefs.GetInt("totalPoints",500);
		totalPointsValue=totalPoints;
		totalPointsLbl.text=totalPoints+string.Empty;
		
		totalHealth.text=PlayerPrefs.GetInt("totalHealth",0)+string.Empty;
		totalSprays.text=PlayerPrefs.GetInt("totalSprays",0)+string.Empty;
		// Points per second the shown counter drops, so a 300-point purchase takes about one
		// second to animate.
		factor=300.0f;
		int i = Singleton<GameController>.Instance.getUnlockedMissions();
		// The lock is hidden only when more than one mission is unlocked.
		if(i>1){
			Lock.SetActive(false);
		}else{
			Lock.SetActive(true);
		}
		Invoke("faderOut",0.3f);
		
	}
	private void faderOut(){
		tweener.enabled=true;
		tweener.Play(true);
	}	
	#endregion
	
	private bool totalPointsTimer = false;
	private float factor;
		
	#region Function :: Update for moving points
	// Update is called once per frame
	void Update () {
		if(totalPointsTimer){
			// Only counts downward; when the two values are equal the animation stops. Example:
			// 500 toward 200 with deltaTime 0.02 steps 6 points, giving 494.
			if(totalPoints>totalPointsValue){
				totalPoints=Mathf.FloorToInt(Mathf.MoveTowards(totalPoints,totalPointsValue,Time.deltaTime * factor));
				totalPointsLbl.text=totalPoints+string.Empty;
			}else{
				totalPointsTimer=false;
			}
		}
	}
	#endregion
	
	#region purchase Clips
	//health buy
	public void HealthBuy(){
		// Health costs 300: a balance of 500 becomes 200, and the label animates from 500 to 200.
		if(totalPointsValue>=300){
			if(Constants.isSoundOn()){
				audio.PlayOneShot(btnClip);
			}
			totalPointsValue=totalPointsValue-300;
			int totalhealth=PlayerPrefs.GetInt("totalHealth",0);
			totalhealth++;
			totalHealth.text=totalhealth+string.Empty;
			PlayerPrefs.SetInt("totalHealth",totalhealth);
			// The balance is saved at once, so leaving mid-animation still keeps the purchase.
			PlayerPrefs.SetInt("totalPoints",totalPointsValue);
			totalPointsTimer=true;
		}else{
			//notEnoughpoints
			GameObject text = Instantiate(Resources.Load("NotEnoughText")) as GameObject;
			// The popup is parented under this UI, then its local position and scale are reset.
			text.transform.parent = transform;
			text.transform.localPosition = new Vector3(0,0,0);
			text.transform.localScale= new Vector3 (1,1,1);
			
			// DontRequireReceiver keeps the call from raising an error if nothing on the popup
			// handles SetText.
			text.SendMessage("SetText","not enough Points!!",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void SprayBuy(){
		// Sprays cost 500, with the same save and animate steps as health.
		if(totalPointsValue>=500){
			if(Constants.isSoundOn()){
				audio.PlayOneShot(btnClip);
			}
			totalPointsValue=totalPointsValue-500;
			int totalsprays=PlayerPrefs.GetInt("totalSprays",0);
			totalsprays++;
			totalSprays.text=totalsprays+string.Empty;
			PlayerPrefs.SetInt("totalSprays",totalsprays);
			PlayerPrefs.SetInt("totalPoints",totalPointsValue);
			totalPointsTimer=true;
		}else{
			//notEnoughpoints
			GameObject text = Instantiate(Resources.Load("NotEnoughText")) as GameObject;
			text.transform.parent = transform;
			text.transform.localPosition = new Vector3(0,0,0);
			text.transform.localScale= new Vector3 (1,1,1);
			text.SendMessage("SetText","not enough Points!!",SendMessageOptions.DontRequireReceiver);
			
		}
	}
	#endregion
	
	#region NavigationButtons
	public void HomePressed(){
		dofade();
		// Ids 1 and 2 select the scene loaded in waitforSound.
		StartCoroutine(waitforSound(1));
	}
	
	public void BackPressed(){
		dofade();
		StartCoroutine(waitforSound(2));
	}
	
	IEnumerator waitforSound(int id){
		if(Constants.isSoundOn()){
			audio.PlayOneShot(btnClip);
		}
		// The one-second wait lets the click and the fade finish before the scene changes.
		yield return new WaitForSeconds(1);
		switch(id){
		case 1:
				Application.LoadLevel("MainMenu");
				Resources.UnloadUnusedAssets();
				break;
		case 2:
				Application.LoadLevel("MissionSelection");
				Resources.UnloadUnusedAssets();
				break;
		}
	}
	
	public GameObject Lock;
	public TweenAlpha tweener;
	/// <summary>
	/// Plays the tween in reverse, the opposite of the fade-in started by faderOut.
	/// </summary>
	private void dofade(){
		tweener.gameObject.SetActive(true);
		tweener.Play(false);
	}
	
	#endregion
	
	
	/// <summary>
	/// Counts presses. On the 16th press it adds 1000 to the saved balance and resets the count,
	/// and both point fields are set equal so Update has nothing to animate.
	/// </summary>
	public void HiddenPressed(){
		Debug.Log("pressed");
		count++;
		if(count > 15){
			totalPoints=PlayerPrefs.GetInt("totalPoints",500);
			totalPoints+=1000;
			totalPointsValue=totalPoints;
			PlayerPrefs.SetInt("totalPoints",totalPoints);
			totalPointsLbl.text=totalPoints+string.Empty;
			count = 0;
		}
	}
	private int count = 0;
}
