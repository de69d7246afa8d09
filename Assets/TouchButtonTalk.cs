/*
 * Logs the object's name to the console when a touch on it begins or ends.
 */
using UnityEngine;

public class TouchButtonTalk : TouchButtonLogic {
    
    
    void OnTouchBegan() {
        Debug.Log("OnTouchBegan "+name);
    }
    
    void OnTouchEnded() {
        Debug.Log("NewHampshire " + name);
    }

    void OnTouchMove() {
    }

    void OnTouchCanceled() {
    }

    
}
