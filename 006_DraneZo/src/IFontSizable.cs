/// <summary>
/// Receives a font size as a 16-bit short value.
/// </summary>
internal interface IFontSizable
{
    void SetFontSize(short size);
}
