/*
 * Keeps one persistent leaderboard object across scenes, destroying later copies, and signs the
 * local user in at startup. Showing the weekly board retries sign-in first when needed; score
 * reports are skipped until sign-in has succeeded.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class Leaderboard : MonoBehaviour {
	public static Leaderboard instance;
	
	public string leaderboardID = string.Empty;
	
	bool isLoggedIn = false;
	
	void Awake()
	{
		if (instance)
		{
			Destroy(this.gameObject);
		}
		
		else
		{
			DontDestroyOnLoad(this.gameObject);
			instance = this;
			
			Login();
		}
	}
	
	void Login()
	{
		Social.localUser.Authenticate((bool success) => {
			if (success)
			{
				isLoggedIn = true;
			}
		});
	}
	
	void LoginAndShowLeaderboard()
	{
		Social.localUser.Authenticate((bool success) => {
			if (success)
			{
				isLoggedIn = true;
				GameCenterPlatform.ShowLeaderboardUI(leaderboardID, TimeScope.Week);
			}
		});
	}
	
	public void ShowLeaderboard()
	{
		if (isLoggedIn)
		{
			GameCenterPlatform.ShowLeaderboardUI(leaderboardID, TimeScope.Week);
		}
		else
		{
			LoginAndShowLeaderboard();
		}
	}
	
	public void ReportScore(long score)
	{
		if (isLoggedIn)
		{
			// A null callback means the outcome of the report is not checked.
			Social.ReportScore(score, leaderboardID, null);
		}
	}
}
