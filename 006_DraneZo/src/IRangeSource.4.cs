/// <summary>
/// Supplies the fonts at the start and the end of a range.
/// </summary>
internal interface IRangeSource
{
	IFontProgram GetStartFont();

	IFontProgram GetEndFont();
}
