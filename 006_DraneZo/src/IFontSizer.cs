/// <summary>
/// Creates an optional rfz for a given float size.
/// </summary>
internal interface IFontSizer
{
    rfz? CreateFont(float size);
}
