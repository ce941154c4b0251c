/*
 * Captures part of the screen as a PNG in persistent storage and, outside the editor, passes the
 * file to the Android share sheet with a message and a subject. shareScreenshot starts the capture
 * coroutine only while isProcessing is false. The coroutine sets that flag at its start and clears
 * it at its end, so overlapping presses are ignored.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ShareGame : MonoBehaviour {

	private bool isProcessing = false;
	public float startX,startY;
	/// <summary>
	/// startX and startY are fractions of the screen size that give the lower-left corner of the
	/// capture. valueX and valueY give its size in ten-thousandths of the screen, using integer
	/// division. For example, on a 1920-pixel-wide screen, valueX 5000 gives 960 px and startX 0.25
	/// gives x 480.
	/// </summary>
	public int valueX , valueY;

	public void shareScreenshot()
	{
		if(isProcessing==false)
		{
			StartCoroutine("captureScreenshot");

		}
	}

	public IEnumerator captureScreenshot()
	{
		isProcessing = true;
		// ReadPixels must run after rendering is done, so the coroutine waits for the end of the
		// frame to read a finished image.
		yield return new WaitForEndOfFrame();
		Texture2D screenTexture = new Texture2D(Screen.width *valueX/10000,Screen.height *valueY/10000,
			TextureFormat.RGB24,true);
		// ReadPixels copies from the current render target into the texture at 0,0, and Apply
		// uploads those pixels so that EncodeToPNG reads them.
		screenTexture.ReadPixels(new Rect(Screen.width * startX,Screen.height *startY,
			Screen.width *valueX/10000,Screen.height *valueY/10000
		),0,0);
		screenTexture.Apply();
		WWW www = new WWW("File://" + Application.persistentDataPath + 
			"/Screenshot.png");
		Texture2D image = www.texture;
		byte[] dataToSave = screenTexture.EncodeToPNG();
		Destroy (screenTexture);
		Destroy (image);
		// "'image'" is quoted, so no date format specifier is read in it and every capture overwrites the same file.
		string destination = Path.Combine(Application.persistentDataPath,
			System.DateTime.Now.ToString("'image'")+".png");
		File.WriteAllBytes(destination,dataToSave);

		// AndroidJavaClass calls work only on an Android device, so the editor saves the file but
		// skips sharing.
		if(!Application.isEditor)
		{
			AndroidJavaClass intentClass = new 
				AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject
				("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction",
				intentClass.GetStatic<string>("ACTION_SEND"));
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			// The share intent attaches the saved PNG through a file URI built from the same path
			// that was just written.
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>
				("parse","file://" + destination);
			intentObject.Call<AndroidJavaObject>("putExtra",
				intentClass.GetStatic<string>("EXTRA_STREAM"),uriObject);
			intentObject.Call<AndroidJavaObject>("putExtra",
				intentClass.GetStatic<string>("EXTRA_TEXT"),"Come, Compete Interesting Levels of 'School Bus Simulator 2018' with me and Beat my High Score \nSchool Bus Simulator 2018" +"\n"+ "https://play.google.com/store/apps/details?id=com.ms.school.bus.driving.offroad");
			intentObject.Call<AndroidJavaObject>("putExtra",
				intentClass.GetStatic<string>("EXTRA_SUBJECT"),"Can you do that?");
			intentObject.Call<AndroidJavaObject>("setType","image/png");
			AndroidJavaClass unity = new AndroidJavaClass
				("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>(
				"currentActivity");
			currentActivity.Call("startActivity",intentObject);
		}
		isProcessing = false;
	}

}
