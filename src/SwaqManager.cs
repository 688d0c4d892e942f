/*
 * Shows a random line from one of three string pools through myNiceText, chosen by event name or
 * followed by a number.
 */
using System;
using UnityEngine;

[Serializable]
public class SwaqManager : MonoBehaviour
{
    public NiceText myNiceText;

    public string[] slowTextArray;
    public string[] strangeTextArray;
    public string[] niceTextArray;

    public virtual void Start()
    {
    }

    public virtual void RandomNiceText()  
    {
        // This draws from the strange pool, not the nice one.
        SwaqThing("strange");
    }

    public virtual void SwaqThing(string eventName)  
    {
        if (eventName == "normal")
        {
            myNiceText.NiceTextShow(GetRandomFromArray(niceTextArray));
            return;
        }
        if (eventName == "close")
        {
            myNiceText.NiceTextShow(GetRandomFromArray(slowTextArray));
            return;
        }
        if (eventName == "strange")
        {
            myNiceText.NiceTextShow(GetRandomFromArray(strangeTextArray));
            return;
        }
    }

    public virtual void SwaqThing(int number)  
    {
        // With number 5, the text reads as the picked line followed by " 5!".
        myNiceText.NiceTextShow(GetRandomFromArray(niceTextArray) + " " + number + "!");
    }

    public virtual string GetRandomFromArray(string[] myArray)  
    {
        // The array needs at least one entry; when it is empty, index 0 is out of range.
        int randomIndex = UnityEngine.Random.RandomRange(0, myArray.Length);
        return myArray[randomIndex];
    }
}
