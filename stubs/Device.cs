// Stand-in for the Unity engine's data, device, scene and render-side types, the achievements service
// (Social) and the Android bridge (see shared/ENGINE.md). Nothing is drawn and nothing leaves the
// machine: each keeps what it is given where the example's screen and the tests can read it.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.TryGetValue(key, out var v) ? v : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public static class Application
	{
		public static string lastOpened;
		public static bool isEditor => false;
		public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Assembly-CSharp")).FullName;

		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);

		public static void OpenURL(string url)
		{
			lastOpened = url;
			Debug.Log("open " + url);
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class Debug
	{
		static string last;

		/// <summary>Writes the message out; a message repeated frame after frame is written once.</summary>
		public static void Log(object message)
		{
			if (message.ToString() != last) Console.WriteLine(message);
			last = message.ToString();
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Social
	{
		public static readonly List<string> reports = new List<string>();

		/// <summary>Keeps the report and answers false, as no player is signed in.</summary>
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			reports.Add(achievementID);
			callback(false);
		}
	}

	public class SerializeField : Attribute { }

	public class Random { }

	public class Camera : Behaviour { }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
	}

	public class Animation : Behaviour
	{
		public string playing;

		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public Vector3? destination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}
	}

	public class Texture : Object { }

	public enum TextureFormat { RGB24 }

	public class Texture2D : Texture
	{
		public readonly int width, height;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		/// <summary>A real PNG of the texture's size; its pixels are blank, as nothing is drawn.</summary>
		public byte[] EncodeToPNG()
		{
			var png = new MemoryStream();
			new ImageWriter().WritePng(new byte[width * height * 3], width, height, ColorComponents.RedGreenBlue, png);
			return png.ToArray();
		}
	}

	public class WWW
	{
		public WWW(string url) { }
		public Texture2D texture => new Texture2D(0, 0, TextureFormat.RGB24, false);
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		Material own;
		public Material material => own ??= new Material();
	}

	public class AndroidJavaObject
	{
		public static AndroidJavaObject lastStarted;
		public readonly string className;
		public readonly List<object[]> calls = new List<object[]>();

		public AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args)
		{
			calls.Add(new object[] { methodName, args });
			if (methodName == "startActivity") lastStarted = (AndroidJavaObject)args[0];
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return this is T self ? self : default;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		/// <summary>A static field reads as its name; an object field as an object of that name.</summary>
		public T GetStatic<T>(string fieldName) => (T)(typeof(T) == typeof(string) ? fieldName : (object)new AndroidJavaObject(fieldName));

		public T CallStatic<T>(string methodName, params object[] args)
		{
			var result = new AndroidJavaObject(className + "." + methodName);
			result.calls.Add(new object[] { methodName, args });
			return (T)(object)result;
		}
	}

	namespace UI
	{
		public class Text : Behaviour
		{
			public string text = "";
		}
	}

	namespace SceneManagement
	{
		public struct Scene
		{
			public string name;
		}

		public static class SceneManager
		{
			/// <summary>The new scene comes at the end of the frame.</summary>
			public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);
			public static Scene GetActiveScene() => new Scene { name = Host.scene };
		}
	}
}

namespace UnityEngine.SocialPlatforms { }
namespace DG.Tweening { }
namespace EasyRoads3Dv3 { }
