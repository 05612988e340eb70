/*
 * Declares one read-write string property per CSS property name, from azimuth through zIndex, and
 * tags each with its camelCase spelling through ElementName. Values go in and out as CSS text
 * strings, so any parsing, validation or unit handling rests with the implementer. Aural
 * properties such as azimuth, cue, pause, pitch and volume sit beside visual ones. Shorthand
 * properties are listed next to the longhand parts they cover, so one value can be reachable
 * through more than one member.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[ElementMarker]
[ScriptObject]
[ExtensionKind(ElementKind.Interface)]
internal interface ICssStyleProperties
{
  [ElementName("azimuth")]
  string Azimuth2 { get; set; }

  /// <summary>
  /// In CSS, background is shorthand for the attachment, color, image, position and repeat members
  /// that follow, so those members and this one can describe the same values.
  /// </summary>
  [ElementName("background")]
  string Background2 { get; set; }

  [ElementName("backgroundAttachment")]
  string BackgroundAttachment2 { get; set; }

  [ElementName("backgroundColor")]
  string BackgroundColor2 { get; set; }

  [ElementName("backgroundImage")]
  string BackgroundImage2 { get; set; }

  [ElementName("backgroundPosition")]
  string BackgroundPosition2 { get; set; }

  [ElementName("backgroundRepeat")]
  string BackgroundRepeat2 { get; set; }

  /// <summary>
  /// In CSS, border sets width, style and color on all four sides at once. The per-side and
  /// per-aspect border members below cover the same ground piece by piece.
  /// </summary>
  [ElementName("border")]
  string Border2 { get; set; }

  [ElementName("borderCollapse")]
  string BorderCollapse2 { get; set; }

  /// <summary>
  /// In CSS, borderColor, borderStyle and borderWidth each take one to four values, applied in turn
  /// to the top, right, bottom and left edges.
  /// </summary>
  [ElementName("borderColor")]
  string BorderColor2 { get; set; }

  [ElementName("borderSpacing")]
  string BorderSpacing2 { get; set; }

  [ElementName("borderStyle")]
  string BorderStyle2 { get; set; }

  /// <summary>
  /// Per-side shorthands: borderTop takes width, style and color for the top edge only, and the
  /// right, bottom and left members do the same for their own edges.
  /// </summary>
  [ElementName("borderTop")]
  string BorderTop2 { get; set; }

  [ElementName("borderRight")]
  string BorderRight2 { get; set; }

  [ElementName("borderBottom")]
  string BorderBottom2 { get; set; }

  [ElementName("borderLeft")]
  string BorderLeft2 { get; set; }

  [ElementName("borderTopColor")]
  string BorderTopColor2 { get; set; }

  [ElementName("borderRightColor")]
  string BorderRightColor2 { get; set; }

  [ElementName("borderBottomColor")]
  string BorderBottomColor2 { get; set; }

  [ElementName("borderLeftColor")]
  string BorderLeftColor2 { get; set; }

  [ElementName("borderTopStyle")]
  string BorderTopStyle2 { get; set; }

  [ElementName("borderRightStyle")]
  string BorderRightStyle2 { get; set; }

  [ElementName("borderBottomStyle")]
  string BorderBottomStyle2 { get; set; }

  [ElementName("borderLeftStyle")]
  string BorderLeftStyle2 { get; set; }

  [ElementName("borderTopWidth")]
  string BorderTopWidth2 { get; set; }

  [ElementName("borderRightWidth")]
  string BorderRightWidth2 { get; set; }

  [ElementName("borderBottomWidth")]
  string BorderBottomWidth2 { get; set; }

  [ElementName("borderLeftWidth")]
  string BorderLeftWidth2 { get; set; }

  [ElementName("borderWidth")]
  string BorderWidth2 { get; set; }

  [ElementName("bottom")]
  string Bottom2 { get; set; }

  [ElementName("captionSide")]
  string CaptionSide2 { get; set; }

  [ElementName("clear")]
  string Clear2 { get; set; }

  [ElementName("clip")]
  string Clip2 { get; set; }

  [ElementName("color")]
  string Color2 { get; set; }

  [ElementName("content")]
  string Content2 { get; set; }

  [ElementName("counterIncrement")]
  string CounterIncrement2 { get; set; }

  [ElementName("counterReset")]
  string CounterReset2 { get; set; }

  /// <summary>
  /// In CSS, cue is shorthand for cueBefore and cueAfter, and pause likewise covers pauseBefore and
  /// pauseAfter.
  /// </summary>
  [ElementName("cue")]
  string Cue2 { get; set; }

  [ElementName("cueAfter")]
  string CueAfter2 { get; set; }

  [ElementName("cueBefore")]
  string CueBefore2 { get; set; }

  [ElementName("cursor")]
  string Cursor2 { get; set; }

  [ElementName("direction")]
  string Direction2 { get; set; }

  [ElementName("display")]
  string Display2 { get; set; }

  [ElementName("elevation")]
  string Elevation2 { get; set; }

  [ElementName("emptyCells")]
  string EmptyCells2 { get; set; }

  /// <summary>
  /// Named cssFloat rather than float, because float is a keyword in both C# and JavaScript and
  /// cannot serve as a plain member name.
  /// </summary>
  [ElementName("cssFloat")]
  string CssFloat { get; set; }

  /// <summary>
  /// In CSS, font is shorthand covering fontStyle, fontVariant, fontWeight, fontSize, lineHeight
  /// and fontFamily in a single string.
  /// </summary>
  [ElementName("font")]
  string Font2 { get; set; }

  [ElementName("fontFamily")]
  string FontFamily2 { get; set; }

  [ElementName("fontSize")]
  string FontSize2 { get; set; }

  [ElementName("fontSizeAdjust")]
  string FontSizeAdjust2 { get; set; }

  [ElementName("fontStretch")]
  string FontStretch2 { get; set; }

  [ElementName("fontStyle")]
  string FontStyle2 { get; set; }

  [ElementName("fontVariant")]
  string FontVariant2 { get; set; }

  [ElementName("fontWeight")]
  string FontWeight2 { get; set; }

  [ElementName("height")]
  string Height3 { get; set; }

  [ElementName("left")]
  string Left9 { get; set; }

  [ElementName("letterSpacing")]
  string LetterSpacing2 { get; set; }

  [ElementName("lineHeight")]
  string LineHeight2 { get; set; }

  /// <summary>
  /// In CSS, listStyle combines listStyleImage, listStylePosition and listStyleType.
  /// </summary>
  [ElementName("listStyle")]
  string ListStyle2 { get; set; }

  [ElementName("listStyleImage")]
  string ListStyleImage2 { get; set; }

  [ElementName("listStylePosition")]
  string ListStylePosition2 { get; set; }

  [ElementName("listStyleType")]
  string ListStyleType2 { get; set; }

  /// <summary>
  /// In CSS, margin and padding take one to four values, like the border aspects, and overlap with
  /// their four per-side members.
  /// </summary>
  [ElementName("margin")]
  string Margin2 { get; set; }

  [ElementName("marginTop")]
  string MarginTop2 { get; set; }

  [ElementName("marginRight")]
  string MarginRight2 { get; set; }

  [ElementName("marginBottom")]
  string MarginBottom2 { get; set; }

  [ElementName("marginLeft")]
  string MarginLeft2 { get; set; }

  [ElementName("markerOffset")]
  string MarkerOffset2 { get; set; }

  [ElementName("marks")]
  string Marks2 { get; set; }

  [ElementName("maxHeight")]
  string MaxHeight2 { get; set; }

  [ElementName("maxWidth")]
  string MaxWidth2 { get; set; }

  [ElementName("minHeight")]
  string MinHeight2 { get; set; }

  [ElementName("minWidth")]
  string MinWidth2 { get; set; }

  /// <summary>
  /// In CSS, orphans and widows are integer line counts around a page break, yet here they are
  /// passed as strings like every other member.
  /// </summary>
  [ElementName("orphans")]
  string Orphans2 { get; set; }

  /// <summary>
  /// In CSS, outline is shorthand for outlineColor, outlineStyle and outlineWidth.
  /// </summary>
  [ElementName("outline")]
  string Outline2 { get; set; }

  [ElementName("outlineColor")]
  string OutlineColor2 { get; set; }

  [ElementName("outlineStyle")]
  string OutlineStyle2 { get; set; }

  [ElementName("outlineWidth")]
  string OutlineWidth2 { get; set; }

  [ElementName("overflow")]
  string Overflow2 { get; set; }

  [ElementName("padding")]
  string Padding2 { get; set; }

  [ElementName("paddingTop")]
  string PaddingTop2 { get; set; }

  [ElementName("paddingRight")]
  string PaddingRight2 { get; set; }

  [ElementName("paddingBottom")]
  string PaddingBottom2 { get; set; }

  [ElementName("paddingLeft")]
  string PaddingLeft2 { get; set; }

  [ElementName("page")]
  string Page2 { get; set; }

  [ElementName("pageBreakAfter")]
  string PageBreakAfter2 { get; set; }

  [ElementName("pageBreakBefore")]
  string PageBreakBefore2 { get; set; }

  [ElementName("pageBreakInside")]
  string PageBreakInside2 { get; set; }

  [ElementName("pause")]
  string Pause2 { get; set; }

  [ElementName("pauseAfter")]
  string PauseAfter2 { get; set; }

  [ElementName("pauseBefore")]
  string PauseBefore2 { get; set; }

  [ElementName("pitch")]
  string Pitch2 { get; set; }

  [ElementName("pitchRange")]
  string PitchRange2 { get; set; }

  [ElementName("playDuring")]
  string PlayDuring2 { get; set; }

  /// <summary>
  /// In CSS, position decides how the top, right, bottom and left offset members are applied to a
  /// box.
  /// </summary>
  [ElementName("position")]
  string Position3 { get; set; }

  [ElementName("quotes")]
  string Quotes2 { get; set; }

  [ElementName("richness")]
  string Richness2 { get; set; }

  [ElementName("right")]
  string Right2 { get; set; }

  [ElementName("size")]
  string Size2 { get; set; }

  [ElementName("speak")]
  string Speak2 { get; set; }

  [ElementName("speakHeader")]
  string SpeakHeader2 { get; set; }

  [ElementName("speakNumeral")]
  string SpeakNumeral2 { get; set; }

  [ElementName("speakPunctuation")]
  string SpeakPunctuation2 { get; set; }

  [ElementName("speechRate")]
  string SpeechRate2 { get; set; }

  [ElementName("stress")]
  string Stress2 { get; set; }

  [ElementName("tableLayout")]
  string TableLayout2 { get; set; }

  [ElementName("textAlign")]
  string TextAlign2 { get; set; }

  [ElementName("textDecoration")]
  string TextDecoration2 { get; set; }

  [ElementName("textIndent")]
  string TextIndent2 { get; set; }

  [ElementName("textShadow")]
  string TextShadow2 { get; set; }

  [ElementName("textTransform")]
  string TextTransform2 { get; set; }

  [ElementName("top")]
  string Top2 { get; set; }

  [ElementName("unicodeBidi")]
  string UnicodeBidi2 { get; set; }

  [ElementName("verticalAlign")]
  string VerticalAlign2 { get; set; }

  [ElementName("visibility")]
  string Visibility2 { get; set; }

  [ElementName("voiceFamily")]
  string VoiceFamily2 { get; set; }

  [ElementName("volume")]
  string Volume2 { get; set; }

  [ElementName("whiteSpace")]
  string WhiteSpace2 { get; set; }

  [ElementName("widows")]
  string Widows2 { get; set; }

  [ElementName("width")]
  string Width3 { get; set; }

  [ElementName("wordSpacing")]
  string WordSpacing2 { get; set; }

  /// <summary>
  /// In CSS, zIndex is an integer or auto, yet it is typed as string here like every other member.
  /// </summary>
  [ElementName("zIndex")]
  string ZIndex2 { get; set; }
}
