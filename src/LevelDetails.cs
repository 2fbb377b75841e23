using UnityEngine;

[System.Serializable]
public class LevelDetails : MonoBehaviour
{
	// The level's rings in order, the last tagged "FinalRing"; child 0 of each is its reset point.
	public GameObject[] RingsArr;
}
