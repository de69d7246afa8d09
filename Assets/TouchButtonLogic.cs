using System;
using UnityEngine;

public class TouchButtonLogic : MonoBehaviour {
    
    /// <summary>
    /// Each frame, each touch over this object's own collider is forwarded as a message to this
    /// object. OverlapPoint returns a single collider, so if colliders overlap only one of them
    /// reacts. Began and Stationary both send OnTouchBegan, so a held finger repeats the press
    /// every frame.
    /// </summary>
    private void Update() {
        if(Input.touches.Length <=0){ return;} // Return if user isn't touch the screen.
        
        // We are going to check the every touches.
        // When user touch the screen, the quantities of number is count the 1+.
        // The quantities of number is count the 2+ in two/more fingers.
        for (int i = 0; i < Input.touchCount; i++) {
            
            // Get the special position in the screen &
            // Click to fixing our pointer position(not 0 - 1 position in the 1 of px ).
            Vector3 pointOfTouch = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
            
            // Shift the Vector3 typing to Vector2.
            Vector2 touchPosition = new Vector2(pointOfTouch.x, pointOfTouch.y);
            // we're checking the position is above our that object's Collider2D is
            if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPosition)) {
                // A button reacts only if its name holds one of these fragments, so a new handler
                // name must be added here too. SendMessage logs an error when no script on the
                // object has the method. Every subclass therefore needs each message it can
                // receive.
                if (GetComponent<Collider2D>().name.Contains("basla") || GetComponent<Collider2D>().name.Contains("kolay") || GetComponent<Collider2D>().name.Contains("orta") || GetComponent<Collider2D>().name.Contains("zor") || GetComponent<Collider2D>().name.Contains("tekrar") || GetComponent<Collider2D>().name.Contains("exit")) {
                    // We will check the phase of user's touch.

                    // When the point of user's touch is go beginning, The specific function is go SendMessageUpwards().
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                        SendMessageUpwards("OnTouchBegan");

                    // When the point of user's touch is stationary in the scene, The specific function is go SendMessageUpwards().
                    if (Input.GetTouch(i).phase == TouchPhase.Stationary)
                        SendMessageUpwards("OnTouchBegan");

                    // When the point of user's touch is finished, The specific function is go SendMessage.
                    if (Input.GetTouch(i).phase == TouchPhase.Ended)
                        SendMessage("OnTouchEnded");

                    // When the point of user's touch is move in the scene, The specific function is go SendMessage.
                    if (Input.GetTouch(i).phase == TouchPhase.Moved)
                        SendMessage("OnTouchMove");

                    // When the point of user's touch is canceled, The specific function is go SendMessage.
                    if (Input.GetTouch(i).phase == TouchPhase.Canceled)
                        SendMessage("OnTouchCanceled");
                }

            }
        }
    }
}
