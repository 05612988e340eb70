/// <summary>
/// Loads a read-only collection of ICursorState values. It then tries to get a MarkupParagraph's
/// level, font size and FontStyles through out parameters, and the returned bool reports success.
/// </summary>
internal interface IParagraphReader
{
    bool TryGetStyle(DraneZo.Text.MarkupParagraph paragraph, out int level, out double fontSize, out DraneZo.Text.FontStyles fontStyle);
    void Load(System.Collections.Generic.IReadOnlyCollection<ICursorState> states);
}
