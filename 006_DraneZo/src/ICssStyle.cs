/*
 * COM-visible scripting view of CSS declarations. Every property is a string read and written as
 * CSS text, such as "12px", not as a parsed number. Each property carries an attribute with its
 * camelCase DOM name: the CSS name with hyphens dropped and the next letter raised, so
 * border-top-color becomes borderTopColor. Most names come from CSS 2, including its aural and
 * paged-media properties, plus three grid-template properties.
 */
using System.Runtime.InteropServices;

[ComVisible(true), utq, jnt, fjm(bhs.All)]
interface ICssStyle
{

    /// <summary>
    /// Azimuth is a CSS 2 aural property, like cue, elevation, pause, pitch, richness, speak,
    /// stress, voiceFamily and volume below, and affects speech output rather than layout.
    /// </summary>
    [rrz("azimuth")]
    string Azimuth { get; set; }

    /// <summary>
    /// In CSS, background is the shorthand that sets the five background longhands that follow in
    /// one value.
    /// </summary>
    [rrz("background")]
    string Background { get; set; }

    [rrz("backgroundAttachment")]
    string BackgroundAttachment { get; set; }

    [rrz("backgroundColor")]
    string BackgroundColor { get; set; }

    [rrz("backgroundImage")]
    string BackgroundImage { get; set; }

    [rrz("backgroundPosition")]
    string BackgroundPosition { get; set; }

    [rrz("backgroundRepeat")]
    string BackgroundRepeat { get; set; }

    /// <summary>
    /// In CSS, border is the shorthand for width, style and color on all four sides. borderTop
    /// through borderLeft do the same for one side each, and borderColor, borderStyle and
    /// borderWidth do it for one aspect each.
    /// </summary>
    [rrz("border")]
    string Border { get; set; }

    /// <summary>
    /// borderCollapse and borderSpacing are table properties; in CSS, borderSpacing only takes
    /// effect when borders are in the separate model.
    /// </summary>
    [rrz("borderCollapse")]
    string BorderCollapse { get; set; }

    [rrz("borderColor")]
    string BorderColor { get; set; }

    [rrz("borderSpacing")]
    string BorderSpacing { get; set; }

    [rrz("borderStyle")]
    string BorderStyle { get; set; }

    [rrz("borderTop")]
    string BorderTop { get; set; }

    [rrz("borderRight")]
    string BorderRight { get; set; }

    [rrz("borderBottom")]
    string BorderBottom { get; set; }

    [rrz("borderLeft")]
    string BorderLeft { get; set; }

    /// <summary>
    /// The per-side longhands run top, right, bottom, left, the same clockwise order CSS uses for
    /// multi-value shorthands.
    /// </summary>
    [rrz("borderTopColor")]
    string BorderTopColor { get; set; }

    [rrz("borderRightColor")]
    string BorderRightColor { get; set; }

    [rrz("borderBottomColor")]
    string BorderBottomColor { get; set; }

    [rrz("borderLeftColor")]
    string BorderLeftColor { get; set; }

    [rrz("borderTopStyle")]
    string BorderTopStyle { get; set; }

    [rrz("borderRightStyle")]
    string BorderRightStyle { get; set; }

    [rrz("borderBottomStyle")]
    string BorderBottomStyle { get; set; }

    [rrz("borderLeftStyle")]
    string BorderLeftStyle { get; set; }

    [rrz("borderTopWidth")]
    string BorderTopWidth { get; set; }

    [rrz("borderRightWidth")]
    string BorderRightWidth { get; set; }

    [rrz("borderBottomWidth")]
    string BorderBottomWidth { get; set; }

    [rrz("borderLeftWidth")]
    string BorderLeftWidth { get; set; }

    [rrz("borderWidth")]
    string BorderWidth { get; set; }

    [rrz("bottom")]
    string Bottom { get; set; }

    [rrz("captionSide")]
    string CaptionSide { get; set; }

    [rrz("clear")]
    string Clear { get; set; }

    [rrz("clip")]
    string Clip { get; set; }

    [rrz("color")]
    string Color { get; set; }

    [rrz("content")]
    string Content { get; set; }

    /// <summary>
    /// counterIncrement and counterReset drive CSS counters, which the content property can print
    /// through counter() values.
    /// </summary>
    [rrz("counterIncrement")]
    string CounterIncrement { get; set; }

    [rrz("counterReset")]
    string CounterReset { get; set; }

    [rrz("cue")]
    string Cue { get; set; }

    [rrz("cueAfter")]
    string CueAfter { get; set; }

    [rrz("cueBefore")]
    string CueBefore { get; set; }

    [rrz("cursor")]
    string Cursor { get; set; }

    [rrz("direction")]
    string Direction { get; set; }

    [rrz("display")]
    string Display { get; set; }

    [rrz("elevation")]
    string Elevation { get; set; }

    [rrz("emptyCells")]
    string EmptyCells { get; set; }

    /// <summary>
    /// Named cssFloat because float is a reserved word in JavaScript, as in the DOM; the C#
    /// property follows that name.
    /// </summary>
    [rrz("cssFloat")]
    string CssFloat { get; set; }

    /// <summary>
    /// In CSS, font is the shorthand for style, variant, weight, size, line height and family in
    /// one value.
    /// </summary>
    [rrz("font")]
    string Font { get; set; }

    [rrz("fontFamily")]
    string FontFamily { get; set; }

    [rrz("fontSize")]
    string FontSize { get; set; }

    [rrz("fontSizeAdjust")]
    string FontSizeAdjust { get; set; }

    [rrz("fontStretch")]
    string FontStretch { get; set; }

    [rrz("fontStyle")]
    string FontStyle { get; set; }

    [rrz("fontVariant")]
    string FontVariant { get; set; }

    [rrz("fontWeight")]
    string FontWeight { get; set; }

    /// <summary>
    /// The three grid-template properties come from CSS Grid Layout, not CSS 2, and only take
    /// effect on a grid container.
    /// </summary>
    [rrz("gridTemplateColumns")]
    string GridTemplateColumns { get; set; }

    [rrz("gridTemplateRows")]
    string GridTemplateRows { get; set; }

    [rrz("gridTemplateAreas")]
    string GridTemplateAreas { get; set; }

    [rrz("height")]
    string Height { get; set; }

    [rrz("left")]
    string Left { get; set; }

    [rrz("letterSpacing")]
    string LetterSpacing { get; set; }

    [rrz("lineHeight")]
    string LineHeight { get; set; }

    /// <summary>
    /// In CSS, listStyle is the shorthand for listStyleType, listStylePosition and listStyleImage.
    /// </summary>
    [rrz("listStyle")]
    string ListStyle { get; set; }

    [rrz("listStyleImage")]
    string ListStyleImage { get; set; }

    [rrz("listStylePosition")]
    string ListStylePosition { get; set; }

    [rrz("listStyleType")]
    string ListStyleType { get; set; }

    /// <summary>
    /// margin, like padding, takes one to four values. With four they apply top, right, bottom,
    /// left, so "1px 2px 3px 4px" gives marginLeft 4px. With two, as in "1px 2px", top and bottom
    /// get 1px and left and right get 2px.
    /// </summary>
    [rrz("margin")]
    string Margin { get; set; }

    [rrz("marginTop")]
    string MarginTop { get; set; }

    [rrz("marginRight")]
    string MarginRight { get; set; }

    [rrz("marginBottom")]
    string MarginBottom { get; set; }

    [rrz("marginLeft")]
    string MarginLeft { get; set; }

    /// <summary>
    /// markerOffset and marks come from CSS 2; marks sets crop and cross marks on printed pages.
    /// </summary>
    [rrz("markerOffset")]
    string MarkerOffset { get; set; }

    [rrz("marks")]
    string Marks { get; set; }

    [rrz("maxHeight")]
    string MaxHeight { get; set; }

    [rrz("maxWidth")]
    string MaxWidth { get; set; }

    [rrz("minHeight")]
    string MinHeight { get; set; }

    [rrz("minWidth")]
    string MinWidth { get; set; }

    /// <summary>
    /// orphans and widows hold integers as text. They give the fewest lines of a paragraph that may
    /// be left at the bottom of a page or carried to the top of the next one.
    /// </summary>
    [rrz("orphans")]
    string Orphans { get; set; }

    /// <summary>
    /// In CSS, outline is the shorthand for outlineColor, outlineStyle and outlineWidth, and unlike
    /// border it takes no space in layout.
    /// </summary>
    [rrz("outline")]
    string Outline { get; set; }

    [rrz("outlineColor")]
    string OutlineColor { get; set; }

    [rrz("outlineStyle")]
    string OutlineStyle { get; set; }

    [rrz("outlineWidth")]
    string OutlineWidth { get; set; }

    [rrz("overflow")]
    string Overflow { get; set; }

    [rrz("padding")]
    string Padding { get; set; }

    [rrz("paddingTop")]
    string PaddingTop { get; set; }

    [rrz("paddingRight")]
    string PaddingRight { get; set; }

    [rrz("paddingBottom")]
    string PaddingBottom { get; set; }

    [rrz("paddingLeft")]
    string PaddingLeft { get; set; }

    [rrz("page")]
    string Page { get; set; }

    [rrz("pageBreakAfter")]
    string PageBreakAfter { get; set; }

    [rrz("pageBreakBefore")]
    string PageBreakBefore { get; set; }

    [rrz("pageBreakInside")]
    string PageBreakInside { get; set; }

    /// <summary>
    /// In CSS, pause is the shorthand for pauseBefore and pauseAfter, as cue is for cueBefore and
    /// cueAfter.
    /// </summary>
    [rrz("pause")]
    string Pause { get; set; }

    [rrz("pauseAfter")]
    string PauseAfter { get; set; }

    [rrz("pauseBefore")]
    string PauseBefore { get; set; }

    [rrz("pitch")]
    string Pitch { get; set; }

    [rrz("pitchRange")]
    string PitchRange { get; set; }

    [rrz("playDuring")]
    string PlayDuring { get; set; }

    [rrz("position")]
    string Position { get; set; }

    [rrz("quotes")]
    string Quotes { get; set; }

    [rrz("richness")]
    string Richness { get; set; }

    [rrz("right")]
    string Right { get; set; }

    [rrz("size")]
    string Size { get; set; }

    [rrz("speak")]
    string Speak { get; set; }

    [rrz("speakHeader")]
    string SpeakHeader { get; set; }

    [rrz("speakNumeral")]
    string SpeakNumeral { get; set; }

    [rrz("speakPunctuation")]
    string SpeakPunctuation { get; set; }

    [rrz("speechRate")]
    string SpeechRate { get; set; }

    [rrz("stress")]
    string Stress { get; set; }

    [rrz("tableLayout")]
    string TableLayout { get; set; }

    [rrz("textAlign")]
    string TextAlign { get; set; }

    [rrz("textDecoration")]
    string TextDecoration { get; set; }

    [rrz("textIndent")]
    string TextIndent { get; set; }

    [rrz("textShadow")]
    string TextShadow { get; set; }

    [rrz("textTransform")]
    string TextTransform { get; set; }

    [rrz("top")]
    string Top { get; set; }

    [rrz("unicodeBidi")]
    string UnicodeBidi { get; set; }

    [rrz("verticalAlign")]
    string VerticalAlign { get; set; }

    [rrz("visibility")]
    string Visibility { get; set; }

    [rrz("voiceFamily")]
    string VoiceFamily { get; set; }

    [rrz("volume")]
    string Volume { get; set; }

    [rrz("whiteSpace")]
    string WhiteSpace { get; set; }

    [rrz("widows")]
    string Widows { get; set; }

    [rrz("width")]
    string Width { get; set; }

    [rrz("wordSpacing")]
    string WordSpacing { get; set; }

    /// <summary>
    /// zIndex holds text such as "2" or "auto" and, in CSS 2, only affects positioned boxes.
    /// </summary>
    [rrz("zIndex")]
    string ZIndex { get; set; }
}
