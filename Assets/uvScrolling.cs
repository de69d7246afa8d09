using UnityEngine;

public class uvScrolling : MonoBehaviour
{
	public float scrollSpeed = 20;
	public bool isVertical;

	// Use this for initialization
	public void Start()
	{
	}

	// Update is called once per frame
	public void Update()
	{
		// The offset comes from total elapsed time, not per-frame steps; at scrollSpeed 20 it
		// reaches -40 after two seconds.
		float offset = Time.time * -scrollSpeed;
		if (isVertical)
		{
			renderer.material.mainTextureOffset = new Vector2(0, offset);
		}
		else
		{
			renderer.material.mainTextureOffset = new Vector2(offset, 0);
		}
	}
}
