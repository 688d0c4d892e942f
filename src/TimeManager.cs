/*
 * Runs a slow-motion effect. SlowBox cuts time scale, music volume, pitch and background alpha to
 * a third, SpeedUpTime eases them back, and SlowTimeCD runs a cooldown. If no Bad call came since
 * the slowdown, recovery shows a close text once per cooldown.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TimeManager : MonoBehaviour
{
    public AudioSource myAudio;
    
    private float _volumeLevel;
    private float _pitchLevel;
    private bool _isPitchSaved;
    
    public bool RecenlySlowed;
    
    public Image myVintageBG;
    private float _myVintageBgAlpha;

    public SwaqManager mySwagManaager;
    private bool _didBad;
    private bool _didShowText;

    public AchievManager myAchievManager;
    
    public virtual void Start()
    {
        _myVintageBgAlpha = myVintageBG.color.a;
    }

    public virtual void Bad()  
    {
        _didBad = true;
    }
    
    public virtual void SlowBox()
    {
        // From normal speed this gives about 0.333; a second call while slowed gives about 0.111.
        Time.timeScale /= 3;
        if (Time.timeScale != 1)
        {
            myAchievManager.UnlockAchievement(Achievements.DodgeMaster, 1);
        }
        _didBad = false;
        
        // The original levels are saved only on the first slowdown, so a nested call does not
        // store values that are already lowered.
        if (!_isPitchSaved)
        {
            _volumeLevel = myAudio.volume;
            _isPitchSaved = true;
            _pitchLevel = myAudio.pitch;
        }
        
        var newColor = myVintageBG.color;
        newColor.a /= 3;
        myVintageBG.color = newColor;
        
        myAudio.volume = myAudio.volume / 3;
        myAudio.pitch = myAudio.pitch / 3;
        // The repeat rate is the current frame's delta time, so recovery steps about once per
        // frame.
        InvokeRepeating("SpeedUpTime", 0.3f, Time.deltaTime);
        StartCoroutine(SlowTimeCD());
    }

    public virtual void SpeedUpTime()
    {
        if (Time.timeScale < 0.8f)
        {
            // Each step closes a fraction of the gap: with a factor of 0.05, 0.333 becomes 0.333 +
            // 0.05*0.667 ≈ 0.366.
            Time.timeScale = Mathf.Lerp(Time.timeScale, 1, Time.deltaTime * 4);
            myAudio.volume = Mathf.Lerp(myAudio.volume, _volumeLevel, Time.deltaTime * 4);
            myAudio.pitch = Mathf.Lerp(myAudio.pitch, _pitchLevel, Time.deltaTime * 4);
            var newColor = myVintageBG.color;
            newColor.a = Mathf.Lerp(myVintageBG.color.a, _myVintageBgAlpha, Time.deltaTime * 4);
            myVintageBG.color = newColor;
        }
        else
        {
            _isPitchSaved = false;
            // From 0.8 on, the values snap to their saved levels and the repeating call stops.
            Time.timeScale = 1;
            myAudio.volume = _volumeLevel;
            myAudio.pitch = _pitchLevel;
            CancelInvoke("SpeedUpTime");
            var newColor = myVintageBG.color;
            newColor.a = _myVintageBgAlpha;
            myVintageBG.color = newColor;
            
            if (!_didBad && !_didShowText)
            {
                mySwagManaager.SwaqThing("close");
                _didShowText = true;
            }
        }
        
    }

    public virtual IEnumerator SlowTimeCD()
    {
        yield return new WaitForSeconds(2f);
        RecenlySlowed = true;
        yield return new WaitForSeconds(10f);
        RecenlySlowed = false;
        // Clearing this 12 seconds after the slowdown allows the next close text.
        _didShowText = false;
    }
}
