/*
 * Turns a loudness value into expanding, fading ripple images. Spawn adds pairs of ripples to
 * rippleList, one from each prefab. PsuedoThread runs every rate seconds and calls Grow on each
 * listed ripple, which widens and fades it until its counter runs out, then removes and destroys
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class rippleManager : MonoBehaviour
{
    public GameObject myRipple;
    public GameObject myRipple2;
    public AnimationCurve myCurveAniso;
    public AnimationCurve myCurveSize;
    /// <summary>
    /// Holds every live ripple, and Grow indexes into it. Items are added only by Spawn and removed
    /// only by Grow.
    /// </summary>
    public List<GameObject> rippleList = new List<GameObject>();
    public float rate;

    public virtual void Start()
    {
        StartInvokes();
    }

    public virtual void PauseInvokes()
    {
        CancelInvoke("PsuedoThread");
    }

    public virtual void StartInvokes()
    {
        InvokeRepeating("PsuedoThread", 0, rate);
    }

    public virtual void PsuedoThread()
    {
        for (int i = 0; i < rippleList.Count; i++)
        {
            Grow(i);
        }
    }

    public virtual void Spawn(float volume)
    {
        // The divisor grows each pass, so volume shrinks fast. 0.05 spawns at 0.05, 0.025, 0.0083
        // and 0.0021, then stops at 0.00042: 4 pairs, 8 ripples.
        int a = 2;
        while (volume > 0.001f)
        {
            var _temp = (GameObject)Instantiate(myRipple, myRipple.transform.position, myRipple.transform.rotation);
            _temp.transform.parent = this.transform;
            var _tempScript = (ripple)_temp.GetComponent("ripple");
            _tempScript.RippleSet(volume * 10);
            rippleList.Add(_temp);

            var _temp2 = (GameObject)Instantiate(myRipple2, myRipple.transform.position, myRipple2.transform.rotation);
            _temp2.transform.parent = this.transform;
            // The second ripple is moved to the screen's right edge, mirroring the first.
            _temp2.transform.position = new Vector3(Screen.width, 0, 0);
            var _tempScript2 = (ripple)_temp2.GetComponent("ripple");
            _tempScript2.RippleSet(volume * 10);
            rippleList.Add(_temp2);
            volume /= a;
            a++;
        }
    }

    /// <summary>
    /// Worked example: with rate 0.05 and speed 1, each tick removes 0.05 from the counter and
    /// 0.075 from alpha and adds 0.1 to the x and y scale. Alpha therefore fades out within about
    /// 0.67 seconds of ticks.
    /// </summary>
    public virtual void Grow(int i)
    {
        var _myRipple = rippleList[i];
        var _myRippleScript = (ripple)_myRipple.GetComponent("ripple");
        if (_myRippleScript.counter > 0)
        {
            _myRippleScript.counter -= 1 * rate;
            var _color = _myRipple.GetComponent<UnityEngine.UI.Image>().color;
            _color.a -= 1.5f * rate;
            _myRipple.GetComponent<UnityEngine.UI.Image>().color = _color;
            var _scaleVector = _myRipple.transform.localScale;
            _scaleVector.x += rate * _myRippleScript.speed * 2;
            _myRipple.transform.localScale = _scaleVector;
            var _scaleVector2 = _myRipple.transform.localScale;
            _scaleVector2.y += rate * _myRippleScript.speed * 2;
            _myRipple.transform.localScale = _scaleVector2;
        }
        else
        {
            rippleList.RemoveAt(i);
            Destroy(_myRipple);
        }
    }
}
