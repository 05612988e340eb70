/// <summary>
/// Accepts IStyleSheetHost items and returns IFontMetrics by hkk key, optionally together with an
/// index.
/// </summary>
internal interface IListSource
{
	void Add(IStyleSheetHost host);

	IFontMetrics GetItem(hkk key);

	IFontMetrics GetItemAt(hkk key, int index);
}
