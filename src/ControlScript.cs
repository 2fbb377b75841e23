/*
 * Spawns the chosen vehicle, forwards on-screen control input to it, and puts it back on the
 * track. Start copies inspector settings into static fields that other scripts read, then
 * schedules StartGame for half a second later. StartGame sets the vehicle index, and OnGUI, while
 * no vehicle exists and the menu is on, instantiates that prefab at the level's spawn point,
 * applies shift and boost settings, moves it to the reset point and gives it to the camera and
 * HUD. Update reloads the scene on restart and returns a fallen vehicle. The click handlers call
 * into newVehicleScript, which is assigned only by that spawn step.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ControlScript : MonoBehaviour
{
	[System.NonSerialized]
	public static float delta;
	
	[System.NonSerialized]
	public static float frameDelta;
	
	[System.NonSerialized]
	public static float fixedDelta;
	
	public bool noMenu;
	
	public bool noHud;
	
	private GameObject vehicle;

	/// <summary>
	/// -1 means no vehicle is chosen yet, and OnGUI spawns nothing until StartGame replaces it.
	/// </summary>
	private int vehicleIndex = -1;
	
	public GameObject newVehicle;

	public VehicleParent newVehicleScript;
	
	public GameObject[] vehicles;
	
	[System.NonSerialized]
		public static Transform spawnPoint;

	public Transform[] spawnPointSet;
	
	public Transform mainCam;
	
	[System.NonSerialized]
	public static Transform cam;
	
	[System.NonSerialized]
	public static CameraScript camScript;
	
	public GameObject title;
	
	private bool automaticShift = true;
	
	private int boostType;
	
	public bool useMetricUnits;
	
	[System.NonSerialized]
	public static bool metricUnits;
	
	public bool setBoostPower = true;
	
	public Transform hud;
	
	public Material[] hudBoostMaterials;
	
	private HUDScript hudScript;
	
	[System.NonSerialized]
	public static Material[] boostMaterials;
	
	/// <summary>
	/// World Y below which Update returns the vehicle to the level's spawn point.
	/// </summary>
	public float fallLimit = -300;
	
	[System.NonSerialized]
	public static Transform tireMark;

	public Transform tireMarkObject;
	
	[System.NonSerialized]
	public static int tireMarkLength;

	public int tireMarkLengthSet = 100;
	
	[System.NonSerialized]
	public static int tireMarkQuality;

	public int tireMarkQualitySet = 10;
	
	[System.NonSerialized]
	public static int tireMarkTime;

	public int tireMarkTimeSet = 10000;
	
	[System.NonSerialized]
	public static string accelAxisStatic;
	
	[System.NonSerialized]
	public static string gasAxisStatic;
	
	[System.NonSerialized]
	public static string brakeAxisStatic;
	
	[System.NonSerialized]
	public static string steerAxisStatic;
	
	[System.NonSerialized]
	public static string flipAxisStatic;
	
	[System.NonSerialized]
	public static string rollAxisStatic;
	
	[System.NonSerialized]
	public static string boostButtonStatic;
	
	[System.NonSerialized]
	public static string ebrakeButtonStatic;
	
	[System.NonSerialized]
	public static string upShiftButtonStatic;
	
	[System.NonSerialized]
	public static string downShiftButtonStatic;
	
	[System.NonSerialized]
	public static string camAxisXStatic;
	
	[System.NonSerialized]
	public static string camAxisYStatic;
	
	[System.NonSerialized]
	public static string changeCamModeButtonStatic;
	
	[System.NonSerialized]
	public static string changeCamPosButtonStatic;
	
	[System.NonSerialized]
	public static string lookBackButtonStatic;
	
	[System.NonSerialized]
	public static string resetButtonStatic;

	[System.NonSerialized]
	public static string respawnButtonStatic;

	[System.NonSerialized]
	public static string restartButtonStatic;

	
	public string accelAxis = "Accel";
	
	public string gasAxis = "Gas";
	
	public string brakeAxis = "Brake";
	
	public string steerAxis = "Horizontal";
	
	public string flipAxis = "Vertical";
	
	public string rollAxis = "Roll";
	
	public string boostButton = "Boost";
	
	public string ebrakeButton = "EBrake";
	
	public string upShiftButton = "UpShift";
	
	public string downShiftButton = "DownShift";
	
	public string camAxisX = "CameraX";
	
	public string camAxisY = "CameraY";
	
	public string changeCamModeButton = "Camera Mode";
	
	public string changeCamPosButton = "Camera Pos";
	
	public string lookBackButton = "Fire2";
	
	public string resetButton = "Reset";

	public string respawnButton = "Respawn";

	public string restartButton = "Restart";

	public bool isStartGame;
	/// <summary>
	/// Start overwrites this with the stored "SelectedBuggy" value plus 13, so a stored 0 selects
	/// vehicles[13].
	/// </summary>
	public int SelectedVehicle = 12;
	public bool isAutomaticShift = true;
	public int boostTypeNum = 1;
	public int qualityLevelZeroOrOne;
	public bool isMetricUnit;

	[HideInInspector]
	public GameController Controller;
	public GameObject ResetButton;
	public bool isInWater = false;

    public RectTransform Arrow;
    public GameObject RingCamera; 
    public GameObject waterDrops;
	public void  Start ()
	{
		 
		float unlimitedFrameRate = float.PositiveInfinity;
		if (waterDrops)
			waterDrops.SetActive(false);
		SelectedVehicle = PlayerPrefs.GetInt ("SelectedBuggy") + 13;

		Controller = (GameController)GetComponent(typeof(GameController));

		// Static copies are taken once here, so inspector changes made after Start do not reach
		// them.
		accelAxisStatic = accelAxis;
		
		gasAxisStatic = gasAxis;
		
		brakeAxisStatic = brakeAxis;
		
		steerAxisStatic = steerAxis;
		
		flipAxisStatic = flipAxis;
		
		rollAxisStatic = rollAxis;
		
		boostButtonStatic = boostButton;
		
		ebrakeButtonStatic = ebrakeButton;
		
		upShiftButtonStatic = upShiftButton;
		
		downShiftButtonStatic = downShiftButton;
		
		camAxisXStatic = camAxisX;
		
		camAxisYStatic = camAxisY;
		
		changeCamModeButtonStatic = changeCamModeButton;
		
		changeCamPosButtonStatic = changeCamPosButton;
		
		lookBackButtonStatic = lookBackButton;
		
		resetButtonStatic = resetButton;

		respawnButtonStatic = respawnButton;

		restartButtonStatic = restartButton;
		
		cam = mainCam;
		
		boostMaterials = hudBoostMaterials;
		
		metricUnits = useMetricUnits;
		
		tireMark = tireMarkObject;
		
		tireMarkLength = tireMarkLengthSet;
		
		tireMarkQuality = tireMarkQualitySet;
		
		tireMarkTime = tireMarkTimeSet;
		
		if(noMenu && title)
		{
			title.SetActive(false);
		}
		if(cam)
		{
			camScript = (CameraScript)cam.GetComponent(typeof(CameraScript));
		}
		if(hud)
		{
			hudScript = (HUDScript)hud.GetComponent(typeof(HUDScript));
		}
		Application.targetFrameRate = (int)unlimitedFrameRate;
		// The half-second delay keeps vehicleIndex at -1 until then, so OnGUI does not spawn
		// before StartGame runs.
		Invoke("StartGame", 0.5f);

	}

	/// <summary>
	/// Each call queues another ReSETClick 8 seconds later, and CancelInvoke in StopRefresh or
	/// ReSETClick removes every pending one by name.
	/// </summary>
	public void Refresh()
	{
		Invoke ("ReSETClick", 8.0f);
	}

	public void StopRefresh()
	{
		if (waterDrops)
			waterDrops.SetActive (false);
		ResetButton.GetComponent<Animation> ().Stop ("ResetBtnAnim");
		isInWater = false;
		CancelInvoke ("ReSETClick");
	}
	/// <summary>
	/// Picks the reset target from the first active ring's first child, or from
	/// spawnPointSet[GameConstants.LevelNo] while no ring has been found active. For example, if
	/// rings 0 and 1 are inactive and ring 2 is active, the vehicle goes to ring 2's child.
	/// </summary>
	public void ReSETClick()
	{
		RingCamera = newVehicleScript.ringCamera;
		// The button sound plays only when the "SoundOn" preference equals 3.
		if (PlayerPrefs.GetInt ("SoundOn") == 3)
			Controller.GameSounds.ButtonAudioSource.Play ();
		if (waterDrops)
			waterDrops.SetActive (false);
		CancelInvoke ("ReSETClick");
		isInWater = false;
		ResetButton.GetComponent<Animation> ().Stop ("ResetBtnAnim");
		Debug.Log (" GameConstants.LevelNo " + GameConstants.LevelNo);

		Transform resetPoint = null;
		for (int indexRing = 0; indexRing < Controller.LevelDetails.RingsArr.Length; indexRing++) 
		{
			if(Controller.LevelDetails.RingsArr[indexRing].activeSelf)
			{
				resetPoint = Controller.LevelDetails.RingsArr[indexRing].transform.GetChild(0).transform;
				// A ring tagged "FinalRing" is not used itself; the second-to-last ring's child is
				// used instead.
				if(Controller.LevelDetails.RingsArr[indexRing].tag == "FinalRing")
					resetPoint = Controller.LevelDetails.RingsArr[Controller.LevelDetails.RingsArr.Length-2].transform.GetChild(0).transform;
				break;
			}
			else
			{
				resetPoint = spawnPointSet[GameConstants.LevelNo];
			}

		}
		// Setting the transform directly bypasses physics, and ResetBus then lets the vehicle
		// script reset its own state.
		newVehicle.transform.position = resetPoint.position ;
		newVehicle.transform.rotation = resetPoint.rotation;
		newVehicleScript.ResetBus();
	}
	
	public void  Update ()
	{
		// Milliseconds scaled by timeScale, which Time.deltaTime already carries, e.g. 0.016 s at
		// scale 1 gives 16 and a paused game gives 0.
		delta = Time.deltaTime * 1000;
		// Holds the same value as delta.
		frameDelta = Time.deltaTime * 1000;
		
		if(Input.GetButtonDown(restartButton))
		{
			// Restores normal speed before reloading so a paused or slowed timeScale does not
			// carry into the new scene.
			Time.timeScale = 1.0f;
			Application.LoadLevel(Application.loadedLevel);
		}
		
		if(newVehicle)
		{

			// The Rigidbody is moved and its velocities are zeroed before ReSETClick, so the
			// vehicle does not keep its fall speed once it is placed at the ring reset point.
			if(newVehicle.transform.position.y < fallLimit)
			{
				Quaternion spawnRotation = spawnPointSet[GameConstants.LevelNo].rotation;
				newVehicle.GetComponent<Rigidbody>().MovePosition(spawnPointSet[GameConstants.LevelNo].position);
				newVehicle.GetComponent<Rigidbody>().MoveRotation(spawnRotation);
				newVehicle.GetComponent<Rigidbody>().velocity = Vector3.zero;
				newVehicle.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
				ReSETClick();
			}
		}
		
		// This path shows the HUD only once the camera has a target, which here comes from outside
		// this script's spawn step.
		if(hud && noMenu && !noHud)
		{
			if(!hud.gameObject.activeSelf && camScript.target)
			{
				hud.gameObject.SetActive(true);
				hudScript.target = camScript.target;
				hudScript.Start ();
			}
		}
		
	}
	public void  FixedUpdate ()
	{
		fixedDelta = Time.fixedDeltaTime * 100;
	}
	
	public void  StartGame ()
	{
		isStartGame = true;
		vehicleIndex = SelectedVehicle;
	}
	
	/// <summary>
	/// The lights turn on only if they are off and the input is exactly 1; any other call turns
	/// them off. So a second call with 1 while they are on switches them off.
	/// </summary>
	public void RaceClick( float raceInput)
	{
		if (newVehicleScript.DriveLights) {
			if (!newVehicleScript.DriveLights.activeSelf && raceInput == 1)
				newVehicleScript.DriveLights.SetActive (true);
			else
				newVehicleScript.DriveLights.SetActive (false);
		}
		newVehicleScript.RaceController (raceInput);
		 
	}

    public void BreaknReverseClick( float raceInput)
    {
		if (newVehicleScript.ReverseLights) {
			if (!newVehicleScript.ReverseLights.activeSelf && raceInput == 1)
				newVehicleScript.ReverseLights.SetActive (true);
			else
				newVehicleScript.ReverseLights.SetActive (false);
		}
        newVehicleScript.BreaknReverseController(raceInput);
    }
	/// <summary>
	/// The left light turns on at -0.5 or below and the right light at 0.5 or above, each only if
	/// it was off; otherwise both go out. For example, -0.8 while the left light is already on
	/// turns both off.
	/// </summary>
	public void ArrowSteeringClick( float aInput)
	{
		if (newVehicleScript) {
			if (newVehicleScript.leftLight) {
				if (!newVehicleScript.leftLight.activeSelf && aInput <= -0.5f)
					newVehicleScript.leftLight.SetActive (true);
				else if (!newVehicleScript.rightLight.activeSelf && aInput >= 0.5f)
					newVehicleScript.rightLight.SetActive (true);
				else {
					newVehicleScript.leftLight.SetActive (false);
					newVehicleScript.rightLight.SetActive (false);
				}

			}
			newVehicleScript.StreeingControl (aInput);
		}
	}
    public void ArrowVerticalClick( float aInput)
    {
        newVehicleScript.VerticalInputControl(aInput);
    }
	/// <summary>
	/// The arrow points to 0 degrees when the reverse lights come on and to 75 degrees about Z when
	/// they go off.
	/// </summary>
	public void HandBreakDownEI( float  raceInput)
	{
		if (newVehicleScript.ReverseLights) {
			if (!newVehicleScript.ReverseLights.activeSelf && raceInput == 1) {
				newVehicleScript.ReverseLights.SetActive (true);
				Arrow.rotation = Quaternion.Euler (0, 0, 0);
			} else {
				newVehicleScript.ReverseLights.SetActive (false);
				Arrow.rotation = Quaternion.Euler (0, 0, 75);
			}
		}
		newVehicleScript.HandBreakEbrakeInput (raceInput);
	}

	public void HandBreakEB(bool  raceInput)
	{
		newVehicleScript.HandBreakEbrakeButton (raceInput);
       
    }
    public void HandBreakEBD(bool raceInput)
    {
        newVehicleScript.HandBreakEbrakeButtonDown(raceInput);
    }

    public void BBPress(bool raceInput)
    {
        newVehicleScript.boostButtonPress(raceInput);
    } 
	public void BBDPress(bool raceInput)
    {
        newVehicleScript.boostButtonDownPress(raceInput);
    }
    public void BBUPress(bool raceInput)
    {
        newVehicleScript.boostButtonUpPress(raceInput);
    }

	public void BoostRaceClick(float raceInput)
    {
    }

	/// <summary>
	/// Scaling the physics step by timeScale keeps the number of steps per real second fixed, so
	/// timeScale 0.5 gives a 0.005 s step.
	/// </summary>
	public void OnGUI (){
		if(!noHud)
			Time.fixedDeltaTime = Time.timeScale * 0.01f;
		
		// vehicle stores the prefab, not the instance, so once it is set this block never spawns
		// again.
		if(vehicle == null && (!noMenu))
		{
			// Menu choices override the current values only after StartGame has set isStartGame.
			if(isStartGame)
			{
				vehicleIndex = SelectedVehicle;
				automaticShift = isAutomaticShift;
				boostType = boostTypeNum;
				metricUnits = isMetricUnit;
			}
			if(vehicleIndex != -1)
			{
				vehicle = vehicles[vehicleIndex];
				Quaternion spawnRotation = spawnPointSet[GameConstants.LevelNo].rotation;
				newVehicle = (GameObject)Instantiate(vehicle, spawnPointSet[GameConstants.LevelNo].position, spawnRotation);
				newVehicleScript = (VehicleParent)newVehicle.GetComponent(typeof(VehicleParent));
				newVehicleScript.autoShift = automaticShift;
				newVehicleScript.boostType = boostType;
				// Moves the new instance from the spawn point to the current ring reset point
				// right away.
				ReSETClick();

				// Mathf.Max only raises values to a floor. With boost type 3, a burn rate of 2
				// becomes 3 and a rate of 6 stays 6.
				if(setBoostPower)
				{
					if(boostType == 2)
					{
						newVehicleScript.boostBurnRate = Mathf.Max(5, newVehicleScript.boostBurnRate);
						newVehicleScript.boostPower = Mathf.Max(0.8f, newVehicleScript.boostPower);
					}
					if(boostType == 3)
					{
						newVehicleScript.boostBurnRate = Mathf.Max(3, newVehicleScript.boostBurnRate);
					}
					if(boostType == 4)
					{
						newVehicleScript.boostBurnRate = Mathf.Max(3, newVehicleScript.boostBurnRate);
						newVehicleScript.boostPower = Mathf.Max(2, newVehicleScript.boostPower);
					}
				}
				camScript.target = newVehicle.transform;
				// Start is called again so the camera and HUD set up their state for the new
				// target.
				camScript.Start();
				if(hud && (!noHud))
				{
					hud.gameObject.SetActive(true);
					hudScript.target = newVehicle.transform;
					hudScript.Start();
				}
				if(title)
				{
					title.SetActive(false);
				}
			}
		}
	}
	public void Main (){}
}
