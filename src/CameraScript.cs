using UnityEngine;

[System.Serializable]
public class CameraScript : MonoBehaviour
{
	public Transform target;

	public float distance = 8;

	public float height = 3;

	public void Start ()
	{
		LateUpdate();
	}

	// Keeps the camera behind and above the target, looking at it.
	public void LateUpdate ()
	{
		if(!target)
			return;
		transform.position = target.position - target.forward * distance + Vector3.up * height;
		transform.rotation = Quaternion.LookRotation(target.position - transform.position, Vector3.up);
	}
}
