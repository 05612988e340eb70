/*
 * Numbers paragraph properties from 0 to 13 with explicit int values, covering alignment, tab
 * size, line breaking, punctuation, margins, flow direction, default run properties, spacing and
 * indentation.
 */
using Microsoft.Win32.SafeHandles;

#pragma warning disable
internal enum ParagraphProperty : int
{
    Alignment = 0,
    DefaultTabSize = 1,
    IsEastAsianLineBreakAllowed = 2,
    FontAlignment = 3,
    IsHangingPunctuationAllowed = 4,
    TextIdentation = 5,
    IsLatinLineBreakAllowed = 6,
    LeftMargin = 7,
    RightMargin = 8,
    RightToLeftFlowDirection = 9,
    DefaultRunProperties = 10,
    LineSpacing = 11,
    SpaceAfter = 12,
    SpaceBefore = 13
}
