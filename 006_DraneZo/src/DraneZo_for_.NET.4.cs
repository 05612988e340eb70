/*
 * Declares shared contracts with no executable logic: interfaces, a few abstract base classes,
 * plain field-only data holders, enums and one delegate. Several types carry binding attributes
 * (ComVisible, Scriptable, BindingName, ElementType). These attach script-facing names to types,
 * members and enum values, so a binding layer that reads the attributes sees those names rather
 * than the C# ones. The types meet only through signatures: IMetricsProvider extends IPointSource,
 * and IShapeNode returns one from GetTransform. How data moves between them is therefore decided
 * by the implementing classes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// Mutable pair of public fields with no constructor or checks; both stay null until assigned.
/// </summary>
internal sealed class NameValuePair
{
	public string Name;
	public string Value;
}

/// <summary>
/// Returns a double for a string; the unit, and what happens on an empty or null string, are left
/// to the implementer.
/// </summary>
internal interface ITextMeasurer
{
	double MeasureText(string text);
}

internal interface IItemCollection
{
	/// <summary>
	/// Returns a mutable List, so callers should not assume whether edits to it reach the
	/// collection; AddItem is the declared way to add.
	/// </summary>
	List<IHasResultSet> GetItems();

	void AddItem(IHasResultSet item);
}

/// <summary>
/// X and width have setters but Y has only a getter, so code holding just this interface can move a
/// node horizontally and resize its width, but cannot change Y.
/// </summary>
internal interface IShapeNode
{
	GlyphTable GetOrigin();

	double GetX();

	void SetX(double x);

	double GetY();

	BoundsInfo GetBounds();

	IPointSource GetTransform();

	double GetWidth();

	void SetWidth(double width);

	/// <summary>
	/// Redeclaring ToString adds nothing beyond object.ToString, so every implementing class
	/// already satisfies it.
	/// </summary>
	string ToString();
}

/// <summary>
/// Marked Scriptable and ComVisible, and each method is exposed to script under its BindingName
/// rather than its C# name.
/// </summary>
[ComVisible]
[Scriptable]
internal interface IProtocolHandlerRegistry
{
	[BindingName("registerProtocolHandler")]
	void RegisterHandler(string scheme, string url);

	[BindingName("unregisterProtocolHandler")]
	void UnregisterHandler(string scheme, string url);
}

internal interface IOrderHandler
{
	void Handle(IResourceLoader2 loader);
}

/// <summary>
/// Untyped holder: Tag and Value are object, so readers must cast, and Level reads 0 until set.
/// </summary>
internal sealed class ValueHolder
{
	public object Tag;
	public object Value;
	public int Level;
}

/// <summary>
/// Offers two ways to apply the filter. Transform writes into an output stream the caller supplies,
/// while CreateStream returns a stream built over the input. Both take a length and an object[]
/// whose contents the interface does not define.
/// </summary>
internal interface IStreamFilter
{
	CodecKind GetSettings();

	void Transform(Stream input, Stream output, int length, object[] parameters);

	Stream CreateStream(Stream input, int length, object[] parameters);

	/// <summary>
	/// A query the caller can make before Transform; nothing here forces that order.
	/// </summary>
	bool CanTransform();
}

/// <summary>
/// All three page lookups take an int index whose base and range are not fixed by this interface.
/// </summary>
internal interface IPageSource
{
	INodeBuilder CreateBuilder(BuilderOptions options);

	StyleSheet GetPageWidth(int index);

	StyleSheet GetPageHeight(int index);

	PageInfo GetPageInfo(int index);
}

internal interface IFragmentCollection
{
	List<IHolder> GetFragments();

	void AddFragment(IHolder fragment);
}

/// <summary>
/// Carries both the fully qualified InteropServices ComVisible and a second ComVisible attribute;
/// script sees the enum as SVGRenderingIntent.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("SVGRenderingIntent")]
[ElementType(ElementKind.Dom)]
internal enum RenderingIntent
{
	/// <summary>
	/// Each BindingName repeats the member name. Values run from 0 to 5, and 0 (unknown) is also
	/// default(RenderingIntent).
	/// </summary>
	[BindingName("RENDERING_INTENT_UNKNOWN")]
	RENDERING_INTENT_UNKNOWN = 0,
	[BindingName("RENDERING_INTENT_AUTO")]
	RENDERING_INTENT_AUTO = 1,
	[BindingName("RENDERING_INTENT_PERCEPTUAL")]
	RENDERING_INTENT_PERCEPTUAL = 2,
	[BindingName("RENDERING_INTENT_RELATIVE_COLORIMETRIC")]
	RENDERING_INTENT_RELATIVE_COLORIMETRIC = 3,
	[BindingName("RENDERING_INTENT_SATURATION")]
	RENDERING_INTENT_SATURATION = 4,
	[BindingName("RENDERING_INTENT_ABSOLUTE_COLORIMETRIC")]
	RENDERING_INTENT_ABSOLUTE_COLORIMETRIC = 5,
}

internal interface ITextSink
{
	void WriteText(string text);
}

/// <summary>
/// The constraint T : IChangeSource limits listening to IChangeSource types, and the observer must
/// be a ChangeObserver over that same T.
/// </summary>
internal interface IListener<T> where T : IChangeSource
{
	void Subscribe(ChangeObserver<T> observer);
}

internal interface IToggleable
{
	Matrix2 GetFill();

	GlyphKey GetStroke();

	/// <summary>
	/// IsVisible and SetVisible form the only read/write pair; GetFill and GetStroke are read-only.
	/// </summary>
	bool IsVisible();

	void SetVisible(bool visible);
}

/// <summary>
/// Exposed to script as SVGUnitTypes; 0 is the unknown value and also the default, while 1 and 2
/// are the two concrete unit kinds.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("SVGUnitTypes")]
[ElementType(ElementKind.Dom)]
internal enum SvgUnitType
{
	[BindingName("SVG_UNIT_TYPE_UNKNOWN")]
	SVG_UNIT_TYPE_UNKNOWN = 0,
	[BindingName("SVG_UNIT_TYPE_USERSPACEONUSE")]
	SVG_UNIT_TYPE_USERSPACEONUSE = 1,
	[BindingName("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
	SVG_UNIT_TYPE_OBJECTBOUNDINGBOX = 2,
}

internal interface IStyleResolver
{
	/// <summary>
	/// Keys are compared by whatever comparer the caller's dictionary was built with; a dictionary
	/// created without one compares ordinally and case-sensitively.
	/// </summary>
	StyleResult ResolveStyle(Dictionary<string, string> properties);
}

/// <summary>
/// Six getters, four elements and two offsets, mirror the six values taken by the second
/// SetElements overload.
/// </summary>
internal interface IMatrix
{
	float GetElement0();

	float GetElement1();

	float GetElement2();

	float GetElement3();

	float GetOffsetX();

	float GetOffsetY();

	float[] ToArray();

	IMatrix Clone();

	/// <summary>
	/// Invert and Reset return void and so change this instance; call Clone first to keep the
	/// original.
	/// </summary>
	void Invert();

	void Reset();

	void Multiply(IMatrix matrix);

	/// <summary>
	/// System.Drawing.Drawing2D.MatrixOrder chooses Prepend or Append for the argument; the
	/// overload without it leaves the order to the implementer.
	/// </summary>
	void Multiply(IMatrix matrix, System.Drawing.Drawing2D.MatrixOrder order);

	void Translate(float offsetX, float offsetY);

	void SetElements(IMatrix matrix);

	/// <summary>
	/// Arguments come in the order m11, m12, m21, m22, offsetX, offsetY, the same layout as
	/// System.Drawing.Drawing2D.Matrix.
	/// </summary>
	void SetElements(float m11, float m12, float m21, float m22, float offsetX, float offsetY);

	/// <summary>
	/// Results come back through out parameters rather than a returned point. The three transform
	/// methods share one signature and differ only in name.
	/// </summary>
	void TransformPoint(float x, float y, out float resultX, out float resultY);

	void TransformVector(float x, float y, out float resultX, out float resultY);

	void TransformOffset(float x, float y, out float resultX, out float resultY);
}

internal interface IBinaryData
{
	byte[] GetHeader();

	byte[] GetData();

	bool IsCompressed();

	DataReader GetStream();

	/// <summary>
	/// The int return caps the reported length at int.MaxValue, 2,147,483,647.
	/// </summary>
	int GetLength();
}

[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Dom)]
internal interface IWorksheetHost
{
	/// <summary>
	/// Get-only, so the sheet cannot be replaced through this interface.
	/// </summary>
	IStyleBase Sheet { get; }
}

/// <summary>
/// Extends IHostWindow. Both overloads bind to the one script name getComputedStyle, so script sees
/// a single function taking one or two arguments.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Scriptable]
[ElementType(ElementKind.Dom)]
internal interface IComputedStyleProvider : IHostWindow
{
	[BindingName("getComputedStyle")]
	ICSSStyleDeclaration GetComputedStyle(DomElement element);

	[BindingName("getComputedStyle")]
	ICSSStyleDeclaration GetComputedStyle(DomElement element, string pseudoElement);
}

/// <summary>
/// Eight public ints, all 0 until set; edges and margins are stored separately, and nothing keeps
/// Left at or below Right or Top at or below Bottom.
/// </summary>
internal sealed class BoxMetrics
{
	public int Left;
	public int Top;
	public int Right;
	public int Bottom;
	public int MarginLeft;
	public int MarginTop;
	public int MarginRight;
	public int MarginBottom;
}

/// <summary>
/// Follows the Try pattern: each method returns a bool, and the parsed value comes back through a
/// parameter.
/// </summary>
internal interface ITryParser
{
	bool TryParse(Message message, ParseContext context, out ParsedValue value);

	/// <summary>
	/// Because value is passed by ref, the caller must assign it before the call, and the
	/// implementer may both read and replace it.
	/// </summary>
	bool TryUpdate(Message message, ParseContext context, ref ParsedValue value);

	bool TryParseObject(Message message, object source, out ParsedValue value);

	bool IsValid(ParsedValue value);
}

internal interface IResourceFactory
{
	/// <summary>
	/// The id is a ushort, so it ranges from 0 to 65,535.
	/// </summary>
	ResourceHandle CreateResource(DateInput input, ushort id, string name);

	ITextSerializer GetFontFactory();

	IDocumentMetadata GetImageFactory();

	IStreamHolder GetColorFactory();
}

internal interface IFilterable : IIndexedFinder
{
	bool Matches(FilterInput input);

	/// <summary>
	/// Position is passed by ref, so the call can change the caller's variable, while limit is
	/// passed by value and cannot be changed.
	/// </summary>
	bool Filter(FilterInput input, ref int position, int limit);
}

internal interface IResettable
{
	void Reset();

	void Clear();
}

/// <summary>
/// Extends IDisposable, so whoever holds an instance should dispose it, for example with a using
/// block.
/// </summary>
internal interface IStreamSource : IDisposable
{
	IByteCell OpenStream();
}

/// <summary>
/// Ids are uint while stored values are int-based. SetValue has six overloads and AddValue two.
/// </summary>
internal interface IIdTable : INodeTable
{
	string GetName(uint id);

	List<int> GetValues(uint id);

	int GetCount(uint id);

	uint GetIdFromValues(List<int> values);

	uint GetId(int value);

	List<uint> GetRootIds(List<int> values);

	List<uint> GetRootIds(int value);

	/// <summary>
	/// Literal arguments pick an overload by C# rules: SetValue(id, 5) binds to int, SetValue(id,
	/// 5u) to uint, SetValue(id, 5L) to long and SetValue(id, 'a') to char.
	/// </summary>
	void SetValue(uint id, int value);

	void SetValue(uint id, uint value);

	void SetValue(uint id, char value);

	void SetValue(uint id, long value);

	void SetValue(uint id, List<int> values);

	void SetValue(uint id, int[] values);

	void AddValue(uint id, int value);

	void AddValue(uint id, List<int> values);
}

/// <summary>
/// Joins three parent interfaces. Of its own members, only Owner, Extension and NodeValue have
/// setters; the rest are read-only.
/// </summary>
internal interface IDocumentNode : IFontInfo2, INode2, IDocumentContext
{
	INamedValue GetParent3();

	INamedValue GetOwner();

	void SetOwner(INamedValue owner);

	string GetNodeName();

	IPdfAction GetNodeType();

	INamedValue GetFirstChild();

	INumberValue GetChildNodes();

	IAttributeMap GetAttributes();

	IMetricSeries GetDocument();

	INumberValue GetZoomLevel();

	INumberValue GetScrollX();

	INumberValue GetScrollY();

	INumberValue GetNumber1();

	INumberValue GetMaxTouchPoints();

	INumberValue GetHardwareConcurrency();

	INumberValue GetNumber2();

	INumberValue GetNumber3();

	INumberValue GetNumber4();

	INumberValue GetNumber5();

	INumberValue GetNumber6();

	IPdfStreamMap GetStreamMap1();

	IPdfStreamMap GetStreamMap2();

	IPdfStreamMap GetStreamMap3();

	IExtensionData GetExtension();

	void SetExtension(IExtensionData extension);

	INameValueMap GetHistory();

	INamedValue GetPreviousSibling();

	INameValueMap GetProperties();

	NodeValue GetNodeValue();

	void SetNodeValue(NodeValue value);

	bool HasChildren();
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Scriptable]
[ElementType(ElementKind.Dom)]
internal interface IViewBoxProvider
{
	/// <summary>
	/// Both properties are get-only and are bound to the script names viewBox and
	/// preserveAspectRatio.
	/// </summary>
	[BindingName("viewBox")]
	AnimatedRect ViewBox { get; }

	[BindingName("preserveAspectRatio")]
	AnimatedAspectRatio PreserveAspectRatio { get; }
}

/// <summary>
/// Has the (sender, change) shape of an event handler, with a ChangeInfo as the second argument.
/// </summary>
internal delegate void ValueChangedHandler(object sender, ChangeInfo change);

internal interface IScalarReader
{
	char GetChar();

	PatternElement GetUnit();

	RenderNodeEntry GetValueType();

	double GetDoubleValue();

	int GetIntValue();

	int GetCount();
}

internal interface IValueProvider<T> : IValueSource, IDisposeHook
{
	T GetValue();
}

/// <summary>
/// Dispose is abstract, so every concrete subclass must supply its own disposal; this class adds
/// nothing else to ResourceBase.
/// </summary>
internal abstract class ManagedResource : ResourceBase, IDisposable
{
	public abstract void Dispose();
}

internal interface IRootSource
{
	IPropertyBag GetRoot();
}

/// <summary>
/// Every method takes its target as object, so implementers cast it themselves, and every method
/// except WriteComment ends with an ILocationInfo.
/// </summary>
internal interface IAttributeWriter : IEventSink
{
	void WriteAttribute(object target, string name, FormatValue value, ILocationInfo location);

	/// <summary>
	/// Adds a separator and an append flag, the only method here with both.
	/// </summary>
	void WriteAttributeList(object target, string name, string value, string separator, bool append, ILocationInfo location);

	void WriteFormattedAttribute(object target, string name, FormatValue value, string format, ILocationInfo location);

	void WriteBooleanAttribute(object target, string name, string value, bool flag, ILocationInfo location);

	void WriteNamedAttribute(object target, string name, string value, ILocationInfo location);

	void WriteFlagAttribute(object target, string name, string value, bool flag, ILocationInfo location);

	void WriteStringAttribute(object target, string name, string value, ILocationInfo location);

	void WriteValueAttribute(object target, string name, string value, ILocationInfo location);

	void WriteEndElement(object target, ILocationInfo location);

	void WriteQualifiedAttribute(object target, string name, string value, ILocationInfo location);

	void WriteScopedAttribute(object target, string name, string value, ILocationInfo location);

	void WriteFormattedValue(object target, string name, FormatValue value, bool flag, ILocationInfo location);

	/// <summary>
	/// Only method taking a prefix and a NamespaceInfo in addition to the name and value.
	/// </summary>
	void WriteNamespaceAttribute(object target, string prefix, string name, string value, NamespaceInfo namespaceInfo, ILocationInfo location);

	void WriteTypedAttribute(object target, string name, string value, ILocationInfo location);

	void WriteTextContent(object target, string text, ILocationInfo location);

	void WriteRawContent(object target, string name, RawContent content, ILocationInfo location);

	void WriteLinkAttribute(object target, string name, string value, string reference, ILocationInfo location);

	void WriteClassAttribute(object target, string name, string value, ILocationInfo location);

	void WriteIdAttribute(object target, string name, string value, ILocationInfo location);

	void WriteTitleAttribute(object target, string name, string value, ILocationInfo location);

	void WriteNameAttribute(object target, string name, string value, ILocationInfo location);

	void WriteOptionalAttribute(object target, string name, string value, bool flag, ILocationInfo location);

	void WriteStyleAttribute(object target, string value, ILocationInfo location);

	void WriteDataAttribute(object target, string value, ILocationInfo location);

	void WriteComment(object target);

	void WriteDefaultAttribute(object target, string name, FormatValue value, ILocationInfo location);

	void WriteHiddenAttribute(object target, string value, ILocationInfo location);
}

internal interface IDocumentBuilder
{
	void BuildElements(List<ElementInfo> elements, BuildContext context);

	void AppendNode(NodeInfo node);

	/// <summary>
	/// Begin and End take no arguments, and the interface itself does not enforce calling them in
	/// pairs.
	/// </summary>
	void Begin();

	void End();
}

internal interface IIndexedCollection2
{
	int GetCount();

	/// <summary>
	/// The indexer takes a long while RemoveAt takes an int, so callers convert between them.
	/// IndexerName("Item") keeps the emitted property name Item, which matches the C# default.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Item")]
	IFontInfo2 this[long index] { get; }

	int[] GetIndices();

	IFontInfo2 GetCurrent();

	void Add(IFontInfo2 item);

	void RemoveAt(int index);

	void Clear();
}

internal interface IDataBlock
{
	byte[] GetBytes();

	void SetBytes(byte[] bytes);

	PdfObjectType GetReader();

	INode2 GetParent();
}

/// <summary>
/// Is both the page sequence and its own enumerator. Reset(range, fromPage, toPage) is a separate
/// overload alongside the parameterless IEnumerator.Reset.
/// </summary>
internal interface IPageEnumerator : IEnumerable<DraneZo.Page>, IEnumerable, IEnumerator<DraneZo.Page>, IDisposable, IEnumerator
{
	int GetPageCount();

	int GetCurrentPage();

	void Reset(DraneZo.Printing.PrintRange range, int fromPage, int toPage);
}

internal interface IAnimatable
{
	void SetTime(double time);

	void ApplyTransform(IPositionTracker tracker);

	AnimationEffect GetState();

	void Animate();

	Dimension GetDuration();
}

internal abstract class TypeBinder
{
	public abstract Type GetTargetType();

	public abstract ExpressionList<ListItem> CreateBinding(BindingRequest request);
}

/// <summary>
/// Center is 0, so default(TextAlignment) and any unset field of this type read as Center.
/// </summary>
internal enum TextAlignment
{
	Center = 0,
	LeftJustified = 1,
	RightJustified = 2,
	FullyJustified = 3,
}

internal interface IFlushable3
{
	void Flush();
}

internal interface INumberFormatter
{
	string Format(int value);

	/// <summary>
	/// Same int input as the single-argument overload, plus a case flag.
	/// </summary>
	string Format(int value, bool upperCase);
}

/// <summary>
/// Enumerates as KeyValuePair&lt;string, INode2&gt;, so foreach yields string keys with node
/// values.
/// </summary>
internal interface IDictionaryNode : INameValueMap, INode2, IDocumentContext, IEnumerable<KeyValuePair<string, INode2>>, IEnumerable
{
	NamedActionTree GetFirst();

	NamedActionTree GetLast();

	NamedActionTree GetNext();

	NamedActionTree GetPrevious();

	NamedActionTree GetParent4();

	NamedActionTree GetChildren();

	NamedActionTree GetSibling();

	NamedActionTree GetRoot();

	NamedActionTree GetLeaf();

	NamedActionTree GetDepth();

	void RemoveKey(string key);
}

/// <summary>
/// Values 0 to 7 have plain names and 8 to 10 carry the PCL6 prefix; UNENCODED is 0 and therefore
/// the default.
/// </summary>
internal enum ImageEncoding
{
	UNENCODED = 0,
	RUN_LENGTH = 1,
	TIFF = 2,
	DELTA_ROW = 3,
	EMPTY_ROW = 4,
	ADAPTIVE = 5,
	DUPLICATE_ROW = 6,
	JPEG = 7,
	PCL6_UNENCODED = 8,
	PCL6_RUN_LENGTH = 9,
	PCL6_DELTA_ROW = 10,
}

/// <summary>
/// Both fields are null until assigned, and nothing in the class ties Index to Entries.
/// </summary>
internal sealed class LookupTable
{
	public LookupEntry[] Entries;
	public Dictionary<string, int> Index;
}

internal interface IStreamContainer : IDocumentContext, IDisposable
{
	int GetLength();

	List<ILongNode> GetSegments();

	INameValueMap GetContainer();

	INode2 Seek();

	/// <summary>
	/// Takes an explicit position in addition to the buffer offset and count, and returns an int.
	/// </summary>
	int ReadBuffer(byte[] buffer, int offset, int count, int position);

	/// <summary>
	/// SeekOrigin is System.IO's Begin, Current or End; a parameterless Seek overload also exists.
	/// </summary>
	INode2 Seek(long offset, SeekOrigin origin);

	Stream OpenRead();

	Stream OpenWrite();
}

internal interface IXmlNodeHandler
{
	XmlNode GetNode();

	void SetNode(XmlNode node);

	bool CanHandle(XmlNode node);
}

/// <summary>
/// The int indexer is named Item. Remove takes an item while RemoveAt takes a position.
/// </summary>
internal interface INodeList : IEnumerable<IControlModel>, IEnumerable
{
	int GetCount();

	[System.Runtime.CompilerServices.IndexerName("Item")]
	IControlModel this[int index] { get; }

	IControlModel[] ToArray();

	void Add(IControlModel item);

	void Remove(IControlModel item);

	void RemoveAt(int index);
}

/// <summary>
/// Value type: copying it copies Character but shares the Characters array reference, so edits to
/// the array through a copy show through the original; Characters is null by default.
/// </summary>
internal struct CharBuffer
{
	public char Character;
	public char[] Characters;
}

internal interface IConverter
{
	IXPathExpression Convert(string expression, NamespaceScope scope, IXPathNamespaceResolver resolver);

	IXPathNamespaceResolver CreateConverter(NodeRef node);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Html)]
internal interface IInfoProvider
{
	IDescribed2 GetVersion();

	SourceInfo GetSource();

	bool IsEnabled();
}

internal interface IExpressionNode
{
	IExpressionNode GetParentExpression();

	IExpressionNode Combine(IExpressionNode other);

	ResolveResult Evaluate(XmlNode node);
}

internal interface IDefaultable
{
	OptionSet GetDefault();

	void SetDefault(OptionSet options);

	OptionSet GetCurrent();

	void SetCurrent(OptionSet options);
}

internal interface IMerger
{
	/// <summary>
	/// Merge returns a result, while MergeInto takes a third ActionList as the target.
	/// </summary>
	ActionList Merge(ActionList first, ActionList second);

	void MergeInto(ActionList first, ActionList second, ActionList target);
}

internal interface IFilterPredicate
{
	bool Accept(FilterItem item);
}

internal abstract class NamedObjectBase : ResourceBase3
{
	/// <summary>
	/// Internal abstract, so only subclasses in the same assembly can override it.
	/// </summary>
	internal abstract string GetName();
}

internal interface ITreeNode2
{
	int GetIndex();

	ITreeNode2 GetNext();

	void SetNext(ITreeNode2 next);

	int GetWeight();

	void SetWeight(int weight);

	void Detach();

	bool IsRoot();

	int GetId();

	string GetName();

	int GetFirstChildIndex();

	int GetLastChildIndex();

	ITreeNode2 GetChild(int index);

	void AddChild(ITreeNode2 child);

	void InsertChild(int index, ITreeNode2 child);

	/// <summary>
	/// Children are addressed by int index through GetChild, InsertChild and RemoveChild;
	/// RemoveChild returns an ITreeNode2.
	/// </summary>
	ITreeNode2 RemoveChild(int index);

	void SetData(int row, int column, object value);

	int GetSize();

	void Resize(int size);

	int GetCapacity();

	void SetCapacity(int capacity);

	ITreeNode2 GetParent();

	string GetPath();

	string ToString();
}

/// <summary>
/// Four read-only doubles; no setters are declared here.
/// </summary>
internal interface IPointSource
{
	double GetX();

	double GetY();

	double GetWidth();

	double GetHeight();
}

internal abstract class ContentSource
{
	internal abstract FormatCollection<IPdfValue> GetContent();
}

internal abstract class AbstractFilter
{
	/// <summary>
	/// Both members are internal abstract and carry NoCopy(true).
	/// </summary>
	[NoCopy(true)]
	internal abstract Stream Apply(Stream input);

	[NoCopy(true)]
	internal abstract void Configure(FilterSettings settings);
}

internal interface IStyleDefinition : IHtmlHost
{
	string GetName();

	IIndexedCollection GetLocation();

	void SetFontName(IIndexedCollection value);

	IEnumerable<StyleGroup.Entry> GetEntries();

	StyleInfo GetHistory();

	void SetFillColor(StyleInfo value);

	int GetScreenWidth();

	void SetLeftMargin(int value);

	BorderInfo GetScreen();

	void SetBorder(BorderInfo value);

	NavigatorInfo GetNavigator();

	void SetNavigator(NavigatorInfo value);

	int GetScrollX();

	void SetTop(int value);

	int GetScrollY();

	void SetRight(int value);

	int GetInnerWidth();

	void SetBottom(int value);

	int GetInnerHeight();

	void SetIndent(int value);

	int GetOuterWidth();

	void SetSpacing(int value);

	int GetOuterHeight();

	void SetPadding(int value);

	int GetDevicePixelRatio();

	void SetHeight(int value);

	int GetColorDepth();

	void SetWidth(int value);

	int GetPixelDepth();

	void SetMinWidth(int value);

	int GetAvailWidth();

	void SetMaxWidth(int value);

	int GetAvailHeight();

	void SetMinHeight(int value);

	int GetScreenLeft();

	void SetMaxHeight(int value);

	int GetScreenTop();

	void SetZOrder(int value);

	int GetMaxTouchPoints();

	void SetOpacity(int value);

	int GetHardwareConcurrency();

	void SetRotation(int value);

	float GetZoomLevel();

	void SetScale(float value);

	bool IsOnline();

	void SetVisible(bool value);

	StyleValue GetStyle();

	void SetStyle(StyleValue value);

	bool IsSecureContext();

	void SetBold(bool value);

	bool IsCookieEnabled();

	void SetItalic(bool value);

	IStreamProvider2 GetStorageState();

	void SetAlignment(IStreamProvider2 value);

	byte[] GetRawData();

	void SetData(byte[] value);

	short GetShortValue();

	void SetWeight(short value);

	/// <summary>
	/// Nullable short accessors accept and may return null as well as values.
	/// </summary>
	short? GetNullableShortA();

	void SetOptionalWeight(short? value);

	short? GetNullableShortB();

	void SetOptionalLevel(short? value);

	ColorValue GetColor();

	void SetColor(ColorValue value);

	double GetScaledValue(int value);
}

/// <summary>
/// NormalHorizontal is 0 and hence the default; values run from 0 to 4.
/// </summary>
internal enum HorizontalAlignment2
{
	NormalHorizontal = 0,
	Left = 1,
	Centre = 2,
	Right = 3,
	ContinuousHorizontal = 4,
}

internal abstract class AbstractHeaderWriter
{
	/// <summary>
	/// Receives the System.Net.WebRequest together with a header collection.
	/// </summary>
	public abstract void WriteHeaders(System.Net.WebRequest request, Aspose.Foundation.UriResolver.RequestHeaderCollection headers);
}

internal interface IDataSourceHost
{
	/// <summary>
	/// Inputs is get-only, so the list itself cannot be replaced; AddInput is the declared way to
	/// add.
	/// </summary>
	List<DraneZo.LowCode.IDataSource> Inputs { get; }

	void AddInput(DraneZo.LowCode.IDataSource input);
}

/// <summary>
/// Numbering starts at 1, so default(InputType), which is 0, matches no named member.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Html)]
internal enum InputType
{
	Hidden = 1,
	Text = 2,
	Search = 3,
	Telephone = 4,
	Url = 5,
	Email = 6,
	Password = 7,
	Date = 8,
	Month = 9,
	Week = 10,
	Time = 11,
	LocalDateTime = 12,
	Number = 13,
	Range = 14,
	Color = 15,
	Checkbox = 16,
	Radio = 17,
	File = 18,
	Submit = 19,
	Image = 20,
	Reset = 21,
	Button = 22,
}

/// <summary>
/// Inherits read-only X, Y, width and height from IPointSource and adds SetY, so Y can be set
/// through this interface but X cannot.
/// </summary>
internal interface IMetricsProvider : IPointSource
{
	OriginInfo GetOrigin();

	double GetX2();

	double GetY2();

	void SetY(double y);

	ExtentInfo GetExtent();

	string ToString();
}

/// <summary>
/// None is 0 and the default. Start and End pairs use consecutive values, for example SequenceStart
/// 7 and SequenceEnd 8.
/// </summary>
internal enum NodeEventType
{
	None = 0,
	StreamStart = 1,
	StreamEnd = 2,
	DocumentStart = 3,
	DocumentEnd = 4,
	Alias = 5,
	Scalar = 6,
	SequenceStart = 7,
	SequenceEnd = 8,
	MappingStart = 9,
	MappingEnd = 10,
	Comment = 11,
}

internal interface IDocumentAware
{
	DocumentHandle GetDocument();
}

/// <summary>
/// Four inputs (style sheet, rule list, rule and element) each get two overloads, one with
/// IDocumentOptions and one without; all write to a caller-supplied TextWriter.
/// </summary>
internal interface IDocumentWriter2
{
	void Write(IStyleSheet styleSheet, TextWriter writer);

	void Write(IStyleSheet styleSheet, TextWriter writer, IDocumentOptions options);

	void Write(ICssRuleList rules, TextWriter writer);

	void Write(ICssRuleList rules, TextWriter writer, IDocumentOptions options);

	void Write(ICssRule rule, TextWriter writer);

	void Write(ICssRule rule, TextWriter writer, IDocumentOptions options);

	void WriteElement(DomElement element, MarkupOptions markupOptions, TextWriter writer);

	void WriteElement(DomElement element, MarkupOptions markupOptions, TextWriter writer, IDocumentOptions options);
}

internal interface IObjectSource
{
	object GetObject();
}
