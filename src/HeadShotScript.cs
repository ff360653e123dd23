/*
 * Passes a head hit on this part through to the linked UIEnemy.
 */
using UnityEngine;

public class HeadShotScript : MonoBehaviour {

    public UIEnemy refEnemy;

	// Use this for initialization
	void Start () {
	
	}

    public  void headShot()
    {
        refEnemy.headShot();
    }
}
