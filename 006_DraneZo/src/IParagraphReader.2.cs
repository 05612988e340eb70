/// <summary>
/// Reads the font index, size and style of a MarkupParagraph through the Try pattern with out
/// parameters, and appends a read-only collection of runs.
/// </summary>
internal interface IParagraphReader
{
    bool TryGetFontMetrics(DraneZo.Text.MarkupParagraph paragraph, out int fontIndex, out double fontSize, out DraneZo.Text.FontStyles fontStyle);
    void AppendRuns(System.Collections.Generic.IReadOnlyCollection<eez> runs);
}
