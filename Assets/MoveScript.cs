/*
 * Moves a rigidbody along direction at a level-scaled speed. Start picks the speed from the
 * "Seviye" pref, Update builds the velocity, and FixedUpdate applies it.
 */
using UnityEngine;

public class MoveScript : MonoBehaviour
{
    public Vector2 speed = new Vector2(10, 10);

    public Vector2 direction = new Vector2(-1, 0);

    private Vector2 movement;

    void Start()
    {
        string seviye = PlayerPrefs.GetString("Seviye");
        if (seviye == "kolay")
        {
            speed = new Vector2(6, 6);
        }
        else if (seviye == "orta")
        {
            speed = new Vector2(7, 7);
        }
        else if (seviye == "zor")
        {
            speed = new Vector2(8, 8);
        }
    }
    void Update()
    {
        // This is a component-wise product; e.g. the "orta" speed (7,7) with direction (-1,0)
        // gives (-7,0).
        movement = new Vector2(
            speed.x * direction.x,
            speed.y * direction.y);
    }

    void FixedUpdate()
    {
        // Velocity
        rigidbody2D.velocity = movement;
    }
}
