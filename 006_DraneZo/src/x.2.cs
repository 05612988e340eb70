/*
 * Declares only contracts and data shapes: enums, interfaces, abstract classes and plain field
 * holders, with no method bodies anywhere. They cover a graphics state with drawing calls, a PDF
 * document that can save, sign, encrypt and validate, a layout-node tree, font measurement, CSS
 * token kinds and units, and DOM-style script bindings. No state is shared between the types here,
 * and the only call order the signatures impose is that some methods hand back a value that a
 * partner method takes again. Implementing types supply all behaviour, so each comment below
 * describes only what a signature or value fixes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

/// <summary>
/// Kinds of profile element. Members 0 to 6 are contiguous, so a range check from MatrixTrc up to
/// Monochrome covers every named kind except Unknown, whose value lies far above that range.
/// </summary>
internal enum ProfileElementKind : int
{
    MatrixTrc = 0,
    N3DLut = 1,
    N4DLut = 2,
    NdLut = 3,
    NamedColor = 4,
    Mpe = 5,
    Monochrome = 6,
    Unknown = 0x7FFFFFF,
}

/// <summary>
/// Receives a single string label and returns nothing, so it gives the caller no way to read the
/// label back.
/// </summary>
internal interface ILabelSink
{
    void SetLabel(string label);
}

/// <summary>
/// Combines readable and writable drawing state (bounds, clip, font, pen, colour space, origin,
/// text flags) with path, text and image operations on one surface. Most properties come as Get/Set
/// pairs, but GetBounds, GetOpacity and GetBrush have no setter here.
/// </summary>
internal interface IGraphicsState4
{
    IGraphicsContext3 GetZone();
    bool IsEnabled();
    IStyleSetter GetSource();
    RectangleF GetBounds();
    RectangleF GetClipBounds();
    void SetClipBounds(RectangleF bounds);
    float GetOpacity();
    ValueSeries GetFont();
    void SetFont(ValueSeries font);
    Shape3 GetBrush();
    KernelSettings GetPen();
    void SetPen(KernelSettings pen);
    ViewSettings GetStringFormat();
    void SetStringFormat(ViewSettings format);
    char GetPadChar();
    void SetPadChar(char padChar);
    PointF GetOrigin();
    void SetOrigin(PointF origin);
    PointF GetPosition();
    void SetPosition(PointF position);
    void Reset();
    /// <summary>
    /// Takes the matrix as a flat float array, so its expected length is not fixed by the
    /// signature. The prepend flag is the only difference from the overload below.
    /// </summary>
    void ApplyTransform(bool prepend, float[] matrix);
    void ApplyTransform(float[] matrix);
    void ShowText(string text);
    void Translate(float dx, float dy);
    /// <summary>
    /// BeginGroup returns a TextRun2 handle that EndGroup takes back together with the same
    /// isolated flag, so a caller must keep the handle until the group is closed.
    /// </summary>
    TextRun2 BeginGroup(bool isolated);
    void EndGroup(TextRun2 group, bool isolated);
    void Save();
    void BeginText();
    void EndText();
    void ClosePath();
    void StrokePath();
    void FillPath();
    void ShowGlyph(char glyph);
    void NewPath();
    void DrawImage(bool interpolate, ClipMode clipMode);
    void DrawLine(float x, float y, bool stroke, bool close);
    void DrawArc(float x, float y, float radius, bool clockwise);
    void LineTo(float x, float y);
    void DrawRectangle(float x, float y, float width, float height, bool fill);
    /// <summary>
    /// Same as the overload above, with an extra radius argument before the fill flag.
    /// </summary>
    void DrawRectangle(float x, float y, float width, float height, float radius, bool fill);
    void DrawPolygon(float[] points, bool fill);
    void DrawCurve(float[] points, bool closed);
    void SetDash(float length, int pattern, bool enabled);
    void SetCharSpacing(int index, float spacing, float scale);
    /// <summary>
    /// No length is passed with the raw bytes, so the array itself is the only bound on how much
    /// data an implementation can read for the given width, height and bits per component.
    /// </summary>
    void SetImageData(int width, int height, int bitsPerComponent, byte[] data);
    void MoveTo(float x, float y);
    /// <summary>
    /// Takes integer coordinates, unlike MoveTo and LineTo, which take floats.
    /// </summary>
    void SetTextPosition(int x, int y);
    TextLayout4 GetClip();
    ColorState2 GetColorSpace();
    void SetColorSpace(ColorState2 colorSpace);
    void AddFilter(LineStyle2 filter);
    void RemoveFilter(LineStyle2 filter);
    int GetMode();
    void SetMode(int mode);
    void SetMatrix(float[] matrix);
    bool IsUnderline();
    void SetUnderline(bool value);
    bool IsBold();
    void SetBold(bool value);
    bool IsItalic();
    void SetItalic(bool value);
    bool IsStrikeout();
    void SetStrikeout(bool value);
    bool IsVisible();
    void SetVisible(bool value);
    bool IsLocked();
    void SetLocked(bool value);
    int GetWeight();
    void SetWeight(int weight);
    bool IsAntialiased();
    void SetAntialiased(bool value);
    float GetAlpha();
    void SetAlpha(float alpha);
    float GetAngle();
    void SetAngle(float angle);
    float GetScale();
    void SetScale(float scale);
    float GetOffset();
    void SetOffset(float offset);
}

internal interface IResourceProvider6
{
    ErrorCategory GetReader();
    ValueKey4 GetWriter();
    ShortArrayKey GetCatalog();
    TypedKey GetPages();
}

/// <summary>
/// Plain mutable holder with public fields and no constructor. A new instance has Position at (0,
/// 0) and Text null until they are assigned.
/// </summary>
internal sealed class PositionedText
{
    public PointF Position;
    public string Text;
}

/// <summary>
/// Wraps the result in OptionalValue, so a conversion can finish without producing a TResult.
/// </summary>
internal interface IValueConverter<TSource, TResult> : IPropertyAccessor, IMapProvider, IAccessor
{
    OptionalValue<TResult> Convert(TSource source);
}

/// <summary>
/// None is 0, so a field of this type with no assignment reads as None.
/// </summary>
internal enum ConstraintInfo : int
{
    None = 0,
    Aliased = 1,
}

/// <summary>
/// Called with a name, one operand and an array of argument operands, and returns a single Operand.
/// </summary>
internal delegate Operand TokenCallback(string name, Operand operand, Operand[] arguments);

/// <summary>
/// RC4_40 has the value 0, so an unassigned field of this type holds RC4_40.
/// </summary>
internal enum Account : int
{
    RC4_40 = 0,
    RC4_128 = 1,
}

/// <summary>
/// Exposes keys as a uint array and entries as a list. Nothing in the signatures requires the two
/// to have the same length or order.
/// </summary>
internal interface IDocumentIndex
{
    uint[] GetKeys();
    List<CharCode> GetEntries();
}

/// <summary>
/// Document contract that is also IDisposable, so a caller using it in a using block releases it at
/// scope exit. Saving is offered synchronously to a path or stream, with or without SaveOptions,
/// and asynchronously with a CancellationToken on each overload.
/// </summary>
internal interface IPdfDocument : IDisposable
{
    IDocumentSaver GetAnnotations();
    IDocumentNode GetForms();
    ITreeNavigator GetOutlines();
    IMetadata GetMetadata();
    bool IsEncrypted();
    void SetOptimized(bool optimized);
    double GetVersion();
    IMutableNodeList GetSignatures();
    ReferenceCounter GetAttachments();
    void Save(string path);
    /// <summary>
    /// Adds a password and a custom security handler to the path-based save. The stream overloads
    /// further down take the same pair.
    /// </summary>
    void Save(string path, string password, global::DraneZo.Security.ICustomSecurityHandler securityHandler);
    /// <summary>
    /// The parameterless SaveAs takes neither a destination nor options.
    /// </summary>
    void SaveAs();
    void SaveAs(global::DraneZo.SaveOptions options);
    void SaveAs(string path);
    void SaveAs(string path, global::DraneZo.SaveOptions options);
    void SaveAs(Stream stream);
    void SaveAs(Stream stream, global::DraneZo.SaveOptions options);
    /// <summary>
    /// Every SaveAsync overload takes a CancellationToken and returns a Task, so completion and
    /// cancellation reach the caller through that Task.
    /// </summary>
    System.Threading.Tasks.Task SaveAsync(global::DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(string path, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(string path, global::DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(Stream stream, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(Stream stream, global::DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    /// <summary>
    /// Returns a bool and also hands back a ValidationResult through the out parameter. The
    /// overload below adds an explicit X509Certificate2 for checking against.
    /// </summary>
    bool ValidateSignature(ISignatureOptions signature, IMutableNodeList fields, global::DraneZo.Security.ValidationOptions options, out global::DraneZo.Security.ValidationResult result);
    bool ValidateSignature(ISignatureOptions signature, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, IMutableNodeList fields, global::DraneZo.Security.ValidationOptions options, out global::DraneZo.Security.ValidationResult result);
    /// <summary>
    /// Takes the signing certificate either as a stream plus password or, in the next overload, as
    /// an already loaded X509Certificate2.
    /// </summary>
    void SignDocument(string fieldName, ISignatureOptions signature, SigningRequest request, Stream certificateStream, string password);
    void SignDocument(string fieldName, ISignatureOptions signature, SigningRequest request, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate);
    /// <summary>
    /// Permissions arrive as a single string, not a flags enum, so its format is set by the
    /// implementer.
    /// </summary>
    void Encrypt(string userPassword, string ownerPassword, string permissions);
    void Optimize();
    void Save(Stream stream);
    void Save(Stream stream, string password, global::DraneZo.Security.ICustomSecurityHandler securityHandler);
    void Decrypt();
    Stream GetStream();
    INamedValueMap GetDocumentRoot();
}

internal interface IResettable2
{
    void Reset();
}

/// <summary>
/// Adds one abstract name getter to EntryWriter. Every concrete subclass must implement it.
/// </summary>
internal abstract class NamedResource3 : EntryWriter
{
    internal abstract string GetName15();
}

internal interface IRefreshable4
{
    void Refresh();
}

/// <summary>
/// HasOwner gives a caller a separate test to run before GetOwner.
/// </summary>
internal interface IElementInfo2
{
    ElementOwner GetOwner();
    string GetTag();
    bool HasOwner();
}

/// <summary>
/// The Set methods pair an IMutableNodeList with a processor, a value array or a range array. The
/// signatures do not tie the length of items to the length of the arrays.
/// </summary>
internal interface IPathBuilder6
{
    INamedValue GetContainer();
    INamedValueMap GetRoot();
    INamedValueMap GetParent();
    INamedValueMap GetChild();
    void AddItem(INamedValue name, SeparationColorSpace2 colorSpace);
    void SetItem(IMutableNodeList items, IImageProcessor processor);
    void SetValues(IMutableNodeList items, double[] values);
    void SetNames(string[] names);
    void SetRanges(IMutableNodeList items, IDoubleSeries[] ranges);
}

/// <summary>
/// Position is passed by ref, so a call can move the caller's cursor. The bool return reports
/// whether an item was read.
/// </summary>
internal interface ITokenReader
{
    bool TryRead(LayoutItem5 item, ref int position);
}

internal interface IDocumentNode4 : IContentOperator, IMaskable, ICollectionItem, INodeContainer
{
    INamedValueMap GetNode();
    IChannelState GetStyle();
}

/// <summary>
/// A node in a parent/child tree with a dirty flag, a validity state and depth and index queries.
/// Children can be added one at a time or as a list, and Collect gathers graphics states down to a
/// given level.
/// </summary>
internal interface ILayoutNode2 : Argument2
{
    void Attach(ILayoutNode2 parent);
    ILayoutNode2 GetParent();
    void Reset();
    DocumentPageHandler GetPlan();
    bool IsDirty();
    void SetDirty(bool dirty);
    LayoutBox7 Merge(LayoutBox7 box);
    void Apply(LayoutBox7 box);
    int GetDepth();
    int GetIndex();
    bool IsRoot();
    bool IsLeaf();
    void Visit(ICursor2<NodeBase6> cursor, RenderOptions6 options);
    bool HasChild(int index);
    List<ILayoutNode2> GetChildren();
    bool HasChildren();
    void AddChild(ILayoutNode2 child);
    void AddChildren(List<ILayoutNode2> children);
    List<IGraphicsState2> Collect(RenderOptions6 options, int level);
    List<IGraphicsState2> Filter(List<IGraphicsState2> states, int level);
    int GetWidth();
    int GetHeight();
    bool IsEmpty();
    bool IsComplete();
    bool IsReady();
    TreeNodeBase GetBounds();
    NodeBase6 Resolve(NodeBase6 node);
    void Invalidate();
    bool IsValid();
    bool IsPruned();
    bool IsHidden();
    /// <summary>
    /// Longer Collect overload. It also carries the stack of nodes on the current path, the node
    /// being resolved and its owner, so a traversal can pass its context down instead of rebuilding
    /// it.
    /// </summary>
    List<IGraphicsState2> Collect(RenderOptions6 options, int level, Stack<ILayoutNode2> path, NodeBase6 node, ILayoutNode2 owner);
}

/// <summary>
/// Each method returns a bool and fills the out metrics. One TryParse overload also takes a name.
/// </summary>
internal interface IDecoder
{
    bool TryParse(byte[] data, out IFontMetrics metrics);
    bool TryParse(byte[] data, string name, out IFontMetrics metrics);
    bool TryLoad(byte[] data, out IFontMetrics metrics);
}

/// <summary>
/// Byte payload with a string key, read-only and empty flags, and a visitor-style Accept method.
/// </summary>
internal interface IBinaryData
{
    bool IsReadOnly();
    bool IsEmpty();
    string GetKey();
    byte[] GetBytes();
    void SetBytes(byte[] bytes);
    int IndexOf(string value);
    void Accept(IGraphicsContext3 context);
    /// <summary>
    /// Declaring ToString here adds no obligation, because every class already inherits ToString
    /// from object.
    /// </summary>
    string ToString();
}

internal interface IEventBinder
{
    void Bind(IStyleSource source, Type type, TypeFactory factory);
    void Register(IVisitorHost host, ValueTypeHandler handler);
}

/// <summary>
/// Several members take a visual flag that the signatures do not explain. ReadTo writes into a
/// CharBuffer3 passed by ref.
/// </summary>
internal interface ITextLayout : IStringOps
{
    FontResource GetFont();
    void Clear();
    string Format(string text, bool trim, bool normalize);
    void SetSegment(ITextCursor cursor, bool reset);
    char GetCharAt(int index, bool visual);
    void ReadTo(int index, bool visual, ref CharBuffer3 buffer);
    GlyphInfo[] GetSpans(ITextCursor cursor);
    GlyphInfo[] GetSpans(ITextCursor cursor, bool visual);
    GlyphInfo GetSpan(int index);
    GlyphInfo GetSpan(int index, bool visual);
}

/// <summary>
/// Reading and writing have separate flags with separate setters, so nothing in the signatures
/// stops both being true or both being false.
/// </summary>
internal interface IStreamWrapper : IContentWriter, IPropertySet, IDisposable
{
    bool IsReading();
    void SetReading(bool value);
    bool IsWriting();
    void SetWriting(bool value);
}

/// <summary>
/// Concrete handlers supply a name and a check that receives the signature dictionary and the whole
/// document, returning a bool.
/// </summary>
internal abstract class SignatureHandler
{
    public abstract string GetName();
    public abstract bool Validate(INamedValueMap signature, IPdfDocument document);
}

/// <summary>
/// Token kinds matching the CSS Syntax tokenizer categories. EOF is -1 and the rest run from 1 to
/// 32, so 0, the default of an unassigned field, names no member.
/// </summary>
internal enum TokenKind6 : int
{
    EOF = -1,
    Whitespace = 1,
    String = 2,
    BadString = 3,
    Hash = 4,
    Delimiter = 5,
    SuffixMatch = 6,
    LeftParenthesis = 7,
    RightParenthesis = 8,
    SubstringMatch = 9,
    Number = 10,
    Dimension = 11,
    Percentage = 12,
    Comma = 13,
    Ident = 14,
    Function = 15,
    AtKeyword = 16,
    Url = 17,
    BadUrl = 18,
    CDC = 19,
    CDO = 20,
    Comment = 21,
    Column = 22,
    Semicolon = 23,
    Colon = 24,
    LeftSquareBracket = 25,
    RightSquareBracket = 26,
    PrefixMatch = 27,
    LeftCurlyBracket = 28,
    RightCurlyBracket = 29,
    UnicodeRange = 30,
    DashMatch = 31,
    IncludeMatch = 32,
}

/// <summary>
/// Each member's Description holds the unit text as written in CSS, and the values run contiguously
/// from 0 to 19.
/// </summary>
[EnumDescription]
internal enum CssUnit3 : int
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
    /// <summary>
    /// Deg, Rad and Grad are CSS angle units, Ms and S are time units, Hz and kHz are frequency
    /// units, and Dpi, Dpcm and Dppx are resolution units.
    /// </summary>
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
    Dppx = 19,
}

/// <summary>
/// AppendText and AppendLine each take a string and return nothing, so the sink gives no feedback
/// to the caller.
/// </summary>
internal interface IStringSink
{
    void AppendText(string text);
    void AppendLine(string text);
}

/// <summary>
/// Script-facing rectangle whose Tag names match the DOMRect attributes. It adds settable X, Y,
/// Width and Height on top of its base interface.
/// </summary>
[Scriptable]
[Tag("DOMRect")]
internal interface IDomRect : IRectangleReadOnly
{
    [Tag("x")]
    double X { get; set; }
    [Tag("y")]
    double Y { get; set; }
    [Tag("width")]
    double Width { get; set; }
    [Tag("height")]
    double Height { get; set; }
}

/// <summary>
/// Paragraph-style settings that are also IDisposable. WithName and WithTabStops return an
/// IStyleSettings, allowing calls to be chained.
/// </summary>
internal interface IStyleSettings : IPropertySet, IDisposable
{
    float GetLineSpacing();
    void SetLineSpacing(float lineSpacing);
    float GetIndent();
    void SetIndent(float indent);
    LineBreaker2.LineBuilder GetAlignment();
    void SetAlignment(LineBreaker2.LineBuilder alignment);
    bool IsJustified();
    void SetJustified(bool justified);
    string GetTitle();
    void SetTitle(string title);
    System.Collections.Generic.IList<TextSegment8> GetTabStops();
    /// <summary>
    /// GetTabStops returns an IList, while WithTabStops requires a concrete List, so a caller may
    /// need to copy before passing it on.
    /// </summary>
    void SetTabStops(System.Collections.Generic.IList<TextSegment8> tabStops);
    PaddingInfo GetBorder();
    void SetBorder(PaddingInfo border);
    ITextMetrics GetShading();
    void SetShading(ITextMetrics shading);
    IStyleSettings WithName(string name);
    IStyleSettings WithTabStops(System.Collections.Generic.List<TextSegment8> tabStops);
}

/// <summary>
/// The range is a System.Tuple, which is an immutable reference type: changing one bound means
/// building a new tuple, and the value can be null.
/// </summary>
internal interface IRangeSettings : IContentWriter, IPropertySet, IDisposable
{
    float GetMinimum();
    void SetMinimum(float minimum);
    System.Tuple<float, float> GetRange();
    void SetRange(System.Tuple<float, float> range);
}

/// <summary>
/// Loads from either a stream or a path, with the same password and options arguments for both.
/// </summary>
internal interface IFileLoader
{
    Document8 Load(Stream stream, string password, FeatureToggle options);
    Document8 Load(string path, string password, FeatureToggle options);
}

internal interface IToggleable2 : ISwitchable
{
    void SetEnabled(bool enabled);
    bool IsEnabled();
    void Toggle();
}

/// <summary>
/// Holds a normal style and a separate hover style, each with its own getter and setter.
/// </summary>
internal interface IStyleHolder
{
    ElementBase5 GetStyle();
    void SetStyle(ElementBase5 style);
    ElementBase5 GetHoverStyle();
    void SetHoverStyle(ElementBase5 style);
}

/// <summary>
/// Has two ParseCode overloads, one reading from a start index, and two FormatCode overloads, one
/// taking a width.
/// </summary>
internal interface INumberCodec
{
    int CountDigits(uint value);
    string FormatCode(uint value, int width);
    string FormatCode(uint value);
    uint ParseCode(string text, int start);
    int GetLength(string text);
    uint ParseCode(string text);
}

internal interface IGridSetter
{
    void SetCell(int row, int column, TreeNodeBase node);
}

/// <summary>
/// GetObject&lt;T&gt; and CreateMap return object, not T, so callers must cast the result
/// themselves.
/// </summary>
internal interface IObjectRegistry : IPropertyAccessor, IAccessor
{
    object GetObject<T>();
    object CreateMap<TKey, TValue>();
    int GetId(string name);
    void Remove(int id);
    bool Contains(string name);
    object GetEntries();
}

internal interface IScopeControl
{
    void Begin();
    void End();
}

/// <summary>
/// Script-visible file list. The indexer is the only member beyond enumeration.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("FileList")]
[Scope(ElementKind.All)]
internal interface IFileCollection : System.Collections.Generic.IEnumerable<IFileInfo2>, System.Collections.IEnumerable
{
    /// <summary>
    /// IndexerName sets the CLR name of the indexer to Item, which is also the default name. Tag
    /// gives it the script name item.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    [Tag("item")]
    IFileInfo2 this[int index] { get; }
}

/// <summary>
/// Has separate Get/Set for the count, several arithmetic updates and a label getter.
/// </summary>
internal interface ICounterState
{
    void Clear();
    int Advance(int step);
    int GetCount();
    int GetTotal();
    void SetCount(int count);
    void Increment();
    void Add(int value);
    void Subtract(int value);
    int GetValue();
    string GetLabel();
}

/// <summary>
/// Every operation returns an IMatrixTransform, so calls can be chained, for example Scale(2, 2,
/// 1).RotateX(a).
/// </summary>
internal interface IMatrixTransform : IPageFactory
{
    IMatrixTransform Transform(IImageProcessor processor);
    IMatrixTransform Concat(IImageProcessor processor);
    IMatrixTransform Apply(IDataSource2 source);
    IMatrixTransform ApplyInverse(IDataSource2 source);
    IMatrixTransform Scale2(double x, double y, double z);
    IMatrixTransform Scale(double x, double y, double z);
    IMatrixTransform RotateX(double angle);
    IMatrixTransform RotateY(double angle);
    IMatrixTransform SetMatrix(double a, double b, double c, double d);
    IMatrixTransform Multiply(double a, double b, double c, double d);
}

internal sealed class PathSegmentGroup
{
    private float offset;
    private List<ChainBuilder2> segments;
}

/// <summary>
/// Plain header fields with no initializers, so each reads 0 until set. DataOffset is a long, so
/// offsets beyond the int range fit.
/// </summary>
internal sealed class ImageHeader6
{
    public int Width;
    public long DataOffset;
    public int Height;
    public int BitDepth;
    public int ColorType;
    public int Compression;
    public int Filter;
}

/// <summary>
/// Font host. MeasureText and MeasureRange come with and without per-character positions.
/// </summary>
internal interface IFontHost : IChannelState, IStreamObject, DocumentContext
{
    INamedValue GetRoot();
    INamedValue GetContainer();
    INamedValue GetLayer();
    IDocumentElement GetElement();
    IDocumentNode3 GetMetrics();
    FontFile2 GetFontInfo();
    IDocumentNode3 GetBaseMetrics();
    FontFile2 GetBaseFontInfo();
    bool IsVerticalLayout();
    bool IsStandard();
    bool IsEmbedded();
    bool IsSubset();
    void SetSubset(bool subset);
    bool IsFixedPitch();
    bool IsSymbolic();
    string GetPostScriptName();
    string GetFullName();
    string GetFamilyName();
    double MeasureText(string text, double fontSize);
    double MeasureText(string text, double fontSize, out CoordinatePair2[] positions);
    double MeasureText(ITextCursor text, double fontSize);
    double MeasureText(ITextCursor text, double fontSize, out CoordinatePair2[] positions);
    /// <summary>
    /// Returns width, height, positions and a truncated flag, all through out parameters, with the
    /// vertical flag as the last argument.
    /// </summary>
    void MeasureLayout(ITextCursor text, double fontSize, out double width, out double height, out CoordinatePair2[] positions, out bool truncated, bool vertical);
    double MeasureRange(ITextCursor text, int start, int length, double fontSize);
    double MeasureRange(ITextCursor text, int start, int length, double fontSize, out CoordinatePair2[] positions);
    double MeasureRange(ITextCursor text, int start, int length, double fontSize, out CoordinatePair2[] positions, bool vertical);
    double MeasureChar(char character, double fontSize);
    double GetAscent();
    string GetSubstring(ITextCursor text, bool visual);
    string GetSubstring(ITextCursor text);
    /// <summary>
    /// Four unit conversions between pixels, points, ems and font units, each taking and returning
    /// a double.
    /// </summary>
    double ToPixels(double value);
    double ToPoints(double value);
    double ToEms(double value);
    double ToUnits(double value);
    bool TryGetSpan(NamedBuffer buffer, out ITextCursor cursor, IReadable source);
    bool TryGetSpan(string text, out ITextCursor cursor, IReadable source);
    ITextLayout GetTextLayout();
    void Prepare();
    void Release();
    void Commit();
    bool HasUnderline();
    bool HasStrikeout();
    bool HasOverline();
    bool HasKerning();
    PageRenderer2 GetEncoding();
    void SetEncoding(PageRenderer2 encoding);
    global::DraneZo.Text.FontSubstitution GetSubstitution();
}

internal interface IValidationSink
{
    bool IsAllowed();
    bool IsDenied();
    void Allow(string name);
    void Deny(string name);
}

/// <summary>
/// Abstract font base. Derive returns a FontBase3 for a new size, style, both or a transform
/// matrix.
/// </summary>
internal abstract class FontBase3 : IFontDescriptor2
{
    /// <summary>
    /// SpecialName marks these methods with the CLR special-name flag while keeping them ordinary
    /// abstract methods.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GlyphCount();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int UnitsPerEm();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract string FamilyName();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract string StyleName();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract string[] Aliases();
    /// <summary>
    /// Font tables are exposed as a dictionary keyed by string.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Collections.Generic.Dictionary<string, IPointSample> Tables();
    internal abstract TextFont GetGlyphMetrics();
    internal abstract void SetGlyphMetrics(TextFont metrics);
    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Drawing.Font NativeFont();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Drawing.Drawing2D.Matrix Transform();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract float Size();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Drawing.FontStyle Style();
    public abstract FontBase3 Derive(float size);
    public abstract FontBase3 Derive(System.Drawing.FontStyle style);
    public abstract FontBase3 Derive(float size, System.Drawing.FontStyle style);
    public abstract FontBase3 Derive(System.Drawing.Drawing2D.Matrix matrix);
    public abstract float GetCharWidth(char character);
    public abstract System.Drawing.Drawing2D.GraphicsPath GetCharPath(char character, float x, float y);
    public abstract FontBase3 Clone();
}

/// <summary>
/// DOM element-traversal members for script: Children and the two query methods carry Tag names,
/// while FirstElementChild, LastElementChild and ChildElementCount carry none.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[BrowserApi]
[Scope(ElementKind.All)]
internal interface INodeFactory2 : IElementTraversal
{
    [Tag("children")]
    HtmlCollection Children { get; }
    Element6 FirstElementChild { get; }
    Element6 LastElementChild { get; }
    int ChildElementCount { get; }
    [Tag("querySelector")]
    [Exposed]
    Element6 QuerySelector2(string selectors);
    [Tag("querySelectorAll")]
    NodeList4 QuerySelectorAll(string selectors);
}

internal interface IDisplayNamed
{
    string GetDisplayName();
}

internal interface IByteTransform
{
    byte[] Transform(byte[] data);
}

internal interface IIdentified2
{
    string GetId();
}

/// <summary>
/// Paint that is also IDisposable and exposes only its FillKind.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.All)]
internal interface IPaint : IDisposable
{
    FillKind Type { get; }
}

/// <summary>
/// Build receives a list of layout nodes along with the Node10, so results can be written into the
/// list the caller supplies.
/// </summary>
internal interface IModuleBuilder
{
    void Build(Node10 node, List<ILayoutNode2> nodes);
    ILayoutNode2 CreateNode(Node10 node);
    DocumentPageHandler CreatePage(ResourceLoader6 loader, Declaration2 declaration);
    PageRenderer12 CreateRenderer(ResourceLoader6 loader, ExternalGraphic graphic);
    PathSearchContext Emit(DocumentPageHandler page, NamespaceRule rule);
    OutputFilter CreateFilter(DocumentPageHandler page, MetadataRule rule);
    /// <summary>
    /// Two Lower overloads share a page and a script element and differ in their third argument, an
    /// ExtentAwareNode or an ItemLayout.
    /// </summary>
    InlineFormatter Lower(DocumentPageHandler page, ScriptElement element, ExtentAwareNode node);
    InlineFormatter Lower(DocumentPageHandler page, ScriptElement element, ItemLayout layout);
}

internal interface IResultSource
{
    ArgumentKind GetResult();
}
