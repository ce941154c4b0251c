/*
 * Runs the main menu. Start restores the audio state from the static soundOff flag, resets the
 * control mode to buttons, and sets up StartApp and AdMob with a native banner tagged "mainAd".
 * During the first five seconds, while GameManager.load is true, Update shows an interstitial, a
 * rectangle banner and the loading panel. After those five seconds it removes the rectangle banner
 * and hides the panel. The control-mode buttons hide the settings panel, set one of the static
 * button, tilt and steer flags, and bring the native banner back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using admob;
using Heyzap;

public class Main : MonoBehaviour {

	public GameObject Setting;

	public GameObject Loading;

    public GameObject mute;
    public GameObject unmute;

    /// <summary>
    /// Being static, this survives scene loads within a session. It is not saved, so each launch
    /// starts at false with sound on.
    /// </summary>
    public static bool soundOff;

	/// <summary>
	/// Other scenes can read these static control-mode flags. Start, Button, Tilt and Steering each
	/// leave exactly one of them true.
	/// </summary>
	public static bool button;
	public static bool tilt;
	public static bool steer;

	/// <summary>
	/// timer counts down from five seconds. once makes sure the "ads" rectangle banner is shown a
	/// single time, and mainOnce makes sure the native banner is restored a single time.
	/// </summary>
	float timer;
	bool once;
	bool mainOnce;

	// Use this for initialization
	void Start()
	{
		timer = 5f;
		once = true;
		mainOnce = true;
		Loading.SetActive (false);
		// Every time the menu starts, the mode goes back to buttons, so a tilt or steering choice
		// lasts only until the next menu visit.
		button = true;
		tilt = false;
		steer = false;
        if (soundOff == true)
        {
            mute.SetActive(true);
            unmute.SetActive(false);
            AudioListener.pause = true;
        }
        if (soundOff == false)
        {
            unmute.SetActive(true);
            mute.SetActive(false);
            AudioListener.pause = false;
        }
        StartApp.StartAppWrapper.init();
        StartApp.StartAppWrapper.loadAd();
        StartApp.StartAppWrapper.showSplash();
        Admob.Instance().initAdmob("ADMOB_BANNER_ID_MAIN", "ADMOB_INTERSTITIAL_ID");
        Admob.Instance ().loadInterstitial();
		Admob.Instance ().showNativeBannerRelative(new AdSize( 300, 260),
			AdPosition.TOP_RIGHT, 0, "ADMOB_NATIVE_ID_MAIN", "mainAd");
	}

	void Update () 
	{
		timer -= Time.deltaTime;

		// Inside this window the interstitial is retried every frame until it is shown, and only
		// then is GameManager.load cleared. The native banner is removed every frame, while once
		// keeps the rectangle banner from being shown more than once.
		if (timer > 0 && GameManager.load == true) 
		{
			if (Admob.Instance ().isInterstitialReady())
			{
				Admob.Instance ().showInterstitial ();
				GameManager.load = false;
			}

			Admob.Instance ().removeNativeBanner ("mainAd");
			if (once) 
			{
				Admob.Instance ().showBannerRelative (AdSize.MediumRectangle, AdPosition.TOP_LEFT, 0, "ads");
				once = false;
			}
			Loading.SetActive (true);
		} 
		// After 5 seconds, the native banner that the return flow took off is restored once and the
		// rectangle banner is removed.
		if (timer <= 0)
		{
			// once is false only if the rectangle banner was shown. This means the native banner
			// is put back only after the load flow has run, and on a plain visit the banner from
			// Start is left alone.
			if (mainOnce && !once) 
			{
				Admob.Instance ().showNativeBannerRelative (new AdSize( 300, 260),
					AdPosition.TOP_RIGHT, 0, "ADMOB_NATIVE_ID_MAIN", "mainAd");
				mainOnce = false;
			}
			Admob.Instance ().removeBanner ("ads");
			Loading.SetActive (false);
		}
	}

	public void Play() 
	{
		Admob.Instance ().removeNativeBanner ("mainAd");
		Application.LoadLevel ("BusSelection");
	}

	/// <summary>
	/// While the settings panel is open, the native banner is swapped for a small "setAds" banner.
	/// Button, Tilt and Steering swap them back.
	/// </summary>
	public void Controls()
	{
		Admob.Instance ().removeNativeBanner ("mainAd");
		Setting.SetActive (true);
		Admob.Instance ().showBannerRelative (AdSize.Banner, AdPosition.BOTTOM_LEFT, 0, "setAds");
	}

	public void Button()
	{
		Admob.Instance ().removeBanner ("setAds");
		button = true;
		tilt = false;
		steer = false;
		Setting.SetActive (false);
		Admob.Instance ().showNativeBannerRelative (new AdSize( 300, 260),
			AdPosition.TOP_RIGHT, 0, "ADMOB_NATIVE_ID_MAIN", "mainAd");
	}

	public void Tilt()
	{
		Admob.Instance ().removeBanner ("setAds");
		tilt = true;
		button = false;
		steer = false;
		Setting.SetActive (false);
		Admob.Instance ().showNativeBannerRelative (new AdSize( 300, 260),
			AdPosition.TOP_RIGHT, 0, "ADMOB_NATIVE_ID_MAIN", "mainAd");
	}

	public void Steering()
	{
		Admob.Instance ().removeBanner ("setAds");
		steer = true;
		button = false;
		tilt = false;
		Setting.SetActive (false);
		Admob.Instance ().showNativeBannerRelative (new AdSize( 300, 260),
			AdPosition.TOP_RIGHT, 0, "ADMOB_NATIVE_ID_MAIN", "mainAd");
	}

    /// <summary>
    /// Mute clears soundOff and resumes audio, while UnMute sets soundOff and pauses it. Each one
    /// swaps which of the two icons is visible.
    /// </summary>
    public void Mute()
    {
        soundOff = false;
        mute.SetActive(false);
        unmute.SetActive(true);
        AudioListener.pause = false;
    }

    public void UnMute()
    {
        soundOff = true;
        unmute.SetActive(false);
        mute.SetActive(true);
        AudioListener.pause = true;
    }

    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.ms.school.bus.driving.offroad");
    }

    public void MoreGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Galsalio+Studios");
    }

    public void Privacy()
    {
		Application.OpenURL("https://mekaalstudios.blogspot.com/p/privacy-policy.html");
    }
}
