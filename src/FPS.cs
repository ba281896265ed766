/*
 * Shows a frame rate on this object's Text, averaged over updateInterval seconds, in red below 10,
 * yellow below 28 and green otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{
    public float updateInterval = 0.5f;

    private float accum = 0f;
    private int frames = 0;
    private float timeleft;

    private Text fpstext;

    void Start()
    {
        fpstext = GetComponent<Text>();
        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // deltaTime is scaled, so this gives the real rate: at timeScale 0.5 and 60 fps,
        // 0.5/(1/120)=60.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0)
        {
            // This is the mean of per-frame rates, not frames divided by elapsed time.
            float fps = accum / frames;
            fpstext.text = System.String.Format("{0:F2} FPS", fps);

            if (fps < 10)
            {
                fpstext.color = Color.red;
            }
            else if (fps < 28)
            {
                fpstext.color = Color.yellow;
            }
            else
            {
                fpstext.color = Color.green;
            }

            timeleft= updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
