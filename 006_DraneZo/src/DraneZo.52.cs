/*
 * Declares contracts shared across the program for document layout, content operators, rendering,
 * image buffers, DOM-style traversal and serialization, along with a few enums and plain
 * field-only data holders. No member here has a body, so all behaviour lives in implementing
 * types, and these declarations only fix signatures and how the types relate. Content operators
 * link several of them: IContentOperationSink accepts lists of IContentOperator, IPageRenderer3
 * produces and renders such lists, and IElementBuilder builds an IAnnotationContainer from one.
 * ITransformBuilder and IShapeBuilder extend IElementBuilder with methods that return the builder
 * itself, so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Measures a node's content against an available width and returns results through out parameters,
/// so an implementation must assign measuredWidth, measuredHeight, glyphs and overflow before
/// returning.
/// </summary>
internal interface ILayoutMeasurer
{
	/// <summary>
	/// Differs from Measure only by the wrap flag, which comes after the out parameters, so callers
	/// pass it last.
	/// </summary>
	void MeasureLine(IDocumentNode2 node, BoundsResult bounds, double width, out double measuredWidth, out double measuredHeight, out GlyphRun[] glyphs, out bool overflow, bool wrap);
	void Measure(IDocumentNode2 node, BoundsResult bounds, double width, out double measuredWidth, out double measuredHeight, out GlyphRun[] glyphs, out bool overflow);
}

/// <summary>
/// Receives content output: segments are added one at a time, while operator lists are either added
/// or put in front. GetLevel and SetLevel expose a single integer the sink keeps alongside.
/// </summary>
internal interface IContentOperationSink
{
	void AddSegment(ContentSegment segment);
	void AddOperators(List<IContentOperator> operators);
	void PrependOperators(List<IContentOperator> operators);
	int GetLevel();
	void SetLevel(int level);
}

/// <summary>
/// Unknown is 0, which is also the value of a default or unassigned PlatformId, so an unset field
/// reads as Unknown. Any uint read from data casts to PlatformId without error even when it matches
/// no member, so a cast alone does not validate a value.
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
/// ReadPixel returns the pixel byte and reports its coordinates through x and y, and IsComplete
/// lets a caller loop until decoding ends. Start, Finish and Reset are declared, but the interface
/// itself enforces no order among them.
/// </summary>
internal interface IScanlineDecoder : IDisposable
{
	int GetWidth();
	int GetHeight();
	IEngine GetEngine();
	void SetColorTable(ushort[] table);
	byte ReadPixel(out int x, out int y);
	void Reset();
	void Start();
	void Finish();
	bool IsComplete();
}

internal interface IDocumentSaver
{
	/// <summary>
	/// Writes the same DocumentModel2 either to a caller-owned Stream or to a file path.
	/// </summary>
	void Write(DocumentModel2 document, Stream stream);
	void Write(DocumentModel2 document, string path);
}

internal interface IPageRenderer3
{
	bool IsEnabled();
	/// <summary>
	/// Looks up a content operator by its string name.
	/// </summary>
	IContentOperator this[string name] { get; }
	string GetName();
	bool GetOptionA();
	void SetOptionA(bool value);
	bool GetOptionB();
	void SetOptionB(bool value);
	DraneZo.RenderingOptions GetRenderingOptions();
	void SetRenderingOptions(DraneZo.RenderingOptions options);
	bool GetOptionC();
	void SetOptionC(bool value);
	bool GetOptionD();
	void SetOptionD(bool value);
	IDocumentState Render(IDocumentFile file, IImageNode image, ISessionContext context);
	/// <summary>
	/// Takes the same inputs as the overload above but also hands back the ContentStream it
	/// produced, which an implementation must assign before returning.
	/// </summary>
	IDocumentState Render(IDocumentFile file, IImageNode image, ISessionContext context, out ContentStream content);
	IDocumentState Render(IDocumentFile file, IDocumentNode3 node, INodeCollection nodes, ISessionContext context, IAffineTransform transform);
	IDocumentState Render(List<IContentOperator> operators, ContentStream content);
	/// <summary>
	/// Returns the operator list for a node without rendering it, and the overload above renders
	/// such a list into a ContentStream.
	/// </summary>
	List<IContentOperator> GetOperators(IDocumentNode3 node, IChildCollection children);
	IDocumentState Render(IDocumentFile file, IDocumentNode3 node, INodeCollection nodes, ContentStream content);
	IDocumentState Render(IDocumentFile file, IImageNode image, ContentStream content);
}

/// <summary>
/// Merges IServiceProvider's GetService(Type) lookup with disposal, so one reference covers both
/// service lookup and cleanup.
/// </summary>
internal interface IServiceScopeHost : IServiceProvider, IDisposable
{
	EndContext GetEndContext();
}

internal interface IElementVisitor5
{
	void Visit(TextElement element);
	void Visit(ImageElement element);
	void Visit(PathElement element);
}

/// <summary>
/// The three CreateNodeIterator overloads share one script-facing name through CssName and differ
/// only in argument count, and the same holds for CreateTreeWalker. whatToShow is a long, so a flag
/// mask wider than 32 bits still fits.
/// </summary>
[ComVisible(true)]
[BrowserExposed]
[Binding(DomVersion.Html5)]
internal interface IDocumentTraversal
{
	[CssName("createNodeIterator")]
	INodeIterator CreateNodeIterator(DomNode root);
	[CssName("createNodeIterator")]
	INodeIterator CreateNodeIterator(DomNode root, long whatToShow);
	[CssName("createNodeIterator")]
	INodeIterator CreateNodeIterator(DomNode root, long whatToShow, INodeFilter filter);
	[CssName("createTreeWalker")]
	ITreeWalker CreateTreeWalker(DomNode root);
	[CssName("createTreeWalker")]
	ITreeWalker CreateTreeWalker(DomNode root, long whatToShow);
	[CssName("createTreeWalker")]
	ITreeWalker CreateTreeWalker(DomNode root, long whatToShow, INodeFilter filter);
}

/// <summary>
/// Combine returns a new result, while CombineInto writes into a caller-supplied ArrayItem, which
/// lets a caller reuse one result object.
/// </summary>
internal interface ITransformCombiner
{
	ArrayItem Combine(ArrayItem first, ArrayItem second);
	void CombineInto(ArrayItem first, ArrayItem second, ArrayItem result);
}

/// <summary>
/// GetNode has a two-argument form and a three-argument form that adds only the bool create
/// parameter. BeginUpdate and EndUpdate are declared as a pair, but the interface enforces no
/// nesting or ordering between them.
/// </summary>
internal interface IContentBuilder
{
	IFormStore GetFormStore();
	OutlineNode GetRoot();
	void Add(ITreeNode2 node);
	ITreeNode2 Copy(ITreeNode2 node);
	void Insert(ITreeNode2 node, int index);
	void Remove(ITreeNode2 node);
	void Add(ILookupTable2 table);
	void Clear();
	ITreeNode2 GetNode(int row, int column);
	ITreeNode2 GetNode(int row, int column, bool create);
	ILookupTable2 GetTable(int index);
	void BeginUpdate();
	void RemoveAt(int index);
	bool Contains(ITreeNode2 node);
	int GetCount();
	int GetVersion();
	void EndUpdate();
	DraneZo.Document GetDocument();
	int GetIndex(int position);
	/// <summary>
	/// Nodes and ranges convert both ways: GetRange(node) yields a RangeRef and GetNode(range) goes
	/// back, while GetRange(start, end) builds a range from two ints.
	/// </summary>
	RangeRef GetRange(int start, int end);
	RangeRef GetRange(ITreeNode2 node);
	ITreeNode2 GetNode(RangeRef range);
	void Insert(int index, int row, int column);
	void Remove(RangeRef range);
	bool IsLocked(ITreeNode2 node);
	void SetLocked(ITreeNode2 node, bool locked);
	RangeRef[] GetRanges();
	bool GetOptionA();
	void SetOptionA(bool value);
	bool GetOptionB();
	void SetOptionB(bool value);
	bool GetOptionC();
	void SetOptionC(bool value);
	OutlineNode GetCurrent();
	void Select(RangeRef range);
	void Reset();
	IDocumentNode3 GetValue(int row, int column);
	void SetValue(int row, int column, IDocumentNode3 value);
}

internal interface IResourceLoader5
{
	IXPathEvaluator2 CreateEvaluator(string expression, NodeFilter filter, IXPathNamespaceResolver resolver);
	IXPathNamespaceResolver CreateResolver(DomNode node);
}

/// <summary>
/// kind is a plain int rather than an enum, so nothing at compile time limits which values reach
/// Apply.
/// </summary>
internal interface IStreamFilter
{
	FilterOutput Apply(int kind, FilterOutput input, FilterContext context, FilterOptions options);
}

/// <summary>
/// Supports gives an answer per ObjectKind, and the getters hand out top-level dictionaries and
/// object sets. GetMapping is keyed by a System.Type.
/// </summary>
internal interface IPdfObjectFactory
{
	bool Supports(ObjectKind kind);
	AnnotationSet GetAnnotations();
	FontSet GetFonts();
	ImageSet GetImages();
	PdfDictionaryObject GetCatalog();
	PdfDictionaryObject GetTrailer();
	StreamSet GetStreams();
	FormSet GetForms();
	PageSet GetPages();
	OutlineSet GetOutlines();
	PdfDictionaryObject GetInfo();
	PdfDictionaryObject GetNames();
	LinkSet GetLinks();
	DestinationSet GetDestinations();
	PdfDictionaryObject GetResources();
	PdfDictionaryObject GetMetadata();
	PdfDictionaryObject GetViewerPreferences();
	ArrayItem GetArray();
	ICommandHandler GetCommandHandler();
	void SetHandler(ObjectHandler handler);
	TypeMapping GetMapping(Type type);
}

/// <summary>
/// Transform writes from input to a given output in one call, while CreateStream returns a Stream
/// built from input instead. Both take the same mode and argument array.
/// </summary>
internal interface IStreamTransform
{
	TransformOptions GetOptions();
	void Transform(Stream input, Stream output, int mode, object[] arguments);
	Stream CreateStream(Stream input, int mode, object[] arguments);
	bool CanTransform();
}

/// <summary>
/// Both fields are public and start as null, and nothing here requires either one to be set.
/// </summary>
internal sealed class TextPair
{
	public string First;
	public string Second;
}

internal interface IResourceFactory : IValueResolver2, IProviderExt
{
	ObjectCreator CreateObject(ObjectSpec spec);
	IScriptHost CreateScriptHost(IBrowserWindow window);
	WriterHandle CreateWriter(IBrowserWindow window);
	IConsole CreateConsole(IServiceProvider provider);
}

/// <summary>
/// Each getter returns a sub-builder. ITransformBuilder and IShapeBuilder themselves extend this
/// interface, so the object from GetTransform or GetShape can in turn reach every other getter.
/// Build comes in two forms: one driven by a bool, the other by an explicit operator list.
/// </summary>
internal interface IElementBuilder
{
	IAnnotationContainer GetAnnotations();
	ITextOperator GetText();
	IPathBuilder2 GetPath();
	ITransformBuilder GetTransform();
	IGeometryPath GetGeometry();
	IShapeBuilder GetShape();
	IRegionBuilder GetRegion();
	IStyleBuilder GetStyle();
	IAnnotationContainer Build(bool includeAll);
	IAnnotationContainer Build(List<IContentOperator> operators);
}

internal interface IPropertyWriter
{
	void Write(object value, string name);
}

/// <summary>
/// Describes a raster buffer with its geometry, resolution, colour format, palette, transform and
/// blending. Bits per pixel, channel count, length, size, pixel size and row count have getters but
/// no setters in this interface.
/// </summary>
internal interface IByteBuffer
{
	BufferRef GetBuffer();
	int GetStride();
	void SetStride(int stride);
	int GetWidth();
	void SetWidth(int width);
	int GetBitsPerPixel();
	int GetHeight();
	void SetHeight(int height);
	float GetHorizontalResolution();
	void SetHorizontalResolution(float resolution);
	float GetVerticalResolution();
	void SetVerticalResolution(float resolution);
	int GetFormat();
	void SetFormat(int format);
	int GetColorType();
	void SetColorType(int colorType);
	int GetChannelCount();
	int GetBitDepth();
	void SetBitDepth(int bitDepth);
	int GetLength();
	byte[] GetPalette();
	void SetPalette(byte[] palette);
	System.Drawing.PointF GetOrigin();
	void SetOrigin(System.Drawing.PointF origin);
	MatrixRef GetMatrix();
	float GetOpacity();
	void SetOpacity(float opacity);
	void SetBlendState(BlendState state);
	BlendMode GetBlendMode();
	int GetRowOffset(int row);
	void Write(byte[] data, int offset, bool flip);
	/// <summary>
	/// Unlike the three-argument Write above, this overload also takes a count and an ImageEncoding
	/// and returns an int, and flip is a bool in both forms.
	/// </summary>
	int Write(byte[] data, int offset, int count, ImageEncoding encoding, bool flip);
	int GetSize();
	int GetPixelSize();
	int GetRowCount();
	void SetPosition(int position);
	void SetLimit(int limit);
	byte[] GetData();
	/// <summary>
	/// Both ToArray forms take a copy flag, and the longer one adds includePalette, while GetData
	/// takes no options.
	/// </summary>
	byte[] ToArray(bool copy);
	byte[] ToArray(bool copy, bool includePalette);
	int GetHashValue();
	void SetTag(object tag);
	int GetRowLength(int row);
}

internal interface IItemCollection : IXmlNodeHolder
{
	IXmlContext GetContext();
	SourceList GetSources();
	ItemNode GetFirst();
	ItemNode[] GetItems();
	bool IsEmpty();
	void Add(ItemNode item);
	void Remove(string name);
}

/// <summary>
/// Plain record made of a string tag and three unsigned 32-bit numbers, all null or 0 until
/// assigned, with no checks in this class.
/// </summary>
internal sealed class TableRecord
{
	public string Tag;
	public uint Checksum;
	public uint Offset;
	public uint Length;
}

/// <summary>
/// Block is 0, so a default BreakMode is Block.
/// </summary>
internal enum BreakMode : int
{
	Block = 0,
	Line = 1,
}

internal interface IValueProvider
{
	byte GetKind();
	string GetName();
	string GetSource();
	object GetValue();
	object GetDefault();
	DescriptorInfo GetDescriptor();
}

internal interface IDocumentOpener
{
	/// <summary>
	/// Opens a SourceDocument from a stream store, a path or a Stream, and returns a ResultPair of
	/// a security setting and the document. IArchiveOpener below follows the same three-overload
	/// shape for archive items.
	/// </summary>
	ResultPair<Security2.SecuritySetting, SourceDocument> Open(SourceDocument document, IStreamStore2 store);
	ResultPair<Security2.SecuritySetting, SourceDocument> Open(SourceDocument document, string path);
	ResultPair<Security2.SecuritySetting, SourceDocument> Open(SourceDocument document, Stream stream);
}

/// <summary>
/// Values run from 0 to 8 without gaps, so any int in that range casts to a named member, and a
/// default value is Plus.
/// </summary>
internal enum UnaryOperatorKind : int
{
	Plus = 0,
	Minus = 1,
	BitwiseNot = 2,
	LogicalNot = 3,
	Delete = 4,
	Void = 5,
	TypeOf = 6,
	Increment = 7,
	Decrement = 8,
}

internal interface IEmbeddedFiles : IEnumerable<ISettable>, System.Collections.IEnumerable, IDisposable
{
	CompressionLevel2 GetCompressionLevel();
	void SetCompressionLevel(CompressionLevel2 level);
	/// <summary>
	/// Content can be supplied as a Stream or a byte array, each with a name and a description, and
	/// the result is an ISettable, the same type that enumeration yields.
	/// </summary>
	ISettable Add(string name, string description, Stream content);
	ISettable Add(string name, string description, byte[] content);
	void Save(Stream stream);
}

internal interface IDataBlock
{
	byte[] GetData();
	void SetData(byte[] data);
	PdfTokenType GetTokenType();
	IDocumentNode3 GetNode();
}

internal interface IArchiveOpener
{
	ResultPair<Archive.ArchiveEntry, ArchiveItem> Open(ArchiveItem item, IStreamStore2 store);
	ResultPair<Archive.ArchiveEntry, ArchiveItem> Open(ArchiveItem item, string path);
	ResultPair<Archive.ArchiveEntry, ArchiveItem> Open(ArchiveItem item, Stream stream);
}

/// <summary>
/// Type parameters put the result first and the input second, the reverse of Func&lt;T,
/// TResult&gt;, so ValueMapper&lt;int, string&gt; maps a string to an int.
/// </summary>
internal delegate TResult ValueMapper<TResult, TInput>(TInput value);

internal interface ILifecycleHandle
{
	bool IsAlive();
	object GetItem();
	void Release();
}

internal interface ICollectionAdapter : ICollectionBase, IPropertyAccessor
{
	/// <summary>
	/// CreateList and CreateDictionary are generic yet return object, so callers must cast the
	/// result. MapIndex, HasIndex and CanSet all work on an int index.
	/// </summary>
	object CreateList<T>();
	object CreateDictionary<TKey, TValue>();
	int MapIndex(int index);
	bool HasIndex(int index);
	bool CanSet(int index);
	void RemoveAt(int index);
	object GetSource();
}

internal interface IExpressionEvaluator
{
	object Evaluate(IContentSource source, Type type, ExpressionOptions options, IExpressionEvaluator parent);
}

/// <summary>
/// Returns true for matching items. It is a separate delegate type, so a Predicate&lt;T&gt; cannot
/// be assigned to it without wrapping.
/// </summary>
internal delegate bool Matcher<T>(T item);

internal interface IPathRenderer : IDisposable
{
	void Render(System.Drawing.Graphics graphics, System.Drawing.Drawing2D.GraphicsPath path);
}

internal interface IBoundsHolder
{
	BoxRect GetBounds();
	void SetBounds(BoxRect bounds);
	BoxRect GetClipBounds();
	void SetClipBounds(BoxRect bounds);
}

/// <summary>
/// Abstract and derived from SystemException, with subclasses supplying GetValue, which is typed
/// only as object.
/// </summary>
internal abstract class CodecException : SystemException
{
	public abstract object GetValue();
}

/// <summary>
/// Value is 0.0 and Unit holds its enum's zero value until they are assigned.
/// </summary>
internal sealed class Measurement
{
	public double Value;
	public UnitKind2 Unit;
}

internal interface IDocumentSession2 : IDisposable
{
	void Begin();
	ICssStyleDeclaration GetStyle();
	ICssStyleDeclaration GetStyle(string selector);
	void End();
}

/// <summary>
/// The class constraint limits T to reference types, and the three flags each have their own getter
/// and setter.
/// </summary>
internal interface IFlagHolder<T> : IResettable<T> where T : class
{
	bool IsEnabled();
	void SetEnabled(bool value);
	bool IsLocked();
	void SetLocked(bool value);
	bool IsDirty();
	void SetDirty(bool value);
}

internal interface INodeTree
{
	int GetNodeType();
	INodeTree GetParent();
	void SetParent(INodeTree parent);
	int GetLine();
	void SetLine(int line);
	void Clear();
	bool IsLeaf();
	int GetIndex();
	string GetText();
	int GetChildCount();
	int GetColumn();
	INodeTree GetChild(int index);
	void AddChild(INodeTree child);
	void InsertChild(int index, INodeTree child);
	object GetAttribute(int index);
	void SetAttribute(int index, int kind, object value);
	int GetStart();
	void SetStart(int start);
	int GetEnd();
	void SetEnd(int end);
	INodeTree GetRoot();
	string ToStringTree();
	string ToString();
}

internal interface ITextSerializer
{
	string SerializeToString(DomNode node);
	string SerializeToString(DomNode node, SerializeOptions options);
	string SerializeToString(DomNode node, bool indent);
	string SerializeToString(DomNode node, SerializeOptions options, bool indent);
	string SerializeToString(DomNode node, SerializeFilter filter);
	void Serialize(DomNode node, TextWriter writer);
	void Serialize(DomNode node, TextWriter writer, SerializeOptions options);
	void Serialize(DomNode node, TextWriter writer, bool indent);
	void Serialize(DomNode node, TextWriter writer, SerializeOptions options, bool indent);
	void Serialize(DomNode node, TextWriter writer, SerializeFilter filter);
}

/// <summary>
/// Being a struct, this type is copied whole on assignment or when passed by value. Every field is
/// uint except Flags, which is ushort, and a default instance has all fields zero.
/// </summary>
internal struct HeadTable
{
	internal uint Version;
	internal uint FontRevision;
	internal uint ChecksumAdjustment;
	internal uint MagicNumber;
	internal ushort Flags;
	internal uint UnitsPerEm;
	internal uint Created;
	internal uint Modified;
	internal uint XMin;
	internal uint YMin;
	internal uint XMax;
	internal uint YMax;
	internal uint MacStyle;
	internal uint LowestRecPpem;
}

internal interface IAnnotationStyle : IDocumentNode5, IDisposable
{
	float GetOpacity();
	void SetOpacity(float opacity);
	Overlay.OverlayNode GetOverlay();
	void SetOverlay(Overlay.OverlayNode overlay);
	bool IsHidden();
	void SetHidden(bool hidden);
	string GetText();
	void SetText(string text);
	IList<LayoutItem> GetItems();
	void SetItems(IList<LayoutItem> items);
	AppearanceRef GetAppearance();
	void SetAppearance(AppearanceRef appearance);
	ITextLayout GetLayout();
	void SetLayout(ITextLayout layout);
	IAnnotationStyle Derive(string text);
	IAnnotationStyle Derive(List<LayoutItem> items);
}

/// <summary>
/// Inner has the same IWrapped type the class implements, so wrappers can nest, and Inner starts as
/// null.
/// </summary>
internal sealed class ContentWrapper : IWrapped
{
	internal IWrapped Inner;
}

/// <summary>
/// Accept is the only member, and each subclass decides per IStyleHolder node.
/// </summary>
[ComVisible(true)]
[Binding(DomVersion.Html5)]
internal abstract class ValidatorBase
{
	public abstract bool Accept(IStyleHolder node);
}

internal interface IDimensionProvider : ISpanCollection, IDocumentNode5, IDisposable
{
	float GetSize();
	void SetSize(float size);
	Tuple<float, float> GetRange();
	void SetRange(Tuple<float, float> range);
}

[ComVisible(true)]
[Binding(DomVersion.Html5)]
internal interface IPageBoxes
{
	PageBox GetMediaBox();
	void SetMediaBox(PageBox box);
	PageBox GetCropBox();
	void SetCropBox(PageBox box);
	BoxValue GetWidth();
	void SetWidth(BoxValue width);
	BoxValue GetHeight();
	void SetHeight(BoxValue height);
}

internal interface IMetadataProvider
{
	IStringExporter GetExporter();
}

internal interface ILabelProvider
{
	string GetLabel();
}

internal interface IFormatConverter
{
	IWriter CreateWriter(ConverterInput input);
}

internal interface IContentOperator
{
	string GetName();
	void Apply(ContentStream content);
	void SetArguments(ContentArgument[] arguments);
	void Serialize(IBinaryWriter2 writer);
	DraneZo.Operator ToOperator(int index);
	IContentOperator Clone();
	IChildCollection GetChildren();
	void SetChildren(IChildCollection children);
	void AppendTo(StringBuilder builder);
}

internal interface IEntryRegistry
{
	void Register(string name, string key, ITextFrame frame);
	void Unregister(string name, string key, ITextFrame frame);
}

internal interface ITypeResolver
{
	Type Resolve(string name);
}

/// <summary>
/// All nine properties are read-only, and each carries a CssName giving its script-facing camelCase
/// name.
/// </summary>
[DomBinding]
[BrowserExposed]
internal interface INavigatorInfo
{
	[CssName("appCodeName")]
	string AppCodeName { get; }

	[CssName("appName")]
	string AppName { get; }

	[CssName("appVersion")]
	string AppVersion { get; }

	[CssName("platform")]
	string Platform { get; }

	[CssName("product")]
	string Product { get; }

	[CssName("userAgent")]
	string UserAgent { get; }

	[CssName("productSub")]
	string ProductSub { get; }

	[CssName("vendor")]
	string Vendor { get; }

	[CssName("vendorSub")]
	string VendorSub { get; }
}

/// <summary>
/// The values are distinct powers of two, so they combine: Get | Set is 6, and adding Property
/// gives 70. None is 0, the empty set.
/// </summary>
[Flags]
internal enum MemberKinds : int
{
	None = 0,
	Data = 1,
	Get = 2,
	Set = 4,
	Init = 8,
	Constructor = 16,
	Method = 32,
	Property = 64,
}

/// <summary>
/// Key and Value are typed object, so value types stored in them are boxed, and Index defaults to
/// 0.
/// </summary>
internal sealed class PropertyEntry
{
	public object Key;
	public object Value;
	public int Index;
}

/// <summary>
/// Every method returns ITransformBuilder, so calls chain, and each operation comes in an Append
/// and a Prepend form. Rotation takes an angle plus two coordinates, and the general form takes
/// four coefficients.
/// </summary>
internal interface ITransformBuilder : IElementBuilder
{
	ITransformBuilder Append(IEngine engine);
	ITransformBuilder Prepend(IEngine engine);
	ITransformBuilder Append(IPageTree tree);
	ITransformBuilder Prepend(IPageTree tree);
	ITransformBuilder AppendRotation(double angle, double x, double y);
	ITransformBuilder PrependRotation(double angle, double x, double y);
	ITransformBuilder AppendScale(double scale);
	ITransformBuilder PrependScale(double scale);
	ITransformBuilder AppendTransform(double a, double b, double c, double d);
	ITransformBuilder PrependTransform(double a, double b, double c, double d);
}

internal interface IOwnedResource
{
	OwnerRef GetOwner();
}

internal interface IEncryptionInfo
{
	byte[] GetKey();
	byte[] GetSalt();
	bool IsEncrypted();
	CipherInfo GetCipher();
	int GetKeyLength();
}

/// <summary>
/// Callback-style writer covering document start and end, elements given as a name plus a namespace
/// URI, attributes, comments and doctype. Characters and whitespace arrive as a char buffer with an
/// offset and count, whereas WriteText takes a whole string.
/// </summary>
internal interface ITextEmitter
{
	void SetSource(ISourceSpan span);
	void StartDocument();
	void EndDocument();
	void StartElement(string name, string namespaceUri);
	void EndElement(string name, string namespaceUri);
	void WriteComment(string text);
	void WriteAttribute(string name, string namespaceUri, string value, IStringTable table);
	void WriteDocType(string name, string publicId, string systemId);
	void WriteCharacters(char[] buffer, int offset, int count);
	void WriteWhitespace(char[] buffer, int offset, int count);
	void WriteText(string text);
}

/// <summary>
/// Enumerates as string-keyed pairs of IDocumentNode3, like the other dictionary interfaces, and
/// also exposes a DocumentStream value with a setter.
/// </summary>
internal interface IAttributeMap : IPdfDictionary, IDocumentNode3, IChildCollection, IEnumerable<KeyValuePair<string, IDocumentNode3>>, System.Collections.IEnumerable
{
	DocumentStream GetStream();
	ITreeNode2 GetTree();
	DocumentStream GetValue();
	void SetValue(DocumentStream value);
}

/// <summary>
/// Enumerates as string-keyed pairs of IDocumentNode3 and adds typed accessors for title, kids,
/// entries and count.
/// </summary>
internal interface IEntryMap : IPdfDictionary, IDocumentNode3, IChildCollection, IEnumerable<KeyValuePair<string, IDocumentNode3>>, System.Collections.IEnumerable
{
	INamedText GetTitle();
	IPdfElementCollection GetKids();
	IPdfElementCollection GetEntries();
	INumericValue GetCount();
}

internal interface IPageCursor : IDisposable
{
	PageHandle GetPage();
	int GetWidth();
	int GetHeight();
	float GetPageWidth();
	float GetPageHeight();
}

internal interface IContentWriter : IRefreshable3
{
	void WriteTo(Stream stream);
	void Configure(WriterOptions options);
}

internal interface ICharLookup
{
	char Lookup(string name);
}

/// <summary>
/// Count is a separate field from Entries, and nothing in this class keeps it equal to
/// Entries.Length. Entries starts as null.
/// </summary>
internal sealed class ItemGroup
{
	public EntryItem[] Entries;
	public HeaderInfo Header;
	public int Count;
}

internal interface IAnnotationHost : IHostBase
{
	TargetRef GetTarget();
	void SetTarget(TargetRef target);
	ElementRef GetElement();
}

/// <summary>
/// Entries are reachable both by GetEntry and by the indexer, each using an int position. Insert
/// takes the entry first and the index second, which is the opposite order from
/// List&lt;T&gt;.Insert.
/// </summary>
internal abstract class ResourceBase : IChecksumSource
{
	public abstract int GetChecksum();
	public abstract byte[] GetHash();
	public abstract string GetEntry(int index);
	public abstract void Add(string entry);
	public abstract void Insert(string entry, int index);
	public abstract void RemoveAt(int index);

	public abstract string this[int index] { get; set; }
}

/// <summary>
/// AddRectangle has int and float forms with the same parameter order, and both return the builder
/// for chaining.
/// </summary>
internal interface IShapeBuilder : IElementBuilder
{
	IShapeBuilder WithName(string name);
	IShapeBuilder AddRectangle(string name, int x, int y, int width, int height);
	IShapeBuilder AddRectangle(string name, float x, float y, float width, float height);
}

internal abstract class StreamSourceBase : IStreamBase
{
	public abstract bool IsSeekable();
	public abstract StreamHandle GetHandle();
}

/// <summary>
/// The string indexer returns an IItemCollection by name, and Delete also takes a name.
/// </summary>
internal interface IItemList : IItemCollection, IXmlNodeHolder, IItemList3, IEnumerable<IItemCollection>, System.Collections.IEnumerable
{
	IItemCollection this[string name] { get; }
	ItemNode[] GetAllItems();
	void Delete(string name);
}

/// <summary>
/// Keeps a DateTime and a separate TimeSpan offset rather than a single DateTimeOffset.
/// </summary>
internal interface ITimestampHolder : IDisposable
{
	DateTime GetValue();
	void SetValue(DateTime value);
	TimeSpan GetOffset();
	void SetOffset(TimeSpan offset);
	IOptionSet GetOptions();
	void SetOptions(IOptionSet options);
}

/// <summary>
/// Apply turns an input Stream into an output Stream, and Configure takes FilterSettings. Both are
/// internal and abstract.
/// </summary>
internal abstract class StreamFilter
{
	internal abstract Stream Apply(Stream input);
	internal abstract void Configure(FilterSettings settings);
}

/// <summary>
/// Eight Create overloads pair each of four first arguments (ActionBuilder, SourceKindB, ActionMode
/// and ActionScope) with either a path string or an IStreamStore2.
/// </summary>
internal interface IPageFactory
{
	ActionResult Create(DocumentContext context, ActionBuilder builder, string path);
	ActionResult Create(DocumentContext context, ActionBuilder builder, IStreamStore2 store);
	ActionResult Create(DocumentContext context, SourceKindB kind, string path);
	ActionResult Create(DocumentContext context, SourceKindB kind, IStreamStore2 store);
	ActionResult Create(DocumentContext context, ActionMode mode, string path);
	ActionResult Create(DocumentContext context, ActionMode mode, IStreamStore2 store);
	ActionResult Create(DocumentContext context, ActionScope scope, string path);
	ActionResult Create(DocumentContext context, ActionScope scope, IStreamStore2 store);
}

/// <summary>
/// Start has both a getter and a setter, while Step is a double with only a getter here.
/// </summary>
internal interface ICounterSettings
{
	int GetStart();
	void SetStart(int start);
	double GetStep();
}
