/*
 * Shows the last run's "Score" pref and keeps "highScore" as the running maximum. The first score
 * ever seen seeds it, and then the stored best is shown.
 */
using UnityEngine;

public class Gameover : MonoBehaviour {

    public TextMesh txt;
    public TextMesh highScore;
	// Use this for initialization
	void Start ()
    {
        txt.text = "Skor : " + PlayerPrefs.GetInt("Score").ToString();

        if (!PlayerPrefs.HasKey("highScore"))
        {
            PlayerPrefs.SetInt("highScore", PlayerPrefs.GetInt("Score"));
        }
        else
        {
            int score = PlayerPrefs.GetInt("Score");
            int hscore = PlayerPrefs.GetInt("highScore");
            // A tie leaves highScore unchanged; e.g. a score of 12 against 15 keeps 15.
            if (score > hscore)
            {
                PlayerPrefs.SetInt("highScore", PlayerPrefs.GetInt("Score"));
            }
            
        }
        highScore.text = "Yuksek Skor : " + PlayerPrefs.GetInt("highScore").ToString();
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
