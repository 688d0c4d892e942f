/*
 * Gives the object a random roll on Start, setting the local z angle to a whole degree from 0 to
 * 359.
 */
using UnityEngine;
using System;

[Serializable]
public class webStick : MonoBehaviour
{
    public virtual void Start()
    {
        var _vector = transform.localEulerAngles;
        _vector.z = UnityEngine.Random.Range(0, 360);
        transform.localEulerAngles = _vector;
    }
}
