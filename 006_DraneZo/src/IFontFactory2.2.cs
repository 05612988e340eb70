/// <summary>
/// Creates a FontHandle from a FontRequest.
/// </summary>
internal interface IFontFactory2
{
    FontHandle CreateFont(FontRequest request);
}
