/*
 * Script and COM view of a CSS style declaration in which each CSS property is a string that can
 * be read and written. Every member carries an SvgElement attribute naming its camelCase script
 * identifier, so script reaches BackgroundColor2 as backgroundColor. Values stay as text: nothing
 * in the interface parses lengths, colours or numbers, and any conversion belongs to the
 * implementing type. The members follow the CSS 2 property list, including its aural and
 * paged-media properties. Shorthands sit beside their longhands, and the interface itself declares
 * no link between them.
 */
using System.Runtime.InteropServices;


#nullable disable
#pragma warning disable CS1591
[ComVisible(true)]
[Scriptable]
[Dom]
[ElementKind(ApiLevel.Code)]
internal interface ICssStyleDeclaration
{
  /// <summary>
  /// Azimuth opens the aural group, which also covers cue, elevation, pause, pitch, playDuring,
  /// richness, speak, speechRate, stress, voiceFamily and volume. These members are mixed in among
  /// the visual ones in roughly alphabetical order and hold plain text like the rest.
  /// </summary>
  [SvgElement("azimuth")]
  string Azimuth2 { get; set; }

  /// <summary>
  /// background is the shorthand, and the five members after it carry its parts one at a time, for
  /// example backgroundColor holding a string such as "red".
  /// </summary>
  [SvgElement("background")]
  string Background2 { get; set; }

  [SvgElement("backgroundAttachment")]
  string BackgroundAttachment2 { get; set; }

  [SvgElement("backgroundColor")]
  string BackgroundColor2 { get; set; }

  [SvgElement("backgroundImage")]
  string BackgroundImage2 { get; set; }

  [SvgElement("backgroundPosition")]
  string BackgroundPosition2 { get; set; }

  [SvgElement("backgroundRepeat")]
  string BackgroundRepeat2 { get; set; }

  /// <summary>
  /// border is the four-side shorthand. It is followed by the table-related borderCollapse and
  /// borderSpacing and by borderColor and borderStyle, with borderWidth further down, each declared
  /// as an independent string.
  /// </summary>
  [SvgElement("border")]
  string Border2 { get; set; }

  [SvgElement("borderCollapse")]
  string BorderCollapse2 { get; set; }

  [SvgElement("borderColor")]
  string BorderColor2 { get; set; }

  [SvgElement("borderSpacing")]
  string BorderSpacing2 { get; set; }

  [SvgElement("borderStyle")]
  string BorderStyle2 { get; set; }

  /// <summary>
  /// The per-side shorthands come first, then the same four sides for colour, style and width. Each
  /// side is its own property, with no declared link between a side shorthand and its longhands.
  /// </summary>
  [SvgElement("borderTop")]
  string BorderTop2 { get; set; }

  [SvgElement("borderRight")]
  string BorderRight2 { get; set; }

  [SvgElement("borderBottom")]
  string BorderBottom2 { get; set; }

  [SvgElement("borderLeft")]
  string BorderLeft2 { get; set; }

  [SvgElement("borderTopColor")]
  string BorderTopColor2 { get; set; }

  [SvgElement("borderRightColor")]
  string BorderRightColor2 { get; set; }

  [SvgElement("borderBottomColor")]
  string BorderBottomColor2 { get; set; }

  [SvgElement("borderLeftColor")]
  string BorderLeftColor2 { get; set; }

  [SvgElement("borderTopStyle")]
  string BorderTopStyle2 { get; set; }

  [SvgElement("borderRightStyle")]
  string BorderRightStyle2 { get; set; }

  [SvgElement("borderBottomStyle")]
  string BorderBottomStyle2 { get; set; }

  [SvgElement("borderLeftStyle")]
  string BorderLeftStyle2 { get; set; }

  [SvgElement("borderTopWidth")]
  string BorderTopWidth2 { get; set; }

  [SvgElement("borderRightWidth")]
  string BorderRightWidth2 { get; set; }

  [SvgElement("borderBottomWidth")]
  string BorderBottomWidth2 { get; set; }

  [SvgElement("borderLeftWidth")]
  string BorderLeftWidth2 { get; set; }

  [SvgElement("borderWidth")]
  string BorderWidth2 { get; set; }

  /// <summary>
  /// bottom, left, right and top are offset properties; as strings they carry the unit in the text,
  /// such as "10px" rather than the number 10.
  /// </summary>
  [SvgElement("bottom")]
  string Bottom2 { get; set; }

  [SvgElement("captionSide")]
  string CaptionSide2 { get; set; }

  [SvgElement("clear")]
  string Clear2 { get; set; }

  [SvgElement("clip")]
  string Clip2 { get; set; }

  [SvgElement("color")]
  string Color2 { get; set; }

  [SvgElement("content")]
  string Content2 { get; set; }

  [SvgElement("counterIncrement")]
  string CounterIncrement2 { get; set; }

  [SvgElement("counterReset")]
  string CounterReset2 { get; set; }

  [SvgElement("cue")]
  string Cue2 { get; set; }

  [SvgElement("cueAfter")]
  string CueAfter2 { get; set; }

  [SvgElement("cueBefore")]
  string CueBefore2 { get; set; }

  [SvgElement("cursor")]
  string Cursor2 { get; set; }

  [SvgElement("direction")]
  string Direction2 { get; set; }

  [SvgElement("display")]
  string Display2 { get; set; }

  [SvgElement("elevation")]
  string Elevation2 { get; set; }

  [SvgElement("emptyCells")]
  string EmptyCells2 { get; set; }

  /// <summary>
  /// This is the only member whose C# name has no trailing 2, and its script name is cssFloat
  /// rather than the CSS property name float. Code that derives script names from CSS names by a
  /// rule must treat it as an exception.
  /// </summary>
  [SvgElement("cssFloat")]
  string CssFloat { get; set; }

  /// <summary>
  /// font is the shorthand; the fontFamily through fontWeight members that follow expose the
  /// individual font properties.
  /// </summary>
  [SvgElement("font")]
  string Font2 { get; set; }

  [SvgElement("fontFamily")]
  string FontFamily2 { get; set; }

  [SvgElement("fontSize")]
  string FontSize2 { get; set; }

  [SvgElement("fontSizeAdjust")]
  string FontSizeAdjust2 { get; set; }

  [SvgElement("fontStretch")]
  string FontStretch2 { get; set; }

  [SvgElement("fontStyle")]
  string FontStyle2 { get; set; }

  [SvgElement("fontVariant")]
  string FontVariant2 { get; set; }

  [SvgElement("fontWeight")]
  string FontWeight2 { get; set; }

  /// <summary>
  /// height, width and their min and max variants accept keywords such as "auto" or percentages
  /// such as "50%" as well as lengths, which a string holds without any conversion.
  /// </summary>
  [SvgElement("height")]
  string Height2 { get; set; }

  [SvgElement("left")]
  string Left2 { get; set; }

  [SvgElement("letterSpacing")]
  string LetterSpacing2 { get; set; }

  [SvgElement("lineHeight")]
  string LineHeight2 { get; set; }

  /// <summary>
  /// listStyle is the shorthand for the image, position and type members after it.
  /// </summary>
  [SvgElement("listStyle")]
  string ListStyle2 { get; set; }

  [SvgElement("listStyleImage")]
  string ListStyleImage2 { get; set; }

  [SvgElement("listStylePosition")]
  string ListStylePosition2 { get; set; }

  [SvgElement("listStyleType")]
  string ListStyleType2 { get; set; }

  /// <summary>
  /// Under CSS rules margin takes one to four space-separated values in one string, so "1px 2px"
  /// sets top and bottom to 1px and left and right to 2px. The per-side members follow.
  /// </summary>
  [SvgElement("margin")]
  string Margin2 { get; set; }

  [SvgElement("marginTop")]
  string MarginTop2 { get; set; }

  [SvgElement("marginRight")]
  string MarginRight2 { get; set; }

  [SvgElement("marginBottom")]
  string MarginBottom2 { get; set; }

  [SvgElement("marginLeft")]
  string MarginLeft2 { get; set; }

  [SvgElement("markerOffset")]
  string MarkerOffset2 { get; set; }

  [SvgElement("marks")]
  string Marks2 { get; set; }

  [SvgElement("maxHeight")]
  string MaxHeight2 { get; set; }

  [SvgElement("maxWidth")]
  string MaxWidth2 { get; set; }

  [SvgElement("minHeight")]
  string MinHeight2 { get; set; }

  [SvgElement("minWidth")]
  string MinWidth2 { get; set; }

  /// <summary>
  /// orphans and widows take an integer count, which is still passed as text here, such as "2".
  /// </summary>
  [SvgElement("orphans")]
  string Orphans2 { get; set; }

  /// <summary>
  /// outline is the shorthand for outlineColor, outlineStyle and outlineWidth.
  /// </summary>
  [SvgElement("outline")]
  string Outline2 { get; set; }

  [SvgElement("outlineColor")]
  string OutlineColor2 { get; set; }

  [SvgElement("outlineStyle")]
  string OutlineStyle2 { get; set; }

  [SvgElement("outlineWidth")]
  string OutlineWidth2 { get; set; }

  [SvgElement("overflow")]
  string Overflow2 { get; set; }

  /// <summary>
  /// padding follows the same one-to-four value rule as margin, with the per-side members after it.
  /// </summary>
  [SvgElement("padding")]
  string Padding2 { get; set; }

  [SvgElement("paddingTop")]
  string PaddingTop2 { get; set; }

  [SvgElement("paddingRight")]
  string PaddingRight2 { get; set; }

  [SvgElement("paddingBottom")]
  string PaddingBottom2 { get; set; }

  [SvgElement("paddingLeft")]
  string PaddingLeft2 { get; set; }

  /// <summary>
  /// page and the three pageBreak members, together with marks and size, are paged-media
  /// properties.
  /// </summary>
  [SvgElement("page")]
  string Page2 { get; set; }

  [SvgElement("pageBreakAfter")]
  string PageBreakAfter2 { get; set; }

  [SvgElement("pageBreakBefore")]
  string PageBreakBefore2 { get; set; }

  [SvgElement("pageBreakInside")]
  string PageBreakInside2 { get; set; }

  [SvgElement("pause")]
  string Pause2 { get; set; }

  [SvgElement("pauseAfter")]
  string PauseAfter2 { get; set; }

  [SvgElement("pauseBefore")]
  string PauseBefore2 { get; set; }

  [SvgElement("pitch")]
  string Pitch2 { get; set; }

  [SvgElement("pitchRange")]
  string PitchRange2 { get; set; }

  [SvgElement("playDuring")]
  string PlayDuring2 { get; set; }

  /// <summary>
  /// position works with the bottom, left, right and top offsets and with zIndex.
  /// </summary>
  [SvgElement("position")]
  string Position2 { get; set; }

  [SvgElement("quotes")]
  string Quotes2 { get; set; }

  [SvgElement("richness")]
  string Richness2 { get; set; }

  [SvgElement("right")]
  string Right2 { get; set; }

  [SvgElement("size")]
  string Size2 { get; set; }

  [SvgElement("speak")]
  string Speak2 { get; set; }

  [SvgElement("speakHeader")]
  string SpeakHeader2 { get; set; }

  [SvgElement("speakNumeral")]
  string SpeakNumeral2 { get; set; }

  [SvgElement("speakPunctuation")]
  string SpeakPunctuation2 { get; set; }

  [SvgElement("speechRate")]
  string SpeechRate2 { get; set; }

  [SvgElement("stress")]
  string Stress2 { get; set; }

  [SvgElement("tableLayout")]
  string TableLayout2 { get; set; }

  [SvgElement("textAlign")]
  string TextAlign2 { get; set; }

  [SvgElement("textDecoration")]
  string TextDecoration2 { get; set; }

  [SvgElement("textIndent")]
  string TextIndent2 { get; set; }

  [SvgElement("textShadow")]
  string TextShadow2 { get; set; }

  [SvgElement("textTransform")]
  string TextTransform2 { get; set; }

  [SvgElement("top")]
  string Top2 { get; set; }

  /// <summary>
  /// unicodeBidi works with the direction member above on bidirectional text.
  /// </summary>
  [SvgElement("unicodeBidi")]
  string UnicodeBidi2 { get; set; }

  [SvgElement("verticalAlign")]
  string VerticalAlign2 { get; set; }

  [SvgElement("visibility")]
  string Visibility2 { get; set; }

  [SvgElement("voiceFamily")]
  string VoiceFamily2 { get; set; }

  [SvgElement("volume")]
  string Volume2 { get; set; }

  [SvgElement("whiteSpace")]
  string WhiteSpace2 { get; set; }

  [SvgElement("widows")]
  string Widows2 { get; set; }

  [SvgElement("width")]
  string Width2 { get; set; }

  [SvgElement("wordSpacing")]
  string WordSpacing2 { get; set; }

  /// <summary>
  /// zIndex is numeric in CSS but is typed as string like every other member. A caller therefore
  /// sets "3" rather than 3, and has to parse the text to compare stacking order.
  /// </summary>
  [SvgElement("zIndex")]
  string ZIndex2 { get; set; }
}
