/*
 * Starts level 0 through Play and drives it frame by frame to check the level controller: when and
 * where the saved buggy spawns, how the camera and HUD get their target, where a reset puts the
 * car, the timed refresh, the fall limit, restarting, and the lamps and arrow. Every test reads
 * and changes the ControlScript that Play.Start returns.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void StartSpawnsTheSavedBuggyAtTheFirstRing()
	{
		// Buggy index 1 is saved before loading, and the spawned vehicle is expected to be named
		// "Monster".
		ControlScript control = Play.Start(1);
		control.boostTypeNum = 2;
		control.waterDrops = null;
		Play.Run(0.45f);
		Assert.Null(control.newVehicle);
		// 0.45 seconds is 27 frames and 0.1 is 6 more, so the vehicle appears after frame 27 and
		// by frame 33.
		Play.Run(0.1f);
		Assert.Equal("Monster", control.newVehicle.name);
		// The spawn point is the first child of the first ring.
		Play.Near(control.Controller.LevelDetails.RingsArr[0].transform.GetChild(0).position, control.newVehicle.transform.position);
		Assert.Same(control.newVehicle.transform, control.mainCam.GetComponent<CameraScript>().target);
		Assert.Same(control.newVehicle.transform, control.hud.GetComponent<HUDScript>().target);
		Assert.True(control.hud.gameObject.activeSelf);
		Assert.False(control.title.activeSelf);
		// These values come from setting boostTypeNum to 2 before the spawn.
		Assert.Equal(5, control.newVehicleScript.boostBurnRate);
		Assert.Equal(1, control.newVehicleScript.boostPower);
	}

	[Fact]
	public void WithNoMenuTheHudWaitsForTheCameraTarget()
	{
		ControlScript control = Play.Start();
		// With noMenu set after start, no vehicle is spawned, and the HUD stays hidden until the
		// camera has a target.
		control.noMenu = true;
		Play.Run(1);
		Assert.Null(control.newVehicle);
		Assert.False(control.hud.gameObject.activeSelf);
		// Vehicle prefab 13 is placed by hand, and only the camera's target is set.
		Transform car = ((GameObject)Object.Instantiate(control.vehicles[13], new Vector3(0, 2.5f, 0), Quaternion.identity)).transform;
		control.mainCam.GetComponent<CameraScript>().target = car;
		Play.Run(0.1f);
		Assert.True(control.hud.gameObject.activeSelf);
		Assert.Same(car, control.hud.GetComponent<HUDScript>().target);
	}

	[Fact]
	public void ResetUsesTheFirstActiveRingOrTheSpawnPoint()
	{
		ControlScript control = Play.Start();
		Play.Run(0.6f);
		GameObject[] rings = control.Controller.LevelDetails.RingsArr;
		Transform car = control.newVehicle.transform;
		car.position = new Vector3(5, 0.5f, 80);
		// The car is moved away first, so the asserted position can only come from the reset.
		control.ReSETClick();
		Assert.Equal(rings[0].transform.GetChild(0).position, car.position);
		rings[0].SetActive(false);
		control.ReSETClick();
		Assert.Equal(rings[1].transform.GetChild(0).position, car.position);
		rings[1].SetActive(false);
		control.ReSETClick();
		// With rings 0 and 1 inactive the car still goes to ring 1's point.
		Assert.Equal(rings[1].transform.GetChild(0).position, car.position);
		rings[2].SetActive(false);
		control.ReSETClick();
		// Only when ring 2 is off as well does the reset fall back to the first spawn point.
		Assert.Equal(control.spawnPointSet[0].position, car.position);
		Assert.False(control.Controller.GameSounds.ButtonAudioSource.isPlaying);
		// Play.Start saved SoundOn as 0, which kept the button sound silent; the value 3 makes the
		// next reset play it.
		PlayerPrefs.SetInt("SoundOn", 3);
		control.ReSETClick();
		Assert.True(control.Controller.GameSounds.ButtonAudioSource.isPlaying);
	}

	[Fact]
	public void RefreshResetsAfterEightSecondsUnlessStopped()
	{
		ControlScript control = Play.Start();
		control.waterDrops = null;
		Play.Run(0.6f);
		Transform car = control.newVehicle.transform;
		Vector3 inWater = new Vector3(5, 0.5f, 80);
		car.position = inWater;
		control.Refresh();
		Play.Run(4);
		control.StopRefresh();
		// Stopping after 4 seconds and waiting 5 more, 9 in all, leaves the car where it was.
		Play.Run(5);
		Play.Near(inWater, car.position);
		control.Refresh();
		Play.Run(7.9f);
		Play.Near(inWater, car.position);
		// A new refresh resets the car between 7.9 and 8.1 seconds.
		Play.Run(0.2f);
		Play.Near(control.Controller.LevelDetails.RingsArr[0].transform.GetChild(0).position, car.position);
	}

	[Fact]
	public void FallingBelowTheLimitReturnsToTheRingAtRest()
	{
		ControlScript control = Play.Start();
		Play.Run(0.6f);
		control.newVehicle.transform.position = new Vector3(0, -301, 250);
		control.newVehicle.GetComponent<Rigidbody>().velocity = new Vector3(0, -40, 10);
		// One frame at y -301 is enough to move the car back to the first ring and clear its
		// velocity.
		Play.Run(1 / 60f);
		Assert.Equal(control.Controller.LevelDetails.RingsArr[0].transform.GetChild(0).position, control.newVehicle.transform.position);
		Assert.Equal(Vector3.zero, control.newVehicle.GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void RestartReloadsTheLevelAtTimeScaleOne()
	{
		ControlScript control = Play.Start();
		Play.Run(0.6f);
		Time.timeScale = 0;
		// Time scale is 0 when Restart is pressed, and a frame later it must be 1 again.
		Engine.Press("Restart");
		Play.Run(1 / 60f);
		Assert.Equal(1, Time.timeScale);
		// The reload creates a new controller, so Level.Control no longer refers to the old one.
		Assert.NotSame(control, Level.Control);
		Play.Run(0.6f);
		Assert.NotNull(Level.Control.newVehicle);
	}

	[Fact]
	public void LampsAndArrowFollowTheControls()
	{
		ControlScript control = Play.Start();
		Play.Run(0.6f);
		VehicleParent car = control.newVehicleScript;
		control.RaceClick(1);
		Assert.True(car.DriveLights.activeSelf);
		// RaceClick(1) toggles the drive lights, so a second call turns them off.
		control.RaceClick(1);
		Assert.False(car.DriveLights.activeSelf);
		control.ArrowSteeringClick(-1);
		Assert.True(car.leftLight.activeSelf);
		control.ArrowSteeringClick(1);
		Assert.True(car.rightLight.activeSelf);
		// A steering value of 0.2 lights neither side.
		control.ArrowSteeringClick(0.2f);
		Assert.False(car.leftLight.activeSelf || car.rightLight.activeSelf);
		control.HandBreakDownEI(1);
		Assert.True(car.ReverseLights.activeSelf);
		Assert.Equal(Quaternion.Euler(0, 0, 0), control.Arrow.rotation);
		control.HandBreakDownEI(1);
		Assert.False(car.ReverseLights.activeSelf);
		// Each HandBreakDownEI(1) toggles the reverse lights, and the arrow moves between 0 and 75
		// degrees about z.
		Assert.Equal(Quaternion.Euler(0, 0, 75), control.Arrow.rotation);
	}
}
