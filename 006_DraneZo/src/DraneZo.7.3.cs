/// <summary>
/// Declares contracts only, with no method bodies: interfaces, abstract base classes, enums, a
/// delegate and small data holders for a document model that reads text, carries CSS-style
/// properties and draws pages. Drawing runs through sink and graphics-context interfaces whose
/// methods take an explicit target, range or relative flag. Style interfaces expose CSS properties
/// as strings tied to camel-case DOM names. The enums fix numeric codes for CSS units, line
/// alignment, JSX node kinds and profile flags, so changing a number changes the meaning of any
/// value already stored or compared. Nothing here enforces an order of calls, so pairing calls such
/// as Save with Restore or BeginText with EndText is up to callers and implementers.
/// </summary>
internal interface IResourceScope2 : lol, IElementCursor, ISeries, System.IDisposable
{
    string GetLabel();
    bool IsEnabled2();
    void SetEnabled(bool enabled);
}
/// <summary>
/// Every drawing call takes the output target as its first argument and an IRangeInfo as its last,
/// so one sink can serve several targets. EndDrawing is the only member that takes no range.
/// </summary>
internal interface IDrawingSink : xzj
{
    /// <summary>
    /// All positions in this interface are integers. The glyph is passed as an int code rather than
    /// as text.
    /// </summary>
    void DrawGlyph(object target, int glyph, int x, int y, IRangeInfo range);
    void DrawPath(object target, IRangeInfo range);
    void DrawTextAt(object target, string text, int x, int y, IRangeInfo range);
    /// <summary>
    /// Places text by an integer line argument instead of the x and y pair that DrawTextAt takes.
    /// </summary>
    void DrawTextLine(object target, string text, int line, IRangeInfo range);
    void DrawTextStyled(object target, string text, int size, bool bold, bool italic, IRangeInfo range);
    /// <summary>
    /// Takes the same size, bold and italic arguments as DrawTextStyled, plus an extra link string.
    /// </summary>
    void DrawTextLink(object target, string text, string link, int size, bool bold, bool italic, IRangeInfo range);
    void DrawNamedText(object target, string name, string text, IRangeInfo range);
    void DrawFlaggedText(object target, string text, bool flag, IRangeInfo range);
    void DrawText(object target, string text, IRangeInfo range);
    void DrawTextPair(object target, string first, string second, IRangeInfo range);
    void EndDrawing(object target);
}
internal interface IPageImageSource2 : IHierarchyNode, IContentOperator, IPageLayout, IResourceTree, IPageTree
{
    DraneZo.XImage GetImage();
}
/// <summary>
/// GetItems hands out a List&lt;hok&gt;, which is a mutable reference type, so callers may be able
/// to change the collection in place unless the implementation returns a copy. SetItems takes a
/// whole list rather than single items.
/// </summary>
internal interface IPageCollection : IElementCursor, ISeries, System.IDisposable
{
    System.Collections.Generic.List<hok> GetItems();
    void SetItems(System.Collections.Generic.List<hok> items);
    xsp GetHeader();
    RenderItem GetOwner();
    void SetOwner(RenderItem owner);
}
internal interface IMeasureProvider
{
    IColorInfo Measure(azk value);
}
internal abstract class CoordinateTransform
{
    /// <summary>
    /// Takes four x, y pairs and returns four values through out parameters. C# requires every
    /// override to assign all four out values before it returns, on every path, including early
    /// exits.
    /// </summary>
    public abstract void Transform(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, out float left, out float top, out float right, out float bottom);
    public abstract yhq Transform(yhq first, yhq second);
}
/// <summary>
/// Redeclares Dispose as abstract, so every concrete subclass must supply its own cleanup and has
/// no base implementation to call.
/// </summary>
internal abstract class ResourceBase2 : xgu, System.IDisposable
{
    public abstract void Dispose();
}
internal interface INodeMatcher
{
    string GetPattern();
    bool Matches(IDrawingOptions options);
}
/// <summary>
/// Enumerates string-to-IDomNode pairs through both the generic and the non-generic IEnumerable.
/// GetEnumerator2 is a separate member returning ColorSpace2, and a foreach over this interface
/// does not use it.
/// </summary>
internal interface IAttributeCollection : IPropertyDictionary, IDomNode, IPropertyNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDomNode>>, System.Collections.IEnumerable
{
    ITextValue2 GetRoot();
    IDomNode GetParent();
    IBoolProperty GetFirstKey();
    IBoolProperty GetLastKey();
    bool HasItems();
    bool IsComplete();
    ColorSpace2 GetEnumerator2();
}
internal interface ITextRunBuilder : IWorkspace
{
    /// <summary>
    /// Returning ITextRunBuilder lets calls be chained, as in builder.Append(...).Append(...).
    /// Whether each call returns the same instance is up to the implementer.
    /// </summary>
    ITextRunBuilder Append(int offset, int length, ColorSpace2 colorSpace, int components, byte[] data);
}
internal interface IElementStyles : IPropertyDictionary, IDomNode, IPropertyNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDomNode>>, System.Collections.IEnumerable
{
    INumericValue2 GetStyleA();
    INumericValue2 GetStyleB();
    INumericValue2 GetStyleC();
    INumericValue2 GetStyleD();
    INodeList GetSpan();
    ITextValue2 GetText();
    IBoolProperty GetFlag();
    INumericValue2 GetStyleE();
    INodeList GetRange();
    IAffineTransform GetCount();
    IDomNode GetFirst();
    IAffineTransform GetLength();
    IDomNode GetSecond();
    IDomNode GetThird();
    IDomNode GetFourth();
    IDomNode GetFifth();
    INumericValue2 GetStyleF();
    INumericValue2 GetStyleG();
    IBoolProperty GetKeys();
    IDomNode GetSixth();
    IDomNode GetSeventh();
    INumericValue2 GetStyleH();
    INumericValue2 GetStyleI();
    IBoolProperty GetPrimaryKeys();
    IBoolProperty GetSecondaryKeys();
    /// <summary>
    /// Reset is the only member declared here that returns nothing; every other member is a getter.
    /// </summary>
    void Reset();
}
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[bdb]
[Config((ElementFlags)3)]
internal interface IStyleOverrideProvider : IDocumentStyles
{
    /// <summary>
    /// The DomName string gives the camel-case name getOverrideStyle, while the C# method is
    /// GetOverrideStyle. Renaming the method does not change the string, so the two must be edited
    /// separately.
    /// </summary>
    [DomName("getOverrideStyle")]
    ICssStyleDeclaration GetOverrideStyle(AttributeContext element, string pseudoElement);
}
internal interface ICounterState2
{
    int GetCounter();
    void SetCounter(int counter);
    int GetIndex();
    void SetIndex(int index);
}
/// <summary>
/// The flag can only be flipped by Toggle, not set to a chosen value. A caller that needs a given
/// state must read IsVisible first and call Toggle only when it differs.
/// </summary>
internal interface IVisibilityToggle
{
    bool IsVisible();
    void Toggle();
}
internal interface IPageNodeCollection
{
    IPageTree2 GetNode();
    System.Collections.Generic.List<IPageTree2> GetNodes();
    bool HasNodes();
}
internal interface IScaleProvider
{
    float GetScale();
}
/// <summary>
/// The two members use distinct bits, 1 and 2, so a value of 3 carries both flags and 0 carries
/// neither. Test membership with a bitwise AND or HasFlag rather than with equality.
/// </summary>
[System.Flags]
internal enum ProfileFlags : uint
{
    EmbeddedProfile = 1u,
    UseWithEmbeddedDataOnly = 2u
}
internal abstract class ResourceExporter
{
    public abstract void Export(gvx resource, System.Xml.XmlDocument document, string path);
    public abstract bool CanExport(IDocumentWriter writer);
    public abstract string GetExportName();
}
/// <summary>
/// Values run from 0 to 19 without gaps. Each DescriptionAttribute holds the CSS unit text, which
/// can be read through reflection. The texts are case-sensitive as stored: Hz and kHz keep capitals
/// while the others are lowercase, so a case-sensitive text lookup must use these exact forms.
/// </summary>
[eax]
internal enum CssUnit4 : int
{
    [System.ComponentModel.Description("")]
    Number = 0,
    [System.ComponentModel.Description("%")]
    Percent = 1,
    [System.ComponentModel.Description("em")]
    Ems = 2,
    [System.ComponentModel.Description("ex")]
    Exs = 3,
    [System.ComponentModel.Description("px")]
    Px = 4,
    [System.ComponentModel.Description("cm")]
    Cm = 5,
    [System.ComponentModel.Description("mm")]
    Mm = 6,
    [System.ComponentModel.Description("in")]
    In = 7,
    [System.ComponentModel.Description("pt")]
    Pt = 8,
    [System.ComponentModel.Description("pc")]
    Pc = 9,
    [System.ComponentModel.Description("deg")]
    Deg = 10,
    [System.ComponentModel.Description("rad")]
    Rad = 11,
    [System.ComponentModel.Description("grad")]
    Grad = 12,
    [System.ComponentModel.Description("ms")]
    Ms = 13,
    [System.ComponentModel.Description("s")]
    S = 14,
    [System.ComponentModel.Description("Hz")]
    Hz = 15,
    [System.ComponentModel.Description("kHz")]
    Khz = 16,
    [System.ComponentModel.Description("dpi")]
    Dpi = 17,
    [System.ComponentModel.Description("dpcm")]
    Dpcm = 18,
    [System.ComponentModel.Description("dppx")]
    Dppx = 19
}
internal abstract class Interpolator
{
    /// <summary>
    /// Interpolate takes only the two endpoints and no fraction. The fraction is passed only to
    /// Apply, together with the target and an index.
    /// </summary>
    public abstract double Interpolate(double start, double end);
    public abstract void Apply(mxc target, int index, double fraction);
}
internal interface IKeyValueStore2
{
    bool ContainsKey(string key);
    void SetValue(string key, object value);
}
internal interface IStyleFactory
{
    hzc CreateStyle(bhe source);
}
internal interface ITextValue2 : IDomNode
{
    string GetText4();
    string GetRawText();
    void SetText(string text);
    /// <summary>
    /// Redeclaring ToString here adds no real obligation. Every class already has a public ToString
    /// from System.Object, and that method satisfies this member even when it is not overridden.
    /// </summary>
    string ToString();
}
/// <summary>
/// The class constraint limits T to reference types, so this container cannot be built over a
/// struct.
/// </summary>
internal interface IListContainer<T> : IResetable<T> where T : class
{
    ResultHandler<T> GetSource();
    void SetSource(ResultHandler<T> source);
}
/// <summary>
/// A broad drawing-state surface. Most state is read and written through Get/Set or Is/Set pairs,
/// while GetBrush, IsClipped, GetPenState, GetBounds, GetOpacity, GetPath and GetColor have no
/// setter here.
/// </summary>
internal interface IGraphicsContext3
{
    IOutputBuffer GetBrush();
    bool IsClipped();
    ITextStyleApplier GetPenState();
    System.Drawing.RectangleF GetBounds();
    System.Drawing.RectangleF GetClipBounds();
    void SetClipBounds(System.Drawing.RectangleF bounds);
    float GetOpacity();
    dmp GetMatrix();
    void SetMatrix(dmp matrix);
    sgv GetPath();
    yny GetFont();
    void SetFont(yny font);
    dqi GetFormat();
    void SetFormat(dqi format);
    char GetFillChar();
    void SetFillChar(char fillChar);
    System.Drawing.PointF GetPosition();
    void SetPosition(System.Drawing.PointF position);
    System.Drawing.PointF GetOrigin();
    void SetOrigin(System.Drawing.PointF origin);
    /// <summary>
    /// Save takes no argument and Restore returns nothing, so any saved state stays inside the
    /// implementation and is never handed to the caller. Nothing here links a Restore to its Save,
    /// so pairing them is up to callers.
    /// </summary>
    void Save();
    /// <summary>
    /// One overload takes an enabled flag along with the pattern, and the other takes only the
    /// pattern. IsDashed and SetDashed below expose a separate dashed flag.
    /// </summary>
    void SetDash(bool enabled, float[] pattern);
    void SetDash(float[] pattern);
    void SetName(string name);
    void Translate(float dx, float dy);
    FontHandle2 GetTransform(bool create);
    void SetTransform(FontHandle2 transform, bool apply);
    void BeginPath();
    void ClosePath();
    void Stroke();
    void Fill();
    void Restore();
    void BeginText();
    void WriteChar(char value);
    void EndText();
    void DrawImage(bool inline, StyleKind kind);
    /// <summary>
    /// MoveTo, CurveTo, AddRectangle, AddArc, SetMatrixValues, SetPathValues and SetScaleStep all
    /// take a relative flag. LineTo does not, so its coordinates have no relative option in this
    /// interface.
    /// </summary>
    void MoveTo(float x, float y, bool relative, bool closeFigure);
    void CurveTo(float x, float y, float tension, bool relative);
    void LineTo(float x, float y);
    void AddRectangle(float x, float y, float width, float height, bool relative);
    void AddArc(float x, float y, float width, float height, float angle, bool relative);
    void SetMatrixValues(float[] values, bool relative);
    void SetPathValues(float[] values, bool relative);
    void SetScaleStep(float scale, int step, bool relative);
    void SetPoint(int index, float x, float y);
    void SetPixels(int x, int y, int width, byte[] pixels);
    void Scale(float sx, float sy);
    void SetSize(int width, int height);
    sn GetColor();
    UnitInfo GetStroke();
    void SetStroke(UnitInfo stroke);
    void AddShape(hra shape);
    void RemoveShape(hra shape);
    int GetIndex();
    void SetIndex(int index);
    void SetValues(float[] values);
    bool IsBold();
    void SetBold(bool bold);
    bool IsItalic();
    void SetItalic(bool italic);
    bool IsUnderlined();
    void SetUnderlined(bool underlined);
    bool IsStrikeout();
    void SetStrikeout(bool strikeout);
    bool IsVisibleText();
    void SetVisibleText(bool visible);
    bool IsAntialiased();
    void SetAntialiased(bool antialiased);
    int GetLineWidthIndex();
    void SetLineWidthIndex(int index);
    bool IsDashed();
    void SetDashed(bool dashed);
    float GetLineWidth();
    void SetLineWidth(float width);
    float GetMiterLimit();
    void SetMiterLimit(float limit);
    float GetFlatness();
    void SetFlatness(float flatness);
    float GetSpacing();
    void SetSpacing(float spacing);
}
/// <summary>
/// Coordinates and sizes here are integers, and SetPixel takes the color as a single int.
/// </summary>
internal interface IRectangleDrawer : kif
{
    void DrawRectangle(int x, int y, int width, int height);
    void SetPixel(int x, int y, int color);
}
/// <summary>
/// Every property is a string in both directions, so lengths, colors and keywords are read and
/// written as text and no parsing happens at this interface. Each DomName attribute pairs the C#
/// property with its camel-case name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[bdb]
[Config((ElementFlags)3)]
internal interface ICssStyle
{
    [DomName("azimuth")]
    string Azimuth2 { get; set; }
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
    [DomName("border")]
    string Border2 { get; set; }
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
    /// This is the only property whose C# name is not its DomName capitalised with a numeric
    /// suffix. It is named CssFloat for cssFloat, while Height3 and Width3 use the suffix 3 where
    /// the others use 2.
    /// </summary>
    [DomName("cssFloat")]
    string CssFloat { get; set; }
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
    [DomName("height")]
    string Height3 { get; set; }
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
    string Width3 { get; set; }
    [DomName("wordSpacing")]
    string WordSpacing2 { get; set; }
    [DomName("zIndex")]
    string ZIndex2 { get; set; }
}
/// <summary>
/// NewLine acts as both getter and setter through two overloads: NewLine() reads the value and
/// NewLine(string) supplies a new one. Culture has only a getter.
/// </summary>
internal interface ICultureSource
{
    string NewLine();
    void NewLine(string value);
    System.Globalization.CultureInfo Culture();
}
internal interface IObserverRegistry
{
    /// <summary>
    /// Observers are plain Action&lt;object&gt; delegates. .NET delegates compare equal by target
    /// and method, so if Unregister matches by equality it needs a delegate for the same method and
    /// target as the one registered, not a new lambda with different captures.
    /// </summary>
    void Register(System.Action<object> observer);
    void Unregister(System.Action<object> observer);
}
internal interface IIntCalculator
{
    int Compute(int value);
    int Combine(int first, int second);
}
/// <summary>
/// Selected and expanded state have setters, while hidden and root can only be read through this
/// interface.
/// </summary>
internal interface IDrawingNode : IPropertyNode
{
    IDocumentNode GetDocumentNode();
    IShapeNode GetShape();
    void SetShape(IShapeNode shape);
    INodeList GetChildren();
    IPropertyDictionary GetProperties();
    double GetValue();
    IItemCollection2 GetSource();
    IDrawingNode2 GetDrawing();
    INumericNode GetNumber();
    IShapeNode GetClipShape();
    bool IsSelected();
    void SetSelected(bool selected);
    bool IsHidden();
    bool IsRoot();
    bool IsExpanded();
    void SetExpanded(bool expanded);
}
/// <summary>
/// Receives a property dictionary and an integer depth and returns void, so a visitor cannot report
/// a result or stop anything through its return value.
/// </summary>
internal delegate void ElementVisitor2(IPropertyDictionary properties, int depth);
internal interface IResourceProvider3
{
    FormEnumParsers.LayoutMode GetLayoutMode();
    pqi GetResource();
    void SetResource(pqi resource);
}
internal interface IMetricsProvider2
{
    siu GetMetrics(PatternKey key);
    rvg GetBounds(PatternKey key);
}
/// <summary>
/// Reads both chars and bytes from one source, with Peek methods beside the consuming Read methods.
/// The position is a long offset, and GetState and SetState exchange an IObjectIndex alongside it.
/// </summary>
internal interface ITextReader : System.IDisposable, IFileStream
{
    char PeekChar();
    int ReadChars(char[] buffer, int offset, int count);
    int ReadBytes(byte[] buffer, int offset, int count);
    byte PeekByte();
    /// <summary>
    /// The three ReadUntil overloads take their start and end markers as strings, string arrays or
    /// chars, and each takes the same include flag.
    /// </summary>
    string ReadUntil(string start, string end, bool include);
    string ReadUntil(string[] starts, string[] ends, bool include);
    string ReadUntil(char start, char end, bool include);
    string ReadDelimitedObject();
    string ReadNext(int count);
    byte[] ReadByteArray(int count);
    char ReadNext();
    byte ReadByte();
    bool MatchesAhead(string text, bool consume);
    void SkipLeadingWhitespace();
    void SkipWhitespace();
    void SkipRegularChars();
    void SkipEndOfLine();
    System.IO.Stream GetStream();
    IDomNode ReadObject();
    /// <summary>
    /// Success is reported through the out flag found, which C# requires the implementation to
    /// assign on every return. Read the returned string together with found.
    /// </summary>
    string ReadKeyword(out bool found);
    long GetPosition();
    void SetPosition(long position);
    IObjectIndex GetState();
    void SetState(IObjectIndex state);
}
internal interface IEnumerableSource<T> : IDocumentProvider
{
    IValueHolder5<T> GetEnumerator();
}
internal interface IRuleCollection
{
    System.Collections.Generic.IReadOnlyList<rvh> GetRules();
}
internal interface IFlowState
{
    bool IsComplete();
    bool HasItems();
    IPropertyDictionary GetContext();
    System.Nullable<int> GetLevel();
}
internal interface IStyleVisitor
{
    void Accept(Visitor2 visitor);
}
internal interface IVectorMath
{
    ModelElement Combine(ModelElement first, ModelElement second);
    void CombineInto(ModelElement first, ModelElement second, ModelElement result);
}
internal interface IRenderFactory
{
    IElementFactory2 CreateElementFactory(ElementInfo element, ysr settings);
    IStyleScope CreateStyleScope(AttributeContext context);
    IStyleScope CreateStyleScope(ElementInfo element);
    IStyleSheetList GetStyleSheets(ElementInfo element);
    IDocumentOptions GetOptions();
    ITextSerializer2 GetSerializer();
    ITextWriterFactory GetWriterFactory();
}
internal interface IPdfFactory
{
    szm GetParser();
    auk GetWriter();
    pzx GetCache();
    ajt GetFontProvider();
    ftf GetImageProvider();
    ILogger2 GetLogger();
    void SetContext(aamr context);
}
internal interface ITextWriterFactory
{
    qdy CreateWriter(IDocumentOptions options, System.IO.TextWriter writer);
}
/// <summary>
/// Values run 0 to 4, with Left, Centre and Right between the two horizontal modes at 0 and 4. C#
/// does not check enum casts, so an int cast to this type can still hold a value outside that
/// range.
/// </summary>
internal enum LineAlignment : int
{
    NormalHorizontal = 0,
    Left = 1,
    Centre = 2,
    Right = 3,
    ContinuousHorizontal = 4
}
internal interface ISelectorCollection
{
    void SetReadOnly(bool readOnly);
    int GetCount();
    /// <summary>
    /// IndexerName sets the metadata name of this indexer to Item, which is the name other .NET
    /// languages see. Item is also the default name.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    ILookupTable this[int index]
    {
        get;
    }
    ILookupTable Lookup(string name);
}
/// <summary>
/// A mutable struct holding five strings. Assigning or passing it copies all five references, so
/// changing a field on a copy leaves the original unchanged. default(NameParts) has every field
/// null.
/// </summary>
internal struct NameParts
{
    public string Prefix;
    public string First;
    public string Middle;
    public string Last;
    public string Suffix;
}
/// <summary>
/// Thirteen kinds, numbered 0 to 12 in alphabetical order. Inserting a new name in its alphabetical
/// place would renumber every later member and change the meaning of stored numbers.
/// </summary>
internal enum JsxNodeKind : int
{
    Attribute = 0,
    ClosingElement = 1,
    ClosingFragment = 2,
    Element = 3,
    EmptyExpression = 4,
    ExpressionContainer = 5,
    Identifier = 6,
    MemberExpression = 7,
    NamespacedName = 8,
    OpeningElement = 9,
    OpeningFragment = 10,
    SpreadAttribute = 11,
    Text = 12
}
internal interface IIndexedMatcher : ITokenReader
{
    bool IsMatch(qey token);
    /// <summary>
    /// Position is passed by ref, so the call can change the caller's variable, and the limit is a
    /// separate int bound. IsMatch takes only the token.
    /// </summary>
    bool TryMatch(qey token, ref int position, int limit);
}
internal interface IStringBuilderFormatter
{
    string Format(System.Text.StringBuilder builder);
}
internal interface IDocumentExporter
{
    string GetName();
    void Export(DraneZo.Document document, MergeOptions options);
}
internal interface IRenderer2
{
    /// <summary>
    /// CreateContext returns an IDisposable that each Render overload takes back as its first
    /// argument. The caller receives it and can wrap it in a using block.
    /// </summary>
    System.IDisposable CreateContext();
    void Render(System.IDisposable context, IDrawingContext drawingContext, System.Threading.CancellationToken cancellationToken, AttributeContext[] elements);
    /// <summary>
    /// Same as the first overload plus a clip flag. The elements are AttributeContext arrays in the
    /// first two overloads and an ElementInfo array in the third.
    /// </summary>
    void Render(System.IDisposable context, IDrawingContext drawingContext, bool clip, System.Threading.CancellationToken cancellationToken, AttributeContext[] elements);
    void Render(System.IDisposable context, IDrawingContext drawingContext, System.Threading.CancellationToken cancellationToken, ElementInfo[] elements);
}
/// <summary>
/// A plain mutable holder with public fields. Source and Target are typed as object, so readers
/// must cast them, and Index starts at 0 by default.
/// </summary>
internal sealed class RenderState2
{
    public object Source;
    public object Target;
    public int Index;
}
internal interface IMatrix : System.ICloneable
{
    /// <summary>
    /// ICloneable.Clone returns object, so CloneMatrix gives callers a typed copy without a cast.
    /// An implementation must supply both.
    /// </summary>
    IMatrix CloneMatrix();
    void Translate(double dx, double dy);
    void ApplyTransform(ITransformer transformer);
}
[Config((ElementFlags)3)]
[System.Runtime.InteropServices.ComVisible(true)]
internal abstract class ResourceValidator
{
    public abstract bool Validate(abbc resource);
}
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[bdb]
[Config((ElementFlags)3)]
internal interface IWindowHost : IDocumentHolder
{
    [DomName("defaultView")]
    IDocumentHolder DefaultView { get; }
}
/// <summary>
/// Data is a public array reference, so anyone holding this payload shares the same bytes. Data is
/// null until it is set.
/// </summary>
internal sealed class BinaryPayload
{
    public byte[] Data;
}
internal interface IFlwCollection : IStyleSheetList, System.Collections.Generic.IEnumerable<ICssStyleSheet>, System.Collections.IEnumerable
{
    /// <summary>
    /// IsReadOnly sits beside Add and Remove, so callers can check it first. What Add or Remove do
    /// on a read-only collection is decided by the implementer.
    /// </summary>
    bool IsReadOnly();
    void Add(ICssStyleSheet sheet);
    void Remove(ICssStyleSheet sheet);
}
