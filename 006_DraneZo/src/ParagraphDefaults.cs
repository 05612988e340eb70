/// <summary>
/// Holds one shared set of default paragraph property values, built once in the static field and
/// handed out by GetDefaults.
/// </summary>
internal sealed class ParagraphDefaults : ParagraphPropertiesBase
{
    public ParagraphDefaults()
    {
        SetProperty(ParagraphProperty.Alignment, TextJustification.Center);
        SetProperty(ParagraphProperty.DefaultTabSize, 914400);
        SetProperty(ParagraphProperty.IsEastAsianLineBreakAllowed, true);
        SetProperty(ParagraphProperty.FontAlignment, VerticalAlignment2.Baseline);
        SetProperty(ParagraphProperty.IsHangingPunctuationAllowed, false);
        SetProperty(ParagraphProperty.TextIdentation, 0);
        SetProperty(ParagraphProperty.IsLatinLineBreakAllowed, 0);
        SetProperty(ParagraphProperty.LeftMargin, 0);
        SetProperty(ParagraphProperty.RightMargin, 0);
        SetProperty(ParagraphProperty.RightToLeftFlowDirection, false);
        SetProperty(ParagraphProperty.LineSpacing, new LineSpacingRule());
        SetProperty(ParagraphProperty.SpaceAfter, new SpacingValue());
        SetProperty(ParagraphProperty.SpaceBefore, new SpacingValue());
    }

    /// <summary>
    /// Created once when the class initializes. Every GetDefaults call returns this same instance,
    /// so any change made through it is seen by all callers.
    /// </summary>
    private static ParagraphDefaults defaults = new ParagraphDefaults();

    public static ParagraphDefaults GetDefaults()
    {
        return defaults;
    }
}
