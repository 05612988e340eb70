/*
 * Declares contracts with no bodies: drawing and transform targets, font and glyph queries, byte
 * and string output sinks, signature checking, culture-aware value parsing, record collections and
 * several COM-visible interfaces tagged with DOM names. Two enums sit among them, listing font
 * file kinds and typed image data kinds. Nothing here holds state or runs code, so behaviour, call
 * order and null handling all come from the implementing classes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


/// <summary>
/// Offers both single-matrix and matrix-array overloads for DrawTransformed and MultiplyTransform,
/// so callers can pass a whole chain of transforms in one call.
/// </summary>
internal interface IGraphicsDrawer
{
	void DrawTransformed(Matrix p0, SizeF p1, RectangleF p2);
	void DrawTransformed(Matrix[] p0, SizeF p1, RectangleF p2);
	void Reset();
	void MultiplyTransform(Matrix[] p0);
	void MultiplyTransform(Matrix p0);
	void EndFrame();
	void DrawText(string p0, string p1, int p2, string p3, int p4, Color p5);
	void DrawGrid(int p0, int p1, int p2, int p3, int[][] p4, string p5);
	void DrawRectangle(Rectangle p0);
	void FillRectangle(Rectangle p0, Brush p1);
	void DrawBorder(Rectangle p0, fdp p1, fdp p2, fdp p3, fdp p4);
	void DrawLine(Point p0, Point p1, int p2, Color p3, iyj p4);
	void DrawImage(string p0, Rectangle p1);
	void DrawImage(System.Xml.XmlDocument p0, Rectangle p1);
}
internal interface IDoubleFunction
{
	double Evaluate(double p0);
}
internal interface IValueHolder2
{
	int GetIndex();
	void SetIndex(int p0);
	int GetOffset();
	void SetOffset(int p0);
	int GetLength();
	void SetLength(int p0);
	int GetDepth();
	void SetDepth(int p0);
	int GetLevel();
	void SetLevel(int p0);
	string GetLabel();
	void SetLabel(string p0);
}

/// <summary>
/// ComVisible(true) exposes this interface to COM clients, and the DomProperty strings tie the type
/// and each member to a DOM name.
/// </summary>
[ComVisible(true)]
[InteropMarker]
[DomProperty("CSSValueList")]
[ComVersionAttribute(ComVersion.Version3)]
internal interface ICssValueList
{
	[DomProperty("length")]
	int Length
	{
		get;
	}
	/// <summary>
	/// IndexerName("Item") makes the compiled indexer property be called Item, which is the name
	/// COM and other .NET languages see instead of the default.
	/// </summary>
	[IndexerName("Item")]
	[DomProperty("item")]
	CssValue this[int p0]
	{
		get;
	}
}

internal delegate void ActionCallback();

[ComVisible(true)]
[InteropMarker]
[DomProperty("CSSMarginRule")]
[ComVersionAttribute(ComVersion.Version3)]
internal interface ICssMarginRule : ICssRule
{
	[DomProperty("name")]
	string Name
	{
		get;
	}
	[DomProperty("style")]
	ICssStyleDeclaration Style
	{
		get;
	}
}

internal interface INameProvider3
{
	string GetDisplayName();
}
internal interface ISignatureVerifier : IDisposable
{
	bool VerifySignature(byte[] p0, byte[] p1);
	DraneZo.Security.SignatureAlgorithmType GetAlgorithm();
	int GetKeyLength();
}
internal interface IDoubleSettings
{
	void Initialize(bhl p0, IMeasureProvider p1);
	void SetOpacity(double p0);
	void SetScale(double p0);
	void SetTarget(bhl p0);
	double GetOpacity();
	void SetRotation(double p0);
	double GetScale();
	void SetOffsetX(double p0);
	double GetOffsetX();
	void SetOffsetY(double p0);
	double GetOffsetY();
	void SetWidth(double p0);
	double GetWidth();
}
internal interface IGlyphLookup
{
	/// <summary>
	/// The ref parameter lets an implementation write a result back into the caller's variable,
	/// while the bool return reports whether the lookup succeeded.
	/// </summary>
	bool TryLookup(uxx p0, ref int p1);
}
internal interface IDocumentSource
{
	qur GetSource();
	dem GetTarget();
}
/// <summary>
/// Any implementer must also satisfy IDimensionHolder, IDataReader and IDisposable, so holders of
/// this type can dispose it.
/// </summary>
internal interface IFlaggedResource : IDimensionHolder, IDataReader, IDisposable
{
	bool IsEnabled();
	void SetEnabled(bool p0);
}
internal interface ICultureFormatter
{
	void SetCulture(CultureInfo p0);
	nom FormatValue(string p0, IStringTable2 p1);
	void SetPattern(string p0);
	nom ParseValue(string p0, IStringTable2 p1);
	nom TryParseValue(string p0, IStringTable2 p1);
	void ClearCache();
}
internal interface IRecordSource
{
	zvm GetRecords();
	void AddRecord(jiu p0);
	string GetName();
	xxo FindRecord(IResultProvider p0);
	void RemoveRecord(IResultProvider p0);
	int GetRecordCount();
	ActionElement GetAction(int p0);
}
internal interface IRefreshable2
{
	void Refresh();
}

internal abstract class NodeVisitorBase : aakh
{
	internal abstract void Visit(RecordItem p0);
}
/// <summary>
/// The "in" modifier makes T contravariant, so an IPairDistance&lt;object&gt; can be passed
/// wherever an IPairDistance&lt;string&gt; is expected.
/// </summary>
internal interface IPairDistance<in T>
{
	double Distance(T p0, T p1);
}
internal interface IAttributeSource
{
	byte GetFlags();
	string GetName();
	string GetValue();
	object GetContext();
	object GetState();
	emz GetOwner();
}
/// <summary>
/// Both navigation steps are methods returning ElementRef2, while the reference node and the
/// pointer-before flag are read-only properties.
/// </summary>
[ComVisible(true)]
[InteropMarker]
[DomProperty("NodeIterator")]
[ComVersionAttribute(ComVersion.Version3)]
internal interface INodeIterator : INodeIterator2, IDisposable
{
	[DomProperty("referenceNode")]
	ElementRef2 ReferenceNode
	{
		get;
	}
	[DomProperty("pointerBeforeReferenceNode")]
	bool PointerBeforeReference
	{
		get;
	}
	[DomProperty("nextNode")]
	ElementRef2 NextNode();
	[DomProperty("previousNode")]
	ElementRef2 PreviousNode();
	[DomProperty("detach")]
	void Detach();
}
internal interface IVersionedStore : ozj
{
	vsr GetSnapshot();
	void SetSnapshot(vsr p0);
	ElementRef GetMetadata();
}
internal interface IFontProperties
{
	System.Collections.Generic.Dictionary<string, kbm> GetGlyphMap();
	string[] GetFamilyNames();
	string GetFontName();
	int GetAscent();
	string GetPostScriptName();
	int GetUnitsPerEm();
	Font ToSystemFont();
	float GetSize();
	FontStyle GetStyle();
	Matrix GetTransform();
	TextStyleBase Clone();
	TextStyleBase Derive(float p0);
	TextStyleBase Derive(float p0, FontStyle p1);
	TextStyleBase Derive(FontStyle p0);
	TextStyleBase Derive(Matrix p0);
	float GetCharWidth(char p0);
	GraphicsPath GetGlyphPath(char p0, float p1, float p2);
}
internal interface IFlushable
{
	void Finish();
}
/// <summary>
/// Values are implicit, so Ttf is 0 and Otf is 3; reordering members changes the stored numbers.
/// </summary>
internal enum FontFileType
{
	Ttf,
	Type1,
	Cff,
	Otf
}
internal interface IEncodingResolver
{
	eyq ResolveEncoding(DataKey p0);
}
internal interface ICanvasDrawer
{
	void Draw(rpb p0);
	void Draw(vpx p0);
	void Draw(IDocumentSource2 p0);
}
internal interface IStringSink
{
	void Write(string p0);
	void WriteLine(string p0);
}
/// <summary>
/// Mixes a ReadByte call with the write overloads and inherits IDisposable, so one object both
/// reads and writes and must be disposed.
/// </summary>
internal interface IBinaryWriter : IDisposable, IStreamAccessor
{
	byte ReadByte();
	void Write(string p0);
	void Write(byte p0);
	void Write(byte[] p0);
	void Write(char p0);
	void Write(char[] p0);
	void Write(byte[] p0, int p1, int p2);
	void WriteLine(string p0);
}
internal interface ITypeDescriptor
{
	int GetSize();
	Type GetElementType();
}
/// <summary>
/// The 29 members take implicit values 0 to 28 in alphabetical order, so inserting one renumbers
/// every later member. Each numeric kind except SBYTE comes in plain, ARRAY, BOX and XY forms.
/// </summary>
internal enum ImageDataKind
{
	ATTR_UBYTE,
	ATTR_UINT16,
	EMBEDDED_DATA,
	EMBEDDED_DATA_BYTE,
	REAL32,
	REAL32_ARRAY,
	REAL32_BOX,
	REAL32_XY,
	SBYTE,
	SINT16,
	SINT16_ARRAY,
	SINT16_BOX,
	SINT16_XY,
	SINT32,
	SINT32_ARRAY,
	SINT32_BOX,
	SINT32_XY,
	UBYTE,
	UBYTE_ARRAY,
	UBYTE_BOX,
	UBYTE_XY,
	UINT16,
	UINT16_ARRAY,
	UINT16_BOX,
	UINT16_XY,
	UINT32,
	UINT32_ARRAY,
	UINT32_BOX,
	UINT32_XY
}
internal interface IPathBuilder4
{
	void MoveTo(double p0, double p1);
	void AddSegment(Matrix2 p0);
	ytd GetEndPoint();
}
internal interface IStringTransformer
{
	string Transform(string p0);
}
internal interface IRevisionTracker : IRangeSet
{
	int GetCount();
	void Commit();
	void Rollback();
}

/// <summary>
/// Marked ComVersion.Version2, unlike the Version3 DOM interfaces above.
/// </summary>
[ComVersionAttribute(ComVersion.Version2)]
internal interface IResourceLoader2
{
	/// <summary>
	/// The three Load overloads differ only in their second argument: an IStreamProvider, a string
	/// or a Stream, and all return the same pkj&lt;pve.pvf, bcq&gt; type.
	/// </summary>
	pkj<pve.pvf, bcq> Load(bcq p0, IStreamProvider p1);
	pkj<pve.pvf, bcq> Load(bcq p0, string p1);
	pkj<pve.pvf, bcq> Load(bcq p0, Stream p1);
}
internal interface IStringAppender
{
	void Append(string p0);
}
