/*
 * Handles scene changes for menu buttons. Start forces landscape orientation and normal game
 * speed. Each button loads a scene by name or reloads the current one.
 */
using UnityEngine;
using System;

[Serializable]
public class manager : MonoBehaviour
{
    public virtual void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Time.timeScale = 1;
    }

    public virtual void Update()
    {
    }

    public virtual void Menu()
    {
        // Resets time first, since a loss leaves Time.timeScale at 0 and the loaded scene would
        // otherwise start frozen.
        Time.timeScale = 1;
        Application.LoadLevel("menu");
    }

    public virtual void Info()
    {
        // Unlike Menu, Play and Again, this leaves Time.timeScale unchanged.
        Application.LoadLevel("info");
    }

    public virtual void Play()
    {
        Time.timeScale = 1;
        Application.LoadLevel("main");
    }

    public virtual void Quit()
    {
        Application.Quit();
    }

    public virtual void Again()
    {
        Time.timeScale = 1;
        // Reloads the current scene by its index, restarting the round.
        Application.LoadLevel(Application.loadedLevel);
    }

    public virtual void Sett()
    {
        Application.LoadLevel("scores");
    }
}
