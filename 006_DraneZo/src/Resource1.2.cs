/// <summary>
/// Declares contracts for a document and rendering pipeline: interfaces, abstract base classes,
/// enums, one delegate and a few classes made only of fields. No method here has a body, so
/// behavior and any order of calls belong to the types that implement or derive from these. The
/// only state shared across the program sits in the static readonly arrays of CodeTables and in the
/// public writable fields of the record classes. The first interface receives load, parse, I/O,
/// status and completion callbacks. Each callback carries the sender, and most also carry the path,
/// the exception and an IRangeInfo.
/// </summary>
internal interface IDocumentErrorListener : xzj
{
	void OnFileNotFound(object sender, string path, System.IO.FileNotFoundException exception, IRangeInfo range);

	void OnLoadFailed(object sender, string path, System.Exception exception, IRangeInfo range);

	void OnIoFailed(object sender, string path, System.IO.IOException exception, IRangeInfo range);

	void OnError(object sender, System.Exception exception);

	void OnParseFailed(object sender, string path, System.Exception exception, IRangeInfo range);

	void OnCompleted(object sender, IRangeInfo range);

	void OnDocumentFailed(object sender, System.Xml.XmlDocument document, string path, System.Exception exception);

	void OnDocumentLoaded(object sender, System.Xml.XmlDocument document, string path);

	void OnStatusChanged(object sender, string status);

	void OnStarted(object sender);

	void OnProgress(object sender, string message);
}
/// <summary>
/// Both fields are public and not readonly, so any code in the assembly may replace them at any
/// time. Being reference-type fields, they hold null until something assigns them.
/// </summary>
internal abstract class ContentContainer : khb
{
	public tjp ContentHeader;

	public pvu ContentFooter;
}
/// <summary>
/// The members have no explicit values, so BottomLeft is 0, TopLeft 1, BottomRight 2 and TopRight
/// 3. default(CornerPosition) is BottomLeft, and reordering the members would change any numbers
/// already stored.
/// </summary>
internal enum CornerPosition
{
	BottomLeft,
	TopLeft,
	BottomRight,
	TopRight
}
/// <summary>
/// ComVisible(true) exposes the interface to COM clients.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[bdb]
[Config((ElementFlags)1)]
internal interface IGradientStop
{
	/// <summary>
	/// The DomName string is the lowercase-first form "addColorStop", while the C# method name is
	/// AddColorStop.
	/// </summary>
	[DomName("addColorStop")]
	void AddColorStop(double offset, string color);
}
/// <summary>
/// Open is 0 and Closed is 1, so default(ShadowRootMode) is Open.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[DomName("ShadowRootMode")]
[Config((ElementFlags)3)]
internal enum ShadowRootMode
{
	[DomName("open")]
	Open,
	[DomName("closed")]
	Closed
}
/// <summary>
/// Initialize receives an lpp context, and Transform maps a declaration for a given
/// AttributeContext to a CssStyleDeclaration. The interface itself does not require Initialize to
/// run before Transform.
/// </summary>
internal interface IStyleVisitor2
{
	void Initialize(lpp context);

	CssStyleDeclaration Transform(AttributeContext context, CssStyleDeclaration declaration);
}
/// <summary>
/// Draw is internal abstract, so only types in this assembly can override it and become concrete
/// render elements.
/// </summary>
internal abstract class RenderElementBase : hod
{
	internal abstract void Draw(Canvas canvas);
}
/// <summary>
/// Automatic is 0, so it is the value of any unassigned field of this type.
/// </summary>
internal enum VerticalAlignment2
{
	Automatic,
	Top,
	Center,
	Baseline,
	Bottom
}
/// <summary>
/// Enumerating an instance yields KeyValuePair&lt;string, IDomNode&gt; through both the generic and
/// the non-generic IEnumerable it inherits.
/// </summary>
internal interface IPropertyMap3 : IPropertyDictionary, IDomNode, IPropertyNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDomNode>>, System.Collections.IEnumerable
{
	kly GetStyleSheet();

	ColorSpace2 GetFonts();

	IAttributeCollection2 GetColors();

	IDoubleSet GetValues3();

	IBoolProperty GetEntries();
}
/// <summary>
/// GetIndices returns raw uint values and GetNameTable an int-to-string dictionary. The contract
/// does not tie the keys of one to the entries of the other.
/// </summary>
internal interface IIndexData
{
	uint[] GetIndices();

	System.Collections.Generic.IDictionary<int, string> GetNameTable();
}
/// <summary>
/// Inherits IDisposable, so whoever holds an instance is responsible for disposing it.
/// </summary>
internal interface IMatrixSource2 : xgu, System.IDisposable
{
	IRasterSource GetMatrix();

	double[] GetWeights();
}
/// <summary>
/// Values are keyed by ResourceKind2. HasValue lets a caller test a kind before calling GetValue,
/// since the contract offers no Try form.
/// </summary>
internal interface IIndexedStore
{
	DrawingSurface GetSlot();

	void SetValue(ResourceKind2 kind, ValueBase3 value);

	bool HasValue(ResourceKind2 kind);

	ValueBase3 GetValue(ResourceKind2 kind);
}
/// <summary>
/// Save/Restore, Begin/End and BeginGroup/EndGroup come in pairs, but nothing in the interface
/// links the members of a pair, so keeping them balanced is up to callers and implementers.
/// </summary>
internal interface IRenderContext5
{
	void SetFont(rzh font);

	rzh GetFont();

	void SetBrush(nlq brush);

	nlq GetBrush();

	void SetPen(nlq pen);

	IRenderTarget2 GetTransform();

	ILocalization GetClip();

	IGraphicsSink GetClipPath();

	bool IsClipEmpty();

	string GetTag();

	void Save();

	void Restore();

	void SetCulture(System.Globalization.CultureInfo culture);

	void Flush();

	void BeginGroup();

	void EndGroup();

	void ResetState();

	void SetTitle(string title);

	void Close();

	/// <summary>
	/// The page size is a System.Drawing.SizeF, so width and height are single-precision floats.
	/// </summary>
	void DefinePage(int index, string name, string label, System.Drawing.SizeF size);

	void ClearSurface();

	void Begin();

	void End();

	IGraphicsContext2 GetStatus();

	void Translate();

	void Scale();

	void Rotate();

	void Draw(object item);
}
internal interface IVectorMath3
{
	/// <summary>
	/// Transform takes the float array and an hzv mode and returns nothing, while IsNormalized
	/// reads the same kind of array.
	/// </summary>
	void Transform(float[] values, hzv mode);

	bool IsNormalized(float[] values);

	float Combine(float first, float second);

	float ScaleBy(float factor);

	float Length();

	float Magnitude();

	float Distance();

	float Angle();
}
internal interface IItemProvider2
{
	Operand[] GetItems();
}
/// <summary>
/// All three members are abstract, so every concrete subclass must supply a stream, a count and the
/// CanWrite answer.
/// </summary>
internal abstract class StreamSourceBase
{
	/// <summary>
	/// Exclude(true) is applied to GetStream only, not to GetCount or CanWrite.
	/// </summary>
	[Exclude(true)]
	public abstract System.IO.Stream GetStream();

	public abstract int GetCount();

	public abstract bool CanWrite();
}
/// <summary>
/// Contains is overloaded: one form tests a string value and the other a float start/end pair.
/// </summary>
internal interface IMutableRange
{
	void Clear();

	bool Contains(string value);

	bool Contains(float start, float end);

	void Normalize();

	/// <summary>
	/// MergeWith accepts any other IMutableRange, not a specific implementation.
	/// </summary>
	void MergeWith(IMutableRange other);

	int Count();
}
internal interface IAttributeCollection2
{
	System.Collections.Generic.IList<IDomNode> GetEntries();

	ColorSpaceKind GetMetadata();
}
/// <summary>
/// Besides IIndexTable, the interface maps uint ids to names, indices and lists of ints.
/// </summary>
internal interface IIdMapper : IIndexTable
{
	string GetName(uint id);

	System.Collections.Generic.List<int> GetLinks(uint id);

	int GetIndex(uint id);

	uint ToId(System.Collections.Generic.List<int> values);

	uint FromInt(int value);

	System.Collections.Generic.List<uint> ConvertList(System.Collections.Generic.List<int> values);

	System.Collections.Generic.List<uint> ConvertList(int value);

	/// <summary>
	/// Overload resolution picks SetMapping by the static type of the argument. For example,
	/// passing the literal 'a' selects the char overload and 5L the long overload, while an
	/// unsuffixed 5 selects int.
	/// </summary>
	void SetMapping(uint id, int value);

	void SetMapping(uint id, uint value);

	void SetMapping(uint id, char value);

	void SetMapping(uint id, long value);

	void SetMapping(uint id, System.Collections.Generic.List<int> values);

	void SetMapping(uint id, int[] values);

	void SetRange(uint id, int value);

	void SetRange(uint id, System.Collections.Generic.List<int> values);
}
internal interface IDataProvider
{
	lsf GetDataSource();
}
/// <summary>
/// Render receives one character together with its index, the page and an ocu options object.
/// </summary>
internal interface IPageRenderer5
{
	void Render(TextSegmentOperator segmentOperator, char character, int index, DraneZo.Page page, ocu options);

	IConversionOptions GetOptions();
}
/// <summary>
/// DOT is explicitly 1, so PLUS is 2, ASTERISK 3, CIRCLE 4 and CROSS 5. Zero has no name, yet
/// default(MarkerShape) and any unassigned field hold that unnamed 0.
/// </summary>
internal enum MarkerShape
{
	DOT = 1,
	PLUS,
	ASTERISK,
	CIRCLE,
	CROSS
}
/// <summary>
/// Six accessors each return an IPropertyDictionary.
/// </summary>
internal interface IElementLookup2 : IPropertyDictionary, IDomNode, IPropertyNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDomNode>>, System.Collections.IEnumerable
{
	IPropertyDictionary GetPrimary();

	IPropertyDictionary GetSecondary();

	IPropertyDictionary GetTertiary();

	IPropertyDictionary GetFallback();

	IPropertyDictionary GetAlternates();

	IPropertyDictionary GetOverrides();

	INodeList GetDocument3();

	tlx<string, leh> GetTable();

	ITextValue2 Find(ITextRun run);

	ITextValue2 FindByKey(IPageImageSource source);

	ITextValue2 FindByName(muj name);

	/// <summary>
	/// TryFind and TryFindByKey are the out-parameter forms of Find and FindByKey, reporting
	/// success through their bool result. FindByName has no Try form.
	/// </summary>
	bool TryFind(ITextRun run, out ITextValue2 value);

	bool TryFindByKey(IPageImageSource source, out ITextValue2 value);
}
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[DomName("DOMImplementation")]
[Config((ElementFlags)3)]
internal interface DOMImplementation
{
	[DomName("hasFeature")]
	bool HasFeature();

	[DomName("createDocumentType")]
	vyp CreateDocumentType(string qualifiedName, string publicId, string systemId);

	/// <summary>
	/// namespaceUri and doctype carry the efo attribute, but qualifiedName does not.
	/// </summary>
	[DomName("createDocument")]
	ElementInfo CreateDocument([efo] string namespaceUri, string qualifiedName, [efo] vyp doctype);

	/// <summary>
	/// The title parameter carries the same efo attribute as the optional-looking parameters of
	/// CreateDocument.
	/// </summary>
	[DomName("createHTMLDocument")]
	ElementInfo CreateHTMLDocument([efo] string title);
}
internal interface IFilterable
{
	bool Matches(lnp item);
}
/// <summary>
/// Plain mutable data. Every field starts at zero until assigned, as with any unassigned int or
/// long field.
/// </summary>
internal sealed class RecordHeader3
{
	public int Flags;

	public long Timestamp;

	public int Width;

	public int Height;

	public int Depth;

	public int Channels;

	public int Stride;
}
/// <summary>
/// IsEncrypted and SetEncrypted form a getter/setter pair for one boolean setting.
/// </summary>
internal interface IStreamProtector
{
	ILengthResolver GetUserData();

	ObjectKind GetWriter();

	bool ValidateKey(ITextReader reader);

	bool ValidateData(byte[] data);

	bool Verify(IByteWriter writer);

	/// <summary>
	/// TryDecrypt returns its success as a bool and hands the resulting IDomNode back through the
	/// out parameter.
	/// </summary>
	bool TryDecrypt(byte[] data, ITextReader reader, out IDomNode node);

	bool IsEncrypted();

	void SetEncrypted(bool encrypted);
}
internal interface INodeProvider
{
	nac GetRoot();
}
internal abstract class ElementSerializerBase
{
	/// <summary>
	/// Implementations write one System.Xml.XmlNode through the xig writer they are given.
	/// </summary>
	public abstract void WriteNode(xig writer, System.Xml.XmlNode node);
}
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[Config((ElementFlags)3)]
[DomName("CSSCharsetRule")]
internal interface ICssCharsetRule : ICssRule2
{
	/// <summary>
	/// Encoding is a read-write string property.
	/// </summary>
	[DomName("encoding")]
	string Encoding
	{
		get;
		set;
	}
}
/// <summary>
/// Inherits IDisposable as well as abdt. ReferenceNode and PointerBeforeReferenceNode are read-only
/// here, and the interface moves through nodes with NextNode and PreviousNode.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[Config((ElementFlags)3)]
[DomName("NodeIterator")]
internal interface INodeIterator : abdt, System.IDisposable
{
	[DomName("referenceNode")]
	SourceItem ReferenceNode
	{
		get;
	}

	[DomName("pointerBeforeReferenceNode")]
	bool PointerBeforeReferenceNode
	{
		get;
	}

	[DomName("nextNode")]
	SourceItem NextNode();

	[DomName("previousNode")]
	SourceItem PreviousNode();

	[DomName("detach")]
	void Detach();
}
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[Config((ElementFlags)1)]
[DomName("HTMLOptionsCollection")]
internal interface IHtmlOptionsCollection : System.Collections.Generic.IEnumerable<AttributeContext>, System.Collections.IEnumerable
{
	/// <summary>
	/// This string indexer carries no DomName attribute, unlike the int indexer below it. NamedItem
	/// also takes a name.
	/// </summary>
	AttributeContext this[string name] { get; }

	[DomName("item")]
	AttributeContext this[int index]
	{
		get;
	}

	[DomName("length")]
	int Length
	{
		get;
	}

	[DomName("namedItem")]
	AttributeContext NamedItem(string name);
}
internal interface IDomImplementationProvider : IRuleProvider
{
	DOMImplementation GetImplementation(Descriptor descriptor);
}
internal interface IMeasurable2
{
	double Measure();
}
/// <summary>
/// T is unconstrained. HasValue lets a caller test before GetValue, and Reset belongs to the same
/// contract.
/// </summary>
internal interface IResettable6<T>
{
	bool HasValue();

	T GetValue();

	void Reset();
}
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[Config((ElementFlags)3)]
[DomName("XPathNSResolver")]
internal interface INamespaceResolver
{
	[DomName("lookupNamespaceURI")]
	string LookupNamespaceURI(string prefix);
}
/// <summary>
/// GetNamespace returns the same tlx&lt;string, IDomNode&gt; type that forms the inner values of
/// the nested table returned by GetNamespaces.
/// </summary>
internal interface IStyleDocument : IDictionaryMember, IPageTree2
{
	cax GetRootNode();

	string GetTitle();

	string GetAuthor();

	tlx<string, tlx<string, IDomNode>> GetNamespaces();

	string GetSubject();

	string GetKeywords();

	string GetCreator();

	string GetProducer();

	string GetLanguage();

	string GetBaseUri();

	string GetPrefix();

	string GetNamespaceUri();

	tlx<string, IDomNode> GetNamespace(string prefix);
}
internal interface IObservableSource<T>
{
	/// <summary>
	/// Subscribe hands back an IDisposable that the caller keeps along with the registered handler.
	/// </summary>
	System.IDisposable Subscribe(ICallbackHandler<T> handler);
}
internal abstract class ValueFilterBase : Base
{
	public abstract bool Accepts(hwy value);
}
internal interface IBinaryTransform
{
	byte[] Transform(byte[] data, object[] parameters);
}
/// <summary>
/// The two indexers differ in index type. The long form can express positions above int.MaxValue
/// (2,147,483,647), which matches GetCapacity in IMeasured returning long while GetCount returns
/// int.
/// </summary>
internal interface IShortArray : IMeasured
{
	short this[int index]
	{
		get;
		set;
	}

	short this[long index]
	{
		get;
		set;
	}
}
internal interface ILongIdProvider
{
	System.Collections.Generic.List<long> GetLongIds();
}
internal interface IXmpFieldParser
{
	/// <summary>
	/// Clone and Merge both return IXmpFieldParser, so calls can be chained, for example
	/// a.Clone().Merge(b).
	/// </summary>
	IXmpFieldParser Clone();

	IXmpFieldParser Merge(IXmpFieldParser other);

	DraneZo.XmpFieldType GetFieldType(System.Xml.XmlNode node);
}
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[Config((ElementFlags)3)]
[DomName("CSSMediaRule")]
internal interface ICssMediaRule : ICssRule2
{
	[DomName("media")]
	IStringCollection Media
	{
		get;
	}

	[DomName("cssRules")]
	ICSSRuleList CssRules
	{
		get;
	}

	/// <summary>
	/// InsertRule takes a long index and returns a long, and DeleteRule also takes a long index.
	/// </summary>
	[DomName("insertRule")]
	long InsertRule(string rule, long index);

	[DomName("deleteRule")]
	void DeleteRule(long index);
}
/// <summary>
/// Each table is static readonly, which fixes only the array reference once the type is
/// initialized. Arrays are mutable, so element contents stay writable by any code in the assembly.
/// </summary>
internal static class CodeTables
{
	public static readonly byte[] ByteTable01;

	public static readonly byte[] ByteTable02;

	public static readonly byte[] ByteTable03;

	public static readonly short[] ShortTable01;

	public static readonly short[] ShortTable02;

	/// <summary>
	/// A jagged array such as byte[][][][] holds separately allocated inner arrays, so inner
	/// lengths may differ from row to row.
	/// </summary>
	public static readonly byte[][][][] ByteTable04;

	public static readonly sbyte[][] SByteTable01;

	public static readonly byte[][] ByteTable05;

	public static readonly byte[][][][] ByteTable06;

	public static readonly byte[] ByteTable07;

	public static readonly byte[] ByteTable08;

	public static readonly byte[] ByteTable09;

	public static readonly byte[] ByteTable10;

	public static readonly byte[] ByteTable11;

	public static readonly byte[] ByteTable12;

	public static readonly byte[][] ByteTable13;

	public static readonly sbyte[][] SByteTable02;

	public static readonly sbyte[][] SByteTable03;

	public static readonly byte[][][] ByteTable14;

	public static readonly sbyte[][] SByteTable04;

	public static readonly byte[] ByteTable15;

	public static readonly sbyte[][] SByteTable05;

	public static readonly sbyte[][] SByteTable06;

	public static readonly int[][] IntTable01;

	public static readonly byte[][] ByteTable16;

	public static readonly byte[] ByteTable17;

	public static readonly byte[] ByteTable18;

	public static readonly byte[][] ByteTable19;

	public static readonly byte[][] ByteTable20;

	public static readonly byte[] ByteTable21;

	public static readonly int[] IntTable02;

	public static readonly byte[] ByteTable22;

	public static readonly byte[] ByteTable23;

	public static readonly byte[] ByteTable24;

	public static readonly byte[] ByteTable25;

	public static readonly byte[] ByteTable26;

	public static readonly byte[] ByteTable27;

	public static readonly byte[][] ByteTable28;

	public static readonly byte[][] ByteTable29;

	public static readonly byte[][] ByteTable30;

	public static readonly int[] IntTable03;

	public static readonly int[] IntTable04;

	public static readonly int[] IntTable05;

	public static readonly byte[] ByteTable31;

	public static readonly byte[] ByteTable32;

	public static readonly short[] ShortTable03;

	public static readonly byte[][] ByteTable33;

	public static readonly byte[] ByteTable34;

	public static readonly byte[] ByteTable35;

	public static readonly short[] ShortTable04;

	public static readonly short[] ShortTable05;

	public static readonly short[] ShortTable06;

	public static readonly short[][][] ShortTable07;

	public static readonly short[] ShortTable08;

	public static readonly byte[] ByteTable36;

	public static readonly byte[] ByteTable37;

	public static readonly byte[] ByteTable38;

	public static readonly byte[] ByteTable39;

	public static readonly byte[] ByteTable40;

	public static readonly byte[] ByteTable41;

	public static readonly short[][] ShortTable09;

	public static readonly byte[][] ByteTable42;

	public static readonly byte[] ByteTable43;

	public static readonly byte[][][] ByteTable44;

	public static readonly int[] IntTable06;

	public static readonly int[] IntTable07;
}
/// <summary>
/// The count is an int while the capacity is a long, so the two are reported in different ranges.
/// </summary>
internal interface IMeasured
{
	int GetCount();

	long GetCapacity();
}
/// <summary>
/// abstract override re-abstracts members inherited from AttributeBase. Every concrete subclass
/// must therefore supply its own GetText, Apply, GetIndex and ToString, even where a base
/// implementation exists.
/// </summary>
internal abstract class NodeValueBase : AttributeBase
{
	/// <summary>
	/// SpecialName is applied to GetText only.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public abstract override string GetText();

	public abstract override void Apply(IOutputBuffer buffer);

	public abstract override int GetIndex(string name);

	public abstract override string ToString();
}
internal interface IActivatable
{
	bool IsActive();
}
/// <summary>
/// Count and Capacity are methods rather than properties. ContainsIndex lets a caller test an index
/// before GetItem.
/// </summary>
internal interface IIndexedCollection3
{
	int Count();

	int Capacity();

	noz GetItem(int index);

	bool TryGetItem(int index, noz item);

	bool TrySetItem(int index, noz item);

	bool ContainsIndex(int index);

	IDomNode[] ToArray();
}
/// <summary>
/// Each named value is a single bit, so values combine with |. For example, Get | Set is 6 and
/// Method | Property is 0x60, or 96. Test a bit with (value &amp; MemberKinds.Get) != 0, and note
/// that None is 0, which matches no bit.
/// </summary>
[System.Flags]
internal enum MemberKinds
{
	None = 0,
	Data = 1,
	Get = 2,
	Set = 4,
	Init = 8,
	Constructor = 0x10,
	Method = 0x20,
	Property = 0x40
}
internal interface IResourceIndex
{
	bool IsLoaded();

	string[] GetNames();

	/// <summary>
	/// AddEntries takes a name and a list of GlyphLayout values.
	/// </summary>
	void AddEntries(string name, System.Collections.Generic.List<GlyphLayout> entries);
}
internal interface IGlyphProvider
{
	Canvas[] GetGlyphs(ofz font);

	/// <summary>
	/// GetGlyphsScaled adds a SizeF to the GetGlyphs call.
	/// </summary>
	Canvas[] GetGlyphsScaled(ofz font, System.Drawing.SizeF size);
}
internal interface IFontResolver
{
	gls ResolveFont(bjr request);
}
/// <summary>
/// AbsoluteColorimetric is 0, so it is the default value.
/// </summary>
internal enum RenderingIntent3
{
	AbsoluteColorimetric,
	RelativeColorimetric,
	Saturation,
	Perceptual
}
/// <summary>
/// All four accessors take the same pzw source. GetRecord and GetText also take a string key and a
/// double scale.
/// </summary>
internal interface IDataDecoder
{
	byte[] GetBytes(pzw source);

	object GetObject(pzw source);

	sor GetRecord(pzw source, string key, double scale);

	string GetText(pzw source, string key, double scale);
}
internal interface IHandleProvider
{
	ILogger2 GetHandle();
}
internal interface IStructureElementProvider
{
	DraneZo.LogicalStructure.StructureElement GetStructureElement();
}
/// <summary>
/// Both members are internal abstract, so only types in this assembly can derive a concrete
/// subclass.
/// </summary>
internal abstract class StreamWrapperBase
{
	[Exclude(true)]
	internal abstract System.IO.Stream Wrap(System.IO.Stream stream);

	[Exclude(true)]
	internal abstract void Process(NodeVisitor3 visitor);
}
internal interface IHandler
{
	void Handle(IEventHandler handler);
}
internal interface IHierarchyNode : IContentOperator, IPageLayout, IResourceTree, IPageTree
{
	IPropertyDictionary GetParent();

	IShapeNode GetOwner();
}
internal interface IFlushable
{
	void Flush();
}
/// <summary>
/// Every method returns IPathBuilder, which lets calls chain, as in builder.MoveTo(p).LineTo(q).
/// Whether the returned builder is the same instance is left to the implementation.
/// </summary>
internal interface IPathBuilder : IWorkspace
{
	IPathBuilder MoveTo(ColorSpace2 point);

	IPathBuilder LineTo(ColorSpace2 point);

	IPathBuilder CurveTo(IAttributeCollection2 points);

	IPathBuilder QuadTo(IAttributeCollection2 points);

	/// <summary>
	/// The Relative variants take the same arguments as their absolute counterparts.
	/// </summary>
	IPathBuilder CubicTo(double first, double second, double third);

	IPathBuilder CubicToRelative(double first, double second, double third);

	IPathBuilder ArcTo(double value);

	IPathBuilder ArcToRelative(double value);

	IPathBuilder RectTo(double x, double y, double width, double height);

	IPathBuilder RectToRelative(double x, double y, double width, double height);
}
internal interface IContentStream
{
	string GetContent();

	void Write(RenderContext context);

	void WriteOperators(Operand[] operators);

	void WriteObject(IByteWriter writer);

	DraneZo.Operator GetOperator(int index);

	/// <summary>
	/// Clone returns IContentStream, and SetResources pairs with GetResources through the same
	/// IPropertyNode type.
	/// </summary>
	IContentStream Clone();

	IPropertyNode GetResources();

	void SetResources(IPropertyNode resources);

	void AppendTo(System.Text.StringBuilder builder);
}
internal interface INumericValue
{
	int AsInt();

	double AsDouble();

	float AsFloat();

	string AsString();
}
internal interface IStringFormatter
{
	string Format(string value, bool quote);
}
/// <summary>
/// SVG_UNIT_TYPE_UNKNOWN is 0, so an unassigned value reads as unknown.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[Config((ElementFlags)3)]
[DomName("SVGUnitTypes")]
internal enum SvgUnitType
{
	[DomName("SVG_UNIT_TYPE_UNKNOWN")]
	SVG_UNIT_TYPE_UNKNOWN,
	[DomName("SVG_UNIT_TYPE_USERSPACEONUSE")]
	SVG_UNIT_TYPE_USERSPACEONUSE,
	[DomName("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
	SVG_UNIT_TYPE_OBJECTBOUNDINGBOX
}
internal interface IResourceOpener
{
	IValidator OpenResource(string name);
}
internal sealed class ByteChunkHolder
{
	/// <summary>
	/// The field is a jagged array, null until assigned, and each chunk may have its own length.
	/// </summary>
	internal byte[][] ChunkData;
}
[System.Runtime.InteropServices.ComVisible(true)]
[Config((ElementFlags)3)]
internal enum FillKind
{
	/// <summary>
	/// Solid is 0 and therefore the default.
	/// </summary>
	Solid,
	Texture,
	LinearGradient
}
/// <summary>
/// TransformTo writes into a stream the caller supplies, while Transform returns a stream. Both
/// take an int mode and an object[] of parameters.
/// </summary>
internal interface IStreamFilter
{
	PdfCompressionMode GetEncoder();

	void TransformTo(System.IO.Stream input, System.IO.Stream output, int mode, object[] parameters);

	System.IO.Stream Transform(System.IO.Stream input, int mode, object[] parameters);

	bool IsReversible();
}
internal interface IValueResolver
{
	/// <summary>
	/// TryResolve reports success as a bool and passes the found value through ryu&lt;object&gt;.
	/// WithValue returns an IValueResolver.
	/// </summary>
	bool TryResolve(tol key, ryu<object> result);

	IValueResolver WithValue(tol key, object value);
}
internal interface INormalizer
{
	string Normalize(string value);
}
/// <summary>
/// Most callbacks take the sender, a name and an IRangeInfo. OnReset takes only the sender.
/// </summary>
internal interface IDocumentVisitor : xzj
{
	void OnPropertyChanged(object sender, string name, dlu value, IRangeInfo range);

	void OnStyleApplied(object sender, string name, string selector, string value, bool important, IRangeInfo range);

	void OnAttributeChanged(object sender, string name, dlu value, string text, IRangeInfo range);

	void OnNodeRemoved(object sender, string name, string value, bool flag, IRangeInfo range);

	void OnTextChanged(object sender, string name, string value, IRangeInfo range);

	void OnNodeAdded(object sender, string name, string value, bool flag, IRangeInfo range);

	void OnLinkUpdated(object sender, string name, string value, IRangeInfo range);

	void OnFontChanged(object sender, string name, string value, IRangeInfo range);

	void OnLayoutChanged(object sender, IRangeInfo range);

	void OnSizeChanged(object sender, string name, string value, IRangeInfo range);

	void OnColorChanged(object sender, string name, string value, IRangeInfo range);

	void OnOpacityChanged(object sender, string name, dlu value, bool flag, IRangeInfo range);

	void OnClipChanged(object sender, string name, string first, string second, iqz clip, IRangeInfo range);

	void OnBorderChanged(object sender, string name, string value, IRangeInfo range);

	void OnShadowChanged(object sender, string name, IRangeInfo range);

	void OnFilterChanged(object sender, string name, ocp filter, IRangeInfo range);

	void OnMaskChanged(object sender, string name, string first, string second, IRangeInfo range);

	void OnTransformChanged(object sender, string name, string value, IRangeInfo range);

	void OnPatternChanged(object sender, string name, string value, IRangeInfo range);

	void OnGradientChanged(object sender, string name, string value, IRangeInfo range);

	void OnImageChanged(object sender, string name, string value, IRangeInfo range);

	void OnTagChanged(object sender, string name, string value, bool flag, IRangeInfo range);

	void OnCommentAdded(object sender, string text, IRangeInfo range);

	void OnDocumentTypeChanged(object sender, string name, IRangeInfo range);

	void OnReset(object sender);

	void OnMetadataChanged(object sender, string name, dlu value, IRangeInfo range);

	void OnDetached(object sender, string name, IRangeInfo range);
}
internal interface IObjectCache : IAccessor, IValueAccessor
{
	/// <summary>
	/// Resolve&lt;T&gt; and ResolvePair take type arguments but no values and return object, so
	/// callers cast the result.
	/// </summary>
	object Resolve<T>();

	object ResolvePair<TKey, TValue>();

	int Lookup(int id);

	bool IsUsed(int id);

	bool IsFree(int id);

	void Release(int id);

	object Snapshot();
}
internal abstract class TextWriterBase
{
	public abstract void WriteTo(System.IO.TextWriter writer);
}
/// <summary>
/// T is contravariant (in). For example, an IDistanceMeasure&lt;object&gt; can be assigned where an
/// IDistanceMeasure&lt;string&gt; is expected.
/// </summary>
internal interface IDistanceMeasure<in T>
{
	double Distance(T first, T second);
}
/// <summary>
/// Plain mutable data whose int and long fields all start at zero until assigned.
/// </summary>
internal sealed class RecordData
{
	public int Flags;

	public long Offset;

	public int Size;

	public int Length;

	public long Position;

	public long End;

	public int Stride;

	public int Width;

	public int Height;

	public long DataOffset;

	public int Count;

	public long Reserved;
}
/// <summary>
/// The struct constraint limits T to non-nullable value types, so a queued value is never null. The
/// three methods differ only in whether they attach no, one or several key/value properties.
/// </summary>
internal abstract class ValueQueueBase<T> : ReportBase where T : struct
{
	public abstract void Queue(T value);

	public abstract void QueueWithProperty(T value, System.Collections.Generic.KeyValuePair<string, object> property);

	public abstract void QueueWithProperties(T value, System.Collections.Generic.KeyValuePair<string, object>[] properties);
}
internal interface ITextRangeProvider : IStringBuffer2
{
	IIndexedSpan GetStartNode(int index);

	IIndexedSpan GetEndNode(int index);

	INamedResource GetResource();

	string GetText(int start, int end);

	string GetText(IIndexedSpan start, IIndexedSpan end);
}
/// <summary>
/// Takes a Type and returns object, so callers cast the result to the requested type.
/// </summary>
internal delegate object TypeFactory(System.Type type);
internal interface IDescriptorProvider
{
	kdp GetDescriptor();
}
internal interface IBufferStream : System.IDisposable
{
	void Write(byte[] data);

	void Write(ushort[] data);

	/// <summary>
	/// Read reports how many bytes it produced through the out count.
	/// </summary>
	void Read(byte[] buffer, out int count);

	void Flush();

	void Seek(int position);

	bool CanRead();

	bool CanWrite();
}
/// <summary>
/// Several methods have two overloads, one with and one without a jya mode. Clone returns a
/// separate ITransformState.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Config((ElementFlags)3)]
internal interface ITransformState
{
	bool IsStroking();

	void Stroke();

	float GetLineWidth();

	void SetLineWidth(float width);

	float GetMiterLimit();

	void SetMiterLimit(float limit);

	float GetDashOffset();

	void SetDashOffset(float offset);

	float GetFlatness();

	void SetFlatness(float flatness);

	float GetSmoothness();

	void SetSmoothness(float smoothness);

	float GetAlpha();

	void SetAlpha(float alpha);

	float[] GetDashPattern();

	System.Drawing.PointF TransformPoint(System.Drawing.PointF point);

	void TransformPoints(System.Drawing.PointF[] points);

	System.Drawing.RectangleF TransformRect(System.Drawing.RectangleF rect);

	void LineTo(float x, float y, jya mode);

	void LineTo(float x, float y);

	void MoveTo(float x, float y, jya mode);

	void MoveTo(float x, float y);

	void Append(ITransformState other, jya mode);

	void Append(ITransformState other);

	void Scale(float x, float y);

	void ArcTo(float angle, jya mode);

	void ArcTo(float angle);

	void RotateAt(float angle, System.Drawing.PointF center, jya mode);

	void RotateAt(float angle, System.Drawing.PointF center);

	void ClosePath();

	ITransformState Clone();

	bool IsEmpty();
}
internal interface ISerializer
{
	/// <summary>
	/// Serialize turns any object into a string under an xjs options value.
	/// </summary>
	string Serialize(object value, xjs options);
}
internal interface IResourceRoot
{
	/// <summary>
	/// Both getters return values with no arguments, one for the resource root and one for a
	/// catalog entry.
	/// </summary>
	eoe GetResourceRoot();

	ico GetCatalogEntry();
}
