/*
 * Declares a CSS 2 style declaration as a COM-visible, WebIdl-tagged interface. Every member is a
 * string property with both a getter and a setter, so lengths, colors and numbers alike travel as
 * text. Each C# name ends in 2 while its JsName carries the camelCase CSS property name, keeping
 * the two naming schemes apart. Alongside the visual properties it lists the CSS 2 aural and
 * paged-media ones.
 */
using System.Runtime.InteropServices;

namespace DraneZo.Internal.Html.Dom
{
	[ComVisible(true)]
	[WebIdl]
	[xch]
	[InterfaceVersion(VersionKind.V3)]
	internal interface ICssStyle
	{
		/// <summary>
		/// Azimuth, like cue, elevation, pause, pitch, richness, speak, stress, voiceFamily and
		/// volume further down, is a CSS 2 aural property for spoken rendering rather than visual
		/// layout.
		/// </summary>
		[JsName("azimuth")]
		string Azimuth2
		{
			get;
			set;
		}

		/// <summary>
		/// In CSS this shorthand covers the five background longhands declared right after it:
		/// attachment, color, image, position and repeat.
		/// </summary>
		[JsName("background")]
		string Background2
		{
			get;
			set;
		}

		[JsName("backgroundAttachment")]
		string BackgroundAttachment2
		{
			get;
			set;
		}

		[JsName("backgroundColor")]
		string BackgroundColor2
		{
			get;
			set;
		}

		[JsName("backgroundImage")]
		string BackgroundImage2
		{
			get;
			set;
		}

		[JsName("backgroundPosition")]
		string BackgroundPosition2
		{
			get;
			set;
		}

		[JsName("backgroundRepeat")]
		string BackgroundRepeat2
		{
			get;
			set;
		}

		/// <summary>
		/// The CSS border shorthand sets width, style and color on all four sides at once; the
		/// per-side and per-aspect longhands follow.
		/// </summary>
		[JsName("border")]
		string Border2
		{
			get;
			set;
		}

		[JsName("borderCollapse")]
		string BorderCollapse2
		{
			get;
			set;
		}

		[JsName("borderColor")]
		string BorderColor2
		{
			get;
			set;
		}

		[JsName("borderSpacing")]
		string BorderSpacing2
		{
			get;
			set;
		}

		[JsName("borderStyle")]
		string BorderStyle2
		{
			get;
			set;
		}

		[JsName("borderTop")]
		string BorderTop2
		{
			get;
			set;
		}

		[JsName("borderRight")]
		string BorderRight2
		{
			get;
			set;
		}

		[JsName("borderBottom")]
		string BorderBottom2
		{
			get;
			set;
		}

		[JsName("borderLeft")]
		string BorderLeft2
		{
			get;
			set;
		}

		/// <summary>
		/// Per-side longhands run in the CSS order top, right, bottom, left, and each group of four
		/// repeats that order for color, style and width.
		/// </summary>
		[JsName("borderTopColor")]
		string BorderTopColor2
		{
			get;
			set;
		}

		[JsName("borderRightColor")]
		string BorderRightColor2
		{
			get;
			set;
		}

		[JsName("borderBottomColor")]
		string BorderBottomColor2
		{
			get;
			set;
		}

		[JsName("borderLeftColor")]
		string BorderLeftColor2
		{
			get;
			set;
		}

		[JsName("borderTopStyle")]
		string BorderTopStyle2
		{
			get;
			set;
		}

		[JsName("borderRightStyle")]
		string BorderRightStyle2
		{
			get;
			set;
		}

		[JsName("borderBottomStyle")]
		string BorderBottomStyle2
		{
			get;
			set;
		}

		[JsName("borderLeftStyle")]
		string BorderLeftStyle2
		{
			get;
			set;
		}

		[JsName("borderTopWidth")]
		string BorderTopWidth2
		{
			get;
			set;
		}

		[JsName("borderRightWidth")]
		string BorderRightWidth2
		{
			get;
			set;
		}

		[JsName("borderBottomWidth")]
		string BorderBottomWidth2
		{
			get;
			set;
		}

		[JsName("borderLeftWidth")]
		string BorderLeftWidth2
		{
			get;
			set;
		}

		/// <summary>
		/// Like margin and padding, this takes one to four values in CSS: one applies to all sides,
		/// two give top and bottom then right and left, so 1px 2px sets top and bottom to 1px and
		/// the sides to 2px.
		/// </summary>
		[JsName("borderWidth")]
		string BorderWidth2
		{
			get;
			set;
		}

		[JsName("bottom")]
		string Bottom2
		{
			get;
			set;
		}

		[JsName("captionSide")]
		string CaptionSide2
		{
			get;
			set;
		}

		[JsName("clear")]
		string Clear2
		{
			get;
			set;
		}

		[JsName("clip")]
		string Clip2
		{
			get;
			set;
		}

		[JsName("color")]
		string Color2
		{
			get;
			set;
		}

		[JsName("content")]
		string Content2
		{
			get;
			set;
		}

		[JsName("counterIncrement")]
		string CounterIncrement2
		{
			get;
			set;
		}

		[JsName("counterReset")]
		string CounterReset2
		{
			get;
			set;
		}

		/// <summary>
		/// Aural shorthand for cueBefore and cueAfter, the next two members.
		/// </summary>
		[JsName("cue")]
		string Cue2
		{
			get;
			set;
		}

		[JsName("cueAfter")]
		string CueAfter2
		{
			get;
			set;
		}

		[JsName("cueBefore")]
		string CueBefore2
		{
			get;
			set;
		}

		[JsName("cursor")]
		string Cursor2
		{
			get;
			set;
		}

		[JsName("direction")]
		string Direction2
		{
			get;
			set;
		}

		[JsName("display")]
		string Display2
		{
			get;
			set;
		}

		[JsName("elevation")]
		string Elevation2
		{
			get;
			set;
		}

		[JsName("emptyCells")]
		string EmptyCells2
		{
			get;
			set;
		}

		/// <summary>
		/// The one member without the 2 suffix: CSS float is named cssFloat here, as in the DOM
		/// style interface, because float is reserved in JavaScript.
		/// </summary>
		[JsName("cssFloat")]
		string CssFloat
		{
			get;
			set;
		}

		/// <summary>
		/// The font shorthand spans fontStyle, fontVariant, fontWeight, fontSize, lineHeight and
		/// fontFamily, so in CSS a value like italic bold 12px/1.5 serif sets several of the
		/// separate members declared below.
		/// </summary>
		[JsName("font")]
		string Font2
		{
			get;
			set;
		}

		[JsName("fontFamily")]
		string FontFamily2
		{
			get;
			set;
		}

		[JsName("fontSize")]
		string FontSize2
		{
			get;
			set;
		}

		[JsName("fontSizeAdjust")]
		string FontSizeAdjust2
		{
			get;
			set;
		}

		[JsName("fontStretch")]
		string FontStretch2
		{
			get;
			set;
		}

		[JsName("fontStyle")]
		string FontStyle2
		{
			get;
			set;
		}

		[JsName("fontVariant")]
		string FontVariant2
		{
			get;
			set;
		}

		[JsName("fontWeight")]
		string FontWeight2
		{
			get;
			set;
		}

		[JsName("height")]
		string Height2
		{
			get;
			set;
		}

		[JsName("left")]
		string Left2
		{
			get;
			set;
		}

		[JsName("letterSpacing")]
		string LetterSpacing2
		{
			get;
			set;
		}

		/// <summary>
		/// In CSS a unitless lineHeight such as 1.5 multiplies the element's font size, so at 12px
		/// it gives 18px, while 18px is absolute; both arrive here as strings.
		/// </summary>
		[JsName("lineHeight")]
		string LineHeight2
		{
			get;
			set;
		}

		/// <summary>
		/// Shorthand over listStyleImage, listStylePosition and listStyleType, which follow.
		/// </summary>
		[JsName("listStyle")]
		string ListStyle2
		{
			get;
			set;
		}

		[JsName("listStyleImage")]
		string ListStyleImage2
		{
			get;
			set;
		}

		[JsName("listStylePosition")]
		string ListStylePosition2
		{
			get;
			set;
		}

		[JsName("listStyleType")]
		string ListStyleType2
		{
			get;
			set;
		}

		[JsName("margin")]
		string Margin2
		{
			get;
			set;
		}

		[JsName("marginTop")]
		string MarginTop2
		{
			get;
			set;
		}

		[JsName("marginRight")]
		string MarginRight2
		{
			get;
			set;
		}

		[JsName("marginBottom")]
		string MarginBottom2
		{
			get;
			set;
		}

		[JsName("marginLeft")]
		string MarginLeft2
		{
			get;
			set;
		}

		[JsName("markerOffset")]
		string MarkerOffset2
		{
			get;
			set;
		}

		[JsName("marks")]
		string Marks2
		{
			get;
			set;
		}

		[JsName("maxHeight")]
		string MaxHeight2
		{
			get;
			set;
		}

		[JsName("maxWidth")]
		string MaxWidth2
		{
			get;
			set;
		}

		[JsName("minHeight")]
		string MinHeight2
		{
			get;
			set;
		}

		[JsName("minWidth")]
		string MinWidth2
		{
			get;
			set;
		}

		/// <summary>
		/// orphans and widows are paged-media counts: the minimum lines of a paragraph left at the
		/// bottom or top of a page, given as an integer in string form.
		/// </summary>
		[JsName("orphans")]
		string Orphans2
		{
			get;
			set;
		}

		/// <summary>
		/// Outline shorthand over outlineColor, outlineStyle and outlineWidth; in CSS an outline
		/// takes no layout space, unlike border.
		/// </summary>
		[JsName("outline")]
		string Outline2
		{
			get;
			set;
		}

		[JsName("outlineColor")]
		string OutlineColor2
		{
			get;
			set;
		}

		[JsName("outlineStyle")]
		string OutlineStyle2
		{
			get;
			set;
		}

		[JsName("outlineWidth")]
		string OutlineWidth2
		{
			get;
			set;
		}

		[JsName("overflow")]
		string Overflow2
		{
			get;
			set;
		}

		[JsName("padding")]
		string Padding2
		{
			get;
			set;
		}

		[JsName("paddingTop")]
		string PaddingTop2
		{
			get;
			set;
		}

		[JsName("paddingRight")]
		string PaddingRight2
		{
			get;
			set;
		}

		[JsName("paddingBottom")]
		string PaddingBottom2
		{
			get;
			set;
		}

		[JsName("paddingLeft")]
		string PaddingLeft2
		{
			get;
			set;
		}

		/// <summary>
		/// page, pageBreakAfter, pageBreakBefore, pageBreakInside and size are CSS 2 paged-media
		/// properties controlling page breaks and page boxes.
		/// </summary>
		[JsName("page")]
		string Page2
		{
			get;
			set;
		}

		[JsName("pageBreakAfter")]
		string PageBreakAfter2
		{
			get;
			set;
		}

		[JsName("pageBreakBefore")]
		string PageBreakBefore2
		{
			get;
			set;
		}

		[JsName("pageBreakInside")]
		string PageBreakInside2
		{
			get;
			set;
		}

		/// <summary>
		/// Aural shorthand: one value applies to both pauseBefore and pauseAfter, two values split
		/// between them in that order.
		/// </summary>
		[JsName("pause")]
		string Pause2
		{
			get;
			set;
		}

		[JsName("pauseAfter")]
		string PauseAfter2
		{
			get;
			set;
		}

		[JsName("pauseBefore")]
		string PauseBefore2
		{
			get;
			set;
		}

		[JsName("pitch")]
		string Pitch2
		{
			get;
			set;
		}

		[JsName("pitchRange")]
		string PitchRange2
		{
			get;
			set;
		}

		[JsName("playDuring")]
		string PlayDuring2
		{
			get;
			set;
		}

		[JsName("position")]
		string Position2
		{
			get;
			set;
		}

		[JsName("quotes")]
		string Quotes2
		{
			get;
			set;
		}

		[JsName("richness")]
		string Richness2
		{
			get;
			set;
		}

		[JsName("right")]
		string Right2
		{
			get;
			set;
		}

		[JsName("size")]
		string Size2
		{
			get;
			set;
		}

		[JsName("speak")]
		string Speak2
		{
			get;
			set;
		}

		[JsName("speakHeader")]
		string SpeakHeader2
		{
			get;
			set;
		}

		[JsName("speakNumeral")]
		string SpeakNumeral2
		{
			get;
			set;
		}

		[JsName("speakPunctuation")]
		string SpeakPunctuation2
		{
			get;
			set;
		}

		[JsName("speechRate")]
		string SpeechRate2
		{
			get;
			set;
		}

		[JsName("stress")]
		string Stress2
		{
			get;
			set;
		}

		[JsName("tableLayout")]
		string TableLayout2
		{
			get;
			set;
		}

		[JsName("textAlign")]
		string TextAlign2
		{
			get;
			set;
		}

		[JsName("textDecoration")]
		string TextDecoration2
		{
			get;
			set;
		}

		[JsName("textIndent")]
		string TextIndent2
		{
			get;
			set;
		}

		[JsName("textShadow")]
		string TextShadow2
		{
			get;
			set;
		}

		[JsName("textTransform")]
		string TextTransform2
		{
			get;
			set;
		}

		[JsName("top")]
		string Top2
		{
			get;
			set;
		}

		/// <summary>
		/// unicodeBidi works together with direction, declared above, to control bidirectional text
		/// embedding and override.
		/// </summary>
		[JsName("unicodeBidi")]
		string UnicodeBidi2
		{
			get;
			set;
		}

		[JsName("verticalAlign")]
		string VerticalAlign2
		{
			get;
			set;
		}

		[JsName("visibility")]
		string Visibility2
		{
			get;
			set;
		}

		[JsName("voiceFamily")]
		string VoiceFamily2
		{
			get;
			set;
		}

		[JsName("volume")]
		string Volume2
		{
			get;
			set;
		}

		[JsName("whiteSpace")]
		string WhiteSpace2
		{
			get;
			set;
		}

		[JsName("widows")]
		string Widows2
		{
			get;
			set;
		}

		[JsName("width")]
		string Width2
		{
			get;
			set;
		}

		[JsName("wordSpacing")]
		string WordSpacing2
		{
			get;
			set;
		}

		/// <summary>
		/// zIndex is a CSS integer or the keyword auto, yet like every member here it is read and
		/// written as a string, such as 10 as "10".
		/// </summary>
		[JsName("zIndex")]
		string ZIndex2
		{
			get;
			set;
		}
	}
}
