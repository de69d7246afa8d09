/*
 * Moves the player vertically by dragging the first touch, asks any WeaponScript on it to fire
 * during the drag, and keeps it inside the camera view each frame. stPos holds the position from
 * Start, and SpawnerScript reads it to place the trafo object.
 */
using UnityEngine;

public class MoveTouch : MonoBehaviour
{
    private float dragSpeed = 1.1f;

    private Transform cacheTransform;

    private Vector3 startPosition;

    public Vector3 stPos;
    void Start()
    {
        //Artık CacheTransform rotasyon, pozisyon vs her şeydir, başka referans vermenize gerek kalmadı
        cacheTransform = transform;

        startPosition = cacheTransform.position;

        stPos = cacheTransform.position;

    }

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.A))
        {
            
        }
        else if (Input.GetKeyUp(KeyCode.A)) 
        {
         
        }

        // Only the first touch counts: Moved and Began both drag, and Ended does nothing.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                DragObject(Input.GetTouch(0).deltaPosition);
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                DragObject(Input.GetTouch(0).deltaPosition);

            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {

            }
        }
        // Bounds are taken at the object's depth from the main camera, so x stays within 10–90% of
        // the view width and y within its full height.
        float z = (transform.position - Camera.main.transform.position).z;
        float leftMostBound = Camera.main.ViewportToWorldPoint(new Vector3(0.1f, 0, z)).x;
        float rightMostBound = Camera.main.ViewportToWorldPoint(new Vector3(0.9f, 0, z)).x;
        float bottomMostBound = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, z)).y;
        float topMostBound = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, z)).y;

        transform.position = new Vector3(Mathf.Clamp(transform.position.x,
            leftMostBound, rightMostBound), Mathf.Clamp(transform.position.y, bottomMostBound, topMostBound), transform.position.z);
    }

    void DragObject(Vector2 deltaPosition)
    {
        // Only the y delta is used, scaled by 1.1 and by frame time, and Translate moves in the
        // object's local space.
        Vector3 moveObjectTo = new Vector3(0, dragSpeed * deltaPosition.y, 0);
        moveObjectTo *= Time.deltaTime;

        //Transform yerine CacheTransform'u kullandık
        cacheTransform.Translate(moveObjectTo);
		    	// ----- Weapon -----
        
    	WeaponScript weapon = GetComponent<WeaponScript>();
    	// Each drag frame requests a shot, and the weapon's own cooldown limits the rate.
    	if (weapon != null)
    	{
    		// false because the player is not an enemy
    		weapon.Attack(false);
        }
    }
}
