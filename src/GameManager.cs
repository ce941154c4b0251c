/*
 * Runs one bus-route scene. Start uses the saved "bus" and "LevelStart" values to pick the bus
 * texture and switch on the matching level object. It also resets the static flags and starts the
 * ad SDKs. Stop triggers set open, and the LevelComplete triggers also set complete. Update turns
 * open into the open-door button. OpenDoor sends students walking and shows the close button 6
 * seconds later. CloseDoor pays cash, seats the students and frees the bus. When complete is set,
 * closing the door also shows the completion panel, may show one interstitial, and freezes time
 * until OnClickCall resumes it.
 */
using admob;
using DG.Tweening;
using Heyzap;
using StartApp;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using EasyRoads3Dv3;

public class GameManager : MonoBehaviour
{


	public GameObject player;
	public GameObject doorOpen;
	public GameObject doorClose;

    public GameObject[] students;

	/// <summary>
	/// Raised by the stop triggers; Update shows the open-door button once and then clears the
	/// flag.
	/// </summary>
	public static bool open;
	public static bool close;

	public static bool openClicked;


    public GameObject animCam;
	public GameObject pausePanel;
	public GameObject completePanel;

	public GameObject b_Drive;
	public GameObject b_Reverse;
	public GameObject Gas;
	public GameObject Break;

	public Material m;
	public Texture[] texture;

	/// <summary>
	/// Set by the LevelComplete triggers; it makes OpenDoor play the coins and makes CloseDoor show
	/// the completion panel.
	/// </summary>
	public static bool complete;

	public GameObject[] Levels;

	int dor;
    int index = 0;



	public Text cashText;
	public GameObject coins;

	public static bool load;
	/// <summary>
	/// Limits Pause and CloseDoor together to one interstitial per scene run; it stays true while
	/// ads are unlocked.
	/// </summary>
	bool adBool;

	void Start()
	{
		adBool = true;
        load = false;



		// A "bus" value outside 0 to 2 leaves the texture unchanged; a missing key reads as 0.
		if (PlayerPrefs.GetInt("bus") == 0)
		{
			m.mainTexture = texture[0];
		}

		if (PlayerPrefs.GetInt("bus") == 1)
		{
			m.mainTexture = texture[1];
		}

		if (PlayerPrefs.GetInt("bus") == 2)
		{
			m.mainTexture = texture[2];
		}




		// Switches on one of Levels[0..9]; a missing key gives 0, and any value outside 0 to 9
		// switches on none.
		if (PlayerPrefs.GetInt("LevelStart") == 0)
		{
            Levels[0].SetActive(true);
            

        }

        if (PlayerPrefs.GetInt("LevelStart") == 1)
		{
            Levels[1].SetActive(true);
        }

		if (PlayerPrefs.GetInt("LevelStart") == 2)
		{
            
            Levels[2].SetActive(true);

        }


		if (PlayerPrefs.GetInt("LevelStart") == 3)
		{
            Levels[3].SetActive(true);

        }

        if (PlayerPrefs.GetInt("LevelStart") == 4)
		{
        Levels[4].SetActive(true);
        }

		if (PlayerPrefs.GetInt("LevelStart") == 5)
		{
            Levels[5].SetActive(true);
        }

		if (PlayerPrefs.GetInt("LevelStart") == 6)
		{
            Levels[6].SetActive(true);
        }


		if (PlayerPrefs.GetInt("LevelStart") == 7)
		{
            Levels[7].SetActive(true);
        }


		if (PlayerPrefs.GetInt("LevelStart") == 8)
		{
            Levels[8].SetActive(true);
        }



		if (PlayerPrefs.GetInt("LevelStart") == 9)
		{
            Levels[9].SetActive(true);
        }



        // Find only returns active objects, so these lookups come after the level is switched on;
        // the bus camera stays off until OpenDoor.
        player = GameObject.FindGameObjectWithTag("Player").gameObject;
        animCam = GameObject.Find("Bus").GetComponentInChildren<Camera>().gameObject;
		animCam.SetActive(false);
		openClicked = false;

		b_Drive.SetActive(true);
		Gas.SetActive(true);

		b_Reverse.SetActive (false);
		Break.SetActive (false);

		animCam.SetActive(false);
		// Statics keep their values across scene loads, so each run clears them here.
		complete = false;
        open = false;
		close = false;
		doorOpen.SetActive(false);
		doorClose.SetActive(false);



		Admob.Instance().initAdmob ("YOUR_ADMOB_APP_ID", string.Empty);
		Admob.Instance().loadInterstitial ();


		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");


		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		HZInterstitialAd.Fetch ();


		StartAppWrapper.init();
		StartAppWrapper.loadAd();

		Admob.Instance().showNativeBannerRelative(new AdSize(300, 80), AdPosition.BOTTOM_CENTER, 0, "YOUR_ADMOB_GAME_BANNER_ID", "Game");

    }

	void Update()
	{
        cashText.text = "" + PlayerPrefs.GetInt("Cash");
        // Clearing the flag stops Update from showing the button again after OpenDoor hides it.
        if(open == true)
        {
            doorOpen.SetActive(true);
            doorClose.SetActive(false);
            open = false;
        }
    }

	void closeDoorButton()
	{
		doorClose.SetActive(true);
	}

	/// <summary>
	/// Each stop flag raised by its trigger starts the matching walking group. The flags stay set
	/// until the next scene start, so later openings raise the walking flags again.
	/// </summary>
	public void OpenDoor()
	{
        MyTimer.time = false;
		if(complete == true)
		{
			StartCoroutine (coinsAnim());
		}

		if(Level2Students2.stat == true)
		{
			StartWaypoints2.startWalking12 = true;
		}

        if (Level3Students.stat31 == true)
        {
            StudentsWaypoints.startWalking = true;
        }

		if (Level3Student89.stat39 == true)
		{
			StartWaypoints32.startWalking32 = true;
		}

        if (Level3Students1.stat32 == true)
        {
            StartWaypoints2.startWalking12 = true;
        }

        if (Level3Students2.stat33 == true)
        {
            StartWaypoints3.startWalking2 = true;
        }


		if (Level8Student2.stat82 == true)
		{
			StartWaypoint82.startWalking82 = true;
		}

		if (Level8Student4.stat84 == true)
		{
			StartWaypoint84.startWalking84 = true;
		}

        openClicked = true;

		StudentsWaypoints.startWalking = true;
		CompleteStudentsWaypoints.completeWalking = true;

		if(School1Com.com1 == true)
		{
			Level5StudentsCom.completeWalking1 = true;
		}

        foreach (GameObject s in students)
        {
            s.GetComponent<Animator>().SetBool("sit", false);
           
        }
        player.GetComponent<Animator>().SetBool("close", false);
        animCam.SetActive(true);
        doorOpen.SetActive(false);

        
        // Invoke runs on scaled time, so a pause delays the close button.
        Invoke("closeDoorButton", 6f);
        player.GetComponent<Animator>().SetBool("open", true);
    }

	IEnumerator coinsAnim()
	{
			coins.SetActive (true);
			coins.GetComponent<Animation> ().Play ("coinsAnim");
			yield return new WaitForSeconds (1f);
			coins.SetActive (false);
	}

	/// <summary>
	/// The completion branch runs first, and the cash, coin and seating steps below it still run
	/// afterwards.
	/// </summary>
	public void CloseDoor()
	{
		MyTimer.time = true;
        if(complete == true)
		{
            

            Admob.Instance().removeNativeBanner("Game");
            completePanel.SetActive (true);
			Admob.Instance().showNativeBannerRelative(new AdSize(300, 132), AdPosition.BOTTOM_CENTER, 0, "YOUR_ADMOB_PANEL_BANNER_ID", "panel3");

             // Fallback order: Unity Ads if ready, else Heyzap if available, then refetched, else
             // StartApp, then reloaded. With ADSUNLOCK at 1 nothing is shown and adBool stays
             // true.
             if (adBool == true)
               {
                if(PlayerPrefs.GetInt("ADSUNLOCK") != 1)
                {
				if (Advertisement.IsReady ())
				{
					Advertisement.Show();
					adBool = false;
				} else if (HZInterstitialAd.IsAvailable())
				{

					HZInterstitialAd.Show ();
					HZInterstitialAd.Fetch ();
                    adBool = false;
                }
				else { 
					StartAppWrapper.showAd();
					StartAppWrapper.loadAd();
                    adBool = false;
                }
                }
			}
		
			Time.timeScale = 0f;
		}

		// Every closing pays 100, completion included: 250 saved cash becomes 350, which Update
		// shows on the next frame.
		PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") + 100);
		// WaitForSeconds uses scaled time, so after a completion freeze the coins stay shown until
		// time resumes.
		StartCoroutine (coinsAnim ());	
		doorClose.SetActive(false);
        player.GetComponent<Animator>().SetBool("close", true);
        animCam.SetActive(false);
        foreach (GameObject s in students)
        {
            s.GetComponent<Animator>().SetBool("sit", true);
           
        }
       // Undoes the kinematic state the stop triggers set on arrival and clears all constraints.
       player.GetComponent<Rigidbody>().isKinematic = false;
        player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
    }

	public void Drive()
	{
		b_Drive.SetActive (false);
		Gas.SetActive (false);

		b_Reverse.SetActive (true);
		Break.SetActive (true);
	}

	public void Reverse()
	{
		b_Drive.SetActive (true);
		Gas.SetActive (true);

		b_Reverse.SetActive (false);
		Break.SetActive (false);
	}

	/// <summary>
	/// Shares adBool with CloseDoor, so a pause after an ad was shown shows no ad.
	/// </summary>
	public void Pause()
	{
		Admob.Instance().removeNativeBanner("Game");
		pausePanel.SetActive (true);
		Admob.Instance().showNativeBannerRelative(new AdSize(300, 132), AdPosition.BOTTOM_CENTER, 0, "YOUR_ADMOB_PANEL_BANNER_ID", "panel3");

		if (adBool == true)
		{
            if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
            {
                if (Advertisement.IsReady ())
			{
				Advertisement.Show();
				adBool = false;
			} else if (HZInterstitialAd.IsAvailable())
			{

				HZInterstitialAd.Show ();
				HZInterstitialAd.Fetch ();
                adBool = false;
                }
			else { 
				StartAppWrapper.showAd();
				StartAppWrapper.loadAd();
                    adBool = false;
                }
            }
		}

		Time.timeScale = 0f;
	}

	/// <summary>
	/// An unmatched name does nothing; each case removes the four panel banners first.
	/// </summary>
	public void OnClickCall(string callingRef)
	{
		switch (callingRef) {
		case "Resume":
			admob.Admob.Instance().removeBanner("panel1");
			admob.Admob.Instance().removeBanner("panel2");
			admob.Admob.Instance().removeNativeBanner("panel3");
			admob.Admob.Instance().removeNativeBanner("panel4");

			Time.timeScale = 1f;
			pausePanel.SetActive (false);
			admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(300, 80),
				admob.AdPosition.BOTTOM_CENTER, 0, "YOUR_ADMOB_GAME_BANNER_ID", "Game");

			break;
		case "Restart":
			admob.Admob.Instance().removeBanner("panel1");
			admob.Admob.Instance().removeBanner("panel2");
			admob.Admob.Instance().removeNativeBanner("panel3");
			admob.Admob.Instance().removeNativeBanner("panel4");

			// Time.timeScale survives LoadScene, so it is restored here or the reloaded scene
			// would start frozen.
			Time.timeScale = 1f;
			UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(300, 80),
				admob.AdPosition.BOTTOM_CENTER, 0, "YOUR_ADMOB_GAME_BANNER_ID", "Game");

			break;
		case "Next":
			admob.Admob.Instance().removeBanner("panel1");
			admob.Admob.Instance().removeBanner("panel2");
			admob.Admob.Instance().removeNativeBanner("panel3");
			admob.Admob.Instance().removeNativeBanner("panel4");
			UnityEngine.SceneManagement.SceneManager.LoadScene ("Levels");
			// LoadScene finishes on the next frame, so setting the time scale after the call still
			// applies.
			Time.timeScale = 1f;
			break;

		case "MainMenu":
			admob.Admob.Instance().removeBanner("panel1");
			admob.Admob.Instance().removeBanner("panel2");
			admob.Admob.Instance().removeNativeBanner("panel3");
			admob.Admob.Instance().removeNativeBanner("panel4");

			// Set before loading "Main", and cleared again by Start when this scene next runs.
			load = true;
			UnityEngine.SceneManagement.SceneManager.LoadScene ("Main");
			Time.timeScale = 1f;
			break;
		}
	}
}
