/*
 * Shakes this object around the position it had at Start, with noise sampled along two axes that
 * fades out over the second half of duration. The instance property finds one Shaker in the scene
 * when first asked and caches it. DoShake starts the coroutine. Reset and the end of the shake
 * restore the position and zero anchoredPosition, which needs a RectTransform on the object.
 */
using UnityEngine;
using System.Collections;

public class Shaker : MonoBehaviour
{
    private static Shaker _instance;

    private Vector3 originalPos;

    public float duration = 0.5f;

    public float speed = 1f;

    public float magnitude = 0.1f;

    public static Shaker instance
    {
        get
        {
            if (_instance == null)
            {
                // Unity's null check is also true for a destroyed object, so a fresh search runs
                // then.
                _instance = FindObjectOfType<Shaker>();
            }
            return _instance;
        }
    }

    void Start()
    {
        originalPos = transform.position;
    }

    public void DoShake()
    {
        StartCoroutine(Shake());
    }

    public void Reset()
    {
        GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        this.transform.position = originalPos;
    }

    IEnumerator Shake()
    {
        float elapsed = 0.0f;

        // A random offset makes each shake read a different stretch of noise.
        float randomStart = Random.Range(-1000.0f, 1000.0f);

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;

            float percentComplete = elapsed / duration;
            // damper stays 1 for the first half and then falls linearly: at 75% complete
            // 2*0.75-1=0.5, so damper is 0.5.
            float damper = 1f - Mathf.Clamp(2.0f * percentComplete - 1.0f, 0.0f, 1.0f);

            // map noise to [-1, 1]
            float alpha = randomStart + speed * percentComplete;
            float x = Noise.GetNoise(alpha, 0.0) * 2.0f - 1.0f;
            float y = Noise.GetNoise(0.0, alpha) * 2.0f - 1.0f;

            x *= magnitude * damper;
            y *= magnitude * damper;

            transform.position = new Vector3(originalPos.x + x,  originalPos.y + y, originalPos.z);

            yield return null;
        }

        transform.position = originalPos;
        GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
    }
}
