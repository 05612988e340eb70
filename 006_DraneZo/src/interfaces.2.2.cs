/*
 * Declares internal contracts for the program: interfaces, abstract classes whose members are all
 * abstract, enums and one delegate, and no member here has a body. Behaviour, shared state and any
 * required order of calls therefore live in the classes that implement or derive from these types.
 * The contracts refer to one another. For example, a batch handler is constrained to pair sources,
 * which in turn return text runs, and several getters hand back node lists or property
 * dictionaries declared elsewhere. Some interfaces carry attributes such as ComVisible, DomName,
 * Config and IndexerName that affect how they are exposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using DraneZo;

/// <summary>
/// Pages collection.
/// </summary>
internal interface IPageSequence : IEnumerable<Page>, IEnumerator<Page>
{
	/// <summary>
	/// Extending both IEnumerable&lt;Page&gt; and IEnumerator&lt;Page&gt; makes one object act as
	/// its own sequence and its own cursor. Through IEnumerator&lt;Page&gt; it must also implement
	/// Current, MoveNext, Reset and Dispose.
	/// </summary>
	int PageCount();
	int CurrentPageIndex();
	/// <summary>
	/// PrintPages takes a PrintRange together with explicit from and to page numbers, and nothing
	/// here says which one wins if they disagree.
	/// </summary>
	void PrintPages(DraneZo.Printing.PrintRange range, int fromPage, int toPage);
}

internal interface IRenderSettings2
{
	void ApplyStyle(TextAlignment alignment);
	Annotation2 GetStyle();
	double GetLeftMargin();
	void SetLeftMargin(double margin);
	double GetRightMargin();
	void SetRightMargin(double margin);
	/// <summary>
	/// The paper size comes back as an IMetricsProvider, not as a plain width and height pair.
	/// </summary>
	IMetricsProvider GetPaperSize();
	bool IsLandscape();
	void SetLandscape(bool landscape);
}

internal interface IFontMapping
{
	void ReplaceFont(DraneZo.Text.Font oldFont, DraneZo.Text.Font newFont);
	bool HasReplacements();
	IPageLayout3 GetMappingState();
}

/// <summary>
/// A concrete subclass must implement both queries below in addition to anything that ResourceNode
/// requires.
/// </summary>
internal abstract class ResourceBase : ResourceNode
{
	public abstract bool IsReadOnly();
	public abstract ParagraphTextBlock GetOwner();
}

/// <summary>
/// The two ConvertGlyph overloads differ only by the trailing GlyphOptions argument, and every
/// implementer must supply both.
/// </summary>
internal interface IGlyphFactory {
	ConvertedGlyph ConvertGlyph(IElementNode element, bool flag);
	ConvertedGlyph ConvertGlyph(IElementNode element, bool flag, GlyphOptions options);
}

internal interface IWeightSetter {
	/// <summary>
	/// The weight is a short, so a caller holding an int must narrow it into -32768..32767 before
	/// calling.
	/// </summary>
	void SetWeight(short weight);
}

internal interface ILookupTable
{
	string GetName();
	string GetValue();
	string GetLabel();
	int GetCount();
	/// <summary>
	/// IndexerName emits the indexer as a property called Item, which is also the compiler's
	/// default. The indexer is get-only and positional, while Lookup addresses entries by string
	/// key.
	/// </summary>
	[IndexerName("Item")]
	IMetadataSource this[int index] { get; }
	IMetadataSource Lookup(string key);
}

internal interface IToggleable3
{
	bool IsEnabled();
}

/// <summary>
/// Because the verifier is IDisposable, whoever creates one should dispose it, for example with a
/// using block.
/// </summary>
internal interface ISignatureVerifier : IDisposable
{
	bool VerifySignature(byte[] data, byte[] signature);
	DraneZo.Security.SignatureAlgorithmType GetAlgorithm();
	int GetHashLength();
}

/// <summary>
/// ICloneable.Clone returns object, so a cloned text state has to be cast back to ITextState before
/// use.
/// </summary>
internal interface ITextState : IGraphicsState, IStyleObserver, ICloneable, IDisposable
{
	double GetLineWidth();
	void SetLineWidth(double width);
	double GetCharSpacing();
	void SetCharSpacing(double spacing);
	double GetWordSpacing();
	void SetWordSpacing(double spacing);
	IDocumentNode2 GetFillColor();
	void SetFillColor(IDocumentNode2 color);
	double GetHorizontalScale();
	void SetHorizontalScale(double scale);
	DraneZo.Text.TextRenderingMode GetRenderingMode();
	void SetRenderingMode(DraneZo.Text.TextRenderingMode mode);
	double GetRise();
	void SetRise(double rise);
	double GetLeading();
	void SetLeading(double leading);
	IMatrixTransform GetTextMatrix();
	IMatrixTransform GetLineMatrix();
	object GetTag();
	void SetTag(object tag);
	/// <summary>
	/// Transform takes a matrix and returns a matrix, leaving it to the implementer whether it
	/// combines the input with the text state or replaces it.
	/// </summary>
	IMatrixTransform Transform(IMatrixTransform matrix);
}

/// <summary>
/// Only abstract members are declared, so every derived font handle must implement all of them,
/// including the four Derive overloads and Clone.
/// </summary>
internal abstract class FontHandle : IFontInfo
{
	/// <summary>
	/// SpecialName flags these methods for special handling by tools and the runtime, but C#
	/// callers still invoke them as ordinary methods with parentheses.
	/// </summary>
	[SpecialName]
	public abstract int GlyphCount();
	[SpecialName]
	public abstract int UnitsPerEm();
	[SpecialName]
	public abstract string FontName();
	[SpecialName]
	public abstract string FilePath();
	[SpecialName]
	public abstract string[] FeatureNames();
	[SpecialName]
	public abstract Dictionary<string, IMeasure> Metadata();
	/// <summary>
	/// Pattern is overloaded as a getter and setter pair. Being internal abstract, it can only be
	/// overridden by classes in the same assembly.
	/// </summary>
	internal abstract FontMeasurer Pattern();
	internal abstract void Pattern(FontMeasurer measurer);
	[SpecialName]
	public abstract System.Drawing.Font BaseFont();
	[SpecialName]
	public abstract System.Drawing.Drawing2D.Matrix TransformMatrix();
	[SpecialName]
	public abstract float PointSize();
	[SpecialName]
	public abstract System.Drawing.FontStyle Style();
	/// <summary>
	/// Derive is overloaded by size, by style, by both, or by a transform matrix, and each overload
	/// returns a FontHandle.
	/// </summary>
	public abstract FontHandle Derive(float size);
	public abstract FontHandle Derive(System.Drawing.FontStyle style);
	public abstract FontHandle Derive(float size, System.Drawing.FontStyle style);
	public abstract FontHandle Derive(System.Drawing.Drawing2D.Matrix matrix);
	public abstract float GetCharWidth(char character);
	/// <summary>
	/// GraphicsPath is disposable, so whoever ends up owning the returned path must dispose it.
	/// </summary>
	public abstract System.Drawing.Drawing2D.GraphicsPath GetCharPath(char character, float x, float y);
	/// <summary>
	/// Unlike ICloneable, Clone is typed as FontHandle, so no cast is needed.
	/// </summary>
	public abstract FontHandle Clone();
}

/// <summary>
/// Every method returns IPathBuilder5, which allows calls to be chained, as in MoveTo(0,
/// 0).LineTo(10, 0).ClosePath().
/// </summary>
internal interface IPathBuilder5 : IWorkspace
{
	/// <summary>
	/// CurveTo, QuadTo and ArcTo each take two coordinate pairs, while CubicTo takes three.
	/// </summary>
	IPathBuilder5 CurveTo(double x1, double y1, double x2, double y2);
	IPathBuilder5 LineTo(double x, double y);
	IPathBuilder5 MoveTo(double x, double y);
	IPathBuilder5 CubicTo(double x1, double y1, double x2, double y2, double x3, double y3);
	IPathBuilder5 QuadTo(double x1, double y1, double x2, double y2);
	IPathBuilder5 ArcTo(double x1, double y1, double x2, double y2);
	IPathBuilder5 ClosePath();
	IPathBuilder5 FillPath();
	IPathBuilder5 StrokePath();
	IPathBuilder5 ReversePath();
	/// <summary>
	/// The interface itself enforces no pairing of SaveState with RestoreState, or of the Begin and
	/// End calls; any such rule belongs to the implementer.
	/// </summary>
	IPathBuilder5 SaveState();
	IPathBuilder5 RestoreState();
	IPathBuilder5 BeginGroup();
	IPathBuilder5 EndGroup();
	IPathBuilder5 BeginLayer();
	IPathBuilder5 EndLayer();
	IPathBuilder5 CommitPath();
	IPathBuilder5 DiscardPath();
}

/// <summary>
/// The delegate receives a function name, a target element and an argument array, and returns a
/// single ModelElement.
/// </summary>
internal delegate ModelElement FunctionInvoker(string name, ModelElement target, ModelElement[] arguments);

internal interface ISettingsProvider
{
	RenderSettings GetSettings();
	StyleSheetInfo GetStyleSheet();
}

/// <summary>
/// IImageReader is disposable, and callers should release it when they finish reading.
/// </summary>
internal interface IImageReader : IDisposable
{
	int GetWidth();
	int GetHeight();

	ColorSpace2 GetSource();
	void ReadPixels(ushort[] pixels);
	/// <summary>
	/// ReadSample returns the sample as a byte and reports its coordinates through out parameters,
	/// which every implementation must assign before it returns normally.
	/// </summary>
	byte ReadSample(out int x, out int y);
	void Rewind();
	void SkipRow();
	void Advance();
	bool HasMore();
}

#region Enum ColorSpaceSignature
/// <summary>
/// Each value packs four ASCII characters into a uint, with the first character in the most
/// significant byte. For example, CmykData 0x434D594B splits into 0x43, 0x4D, 0x59 and 0x4B.
/// </summary>
internal enum ColorSpaceSignature : uint
{
	XyzData     = 0x58595A20, // ASCII 'XYZ ', XYZ space, CIE XYZ (PCS) 
	LabData     = 0x4C616220, // ASCII 'Lab ', XYZ space, CIELAB (PCS) 
	LuvData     = 0x4C757620, // ASCII 'Luv ', LUV space, CIEL*uv 
	YCbCrData   = 0x59436272, // ASCII 'YCbr', YCbCr space
	YxyData     = 0x59787920, // ASCII 'Yxy ', Yxy space
	RgbData     = 0x52474220, // ASCII 'RGB ', RGB space
	GrayData    = 0x47524159, // ASCII 'GRAY', Gray space
	HsvData     = 0x48535620, // ASCII 'HSV ', HSV space
	HlsData     = 0x484C5320, // ASCII 'HLS ', HLS space
	CmykData    = 0x434D594B, // ASCII 'CMYK', CMYK space
	CmyData     = 0x434D5920, // ASCII 'CMY ', CMY space
	N2ColorData = 0x32434C52, // ASCII '2CLR', generic 2-colour space 
	N3ColorData = 0x33434C52, // ASCII '3CLR', generic 3-colour space 
	N4ColorData = 0x34434C52, // ASCII '4CLR', generic 4-colour space 
	N5ColorData = 0x35434C52, // ASCII '5CLR', generic 5-colour space 
	N6ColorData = 0x36434C52, // ASCII '6CLR', generic 6-colour space 
	N7ColorData = 0x37434C52, // ASCII '7CLR', generic 7-colour space 
	N8ColorData = 0x38434C52, // ASCII '8CLR', generic 8-colour space 
	N9ColorData = 0x39434C52, // ASCII '9CLR', generic 9-colour space 
	N10CcolorData = 0x41434C52, // ASCII 'ACLR', generic 10-colour space 
	N11ColorData = 0x42434C52, // ASCII 'BCLR', generic 11-colour space 
	N12ColorData = 0x43434C52, // ASCII 'CCLR', generic 12-colour space 
	N13ColorData = 0x44434C52, // ASCII 'DCLR', generic 13-colour space 
	N14ColorData = 0x45434C52, // ASCII 'ECLR', generic 14-colour space 
	N15ColorData = 0x46434C52, // ASCII 'FCLR', generic 15-colour space 
	NamedData    = 0x6E6D636C, // ASCII 'nmcl', Named color space
	UnknownData  = 0x3f3f3f3f // For unknow color spaces, looks like 4 '?' in a row, 
}
#endregion

internal interface IGraphicsSink2
{
	void Reset();
	/// <summary>
	/// The glyph and position arrays are passed separately, and nothing here checks that their
	/// lengths agree.
	/// </summary>
	void DrawGlyphs(char[] glyphs, int[] xPositions, int[] yPositions, bool flag);
	void DrawLine(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end, bool flag);
	void DrawPolygon(float[] points, bool flag);
	void DrawArc(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end, bool flag);
	void DrawRectangle(System.Drawing.RectangleF bounds, bool flag);
	void FillRectangle(System.Drawing.RectangleF bounds, bool flag);
	void DrawEllipse(System.Drawing.RectangleF bounds, float radiusX, float radiusY, bool flag);
	void DrawGradient(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end, bool flag);
	void SetFont(FontHandle2 font);
	bool IsClipped();
}

internal interface IResourceHandle2
{
	/// <summary>
	/// The CanRead, CanWrite and CanSeek flags mirror the capability checks of System.IO.Stream.
	/// </summary>
	bool CanRead();
	bool CanWrite();
	bool CanSeek();
	bool IsOpen();
	object GetValue();
	string GetName();
	Stream GetStream();
}

internal interface IValueConverter4
{
	[Exclude(true)]
	TextFormat Convert(Location location);
	/// <summary>
	/// Clone is typed as IValueConverter4, so callers get a converter back without casting.
	/// </summary>
	IValueConverter4 Clone();
}

#region Enum Severity
/// <summary>
/// Enum for severity of the remark.
/// </summary>
internal enum Severity
{
	/// <summary>Critical severity</summary>
	Critical = 4,
	/// <summary>High severity</summary>
	High = 3,
	/// <summary>Medium severity</summary>
	Medium = 2,
	/// <summary>Low severity</summary>
	Low = 1
}
#endregion

#region Class Evaluator2
/// <summary>
/// Evaluate returns object, so callers must cast or unbox the result to the type they expect.
/// </summary>
internal abstract class Evaluator2
{
	public abstract object Evaluate(EvaluationContext context, ExpressionNode expression);
}
#endregion

internal interface IDescribed
{
	string GetDescription();
}

/// <summary>
/// T is unconstrained, so Value can return a value type without boxing, on top of whatever
/// IValueHolder2 and ICompletable2 expose.
/// </summary>
internal interface IValueHolder5<T> : IValueHolder2, ICompletable2
{
	[SpecialName] T Value();
}

#region Enum MarkupFormat
/// <summary>
/// Output HTML format.
/// </summary>
internal enum MarkupFormat
{
	/// <summary>
	/// Xhtml is 0, so default(MarkupFormat) and any field that is never assigned both mean Xhtml.
	/// </summary>
	Xhtml = 0,
	Html5 = 1,
}
#endregion

#region Class Formatter
internal abstract class Formatter
{
	internal abstract void WriteOutput(OutputWriter writer, bool flag);
}
#endregion

#region Interface IValidatable2
internal interface IValidatable2
{
	bool IsValid();
}
#endregion

#region Interface IValueResolver2
internal interface IValueResolver2
{
	/// <summary>
	/// Because the resolver receives another IValueResolver2 as next, an implementation can hand
	/// the request on instead of resolving it itself.
	/// </summary>
	object ResolveValue(IHasSource source, Type type, ResolutionContext context, IValueResolver2 next);
}
#endregion

#region Enum TokenKind
/// <summary>
/// Represents expression parts types.
/// </summary>
internal enum TokenKind
{
	/// <summary>
	/// Represents Unknown expression type.
	/// </summary>
	Unknown = 0,
	/// <summary>
	/// Represents Identifier expression type.
	/// </summary>
	Identifier,
	/// <summary>
	/// Represents Text expression type.
	/// </summary>
	Text
}
#endregion

#region Interface IPropertyBag
/// <summary>
/// Keys are plain objects in a Dictionary&lt;object, object&gt;, so they are matched by Equals and
/// GetHashCode. Strings and boxed numbers therefore match by value, and other objects match by
/// reference unless they override these methods.
/// </summary>
internal interface IPropertyBag
{
	string GetName();
	PropertyScope GetParent();
	void SetProperties(Dictionary<object, object> properties);
	void SetProperty(object key, object value);
	Dictionary<object, object> GetProperties();
	object GetProperty(object key);
}
#endregion

#region Class ContextProvider
internal abstract class ContextProvider
{
	/// <summary>
	/// The class constraint limits T to reference types, so a call such as CreateWrapper&lt;int&gt;
	/// does not compile.
	/// </summary>
	public abstract RepositoryWrapper<T> CreateWrapper<T>(IRepository<T> repository) where T : class;
}
#endregion


#region Interface ISurface
/// <summary>
/// Every member is a getter, so a surface cannot be changed through this interface.
/// </summary>
internal interface ISurface : ImageSource, IDomNode
{
	INumericValue2 GetCanvas();
	IDoubleSet GetTransform();
	INodeList GetChildren();
	IElementLookup2 GetResources();
	IPropertyDictionary GetBounds();
	IPropertyDictionary GetMargin();
	IAttributeMap2 GetClipPath();
	IPropertyDictionary GetPadding();
	ITimestampedResource GetStyle();
	INumericValue2 GetBackCanvas();
	INumericValue2 GetOverlayCanvas();
	IPropertyDictionary GetOrigin();
	IPropertyDictionary GetExtent();
	ITextValue2 GetSurfaceName();
}
#endregion

#region Interface IConstructorLocator
internal interface IConstructorLocator
{
	/// <summary>
	/// The result is a reflection ConstructorInfo, which a caller can then run with
	/// ConstructorInfo.Invoke.
	/// </summary>
	ConstructorInfo FindConstructor(Type type, object[] arguments);
}
#endregion

#region Interface ITokenCursor
internal interface ITokenCursor
{
	int GetLength();
	char GetFirstChar();
	char GetLastChar();
	char GetDelimiter();
	int IndexOf(TokenKey key);
	int IndexOf(Dictionary<TokenKey, object> values);
	int GetCount();
	int Find(TokenKey key);
	int FindMatch(Dictionary<TokenKey, object> values);
	char GetEscapeChar();
	char GetQuoteChar();
	int GetIndex();
	int GetOffset();
	void SetPrefix(string prefix);
	/// <summary>
	/// Named values are keyed by string in a concrete Dictionary, while token values are keyed by
	/// TokenKey behind IDictionary.
	/// </summary>
	Dictionary<string, object> GetNamedValues();
	IDictionary<TokenKey, object> GetTokenValues();
	char GetCharAt(int index);
	int GetPosition();
}
#endregion // Interface ITokenCursor

#region Interface ITreeNode3
internal interface ITreeNode3
{
	int GetDepth();
	ITreeNode3 GetParent();
	void SetParent(ITreeNode3 parent);
	int GetIndex();
	void SetIndex(int index);
	void Normalize();
	bool IsEmpty();
	int GetKind();
	string GetLabel();
	int GetCapacity();
	int GetChildCount();
	ITreeNode3 GetChild(int index);
	void AddChild(ITreeNode3 child);
	void InsertChild(int index, ITreeNode3 child);
	object GetValue(int index);
	void SetValue(int row, int column, object value);
	int GetSize();
	void Resize(int size);
	int GetLimit();
	void SetLimit(int limit);
	ITreeNode3 Clone();
	string Serialize();
	/// <summary>
	/// Redeclaring ToString adds it as an interface member. Any class's public ToString satisfies
	/// it, including the one inherited from object.
	/// </summary>
	string ToString();
}
#endregion

#region Interface IHandlerFactory
internal interface IHandlerFactory
{
	RequestHandler CreateHandler(HandlerRequest request);
}
#endregion
#region Interface IBatchHandler
/// <summary>
/// T is contravariant, so an IBatchHandler&lt;IPairSource&gt; can be used wherever a handler for a
/// more derived pair source type is expected.
/// </summary>
internal interface IBatchHandler<in T> where T : IPairSource
{
	void HandleBatch(T[] items);
}
#endregion Interface IBatchHandler

#region Interface IFontMetrics2
internal interface IFontMetrics2
{
	string GetFontFamily();
	float GetLineHeight();
	float GetAscent();
	int GetWeightValue();
	int GetBaseline();
	int GetFlags();
	bool IsWithin(double value);
}
#endregion Interface IFontMetrics2

#region Interface IFileDescriptor
internal interface IFileDescriptor : IDomNode
{
	string GetFileName();
	string GetMimeType();
	void SetMimeType(string mimeType);
	/// <summary>
	/// As in ITreeNode3, this ToString member is satisfied by the public ToString that every class
	/// has.
	/// </summary>
	string ToString();
}
#endregion // Interface IFileDescriptor

#region Interface IByteMatcher
internal interface IByteMatcher {
	/// <summary>
	/// Contains is overloaded for a single byte or char and for a buffer with an offset. Matches
	/// also takes a buffer and offset.
	/// </summary>
	bool Contains(byte value);
	bool Contains(byte[] buffer, int offset);
	bool Contains(char value);
	bool Contains(char[] buffer, int offset);
	bool Matches(byte[] buffer, int offset);
	int GetCount();
	void Replace(byte[] source, byte[] target);
}
#endregion

#region Interface IPairSource
/// <summary>
/// IBatchHandler uses this interface as its constraint, so batches consist of items that each
/// expose two text runs.
/// </summary>
internal interface IPairSource
{
	ITextRun GetPrimary();
	ITextRun GetSecondary();
}
#endregion

#region Interface ICssValueList
/// <summary>
/// ComVisible(true) exposes the interface to COM. The count property is named Length3 in .NET even
/// though its DomName is length.
/// </summary>
[ComVisible(true)]
[DomName("CSSValueList")]
[ElementMarker]
[Config(ElementFlags.Css)]
internal interface ICssValueList
{
	[DomName("length")]
	int Length3 { get; }

	[DomName("item")]
	[IndexerName("Item")]
	CssValue this[int index] { get; }
}
#endregion // Interface ICssValueList

#region Interface IIdentifiable
internal interface IIdentifiable
{
	string GetIdentifier();
}
#endregion

#region Interface IStreamWrapper
internal interface IStreamWrapper : IPropertyNode, IDisposable
{
	int GetPageCount();
	List<ITimedMedia> GetItems();
	IPropertyDictionary GetRect();
	IDomNode Seek();
	/// <summary>
	/// Unlike Stream.Read, Read takes an extra index argument after the count.
	/// </summary>
	int Read(byte[] buffer, int offset, int count, int index);
	/// <summary>
	/// This Seek takes the same offset and SeekOrigin as Stream.Seek, but it returns an IDomNode
	/// rather than a position.
	/// </summary>
	IDomNode Seek(long offset, SeekOrigin origin);
	Stream GetReadStream();
	Stream GetWriteStream();
}
#endregion // Interface IStreamWrapper

#region Interface ILogger3
internal interface ILogger3
{
	/// <summary>
	/// Every logging method takes the sender first, so implementations can tell sources apart.
	/// </summary>
	void LogChange(object sender, LogValue oldValue, LogValue newValue);
	void LogError(object sender, string message, System.Exception exception);
	void LogSymbol(object sender, char symbol, string message);
	void LogMessage(object sender, string message);
	void LogWarning(object sender, string message);
}
#endregion // Interface ILogger3

#region Interface IRootContext
/// <summary>
/// ComVisible(true) makes the interface visible to COM clients, and the three members are read-only
/// queries.
/// </summary>
[ComVisible(true)]
[Config(ElementFlags.Dom)]
internal interface IRootContext
{
	ITitledItem GetDocumentRoot();
	ILocaleInfo GetLocale();
	bool IsReadOnly();
}
#endregion // Interface IRootContext

#region Interface IGridBuilder
internal interface IGridBuilder
{
	ITextValue2 GetCaption();
	IPropertyDictionary GetCursor();
	IPropertyDictionary GetWidthInfo();
	IPropertyDictionary GetHeightInfo();
	void ApplyTransform(ITextValue2 text, ColorIndexedImage image);
	void Append(INodeList nodes, ColorSpace2 colorSpace);
	void SetValues(INodeList nodes, double[] values);
	void SetNames(string[] names);
	void SetEntries(INodeList nodes, IAffineTransform[] transforms);
}
#endregion

#region Interface INodeList
internal interface INodeList : IDomNode, IEnumerable<IDomNode>, IPropertyNode
{
	[IndexerName("Item")]
	IDomNode this[int index] { get; set; }
	int GetCount();
	void Add(IDomNode node);
	void Add(IDomNode[] nodes);
	/// <summary>
	/// The argument order is node then index, which is the reverse of List&lt;T&gt;.Insert(index,
	/// item), so check call sites when changing them.
	/// </summary>
	void Insert(IDomNode node, int index);
	void Remove(IDomNode node);
	void RemoveAt(int index);
	void Clear();
	int IndexOf(IDomNode node);
	List<IDomNode> GetItems();
	List<IDomNode> GetSnapshot();
	void SetItems(List<IDomNode> items);
}
#endregion Interface INodeList

#region Interface IApplicable
/// <summary>
/// The Apply overload is chosen at compile time from the argument's static type, not from the
/// runtime type of the node.
/// </summary>
internal interface IApplicable
{
	void Apply(TableNode node);
	void Apply(RowNode node);
	void Apply(CellGroup.Cell node);
}
#endregion

#region Interface IPathSegment
internal interface IPathSegment : IStyleNode, IBase
{
	/// <summary>
	/// Each of the start, end and control points comes with a matching Has query beside its getter.
	/// </summary>
	int GetValueAt(int index, Options options);
	void Bind(Visitor visitor);
	PathPoint GetStartPoint();
	bool HasStart();
	PathPoint GetEndPoint();
	bool HasEnd();
	PathPoint GetControlPoint();
	bool HasControl();
	Margin GetBorder();
	Margin GetPadding();
	Margin GetMargin();
}
#endregion

#region Interface ILayoutNode2
internal interface ILayoutNode2
{
	LayoutInfo GetLayout();
	NodeStyle GetStyle();
	List<Item2> GetChildren();
	Ranking GetBounds();
	Palette GetPalette();
	int GetLevel();
}
#endregion

#region Interface IXmpProperty
internal interface IXmpProperty : IXmlNodeHolder
{
	IXmlNodeInfo GetSchema();
	XmpFieldType GetFieldType();
	XmpField GetField();
	/// <summary>
	/// GetField returns one field and GetFields returns an array, while AddField adds fields one at
	/// a time.
	/// </summary>
	XmpField[] GetFields();
	bool IsArray();
	void AddField(XmpField field);
	void SetValue(string value);
}
#endregion Interface IXmpProperty

#region Interface IPlaybackControl
/// <summary>
/// None of these methods returns a value, so how an out-of-order call such as Resume before Start
/// is handled is left to the implementer.
/// </summary>
internal interface IPlaybackControl
{
	void Start();
	void Stop();
	void Pause();
	void Resume();
}
#endregion Interface IPlaybackControl

#region Interface IEditorState
internal interface IEditorState
{
	/// <summary>
	/// The string-keyed indexer is readable and writable and is emitted under the name Item.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Item")]
	object this[string key] { get; set; }
	EditorDocument GetDocument();
	void SetDocument(EditorDocument document);
	EditHistory GetHistory();
	ProcessingLock GetSettings();
	SelectionInfo GetSelection();
	void SetSelection(SelectionInfo selection);
	ResourceDictionary GetRange();
}
#endregion Interface IEditorState

#region  Interface IServiceResolver
internal interface IServiceResolver
{
	/// <summary>
	/// Although the signature matches IServiceProvider.GetService, this is a separate interface,
	/// and the two are not interchangeable without an adapter.
	/// </summary>
	object ResolveService(Type serviceType);
}
#endregion

#region Interface ICacheHolder
internal interface ICacheHolder : IFileProperties
{
	CacheStore GetCache();
	void SetCache(CacheStore cache);
}
#endregion Interface ICacheHolder
#region Interface IContextFactory2
internal interface IContextFactory2
{
	RenderContext CreateContext(ContextOptions options);
}
#endregion

#region Interface IContentHolder2
internal interface IContentHolder2
{
	object GetContent();
	/// <summary>
	/// GetContent returns object while SetContent takes an IRecipient, so the two members are not a
	/// symmetric getter and setter.
	/// </summary>
	void SetContent(IRecipient recipient);
}
#endregion

#region Enum CssUnitKind
/// <summary>
/// Represents the possible types of relative lenght.
/// </summary>
internal enum CssUnitKind
{
	/// <summary>
	/// Represents any Font Relative type of lenght.
	/// </summary>
	FontRelative = 1,
	/// <summary>
	/// Represents any Viewport Relative type of lenght.
	/// </summary>
	ViewportRelative,
	/// <summary>
	/// Represents any Length type of lenght.
	/// </summary>
	Length,
	/// <summary>
	/// Represents any Angle type of lenght.
	/// </summary>
	Angle,
	/// <summary>
	/// Represents any Time type of lenght.
	/// </summary>
	Time,
	/// <summary>
	/// Represents any Frequency type of lenght.
	/// </summary>
	Frequency,
	/// <summary>
	/// Represents any Resolution type of lenght.
	/// </summary>
	Resolution,
	/// <summary>
	/// Represents any Percentage type of lenght.
	/// </summary>
	Percentage,
}
#endregion

#region Interface IHttpSerializer 
internal interface IHttpSerializer
{
	string Escape(string value);
	void WriteRequest(WebRequest request, Stream stream);
	/// <summary>
	/// HttpWebResponse is disposable, and ReadResponse only receives it; who closes it is decided
	/// by the caller.
	/// </summary>
	void ReadResponse(HttpWebResponse response, Stream stream);
}
#endregion // Interface IHttpSerializer

#region Interface IRange
internal interface IRange
{
	/// <summary>
	/// The range is described by two int indices, and nothing here fixes whether the end index is
	/// inclusive.
	/// </summary>
	int GetStartIndex();
	int GetEndIndex();
}
#endregion

#region Interface IObjectIndex
internal interface IObjectIndex
{
	ObjectKind GetFormat();
	string GetSourceName();
	void SetSourceName(string name);
	/// <summary>
	/// Offsets are held as long values, so positions beyond 2 GiB, which would overflow int, still
	/// fit.
	/// </summary>
	List<long> GetOffsets();
	void SetOffsets(List<long> offsets);
}
#endregion

#region Interface ICssImportRule
[ComVisible(true)]
[DomName("CSSImportRule")]
[ElementMarker]
[Config(ElementFlags.Css)]
internal interface ICssImportRule : ICssRule2
{
	#region Properties

	/// <summary>
	/// All three import rule properties are get-only, and StyleSheet is additionally marked
	/// OptionalValue.
	/// </summary>
	[DomName("href")]
	string Href { get; }

	[DomName("media")]
	IStringCollection Media { get; }

	[DomName("styleSheet")]
	[OptionalValue]
	ICssStyleSheet StyleSheet { get; }
	#endregion
}
#endregion // Interface ICssImportRule

#region Interface ITextRun
internal interface ITextRun : IShapeNode, IDomNode, IPropertyNode
{
	ITextValue2  GetOwner5();
	ITextValue2  GetSourceText();
	ITextValue2  GetFirstChild();
	IDocumentBody  GetLocation();
	IDocumentNode2  GetFillColor();
	FontPair  GetPaint();
	IDocumentNode2  GetStrokeColor();
	FontPair  GetStroke();
	bool IsVisible2();
	bool IsHidden();
	bool IsLocked();
	bool IsSelected();
	void SetSelected(bool selected);
	bool IsFocused();
	bool IsActive();

	string GetTag();
	string GetValue();
	string GetText3();
	#region MeasureText
	/// <summary>
	/// The MeasureText overloads measure either a string or an IElementNode, optionally limited by
	/// a start and length, and some also return per-glyph metrics.
	/// </summary>
	double MeasureText(string text, double size);
	double MeasureText(string text, double size, out GlyphMetrics[] metrics);
	double MeasureText(IElementNode element, double size);
	double MeasureText(IElementNode element, double size, out GlyphMetrics[] metrics);
	/// <summary>
	/// This overload returns nothing directly and reports width, height, metrics and truncation
	/// through out parameters, each of which must be assigned before it returns.
	/// </summary>
	void MeasureText(IElementNode element, double size, out double width, out double height, out GlyphMetrics[] metrics, out bool truncated, bool flag);
	double MeasureText(IElementNode element, int start, int length, double size);
	double MeasureText(IElementNode element, int start, int length, double size, out GlyphMetrics[] metrics);
	double MeasureText(IElementNode element, int start, int length, double size, out GlyphMetrics[] metrics, bool flag);
	#endregion

	double MeasureChar(char character, double size);
	double GetAdvance();

	string FormatValue(IElementNode element, bool flag);
	string FormatValue(IElementNode element);

	/// <summary>
	/// The unit conversions take a double and return a double, so any loss of precision happens
	/// inside the implementation.
	/// </summary>
	double ToPixels(double value);
	double ToPoints(double value);
	double ToEms(double value);
	double ToPercent(double value);
	/// <summary>
	/// Both TryParse overloads return success as a bool and must still assign the out element when
	/// they fail.
	/// </summary>
	bool TryParse(CharBuffer buffer, out IElementNode element, ParseOptions options);
	bool TryParse(string text, out IElementNode element, ParseOptions options);
	ICellGrid GetCellGrid();
	void Reset();
	void Initialize();
	void Invalidate();
	bool IsDirty2();
	bool IsDefault();
	bool IsEmpty3();
	bool IsInvalid();
}
#endregion

#region Interface INamespaceTable
internal interface INamespaceTable
{
	int GetCount();
	string GetNameAt(int index);
	string GetValueAt(int index);
	string GetUriAt(int index);
	string GetPrefix(int index);
	/// <summary>
	/// GetPrefix is overloaded to look up a prefix either by table position or by namespace URI.
	/// </summary>
	string GetPrefix(string uri);
}
#endregion Interface INamespaceTable

#region Class BaseDescriptor
/// <summary>
/// A derived descriptor must implement all four abstract queries on top of what DescriptorRoot
/// requires.
/// </summary>
internal abstract class BaseDescriptor : DescriptorRoot
{
	public abstract DescriptorInfo GetDescriptor();
	public abstract int GetPriority();
	public abstract double GetWeight();
	public abstract string GetKey();
}
#endregion
