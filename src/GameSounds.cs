/*
 * Holds one AudioSource reference, which Level.Build sets.
 */
using UnityEngine;

[System.Serializable]
public class GameSounds : MonoBehaviour
{
	public AudioSource ButtonAudioSource;
}
