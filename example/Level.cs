/*
 * Builds the level's scene in code. Program registers Build as level 0's loader. Engine.Load
 * clears the scene and calls Build, and each object made here joins the engine's scene as it is
 * constructed. Build lays out static boxes, a controller object whose ControlScript is wired to
 * the rings, spawn points, camera, HUD and vehicle prefabs, and a loop-ring box. The buggies are
 * pulled out of the frame loop at once and serve only as templates to copy.
 */
using UnityEngine;
using UnityEngine.UI;

// The level's scene as the engine would load it: the ground, the start platform, the rings, the
// loop ring, the game controller with its inspector fields, the HUD and the buggy prefabs.
public static class Level
{
	/// <summary>
	/// Reassigned by every Build, so after a level reload it refers to the new scene's
	/// ControlScript; Program invokes typed commands and reads the HUD through it.
	/// </summary>
	public static ControlScript Control;

	public static void Build()
	{
		// The ground's top is at y=0 over z -100..300, and the platform's top is at y=2 over z
		// -10..20; neither has a Rigidbody, so the physics step never moves them.
		Box("Ground", new Vector3(0, -5, 100), new Vector3(200, 10, 400));
		Box("Platform", new Vector3(0, 1, 5), new Vector3(10, 2, 30));
		GameObject game = Make("GameController");
		Control = game.AddComponent<ControlScript>();
		GameController controller = game.AddComponent<GameController>();
		controller.GameSounds = game.AddComponent<GameSounds>();
		controller.GameSounds.ButtonAudioSource = game.AddComponent<AudioSource>();
		controller.LevelDetails = game.AddComponent<LevelDetails>();
		// Each ring's ResetPoint child sits at local zero, so a ring's reset point is the ring's
		// own position; index 2 is the last one and gets the FinalRing tag below.
		controller.LevelDetails.RingsArr = new GameObject[] { Ring(new Vector3(0, 2.5f, 0)), Ring(new Vector3(0, 0.5f, 100)), Ring(new Vector3(0, 0.5f, 200)) };
		controller.LevelDetails.RingsArr[2].tag = "FinalRing";
		// Spawn0 at y=2.5 puts a buggy's 1-unit-tall box with its bottom at 2.0, resting on the
		// platform top; Spawn1 at y=0.5 rests it on the ground top at y=0.
		Control.spawnPointSet = new Transform[] { Make("Spawn0", null, new Vector3(0, 2.5f, -5)).transform, Make("Spawn1", null, new Vector3(0, 0.5f, 150)).transform };
		Control.ResetButton = Make("ResetButton");
		Control.ResetButton.AddComponent<Animation>();
		Control.waterDrops = Make("WaterDrops");
		Control.Arrow = Make("Arrow").AddComponent<RectTransform>();
		Control.title = Make("Title");
		Control.mainCam = Make("MainCamera").transform;
		Control.mainCam.gameObject.AddComponent<Camera>();
		Control.mainCam.gameObject.AddComponent<CameraScript>();
		Control.hud = Hud();
		Control.vehicles = new GameObject[15];
		Control.vehicles[13] = Buggy("Buggy");
		Control.vehicles[14] = Buggy("Monster");
		// A 10x1x10 box centred at y=-0.5 has its top flush with the ground at y=0, over z 40..50;
		// its LoopRingCollision is handed the same ControlScript.
		Box("LoopRing", new Vector3(0, -0.5f, 45), new Vector3(10, 1, 10)).AddComponent<LoopRingCollision>().controller = Control;
	}

	/// <summary>
	/// Parent is set before localPosition, so the position given is relative to the parent.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, Vector3 position = default, bool active = true)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		made.transform.localPosition = position;
		made.SetActive(active);
		return made;
	}

	static GameObject Box(string name, Vector3 center, Vector3 size)
	{
		GameObject box = Make(name, null, center);
		box.AddComponent<BoxCollider>().size = size;
		return box;
	}

	static GameObject Ring(Vector3 resetPoint)
	{
		GameObject ring = Make("Ring", null, resetPoint);
		Make("ResetPoint", ring.transform);
		return ring;
	}

	static Transform Text(string name, Transform hud)
	{
		return Make(name, hud).AddComponent<TextMesh>().transform;
	}

	static Transform Meter(string name, Transform hud)
	{
		Renderer meter = Make(name, hud).AddComponent<Renderer>();
		meter.material = new Material();
		return meter.transform;
	}

	static Transform Hud()
	{
		// The HUD starts inactive, so Engine sends its HUDScript no messages, and its children
		// also count as inactive until the HUD is set active.
		HUDScript hud = Make("HUD", null, default, false).AddComponent<HUDScript>();
		Transform h = hud.transform;
		hud.meters = Make("Meters", h).AddComponent<MeshFilter>().transform;
		hud.meterBack = Make("MeterBack", h).AddComponent<MeshFilter>().transform;
		hud.boostMeter = Meter("BoostMeter", h);
		hud.tempBoostMeter = Meter("TempBoostMeter", h);
		hud.rpmMeter = Meter("RpmMeter", h);
		hud.speedometer = Text("Speedometer", h);
		hud.gear = Text("Gear", h);
		hud.chainNumber = Text("ChainNumber", h);
		hud.stuntScore = Text("StuntScore", h);
		hud.stuntScoreSmall = Text("StuntScoreSmall", h);
		hud.totalScore = Text("TotalScore", h);
		hud.tempScore = Text("TempScore", h);
		hud.comboostMeter = new Mesh();
		hud.comboostMeterBack = new Mesh();
		hud.comboostMeterShade = Make("ComboostMeterShade", h, default, false);
		hud.comboostText = Make("ComboostText", h, default, false);
		hud.boostColors = new Color[] { new Color(0.2f, 0.6f, 1, 1), new Color(1, 0.6f, 0.1f, 1), new Color(0.9f, 0.2f, 0.2f, 1), new Color(0.3f, 0.9f, 0.3f, 1), new Color(0.8f, 0.3f, 0.9f, 1) };
		hud.FuelText = Make("FuelText", h).AddComponent<Text>();
		hud.FuelIndicator = Make("FuelIndicator", h);
		hud.FuelIndicator.AddComponent<Animator>();
		hud.FuelMeter = Make("FuelMeter", h);
		hud.FuelMeter.AddComponent<Animation>();
		hud.gameOverController = Make("GameOver", null, default, false);
		return h;
	}

	/// <summary>
	/// Engine.Prefab removes the buggy and its children from the scene, so it gets no frames or
	/// physics until Object.Instantiate copies it; its lights and ring camera start off.
	/// </summary>
	static GameObject Buggy(string name)
	{
		GameObject buggy = Make(name);
		buggy.AddComponent<Rigidbody>();
		buggy.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
		VehicleParent vehicle = buggy.AddComponent<VehicleParent>();
		vehicle.DriveLights = Make("DriveLights", buggy.transform, new Vector3(0, 0, 2), false);
		vehicle.ReverseLights = Make("ReverseLights", buggy.transform, new Vector3(0, 0, -2), false);
		vehicle.leftLight = Make("LeftLight", buggy.transform, new Vector3(-1, 0, 2), false);
		vehicle.rightLight = Make("RightLight", buggy.transform, new Vector3(1, 0, 2), false);
		vehicle.ringCamera = Make("RingCamera", buggy.transform, new Vector3(0, 5, 0), false);
		vehicle.ringCamera.AddComponent<Camera>();
		vehicle.engine = buggy.AddComponent<AudioSource>();
		Engine.Prefab(buggy);
		return buggy;
	}
}
