using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

/// <summary>
/// Each member has an explicit number, so casts from stored integers keep their meaning only while
/// these values stay the same. Renumbering or reordering would silently change how existing values
/// read back.
/// </summary>
internal enum FillKind
{
	/// <summary>
	/// Zero is the default of an uninitialised FillKind field, so a fill that was never set reads
	/// as Solid.
	/// </summary>
	Solid = 0,
	Hatch = 1,
	Texture = 2,
	LinearGradient = 3,
	PathGradient = 4
}

/// <summary>
/// The values are not all single bits. The low three bits form a type code and the higher members
/// are independent flags, so read the type with Mask rather than with HasFlag.
/// </summary>
[Flags]
internal enum PathSegmentFlags2
{
	/// <summary>
	/// Start is zero, so HasFlag(Start) is true for every value. Test for a start segment with
	/// (value &amp; Mask) == Start instead.
	/// </summary>
	Start = 0,
	Line = 1,
	/// <summary>
	/// Bezier shares its bits with Line (3 &amp; 1 == 1), so HasFlag(Line) is also true for a
	/// Bezier segment. Compare the masked value for equality instead. For example, (3 &amp; Mask)
	/// == Line is false.
	/// </summary>
	Bezier = 3,
	/// <summary>
	/// Mask keeps the low three bits. For example, Bezier | CloseSubpath is 3 | 128 = 131, and 131
	/// &amp; 7 = 3 gives back Bezier with the close flag stripped.
	/// </summary>
	Mask = 7,
	/// <summary>
	/// DashMode, Marker and CloseSubpath sit above bit 2, so they can be ORed onto any segment type
	/// without changing the type that Mask extracts.
	/// </summary>
	DashMode = 16,
	Marker = 32,
	CloseSubpath = 128,
	/// <summary>
	/// Bezier3 has the same value as Bezier, so a switch cannot list both as case labels, and
	/// ToString on 3 may print either name.
	/// </summary>
	Bezier3 = 3,
	/// <summary>
	/// -1 has every bit set, so Invalid passes every HasFlag test and masks to 7. Check for Invalid
	/// by equality before any bit test.
	/// </summary>
	Invalid = -1
}

/// <summary>
/// Plain value type: copies are independent, and a default instance has both bounds at zero.
/// </summary>
internal struct IntPair2
{
	/// <summary>
	/// Hidden from the debugger view only; the field is still public and writable.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int LowBound;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int HighBound;
}

/// <summary>
/// Called with an entry name and the stream that belongs to it.
/// </summary>
internal delegate void StreamWriteHandler(string name, Stream stream);

/// <summary>
/// Produces a name from the given session state.
/// </summary>
internal interface INameResolver
{
	string ResolveName(SessionInfo session);
}

/// <summary>
/// Applies an operation to a single diagram page.
/// </summary>
internal interface IPageProcessor
{
	[ConditionalWrite(true)]
	void ApplyToPage(Aspose.Diagram.Page page);
}

/// <summary>
/// Each call returns a stream. Whether the caller must dispose it depends on the implementation.
/// </summary>
internal interface IStreamSource
{
	Stream OpenStream();
}

/// <summary>
/// Numeric value holder with long and decimal setters. Several array and object getters are exposed
/// alongside the value.
/// </summary>
internal interface INumericData
{
	long[] GetValues();

	long[] GetLongOffsets();

	int[] GetIndices();

	long[] GetLongBounds();

	object GetTagObject();

	object GetSourceObject();

	object GetCachedObject();

	long[] GetLongRanges();

	object GetDefaultObject();

	/// <summary>
	/// Overloads differ only by parameter type. A long argument binds to the long overload, and the
	/// decimal overload needs a decimal argument or an explicit cast.
	/// </summary>
	void SetValue(decimal value);

	void SetValue(long value);

	/// <summary>
	/// The extra bool changes how the value is stored; the shown declarations give it no further
	/// meaning.
	/// </summary>
	void SetValue(long value, bool flag);

	void SetValue(decimal value, bool flag);

	decimal GetDecimalValue();

	long GetLongValue();
}

/// <summary>
/// Transform over fixed-size blocks. GetBlockSize reports the unit in which input is handled.
/// </summary>
internal interface IBlockTransform
{
	int ProcessBlock();

	int GetBlockSize();

	/// <summary>
	/// Reads inputCount bytes from input starting at inputOffset and writes into output starting at
	/// outputOffset. Both ranges must fit inside their arrays. The int result is the count the
	/// implementation reports.
	/// </summary>
	int ProcessBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset, RandomNumberGenerator random);
}

/// <summary>
/// Same shape as StreamWriteHandler, so a method matching one matches the other. The two delegate
/// types still do not convert into each other implicitly.
/// </summary>
internal delegate void ExportWriter(string path, Stream stream);

/// <summary>
/// Contract for a diagram page. It exposes identity, view settings, a background page link and the
/// page's shape and connection collections.
/// </summary>
internal interface IPage
{
	Aspose.Diagram.Page AssociatedPage { get; set; }

	/// <summary>
	/// Uses the three-state BOOL, whose zero value is Undefined. An unset background therefore
	/// differs from an explicit False.
	/// </summary>
	Aspose.Diagram.BOOL Background { get; set; }

	Aspose.Diagram.Page BackPage { get; set; }

	Aspose.Diagram.ConnectCollection Connects { get; }

	/// <summary>
	/// Numeric page identifier, kept separate from the display names.
	/// </summary>
	int ID { get; set; }

	[ConditionalWrite(true)]
	void Layout(Aspose.Diagram.AutoLayout.LayoutOptions options);

	/// <summary>
	/// Name and NameU are separate properties, so changing one does not change the other unless an
	/// implementation links them.
	/// </summary>
	string Name { get; set; }

	string NameU { get; set; }

	Aspose.Diagram.PageSheet PageSheet { get; }

	int ReviewerID { get; set; }

	Aspose.Diagram.ShapeCollection Shapes { get; }

	/// <summary>
	/// View centre and scale are plain doubles; these declarations impose no range on them.
	/// </summary>
	double ViewCenterX { get; set; }

	double ViewCenterY { get; set; }

	double ViewScale { get; set; }
}

/// <summary>
/// Binary block made of a payload, its offset and a flag count.
/// </summary>
internal interface IBinaryBlock
{
	int GetFlagCount();

	byte[] GetPayload();

	long GetOffset();
}

/// <summary>
/// Combines a base path and a relative path into one result.
/// </summary>
internal delegate po PathResolver(string basePath, string relativePath);

/// <summary>
/// Maps points and rectangles through the same transform, with a default anchoring mode.
/// </summary>
internal interface IBoundsProvider
{
	AnchorKind GetDefaultMode();

	PointF TransformPoint(PointF point);

	RectangleF TransformRectangle(RectangleF rectangle);
}

/// <summary>
/// Sample access by index. Call HasSample before using an index.
/// </summary>
internal interface ISampleReader
{
	/// <summary>
	/// Returns a sum weighted by the given weights, taken at the given index.
	/// </summary>
	double ComputeWeightedSum(double[] weights, int index);

	bool HasSample(int index);
}

internal interface IConverter
{
	NodeContext ConvertValue(TreeNode2 node);
}

/// <summary>
/// Name comparison predicate. Case rules and null handling come from the supplied method.
/// </summary>
internal delegate bool NameMatcher(string first, string second);

/// <summary>
/// Disposable byte stream. Clones are separate instances, and each one needs disposing.
/// </summary>
internal interface IByteStream : IDisposable
{
	int GetPosition();

	/// <summary>
	/// The byte is returned through an out parameter, so it is always assigned, even when no byte
	/// was read.
	/// </summary>
	void TryReadByte(int index, out byte value);

	/// <summary>
	/// The byte is passed by ref, so the implementation may replace the caller's value.
	/// </summary>
	void Update(int index, ref byte value);

	void Update();

	IByteStream Clone();
}

/// <summary>
/// The getter and setter share a name and differ only by parameter, so Values() reads and
/// Values(array) writes.
/// </summary>
internal interface IDataArray
{
	void Values(double[] values);

	double[] Values();
}

internal interface ILabelProvider
{
	string GetLabel();
}

/// <summary>
/// Opens a stream for a path. The caller receives the stream and is responsible for closing it.
/// </summary>
internal delegate Stream StreamOpener(string path);

/// <summary>
/// Shape contract: a name, a drawing style, a list of bounds providers, an origin and bounds.
/// </summary>
internal interface IShapeInfo
{
	string GetName();

	void SetName(string name);

	GeometryKind GetBorder();

	IDrawingStyle GetStyle();

	void SetStyle(IDrawingStyle style);

	List<IBoundsProvider> GetItems();

	/// <summary>
	/// Takes a list reference. Whether it is copied or shared depends on the implementation, so do
	/// not assume later edits to the list are isolated.
	/// </summary>
	void SetItems(List<IBoundsProvider> items);

	PointF GetOrigin();

	void SetOrigin(PointF origin);

	RectangleF GetBounds();
}

/// <summary>
/// Path data: a transform together with lists of float weights and values.
/// </summary>
internal interface IPathData
{
	aze Transform();

	void Transform(aze transform);

	List<float> Weights();

	void Values(List<float> values);
}

/// <summary>
/// Stroke, fill, dash, cap, join, font and visibility settings. Each is a getter paired with a
/// setter overload of the same or a related name.
/// </summary>
internal interface IDrawingStyle
{
	System.Drawing.Color StrokeColor();

	void StrokeColor(System.Drawing.Color color);

	System.Drawing.Color FillColor();

	void FillColor(System.Drawing.Color color);

	float StrokeWidth();

	void StrokeWidth(float width);

	/// <summary>
	/// Dash pattern as an array of floats. A null or empty array has no dashes to apply.
	/// </summary>
	float[] DashPattern();

	void DashPattern(float[] pattern);

	float DashOffset();

	void DashOffset(float offset);

	/// <summary>
	/// The getter is CapStyle but the setter is LineCap, so search for both names when changing
	/// this setting.
	/// </summary>
	System.Drawing.Drawing2D.LineCap CapStyle();

	void LineCap(System.Drawing.Drawing2D.LineCap cap);

	System.Drawing.Drawing2D.LineJoin LineJoin();

	void LineJoin(System.Drawing.Drawing2D.LineJoin join);

	float DashScale();

	void DashScale(float scale);

	/// <summary>
	/// The getter is named Brush but returns StrokeKind, and the setter is StrokeKind. Keep the
	/// pair together.
	/// </summary>
	StrokeKind Brush();

	void StrokeKind(StrokeKind kind);

	/// <summary>
	/// The getter is FontName and the setter is FontFamily; both refer to the same setting.
	/// </summary>
	string FontName();

	void FontFamily(string family);

	float FontSize();

	void FontSize(float size);

	System.Drawing.FontStyle FontStyle();

	void FontStyle(System.Drawing.FontStyle style);

	/// <summary>
	/// The getter is named Pattern but returns FontKind, and the setter is FontKind.
	/// </summary>
	FontKind Pattern();

	void FontKind(FontKind kind);

	/// <summary>
	/// The getter is IsVisible and the setter is IsEnabled.
	/// </summary>
	bool IsVisible();

	void IsEnabled(bool enabled);

	/// <summary>
	/// Applies several settings at once from a single style string.
	/// </summary>
	void ApplyStyleString(string style);
}

/// <summary>
/// Fetches text from an address and copies or checks web responses into a stream.
/// </summary>
internal interface IResponseWriter
{
	string FetchText(string address);

	void CopyResponse(System.Net.WebRequest request, Stream stream);

	void VerifyResponse(System.Net.HttpWebResponse response, Stream stream);
}

/// <summary>
/// Non-generic source of enumerators.
/// </summary>
internal interface IEnumerableSource
{
	IEnumeratorBase CreateEnumerator();
}

/// <summary>
/// Enumerates the elements of a container.
/// </summary>
/// <typeparam name="T">
/// The data type of the elements to be enumerated.
/// </typeparam>
internal interface IIndexedEnumerator<T> : IEnumeratorBase, IResettable
{
	/// <summary>
	/// Gets the enumerated element.
	/// </summary>
	[SpecialName]
	new T CurrentItem();
}

/// <summary>
/// Enumerates the elements of a container.
/// </summary>
internal interface IEnumeratorBase
{
	/// <summary>
	/// Gets a value indicating whether there is a next element.
	/// </summary>
	bool Advance();

	/// <summary>
	/// Gets the enumerated element.
	/// </summary>
	object CurrentItem();

	/// <summary>
	/// Resets the enumeration.
	/// </summary>
	void Rewind();
}

/// <summary>
/// Separate from IEnumeratorBase.Rewind, so IIndexedEnumerator has both Restart and Rewind, and
/// each is implemented on its own.
/// </summary>
internal interface IResettable
{
	void Restart();
}

/// <summary>
/// Defines an indexed way to enumerate a collection.
/// </summary>
/// <typeparam name="T">
/// The data type of elements in the collection being enumerated.
/// </typeparam>
internal interface IEnumerableOf<T> : IEnumerableSource
{
	/// <summary>
	/// Gets an enumerator for the collection.
	/// </summary>
	IIndexedEnumerator<T> GetEnumerator();
}

/// <summary>
/// Holds static string-to-int dictionaries shared by every instance and thread. Each field is null
/// until something assigns it, so indexing one earlier throws NullReferenceException. Dictionary
/// does not support concurrent writes, so fill a table fully before it is read from several
/// threads. The numbered names carry no meaning in the shown code.
/// </summary>
internal sealed class LookupTables
{
	internal static Dictionary<string, int> LookupTable001;

	internal static Dictionary<string, int> LookupTable002;

	internal static Dictionary<string, int> LookupTable003;

	internal static Dictionary<string, int> LookupTable004;

	internal static Dictionary<string, int> LookupTable005;

	internal static Dictionary<string, int> LookupTable006;

	internal static Dictionary<string, int> LookupTable007;

	internal static Dictionary<string, int> LookupTable008;

	internal static Dictionary<string, int> LookupTable009;

	internal static Dictionary<string, int> LookupTable010;

	internal static Dictionary<string, int> LookupTable011;

	internal static Dictionary<string, int> LookupTable012;

	internal static Dictionary<string, int> LookupTable013;

	internal static Dictionary<string, int> LookupTable014;

	internal static Dictionary<string, int> LookupTable015;

	internal static Dictionary<string, int> LookupTable016;

	internal static Dictionary<string, int> LookupTable017;

	internal static Dictionary<string, int> LookupTable018;

	internal static Dictionary<string, int> LookupTable019;

	internal static Dictionary<string, int> LookupTable020;

	internal static Dictionary<string, int> LookupTable021;

	internal static Dictionary<string, int> LookupTable022;

	internal static Dictionary<string, int> LookupTable023;

	internal static Dictionary<string, int> LookupTable024;

	internal static Dictionary<string, int> LookupTable025;

	internal static Dictionary<string, int> LookupTable026;

	internal static Dictionary<string, int> LookupTable027;

	internal static Dictionary<string, int> LookupTable028;

	internal static Dictionary<string, int> LookupTable029;

	internal static Dictionary<string, int> LookupTable030;

	internal static Dictionary<string, int> LookupTable031;

	internal static Dictionary<string, int> LookupTable032;

	internal static Dictionary<string, int> LookupTable033;

	internal static Dictionary<string, int> LookupTable034;

	internal static Dictionary<string, int> LookupTable035;

	internal static Dictionary<string, int> LookupTable036;

	internal static Dictionary<string, int> LookupTable037;

	internal static Dictionary<string, int> LookupTable038;

	internal static Dictionary<string, int> LookupTable039;

	internal static Dictionary<string, int> LookupTable040;

	internal static Dictionary<string, int> LookupTable041;

	internal static Dictionary<string, int> LookupTable042;

	internal static Dictionary<string, int> LookupTable043;

	internal static Dictionary<string, int> LookupTable044;

	internal static Dictionary<string, int> LookupTable045;

	internal static Dictionary<string, int> LookupTable046;

	internal static Dictionary<string, int> LookupTable047;

	internal static Dictionary<string, int> LookupTable048;

	internal static Dictionary<string, int> LookupTable049;

	internal static Dictionary<string, int> LookupTable050;

	internal static Dictionary<string, int> LookupTable051;

	internal static Dictionary<string, int> LookupTable052;

	internal static Dictionary<string, int> LookupTable053;

	internal static Dictionary<string, int> LookupTable054;

	internal static Dictionary<string, int> LookupTable055;

	internal static Dictionary<string, int> LookupTable056;

	internal static Dictionary<string, int> LookupTable057;

	internal static Dictionary<string, int> LookupTable058;

	internal static Dictionary<string, int> LookupTable059;

	internal static Dictionary<string, int> LookupTable060;

	internal static Dictionary<string, int> LookupTable061;

	internal static Dictionary<string, int> LookupTable062;

	internal static Dictionary<string, int> LookupTable063;

	internal static Dictionary<string, int> LookupTable064;

	internal static Dictionary<string, int> LookupTable065;

	internal static Dictionary<string, int> LookupTable066;

	internal static Dictionary<string, int> LookupTable067;

	internal static Dictionary<string, int> LookupTable068;

	internal static Dictionary<string, int> LookupTable069;

	internal static Dictionary<string, int> LookupTable070;

	internal static Dictionary<string, int> LookupTable071;

	internal static Dictionary<string, int> LookupTable072;

	internal static Dictionary<string, int> LookupTable073;

	internal static Dictionary<string, int> LookupTable074;

	internal static Dictionary<string, int> LookupTable075;

	internal static Dictionary<string, int> LookupTable076;

	internal static Dictionary<string, int> LookupTable077;

	internal static Dictionary<string, int> LookupTable078;

	internal static Dictionary<string, int> LookupTable079;

	internal static Dictionary<string, int> LookupTable080;

	internal static Dictionary<string, int> LookupTable081;

	internal static Dictionary<string, int> LookupTable082;

	internal static Dictionary<string, int> LookupTable083;

	internal static Dictionary<string, int> LookupTable084;

	internal static Dictionary<string, int> LookupTable085;

	internal static Dictionary<string, int> LookupTable086;

	internal static Dictionary<string, int> LookupTable087;

	internal static Dictionary<string, int> LookupTable088;

	internal static Dictionary<string, int> LookupTable089;

	internal static Dictionary<string, int> LookupTable090;

	internal static Dictionary<string, int> LookupTable091;

	internal static Dictionary<string, int> LookupTable092;

	internal static Dictionary<string, int> LookupTable093;

	internal static Dictionary<string, int> LookupTable094;

	internal static Dictionary<string, int> LookupTable095;

	internal static Dictionary<string, int> LookupTable096;

	internal static Dictionary<string, int> LookupTable097;

	internal static Dictionary<string, int> LookupTable098;

	internal static Dictionary<string, int> LookupTable099;

	internal static Dictionary<string, int> LookupTable100;

	internal static Dictionary<string, int> LookupTable101;

	internal static Dictionary<string, int> LookupTable102;

	internal static Dictionary<string, int> LookupTable103;

	internal static Dictionary<string, int> LookupTable104;

	internal static Dictionary<string, int> LookupTable105;
}

/// <summary>
/// Unsigned value with a context and a mask. Ordinal sets the value.
/// </summary>
internal interface IUnsignedValue
{
	RecordKind Context();

	uint Mask();

	void Ordinal(uint value);
}

/// <summary>
/// The getter Kind() returns RecordKind3 while the setter Kind(int) takes an int, so a setter
/// argument needs no cast but the read back is typed.
/// </summary>
internal interface IIndexedValue
{
	RecordKind3 Kind();

	int Length();

	void Kind(int value);
}

/// <summary>
/// Writes the given attribute dictionary through a string-table writer. IDictionary is non-generic,
/// so keys and values arrive as object.
/// </summary>
internal interface IAttributeWriter
{
	[ConditionalWrite(true)]
	void WriteAttributes(StringTableWriter writer, IDictionary attributes);
}

/// <summary>
/// Visitor that receives a transform matrix.
/// </summary>
internal interface IVisitor
{
	void Accept(TransformMatrix matrix);
}

internal interface IContextProvider
{
	GeometrySegment GetHandler();
}

/// <summary>
/// Supplies a matrix and a geometry. The method names differ from their return types, so go by the
/// types.
/// </summary>
internal interface IDocumentSource
{
	TransformMatrix GetDocument();

	ShapeGeometry GetFormat();
}

/// <summary>
/// Matches a string against a range given by start and end. Whether the end is inclusive is left to
/// the method.
/// </summary>
internal delegate bool RangeMatcher(long start, long end, string value);

namespace Aspose.Diagram
{
	/// <summary>
	/// Gets the enum values of the Align Name.
	/// </summary>
	public enum AlignNameValue
	{
		/// <summary>
		/// Left Alignment of Text.
		/// </summary>
		AlignTextLeft = 1,
		/// <summary>
		/// Center Alignment of Text.
		/// </summary>
		AlignTextCenter = 2,
		/// <summary>
		/// Right Alignment of Text.
		/// </summary>
		AlignTextRight = 3,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Gets the enum values of the Alignment.
	/// </summary>
	public enum AlignmentValue
	{
		/// <summary>
		/// Left Alignment.
		/// </summary>
		Left,
		/// <summary>
		/// Center Alignment.
		/// </summary>
		Center,
		/// <summary>
		/// Right Alignment.
		/// </summary>
		Right,
		/// <summary>
		/// Decimal Alignment.
		/// </summary>
		Decimal,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Gets the enum of Arrow Size Value.
	/// </summary>
	public enum ArrowSizeValue
	{
		/// <summary>
		/// Very Small Size.
		/// </summary>
		VerySmall,
		/// <summary>
		/// Small Size.
		/// </summary>
		Small,
		/// <summary>
		/// Medium Size.
		/// </summary>
		Medium,
		/// <summary>
		/// Large Size.
		/// </summary>
		Large,
		/// <summary>
		/// Extra Large Size.
		/// </summary>
		ExtraLarge,
		/// <summary>
		/// Jumbo Size.
		/// </summary>
		Jumbo,
		/// <summary>
		/// Colossal Size
		/// </summary>
		Colossal,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Gets the enumerator of the bool.
	/// </summary>
	public enum BOOL
	{
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined,
		/// <summary>
		/// False True.
		/// </summary>
		False,
		/// <summary>
		/// Gets True Status.
		/// </summary>
		True
	}
	/// <summary>
	/// Gets the enum value of the Bevel Lighting Type.
	/// </summary>
	public enum BevelLightingTypeValue
	{
		/// <summary>
		/// Balanced style.
		/// </summary>
		Balanced,
		/// <summary>
		/// Bright style.
		/// </summary>
		BrightRoom,
		/// <summary>
		/// Chilly style.
		/// </summary>
		Chilly,
		/// <summary>
		/// Contrasting style.
		/// </summary>
		Contrasting,
		/// <summary>
		/// Flat style.
		/// </summary>
		Flat,
		/// <summary>
		/// Flood style.
		/// </summary>
		Flood,
		/// <summary>
		/// Freezing style.
		/// </summary>
		Freezing,
		/// <summary>
		/// Glow style.
		/// </summary>
		Glow,
		/// <summary>
		/// Harsh style.
		/// </summary>
		Harsh,
		/// <summary>
		/// LegacyFlat1 style.
		/// </summary>
		LegacyFlat1,
		/// <summary>
		/// LegacyFlat2 style.
		/// </summary>
		LegacyFlat2,
		/// <summary>
		/// LegacyFlat3 style.
		/// </summary>
		LegacyFlat3,
		/// <summary>
		/// LegacyFlat4 style.
		/// </summary>
		LegacyFlat4,
		/// <summary>
		/// LegacyHarsh1 style.
		/// </summary>
		LegacyHarsh1,
		/// <summary>
		/// LegacyHarsh2 style.
		/// </summary>
		LegacyHarsh2,
		/// <summary>
		/// LegacyHarsh3 style.
		/// </summary>
		LegacyHarsh3,
		/// <summary>
		/// LegacyHarsh4 style.
		/// </summary>
		LegacyHarsh4,
		/// <summary>
		/// LegacyNormal1 style.
		/// </summary>
		LegacyNormal1,
		/// <summary>
		/// LegacyNormal2 style.
		/// </summary>
		LegacyNormal2,
		/// <summary>
		/// LegacyNormal3 style.
		/// </summary>
		LegacyNormal3,
		/// <summary>
		/// LegacyNormal4 style.
		/// </summary>
		LegacyNormal4,
		/// <summary>
		/// Morning style.
		/// </summary>
		Morning,
		/// <summary>
		/// Soft style.
		/// </summary>
		Soft,
		/// <summary>
		/// Sunrise style.
		/// </summary>
		Sunrise,
		/// <summary>
		/// Sunset style.
		/// </summary>
		Sunset,
		/// <summary>
		/// ThreePoints style.
		/// </summary>
		ThreePoint,
		/// <summary>
		/// TwoPoints style.
		/// </summary>
		TwoPoint,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined
	}
	/// <summary>
	/// Gets the enum value of tie Bevel Material Type.
	/// </summary>
	public enum BevelMaterialTypeValue
	{
		/// <summary>
		/// Clear Material style.
		/// </summary>
		Clear,
		/// <summary>
		/// Dark Material edge style.
		/// </summary>
		DarkEdge,
		/// <summary>
		/// Flat Material style.
		/// </summary>
		Flat,
		/// <summary>
		/// LegacyMatte Material style.
		/// </summary>
		LegacyMatte,
		/// <summary>
		/// LegacyMetal Material style.
		/// </summary>
		LegacyMetal,
		/// <summary>
		/// LegacyPlastic Material style.
		/// </summary>
		LegacyPlastic,
		/// <summary>
		/// LegacyWireframe Material style.
		/// </summary>
		LegacyWireframe,
		/// <summary>
		/// Matte Material Style.
		/// </summary>
		Matte,
		/// <summary>
		/// Metal Material Style.
		/// </summary>
		Metal,
		/// <summary>
		/// Plastic Material style.
		/// </summary>
		Plastic,
		/// <summary>
		/// Powder Material Style.
		/// </summary>
		Powder,
		/// <summary>
		/// Soft Material edge Style.
		/// </summary>
		SoftEdge,
		/// <summary>
		/// Soft Metal Material.
		/// </summary>
		SoftMetal,
		/// <summary>
		/// Translucent Powder Material Style.
		/// </summary>
		TranslucentPowder,
		/// <summary>
		/// Warm Matte Material Style.
		/// </summary>
		WarmMatte,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined
	}
	/// <summary>
	/// Gets the enumerator of Bevel Preset Type.
	/// </summary>
	public enum BevelPresetType
	{
		/// <summary>
		/// None Style.
		/// </summary>
		None,
		/// <summary>
		/// Angle Style.
		/// </summary>
		Angle,
		/// <summary>
		/// ArtDeco Style.
		/// </summary>
		ArtDeco,
		/// <summary>
		/// Circle Style.
		/// </summary>
		Circle,
		/// <summary>
		/// Convex Style.
		/// </summary>
		Convex,
		/// <summary>
		/// Cool Slant Style.
		/// </summary>
		CoolSlant,
		/// <summary>
		/// Cross Style.
		/// </summary>
		Cross,
		/// <summary>
		/// Divot Style.
		/// </summary>
		Divot,
		/// <summary>
		/// Hard Edge Style.
		/// </summary>
		HardEdge,
		/// <summary>
		/// Relaxed Inset Style.
		/// </summary>
		RelaxedInset,
		/// <summary>
		/// Riblet Style.
		/// </summary>
		Riblet,
		/// <summary>
		/// Slope Style.
		/// </summary>
		Slope,
		/// <summary>
		/// Soft Round Style.
		/// </summary>
		SoftRound
	}
	/// <summary>
	/// Gets the Enum Bevel Type Value.
	/// </summary>
	public enum BevelTypeValue
	{
		/// <summary>
		/// None Bullet Type.
		/// </summary>
		None,
		/// <summary>
		/// Angle Bullet Type.
		/// </summary>
		Angle,
		/// <summary>
		/// Art Deco Bullet Type.
		/// </summary>
		ArtDeco,
		/// <summary>
		/// Circle Bullet Type.
		/// </summary>
		Circle,
		/// <summary>
		/// Convex Bullet Type.
		/// </summary>
		Convex,
		/// <summary>
		/// Cool Slant Bullet Type.
		/// </summary>
		CoolSlant,
		/// <summary>
		/// Cross Bullet Type.
		/// </summary>
		Cross,
		/// <summary>
		/// Divot Bullet Type.
		/// </summary>
		Divot,
		/// <summary>
		/// Hard Edge Bullet Type.
		/// </summary>
		HardEdge,
		/// <summary>
		/// Relaxed Inset Bullet Type.
		/// </summary>
		RelaxedInset,
		/// <summary>
		/// Riblet Bullet Type.
		/// </summary>
		Riblet,
		/// <summary>
		/// Slope Bullet Type.
		/// </summary>
		Slope,
		/// <summary>
		/// Soft Round Bullet Type.
		/// </summary>
		SoftRound,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Gets the enum of Bullet Value
	/// </summary>
	public enum BulletValue
	{
		/// <summary>
		/// None Bullet Style.
		/// </summary>
		None,
		/// <summary>
		/// Style1 Bullet Style.
		/// </summary>
		Style1,
		/// <summary>
		/// Style2 Bullet Style.
		/// </summary>
		Style2,
		/// <summary>
		/// Style3 Bullet Style.
		/// </summary>
		Style3,
		/// <summary>
		/// Style4 Bullet Style.
		/// </summary>
		Style4,
		/// <summary>
		/// Style5 Bullet Style.
		/// </summary>
		Style5,
		/// <summary>
		/// Style6 Bullet Style.
		/// </summary>
		Style6,
		/// <summary>
		/// Style7 Bullet Style.
		/// </summary>
		Style7,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Defines the calculate item of chart layout.
	/// </summary>
	public enum CalculateItemType
	{
		/// <summary>
		/// Calculate the cells related to the shape's XForm.
		/// </summary>
		XForm,
		/// <summary>
		/// Calculate all the cells of the shape.
		/// </summary>
		All
	}
	/// <summary>
	/// Gets the enum value of Calendar
	/// </summary>
	public enum CalendarValue
	{
		/// <summary>
		/// Western Calendar.
		/// </summary>
		Western,
		/// <summary>
		/// ArabicHijiri Calendar.
		/// </summary>
		ArabicHijiri,
		/// <summary>
		/// HebrewLunar Calendar.
		/// </summary>
		HebrewLunar,
		/// <summary>
		/// TaiwanCalendar Calendar.
		/// </summary>
		TaiwanCalendar,
		/// <summary>
		/// Japanese Emperor Reign Calendar.
		/// </summary>
		JapaneseEmperorReign,
		/// <summary>
		/// Thai Buddhist Calendar.
		/// </summary>
		ThaiBuddhist,
		/// <summary>
		/// KoreanDanki Calendar.
		/// </summary>
		KoreanDanki,
		/// <summary>
		/// SakaEra Calendar.
		/// </summary>
		SakaEra,
		/// <summary>
		/// English Transliterated Calendar.
		/// </summary>
		EnglishTransliterated,
		/// <summary>
		/// French Transliterated Calendar.
		/// </summary>
		FrenchTransliterated,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Gets the enumerator of Case
	/// </summary>
	public enum CaseValue
	{
		/// <summary>
		/// Normal Case.
		/// </summary>
		NormalCase,
		/// <summary>
		/// All Capital Letter.
		/// </summary>
		AllCapitalLetters,
		/// <summary>
		/// Initial Capital Letter.
		/// </summary>
		InitialCapitalLettersOnly,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Gets the enum value of the Compound Type.
	/// </summary>
	public enum CompoundTypeValue
	{
		/// <summary>
		/// Single
		/// </summary>
		Single,
		/// <summary>
		/// ThickBetweenThin
		/// </summary>
		ThickBetweenThin,
		/// <summary>
		/// ThinThick
		/// </summary>
		ThinThick,
		/// <summary>
		/// ThickThin
		/// </summary>
		ThickThin,
		/// <summary>
		/// ThinThin
		/// </summary>
		ThinThin,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Gets the enum value of Compression
	/// </summary>
	public enum CompressionType
	{
		/// <summary>
		/// None Compression.
		/// </summary>
		No,
		/// <summary>
		/// JPEG Compression.
		/// </summary>
		JPEG,
		/// <summary>
		/// GIF Compression.
		/// </summary>
		GIF,
		/// <summary>
		/// TIFF Compression.
		/// </summary>
		TIFF,
		/// <summary>
		/// PNG Compression.
		/// </summary>
		PNG,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Sets the enum value of Con Fixed Code
	/// </summary>
	public enum ConFixedCodeValue
	{
		/// <summary>
		/// RerouteFreely
		/// </summary>
		RerouteFreely,
		/// <summary>
		/// RerouteNeeded
		/// </summary>
		RerouteNeeded,
		/// <summary>
		/// NeverReroute
		/// </summary>
		NeverReroute,
		/// <summary>
		/// RerouteOnCrossover
		/// </summary>
		RerouteOnCrossover,
		/// <summary>
		/// Reserved1
		/// </summary>
		Reserved1,
		/// <summary>
		/// Reserved2
		/// </summary>
		Reserved2,
		/// <summary>
		/// Reserved3
		/// </summary>
		Reserved3,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Sets the enum of Con Line Jump Code
	/// </summary>
	public enum ConLineJumpCodeValue
	{
		/// <summary>
		/// Page Default
		/// </summary>
		PageDefault,
		/// <summary>
		/// Never
		/// </summary>
		Never,
		/// <summary>
		/// Always
		/// </summary>
		Always,
		/// <summary>
		/// Other Connector Jumps
		/// </summary>
		OtherConnectorJumps,
		/// <summary>
		/// Neither Connector Jumps
		/// </summary>
		NeitherConnectorJumps,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Gets or sets the enum of Con Line Jump Dir X Value.
	/// </summary>
	public enum ConLineJumpDirXValue
	{
		/// <summary>
		/// PageDefault
		/// </summary>
		PageDefault,
		/// <summary>
		/// Up
		/// </summary>
		Up,
		/// <summary>
		/// Down
		/// </summary>
		Down,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Gets or sets the enum value of ConLineJumpDirYValue.
	/// </summary>
	public enum ConLineJumpDirYValue
	{
		/// <summary>
		/// Page Default.
		/// </summary>
		PageDefault,
		/// <summary>
		/// Left.
		/// </summary>
		Left,
		/// <summary>
		/// Right.
		/// </summary>
		Right,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Gets or sets the enum value of Con Line Jump Style.
	/// </summary>
	public enum ConLineJumpStyleValue
	{
		/// <summary>
		/// Page Default.
		/// </summary>
		PageDefault,
		/// <summary>
		/// Arc.
		/// </summary>
		Arc,
		/// <summary>
		/// Gap.
		/// </summary>
		Gap,
		/// <summary>
		/// Square.
		/// </summary>
		Square,
		/// <summary>
		/// Sides2.
		/// </summary>
		Sides2,
		/// <summary>
		/// Sides3.
		/// </summary>
		Sides3,
		/// <summary>
		/// Sides4.
		/// </summary>
		Sides4,
		/// <summary>
		/// Sides5.
		/// </summary>
		Sides5,
		/// <summary>
		/// Sides6.
		/// </summary>
		Sides6,
		/// <summary>
		/// Sides7.
		/// </summary>
		Sides7,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// The ConLineRouteExtValue enum.
	/// </summary>
	public enum ConLineRouteExtValue
	{
		/// <summary>
		/// PageDefault
		/// </summary>
		PageDefault,
		/// <summary>
		/// Straight
		/// </summary>
		Straight,
		/// <summary>
		/// Curved
		/// </summary>
		Curved,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Sets the enum of ConValue Value
	/// </summary>
	public enum ConValue
	{
		/// <summary>
		/// Proportional
		/// </summary>
		Proportional,
		/// <summary>
		/// ProportionalLocked
		/// </summary>
		ProportionalLocked,
		/// <summary>
		/// OffsetFromLeftEdge
		/// </summary>
		OffsetFromLeftEdge,
		/// <summary>
		/// OffsetFromCenter
		/// </summary>
		OffsetFromCenter,
		/// <summary>
		/// OffsetFromRightEdge
		/// </summary>
		OffsetFromRightEdge,
		/// <summary>
		/// ProportionalHidden
		/// </summary>
		ProportionalHidden,
		/// <summary>
		/// ProportionalLockedHidden
		/// </summary>
		ProportionalLockedHidden,
		/// <summary>
		/// OffsetFromLeftEdgeHidden
		/// </summary>
		OffsetFromLeftEdgeHidden,
		/// <summary>
		/// OffsetFromCenterHidden
		/// </summary>
		OffsetFromCenterHidden,
		/// <summary>
		/// OffsetFromRightEdgeHidden
		/// </summary>
		OffsetFromRightEdgeHidden,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Constants for XML
	/// </summary>
	public enum ConnectedShapesFlags
	{
		/// <summary>
		/// ConnectedShapes AllNodes
		/// </summary>
		ConnectedShapesAllNodes,
		/// <summary>
		/// ConnectedShapes IncomingNodes
		/// </summary>
		ConnectedShapesIncomingNodes,
		/// <summary>
		/// ConnectedShapes OutgoingNodes
		/// </summary>
		ConnectedShapesOutgoingNodes
	}
	/// <summary>
	/// Gets the enum of Connectors Type Value.
	/// </summary>
	public enum ConnectorsTypeValue
	{
		/// <summary>
		/// RightAngle Connector Type.
		/// </summary>
		RightAngle,
		/// <summary>
		/// StraightLines Connector Type.
		/// </summary>
		StraightLines,
		/// <summary>
		/// CurvedLines Connector Type.
		/// </summary>
		CurvedLines,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// The container style.
	/// </summary>
	public enum ContainerStyle
	{
		/// <summary>
		/// The normal container style.
		/// </summary>
		Normal,
		/// <summary>
		/// The notch container style.
		/// </summary>
		Notch,
		/// <summary>
		/// The waves container style.
		/// </summary>
		Waves,
		/// <summary>
		/// The wire container style.
		/// </summary>
		Wire,
		/// <summary>
		/// The belt container style.
		/// </summary>
		Belt,
		/// <summary>
		/// The classic container style.
		/// </summary>
		Classic,
		/// <summary>
		/// The full sail container style.
		/// </summary>
		FullSail,
		/// <summary>
		/// The corners container style.
		/// </summary>
		Corners,
		/// <summary>
		/// The alternating container style.
		/// </summary>
		Alternating,
		/// <summary>
		/// The banner container style.
		/// </summary>
		Banner,
		/// <summary>
		/// The picture frame container style.
		/// </summary>
		PictureFrame,
		/// <summary>
		/// The snapshot container style.
		/// </summary>
		Snapshot,
		/// <summary>
		/// The intersection container style.
		/// </summary>
		Intersection,
		/// <summary>
		/// The translucent container style.
		/// </summary>
		Translucent
	}
	/// <summary>
	/// The container type.
	/// </summary>
	public enum ContainerType
	{
		/// <summary>
		/// A normal container.
		/// </summary>
		Normal,
		/// <summary>
		/// A container that contains shapes in List.
		/// </summary>
		List
	}
	/// <summary>
	/// Gets the enum value of Container Type
	/// </summary>
	public enum ContainerTypeValue
	{
		/// <summary>
		/// Document.
		/// </summary>
		Document,
		/// <summary>
		/// Page.
		/// </summary>
		Page,
		/// <summary>
		/// Master.
		/// </summary>
		Master,
		/// <summary>
		/// Style.
		/// </summary>
		Style,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Gets the enumeration of Context ype
	/// </summary>
	public enum ContextTypeValue
	{
		/// <summary>
		/// ShapeText.
		/// </summary>
		ShapeText = 1,
		/// <summary>
		/// ShapeDataItemCustomPropertyLabel.
		/// </summary>
		ShapeDataItemCustomPropertyLabel,
		/// <summary>
		/// UserCellLocalRowName.
		/// </summary>
		UserCellLocalRowName,
		/// <summary>
		/// GeometryAngle.
		/// </summary>
		GeometryAngle,
		/// <summary>
		/// GeometryWidth.
		/// </summary>
		GeometryWidth,
		/// <summary>
		/// GeometryHeight.
		/// </summary>
		GeometryHeight,
		/// <summary>
		/// ShapeID.
		/// </summary>
		ShapeID,
		/// <summary>
		/// MasterName.
		/// </summary>
		MasterName,
		/// <summary>
		/// ShapeLocalName.
		/// </summary>
		ShapeLocalName,
		/// <summary>
		/// ShapeType.
		/// </summary>
		ShapeType,
		/// <summary>
		/// Data1.
		/// </summary>
		Data1,
		/// <summary>
		/// Data2.
		/// </summary>
		Data2,
		/// <summary>
		/// Data3.
		/// </summary>
		Data3,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// The Enum Country Code.
	/// </summary>
	public enum CountryCode
	{
		/// <summary>
		/// Default
		/// </summary>
		Default,
		/// <summary>
		/// USA
		/// </summary>
		USA,
		/// <summary>
		/// Canada
		/// </summary>
		Canada,
		/// <summary>
		/// Latin America
		/// </summary>
		LatinAmeric,
		/// <summary>
		/// Russia
		/// </summary>
		Russia = 7,
		/// <summary>
		/// Egypt
		/// </summary>
		Egypt = 20,
		/// <summary>
		/// Greece
		/// </summary>
		Greece = 30,
		/// <summary>
		/// Netherlands
		/// </summary>
		Netherlands = 31,
		/// <summary>
		/// Belgium
		/// </summary>
		Belgium = 32,
		/// <summary>
		/// France
		/// </summary>
		France = 33,
		/// <summary>
		/// Spain
		/// </summary>
		Spain = 34,
		/// <summary>
		/// Hungary
		/// </summary>
		Hungary = 36,
		/// <summary>
		/// Italy
		/// </summary>
		Italy = 39,
		/// <summary>
		/// Switzerland
		/// </summary>
		Switzerland = 41,
		/// <summary>
		/// Austria
		/// </summary>
		Austria = 43,
		/// <summary>
		/// UnitedKingdom
		/// </summary>
		UnitedKingdom = 44,
		/// <summary>
		/// Denmark
		/// </summary>
		Denmark = 45,
		/// <summary>
		/// Sweden
		/// </summary>
		Sweden = 46,
		/// <summary>
		/// Norway
		/// </summary>
		Norway = 47,
		/// <summary>
		/// Poland
		/// </summary>
		Poland = 48,
		/// <summary>
		/// Germany
		/// </summary>
		Germany = 49,
		/// <summary>
		/// Mexico
		/// </summary>
		Mexico = 52,
		/// <summary>
		/// Brazil
		/// </summary>
		Brazil = 55,
		/// <summary>
		/// Australia
		/// </summary>
		Australia = 61,
		/// <summary>
		/// NewZealand
		/// </summary>
		NewZealand = 64,
		/// <summary>
		/// Thailand
		/// </summary>
		Thailand = 66,
		/// <summary>
		/// Japan
		/// </summary>
		Japan = 81,
		/// <summary>
		/// SouthKorea
		/// </summary>
		SouthKorea,
		/// <summary>
		/// VietNam
		/// </summary>
		VietNam = 84,
		/// <summary>
		/// China
		/// </summary>
		China = 86,
		/// <summary>
		/// Turkey
		/// </summary>
		Turkey = 90,
		/// <summary>
		/// India
		/// </summary>
		India,
		/// <summary>
		/// Algeria
		/// </summary>
		Algeria = 213,
		/// <summary>
		/// Morocco
		/// </summary>
		Morocco = 216,
		/// <summary>
		/// Libya
		/// </summary>
		Libya = 218,
		/// <summary>
		/// Portugal
		/// </summary>
		Portugal = 351,
		/// <summary>
		/// Iceland
		/// </summary>
		Iceland = 354,
		/// <summary>
		/// Finland 
		/// </summary>
		Finland = 358,
		/// <summary>
		/// Czech
		/// </summary>
		Czech = 420,
		/// <summary>
		/// Taiwan
		/// </summary>
		Taiwan = 886,
		/// <summary>
		/// Lebanon
		/// </summary>
		Lebanon = 961,
		/// <summary>
		/// Jordan
		/// </summary>
		Jordan = 962,
		/// <summary>
		/// Syria
		/// </summary>
		Syria = 963,
		/// <summary>
		/// Iraq
		/// </summary>
		Iraq = 964,
		/// <summary>
		/// Kuwait
		/// </summary>
		Kuwait = 965,
		/// <summary>
		/// Saudi
		/// </summary>
		Saudi = 966,
		/// <summary>
		/// UnitedArabEmirates
		/// </summary>
		UnitedArabEmirates = 971,
		/// <summary>
		/// Israel
		/// </summary>
		Israel = 972,
		/// <summary>
		/// Qatar
		/// </summary>
		Qatar = 974,
		/// <summary>
		/// Iran
		/// </summary>
		Iran = 981
	}
	/// <summary>
	/// Gets the value of Display Mode.
	/// </summary>
	public enum DisplayModeSmartTagDefValue
	{
		/// <summary>
		/// MouseIsPaused display tag.
		/// </summary>
		MouseIsPaused,
		/// <summary>
		/// ShapeIsSelected display tag.
		/// </summary>
		ShapeIsSelected,
		/// <summary>
		/// AllTime display tag.
		/// </summary>
		AllTime,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Gets the enum value of Display Mode.
	/// </summary>
	public enum DisplayModeValue
	{
		/// <summary>
		/// Hides Shape Text.
		/// </summary>
		HidesShapeText,
		/// <summary>
		/// Displays Shape Behind Member Shapes.
		/// </summary>
		DisplaysShapeBehindMemberShapes,
		/// <summary>
		/// Displays Shape Front Member Shapes.
		/// </summary>
		DisplaysShapeFrontMemberShapes,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Gets the enum value of Drawing Resize Type.
	/// </summary>
	public enum DrawingResizeTypeValue
	{
		/// <summary>
		/// DependsOnDrawingSizeType.
		/// </summary>
		DependsOnDrawingSizeType,
		/// <summary>
		/// Automatically.
		/// </summary>
		Automatically,
		/// <summary>
		/// NotAutomatically.
		/// </summary>
		NotAutomatically,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Gets the enum value of Drawing Scle Type
	/// </summary>
	public enum DrawingScaleTypeValue
	{
		/// <summary>
		/// NoScale.
		/// </summary>
		NoScale,
		/// <summary>
		/// ArchitecturalScale.
		/// </summary>
		ArchitecturalScale,
		/// <summary>
		/// CivilEngineeringScale.
		/// </summary>
		CivilEngineeringScale,
		/// <summary>
		/// CustomScale.
		/// </summary>
		CustomScale,
		/// <summary>
		/// MetricScale.
		/// </summary>
		MetricScale,
		/// <summary>
		/// MechanicalEngineeringScale.
		/// </summary>
		MechanicalEngineeringScale,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Gets the enum value of Drawing Size Type.
	/// </summary>
	public enum DrawingSizeTypeValue
	{
		/// <summary>
		/// SameAsPrinter.
		/// </summary>
		SameAsPrinter,
		/// <summary>
		/// FitPageDrawContents.
		/// </summary>
		FitPageDrawContents,
		/// <summary>
		/// Standard.
		/// </summary>
		Standard,
		/// <summary>
		/// CustomPageSize.
		/// </summary>
		CustomPageSize,
		/// <summary>
		/// CustomScaledDrawSize.
		/// </summary>
		CustomScaledDrawSize,
		/// <summary>
		/// MetricIso.
		/// </summary>
		MetricIso,
		/// <summary>
		/// AnsiEngineering.
		/// </summary>
		AnsiEngineering,
		/// <summary>
		/// AnsiArchitectural.
		/// </summary>
		AnsiArchitectural,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Gets the enum value of DynFeedback
	/// </summary>
	public enum DynFeedbackValue
	{
		/// <summary>
		/// RemainStraight.
		/// </summary>
		RemainStraight,
		/// <summary>
		/// ShowThreeLegs.
		/// </summary>
		ShowThreeLegs,
		/// <summary>
		/// ShowFiveLegs.
		/// </summary>
		ShowFiveLegs,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Sets the value for customizing EMF rendering.
	/// </summary>
	public enum EmfRenderSetting
	{
		/// <summary>
		/// Only EMF is enabled. If image does not support EMF, rendering result is undetermined.
		/// </summary>
		EmfOnly,
		/// <summary>
		/// EMF+ is used as much as possible. When images are not supported under EMF+, fallback mechanism detects content and take action automatically.
		/// </summary>
		EmfPlusPrefer
	}
	/// <summary>
	/// Enumerates the supported diagram file formats.
	/// </summary>
	public enum FileFormatType
	{
		/// <summary>
		/// VDX
		/// </summary>
		VDX,
		/// <summary>
		/// VSD
		/// </summary>
		VSD,
		/// <summary>
		/// VSX
		/// </summary>
		VSX,
		/// <summary>
		/// VSS
		/// </summary>
		VSS,
		/// <summary>
		/// VTX
		/// </summary>
		VTX,
		/// <summary>
		/// VST
		/// </summary>
		VST,
		/// <summary>
		/// VDW
		/// </summary>
		VDW,
		/// <summary>
		/// VSDX
		/// </summary>
		VSDX,
		/// <summary>
		/// VSTX
		/// </summary>
		VSTX,
		/// <summary>
		/// VSSX
		/// </summary>
		VSSX,
		/// <summary>
		/// CSV
		/// </summary>
		CSV,
		/// <summary>
		/// Xlsx
		/// </summary>
		Xlsx,
		/// <summary>
		/// Xlsm
		/// </summary>
		Xlsm,
		/// <summary>
		/// Xltx
		/// </summary>
		Xltx,
		/// <summary>
		/// Xltm
		/// </summary>
		Xltm,
		/// <summary>
		/// Xlam
		/// </summary>
		Xlam,
		/// <summary>
		/// TabDelimited
		/// </summary>
		TabDelimited,
		/// <summary>
		/// Html
		/// </summary>
		Html,
		/// <summary>
		/// ODS
		/// </summary>
		ODS,
		/// <summary>
		/// Excel97To2003
		/// </summary>
		Excel97To2003,
		/// <summary>
		/// Excel2003XML
		/// </summary>
		Excel2003XML,
		/// <summary>
		/// Xlsb
		/// </summary>
		Xlsb,
		/// <summary>
		/// Unknown
		/// </summary>
		Unknown = 255,
		/// <summary>
		/// Pdf
		/// </summary>
		Pdf = 22,
		/// <summary>
		/// XPS
		/// </summary>
		XPS,
		/// <summary>
		/// TIFF
		/// </summary>
		TIFF,
		/// <summary>
		/// SVG
		/// </summary>
		SVG,
		/// <summary>
		/// Docx
		/// </summary>
		Docx,
		/// <summary>
		/// Dif
		/// </summary>
		Dif,
		/// <summary>
		/// Doc
		/// </summary>
		Doc,
		/// <summary>
		/// Ppt
		/// </summary>
		Ppt,
		/// <summary>
		/// MapiMessage
		/// </summary>
		MapiMessage,
		/// <summary>
		/// MSEquation
		/// </summary>
		MSEquation,
		/// <summary>
		/// Ole10Native
		/// </summary>
		Ole10Native,
		/// <summary>
		/// Docm
		/// </summary>
		Docm,
		/// <summary>
		/// Dotx
		/// </summary>
		Dotx,
		/// <summary>
		/// Dotm
		/// </summary>
		Dotm,
		/// <summary>
		/// Pptm
		/// </summary>
		Pptm,
		/// <summary>
		/// Potx
		/// </summary>
		Potx,
		/// <summary>
		/// Potm
		/// </summary>
		Potm,
		/// <summary>
		/// Ppsx
		/// </summary>
		Ppsx,
		/// <summary>
		/// Ppsm
		/// </summary>
		Ppsm,
		/// <summary>
		/// Ooxml
		/// </summary>
		Ooxml,
		/// <summary>
		/// VSDM
		/// </summary>
		VSDM,
		/// <summary>
		/// VSSM
		/// </summary>
		VSSM,
		/// <summary>
		/// VSTM
		/// </summary>
		VSTM,
		/// <summary>
		/// XML
		/// </summary>
		XML,
		/// <summary>
		/// SLDX
		/// </summary>
		SLDX,
		/// <summary>
		/// Pptx
		/// </summary>
		Pptx,
		/// <summary>
		/// Bmp
		/// </summary>
		Bmp = 54,
		/// <summary>
		/// Emf
		/// </summary>
		Emf = 258,
		/// <summary>
		/// Wmf
		/// </summary>
		Wmf,
		/// <summary>
		/// Jpg
		/// </summary>
		Jpg = 261,
		/// <summary>
		/// Png
		/// </summary>
		Png,
		/// <summary>
		/// Gif
		/// </summary>
		Gif = 322
	}
	/// <summary>
	/// Enumerates the available fill style.
	/// </summary>
	public enum FillType
	{
		/// <summary>
		/// Automatic fill style.
		/// </summary>
		Automatic,
		/// <summary>
		/// None fill style.
		/// </summary>
		None,
		/// <summary>
		/// Solid fill style.
		/// </summary>
		Solid,
		/// <summary>
		/// Gradient fill style.
		/// </summary>
		Gradient,
		/// <summary>
		/// Texture fill style.
		/// </summary>
		Texture,
		/// <summary>
		/// Pattern fill style.
		/// </summary>
		Pattern
	}
	/// <summary>
	/// Specifies manner in which the font is provided.
	/// </summary>
	public enum FontSourceType
	{
		/// <summary>
		/// Font is directly specified by path to font file.
		/// </summary>
		FontFile,
		/// <summary>
		/// Font is read out of Fonts folder.
		/// </summary>
		FontsFolder,
		/// <summary>
		/// Font is described further by user with his data and type.
		/// </summary>
		MemoryFont
	}
	/// <summary>
	/// Gets the enum value of Foreign Type
	/// </summary>
	public enum ForeignType
	{
		/// <summary>
		/// Object data
		/// </summary>
		Object = 4,
		/// <summary>
		/// EnhMetafile
		/// </summary>
		EnhMetafile = 8,
		/// <summary>
		/// Metafile
		/// </summary>
		Metafile = 0x10,
		/// <summary>
		/// Bitmap
		/// </summary>
		Bitmap = 0x20,
		/// <summary>
		/// Ink
		/// </summary>
		Ink = 0x40,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Enumerator from X Y origin X Y cell.
	/// </summary>
	public enum FromPartValue
	{
		/// <summary>
		/// None from part.
		/// </summary>
		None,
		/// <summary>
		/// LeftEdge from part.
		/// </summary>
		LeftEdge,
		/// <summary>
		/// CenterEdge from part.
		/// </summary>
		CenterEdge,
		/// <summary>
		/// RightEdge from part.
		/// </summary>
		RightEdge,
		/// <summary>
		/// BottomEdge from part.
		/// </summary>
		BottomEdge,
		/// <summary>
		/// MiddleEdge from part.
		/// </summary>
		MiddleEdge,
		/// <summary>
		/// TopEdge from part.
		/// </summary>
		TopEdge,
		/// <summary>
		/// BeginXCell from part.
		/// </summary>
		BeginXCell,
		/// <summary>
		/// BeginYCell from part.
		/// </summary>
		BeginYCell,
		/// <summary>
		/// BeginXOrBeginYPoint from part.
		/// </summary>
		BeginXOrBeginYPoint,
		/// <summary>
		/// EndXCell from part.
		/// </summary>
		EndXCell,
		/// <summary>
		/// EndYCell from part.
		/// </summary>
		EndYCell,
		/// <summary>
		/// EndXOrEndYPoint from part.
		/// </summary>
		EndXOrEndYPoint,
		/// <summary>
		/// ControlPoint from part.
		/// </summary>
		ControlPoint = 100,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Indicates which aspects of a drawing to which shapes can be glued.
	/// </summary>
	[Flags]
	public enum GlueSettings
	{
		/// <summary>
		/// Shapes cannot be glued.
		/// </summary>
		None = 0x0,
		/// <summary>
		/// Shapes can be glued to one another along horizontal- and vertical-
		///             alignment dimension lines.
		/// </summary>
		Guides = 0x1,
		/// <summary>
		/// Shapes can be glued to one another by their selection handles.
		/// </summary>
		Handles = 0x2,
		/// <summary>
		/// Shapes can be glued to the vertices of other shapes.
		/// </summary>
		Vertices = 0x4,
		/// <summary>
		/// Shapes can be glued to specific points on other shapes.
		/// </summary>
		ConnectionPoints = 0x8,
		/// <summary>
		/// Shapes can be glued to the geometry of another shape.
		/// </summary>
		Geometry = 0x20,
		/// <summary>
		/// Gluing is disabled. Regardless of the other settings, glue settings are disabled. Specify this constant to freeze all current glue settings.
		/// </summary>
		Disabled = 0x8000,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Determines Glue Settings value
	/// </summary>
	[Flags]
	public enum GlueSettingsValue
	{
		/// <summary>
		/// Gluing is Enabled
		/// </summary>
		GlueIsEnabled = 0x0,
		/// <summary>
		/// Shapes can be glued to one another along horizontal- 
		/// and vertical-alignment dimension lines.
		/// </summary>
		GlueToGuides = 0x1,
		/// <summary>
		/// Shapes can be glued to one another by their selection handles.
		/// </summary>
		GlueToHandles = 0x2,
		/// <summary>
		/// Shapes can be glued to the vertices of other shapes.
		/// </summary>
		GlueToVertices = 0x4,
		/// <summary>
		/// Shapes can be glued to specific points on other shapes.
		/// </summary>
		GlueToConnectionPoints = 0x8,
		/// <summary>
		/// Shapes can be glued to the geometry of another shape.
		/// </summary>
		GlueToGeometry = 0x20,
		/// <summary>
		/// Gluing is disabled. Regardless of the other settings, glue settings are disabled. 
		/// Specify this constant to freeze all current glue settings.
		/// </summary>
		GlueIsDisabled = 0x8000,
		/// <summary>
		/// Undefined value. Constant(s) are not supported.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Default Glue Type Value
	/// </summary>
	public enum GlueTypeValue
	{
		/// <summary>
		/// AllowDynamicGlueForDynamicConnector
		/// </summary>
		AllowDynamicGlueForDynamicConnector = 0x0,
		/// <summary>
		/// AllowDynamicGlue2002
		/// </summary>
		AllowDynamicGlue2002 = 0x1,
		/// <summary>
		/// AllowDynamicGlue
		/// </summary>
		AllowDynamicGlue = 0x2,
		/// <summary>
		/// NotAllowDynamicGlue
		/// </summary>
		NoAllowDynamicGlue = 0x4,
		/// <summary>
		/// NotAllow2DShape
		/// </summary>
		NoAllow2DShape = 0x8,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
	/// <summary>
	/// Constants for XML
	/// </summary>
	public enum GluedShapesFlags
	{
		/// <summary>
		/// GluedShapesAll1D
		/// </summary>
		GluedShapesAll1D,
		/// <summary>
		/// GluedShapesIncoming1D
		/// </summary>
		GluedShapesIncoming1D,
		/// <summary>
		/// GluedShapesOutgoing1D
		/// </summary>
		GluedShapesOutgoing1D,
		/// <summary>
		/// GluedShapesAll2D
		/// </summary>
		GluedShapesAll2D,
		/// <summary>
		/// GluedShapesIncoming2D
		/// </summary>
		GluedShapesIncoming2D,
		/// <summary>
		/// GluedShapesOutgoing2D
		/// </summary>
		GluedShapesOutgoing2D
	}
	/// <summary>
	/// Enumerates the gradient direction.
	/// </summary>
	public enum GradientDirectionType
	{
		/// <summary>
		/// Linear gradient direction from upper left corner.
		/// </summary>
		FromUpperLeftCorner,
		/// <summary>
		/// Linear gradient direction from upper right corner.
		/// </summary>
		FromUpperRightCorner,
		/// <summary>
		/// Linear gradient direction from lower left corner.
		/// </summary>
		FromLowerLeftCorner,
		/// <summary>
		/// Linear gradient direction from lower right corner.
		/// </summary>
		FromLowerRightCorner,
		/// <summary>
		/// Linear gradient direction from center.
		/// </summary>
		FromCenter,
		/// <summary>
		/// Unknown Gradient Direction.
		/// </summary>
		Unknown
	}
	/// <summary>
	/// Captures the gradient fill direction within the rectangular area.
	/// </summary>
	public enum GradientFillDir
	{
		/// <summary>
		/// Top left corner direction of gradient (linear) fill
		/// </summary>
		Linear,
		/// <summary>
		/// Botton right propagation corner direction of radial gradient fill
		/// </summary>
		RadialFromBottomRight,
		/// <summary>
		/// Botton left propagation corner direction of radial gradient fill
		/// </summary>
		RadialFromBottomLeft,
		/// <summary>
		/// Central propagation direction of radial gradient fill
		/// </summary>
		RadialFromCenter,
		/// <summary>
		/// Bottom center propagation direction of radial gradient fill
		/// </summary>
		RadialFromCenterBottom,
		/// <summary>
		/// Top center propagation direction of radial gradient fill
		/// </summary>
		RadialFromCenterTop,
		/// <summary>
		/// Top right propagation direction of radial gradient fill
		/// </summary>
		RadialFromTopRight,
		/// <summary>
		/// Top left propagation direction of radial gradient fill
		/// </summary>
		RadialFromTopLeft,
		/// <summary>
		/// Bottom right propagation direction of rectangular gradient fill
		/// </summary>
		RectangleFromBottomRight,
		/// <summary>
		/// Bottom left propagation direction of rectangular gradient fill
		/// </summary>
		RectangleFromBottomLeft,
		/// <summary>
		/// Central direction of rectangular gradient fill
		/// </summary>
		RectangleFromCenter,
		/// <summary>
		/// Top right propagation of rectangular gradient fill
		/// </summary>
		RectangleFromTopRight,
		/// <summary>
		/// Top left propagation direction of rectangular gradient fill
		/// </summary>
		RectangleFromTopLeft,
		/// <summary>
		/// General gradient fill with user defined path of points.
		/// </summary>
		Path
	}
	/// <summary>
	/// Enumerates Diagram Gradient Fill Type
	/// </summary>
	public enum GradientFillType
	{
		/// <summary>
		/// Linear Gradient Fill
		/// </summary>
		Linear,
		/// <summary>
		/// Radial Gradient Fill
		/// </summary>
		Radial,
		/// <summary>
		/// Rectangle Gradient Fill
		/// </summary>
		Rectangle,
		/// <summary>
		/// Path Gradient Fill
		/// </summary>
		Path
	}
	/// <summary>
	/// Enumerates Diagram Gradient Style Type
	/// </summary>
	public enum GradientStyleType
	{
		/// <summary>
		/// Diagnoal Down
		/// </summary>
		DiagonalDown,
		/// <summary>
		/// Diagonal Up
		/// </summary>
		DiagonalUp,
		/// <summary>
		/// From Center
		/// </summary>
		FromCenter,
		/// <summary>
		/// From Corner
		/// </summary>
		FromCorner,
		/// <summary>
		/// Horizontal
		/// </summary>
		Horizontal,
		/// <summary>
		/// Vertical
		/// </summary>
		Vertical,
		/// <summary>
		/// Unknown Gradient Style
		/// </summary>
		Unknown
	}
	/// <summary>
	/// Gets the enum value of Grid Density.
	/// </summary>
	public enum GridDensityValue
	{
		/// <summary>
		/// Fixed
		/// </summary>
		Fixed,
		/// <summary>
		/// Coarse
		/// </summary>
		Coarse = 2,
		/// <summary>
		/// Normal
		/// </summary>
		Normal = 4,
		/// <summary>
		/// Fine
		/// </summary>
		Fine = 8,
		/// <summary>
		/// Undefined value.
		/// </summary>
		Undefined = int.MinValue
	}
}
