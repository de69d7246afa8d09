using UnityEngine;

/// <summary>
/// The basic enemy object which scrolls down and fire
/// </summary>
public class Enemy : MonoBehaviour 
{
    public System.Collections.Generic.List<Sprite> trafoList = new System.Collections.Generic.List<Sprite>();


    /// <summary>
    /// The bool to make sure that this object had spawnes already
    /// </summary>
    bool hasSpawn; 
    
    /// <summary>
    /// The MoveScript to move the Object
    /// </summary>
    MoveScript moveScript;
    
    /// <summary>
    /// The weapons array
    /// </summary>
    WeaponScript[] weapons; 

    /// <summary>
    /// Awake has already cached moveScript and weapons, so they can be disabled here until Spawn
    /// turns them back on.
    /// </summary>
    void Start () 
    {
        //Change the  color to randomized color for our Enemy object
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
        //Arranging the edge size of the camera
        float distance = (transform.position - Camera.main.transform.position).z;
        // Horizontally the enemy is kept within 10% to 90% of the viewport width. The clamped x is
        // then moved 3 world units right.
        float leftBorder = Camera.main.ViewportToWorldPoint(new Vector3(0.1f, 0, distance)).x;
        float rightBorder = Camera.main.ViewportToWorldPoint(new Vector3(0.9f, 0, distance)).x;
        // Vertically it stays within the full viewport height: y 0 is the bottom, y 1 the top.
        float bottomBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, distance)).y;
        float topBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, distance)).y;
        //Clamp our Sprites in the playground
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, leftBorder, rightBorder) + 3, Mathf.Clamp(transform.position.y, bottomBorder, topBorder), transform.position.z);
        
        //To avoid the overlap collider, it can check the collider for all Sprites of Enemy. 
        hasSpawn = false;
        //Disable the collider so that the object cannot hit every time until it has spawnes.
        GetComponent<Collider2D>().enabled = false;
        //Disable the MoveScript so that the object cannot move every time until it has spawnes.
        moveScript.enabled = false;
        //For the are all the weapons that our object had, it can disable its all weapons until it has spawnes.
        foreach (WeaponScript weapon in weapons)
        {
            weapon.enabled = false;
        }
    }

    /// <summary>
    /// THIS METHOD WILL RUN FIRST BEFORE THE START METHOD
    /// Finding our MoveScript and WeaponScript versus
    /// </summary>
    void Awake()
    {
        //Retrieve the weapon only the first time
        weapons = GetComponentsInChildren<WeaponScript>();
        //Retrieve the mover script
        moveScript = GetComponent<MoveScript>();
    }
    
    /// <summary>
    ///Called every frame
    /// </summary>
    void Update () 
    {
        //when our Sprite is not spawned
        if (!hasSpawn)
        {
            //Then, spawn the Sprites of Enemy.
            Spawn();
        }else
        {
            //Attack if our Sprite is spawned
            foreach (WeaponScript weapon in weapons)
            {
                // Null or disabled weapons are skipped. Only weapons reporting CanAttack fire.
                if (weapon != null && weapon.enabled && weapon.CanAttack)
                {
                    weapon.Attack(true);
                }
            }
        }
    }

    /// <summary>
    /// When our Enemy Sprite is spawned, all scripts that are disabled are enabled.
    /// </summary>
    void Spawn()
    {
        //When it is spawned, hasSpawned version changed.
        hasSpawn = true;
        
        // Enable the collider for showing the objects (not overlap).
        GetComponent<Collider2D>().enabled = true;
        // Enable the MoveScript for moving the Sprite.
        moveScript.enabled = true;
        // For the all weapons in our Sprite, they can enable all of them.
        foreach (WeaponScript weapon in weapons)
        {
            // Spawn runs on the first Update, one frame after Start disabled these.
            weapon.enabled = true;
        }
    }
    
    /// <summary>
    /// When the if in the sprite of Enemy = 'poulpiTrafoOdasi', change to the 'gameScore' scene.  
    /// </summary>
    /// <param name="otherCollider"> other = DestroyObject </param>
    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        // Only a trigger named exactly "DestoryObject" counts, and the enemy's name must also
        // contain "poulpiTrafoOdasi".
        if (otherCollider.gameObject.name == "DestoryObject") {
            if (name.Contains("poulpiTrafoOdasi")) {
                Application.LoadLevel("gameScore");
            }
        }
        
        
    }
}
