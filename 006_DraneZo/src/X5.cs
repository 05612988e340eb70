/// <summary>
/// Declares internal contracts and plain data holders with no logic of their own. The interfaces
/// cover bitmap buffers, matrices, graphics and document contexts, PDF documents, metadata,
/// encryption and visitors, alongside enums, delegates and field-only classes and structs. Nothing
/// here holds shared state or enforces a call order, so null handling, ranges and pairing such as
/// lock and unlock are left to implementers. Several contracts carry ComVisible and
/// JsAccessAttribute with an integer cast to JsExposureKind, and CssNameAttribute pairs C# members
/// with the camelCase names used by the DOM, CSSOM and canvas APIs.
/// </summary>
internal interface IBitmapBuffer
{
    int Width();
    int Height();
    System.Drawing.Imaging.PixelFormat GetPixelFormat();
    /// <summary>
    /// System.Drawing.Imaging.BitmapData describes locked pixel memory through Scan0, Stride,
    /// Width, Height and PixelFormat. Unlock is declared separately below, and nothing in this
    /// interface forces the two calls to balance.
    /// </summary>
    System.Drawing.Imaging.BitmapData LockBits();
    long GetPosition();
    void SetPosition(long position);
    void Unlock();
    /// <summary>
    /// Span&lt;byte&gt; is a stack-only view, so an implementation cannot keep source or
    /// destination in a field once the call returns. It must finish with both inside the call.
    /// </summary>
    void Convert(int count, ushort[] values, System.Span<byte> source, System.Span<byte> destination);
    /// <summary>
    /// C# escape rules allow the out spans to refer only to memory that outlives the call, such as
    /// an array or the implementer's own buffer. They can never refer to a local stackalloc.
    /// </summary>
    void Split(int index, out System.Span<byte> first, out System.Span<byte> second);
    void Write(System.Span<byte> data);
    void Flush();
}
internal interface IEntityResolver
{
    System.Collections.Generic.IEnumerable<uki> ResolveEntities(qpy node);
    System.Collections.Generic.IEnumerable<uki> ResolveChildren(fdm node);
}
/// <summary>
/// Because this derives from System.IDisposable, callers can scope an instance with a using
/// statement. GetHandle returns plain object, so each caller must cast it to the type it expects.
/// </summary>
internal interface ITransformedContext : IDisposableHandle, System.IDisposable
{
    IGraphicsMatrix TransformMatrix { get; set; }
    object GetHandle();
}
internal interface IConfigSource
{
    /// <summary>
    /// A single byte holds at most eight flag bits, and this contract gives no meaning to any of
    /// them.
    /// </summary>
    byte GetFlags();
    string GetName();
    string GetTitle();
    object GetValue();
    object GetDefault();
    pow GetOwner();
}
/// <summary>
/// Each int property is a plain get/set pair. Nothing here ties Offset and Length together or
/// limits their ranges.
/// </summary>
internal interface ICounterSet
{
    int GetId();
    void SetId(int id);
    int GetPriority();
    void SetPriority(int priority);
    int GetOffset();
    void SetOffset(int offset);
    int GetLength();
    void SetLength(int length);
    int GetVersion();
    void SetVersion(int version);
    string GetLabel();
    void SetLabel(string label);
}
internal interface ICoordinateSource
{
    float GetX();
    char GetSymbol();
    float GetY();
}
/// <summary>
/// Seven of the Visit methods share the return type gz: VisitText, VisitImage, VisitRow, VisitCell,
/// VisitStyle, VisitScript and VisitMeta. Callers cannot tell which one produced a value from its
/// type alone.
/// </summary>
internal interface IDocumentVisitor2
{
    bool Accept(dev element);
    kok VisitHeader();
    dvs VisitBody();
    yje VisitFooter();
    gz VisitText();
    gz VisitImage();
    zbf VisitTable();
    gxc VisitForm();
    vpy VisitLink();
    vpk VisitList();
    gz VisitRow();
    gz VisitCell();
    fhp VisitField();
    iqf VisitSection();
    gz VisitStyle();
    gz VisitScript();
    gz VisitMeta();
    Result VisitFrame();
    IExpressionNode VisitResource();
    void Visit(ComponentBase component);
    uvz Resolve(System.Type type);
}
internal interface IMetricsProvider
{
    string GetText();
    float GetWidth();
    float GetHeight();
    int GetRows();
    int GetColumns();
    int GetCount();
    bool IsWithin(double value);
}
internal interface ILogSink2 : ILogSink
{
    void LogEvent(object sender, LogMarker start, LogMarker end);
    void LogError(object sender, string message, System.Exception exception);
    void LogCharacter(object sender, char character, string message);
    void LogMessage(object sender, string message);
    void LogWarning(object sender, string message);
}
/// <summary>
/// Values run from 0 through 14 with no gaps, so casting any int in that range lands on a named
/// member. A cast from outside the range still compiles and yields an unnamed value.
/// </summary>
internal enum ObjectKind
{
    Kind0 = 0,
    Kind1 = 1,
    Kind2 = 2,
    Kind3 = 3,
    Kind4 = 4,
    Kind5 = 5,
    Kind6 = 6,
    Kind7 = 7,
    Kind8 = 8,
    Kind9 = 9,
    Kind10 = 10,
    Kind11 = 11,
    Kind12 = 12,
    Kind13 = 13,
    Kind14 = 14
}
/// <summary>
/// Position, length, capacity and mark are all long, so offsets past int.MaxValue (2,147,483,647)
/// stay representable. Slice, however, takes int offset and count.
/// </summary>
internal interface IStreamBuffer2 : IPdfObject, INodeInfo
{
    long GetPosition();
    void SetPosition(long position);
    long GetLength();
    void SetLength(long length);
    long GetCapacity();
    IBinaryStreamReader GetReader();
    bool IsOpen();
    ISymbolMap GetBuffer();
    long GetMark();
    IContentElement Slice(int offset, int count);
    ISymbolMap GetCurrent();
    void SetCurrent(ISymbolMap current);
    void Flush();
}

internal sealed class ByteBlock
{
/// <summary>
/// This public field has no initializer, so Data is null until some code assigns it.
/// </summary>
public byte[] Data;

}
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccessAttribute((JsExposureKind)3)]
internal interface IFluentBuilder
{
    /// <summary>
    /// Configure returns the builder itself, so calls can be chained, for example
    /// builder.Configure(a).Configure(b).
    /// </summary>
    IFluentBuilder Configure(System.Action<ILoggerScope> configure);
}
internal enum TokenKind
{
    /// <summary>
    /// Unknown is 0, so default(TokenKind) and any unassigned TokenKind field read as Unknown.
    /// </summary>
    Unknown = 0,
    Identifier = 1,
    Text = 2
}
/// <summary>
/// The CSS names match the SVG DOM interface SVGAnimatedPathData. Both properties are get-only, so
/// script code can read the segment lists but cannot replace them.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[CssNameAttribute("SVGAnimatedPathData")]
[JsAccessAttribute((JsExposureKind)3)]
internal interface ISvgAnimatedPathData
{
    [CssNameAttribute("pathSegList")]
    hxr PathSegList { get; }

    [CssNameAttribute("animatedPathSegList")]
    hxr AnimatedPathSegList { get; }

    }
internal sealed class LayoutEntry
{
/// <summary>
/// Weight is a double field with no initializer, so it starts at 0.0.
/// </summary>
public double Weight;
public zne Anchor;

}
/// <summary>
/// Inheriting IEnumerable&lt;T&gt; lets foreach and LINQ run over the list. This contract does not
/// say what GetLast does on an empty list.
/// </summary>
internal interface IItemList3<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
{
    void Add(T item);
    T GetLast();
}

/// <summary>
/// The delegate receives the function name, the value used as this, and the argument array. The
/// array can be empty when no arguments are passed.
/// </summary>
internal delegate Result FunctionFactory(string name, Result thisValue, Result[] arguments);
internal interface IOptionFlags
{
    bool IsEnabled();
    bool IsVisible();
    bool IsReadOnly();
    bool IsHidden();
    object GetValue();
    string GetName();
    System.IO.Stream OpenStream();
}
internal interface IQueryBuilder
{
    qjg Build(IProvider provider);
}
/// <summary>
/// Every text field has a getter/setter pair except Producer, which has only a getter.
/// </summary>
internal interface IMetadataRecord
{
    ISymbolMap GetRoot();
    string GetAuthor();
    void SetAuthor(string author);
    string GetTitle();
    void SetTitle(string title);
    string GetSubject();
    void SetSubject(string subject);
    string GetKeywords();
    void SetKeywords(string keywords);
    string GetCreator();
    void SetCreator(string creator);
    string GetProducer();
    /// <summary>
    /// System.DateTime carries no UTC offset, so each date's offset travels through its own
    /// TimeSpan getter and setter pair.
    /// </summary>
    System.DateTime GetCreationDate();
    void SetCreationDate(System.DateTime date);
    System.TimeSpan GetCreationOffset();
    void SetCreationOffset(System.TimeSpan offset);
    System.DateTime GetModificationDate();
    void SetModificationDate(System.DateTime date);
    System.TimeSpan GetModificationOffset();
    void SetModificationOffset(System.TimeSpan offset);
    /// <summary>
    /// The interface does not say whether the setters update IsModified or whether callers must
    /// call SetModified themselves.
    /// </summary>
    bool IsModified();
    void SetModified(bool modified);
    string GetVersion();
    void SetVersion(string version);
}
internal interface ISinkAcceptor
{
    void Accept(IRequest request);
}
internal interface IGenericAccessor : aaei, wuk
{
    /// <summary>
    /// GetService&lt;T&gt; returns object rather than T, so callers must cast the result even
    /// though they supplied the type argument.
    /// </summary>
    object GetService<T>();
    bool IsAvailable();
}
internal interface IListProvider
{
    System.Collections.Generic.IList<IFontDescriptor> GetFonts(ElementBase element, bool recursive);
}
/// <summary>
/// The CSS names mirror the HTML canvas path methods: moveTo, lineTo, quadraticCurveTo,
/// bezierCurveTo, arcTo, rect, arc and ellipse.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[DomAttribute]
[JsAccessAttribute((JsExposureKind)1)]
internal interface IPathBuilder6
{
    [CssNameAttribute("closePath")]
    void ClosePath();
    [CssNameAttribute("moveTo")]
    void MoveTo(double x, double y);
    [CssNameAttribute("lineTo")]
    void LineTo(double x, double y);
    [CssNameAttribute("quadraticCurveTo")]
    void QuadraticCurveTo(double cpx, double cpy, double x, double y);
    [CssNameAttribute("bezierCurveTo")]
    void BezierCurveTo(double cp1x, double cp1y, double cp2x, double cp2y, double x, double y);
    [CssNameAttribute("arcTo")]
    void ArcTo(double x1, double y1, double x2, double y2, double radius);
    [CssNameAttribute("rect")]
    void Rect(double x, double y, double width, double height);
    [CssNameAttribute("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle);
    /// <summary>
    /// This overload shares the script name arc with the one above and differs only by the trailing
    /// anticlockwise flag. The ellipse pair below follows the same pattern.
    /// </summary>
    [CssNameAttribute("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise);
    [CssNameAttribute("ellipse")]
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);
    [CssNameAttribute("ellipse")]
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool anticlockwise);
    }
internal interface IEncryptionHandler
{
    /// <summary>
    /// The user password has a getter and setter, while the owner password can only be checked, not
    /// read.
    /// </summary>
    string GetUserPassword();
    void SetUserPassword(string password);
    bool CheckUserPassword(string password);
    bool CheckOwnerPassword(string password);
    IComparableToken GetKey();
    DraneZo.CryptoAlgorithm GetAlgorithm();
    bool IsEncrypted();
    void SetEncrypted(bool encrypted);
    /// <summary>
    /// Every Encrypt and Decrypt overload takes the IPdfObject the data belongs to, alongside the
    /// data itself, whether that data is bytes, a string or a stream.
    /// </summary>
    byte[] Encrypt(byte[] data, IPdfObject owner);
    string Encrypt(string data, IPdfObject owner);
    System.IO.Stream Encrypt(System.IO.Stream data, IPdfObject owner);
    byte[] Decrypt(byte[] data, IPdfObject owner);
    string Decrypt(string data, IPdfObject owner);
    System.IO.Stream Decrypt(System.IO.Stream data, IPdfObject owner);
}
internal interface IBlendResolver
{
    bed Combine(bed first, bed[] others);
}
[JsAccessAttribute((JsExposureKind)2)]
internal interface IDocumentLoader2
{
    /// <summary>
    /// The three overloads differ only in where the document comes from: a ResourceLocator, a path
    /// string or an open stream.
    /// </summary>
    ReaderResult<ckv.ckw, nbz> Open(nbz target, ResourceLocator locator);
    ReaderResult<ckv.ckw, nbz> Open(nbz target, string path);
    ReaderResult<ckv.ckw, nbz> Open(nbz target, System.IO.Stream stream);
}
/// <summary>
/// The struct uses default sequential layout, so its sixteen 4-byte int fields occupy 64 bytes in
/// declaration order. As a value type, it is copied whole on every assignment or by-value pass.
/// </summary>
internal struct Block16
{
    public int Cell0;
    public int Cell1;
    public int Cell2;
    public int Cell3;
    public int Cell4;
    public int Cell5;
    public int Cell6;
    public int Cell7;
    public int Cell8;
    public int Cell9;
    public int Cell10;
    public int Cell11;
    public int Cell12;
    public int Cell13;
    public int Cell14;
    public int Cell15;

}
internal sealed class SymbolTable
{
public jze[] Entries;
/// <summary>
/// Entries and IndexByName are independent public fields that both start as null. Nothing in this
/// class keeps the name-to-index map in step with the array.
/// </summary>
public System.Collections.Generic.Dictionary<string, int> IndexByName;

}
internal interface IRenderState2
{
    yhn CreateContext(bool option1, bool option2, bool option3, bool option4);
    void Reset();
    bool IsSealed();
    bool IsDirty();
    bool IsValid();
    void Apply(yop state);
    bool Validate(System.Collections.Generic.Dictionary<string, LayoutBase2> layouts);
    bool IsComplete();
    bool IsEmpty();
}
internal interface IElementVisitor4
{
    void Attach(aajr element);
    void Attach(koj element);
    void Attach(fdm element);
}

/// <summary>
/// The constraint TOut : TIn requires the output type to be the input type or derived from it. For
/// example, Converter&lt;object, string&gt; is valid, but Converter&lt;string, object&gt; is not.
/// </summary>
internal delegate TOut Converter<TIn, TOut>(TIn input) where TOut : TIn;
internal interface IResultVisitor
{
    object Visit(haq node);
    object Visit(mkm node);
    object Visit(hjt node);
    object Visit(com node);
    object Visit(ova node);
    object Visit(rap node);
    object Visit(maz node);
    object Visit(qdz node);
    object Visit(ctj node);
    object Visit(pad node);
    object Visit(owo node);
    object Visit(bpa node);
    object Visit(srd node);
    }
internal interface IScope : System.IDisposable
{
    IByteCursor GetCursor();
}
internal interface IByteBuffer : ISizeInfo
{
    byte this[int index] { get; set; }
    /// <summary>
    /// The long indexer reaches positions beyond int.MaxValue (2,147,483,647), which the int
    /// indexer cannot address.
    /// </summary>
    byte this[long index] { get; set; }
    void Load(System.IO.Stream stream);
    void Load(System.IO.Stream stream, long offset, long length);
    int Read(System.IO.Stream stream, long offset, long length);
}
internal interface IAttachable
{
    void Register(object item);
}
internal interface INamed
{
    string GetName();
}
/// <summary>
/// The six elements follow the System.Drawing.Drawing2D affine layout: a 2×2 part (M11, M12, M21,
/// M22) plus the translation terms Dx and Dy. SetElements and GetElements use the same order.
/// </summary>
internal interface IMatrixTransform2
{
    float GetM11();
    float GetM12();
    float GetM21();
    float GetM22();
    float GetDx();
    float GetDy();
    float[] GetElements();
    IMatrixTransform2 Clone();
    void Invert();
    void Reset();
    void Multiply(IMatrixTransform2 matrix);
    /// <summary>
    /// The order argument uses the GDI+ convention. MatrixOrder.Prepend applies the given matrix
    /// before this one, and Append applies it after.
    /// </summary>
    void Multiply(IMatrixTransform2 matrix, System.Drawing.Drawing2D.MatrixOrder order);
    void Translate(float dx, float dy);
    void Assign(IMatrixTransform2 matrix);
    void SetElements(float m11, float m12, float m21, float m22, float dx, float dy);
    void Transform(float x, float y, out float resultX, out float resultY);
    void TransformVector(float x, float y, out float resultX, out float resultY);
    void TransformPoint(float x, float y, out float resultX, out float resultY);
}
internal interface IHttpPayloadWriter
{
    string ReadText(string text);
    /// <summary>
    /// WebRequest and HttpWebResponse are the System.Net types. The stream argument is passed in by
    /// the caller, so this contract says nothing about who closes it.
    /// </summary>
    void WriteRequest(System.Net.WebRequest request, System.IO.Stream stream);
    void WriteResponse(System.Net.HttpWebResponse response, System.IO.Stream stream);
}
internal interface IScalarFunction
{
    double Evaluate(double x);
}
/// <summary>
/// T is limited to reference types by the constraint, although none of the three declared members
/// takes or returns a T.
/// </summary>
internal interface IRecycler<T> where T : class
{
    int GetCount();
    void Resize(int size);
    void Clear();
}
internal interface IByteTransform4
{
    qjr ReadPayload(byte[] data);
    byte[] Convert(byte[] data);
}
internal interface ITextConverter
{
    string Format(char value);
    /// <summary>
    /// The Nullable overloads let callers pass a missing value without choosing a placeholder. The
    /// contract does not fix the text produced for null.
    /// </summary>
    string Format(System.Nullable<char> value);
    string Format(int value);
    string Format(System.Nullable<int> value);
    int Parse(string text);
    int Parse(char value);
    char ParseChar(string text);
    string GetPrefix();
    string GetSuffix();
}
internal interface IStringProvider
{
    string GetText();
}
internal interface IResourceCatalog
{
    System.Collections.Generic.SortedDictionary<string, rlu.rly> GetRegistry();
    aoe GetDefaults();
}
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccessAttribute((JsExposureKind)3)]
internal interface IBorderStyles
{
    ygo GetTopBorder();
    void SetTopBorder(ygo border);
    ygo GetRightBorder();
    void SetRightBorder(ygo border);
    rmq GetBottomBorder();
    void SetBottomBorder(rmq border);
    rmq GetLeftBorder();
    void SetLeftBorder(rmq border);
}
internal enum VerticalAlignment3
{
    NormalVertical = 0,
    Top = 1,
    Cap = 2,
    Half = 3,
    Base = 4,
    Bottom = 5,
    ContinuousVertical = 6
}
internal abstract class ResourceEntryBase : IBinaryData
{
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetLength();
    public abstract byte[] GetBytes();
    public abstract string GetNameAt(int index);
    public abstract void Add(string name);
    public abstract void Insert(string name, int index);
    public abstract void RemoveAt(int index);
    /// <summary>
    /// The indexer works alongside GetNameAt, Add, Insert and RemoveAt. Their index ranges and
    /// out-of-range behaviour are left to derived classes.
    /// </summary>
    public abstract string this[int index] { get; set; }
    }
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccessAttribute((JsExposureKind)1)]
internal interface IReaderSource
{
    IMarkupInfo GetRequest();
    IFontDescriptor GetResponse();
    bool IsReady();
}
internal interface IPdfElement : IOperatorInfo, IDocumentContext3, IComparableBase, IElementContainer
{
    ISymbolMap GetSource();
    IContentElement GetContent();
}
internal interface IGenericMarker : aaei, wuk
{
    object GetInstance<T>();
}
internal interface IDocumentContext4
{
    void SetFont(tho font);
    tho GetFont();
    void SetBrush(qm brush);
    qm GetBrush();
    void SetStrokeBrush(qm brush);
    IBindingTarget GetTransform();
    ILocaleResolver GetClip();
    gfe GetGraphics();
    bool IsVisible();
    string GetText();
    void BeginPage();
    void EndPage();
    void SetCulture(System.Globalization.CultureInfo culture);
    /// <summary>
    /// Save and Restore, like BeginPage and EndPage, are declared as pairs, but nothing in this
    /// interface makes the calls balance.
    /// </summary>
    void Save();
    void Restore();
    void Flush();
    void Begin();
    void Draw(string text);
    void Close();
    void DrawString(int index, string text, string fontName, System.Drawing.SizeF size);
    void Reset();
    void Stroke();
    void Fill();
    IGraphicsCanvas3 GetState();
    void Clip();
    void Rotate();
    void Scale();
    void SetTag(object tag);
}
internal interface IExpressionEvaluator4
{
    ynh Compile(osz expression);
}
internal interface ITextWriterProvider
{
    System.IO.TextWriter GetWriter();
}

internal delegate TResult Transform<TArg, TSource, TResult>(TSource source, TArg argument) where TResult : TSource;

internal delegate bed ValidatorHandler(zfd context, object value, string name);

internal delegate bool RangeCheck(long start, long end, string name);
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccessAttribute((JsExposureKind)3)]
internal interface IGraphicsContext6 : System.IDisposable
{
    IColorSource CreateSolidBrush(System.Drawing.Color color);
    IBoundedObject CreateGradientBrush(System.Drawing.RectangleF bounds, IColorStyle[] stops);
    IGraphicsMatrix SetTransform(IGraphicsMatrix matrix);
    /// <summary>
    /// The six floats come in the same order as IMatrixTransform2.SetElements: m11, m12, m21, m22,
    /// dx, dy.
    /// </summary>
    IGraphicsMatrix CreateTransform(float m11, float m12, float m21, float m22, float dx, float dy);
    IGraphicsMatrix GetTransform();
    IColorStyle CreatePen(System.Drawing.Color color, float width);
    }
internal interface IAttributeWriter2
{
    void WriteAttribute(IEventHandler handler, object value, System.Type type);
}
internal enum ParagraphProperty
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
    SpaceBefore = 13
}

internal delegate void ChangeHandler(object sender, gim e);
internal interface IGlyphInfo2
{
    short GetKind();
    int GetStart();
    int GetEnd();
    string GetLabel();
    int GetAscent();
    int GetDescent();
    gtf GetMetrics();
}
/// <summary>
/// The members mirror the HTML tokenizer's token kinds: start tag, end tag, character, comment,
/// DOCTYPE and end of file. Each Description string equals the member name and can be read through
/// reflection.
/// </summary>
[noi]
internal enum HtmlTokenType
{
    [System.ComponentModel.Description("StartTag")]
    StartTag = 0,
    [System.ComponentModel.Description("EndTag")]
    EndTag = 1,
    [System.ComponentModel.Description("Character")]
    Character = 2,
    [System.ComponentModel.Description("Comment")]
    Comment = 3,
    [System.ComponentModel.Description("Doctype")]
    Doctype = 4,
    [System.ComponentModel.Description("Attribute")]
    Attribute = 5,
    [System.ComponentModel.Description("EOF")]
    EOF = 6
}
internal interface ITokenStream
{
    void SetStrict(bool strict);
    int GetCount();
    IIndexedNamedCollection this[int index] { get; }
    IIndexedNamedCollection Find(string name);
}
/// <summary>
/// readonly lets only a static initializer or static constructor assign these references. It does
/// not stop writes into the array elements. ShortGrid is a rectangular two-dimensional array, while
/// ByteTables and SByteTables are jagged arrays of arrays.
/// </summary>
internal static class LookupTables
{
    public static readonly double[] Coefficients;
    public static readonly double[] Weights;
    public static readonly byte[] ByteTable;
    public static readonly byte[][] ByteTables;
    public static readonly byte[] ByteSequence;
    public static readonly sbyte[][] SByteTables;
    public static readonly sbyte[] SByteTable;
    public static readonly byte[] Mask;
    public static readonly byte[] Pattern;
    public static readonly short[] ShortTable;
    public static readonly short[,] ShortGrid;

}
/// <summary>
/// The CSS names match the CSSOM CSSStyleRule interface. Both selectorText and style are read-only
/// here.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[CssNameAttribute("CSSStyleRule")]
[JsAccessAttribute((JsExposureKind)3)]
internal interface ICssStyleRule : ICSSRule
{
    [CssNameAttribute("selectorText")]
    string SelectorText { get; }

    [CssNameAttribute("style")]
    ICssDeclaration Style { get; }

    }

internal abstract class ResourceHandleBase<T> : IValidator<T> where T : class
{
    public abstract T GetValue();
    public abstract bool Validate(T value);
}
internal interface IGradientStop
{
    IByteCursor GetCursor();
    float GetOffset();
    void SetOffset(float offset);
    void AddStop(IGraphicsContext7 context, float offset, float position);
}
/// <summary>
/// Primitive equals 252, which is Boolean 4 + String 8 + Number 16 + Integer 32 + Symbol 64 +
/// BigInt 128. Undefined and Null are therefore outside that mask.
/// </summary>
[System.Flags]
internal enum JsValueFlags
{
    None = 0,
    Undefined = 1,
    Null = 2,
    Boolean = 4,
    String = 8,
    Number = 16,
    Integer = 32,
    Symbol = 64,
    BigInt = 128,
    Object = 256,
    ObjectEnvironmentRecord = 512,
    RequiresCloning = 1024,
    Module = 2048,
    Primitive = 252,
    /// <summary>
    /// InternalFlags equals 1536, which is ObjectEnvironmentRecord 512 + RequiresCloning 1024.
    /// Module (2048) belongs to neither mask.
    /// </summary>
    InternalFlags = 1536
}
internal interface IOperatorHandler
{
    Result Apply(Result left, Result right);
    void Assign(Result target, Result key, Result value);
}
internal interface IReleasable
{
    void ResetState();
    void CommitState();
}
internal interface IExpressionFactory
{
    IGeometryTarget CreateLiteral(eme value);
    IFontNameProvider CreateFontNameProvider(AccessContext context);
    ITextEncodingSource CreateEncodingSource(AccessContext context);
    ICheckpoint CreateFunction(fzs source, Type3Glyph glyph);
}
/// <summary>
/// The members match the JavaScript binary operators, including Exponentiation for ** and
/// NullishCoalescing for ??. Values run from 0 through 24 without gaps.
/// </summary>
internal enum BinaryOperator
{
    Plus = 0,
    Minus = 1,
    Times = 2,
    Divide = 3,
    Modulo = 4,
    Equal = 5,
    NotEqual = 6,
    Greater = 7,
    GreaterOrEqual = 8,
    Less = 9,
    LessOrEqual = 10,
    StrictlyEqual = 11,
    StrictlyNotEqual = 12,
    BitwiseAnd = 13,
    BitwiseOr = 14,
    BitwiseXor = 15,
    LeftShift = 16,
    RightShift = 17,
    UnsignedRightShift = 18,
    InstanceOf = 19,
    In = 20,
    LogicalAnd = 21,
    LogicalOr = 22,
    Exponentiation = 23,
    NullishCoalescing = 24
}
internal interface IEmitter
{
    qck Emit(IPresentationOptions options, System.IO.TextWriter writer);
}
internal interface IReceiver<T>
{
    /// <summary>
    /// When the argument's static type is T, overload resolution binds to this overload. Any other
    /// argument falls through to Receive(object).
    /// </summary>
    void Receive(T item);
    void Receive(object item);
}
internal interface ITypeResolver3
{
    yby ResolveType(string namespaceUri, string name);
    ua Bind(zfd context, yby type);
}
internal interface IPdfDocument2 : System.IDisposable
{
    IPdfDocument GetPages();
    IElementNode GetOutlines();
    IIndexedCollection2 GetNamedDestinations();
    IMetadataRecord GetInfo();
    bool IsLinearized();
    void SetLinearized(bool linearized);
    double GetVersion();
    ArrayOperand GetSecurity();
    cvc GetOptimizer();
    void Open(string path);
    void Open(string path, string password);
    void Save();
    void Save(DraneZo.SaveOptions options);
    void Save(string path);
    void Save(string path, DraneZo.SaveOptions options);
    void Save(System.IO.Stream stream);
    void Save(System.IO.Stream stream, DraneZo.SaveOptions options);
    /// <summary>
    /// Each SaveAsync overload takes a CancellationToken, which lets a caller cancel the save; the
    /// synchronous Save overloads have no such parameter.
    /// </summary>
    System.Threading.Tasks.Task SaveAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(string path, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(string path, DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(System.IO.Stream stream, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(System.IO.Stream stream, DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    /// <summary>
    /// The bool return and the out ValidationResult are separate outputs, so callers should read
    /// result rather than rely on the bool alone.
    /// </summary>
    bool Validate(IDigitalSignature signature, ArrayOperand security, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
    void Encrypt(string name, IDigitalSignature signature, dvo options, System.IO.Stream certificate, string password);
    /// <summary>
    /// This overload takes an X509Certificate2 that is already loaded, while the one above reads
    /// the certificate from a stream using a password.
    /// </summary>
    void Encrypt(string name, IDigitalSignature signature, dvo options, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate);
    void Sign(string reason, string contact, string location);
    void Close();
    void Open(System.IO.Stream stream);
    void Open(System.IO.Stream stream, string password);
    void Optimize();
    System.IO.Stream GetStream();
    ISymbolMap GetBuffer();
}
