using UnityEngine;

[System.Serializable]
public class VehicleParent : MonoBehaviour
{
	public GameObject DriveLights;
	public GameObject ReverseLights;
	public GameObject leftLight;
	public GameObject rightLight;
	public GameObject ringCamera;

	public bool autoShift = true;
	public int boostType;
	public float boostBurnRate = 1;
	public float boostPower = 1;

	public AudioSource engine;
	public float minPitch = 1;
	public float maxPitch = 3;

	[System.NonSerialized]
	public bool hasEngine;
	[System.NonSerialized]
	public bool oneGrounded;
	[System.NonSerialized]
	public bool drifting;
	[System.NonSerialized]
	public bool crashing;
	[System.NonSerialized]
	public bool boosting;
	[System.NonSerialized]
	public float boost = 1;
	[System.NonSerialized]
	public float tempBoost;
	[System.NonSerialized]
	public int boostChain;
	[System.NonSerialized]
	public int gear;
	[System.NonSerialized]
	public float velMag;
	[System.NonSerialized]
	public float forwardSpeed;
	[System.NonSerialized]
	public float sideSpeed;
	[System.NonSerialized]
	public float driftDist;
	[System.NonSerialized]
	public float airDistance;
	[System.NonSerialized]
	public float airHeight;
	[System.NonSerialized]
	public float score;
	[System.NonSerialized]
	public float tempScore;

	private float gas;
	private float brake;
	private float steer;
	private float pitch;
	private float ebrake;
	private bool ebrakeHeld;
	private bool boostHeld;

	public void RaceController(float input)
	{
		gas = input;
	}

	public void BreaknReverseController(float input)
	{
		brake = input;
	}

	public void StreeingControl(float input)
	{
		steer = input;
	}

	public void VerticalInputControl(float input)
	{
		pitch = input;
	}

	public void HandBreakEbrakeInput(float input)
	{
		ebrake = input;
	}

	public void HandBreakEbrakeButton(bool held)
	{
		ebrakeHeld = held;
	}

	public void HandBreakEbrakeButtonDown(bool pressed)
	{
		if(pressed)
			ebrakeHeld = true;
	}

	public void boostButtonPress(bool held)
	{
		boostHeld = held;
	}

	public void boostButtonDownPress(bool pressed)
	{
		if(pressed)
			boostHeld = true;
	}

	public void boostButtonUpPress(bool released)
	{
		if(released)
			boostHeld = false;
	}

	public void ResetBus()
	{
		gas = brake = steer = pitch = ebrake = 0;
		ebrakeHeld = boostHeld = false;
	}
}
