/*
 * Counts down the level's time limit and shows it as minutes and seconds. When the count reaches
 * zero, it freezes the game, opens the fail panel and shows one interstitial. Start chooses the
 * limit from the "LevelStart" value saved on the level-selection screen and sets up AdMob, Unity
 * Ads, Heyzap and StartApp. Update ticks the count only while the static time flag is true.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using StartApp;
using Heyzap;
using UnityEngine.Advertisements;
using admob;

public class MyTimer : MonoBehaviour 
{

	public Text timerText;
	public float myCoolTimer;

	public GameObject fail_Panel;

	int min;
	int sec;


    /// <summary>
    /// This is public and static, so other scripts can pause the countdown by clearing it. Start
    /// sets it to true.
    /// </summary>
    public static bool time;
	bool once;

	bool adBool;

    void Start()
    {
		time = true;
		adBool = true;
		// This 100-second default covers a missing key and any value outside 0 to 9. The limits
		// are in seconds: level value 4 gives 200 s, which is shown as "3:20".
		myCoolTimer = 100f;
		once = true;
		if (PlayerPrefs.GetInt ("LevelStart") == 0) 
		{
			myCoolTimer = 100f;
		}
		if (PlayerPrefs.GetInt ("LevelStart") == 1) 
		{
			myCoolTimer = 120f;
		}
		if (PlayerPrefs.GetInt ("LevelStart") == 2) 
		{
			myCoolTimer = 150f;
		}
		if (PlayerPrefs.GetInt ("LevelStart") == 3) 
		{
			myCoolTimer = 180f;
		}
		if (PlayerPrefs.GetInt ("LevelStart") == 4) 
		{
			myCoolTimer = 200f;
		}
		if (PlayerPrefs.GetInt ("LevelStart") == 5) 
		{
			myCoolTimer = 230f;
		}
		if (PlayerPrefs.GetInt ("LevelStart") == 6) 
		{
			myCoolTimer = 240f;
		}
		if (PlayerPrefs.GetInt ("LevelStart") == 7) 
		{
			myCoolTimer = 250f;
		}
		if (PlayerPrefs.GetInt ("LevelStart") == 8) 
		{
			myCoolTimer = 260f;
		}
		if (PlayerPrefs.GetInt ("LevelStart") == 9) 
		{
			myCoolTimer = 285f;
		}
        Admob.Instance().initAdmob("ADMOB_BANNER_ID_TIMER", string.Empty);
        Admob.Instance().loadInterstitial();
        Advertisement.Initialize("UNITY_ADS_GAME_ID");
        HeyzapAds.Start("HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        HZInterstitialAd.Fetch();
        StartApp.StartAppWrapper.init();
        StartApp.StartAppWrapper.loadAd();
    }

    // Update is called once per frame
    void Update () 
	{
		if (time && myCoolTimer > 0) 
		{
			// Mathf.Max keeps the time at 0 or above. For example, 125.7 s gives min 2 and sec 5,
			// which is shown as "2:05" because "00" pads the seconds.
			myCoolTimer = Mathf.Max (myCoolTimer - Time.deltaTime, 0f);
			min = Mathf.FloorToInt (myCoolTimer/60);
			sec = Mathf.FloorToInt (myCoolTimer%60);
			timerText.text = min.ToString ("f0")+":"+sec.ToString ("00");
		} 
		// once makes this block run a single time. Setting Time.timeScale to 0 also makes
		// Time.deltaTime 0 in later frames.
		if (myCoolTimer <= 0 && once) 
		{
            Time.timeScale = 0f;
            Admob.Instance().removeNativeBanner("Game");
            fail_Panel.SetActive(true);
            Admob.Instance().showNativeBannerRelative(new AdSize(300, 132),
                AdPosition.BOTTOM_CENTER, 0, "ADMOB_NATIVE_ID_PANEL", "panel3");

			// The ad networks are tried in order: Heyzap if it has an interstitial available, then
			// Unity Ads if it is ready, and otherwise StartApp, which is shown without a readiness
			// check.
			if (adBool && PlayerPrefs.GetInt ("ADSUNLOCK") != 1) 
			{
				if (HZInterstitialAd.IsAvailable())
				{
					HZInterstitialAd.Show();
					HZInterstitialAd.Fetch ();
					adBool = false;	
				}
                else if(Advertisement.IsReady())
                {
                    Advertisement.Show();
                    adBool = false;
                }
                else
                {
                    StartApp.StartAppWrapper.showAd();
                    StartApp.StartAppWrapper.loadAd();
                    adBool = false;
                }
			}
            once = false;
        }
	}
}
