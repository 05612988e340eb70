/// <summary>
/// Package entry with a header, a name and indexed items of type aij.
/// </summary>
internal interface IPackageFile
{
	hnh GetHeader();

	void SetHeader(IGraphicsCanvas header);

	string GetName();

	ParseFlags GetEntry(ICursorSource source);

	void SetEntry(ICursorSource source);

	int GetCount();

	aij GetItem(int index);
}
