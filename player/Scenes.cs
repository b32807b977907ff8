// Stand-in for the Unity player's scene files: builds each scene as its scene file would, with only
// the objects that the scripts look up or reference. Art and sounds are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Scene builders for Engine.Load, which runs each one with Engine.building set, so Awake and
/// OnEnable for what they make wait until the whole scene exists; every object a builder makes
/// without a parent is a root that the next load destroys.
/// </summary>
static class Scenes
{
	/// <summary>
	/// Price per vehicle, indexed in ShopScene by the VehicleType's numeric value, so those values
	/// must stay within 0 to 6; a type whose value is 4 costs 150.
	/// </summary>
	static readonly int[] prices = { 0, 0, 50, 100, 150, 200, 300 };
	/// <summary>
	/// Names of GameManager tween fields that start at factor 1, so Show lists them as in view;
	/// every other tween field starts at 0.
	/// </summary>
	static readonly string[] hud = { "distanceGUI", "bestGUI", "coinsGUI", "gasBarGUI", "pauseButton" };

	public static void Register()
	{
		Engine.scenes["MainMenu"] = MenuScene;
		Engine.scenes["Game"] = GameScene;
		Engine.scenes["Shop"] = ShopScene;
		// The loader prefab is built outside any load. It is made inactive before its scripts are
		// added, so none of them wakes, and it is kept so that loads never destroy it.
		// Instantiate's remapping points a copy's eventReceiver and tweenScale at that copy
		// itself.
		GameObject prefab = Obj("Loader");
		prefab.SetActive(false);
		Object.DontDestroyOnLoad(prefab);
		var scale = prefab.AddComponent<TweenScale>();
		scale.duration = 0.5f;
		scale.eventReceiver = prefab;
		scale.callWhenFinished = "Load";
		var loader = prefab.AddComponent<Loader>();
		loader.tweenScale = scale;
		loader.tweenRotate = prefab.AddComponent<TweenRotation>();
		loader.tweenRotate.duration = 0.5f;
		Engine.resources["Prefabs/Loader"] = prefab;
	}

	static GameObject Obj(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	static void Button(string name, MonoBehaviour target, string functionName)
	{
		var button = Add<UIButtonInvoke>(name);
		button.target = target;
		button.functionName = functionName;
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	/// <summary>
	/// Every vehicle type but None, in Enum.GetValues order; the cars and the shop items follow
	/// this order.
	/// </summary>
	static VehicleType[] Vehicles()
	{
		return ((VehicleType[])Enum.GetValues(typeof(VehicleType))).Where(t => t != VehicleType.None).ToArray();
	}

	static void MenuScene()
	{
		var menu = Add<MainMenu>("MainMenu");
		menu.bgm = Clip("bgm");
		Add<Leaderboard>("Leaderboard").leaderboardID = "bestdistance";
		Add<GameCenterManager>("GameCenterManager");
		var chartboost = Add<ChartboostController>("ChartboostController");
		chartboost.Android_AppID = "app";
		chartboost.Android_AppSignature = "signature";
		// Each button's name is also the name of the menu method it invokes.
		foreach (string name in new[] { "Play", "Shop", "LeaderBoards", "RateApp", "MoreGames" })
			Button(name, menu, name);
	}

	static void GameScene()
	{
		GameObject cam = Obj("FollowCam");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = 12f;
		var follow = cam.AddComponent<SmoothFollow>();
		follow.offsetX = 10f;
		follow.offsetY = 5f;
		var zoom = cam.AddComponent<CameraZoom>();
		zoom.targetFieldOfView = 8f;

		var distance = Add<UILabel>("distance");
		var best = Add<UILabel>("best");
		var gasBar = Add<UISlider>("gasBar");
		// For each vehicle, a root named after its type holds an inactive car, which the player
		// reaches as type/car. The body child carries the Player tag one unit above the car and
		// moves with it.
		var cars = Vehicles().Select(type => {
			GameObject car = Obj("car", Obj(type.ToString()).transform);
			car.SetActive(false);
			var controller = car.AddComponent<CarController2D>();
			controller.vehicleType = type;
			controller.MaxSpeed = 20f;
			controller.Acceleration = 8f;
			var gas = car.AddComponent<GasControl>();
			gas.maxGasAmount = 200f;
			gas.gasBar = gasBar;
			var distanceControl = car.AddComponent<DistanceControl>();
			distanceControl.distanceGUI = distance;
			distanceControl.best_distanceGUI = best;
			var body = Add<Collider2D>("body", car.transform);
			body.tag = "Player";
			body.transform.localPosition = new Vector3(0f, 1f, 0f);
			return controller;
		}).ToArray();
		follow.vehicles = cars;
		Add<VehicleSetup>("VehicleSetup").vehicles = cars;
		var controls = Add<ControlsSetup>("ControlsSetup");
		controls.cars = cars;
		// Accelerate and Brake match CarController2D's methods, which take the pressed state that
		// UIButtonMessage sends.
		controls.button1 = Add<UIButtonMessage>("Gas");
		controls.button1.functionName = "Accelerate";
		controls.button2 = Add<UIButtonMessage>("Brake");
		controls.button2.functionName = "Brake";
		Add<CoinsManager>("CoinsManager").coinsLabel = Add<UILabel>("coins");

		var manager = Add<GameManager>("GameManager");
		manager.resultsDistance = Add<UILabel>("resultsDistance");
		manager.cam = zoom;
		// Makes one root tween for each GameManager tween field, named after the field: a
		// TweenScale for TweenScale fields, otherwise a TweenPosition. Each is disabled so it
		// stays still until it is played.
		foreach (var field in typeof(GameManager).GetFields().Where(f => typeof(UITweener).IsAssignableFrom(f.FieldType)))
		{
			var tween = field.FieldType == typeof(TweenScale) ? (UITweener)Add<TweenScale>(field.Name) : Add<TweenPosition>(field.Name);
			tween.enabled = false;
			tween.duration = 0.15f;
			tween.tweenFactor = hud.Contains(field.Name) ? 1f : 0f;
			field.SetValue(manager, tween);
		}
		foreach (string name in new[] { "Pause", "Restart", "MainMenu", "Shop", "LeaderBoards" })
			Button(name, manager, name);
		Button("Resume", manager, "Pause");
		Button("MoreGames", manager, "ShowMoreGames");

		// CarController2D ends the run on contact with a collider of this name, as after "touch
		// type/car New Terrain2D".
		Add<Collider2D>("New Terrain2D");
		GameObject coin = Obj("coin");
		// The coin is kept inactive as a template held by the spawner. The pickup's boxCollider is
		// the coin's own collider, so a copy made by Instantiate points at the copy's collider.
		coin.SetActive(false);
		var pickup = coin.AddComponent<CoinPickup>();
		pickup.sound = Clip("coin");
		pickup.boxCollider = coin.AddComponent<Collider2D>();
		coin.AddComponent<Rigidbody2D>().gravityScale = 0f;
		var spawner = Add<CoinInstantiator>("CoinInstantiator");
		spawner.coin = coin;
		spawner.target = cam.transform;
		spawner.transform.position = new Vector2(0f, 70f);
		var can = Add<GasPickup>("GasPickup");
		can.amountToAdd = 100f;
		can.sound = Clip("gas");
		can.transform.position = new Vector2(110f, 40f);
		can.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0f;
		can.gameObject.AddComponent<Collider2D>();

		var background = Add<Parallax>("background");
		background.gameObject.AddComponent<Renderer>();
		background.lookAtTarget = cam.transform;
		background.multiplier = 0.002f;
		var hills = Add<Parallax2>("hills");
		hills.referenceTarget = cam.transform;
		hills.multiplier = 0.8f;
		Add<Renderer>("front").gameObject.AddComponent<LayerSort>().layerOrder = 2;
	}

	/// <summary>
	/// Each item is a root named after its type, with price/Label and button/buy children, so the
	/// player reaches its buy button as type/button/buy; that button targets the item with the
	/// function name Purchase.
	/// </summary>
	static void ShopScene()
	{
		var shop = Add<Shop>("Shop");
		shop.coinsGUI = Add<UILabel>("coins");
		shop.shopItem = Vehicles().Select(type => {
			var item = Add<ShopItem>(type.ToString());
			item.shop = shop;
			item.vehicleType = type;
			item.price = prices[(int)type];
			Add<UILabel>("Label", Obj("price", item.transform).transform);
			var buy = Add<UIButtonInvoke>("buy", Obj("button", item.transform).transform);
			buy.target = item;
			buy.functionName = "Purchase";
			Add<UILabel>("Label", buy.transform).text = "Buy";
			return item;
		}).ToArray();
		Button("Back", shop, "Back");
	}
}
