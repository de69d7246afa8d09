/*
 * Moves the object left or down through world space at a constant speed, wrapping its position to
 * form an endless loop.
 */
using UnityEngine;

public class objectScrolling : MonoBehaviour
{
	public float speed;
	public bool isVertical;
	public float resetDistance;
	public float initialDistance;

	// Use this for initialization
	public void Start()
	{
	}

	// Update is called once per frame
	public void Update()
	{
		// Scaling by deltaTime keeps speed in units per second, so a speed of 5 on a 0.02 second
		// frame moves 0.1 units.
		float dist = speed * Time.deltaTime;
		if (isVertical)
		{
			transform.Translate(Vector3.down * dist, Space.World);
			// Once the object passes resetDistance, only this axis jumps back to initialDistance,
			// and the other two coordinates are kept.
			if (transform.position.y < resetDistance)
				transform.position = new Vector3(transform.position.x, initialDistance, transform.position.z);
		}
		else
		{
			transform.Translate(Vector3.left * dist, Space.World);
			if (transform.position.x < resetDistance)
				transform.position = new Vector3(initialDistance, transform.position.y, transform.position.z);
		}
	}
}
