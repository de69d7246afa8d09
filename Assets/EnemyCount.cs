using UnityEngine;

/// <summary>
/// Keep track of the number of enemies on the scene
/// </summary>
public class EnemyCount : MonoBehaviour
{
    /// <summary>
    /// The number of enemies on Scene
    /// </summary>
    public int enemyCount;

    void Start()
    {
        // Score is reset when the scene starts. Update then copies it into enemyCount every frame.
        PlayerPrefs.SetInt("Score", 0);
    }

    void Update()
    {
        enemyCount = PlayerPrefs.GetInt("Score");
    }
        
    public void LoadGameOver()
    {
        // The score scene loads 1.2 seconds after this call.
        Invoke("gameover", 1.2f);
    }

    void gameover()
    {
        Application.LoadLevel("gamescore");
    }
}
