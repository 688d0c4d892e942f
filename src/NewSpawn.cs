/*
 * Places a ring of spawner children around this object and, on timers, makes each of them emit
 * gems (Dust) or mines while the ring turns around its parent. UpdateSpawners() builds a ring
 * sized by a random count and starts SpawnManager. UpdateSpawners(int, float) builds a fixed-size
 * ring for an event and starts ControlledSpawnManager at the given rate. Separate timers emit
 * barriers and stick clusters from the centre. The flags spawnBigMines, pipes, barriers and dark
 * decide which timers PauseInvokes cancels and UnPauseInvokes restarts. All timers are started and
 * cancelled by method-name strings, so renaming a method means changing these strings too.
 */
using UnityEngine;

public class NewSpawn : MonoBehaviour {

    public GameObject Dust;

    public GameObject mine1;

    public  GameObject mineBig1;
    public GameObject barrier;

    public GameObject stick;

    public GameObject universalParent;

    /// <summary>
    /// ratio is both the SpawnManager interval in seconds and a multiplier on the per-tick spin in
    /// RotationLoop; spinSpeed is re-rolled by ChangePace.
    /// </summary>
    public float ratio;
    public float spinSpeed;

    //	Spawner, ktory uzyte w NewTube jako spawnerParent
	
    public GameObject Spawner;



    /// <summary>
    /// Ring radius, taken in Start from the vertical distance of the last child iterated; with no
    /// children it stays 0 and every spawner lands on the centre.
    /// </summary>
    private float _range;

    public int spawnNumPoints;


   /// <summary>
   /// Cleared after the first child of a ControlledSpawnManager pass emits its gem, so each pass
   /// yields exactly one gem.
   /// </summary>
   private bool spawnGemController = true;

    public levelManager myLevelManager;

    //	Maksymalna iloC$C593 tworzonych Spawner?w

public float _TopNumRandom;
	//	Minimalna iloC$C593 tworzonych Spawner?w
	public float _BotNumRandom = 1;


    /// <summary>
    /// Whole seconds; _timeSpent is measured from _startTime by UpdateSpawningFactor.
    /// </summary>
    private int _startTime;
    private int _timeSpent;

    /// <summary>
    /// While true, SpawnDust folds its roll with %2, raising the gem chance from 1 in 5 to 2 in 5.
    /// </summary>
    private bool _firstSpawn = true;

    public bool isOnEvent;

    public bool spawnBigMines;

    public bool pipes;
    public bool barriers;
    public bool dark;

    /// <summary>
    /// Interval for ControlledSpawnManager, stored by UpdateSpawners(int, float) and reused by
    /// UnPauseInvokes.
    /// </summary>
    private float _rate;
    private int _changeAmountCounter;

    //--------------------edit-------------------

    public void Start ()
    {
        // Each pass overwrites _range, so only the last child's distance counts.
        foreach (Transform child in transform)
        {
            _range = Mathf.Abs(transform.position.y - child.position.y);
        }

        

        // Only the menu scene rebuilds the ring at once and every 20 s; ChangePace runs in every
        // scene every 5 s, starting after 5 s.
        if (Application.loadedLevelName == "menu") InvokeRepeating( "UpdateSpawners" ,0, 20);
        InvokeRepeating("ChangePace", 5, 5);

        _startTime = Mathf.CeilToInt(Time.time);
    }

    public void UpdateSpawningFactor()
    {
        _timeSpent =(int)(Time.time - _startTime);

        // After two minutes the upper bound of the spawner count is raised to 4, allowing larger
        // rings.
        if (_timeSpent > 120)
        {
            _TopNumRandom = 4;
        }

        else if (_timeSpent > 10)
        { 
            // This branch runs only for 11 to 120 elapsed seconds, and that is the only place
            // _firstSpawn is cleared.
            _firstSpawn = false;
        }

       
		//	Odpowiada za ilo?? tworzonych "starow" :)
		spawnNumPoints = (int)UnityEngine.Random.Range(_BotNumRandom, _TopNumRandom);
        // The float draw is truncated. With bounds 1 and 4, a draw of 2.7 gives 2 and is kept; a
        // draw of 3.2 gives 3 and triggers one redraw whose result is kept whatever it is, which
        // leans the count toward 2.
        if (spawnNumPoints != 2)
        {

            spawnNumPoints = (int)UnityEngine.Random.Range(_BotNumRandom, _TopNumRandom);
        }
       
    }

    public void ResetInvokes()
    {
        // During a level-manager event the plain timer is not restarted, leaving the event's
        // controlled timer in charge.
        if (!myLevelManager.iAmOnEvent)
        {
			Debug.Log ("resetuje spawnienie");

	        InvokeRepeating("SpawnManager", ratio, ratio);
        }
    }

    public void PauseInvokes()
    {
        CancelInvoke("SpawnManager");
        CancelInvoke("ControlledSpawnManager");

		Debug.Log ("spazowane spawnic pipes");
        if (pipes)
        {
            CancelInvoke("SpawnSticks");
			Debug.Log ("kocnze spawnic pipes");
		}
        if (barriers) CancelInvoke("SpawnBarrierRoutine");
        // Each mode that runs ControlledSpawnManager also has it cancelled here.
        if (spawnBigMines || dark || pipes) CancelInvoke("ControlledSpawnManager");

    }

    public void UnPauseInvokes()
    {
		Debug.Log ("spawnie dalej");
        // The plain SpawnManager resumes only when no special mode flag is set.
        if (!pipes && !barriers && !spawnBigMines && !dark)
        {
            

            InvokeRepeating("SpawnManager", ratio, ratio);

        }
        if (pipes) InvokeRepeating("SpawnSticks", 1.5f, 1.5f);
        if (barriers) InvokeRepeating("SpawnBarrierRoutine", 1.5f, 1.5f);
        // Resumes at the last rate given to UpdateSpawners(int, float).
        if (spawnBigMines || dark || pipes) InvokeRepeating("ControlledSpawnManager", _rate, _rate);
    }

    public void RotationLoop()
	{
		// The whole ring orbits its parent about its own forward axis; with ratio 0.5 and
		// spinSpeed 8 each tick turns it 40 degrees. Requires a parent transform.
		gameObject.transform.RotateAround(transform.parent.position, transform.forward, ratio * 10* spinSpeed);
    }

    public UnityEngine.Vector3 RotatePointAroundPivot(UnityEngine.Vector3 point, UnityEngine.Vector3 pivot, UnityEngine.Vector3 angles)
    {
        // The offset from the pivot is rotated by the Euler angles in degrees and re-added; for
        // example, point (0,2,0), pivot at the origin and angles (0,0,90) give (-2,0,0).
        Vector3 dir = point - pivot;

        dir = Quaternion.Euler(angles) * dir;
		
        point = dir + pivot;
        return point;
    }

    public void UpdateSpawners()
    {
        Debug.Log("Updejtuje spawnery dzifkkki !!!!!");

        // An ordinary rebuild drops every special mode, so later pauses and unpauses use only the
        // plain timer.
        spawnBigMines = false;
        pipes = false;
        barriers = false;
        dark = false;

        UpdateSpawningFactor();

        // Cancels both manager timers before rebuilding so they do not stack; Destroy takes effect
        // at frame end.
        ClearChildren();

		for (int i = 0; i < spawnNumPoints; i++)
		{
			// Spawners are evenly spaced from the top clockwise: with 4 spawners the fractions 0,
			// 0.25, 0.5 and 0.75 place them at (0,r), (r,0), (0,-r) and (-r,0) before the ring's
			// own rotation is applied.
			float _SpawnerAngle = i * 1.0f / spawnNumPoints;
			float _AngleInRadians = _SpawnerAngle * 2 * Mathf.PI; // Pi * 2 radians means 360 degrees.
			float _PositionX = Mathf.Sin(_AngleInRadians) * _range;
			float _PositionY = Mathf.Cos(_AngleInRadians) * _range;
			Vector3 spawnerPosition = new Vector3(_PositionX, _PositionY, 0) + transform.position;
			
			//	tutaj spawnia sie gemki, ktore kamera tworzy za soba
			spawnerPosition = RotatePointAroundPivot(spawnerPosition, transform.position , transform.eulerAngles);
			
			// Parenting makes the spawner part of the child loop in SpawnManager and carries it
			// along in RotationLoop.
			var go = Instantiate(Spawner, spawnerPosition, transform.rotation) as GameObject;
			go.transform.parent = transform;
		}
        // The first emission comes after one ratio interval, once the old children destroyed above
        // are gone.
        InvokeRepeating("SpawnManager", ratio, ratio);

    }

    //	Update spawnery w zaleznosci od ilosci oraz tempa danego eventu
    public void UpdateSpawners(int amount,float rate)
    {
        // Destroy existing spawners as to refresh things a little
        ClearChildren();
        // The mode flags are left untouched here; callers set them with SpawnBarrier, SpawnWeb or
        // directly.
        _rate = rate;
        for (int i = 0; i < amount; i++)
        {
            float _SpawnerAngle = i * 1.0f / amount;
            float _AngleInRadians = _SpawnerAngle * 2 * Mathf.PI; 
            float _PositionX = Mathf.Sin(_AngleInRadians) * _range;
            float _PositionY = Mathf.Cos(_AngleInRadians) * _range;
            Vector3 spawnerPosition = new Vector3(_PositionX, _PositionY, 0) + transform.position;
			
			
            spawnerPosition = RotatePointAroundPivot(spawnerPosition, transform.position, transform.eulerAngles);      
            var go = Instantiate(Spawner, spawnerPosition, transform.rotation) as GameObject;
            go.transform.parent = transform;
        }
        // Uses the controlled manager, so every pass yields one gem and the rest mines.
        InvokeRepeating("ControlledSpawnManager", _rate, _rate);

        // Re-rolls the spin at once; the spawner count is left alone while isOnEvent is set.
        ChangePace();
    }
    //--------------------edit--------------------
    //When the level ends turn off the spawner
    public void ClearChildren()
    {
        CancelInvoke("SpawnManager");
        CancelInvoke("ControlledSpawnManager");
        // Reading the name after Destroy is fine because destruction is deferred to frame end.
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
            Debug.Log("czyscze " + child.gameObject.name);
		}
    }

	//	Spawnowanie gemk?w w zale¿no?ci co z jakim ustawieniem spawnera zwi¿zane
    public void SpawnDust (Vector3 pos, Quaternion rot)
    {
        // The integer overload excludes the maximum, so r is 0 to 4 and a gem comes only on 1.
        int r = UnityEngine.Random.Range(0, 5);
     
        if (_firstSpawn) r = r%2;

        // Gems keep the prefab's rotation; big mines appear at the ring centre rather than at the
        // spawner.
        if (r == 1) Instantiate(Dust, pos, Dust.transform.rotation);
       
        else if (spawnBigMines == true) Instantiate(mineBig1, transform.position, rot);
           
        else Instantiate(mine1, pos, rot);                                      
    }


//---------------------------------------------------------Barierry---------------------
    

    public void  SpawnBarrier()
    {
        Debug.Log("spawnie barierrry");

        // Starts at 1 s and repeats every 1.5 s; UnPauseInvokes restarts it at the same rate.
        InvokeRepeating("SpawnBarrierRoutine", 1, 1.5f);
        // The flag tells PauseInvokes and UnPauseInvokes to handle the barrier timer.
        barriers = true;
    }

    public void StopSpawningBarrier()
    {
        CancelInvoke("SpawnBarrierRoutine");
        barriers = false;
    }

    void  SpawnBarrierRoutine()
    {
        // Barriers come from the ring centre with the ring's current rotation.
        Instantiate(barrier, transform.position, transform.rotation);
    }
    public void SpawnManager()
    {
        // Rotation happens before emission, so every spawner fires from its new position.
        RotationLoop();
        foreach (Transform child in transform)   //	kazdy child "tube'a" tworzy dane(wped³witka of course) zadanie.
        {
            SpawnDust(child.position, child.rotation);
        }
        
    }

//---------------------------------------------------------Controlled-------------------
    
    public void ControlleddSpawnDust(Vector3 pos, Quaternion rot)
    {
        // Only the first child reached in the pass gets the gem; ControlledSpawnManager re-arms
        // the flag each pass.
        if (spawnGemController)
        {
            Instantiate(Dust, pos, Dust.transform.rotation);
            spawnGemController = false;
        }
        else if (spawnBigMines == true) Instantiate(mineBig1, transform.position, rot);

        else Instantiate(mine1, pos, rot);
        
    }

    public void ControlledSpawnManager()
    {
        RotationLoop();
        spawnGemController = true;

        foreach (Transform child in transform)   //	kazdy child "tube'a" tworzy dane(wped³witka of course) zadanie.
        {
            
            ControlleddSpawnDust(child.position, child.rotation);
        }
    }

//---------------------------------------------------------Pipes------------------------
    // Wywo³anie patykar spawnera wraz z ustaleniem dta³ow (czasu wywolania spawnow, reset wczesniejszych ustawien spawnera, patyki)
    public void SpawnWeb()
    {
        Debug.Log("spawnie ppsipsiipspisip");
        // First cluster after 1 s, then every 1.5 s; UnPauseInvokes restarts it at 1.5 s.
        InvokeRepeating("SpawnSticks", 1, 1.5f);
        pipes = true;
    }


    public void EndSpawnWeb()
    {
        CancelInvoke("SpawnSticks");
        pipes = false;
    }

    void SpawnSticks()
    {
        // A fresh holder is created for each cluster; it is not parented or kept here.
        var _mainObject = Instantiate(universalParent, transform.position, transform.rotation) as GameObject; 
        float zRot = 0;
        float rand = 0;

		// The bound is redrawn on every check, 2 or 3, so two sticks always come and a third about
		// half the time.
		for (int i = 0; i < Random.Range(2,4); i++)
        {
            var go = Instantiate(stick, transform.position, transform.rotation) as GameObject;
            go.transform.parent = _mainObject.transform;
            // Each stick sits 15 units further along the holder's local z than the last.
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, go.transform.localPosition.z + zRot);
            // Twist accumulates by 40 to 89 degrees: draws of 50 and 70 give angles 50 and 120.
            rand += Random.Range(40,90);
            go.transform.localEulerAngles = new Vector3(go.transform.localEulerAngles.x, go.transform.localEulerAngles.y, rand);
            zRot += 15;
        }
    }
    //  Losowa zmiana spinSpeeda oraz predkosci spawnowania 
    public void ChangePace()
    {
        
        // The integer overload gives -15 to 14; pushing away from zero by 5 leaves 5 to 19 or -20
        // to -6, so the spin never stalls.
        spinSpeed = Random.Range(-15,15);
        if (spinSpeed >= 0) spinSpeed += 5;
        else spinSpeed -= 5;

        if (!isOnEvent)
        {
            UpdateSpawningFactor();
            Debug.Log("zmieniam licze ");
        }
    }
}
