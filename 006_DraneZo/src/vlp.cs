/*
 * Declares contracts and plain data shapes used across the program: interfaces for fonts, text
 * measurement, paths, styles, documents, scripting and loading, plus enums with fixed numeric
 * values, field-only classes, two delegates and a holder of static lookup tables. No member here
 * has a body, so every behavior, call order and piece of shared state belongs to the classes that
 * implement these interfaces or fill these fields. Several interfaces extend one another, so
 * implementing a derived one means supplying every member of its bases as well. Overloads are
 * common, and the compiler chooses among them from the argument types, not from the objects passed
 * at run time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

/// <summary>
/// Single-method contract that turns a ConversionInput into a ConversionOutput; any caching or null
/// handling is up to each implementer.
/// </summary>
internal interface IValueConverter
{
    ConversionOutput Convert(ConversionInput input);
}

internal interface IDescriptorProvider
{
    SourceDescriptor GetDescriptor();
}

/// <summary>
/// Nothing in this contract ties the index given to SetRatio to the value given to SetCount, so any
/// range check lives in the implementer.
/// </summary>
internal interface ILayoutTarget
{
    void SetCount(int count);
    void SetRatio(int index, double ratio);
    void SetName(string name);
    BoundsInfo GetBounds();
}

/// <summary>
/// Apply returns a CellStyle instead of changing one in place, so a caller must keep the returned
/// value; whether it is the same object is up to the implementer.
/// </summary>
internal interface IStyleApplier
{
    CellStyle Apply(CellStyle style);
}

/// <summary>
/// GetItems and SetItems exchange an IList of IValueEquality, and the contract does not say whether
/// the list is copied, so a caller cannot count on edits to a returned list staying private.
/// </summary>
internal interface IValueHolder
{
    object GetValue();
    object GetOwner();
    System.Collections.Generic.IList<IValueEquality> GetItems();
    void SetItems(System.Collections.Generic.IList<IValueEquality> items);
}

/// <summary>
/// Large contract covering colors, clip path, font objects, visibility flags, text measurement,
/// unit conversion, parsing and a transform; it also inherits IFontInfo2, INode2 and
/// IDocumentContext, whose members an implementer must supply too.
/// </summary>
internal interface FontProgramRef : IFontInfo2, INode2, IDocumentContext
{
    INamedValue GetFillColor();
    INamedValue GetStrokeColor();
    INamedValue GetShadowColor();
    IDocumentNode GetClipPath();
    IElementNode2 GetFont();
    FontProgram GetTextMatrix();
    IElementNode2 GetFontBold();
    FontProgram GetFontItalic();
    bool IsVisible();
    bool IsFilled();
    bool IsStroked();
    bool IsClipped();
    void SetVisible(bool visible);
    bool IsBold();
    bool IsItalic();
    string GetName();
    string GetFontFamily();
    string GetEncoding();
    /// <summary>
    /// The four MeasureText overloads differ in text type (string or IPdfAction) and in whether
    /// RenderNodeEntry data comes back through an out array; an implementer must assign that array
    /// on every return path, even when it has nothing to report.
    /// </summary>
    double MeasureText(string text, double size);
    double MeasureText(string text, double size, out RenderNodeEntry[] entries);
    double MeasureText(IPdfAction text, double size);
    double MeasureText(IPdfAction text, double size, out RenderNodeEntry[] entries);
    /// <summary>
    /// MeasureRun returns width, height, entries and a truncated flag through out parameters and
    /// takes wrap last, so in a positional call the bool comes after all four outs.
    /// </summary>
    void MeasureRun(IPdfAction text, double size, out double width, out double height, out RenderNodeEntry[] entries, out bool truncated, bool wrap);
    /// <summary>
    /// MeasureRange works on a slice of the text given by start and length; each longer overload
    /// adds one thing to the one before it, first the entries output and then a trailing bool.
    /// </summary>
    double MeasureRange(IPdfAction text, int start, int length, double size);
    double MeasureRange(IPdfAction text, int start, int length, double size, out RenderNodeEntry[] entries);
    double MeasureRange(IPdfAction text, int start, int length, double size, out RenderNodeEntry[] entries, bool flag);
    double GetCharWidth(char character, double size);
    double GetLineSpacing();
    string ToText(IPdfAction text, bool flag);
    string ToText(IPdfAction text);
    /// <summary>
    /// These four conversions take and return a plain double with no unit parameter, so the source
    /// and target units are fixed by each implementer.
    /// </summary>
    double ToRadians(double value);
    double ToDegrees(double value);
    double ToPoints(double value);
    double ToPixels(double value);
    /// <summary>
    /// Both TryParse overloads follow the Try pattern: the bool reports success, and result is an
    /// out parameter that must be assigned on failure as well.
    /// </summary>
    bool TryParse(GlyphRun run, out IPdfAction result, IFlagged2 flags);
    bool TryParse(string text, out IPdfAction result, IFlagged2 flags);
    ITextEncoder GetState();
    /// <summary>
    /// Save and Restore take no arguments, so any saved state lives inside the implementer; the
    /// contract itself does not require calls to them to be paired.
    /// </summary>
    void Save();
    void Restore();
    void Clear();
    bool IsEmpty();
    bool IsClosed();
    bool IsOpen();
    bool IsDirty();
    MatrixBuilder GetTransform();
    void SetTransform(MatrixBuilder matrix);
}

/// <summary>
/// Listing IFontInfo2, INode2 and IDocumentContext again adds nothing, because FontProgramRef
/// already inherits them; an implementer must cover every FontProgramRef member plus INodeContainer
/// and the three getters declared here.
/// </summary>
internal interface IGraphicResource : INodeContainer, FontProgramRef, IFontInfo2, INode2, IDocumentContext
{
    IItemCollection2 GetPen();
    INameValueMap GetProperties();
    INodeList2 GetImage();
}

/// <summary>
/// Field-only settings bag with no constructor or validation: a new instance has every int at 0 and
/// FontName and Caption null, so readers must handle those defaults. Alignment is a plain int, so
/// the compiler does not limit it to TextAlignment values.
/// </summary>
internal sealed class TextLayoutSettings
{
    public int FontSize;
    public string FontName;
    public string Caption;

    public int LineSpacing;
    public int Indent;
    public int SpaceBefore;
    public int SpaceAfter;
    public int Alignment;
    public int LeftMargin;
    public int RightMargin;
    public int TopMargin;
    public int BottomMargin;
    public int Columns;
    public int ColumnGap;
    public int Rows;
    public int RowGap;
    public int Weight;
    public int Tracking;
}

/// <summary>
/// These numbers match System.Drawing.Drawing2D.SmoothingMode member for member, from Invalid at -1
/// to AntiAlias at 4, so a cast between the two keeps each meaning; default(SmoothingQuality) is
/// Default.
/// </summary>
internal enum SmoothingQuality : int
{
    Invalid = -1,
    Default = 0,
    HighSpeed = 1,
    HighQuality = 2,
    None = 3,
    AntiAlias = 4
}

/// <summary>
/// Contract for globals, function lookup and invocation, evaluation of either a FunctionRef or a
/// script string, escaping and typed handler lookup; Invoke returns nothing, so results come back
/// only through the Evaluate overloads.
/// </summary>
internal interface DateResult
{
    CallbackRegistry GetGlobals();
    void SetGlobal(string name, object value);
    FunctionRef GetFunction(string name, DateInput input);
    void Invoke(object target, object thisValue, object[] arguments);
    object Evaluate(FunctionRef function, DateInput input);
    object Evaluate(string script, DateInput input);
    AttributeList GetContext();
    AttributeList GetObject(string name);
    string Escape(string text);
    string Unescape(string text);
    IHandler<T> GetHandler<T>();
}

/// <summary>
/// Node contract with getters and setters for fill, position, page, action and style, links named
/// child, sibling, next and previous, and a parameterless Refresh beside SetStyle and SetData
/// overloads that take a trailing bool.
/// </summary>
internal interface OutlineRoot : IFontInfo2, INode2, IDocumentContext
{
    INameValueMap GetAttributes();
    INamedValue GetFill();
    void SetFill(INamedValue fill);
    IIndexedSet GetMatrix();
    PositionInfo GetPosition();
    void SetPosition(PositionInfo position);
    INameValueMap GetChild();
    IItemCollection2 GetFormat();
    INode2 GetPage();
    void SetPage(INode2 page);
    INameValueMap GetSibling();
    IDictionaryNode GetDictionary();
    EntryTable GetEntryTable();
    INameValueMap GetNext();
    IFontInfo2 GetOwner();
    IPdfStreamMap GetAction();
    void SetAction(IPdfStreamMap action);
    OutlineStyle GetStyle();
    void SetStyle(OutlineStyle style);
    OutlineFormat GetOutlineFormat();
    INameValueMap GetPrevious();
    void SetStyle(OutlineStyle style, bool refresh);
    void SetData(byte[] data, bool refresh);
    object GetTag();
    void Refresh();
    void AddChild(string name, INode2 child);
    IDictionaryNode GetChildren(bool recursive);
}

/// <summary>
/// Values run without gaps from And at 0 to Unknown at 24, so a value can index a 25-entry table,
/// and a cast from any other int gives an unnamed value. Renumbering a member would change every
/// stored or table-indexed use of it.
/// </summary>
internal enum BinaryOperator : int
{
    And = 0,
    Or = 1,
    NotEqual = 2,
    LesserOrEqual = 3,
    GreaterOrEqual = 4,
    Lesser = 5,
    Greater = 6,
    Equal = 7,
    Minus = 8,
    Plus = 9,
    Modulo = 10,
    Div = 11,
    Times = 12,
    Pow = 13,
    BitwiseAnd = 14,
    BitwiseOr = 15,
    BitwiseXOr = 16,
    Same = 17,
    NotSame = 18,
    LeftShift = 19,
    RightShift = 20,
    UnsignedRightShift = 21,
    InstanceOf = 22,
    In = 23,
    Unknown = 24
}

internal interface IScriptComponent
{
    void Accept(IScriptRegistry registry);
}

/// <summary>
/// Delegate type taking a string and one char and returning a bool; any method or lambda with
/// exactly that shape fits, for example (s, c) =&gt; s.IndexOf(c) &gt;= 0.
/// </summary>
internal delegate bool CharPredicate(string text, char character);

/// <summary>
/// Run takes a session, a scope, a content item and a force flag, and returns a Spacing, the same
/// path type that AddListener accepts. Start, Stop and Reset take no arguments, so the pipeline
/// keeps its own state.
/// </summary>
internal interface IRenderPipeline
{
    Spacing Run(IDocumentSession2 session, IResourceScope scope, ContentItem item, bool force);
    void Start();
    void Stop();
    void Reset();
    void AddListener(Spacing listener);
}

internal interface ITokenReader
{
    TokenResult ReadToken(TokenSource source);
}

/// <summary>
/// Output can be aimed at either a Stream or a path, and GetOutput returns a string; the contract
/// does not say which target is used when both are set.
/// </summary>
internal interface ISvgExporter
{
    string GetOutput();
    void SetStream(System.IO.Stream stream);
    void SetPath(string path);
}

internal interface IStyleProcessor
{
    void Process(ProcessingContext context);
    CssStyleDeclaration Transform(DomElement element, CssStyleDeclaration style);
}

/// <summary>
/// GetTokens and GetItem each come with and without a trailing bool. Read takes its CharBuffer by
/// ref, so the call can replace the caller's variable, not just change its contents.
/// </summary>
internal interface ITextEncoder : ITextEscaper
{
    FontResourceRef GetFontResource();
    void Flush();
    string Format(string text, bool first, bool second);
    void Write(IPdfAction text, bool flag);
    char GetChar(int index, bool flag);
    void Read(int index, bool flag, ref CharBuffer buffer);
    PatternElement[] GetTokens(IPdfAction text);
    PatternElement[] GetTokens(IPdfAction text, bool flag);
    PatternElement GetItem(int index);
    PatternElement GetItem(int index, bool flag);
}

/// <summary>
/// Seven Register overloads, one per entry type; the compiler picks one from the argument's static
/// type, so an entry held in a variable typed as object or a shared base will not reach the
/// specific overload.
/// </summary>
internal interface IComponentRegistry
{
    void Register(ComponentEntry entry);
    void Register(HandlerEntry entry);
    void Register(ProviderEntry entry);
    void Register(WalkerEntry entry);
    void Register(VisitorEntry entry);
    void Register(StyleEntry entry);
    void Register(ModuleEntry entry);
}

internal interface ISessionControl
{
    void Open();
    void Close();
    void Suspend();
    void Resume();
}

/// <summary>
/// Find returns IContainer, so queries can be chained, and each longer overload adds one flag,
/// first deep and then visibleOnly. FindByKey yields key-and-layer pairs as tuples, and the
/// container must be disposed like any IDisposable.
/// </summary>
internal interface IContainer : ILayer, IDisposable
{
    IContainer Find(LayerQuery.Criteria criteria);
    IContainer Find(LayerQuery.Criteria criteria, bool deep);
    IContainer Find(LayerQuery.Criteria criteria, bool deep, bool visibleOnly);
    IEnumerable<ILayer> GetMatches();
    IRenderState GetResult();
    void SetOptions(bool first, bool second);
    void SetFilter(LayerFilter filter);
    IEnumerable<Tuple<LayerKey, ILayer>> FindByKey(LayerKey key);
}

/// <summary>
/// DefaultView2 carries the BindingName defaultView, so renaming the C# property leaves that
/// attribute string unchanged. The property returns IHostWindow, the same type this interface
/// extends.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Scriptable]
[ElementType(ElementKind.Interface)]
internal interface IDocumentView : IHostWindow
{
    ///<summary>
    /// https://developer.mozilla.org/en-US/docs/Web/API/Document/defaultView
    ///</summary>
    [BindingName("defaultView")] IHostWindow DefaultView2 { get; }
}

internal interface IRefreshable
{
    void Refresh();
}

internal interface ITextStyleSource
{
    IEnumerable<ITextStyleContext> GetEntries();
}

/// <summary>
/// Because the factory is IDisposable, the code that creates it is responsible for disposing it;
/// each rule is built from a FontProgramRef and MatchOptions.
/// </summary>
internal interface IMatchRuleFactory : IDisposable
{
    IMatchRule CreateRule(FontProgramRef font, MatchOptions options);
}

/// <summary>
/// Both methods take a node, a line context and maxWidth, and return width, height, entries and an
/// overflow flag through outs; Measure adds a trailing wrap flag that MeasureLine lacks.
/// </summary>
internal interface ILineMeasurer
{
    void Measure(IElementNode2 node, LineContext context, double maxWidth, out double width, out double height, out RenderNodeEntry[] entries, out bool overflow, bool wrap);
    void MeasureLine(IElementNode2 node, LineContext context, double maxWidth, out double width, out double height, out RenderNodeEntry[] entries, out bool overflow);
}

internal interface IStreamBuffer
{
    System.IO.Stream GetStream();
    int GetLength();
    void Flush();
    void Reset();
}

/// <summary>
/// Each value equals its TrueType/OpenType cmap subtable format number, so a format field read from
/// a font can be cast directly. Only these nine are named, and any other number casts to an unnamed
/// value that matches no case.
/// </summary>
internal enum CmapFormat : int
{
    Format0 = 0,
    Format2 = 2,
    Format4 = 4,
    Format6 = 6,
    Format8 = 8,
    Format10 = 10,
    Format12 = 12,
    Format13 = 13,
    Format14 = 14
}

/// <summary>
/// Path and stroke contract covering width, miter limit, dash offset and pattern, opacity, scale
/// and skew, point and bounds transforms, and segment building. Each segment method comes with and
/// without SegmentOptions, and Append accepts another Spacing, so paths can be combined.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Interface)]
internal interface Spacing
{
    bool IsDashed();
    void CloseFigure();
    float GetWidth();
    void SetWidth(float width);
    float GetMiterLimit();
    void SetMiterLimit(float limit);
    float GetDashOffset();
    void SetDashOffset(float offset);
    float GetOpacity();
    void SetOpacity(float opacity);
    float GetScale();
    void SetScale(float scale);
    float GetSkew();
    void SetSkew(float skew);
    float[] GetDashPattern();
    /// <summary>
    /// Transform returns a new PointF, but TransformPoints returns nothing, so it can only deliver
    /// results by writing into the elements of the array it is given.
    /// </summary>
    PointF Transform(PointF point);
    void TransformPoints(PointF[] points);
    RectangleF TransformBounds(RectangleF bounds);
    void AddLine(float x, float y, SegmentOptions options);
    void AddLine(float x, float y);
    void AddCurve(float x, float y, SegmentOptions options);
    void AddCurve(float x, float y);
    void Append(Spacing path, SegmentOptions options);
    void Append(Spacing path);
    void MoveTo(float x, float y);
    void Join(float value, SegmentOptions options);
    void Join(float value);
    void AddArc(float angle, PointF center, SegmentOptions options);
    void AddArc(float angle, PointF center);
    void Reset();
    Spacing Clone();
    bool IsEmpty();
}

/// <summary>
/// Build has three overloads: one from an assembler and host, one from a size and style, and that
/// same form plus BuildOptions. Combine takes a host together with font, brush and pen and returns
/// an IHtmlHost.
/// </summary>
internal interface ITextMetricsBuilder
{
    ITextMetrics2 Build(IPageAssembler assembler, IHtmlHost host);
    ITextMetrics2 Build(float size, StyleInfo style, IHtmlHost host);
    ITextMetrics2 Build(float size, StyleInfo style, IHtmlHost host, BuildOptions options);
    IBinaryParser GetResult();
    ISymbolTable2 Parse(string[] names, bool strict);
    IHtmlHost Combine(IHtmlHost host, FontInfo font, BrushInfo brush, PenInfo pen);
}

/// <summary>
/// Holder for static lookup arrays of several element types and nesting depths, up to four levels
/// for DataTable06 and DataTable09. readonly fixes only each array reference after type
/// initialization; the elements stay writable, and since the fields are public, any code in the
/// assembly can change a table for every later reader. Inner arrays of jagged tables can differ in
/// length, so check each level against its own Length.
/// </summary>
internal static class DataTables
{
    public static readonly byte[] DataTable01;
    public static readonly byte[] DataTable02;
    public static readonly byte[] DataTable03;
    public static readonly short[] DataTable04;
    public static readonly short[] DataTable05;
    public static readonly byte[][][][] DataTable06;
    public static readonly sbyte[][] DataTable07;
    public static readonly byte[][] DataTable08;
    public static readonly byte[][][][] DataTable09;
    public static readonly byte[] DataTable10;
    public static readonly byte[] DataTable11;
    public static readonly byte[] DataTable12;
    public static readonly byte[] DataTable13;
    public static readonly byte[] DataTable14;
    public static readonly byte[] DataTable15;
    public static readonly byte[][] DataTable16;
    public static readonly sbyte[][] DataTable17;
    public static readonly sbyte[][] DataTable18;
    public static readonly byte[][][] DataTable19;
    public static readonly sbyte[][] DataTable20;
    public static readonly byte[] DataTable21;
    public static readonly sbyte[][] DataTable22;
    public static readonly sbyte[][] DataTable23;
    public static readonly int[][] DataTable24;
    public static readonly byte[][] DataTable25;
    public static readonly byte[] DataTable26;
    public static readonly byte[] DataTable27;
    public static readonly byte[][] DataTable28;
    public static readonly byte[][] DataTable29;
    public static readonly byte[] DataTable30;
    public static readonly int[] DataTable31;
    public static readonly byte[] DataTable32;
    public static readonly byte[] DataTable33;
    public static readonly byte[] DataTable34;

    public static readonly byte[] DataTable35;
    public static readonly byte[] DataTable36;
    public static readonly byte[] DataTable37;
    public static readonly byte[][] DataTable38;
    public static readonly byte[][] DataTable39;
    public static readonly byte[][] DataTable40;
    public static readonly int[] DataTable41;
    public static readonly int[] DataTable42;
    public static readonly int[] DataTable43;
    public static readonly byte[] DataTable44;
    public static readonly byte[] DataTable45;
    public static readonly short[] DataTable46;
    public static readonly byte[][] DataTable47;
    public static readonly byte[] DataTable48;
    public static readonly byte[] DataTable49;
    public static readonly short[] DataTable50;
    public static readonly short[] DataTable51;
    public static readonly short[] DataTable52;
    public static readonly short[][][] DataTable53;
    public static readonly short[] DataTable54;
    public static readonly byte[] DataTable55;
    public static readonly byte[] DataTable56;
    public static readonly byte[] DataTable57;
    public static readonly byte[] DataTable58;

    public static readonly byte[] DataTable59;
    public static readonly byte[] DataTable60;
    public static readonly short[][] DataTable61;
    public static readonly byte[][] DataTable62;
    public static readonly byte[] DataTable63;
    public static readonly byte[][][] DataTable64;
    public static readonly int[] DataTable65;
    public static readonly int[] DataTable66;
}

internal interface ITextSource
{
    void Append(string text);
    string ReadAll();
}

/// <summary>
/// GetCharName is overloaded on char, char?, int and int?. A char argument binds to the char
/// overload and an int to the int one, but a bare null literal matches both nullable overloads
/// equally and does not compile, so cast it, for example (int?)null.
/// </summary>
internal interface ICharNameMap
{
    string GetCharName(char character);
    string GetCharName(char? character);
    string GetCharName(int code);
    string GetCharName(int? code);
    /// <summary>
    /// ToCode and ToChar go from a name or char to an int code or char, the opposite direction of
    /// GetCharName.
    /// </summary>
    int ToCode(string name);
    int ToCode(char character);
    char ToChar(string name);
    string GetName();
    string GetEncodingName();
}

internal interface IByteSource : IStreamProvider2
{
    byte[] GetBytes();
}

/// <summary>
/// Dump writes into a TextWriter the caller passes in, so the caller decides where the output goes.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Object)]
internal interface IDumpable
{
    void Dump(TextWriter writer);
}

internal interface IBindingManager
{
    void Bind(BindingTarget target);
    void Unbind(BindingTarget target);
    void Rebind(BindingTarget target);
}

/// <summary>
/// Resources are read and set by IDocumentMetadata; SetResource also takes a NodeRef and returns a
/// ResourceSetResult, while GetDefault needs no key and HasResources lets a caller check before
/// calling GetResources.
/// </summary>
internal interface IResourceManager
{
    ICodeProvider GetResources();
    void SetResources(ICodeProvider resources);
    bool HasResources();
    ResourceEntry GetResource(IDocumentMetadata metadata);
    ResourceSetResult SetResource(IDocumentMetadata metadata, NodeRef node);
    ResourceEntry GetDefault();
}

/// <summary>
/// Each entry is a triple of string, SerializedKind and string; the second overload adds an
/// Encoding.
/// </summary>
internal interface IEntrySerializer
{
    string Serialize(List<Tuple<string, SerializedKind, string>> entries);
    string Serialize(List<Tuple<string, SerializedKind, string>> entries, Encoding encoding);
}

internal interface IBoundedItem
{
    bool IsValid();
    RectangleF GetBounds();
}

/// <summary>
/// Type, OwnerNode, Title and Media are get-only properties, and Disabled is the only settable one;
/// Clone returns the same interface type.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Interface)]
internal interface IStyleBase
{
    string Type { get; }
    bool Disabled { get; set; }
    NodeRef OwnerNode { get; }
    IStyleBase Clone();
    string GetKind();
    string Title { get; }
    IStringCollection Media { get; }
}

internal interface INamedColor
{
    string GetName();
    ColorValue GetFillColor();
    INumberFormatter GetFormatter();
}

/// <summary>
/// The three CreateVisitor overloads are chosen at compile time from the argument type, as with
/// IComponentRegistry; each other method builds one kind of object from a single input.
/// </summary>
internal interface IComponentFactory
{
    ComponentVisitor CreateVisitor(VisitorSource source);
    ComponentVisitor CreateVisitor(VisitorEntry entry);
    ComponentVisitor CreateVisitor(StyleEntry entry);
    INamedResource CreateWalker(WalkerEntry entry);
    ValueReader CreateReader(PlaceholderValue value);
    LayoutEngine CreateLayoutEngine(LayoutContextBase context);
    Binder CreateBinder(BindingSource source);
    DefaultContext CreateDefault();
}

/// <summary>
/// Elements are read and written by name plus a NodeRef or DomElement; Remove returns an
/// IReadyNotifier, and AddStyleSheet takes the sheet before its name.
/// </summary>
internal interface IElementStore
{
    ElementList Read(string name, NodeRef node);
    DomElement Write(string name, NodeRef node);
    bool Contains(string name, DomElement element);
    DomElement Replace(string name, DomElement element);
    IReadyNotifier Remove(DomElement element);
    void AddStyleSheet(IStyleSheet sheet, string name);
}

/// <summary>
/// GetValue&lt;TValue&gt; accepts only ValueBase or types derived from it, which the compiler
/// checks through the where constraint; GetItems takes a list of NodeKind values.
/// </summary>
internal interface IElementQuery : IAsyncRenderer
{
    List<DomElement> GetItems(List<NodeKind> kinds);
    TValue GetValue<TValue>(string name) where TValue : ValueBase;
}

/// <summary>
/// Width is the only member, is get-only, and carries the BindingName width.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("TextMetrics")]
[ElementType(ElementKind.Object)]
internal interface ITextMetrics
{
    ///<summary>
    /// https://developer.mozilla.org/en-US/docs/Web/API/TextMetrics/width
    ///</summary>
    [BindingName("width")] double Width { get; }
}

/// <summary>
/// Cursor that must be disposed when finished; SetIndex returns an int, and GetRange reads text by
/// start and length.
/// </summary>
internal interface ITextCursor : IDisposable, IDescribed
{
    int GetFirst();
    int GetLast();
    int GetPosition();
    int GetLength();
    void MoveNext();
    int GetIndex();
    int SetIndex(int index);
    string GetRange(int start, int length);
}

/// <summary>
/// All three overloads take the same LoadTarget and differ only in source (a stream provider, a
/// path string or a Stream); each returns a LoadResult pairing a Loader.Status with a LoadTarget.
/// </summary>
internal interface IDocumentLoader
{
    LoadResult<Loader.Status, LoadTarget> Load(LoadTarget target, IStreamProvider3 provider);
    LoadResult<Loader.Status, LoadTarget> Load(LoadTarget target, string path);
    LoadResult<Loader.Status, LoadTarget> Load(LoadTarget target, System.IO.Stream stream);
}

/// <summary>
/// Field-only record of one run, made up of an owning MappedFont, start and end indexes, an offset
/// and an IsLast flag. No constructor or check ties the fields together, so a new instance has a
/// null Owner, both indexes and Offset at 0, and IsLast false until its creator fills them in.
/// </summary>
internal sealed class FontRun
{
    public MappedFont Owner;

    public int StartIndex;
    public int EndIndex;
    public double Offset;
    public bool IsLast;
}

/// <summary>
/// Measure and MeasureWidth take the same PatternElement and size, and both return a MeasureResult.
/// </summary>
internal interface IPatternMeasurer
{
    bool IsEmpty();
    MeasureResult Measure(PatternElement element, double size);
    MeasureResult MeasureWidth(PatternElement element, double size);
}

/// <summary>
/// Combines control-model, XML-handler and node-list contracts with generic and non-generic
/// enumeration; the string indexer is get-only, and Remove also works by name.
/// </summary>
internal interface IControlCollection : IControlModel, IXmlNodeHandler, INodeList, IEnumerable<IControlModel>, System.Collections.IEnumerable
{
        IControlModel this[string name] { get; }

        ControlItem[] GetItems();
        void Remove(string name);
}

internal interface IGeometryRunner
{
    void Run(IGeometry geometry, RunContext context);
}

/// <summary>
/// The two DrawText overloads differ only in their sixth parameter, a float x or a string
/// alignment, so a number or a string in that position picks the overload.
/// </summary>
internal interface IDrawingCanvas
{
    void MoveTo(float x, float y);
    void BeginPath();
    void ArcTo(float x, float y, float radius);
    void Fill();
    void Stroke();
    void SetLineWidth(float width);
    void DrawText(FontHandle font, string text, float size, FontStyle style, ConvertedValue color, float x, string format);
    void DrawText(FontHandle font, string text, float size, FontStyle style, ConvertedValue color, string alignment, string format);
    void DrawImage(float x, float y, ImageData image, string name);
}

internal interface IHtmlDocumentNode : IElementNode2
{
    DocumentRoot GetRoot();
    FontLoader GetBody();
    string GetTitle();
    void SetTitle(string title);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("UrlSearchParams")]
[ElementType(ElementKind.Interface)]
internal interface IUrlSearchParams : IEnumerable<string[]>, System.Collections.IEnumerable
{
    ///<summary>
    /// https://developer.mozilla.org/en-US/docs/Web/API/URLSearchParams/append
    ///</summary>
    [BindingName("append")]void Append(string name, string value);
    ///<summary>
    /// https://developer.mozilla.org/en-US/docs/Web/API/URLSearchParams/delete
    ///</summary>
    [BindingName("delete")]void Delete(string name);
    ///<summary>
    /// https://developer.mozilla.org/en-US/docs/Web/API/URLSearchParams/get
    ///</summary>
    [BindingName("get")]
    string Get(string name);
    ///<summary>
    /// https://developer.mozilla.org/en-US/docs/Web/API/URLSearchParams/getAll
    ///</summary>
    [BindingName("getAll")]IList<string> GetAll(string name);
    ///<summary>
    /// https://developer.mozilla.org/en-US/docs/Web/API/URLSearchParams/has
    ///</summary>
    [BindingName("has")]
    bool Has(string name);
    ///<summary>
    /// https://developer.mozilla.org/en-US/docs/Web/API/URLSearchParams/set
    ///</summary>
    [BindingName("set")]void Set(string name, string value);
    ///<summary>
    /// https://developer.mozilla.org/en-US/docs/Web/API/URLSearchParams/sort
    ///</summary>
    [BindingName("sort")]void Sort();
}

internal interface IStyleCollector
{
    CellStyle Collect(bool deep, IStyleApplier applier);
}

internal interface IResolverFactory
{
    StyleResolver CreateResolver(SelectorNode selector);
}

internal interface IFontSource
{
    FontProgramRef[] GetPages();
    DraneZo.Text.Font[] GetFonts();
}

/// <summary>
/// Load comes with and without a trailing strict flag; GetEntries returns a dictionary keyed by
/// int, while GetNames and GetValues return key-value sequences.
/// </summary>
internal interface IGlyphTable
{
    int GetGlyph(char character);
    void Load(System.IO.Stream stream, bool leaveOpen);
    void Load(System.IO.Stream stream, bool leaveOpen, bool strict);
    IDictionary<int, IScalable2> GetEntries();
    IEnumerable<KeyValuePair<int, string>> GetNames();
    bool IsComplete();
    IEnumerable<KeyValuePair<int, object>> GetValues();
    int SetName(int code, string name);
}

internal interface SymbolEntry
{
    uint[] GetOffsets();
    IDictionary<int, string> GetNames();
}

internal interface IStructureReference
{
    DraneZo.LogicalStructure.StructureElement GetRoot();
}

/// <summary>
/// SetDecimal and SetLong each have a variant with a trailing bool, and GetDecimal and GetLong read
/// the value back as decimal and long.
/// </summary>
internal interface CounterBase
{
    long[] GetOffsets();
    long[] GetLengths();
    int[] GetInts();
    long[] GetCounts();
    object GetFirst();
    object GetMinimum();
    object GetMaximum();
    long[] GetSizes();
    object GetLast();
    void SetDecimal(decimal value);
    void SetLong(long value);
    void SetLong(long value, bool flag);
    void SetDecimal(decimal value, bool flag);
    decimal GetDecimal();
    long GetLong();
}

internal interface IValueProvider
{
    double GetValue();
}

internal interface INodeEditor
{
    void Replace(NodeRef oldNode, NodeRef newNode);
    void Remove(NodeRef node);
    void Move(NodeRef node, NodeRef target, NamespaceScope scope, bool before);
    void Insert(NodeRef node, NamespaceScope scope);
    void Delete(NodeRef node);
    IDisposable BeginScope(IConnector connector);
}

internal interface IBindingRegistry
{
    void Add(BindingSource source);
    void Add(BindingRule rule);
    void Add(BindingGroup group);
}

internal interface IScriptCollection : IConvertMeta, IScriptInvoker
{
    object GetList<T>();
    object GetMap<TKey, TValue>();
    int IndexOf(string key);
    void RemoveAt(int index);
    bool ContainsKey(string key);
    object GetKeys();
}

internal interface IStyleSheetService
{
    IElementStore CreateStore(NamespaceScope scope, ReaderOptions options);
    IStyleSheetSession OpenSession(DomElement element);
    IStyleSheetSession OpenSession(NamespaceScope scope);
    IStyleSheetList GetSchema(NamespaceScope scope);
    IDocumentOptions GetSettings();
    IDocumentWriter2 GetTransaction();
    IFormatWriter GetLogger();
}

/// <summary>
/// There are two read-write indexers: an int index binds to the int one and a long index to the
/// long one, so a long argument is never narrowed to int.
/// </summary>
internal interface IIntegerArray : INumericSource2
{
    int this[int index] { get; set; }

    int this[long index] { get; set; }
}

/// <summary>
/// Sealed, so no subclass can extend it; its only state of its own is a private ElementCollection
/// reference, which stays null until code inside this class assigns it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("HTMLFieldSetElement")]
[ElementType(ElementKind.Object)]
internal sealed class FieldSetElement : HtmlElementBase
{
    private ElementCollection elements;
}

/// <summary>
/// Delegate taking a sender and EventData and returning nothing; several handlers can be combined
/// with +=, and they run in the order they were added.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Interface)]
internal delegate void EventCallback(object sender, EventData args);

/// <summary>
/// TryBuild follows the Try pattern: its bool reports whether metrics were built, and the out
/// ITextMetrics2 must be assigned on every return, including failure.
/// </summary>
internal interface SymbolNode
{
    BrushInfo GetBrush();
    PenInfo GetPen();
    FontInfo GetFont();
    bool TryBuild(ICompressionFactory factory, ITextMetricsBuilder builder, int index, IPageAssembler assembler, out ITextMetrics2 metrics);
}

internal interface IEnumerableSource<T>
{
    IEnumerator2<T> CreateEnumerator();
}

/// <summary>
/// Field-only holder of two untyped objects and an int Version, which starts at 0 in a new
/// instance; nothing here changes it, so any versioning depends on the code that writes these
/// fields.
/// </summary>
internal sealed class StateEntry
{
    public object State;
    public object Value;

    public int Version;
}

/// <summary>
/// Left is 0, so default(TextAlignment) and any unassigned field of this type mean Left; Justified,
/// at 3, is the highest named value.
/// </summary>
internal enum TextAlignment : int
{
    Left = 0,
    Center = 1,
    Right = 2,
    Justified = 3
}
