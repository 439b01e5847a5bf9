/// <summary>
/// Spreading the butter: the knife grows the bar while it moves, as the grater does.
/// </summary>
public class SpreadingButterDrag : CheeseCutDrag
{
}
