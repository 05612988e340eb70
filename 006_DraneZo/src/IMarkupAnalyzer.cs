/*
 * Analyzes metrics sources and, through a Try method with out parameters, reports a paragraph's
 * font index, size and style.
 */
using System.Collections.Generic;

internal interface IMarkupAnalyzer
{
    bool TryGetFontInfo(DraneZo.Text.MarkupParagraph paragraph, out int fontIndex, out double fontSize, out DraneZo.Text.FontStyles fontStyle);
    void Analyze(IReadOnlyCollection<IMetricsSource> sources);
}
