/// <summary>
/// Holds a font value and three readonly flags. WithFont copies the flags onto a new font, and
/// HasFont reports whether a font is set.
/// </summary>
internal struct TextState3
{
    public readonly ScriptValue2 Font;
    public readonly bool IsEmbedded;
    public readonly bool IsVertical;
    public readonly bool IsHidden;

    public TextState3(ScriptValue2 font, bool isEmbedded, bool isVertical, bool isHidden)
    {
        Font = font;
        IsEmbedded = isEmbedded;
        IsVertical = isVertical;
        IsHidden = isHidden;
    }

    public TextState3 WithFont(ScriptValue2 font)
    {
        return new TextState3(font, IsEmbedded, IsVertical, IsHidden);
    }

    public bool HasFont()
    {
        return Font != null;
    }
}
