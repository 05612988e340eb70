/// <summary>
/// Exposes a CSS style declaration to script as one string get/set property per CSS property, with
/// no typed values. Each member's BindingName attribute holds the script-side camel-case name, and
/// the C# name is that name capitalized with a trailing 2; the only exception is CssFloat, bound as
/// cssFloat. Members are mostly alphabetical by binding name, and cssFloat sits where float would
/// sort. The bare ComVisible attribute cannot be the System.Runtime.InteropServices one applied
/// just above it, because that type's only constructor requires a bool.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Scriptable]
[ElementType(ElementKind.Interface)]
internal interface ICssStyleDeclaration
{
    //
    // Properties
    //
    [BindingName("azimuth")]
    string Azimuth2 { get; set; }

    /// <summary>
    /// In CSS, background is a shorthand for the attachment, color, image, position and repeat
    /// properties that follow. Here each is its own string, so whether setting one updates the
    /// others depends on the implementing class.
    /// </summary>
    [BindingName("background")]
    string Background2 { get; set; }

    [BindingName("backgroundAttachment")]
    string BackgroundAttachment2 { get; set; }

    [BindingName("backgroundColor")]
    string BackgroundColor2 { get; set; }

    [BindingName("backgroundImage")]
    string BackgroundImage2 { get; set; }

    [BindingName("backgroundPosition")]
    string BackgroundPosition2 { get; set; }

    [BindingName("backgroundRepeat")]
    string BackgroundRepeat2 { get; set; }

    /// <summary>
    /// border sets width, style and color on all four sides at once, for example "1px solid black".
    /// The side and per-aspect members below narrow it to one side or one aspect.
    /// </summary>
    [BindingName("border")]
    string Border2 { get; set; }

    /// <summary>
    /// borderCollapse takes collapse or separate, and CSS applies borderSpacing only under
    /// separate.
    /// </summary>
    [BindingName("borderCollapse")]
    string BorderCollapse2 { get; set; }

    [BindingName("borderColor")]
    string BorderColor2 { get; set; }

    [BindingName("borderSpacing")]
    string BorderSpacing2 { get; set; }

    [BindingName("borderStyle")]
    string BorderStyle2 { get; set; }

    /// <summary>
    /// The side groups here, and in margin and padding, run top, right, bottom, left, which is the
    /// order CSS uses to read four-value shorthands.
    /// </summary>
    [BindingName("borderTop")]
    string BorderTop2 { get; set; }

    [BindingName("borderRight")]
    string BorderRight2 { get; set; }

    [BindingName("borderBottom")]
    string BorderBottom2 { get; set; }

    [BindingName("borderLeft")]
    string BorderLeft2 { get; set; }

    [BindingName("borderTopColor")]
    string BorderTopColor2 { get; set; }

    [BindingName("borderRightColor")]
    string BorderRightColor2 { get; set; }

    [BindingName("borderBottomColor")]
    string BorderBottomColor2 { get; set; }

    [BindingName("borderLeftColor")]
    string BorderLeftColor2 { get; set; }

    [BindingName("borderTopStyle")]
    string BorderTopStyle2 { get; set; }

    [BindingName("borderRightStyle")]
    string BorderRightStyle2 { get; set; }

    [BindingName("borderBottomStyle")]
    string BorderBottomStyle2 { get; set; }

    [BindingName("borderLeftStyle")]
    string BorderLeftStyle2 { get; set; }

    [BindingName("borderTopWidth")]
    string BorderTopWidth2 { get; set; }

    [BindingName("borderRightWidth")]
    string BorderRightWidth2 { get; set; }

    [BindingName("borderBottomWidth")]
    string BorderBottomWidth2 { get; set; }

    [BindingName("borderLeftWidth")]
    string BorderLeftWidth2 { get; set; }

    /// <summary>
    /// borderWidth takes one to four values: "1px 2px" gives top and bottom 1px and right and left
    /// 2px.
    /// </summary>
    [BindingName("borderWidth")]
    string BorderWidth2 { get; set; }

    /// <summary>
    /// bottom, left, right and top move a box only when its position is not static.
    /// </summary>
    [BindingName("bottom")]
    string Bottom2 { get; set; }

    [BindingName("captionSide")]
    string CaptionSide2 { get; set; }

    [BindingName("clear")]
    string Clear2 { get; set; }

    [BindingName("clip")]
    string Clip2 { get; set; }

    [BindingName("color")]
    string Color2 { get; set; }

    /// <summary>
    /// content fills ::before and ::after boxes and can show counter() values that counterIncrement
    /// and counterReset drive.
    /// </summary>
    [BindingName("content")]
    string Content2 { get; set; }

    [BindingName("counterIncrement")]
    string CounterIncrement2 { get; set; }

    [BindingName("counterReset")]
    string CounterReset2 { get; set; }

    /// <summary>
    /// cue and the other aural properties, such as pause, pitch, richness, speak, stress and
    /// volume, affect spoken rendering, not visual layout.
    /// </summary>
    [BindingName("cue")]
    string Cue2 { get; set; }

    [BindingName("cueAfter")]
    string CueAfter2 { get; set; }

    [BindingName("cueBefore")]
    string CueBefore2 { get; set; }

    [BindingName("cursor")]
    string Cursor2 { get; set; }

    [BindingName("direction")]
    string Direction2 { get; set; }

    [BindingName("display")]
    string Display2 { get; set; }

    [BindingName("elevation")]
    string Elevation2 { get; set; }

    [BindingName("emptyCells")]
    string EmptyCells2 { get; set; }

    [BindingName("cssFloat")]
    string CssFloat { get; set; }

    /// <summary>
    /// font is a shorthand: "italic bold 12px/1.5 serif" sets style, weight, size, line height and
    /// family in one value.
    /// </summary>
    [BindingName("font")]
    string Font2 { get; set; }

    [BindingName("fontFamily")]
    string FontFamily2 { get; set; }

    [BindingName("fontSize")]
    string FontSize2 { get; set; }

    [BindingName("fontSizeAdjust")]
    string FontSizeAdjust2 { get; set; }

    [BindingName("fontStretch")]
    string FontStretch2 { get; set; }

    [BindingName("fontStyle")]
    string FontStyle2 { get; set; }

    [BindingName("fontVariant")]
    string FontVariant2 { get; set; }

    [BindingName("fontWeight")]
    string FontWeight2 { get; set; }

    /// <summary>
    /// Each quoted string in gridTemplateAreas is one grid row, so "'head head' 'nav main'" defines
    /// two rows of two named columns.
    /// </summary>
    [BindingName("gridTemplateColumns")]
    string GridTemplateColumns2 { get; set; }

    [BindingName("gridTemplateRows")]
    string GridTemplateRows2 { get; set; }

    [BindingName("gridTemplateAreas")]
    string GridTemplateAreas2 { get; set; }

    [BindingName("height")]
    string Height2 { get; set; }

    [BindingName("left")]
    string Left2 { get; set; }

    [BindingName("letterSpacing")]
    string LetterSpacing2 { get; set; }

    /// <summary>
    /// A unitless lineHeight multiplies the font size: 1.5 on 16px text gives 24px lines.
    /// </summary>
    [BindingName("lineHeight")]
    string LineHeight2 { get; set; }

    [BindingName("listStyle")]
    string ListStyle2 { get; set; }

    [BindingName("listStyleImage")]
    string ListStyleImage2 { get; set; }

    [BindingName("listStylePosition")]
    string ListStylePosition2 { get; set; }

    [BindingName("listStyleType")]
    string ListStyleType2 { get; set; }

    /// <summary>
    /// margin takes one to four values: "10px 20px 30px" gives top 10px, right and left 20px, and
    /// bottom 30px.
    /// </summary>
    [BindingName("margin")]
    string Margin2 { get; set; }

    [BindingName("marginTop")]
    string MarginTop2 { get; set; }

    [BindingName("marginRight")]
    string MarginRight2 { get; set; }

    [BindingName("marginBottom")]
    string MarginBottom2 { get; set; }

    [BindingName("marginLeft")]
    string MarginLeft2 { get; set; }

    [BindingName("markerOffset")]
    string MarkerOffset2 { get; set; }

    [BindingName("marks")]
    string Marks2 { get; set; }

    [BindingName("maxHeight")]
    string MaxHeight2 { get; set; }

    [BindingName("maxWidth")]
    string MaxWidth2 { get; set; }

    [BindingName("minHeight")]
    string MinHeight2 { get; set; }

    [BindingName("minWidth")]
    string MinWidth2 { get; set; }

    /// <summary>
    /// orphans and widows are the minimum line counts left at the bottom of one page and at the top
    /// of the next when a paragraph breaks.
    /// </summary>
    [BindingName("orphans")]
    string Orphans2 { get; set; }

    /// <summary>
    /// outline is drawn outside the border and takes no layout space.
    /// </summary>
    [BindingName("outline")]
    string Outline2 { get; set; }

    [BindingName("outlineColor")]
    string OutlineColor2 { get; set; }

    [BindingName("outlineStyle")]
    string OutlineStyle2 { get; set; }

    [BindingName("outlineWidth")]
    string OutlineWidth2 { get; set; }

    [BindingName("overflow")]
    string Overflow2 { get; set; }

    /// <summary>
    /// padding reads one to four values the same way margin does, but CSS rejects negative padding.
    /// </summary>
    [BindingName("padding")]
    string Padding2 { get; set; }

    [BindingName("paddingTop")]
    string PaddingTop2 { get; set; }

    [BindingName("paddingRight")]
    string PaddingRight2 { get; set; }

    [BindingName("paddingBottom")]
    string PaddingBottom2 { get; set; }

    [BindingName("paddingLeft")]
    string PaddingLeft2 { get; set; }

    [BindingName("page")]
    string Page2 { get; set; }

    /// <summary>
    /// The page-break properties take values such as auto, always and avoid; pageBreakInside
    /// accepts only auto and avoid.
    /// </summary>
    [BindingName("pageBreakAfter")]
    string PageBreakAfter2 { get; set; }

    [BindingName("pageBreakBefore")]
    string PageBreakBefore2 { get; set; }

    [BindingName("pageBreakInside")]
    string PageBreakInside2 { get; set; }

    [BindingName("pause")]
    string Pause2 { get; set; }

    [BindingName("pauseAfter")]
    string PauseAfter2 { get; set; }

    [BindingName("pauseBefore")]
    string PauseBefore2 { get; set; }

    [BindingName("pitch")]
    string Pitch2 { get; set; }

    [BindingName("pitchRange")]
    string PitchRange2 { get; set; }

    [BindingName("playDuring")]
    string PlayDuring2 { get; set; }

    [BindingName("position")]
    string Position2 { get; set; }

    [BindingName("quotes")]
    string Quotes2 { get; set; }

    [BindingName("richness")]
    string Richness2 { get; set; }

    [BindingName("right")]
    string Right2 { get; set; }

    [BindingName("size")]
    string Size2 { get; set; }

    [BindingName("speak")]
    string Speak2 { get; set; }

    [BindingName("speakHeader")]
    string SpeakHeader2 { get; set; }

    [BindingName("speakNumeral")]
    string SpeakNumeral2 { get; set; }

    [BindingName("speakPunctuation")]
    string SpeakPunctuation2 { get; set; }

    [BindingName("speechRate")]
    string SpeechRate2 { get; set; }

    [BindingName("stress")]
    string Stress2 { get; set; }

    /// <summary>
    /// With tableLayout set to fixed, column widths come from the table width and the first row
    /// instead of from all cell content.
    /// </summary>
    [BindingName("tableLayout")]
    string TableLayout2 { get; set; }

    [BindingName("textAlign")]
    string TextAlign2 { get; set; }

    [BindingName("textDecoration")]
    string TextDecoration2 { get; set; }

    [BindingName("textIndent")]
    string TextIndent2 { get; set; }

    [BindingName("textShadow")]
    string TextShadow2 { get; set; }

    [BindingName("textTransform")]
    string TextTransform2 { get; set; }

    [BindingName("top")]
    string Top2 { get; set; }

    /// <summary>
    /// unicodeBidi works together with direction to control bidirectional text embedding.
    /// </summary>
    [BindingName("unicodeBidi")]
    string UnicodeBidi2 { get; set; }

    [BindingName("verticalAlign")]
    string VerticalAlign2 { get; set; }

    [BindingName("visibility")]
    string Visibility2 { get; set; }

    [BindingName("voiceFamily")]
    string VoiceFamily2 { get; set; }

    [BindingName("volume")]
    string Volume2 { get; set; }

    [BindingName("whiteSpace")]
    string WhiteSpace2 { get; set; }

    [BindingName("widows")]
    string Widows2 { get; set; }

    [BindingName("width")]
    string Width2 { get; set; }

    [BindingName("wordSpacing")]
    string WordSpacing2 { get; set; }

    /// <summary>
    /// zIndex stacks positioned boxes: a higher integer paints above a lower one, and auto forms no
    /// new stacking context.
    /// </summary>
    [BindingName("zIndex")]
    string ZIndex2 { get; set; }
}
