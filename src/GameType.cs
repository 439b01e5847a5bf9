/// <summary>
/// The game's genre; TsAdsManager tags ad requests as child-directed only for Game2D.
/// </summary>
public enum GameType
{
	Game2D,
	Game3D
}
