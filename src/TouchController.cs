/*
 * Copies the press state of its object into the shared TouchManager during a game. A press enables
 * touch and stores the touch count minus one; a release clears both.
 */
using UnityEngine;

public class TouchController : MonoBehaviour {


	private GameSceneController gameSceneController;

	// Use this for initialization
	void Start () {
		gameSceneController=Singleton<GameController>.Instance.gameSceneController;
		
	}
	
	void OnPress(bool isPressed){
		// Presses before the game starts leave TouchManager unchanged.
		if(!gameSceneController.isGameStarted){
			return;
		}
		
		Debug.Log("::pressed");
		if(isPressed){
			Singleton<TouchManager>.Instance.canTouch=true;
			Singleton<TouchManager>.Instance.touchVal=Input.touchCount-1;
			
		}else{
			Singleton<TouchManager>.Instance.canTouch=false;
			Singleton<TouchManager>.Instance.touchVal=0;
			
		}
	}
}
