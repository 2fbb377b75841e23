/*
 * Simulates one vehicle. The public input methods only store values, and FixedUpdate turns them
 * into a new Rigidbody velocity and rotation. Stunts scores drifts and jumps, and Update derives
 * gear and engine pitch from the forward speed last measured in FixedUpdate. The collision
 * callbacks set a ground flag during the physics step, and FixedUpdate reads and clears it, so
 * each step acts on the previous step's contacts. EndStunt banks or drops the points gathered in
 * tempScore.
 */
using UnityEngine;

// The vehicle: takes the on-screen controls that ControlScript passes on, drives its Rigidbody and
// reports the speed, gear, engine, boost and stunts that HUDScript shows.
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

	public float topSpeed = 40;
	public float acceleration = 8;
	public float brakeForce = 16;
	public int gears = 5;
	// Degrees a second at full steer, reached from 10 m/s.
	public float turnSpeed = 90;
	// How fast sideways slip is damped, on the tyres and under the handbrake.
	public float grip = 10;
	public float handbrakeGrip = 1;
	// Degrees a second of pitch in the air.
	public float flipSpeed = 360;
	// Sideways speed that counts as a drift.
	public float driftSlip = 2;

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
	private bool inAir;
	private Vector3 takeOff;

	public void Start ()
	{
		hasEngine = engine;
		if(!autoShift)
			gear = 1;
	}

	// Ground contact comes from the physics step, after each FixedUpdate.
	public void OnCollisionEnter (Collision collisionInfo)
	{
		oneGrounded = true;
	}

	public void OnCollisionStay (Collision collisionInfo)
	{
		oneGrounded = true;
	}

	public void Update ()
	{
		// With topSpeed 40 and 5 gears, 20 m/s gives 1+(int)(20*5/40)=3 and anything from 32 m/s
		// up gives 5; under 0.5 m/s either way is neutral 0, and faster backwards is -1.
		if(autoShift)
			gear = forwardSpeed < -0.5f ? -1 : forwardSpeed < 0.5f ? 0 : System.Math.Min(gears, 1 + (int)(forwardSpeed * gears / topSpeed));
		else if(Input.GetButtonDown(ControlScript.upShiftButtonStatic))
			gear = System.Math.Min(gears, gear + 1);
		else if(Input.GetButtonDown(ControlScript.downShiftButtonStatic))
			gear = System.Math.Max(-1, gear - 1);
		if(hasEngine)
		{
			// Automatic gears each cover one band of the top speed; manual ones run from standstill.
			float band = topSpeed / gears;
			// In auto gear 3 at 20 m/s, rpm is 20/8 - 2 = 0.5, so pitch is Lerp(1, 3, 0.5) = 2;
			// manual gear 2 at 20 m/s gives 1.25, which Lerp clamps to the top pitch 3.
			float rpm = autoShift ? Mathf.Abs(forwardSpeed) / band - Mathf.Max(gear - 1, 0) : Mathf.Abs(forwardSpeed) / (band * Mathf.Max(gear, 1));
			engine.pitch = Mathf.Lerp(minPitch, maxPitch, rpm) * Time.timeScale;
		}
	}

	public void FixedUpdate ()
	{
		float dt = Time.fixedDeltaTime;
		bool grounded = oneGrounded;
		oneGrounded = false;
		Rigidbody body = GetComponent<Rigidbody>();
		Vector3 velocity = body.velocity;
		forwardSpeed = Vector3.Dot(velocity, transform.forward);
		sideSpeed = Vector3.Dot(velocity, transform.right);
		velMag = velocity.magnitude;
		// A grounded crash only bleeds speed, by min(1, 10*0.02) = 20% a step at default grip,
		// until ResetBus or the next landing clears crashing.
		if(grounded && crashing)
			velocity -= velocity * Mathf.Min(1, grip * dt);
		else if(grounded)
		{
			// Manual gears cap the speed that gas can reach: gear 2 of 5 gives 16 m/s, and neutral
			// gives 0.
			if(forwardSpeed < (autoShift ? topSpeed : topSpeed * gear / gears))
				velocity += transform.forward * gas * acceleration * dt;
			// Above 0.5 m/s, braking removes at most the current forward speed, so one step can
			// stop the car but not reverse it; slower than that, braking drives backwards until
			// reverse speed reaches topSpeed/gears, 8 m/s by default.
			if(forwardSpeed > 0.5f)
				velocity -= transform.forward * Mathf.Min(brake * brakeForce * dt, forwardSpeed);
			else if(forwardSpeed > -topSpeed / gears)
				velocity -= transform.forward * brake * acceleration * dt;
			if(gas == 0 && brake == 0)
				velocity -= transform.forward * forwardSpeed * 0.5f * dt;
			// Turn rate scales with forward speed up to 10 m/s, so 5 m/s gives 45 deg/s; it
			// changes sign in reverse, and at standstill the car cannot turn.
			transform.rotation = transform.rotation * Quaternion.Euler(0, steer * turnSpeed * Mathf.Clamp(forwardSpeed / 10, -1, 1) * dt, 0);
			float handbrake = Mathf.Max(ebrake, ebrakeHeld ? 1 : 0);
			// Removes part of the sideways velocity each step: 20% at grip 10 and dt 0.02, but
			// only 2% with the handbrake fully on.
			velocity -= transform.right * Vector3.Dot(velocity, transform.right) * Mathf.Min(1, Mathf.Lerp(grip, handbrakeGrip, handbrake) * dt);
		}
		else
			transform.rotation = transform.rotation * Quaternion.Euler(pitch * flipSpeed * dt, 0, 0);
		boosting = boostHeld && boost > 0;
		if(boosting)
		{
			// At burn rate 1, a full boost of 1 lasts 10 seconds; boost pushes in the air as well
			// as on the ground.
			boost = Mathf.Max(0, boost - boostBurnRate * 0.1f * dt);
			velocity += transform.forward * boostPower * acceleration * dt;
		}
		body.velocity = velocity;
		Stunts(grounded);
	}

	void Stunts (bool grounded)
	{
		drifting = grounded && !crashing && Mathf.Abs(sideSpeed) > driftSlip;
		if(drifting)
		{
			driftDist += velMag * Time.fixedDeltaTime;
			tempScore = driftDist;
		}
		else if(driftDist > 0)
			EndStunt(true);
		if(!grounded)
		{
			if(!inAir)
				takeOff = transform.position;
			inAir = true;
			Vector3 flight = transform.position - takeOff;
			airDistance = new Vector3(flight.x, 0, flight.z).magnitude;
			airHeight = Mathf.Max(airHeight, flight.y);
			tempScore = Mathf.Max(airDistance, airHeight);
		}
		else if(inAir)
		{
			// Landing upside down is a crash; otherwise the car comes down level.
			inAir = false;
			crashing = transform.up.y < 0;
			if(!crashing)
				transform.rotation = Quaternion.LookRotation(new Vector3(transform.forward.x, 0, transform.forward.z), Vector3.up);
			EndStunt(!crashing);
		}
		// tempBoost grows with the pending points: 25 points give 0.5, and 50 or more give the
		// full 1.
		if(boostType == 1 || boostType == 3)
			tempBoost = Mathf.Min(1, tempScore / 50);
	}

	// A clean stunt moves its points into the score, times the chain for boost types 1 and 3,
	// and tops up boost; a crash loses them and breaks the chain.
	void EndStunt (bool clean)
	{
		// With boostType 1, three clean stunts of 10 points each add 10, 20 and 30 to score; a
		// clean stunt with no points leaves the chain as it is.
		if(!clean)
			boostChain = 0;
		else if(tempScore > 0)
		{
			if(boostType == 1 || boostType == 3)
			{
				boostChain++;
				boost = Mathf.Min(1, boost + tempBoost);
			}
			score += tempScore * Mathf.Max(1, boostChain);
		}
		tempScore = tempBoost = driftDist = airDistance = airHeight = 0;
	}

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

	/// <summary>
	/// Only sets the flag; HandBreakEbrakeButton(false) or ResetBus clears it.
	/// </summary>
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

	/// <summary>
	/// Stops linear and angular motion and drops the pending stunt along with its chain; position,
	/// boost and score are kept.
	/// </summary>
	public void ResetBus()
	{
		GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		gas = brake = steer = pitch = ebrake = 0;
		ebrakeHeld = boostHeld = crashing = drifting = inAir = false;
		EndStunt(false);
	}
}
