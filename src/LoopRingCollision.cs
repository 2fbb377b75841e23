/*
 * Shows the controller's ring camera after contact with this object has lasted one second, and
 * hides it as soon as contact ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LoopRingCollision : MonoBehaviour
{
	public ControlScript controller;

	public bool check;

	public virtual void Start()
	{
		check = false;
	}

	public virtual void OnCollisionStay(Collision collisionInfo)
	{
		// The flag schedules the timer once per contact rather than every physics step.
		if (!check)
		{
			Invoke("CameraEnable", 1f);
			check = true;
		}
	}

	public virtual void OnCollisionExit(Collision collisionInfo)
	{
		// Cancelling means contact shorter than one second never shows the camera.
		CancelInvoke("CameraEnable");
		controller.RingCamera.SetActive(false);
		check = false;
	}

	public virtual void CameraEnable()
	{
		if (!controller.RingCamera.activeSelf)
		{
			controller.RingCamera.SetActive(true);
		}
	}

	public virtual void Main()
	{
	}
}
