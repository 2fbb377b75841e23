/*
 * Checks two behaviours in isolation: that a viewport position scales to screen pixels, and that a
 * loop ring turns its camera on only after the body has stayed in contact long enough. The second
 * test builds its own minimal level under index 9 and moves the body in and out of the ring's
 * collider between runs of frames.
 */
using UnityEngine;
using Xunit;

public class BuildTests
{
	[Fact]
	public void NormalViewPosMapsViewportToPixels()
	{
		Vector2 pixels = ScreenPositionHelper.NormalViewPos(new Vector2(0.5f, 0.25f));
		// Half the width gives 960 and a quarter of the height gives 270, so the expected screen
		// is 1920 by 1080.
		Assert.Equal(960, pixels.x);
		Assert.Equal(270, pixels.y);
	}

	[Fact]
	public void LoopRingCameraComesOnAfterOneSecondOfContact()
	{
		GameObject body = null, ringCamera = null;
		// The builder fills the outer body and ringCamera variables, so the rest of the test can
		// reach objects created inside the level.
		Engine.RegisterLevel(9, () =>
		{
			GameObject ring = new GameObject("LoopRing");
			ring.transform.position = new Vector3(0, -0.5f, 0);
			ring.AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
			GameObject controller = new GameObject("Controller");
			controller.SetActive(false);
			ring.AddComponent<LoopRingCollision>().controller = controller.AddComponent<ControlScript>();
			ringCamera = new GameObject("RingCamera");
			ringCamera.SetActive(false);
			controller.GetComponent<ControlScript>().RingCamera = ringCamera;
			body = new GameObject("Body");
			body.AddComponent<Rigidbody>();
			body.AddComponent<BoxCollider>();
		});
		Engine.Load(9);
		body.transform.position = new Vector3(0, 0.5f, 0);
		Play.Run(0.5f);
		body.transform.position = new Vector3(0, 50, 0);
		// Half a second of contact, then a second away, leaves the camera off.
		Play.Run(1);
		Assert.False(ringCamera.activeSelf);
		body.transform.position = new Vector3(0, 0.5f, 0);
		body.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Play.Run(0.9f);
		// By now the body has 0.5 plus 0.9 seconds of contact in total and the camera is still
		// off, so the earlier contact does not carry over across the break.
		Assert.False(ringCamera.activeSelf);
		Play.Run(0.3f);
		// The camera comes on between 0.9 and 1.2 seconds of unbroken contact.
		Assert.True(ringCamera.activeSelf);
		body.transform.position = new Vector3(0, 50, 0);
		Play.Run(0.1f);
		// Leaving the ring turns the camera off again within six frames.
		Assert.False(ringCamera.activeSelf);
	}
}
