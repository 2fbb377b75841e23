/*
 * Drives the spawned car through ControlScript's input methods and checks both the car's state and
 * the HUD text that reflects it: gears and speed, stunt scoring and chains, boost, and fuel. Each
 * test starts level 0 with Play.Start and advances time with Play.Run.
 */
using UnityEngine;
using Xunit;

public class VehicleTests
{
	static string Text(Transform text)
	{
		return text.GetComponent<TextMesh>().text;
	}

	// Puts the spawned car on open ground, facing the long way down the track.
	static VehicleParent OnGround(ControlScript control)
	{
		// Waits past the spawn, which happens after about half a second, before moving the car.
		Play.Run(0.6f);
		control.newVehicle.transform.position = new Vector3(50, 0.5f, -90);
		return control.newVehicleScript;
	}

	[Fact]
	public void GasSteeringAndBrakeDriveTheCarAndTheHudFollows()
	{
		ControlScript control = Play.Start();
		VehicleParent car = OnGround(control);
		HUDScript hud = control.hud.GetComponent<HUDScript>();
		control.RaceClick(1);
		Play.Run(2);
		Assert.True(car.transform.position.z > -80);
		Assert.True(car.gear > 1);
		Assert.Equal(car.gear.ToString(), Text(hud.gear));
		// By default the speedometer shows forwardSpeed × 2.237, rounded.
		Assert.Equal(Mathf.Round(car.forwardSpeed * 2.237f).ToString(), Text(hud.speedometer));
		// metricUnits is static, so hud.Start is called again for the HUD to pick up the new
		// factor, which takes effect on the next frame.
		ControlScript.metricUnits = true;
		hud.Start();
		Play.Run(1 / 60f);
		Assert.Equal(Mathf.Round(car.forwardSpeed * 3.599f).ToString(), Text(hud.speedometer));
		control.ArrowSteeringClick(1);
		Play.Run(0.5f);
		Assert.True(car.transform.forward.x > 0.3f);
		control.ArrowSteeringClick(0);
		control.RaceClick(0);
		// With gas released and brake held, the car ends up moving backwards and the HUD gear
		// shows "R".
		control.BreaknReverseClick(1);
		Play.Run(3);
		Assert.True(car.forwardSpeed < 0);
		Assert.Equal("R", Text(hud.gear));
	}

	[Fact]
	public void JumpsAndDriftsScoreAndChainWhileACrashScoresNothing()
	{
		ControlScript control = Play.Start();
		Play.Run(0.6f);
		VehicleParent car = control.newVehicleScript;
		HUDScript hud = control.hud.GetComponent<HUDScript>();
		control.RaceClick(1);
		// Three seconds of gas from the ring spawn is enough to score a jump.
		Play.Run(3);
		Assert.StartsWith("Jump: ", Text(hud.stuntScore));
		Assert.True(car.score > 5);
		float jumpScore = car.score;
		control.HandBreakDownEI(1);
		control.ArrowSteeringClick(1);
		Play.Run(1);
		Assert.StartsWith("Drift: ", Text(hud.stuntScore));
		control.HandBreakDownEI(0);
		control.ArrowSteeringClick(0);
		// The drift after the jump chains with it, so the HUD shows a chain of 2.
		Play.Run(2);
		Assert.True(car.score > jumpScore);
		Assert.Equal("x2", Text(hud.chainNumber));
		Assert.EndsWith(" x 2", Text(hud.tempScore));
		float score = car.score;
		control.ReSETClick();
		control.RaceClick(1);
		control.ArrowVerticalClick(1);
		// Gas together with a vertical arrow input for 3.5 seconds ends in a crash.
		Play.Run(3.5f);
		Assert.Equal("Crashed", Text(hud.stuntScore));
		// The crash leaves the score unchanged and clears boostChain.
		Assert.Equal(score, car.score);
		Assert.Equal(0, car.boostChain);
	}

	[Fact]
	public void BoostEmptiesAtItsBurnRateAndOutrunsGas()
	{
		ControlScript control = Play.Start();
		control.boostTypeNum = 2;
		VehicleParent car = OnGround(control);
		control.RaceClick(1);
		Play.Run(1);
		float gasAlone = car.forwardSpeed;
		control.BBDPress(true);
		Play.Run(1);
		Assert.True(car.boosting);
		// After one second of boost the tank reads about 0.5, checked to one decimal place.
		Assert.Equal(0.5f, car.boost, 1);
		// The speed gained while boosting must exceed 1.5 times the speed reached on gas alone.
		Assert.True(car.forwardSpeed - gasAlone > 1.5f * gasAlone);
		Play.Run(1.1f);
		// By 2.1 seconds the boost is empty and boosting has stopped.
		Assert.Equal(0, car.boost);
		Assert.False(car.boosting);
	}

	[Fact]
	public void FuelBurnsAtSpeedWarnsWhenLowAndEndsTheGameWhenEmpty()
	{
		ControlScript control = Play.Start();
		VehicleParent car = OnGround(control);
		HUDScript hud = control.hud.GetComponent<HUDScript>();
		Play.Run(3);
		// Standing still for three seconds burns no fuel.
		Assert.Equal("100", hud.FuelText.text);
		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
		control.RaceClick(1);
		Play.Run(5.1f);
		// About five seconds at speed takes the gauge from 100 to 97.
		Assert.Equal("97", hud.FuelText.text);
		// The fuel is read from the "Fuel" PlayerPrefs key, so setting that key drives the warning
		// and the game over.
		PlayerPrefs.SetInt("Fuel", 30);
		Play.Run(2);
		Assert.True(hud.FuelIndicator.GetComponent<Animator>().GetBool("lowFuel"));
		PlayerPrefs.SetInt("Fuel", 0);
		Play.Run(2);
		Assert.True(hud.gameOverController.activeSelf);
		Assert.True(hud.FuelMeter.animation.IsPlaying("PopUpCash"));
		// An empty tank pauses the game by setting the time scale to 0.
		Assert.Equal(0, Time.timeScale);
	}
}
