/*
 * Scales a normalized position by the screen size, so (0.5, 0.25) on an 800×600 screen gives (400,
 * 150).
 */
using UnityEngine;

[System.Serializable]
public class ScreenPositionHelper : MonoBehaviour
{
	public static Vector2 NormalViewPos(Vector2 pos)
	{
		return new Vector2(pos.x * Screen.width, pos.y * Screen.height);
	}
	
	public void  Main (){}
}
