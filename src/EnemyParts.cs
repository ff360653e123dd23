/*
 * Forwards bullet damage taken on this body part to its linked UIEnemy.
 */
using UnityEngine;

public class EnemyParts : MonoBehaviour {

    public UIEnemy refEnemy;

	// Use this for initialization
	void Start () {
	
	}

    public void shoot(int dmg)
    {
        refEnemy.bulletHit(dmg);
    }
}
