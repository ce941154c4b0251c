using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bus paint picker. The index chooses a texture, and unlock flags and cash are kept in
/// PlayerPrefs.
/// </summary>
public class BusSelection : MonoBehaviour {

	public Material m;
	public Texture[] texture;
	public GameObject Bus;
	public GameObject b_select;
	public GameObject Lock;
	public GameObject b_shop;
	public GameObject text1;
	public GameObject text2;
	public Text cashText;
	int index;

	// Use this for initialization
	void Awake(){
	}
	void Start () {
	
		//bus preference to set initial body material/texture of the car
		m.mainTexture = texture [0];
		index = 0;
		PlayerPrefs.SetInt ("bus", index);
		b_select.SetActive (true);
		Lock.SetActive (false);
		b_shop.SetActive (false);
		text1.SetActive (false);
		text2.SetActive (false);
        // The "busAd" tag must match the one removed in Select and Back.
        admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(300, 132), admob.AdPosition.BOTTOM_LEFT,0, "ca-app-pub-0000000000000000/0000000000", "busAd");
	}
	
	// Update is called once per frame
	void Update () {
		cashText.text = "" + PlayerPrefs.GetInt ("Cash"); //display the current user cash in UI
		// Only indices 0 to 2 have branches, so any higher index leaves the buttons in their last
		// state.
		if (index == 0) { //if default texture/car body is selected, default select button will be visible
			b_select.SetActive (true);
			Lock.SetActive (false);
			b_shop.SetActive (false);
			text1.SetActive (false);
			text2.SetActive (false);
		}
		else if (index == 1 && PlayerPrefs.GetInt ("UnlockBus1") != 1) {//if texture 1 is still locked
			b_select.SetActive (false);
			Lock.SetActive (true);
			b_shop.SetActive (true);
			text1.SetActive (true);
			text2.SetActive (false);
		}
		else if (index == 1 && PlayerPrefs.GetInt ("UnlockBus1") == 1) {//if texture 1 is unlocked, select button will be visible
			b_select.SetActive (true);
			Lock.SetActive (false);
			b_shop.SetActive (false);
			text1.SetActive (false);
			text2.SetActive (false);
		}

		else if (index == 2 && PlayerPrefs.GetInt ("UnlockBus2") != 2) {//if texture 2 is still locked
			b_select.SetActive (false);
			Lock.SetActive (true);
			b_shop.SetActive (true);
			text2.SetActive (true);
			text1.SetActive (false);
		}
		else if (index == 2 && PlayerPrefs.GetInt ("UnlockBus2") == 2) {//if texture 2 is unlocked, select button will be visible
			b_select.SetActive (true);
			Lock.SetActive (false);
			b_shop.SetActive (false);
			text2.SetActive (false);
			text1.SetActive (false);
		}
	}

	public void Next(){// next texture of the car
		// Wraps from the last texture back to 0.
		if(index < texture.Length - 1){
			index++;
		}
		else{
			index = 0;
		}

		m.mainTexture = texture[index];
		// Shop reads this saved index, so it is written on every change.
		PlayerPrefs.SetInt ("bus", index);
				
}

	public void Prev(){// previous texture of the car
		// Stops at 0 instead of wrapping.
		if(index > 0){
			index--;
		}
		else{
			index = 0;
		}
		
		m.mainTexture = texture[index];
		PlayerPrefs.SetInt ("bus", index);
		
	}

	public void Select(){// confirm selection and proceed to level scene
        // The banner is removed before the scene changes so it does not stay on screen.
        admob.Admob.Instance().removeNativeBanner("busAd");
        Application.LoadLevel ("Levels");

	}
	public void Shop(){ //if the texture is locked, these 2 will be unlocked when user cash is at least 1000/2000

		// "bus" cannot be both 1 and 2, so at most one purchase happens per call. With 1500 cash,
		// buying bus 1 leaves 500, while bus 2 needs 2000.
		if (PlayerPrefs.GetInt("Cash") >= 1000 && PlayerPrefs.GetInt ("bus") == 1 ){//if texture 1 is selected
						PlayerPrefs.SetInt ("UnlockBus1", 1);//unlock texture 1
						PlayerPrefs.SetInt ("Cash", (PlayerPrefs.GetInt ("Cash") -1000 ));
						//unlock the select button, lock and locktext icon will be set to false
						b_shop.SetActive (false);
						Lock.SetActive (false);
						b_select.SetActive (true);
				}
		if (PlayerPrefs.GetInt("Cash") >= 2000 && PlayerPrefs.GetInt ("bus") == 2){//if texture 2 is selected
						PlayerPrefs.SetInt ("UnlockBus2", 2);//unlock texture 2
						PlayerPrefs.SetInt ("Cash", (PlayerPrefs.GetInt ("Cash") -2000 ));
						//unlock the select button, lock and locktext icon will be set to false
						b_shop.SetActive (false);
						Lock.SetActive (false);
						b_select.SetActive (true);
				}



	}

	public void Back(){//back to main menu

        admob.Admob.Instance().removeNativeBanner("busAd");
        // Static flag, set before loading so it is already set when Main starts.
        GameManager.load = true;
		Application.LoadLevel ("Main");

	}

}
