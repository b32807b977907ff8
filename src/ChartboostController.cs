using UnityEngine;

public class ChartboostController : MonoBehaviour {
	

	public static ChartboostController instance;
	
	
	public string iOS_AppID;
	public string iOS_AppSignature;
	public string Android_AppID;
	public string Android_AppSignature;
	

	void Awake(){
		if(instance){
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		instance = this;
		InitChartBoost();
	}
	



	void OnEnable () {
	}
	
	void OnDisable(){
	}
	
	void InitChartBoost(){
		#if UNITY_ANDROID
			ChartboostAndroid.init(Android_AppID, Android_AppSignature, true);
			ChartboostController.CacheAds("gameover");
			ChartboostController.CacheMoreApps(string.Empty);
		#endif	
		
		
	}
	
	public static void ShowMoreGames(){

		#if UNITY_IPHONE && !UNITY_EDITOR
			ChartboostIOS.showMoreApps("None");
		#endif
		
		#if UNITY_ANDROID
			ChartboostAndroid.showMoreApps("None");
		#endif
	}
	
	public static void CacheMoreApps(string e)
	{

		#if UNITY_IPHONE && !UNITY_EDITOR
			ChartboostIOS.cacheMoreApps("None");
		#endif
		
		#if UNITY_ANDROID
			ChartboostAndroid.cacheMoreApps("None");
		#endif
	}
	
	
	public static void ShowAds(string location){

		#if UNITY_IPHONE && !UNITY_EDITOR	
			ChartboostIOS.showInterstitial(location);
		#endif
		
		#if UNITY_ANDROID
			ChartboostAndroid.showInterstitial(location);
		#endif
	}
	
	public static void CacheAds(string location){

		
		#if UNITY_IPHONE && !UNITY_EDITOR
			ChartboostIOS.cacheInterstitial(location);
		#endif
		
		#if UNITY_ANDROID
			ChartboostAndroid.cacheInterstitial(location);
		#endif
	}
	
	
}
