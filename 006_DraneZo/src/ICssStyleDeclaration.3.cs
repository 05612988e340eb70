/*
 * Script-visible CSS style declaration with one read/write string property per CSS property. Each
 * DomName attribute gives the camelCase name scripts see, while the C# name adds a 2 suffix.
 * Values travel as raw text, so "12px", "red" or "auto" all pass through the type system
 * unchanged, and any parsing or checking is up to implementers. Shorthands and their longhands
 * appear side by side as independent properties.
 */
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[Exposed]
[Scriptable]
[ApiVersion(ApiVersionKind.Level3)]
internal interface ICssStyleDeclaration
{
  /// <summary>
  /// azimuth opens the aural group (with cue, elevation, pause, pitch, richness, speak, stress,
  /// speechRate, voiceFamily and volume); in CSS these govern speech rendering, not visual layout.
  /// </summary>
  [DomName("azimuth")]
  string Azimuth2 { get; set; }

  /// <summary>
  /// background is the CSS shorthand for the five background longhands declared after it; both the
  /// shorthand and each longhand have their own property here.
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
  /// border is the shorthand for width, style and color on all sides; borderTop to borderLeft are
  /// per-side shorthands, and the twelve properties after borderLeft are the longhands, four sides
  /// times three aspects.
  /// </summary>
  [DomName("border")]
  string Border2 { get; set; }

  /// <summary>
  /// borderCollapse, borderSpacing, captionSide, emptyCells and tableLayout are the CSS table
  /// properties.
  /// </summary>
  [DomName("borderCollapse")]
  string BorderCollapse2 { get; set; }

  [DomName("borderColor")]
  string BorderColor2 { get; set; }

  [DomName("borderSpacing")]
  string BorderSpacing2 { get; set; }

  [DomName("borderStyle")]
  string BorderStyle2 { get; set; }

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
  /// bottom, left, right and top are box offsets, which in CSS only take effect when position is
  /// not static.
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
  /// Only member without the 2 suffix. The DOM name is cssFloat rather than float because float is
  /// a reserved word in scripting, so this is how scripts reach the CSS float property.
  /// </summary>
  [DomName("cssFloat")]
  string CssFloat { get; set; }

  /// <summary>
  /// font is the shorthand; the seven font properties that follow it can also be set one at a time.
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
  /// These three are CSS Grid properties. Track lists such as "1fr 2fr" and quoted area names such
  /// as "\"a b\"" are still passed as single strings.
  /// </summary>
  [DomName("gridTemplateColumns")]
  string GridTemplateColumns2 { get; set; }

  [DomName("gridTemplateRows")]
  string GridTemplateRows2 { get; set; }

  [DomName("gridTemplateAreas")]
  string GridTemplateAreas2 { get; set; }

  /// <summary>
  /// Lengths keep their unit inside the string, for example "120px" or "50%", so no separate unit
  /// value is stored.
  /// </summary>
  [DomName("height")]
  string Height2 { get; set; }

  [DomName("left")]
  string Left2 { get; set; }

  [DomName("letterSpacing")]
  string LetterSpacing2 { get; set; }

  [DomName("lineHeight")]
  string LineHeight2 { get; set; }

  [DomName("listStyle")]
  string ListStyle2 { get; set; }

  [DomName("listStyleImage")]
  string ListStyleImage2 { get; set; }

  [DomName("listStylePosition")]
  string ListStylePosition2 { get; set; }

  [DomName("listStyleType")]
  string ListStyleType2 { get; set; }

  /// <summary>
  /// margin accepts one to four values. In CSS, "1px 2px" gives top and bottom 1px and left and
  /// right 2px, and padding follows the same rule.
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
  /// orphans and widows are integers in CSS, with an initial value of 2, but are typed as string
  /// like every other property here.
  /// </summary>
  [DomName("orphans")]
  string Orphans2 { get; set; }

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

  [DomName("page")]
  string Page2 { get; set; }

  /// <summary>
  /// pageBreakAfter, pageBreakBefore and pageBreakInside belong to paged media, together with page,
  /// size and marks.
  /// </summary>
  [DomName("pageBreakAfter")]
  string PageBreakAfter2 { get; set; }

  [DomName("pageBreakBefore")]
  string PageBreakBefore2 { get; set; }

  [DomName("pageBreakInside")]
  string PageBreakInside2 { get; set; }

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
  /// In CSS zIndex is an integer or "auto", here carried as text.
  /// </summary>
  [DomName("zIndex")]
  string ZIndex2 { get; set; }
}
