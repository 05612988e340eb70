/*
 * Declares further shared contracts with no method bodies: a style declaration exposing each CSS
 * property as a get/set string tagged with its camelCase name through oun, interfaces for text
 * painting, XML node access, layout, fonts and export, an event delegate, two fully numbered enums
 * and two field-only data classes. Values cross the style interface as text, so any parsing or
 * validation happens in implementing types. The two classes have no constructors or methods;
 * callers fill their public fields directly, and any field left untouched keeps its default of
 * null or 0.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

/// <summary>
/// Every property is a string, including numeric-looking ones such as zIndex, orphans and widows,
/// so a value like "3" stays text here; members run in roughly alphabetical order of their CSS
/// names.
/// </summary>
[ComVisible(true)]
[pfp]
[pbm]
[fxp((sgn)3)]
internal interface ICssStyleDeclaration
{
    /// <summary>
    /// Azimuth is one of several speech properties, along with cue, elevation, pause, pitch,
    /// richness, speak, stress, voiceFamily and volume, mixed in among the visual ones.
    /// </summary>
    [oun("azimuth")]
    string Azimuth { get; set; }

    /// <summary>
    /// In CSS, background is a shorthand over the backgroundX properties that follow; here each is
    /// a separate property, and nothing in this interface links their values.
    /// </summary>
    [oun("background")]
    string Background { get; set; }

    [oun("backgroundAttachment")]
    string BackgroundAttachment { get; set; }

    [oun("backgroundColor")]
    string BackgroundColor { get; set; }

    [oun("backgroundImage")]
    string BackgroundImage { get; set; }

    [oun("backgroundPosition")]
    string BackgroundPosition { get; set; }

    [oun("backgroundRepeat")]
    string BackgroundRepeat { get; set; }

    /// <summary>
    /// Border, the four per-side borders and borderColor, borderStyle and borderWidth are CSS
    /// shorthands over the side-specific longhands below; each still has its own independent getter
    /// and setter.
    /// </summary>
    [oun("border")]
    string Border { get; set; }

    [oun("borderCollapse")]
    string BorderCollapse { get; set; }

    [oun("borderColor")]
    string BorderColor { get; set; }

    [oun("borderSpacing")]
    string BorderSpacing { get; set; }

    [oun("borderStyle")]
    string BorderStyle { get; set; }

    [oun("borderTop")]
    string BorderTop { get; set; }

    [oun("borderRight")]
    string BorderRight { get; set; }

    [oun("borderBottom")]
    string BorderBottom { get; set; }

    [oun("borderLeft")]
    string BorderLeft { get; set; }

    [oun("borderTopColor")]
    string BorderTopColor { get; set; }

    [oun("borderRightColor")]
    string BorderRightColor { get; set; }

    [oun("borderBottomColor")]
    string BorderBottomColor { get; set; }

    [oun("borderLeftColor")]
    string BorderLeftColor { get; set; }

    [oun("borderTopStyle")]
    string BorderTopStyle { get; set; }

    [oun("borderRightStyle")]
    string BorderRightStyle { get; set; }

    [oun("borderBottomStyle")]
    string BorderBottomStyle { get; set; }

    [oun("borderLeftStyle")]
    string BorderLeftStyle { get; set; }

    [oun("borderTopWidth")]
    string BorderTopWidth { get; set; }

    [oun("borderRightWidth")]
    string BorderRightWidth { get; set; }

    [oun("borderBottomWidth")]
    string BorderBottomWidth { get; set; }

    [oun("borderLeftWidth")]
    string BorderLeftWidth { get; set; }

    [oun("borderWidth")]
    string BorderWidth { get; set; }

    [oun("bottom")]
    string Bottom { get; set; }

    [oun("captionSide")]
    string CaptionSide { get; set; }

    [oun("clear")]
    string Clear { get; set; }

    [oun("clip")]
    string Clip { get; set; }

    [oun("color")]
    string Color { get; set; }

    [oun("content")]
    string Content { get; set; }

    [oun("counterIncrement")]
    string CounterIncrement { get; set; }

    [oun("counterReset")]
    string CounterReset { get; set; }

    [oun("cue")]
    string Cue { get; set; }

    [oun("cueAfter")]
    string CueAfter { get; set; }

    [oun("cueBefore")]
    string CueBefore { get; set; }

    [oun("cursor")]
    string Cursor { get; set; }

    [oun("direction")]
    string Direction { get; set; }

    [oun("display")]
    string Display { get; set; }

    [oun("elevation")]
    string Elevation { get; set; }

    [oun("emptyCells")]
    string EmptyCells { get; set; }

    /// <summary>
    /// Named CssFloat and tagged "cssFloat" rather than the bare word float, which is a C# keyword.
    /// </summary>
    [oun("cssFloat")]
    string CssFloat { get; set; }

    /// <summary>
    /// Font is a shorthand over fontFamily, fontSize, fontStyle, fontVariant and fontWeight, yet is
    /// declared as its own string.
    /// </summary>
    [oun("font")]
    string Font { get; set; }

    [oun("fontFamily")]
    string FontFamily { get; set; }

    [oun("fontSize")]
    string FontSize { get; set; }

    [oun("fontSizeAdjust")]
    string FontSizeAdjust { get; set; }

    [oun("fontStretch")]
    string FontStretch { get; set; }

    [oun("fontStyle")]
    string FontStyle { get; set; }

    [oun("fontVariant")]
    string FontVariant { get; set; }

    [oun("fontWeight")]
    string FontWeight { get; set; }

    [oun("height")]
    string Height { get; set; }

    [oun("left")]
    string Left { get; set; }

    [oun("letterSpacing")]
    string LetterSpacing { get; set; }

    [oun("lineHeight")]
    string LineHeight { get; set; }

    [oun("listStyle")]
    string ListStyle { get; set; }

    [oun("listStyleImage")]
    string ListStyleImage { get; set; }

    [oun("listStylePosition")]
    string ListStylePosition { get; set; }

    [oun("listStyleType")]
    string ListStyleType { get; set; }

    /// <summary>
    /// Margin and padding are shorthands over their four side properties; setting one does not
    /// touch the others unless an implementation does so.
    /// </summary>
    [oun("margin")]
    string Margin { get; set; }

    [oun("marginTop")]
    string MarginTop { get; set; }

    [oun("marginRight")]
    string MarginRight { get; set; }

    [oun("marginBottom")]
    string MarginBottom { get; set; }

    [oun("marginLeft")]
    string MarginLeft { get; set; }

    [oun("markerOffset")]
    string MarkerOffset { get; set; }

    [oun("marks")]
    string Marks { get; set; }

    [oun("maxHeight")]
    string MaxHeight { get; set; }

    [oun("maxWidth")]
    string MaxWidth { get; set; }

    [oun("minHeight")]
    string MinHeight { get; set; }

    [oun("minWidth")]
    string MinWidth { get; set; }

    [oun("orphans")]
    string Orphans { get; set; }

    [oun("outline")]
    string Outline { get; set; }

    [oun("outlineColor")]
    string OutlineColor { get; set; }

    [oun("outlineStyle")]
    string OutlineStyle { get; set; }

    [oun("outlineWidth")]
    string OutlineWidth { get; set; }

    [oun("overflow")]
    string Overflow { get; set; }

    [oun("padding")]
    string Padding { get; set; }

    [oun("paddingTop")]
    string PaddingTop { get; set; }

    [oun("paddingRight")]
    string PaddingRight { get; set; }

    [oun("paddingBottom")]
    string PaddingBottom { get; set; }

    [oun("paddingLeft")]
    string PaddingLeft { get; set; }

    [oun("page")]
    string Page { get; set; }

    [oun("pageBreakAfter")]
    string PageBreakAfter { get; set; }

    [oun("pageBreakBefore")]
    string PageBreakBefore { get; set; }

    [oun("pageBreakInside")]
    string PageBreakInside { get; set; }

    [oun("pause")]
    string Pause { get; set; }

    [oun("pauseAfter")]
    string PauseAfter { get; set; }

    [oun("pauseBefore")]
    string PauseBefore { get; set; }

    [oun("pitch")]
    string Pitch { get; set; }

    [oun("pitchRange")]
    string PitchRange { get; set; }

    [oun("playDuring")]
    string PlayDuring { get; set; }

    [oun("position")]
    string Position { get; set; }

    [oun("quotes")]
    string Quotes { get; set; }

    [oun("richness")]
    string Richness { get; set; }

    [oun("right")]
    string Right { get; set; }

    [oun("size")]
    string Size { get; set; }

    [oun("speak")]
    string Speak { get; set; }

    [oun("speakHeader")]
    string SpeakHeader { get; set; }

    [oun("speakNumeral")]
    string SpeakNumeral { get; set; }

    [oun("speakPunctuation")]
    string SpeakPunctuation { get; set; }

    [oun("speechRate")]
    string SpeechRate { get; set; }

    [oun("stress")]
    string Stress { get; set; }

    [oun("tableLayout")]
    string TableLayout { get; set; }

    [oun("textAlign")]
    string TextAlign { get; set; }

    [oun("textDecoration")]
    string TextDecoration { get; set; }

    [oun("textIndent")]
    string TextIndent { get; set; }

    [oun("textShadow")]
    string TextShadow { get; set; }

    [oun("textTransform")]
    string TextTransform { get; set; }

    [oun("top")]
    string Top { get; set; }

    [oun("unicodeBidi")]
    string UnicodeBidi { get; set; }

    [oun("verticalAlign")]
    string VerticalAlign { get; set; }

    [oun("visibility")]
    string Visibility { get; set; }

    [oun("voiceFamily")]
    string VoiceFamily { get; set; }

    [oun("volume")]
    string Volume { get; set; }

    [oun("whiteSpace")]
    string WhiteSpace { get; set; }

    [oun("widows")]
    string Widows { get; set; }

    [oun("width")]
    string Width { get; set; }

    [oun("wordSpacing")]
    string WordSpacing { get; set; }

    [oun("zIndex")]
    string ZIndex { get; set; }
}

/// <summary>
/// Combines path building, paint state, stroking and filling with text and image drawing; the
/// DrawText overloads differ only in taking a float width or a string alignment before the
/// language.
/// </summary>
internal interface ITextPainter
{
    void MoveTo(float x, float y);
    void ClosePath();
    void SetColor(float red, float green, float blue);
    void Stroke();
    void Fill();
    void SetLineWidth(float width);
    void DrawText(xvk font, string text, float fontSize, FontStyle style, clv color, float width, string language);
    void DrawText(xvk font, string text, float fontSize, FontStyle style, clv color, string alignment, string language);
    void DrawImage(float x, float y, gmb image, string name);
}

internal interface IUriResolver
{
    xur Resolve(string uri);
}

/// <summary>
/// Node data comes back as strings, with an XmlNamespaceManager from System.Xml for prefix lookups;
/// SetAttribute has a plain-name form and a namespace-qualified form.
/// </summary>
internal interface IXmlNodeWrapper
{
    string GetBaseUri();
    string GetLocalName();
    gzp GetOwnerDocument();
    string GetNamespaceUri();
    string GetNodeName();
    string GetNodeValue();
    string GetPrefix();
    string GetTextContent();
    string GetTagName();
    string GetInnerXml();
    string GetOuterXml();
    void SetAttribute(string name, string value);
    void SetAttribute(string name, string namespaceUri, string value);
    string GetAttribute(string name);
    string GetAttributeValue(string name);
    XmlNamespaceManager GetNamespaceManager();
}

internal interface IRefreshable
{
    void Refresh();
}

internal interface ILayoutResolver
{
    dep ResolveLayout(fde element);
}

/// <summary>
/// Follows the usual .NET event shape of a sender plus an argument object, so it can back an event
/// declared with this type.
/// </summary>
internal delegate void StatusChangedHandler(object sender, vyq e);

internal interface IScaleProvider
{
    float GetScale();
}

/// <summary>
/// Mutable holder with public fields and no constructor, so a new instance starts with Left and
/// Right null and Index 0.
/// </summary>
internal sealed class ObjectPair
{
    public object Left;
    public object Right;
    public int Index;
}

/// <summary>
/// Nine members numbered 0 to 8 with no gaps, so an int casts straight across, for example (Level)3
/// is Level3; a value such as 9 casts to an unnamed Level.
/// </summary>
internal enum Level : int
{
    Level0 = 0,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
    Level5 = 5,
    Level6 = 6,
    Level7 = 7,
    Level8 = 8,
}

/// <summary>
/// Fourteen members numbered 0 to 13 without gaps, so (ParagraphProperty)11 is LineSpacing;
/// DefaultRunProperties at 10 sits among the scalar paragraph settings.
/// </summary>
internal enum ParagraphProperty : int
{
    Alignment = 0,
    DefaultTabSize = 1,
    IsEastAsianLineBreakAllowed = 2,
    FontAlignment = 3,
    IsHangingPunctuationAllowed = 4,
    TextIdentation = 5,
    IsLatinLineBreakAllowed = 6,
    LeftMargin = 7,
    RightMargin = 8,
    RightToLeftFlowDirection = 9,
    DefaultRunProperties = 10,
    LineSpacing = 11,
    SpaceAfter = 12,
    SpaceBefore = 13,
}

internal interface IFontProvider
{
    zoo GetFontInfo(fde element);
    xzl GetFontProgram(fde element);
}

internal interface IElementVisitor
{
    void Visit(nam element);
    void Visit(kpz element);
    void Visit(twl.twm element);
}

internal interface IExporter
{
    /// <summary>
    /// Writes the document through the given TextWriter and returns a daq; the
    /// System.IServiceProvider argument lets an implementation request extra services by type
    /// through GetService.
    /// </summary>
    daq Export(dsu document, juj options, TextWriter writer, System.IServiceProvider services);
}

internal interface IFontSubsettable
{
    /// <summary>
    /// Takes the strategy type from the DraneZo namespace.
    /// </summary>
    void SetSubsetStrategy(DraneZo.FontSubsetStrategy strategy);
}

internal interface IIdProvider
{
    List<long> GetIds();
}

internal interface IDocumentInfo
{
    string GetName();
    string GetDescription();
    qzz GetMetadata();
}

/// <summary>
/// Plain data record of sixteen int fields and two strings, Name and Title; with no constructor the
/// ints start at 0 and the strings at null, so a stored 0 cannot be told apart from an unset field.
/// </summary>
internal sealed class CharacterMetrics
{
    public int Id;
    public string Name;
    public string Title;
    /// <summary>
    /// Stores four separate edge values rather than a size; no member here derives a width or
    /// height from them.
    /// </summary>
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Flags;
    public int Count;
    /// <summary>
    /// Offset and Length sit beside Start and End as independent fields, and nothing in this class
    /// keeps the two pairs consistent.
    /// </summary>
    public int Offset;
    public int Length;
    public int Start;
    public int End;
    public int Mode;
    public int Kind;
    public int Depth;
    public int Order;
    public int Rank;
}
