/*
 * Plays the camera's music and, when the visual setting is on, turns it into ripples. Every rate
 * seconds PseudoUpdate reads the audio spectrum and averages five bins around dataStep. It scales
 * that average and hands it to rippleManager.Spawn. PauseInvokes and StartInvokes stop and restart
 * that repeating call.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class bestIntepretor : MonoBehaviour
{
    public GameObject myGameObject;
    public int dataStep = 3;
    public int scaleSize = 5;
    public rippleManager myRippleManager;
    /// <summary>
    /// The length must stay a power of two that GetSpectrumData accepts, and it bounds dataStep.
    /// </summary>
    float[] spectrum = new float[1024];
    public float treshold;
    public float srednia;
    public int otoczenie;
    public float rate;
    public float Fow;
    public bool isBounce;
    public Animator myAnim;
    public AnimationCurve myAnimCurve;
    float timeCounter;
    public float scale;
    float _privateScale;
    bool _doVisualise;
    public List<Transform> bulbList = new List<Transform>();
    public List<Vector3> bulbScaleList = new List<Vector3>();
    public Vector3 desiredBulbSize;

    public virtual void Start()
    {
        // With music turned off, nothing plays and no spectrum polling is scheduled.
        if (PlayerPrefs.GetInt("music", 1) != 0)
        {
            if (PlayerPrefs.GetInt("visual", 0) == 1)
                _doVisualise = true;
            GetComponent<AudioSource>().Play();
            Fow = GetComponent<Camera>().fieldOfView;
            StartInvokes();
        }
    }

    public virtual void PauseInvokes()
    {
        CancelInvoke("PseudoUpdate");
    }

    public virtual void StartInvokes()
    {
        if (_doVisualise)
            InvokeRepeating("PseudoUpdate", 0, rate);
    }

    public virtual void PseudoUpdate()
    {
        GetComponent<AudioSource>().GetSpectrumData(spectrum, 0, FFTWindow.BlackmanHarris);
        // dataStep must lie between 2 and 1021 to stay inside the array. With the default 3 this
        // averages bins 1 to 5.
        srednia = (spectrum[dataStep - 2] + spectrum[dataStep - 1] + spectrum[dataStep] + spectrum[dataStep + 1] + spectrum[dataStep + 2]) / 5;
        scale = srednia * scaleSize;
        myRippleManager.Spawn(scale);
    }

    public virtual void Bounce()
    {
        // While isBounce is set, further calls do nothing. The first call sets timeCounter to 0.6
        // and snapshots the current scale.
        if (!isBounce)
        {
            isBounce = true;
            timeCounter = 0.6f;
            _privateScale = scale;
        }
    }
}
