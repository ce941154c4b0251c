/*
 * Turns a finished level into progress. Each frame, while the static GameManager.complete flag is
 * true, Update reads the saved "LevelStart" index and acts on its value. It writes the next
 * level's unlock key to PlayerPrefs and reports the matching achievement as fully done through
 * Unity's Social API. The class has no state of its own: it relies only on the shared flag and the
 * saved keys.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class CashCount : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		// Nothing is cleared here, so while the flag stays true the same key is written and the
		// same achievement is reported again on every frame.
		if (GameManager.complete == true) { //once user complete the level, it will unlock the next level
			// Each branch maps level index N to key "Unlock(N+1)", holding the value N+1. For
			// example, "LevelStart" 3 sets "Unlock4" to 4 and reports ACHIEVEMENT_ID_4. Values
			// outside 0 to 9, including a missing key, which reads as 0, select no branch other
			// than level 0.
			if(PlayerPrefs.GetInt("LevelStart") == 0){
				PlayerPrefs.SetInt("Unlock1", 1);//unlock next level
				// Progress 100.0 marks the achievement complete. The callback only logs whether
				// the report succeeded and does not retry on failure.
				Social.ReportProgress("ACHIEVEMENT_ID_1", 100.0f,(bool success) => { //use it to unlock the achievements
					if(success) {
						Debug.Log("1st achievement Success");
					} else {
						Debug.Log("1st achievement Failed");
					}
				});
			}

			if(PlayerPrefs.GetInt("LevelStart") == 1){
				PlayerPrefs.SetInt("Unlock2", 2);
				Social.ReportProgress("ACHIEVEMENT_ID_2", 100.0f,(bool success) => {
					if(success) {
						Debug.Log("2nd achievement Success");
					} else {
						Debug.Log("2nd achievement Failed");
					}
				});
			}

			if(PlayerPrefs.GetInt("LevelStart") == 2){
				PlayerPrefs.SetInt("Unlock3", 3);
				Social.ReportProgress("ACHIEVEMENT_ID_3", 100.0f,(bool success) => {
					if(success) {
						Debug.Log("3rd achievement Success");
					} else {
						Debug.Log("3rd achievement Failed");
					}
				});
			}

			if(PlayerPrefs.GetInt("LevelStart") == 3){
				PlayerPrefs.SetInt("Unlock4", 4);
				Social.ReportProgress("ACHIEVEMENT_ID_4", 100.0f,(bool success) => {
					if(success) {
						Debug.Log("4th achievement Success");
					} else {
						Debug.Log("4th achievement Failed");
					}
				});
			}
			if(PlayerPrefs.GetInt("LevelStart") == 4){
				PlayerPrefs.SetInt("Unlock5", 5);
				Social.ReportProgress("ACHIEVEMENT_ID_5", 100.0f,(bool success) => {
					if(success) {
						Debug.Log("5th achievement Success");
					} else {
						Debug.Log("5th achievement Failed");
					}
				});
			}
			if(PlayerPrefs.GetInt("LevelStart") == 5){
				PlayerPrefs.SetInt("Unlock6", 6);
				Social.ReportProgress("ACHIEVEMENT_ID_6", 100.0f,(bool success) => {
					if(success) {
						Debug.Log("6th achievement Success");
					} else {
						Debug.Log("6th achievement Failed");
					}
				});
			}
			if(PlayerPrefs.GetInt("LevelStart") == 6){
				PlayerPrefs.SetInt("Unlock7", 7);
				Social.ReportProgress("ACHIEVEMENT_ID_7", 100.0f,(bool success) => {
					if(success) {
						Debug.Log("7th achievement Success");
					} else {
						Debug.Log("7th achievement Failed");
					}
				});
			}
			if(PlayerPrefs.GetInt("LevelStart") == 7){
				PlayerPrefs.SetInt("Unlock8", 8);
				Social.ReportProgress("ACHIEVEMENT_ID_8", 100.0f,(bool success) => {
					if(success) {
						Debug.Log("8th achievement Success");
					} else {
						Debug.Log("8th achievement Failed");
					}
				});
			}
			if(PlayerPrefs.GetInt("LevelStart") == 8){
				PlayerPrefs.SetInt("Unlock9", 9);
				Social.ReportProgress("ACHIEVEMENT_ID_9", 100.0f,(bool success) => {
					if(success) {
						Debug.Log("9th achievement Success");
					} else {
						Debug.Log("9th achievement Failed");
					}
				});
			}
			// The last index reports ACHIEVEMENT_ID_10 but sets no unlock key, because there is no
			// later level to open.
			if(PlayerPrefs.GetInt("LevelStart") == 9){
				Social.ReportProgress("ACHIEVEMENT_ID_10", 100.0f,(bool success) => {
					if(success) {
						Debug.Log("10th achievement Success");
					} else {
						Debug.Log("10th achievement Failed");
					}
				});
			}
			}

	}

}
