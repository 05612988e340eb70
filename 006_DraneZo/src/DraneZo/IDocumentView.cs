/*
 * Declares contracts shared across the DraneZo namespace: interfaces, abstract base classes,
 * enums, delegates and a few field-only classes, none with a method body, so all behavior lives in
 * implementing types. Several types build on one another, such as IGraphNode extending
 * INodeContainer and INode, and IRangeElement extending IVisualElement. IListenerRegistry takes
 * IEventSubscriber listeners and dispatches a ubp source, the same type IEventSubscriber.Subscribe
 * accepts. A group of interfaces carries ComVisible, Exposed and DomName attributes that pair C#
 * members with lower-camel script names. The only state is in the public fields of the sealed
 * record classes, which any holder can read and overwrite.
 */
using System;


namespace DraneZo
{
    /// <summary>
    /// Selection and style come as Set/Get pairs, while ApplyStyle takes the same aft type
    /// separately; how it differs from SetStyle is for each implementation to define. Lock/Unlock
    /// and Undo/Redo are declared as pairs, but nothing in the interface enforces a call order, so
    /// callers must follow whatever order the implementation they hold requires.
    /// </summary>
    internal interface IDocumentView
    {
void SetSelection(gdu selection);
gdu GetSelection();
void SetStyle(aft style);
aft GetStyle();
void ApplyStyle(aft style);
IProxyHandler GetZoom();
IStyleResolver2 GetRuler();
IEventVisitor GetToolbar();
bool IsReady();
string GetTitle();
void Refresh();
void Save();
void SetCulture(System.Globalization.CultureInfo culture);
void Undo();
void Redo();
void Print();
void Close();
void Rename(string name);
void Reset();
/// <summary>
/// The style here is a plain string rather than the aft type used by SetStyle, and size is a SizeF
/// holding a float width and height.
/// </summary>
void DrawItem(int index, string text, string style, System.Drawing.SizeF size);
void Validate();
void Clear();
void Activate();
IGraphicsContext GetCanvas();
void Lock();
void Unlock();
void Commit();
void Bind(object source);
}
/// <summary>
/// The values are explicit and run from 0 to 11 with no gaps, so (ViewLevel)5 is Level5. C# also
/// accepts a cast such as (ViewLevel)12, which yields a value with no name, so a switch over
/// ViewLevel needs a default branch.
/// </summary>
internal enum ViewLevel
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
Level9 = 9,
Level10 = 10,
Level11 = 11
    }
    /// <summary>
    /// Values are addressed by a single int index even though the grid exposes row and column
    /// counts; how that index maps onto rows and columns is left to the implementation.
    /// </summary>
    internal interface IDataGrid
    {
        int RowCount();
int ColumnCount();
double GetValue(int index);
/// <summary>
/// Both writes return a success flag in the usual Try pattern; a caller that ignores it cannot tell
/// whether the value was stored. IsValid lets an index be checked first.
/// </summary>
bool TrySetValue(int index, double value);
bool TryAddValue(int index, double value);
bool IsValid(int index);
PdfObject[] GetObjects();
    }
    internal interface ICellProvider
    {
        IGraphicsContext4 GetCell(int row, int column);
    }
    internal interface IByteEncoder
    {
        eyf Parse(byte[] data);
byte[] Transform(byte[] data);
    }
    internal interface ICreator
    {
        ufk Create(wea source);
    }
    internal interface IFormatter3
    {
string Format(System.Globalization.CultureInfo culture);
bool CanFormat(string format);
    }
    /// <summary>
    /// Invert, Reset, Multiply, Translate and both Set overloads return void, so any result has to
    /// land in the instance they are called on; take a Clone first when the original values are
    /// still needed.
    /// </summary>
    internal interface IMatrix
    {
        float ScaleX();
float ShearY();
float ScaleY();
float ShearX();
float TranslateX();
float TranslateY();
float[] GetElements();
IMatrix Clone();
void Invert();
void Reset();

void Multiply(IMatrix matrix);
/// <summary>
/// MatrixOrder comes from System.Drawing.Drawing2D, where Prepend places the argument matrix before
/// this one in the product and Append places it after, so the two orders generally give different
/// results.
/// </summary>
void Multiply(IMatrix matrix, System.Drawing.Drawing2D.MatrixOrder order);
void Translate(float offsetX, float offsetY);
void Set(IMatrix matrix);
/// <summary>
/// The six floats follow the m11, m12, m21, m22, dx, dy layout of a 2D affine matrix, the same
/// order the System.Drawing.Drawing2D.Matrix constructor takes.
/// </summary>
void Set(float m11, float m12, float m21, float m22, float dx, float dy);

/// <summary>
/// Inputs are passed by value and results come back through out parameters, so the same variables
/// can serve as both, as in TransformPoint(x, y, out x, out y), without allocating a point object.
/// </summary>
void TransformPoint(float x, float y, out float resultX, out float resultY);
void TransformVector(float x, float y, out float resultX, out float resultY);
void TransformNormal(float x, float y, out float resultX, out float resultY);
    }
    /// <summary>
    /// The constraint limits T0 to Locator or a type derived from it, but the parameter is typed as
    /// the base Locator, so a factory for a derived type still receives the base type.
    /// </summary>
    internal delegate qkv<T0> LocatorFactory<T0>(Locator locator) where T0 : Locator;
/// <summary>
/// Data is a public array field, so assigning it stores the reference: the blob and whoever
/// supplied the array share the same bytes, and a change through either is seen by both.
/// </summary>
internal sealed class EncodedBlob
    {
public byte[] Data;
    }
    /// <summary>
    /// The twelve overloads cover four target types (fcd, shr, auu, qgw), each with three forms:
    /// rdo context with a path, vpy context with a path, and vpy context with an IStreamArchive. No
    /// form pairs rdo with an archive. The overload is chosen at compile time from static types, so
    /// passing a bare null as target is ambiguous.
    /// </summary>
    internal interface IResolver4
    {
        jki Resolve(rdo context, fcd target, string path);
jki Resolve(vpy context, fcd target, string path);
jki Resolve(vpy context, fcd target, IStreamArchive archive);
jki Resolve(rdo context, shr target, string path);
jki Resolve(vpy context, shr target, string path);
jki Resolve(vpy context, shr target, IStreamArchive archive);
jki Resolve(rdo context, auu target, string path);
jki Resolve(vpy context, auu target, string path);
jki Resolve(vpy context, auu target, IStreamArchive archive);
jki Resolve(rdo context, qgw target, string path);
jki Resolve(vpy context, qgw target, string path);
jki Resolve(vpy context, qgw target, IStreamArchive archive);
    }
    /// <summary>
    /// MoveNext, Current and Reset mirror IEnumerator, but Current is a method rather than a
    /// property and the interface does not implement IEnumerator, so foreach cannot consume it
    /// directly.
    /// </summary>
    internal interface IStepper<T0>
    {
bool MoveNext();
T0 Current();
void Reset();
    }
    /// <summary>
    /// The scalar overload takes two four-component inputs whose parameter names line up with the
    /// X, Y, Z and W fields of the Vector4 overload, and returns its four results through out
    /// parameters instead of a struct.
    /// </summary>
    internal abstract class TransformBase
    {
public abstract void Transform(float x1, float y1, float z1, float w1, float x2, float y2, float z2, float w2, out float resultX, out float resultY, out float resultZ, out float resultW);
public abstract System.Numerics.Vector4 Transform(System.Numerics.Vector4 first, System.Numerics.Vector4 second);
    }
    /// <summary>
    /// Pad has the value 0, so it is what an uninitialized SpreadMethod field holds.
    /// </summary>
    internal enum SpreadMethod
    {
Pad = 0,
Reflect = 1,
Repeat = 2
    }
    internal abstract class ElementExporter
    {
public abstract void Serialize(rtc element, System.Xml.XmlDocument document, string name);
public abstract bool Accepts(IBinding binding);
public abstract string Describe();
    }
    /// <summary>
    /// Extending IDisposable lets a track be used in a using statement, which disposes it when the
    /// block ends, even when an exception leaves the block.
    /// </summary>
    internal interface IPlaybackTrack : System.IDisposable
    {
        double GetRatio();
void SetRatio(double ratio);
int GetCount();
int GetIndex();
bool IsActive();
IMathOps GetOwner();
    }
    /// <summary>
    /// The enum is not marked Flags, so the four values are exclusive choices; AnyOn, being 0, is
    /// the default.
    /// </summary>
    internal enum VisibilityPolicy
    {
AnyOn = 0,
AllOn = 1,
AnyOff = 2,
AllOff = 3
    }
    internal interface IBitReader
    {
        ushort ReadShort(IElementNode node);
ushort ReadShort(ChildNode node);
ulong ReadLong();
    }
    internal interface IParser2
    {
/// <summary>
/// Like every out parameter, metrics must be assigned before each normal return, so it holds some
/// value even when the method returns false; check the bool before using it.
/// </summary>
bool TryParse(byte[] data, out IFontMetrics metrics);
bool TryParse(byte[] data, string name, out IFontMetrics metrics);
bool TryDecode(byte[] data, out IFontMetrics metrics);
    }
    /// <summary>
    /// ComVisible(true) is the standard interop attribute for COM exposure; DomName pairs the C#
    /// method GetOverrideStyle with the script name getOverrideStyle.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[Scriptable]
[ComType(ExposureLevel.Full)]
    internal interface IStyleSource : irk
{
[DomName("getOverrideStyle")]
ICssStyleDeclaration GetOverrideStyle(IElementNode element, string pseudoElement);
    }
    internal interface IEventSubscriber
    {
        void Subscribe(ubp source);
    }
    internal interface INode
    {
        PdfObject GetKey();
INode Clone();
IVisualElement GetState();
IGraphNode GetMeta();
System.Collections.Generic.List<INode> GetChildren();
IVisualElement GetRoot();
    }
    internal interface IWeightBlender
    {
void Blend(float[] source, float[] destination);
float[] GetWeights();
    }
/// <summary>
/// Key and Payload are object fields, so storing an int or other value type boxes it. Two boxed
/// keys compared with == compare references and are unequal even for equal numbers; use Equals
/// instead.
/// </summary>
internal sealed class EntryBox
    {
public object Key;
public object Payload;
public int Index;
    }
    internal interface IPathGeometry
    {
        System.Drawing.PointF GetOrigin();
float[] GetOffsets();
czz GetSegment(int index);
System.Drawing.Drawing2D.GraphicsPath GetPath(int index);
System.Drawing.RectangleF GetBounds();
System.Drawing.RectangleF GetInnerBounds();
System.Drawing.Drawing2D.GraphicsPath GetOutline();
System.Drawing.PointF GetCenter();
System.Drawing.PointF GetAnchor();
void SetCenter(System.Drawing.PointF center);
void SetOffset(float offsetX, float offsetY, bool relative);
bool HasSegment(int index);
pkx GetDescriptor();
float GetLength(int index);
System.Drawing.Drawing2D.GraphicsPath GetSubPath(int start, int end);
int GetIndexOf(int index);
int GetCount();
int Compare(int first, int second);
    }
    internal interface IAttributeStore2
    {
        void SetHandler(IConversionHandler handler);
oha LookupAttr(IElementNode node);
oha FindAttr(IElementNode node);
ChildNode.uha GetCapabilities();
IItemAccessor GetResult();
IItemAccessor FindResult(IElementNode node);
    }
    /// <summary>
    /// Since it extends IDisposable, code holding an IToggleable should dispose it when done, for
    /// example with a using statement.
    /// </summary>
    internal interface IToggleable : IStrokeSettings, IShapeNode, System.IDisposable
    {
        bool IsActive();
void SetActive(bool active);
    }
    [System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("EventListener")]
[ComType(ExposureLevel.Full)]
    internal interface EventListener
{
[DomName("handleEvent")]
void HandleEvent(wmb domEvent);
    }
    internal interface ILabeled : IStreamSource4
    {
        string GetLabel();
    }
    /// <summary>
    /// As a Flags enum the values combine bitwise: Opener | Closer is 6. Test a role with (role
    /// &amp; TagRole.Opener) != 0; Undefined is 0, so HasFlag(TagRole.Undefined) returns true for
    /// every value and cannot detect it.
    /// </summary>
    [System.Flags]
    [System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.Type)]
    internal enum TagRole
{
Undefined = 0,
Active = 1,
Closer = 2,
Opener = 4
    }
    internal interface IDocumentSettings
    {
        aww GetLayout();
scc GetPalette();
beh GetOptions();
vhc GetMetadata();
qbb GetSettings();
ILogger2 GetTheme();
void Apply(her settings);
    }
    internal interface IResolveHandler
    {
        bool TryResolve(IColorSpace colorSpace, object value, out IColor color);
    }
    internal interface IVisitor6
    {
        void Visit<TContext>(IValueConverter2 converter, IReferenceVisitor<TContext> visitor, TContext context);
    }
    internal interface IMessageHandler
    {
void Handle(pwg message, RequestInfo request, iyy response);
IMessageHandler Clone();
    }
    internal interface IWritable
    {
void SetIndex(int index);
void SetValue(int index, double value);
void SetName(string name);
kth GetBuffer();
    }
    internal interface IPatternMatcher2
    {
void Reset();
bool Match(string text);
bool Match(float x, float y);
void Finish();
void Merge(IPatternMatcher2 other);
int GetCount();
    }
    internal interface ITimer
    {
void Start();
void Stop();
void Pause();
void Resume();
    }
    internal interface IRegistrar
    {
void Register2(string name, string value, IRenderSurface surface);
void Register(string name, string value, IRenderSurface surface);
    }
    internal interface IListenerRegistry
    {
void AddListener(IEventSubscriber listener);
void RemoveListener(IEventSubscriber listener);
bool IsRegistered();
void Dispatch(ubp source);
IWriterBase GetWriter(System.Type type);
    }
    /// <summary>
    /// Every method returns IContentStream, so calls chain, as in stream.Save().Move(0,
    /// 0).LineTo(10, 10).Restore(). Save and Restore are declared as a pair; keeping them balanced
    /// is up to the caller.
    /// </summary>
    internal interface IContentStream : IDocumentBuilder
    {
        IContentStream Save();
IContentStream Restore();

IContentStream Move(double x, double y);
IContentStream LineTo(double x, double y);
IContentStream Move();

/// <summary>
/// Takes six double coefficients a to f, the same count as IMatrix.Set but in double precision.
/// </summary>
IContentStream Transform(double a, double b, double c, double d, double e, double f);
IContentStream DrawText(string text, double x, double y, kyb font);
IContentStream DrawText(string text, double x, double y);
IContentStream DrawText(string text, double x, double y, kyb font, double size);
IContentStream DrawImage(string name, double x, double y, string format, double scale);
IContentStream DrawText(string text, double x, double y, string fontName, double size);
IContentStream DrawText(string text, double x, double y, IRenderContext2 context, double size);
IContentStream Rotate(double angle);
IContentStream Scale(double factor);
IContentStream SetSpacing(double spacing);
IContentStream SetLineWidth(double width);
IContentStream SetFont(string fontName, double size);
/// <summary>
/// global:: starts name lookup at the root namespace, so a nested Aspose namespace or type under
/// DraneZo cannot shadow DraneZo.Text.
/// </summary>
IContentStream SetRenderingMode(global::DraneZo.Text.TextRenderingMode mode);
IContentStream SetOpacity(double opacity);
    }
    internal interface IGraphNode : INodeContainer, INode
    {
ljm<string, string> GetProperties();
ljm<int, IChildNodeProvider> GetChildMap();
ljm<string, IAttributeMap2> GetAttributeMaps();
System.Collections.Generic.List<IAttributeMap2> GetNodes();
System.Collections.Generic.List<IGraphicsProvider> GetEdges();
IAttributeMap2 FindNode(IVisualElement element);
    }
    /// <summary>
    /// OpenStream hands back a System.IO.Stream, which is IDisposable; GetLength returns an int,
    /// unlike the long lengths elsewhere in this file.
    /// </summary>
    internal abstract class StreamSource
    {
        [ohi(true)]
public abstract System.IO.Stream OpenStream();
public abstract int GetLength();
public abstract bool IsAvailable();
    }
    internal enum RenderStage
    {
Pass0 = 0,
Pass1 = 1,
Pass2 = 2
    }
    internal interface IAttachable
    {
        void Attach(dyz target);
void Detach(dyz target);
    }
    internal interface IComposer
    {
        ifz Compose(byte kind, string name, string value, object first, object second, mvq options);
    }
    internal interface IGraphicsContext5
    {
        void MoveTo(float x, float y);
void ClosePath();
void CurveTo(float x, float y, float tension);
void BeginPath();
void EndPath();
void SetWidth(float width);
void DrawString(aaob brush, string fontName, float fontSize, System.Drawing.FontStyle fontStyle, qho format, float spacing, string text);
void DrawStyledString(aaob brush, string fontName, float fontSize, System.Drawing.FontStyle fontStyle, qho format, string spacing, string text);
void DrawText(float x, float y, twk font, string text);
    }
    /// <summary>
    /// Size, Offset, Position and Limit are long, but Slice takes int start and length, so a slice
    /// cannot start beyond int.MaxValue.
    /// </summary>
    internal interface IBlobStream : PdfObject, PdfContext
    {
        long GetSize();
void SetSize(long size);
long GetOffset();
void SetOffset(long offset);
long GetPosition();
IStreamReader GetHandle();
bool IsLoaded();
IPropertyMap GetPayload2();
long GetLimit();
IVisualElement Slice(int start, int length);
IPropertyMap GetPayload();
void SetPayload(IPropertyMap payload);
void Release();
    }
    /// <summary>
    /// The type is both the page sequence and its cursor. Whether GetEnumerator returns a fresh
    /// cursor or the instance itself is up to the implementation; if it returns itself, two nested
    /// foreach loops over one instance share a single position. The global:: prefix makes
    /// DraneZo.Page resolve from the root namespace.
    /// </summary>
    internal interface IPageEnumerator : System.Collections.Generic.IEnumerable<global::DraneZo.Page>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<global::DraneZo.Page>, System.Collections.IEnumerator, System.IDisposable
    {
        int GetCount();
int GetIndex();
/// <summary>
/// fromPage and toPage are passed alongside a PrintRange; how they interact with the range value is
/// defined by the implementation.
/// </summary>
void SetRange(global::DraneZo.Printing.PrintRange range, int fromPage, int toPage);
    }
    internal interface IRunnable
    {
        void Execute();
    }
    internal interface IColumnSource
    {
        ydv GetSchema();
SequenceItem[] GetAll();
SequenceItem[] GetByName(string name);
Drawing2 Resolve(SequenceItem item);
    }
    internal interface IDefaultsProvider
    {
        FontTextInfo GetDefaults();
    }
    internal interface ILifecycle
    {
        void Initialize();
void Shutdown();
    }
    internal interface IConfigurable2
    {
        void Configure(avz settings);
string GetName();
    }
    internal interface ITimestamped : System.IDisposable
    {
        System.DateTime GetTimestamp();
void SetTimestamp(System.DateTime timestamp);
System.TimeSpan GetDuration();
void SetDuration(System.TimeSpan duration);
ITextBuffer GetSchedule();
void SetSchedule(ITextBuffer schedule);
    }
    internal interface IConverter4
    {
        bmx Convert(bmx value);
    }
    internal interface IMessageView
    {
/// <summary>
/// The indexer stores and returns object, so value types are boxed on set and must be cast back on
/// get; a wrong cast throws InvalidCastException.
/// </summary>
object this[string name] { get; set; }
blh GetHeader();
void SetHeader(blh header);
idn GetFooter();
ois GetBody();
qze GetStatus();
void SetStatus(qze status);
nnx GetCookies();
    }
    /// <summary>
    /// Flags stored in a byte. Composite members are sums of single bits: Location = X | Y = 1 + 2
    /// = 3, Size = Width | Height = 4 + 8 = 12, All = 15. (parts &amp; BoundsParts.Size) ==
    /// BoundsParts.Size is true only when both Width and Height are set.
    /// </summary>
    [System.Flags]
    internal enum BoundsParts : byte
    {
None = 0,
X = 1,
Y = 2,
Location = 3,
Width = 4,
Height = 8,
Size = 12,
All = 15
    }
    internal interface IMapper : lfh
    {
        IWindowHost Map(IReadContext context);
    }
    internal interface IExpressionEvaluator
    {
        IResourceContainer Simplify(IResourceContainer resources, IMathOps math);
ajl Evaluate(IResourceContainer resources, IMathOps math, RenderMetrics metrics);
ajl Evaluate(tch expression, IResourceContainer resources, IMathOps math, RenderMetrics metrics);
ajl EvaluateConstant(IResourceContainer resources, IMathOps math, RenderMetrics metrics);
void Reset();
    }
    internal delegate void Callback<T0>(T0 value);
internal interface IStreamAccess
{
ILayerState GetStream();
IBinaryContent GetInfo();
bool CanSeek();
long GetLength();
long GetPosition();
double GetRatio();
bool IsFinished();
void Seek(long offset, System.IO.SeekOrigin origin);
void Flush();
}
/// <summary>
/// Takes a System.Net.WebRequest and a header collection from another namespace, reached through
/// global:: so that no nested namespace under DraneZo can shadow it.
/// </summary>
internal abstract class RequestHeaderWriter {
public abstract void ApplyHeaders(System.Net.WebRequest request, global::Aspose.Foundation.UriResolver.RequestHeaderCollection headers);
}
    internal interface IReportWriter
    {
        aain Write(IFormSettings settings, System.IO.TextWriter writer);
    }
    /// <summary>
    /// Plain mutable fields with no checks: a new record starts with every field at 0, and nothing
    /// ties Offset, Size, Limit, Mark or Cursor to one another.
    /// </summary>
    internal sealed class TableRecord
    {
public int Kind;
public long Offset;
public int Size;
public long Address;
public long Capacity;
public long Limit;
public long Mark;
public long Cursor;
public long Version;
public int Rank;
public int Depth;
public int Level;
public int Order;
    }
    internal interface IDocumentBuilder2
    {
        IStyleResolver3 Build(IXmlDocumentNode document, qhe options);
IStyleScope Find(IElementNode element);
IStyleScope Find(IXmlDocumentNode document);
IStyleSheetList Locate(IXmlDocumentNode document);
IFormSettings GetWriter();
IFormatWriter GetConfig();
IReportWriter GetReportWriter();
    }
    internal interface IChartRenderer
    {
        IGradient Render(double x1, double y1, double x2, double y2, global::System.Func<string, global::System.Drawing.Color> colorResolver);
    }
    internal interface IRasterizer
    {
        int GetSampleCount();
/// <summary>
/// The two Measure overloads differ only in whether their out bounds are float or int; the compiler
/// picks one from the declared types of the variables the caller passes.
/// </summary>
void Measure(int x, int y, int width, int height, int stride, int offset, int count, int[] samples, out float left, out float top, out float right, out float bottom);
void Measure(int x, int y, int width, int height, int stride, int offset, int count, int[] samples, out int left, out int top, out int right, out int bottom);
    }
    internal interface IPixelInfo
    {
        short GetKind();
int GetWidth();
int GetHeight();
string GetName();
int GetStride();
int GetDepth();
ITitled GetFormat();
    }
    /// <summary>
    /// The collection is itself an IXmpMetadata and also enumerates IXmpMetadata items, and the
    /// string indexer gives named access alongside enumeration.
    /// </summary>
    internal interface IXmpNodeCollection : IXmpMetadata, IXmlAdapter, INodeList4, System.Collections.Generic.IEnumerable<IXmpMetadata>, System.Collections.IEnumerable
{
IXmpMetadata this[string name] { get; }
DraneZo.XmpField[] GetFields2();
void RemoveField2(string name);
}
    internal interface ITreeNode2
    {
        ITreeNode2 Clone();
void Add(ITreeNode2 child);
ITreeNode2 GetParent();
void Remove(ITreeNode2 child);
void Accept(IVisitor3 visitor);
    }
    [System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.Type)]
    internal interface IElementInfo
{
string GetTagName();
qqo GetNodeType();
string GetNamespace();
ushort GetOrdinal();
bool IsEmpty();
    }
    internal interface IItemSet
    {
        bool Contains(ICryptoKey key);
ICryptoKey GetItems();
    }
    internal enum DeclarationKind
    {
Var = 0,
Let = 1,
Const = 2
    }
    internal interface ISubscribable
    {
        void Subscribe(MessageCallback callback);
void Unsubscribe(MessageCallback callback);
    }
    internal interface IPropertyBag4
    {
        bool IsEnabled();
string[] GetKeys();
void Populate(string key, System.Collections.Generic.List<nmv> values);
    }
    internal interface INodeContainer : INode
    {
        IPropertyMap GetContent();
System.Collections.Generic.List<INode> GetSiblings();
    }
    internal interface INotifiable2
    {
        void Notify(object value);
    }
    internal sealed class BufferSegment : ve
    {
internal tyu Owner;
internal uint Offset;
internal uint Length;
    }
    [System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.Full)]
    internal interface IStringList : System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable
{
string GetName();
long GetSize();
string this[int index] { get; }
void AddItem(string item);
void RemoveItem(string item);
    }
    internal interface IVisualElement : PdfObject, PdfContext
    {
        PdfObject GetTarget();
bool IsVisible();
void SetVisible(bool visible);
yti GetLayout();
int GetWidth();
int GetHeight();
PdfObject GetParent();
void SetOwner(PdfObject owner);
bool IsEnabled();
void SetEnabled(bool enabled);
bool IsDirty();
long GetStamp();
    }
    /// <summary>
    /// Each generic method is constrained to T0, so order.Before&lt;SomeType&gt;() compiles only
    /// when SomeType is T0 or derives from it. InsteadOf, Before and After take a type relative to
    /// which to place the entry, while OnTop and OnBottom take none.
    /// </summary>
    internal interface IOrderable<T0>
    {
        void InsteadOf<TRegistrationType>() where TRegistrationType : T0;
void Before<TRegistrationType>() where TRegistrationType : T0;
void After<TRegistrationType>() where TRegistrationType : T0;
void OnTop();
void OnBottom();
    }
    internal interface IGroupNode : vkv
    {
        System.Collections.Generic.List<DraneZo.vkv> GetMembers();
System.Collections.Generic.List<IDomElement> GetItems();
System.Collections.Generic.List<IDomElement> GetItems(INodeList nodes);
System.Collections.Generic.List<DraneZo.ala> GetLinks();
    }
    /// <summary>
    /// Extends a read-only rect interface and adds setters for X, Y, Width and Height, each paired
    /// by DomName with its lower-case script name.
    /// </summary>
    [Exposed]
[DomName("DOMRect")]
    internal interface DOMRect : IDomRectReadOnly
{
[DomName("x")]
double X { get; set; }
[DomName("y")]
double Y { get; set; }
[DomName("width")]
double Width { get; set; }
[DomName("height")]
double Height { get; set; }
    }
    /// <summary>
    /// Center has the value 0, so it is the default of an uninitialized field, not LeftJustified.
    /// </summary>
    internal enum TextJustification
    {
Center = 0,
LeftJustified = 1,
RightJustified = 2,
FullyJustified = 3
    }
    internal interface IRangeElement : IVisualElement, PdfObject, PdfContext
    {
        ITextBuffer GetStart();
ITextBuffer GetEnd();
INumericValue GetValue();
    }
    internal interface ITextValue : PdfObject
    {
        string GetDisplayText();
string GetName();
void SetName(string name);
string ToString();
    }
    internal delegate bool RangeMatcher(long start, long end, string text);
internal interface IProgressObserver : IWriterBase
{
void OnError(object sender, System.IO.IOException error);
void OnProgress(object sender, int progress);
}
internal interface ITable : INodeTree2, IShapeNode, System.IDisposable
{
int GetRowCount();
int GetColumnCount();
DraneZo.vbi[] GetRows();
DraneZo.vbi[] GetColumns();
}
    internal interface ISplitter
    {
        string[] Split(string text, string separator);
    }
    /// <summary>
    /// Deriving from SystemException, an OperationException can be caught by catch
    /// (SystemException); GetValue returns object, so callers cast the result.
    /// </summary>
    internal abstract class OperationException : System.SystemException
    {
        public abstract object GetValue();
    }
    internal interface IBounds
    {
        IRenderContext2 GetStart();
IRenderContext2 GetEnd();
    }
    /// <summary>
    /// Two indexers sit side by side: the int one carries DomName item, and the string one has no
    /// DomName; NamedItem also looks up by name.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("HTMLOptionsCollection")]
[ComType(ExposureLevel.Type)]
    internal interface HTMLOptionsCollection : System.Collections.Generic.IEnumerable<IElementNode>, System.Collections.IEnumerable
    {
IElementNode this[string name] { get; }
[DomName("item")]
IElementNode this[int index] { get; }
[DomName("length")]
int Length { get; }
[DomName("namedItem")]
IElementNode NamedItem(string name);
    }
    internal interface IOptionRegistry
    {
        void AddOption(string name, IPropertyValue value, bool enabled);
void AddOptions(string name, System.Collections.Generic.List<IPropertyValue> values, bool enabled, CssValue defaultValue);
void SetOptionEnabled(string name, bool enabled);
    }
    /// <summary>
    /// Inputs exposes the List itself as a getter-only property, so callers can still add or remove
    /// items on it directly as well as through AddInput.
    /// </summary>
    internal interface IDataSourceHost
    {
System.Collections.Generic.List<DraneZo.LowCode.IDataSource> Inputs { get; }
void AddInput(DraneZo.LowCode.IDataSource input);
    }
}
