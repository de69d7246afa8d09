/*
 * Bobs this object vertically around y 0 at a random speed and range, keeping its x.
 */
using UnityEngine;

public class SpawnerTestScript : MonoBehaviour
{
    private Vector3 startPosition;

    float newYPos = -10;
    public float moveSpeed = 1.0f;
    public float moveDistance = 4.0f;

    void Start()
    {
        // Integer Random.Range excludes the maximum, so speed is 1 or 2 and distance is 2, 3 or 4.
        moveSpeed = Random.Range(1, 3);
        moveDistance = Random.Range(2, 5);
        startPosition = transform.position;
        
    }

    void Update()
    {
        newYPos = Mathf.PingPong(Time.time * moveSpeed, moveDistance) - moveDistance / 2;
        transform.position = new Vector3(transform.position.x, newYPos, startPosition.z);
		
    }
}
