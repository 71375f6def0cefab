// The main scene (level 1), built in code as the Unity scene sets it up: each script's object named
// after it, its fields wired as the scene sets them, art as blank objects.
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class MainScene
{
	/// <summary>
	/// Makes a scene object: the parent only sets transform.parent, and SetActive runs last, so
	/// false hides the new object while true changes nothing, as new objects start active.
	/// </summary>
	static GameObject Obj(string name, Vector3 position = default, bool active = true, GameObject parent = null)
	{
		var go = new GameObject(name);
		go.transform.position = position;
		go.transform.parent = parent == null ? null : parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The object takes the component's name; the new() constraint is the one AddComponent needs.
	/// </summary>
	static T Obj<T>(string name, Vector3 position = default, bool active = true) where T : Component, new() => Obj(name, position, active).AddComponent<T>();

	static Text Label(string name, GameObject panel = null, string text = "")
	{
		var label = Obj(name, parent: panel).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Names count from 1: Many("VaultGold", 22, false) gives VaultGold1 to VaultGold22, all
	/// inactive.
	/// </summary>
	static GameObject[] Many(string name, int count, bool active = true) => Enumerable.Range(1, count).Select(i => Obj(name + i, active: active)).ToArray();

	/// <summary>
	/// A clip that carries only its name.
	/// </summary>
	static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>
	/// A prefab effect is kept out of the scene list and stays active, so copies made from it start
	/// active; a scene effect starts hidden.
	/// </summary>
	static GameObject Effect(string name, float hideIn = 3, bool prefab = false)
	{
		var effect = new GameObject(name, prefab);
		effect.SetActive(prefab);
		effect.AddComponent<HideInTime>().HideIn = hideIn;
		return effect;
	}

	static Slider Power(string name)
	{
		// Every power slider starts at 5.
		var slider = Obj<Slider>(name);
		slider.value = 5;
		return slider;
	}

	public static void Build()
	{
		// The persistent objects outlive a reload of this scene, so they are built once.
		if (GameObject.Find("IAPPersistentObject") == null)
		{
			// Only IAPPersistentObject is looked up, so the Chartboost object is made or skipped
			// together with it.
			Obj<IAPPersistentObject>("IAPPersistentObject");
			Obj<ChartboostPersistentObject>("ChartboostPersistentObject");
		}
		// Unlike the two above, this is built again on every load.
		Obj<AppLovingSettings>("AppLovingSettings");

		// The MainCamera tag is how FindGameObjectWithTag finds it.
		var cam = Obj("Main Camera", new Vector3(0, 10, -20));
		cam.tag = "MainCamera";
		cam.AddComponent<AudioSource>();
		var follow = cam.AddComponent<FollowTarget>();
		var drone = Obj<Spin>("Spin", new Vector3(80, 6, 10));
		drone.up = true;
		follow.drone = drone.transform;

		var director = Obj<Director>("Director");
		var thrower = Obj<Thrower>("Thrower");
		var gambler = Obj<Gambler>("Gambler");
		var ui = Obj<UI_Script>("UI_Script");

		director.mainCam = cam.transform;
		// Ten positions: CamPosition0 copies the camera's start (0,10,-20), and CamPosition i
		// otherwise sits at (10(i-1),4,-8), so CamPosition3 is at (20,4,-8), 8 back and 3 up from
		// Contestant3.
		director.camPositions = Enumerable.Range(0, 10).Select(i => Obj("CamPosition" + i, i == 0 ? cam.transform.position : new Vector3(10 * (i - 1), 4, -8)).transform).ToArray();
		// Eleven panels, LevelPanel0 to LevelPanel10, all active.
		director.levelPanels = Enumerable.Range(0, 11).Select(i => Obj("LevelPanel" + i)).ToArray();
		director.mainMusic = director.gameObject.AddComponent<AudioSource>();
		director.mainMusic.volume = 0;
		director.thrower = thrower;
		director.gambler = gambler;
		director.uIScript = ui;
		director.fTarget = follow;

		// Contestant i+1 stands at x = 10i, all nine hidden; the same array goes to both thrower
		// and gambler.
		var contestants = Enumerable.Range(0, 9).Select(i => Obj("Contestant" + (i + 1), new Vector3(10 * i, 1, 0), false)).ToArray();
		// A prefab, not in the scene, used as the thrower's body.
		var body = new GameObject("Body", prefab: true) { tag = "MainRB" };
		body.AddComponent<Rigidbody>();
		body.AddComponent<BoxCollider>().size = new Vector3(0.5f, 1, 0.5f);
		body.AddComponent<BoneBreaker>().hits = new[] { Clip("Hit1"), Clip("Hit2"), Clip("Hit3") };
		thrower.gameObject.tag = "Thrower";
		thrower.n_Player = contestants;
		thrower.rb_Player = body;
		// Of the thrower's panels, only the main menu starts shown.
		thrower.btns = Obj("ThrowButtonsPanel", active: false);
		thrower.mainMenuPanel = Obj("MainMenuPanel");
		thrower.painPanel = Obj("PainPanel", active: false);
		thrower.endPanel = Obj("EndPanel", active: false);
		thrower.disapearEffect = Effect("DisapearEffect");
		thrower.powerValue = Power("PowerSlider");
		thrower.upPowerValue = Power("UpPowerSlider");
		// Both labels hang under the hidden pain panel, so they are inactive in the hierarchy
		// until it shows.
		thrower.hitText = Label("HitText", thrower.painPanel);
		thrower.painText = Label("PainText", thrower.painPanel);
		thrower.fTarget = follow;
		// Nine copies of the same (0,3,-6) offset.
		thrower.followCamPositions = Enumerable.Repeat(new Vector3(0, 3, -6), 9).ToArray();
		thrower.director = director;
		thrower.gambler = gambler;
		thrower.hasAds = true;
		// Camera follower and thrower refer to each other.
		follow.thrower = thrower;

		gambler.uIScript = ui;
		gambler.director = director;
		gambler.thrower = thrower;
		gambler.fTarget = follow;
		gambler.betAmounts = new[] { 10, 20, 50, 100, 200, 500, 1000, 2000, 5000 };
		gambler.cpuClockPanel = Obj("CpuClockPanel", active: false);
		gambler.sumUpPanel = Obj("SumUpPanel", active: false);
		gambler.appearEffect = Effect("AppearEffect");
		gambler.nPlayers = contestants;
		gambler.youWonOrNotText = Label("YouWonOrNotText", gambler.sumUpPanel);
		gambler.youWonOrNotText2 = Label("YouWonOrNotText2", gambler.sumUpPanel);
		gambler.totalAmountText = Label("TotalAmountText", gambler.sumUpPanel);
		gambler.yourAmount = Label("YourAmountText", gambler.sumUpPanel);
		gambler.cpuAmount = Label("CpuAmountText", gambler.sumUpPanel);
		// With no panel this label hides on its own and carries its own HideInTime.
		gambler.goldRemoved = Label("GoldRemovedText");
		gambler.goldRemoved.gameObject.SetActive(false);
		gambler.goldRemoved.gameObject.AddComponent<HideInTime>();
		gambler.aSource = gambler.gameObject.AddComponent<AudioSource>();
		gambler.moneySound = Clip("Money");
		gambler.completedSound = Clip("Completed");

		ui.gameObject.tag = "CashScript";
		ui.menuItemText = Label("MenuItemText", thrower.mainMenuPanel, "STAGES");
		ui.goldCounterText = Label("GoldCounterText", thrower.mainMenuPanel);
		ui.goldLevelCounterText = Label("GoldLevelCounterText");
		ui.iosButton = Obj("IosButton", active: false);
		ui.iosButton2 = Obj("IosButton2", active: false);
		ui.androidButton = Obj("AndroidButton", active: false);
		// Children of the main menu panel, so hiding that panel hides them too.
		ui.stagesPanel = Obj("StagesPanel", parent: thrower.mainMenuPanel);
		ui.walletPanel = Obj("WalletPanel", active: false, parent: thrower.mainMenuPanel);
		ui.ratePanel = Obj("RatePanel", active: false);
		ui.notEnoughGoldPanel = Obj("NotEnoughGoldPanel", active: false);
		ui.vaultCam = Obj("VaultCam", new Vector3(0, 5, -300), false);
		ui.vaultGold = Many("VaultGold", 22, false);
		ui.director = director;

		// A 400 by 1 by 400 box centred at y -0.5, so its top face is at y 0.
		var ground = Obj<BoxCollider>("Ground", new Vector3(0, -0.5f, 0));
		ground.size = new Vector3(400, 1, 400);
		ground.gameObject.tag = "suelo";
		// A trigger spanning x -20 to 100, y 0 to 0.5 and z 2 to 38; its event calls
		// thrower.AddHit.
		var bumper = Obj<BoxCollider>("EventCollisionTrigger", new Vector3(40, 0.25f, 20));
		bumper.size = new Vector3(120, 0.5f, 36);
		bumper.isTrigger = true;
		var bumps = bumper.gameObject.AddComponent<EventCollisionTrigger>();
		bumps.myEvent = new UnityEvent();
		bumps.myEvent.AddListener(thrower.AddHit);

		Obj<Stages>("Stages");
		Obj<Storefront>("Storefront").storeMessage = Obj("StoreMessagePanel", active: false);

		// Both notes are prefabs with rigidbodies that hide 2 seconds after showing.
		Obj<CashSpawner>("CashSpawner", new Vector3(40, 15, 30)).cash = new[] { Note("Note1"), Note("Note2") };
		Obj<PooledScript>("PooledScript", new Vector3(40, 1, 30)).bloodObj = Effect("Blood", 1, true);
		Obj<SimpleMove>("SimpleMove", new Vector3(40, 20, 60));
		var fan = Obj<RotationHelper>("RotationHelper", new Vector3(60, 5, 40));
		fan.duration = 2;
		fan.rotation = 360;

		// Tagged Player, with a rigidbody and box collider, dropped from y 3 onto the ground.
		var ball = Obj<testJump>("testJump", new Vector3(-50, 3, 0));
		ball.gameObject.tag = "Player";
		ball.gameObject.AddComponent<Rigidbody>();
		ball.gameObject.AddComponent<BoxCollider>();
		Obj<pelotita>("pelotita");

		Walker<CameraInputDemo>(new Vector3(-80, 0, 0));
		Walker<PathInputDemo>(new Vector3(-80, 0, 20)).gameObject.AddComponent<Animator>();
	}

	static GameObject Note(string name)
	{
		var note = Effect(name, 2, true);
		note.AddComponent<Rigidbody>();
		return note;
	}

	/// <summary>
	/// The object is named after its script. From start (-80,0,0) the path runs to (-80,0,10), then
	/// (-90,0,10): 20 units at speed 2, so StartMove makes a 10-second tween.
	/// </summary>
	static T Walker<T>(Vector3 start) where T : MonoBehaviour, new()
	{
		var walker = Obj<T>(typeof(T).Name, start);
		var move = walker.gameObject.AddComponent<splineMove>();
		move.waypoints = new[] { start, start + new Vector3(0, 0, 10), start + new Vector3(-10, 0, 10) };
		move.speed = 2;
		return walker;
	}
}
