/// <summary>
/// Holds font style flags for bold, italic, underline and strikeout. It offers a factory that takes
/// all four, plus Clear, Apply from a StyleSource, an emptiness check and a match against named
/// style properties.
/// </summary>
internal interface IStyleSet
{
    FontStyleValue Create(bool bold, bool italic, bool underline, bool strikeout);
    void Clear();
    bool IsBold();
    bool IsItalic();
    bool IsUnderline();
    void Apply(StyleSource source);
    bool Matches(System.Collections.Generic.Dictionary<string, StyleProperty> properties);
    bool IsStrikeout();
    bool IsEmpty();
}
