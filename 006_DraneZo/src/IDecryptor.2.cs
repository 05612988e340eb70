/*
 * Declares the internal contracts shared by the rest of the program: interfaces, enums, small
 * field-only classes, delegates and abstract bases, with no executable logic. Drawing and
 * path-building contracts use System.Drawing types (Color, RectangleF, Matrix, Region), while
 * document, token and resource contracts pass the program's own node and cursor types between one
 * another. A few signatures chain: a resolver's asynchronous lookup yields the entry type its
 * loader accepts, and an item-handler delegate takes the collection type the document builder
 * returns. No call order is enforced here, so any pairing of Begin/End or Get/Set calls is left to
 * implementers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

/// <summary>
/// ComVisible(true) makes this interface visible to COM. Because it inherits IResourceHolder,
/// ISessionScope and IDisposable, every implementer must also supply their members, including
/// Dispose. Swatches, weights and offsets travel as whole arrays through Get/Set pairs, and nothing
/// in the contract ties the three array lengths together.
/// </summary>
[ComVisible(true)]
[Exposure(ExposureLevel.Full)]
internal interface IPalette : IResourceHolder, ISessionScope, IDisposable
{
    IStrokeStyle[] GetSwatches();

    void SetSwatches(IStrokeStyle[] swatches);

    float[] GetWeights();

    void SetWeights(float[] weights);

    float[] GetOffsets();

    void SetOffsets(float[] offsets);
}

internal interface IFrameFactory
{
    ErrorRaiser CreateFrame(bool flag, IDeepCopyable source);
}

/// <summary>
/// Href has only a getter, so code that holds this interface can read the link target but never
/// assign it.
/// </summary>
[ComVisible(true)]
[DomInterface]
[DomMethod]
[Exposure(ExposureLevel.Full)]
internal interface IHyperlinkHolder
{
    [DomName("href")]
    LinkTarget Href
    {
        get;
    }
}

/// <summary>
/// Several names share one value: None and Level0 are 0, BestSpeed and Level1 are 1, Default and
/// Level6 are 6, BestCompression and Level9 are 9. Aliases compare equal, so a switch with both
/// `case None` and `case Level0` fails to compile as a duplicate label, and ToString on such a
/// value may return either name.
/// </summary>
internal enum CompressionLevel : int
{
    None = 0,
    Level0 = 0,
    BestSpeed = 1,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
    Level5 = 5,
    Default = 6,
    Level6 = 6,
    Level7 = 7,
    Level8 = 8,
    BestCompression = 9,
    Level9 = 9,
}

/// <summary>
/// Mixes state queries (open flag, title, depth, page count, state stack) with drawing commands.
/// Since it extends IDisposable it can sit in a using block. The interface states no nesting rule
/// for its Begin/End pairs; any such rule belongs to implementations.
/// </summary>
internal interface IContentWriter3 : IPaintable, IDisposable
{
    bool IsOpen();

    void SetOpen(bool open);

    string GetTitle();

    void SetTitle(string title);

    IRenderSurface GetTransform();

    bool IsClipped();

    int GetDepth();

    int GetOpacity();

    void BeginGroup();

    void SetDepth(int depth);

    void EndGroup();

    Stack<IMatrix> GetStateStack();

    void SetStateStack(Stack<IMatrix> stack);

    int GetPageCount();

    ITextGraphicsState GetFontInfo();

    IGraphicsContext GetColorInfo();

    IGraphicsPath GetPathInfo();

    Brush2 GetImageInfo();

    IStatementRunner GetTextInfo();

    void BeginText();

    void EndText();

    void BeginPath();

    void EndPath();

    void StrokePath();

    void FillPath();

    void ClosePath();

    void SaveState();

    void RestoreState();

    void ApplyClip();

    void ResetClip();

    void SetStroking(bool stroking);

    void BeginLayer();

    void EndLayer();

    void BeginClip();

    void EndClip();

    /// <summary>
    /// Takes the six coefficients as plain floats, unlike IGraphicsCanvas.Transform, which receives
    /// System.Drawing Matrix objects.
    /// </summary>
    void ConcatMatrix(float a, float b, float c, float d, float e, float f);

    void BeginMarkup();

    void EndMarkup();

    void DrawGlyph(IEmptyCheck glyph);

    void DrawGlyphRun(IEmptyCheck glyphRun);

    void DrawGlyphData(IEmptyCheck glyph, IByteCursor data);

    void DrawText(IEmptyCheck text);

    void BeginTransform();

    void EndTransform();

    void MoveTo(float x, float y);

    void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);

    void LineTo(float x, float y);

    void AddRectangle(float x, float y, float width, float height);

    void DrawShape(IFontFace fontFace, Matrix22 matrix);

    void SetOffset(float x, float y);

    void DrawSurface(IRenderSurface surface);

    /// <summary>
    /// Same as the one-argument overload plus an IByteCursor. Callers choose between them by
    /// argument count at compile time.
    /// </summary>
    void DrawSurface(IRenderSurface surface, IByteCursor data);

    void RunTransaction(ITransaction transaction);

    void SetFontName(string fontName);

    void Flush();
}

/// <summary>
/// Plain public fields with no validation. Nothing keeps StartIndex at or below EndIndex, and both
/// read 0 until assigned.
/// </summary>
internal sealed class TokenInfo
{
    public Token2 Token;

    public int StartIndex;

    public int EndIndex;
}

/// <summary>
/// Derives from Operation without overriding Execute, so a concrete subclass must implement both
/// Execute and GetName. Both are internal abstract, so only types inside this assembly can derive
/// concretely.
/// </summary>
internal abstract class NamedNode : Operation
{
    internal abstract string GetName();
}

internal interface IBinaryPayload
{
    byte[] GetData();

    byte[] GetRawData();

    bool IsCompressed();

    Header2 GetHeader();

    int GetLength();
}

/// <summary>
/// Two overloads. Calling Format(value) never passes through the bool overload unless an
/// implementation routes it there.
/// </summary>
internal interface IStringFormatter
{
    string Format(int value);

    string Format(int value, bool flag);
}

/// <summary>
/// Callbacks receive a plain object, so subscribers must cast to whatever type the implementation
/// publishes.
/// </summary>
internal interface IEventSubscriber
{
    void Subscribe(Action<object> callback);

    void Unsubscribe(Action<object> callback);
}

internal interface IHandlerRegistry
{
    void AddHandler(Handler handler);

    void RemoveHandler(Handler handler);
}

/// <summary>
/// A broad node contract. Links to other IDocumentNode2 instances (parent, children, host, guest,
/// parent node) live alongside INode links (first and last child, siblings, owner, document).
/// GetParent and GetParentNode are separate members, and the contract itself does not keep them in
/// step.
/// </summary>
internal interface IDocumentNode2 : IDisposable
{
    Filtering.FilterKind GetKind();

    void SetKind(Filtering.FilterKind kind);

    IDocumentNode2 GetParent();

    void SetParent(IDocumentNode2 parent);

    IEnumerable<IDocumentNode2> GetChildren();

    /// <summary>
    /// The weight is nullable, so null (no weight) is distinct from an explicit 0f.
    /// </summary>
    float? GetWeight();

    void SetWeight(float? weight);

    INode GetFirstChild();

    void SetFirstChild(INode node);

    INode GetLastChild();

    INode GetNextSibling();

    INode GetPreviousSibling();

    void SetPreviousSibling(INode node);

    INode GetOwner();

    void SetOwner(INode node);

    INode GetDocument();

    void SetDocument(INode node);

    INode GetRoot();

    INode GetTemplate();

    INode GetResources();

    void SetResources(INode node);

    Filtering.FilterMode GetAlignment();

    void SetAlignment(Filtering.FilterMode alignment);

    IList<IDocumentNode2> GetItems();

    void SetItems(IList<IDocumentNode2> items);

    INode GetContainer();

    void SetContainer(INode node);

    INode GetAnchor();

    INode GetReference();

    StyleDeclaration GetBorder();

    void SetBorder(StyleDeclaration border);

    StyleDeclaration GetMargin();

    void SetMargin(StyleDeclaration margin);

    INode GetDepth();

    void SetDepth(INode node);

    int GetRowCount();

    void SetRowCount(int count);

    int GetColumnCount();

    void SetColumnCount(int count);

    bool IsVisible();

    void SetVisible(bool value);

    bool IsEnabled();

    bool IsSelected();

    bool IsLocked();

    void SetLocked(bool value);

    bool IsBold();

    bool IsItalic();

    bool IsUnderlined();

    bool IsHidden();

    void SetHidden(bool value);

    bool IsReadOnly();

    void SetReadOnly(bool value);

    bool IsRequired();

    void SetRequired(bool value);

    bool IsExpanded();

    bool IsCollapsed();

    bool IsFocused();

    void SetFocused(bool value);

    bool IsDirty();

    bool IsValid();

    bool IsEmpty();

    void SetEmpty(bool value);

    bool IsTransparent();

    bool IsSpecial();

    void SetSpecial(bool value);

    INode GetPrimary();

    void SetPrimary(INode node);

    INode GetSecondary();

    void SetSecondary(INode node);

    Layout2 GetLayout();

    void SetLayout(Layout2 layout);

    TextStyle GetStyle();

    void SetStyle(TextStyle style);

    ContentItem GetSize();

    void SetSize(ContentItem size);

    Position GetPosition();

    void SetPosition(Position position);

    Bounds GetBounds();

    void SetBounds(Bounds bounds);

    INode GetHead();

    INode GetTail();

    void SetTail(INode node);

    INode GetLeft();

    void SetLeft(INode node);

    INode GetRight();

    void SetRight(INode node);

    INode GetTop();

    INode GetBottom();

    void SetBottom(INode node);

    INode GetCenter();

    void SetCenter(INode node);

    INode GetStart();

    void SetStart(INode node);

    INode GetEnd();

    void SetEnd(INode node);

    INode GetSource();

    void SetSource(INode node);

    INode GetTarget();

    INode GetNext();

    INode GetPrevious();

    INode GetCurrent();

    void SetCurrent(INode node);

    INode GetFocus();

    void SetFocus(INode node);

    INode GetOrigin();

    void SetOrigin(INode node);

    INode GetOffset();

    Tuple<string, string> GetNamePair();

    INode GetPivot();

    void SetPivot(INode node);

    INode GetCursor();

    void SetCursor(INode node);

    Font2 GetTextStyle();

    void SetTextStyle(Font2 font);

    INode GetCaption();

    void SetCaption(INode node);

    Colour GetColor();

    void SetColor(Colour color);

    string GetLabel();

    void SetLabel(string label);

    INode GetPlaceholder();

    void SetPlaceholder(INode node);

    bool IsAnimated();

    void SetAnimated(bool value);

    OverflowMode GetTransform();

    void SetTransform(OverflowMode mode);

    OverflowMode GetMatrix();

    void SetMatrix(OverflowMode mode);

    INode GetOpacity();

    void SetOpacity(INode node);

    ClipPath GetClipPath();

    bool IsClipped();

    void SetClipped(bool value);

    IDocumentNode2 Clone();

    Type[] GetSupportedTypes();

    /// <summary>
    /// Five Reset overloads take zero to four arguments, each adding one parameter to the previous.
    /// The compiler picks one by argument count and types, so Reset(1f, 2f) binds to the two-float
    /// overload.
    /// </summary>
    void Reset();

    void Reset(float x);

    void Reset(float x, float y);

    void Reset(float x, float y, bool flag);

    void Reset(float x, float y, bool flag, bool secondFlag);

    Paint GetFill();

    void SetFill(Paint paint);

    Paint GetStroke();

    void SetStroke(Paint paint);

    Paint GetShadow();

    void SetShadow(Paint paint);

    Paint GetHighlight();

    void SetHighlight(Paint paint);

    Filter GetFilter();

    void SetFilter(Filter filter);

    Transformation Transform(INode a, INode b, INode c, INode d);

    Transformation Scale(float factor);

    Transformation Rotate();

    Transformation Translate();

    Transformation Skew();

    IMatrix2 GetAnimation();

    void SetAnimation(IMatrix2 animation);

    INode GetDuration();

    void SetDuration(INode node);

    INode GetDelay();

    void SetDelay(INode node);

    INode GetEasing();

    void SetEasing(INode node);

    INode GetRepeat();

    void SetRepeat(INode node);

    INode GetSpeed();

    void SetSpeed(INode node);

    INode GetPadding();

    void SetPadding(INode node);

    INode GetInset();

    void SetInset(INode node);

    bool IsOptional();

    void SetOptional(bool value);

    float GetScale();

    void SetScale(float scale);

    INode GetOrder();

    void SetOrder(INode node);

    float GetWidth();

    void SetWidth(float width);

    float GetHeight();

    void SetHeight(float height);

    /// <summary>
    /// Each string key maps to a list of ints, so one key can hold several entries, duplicates
    /// included.
    /// </summary>
    Dictionary<string, List<int>> GetIndex();

    void SetIndex(Dictionary<string, List<int>> index);

    IDocumentNode2 GetHost();

    void SetHost(IDocumentNode2 host);

    IDocumentNode2 GetGuest();

    void SetGuest(IDocumentNode2 guest);

    /// <summary>
    /// Nullable, so null (no clip bounds) differs from RectangleF.Empty, which is a real zero-sized
    /// rectangle.
    /// </summary>
    RectangleF? GetClipBounds();

    void SetClipBounds(RectangleF? bounds);

    /// <summary>
    /// Tuple is a reference type whose Item1 and Item2 cannot be changed after construction;
    /// changing the range means passing a new tuple.
    /// </summary>
    Tuple<float, float> GetRange();

    void SetRange(Tuple<float, float> range);

    IDocumentNode2 GetParentNode();

    void SetParentNode(IDocumentNode2 parent);
}

/// <summary>
/// Result type comes first and input type second, the reverse of Func&lt;TInput, TResult&gt;. A
/// Transformer2&lt;string, int&gt; therefore maps an int to a string.
/// </summary>
internal delegate TResult Transformer2<TResult, TInput>(TInput input);

/// <summary>
/// The Visit overload is chosen at compile time from the argument's static type, not its runtime
/// type.
/// </summary>
internal interface IElementVisitor
{
    void Visit(Shape2 shape);

    void Visit(ICSSFontFaceRule rule);
}

/// <summary>
/// Matrix and Brush are IDisposable System.Drawing types, and these signatures do not say whether
/// the canvas or the caller disposes them.
/// </summary>
internal interface IGraphicsCanvas
{
    void DrawMatrix(Matrix matrix, SizeF size, RectangleF area);

    void DrawMatrix(Matrix[] matrices, SizeF size, RectangleF area);

    void BeginCanvas();

    void Transform(Matrix[] matrices);

    void Transform(Matrix matrix);

    void EndCanvas();

    void DrawString(string text, string fontName, int fontSize, string style, int flags, Color color);

    /// <summary>
    /// cells is jagged, so its rows may differ in length.
    /// </summary>
    void DrawTable(int x, int y, int width, int height, int[][] cells, string caption);

    void DrawRectangle(Rectangle rect);

    void FillRectangle(Rectangle rect, Brush brush);

    void DrawBorders(Rectangle rect, Border left, Border top, Border right, Border bottom);

    void DrawLine(Point start, Point end, int width, Color color, Connector connector);

    void DrawText(string text, Rectangle rect);

    void DrawText(XmlDocument document, Rectangle rect);
}

/// <summary>
/// No is 0, so default(SpacingMode) and any unset field read as No.
/// </summary>
internal enum SpacingMode : int
{
    No = 0,
    Single = 1,
    Double = 2,
}

/// <summary>
/// Implementations must assign token on every return path, including those that return false,
/// because C# requires out parameters to be set before returning.
/// </summary>
internal interface ITokenMatcher
{
    bool TryMatch(Matcher matcher, object value, out Token token);
}

/// <summary>
/// The class constraint lets implementations use null for a missing item. Release reports success
/// as a bool rather than throwing.
/// </summary>
internal interface IItemStore<T> where T : class
{
    T Create();

    bool Release(T item);
}

/// <summary>
/// ContentContext appears in the base list of an interface, so it must itself be an interface.
/// </summary>
internal interface ITextReader : ContentContext
{
    IElementState GetCurrentToken();

    int GetPosition();

    IElementState SeekTo(int position);

    void Advance();

    void Rewind();

    void Reset();

    void Skip();

    void Read(int count);

    void Peek();

    void ReadWithState(int count, ParseState state);

    void Flush();

    /// <summary>
    /// Takes a character array together with two int arrays and a flag. Any required agreement in
    /// length between the arrays is left to implementations.
    /// </summary>
    void Scan(char[] chars, int[] starts, int[] ends, bool flag);
}

/// <summary>
/// Pairs a double timestamp with a Segment. Both are public mutable fields.
/// </summary>
internal sealed class TimedValue
{
    public double Time;

    public Segment Value;
}

internal interface IBlockProvider
{
    IList<IScriptElement> GetBlocks(ElementBase2 element, bool flag);
}

internal interface ILifecycle
{
    void Start();

    void Stop();

    void Pause();

    void Resume();
}

/// <summary>
/// readonly stops these static references from being reassigned after type initialization, but
/// array elements can still be written, and any write is visible process-wide. Several fields are
/// jagged (up to four levels deep), so inner arrays may differ in length.
/// </summary>
internal static class DeflateTables
{
    public static readonly byte[] Table01;
    public static readonly byte[] Table02;
    public static readonly byte[] Table03;
    public static readonly short[] Table04;
    public static readonly short[] Table05;
    public static readonly byte[][][][] Table06;
    public static readonly sbyte[][] Table07;
    public static readonly byte[][] Table08;
    public static readonly byte[][][][] Table09;
    public static readonly byte[] LengthCodeLengths;
    public static readonly byte[] Table11;
    public static readonly byte[] Table12;
    public static readonly byte[] Table13;
    public static readonly byte[] Table14;
    public static readonly byte[] Table15;
    public static readonly byte[][] Table16;
    public static readonly sbyte[][] Table17;
    public static readonly sbyte[][] Table18;
    public static readonly byte[][][] Table19;
    public static readonly sbyte[][] Table20;
    public static readonly byte[] Table21;
    public static readonly sbyte[][] HuffmanCounts;
    public static readonly sbyte[][] Table23;
    public static readonly int[][] Table24;
    public static readonly byte[][] Table25;
    public static readonly byte[] Table26;
    public static readonly byte[] Table27;
    public static readonly byte[][] Table28;
    public static readonly byte[][] Table29;
    public static readonly byte[] Table30;
    public static readonly int[] Table31;
    public static readonly byte[] Table32;
    public static readonly byte[] Table33;
    public static readonly byte[] Table34;
    public static readonly byte[] Table35;
    public static readonly byte[] Table36;
    public static readonly byte[] Table37;
    public static readonly byte[][] Table38;
    public static readonly byte[][] Table39;
    public static readonly byte[][] Table40;
    public static readonly int[] Table41;
    public static readonly int[] Table42;
    public static readonly int[] Table43;
    public static readonly byte[] Table44;
    public static readonly byte[] Table45;
    public static readonly short[] Table46;
    public static readonly byte[][] Table47;
    public static readonly byte[] Table48;
    public static readonly byte[] Table49;
    public static readonly short[] Table50;
    public static readonly short[] Table51;
    public static readonly short[] Table52;
    public static readonly short[][][] Table53;
    public static readonly short[] Table54;
    public static readonly byte[] Table55;
    public static readonly byte[] Table56;
    public static readonly byte[] Table57;
    public static readonly byte[] Table58;
    public static readonly byte[] Table59;
    public static readonly byte[] Table60;
    public static readonly short[][] Table61;
    public static readonly byte[][] Table62;
    public static readonly byte[] Table63;
    public static readonly byte[][][] Table64;
    public static readonly int[] Table65;
    public static readonly int[] HuffmanDistanceExtras;
}

/// <summary>
/// Every bounds query has a second overload that takes a Matrix; the parameterless form uses
/// whatever the implementation treats as its current state.
/// </summary>
internal interface IBoundsProvider2
{
    RectangleF GetBounds();

    RectangleF GetBounds(Matrix matrix);

    RectangleF GetClipBounds();

    RectangleF GetClipBounds(Matrix matrix);

    void SetMatrix(Matrix matrix);

    Matrix GetMatrix();

    Matrix GetInverseMatrix();

    Matrix GetIdentity();

    RectangleF GetVisibleBounds();

    RectangleF GetVisibleBounds(Matrix matrix);

    void SetClipping(bool clipping);

    bool IsClipping();

    void SetRegion(Region region);

    Region GetRegion();

    bool Contains(PointF point);

    bool Intersects(RectangleF rect);
}

/// <summary>
/// Color and width form Get/Set pairs exposed to COM through ComVisible(true).
/// </summary>
[ComVisible(true)]
[Exposure(ExposureLevel.Full)]
internal interface IStrokeStyle
{
    Color GetColor();

    void SetColor(Color color);

    float GetWidth();

    void SetWidth(float width);
}

internal interface IProcessor<T> where T : IEntry
{
    void Process(Batch<T> batch);
}

/// <summary>
/// Backed by uint. Unknown is 0, which equals default(PlatformId), so an unset field reads as
/// Unknown. The other members are fixed constants, and a value read from data matches one only by
/// exact equality.
/// </summary>
internal enum PlatformId : uint
{
    Macintosh = 1095782476u,
    Microsoft = 1297303124u,
    Solaris = 1398099543u,
    Sgi = 1397180704u,
    Taligent = 1413959252u,
    Unknown = 0u,
}

/// <summary>
/// Inherits ISessionScope and IDisposable, so implementers must also provide Dispose.
/// </summary>
[ComVisible(true)]
[Exposure(ExposureLevel.Full)]
internal interface IColorSource : ISessionScope, IDisposable
{
    Color GetColor();
}

/// <summary>
/// PlaceBlock takes a page number and a rectangle, the same key and element types that GetBlocks
/// returns in its dictionary.
/// </summary>
internal interface ITextLayout
{
    void AddText(string text, PointF point);

    void PlaceBlock(int pageNumber, RectangleF rect);

    IDictionary<int, List<RectangleF>> GetBlocks();
}

internal interface IDocumentBuilder
{
    INamedItem GetRoot();

    INamedNodeCollection GetHeader();

    INamedNodeCollection GetBody();

    INamedNodeCollection GetFooter();

    void Attach(INamedItem item, Context context);

    void InsertEntries(IPdfArray array, EntryCursor cursor);

    void InsertValues(IPdfArray array, double[] values);

    void AddNames(string[] names);

    void InsertItems(IPdfArray array, IVectorNode[] items);
}

/// <summary>
/// Its collection parameter is the type returned by IDocumentBuilder.GetHeader, GetBody and
/// GetFooter, so a handler can be applied to any of them with an index.
/// </summary>
internal delegate void ItemHandler(INamedNodeCollection collection, int index);

internal interface IAnchor
{
    IByteCursor GetCursor();

    float GetOpacity();

    void SetOpacity(float opacity);

    void Offset(IGraphicsPath path, float x, float y);
}

/// <summary>
/// Stored in one byte, with eleven members numbered 0 through 10. Signed, unsigned and floating
/// kinds are interleaved, so no single numeric range test separates them.
/// </summary>
internal enum BufferType : byte
{
    Int8 = 0,
    Int16 = 1,
    Int32 = 2,
    BigInt64 = 3,
    Float32 = 4,
    Float64 = 5,
    Uint8 = 6,
    Uint8C = 7,
    Uint16 = 8,
    Uint32 = 9,
    BigUint64 = 10,
}

/// <summary>
/// Values run without gaps from X = 0 to LineHeightCorrection = 42, 43 in all. An array sized
/// (int)LineHeightCorrection + 1 = 43 can therefore be indexed directly by property.
/// </summary>
internal enum StyleProperty : int
{
    X = 0,
    Y = 1,
    LeftMargin = 2,
    FirstLineLeftMargin = 3,
    RightMargin = 4,
    TopMargin = 5,
    BottomMargin = 6,
    Width = 7,
    Height = 8,
    FontFace = 9,
    FontSize = 10,
    FontStyle = 11,
    HorizontalAlignment = 12,
    VerticalAlignment = 13,
    LineInterval = 14,
    TabPosition = 15,
    ListNumberPosition = 16,
    ListTextPosition = 17,
    ListLevel = 18,
    ListStartAt = 19,
    ListStyleName = 20,
    ListNumberFormat = 21,
    Color = 22,
    CellSpacing = 23,
    Font = 24,
    ZId = 25,
    TabsPositions = 26,
    FirstLineHeight = 27,
    Superscript = 28,
    WordSpacing = 29,
    LetterSpacing = 30,
    ElementID = 31,
    Invisible = 32,
    YScale = 33,
    LayerId = 34,
    LayerAngle = 35,
    OverflowHeight = 36,
    ShiftY = 37,
    CorrectionY = 38,
    BaseLine = 39,
    Highlight = 40,
    Right = 41,
    LineHeightCorrection = 42,
}

/// <summary>
/// Both fields are public, mutable and null until assigned.
/// </summary>
internal sealed class LookupTable
{
    public Section[] Sections;

    public Dictionary<string, int> Indices;
}

/// <summary>
/// Both members are internal abstract, so only subclasses inside this assembly can be concrete.
/// </summary>
internal abstract class StreamFilter
{
    internal abstract Stream Filter(Stream input);

    internal abstract void Configure(Buffer2 buffer);
}

internal interface IPathBuilder2
{
    ColorRef GetState();

    void SetState(ColorRef state);

    bool IsDirty();

    object GetValue();

    void CopyFrom(IPathBuilder2 source, IMatrix2 matrix);

    void BeginPath();

    void ClosePath();

    void SetAnimation(IMatrix2 matrix);

    void AddRectangle(float x, float y, float width, float height);

    void AddCurve(float x1, float y1, float x2, float y2, float x3, float y3);

    void AddArc(float x, float y, float radius, float startAngle, float sweepAngle);

    void AddEllipse(float x, float y, float width, float height);

    void AddPie(float x, float y, float radius, float startAngle, float sweepAngle);

    void AddPie(float x, float y, float radius, float startAngle, float sweepAngle, bool counterClockwise);

    void AddBezier(float x, float y, float radiusX, float radiusY, float rotation, float startAngle, float sweepAngle);

    void AddBezier(float x, float y, float radiusX, float radiusY, float rotation, float startAngle, float sweepAngle, bool counterClockwise);
}

/// <summary>
/// ResolveAsync returns a CodeEntry, which is exactly the parameter type of Load, so its result can
/// be passed straight to Load to get an IReadyComponent.
/// </summary>
internal interface IResourceResolver
{
    Resource Resolve(string name, OpcodeEntry entry);

    CodeEntry ResolveAsync(string name, OpcodeEntry entry);

    IReadyComponent Load(CodeEntry entry);

    void Register(IStyleSheet2 styleSheet, string name);
}

/// <summary>
/// ToString is already public on every object, so any implementing class satisfies this member
/// through object.ToString unless it overrides it.
/// </summary>
internal interface IStorable
{
    bool IsLoaded();

    bool IsModified();

    string GetName();

    byte[] GetBytes();

    void SetBytes(byte[] bytes);

    int IndexOf(string name);

    void Write(ContentContext context);

    string ToString();
}

/// <summary>
/// Extends ITimeout, so implementers provide its members as well as the count and flag pairs.
/// </summary>
internal interface IFlaggedCounter : ITimeout
{
    int GetCount();

    void SetCount(int count);

    bool IsFlagged();

    void SetFlagged(bool flagged);
}

/// <summary>
/// Execute is internal abstract: subclasses outside this assembly cannot override it and so cannot
/// be concrete.
/// </summary>
internal abstract class Operation
{
    internal abstract void Execute(Command command, bool flag);
}
