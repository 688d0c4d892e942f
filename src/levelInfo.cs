/*
 * Holds a level name and a start-of-event flag, which Set overwrites together.
 */
using UnityEngine;
using System;

[Serializable]
public class levelInfo : MonoBehaviour
{
    public string levelName;
    public bool startOfEvent;

    public virtual void Set(string s, bool b)
    {
        levelName = s;
        startOfEvent = b;
    }
}
