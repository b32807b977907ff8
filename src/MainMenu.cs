using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {

	public AudioClip bgm = null;

	void Awake() {
		Application.targetFrameRate = 60;
	}

	// Use this for initialization
	void Start () {
		ChartboostController.CacheAds ("gameover");
		Prefs.SetStartPrefs();
		Sounds.BGM(bgm);
		StartCoroutine (ShowAd ());
	}

	IEnumerator ShowAd(){
		yield return new WaitForSeconds (0.1f);
		AdMobUnityPlugin.ShowAds ();
		ChartboostController.ShowAds ("gameover");
	}
	
	// BUTTONS FUNCTIONS
	void Play(){
		Loader.LoadLevel("Game");
	}
	
	
	void Shop(){
		Prefs.lastScene = "MainMenu";
		Loader.LoadLevel("Shop");
	}
	
	void LeaderBoards(){
		Leaderboard.instance.ShowLeaderboard();
	}
	
	void RateApp() {
		#if UNITY_ANDROID
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.carclimbracing");
		#endif
	}

	void MoreGames() {
		ChartboostController.ShowMoreGames();
	}
	
	
}
