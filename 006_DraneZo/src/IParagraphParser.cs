/*
 * Reads the format of a markup paragraph and takes a set of scalable items.
 */
using DraneZo.Text;

#pragma warning disable 1591

internal interface IParagraphParser
{
    /// <summary>
    /// Try-pattern method. The level, font size and font styles are set through out parameters and
    /// are meaningful only when the call returns true.
    /// </summary>
    bool TryGetParagraphFormat(MarkupParagraph paragraph, out int level, out double fontSize, out FontStyles fontStyles);

    void SetScalables(
        global::System.Collections.Generic.IReadOnlyCollection<IScalable> scalables);
}
