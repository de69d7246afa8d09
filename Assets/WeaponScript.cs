/*
 * Fires shot prefabs under a cooldown. Attack spawns a shot only once the cooldown has run out,
 * then resets it to shootingRate. Start sets that rate from the shooter's name and the "Seviye"
 * pref.
 */
using UnityEngine;

public class WeaponScript : MonoBehaviour {

	public Quaternion rotation = Quaternion.identity;
	public Transform shotPrefab;
	public float shootingRate = 0.25f;
	
	private Transform _transform;
	private float shootCooldown;

    void OnEnable()
	{
		_transform = transform;
	}

	void Start()
	{
		shootCooldown = 0f;
		// For the player an unmatched level keeps the inspector rate, and other non-trafo shooters
		// always use 2 s.
		if(name.Contains("Player"))
		{
			string seviye = PlayerPrefs.GetString("Seviye");
			if(seviye == "kolay")
			{
				shootingRate = 0.4f;
				
			}
			
			else if(seviye == "orta")
			{
				shootingRate = 0.3f;
			}
			else if(seviye == "zor")
			{
				shootingRate = 0.4f;
			}
		}
		else if(name.Contains("poulpiTrafoOdasi"))
		{
			string seviye = PlayerPrefs.GetString("Seviye");
			if(seviye == "kolay")
			{
				shootingRate = 4.0f;
				
			}
			
			else if(seviye == "orta")
			{
				shootingRate = 3.0f;
			}
			else if(seviye == "zor")
			{
				shootingRate = 2.0f;
			}
		}
		else
		{
			shootingRate = 2.0f;
		}
		if(name.Contains("enemyShot"))
		{
        }

    }

	void Update()
	{
		if (shootCooldown > 0)
		{
			shootCooldown -= Time.deltaTime;
		}
	}
	public bool CanAttack
	{
		get
		{
			return shootCooldown <= 0f;
		}
	}
	
	public void Attack(bool isEnemy)
	{

		if (CanAttack)
		{
			// E.g. a rate of 0.3 allows at most one shot per 0.3 s.
			shootCooldown = shootingRate;

			
			var shotTransform = Instantiate(shotPrefab) as Transform;
			
			shotTransform.position = transform.position;

			ShotScript shot = shotTransform.gameObject.GetComponent<ShotScript>();
			if (shot != null)
			{
				shot.isEnemyShot = isEnemy;
			}
			

			MoveScript move = shotTransform.gameObject.GetComponent<MoveScript>();
			if (move != null)
			{
				// The shot flies along the shooter's right vector, and the Vector3 converts to
				// Vector2 by dropping z.
				move.direction = this.transform.right; 
			}
		}
	}
}
