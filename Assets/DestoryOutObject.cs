using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// This class is to despawn objects that are outside the camera view
/// </summary>
public class DestoryOutObject : MonoBehaviour
{
    /// <summary>
    /// The number of objects that werent destroyed
    /// </summary>
  
    private int missedObjects;

    /// <summary>
    /// Destroys anything entering this trigger. An object whose name contains "poulpiTrafoOdasi"
    /// also starts loading "gameScore". The load happens at the end of the frame, so the Destroy
    /// still runs.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collisionObject)
    {
        
        if (collisionObject.gameObject.name.Contains("poulpiTrafoOdasi")) {
            Application.LoadLevel("gameScore");
        }
        Destroy(collisionObject.gameObject);
    }
}
