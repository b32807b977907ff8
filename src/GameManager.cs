/*
 * Runs one game session's UI. Start clears the shared static flags. Update waits for isGameOver,
 * which other code sets (GasControl does on an empty tank), and runs the results sequence once.
 * The remaining methods handle pause, restart, menu, shop and leaderboard. Panels are NGUI tweens:
 * Play(true) slides an element in and Play(false) sends it back.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
	
	/// <summary>
	/// Static, so it outlives scene loads; Start resets it because Restart reloads this same scene.
	/// </summary>
	public static bool	isGameOver = false;
	public static bool 	hasStarted;
	public static GameOverType gameOverType;
	
	public bool isPaused;
	
	public TweenPosition results_gameover_crash;
	public TweenPosition results_gameover_outOfGas;
	public TweenPosition results_score;
	public TweenPosition results_shop;
	
	public TweenPosition leaderboards;
	public TweenPosition distanceGUI;
	public TweenPosition bestGUI;
	public TweenPosition coinsGUI;
	public TweenPosition gasBarGUI;
	public TweenPosition pauseButton;
	public TweenPosition pauseMenu;
	public TweenScale newBest;
	
	public TweenPosition buttonsRight;
	public TweenPosition buttonsLeft;
	
	public UILabel resultsDistance;
	
	public CameraZoom cam;
	
	/// <summary>
	/// Latch that limits the results sequence in Update to one run per game over.
	/// </summary>
	private bool hasShownResults;
	
	void Awake()
	{
	}
	
	void Start()
	{
		isGameOver = false;
		hasStarted = false;
		hasShownResults = false;
		ChartboostController.CacheAds("gameover");
	}
	
	void Update()
	{
		if (isGameOver && !hasShownResults)
		{
			hasShownResults = true;
			cam.Shake();
			
			buttonsRight.Play(true);
			buttonsLeft.Play(true);
			
			results_score.Play(true);
			leaderboards.Play(true);
			results_shop.Play(true);
			
			coinsGUI.Play(false);
			distanceGUI.Play(false);
			gasBarGUI.Play(false);
			pauseButton.Play(false);
			bestGUI.Play(false);
			
			// Only one of the two headers plays; any other game over type shows neither.
			if (gameOverType == GameOverType.Crash)
				results_gameover_crash.Play(true);
			
			if (gameOverType == GameOverType.OutOfGas)
				results_gameover_outOfGas.Play(true);
			
			resultsDistance.text = "distance: " + DistanceControl.totalDistance.ToString() + "m";
			
			ChartboostController.ShowAds("gameover");
			
			AdMobUnityPlugin.ShowAds();
			
			// Uses >=, so matching the stored best also plays the banner and reports the score
			// again. Leaderboard drops the report while not logged in.
			if (DistanceControl.totalDistance >= Prefs.GetHighScore())
			{
				newBest.Play(true);
				Prefs.SetHighScore(DistanceControl.totalDistance);
				Leaderboard.instance.ReportScore(DistanceControl.totalDistance);
			}
		}
	}
	
	IEnumerator Restart()
	{
		// Restores normal time first: WaitForSeconds counts scaled time, so with timeScale 0 from
		// Pause the wait below would never end.
		Time.timeScale = 1f;
		
		pauseMenu.Play(false);
		
		yield return new WaitForSeconds(0.3f);
		
		Loader.LoadLevel("Game");
	}
	
	IEnumerator MainMenu()
	{
		Time.timeScale = 1f;
		
		pauseMenu.Play(false);
		
		yield return new WaitForSeconds(0.3f);
		
		Loader.LoadLevel("MainMenu");
	}
	
	IEnumerator Pause()
	{
		if (!isPaused)
		{		
			buttonsRight.Play(true);
			buttonsLeft.Play(true);
			
			pauseMenu.Play(true);
			
			distanceGUI.Play(false);
			bestGUI.Play(false);
			gasBarGUI.Play(false);
			coinsGUI.Play(false);
			pauseButton.Play(false);
			
			// The wait runs while time still flows, so the menu tweens play before timeScale 0
			// freezes the game; isPaused only becomes true after it.
			yield return new WaitForSeconds(0.2f);
			
			Time.timeScale = 0;
			isPaused = true;
		}
		
		else
		{
			Resume();
		}
	}
	
	void Resume()
	{
		Time.timeScale = 1;
		isPaused = false;
		
		buttonsRight.Play(false);
		buttonsLeft.Play(false);
		
		pauseMenu.Play(false);
		
		distanceGUI.Play(true);
		bestGUI.Play(true);
		coinsGUI.Play(true);
		gasBarGUI.Play(true);
		pauseButton.Play(true);
	}
	
	void Shop()
	{
		Prefs.lastScene = "Game";
		Loader.LoadLevel("Shop");
	}
	
	void ShowMoreGames()
	{
		ChartboostController.ShowMoreGames();
	}
	
	void LeaderBoards()
	{
		Leaderboard.instance.ShowLeaderboard();
	}
}
