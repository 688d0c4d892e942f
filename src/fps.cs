/*
 * Shows a frame rate on a UI Text, averaging each frame's own rate over an updateInterval window.
 */
using UnityEngine;
using System;

[Serializable]
public class fps : MonoBehaviour
{
    public float updateInterval;
    private float accum;
    private int frames;
    private float timeleft;
    private UnityEngine.UI.Text _myText;

    public fps()
    {
        updateInterval = 0.5f;
    }

    public virtual void Start()
    {
        _myText = (UnityEngine.UI.Text)(gameObject.GetComponent(typeof(UnityEngine.UI.Text)));
        timeleft = updateInterval;
    }

    public virtual void Update()
    {
        // The window is counted in scaled time. At timeScale 2 the text refreshes every 0.25 real
        // seconds, and at timeScale 0 it freezes.
        timeleft -= Time.deltaTime;
        // Sums the real frame rate, which a paused or sped-up time scale does not change.
        accum += 1 / Time.unscaledDeltaTime;
        frames++;
        if (timeleft <= 0)
        {
            // This is a mean of per-frame rates: frames at 50 and 70 fps show 60.00.
            _myText.text = (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0;
            frames = 0;
        }
    }
}
