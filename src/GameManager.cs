/// <summary>
/// The session state that outlives scene loads: the chosen character, the level and status of the
/// course being played, and the running ad count.
/// </summary>
public class GameManager
{
	public static GameManager Instance = new GameManager();

	public int CharacterNo;
	public int CurrentLevel;
	public string GameStatus;
	public int SessionStatus;
	public int Ads_Num;
}
