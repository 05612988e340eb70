/*
 * Reads the font index, size and style of a MarkupParagraph through out values and returns a bool.
 * The paragraphs are supplied separately as a read-only collection.
 */
using DraneZo.Text;
using System.Collections.Generic;

internal interface IMarkupFontReader
{
    bool TryReadFontInfo(MarkupParagraph paragraph, out int fontIndex, out double fontSize, out FontStyles fontStyle);

    void SetParagraphs(IReadOnlyCollection<ICounter3> paragraphs);
}
