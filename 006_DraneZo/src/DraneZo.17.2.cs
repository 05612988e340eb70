/*
 * Declares contracts only: interfaces, abstract classes, enums, delegates, one explicit-layout
 * struct and two small sealed data classes, with no method bodies or shared state. Several
 * interfaces carry DomName attributes that bind each C# member to a script-facing DOM name, and a
 * ComVisible, Scriptable and Priority set on the type itself. Since nothing here runs, behavior,
 * call order and null handling all come from the implementing classes. Changing a member
 * signature, an enum value or a DomName string changes what every implementer and every script
 * caller must match.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
/// <summary>
/// Both read-only properties return StateValue and map to the DOM names pathSegList and
/// animatedPathSegList, so script sees two separate lists, each with a getter only.
/// </summary>
[ComVisible(true), Scriptable, DomName(@"SVGAnimatedPathData"), Priority(PriorityLevel.High)]
interface ISVGAnimatedPathData
{
[DomName(@"pathSegList")]
StateValue PathSegList
{
get;
}
[DomName(@"animatedPathSegList")]
StateValue AnimatedPathSegList
{
get;
}
}
/// <summary>
/// Save, Restore, Reset and ApplyMatrix take no target argument, so they can only act on state kept
/// by the implementing object. The order in which they are called against CreateMatrix is left to
/// that object.
/// </summary>
interface IMatrixFactory
{
IMatrix CreateMatrix(IRenderContext3 context, IRenderingSession session, GlyphInfo4 glyph, bool flag);
void Save();
void Restore();
void Reset();
void ApplyMatrix(IMatrix matrix);
}
/// <summary>
/// No member sets a value, so they take 0 to 4 in declaration order: Default is 0 and is also what
/// a fresh field of this type holds, and Last is 4.
/// </summary>
enum ImageKind3
{
Default, 
Picture, 
Photo, 
Graph, 
Last, 
}
interface IValueConverter3
{
ConversionResult Convert(object value, ConversionContext context);
}
interface ISizedText
{
int GetLength();
string ToText();
}
/// <summary>
/// It extends IDisposable, so a caller that opens streams or writes entries through it should
/// dispose the writer, for example in a using block, when done.
/// </summary>
interface IPackageWriter : IDisposable
{
void WriteHeader(Callback callback);
void WriteEntry(Callback callback);
System.IO.Stream OpenEntryStream();
System.IO.Stream OpenHeaderStream();
INamedNodeCollection GetEntryInfo();
long GetPosition();
System.IO.Stream OpenDataStream();
void WriteEncoded(ICodec2 codec, INamedNodeCollection info, System.IO.Stream stream);
}
[InteropMarker]
interface IDocumentLanguage
{
[DomName(@"language")]
string Language
{
get;
}
}
/// <summary>
/// Mutable holder with public fields and no constructor logic, so Width and Height stay 0 and
/// Filters keeps its default until a caller assigns them.
/// </summary>
sealed class ImageSettings2
{
public ProgressKind Filters;
public int Width;
public int Height;
}
interface IFormatState : IIndexCursor
{
object GetItem(int index);
object GetValue();
FormatStyle GetStyle();
IObjectAccessor GetRange();
void SetEnabled(bool enabled);
object GetEntry(int index);
string Format(object value, object format);
void SetRange(object source, int start, int length, object value);
}
interface IIndexedCollection3 : IBufferCursor
{
int GetLength();
void SetLength(int length);
int GetIndex();
void SetIndex(int index);
int GetItemAt(int index);
string GetSlice(int start, int length);
}
/// <summary>
/// Each method is bound to its DOM name through DomName, so renaming the C# method does not change
/// what script calls.
/// </summary>
[ComVisible(true), Scriptable, DomName(@"DOMImplementation"), Priority(PriorityLevel.High)]
interface IDOMImplementation
{
[DomName(@"hasFeature")]
bool HasFeature();
[DomName(@"createDocumentType")]
ResolveOptions CreateDocumentType(string qualifiedName, string publicId, string systemId);
/// <summary>
/// namespaceUri and doctype are marked NullableParameter while qualifiedName is not, so only those
/// two are declared as accepting null from the script side.
/// </summary>
[DomName(@"createDocument")]
DocumentContext CreateDocument([NullableParameter] string namespaceUri, string qualifiedName, [NullableParameter] ResolveOptions doctype);
[DomName(@"createHTMLDocument")]
DocumentContext CreateHTMLDocument([NullableParameter] string title);
}
interface IIntegerProperty : ITimeSpanHolder
{
int GetValue();
void SetValue(int value);
bool GetFlag();
void SetFlag(bool flag);
}
interface ILogWriter
{
void LogPair(object sender, CacheKey3 first, CacheKey3 second);
void LogException(object sender, string message, System.Exception exception);
void LogCharacter(object sender, char character, string message);
void LogMessage(object sender, string message);
void LogWarning(object sender, string message);
}
interface ITextRange : PdfObject
{
bool IsEmpty();
void SetEmpty(bool empty);
string GetText();
string GetFont();
string GetColor();
char GetCharAt(int index);
bool IsSet(int flag);
IStringTransform2 GetBorder();
void SetBorder(IStringTransform2 border);
int GetSize();
IBinaryPayload GetBounds();
void Clear();
string GetTag();
void SetTag(string tag);
string GetName();
string ToString();
}
/// <summary>
/// The class constraint limits T to reference types, so null is a value of T that GetValue can
/// return and SetValue can receive.
/// </summary>
abstract class ValueProvider<T> where T : class
{
public abstract T GetValue();
public abstract void SetValue(T value);
}
interface IAttributeCollection : INamedNodeCollection, PdfObject, INodeContainer, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
ShadingKind GetNamedItems();
IBufferOperations GetAttributeList();
IAnnotationCollection2 GetNodeMap();
IRectangleNode GetChildren();
IToggleable2 GetEnumerator();
}
interface IDocumentVisitor
{
void Visit(IEventSubscriber subscriber);
}
interface IObjectSink2
{
void Receive(object value);
}
interface IRangeProvider
{
void SetRange(IPermissionChecker checker);
BoundaryPoint GetStartPoint(Element6 element);
BoundaryPoint GetEndPoint(Element6 element);
Node3.LoadState GetRange();
IDrawingHolder GetBoundary();
IDrawingHolder GetBoundaryAt(Element6 element);
}
interface IPageSource2
{
PageInfo GetPageInfo();
}
[ComVisible(true), Scriptable, InteropMarker, Priority(PriorityLevel.High)]
interface IComputedStyleProvider : IDocumentView2
{
/// <summary>
/// Both overloads carry the same DomName, so the one name getComputedStyle covers a call with just
/// an element and a call that also passes a pseudo-element string.
/// </summary>
[DomName(@"getComputedStyle")]
ICssStyleDeclaration GetComputedStyle(Element6 element);
[DomName(@"getComputedStyle")]
ICssStyleDeclaration GetComputedStyle(Element6 element, string pseudoElement);
}
/// <summary>
/// Members take 0 to 4 in order, so Automatic is the value any unassigned field of this type holds.
/// </summary>
enum VerticalAlignment2
{
Automatic, 
Top, 
Center, 
Baseline, 
Bottom, 
}
/// <summary>
/// Output goes either to a TextWriter, to an IElementAcceptor, or back as a string. The overloads
/// with a System.Type let the caller name the type to serialize as, in place of the runtime type of
/// value.
/// </summary>
interface ITextSerializer
{
void Serialize(System.IO.TextWriter writer, object value);
string Serialize(object value);
void Serialize(System.IO.TextWriter writer, object value, System.Type type);
void Serialize(IElementAcceptor acceptor, object value);
void Serialize(IElementAcceptor acceptor, object value, System.Type type);
}
interface IIntegerMapper
{
int Map(int value, DocumentHandle handle);
}
interface ICancellableRunner : IDisposable
{
void RunCancellable(System.Threading.CancellationToken token, System.Action action);
}
interface IXmpValueCollection : IXmpField, IXmlNodeHolder, IItemList2, System.Collections.Generic.IEnumerable<IXmpField>, System.Collections.IEnumerable
{
XmpValueList GetItems();
void AddItem(XmpValueList items);
DraneZo.XmpValue[] ToArray2();
void RemoveItem(string name);
}
interface IAnimationTimer
{
Timeline GetTimeline();
int GetElapsed();
void SetElapsed(int elapsed);
}
/// <summary>
/// Unlike most script interfaces here it is marked PriorityLevel.Low. LineCap, LineJoin, Font,
/// TextAlign and TextBaseline are plain strings, so the type system does not limit their values and
/// any checking falls to the implementer.
/// </summary>
[ComVisible(true), Scriptable, InteropMarker, Priority(PriorityLevel.Low)]
interface ICanvasContext
{
[DomName(@"lineWidth")]
double LineWidth
{
get;
set;
}
[DomName(@"lineCap")]
string LineCap
{
get;
set;
}
[DomName(@"lineJoin")]
string LineJoin
{
get;
set;
}
[DomName(@"miterLimit")]
double MiterLimit
{
get;
set;
}
/// <summary>
/// The dash pattern passes as a double array in both directions, so an implementer decides whether
/// it keeps the caller's array or a copy.
/// </summary>
[DomName(@"setLineDash")]
void SetLineDash(double[] segments);
[DomName(@"getLineDash")]
double[] GetLineDash();
[DomName(@"lineDashOffset")]
double LineDashOffset
{
get;
set;
}
[DomName(@"font")]
string Font
{
get;
set;
}
[DomName(@"textAlign")]
string TextAlign
{
get;
set;
}
[DomName(@"textBaseline")]
string TextBaseline
{
get;
set;
}
}
interface IImageData
{
IGraphicsState2 GetFormat();
int GetWidth();
void SetWidth(int width);
int GetHeight();
void SetHeight(int height);
int get_BytesPerRow();
int get_Height();
void set_Height(int height);
float get_ScaleX();
void set_ScaleX(float scale);
float get_ScaleY();
void set_ScaleY(float scale);
int get_Mode();
void set_Mode(int mode);
int get_Encoding();
void set_Encoding(int encoding);
int get_BytesWritten();
int GetRowIndex();
void SetRowIndex(int index);
int GetRowPadding();
byte[] GetPixels();
void SetPixels(byte[] pixels);
System.Drawing.PointF GetOrigin();
void SetOrigin(System.Drawing.PointF origin);
BmpDecoder GetResolution();
float GetScale();
void SetScale(float scale);
void SetPalette(SpanTag palette);
ColorMap2 GetMetadata();
int WriteBlankRowsAndCount(int count);
void Encode(byte[] data, int offset, bool last);
int EncodeRows(byte[] data, int offset, int count, RasterEncoding encoding, bool last);
int WriteEndOfLine();
int WriteDuplicateRow();
int GetLineCount();
void SeekToRow(int row);
void SkipRows(int count);
byte[] GetData();
byte[] GetBytes(bool compressed);
byte[] GetBytes(bool compressed, bool flush);
int GetBytesPerRow();
void Attach(object owner);
int WriteBlankRows(int count);
}
/// <summary>
/// Explicit layout makes Value share its two bytes with LowByte at offset 0 and HighByte at offset
/// 1, so writing one view changes the others. On a little-endian machine, setting Value to 'A'
/// (0x0041) gives LowByte 0x41 and HighByte 0x00. On a big-endian machine the two bytes swap roles.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
struct ByteCharUnion
{
/// <summary>
/// HighByte overlaps the second byte of Value, and LowByte overlaps the first, so their meaning
/// follows the platform's byte order.
/// </summary>
[System.Runtime.InteropServices.FieldOffset(1)]
public byte HighByte;
[System.Runtime.InteropServices.FieldOffset(0)]
public byte LowByte;
[System.Runtime.InteropServices.FieldOffset(0)]
public char Value;
}
delegate bool RangeComparer(long start, long end, string name);
/// <summary>
/// AcceptNode returns a short, so the filter's decision for each node reaches the caller as a small
/// integer code and not as an enum.
/// </summary>
[ComVisible(true), Scriptable, DomName(@"NodeFilter"), Priority(PriorityLevel.High)]
interface INodeFilter
{
[DomName(@"acceptNode")]
short AcceptNode(Node3 node);
}
interface IWritableStream : IRingBase, IBindable, IDocumentObject, IDisposable
{
string GetName();
bool IsClosed();
void SetClosed(bool closed);
}
interface IPathContext
{
void SetLineWidth(int width);
void BezierCurveTo(float cp1x, float cp1y, float cp2x, float cp2y, float x, float y);
void QuadraticCurveTo(float cpx, float cpy, float x, float y);
void Rect(float x, float y, float width, float height);
void Arc(float x, float y, float radius, float angle);
void AddPath(IPathContext path);
void MoveTo(float x, float y);
void LineTo(float x, float y);
void Transform(IMatrixTransform matrix);
void ClosePath();
IPathContext Clone();
float GetX();
float GetY();
FillRuleKind GetTransform();
void SetTransform(FillRuleKind fillRule);
IBoundingBox GetBounds();
bool IsPointInPath(float x, float y);
bool IsEmpty();
bool IsClosed();
}
interface IIndexedCollectionView : IIndexCursor
{
int GetLength();
void SetLength(int length);
int GetIndex();
void SetIndex(int index);
int GetItemAt(int index);
string GetSlice(int start, int length);
}
[ComVisible(true), InteropMarker, Priority(PriorityLevel.High)]
interface IFileInfo : IBlobSlice
{
string Name
{
get;
}
long LastModified
{
get;
}
}
interface IStringEncoder
{
string Encode(byte[] data, ResourceKind kind, string charset);
string EncodeWithCharset(byte[] data, string charset);
string Decode(byte[] data, string charset);
string Decode(string text, string charset);
}
interface IValueHolder4 : PdfObject
{
object GetTag();
void SetTag(object tag);
}
[ComVisible(true), Priority(PriorityLevel.High)]
interface IApplicationHost : System.IServiceProvider, IDisposable
{
SecurityManager Security
{
get;
}
IApplicationHost GetHost();
DocumentContext ActiveDocument
{
get;
}
IWindow Window
{
get;
}
IScopeFactory Network
{
get;
}
IDOMImplementation DOMImplementation
{
get;
}
}
/// <summary>
/// Index and Length are uint, so neither can hold a negative value. Owner is a plain reference that
/// any code in the assembly can reassign.
/// </summary>
sealed class ChildNodeState : ArgumentNode
{
internal BufferBase Owner;
internal uint Index;
internal uint Length;
}
interface IBoundedCounter<T> where T : class
{
int GetCount();
void SetCount(int count);
void Reset();
}
/// <summary>
/// Length and the index passed to Item are both uint, so script can never hand a negative index to
/// the implementer.
/// </summary>
[Scriptable, DomName(@"DOMRectList")]
interface IDOMRectList
{
[DomName(@"length")]
uint Length
{
get;
}
[DomName(@"item")]
IDOMRect Item(uint index);
}
abstract class ItemSerializer
{
public abstract void WriteItem(CallRequest request, System.Xml.XmlDocument document, string name);
public abstract bool CanWrite(IDocumentWriter writer);
public abstract string GetElementName();
}
/// <summary>
/// The struct constraint limits T to value types, so the value passed to WriteValue can never be
/// null. The property pairs still carry object values that can be null.
/// </summary>
abstract class ChunkWriter2<T> : ChunkWriterBase where T : struct
{
public abstract void WriteValue(T value);
public abstract void WriteValue(T value, System.Collections.Generic.KeyValuePair<string, object> property);
public abstract void WriteValues(T value, System.Collections.Generic.KeyValuePair<string, object>[] properties);
}
/// <summary>
/// IsInvertible is declared next to Invert so a caller can test a matrix before inverting it.
/// Translate, Scale, Multiply, Rotate and RotateAt each come with and without a MatrixOrder2
/// argument, and the order used by the shorter form is up to the implementer.
/// </summary>
[ComVisible(true), Priority(PriorityLevel.High)]
interface IMatrix
{
bool IsIdentity();
void Invert();
float GetA();
void SetA(float value);
float GetB();
void SetB(float value);
float GetC();
void SetC(float value);
float GetD();
void SetD(float value);
float GetE();
void SetE(float value);
float GetF();
void SetF(float value);
float[] ToArray();
System.Drawing.PointF TransformPoint(System.Drawing.PointF point);
void TransformPoints(System.Drawing.PointF[] points);
System.Drawing.RectangleF TransformRectangle(System.Drawing.RectangleF rectangle);
void Translate(float offsetX, float offsetY, MatrixOrder2 order);
void Translate(float offsetX, float offsetY);
void Scale(float scaleX, float scaleY, MatrixOrder2 order);
void Scale(float scaleX, float scaleY);
void Multiply(IMatrix matrix, MatrixOrder2 order);
void Multiply(IMatrix matrix);
void Shear(float shearX, float shearY);
void Rotate(float angle, MatrixOrder2 order);
void Rotate(float angle);
void RotateAt(float angle, System.Drawing.PointF point, MatrixOrder2 order);
void RotateAt(float angle, System.Drawing.PointF point);
void Reset();
IMatrix Clone();
bool IsInvertible();
}
interface IElementCollection : IItemList3, PdfObject, System.Collections.Generic.IEnumerable<PdfObject>, System.Collections.IEnumerable, INodeContainer
{
AnnotatedPage GetItems3();
NodeList GetNodes();
}
interface IDualStream
{
ITextRenderingState GetInput();
ITextRenderingState GetOutput();
}
abstract class ContentFilter
{
public abstract string GetName();
public abstract bool Accept(INamedNodeCollection collection, CoreDocument document);
}
[ComVisible(true), Priority(PriorityLevel.High)]
interface IFontSettings
{
string GetFamily();
void SetFamily(string family);
string GetStyle();
void SetStyle(string style);
string GetWeight();
void SetWeight(string weight);
NodeType GetSize();
void SetSize(NodeType size);
FontVariant GetVariant();
bool IsBold();
void SetBold(bool bold);
}
/// <summary>
/// The constraint TResult : TInput means the result is always the input type or a type derived from
/// it, so a converted value can be passed back wherever an input is expected.
/// </summary>
delegate TResult ConverterDelegate<TContext, TInput, TResult>(TInput input, TContext context) where TResult : TInput;
interface IAttributeMap2 : ICollectionLike, IPropertyAccessor
{
object GetValue<T>();
string GetAttribute(string name);
void Clear();
void SetRange(int start, int length);
string GetKey();
string GetValueText();
void RemoveAt(int index);
/// <summary>
/// IndexerName makes the compiled indexer property appear as Item to reflection and to other .NET
/// languages, while C# callers keep using square brackets.
/// </summary>
[IndexerName(@"Item")]object this[int index]
{
get;
set;
}
}
interface IShapeStyle
{
GroupElement2 GetFill();
double GetOpacity();
void SetOpacity(double opacity);
double GetStrokeWidth();
StrokeStyle GetStroke();
IStatistics GetShadow();
double GetMiterLimit();
void SetMiterLimit(double miterLimit);
string ToString();
}
interface IPageRenderer2
{
RenderResult<PageContext3.RenderStatus, ContentContext> Render(ContentContext context, IStreamProvider2 provider);
RenderResult<PageContext3.RenderStatus, ContentContext> Render(ContentContext context, string path);
RenderResult<PageContext3.RenderStatus, ContentContext> Render(ContentContext context, System.IO.Stream stream);
}
interface IStyledCollection : INamedNodeCollection, PdfObject, INodeContainer, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
INamedValue GetStyles();
ConfigPath GetItems();
PdfObject GetDefault();
}
delegate bool IFloatArrayHandler(float[] values);
interface ITextNode2
{
string GetNodeName();
string GetNodeValue();
ResourceDictionary GetOwner();
}
interface IDrawingSurface
{
void Read(DeserializeContext context);
void Write(IElementAcceptor acceptor);
}
interface IObserverRegistry3
{
void AddObserver(System.Action<object> observer);
void RemoveObserver(System.Action<object> observer);
}
/// <summary>
/// Redeclares X, Y, Width and Height with both get and set, each bound by DomName to its lower-case
/// script name.
/// </summary>
[Scriptable, DomName(@"DOMRect")]
interface IDOMRect : IDOMRectReadOnly
{
[DomName(@"x")]
double X
{
get;
set;
}
[DomName(@"y")]
double Y
{
get;
set;
}
[DomName(@"width")]
double Width
{
get;
set;
}
[DomName(@"height")]
double Height
{
get;
set;
}
}
[ComVisible(true), Priority(PriorityLevel.High)]
interface IStringList : System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable
{
string GetText();
long GetLength();
/// <summary>
/// The indexer is get-only, so Add and Remove are the only ways this interface offers to change the
/// list. The index is a signed int, so range checks fall to the implementer.
/// </summary>
[IndexerName(@"Item")]string this[int index]
{
get;
}
void Add(string value);
void Remove(string value);
}
interface ITextProcessor
{
string GetText();
char Transform(char value);
string[] Split();
char[] ToCharArray();
}
interface IDocumentWriter3
{
void Write(IStyleBuilder builder);
}
/// <summary>
/// Each member has an explicit uint value. Casting a uint to this type always succeeds, but it
/// matches a named member only when it equals one of these values exactly. Changing a value alters
/// how any stored or compared number is read back.
/// </summary>
enum ColorSpaceKind2 : uint
{
XyzData = 1482250784, 
LabData = 1281450528, 
LuvData = 1282766368, 
YCbCrData = 1497588338, 
YxyData = 1501067552, 
RgbData = 1380401696, 
GrayData = 1196573017, 
HsvData = 1213421088, 
HlsData = 1212961568, 
CmykData = 1129142603, 
CmyData = 1129142560, 
N2ColorData = 843271250, 
N3ColorData = 860048466, 
N4ColorData = 876825682, 
N5ColorData = 893602898, 
N6ColorData = 910380114, 
N7ColorData = 927157330, 
N8ColorData = 943934546, 
N9ColorData = 960711762, 
N10CcolorData = 1094929490, 
N11ColorData = 1111706706, 
N12ColorData = 1128483922, 
N13ColorData = 1145261138, 
N14ColorData = 1162038354, 
N15ColorData = 1178815570, 
NamedData = 1852662636, 
UnknownData = 1061109567, 
}
interface IUnitCollection
{
System.Collections.Generic.List<CellItem> GetUnits();
}
