/*
 * Tests the game's command-driven player by giving each test its own save file through the
 * PLAYERPREFS environment variable and capturing everything written to the console. A test writes
 * a save, calls Program.Start, then sends commands such as tap, hold, release, touch, wait and
 * show, and checks the printed text, scene objects, components and stored prefs. Console output,
 * the environment variable, Engine.objects and PlayerPrefs are process-wide state, so the assembly
 * attribute below makes the tests run one at a time. Drive is the shared path into a run: standard
 * save, enter the game scene, hold gas.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the player on its own save file and types its commands.
public class GameTests
{
	/// <summary>
	/// Standard save with 60 coins where vehicle 1 is both owned and equipped. The shop test traces
	/// the Motorcycle's price from it: 60 coins minus the 10 left after buying gives 50.
	/// </summary>
	const string Save = "isFirstRun=1\ncoins=60\nhighscore=0\nVehicleEquipped=1\nvehiclesPurchased=1\n";
	/// <summary>
	/// GetTempFileName creates a new empty file, and xUnit builds a new instance for every test, so
	/// no test reads another test's save.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// Must be set before Program.Start so the game reads and writes this test's file.
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		Console.SetOut(output);
	}

	void Start(string save = "")
	{
		// The default empty save makes the game treat this as a first run, which writes the
		// starting save with 0 coins.
		File.WriteAllText(prefs, save);
		Program.Start();
	}

	// What the commands printed.
	string Play(params string[] commands)
	{
		// Records where the output currently ends, so the result leaves out earlier text such as
		// start-up messages and holds only what these commands printed.
		int start = output.ToString().Length;
		foreach (string command in commands)
			Program.Command(command);
		return output.ToString().Substring(start);
	}

	/// <summary>
	/// The first "wait 2" lets the switch to the game scene finish before gas is held; the loader
	/// test shows the level changes within one second.
	/// </summary>
	string Drive(float seconds)
	{
		Start(Save);
		return Play("tap Play", "wait 2", "hold Gas", "wait " + seconds);
	}

	/// <summary>
	/// Expects the object to exist; if Find returns null, the GetComponent call throws and the test
	/// fails.
	/// </summary>
	static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	static UILabel BuyLabel(string item)
	{
		// Walks from the shop item to the label of its buy button, whose text and colour show the
		// item's state.
		return GameObject.Find(item).transform.FindChild("button/buy/Label").GetComponent<UILabel>();
	}

	[Fact]
	public void FirstRunWritesTheStartingSaveStartsMusicAndAdsAndASecondStartKeepsIt()
	{
		Start();
		Assert.Equal(new[] { "isFirstRun=1", "coins=0", "highscore=0", "VehicleEquipped=1", "vehiclesPurchased=1" }, File.ReadAllLines(prefs));
		Assert.Contains("AdMob: banner shown", output.ToString());
		Assert.Contains("Chartboost: interstitial gameover shown", output.ToString());
		string shown = Play("show");
		Assert.Contains("scene MainMenu", shown);
		Assert.Contains("music bgm at volume 1.00", shown);
		PlayerPrefs.SetInt("coins", 60);
		// A second start on an existing save keeps the value set after the first start instead of
		// rewriting the starting save.
		Program.Start();
		Assert.Equal(60, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void UnknownCommandsObjectsAndCollidersPrintOneLineAndThePlayerGoesOn()
	{
		Start();
		// Each bad command prints its own error line, and the final "show" proves the player still
		// accepts commands afterwards.
		string printed = Play("fly", "tap Nothing", "touch Play Nothing", "show");
		Assert.Contains("unknown command: fly", printed);
		Assert.Contains("no active object Nothing", printed);
		Assert.Contains("no active collider Nothing", printed);
		Assert.Contains("scene MainMenu", printed);
	}

	[Fact]
	public void RateAppOpensTheStoreAndMoreGamesShowsMoreApps()
	{
		Start();
		Assert.Contains("Opening https://play.google.com/store/apps/details?id=", Play("tap RateApp"));
		Assert.Contains("Chartboost: more apps shown", Play("tap MoreGames"));
	}

	[Fact]
	public void ASceneChangeGoesThroughOneLoaderThatThenGoesAndKeepsTheSingletons()
	{
		Start();
		// At 0.3 s the old scene is still loaded. By 0.8 s the game is in Shop, and by 2.3 s the
		// loader has gone.
		Play("tap Play", "tap Shop", "wait 0.3");
		Assert.Single(Engine.objects, g => g.name == "Loader" && g.activeInHierarchy);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Play("wait 0.5");
		Assert.Equal("Shop", Application.loadedLevelName);
		Assert.True(Leaderboard.instance);
		Play("wait 1.5");
		Assert.Null(GameObject.Find("Loader"));
		Play("tap Back", "wait 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Returning to MainMenu must not create a second Leaderboard object.
		Assert.Single(Engine.objects, g => g.name == "Leaderboard");
	}

	[Fact]
	public void BuyingPaysOwnsAndEquipsAndTheNextRunDrivesIt()
	{
		Start(Save);
		Play("tap Shop", "wait 2", "tap Motorcycle/button/buy");
		Assert.Equal("10", Get<UILabel>("coins").text);
		Assert.Equal(10, PlayerPrefs.GetInt("coins"));
		Assert.Equal("1-2", PlayerPrefs.GetString("vehiclesPurchased"));
		Assert.Equal("[ Equipped ]", BuyLabel("Motorcycle").text);
		Assert.Equal("Equip", BuyLabel("SportsCar").text);
		Assert.False(GameObject.Find("Motorcycle").transform.FindChild("price").gameObject.activeSelf);
		Play("tap Back", "wait 2", "tap Play", "wait 2");
		Assert.True(GameObject.Find("Motorcycle").transform.GetChild(0).gameObject.activeInHierarchy);
		Assert.False(GameObject.Find("SportsCar").transform.GetChild(0).gameObject.activeInHierarchy);
	}

	[Fact]
	public void TooFewCoinsChangesNothingAndAnOwnedVehicleCanBeEquipped()
	{
		// The player owns vehicles 1 and 2, but 60 coins are not enough for the MonsterTruck.
		Start(Save.Replace("vehiclesPurchased=1", "vehiclesPurchased=1-2"));
		Assert.Contains("Not Enough Coins", Play("tap Shop", "wait 2", "tap MonsterTruck/button/buy"));
		Assert.Equal(60, PlayerPrefs.GetInt("coins"));
		Assert.Equal("1-2", PlayerPrefs.GetString("vehiclesPurchased"));
		Assert.Equal("Buy", BuyLabel("MonsterTruck").text);
		Play("tap Motorcycle/button/buy");
		Assert.Equal(2, PlayerPrefs.GetInt("VehicleEquipped"));
		Assert.Equal(60, PlayerPrefs.GetInt("coins"));
		// Orange marks the equipped vehicle, and purple marks one that is owned but not equipped.
		Assert.Equal(new Color(1f, 0.65f, 0.11f), BuyLabel("Motorcycle").color);
		Assert.Equal(new Color(0.58f, 0.33f, 0.89f), BuyLabel("SportsCar").color);
	}

	[Fact]
	public void GasDrivesTheCarTheCameraFollowsTheDistanceCountsAndTheTankDrains()
	{
		Drive(3);
		Transform car = GameObject.Find("car").transform;
		Assert.True(GameManager.hasStarted);
		Assert.Matches(new Regex("^[1-9][0-9]*m$"), Get<UILabel>("distance").text);
		// The distance is the car's travel from its start position, within 1 unit.
		Assert.Equal(car.position.x - DistanceControl.startPos.x, DistanceControl.totalDistance, 1f);
		Assert.InRange(Get<UISlider>("gasBar").value, 0.6f, 0.9f);
		// The camera follows about 10 units ahead of the car, within 2.
		Assert.Equal(car.position.x + 10f, Camera.main.transform.position.x, 2f);
		float x = car.position.x;
		Play("release Gas", "wait 1");
		float coasted = car.position.x - x;
		Play("wait 1");
		// After gas is released, the car must move forward less in the second second than half of
		// what it covered in the first, so it is slowing down.
		Assert.InRange(car.position.x - x - coasted, 0f, coasted / 2f);
	}

	[Fact]
	public void AnEmptyTankEndsTheRunWithItsPanelAndANewBestIsStoredShownAndReported()
	{
		// Twelve seconds of gas empties the tank; the drive test shows only 10 to 40 percent used
		// after 3 seconds.
		string printed = Drive(12);
		Assert.Equal(GameOverType.OutOfGas, GameManager.gameOverType);
		Assert.Equal("distance: " + DistanceControl.totalDistance + "m", Get<UILabel>("resultsDistance").text);
		Assert.Equal(DistanceControl.totalDistance, PlayerPrefs.GetInt("highscore"));
		Assert.Contains("Chartboost: interstitial gameover shown", printed);
		Assert.Contains("AdMob: banner shown", printed);
		string shown = Play("show", "tap LeaderBoards");
		Assert.Contains("in view results_gameover_outOfGas", shown);
		Assert.Contains("in view newBest", shown);
		Assert.DoesNotContain("in view results_gameover_crash", shown);
		Assert.Contains("Leaderboard bestdistance: " + DistanceControl.totalDistance, shown);
	}

	[Fact]
	public void ACrashEndsTheRunTheCameraZoomsInAndBackAndALowerDistanceKeepsTheBest()
	{
		Drive(1);
		Play("touch car New Terrain2D", "wait 0.05");
		Assert.Equal(GameOverType.Crash, GameManager.gameOverType);
		// 0.05 s after the crash the camera is partway through its zoom, between size 8 and 11,
		// and it is back at 12 one second later.
		Assert.InRange(Camera.main.orthographicSize, 8f, 11f);
		Assert.Contains("in view results_gameover_crash", Play("wait 1", "show"));
		Assert.Equal(12f, Camera.main.orthographicSize);
		// The second run lasts about a second, so it cannot reach 1000, and the stored best must
		// stay the same.
		PlayerPrefs.SetInt("highscore", 1000);
		Play("tap Restart", "wait 2", "hold Gas", "wait 1", "touch car New Terrain2D", "wait 0.2");
		Assert.Equal(1000, PlayerPrefs.GetInt("highscore"));
		Assert.DoesNotContain("in view newBest", Play("show"));
	}

	[Fact]
	public void PauseStopsTimeResumeRestartsItAndRestartAndMainMenuLeave()
	{
		Drive(1);
		Transform car = GameObject.Find("car").transform;
		Play("tap Pause", "wait 0.5");
		float x = car.position.x;
		Assert.Contains("in view pauseMenu", Play("wait 1", "show"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(x, car.position.x);
		Play("tap Resume", "wait 0.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(car.position.x > x);
		GameManager before = Get<GameManager>("GameManager");
		Play("tap Pause", "wait 0.5", "tap Restart", "wait 2");
		// Restart reloads the scene, so the GameManager found afterwards is a different instance.
		Assert.NotEqual(before, Get<GameManager>("GameManager"));
		Play("tap Pause", "wait 0.5", "tap MainMenu", "wait 2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CoinsFallAsTheCameraNearsLandAndAddToTheLabelAndTheSave()
	{
		Start(Save);
		Play("tap Play", "wait 2");
		GameObject[] coins = Engine.objects.Where(g => g.name == "coin(Clone)").ToArray();
		// Spawned coins float with zero gravity until the camera gets near them, and then they
		// fall with gravity 2.
		Assert.InRange(coins.Length, 4, 10);
		Assert.Equal(0f, coins[0].GetComponent<Rigidbody2D>().gravityScale);
		Play("hold Gas", "wait 3");
		Assert.Equal(2f, coins[0].GetComponent<Rigidbody2D>().gravityScale);
		Play("touch coin(Clone) New Terrain2D", "wait 1");
		Assert.True(coins[0].GetComponent<CoinPickup>().hasLanded);
		Assert.Equal(0f, coins[0].GetComponent<Rigidbody2D>().gravityScale);
		int count = Engine.objects.Count(g => g.name == "coin(Clone)");
		Play("touch coin(Clone) body");
		// The label and the save rise by the number of coin clones present when the body touched
		// them, and afterwards every coin from the first list is destroyed, so each one compares
		// as false.
		Assert.Equal((60 + count).ToString(), Get<UILabel>("coins").text);
		Assert.Equal(60 + count, PlayerPrefs.GetInt("coins"));
		Assert.All(coins, coin => Assert.False(coin));
	}

	[Fact]
	public void AGasCanRefuelsAndMovesAheadToFallAgain()
	{
		Drive(8);
		GasControl gas = Get<GasControl>("car");
		Transform can = GameObject.Find("GasPickup").transform;
		float before = gas.currentGasAmount, x = can.position.x;
		Play("touch GasPickup body");
		// A pickup adds almost a full 100 units of gas.
		Assert.InRange(gas.currentGasAmount, before + 98f, before + 100f);
		// The used can moves 155 to 185 units ahead and up to height 40, then hangs there without
		// gravity until about 6 seconds pass and it falls with gravity 700.
		Assert.InRange(can.position.x - x, 155f, 185f);
		Assert.Equal(40f, can.position.y);
		Assert.Equal(0f, can.GetComponent<Rigidbody2D>().gravityScale);
		Play("wait 6");
		Assert.Equal(700f, can.GetComponent<Rigidbody2D>().gravityScale);
		Play("touch GasPickup New Terrain2D");
		Assert.Equal(0f, can.GetComponent<Rigidbody2D>().gravityScale);
	}

	[Fact]
	public void TheLeaderboardSignsInAtStartAndShowsItsBoard()
	{
		Start();
		Assert.True(Social.localUser.authenticated);
		Assert.Contains("Authenticated, checking achievements", output.ToString());
		Assert.Contains("Leaderboard bestdistance: ", Play("tap LeaderBoards"));
	}

	[Fact]
	public void EffectsTakeFiveSourcesAndMutingFadesThemAndTheMusicWhileUnmutingBringsThemBack()
	{
		Start();
		AudioSource[] sources = GameObject.Find("Sounds").GetComponents<AudioSource>();
		AudioSource music = sources.Single(s => s.isPlaying);
		// Five effects plus the music give six playing sources, so effects have five sources to
		// share.
		for (int i = 0; i < 5; i++)
			Sounds.Play(new AudioClip());
		Assert.Equal(6, sources.Count(s => s.isPlaying));
		Sounds.ToggleSFX();
		Sounds.ToggleBGM();
		// The fade still finishes with time stopped, so it does not depend on scaled time.
		Time.timeScale = 0f;
		Play("wait 0.6");
		Assert.Equal(new[] { music }, sources.Where(s => s.isPlaying));
		Assert.Equal(0f, music.volume);
		// With effects muted, a new effect does not start any source.
		Sounds.Play(new AudioClip());
		Assert.Equal(new[] { music }, sources.Where(s => s.isPlaying));
		Sounds.ToggleBGM();
		Assert.Equal(1f, music.volume);
		Sounds.ToggleSFX();
		Assert.All(sources, s => Assert.Equal(1f, s.volume));
	}

	[Fact]
	public void BackgroundLayersScrollWithTheCameraAndTheFrontLayerSortsOnFront()
	{
		Drive(3);
		float x = Camera.main.transform.position.x;
		// The background texture scrolls at 0.002 times the camera's x and the hills move at 0.8
		// times it, which makes the layers scroll at different speeds.
		Assert.Equal(x * 0.002f, Get<Renderer>("background").material.mainTextureOffset.x, 0.01f);
		Assert.Equal(x * 0.8f, GameObject.Find("hills").transform.position.x, 1f);
		Assert.Equal("front", Get<Renderer>("front").sortingLayerName);
		Assert.Equal(2, Get<Renderer>("front").sortingOrder);
	}
}
