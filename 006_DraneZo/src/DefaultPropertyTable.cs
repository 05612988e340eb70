/// <summary>
/// Holds default paragraph property values in a ValueRegistry, with one shared instance built
/// during static initialization.
/// </summary>
internal sealed class DefaultPropertyTable : ValueRegistry
{
    public DefaultPropertyTable()
    {
        Store(ParagraphPropertyKind.Alignment, TextAlignment.Center);
        Store(ParagraphPropertyKind.DefaultTabSize, 914400);
        Store(ParagraphPropertyKind.IsEastAsianLineBreakAllowed, true);
        Store(ParagraphPropertyKind.FontAlignment, VerticalAnchor.Baseline);
        Store(ParagraphPropertyKind.IsHangingPunctuationAllowed, false);
        Store(ParagraphPropertyKind.TextIdentation, 0);
        Store(ParagraphPropertyKind.IsLatinLineBreakAllowed, 0);
        Store(ParagraphPropertyKind.LeftMargin, 0);
        Store(ParagraphPropertyKind.RightMargin, 0);
        Store(ParagraphPropertyKind.RightToLeftFlowDirection, false);
        // These three properties are stored as object instances rather than numbers. SpaceAfter
        // and SpaceBefore each get a separate instance.
        Store(ParagraphPropertyKind.LineSpacing, new ScaleCalculator3());
        Store(ParagraphPropertyKind.SpaceAfter, new CurrencyConverter());
        Store(ParagraphPropertyKind.SpaceBefore, new CurrencyConverter());
    }

    /// <summary>
    /// GetInstance returns this same object on every call, so all callers share one table.
    /// </summary>
    private static DefaultPropertyTable instance = new DefaultPropertyTable();

    public static DefaultPropertyTable GetInstance()
    {
        return instance;
    }
}
