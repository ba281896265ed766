/*
 * Uses the same averaging as FPS, but an outside caller drives it through UpdateMe with its own
 * dt, and OnGUI draws it as a label whose corner sits at screen centre.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour
{

    private float accum = 0f;
    private int frames = 0;
    private float timeLeft;
    private string txt;
    private float updateInterval = 0.5f;

    public FPSCounter()
    {
        timeLeft = updateInterval;
    }

    void Start()
    {
    }

    // update it from gamemaster
    public void UpdateMe(float dt)
    {
        timeLeft -= dt;
        // A dt of zero makes accum infinite for that interval.
        accum += Time.timeScale / dt;
        ++frames;

        if (timeLeft <= 0.0)
        {
            float fps = accum / frames;
            txt = System.String.Format("{0:F2} FPS", fps);
            timeLeft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }

    public void OnGUI()
    {
        // txt stays null until the first interval ends, so the label starts out empty.
        GUI.Label(new Rect(Screen.width * 0.5f, Screen.height * 0.5f, Screen.width * 0.2f, Screen.height * 0.2f), txt);
    }
}
