/*
 * Declares three contracts: a mutable drawing state, a key with string parameters, and a surface
 * of CSS style properties held as strings. IDrawingState pairs getters and setters for level,
 * brush, width and transform, and adds Save, Restore and Reset for the state as a whole.
 * AttributeSet carries a key with a string parameter dictionary. ICssStyle gives each CSS property
 * a string property with get and set, tagged with its camelCase CSS name and marked for COM and
 * script access.
 */
using System.Collections.Generic;

internal interface IDrawingState
{
    /// <summary>
    /// Render mode is a plain int, and the interface declares no getter for it.
    /// </summary>
    void SetRenderMode(int mode);
    bool IsEnabled();
    void SetEnabled(bool enabled);
    /// <summary>
    /// Visibility can only be set here, unlike the enabled flag, which has both IsEnabled and
    /// SetEnabled.
    /// </summary>
    void SetVisible(bool visible);
    /// <summary>
    /// Level is an int with a GetLevel and SetLevel pair, and its signature places no range on it.
    /// </summary>
    int GetLevel();
    void SetLevel(int level);
    /// <summary>
    /// The brush accessors use rut, the same type held in the int-keyed map from GetBrushes and
    /// returned by GetBrushAt and FindBrush.
    /// </summary>
    rut GetBrush();
    void SetBrush(rut brush);
    int GetWidth();
    void SetWidth(int width);
    /// <summary>
    /// The transform accessors use aagb, which is also the type FindBrush takes for its lookup.
    /// </summary>
    aagb GetTransform();
    void SetTransform(aagb transform);
    /// <summary>
    /// Accepts a raw byte array whose signature gives no length or format.
    /// </summary>
    void SetData(byte[] data);
    /// <summary>
    /// Offsets by float amounts, while SetWidth and SetLevel take ints.
    /// </summary>
    void Translate(float x, float y);
    /// <summary>
    /// Save, Restore and Reset take no arguments and return nothing, so whatever Save records has
    /// to be kept inside the implementation.
    /// </summary>
    void Save();
    void Restore();
    void Reset();
    /// <summary>
    /// Brushes come back as an IDictionary keyed by int.
    /// </summary>
    IDictionary<int, rut> GetBrushes();
    rut GetBrushAt(int index);
    rut FindBrush(aagb transform);
    /// <summary>
    /// Maps one lqf value to another, and the change it makes comes from the implementation.
    /// </summary>
    lqf Apply(lqf value);
}
/// <summary>
/// Pairs a string Key with a string-to-string Parameters dictionary; both are public fields and the
/// class has no constructor, so Parameters stays null until a caller assigns it.
/// </summary>
internal sealed class AttributeSet
{
    public string Key;
    public Dictionary<string, string> Parameters;
}
/// <summary>
/// Every member is a string property with both get and set and a CssName attribute holding its
/// camelCase CSS name. That name can differ from the C# name, as with Height4 for height. The list
/// runs broadly in alphabetical order of CSS name, so adding a new property in that position keeps
/// it easy to find.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[Dom]
[JsAccess(JsExposureKind.All)]
internal interface ICssStyle {

    /// <summary>
    /// Azimuth belongs to the CSS2 aural properties, together with elevation, cue, pause, pitch,
    /// richness, speak, stress, volume and voiceFamily further down.
    /// </summary>
    [CssName("azimuth")]
    string Azimuth2 { get; set; }

    /// <summary>
    /// The background shorthand comes first, followed by the longhand properties it combines.
    /// </summary>
    [CssName("background")]
    string Background2 { get; set; }

    [CssName("backgroundAttachment")]
    string BackgroundAttachment2 {
        get; set;
    }

    [CssName("backgroundColor")]
    string BackgroundColor2 {
        get; set;
    }

    [CssName("backgroundImage")]
    string BackgroundImage2 {
        get; set;
    }

    [CssName("backgroundPosition")]
    string BackgroundPosition2 {
        get; set;
    }

    [CssName("backgroundRepeat")]
    string BackgroundRepeat2 {
        get; set;
    }

    /// <summary>
    /// The border shorthand leads the group; the per-side shorthands and the per-side color, style
    /// and width properties always follow in top, right, bottom, left order.
    /// </summary>
    [CssName("border")]
    string Border2 {
        get; set;
    }

    [CssName("borderCollapse")]
    string BorderCollapse2 {
        get; set;
    }

    [CssName("borderColor")]
    string BorderColor2 {
        get; set;
    }

    [CssName("borderSpacing")]
    string BorderSpacing2 {
        get; set;
    }

    [CssName("borderStyle")]
    string BorderStyle2 {
        get; set;
    }

    [CssName("borderTop")]
    string BorderTop2 {
        get; set;
    }

    [CssName("borderRight")]
    string BorderRight2 {
        get; set;
    }

    [CssName("borderBottom")]
    string BorderBottom2 {
        get; set;
    }

    [CssName("borderLeft")]
    string BorderLeft2 {
        get; set;
    }

    [CssName("borderTopColor")]
    string BorderTopColor2 {
        get; set;
    }

    [CssName("borderRightColor")]
    string BorderRightColor2 {
        get; set;
    }

    [CssName("borderBottomColor")]
    string BorderBottomColor2 {
        get; set;
    }

    [CssName("borderLeftColor")]
    string BorderLeftColor2 {
        get; set;
    }

    [CssName("borderTopStyle")]
    string BorderTopStyle2 {
        get; set;
    }

    [CssName("borderRightStyle")]
    string BorderRightStyle2 {
        get; set;
    }

    [CssName("borderBottomStyle")]
    string BorderBottomStyle2 {
        get; set;
    }

    [CssName("borderLeftStyle")]
    string BorderLeftStyle2 {
        get; set;
    }

    /// <summary>
    /// The borderWidth shorthand comes after its four sides rather than next to borderColor and
    /// borderStyle.
    /// </summary>
    [CssName("borderTopWidth")]
    string BorderTopWidth2 {
        get; set;
    }

    [CssName("borderRightWidth")]
    string BorderRightWidth2 {
        get; set;
    }

    [CssName("borderBottomWidth")]
    string BorderBottomWidth2 {
        get; set;
    }

    [CssName("borderLeftWidth")]
    string BorderLeftWidth2 {
        get; set;
    }

    [CssName("borderWidth")]
    string BorderWidth2 {
        get; set;
    }

    [CssName("bottom")]
    string Bottom2 {
        get; set;
    }

    [CssName("captionSide")]
    string CaptionSide2 {
        get; set;
    }

    [CssName("clear")]
    string Clear2 {
        get; set;
    }

    [CssName("clip")]
    string Clip2 {
        get; set;
    }

    /// <summary>
    /// Like every value here this is a string, so a setter receives CSS text rather than a parsed
    /// color object.
    /// </summary>
    [CssName("color")]
    string Color2 {
        get; set;
    }

    [CssName("content")]
    string Content2 {
        get; set;
    }

    [CssName("counterIncrement")]
    string CounterIncrement2 {
        get; set;
    }

    [CssName("counterReset")]
    string CounterReset2 {
        get; set;
    }

    [CssName("cue")]
    string Cue2 {
        get; set;
    }

    [CssName("cueAfter")]
    string CueAfter2 {
        get; set;
    }

    [CssName("cueBefore")]
    string CueBefore2 {
        get; set;
    }

    [CssName("cursor")]
    string Cursor2 {
        get; set;
    }

    [CssName("direction")]
    string Direction2 {
        get; set;
    }

    [CssName("display")]
    string Display2 {
        get; set;
    }

    [CssName("elevation")]
    string Elevation2 {
        get; set;
    }

    [CssName("emptyCells")]
    string EmptyCells2 {
        get; set;
    }

    /// <summary>
    /// The CSS name is cssFloat rather than float, as the DOM Level 2 CSS2Properties interface
    /// names it, and the property sits where float would sort.
    /// </summary>
    [CssName("cssFloat")]
    string CssFloat {
        get; set;
    }

    /// <summary>
    /// The font shorthand, followed by its longhand properties.
    /// </summary>
    [CssName("font")]
    string Font2 {
        get; set;
    }

    [CssName("fontFamily")]
    string FontFamily2 {
        get; set;
    }

    [CssName("fontSize")]
    string FontSize2 {
        get; set;
    }

    [CssName("fontSizeAdjust")]
    string FontSizeAdjust2 {
        get; set;
    }

    [CssName("fontStretch")]
    string FontStretch2 {
        get; set;
    }

    [CssName("fontStyle")]
    string FontStyle2 {
        get; set;
    }

    [CssName("fontVariant")]
    string FontVariant2 {
        get; set;
    }

    [CssName("fontWeight")]
    string FontWeight2 {
        get; set;
    }

    /// <summary>
    /// Maps to height; the C# name ends in 4 where most others end in 2, so search for the CssName
    /// value rather than the property name.
    /// </summary>
    [CssName("height")]
    string Height4 {
        get; set;
    }

    [CssName("left")]
    string Left2 {
        get; set;
    }

    [CssName("letterSpacing")]
    string LetterSpacing2 {
        get; set;
    }

    [CssName("lineHeight")]
    string LineHeight2 {
        get; set;
    }

    [CssName("listStyle")]
    string ListStyle2 {
        get; set;
    }

    [CssName("listStyleImage")]
    string ListStyleImage2 {
        get; set;
    }

    [CssName("listStylePosition")]
    string ListStylePosition2 {
        get; set;
    }

    [CssName("listStyleType")]
    string ListStyleType2 {
        get; set;
    }

    /// <summary>
    /// The margin shorthand, followed by its sides in top, right, bottom, left order.
    /// </summary>
    [CssName("margin")]
    string Margin2 {
        get; set;
    }

    [CssName("marginTop")]
    string MarginTop2 {
        get; set;
    }

    [CssName("marginRight")]
    string MarginRight2 {
        get; set;
    }

    [CssName("marginBottom")]
    string MarginBottom2 {
        get; set;
    }

    [CssName("marginLeft")]
    string MarginLeft2 {
        get; set;
    }

    [CssName("markerOffset")]
    string MarkerOffset2 {
        get; set;
    }

    [CssName("marks")]
    string Marks2 {
        get; set;
    }

    [CssName("maxHeight")]
    string MaxHeight2 {
        get; set;
    }

    [CssName("maxWidth")]
    string MaxWidth2 {
        get; set;
    }

    [CssName("minHeight")]
    string MinHeight2 {
        get; set;
    }

    [CssName("minWidth")]
    string MinWidth2 {
        get; set;
    }

    [CssName("orphans")]
    string Orphans2 {
        get; set;
    }

    [CssName("outline")]
    string Outline2 {
        get; set;
    }

    [CssName("outlineColor")]
    string OutlineColor2 {
        get; set;
    }

    [CssName("outlineStyle")]
    string OutlineStyle2 {
        get; set;
    }

    [CssName("outlineWidth")]
    string OutlineWidth2 {
        get; set;
    }

    [CssName("overflow")]
    string Overflow2 {
        get; set;
    }

    /// <summary>
    /// The padding shorthand, followed by its sides in the same top, right, bottom, left order as
    /// margin.
    /// </summary>
    [CssName("padding")]
    string Padding2 {
        get; set;
    }

    [CssName("paddingTop")]
    string PaddingTop2 {
        get; set;
    }

    [CssName("paddingRight")]
    string PaddingRight2 {
        get; set;
    }

    [CssName("paddingBottom")]
    string PaddingBottom2 {
        get; set;
    }

    [CssName("paddingLeft")]
    string PaddingLeft2 {
        get; set;
    }

    /// <summary>
    /// These are paged-media properties: page, the three page-break controls, and size further
    /// down.
    /// </summary>
    [CssName("page")]
    string Page2 {
        get; set;
    }

    [CssName("pageBreakAfter")]
    string PageBreakAfter2 {
        get; set;
    }

    [CssName("pageBreakBefore")]
    string PageBreakBefore2 {
        get; set;
    }

    [CssName("pageBreakInside")]
    string PageBreakInside2 {
        get; set;
    }

    [CssName("pause")]
    string Pause2 {
        get; set;
    }

    [CssName("pauseAfter")]
    string PauseAfter2 {
        get; set;
    }

    [CssName("pauseBefore")]
    string PauseBefore2 {
        get; set;
    }

    [CssName("pitch")]
    string Pitch2 {
        get; set;
    }

    [CssName("pitchRange")]
    string PitchRange2 {
        get; set;
    }

    [CssName("playDuring")]
    string PlayDuring2 {
        get; set;
    }

    [CssName("position")]
    string Position2 {
        get; set;
    }

    [CssName("quotes")]
    string Quotes2 {
        get; set;
    }

    [CssName("richness")]
    string Richness2 {
        get; set;
    }

    [CssName("right")]
    string Right2 {
        get; set;
    }

    [CssName("size")]
    string Size2 {
        get; set;
    }

    [CssName("speak")]
    string Speak2 {
        get; set;
    }

    [CssName("speakHeader")]
    string SpeakHeader2 {
        get; set;
    }

    [CssName("speakNumeral")]
    string SpeakNumeral2 {
        get; set;
    }

    [CssName("speakPunctuation")]
    string SpeakPunctuation2 {
        get; set;
    }

    [CssName("speechRate")]
    string SpeechRate2 {
        get; set;
    }

    [CssName("stress")]
    string Stress2 {
        get; set;
    }

    [CssName("tableLayout")]
    string TableLayout2 {
        get; set;
    }

    [CssName("textAlign")]
    string TextAlign2 {
        get; set;
    }

    [CssName("textDecoration")]
    string TextDecoration2 {
        get; set;
    }

    [CssName("textIndent")]
    string TextIndent2 {
        get; set;
    }

    [CssName("textShadow")]
    string TextShadow2 {
        get; set;
    }

    [CssName("textTransform")]
    string TextTransform2 {
        get; set;
    }

    [CssName("top")]
    string Top2 {
        get; set;
    }

    [CssName("unicodeBidi")]
    string UnicodeBidi2 {
        get; set;
    }

    [CssName("verticalAlign")]
    string VerticalAlign2 {
        get; set;
    }

    [CssName("visibility")]
    string Visibility2 {
        get; set;
    }

    [CssName("voiceFamily")]
    string VoiceFamily2 {
        get; set;
    }

    [CssName("volume")]
    string Volume2 {
        get; set;
    }

    [CssName("whiteSpace")]
    string WhiteSpace2 {
        get; set;
    }

    [CssName("widows")]
    string Widows2 {
        get; set;
    }

    /// <summary>
    /// Maps to width and, like Height4, ends in 4 rather than 2.
    /// </summary>
    [CssName("width")]
    string Width4 {
        get; set;
    }

    [CssName("wordSpacing")]
    string WordSpacing2 {
        get; set;
    }

    /// <summary>
    /// zIndex closes the list.
    /// </summary>
    [CssName("zIndex")]
    string ZIndex2 {
        get; set;
    }
}
