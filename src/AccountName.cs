/// <summary>
/// The store account whose games TsAdsManager.LoadMoreFun opens.
/// </summary>
public enum AccountName
{
	JalvaNex,
	GarleTec,
	BrameFen,
	TalriZa,
	BrataLio,
	SelvaLin,
	RenbeBex,
	SyvaDor
}
