/// <summary>
/// Where TsAdsManager places the banner.
/// </summary>
public enum AMPosition
{
	Top,
	Bottom
}
