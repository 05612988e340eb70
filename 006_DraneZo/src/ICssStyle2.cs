/*
 * Exposes an element's CSS properties as read-write strings to COM and to browser-style scripting.
 * Each member carries a CssName attribute with the camelCase scripting name. The name comes from
 * the hyphenated CSS name by dropping each hyphen and capitalizing the next letter, so
 * "border-top-color" becomes "borderTopColor". Every member is typed as string, so any parsing of
 * units, keywords or colors is up to the implementing class.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[BrowserExposed]
[Binding(DomVersion.Level3)]
internal interface ICssStyle2
{
    /// <summary>
    /// Azimuth starts the aural properties. Along with cue, elevation, pause, pitch, pitchRange,
    /// playDuring, richness, speak, speechRate, stress, voiceFamily and volume, it describes spoken
    /// rendering rather than visual layout.
    /// </summary>
    [CssName("azimuth")]
    string Azimuth2 { get; set; }

    /// <summary>
    /// Background is the shorthand over the five background longhands that follow: attachment,
    /// color, image, position and repeat.
    /// </summary>
    [CssName("background")]
    string Background2 { get; set; }

    [CssName("backgroundAttachment")]
    string BackgroundAttachment2 { get; set; }

    [CssName("backgroundColor")]
    string BackgroundColor2 { get; set; }

    [CssName("backgroundImage")]
    string BackgroundImage2 { get; set; }

    [CssName("backgroundPosition")]
    string BackgroundPosition2 { get; set; }

    [CssName("backgroundRepeat")]
    string BackgroundRepeat2 { get; set; }

    /// <summary>
    /// Border is the shorthand for all four sides at once. BorderColor, borderStyle and borderWidth
    /// each set one aspect on every side, and borderTop through borderLeft each set all aspects on
    /// one side.
    /// </summary>
    [CssName("border")]
    string Border2 { get; set; }

    [CssName("borderCollapse")]
    string BorderCollapse2 { get; set; }

    [CssName("borderColor")]
    string BorderColor2 { get; set; }

    [CssName("borderSpacing")]
    string BorderSpacing2 { get; set; }

    [CssName("borderStyle")]
    string BorderStyle2 { get; set; }

    /// <summary>
    /// Per-side members are always declared in top, right, bottom, left order. This is the
    /// clockwise order CSS uses for four-value shorthands.
    /// </summary>
    [CssName("borderTop")]
    string BorderTop2 { get; set; }

    [CssName("borderRight")]
    string BorderRight2 { get; set; }

    [CssName("borderBottom")]
    string BorderBottom2 { get; set; }

    [CssName("borderLeft")]
    string BorderLeft2 { get; set; }

    /// <summary>
    /// Twelve per-side longhands follow, one color, one style and one width for each of the four
    /// sides. Each is covered both by its aspect shorthand, such as borderColor, and by its side
    /// shorthand, such as borderTop.
    /// </summary>
    [CssName("borderTopColor")]
    string BorderTopColor2 { get; set; }

    [CssName("borderRightColor")]
    string BorderRightColor2 { get; set; }

    [CssName("borderBottomColor")]
    string BorderBottomColor2 { get; set; }

    [CssName("borderLeftColor")]
    string BorderLeftColor2 { get; set; }

    [CssName("borderTopStyle")]
    string BorderTopStyle2 { get; set; }

    [CssName("borderRightStyle")]
    string BorderRightStyle2 { get; set; }

    [CssName("borderBottomStyle")]
    string BorderBottomStyle2 { get; set; }

    [CssName("borderLeftStyle")]
    string BorderLeftStyle2 { get; set; }

    [CssName("borderTopWidth")]
    string BorderTopWidth2 { get; set; }

    [CssName("borderRightWidth")]
    string BorderRightWidth2 { get; set; }

    [CssName("borderBottomWidth")]
    string BorderBottomWidth2 { get; set; }

    [CssName("borderLeftWidth")]
    string BorderLeftWidth2 { get; set; }

    [CssName("borderWidth")]
    string BorderWidth2 { get; set; }

    [CssName("bottom")]
    string Bottom2 { get; set; }

    [CssName("captionSide")]
    string CaptionSide2 { get; set; }

    [CssName("clear")]
    string Clear2 { get; set; }

    [CssName("clip")]
    string Clip2 { get; set; }

    [CssName("color")]
    string Color2 { get; set; }

    [CssName("content")]
    string Content2 { get; set; }

    /// <summary>
    /// CounterIncrement and counterReset take counter names with optional integers, which the
    /// counter forms in content then read.
    /// </summary>
    [CssName("counterIncrement")]
    string CounterIncrement2 { get; set; }

    [CssName("counterReset")]
    string CounterReset2 { get; set; }

    [CssName("cue")]
    string Cue2 { get; set; }

    [CssName("cueAfter")]
    string CueAfter2 { get; set; }

    [CssName("cueBefore")]
    string CueBefore2 { get; set; }

    [CssName("cursor")]
    string Cursor2 { get; set; }

    [CssName("direction")]
    string Direction2 { get; set; }

    [CssName("display")]
    string Display2 { get; set; }

    [CssName("elevation")]
    string Elevation2 { get; set; }

    [CssName("emptyCells")]
    string EmptyCells2 { get; set; }

    /// <summary>
    /// Members sort alphabetically by CSS name, which puts this one between emptyCells and font
    /// where float would fall. It is the only member without the 2 suffix. Float is a reserved word
    /// in scripting languages, so the scripting name is cssFloat.
    /// </summary>
    [CssName("cssFloat")]
    string CssFloat { get; set; }

    /// <summary>
    /// Font is a shorthand over fontStyle, fontVariant, fontWeight, fontSize, lineHeight and
    /// fontFamily, which are each also exposed separately.
    /// </summary>
    [CssName("font")]
    string Font2 { get; set; }

    [CssName("fontFamily")]
    string FontFamily2 { get; set; }

    [CssName("fontSize")]
    string FontSize2 { get; set; }

    [CssName("fontSizeAdjust")]
    string FontSizeAdjust2 { get; set; }

    [CssName("fontStretch")]
    string FontStretch2 { get; set; }

    [CssName("fontStyle")]
    string FontStyle2 { get; set; }

    [CssName("fontVariant")]
    string FontVariant2 { get; set; }

    [CssName("fontWeight")]
    string FontWeight2 { get; set; }

    [CssName("height")]
    string Height2 { get; set; }

    [CssName("left")]
    string Left2 { get; set; }

    [CssName("letterSpacing")]
    string LetterSpacing2 { get; set; }

    [CssName("lineHeight")]
    string LineHeight2 { get; set; }

    /// <summary>
    /// ListStyle combines the three list longhands below it: image, position and type.
    /// </summary>
    [CssName("listStyle")]
    string ListStyle2 { get; set; }

    [CssName("listStyleImage")]
    string ListStyleImage2 { get; set; }

    [CssName("listStylePosition")]
    string ListStylePosition2 { get; set; }

    [CssName("listStyleType")]
    string ListStyleType2 { get; set; }

    /// <summary>
    /// Margin takes one to four values in top, right, bottom, left order, and padding below works
    /// the same way. For example, "5px 10px" gives top and bottom 5px and right and left 10px, and
    /// "1px 2px 3px" gives top 1px, left and right 2px, bottom 3px.
    /// </summary>
    [CssName("margin")]
    string Margin2 { get; set; }

    [CssName("marginTop")]
    string MarginTop2 { get; set; }

    [CssName("marginRight")]
    string MarginRight2 { get; set; }

    [CssName("marginBottom")]
    string MarginBottom2 { get; set; }

    [CssName("marginLeft")]
    string MarginLeft2 { get; set; }

    [CssName("markerOffset")]
    string MarkerOffset2 { get; set; }

    [CssName("marks")]
    string Marks2 { get; set; }

    [CssName("maxHeight")]
    string MaxHeight2 { get; set; }

    [CssName("maxWidth")]
    string MaxWidth2 { get; set; }

    [CssName("minHeight")]
    string MinHeight2 { get; set; }

    [CssName("minWidth")]
    string MinWidth2 { get; set; }

    [CssName("orphans")]
    string Orphans2 { get; set; }

    /// <summary>
    /// Outline combines color, style and width like border does, but has no per-side members here.
    /// </summary>
    [CssName("outline")]
    string Outline2 { get; set; }

    [CssName("outlineColor")]
    string OutlineColor2 { get; set; }

    [CssName("outlineStyle")]
    string OutlineStyle2 { get; set; }

    [CssName("outlineWidth")]
    string OutlineWidth2 { get; set; }

    [CssName("overflow")]
    string Overflow2 { get; set; }

    [CssName("padding")]
    string Padding2 { get; set; }

    [CssName("paddingTop")]
    string PaddingTop2 { get; set; }

    [CssName("paddingRight")]
    string PaddingRight2 { get; set; }

    [CssName("paddingBottom")]
    string PaddingBottom2 { get; set; }

    [CssName("paddingLeft")]
    string PaddingLeft2 { get; set; }

    [CssName("page")]
    string Page2 { get; set; }

    /// <summary>
    /// The three page-break members, together with page, size, marks, orphans and widows, apply to
    /// paged output rather than to continuous screen layout.
    /// </summary>
    [CssName("pageBreakAfter")]
    string PageBreakAfter2 { get; set; }

    [CssName("pageBreakBefore")]
    string PageBreakBefore2 { get; set; }

    [CssName("pageBreakInside")]
    string PageBreakInside2 { get; set; }

    [CssName("pause")]
    string Pause2 { get; set; }

    [CssName("pauseAfter")]
    string PauseAfter2 { get; set; }

    [CssName("pauseBefore")]
    string PauseBefore2 { get; set; }

    [CssName("pitch")]
    string Pitch2 { get; set; }

    [CssName("pitchRange")]
    string PitchRange2 { get; set; }

    [CssName("playDuring")]
    string PlayDuring2 { get; set; }

    /// <summary>
    /// Position works with top, right, bottom and left, which are declared apart from it because of
    /// the alphabetical ordering.
    /// </summary>
    [CssName("position")]
    string Position2 { get; set; }

    [CssName("quotes")]
    string Quotes2 { get; set; }

    [CssName("richness")]
    string Richness2 { get; set; }

    [CssName("right")]
    string Right2 { get; set; }

    [CssName("size")]
    string Size2 { get; set; }

    [CssName("speak")]
    string Speak2 { get; set; }

    [CssName("speakHeader")]
    string SpeakHeader2 { get; set; }

    [CssName("speakNumeral")]
    string SpeakNumeral2 { get; set; }

    [CssName("speakPunctuation")]
    string SpeakPunctuation2 { get; set; }

    [CssName("speechRate")]
    string SpeechRate2 { get; set; }

    [CssName("stress")]
    string Stress2 { get; set; }

    [CssName("tableLayout")]
    string TableLayout2 { get; set; }

    [CssName("textAlign")]
    string TextAlign2 { get; set; }

    [CssName("textDecoration")]
    string TextDecoration2 { get; set; }

    [CssName("textIndent")]
    string TextIndent2 { get; set; }

    [CssName("textShadow")]
    string TextShadow2 { get; set; }

    [CssName("textTransform")]
    string TextTransform2 { get; set; }

    [CssName("top")]
    string Top2 { get; set; }

    [CssName("unicodeBidi")]
    string UnicodeBidi2 { get; set; }

    [CssName("verticalAlign")]
    string VerticalAlign2 { get; set; }

    [CssName("visibility")]
    string Visibility2 { get; set; }

    [CssName("voiceFamily")]
    string VoiceFamily2 { get; set; }

    [CssName("volume")]
    string Volume2 { get; set; }

    [CssName("whiteSpace")]
    string WhiteSpace2 { get; set; }

    [CssName("widows")]
    string Widows2 { get; set; }

    [CssName("width")]
    string Width2 { get; set; }

    [CssName("wordSpacing")]
    string WordSpacing2 { get; set; }

    /// <summary>
    /// ZIndex is a string like every other member, so both "auto" and a number such as "10" are set
    /// as text.
    /// </summary>
    [CssName("zIndex")]
    string ZIndex2 { get; set; }
}
