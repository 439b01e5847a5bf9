/// <summary>
/// The button pulse that the steps add to a button and destroy once it is tapped.
/// </summary>
public class ScaleBtnEffect : selectEffect
{
}
