/*
 * Drives the main menu, store and in-game screens by toggling GameObjects and reacting to the
 * button id passed to OnButton. Start shows only the main menu and Timer. When Collector.Spend(1)
 * returns true, the play button slides StarPlay toward PointEnd for two seconds, hides the menu
 * and calls StartPlay to spawn a submarine and enable the HUD. Update polls the static
 * Submarine.gameover flag and calls GameOver, which freezes time and saves best depth and stars to
 * PlayerPrefs. Store items set one flag in PlayerPrefs that StartPlay consumes on the next run,
 * and the compra branch hands real purchases to StoreControl with PurchaseSuccess as the callback.
 */
using UnityEngine;
using System.Collections;
using System;

[RequireComponent (typeof(AudioSource))]

[Serializable]
public class MenuControl  : MonoBehaviour
{
	public AudioClip noStarsSound;
    public AudioClip touchSound;
    public GameObject MainMenuScreen;
    public GameObject BuyScreen;
    public GameObject StoreScreen;
    public GameObject PauseScreen;
    public GameObject GameOverScreen;
    public GameObject StarPlay;
    /// <summary>
    /// Offset from StarPlay to PointEnd in local coordinates, fixed in Awake and used as the slide
    /// velocity.
    /// </summary>
    Vector3 direction;
    public Transform PointEnd;
    /// <summary>
    /// True only during the two-second slide started by the play button; Update moves StarPlay
    /// while it holds.
    /// </summary>
    private bool start;
    /// <summary>
    /// Each frame StarPlay moves direction * Speed * deltaTime, so over the two-second wait it
    /// travels about direction times 2 * Speed; for example, Speed 0.5 gives one full offset.
    /// </summary>
    public float Speed;

    public GameObject DephtFont;
    public GameObject StarsFont;
    public GameObject RecordDephtFont;

    public GameObject PauseButton;

    public GameObject Spawner;
    public GameObject StartArea;
    public GameObject Timer;

    /// <summary>
    /// Star amount of the pending store purchase, kept so PurchaseSuccess can credit it when the
    /// callback arrives.
    /// </summary>
    private int amount;

    public GameObject submarine1;
    public GameObject submarine2;
    public GameObject submarine3;
    public GameObject submarine4;
    public GameObject submarine5;

    /// <summary>
    /// Set once the play button succeeds and never cleared here, so later play presses are ignored
    /// until the scene reloads.
    /// </summary>
    private bool play;

    /// <summary>
    /// Static flag, true from StartPlay until GameOver, readable without a reference to this
    /// component.
    /// </summary>
    [NonSerialized]
    public static bool go;

    private Transform starPositionInit;

    private GameObject clone;

    private int spend;

    public void Awake()
    {
        starPositionInit = StarPlay.transform;
        // Computing the offset in Awake, before anything moves StarPlay, measures it from
        // StarPlay's starting place.
        direction = PointEnd.localPosition - StarPlay.transform.localPosition;
    }
 
    public void Start()
    {
        // Initial state: only the main menu screen is active, StarPlay, HUD fonts, pause button
        // and spawner are hidden, Timer is shown and Collector.visible is set true.
        BuyScreen.SetActiveRecursively(false);
        PauseScreen.SetActiveRecursively(false);
        MainMenuScreen.SetActiveRecursively(true);
        StoreScreen.SetActiveRecursively(false);
        GameOverScreen.SetActiveRecursively(false);
        StartArea.SetActiveRecursively(false);
		
        Collector.visible = true;
        StarPlay.active = false;

        DephtFont.active = false;
        RecordDephtFont.active = false;
        StarsFont.active = false;

        PauseButton.active = false;

        Spawner.active = false;

        Timer.active = true;
    }

    public void Update()
    {
        if(start)
            StarPlay.transform.Translate(direction * Time.deltaTime * Speed);

        // Clearing the static flag before calling GameOver makes GameOver run once each time the
        // flag is raised.
        if (Submarine.gameover)
        {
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

        // Pending item flags are checked in order item1 to item4. The first flag found picks its
        // submarine prefab and is reset to 0, so a bought submarine lasts one run. With no flag
        // set, submarine1 is used.
        if (PlayerPrefs.GetInt("item1") == 1)
        {
            clone = (GameObject)Instantiate(submarine2, submarine2.transform.position, Quaternion.identity);
            PlayerPrefs.SetInt("item1", 0);
            return;
        }
        if (PlayerPrefs.GetInt("item2") == 1)
        {
            clone = (GameObject)Instantiate(submarine3, submarine3.transform.position, Quaternion.identity);
            PlayerPrefs.SetInt("item2", 0);
            return;
        }
        if (PlayerPrefs.GetInt("item3") == 1)
        {
            clone = (GameObject)Instantiate(submarine4, submarine4.transform.position, Quaternion.identity);
            PlayerPrefs.SetInt("item3", 0);
            return;
        }
        if (PlayerPrefs.GetInt("item4") == 1)
        {
            clone = (GameObject)Instantiate(submarine5, submarine5.transform.position, Quaternion.identity);
            PlayerPrefs.SetInt("item4", 0);
            return;
        }

        clone = (GameObject)Instantiate(submarine1, submarine1.transform.position, Quaternion.identity);
	}
	
	public void GameOver()
	{
        go = false;
        // Time.timeScale 0 stops scaled-time movement; it stays 0 until the resume, menu or exit
        // buttons set it back to 1.
        Time.timeScale = 0;
        Collector.visible = true;
        GameOverScreen.SetActiveRecursively(true);

        DephtFont.active = false;
        StarsFont.active = false;

        PauseButton.active = false;

        // Records are only raised, never lowered. Depth is cast to int before storing, dropping
        // any fraction, so 12.9 is stored as 12.
        if (PlayerPrefs.GetInt("recordD") < Submarine.depth)
            PlayerPrefs.SetInt("recordD", (int)Submarine.depth);

        if (PlayerPrefs.GetInt("recordS") < Submarine.stars)
            PlayerPrefs.SetInt("recordS", Submarine.stars);
    }

	/// <summary>
	/// Each branch tests button.id on its own, so a call acts on whichever id matches. The method
	/// is an iterator, and the two-second wait in the play branch only takes effect when it runs as
	/// a coroutine.
	/// </summary>
	public IEnumerator OnButton(OnMouseEvents button)
	{
        // The !play guard blocks a second start while the first is sliding or running.
        if (button.id.Equals("play") && !play)
        {
            // Nothing changes unless Collector.Spend(1) returns true; otherwise only noStarsSound
            // plays.
            if (Collector.Spend(1))
            {
                Timer.active = false;

                AudioSource.PlayClipAtPoint (touchSound, Vector3.zero);
                play = true;
                start = true;
                StarPlay.active = true;

                // WaitForSeconds counts scaled time, during which Update slides StarPlay. Clearing
                // start then stops the slide before the menu is hidden and play begins.
                yield return new WaitForSeconds(2);
                start = false;

                Collector.visible = false;
                MainMenuScreen.SetActiveRecursively(false);
                StartPlay();
            }
            else
            {
                AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
            }
        }

        if (button.id.Equals("menu"))
        {
            AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
            // timeScale is global and survives a scene load, so it is restored to 1 before the
            // current level is reloaded to reset the game.
            Time.timeScale = 1;
            Application.LoadLevel(Application.loadedLevel);
        }

        if (button.id.Equals("buy"))
        {
            // Timer is hidden whenever the main menu is left, and the back buttons show it again.
            Timer.active = false;
            AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
            BuyScreen.SetActiveRecursively(true);
            MainMenuScreen.SetActiveRecursively(false);
        }

        if (button.id.Equals("rank"))
        {
            AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
            Social.ShowLeaderboardUI();
        }

        if (button.id.Equals("store"))
        {
            Timer.active = false;
            AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
            StoreScreen.SetActiveRecursively(true);
            MainMenuScreen.SetActiveRecursively(false);
        }

        if (button.id.Equals("backbuy"))
        {
            Timer.active = true;
            BuyScreen.SetActiveRecursively(false);
            MainMenuScreen.SetActiveRecursively(true);
            StarPlay.active = false;
        }

        if (button.id.Equals("backstore"))
        {
            Timer.active = true;
            AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
            StoreScreen.SetActiveRecursively(false);
            MainMenuScreen.SetActiveRecursively(true);
            StarPlay.active = false;
        }
        

        if (button.id.Equals("pause"))
        {
            AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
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

        if (button.id.Equals("compra"))
        {
            AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);

            // The pressed button carries a GoldInfo with the store ID and the star amount of the
            // pack.
            GoldInfo info = (GoldInfo)button.GetComponent(typeof(GoldInfo));

            amount = info.amount;

            // Buttons on this object and its children are disabled while the purchase is pending.
            // DontRequireReceiver avoids errors where no component handles the message.
            BroadcastMessage("DisableButtons", SendMessageOptions.DontRequireReceiver);

            StoreControl.Purchase(info.ID, PurchaseSuccess);
        }

        if (button.id.Equals("item1"))
        {
            // Because && short-circuits, Collector.Spend is not called when item1 is already
            // pending, and that case also plays noStarsSound.
            if ((PlayerPrefs.GetInt("item1") == 0) && (Collector.Spend(10)))
            {
                AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
                // Setting this flag and clearing the other three leaves at most one pending
                // submarine for StartPlay.
                PlayerPrefs.SetInt("item1", 1);
                PlayerPrefs.SetInt("item2", 0);
                PlayerPrefs.SetInt("item3", 0);
                PlayerPrefs.SetInt("item4", 0);
                StoreScreen.SetActiveRecursively(false);
                MainMenuScreen.SetActiveRecursively(true);
                DephtFont.active = true;
                StarPlay.active = false;
            }
            else
            {
                AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
            }
        }

        // Same pattern as item1, with prices of 20, 50 and 100 stars for item2 to item4.
        if (button.id.Equals("item2"))
        {
            if ((PlayerPrefs.GetInt("item2") == 0) && (Collector.Spend(20)))
            {
                AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
                PlayerPrefs.SetInt("item2", 1);
                PlayerPrefs.SetInt("item1", 0);
                PlayerPrefs.SetInt("item3", 0);
                PlayerPrefs.SetInt("item4", 0);
                StoreScreen.SetActiveRecursively(false);
                MainMenuScreen.SetActiveRecursively(true);
                DephtFont.active = true;
                StarPlay.active = false;
            }
            else
            {
                AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
            }
        }

        if (button.id.Equals("item3"))
        {
            if ((PlayerPrefs.GetInt("item3") == 0) && (Collector.Spend(50)))
            {
                AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
                PlayerPrefs.SetInt("item3", 1);
                PlayerPrefs.SetInt("item1", 0);
                PlayerPrefs.SetInt("item2", 0);
                PlayerPrefs.SetInt("item4", 0);
                StoreScreen.SetActiveRecursively(false);
                MainMenuScreen.SetActiveRecursively(true);
                DephtFont.active = true;
                StarPlay.active = false;
            }
            else
            {
                    AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
            }
        }

        if (button.id.Equals("item4"))
        {
            if ((PlayerPrefs.GetInt("item4") == 0) && (Collector.Spend(100)))
            {
                AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
                PlayerPrefs.SetInt("item4", 1);
                PlayerPrefs.SetInt("item1", 0);
                PlayerPrefs.SetInt("item2", 0);
                PlayerPrefs.SetInt("item3", 0);
                StoreScreen.SetActiveRecursively(false);
                MainMenuScreen.SetActiveRecursively(true);
                DephtFont.active = true;
                StarPlay.active = false;
            }
            else
            {
                AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
            }
        }
	}

    public void PurchaseSuccess(int state)
    {
        // State 1 credits the amount saved by the compra branch, state 2 re-enables the buttons,
        // and any other state does nothing.
        if (state == 1)
        {
            Collector.Add(amount);
            return;
        }

        if (state == 2)
        {
            BroadcastMessage("EnableButtons", SendMessageOptions.DontRequireReceiver);
            return;
        }
    }
}
