/*
 * Keeps the selected weapon index in PlayerPrefs and maps it to the damage that UIEnemy.getDamage
 * uses.
 */
using UnityEngine;

public class WeaponManager : Singleton<WeaponManager> {
	
	public UIController uiController;
	
	public int currentWeapon = 1 ;
	// Use this for initialization
	void Awake () {
		currentWeapon=PlayerPrefs.GetInt("CurrentWeapon",1);
	}
	
	public int GetCurrentWeaponDamage(){
		// Indices 0 through 4 give 20, 30, 40, 110 and 110; any other index gives 20.
		switch(currentWeapon){
		case 0:
			return 20;
		case 1:
			return 30;
		case 2:
			return 40;
		case 3:
			return 110;
		case 4:
			return 110;
		default:
			return 20;
		}
	}
	
	public void setCurrentWeapon(int index){
		
		currentWeapon =index;
		PlayerPrefs.SetInt("CurrentWeapon",currentWeapon);
	}
	
	public int getCurrentWeapon(){
		return currentWeapon;
	}
}
