/*
 * Declares contracts and plain data types shared across the program: dictionary and content-stream
 * access for document nodes, image headers, signing settings, page geometry, shape styling and
 * assorted resolvers, parsers and converters. Nearly everything here is an interface or abstract
 * class, so behavior comes from implementers, and the few concrete types are field-only holders
 * and enums. Many interfaces model a property as an overloaded method pair, a no-argument getter
 * and a one-argument setter of the same name, such as Origin() and Origin(PointF). Enums with
 * explicit numbers fix their stored values, while the others take values from declaration order.
 */
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Numerics;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using DraneZo;
using DraneZo.AI;
using DraneZo.Forms;
using DraneZo.Security;

/// <summary>
/// Joins the dictionary, node and document-dictionary contracts into one type; listing
/// IDocumentNode again adds no members, since IPdfDictionary2 already extends it. ShallowClone and
/// DeepClone both return this same combined type, so a clone can stand wherever its source was
/// used.
/// </summary>
internal interface IPdfDictionaryBase : IDocumentDictionary, IPdfDictionary2, IDocumentNode
{
	ITextRun GetRootNode();

	IDocumentDictionary GetParent5();

	IPdfDictionaryBase ShallowClone();

	IPdfDictionaryBase DeepClone();

	IDocumentNode GetEntry();

	IPdfDictionary2 AsDictionary();

	IPdfDictionary2 GetBaseDictionary();

	IElementList GetArray();

	AnnotationList GetStream2();
}
[ElementKind(ApiLevel.Internal)]
internal interface IImageHeader : IDisposable
{
	ImageFormatKind Format();

	int Width();

	int Height();

	float HorizontalResolution();

	float VerticalResolution();
}
internal interface IFormatWriter : IDisposable
{
	void Write(IDrawingVisitor p0);
}
internal interface ISignatureSettings
{
	DigestHashAlgorithm HashAlgorithm();

	void SetHashAlgorithm(DigestHashAlgorithm p0);

	string CertificateName();

	string Reason();

	bool IsVisible();

	SignHash SignHashMode();

	/// <summary>
	/// Setter half of the SignHashMode pair; the interface also uses a Set-prefixed setter for the
	/// hash algorithm, so both setter styles occur here.
	/// </summary>
	void SignHashMode(SignHash p0);

	/// <summary>
	/// The result is nested, an outer IList whose items are List&lt;byte[]&gt;, so callers walk two
	/// levels to reach each byte array.
	/// </summary>
	IList<List<byte[]>> FetchOcspResponses(Stream p0, string p1, OcspSettings p2);

	bool VerifyHash(byte[] p0);

	SignatureAlgorithmInfo GetAlgorithmInfo();
}
/// <summary>
/// Keys come in two forms, a string or an ITextNode, and Get, Set, ContainsKey, Add and Remove each
/// have an overload for both.
/// </summary>
internal interface IPdfDictionary2 : IDocumentNode, IDataSource, IEnumerable<KeyValuePair<string, IDocumentNode>>, IEnumerable
{
	ICollection<IDocumentNode> GetValues();

	/// <summary>
	/// Returning Dictionary&lt;string, IDocumentNode&gt;.KeyCollection binds implementers to a
	/// Dictionary&lt;string, IDocumentNode&gt; store, since that collection type can only be built
	/// over such a dictionary.
	/// </summary>
	Dictionary<string, IDocumentNode>.KeyCollection GetKeys();

	bool IsEmpty();

	IFieldCollection GetIterator();

	IDocumentNode Get(string p0);

	IDocumentNode Get(ITextNode p0);

	IDocumentNode Get(ITextNode p0, IDocumentNode p1, bool p2);

	IDocumentNode Get(string p0, IDocumentNode p1, bool p2);

	void Set(string p0, IDocumentNode p1);

	void Set(ITextNode p0, IDocumentNode p1);

	bool ContainsKey(string p0);

	bool ContainsKey(ITextNode p0);

	void Add(ITextNode p0, IDocumentNode p1);

	void Add(string p0, IDocumentNode p1);

	void Remove(string p0);

	void Remove(ITextNode p0);

	IDocumentNode Concatenate(string[] p0);

	IDocumentNode Concatenate(IEnumerable<string> p0);

	List<List<string>> GetStringTable(string p0);
}
internal interface IPageGeometry
{
	PointF Transform(GeometryPoint p0);

	double Transform(LengthValue p0, bool p1);

	void SetScale(double p0, double p1);

	PointF Origin();

	void Origin(PointF p0);

	IFloatParser GetBounds();

	[HostOnly(true)]
	Record GetClipPath();

	[HostOnly(true)]
	Fill Render(RenderTarget p0, Command p1);

	double ScaleX();

	double ScaleY();

	bool IsRotated();

	void IsRotated(bool p0);
}
/// <summary>
/// Offers position-based edits (Slice, Truncate, InsertAt, GetOffset) beside ContentRange-based
/// ones, plus three flags, IsClosed, IsDirty and IsCompressed, each as a getter/setter overload
/// pair.
/// </summary>
internal interface IContentStream2
{
	ICookieJar GetResources();

	OperatorCollection GetOperators();

	void Push(IElementNode2 p0);

	IElementNode2 Duplicate(IElementNode2 p0);

	void InsertAt(IElementNode2 p0, int p1);

	void Remove(IElementNode2 p0);

	void Push(ElementBuffer p0);

	void Clear();

	IElementNode2 Slice(int p0, int p1);

	IElementNode2 Slice(int p0, int p1, bool p2);

	ElementBuffer GetElement(int p0);

	void Reset();

	void Truncate(int p0);

	bool Contains(IElementNode2 p0);

	int GetLength();

	int GetCapacity();

	void Flush();

	Document GetDocument();

	int GetOffset(int p0);

	ContentRange Find(int p0, int p1);

	ContentRange Find(IElementNode2 p0);

	IElementNode2 Slice(ContentRange p0);

	void InsertAt(int p0, int p1, int p2);

	void Remove(ContentRange p0);

	bool Exists(IElementNode2 p0);

	void SetFlag(IElementNode2 p0, bool p1);

	ContentRange[] ToArray();

	bool IsClosed();

	void IsClosed(bool p0);

	bool IsDirty();

	void IsDirty(bool p0);

	bool IsCompressed();

	void IsCompressed(bool p0);

	OperatorCollection GetOperatorList();

	void Append(ContentRange p0);

	void Compact();

	IDocumentNode GetValueAt(int p0, int p1);

	void SetValueAt(int p0, int p1, IDocumentNode p2);
}
internal interface IStringSplitter
{
	string[] Split(string p0, string p1);
}
/// <summary>
/// Backed by byte, so each value fits in one byte; values run 0 through 10 without gaps, and
/// casting a byte above 10 yields an unnamed value rather than an error.
/// </summary>
internal enum ElementType : byte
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
	BigUint64 = 10
}
/// <summary>
/// No explicit values: Bmp is 0 and Wmf is 6, so inserting or reordering members changes the number
/// stored for existing ones.
/// </summary>
internal enum ImageFormat2
{
	Bmp,
	Jpeg,
	Png,
	Gif,
	Tiff,
	Emf,
	Wmf
}
internal interface IShapeStyle
{
	RenderContext GetFill();

	double StrokeWidth();

	void StrokeWidth(double p0);

	double Opacity();

	DashPattern GetDashPattern();

	IBounds GetLineCap();

	double Rotation();

	void Rotation(double p0);

	string ToString();
}
internal interface IContentSink
{
	void Accept(ContentBlock p0);

	void Accept(ContentMarker p0);

	void Accept(RowGroup.RowItem p0);
}
internal interface IMeasurable
{
	double Measure(IFloatParser p0);
}
/// <summary>
/// ComVisible exposes this delegate type to COM interop; it returns nothing and receives the whole
/// batch list with its context in one call.
/// </summary>
[ComVisible(true)]
[ElementKind(ApiLevel.Public)]
internal delegate void BatchCallback(IList<BatchItem> p0, BatchContext p1);
/// <summary>
/// Mutable reference type with public, unchecked fields, so any relation between Index, Count and
/// Source holds only if the code setting them keeps it, and every holder of a reference sees the
/// same changes.
/// </summary>
internal sealed class SpanCursor
{
	public SpanSource Source;

	public int Index;

	public int Count;
}
/// <summary>
/// An interface can only extend interfaces, so StyleRule must itself be an interface here.
/// </summary>
internal interface IValidatable : StyleRule, IXmlNodeHolder
{
	bool IsValid();
}
/// <summary>
/// The result type comes first and the argument type second, the reverse of Func&lt;T, TResult&gt;;
/// ValueTransform&lt;int, string&gt; maps a string to an int.
/// </summary>
internal delegate T0 ValueTransform<T0, T1>(T1 p0);
internal interface ITextFilter
{
	bool IsEnabled();

	string Apply(string p0);
}
[ComVisible(true)]
[Scriptable]
[Dom]
[ElementKind(ApiLevel.Public)]
internal interface ISvgViewSettings
{
	/// <summary>
	/// Each read-only property is tied by attribute to an SVG attribute name, viewBox here and
	/// preserveAspectRatio below.
	/// </summary>
	[SvgElement("viewBox")]
	ViewBoxValue ViewBox { get; }

	[SvgElement("preserveAspectRatio")]
	AspectRatioValue PreserveAspectRatio { get; }
}
internal interface IReferenceResolver
{
	ResolvedReference Resolve(FactoryArgs p0);
}
internal interface IBlockReader
{
	List<DrawCommand> ReadBlocks(Stream p0, int p1);
}
internal interface IFontFactory
{
	IFieldInfo CreateFont(byte p0, string p1, string p2, object p3, object p4, FontOptions p5);
}
internal interface ITextMeasurer
{
	RectangleF MeasureBounds(MeasureRequest p0);

	TextRunInfo CreateRun(DomElement p0);

	NumericValue LayoutRun(LayoutContext p0, TextRunInfo p1, string p2);
}
internal interface IEditCommandSink
{
	void Apply(EditCommand p0);

	void Revert(EditCommand p0);
}
internal interface INodeResolver
{
	LoadedNode LoadNode(KeyInfo p0);
}
/// <summary>
/// Every member is declared abstract override, so any body TokenBase gives for Name, Bind,
/// GetOrdinal or ToString is made abstract again and each concrete subclass must supply its own.
/// </summary>
internal abstract class ObjectDescriptor : TokenBase
{
	public abstract override string Name { get; }

	public abstract override void Bind(IPdfGraphicsState p0);

	public abstract override int GetOrdinal(string p0);

	public abstract override string ToString();
}
internal interface IStyleProvider3
{
	ArgbColor GetStyle(StyleKey p0);

	ArgbColor GetDefaultStyle(StyleKey p0);
}
[ElementKind(ApiLevel.Internal)]
internal interface IShapeProperties
{
	float Alpha();

	void Alpha(float p0);

	float Scale();

	void Scale(float p0);

	float Tension();

	void Tension(float p0);

	System.Drawing.Color FillColor();

	void FillColor(System.Drawing.Color p0);

	string Label();

	void Label(string p0);

	short Weight();

	void Weight(short p0);

	short Level();

	void Level(short p0);

	float Offset();

	void Offset(float p0);

	bool IsEnabled();

	void IsEnabled(bool p0);

	short Index();

	void Index(short p0);

	float Thickness();

	void Thickness(float p0);

	string Caption();

	void Caption(string p0);

	float Radius();

	void Radius(float p0);

	Glyph Brush();

	void Brush(Glyph p0);

	IFontFile Pen();

	void Pen(IFontFile p0);

	float Height();

	void Height(float p0);

	PatternKind Pattern();

	void Pattern(PatternKind p0);

	BlendState Matrix();

	void Matrix(BlendState p0);

	float Spacing();

	void Spacing(float p0);

	float[] Coefficients();

	void Coefficients(float[] p0);

	Tint Gradient();

	void Gradient(Tint p0);

	float Angle();

	void Angle(float p0);

	float Ratio();

	void Ratio(float p0);

	Glyph Background();

	void Background(Glyph p0);

	ClipRegion Clip();

	IPathBuilder3 Border();

	void SetBorder(IPathBuilder3 p0);

	void ResetBorder(IPathBuilder3 p0);
}
internal interface ITypeResolver
{
	Type ResolveType(string p0);
}
internal interface IStreamSource2
{
	DataHeader GetInfo();

	Stream OpenStream();

	int GetPosition();

	bool CanRead();
}
internal interface IXmlNodeHolder
{
	XmlNode Node();

	void Node(XmlNode p0);

	bool Contains(XmlNode p0);
}
internal interface IDocumentPart
{
	IDimensions Info();

	string GetName();
}
/// <summary>
/// As a struct, copies are independent and default(BoundsRect) has all four edges at 0; nothing
/// here requires Right &gt;= Left or Bottom &gt;= Top.
/// </summary>
internal struct BoundsRect
{
	public int Left;

	public int Top;

	public int Right;

	public int Bottom;
}
internal interface IMyqList : IEnumerable<StyleRule>, IEnumerable
{
	int Count();

	/// <summary>
	/// IndexerName gives the indexer the metadata name Item, which is also the name C# uses when
	/// none is given.
	/// </summary>
	[IndexerName("Item")]
	StyleRule this[int p0] { get; }

	StyleRule[] ToArray();

	void Add(StyleRule p0);

	void Prepend(StyleRule p0);

	void RemoveAt(int p0);
}
/// <summary>
/// The struct constraint admits only non-nullable value types as T0. A concrete subclass must
/// implement these three SetValue overloads plus the four abstract members inherited from
/// MetadataBase.
/// </summary>
internal abstract class TypedSetterBase<T0> : MetadataBase where T0 : struct
{
	public abstract void SetValue(T0 p0);

	public abstract void SetValue(T0 p0, KeyValuePair<string, object> p1);

	public abstract void SetValue(T0 p0, KeyValuePair<string, object>[] p1);
}
internal interface IReadyState
{
	RegistrationEntry GetRegistration();

	bool IsReady();
}
/// <summary>
/// SetLong and SetDecimal each come with and without a bool flag, while reads are offered as long,
/// decimal, boxed or raw object, or as long and int arrays.
/// </summary>
internal interface IPrimitiveSet
{
	long[] GetLongs();

	long[] GetLongIndices();

	int[] GetInts();

	object GetBoxedValue();

	object GetRawValue();

	void SetDecimal(decimal p0);

	void SetLong(long p0);

	void SetLong(long p0, bool p1);

	void SetDecimal(decimal p0, bool p1);

	decimal GetDecimal();

	long GetLong();
}
internal interface IRefParser
{
	/// <summary>
	/// The position is passed by ref, so a call can move the caller's index; the bool reports
	/// whether parsing succeeded.
	/// </summary>
	bool TryParseAt(TokenBuffer p0, ref int p1);
}
internal interface IGlyphGeometry
{
	GlyphPath GetOutline(Operand p0, double p1);

	GlyphPath GetPath(Operand p0, double p1);
}
internal interface IPageObject : IOperatorInfo, IDocumentContext5, IContentOwner, IParagraphList
{
	IPdfDictionary2 GetDictionary();

	IElementNode2 GetContent();
}
internal interface ITextAttachable
{
	void Attach(TextAnchor p0);

	string GetText();
}
internal interface ILocalizable
{
	string Localize(CultureInfo p0);

	bool IsSupported(string p0);
}
/// <summary>
/// No explicit values: TTF is 0 and OTF is 3, so reordering changes stored numbers.
/// </summary>
internal enum FontProgramType
{
	TTF,
	Type1,
	CFF,
	OTF
}
internal interface IDocumentTextExtractor
{
	/// <summary>
	/// The token is nullable, so null is a valid argument distinct from CancellationToken.None, and
	/// implementations have to handle both.
	/// </summary>
	Task<string> ExtractTextAsync(DocumentCollection p0, CancellationToken? p1);
}
internal interface IRegistrar
{
	void Register(RegistrationEntry p0);
}
internal interface IValueConverter
{
	ConvertedValue Convert(SourceValue p0);
}
internal interface INormalizer
{
	NormalizableValue Normalize(NormalizableValue p0);
}
internal interface ICounter
{
	int GetCount();
}
/// <summary>
/// Pending is 0, so a field of this type not yet assigned reads as Pending; Fulfilled is 1 and
/// Rejected 2.
/// </summary>
internal enum TaskState
{
	Pending,
	Fulfilled,
	Rejected
}
internal interface IValuePair
{
	Link Primary();

	void Primary(Link p0);

	Link Secondary();

	void Secondary(Link p0);
}
internal abstract class NodeBase2
{
	public abstract void Apply(Record p0);

	public abstract NodeBase2 Clone();
}
internal interface IStringOps
{
	string Canonicalize(string p0);

	string Normalize(string p0, bool p1, bool p2);

	char Canonicalize(char p0);

	char Normalize(char p0);

	/// <summary>
	/// The ref lets the implementation replace the caller's set, and if DelimiterSet is a struct it
	/// also keeps in-place changes visible to the caller.
	/// </summary>
	void AddDelimiter(char p0, ref DelimiterSet p1);
}
internal interface IValueHolder
{
	object GetValue();
}
internal abstract class MetadataBase
{
	public abstract string GetName();

	public abstract string GetCategory();

	public abstract string GetDescription();

	public abstract bool IsAvailable();
}
/// <summary>
/// Each member has an explicit 32-bit value, so reordering members leaves them unchanged, and
/// converting a read integer to this type matches a named member only when it equals one of these
/// exact numbers.
/// </summary>
internal enum WebPChunkType
{
	Lossy = 1448097824,
	Lossless = 1448097868,
	Extended = 1448097880,
	Anim = 1095649613,
	Anmf = 1095650630,
	Alph = 1095520328,
	Xmp = 1481461792,
	Exif = 1163413830,
	Iccp = 1229144912
}
internal interface ICodecHandler
{
	bool CanHandle(CodecInfo p0);
}
/// <summary>
/// Plain holder with public fields; no range is enforced on Position, and nothing here orders a set
/// of stops.
/// </summary>
internal sealed class ColorStop
{
	public double Position;

	public ColorValue Color;
}
internal interface IItemCollection2
{
	List<IHandleProvider> GetItems();

	void AddItem(IHandleProvider p0);
}
