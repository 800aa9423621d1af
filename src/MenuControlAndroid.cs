/*
 * Runs a reduced menu flow. Start shows only the main menu, and the play button hides it and calls
 * StartPlay, which enables the HUD and spawner and always spawns submarine1. Update polls
 * Submarine.gameover and calls GameOver, which freezes time and shows the game over screen without
 * saving records. The menu and exit buttons restore timeScale to 1 before reloading the current
 * level.
 */
using UnityEngine;
using System;

[RequireComponent (typeof(AudioSource))]

[Serializable]
public class MenuControlAndroid  : MonoBehaviour
{
    public AudioClip touchSound;
    public GameObject MainMenuScreen;
    public GameObject PauseScreen;
    public GameObject GameOverScreen;

	public GameObject DephtFont;
    public GameObject StarsFont;
    public GameObject RecordDephtFont;

    public GameObject PauseButton;

    public GameObject Spawner;
    public GameObject StartArea;

    private int amount;

    public GameObject submarine1;
    public GameObject submarine2;
    public GameObject submarine3;
    public GameObject submarine4;
    public GameObject submarine5;

    private bool play;

    /// <summary>
    /// Static flag, true from StartPlay until GameOver.
    /// </summary>
    [NonSerialized]
    public static bool go;

    private Transform starPositionInit;

    private GameObject clone;

    private int spend;

    public void Start()
    {
        PauseScreen.SetActiveRecursively(false);
        MainMenuScreen.SetActiveRecursively(true);
        GameOverScreen.SetActiveRecursively(false);
        StartArea.SetActiveRecursively(false);

        DephtFont.active = false;
        RecordDephtFont.active = false;
        StarsFont.active = false;

        PauseButton.active = false;

        Spawner.active = false;
    }

    public void Update()
    {
        if (Submarine.gameover)
        {
            // Clearing the flag first makes GameOver run once each time it is raised.
            Submarine.gameover = false;
            GameOver();
        }
    }

	public void StartPlay()
	{
        go = true;
        RecordDephtFont.active = true;
        DephtFont.active = true;
        StarsFont.active = true;

        PauseButton.active = true;

        Spawner.active = true;

        StartArea.SetActiveRecursively(true);

        Instantiate(submarine1, submarine1.transform.position, Quaternion.identity);
	}
	
	public void GameOver()
	{
        go = false;
        Time.timeScale = 0;
        GameOverScreen.SetActiveRecursively(true);

        DephtFont.active = false;
        StarsFont.active = false;

        PauseButton.active = false;
    }

	/// <summary>
	/// Unlike MenuControl, this is a plain method, so play starts at once with no star cost, slide
	/// or wait.
	/// </summary>
	public void OnButton(OnMouseEvents button)
	{
        // play is never reset here, so the game starts only once per scene load.
        if (button.id.Equals("play") && !play)
        {
            AudioSource.PlayClipAtPoint (touchSound, Vector3.zero);
            play = true;
            MainMenuScreen.SetActiveRecursively(false);
            StartPlay();
        }

        if (button.id.Equals("menu"))
        {
            AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
            Time.timeScale = 1;
            Application.LoadLevel(Application.loadedLevel);
        }

        if (button.id.Equals("pause"))
        {
            AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
            // Pausing sets timeScale to 0, and only resume, menu or exit restore it to 1.
            Time.timeScale = 0;
            PauseScreen.SetActiveRecursively(true);
        }

        if (button.id.Equals("resume"))
        {
            AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
            Time.timeScale = 1;
            PauseScreen.SetActiveRecursively(false);
        }

        if (button.id.Equals("exit"))
        {
            AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
            Time.timeScale = 1;
            Application.LoadLevel(Application.loadedLevel);
        }
	}
}
