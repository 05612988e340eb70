/// <summary>
/// Tries to read a paragraph's font index, size and style, and takes a collection of double-value
/// blocks.
/// </summary>
internal interface IParagraphStyler
{
    bool TryGetFontStyle(DraneZo.Text.MarkupParagraph paragraph, out int fontIndex, out double fontSize, out DraneZo.Text.FontStyles fontStyle);
    void SetBlocks(System.Collections.Generic.IReadOnlyCollection<IDoubleValue> blocks);
}
