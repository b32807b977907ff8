/*
 * A single persistent instance signs the local user in to the platform's social service on Awake;
 * a second copy destroys itself. ReportScore and ShowLeaderBoards do nothing unless that sign-in
 * has succeeded.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenterManager : MonoBehaviour {
	public static GameCenterManager instance;
    private static Action<bool> _actionAuthenticating = null;

	void Awake(){
		if(instance){
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		instance = this;
		InitLeaderBoards();
	}

    private void InitLeaderBoards()
	{
        // Authentication finishes later; ProcessAuthentication only logs the result.
        Social.localUser.Authenticate(ProcessAuthentication);
	}

	public static void ReportScore(float val){
        if (Social.localUser.authenticated){
            // The score is cast to long, dropping any fraction, so 123.9 becomes 123; the callback
            // only logs the outcome.
            Social.ReportScore((long)val, "com.alvizo.offroadmadness.bestdistance", (bool success) =>
            {
                Debug.Log(success ? "Reported score successfully" : "Failed to report score");
            });

        }
	}


    private void ProcessAuthentication(bool success)
    {
        if (success)
        {
            Debug.Log("Authenticated, checking achievements");
        }
        else
        {
            Debug.Log("Failed to authenticate");
        }
    }

    /// <summary>
    /// Shows the leaderboards.
    /// </summary>
    public static void ShowLeaderBoards()
	{
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
	}
}
