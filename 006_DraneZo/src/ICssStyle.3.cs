/*
 * COM-visible script contract for a style declaration with one read/write string property per CSS
 * 2 property, each mapped by its ApiName attribute to the camelCase name scripts use while the C#
 * name carries a trailing 2. Every value travels as CSS text, so a width is exchanged as "10px"
 * and a z-index as "auto" or "3" rather than as a number.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Dom]
[Definition]
[ComponentVersion(AttributeTarget.Level3)]
internal interface ICssStyle
{
	/// <summary>
	/// Azimuth, cue, elevation, pause, pitch, pitchRange, playDuring, richness, speak, speechRate,
	/// stress, voiceFamily and volume are CSS 2 aural properties for spoken output.
	/// </summary>
	[ApiName("azimuth")]
	string Azimuth2 { get; set; }

	/// <summary>
	/// In CSS, background is a shorthand over the attachment, color, image, position and repeat
	/// longhands that follow; this interface declares each as an independent string and links none
	/// of them.
	/// </summary>
	[ApiName("background")]
	string Background2 { get; set; }

	[ApiName("backgroundAttachment")]
	string BackgroundAttachment2 { get; set; }

	[ApiName("backgroundColor")]
	string BackgroundColor2 { get; set; }

	[ApiName("backgroundImage")]
	string BackgroundImage2 { get; set; }

	[ApiName("backgroundPosition")]
	string BackgroundPosition2 { get; set; }

	[ApiName("backgroundRepeat")]
	string BackgroundRepeat2 { get; set; }

	/// <summary>
	/// In CSS, border sets width, style and color on all four sides, borderTop through borderLeft
	/// do so per side, and borderColor, borderStyle and borderWidth per aspect, down to per-side
	/// longhands such as borderTopColor.
	/// </summary>
	[ApiName("border")]
	string Border2 { get; set; }

	[ApiName("borderCollapse")]
	string BorderCollapse2 { get; set; }

	[ApiName("borderColor")]
	string BorderColor2 { get; set; }

	[ApiName("borderSpacing")]
	string BorderSpacing2 { get; set; }

	[ApiName("borderStyle")]
	string BorderStyle2 { get; set; }

	[ApiName("borderTop")]
	string BorderTop2 { get; set; }

	[ApiName("borderRight")]
	string BorderRight2 { get; set; }

	[ApiName("borderBottom")]
	string BorderBottom2 { get; set; }

	[ApiName("borderLeft")]
	string BorderLeft2 { get; set; }

	[ApiName("borderTopColor")]
	string BorderTopColor2 { get; set; }

	[ApiName("borderRightColor")]
	string BorderRightColor2 { get; set; }

	[ApiName("borderBottomColor")]
	string BorderBottomColor2 { get; set; }

	[ApiName("borderLeftColor")]
	string BorderLeftColor2 { get; set; }

	[ApiName("borderTopStyle")]
	string BorderTopStyle2 { get; set; }

	[ApiName("borderRightStyle")]
	string BorderRightStyle2 { get; set; }

	[ApiName("borderBottomStyle")]
	string BorderBottomStyle2 { get; set; }

	[ApiName("borderLeftStyle")]
	string BorderLeftStyle2 { get; set; }

	[ApiName("borderTopWidth")]
	string BorderTopWidth2 { get; set; }

	[ApiName("borderRightWidth")]
	string BorderRightWidth2 { get; set; }

	[ApiName("borderBottomWidth")]
	string BorderBottomWidth2 { get; set; }

	[ApiName("borderLeftWidth")]
	string BorderLeftWidth2 { get; set; }

	[ApiName("borderWidth")]
	string BorderWidth2 { get; set; }

	/// <summary>
	/// In CSS, bottom, left, right and top offset a box only when position is other than static.
	/// </summary>
	[ApiName("bottom")]
	string Bottom2 { get; set; }

	[ApiName("captionSide")]
	string CaptionSide2 { get; set; }

	[ApiName("clear")]
	string Clear2 { get; set; }

	/// <summary>
	/// In CSS 2, clip takes a rect(top, right, bottom, left) string or the keyword auto.
	/// </summary>
	[ApiName("clip")]
	string Clip2 { get; set; }

	[ApiName("color")]
	string Color2 { get; set; }

	[ApiName("content")]
	string Content2 { get; set; }

	/// <summary>
	/// Counter values pair names with optional integers, e.g. "chapter 1 section" for
	/// counterIncrement adds 1 to chapter and the default 1 to section.
	/// </summary>
	[ApiName("counterIncrement")]
	string CounterIncrement2 { get; set; }

	[ApiName("counterReset")]
	string CounterReset2 { get; set; }

	[ApiName("cue")]
	string Cue2 { get; set; }

	[ApiName("cueAfter")]
	string CueAfter2 { get; set; }

	[ApiName("cueBefore")]
	string CueBefore2 { get; set; }

	[ApiName("cursor")]
	string Cursor2 { get; set; }

	[ApiName("direction")]
	string Direction2 { get; set; }

	[ApiName("display")]
	string Display2 { get; set; }

	[ApiName("elevation")]
	string Elevation2 { get; set; }

	[ApiName("emptyCells")]
	string EmptyCells2 { get; set; }

	/// <summary>
	/// The CSS float property appears in the DOM as cssFloat because float is reserved in script;
	/// here the C# name also lacks the trailing 2 the others carry.
	/// </summary>
	[ApiName("cssFloat")]
	string CssFloat { get; set; }

	/// <summary>
	/// In CSS, font is a shorthand for style, variant, weight, size with optional line height, and
	/// family, e.g. "italic bold 12px/1.5 serif".
	/// </summary>
	[ApiName("font")]
	string Font2 { get; set; }

	[ApiName("fontFamily")]
	string FontFamily2 { get; set; }

	[ApiName("fontSize")]
	string FontSize2 { get; set; }

	[ApiName("fontSizeAdjust")]
	string FontSizeAdjust2 { get; set; }

	[ApiName("fontStretch")]
	string FontStretch2 { get; set; }

	[ApiName("fontStyle")]
	string FontStyle2 { get; set; }

	[ApiName("fontVariant")]
	string FontVariant2 { get; set; }

	[ApiName("fontWeight")]
	string FontWeight2 { get; set; }

	[ApiName("height")]
	string Height2 { get; set; }

	[ApiName("left")]
	string Left2 { get; set; }

	[ApiName("letterSpacing")]
	string LetterSpacing2 { get; set; }

	[ApiName("lineHeight")]
	string LineHeight2 { get; set; }

	[ApiName("listStyle")]
	string ListStyle2 { get; set; }

	[ApiName("listStyleImage")]
	string ListStyleImage2 { get; set; }

	[ApiName("listStylePosition")]
	string ListStylePosition2 { get; set; }

	[ApiName("listStyleType")]
	string ListStyleType2 { get; set; }

	/// <summary>
	/// Margin takes one to four values in top, right, bottom, left order; "1px 2px" gives 1px top
	/// and bottom and 2px right and left. Padding follows the same rule.
	/// </summary>
	[ApiName("margin")]
	string Margin2 { get; set; }

	[ApiName("marginTop")]
	string MarginTop2 { get; set; }

	[ApiName("marginRight")]
	string MarginRight2 { get; set; }

	[ApiName("marginBottom")]
	string MarginBottom2 { get; set; }

	[ApiName("marginLeft")]
	string MarginLeft2 { get; set; }

	/// <summary>
	/// markerOffset belongs to CSS 2 marker boxes; marks, page and size are CSS 2 paged-media
	/// properties.
	/// </summary>
	[ApiName("markerOffset")]
	string MarkerOffset2 { get; set; }

	[ApiName("marks")]
	string Marks2 { get; set; }

	[ApiName("maxHeight")]
	string MaxHeight2 { get; set; }

	[ApiName("maxWidth")]
	string MaxWidth2 { get; set; }

	[ApiName("minHeight")]
	string MinHeight2 { get; set; }

	[ApiName("minWidth")]
	string MinWidth2 { get; set; }

	/// <summary>
	/// In CSS, orphans and widows give the minimum number of lines of a block left at the bottom or
	/// top of a page, e.g. "2".
	/// </summary>
	[ApiName("orphans")]
	string Orphans2 { get; set; }

	[ApiName("outline")]
	string Outline2 { get; set; }

	[ApiName("outlineColor")]
	string OutlineColor2 { get; set; }

	[ApiName("outlineStyle")]
	string OutlineStyle2 { get; set; }

	[ApiName("outlineWidth")]
	string OutlineWidth2 { get; set; }

	[ApiName("overflow")]
	string Overflow2 { get; set; }

	[ApiName("padding")]
	string Padding2 { get; set; }

	[ApiName("paddingTop")]
	string PaddingTop2 { get; set; }

	[ApiName("paddingRight")]
	string PaddingRight2 { get; set; }

	[ApiName("paddingBottom")]
	string PaddingBottom2 { get; set; }

	[ApiName("paddingLeft")]
	string PaddingLeft2 { get; set; }

	[ApiName("page")]
	string Page2 { get; set; }

	/// <summary>
	/// Page break values are CSS keywords such as "auto", "always", "avoid", "left" or "right",
	/// passed as text.
	/// </summary>
	[ApiName("pageBreakAfter")]
	string PageBreakAfter2 { get; set; }

	[ApiName("pageBreakBefore")]
	string PageBreakBefore2 { get; set; }

	[ApiName("pageBreakInside")]
	string PageBreakInside2 { get; set; }

	[ApiName("pause")]
	string Pause2 { get; set; }

	[ApiName("pauseAfter")]
	string PauseAfter2 { get; set; }

	[ApiName("pauseBefore")]
	string PauseBefore2 { get; set; }

	[ApiName("pitch")]
	string Pitch2 { get; set; }

	[ApiName("pitchRange")]
	string PitchRange2 { get; set; }

	[ApiName("playDuring")]
	string PlayDuring2 { get; set; }

	[ApiName("position")]
	string Position2 { get; set; }

	[ApiName("quotes")]
	string Quotes2 { get; set; }

	[ApiName("richness")]
	string Richness2 { get; set; }

	[ApiName("right")]
	string Right2 { get; set; }

	[ApiName("size")]
	string Size2 { get; set; }

	[ApiName("speak")]
	string Speak2 { get; set; }

	[ApiName("speakHeader")]
	string SpeakHeader2 { get; set; }

	[ApiName("speakNumeral")]
	string SpeakNumeral2 { get; set; }

	[ApiName("speakPunctuation")]
	string SpeakPunctuation2 { get; set; }

	[ApiName("speechRate")]
	string SpeechRate2 { get; set; }

	[ApiName("stress")]
	string Stress2 { get; set; }

	[ApiName("tableLayout")]
	string TableLayout2 { get; set; }

	[ApiName("textAlign")]
	string TextAlign2 { get; set; }

	[ApiName("textDecoration")]
	string TextDecoration2 { get; set; }

	[ApiName("textIndent")]
	string TextIndent2 { get; set; }

	[ApiName("textShadow")]
	string TextShadow2 { get; set; }

	[ApiName("textTransform")]
	string TextTransform2 { get; set; }

	[ApiName("top")]
	string Top2 { get; set; }

	/// <summary>
	/// In CSS, unicodeBidi works together with direction to control bidirectional text embedding.
	/// </summary>
	[ApiName("unicodeBidi")]
	string UnicodeBidi2 { get; set; }

	[ApiName("verticalAlign")]
	string VerticalAlign2 { get; set; }

	[ApiName("visibility")]
	string Visibility2 { get; set; }

	[ApiName("voiceFamily")]
	string VoiceFamily2 { get; set; }

	[ApiName("volume")]
	string Volume2 { get; set; }

	[ApiName("whiteSpace")]
	string WhiteSpace2 { get; set; }

	[ApiName("widows")]
	string Widows2 { get; set; }

	[ApiName("width")]
	string Width2 { get; set; }

	[ApiName("wordSpacing")]
	string WordSpacing2 { get; set; }

	[ApiName("zIndex")]
	string ZIndex2 { get; set; }
}
