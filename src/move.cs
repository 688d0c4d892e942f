/*
 * Drives the player and the round around one value, timeSpeed, which is copied into
 * Time.timeScale. UpdatePitch then matches the music pitch to it. Update moves the player forward,
 * spins it during Spin and shakes the camera, all until Lose sets _lost. Start applies the
 * difficulty and schedules three repeating calls: speeding up the game, picking a shape and
 * jittering the time panel. The Spin, Acc and Slow power-ups are coroutines that change state,
 * wait and restore it. Flags make sure only the first of several overlapping runs saves the
 * original value.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class move : MonoBehaviour
{
    public float MoveSpeed;
    public float spinSpeed;
    public RaycastHit hit;
    public int points;
    public int combo;
    /// <summary>
    /// The intended game speed. Invokes and WaitForSeconds run in scaled time, so every delay here
    /// stretches or shrinks with it.
    /// </summary>
    public float timeSpeed;
    bool _lost;
    public GameObject parent;
    public GameObject text;
    public GameObject special;
    bool _doClick;
    bool _doSpin;
    bool _doSlow;
    float _tempSpeed;
    float _tempTimeSpeed;
    /// <summary>
    /// True when no Acc is running, so the next Acc may save MoveSpeed as the speed to restore.
    /// </summary>
    bool _saveSpeed;
    GameObject _tempText;
    GameObject _tempBall;
    float _slower;
    public int lifes;
    public GameObject warn;
    public GameObject clock;
    public Transform spinEffect;
    public GameObject cam;
    public float tiltAdd;
    public float tiltDecay;
    float _tempShake;
    int _across;
    public Vector3 _startPos;
    public float shake;
    public GameObject Panel;
    public GameObject LabelToast;
    public GameObject LabelLose;
    public GameObject LabelLifes;
    public GameObject LabelCombo;
    public GameObject LabelPoints;
    public GameObject LabelTime;
    public GameObject UnderTimeButton;
    public GameObject clockAcc;
    public GameObject clockSpin;
    public GameObject clockSlow;
    public object ray;
    public Vector3 pos;

    /// <summary>
    /// Defaults that the inspector may override before Start.
    /// </summary>
    public move()
    {
        timeSpeed = 1;
        _doClick = true;
        _doSlow = true;
        _saveSpeed = true;
    }

    public virtual void Start()
    {
        UpdateLabels();
        Diff();
        Time.timeScale = timeSpeed;
        // The first speed-up comes after 15 scaled seconds and then every 15.
        InvokeRepeating("UpdateTimeScale", 15, 15);
        InvokeRepeating("SpawnShape", 0, 30);
        InvokeRepeating("LabelTimeShaking", 0, 0.1f);
    }

    public virtual void UpdateLabels()
    {
        LabelLifes.GetComponent<UILabel>().text = lifes.ToString();
        LabelCombo.GetComponent<UILabel>().text = combo.ToString();
        LabelPoints.GetComponent<UILabel>().text = points.ToString();
    }

    public virtual void Update()
    {
        if (!_lost)
        {
            if (_doSpin)
            {
                // The turn rate in degrees per second is spinSpeed / 10 * MoveSpeed. With
                // spinSpeed 50 and MoveSpeed 20 that is 100.
                transform.RotateAround(transform.position, transform.forward, Time.deltaTime * spinSpeed / 10 * MoveSpeed);
            }
            if (_tempShake > 0)
            {
                // The offset is scaled by deltaTime, and _tempShake drops by tiltDecay once per
                // frame, so the shake's length depends on frame rate.
                cam.transform.localPosition = UnityEngine.Random.insideUnitSphere * _tempShake * Time.deltaTime;
                _tempShake -= tiltDecay;
            }
            transform.Translate(Vector3.forward * MoveSpeed * Time.deltaTime);
        }
    }

    public virtual void Lose()
    {
        CancelInvoke("LabelTimeShaking");
        CancelInvoke("UpdateTimeScale");
        // Two key pairs are kept, highscore/highcombo and score/combo, and each is raised only
        // when beaten.
        LabelLose.active = true;
        if (PlayerPrefs.GetInt("highscore", 0) < points)
            PlayerPrefs.SetInt("highscore", points);
        if (PlayerPrefs.GetInt("highcombo", 0) < combo)
            PlayerPrefs.SetInt("highcombo", combo);
        _lost = true;
        // A time scale of 0 also halts every invoke and WaitForSeconds still pending.
        Time.timeScale = 0;
        cam.GetComponent<AudioSource>().Pause();
        if (PlayerPrefs.GetInt("score", 0) < points)
            PlayerPrefs.SetInt("score", points);
        if (PlayerPrefs.GetInt("combo", 0) < combo)
            PlayerPrefs.SetInt("combo", combo);
    }

    public virtual IEnumerator Spin()
    {
        clockSpin.active = true;
        _doSpin = true;
        yield return new WaitForSeconds(5);
        _doSpin = false;
        _slower = 0;
        // Restores the default spin speed after the 5-second spin.
        spinSpeed = 50;
        clockSpin.active = false;
    }

    public virtual void PointMove()
    {
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // The move target is the hit object's own position, not the point where the ray struck.
        // Hits beyond 300 units are ignored.
        if (Physics.Raycast((Ray)ray, out hit, 300))
        {
            pos = hit.transform.position;
            InvokeRepeating("SmoothMove", 0, 0.1f);
        }
    }

    /// <summary>
    /// The invoke fires every 0.1 s but lerps by the last frame's deltaTime. At 60 fps each call
    /// covers about 3.3% of the remaining gap.
    /// </summary>
    public virtual void SmoothMove()
    {
        // Update keeps moving the player forward, so the pull stops once it has come up to the point.
        if (Vector3.Dot(pos - transform.position, transform.forward) > 0)
            transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * 2);
        else
            CancelInvoke("SmoothMove");
    }

    public virtual IEnumerator Acc()
    {
        clockAcc.active = true;
        foreach (Transform mark in spinEffect)
        {
            mark.SendMessage("getFat");
        }
        // Overlapping boosts multiply again: 10 becomes 30 and then 90. The first boost to end
        // restores 10 and reopens the save.
        if (_saveSpeed)
        {
            _tempSpeed = MoveSpeed;
            _saveSpeed = false;
        }
        MoveSpeed *= 3;
        yield return new WaitForSeconds(3);
        clockAcc.active = false;
        MoveSpeed = _tempSpeed;
        _saveSpeed = true;
    }

    public virtual void UpdateTimeScale()
    {
        StartCoroutine_Auto(ShowToast("Hurry Up!"));
        timeSpeed += 0.1f;
        // Each step removes 0.05 of green and blue, so the label reddens and loses both fully
        // after 20 steps.
        LabelTime.GetComponent<UILabel>().color -= new Color(0, 0.05f, 0.05f, 0);
        Time.timeScale = timeSpeed;
        UpdatePitch();
        // Rounding to one decimal hides float drift, so 2.3000002 shows as 2.3.
        LabelTime.GetComponent<UILabel>().text = "TimeScale " + Mathf.Round(timeSpeed * 10) / 10;
        // Starting from 2, this takes 81 steps, about 1215 scaled seconds.
        if (timeSpeed > 10 && !_lost)
            Lose();
        StartCoroutine_Auto(WarnClock());
    }

    public virtual void BallTime()
    {
        Time.timeScale = timeSpeed;
        UpdatePitch();
    }

    public virtual void UpdatePitch()
    {
        // Above 1 the pitch rises slowly: timeSpeed 2 gives about 1.098. At 1 or below it equals
        // timeSpeed, so Slow's 0.5 halves the pitch.
        if (timeSpeed > 1)
            cam.GetComponent<AudioSource>().pitch = 1 + timeSpeed / 20.33f;
        else
            cam.GetComponent<AudioSource>().pitch = timeSpeed;
    }

    public virtual IEnumerator Warn()
    {
        warn.active = true;
        yield return new WaitForSeconds(0.5f);
        warn.active = false;
    }

    public virtual IEnumerator WarnClock()
    {
        foreach (Transform child in clock.transform)
        {
            // Reading material gives each renderer its own material instance, so only this clock
            // changes color.
            child.GetComponent<Renderer>().material.color = Color.red;
        }
        yield return new WaitForSeconds(0.5f);
        foreach (Transform child in clock.transform)
        {
            child.GetComponent<Renderer>().material.color = Color.white;
        }
    }

    public virtual void Converter()
    {
        // Destroy takes effect at the end of the frame, so the children can still be walked while
        // being replaced. The new objects are not parented.
        foreach (Transform mark in parent.transform)
        {
            Instantiate(special, mark.position, special.transform.rotation);
            Destroy(mark.gameObject);
        }
    }

    public virtual IEnumerator Slow()
    {
        clockSlow.active = true;
        // Only the first overlapping slow saves the real speed, which each one restores when it ends.
        if (_doSlow)
        {
            _tempTimeSpeed = timeSpeed;
            _doSlow = false;
        }
        timeSpeed = 0.5f;
        Time.timeScale = timeSpeed;
        UpdatePitch();
        // The wait runs in scaled time, so at 0.5 it lasts 5 real seconds. Any UpdateTimeScale
        // step taken meanwhile is lost when the saved speed returns.
        yield return new WaitForSeconds(2.5f);
        timeSpeed = _tempTimeSpeed;
        clockSlow.active = false;
        Time.timeScale = timeSpeed;
        UpdateLabels();
        UpdatePitch();
        _doSlow = true;
    }

    public virtual void ballBehind(string tag)
    {
        // Balls with any other tag passing behind leave the combo alone.
        if (tag == "good")
        {
            combo = 1;
            UpdateLabels();
        }
    }

    public virtual void SpawnShape()
    {
        // The upper bound is exclusive, so 0, 1 or 2 are drawn.
        int choice = UnityEngine.Random.Range(0, 3);
        if (choice == 0)
        {
            _across = 0;
        }
        else if (choice == 1)
        {
            _across = 1;
        }
        else if (choice == 2)
        {
            _across = 2;
        }
    }

    public virtual IEnumerator ShowToast(string text)
    {
        LabelToast.GetComponent<UILabel>().text = text;
        LabelToast.active = true;
        yield return new WaitForSeconds(1);
        LabelToast.active = false;
    }

    public virtual void UnderTime()
    {
        UnderTimeButton.active = true;
        StartCoroutine_Auto(ShowToast("Under Time"));
        points += 1000;
        // Freezes the round until Continue runs.
        Time.timeScale = 0;
        cam.GetComponent<AudioSource>().Pause();
    }

    public virtual void LabelTimeShaking()
    {
        // Cubic growth keeps the jitter tiny early: timeSpeed 2 gives about 0.00094, and 10 gives
        // about 0.118. _startPos must hold the panel's rest position.
        shake = timeSpeed * timeSpeed * timeSpeed / 8500;
        var _randomX = UnityEngine.Random.Range(-1, 2) * shake;
        var _randomY = UnityEngine.Random.Range(-1, 2) * shake;
        var _randomZ = UnityEngine.Random.Range(-1, 2) * shake;
        Panel.transform.position = _startPos + new Vector3(_randomX, _randomY, _randomZ);
    }

    public virtual void Continue()
    {
        // Resumes at speed 1 whatever the chosen difficulty was.
        timeSpeed = 1;
        Time.timeScale = 1;
        cam.GetComponent<AudioSource>().Play();
        LabelTime.GetComponent<UILabel>().color = new Color(1, 1, 1, 1);
        LabelToast.active = false;
        UnderTimeButton.active = false;
        UpdatePitch();
    }

    public virtual void Diff()
    {
        var diff = PlayerPrefs.GetString("diff", "Normal");
        // Normal and Hard both give 2. An unknown string keeps the current timeSpeed.
        if (diff == "Easy")
        {
            timeSpeed = 1;
        }
        else if (diff == "Normal")
        {
            timeSpeed = 2;
        }
        else if (diff == "Hard")
        {
            timeSpeed = 2;
        }
        else if (diff == "Ultra")
        {
            timeSpeed = 3;
        }
        Time.timeScale = timeSpeed;
        UpdatePitch();
        UpdateLabels();
        // With music off, the player's audio source is disabled as well.
        if (PlayerPrefs.GetInt("music", 1) == 0)
            cam.GetComponent<AudioSource>().enabled = false;
    }

    public virtual IEnumerator ClickCd()
    {
        _doClick = false;
        // The cooldown is in scaled time, so it shrinks as the game speeds up.
        yield return new WaitForSeconds(0.01f);
        _doClick = true;
    }
}
