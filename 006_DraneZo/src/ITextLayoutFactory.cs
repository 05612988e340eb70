/// <summary>
/// Creates text layouts from a font table, optionally at an index.
/// </summary>
internal interface ITextLayoutFactory
{
	void Open(IStyleSheetHost host);

	ITextLayout3 Create(FontTableBase fontTable);

	ITextLayout3 Create(FontTableBase fontTable, int index);
}
