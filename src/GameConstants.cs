// The level being played, an index into ControlScript.spawnPointSet; the level menu sets it.
public class GameConstants
{
	public static int LevelNo;
}
