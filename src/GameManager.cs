/// <summary>
/// Lazily created on the first Instance read; it only holds the exit-dialog flag.
/// </summary>
public class GameManager
{
	static GameManager instance;

	public bool b_ExitDialogEnable;

	public static GameManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameManager();
			}
			return instance;
		}
	}
}
