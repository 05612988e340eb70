/*
 * Contract that tries to read a paragraph's count, size and FontStyles, and applies a read-only
 * collection of points.
 */
using System.Collections.Generic;

using DraneZo.Text;

internal interface IMarkupParagraphReader
{
    bool TryReadStyle(MarkupParagraph paragraph, out int count, out double size, out FontStyles styles);
    void ApplyPoints(IReadOnlyCollection<IPoint> points);
}
