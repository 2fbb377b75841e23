/*
 * Holds references to a GameSounds and a LevelDetails; Level.Build sets both.
 */
using UnityEngine;

[System.Serializable]
public class GameController : MonoBehaviour
{
	public GameSounds GameSounds;

	public LevelDetails LevelDetails;
}
