/*
 * COM-visible, scriptable browser style declaration with one readable and writable string property
 * per CSS property. Each Tag holds the camelCase script name, while each C# name adds a numeric
 * suffix, so the member name and the script name always differ.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[BrowserApi]
[Scope(ElementKind.All)]
internal interface IStyleDeclaration
{
    /// <summary>
    /// Azimuth is one of the CSS 2 aural properties, together with cue, elevation, pause, pitch,
    /// pitchRange, playDuring, richness, speak, speechRate, stress, voiceFamily and volume further
    /// down.
    /// </summary>
    [Tag("azimuth")]
    String Azimuth2 { get; set; }
    /// <summary>
    /// In CSS, background is a shorthand for the attachment, color, image, position and repeat
    /// entries that follow.
    /// </summary>
    [Tag("background")]
    String Background2 { get; set; }
    [Tag("backgroundAttachment")]
    String BackgroundAttachment2 { get; set; }
    [Tag("backgroundColor")]
    String BackgroundColor2 { get; set; }
    [Tag("backgroundImage")]
    String BackgroundImage2 { get; set; }
    [Tag("backgroundPosition")]
    String BackgroundPosition2 { get; set; }
    [Tag("backgroundRepeat")]
    String BackgroundRepeat2 { get; set; }
    /// <summary>
    /// border sets width, style and color on all four sides at once; borderTop through borderLeft
    /// do the same for one side, and the per-side color, style and width entries set single values.
    /// </summary>
    [Tag("border")]
    String Border2 { get; set; }
    [Tag("borderCollapse")]
    String BorderCollapse2 { get; set; }
    [Tag("borderColor")]
    String BorderColor2 { get; set; }
    [Tag("borderSpacing")]
    String BorderSpacing2 { get; set; }
    [Tag("borderStyle")]
    String BorderStyle2 { get; set; }
    [Tag("borderTop")]
    String BorderTop2 { get; set; }
    [Tag("borderRight")]
    String BorderRight2 { get; set; }
    [Tag("borderBottom")]
    String BorderBottom2 { get; set; }
    [Tag("borderLeft")]
    String BorderLeft2 { get; set; }
    [Tag("borderTopColor")]
    String BorderTopColor2 { get; set; }
    [Tag("borderRightColor")]
    String BorderRightColor2 { get; set; }
    [Tag("borderBottomColor")]
    String BorderBottomColor2 { get; set; }
    [Tag("borderLeftColor")]
    String BorderLeftColor2 { get; set; }
    [Tag("borderTopStyle")]
    String BorderTopStyle2 { get; set; }
    [Tag("borderRightStyle")]
    String BorderRightStyle2 { get; set; }
    [Tag("borderBottomStyle")]
    String BorderBottomStyle2 { get; set; }
    [Tag("borderLeftStyle")]
    String BorderLeftStyle2 { get; set; }
    [Tag("borderTopWidth")]
    String BorderTopWidth2 { get; set; }
    [Tag("borderRightWidth")]
    String BorderRightWidth2 { get; set; }
    [Tag("borderBottomWidth")]
    String BorderBottomWidth2 { get; set; }
    [Tag("borderLeftWidth")]
    String BorderLeftWidth2 { get; set; }
    [Tag("borderWidth")]
    String BorderWidth2 { get; set; }
    [Tag("bottom")]
    String Bottom2 { get; set; }
    [Tag("captionSide")]
    String CaptionSide2 { get; set; }
    /// <summary>
    /// Clear3 carries a 3 where most members carry a 2, as Height4, Size3 and Width3 do, but its
    /// Tag is still the plain name clear.
    /// </summary>
    [Tag("clear")]
    String Clear3 { get; set; }
    [Tag("clip")]
    String Clip2 { get; set; }
    [Tag("color")]
    String Color2 { get; set; }
    [Tag("content")]
    String Content2 { get; set; }
    [Tag("counterIncrement")]
    String CounterIncrement2 { get; set; }
    [Tag("counterReset")]
    String CounterReset2 { get; set; }
    [Tag("cue")]
    String Cue2 { get; set; }
    [Tag("cueAfter")]
    String CueAfter2 { get; set; }
    [Tag("cueBefore")]
    String CueBefore2 { get; set; }
    [Tag("cursor")]
    String Cursor2 { get; set; }
    [Tag("direction")]
    String Direction2 { get; set; }
    [Tag("display")]
    String Display2 { get; set; }
    [Tag("elevation")]
    String Elevation2 { get; set; }
    [Tag("emptyCells")]
    String EmptyCells2 { get; set; }
    /// <summary>
    /// In the CSS object model, float is named cssFloat because float is a reserved word in script;
    /// this is the only entry whose C# name has no numeric suffix.
    /// </summary>
    [Tag("cssFloat")]
    String CssFloat { get; set; }
    /// <summary>
    /// In CSS, font is a shorthand for style, variant, weight, size, line height and family.
    /// </summary>
    [Tag("font")]
    String Font2 { get; set; }
    [Tag("fontFamily")]
    String FontFamily2 { get; set; }
    [Tag("fontSize")]
    String FontSize2 { get; set; }
    [Tag("fontSizeAdjust")]
    String FontSizeAdjust2 { get; set; }
    [Tag("fontStretch")]
    String FontStretch2 { get; set; }
    [Tag("fontStyle")]
    String FontStyle2 { get; set; }
    [Tag("fontVariant")]
    String FontVariant2 { get; set; }
    [Tag("fontWeight")]
    String FontWeight2 { get; set; }
    /// <summary>
    /// The three grid template entries come from CSS Grid Layout rather than CSS 2;
    /// gridTemplateAreas takes quoted strings that name areas.
    /// </summary>
    [Tag("gridTemplateColumns")]
    String GridTemplateColumns2 { get; set; }
    [Tag("gridTemplateRows")]
    String GridTemplateRows2 { get; set; }
    [Tag("gridTemplateAreas")]
    String GridTemplateAreas2 { get; set; }
    [Tag("height")]
    String Height4 { get; set; }
    [Tag("left")]
    String Left2 { get; set; }
    [Tag("letterSpacing")]
    String LetterSpacing2 { get; set; }
    [Tag("lineHeight")]
    String LineHeight2 { get; set; }
    /// <summary>
    /// listStyle is the shorthand for listStyleImage, listStylePosition and listStyleType.
    /// </summary>
    [Tag("listStyle")]
    String ListStyle2 { get; set; }
    [Tag("listStyleImage")]
    String ListStyleImage2 { get; set; }
    [Tag("listStylePosition")]
    String ListStylePosition2 { get; set; }
    [Tag("listStyleType")]
    String ListStyleType2 { get; set; }
    /// <summary>
    /// margin sets all four sides in one value. With two values, the first applies to top and
    /// bottom and the second to left and right, so 1px 2px gives 1px vertically and 2px
    /// horizontally.
    /// </summary>
    [Tag("margin")]
    String Margin2 { get; set; }
    [Tag("marginTop")]
    String MarginTop2 { get; set; }
    [Tag("marginRight")]
    String MarginRight2 { get; set; }
    [Tag("marginBottom")]
    String MarginBottom2 { get; set; }
    [Tag("marginLeft")]
    String MarginLeft2 { get; set; }
    [Tag("markerOffset")]
    String MarkerOffset2 { get; set; }
    [Tag("marks")]
    String Marks2 { get; set; }
    [Tag("maxHeight")]
    String MaxHeight2 { get; set; }
    [Tag("maxWidth")]
    String MaxWidth2 { get; set; }
    [Tag("minHeight")]
    String MinHeight2 { get; set; }
    [Tag("minWidth")]
    String MinWidth2 { get; set; }
    /// <summary>
    /// orphans and widows set the minimum number of lines kept at the bottom and at the top of a
    /// page when a block breaks across pages.
    /// </summary>
    [Tag("orphans")]
    String Orphans2 { get; set; }
    /// <summary>
    /// outline is the shorthand for outlineColor, outlineStyle and outlineWidth; in CSS an outline
    /// takes no space in layout.
    /// </summary>
    [Tag("outline")]
    String Outline2 { get; set; }
    [Tag("outlineColor")]
    String OutlineColor2 { get; set; }
    [Tag("outlineStyle")]
    String OutlineStyle2 { get; set; }
    [Tag("outlineWidth")]
    String OutlineWidth2 { get; set; }
    [Tag("overflow")]
    String Overflow2 { get; set; }
    /// <summary>
    /// padding follows the same one-to-four value pattern as margin, with its four side entries
    /// right after it.
    /// </summary>
    [Tag("padding")]
    String Padding2 { get; set; }
    [Tag("paddingTop")]
    String PaddingTop2 { get; set; }
    [Tag("paddingRight")]
    String PaddingRight2 { get; set; }
    [Tag("paddingBottom")]
    String PaddingBottom2 { get; set; }
    [Tag("paddingLeft")]
    String PaddingLeft2 { get; set; }
    [Tag("page")]
    String Page2 { get; set; }
    /// <summary>
    /// In CSS 2.1, pageBreakBefore and pageBreakAfter accept values such as always and avoid, while
    /// pageBreakInside accepts only auto and avoid.
    /// </summary>
    [Tag("pageBreakAfter")]
    String PageBreakAfter2 { get; set; }
    [Tag("pageBreakBefore")]
    String PageBreakBefore2 { get; set; }
    [Tag("pageBreakInside")]
    String PageBreakInside2 { get; set; }
    [Tag("pause")]
    String Pause2 { get; set; }
    [Tag("pauseAfter")]
    String PauseAfter2 { get; set; }
    [Tag("pauseBefore")]
    String PauseBefore2 { get; set; }
    [Tag("pitch")]
    String Pitch2 { get; set; }
    [Tag("pitchRange")]
    String PitchRange2 { get; set; }
    [Tag("playDuring")]
    String PlayDuring2 { get; set; }
    /// <summary>
    /// position picks the scheme, static, relative, absolute or fixed, that decides how top, right,
    /// bottom and left apply.
    /// </summary>
    [Tag("position")]
    String Position2 { get; set; }
    [Tag("quotes")]
    String Quotes2 { get; set; }
    [Tag("richness")]
    String Richness2 { get; set; }
    [Tag("right")]
    String Right2 { get; set; }
    [Tag("size")]
    String Size3 { get; set; }
    [Tag("speak")]
    String Speak2 { get; set; }
    [Tag("speakHeader")]
    String SpeakHeader2 { get; set; }
    [Tag("speakNumeral")]
    String SpeakNumeral2 { get; set; }
    [Tag("speakPunctuation")]
    String SpeakPunctuation2 { get; set; }
    [Tag("speechRate")]
    String SpeechRate2 { get; set; }
    [Tag("stress")]
    String Stress2 { get; set; }
    [Tag("tableLayout")]
    String TableLayout2 { get; set; }
    [Tag("textAlign")]
    String TextAlign2 { get; set; }
    [Tag("textDecoration")]
    String TextDecoration2 { get; set; }
    [Tag("textIndent")]
    String TextIndent2 { get; set; }
    [Tag("textShadow")]
    String TextShadow2 { get; set; }
    [Tag("textTransform")]
    String TextTransform2 { get; set; }
    [Tag("top")]
    String Top2 { get; set; }
    /// <summary>
    /// unicodeBidi works with direction to control embedding and override for bidirectional text.
    /// </summary>
    [Tag("unicodeBidi")]
    String UnicodeBidi2 { get; set; }
    [Tag("verticalAlign")]
    String VerticalAlign2 { get; set; }
    [Tag("visibility")]
    String Visibility2 { get; set; }
    [Tag("voiceFamily")]
    String VoiceFamily2 { get; set; }
    [Tag("volume")]
    String Volume2 { get; set; }
    [Tag("whiteSpace")]
    String WhiteSpace2 { get; set; }
    [Tag("widows")]
    String Widows2 { get; set; }
    [Tag("width")]
    String Width3 { get; set; }
    [Tag("wordSpacing")]
    String WordSpacing2 { get; set; }
    /// <summary>
    /// In CSS, zIndex is either an integer or auto, so this string may hold either form.
    /// </summary>
    [Tag("zIndex")]
    String ZIndex2 { get; set; }
}
