/*
 * Plays sound effects through a pool of spawned AudioSource children and swaps the camera's music
 * between a normal and an event theme. Start reads the music setting before building the pool.
 * With that setting off, this object's own AudioSource is disabled and effects are silenced too.
 * PlaySound maps a sound type to its clip array and hands it to the first idle pooled player.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundManager : MonoBehaviour
{
    public AudioClip[] glassBreakSounds;
    public AudioClip[] whoopSounds;
    public AudioClip[] titleGetInSounds;
    public AudioClip[] powerUpsSounds;
    
    public AudioClip[] badSounds;
    
    public AudioSource[] myPlayers;
    
    public GameObject myAudioPlayer;
    public int maxSoundsAtOnce;
    public AudioSource myCameraAudioSource;

    public float mainSoundVolume;
    public AudioClip normalTheme;
    public AudioClip eventTheme;
    private bool _isEventTheme;
    
    private bool _isMusicOn;

    private float _lastPlayTime;
    

    public SoundManager()
    {
        _isMusicOn = true;
    }

    public virtual void Start()
    {
        if (PlayerPrefs.GetInt("music", 1) == 0)
        {
            _isMusicOn = false;
            GetComponent<AudioSource>().enabled = false;
        }
        SpawnAudioPlayers();
    }
    
    public virtual void EndOfIntro()
    {
        // This raises the music to full volume; switching back from the event theme uses
        // mainSoundVolume instead.
        myCameraAudioSource.volume = 1;
    }
    
    public virtual void ChangeTheme()
    {
        if (_isEventTheme)
        {
            myCameraAudioSource.clip = normalTheme;
            myCameraAudioSource.volume = mainSoundVolume;
            // Resuming from the saved time continues the normal theme where it left off instead of
            // from the start.
            myCameraAudioSource.time = _lastPlayTime;
            _isEventTheme = false;
        }
        else
        {
            myCameraAudioSource.volume = 1;
            // The normal theme's position is saved before its clip is replaced.
            _lastPlayTime = myCameraAudioSource.time;
            myCameraAudioSource.clip = eventTheme;
            _isEventTheme = true;
        }
        myCameraAudioSource.Play();
    }

    public virtual void SpawnAudioPlayers()
    {
        // With maxSoundsAtOnce players, that many effects can overlap.
        myPlayers = new AudioSource[maxSoundsAtOnce];
        GameObject currentObj = null;
        for (int i = 0; i < maxSoundsAtOnce; i ++)
        {
            currentObj = (GameObject)UnityEngine.Object.Instantiate(myAudioPlayer, transform.position, transform.rotation);
            currentObj.transform.parent = transform;
            myPlayers[i] = (AudioSource)currentObj.GetComponent(typeof(AudioSource));
        }
    }

    public virtual void PlaySound(SoundsTypes soundType)
    {
        if (soundType == SoundsTypes.breakGlass)
        {
            PlaySoundFromArray(glassBreakSounds);
        }
        else if (soundType == SoundsTypes.whoops)
        {
            PlaySoundFromArray(whoopSounds);
        }
        else if (soundType == SoundsTypes.textIn)
        {
            PlaySoundFromArray(titleGetInSounds);
        }
        else if (soundType == SoundsTypes.boom)
        {
            PlaySoundFromArray(badSounds);
        }
        else if (soundType == SoundsTypes.good)
        {
            PlaySoundFromArray(powerUpsSounds);
        }
    }

    private void PlaySoundFromArray(AudioClip[] myArray)
    {
        if (_isMusicOn)
        {
            // Every player is tried, unless the array has no clips to play.
            for (int i = 0; myArray.Length > 0 && i < myPlayers.Length; i++)
            {
                // The index falls in 0 to Length-1; if every player is busy, the sound is dropped.
                int randomSnd = UnityEngine.Random.Range(0, myArray.Length);
                if (myPlayers[i].isPlaying == false)
                {
                    myPlayers[i].clip = myArray[randomSnd];
                    myPlayers[i].Play();
                    break;
                }
            }
        }
    }
}
