/*
 * Handles menu buttons using the touch messages sent by TouchButtonLogic. The button shrinks while
 * held and returns to its recorded size when the touch ends or is cancelled. A finished touch also
 * stores the chosen difficulty under "Seviye" and loads a scene picked from the object's name.
 */
using System;
using UnityEngine;

public class TouchButtonColor : TouchButtonLogic {
    public float defaultX;
    public float defaultY;

    // Use this for initialization
    void Start () {
        // This recorded size is the base for every shrink and restore. For example, a 1 by 1
        // button shrinks to 0.9 by 0.9.
        defaultX = this.gameObject.transform.localScale.x;
        defaultY = this.gameObject.transform.localScale.y;

    }


    void OnTouchBegan() {
        // Began and Stationary touches both trigger this. Because the size comes from the recorded
        // base, a finger held still does not keep shrinking the button.
        Vector3 theScale = new Vector3(defaultX - 0.1f, defaultY - 0.1f, this.gameObject.transform.localScale.z);
        this.gameObject.transform.localScale = theScale;
    }


    void OnTouchEnded() {
        // The first matching substring wins.
        if (this.gameObject.name.Contains("basla")) {
            Application.LoadLevel("select");
        }
        else if (this.gameObject.name.Contains("kolay")) {

            PlayerPrefs.SetString("Seviye", "kolay");
            Application.LoadLevel("sahne");
        }
        else if (this.gameObject.name.Contains("orta")) {
            PlayerPrefs.SetString("Seviye", "orta");
            Application.LoadLevel("sahne");
        }
        else if (this.gameObject.name.Contains("tekrar")) {
            Application.LoadLevel("sahne");
        }
        else if (this.gameObject.name.Contains("zor")) {
            PlayerPrefs.SetString("Seviye", "zor");
            Application.LoadLevel("sahne");
        }
        else if (this.gameObject.name.Contains("exit")) {
            Application.Quit();
        }    
        Vector3 theScale = new Vector3(defaultX,defaultY, this.gameObject.transform.localScale.z);
        this.gameObject.transform.localScale = theScale;
        
    }
    void OnTouchMove() {
    }
    
    void OnTouchCanceled() {
        Vector3 theScale = new Vector3(defaultX, defaultY, this.gameObject.transform.localScale.z);
        this.gameObject.transform.localScale = theScale;

    }
}
