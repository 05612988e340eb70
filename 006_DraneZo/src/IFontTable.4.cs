/// <summary>
/// Font entry table keyed by int index; SetFont takes a bool replace flag along with the entry.
/// </summary>
internal interface IFontTable
{
	void SetFont(int index, FontEntry font, bool replace);

	FontEntry GetFont(int index);
}
