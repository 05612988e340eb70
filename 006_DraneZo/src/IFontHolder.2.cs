/// <summary>
/// Exposes one IFontSource through a single getter.
/// </summary>
internal interface IFontHolder
{
	IFontSource GetFont();
}
