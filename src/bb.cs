/*
 * Spawns ball prefabs under a parent object, 500 units ahead of this spawner on the z axis, at
 * points around a ring whose radius is the spawner's vertical distance to TruePlayer. SpawnManager
 * starts the spawn coroutine. It creates one ball per step and waits waitAmount seconds between
 * steps. SpawnNormalBalls picks the prefab for each ball and SpawnPosition picks its place.
 * SpawnSpecialBalls draws from the power-up prefabs by weight but is not called from this class.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class bb : MonoBehaviour
{
    public AnimationCurve krzywa;
    public float amount;
    public GameObject parent;
    public float ratio;
    public int paramX;
    public int paramY;
    public int shiftY;
    public Transform player;
    public GameObject slower;
    public GameObject spiner;
    public GameObject good;
    public GameObject bad;
    public GameObject acc;
    public GameObject converter;
    public GameObject heart;
    public GameObject shaker;
    public float r;
    public Transform TruePlayer;
    public float waitAmount;

    public virtual void Start()
    {
        // Start must run before spawning, since SpawnPosition reads this radius.
        r = TruePlayer.position.y - transform.position.y;
    }

    public virtual void Update()
    {
    }

    public virtual IEnumerator spawn()
    {
        GameObject _tempBall = null;
        float i = 0;
        while (i < amount)
        {
            // Every ball takes the good prefab's rotation, whichever prefab is chosen.
            _tempBall = (GameObject)Instantiate(SpawnNormalBalls(), SpawnPosition(transform.position.z + 500), good.transform.rotation);
            _tempBall.transform.parent = parent.transform;
            yield return new WaitForSeconds(waitAmount);
            i += 1;
        }
    }

    public virtual GameObject SpawnNormalBalls()
    {
        // The integer range gives -2 to 3, so bad and good each come up 3 times in 6.
        var _amount = UnityEngine.Random.Range(-2, 4);
        return _amount <= 0 ? bad : good;
    }

    public virtual Vector3 SpawnPosition(float z)
    {
        // Worked example: with r = 5 and x = 3, y = -sqrt(|9 - 25|) = -4, and it becomes +4 when
        // the sign roll is -1. The roll gives -1, 0 or 1, so 2 draws in 3 land below. Abs keeps
        // the root's argument non-negative.
        var _randomX = UnityEngine.Random.Range(-r, r + 1);
        var _randomSign = UnityEngine.Random.Range(-1, 2);
        var _alhpa = -Mathf.Sqrt(Mathf.Abs(_randomX * _randomX - r * r));
        if (_randomSign < 0)
            _alhpa *= -1;
        return new Vector3(_randomX, _alhpa, z);
    }

    public virtual GameObject SpawnSpecialBalls()
    {
        // Draws 0 to 299. The order of checks matters: heart claims 246 to 254 before the bad
        // branch sees them. That gives spiner 79, acc 79, shaker 29, slower 29, converter 9, heart
        // 9 and bad 45 (255 to 299), with null for the other 21 values.
        var amount = UnityEngine.Random.Range(0, 300);
        if (amount > 0 && amount < 80)
            return spiner;
        else if (amount > 100 && amount < 180)
            return acc;
        else if (amount > 80 && amount < 90)
            return converter;
        else if (amount > 245 && amount < 255)
            return heart;
        else if (amount > 185 && amount < 215)
            return shaker;
        else if (amount > 215 && amount < 245)
            return slower;
        else if (amount > 245)
            return bad;
        else
            return null;
    }

    public virtual void SpawnManager()
    {
        StartCoroutine_Auto(spawn());
    }
}
