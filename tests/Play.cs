/*
 * Shared test helpers: a fresh level start with fixed saved settings, a frame runner at 60 frames
 * per second, and a near-equality check for positions.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example's level through the stand-in's frame loop, as the start does.
static class Play
{
	/// <summary>
	/// Resets the time scale, the saved buggy, sound (off) and the level number before loading, so
	/// no state carries over between tests.
	/// </summary>
	public static ControlScript Start(int selectedBuggy = 0)
	{
		Time.timeScale = 1;
		PlayerPrefs.SetInt("SelectedBuggy", selectedBuggy);
		PlayerPrefs.SetInt("SoundOn", 0);
		GameConstants.LevelNo = 0;
		Engine.RegisterLevel(0, Level.Build);
		Engine.Load(0);
		return Level.Control;
	}

	public static void Run(float seconds)
	{
		// Runs round(seconds × 60) frames of 1/60 second each; for example 0.45 gives 27 frames
		// and 7.9 gives 474.
		for (int frame = 0; frame < Mathf.Round(seconds * 60); frame++)
			Engine.Frame(1 / 60f);
	}

	public static void Near(Vector3 expected, Vector3 actual)
	{
		// Passes when the two points are less than 0.05 apart.
		Assert.True((expected - actual).magnitude < 0.05f, "expected " + expected + ", got " + actual);
	}
}
