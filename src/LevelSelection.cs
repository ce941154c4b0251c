/*
 * Runs the level-selection screen. Start shows a bottom smart banner tagged "levelAd" and preloads
 * an interstitial. Update hides each level's lock cover once its saved unlock value is set. Levels
 * stores the chosen level, shows the loading panel and a rectangle banner tagged "ads", may show
 * the interstitial, and then calls Load after four seconds to open the gameplay scene. The two
 * banner tags connect the methods: Levels and Back remove "levelAd", and Load removes "ads" before
 * it switches scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using Heyzap;
using StartApp;
using admob;

public class LevelSelection : MonoBehaviour {

	public GameObject Loading;

	/// <summary>
	/// Lock covers for levels two to ten. There is no field for the first level, so Update has
	/// nothing to hide for it.
	/// </summary>
	public GameObject lock2;
	public GameObject lock3;
	public GameObject lock4;
	public GameObject lock5;

	public GameObject lock6;

	public GameObject lock7;

	public GameObject lock8;

	public GameObject lock9;
	public GameObject lock10;

	/// <summary>
	/// Start sets this, and it is cleared once an interstitial is shown, so Levels shows at most
	/// one interstitial per visit to this screen.
	/// </summary>
	bool adBool;

	// Use this for initialization
	void Start () 
	{
		adBool = true; 
		Loading.SetActive (false);
		// Start initializes AdMob before it loads the interstitial or shows the banner. The
		// "levelAd" tag given to the banner here is the one Levels and Back later remove.
		Admob.Instance().initAdmob("ADMOB_BANNER_ID_LEVELS", "ADMOB_INTERSTITIAL_ID");
		Admob.Instance ().loadInterstitial();
		Admob.Instance ().showBannerRelative(AdSize.SmartBanner, AdPosition.BOTTOM_CENTER, 0, "levelAd");
	}
	
	// Update is called once per frame
	void Update () 
	{
		// These checks run every frame. Key "UnlockN" must hold exactly N to uncover the next
		// level: for example, "Unlock3" equal to 3 hides lock4. A missing key reads as 0 and
		// uncovers nothing. Nothing here shows a lock again, so a hidden cover stays hidden for
		// the rest of the scene.
		if (PlayerPrefs.GetInt ("Unlock1") == 1)
		{
			lock2.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("Unlock2") == 2)
		{
			lock3.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("Unlock3") == 3)
		{
			lock4.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("Unlock4") == 4)
		{
			lock5.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("Unlock5") == 5)
		{
			lock6.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("Unlock6") == 6)
		{
			lock7.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("Unlock7") == 7)
		{
			lock8.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("Unlock8") == 8)
		{
			lock9.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("Unlock9") == 9)
		{
			lock10.SetActive (false);
		}
	}
		
	/// <summary>
	/// Levels reaches this through Invoke by its name, so renaming it breaks that call. It removes
	/// the "ads" rectangle banner that Levels showed and then loads the gameplay scene by name.
	/// </summary>
	public void Load()
	{
		Admob.Instance().removeBanner("ads");
		Application.LoadLevel ("Gameplay");
	}


	/// <summary>
	/// level is the zero-based level index; it is saved as "LevelStart", which MyTimer reads
	/// to set the time limit. Values outside 0 to 9 do nothing.
	/// </summary>
	public void Levels(int level)
	{
		// Every case runs the same steps and differs only in the number it saves. Adding a level
		// means adding a case here, a lock field and a check in Update, and a time branch in
		// MyTimer.Start.
		switch (level)
		{
		case 0:
			Admob.Instance ().removeBanner ("levelAd");
			PlayerPrefs.SetInt("LevelStart",0);
			Loading.SetActive (true);
			Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_RIGHT, 0, "ads");

			// An "ADSUNLOCK" value of 1 skips the interstitial. Any other value, including a
			// missing key, allows it. If the interstitial is not ready, adBool stays true, so a
			// later pick on this screen can try again.
			if (adBool && PlayerPrefs.GetInt ("ADSUNLOCK") != 1) 
			{
				if (Admob.Instance ().isInterstitialReady ()) 
				{
					Admob.Instance ().showInterstitial ();
					adBool = false;	
				} 
			}
			// Each call schedules its own Load four seconds later, giving the loading panel time
			// to show. If several levels are picked within that time, the value saved last is the
			// one MyTimer reads.
			Invoke("Load", 4f);
			break;

		case 1:
			Admob.Instance ().removeBanner ("levelAd");
			PlayerPrefs.SetInt("LevelStart",1);
			Loading.SetActive (true);
			Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_RIGHT, 0, "ads");
			if (adBool && PlayerPrefs.GetInt ("ADSUNLOCK") != 1) 
			{
				if (Admob.Instance ().isInterstitialReady ()) 
				{
					Admob.Instance ().showInterstitial ();
					adBool = false;	
				} 
			}
			Invoke("Load", 4f);
			break;
		
		case 2:
			Admob.Instance ().removeBanner ("levelAd");
			PlayerPrefs.SetInt("LevelStart",2);
			Loading.SetActive (true);
			Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_RIGHT, 0, "ads");
			if (adBool && PlayerPrefs.GetInt ("ADSUNLOCK") != 1) 
			{
				if (Admob.Instance ().isInterstitialReady ()) 
				{
					Admob.Instance ().showInterstitial ();
					adBool = false;	
				} 
			}
			Invoke("Load", 4f);
			break;

		case 3:
			Admob.Instance ().removeBanner ("levelAd");
			PlayerPrefs.SetInt("LevelStart",3);
			Loading.SetActive (true);
			Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_RIGHT, 0, "ads");
			if (adBool && PlayerPrefs.GetInt ("ADSUNLOCK") != 1) 
			{
				if (Admob.Instance ().isInterstitialReady ()) 
				{
					Admob.Instance ().showInterstitial ();
					adBool = false;	
				} 
			}
			Invoke("Load", 4f);
			break;

		case 4:
			Admob.Instance ().removeBanner ("levelAd");
			PlayerPrefs.SetInt("LevelStart",4);
			Loading.SetActive (true);
			Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_RIGHT, 0, "ads");
			if (adBool && PlayerPrefs.GetInt ("ADSUNLOCK") != 1) 
			{
				if (Admob.Instance ().isInterstitialReady ()) 
				{
					Admob.Instance ().showInterstitial ();
					adBool = false;	
				} 
			}
			Invoke("Load", 4f);
			break;

		case 5:
			Admob.Instance ().removeBanner ("levelAd");
			PlayerPrefs.SetInt("LevelStart",5);
			Loading.SetActive (true);
			Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_RIGHT, 0, "ads");
			if (adBool && PlayerPrefs.GetInt ("ADSUNLOCK") != 1) 
			{
				if (Admob.Instance ().isInterstitialReady ()) 
				{
					Admob.Instance ().showInterstitial ();
					adBool = false;	
				} 
			}
			Invoke("Load", 4f);
			break;

		case 6:
			Admob.Instance ().removeBanner ("levelAd");
			PlayerPrefs.SetInt("LevelStart",6);
			Loading.SetActive (true);
			Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_RIGHT, 0, "ads");
			if (adBool && PlayerPrefs.GetInt ("ADSUNLOCK") != 1) 
			{
				if (Admob.Instance ().isInterstitialReady ()) 
				{
					Admob.Instance ().showInterstitial ();
					adBool = false;	
				} 
			}
			Invoke("Load", 4f);
			break;

		case 7:
			Admob.Instance ().removeBanner ("levelAd");
			PlayerPrefs.SetInt("LevelStart",7);
			Loading.SetActive (true);
			Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_RIGHT, 0, "ads");
			if (adBool && PlayerPrefs.GetInt ("ADSUNLOCK") != 1) 
			{
				if (Admob.Instance ().isInterstitialReady ()) 
				{
					Admob.Instance ().showInterstitial ();
					adBool = false;	
				} 
			}
			Invoke("Load", 4f);
			break;

		case 8:
			Admob.Instance ().removeBanner ("levelAd");
			PlayerPrefs.SetInt("LevelStart",8);
			Loading.SetActive (true);
			Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_RIGHT, 0, "ads");
			if (adBool && PlayerPrefs.GetInt ("ADSUNLOCK") != 1) 
			{
				if (Admob.Instance ().isInterstitialReady ()) 
				{
					Admob.Instance ().showInterstitial ();
					adBool = false;	
				} 
			}
			Invoke("Load", 4f);
			break;

		case 9:
			Admob.Instance ().removeBanner ("levelAd");
			PlayerPrefs.SetInt("LevelStart",9);
			Loading.SetActive (true);
			Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_RIGHT, 0, "ads");
			if (adBool && PlayerPrefs.GetInt ("ADSUNLOCK") != 1) 
			{
				if (Admob.Instance ().isInterstitialReady ()) 
				{
					Admob.Instance ().showInterstitial ();
					adBool = false;	
				} 
			}
			Invoke("Load", 4f);
			break;
		}
	}

	/// <summary>
	/// Back removes only the "levelAd" banner, because "ads" is shown only once a level is picked.
	/// </summary>
	public void Back()
	{
		Admob.Instance().removeBanner ("levelAd");
		Application.LoadLevel ("BusSelection");
	}
}
