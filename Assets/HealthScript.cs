/*
 * Tracks hit points for the player, for ordinary enemies and for objects whose names contain
 * "poulpiTrafoOdasi", and takes damage from colliding shots of the opposing side. Damage lowers hp
 * and swaps a health-bar sprite for the player and the trafo object. It adds to the "Score" pref
 * and mirrors that into the P_EnemyCount text. On death it spawns an explosion and destroys the
 * object, and a death of the player or the trafo object calls EnemyCount.LoadGameOver.
 */
using UnityEngine;

public class HealthScript : MonoBehaviour
{
    public int hp = 1;
    public bool isEnemy = true;
    public GameObject exlopsion;
    public GameObject otherExlopsion;
    public Sprite health100;
    public Sprite health75;
    public Sprite health50;
    public Sprite health25;
    public Sprite health0;
    public SpriteRenderer healthObject;
    public EnemyCount gam;

    public void Damage(int damageCount)
    {
        hp -= damageCount;
        if (this.name == "Player")
        {
            // Sprites change only when hp lands exactly on 35, 20, 10 or 0; e.g. a hit of 2 from
            // 36 gives 34 and leaves the old sprite.
            if (hp == 35)
            {
                healthObject.sprite = health75;
            }
            else if (hp == 20)
            {
                healthObject.sprite = health50;
            }
            else if (hp == 10)
            {
                healthObject.sprite = health25;
            }
            else if (hp == 0)
            {
                healthObject.sprite = health0;        
            }
        }

        if (this.name.Contains("poulpiTrafoOdasi"))
        {
            if (hp == 35)
            {
                healthObject.sprite = health75;
            }
            else if (hp == 20)
            {
                healthObject.sprite = health50;
            }
            else if (hp == 10)
            {
                healthObject.sprite = health25;
            }
            else if (hp == 0)
            {
                healthObject.sprite = health0;
            }

        }

        // Every hit on the trafo object scores, not just the kill: integer Random.Range(1,4)
        // excludes 4, so each hit adds 1 to 3.
        if (this.name.Contains("poulpiTrafoOdasi"))
        {
            int tmp = PlayerPrefs.GetInt("Score");
            tmp += Random.Range(1,4);
            PlayerPrefs.SetInt("Score", tmp);
            GameObject enemyCountObject = GameObject.Find("P_EnemyCount");
            TextMesh c = enemyCountObject.GetComponent<TextMesh>();
            c.text = tmp.ToString();
        }
        if (hp <= 0)
        {
            // Ordinary enemies give one point on death. The explosion takes the enemy's x and y
            // but keeps the prefab's own z, and is removed after 0.2 s.
            if (this.name != "Player" && !this.name.Contains("poulpiTrafoOdasi"))
            {
                int tmp = PlayerPrefs.GetInt("Score");
                tmp += 1;
                PlayerPrefs.SetInt("Score", tmp);
                GameObject enemyCountObject = GameObject.Find("P_EnemyCount");
                TextMesh c = enemyCountObject.GetComponent<TextMesh>();
                c.text = tmp.ToString();

                GameObject explosionNew = Instantiate(exlopsion) as GameObject;
                Vector3 newExplosionPosition = new Vector3(transform.position.x, transform.position.y, explosionNew.transform.position.z);
                explosionNew.transform.position = newExplosionPosition;
                Destroy(explosionNew, 0.2f);

                Destroy(gameObject);
            }
            else if (this.name.Contains("poulpiTrafoOdasi"))
            {
                // This local gam is looked up by scene object name and hides the inspector field
                // of the same name.
                GameObject enemyCountObject = GameObject.Find("EnemyCountObject");
                EnemyCount gam = enemyCountObject.GetComponent<EnemyCount>();

                GameObject explosionNew = Instantiate(exlopsion) as GameObject;
                Vector3 newExplosionPosition = new Vector3(transform.position.x, transform.position.y, explosionNew.transform.position.z);
                explosionNew.transform.position = newExplosionPosition;

                gam.LoadGameOver();
                Destroy(explosionNew, 0.2f);
                Destroy(gameObject);
            }
            else
            {
                // Only the player reaches this branch; it uses otherExlopsion and the
                // inspector-assigned gam.
                GameObject otherExplosionNew = Instantiate(otherExlopsion) as GameObject;
                Vector3 newExplosionPosition = new Vector3(transform.position.x, transform.position.y, otherExplosionNew.transform.position.z);
                otherExplosionNew.transform.position = newExplosionPosition;

                gam.LoadGameOver();
                Destroy(gameObject);
            }

        }
    }

    void OnTriggerEnter2D(Collider2D otherCollider)
    {

        ShotScript shot = otherCollider.gameObject.GetComponent<ShotScript>();
        if (shot != null)
        {
            // Shots hurt only the other side: a player shot (isEnemyShot false) damages objects
            // with isEnemy true, and the shot is destroyed on hit.
            if (shot.isEnemyShot != isEnemy)
            {
                Damage(shot.damage);
                Destroy(shot.gameObject);
            }
        }
    }
}
