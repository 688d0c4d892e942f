using UnityEngine;
using System;

[Serializable]
public class webStick : MonoBehaviour
{
    public virtual void Start()
    {
        // Integer Range excludes 360, giving a whole-degree z turn from 0 to 359.
        var _random = UnityEngine.Random.Range(0, 360);
        var _vector = transform.localEulerAngles;
        _vector.z = _random;
        transform.localEulerAngles = _vector;
    }
}
