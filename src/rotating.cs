/*
 * Turns the object about its forward, up and right axes by fixed rates from the inspector, using a
 * repeating invoke instead of Update.
 */
using UnityEngine;
using System;

[Serializable]
public class rotating : MonoBehaviour
{
    public float doForward;
    public float doUp;
    public float doRight;

    public virtual void Start()
    {
        // The repeat interval is five times the frame delta seen at Start, for example 0.1 s when
        // the delta is 0.02.
        InvokeRepeating("Rotate", 0, Time.deltaTime * 5);
    }

    void Rotate()
    {
        if (doForward != 0)
        {
            // Each call turns by the last frame's delta, not the invoke interval. At 60 fps with
            // doForward 10, that is 0.5 degrees per call.
            transform.Rotate(Vector3.forward * Time.deltaTime * 3 * doForward);
        }
        if (doUp != 0)
        {
            transform.Rotate(Vector3.up * Time.deltaTime * 3 * doUp);
        }
        if (doRight != 0)
        {
            transform.Rotate(Vector3.right * Time.deltaTime * 3 * doRight);
        }
    }
}
