/*
 * Tracks a run's score, fuel, cash and accident-free achievement progress, and plays the spin and
 * daze animations for hits. A repeating ScoreCounter tick drains fuel through FuelLeak. Good and
 * Bad add or remove fuel and then call FuelLeak at once, so the empty-tank check runs after every
 * refill or hit. When fuel first runs out, the resurrection manager gets 0. Any later empty check
 * sends 1 and submits the high score. AddMoney writes cash to PlayerPrefs each time it changes it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

[Serializable]
public class ScoreManager : MonoBehaviour
{
    public newProceduralmeshMaking procMesh;

    public SoundManager mySoundManager;
    public float scoreCounterRatio;
    public int myScore;
    public float myFuel;
    public float FuelLeakSpeed;
    private bool didPump;
    public int scoreSpeed;
    // Private.
    private int _doVibr;
    // Animation.
    public Transform model;
    private Vector3 _modelStartPos;
    private Vector3 _dazeStartPos;
    private int _spinAmmount;
    private int _spinAmmountDaze;
    public GameObject stars;
    private Tweener _tmpHo;
    // Text.
    public Text lblScore;
    public Text lblCombo;
    // RING!
    public Image fuelRing;
    public Image fuelLevel;

    public TextMesh TextMeshScore;
    public TextMesh TextMeshScoreOutline;

    //cash
    public int cash;

    //resuscitation
    public resurectManager myResurectManager;
    public GameObject myResurectMenu;

    //loose state
    public bool didLose;

    //achievement
    public AchievManager myAchievManager;

    public bool isAccidentless;
    private float _accidentlesCounter;

    public ScoreManager()
    {
        scoreSpeed = 1;
        _spinAmmount = 1;
        _spinAmmountDaze = 1;
        isAccidentless = true;
        _accidentlesCounter = 0.01f;
    }

    public virtual void Start()
    {
        // Keeps the screen from dimming or locking during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // The zero delay makes the first fuel tick run at once.
        InvokeRepeating("ScoreCounter", 0, scoreCounterRatio);
        _doVibr = PlayerPrefs.GetInt("vibr", 1);
        cash = PlayerPrefs.GetInt("cash", 0);
        // These checks land 30, 60 and 120 seconds after start. Because the counter starts at
        // 0.01, the progress they report reads 0.34, 0.67 and 1.00.
        Invoke("CheckForAccidentles", 30);
        Invoke("CheckForAccidentles", 60);
        Invoke("CheckForAccidentles", 120);
        _modelStartPos = model.localEulerAngles;
        _dazeStartPos = stars.transform.localEulerAngles;
        SpinAnimation();
    }

    private void CheckForAccidentles()
    {
        // A crash turns isAccidentless false, and no later check reports progress.
        if (!isAccidentless)
            return;
        _accidentlesCounter += 0.33f;
        myAchievManager.UnlockAchievement(Achievements.Accidentless, _accidentlesCounter);
    }

    public virtual void PauseInvokes()
    {
        // Only the fuel tick stops; the accident-free checks keep their schedule.
        CancelInvoke("ScoreCounter");
    }

    public virtual void UnPauseInvokes()
    {
        // Unlike Start, resuming waits a full interval before the first tick.
        InvokeRepeating("ScoreCounter", scoreCounterRatio, scoreCounterRatio);
    }

    public virtual void ScoreCounter()
    {
        // Fuel leak.
        if (!didLose)
        {
            FuelLeak();
        }
    }

    public virtual void FuelLeak()
    {
        if (myFuel > 0)
        {
            myFuel -= FuelLeakSpeed;
            // Starting from 1.0, the leak reaches its 1.5 cap after 100 ticks of 0.005.
            FuelLeakSpeed += 0.005f;
            FuelLeakSpeed = Mathf.Clamp(FuelLeakSpeed, 0, 1.5f);
            fuelRing.fillAmount = myFuel / 100;
            fuelLevel.fillAmount = myFuel / 100;
        }
        else
        {
            myFuel = 0;
            didLose = true;
            fuelRing.fillAmount = 0;
            fuelLevel.fillAmount = 0;
            // The first empty tank reports 0 and sets didPump; any later one reports 1 and submits
            // the score.
            if (!didPump)
            {
                didPump = true;
                myResurectManager.NoFuel(0);
            }
            else
            {
                myResurectManager.NoFuel(1);
                EndOfGame();
            }
        }
    }

    public virtual void EndOfGame()
    {
        Debug.Log("true lose from ScoreManager");
        GoogleServicesManager.UpdateHighScore(myScore);
    }

    public virtual void Good(int i)
    {
        if (enabled)
        {
            // The refill scales with leak speed: i = 2 at speed 1.0 adds 11*2*1.0 + 5 = 27 fuel.
            myFuel += 11 * i * FuelLeakSpeed + 5;
            FuelLeak();
            SpinAnimation();
            Debug.Log("goood");
            if (myFuel > 100)
            {
                myFuel = 100;
            }

            mySoundManager.PlaySound(SoundsTypes.good);
            // Each unit of i is worth 20 points, and each call adds one cash.
            myScore += i * 20;
            AddMoney(1);
            UpdateLabels();
        }
    }

    public virtual void SpinAnimation()
    {
        // Start the tween.
        if (_tmpHo != null)
        {
            _tmpHo.Complete();
            _tmpHo.Kill();
        }
        _tmpHo = HOTween.To(model, 0.7f, "localEulerAngles", new Vector3(_modelStartPos.x + (_spinAmmount * 360),
            _modelStartPos.y, _modelStartPos.z));
        // Flipping the sign makes consecutive spins alternate between +360 and -360 degrees on x.
        _spinAmmount *= -1;
    }

    public virtual IEnumerator DazeAnimation()
    {
        stars.active = true;
        // Appear.
        Sequence sequence = new Sequence();
        sequence.Append(HOTween.To(stars.transform, 0.2f, "localScale",
            new Vector3(1f, 1f, 1f)));
        // The steps of 0.2, 0.6 and 0.2 seconds add up to the one-second wait before the stars
        // hide.
        sequence.Append(HOTween.To(stars.transform, 0.6f, "localEulerAngles",
            new Vector3(_dazeStartPos.x, _dazeStartPos.y + (_spinAmmountDaze * 720), _dazeStartPos.z)));
        sequence.Append(HOTween.To(stars.transform, 0.2f, "localScale",
            new Vector3(0f, 0f, 0f)));
        sequence.Play();
        // A second Bad within that second spins the stars 1440 degrees; the counter goes back to 1
        // when a wait ends.
        _spinAmmountDaze++;
        yield return new WaitForSeconds(1f);
        stars.active = false;
        _spinAmmountDaze = 1;
    }

    public virtual void AddMoney(int i)
    {
        cash += i;
        PlayerPrefs.SetInt("cash", cash);
    }

    public virtual void Bad(int i)
    {
        if (_doVibr != 0)
        {
            Handheld.Vibrate();
        }
        mySoundManager.PlaySound(SoundsTypes.boom);
        // With i = 1 at speed 0.5 this removes 10*1*0.5 + 10 = 15 fuel; if that empties the tank,
        // FuelLeak handles it at once.
        myFuel -= 10 * i * FuelLeakSpeed + 10;
        FuelLeak();
        if (isAccidentless)
            isAccidentless = false;
        StartCoroutine(DazeAnimation());
    }

    public virtual void UpdateLabels()
    {
        TextMeshScore.text = myScore.ToString();
        TextMeshScoreOutline.text = myScore.ToString();
        lblScore.text = myScore.ToString();
    }
}
