/*
 * Builds level 0 and then drives it from standard input. Each line either queues a button press,
 * advances time in 60 Hz frames and prints the HUD state, or calls a public ControlScript method
 * on Level.Control. A failing line prints its error, and the loop goes on until input ends.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// The start: does the engine's part for this level. Name=Value arguments are saved preferences
// (Level=N is the level menu's choice); then each typed line is routed as the scene's UI would.
public static class Program
{
	public static void Main(string[] args)
	{
		// Invariant culture makes float.Parse accept a dot, as in "wait 0.5", and makes the
		// printed numbers use one too.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		foreach (string arg in args)
		{
			string[] pair = arg.Split('=');
			if (pair[0] == "Level")
				GameConstants.LevelNo = int.Parse(pair[1]);
			else
				PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
		}
		Engine.RegisterLevel(0, Level.Build);
		Engine.Load(0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				Console.WriteLine("can't run \"" + line + "\": " + (e.InnerException ?? e).Message);
			}
		}
	}

	static void Run(string[] words)
	{
		if (words.Length == 0)
			return;
		if (words[0] == "press")
			Engine.Press(words[1]);
		else if (words[0] == "wait")
		{
			// "wait 1" runs about 60 frames of 1/60 s; with Time.fixedDeltaTime at 0.02, that
			// gives about 50 FixedUpdate steps.
			for (float waited = 0; waited < float.Parse(words[1]); waited += 1 / 60f)
				Engine.Frame(1 / 60f);
			Print();
		}
		else
		{
			// Only public methods match, by exact name. Each following word is converted to its
			// parameter's type; extra words are ignored and too few throw. Invoke wraps the
			// method's own exception, which is why Main prints InnerException.
			MethodInfo handler = typeof(ControlScript).GetMethod(words[0]) ?? throw new ArgumentException("no such command");
			ParameterInfo[] parameters = handler.GetParameters();
			object[] values = new object[parameters.Length];
			for (int i = 0; i < values.Length; i++)
				values[i] = Convert.ChangeType(words[i + 1], parameters[i].ParameterType);
			handler.Invoke(Level.Control, values);
		}
	}

	static string Text(Transform text)
	{
		return "\"" + text.GetComponent<TextMesh>().text + "\"";
	}

	static void Print()
	{
		ControlScript control = Level.Control;
		HUDScript hud = control.hud.GetComponent<HUDScript>();
		VehicleParent car = control.newVehicleScript;
		string line = "t=" + Time.time.ToString("F2") + (car ? " " + car.gameObject.name + " at " + car.transform.position : " no vehicle")
			+ " speed=" + Text(hud.speedometer) + " gear=" + Text(hud.gear) + " stunt=" + Text(hud.stuntScore) + " " + Text(hud.tempScore)
			+ " " + Text(hud.totalScore) + " fuel=\"" + hud.FuelText.text + "\" on:";
		foreach (GameObject part in new GameObject[] { control.RingCamera, car ? car.DriveLights : null, car ? car.ReverseLights : null, car ? car.leftLight : null, car ? car.rightLight : null, control.waterDrops, hud.gameOverController })
		{
			if (part && part.activeSelf)
				line += " " + part.name;
		}
		Console.WriteLine(line);
	}
}
