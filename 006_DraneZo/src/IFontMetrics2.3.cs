/// <summary>
/// Contract that reports a font's flags, offset, length, name, index, count and charset name
/// provider.
/// </summary>
internal interface IFontMetrics2
{
    short GetFlags();
    int GetOffset();
    int GetLength();
    string GetName();
    int GetIndex();
    int GetCount();
    INameProvider4 GetCharset();
}
