/// <summary>
/// Reports whether a font is bold or italic, and gives its numeric weight.
/// </summary>
internal interface IFontFlags
{
    bool IsBold();
    bool IsItalic();
    float GetWeight();
}
