/// <summary>
/// Numbered keys for text style settings: position, margins, size, font, alignment, line and list
/// settings, color, spacing, layering, and vertical and baseline corrections. The values run
/// without gaps from 0 to 0x2a (42), in mixed decimal and hex literals, so each property has its
/// own small integer.
/// </summary>
internal enum TextStyleProperty
{
    X = 0,
    Y = 1,
    LeftMargin = 2,
    FirstLineLeftMargin = 3,
    RightMargin = 4,
    TopMargin = 5,
    BottomMargin = 6,
    Width = 7,
    Height = 8,
    FontFace = 9,
    FontSize = 10,
    FontStyle = 11,
    HorizontalAlignment = 12,
    VerticalAlignment = 13,
    LineInterval = 14,
    TabPosition = 15,
    ListNumberPosition = 0x10,
    ListTextPosition = 0x11,
    ListLevel = 0x12,
    ListStartAt = 0x13,
    ListStyleName = 20,
    ListNumberFormat = 0x15,
    Color = 0x16,
    CellSpacing = 0x17,
    Font = 0x18,
    ZId = 0x19,
    TabsPositions = 0x1a,
    FirstLineHeight = 0x1b,
    Superscript = 0x1c,
    WordSpacing = 0x1d,
    LetterSpacing = 30,
    ElementID = 0x1f,
    Invisible = 0x20,
    YScale = 0x21,
    LayerId = 0x22,
    LayerAngle = 0x23,
    OverflowHeight = 0x24,
    ShiftY = 0x25,
    CorrectionY = 0x26,
    BaseLine = 0x27,
    Highlight = 40,
    Right = 0x29,
    LineHeightCorrection = 0x2a
}
