/*
 * Shows a floating message: SetText fills the label, moves the object to the mouse point, and
 * starts a tween rising 30 units.
 */
using UnityEngine;

public class TextSlide : MonoBehaviour {


	public UILabel textLbl;
	public TweenPosition tweener;

	// Use this for initialization
	void Start () {
		
	}
	
	public void SetText(string text){
		textLbl.text=text;
		Camera cam=GameObject.FindGameObjectWithTag("UICamera").camera;
		Vector3 pos = cam.ScreenToWorldPoint(Input.mousePosition);
		transform.position=pos;
		// The tween's start is read from local position after the world-space move.
		tweener.from =transform.localPosition;
		tweener.to  = transform.localPosition + new Vector3(0,30,0);
		tweener.enabled=true;
	}
	
	public void DestroySelf(){
		Destroy(gameObject);
	}
}
