/// <summary>
/// An enum of paragraph layout and formatting properties, a bool flag holder, a bit-flags enum of
/// member kinds, and a token kind enum with descriptions.
/// </summary>
internal enum ParagraphProperty2
{
    /// <summary>
    /// Members take default values from 0 upward in declaration order, so X is 0 and
    /// LineHeightCorrection is 42; inserting a member shifts every later value.
    /// </summary>
    X,
    Y,
    LeftMargin,
    FirstLineLeftMargin,
    RightMargin,
    TopMargin,
    BottomMargin,
    Width,
    Height,
    FontFace,
    FontSize,
    FontStyle,
    HorizontalAlignment,
    VerticalAlignment,
    LineInterval,
    TabPosition,
    ListNumberPosition,
    ListTextPosition,
    ListLevel,
    ListStartAt,
    ListStyleName,
    ListNumberFormat,
    Color,
    CellSpacing,
    Font,
    ZId,
    TabsPositions,
    FirstLineHeight,
    Superscript,
    WordSpacing,
    LetterSpacing,
    ElementID,
    Invisible,
    YScale,
    LayerId,
    LayerAngle,
    OverflowHeight,
    ShiftY,
    CorrectionY,
    BaseLine,
    Highlight,
    Right,
    LineHeightCorrection
}

internal interface IFlagHolder2
{
    bool GetFlag();
    void SetFlag(bool value);
}

/// <summary>
/// Each named member is a distinct bit, so values combine with bitwise OR; for example, Get | Set
/// is 0x06 and Method | Property is 0x60.
/// </summary>
[System.Flags]
internal enum BodyRecord
{
    None = 0x00,
    Data = 0x01,
    Get = 0x02,
    Set = 0x04,
    Init = 0x08,
    Constructor = 0x10,
    Method = 0x20,
    Property = 0x40
}

/// <summary>
/// Each kind carries a Description attribute holding its display text; with default numbering,
/// StartTag is 0 and EOF is 6.
/// </summary>
[bsd]
internal enum TokenKind
{
    [System.ComponentModel.Description("StartTag")]
    StartTag,
    [System.ComponentModel.Description("EndTag")]
    EndTag,
    [System.ComponentModel.Description("Character")]
    Character,
    [System.ComponentModel.Description("Comment")]
    Comment,
    [System.ComponentModel.Description("Doctype")]
    Doctype,
    [System.ComponentModel.Description("Attribute")]
    Attribute,
    [System.ComponentModel.Description("EOF")]
    EOF
}
