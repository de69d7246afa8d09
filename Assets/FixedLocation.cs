/*
 * Each frame, only in the "select" and "sahne" scenes, pins this object near the top right of
 * camera cn's view by converting a viewport point to world space.
 */
using UnityEngine;

public class FixedLocation : MonoBehaviour
{
	public Camera cn;
	// Use this for initialization
	void Start ()
    {
				
	}
	
	// Update is called once per frame
	void Update ()
    {
		if (Application.loadedLevelName == "select")
        {
            Vector3 location = new Vector3(0.90f, 0.9f, 0.25f);
            transform.position = cn.ViewportToWorldPoint(location);
            // Whatever depth the conversion gives, z is then forced to -6.
            transform.position = new Vector3(transform.position.x, transform.position.y, -6);
        }
		else if (Application.loadedLevelName == "sahne")
        {
            Vector3 fixedLocation = new Vector3(0.95f, 0.9f, 0.25f);
            transform.position = cn.ViewportToWorldPoint(fixedLocation);
            transform.position = new Vector3(transform.position.x, transform.position.y, -6);
        }
	}
}
