/*
 * Controls one enemy's health, movement, death and attacks. SetEnemyModel copies damage, attack
 * interval, hit factor and speed from an Enemy record into the navigation agent and places the
 * enemy. Bullets subtract weapon damage times the hit factor from a power of 100, while head shots
 * and spray kill outright. Each death path sets isdied, stops the agent, reports the kill to
 * gameSceneController and destroys the object after 2 seconds. Reaching an AttackPoint trigger
 * halts the enemy, and Update then attacks every attack_Time seconds while the game runs.
 */
using UnityEngine;

public class UIEnemy : MonoBehaviour {

	#region  Variable Declaration
	private Enemy enemyModel;
	private int damage_to_player = 1;
	/// <summary>
	/// Health pool; 100 fills the slider, since the slider shows power divided by 100.
	/// </summary>
	private int power = 100;
	private float speed_of_enemy = 1.0f;
	private float bulletHitFactor =1.0f ;
	private bool isdied =false;
	
	/// <summary>
	/// Set true on reaching the player; after each attack it takes the result of shootPlayer, and
	/// false stops further attacks.
	/// </summary>
	private bool canAttack =false;
	
	public UISlider slidervalue;
	private EnemyAI refAI;
	public Animator animator;

	private float attack_start_time;
	private float attack_Time ;

	private GameSceneController gameSceneController;

	public Transform particleRoot;
	private bool isReached;
	
	public AudioClip deadClip,attackClip;
	public Transform rootjoint;
	#endregion

	#region  init
	// Use this for initialization
	void Awake () {
		// Cached here because SetEnemyModel and the movement methods use refAI.
		gameSceneController=Singleton<GameController>.Instance.gameSceneController;
		refAI=gameObject.GetComponent<EnemyAI>();
	}

	public void SetEnemyModel(Enemy model){
		enemyModel=model;
		damage_to_player=model.damage;
		attack_Time=model.attackTime;
		bulletHitFactor=model.hitFactor;
		speed_of_enemy=model.speed;
		setSpeed();
		setPosition();
	}
	private void setSpeed(){
		refAI.My_NMA.speed=speed_of_enemy;
	}
	private void setPosition(){
		transform.localPosition = enemyModel.pos;
	}

	#endregion

	#region Functions :: Enemy moving
	public void MoveEnemy(){
			// Once an enemy reaches the player or dies it no longer walks.
			if(isReached || isdied){
				return;
			}
		// Resets the root joint's rotation before walking resumes.
		if(rootjoint!=null){
			rootjoint.localEulerAngles = new Vector3(0,0,0);
		}
		refAI.My_NMA.enabled=true;
		refAI.SetPath();
		animator.SetBool("Walking",true);
		
	}
	#endregion
	
	#region  Functions :: setting all false
	
	/// <summary>
	/// Invoked one second after a non-lethal hit to clear the hit flag and resume walking, unless
	/// the enemy has reached the player.
	/// </summary>
	private void setStateFalse(){
		
				animator.SetBool("hitted",false);
				if(!isReached){
					MoveEnemy();
				}
	}

	private void setAllStateFalse(){
		animator.SetBool("hitted",false);
		animator.SetBool("Walking",false);
		animator.SetBool("Attacking",false);
	}
	#endregion
	
	#region Enemy hit through Bullet
	public void bulletHit(int dmg){
		if(isdied){
			return ;
		}
		// The passed damage is replaced with the computed value. Example: weapon damage 30 with
		// hitFactor 1.5 gives 45, so power goes 100, 55, 10, -35 and the enemy dies on the third
		// hit.
		dmg =(int)getDamage();
		if(power>0){
			power=power-dmg;
			if(power>0){
				
				// Cancels a pending resume so repeated hits restart the one-second pause.
				CancelInvoke("setStateFalse");
				animator.SetBool("Attacking",false);
				animator.Play("Hit",0,0);
				// The agent is stopped only while the enemy is still walking.
				if(!isReached){
					refAI.My_NMA.Stop(true);
				}
				Invoke("setStateFalse",1.0f);
				
			}
		}
		slidervalue.gameObject.SetActive(true);
		slidervalue.sliderValue=power/100f;
		// The health bar stays visible 1.4 seconds after the latest hit.
		CancelInvoke("disablePower");
		Invoke("disablePower",1.4f);
		Debug.Log("be4"+Singleton<GameController>.Instance.gameSceneController.enemiesCount);
		if(power <=0){
			Debug.Log("Enemy shoot "+Singleton<GameController>.Instance.gameSceneController.enemiesCount);
			slidervalue.gameObject.SetActive(false);
			isdied=true;
			canAttack=false;
			refAI.My_NMA.Stop(true);
			CancelInvoke("setStateFalse");
			CancelInvoke("setAttackStateFalse");
			if(Constants.isSoundOn()){
				audio.PlayOneShot(deadClip);
			}
			// A bullet death raises the root joint's parent by 0.3 before the Dead animation
			// plays.
			positionSetonDeath();
			Singleton<GameController>.Instance.gameSceneController.IncrementEnemiesCount();
			
			animator.Play("Dead",0,0);
			setAllStateFalse();
			Destroy(gameObject,2);
			
		}
	}
	private void disablePower(){
		slidervalue.gameObject.SetActive(false);
	}
	#endregion
	
	#region Enemy shot through headShot
	/// <summary>
	/// Kills at once, adds to headShotsCount, and uses the Died flag rather than playing Dead
	/// directly.
	/// </summary>
	public void headShot(){
		if(isdied){
			return ;
		}
		if(power >0){
			power=0;
			slidervalue.gameObject.SetActive(false);
			isdied=true;
			canAttack=false;
			refAI.My_NMA.Stop(true);
			CancelInvoke("setAttackStateFalse");
			if(Constants.isSoundOn()){
				audio.PlayOneShot(deadClip);
			}
			Singleton<GameController>.Instance.gameSceneController.IncrementEnemiesCount();
			Singleton<GameController>.Instance.gameSceneController.headShotsCount++;
			animator.SetBool("Died",true);
			setAllStateFalse();
			Destroy(gameObject,2);
		}
	}
	#endregion
	
	#region Enemy Killed through Spray
	public void sprayDetected(){
		if(isdied){
			return ;
		}
		if(power >0){
			power=0;
			Debug.Log(" :: Enemy sprayed "+Singleton<GameController>.Instance.gameSceneController.enemiesCount);
			slidervalue.gameObject.SetActive(false);
			isdied=true;
			canAttack=false;
			refAI.My_NMA.Stop(true);
			CancelInvoke("setAttackStateFalse");
			if(Constants.isSoundOn()){
				audio.PlayOneShot(deadClip);
			}
			Singleton<GameController>.Instance.gameSceneController.IncrementEnemiesCount();
			animator.SetBool("Died",true);
			setAllStateFalse();
			Destroy(gameObject,2);
		}
	}
	#endregion
	
	#region attacking player
	public void OnTriggerEnter(Collider col){
		// The canAttack check keeps repeated trigger entries from restarting the attack timer.
		if(col.tag == "AttackPoint"&& !canAttack){
			Debug.Log("Yahoo");
			isReached=true;
			canAttack=true;
			refAI.My_NMA.Stop();
			refAI.My_NMA.speed=0;
			// The first attack comes attack_Time seconds after arrival.
			attack_start_time=Time.time;
			animator.SetBool("Walking",false);
			
		}
	}


	private void AttackOnPlayer(){		
			animator.SetBool("Walking",false);
			Debug.Log(" shoot time "+attack_Time);
			// The timer is reset so the next attack waits a full attack_Time.
			attack_start_time = Time.time;
			if( Singleton<GameController>.Instance.isPaused || gameSceneController.isGameOver || !gameSceneController.isGameStarted){
				return ;
			}
			
			if(rootjoint!=null){
				rootjoint.localEulerAngles = new Vector3(0,0,0);
			}
			
			animator.SetBool("hitted",false);
			animator.SetBool("Attacking",true);
			canAttack= Singleton<GameController>.Instance.gameSceneController.shootPlayer(damage_to_player);
			
			// The attacking animation flag is cleared after 1.3 seconds.
			Invoke("setAttackStateFalse",1.3f);
			// Each attack sound plays at a random volume between 0.2 and 0.7.
			float val =Random.Range(0.2f,0.7f);
			if(Constants.isSoundOn()){
				audio.PlayOneShot(attackClip,val);
			}
	}
	#endregion
	
	#region Geting Weapon Damage
	/// <summary>
	/// Current weapon damage times this enemy's hit factor, for example 40 × 0.5 = 20.
	/// </summary>
	private float getDamage(){
		int dmg = Singleton<WeaponManager>.Instance.GetCurrentWeaponDamage();
		
		return (dmg*bulletHitFactor);
	}
	#endregion
	
	#region update
	// Called for every Frame

	public void Update(){
		// With attack_Time 2, an attack fires on the first frame after more than 2 seconds since
		// the last attack.
		if(canAttack && !Singleton<GameController>.Instance.isPaused && !gameSceneController.isGameOver && gameSceneController.isGameStarted && (Time.time-attack_start_time > attack_Time)){
			AttackOnPlayer();
		}
	}
	#endregion

	private void positionSetonDeath(){
		Debug.Log(" :: Death Called be4");
		if(rootjoint!=null){
			Debug.Log(" :: Death Called");
			rootjoint.parent.localPosition+=new Vector3(0,0.3f,0);
			
		}
	}
	
	private void setAttackStateFalse(){
		animator.SetBool("Attacking",false);
	}
}
