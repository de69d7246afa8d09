/*
 * Spawns enemies from a bobbing, view-clamped spawn point at intervals set by the "Seviye" pref
 * until the score passes 30, then creates the trafo object once. Escape returns to the "select"
 * scene.
 */
using UnityEngine;

public class SpawnerScript : MonoBehaviour
{

	public float secondsBetweenSpawn = 3;

	private Vector3 startPosition;
	public GameObject spawnerKolayObject;
	public GameObject spawnerOrtaObject;
	public GameObject spawnerZorObject;
	public GameObject spawnerTrafoObject;

	public bool trafoCreate = false;

	public float timeLeftUntilSpawn;
	public float startTime;


    public MoveTouch pos;

    float newYPos = -10;
    public float moveSpeed = 1.0f;
    public float moveDistance = 4.0f;

	void Start()
    {
		string seviye = PlayerPrefs.GetString("Seviye");
		// An unrecognised or missing level gets a 2 s interval and spawns one kolay enemy at once.
		if(seviye == "kolay")
		{
			secondsBetweenSpawn = 2.5f;
			
		}
		
		else if(seviye == "orta")
		{
			secondsBetweenSpawn = 2f;
		}
		else if(seviye == "zor")
		{
			secondsBetweenSpawn = 2f;
		}
		else
		{
			secondsBetweenSpawn = 2f;
			GameObject enemyObject = Instantiate(spawnerKolayObject) as GameObject;
			enemyObject.transform.position = transform.position;
		}
        
        startPosition = transform.position;
	}

	void Update()
    {
        // PingPong runs from 0 up to moveDistance and back, and subtracting half centres it. With
        // distance 4 and speed 1, y is 1 at time 3 and again 1 at time 5.
        newYPos = Mathf.PingPong(Time.time * moveSpeed, moveDistance) - moveDistance / 2;
        transform.position = new Vector3(startPosition.y, newYPos, startPosition.z);

		float z = (transform.position - Camera.main.transform.position).z;
		float leftMostBound = Camera.main.ViewportToWorldPoint(new Vector3(0.1f, 0, z)).x;
		float rightMostBound = Camera.main.ViewportToWorldPoint(new Vector3(0.9f, 0, z)).x;
		float bottomMostBound = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, z)).y;
		float topMostBound = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, z)).y;
        
		// x is rebuilt from startPosition every frame, so the +3 added after clamping doesn't
		// accumulate.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x,
			leftMostBound, rightMostBound) + 3, Mathf.Clamp(transform.position.y, bottomMostBound, topMostBound), transform.position.z);

        timeLeftUntilSpawn = Time.time - startTime;

		int score = PlayerPrefs.GetInt("Score");
        if (timeLeftUntilSpawn >= secondsBetweenSpawn && score < 31 && !trafoCreate)
        {
			
			// The jitter backdates startTime, so intervals run 0.1–0.5 s shorter than
			// secondsBetweenSpawn.
			startTime = Time.time - Random.Range(0.1f, 0.5f);
			timeLeftUntilSpawn = 0;
            SpawnRandomObject();
		}
		else if(score == 30 && !trafoCreate)
		{
			// At score 30 this runs on any frame where the timed spawn doesn't, placing the trafo
			// object at x 8 and the player's starting y. trafoCreate then blocks both branches.
			GameObject enemyObject = Instantiate(spawnerTrafoObject) as GameObject;
			enemyObject.transform.position = new Vector3(8, pos.stPos.y, transform.position.z);
			trafoCreate = true;                
		}

		if (Input.GetKeyDown (KeyCode.Escape))
		{
			Application.LoadLevel ("select");
		}
    }

    /// <summary>
    /// Picks the prefab for the current level, defaulting to kolay, and places it at the spawner.
    /// </summary>
    void SpawnRandomObject()
    {
		string seviye = PlayerPrefs.GetString("Seviye");
		if(seviye == "kolay")
		{
			GameObject enemyObject = Instantiate(spawnerKolayObject) as GameObject;
			enemyObject.transform.position = transform.position;
			
		}
		else if(seviye == "orta")
		{
			GameObject enemyObject = Instantiate(spawnerOrtaObject) as GameObject;
			enemyObject.transform.position = transform.position;
		}
		else if(seviye == "zor")
		{
			GameObject enemyObject = Instantiate(spawnerZorObject) as GameObject;
			enemyObject.transform.position = transform.position;
		}
		else
		{
			GameObject enemyObject = Instantiate(spawnerKolayObject) as GameObject;
			enemyObject.transform.position = transform.position;
		}  
    }
}
