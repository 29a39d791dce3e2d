/*
 * Counts lives and collected stars for the player and reports failure or completion to GamePlay.
 * Collision damage is rate-limited by timestamp, while "Stopper" and "THE END" end the level at
 * once by zeroing lives.
 */
using UnityEngine;
using RVP;

public class PlayerFlow : MonoBehaviour {

	private GamePlay _gameplay;
	private SoundManager _soundManager;

	public static  PlayerFlow manager;
	public  int TotalLife = 3;
	public enum LevelTargetType{ SimpleParking,ParkingWithTarget,Target};
	public LevelTargetType currentLevelType = LevelTargetType.Target;
	public  CurrentTotalCollection checkTargetAchived = new CurrentTotalCollection();
	public float timeBetweenShots = 0.3333f;
	private float timestamp;

	void Awake()
	{
		manager = this;
	}
	// Use this for initialization
	void Start () {
		_gameplay = GetComponent<GamePlay>();
		_soundManager = GetComponent<SoundManager>();
	}	

	public void PlayerCollision(string colliderName = "Collision",Vector3 collisionPostion = default(Vector3),GameObject gameObj = null){
		// The cooldown keeps one impact from costing several lives; a Stopper freezes the hitting
		// object's animator and sets lives to 0, so the decrement below makes them negative and
		// fails the level.
		if(Time.time >= timestamp && TotalLife > 0 && (colliderName == "Collision" || colliderName == "Stopper"))
		{			
			if(colliderName == "Stopper"){
				gameObj.GetComponent<Animator>().speed = 0;
				TotalLife = 0;
			}			
			timestamp = Time.time+timeBetweenShots;
			TotalLife -= 1;
			if(TotalLife <= 0)
			{					
				_gameplay.LevelFailed();
			}
		}
	}

	public void onTrigger(string colliderName = "Star",Collider collider = null,bool triggerEnter = false)
	{
		if(colliderName == "Star")
		{
			// The collider is disabled first because Destroy waits until frame end, and the star
			// could otherwise trigger again.
			collider.enabled = false;
			Instantiate(checkTargetAchived.TriggerFX,collider.transform.position,Quaternion.identity);
			Destroy(collider.gameObject);			
			checkTargetAchived.checkTargetAchived();
			if(checkTargetAchived.TargetAchived){
				_gameplay.LevelComplete();
			}
		}	
        
		if(colliderName == "THE END" && TotalLife > 0)
		{					
			TotalLife = 0;
			if(TotalLife <= 0)
			{					
				_gameplay.LevelFailed();
			}	
		}	
	}
}
