/*
 * Exposes an element's CSS style declarations to scripts and COM as string properties, one for
 * each CSS 2 property plus three grid template properties. Each DomName attribute gives the
 * camel-case name that scripts use, while most C# names end in 2. Every value is a plain string,
 * so the interface itself neither parses nor checks values. An implementation decides how
 * shorthand and longhand members relate, and what reading an unset property returns.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[Scriptable]
[ComType(ExposureLevel.All)]
internal interface ICssContainer
{
    /// <summary>
    /// azimuth, cue, elevation, pause, pitch, pitchRange, playDuring, richness, speak, speechRate,
    /// stress, voiceFamily and volume are CSS 2 aural properties. They govern speech output rather
    /// than layout.
    /// </summary>
    [DomName("azimuth")]
    string Azimuth2 { get; set; }
    /// <summary>
    /// In CSS, background is a shorthand that covers the attachment, color, image, position and
    /// repeat members that follow it.
    /// </summary>
    [DomName("background")]
    string Background2 { get; set; }
    [DomName("backgroundAttachment")]
    string BackgroundAttachment2 { get; set; }
    [DomName("backgroundColor")]
    string BackgroundColor2 { get; set; }
    [DomName("backgroundImage")]
    string BackgroundImage2 { get; set; }
    [DomName("backgroundPosition")]
    string BackgroundPosition2 { get; set; }
    [DomName("backgroundRepeat")]
    string BackgroundRepeat2 { get; set; }
    /// <summary>
    /// border is a shorthand over color, style and width for all four sides. borderColor,
    /// borderStyle and borderWidth each set one aspect for every side at once.
    /// </summary>
    [DomName("border")]
    string Border2 { get; set; }
    [DomName("borderCollapse")]
    string BorderCollapse2 { get; set; }
    [DomName("borderColor")]
    string BorderColor2 { get; set; }
    [DomName("borderSpacing")]
    string BorderSpacing2 { get; set; }
    [DomName("borderStyle")]
    string BorderStyle2 { get; set; }
    /// <summary>
    /// borderTop through borderLeft are per-side shorthands. The next twelve members each set one
    /// aspect, color, style or width, of a single side.
    /// </summary>
    [DomName("borderTop")]
    string BorderTop2 { get; set; }
    [DomName("borderRight")]
    string BorderRight2 { get; set; }
    [DomName("borderBottom")]
    string BorderBottom2 { get; set; }
    [DomName("borderLeft")]
    string BorderLeft2 { get; set; }
    [DomName("borderTopColor")]
    string BorderTopColor2 { get; set; }
    [DomName("borderRightColor")]
    string BorderRightColor2 { get; set; }
    [DomName("borderBottomColor")]
    string BorderBottomColor2 { get; set; }
    [DomName("borderLeftColor")]
    string BorderLeftColor2 { get; set; }
    [DomName("borderTopStyle")]
    string BorderTopStyle2 { get; set; }
    [DomName("borderRightStyle")]
    string BorderRightStyle2 { get; set; }
    [DomName("borderBottomStyle")]
    string BorderBottomStyle2 { get; set; }
    [DomName("borderLeftStyle")]
    string BorderLeftStyle2 { get; set; }
    [DomName("borderTopWidth")]
    string BorderTopWidth2 { get; set; }
    [DomName("borderRightWidth")]
    string BorderRightWidth2 { get; set; }
    [DomName("borderBottomWidth")]
    string BorderBottomWidth2 { get; set; }
    [DomName("borderLeftWidth")]
    string BorderLeftWidth2 { get; set; }
    [DomName("borderWidth")]
    string BorderWidth2 { get; set; }
    /// <summary>
    /// bottom, left, right and top are offsets. Their effect depends on the value of the position
    /// member.
    /// </summary>
    [DomName("bottom")]
    string Bottom2 { get; set; }
    [DomName("captionSide")]
    string CaptionSide2 { get; set; }
    [DomName("clear")]
    string Clear2 { get; set; }
    [DomName("clip")]
    string Clip2 { get; set; }
    [DomName("color")]
    string Color2 { get; set; }
    [DomName("content")]
    string Content2 { get; set; }
    [DomName("counterIncrement")]
    string CounterIncrement2 { get; set; }
    [DomName("counterReset")]
    string CounterReset2 { get; set; }
    [DomName("cue")]
    string Cue2 { get; set; }
    [DomName("cueAfter")]
    string CueAfter2 { get; set; }
    [DomName("cueBefore")]
    string CueBefore2 { get; set; }
    [DomName("cursor")]
    string Cursor2 { get; set; }
    [DomName("direction")]
    string Direction2 { get; set; }
    [DomName("display")]
    string Display2 { get; set; }
    [DomName("elevation")]
    string Elevation2 { get; set; }
    [DomName("emptyCells")]
    string EmptyCells2 { get; set; }
    /// <summary>
    /// This is the only member without the 2 suffix, and its script name is cssFloat rather than
    /// float.
    /// </summary>
    [DomName("cssFloat")]
    string CssFloat { get; set; }
    /// <summary>
    /// font is a shorthand over the family, size, style, variant and weight members below, together
    /// with lineHeight.
    /// </summary>
    [DomName("font")]
    string Font2 { get; set; }
    [DomName("fontFamily")]
    string FontFamily2 { get; set; }
    [DomName("fontSize")]
    string FontSize2 { get; set; }
    [DomName("fontSizeAdjust")]
    string FontSizeAdjust2 { get; set; }
    [DomName("fontStretch")]
    string FontStretch2 { get; set; }
    [DomName("fontStyle")]
    string FontStyle2 { get; set; }
    [DomName("fontVariant")]
    string FontVariant2 { get; set; }
    [DomName("fontWeight")]
    string FontWeight2 { get; set; }
    /// <summary>
    /// The three grid template members come from CSS Grid Layout, not CSS 2. Their track lists or
    /// area names arrive as text.
    /// </summary>
    [DomName("gridTemplateColumns")]
    string GridTemplateColumns2 { get; set; }
    [DomName("gridTemplateRows")]
    string GridTemplateRows2 { get; set; }
    [DomName("gridTemplateAreas")]
    string GridTemplateAreas2 { get; set; }
    [DomName("height")]
    string Height2 { get; set; }
    [DomName("left")]
    string Left2 { get; set; }
    [DomName("letterSpacing")]
    string LetterSpacing2 { get; set; }
    [DomName("lineHeight")]
    string LineHeight2 { get; set; }
    /// <summary>
    /// listStyle is a shorthand over the image, position and type members that follow it.
    /// </summary>
    [DomName("listStyle")]
    string ListStyle2 { get; set; }
    [DomName("listStyleImage")]
    string ListStyleImage2 { get; set; }
    [DomName("listStylePosition")]
    string ListStylePosition2 { get; set; }
    [DomName("listStyleType")]
    string ListStyleType2 { get; set; }
    /// <summary>
    /// margin, like padding, takes one to four side values in the order top, right, bottom, left.
    /// For example, "1px 2px" gives 1px to the top and bottom and 2px to the right and left.
    /// </summary>
    [DomName("margin")]
    string Margin2 { get; set; }
    [DomName("marginTop")]
    string MarginTop2 { get; set; }
    [DomName("marginRight")]
    string MarginRight2 { get; set; }
    [DomName("marginBottom")]
    string MarginBottom2 { get; set; }
    [DomName("marginLeft")]
    string MarginLeft2 { get; set; }
    [DomName("markerOffset")]
    string MarkerOffset2 { get; set; }
    [DomName("marks")]
    string Marks2 { get; set; }
    [DomName("maxHeight")]
    string MaxHeight2 { get; set; }
    [DomName("maxWidth")]
    string MaxWidth2 { get; set; }
    [DomName("minHeight")]
    string MinHeight2 { get; set; }
    [DomName("minWidth")]
    string MinWidth2 { get; set; }
    /// <summary>
    /// orphans and widows hold line counts, but as strings, so a count of two arrives as the text
    /// "2".
    /// </summary>
    [DomName("orphans")]
    string Orphans2 { get; set; }
    /// <summary>
    /// outline is a shorthand over outlineColor, outlineStyle and outlineWidth.
    /// </summary>
    [DomName("outline")]
    string Outline2 { get; set; }
    [DomName("outlineColor")]
    string OutlineColor2 { get; set; }
    [DomName("outlineStyle")]
    string OutlineStyle2 { get; set; }
    [DomName("outlineWidth")]
    string OutlineWidth2 { get; set; }
    [DomName("overflow")]
    string Overflow2 { get; set; }
    [DomName("padding")]
    string Padding2 { get; set; }
    [DomName("paddingTop")]
    string PaddingTop2 { get; set; }
    [DomName("paddingRight")]
    string PaddingRight2 { get; set; }
    [DomName("paddingBottom")]
    string PaddingBottom2 { get; set; }
    [DomName("paddingLeft")]
    string PaddingLeft2 { get; set; }
    /// <summary>
    /// page and size belong to paged media. The three pageBreak members control where page breaks
    /// may fall.
    /// </summary>
    [DomName("page")]
    string Page2 { get; set; }
    [DomName("pageBreakAfter")]
    string PageBreakAfter2 { get; set; }
    [DomName("pageBreakBefore")]
    string PageBreakBefore2 { get; set; }
    [DomName("pageBreakInside")]
    string PageBreakInside2 { get; set; }
    /// <summary>
    /// pause, like cue, is a shorthand over its Before and After members.
    /// </summary>
    [DomName("pause")]
    string Pause2 { get; set; }
    [DomName("pauseAfter")]
    string PauseAfter2 { get; set; }
    [DomName("pauseBefore")]
    string PauseBefore2 { get; set; }
    [DomName("pitch")]
    string Pitch2 { get; set; }
    [DomName("pitchRange")]
    string PitchRange2 { get; set; }
    [DomName("playDuring")]
    string PlayDuring2 { get; set; }
    /// <summary>
    /// position picks the positioning scheme, such as static, relative, absolute or fixed, that
    /// gives meaning to top, right, bottom and left.
    /// </summary>
    [DomName("position")]
    string Position2 { get; set; }
    [DomName("quotes")]
    string Quotes2 { get; set; }
    [DomName("richness")]
    string Richness2 { get; set; }
    [DomName("right")]
    string Right2 { get; set; }
    [DomName("size")]
    string Size2 { get; set; }
    [DomName("speak")]
    string Speak2 { get; set; }
    [DomName("speakHeader")]
    string SpeakHeader2 { get; set; }
    [DomName("speakNumeral")]
    string SpeakNumeral2 { get; set; }
    [DomName("speakPunctuation")]
    string SpeakPunctuation2 { get; set; }
    [DomName("speechRate")]
    string SpeechRate2 { get; set; }
    [DomName("stress")]
    string Stress2 { get; set; }
    [DomName("tableLayout")]
    string TableLayout2 { get; set; }
    [DomName("textAlign")]
    string TextAlign2 { get; set; }
    [DomName("textDecoration")]
    string TextDecoration2 { get; set; }
    [DomName("textIndent")]
    string TextIndent2 { get; set; }
    [DomName("textShadow")]
    string TextShadow2 { get; set; }
    [DomName("textTransform")]
    string TextTransform2 { get; set; }
    [DomName("top")]
    string Top2 { get; set; }
    [DomName("unicodeBidi")]
    string UnicodeBidi2 { get; set; }
    [DomName("verticalAlign")]
    string VerticalAlign2 { get; set; }
    [DomName("visibility")]
    string Visibility2 { get; set; }
    [DomName("voiceFamily")]
    string VoiceFamily2 { get; set; }
    [DomName("volume")]
    string Volume2 { get; set; }
    [DomName("whiteSpace")]
    string WhiteSpace2 { get; set; }
    [DomName("widows")]
    string Widows2 { get; set; }
    [DomName("width")]
    string Width2 { get; set; }
    [DomName("wordSpacing")]
    string WordSpacing2 { get; set; }
    /// <summary>
    /// zIndex is text like every other member, so a caller that needs a numeric stacking order has
    /// to parse it.
    /// </summary>
    [DomName("zIndex")]
    string ZIndex2 { get; set; }
}
