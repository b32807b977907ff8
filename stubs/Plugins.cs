// Stand-ins for the outside plug-ins: iTween (here only its audio fade), CryptoPlayerPrefs (saves,
// kept through PlayerPrefs), and the ad services AdMob and Chartboost, which only print what they
// would show or cache.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	float from, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	// Fades the audiosource to the volume over the time (in real time with ignoretimescale), then
	// sends oncomplete with oncompleteparams to the target.
	public static void AudioTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.from = ((AudioSource)args["audiosource"]).volume;
	}

	void Update()
	{
		elapsed += true.Equals(args["ignoretimescale"]) ? Time.unscaledDeltaTime : Time.deltaTime;
		float time = Convert.ToSingle(args["time"]);
		((AudioSource)args["audiosource"]).volume = Mathf.Lerp(from, Convert.ToSingle(args["volume"]), elapsed / time);
		if (elapsed >= time)
		{
			Destroy(this);
			if (args["oncomplete"] is string method)
				SendMessage(method, args["oncompleteparams"]);
		}
	}
}

public static class CryptoPlayerPrefs
{
	public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	public static string GetString(string key) { return PlayerPrefs.GetString(key); }
	public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
}

public static class AdMobUnityPlugin
{
	public static void ShowAds() { Console.WriteLine("AdMob: banner shown"); }
	public static void HideAds() { Console.WriteLine("AdMob: banner hidden"); }
}

public static class ChartboostAndroid
{
	public static void init(string appId, string appSignature, bool requestInFirstSession) { Console.WriteLine("Chartboost: started " + appId); }
	public static void cacheInterstitial(string location) { Console.WriteLine("Chartboost: interstitial " + location + " cached"); }
	public static void showInterstitial(string location) { Console.WriteLine("Chartboost: interstitial " + location + " shown"); }
	public static void cacheMoreApps(string location) { Console.WriteLine("Chartboost: more apps cached"); }
	public static void showMoreApps(string location) { Console.WriteLine("Chartboost: more apps shown"); }
}
