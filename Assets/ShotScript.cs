using UnityEngine;

public class ShotScript : MonoBehaviour
{

	// Designer variables

	public int damage = 1;

	public bool isEnemyShot = false;

	void Start()
	{
		 // Limited time to live to avoid any leak
		 Destroy(gameObject, 20); // 20sn yok et.
	}

	void Update()
	{
        // Depth is pinned to -6 every frame.
        transform.position = new Vector3(transform.position.x, transform.position.y, -6);
	}
}
