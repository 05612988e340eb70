/// <summary>
/// Supplies an ifn through GetFont.
/// </summary>
internal interface IFontSource
{
	ifn GetFont();
}
