/// <summary>
/// Two resource arrays, one of faw items and one of mah entries.
/// </summary>
internal interface IPageResources
{
	faw[] GetItems();

	mah[] GetEntries();
}
