/// <summary>
/// Registers one default value for each listed ParagraphProperty through the inherited setter, and
/// shares a single instance of these defaults.
/// </summary>
internal sealed class DefaultParagraphProperties : jul
{
    public DefaultParagraphProperties()
    {
        __nb5a95d4707857de1b1ca79aa(ParagraphProperty.Alignment, fac.Center);
        __nb5a95d4707857de1b1ca79aa(ParagraphProperty.DefaultTabSize, 914400);
        __nb5a95d4707857de1b1ca79aa(ParagraphProperty.IsEastAsianLineBreakAllowed, true);
        __nb5a95d4707857de1b1ca79aa(ParagraphProperty.FontAlignment, VerticalAlignment2.Baseline);
        __nb5a95d4707857de1b1ca79aa(ParagraphProperty.IsHangingPunctuationAllowed, false);
        __nb5a95d4707857de1b1ca79aa(ParagraphProperty.TextIdentation, 0);
        __nb5a95d4707857de1b1ca79aa(ParagraphProperty.IsLatinLineBreakAllowed, 0);
        __nb5a95d4707857de1b1ca79aa(ParagraphProperty.LeftMargin, 0);
        __nb5a95d4707857de1b1ca79aa(ParagraphProperty.RightMargin, 0);
        __nb5a95d4707857de1b1ca79aa(ParagraphProperty.RightToLeftFlowDirection, false);
        // Line spacing and each of the two space settings get their own new object, so SpaceBefore
        // and SpaceAfter never share one.
        __nb5a95d4707857de1b1ca79aa(ParagraphProperty.LineSpacing, new yqp());
        __nb5a95d4707857de1b1ca79aa(ParagraphProperty.SpaceAfter, new ScaleCalculator2());
        __nb5a95d4707857de1b1ca79aa(ParagraphProperty.SpaceBefore, new ScaleCalculator2());
    }

    /// <summary>
    /// Created once when the type is initialized. Every GetDefaultInstance caller receives this
    /// same object, so a change made through one caller is seen by all.
    /// </summary>
    private static DefaultParagraphProperties instance = new DefaultParagraphProperties();
    public static DefaultParagraphProperties GetDefaultInstance()
    {
        return instance;
    }
}
