/// <summary>
/// Keys for paragraph settings, numbered 0 to 13. They cover alignment, tab size, line-break
/// permissions, margins, flow direction, default run properties and spacing.
/// </summary>
internal enum ParagraphProperty
    {
        Alignment,
        DefaultTabSize,
        IsEastAsianLineBreakAllowed,
        FontAlignment,
        IsHangingPunctuationAllowed,
        TextIdentation,
        IsLatinLineBreakAllowed,
        LeftMargin,
        RightMargin,
        RightToLeftFlowDirection,
        DefaultRunProperties,
        LineSpacing,
        SpaceAfter,
        SpaceBefore
    }
