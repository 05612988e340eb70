/*
 * Exposes a CSS style declaration to COM and script; ComVisible(true) makes the interface visible
 * to COM. Each property's ScriptName holds the CSS property name in camelCase, while the C# names
 * carry numeric suffixes. Every property is a string getter and setter, so values such as "12px"
 * or "red" pass through as text with no parsing or validation here. A second interface declares a
 * single setTransform method under different dispatch flags.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[BrowserWindow]
[Flags2(DispatchKind.PropertiesAndMethods)]
internal interface ICssStyleDeclaration2
{
    /// <summary>
    /// azimuth belongs to the CSS 2 aural properties rather than visual layout, as do cue,
    /// elevation, pause, pitch, richness, speak, stress, voiceFamily and volume further down.
    /// </summary>
    [ScriptName("azimuth")]
    string Azimuth2 { get; set; }

    /// <summary>
    /// background is the shorthand for the five backgroundX properties that follow. Here each is a
    /// separate string property, so keeping the shorthand and its longhands in step is the
    /// implementer's job.
    /// </summary>
    [ScriptName("background")]
    string Background2 { get; set; }

    [ScriptName("backgroundAttachment")]
    string BackgroundAttachment2 { get; set; }

    [ScriptName("backgroundColor")]
    string BackgroundColor2 { get; set; }

    [ScriptName("backgroundImage")]
    string BackgroundImage2 { get; set; }

    [ScriptName("backgroundPosition")]
    string BackgroundPosition2 { get; set; }

    [ScriptName("backgroundRepeat")]
    string BackgroundRepeat2 { get; set; }

    /// <summary>
    /// border is the broadest shorthand. borderColor, borderStyle and borderWidth each cover all
    /// four sides for one aspect, while borderTop to borderLeft each cover one side for all
    /// aspects. The twelve side-and-aspect properties are the longhands beneath both.
    /// </summary>
    [ScriptName("border")]
    string Border2 { get; set; }

    [ScriptName("borderCollapse")]
    string BorderCollapse2 { get; set; }

    [ScriptName("borderColor")]
    string BorderColor2 { get; set; }

    [ScriptName("borderSpacing")]
    string BorderSpacing2 { get; set; }

    [ScriptName("borderStyle")]
    string BorderStyle2 { get; set; }

    [ScriptName("borderTop")]
    string BorderTop2 { get; set; }

    [ScriptName("borderRight")]
    string BorderRight2 { get; set; }

    [ScriptName("borderBottom")]
    string BorderBottom2 { get; set; }

    [ScriptName("borderLeft")]
    string BorderLeft2 { get; set; }

    /// <summary>
    /// Sides here and in the other per-side groups run top, right, bottom, left, the clockwise
    /// order CSS uses for four-value shorthands.
    /// </summary>
    [ScriptName("borderTopColor")]
    string BorderTopColor2 { get; set; }

    [ScriptName("borderRightColor")]
    string BorderRightColor2 { get; set; }

    [ScriptName("borderBottomColor")]
    string BorderBottomColor2 { get; set; }

    [ScriptName("borderLeftColor")]
    string BorderLeftColor2 { get; set; }

    [ScriptName("borderTopStyle")]
    string BorderTopStyle2 { get; set; }

    [ScriptName("borderRightStyle")]
    string BorderRightStyle2 { get; set; }

    [ScriptName("borderBottomStyle")]
    string BorderBottomStyle2 { get; set; }

    [ScriptName("borderLeftStyle")]
    string BorderLeftStyle2 { get; set; }

    [ScriptName("borderTopWidth")]
    string BorderTopWidth2 { get; set; }

    [ScriptName("borderRightWidth")]
    string BorderRightWidth2 { get; set; }

    [ScriptName("borderBottomWidth")]
    string BorderBottomWidth2 { get; set; }

    [ScriptName("borderLeftWidth")]
    string BorderLeftWidth2 { get; set; }

    [ScriptName("borderWidth")]
    string BorderWidth2 { get; set; }

    [ScriptName("bottom")]
    string Bottom2 { get; set; }

    [ScriptName("captionSide")]
    string CaptionSide2 { get; set; }

    [ScriptName("clear")]
    string Clear2 { get; set; }

    [ScriptName("clip")]
    string Clip2 { get; set; }

    [ScriptName("color")]
    string Color2 { get; set; }

    [ScriptName("content")]
    string Content2 { get; set; }

    /// <summary>
    /// counterIncrement and counterReset take counter names with optional integers, such as "item
    /// 2", as one string.
    /// </summary>
    [ScriptName("counterIncrement")]
    string CounterIncrement2 { get; set; }

    [ScriptName("counterReset")]
    string CounterReset2 { get; set; }

    [ScriptName("cue")]
    string Cue2 { get; set; }

    [ScriptName("cueAfter")]
    string CueAfter2 { get; set; }

    [ScriptName("cueBefore")]
    string CueBefore2 { get; set; }

    [ScriptName("cursor")]
    string Cursor2 { get; set; }

    [ScriptName("direction")]
    string Direction2 { get; set; }

    [ScriptName("display")]
    string Display2 { get; set; }

    [ScriptName("elevation")]
    string Elevation2 { get; set; }

    [ScriptName("emptyCells")]
    string EmptyCells2 { get; set; }

    /// <summary>
    /// Named cssFloat rather than float because float is reserved in script; cssFloat is the
    /// standard DOM name for the CSS float property.
    /// </summary>
    [ScriptName("cssFloat")]
    string CssFloat { get; set; }

    /// <summary>
    /// font is the shorthand covering several of the fontX properties that follow, together with
    /// lineHeight.
    /// </summary>
    [ScriptName("font")]
    string Font2 { get; set; }

    [ScriptName("fontFamily")]
    string FontFamily2 { get; set; }

    [ScriptName("fontSize")]
    string FontSize2 { get; set; }

    [ScriptName("fontSizeAdjust")]
    string FontSizeAdjust2 { get; set; }

    [ScriptName("fontStretch")]
    string FontStretch2 { get; set; }

    [ScriptName("fontStyle")]
    string FontStyle2 { get; set; }

    [ScriptName("fontVariant")]
    string FontVariant2 { get; set; }

    [ScriptName("fontWeight")]
    string FontWeight2 { get; set; }

    /// <summary>
    /// The three gridTemplate properties come from CSS Grid, unlike the CSS 2 set around them.
    /// </summary>
    [ScriptName("gridTemplateColumns")]
    string GridTemplateColumns2 { get; set; }

    [ScriptName("gridTemplateRows")]
    string GridTemplateRows2 { get; set; }

    [ScriptName("gridTemplateAreas")]
    string GridTemplateAreas2 { get; set; }

    /// <summary>
    /// Height3, Top3 and Width3 carry the suffix 3 instead of 2, but their ScriptName values are
    /// plain height, top and width.
    /// </summary>
    [ScriptName("height")]
    string Height3 { get; set; }

    [ScriptName("left")]
    string Left2 { get; set; }

    [ScriptName("letterSpacing")]
    string LetterSpacing2 { get; set; }

    [ScriptName("lineHeight")]
    string LineHeight2 { get; set; }

    /// <summary>
    /// listStyle is the shorthand over listStyleImage, listStylePosition and listStyleType.
    /// </summary>
    [ScriptName("listStyle")]
    string ListStyle2 { get; set; }

    [ScriptName("listStyleImage")]
    string ListStyleImage2 { get; set; }

    [ScriptName("listStylePosition")]
    string ListStylePosition2 { get; set; }

    [ScriptName("listStyleType")]
    string ListStyleType2 { get; set; }

    /// <summary>
    /// margin accepts one to four lengths. With two, as in "4px 8px", CSS gives 4px to top and
    /// bottom and 8px to left and right.
    /// </summary>
    [ScriptName("margin")]
    string Margin2 { get; set; }

    [ScriptName("marginTop")]
    string MarginTop2 { get; set; }

    [ScriptName("marginRight")]
    string MarginRight2 { get; set; }

    [ScriptName("marginBottom")]
    string MarginBottom2 { get; set; }

    [ScriptName("marginLeft")]
    string MarginLeft2 { get; set; }

    [ScriptName("markerOffset")]
    string MarkerOffset2 { get; set; }

    [ScriptName("marks")]
    string Marks2 { get; set; }

    [ScriptName("maxHeight")]
    string MaxHeight2 { get; set; }

    [ScriptName("maxWidth")]
    string MaxWidth2 { get; set; }

    [ScriptName("minHeight")]
    string MinHeight2 { get; set; }

    [ScriptName("minWidth")]
    string MinWidth2 { get; set; }

    [ScriptName("orphans")]
    string Orphans2 { get; set; }

    /// <summary>
    /// outline is the shorthand over outlineColor, outlineStyle and outlineWidth, and unlike border
    /// it has no per-side variants.
    /// </summary>
    [ScriptName("outline")]
    string Outline2 { get; set; }

    [ScriptName("outlineColor")]
    string OutlineColor2 { get; set; }

    [ScriptName("outlineStyle")]
    string OutlineStyle2 { get; set; }

    [ScriptName("outlineWidth")]
    string OutlineWidth2 { get; set; }

    [ScriptName("overflow")]
    string Overflow2 { get; set; }

    /// <summary>
    /// padding follows the same one-to-four value rule as margin and covers the four paddingX
    /// properties below.
    /// </summary>
    [ScriptName("padding")]
    string Padding2 { get; set; }

    [ScriptName("paddingTop")]
    string PaddingTop2 { get; set; }

    [ScriptName("paddingRight")]
    string PaddingRight2 { get; set; }

    [ScriptName("paddingBottom")]
    string PaddingBottom2 { get; set; }

    [ScriptName("paddingLeft")]
    string PaddingLeft2 { get; set; }

    [ScriptName("page")]
    string Page2 { get; set; }

    /// <summary>
    /// The three pageBreak properties apply to paged media such as printing.
    /// </summary>
    [ScriptName("pageBreakAfter")]
    string PageBreakAfter2 { get; set; }

    [ScriptName("pageBreakBefore")]
    string PageBreakBefore2 { get; set; }

    [ScriptName("pageBreakInside")]
    string PageBreakInside2 { get; set; }

    [ScriptName("pause")]
    string Pause2 { get; set; }

    [ScriptName("pauseAfter")]
    string PauseAfter2 { get; set; }

    [ScriptName("pauseBefore")]
    string PauseBefore2 { get; set; }

    [ScriptName("pitch")]
    string Pitch2 { get; set; }

    [ScriptName("pitchRange")]
    string PitchRange2 { get; set; }

    [ScriptName("playDuring")]
    string PlayDuring2 { get; set; }

    [ScriptName("position")]
    string Position2 { get; set; }

    [ScriptName("quotes")]
    string Quotes2 { get; set; }

    [ScriptName("richness")]
    string Richness2 { get; set; }

    [ScriptName("right")]
    string Right2 { get; set; }

    /// <summary>
    /// size is the CSS paged-media page size property, taking values such as "A4" or "landscape".
    /// </summary>
    [ScriptName("size")]
    string Size2 { get; set; }

    [ScriptName("speak")]
    string Speak2 { get; set; }

    [ScriptName("speakHeader")]
    string SpeakHeader2 { get; set; }

    [ScriptName("speakNumeral")]
    string SpeakNumeral2 { get; set; }

    [ScriptName("speakPunctuation")]
    string SpeakPunctuation2 { get; set; }

    [ScriptName("speechRate")]
    string SpeechRate2 { get; set; }

    [ScriptName("stress")]
    string Stress2 { get; set; }

    [ScriptName("tableLayout")]
    string TableLayout2 { get; set; }

    [ScriptName("textAlign")]
    string TextAlign2 { get; set; }

    [ScriptName("textDecoration")]
    string TextDecoration2 { get; set; }

    [ScriptName("textIndent")]
    string TextIndent2 { get; set; }

    [ScriptName("textShadow")]
    string TextShadow2 { get; set; }

    [ScriptName("textTransform")]
    string TextTransform2 { get; set; }

    [ScriptName("top")]
    string Top3 { get; set; }

    [ScriptName("unicodeBidi")]
    string UnicodeBidi2 { get; set; }

    [ScriptName("verticalAlign")]
    string VerticalAlign2 { get; set; }

    [ScriptName("visibility")]
    string Visibility2 { get; set; }

    [ScriptName("voiceFamily")]
    string VoiceFamily2 { get; set; }

    [ScriptName("volume")]
    string Volume2 { get; set; }

    [ScriptName("whiteSpace")]
    string WhiteSpace2 { get; set; }

    /// <summary>
    /// orphans and widows take integers as strings, such as "2", giving the minimum number of lines
    /// left at the bottom or top of a page.
    /// </summary>
    [ScriptName("widows")]
    string Widows2 { get; set; }

    [ScriptName("width")]
    string Width3 { get; set; }

    [ScriptName("wordSpacing")]
    string WordSpacing2 { get; set; }

    /// <summary>
    /// zIndex is a string too, so "auto" and "10" are both plain text here.
    /// </summary>
    [ScriptName("zIndex")]
    string ZIndex2 { get; set; }
}

/// <summary>
/// Unlike the interface above, its flags value is DispatchKind.Methods rather than
/// PropertiesAndMethods. It declares only one method, exposed to script as setTransform and taking
/// an AffineTransform2.
/// </summary>
[ComVisible(true)]
[BrowserWindow]
[Flags2(DispatchKind.Methods)]
internal interface ICanvasTransform
{
    [ScriptName("setTransform")]
    void SetTransform(AffineTransform2 transform);
}
