/// <summary>
/// Supplies an xow through GetFont.
/// </summary>
internal interface IFontSource
{
    xow GetFont();
}
