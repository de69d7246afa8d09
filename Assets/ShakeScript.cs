/*
 * Jitters this object's local position and rotation around a saved rest pose. Start shakes once,
 * and then Update restarts a shake about every secondsBetweenSpawn seconds. Each frame the
 * intensity decays until it reaches zero and the pose is restored.
 */
using UnityEngine;

public class ShakeScript : MonoBehaviour
{

    void Update()
    {
        timeLeftUntilSpawn = Time.time - startTime;
        if (timeLeftUntilSpawn >= secondsBetweenSpawn)
        {
            // Backdating startTime by 0.1–0.5 s brings the next shake that much sooner, e.g.
            // 4.5–4.9 s at the default 5.
            startTime = Time.time - Random.Range(0.1f, 0.5f);
            timeLeftUntilSpawn = 0;
            Shake();
        }        

        if (!shaking)
            return;

        if (shake_intensity > 0)
        {
            _transform.localPosition = originPosition + Random.insideUnitSphere * shake_intensity;
            // Each quaternion component moves by up to 0.2 × intensity, which is ±0.06 at the
            // starting 0.3.
            _transform.localRotation = new Quaternion(
            originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f,
            originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f,
            originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f,
            originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
            shake_intensity -= shake_decay;
        }
        else
        {
            shaking = false;
            _transform.localPosition = originPosition;
            _transform.localRotation = originRotation;
        }
    }
    public float shake_decay;
    public float shake_intensity;

    private Vector3 originPosition;
    private Quaternion originRotation;

    public float secondsBetweenSpawn = 5.0f;
    private bool shaking;

    public float timeLeftUntilSpawn;
    public float startTime;

    private Transform _transform;
    void OnEnable()
    {
        _transform = transform;
    }

    void Start()
    {
        Shake();
    }

    void Shake()
    {
        // The origin is saved only when idle, so a restart mid-shake keeps the true rest pose.
        if (!shaking)
        {
            originPosition = _transform.localPosition;
            originRotation = _transform.localRotation;
        }
        shaking = true;
        // Decaying by 0.002 per frame from 0.3 lasts about 150 frames.
        shake_intensity = .3f;
        shake_decay = 0.002f;
   }
}
