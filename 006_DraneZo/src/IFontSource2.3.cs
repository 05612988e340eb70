/// <summary>
/// Named source that supplies its font settings as an ILayoutOptions.
/// </summary>
internal interface IFontSource2
{
    ILayoutOptions Font();
    string Name();
}
