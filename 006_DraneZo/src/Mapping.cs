/// <summary>
/// Declares the contracts, enums and field-only classes that other parts of the program implement
/// and pass around. None of the members here carry behaviour, so every rule lives in the
/// implementing classes. INode2 models a disposable node in a tree, linked to its parent, root,
/// children and previous and next siblings. It exposes get/set pairs for geometry, text metrics,
/// style, appearance states and flags, though some are read-only. The other interfaces cover CSS
/// objects tied to bound names, drawing and PDF output, visitors with one Visit overload per node
/// type, and streaming writers.
/// </summary>
internal interface INode2 : System.IDisposable
{
	qnc.qnd GetContainer();
	void SetContainer(qnc.qnd container);
	INode2 GetParent();
	void SetParent(INode2 parent);
	System.Collections.Generic.IEnumerable<INode2> GetChildren();
	/// <summary>
	/// Opacity is nullable, so an implementation can report no opacity at all as distinct from
	/// every numeric value, zero included.
	/// </summary>
	System.Nullable<float> GetOpacity();
	void SetOpacity(System.Nullable<float> opacity);
	StreamReference GetBounds();
	void SetBounds(StreamReference bounds);
	StreamReference GetStartPoint();
	StreamReference GetEndPoint();
	StreamReference GetControlPoint();
	void SetControlPoint(StreamReference controlPoint);
	StreamReference GetTransform();
	void SetTransform(StreamReference transform);
	StreamReference GetClipPath();
	void SetClipPath(StreamReference clipPath);
	StreamReference GetFillColor();
	StreamReference GetStrokeColor();
	StreamReference GetShadow();
	void SetShadow(StreamReference shadow);
	INode GetStyleSheet();
	void SetStyleSheet(INode styleSheet);
	System.Collections.Generic.IList<INode2> GetItems();
	void SetItems(System.Collections.Generic.IList<INode2> items);
	StreamReference GetPadding();
	void SetPadding(StreamReference padding);
	StreamReference GetMargin();
	StreamReference GetBorder();
	StyleDeclaration GetFont();
	void SetFont(StyleDeclaration font);
	StyleDeclaration GetComputedStyle();
	void SetComputedStyle(StyleDeclaration style);
	StreamReference GetSize();
	void SetSize(StreamReference size);
	int GetIndex();
	void SetIndex(int index);
	int GetDepth();
	void SetDepth(int depth);
	bool IsVisible();
	void SetVisible(bool visible);
	bool IsLocked();
	bool IsReadOnly();
	bool IsHidden();
	void SetLocked(bool locked);
	bool IsEnabled();
	bool IsExpanded();
	bool IsCollapsed();
	bool IsLinked();
	void SetLinked(bool linked);
	bool IsRotated();
	void SetRotated(bool rotated);
	bool IsFlipped();
	bool IsSmooth();
	bool IsDirty();
	void SetDirty(bool dirty);
	bool IsModified();
	bool IsEmpty();
	bool IsPrinted();
	void SetPrinted(bool printed);
	bool IsProtected();
	bool IsPrivate();
	void SetPrivate(bool isPrivate);
	StreamReference GetTextOrigin();
	void SetTextOrigin(StreamReference origin);
	StreamReference GetTextMatrix();
	void SetTextMatrix(StreamReference matrix);
	pqd GetFormat();
	void SetFormat(pqd format);
	szq GetPageInfo();
	void SetPageInfo(szq pageInfo);
	zll GetRenderState();
	void SetRenderState(zll renderState);
	gki GetColorSpace();
	void SetColorSpace(gki colorSpace);
	StreamReference GetLineWidth();
	StreamReference GetDashPattern();
	void SetDashPattern(StreamReference dashPattern);
	StreamReference GetLineCap();
	void SetLineCap(StreamReference lineCap);
	StreamReference GetLineJoin();
	void SetLineJoin(StreamReference lineJoin);
	StreamReference GetMiterLimit();
	StreamReference GetFlatness();
	void SetFlatness(StreamReference flatness);
	StreamReference GetCharSpacing();
	void SetCharSpacing(StreamReference spacing);
	StreamReference GetWordSpacing();
	void SetWordSpacing(StreamReference spacing);
	StreamReference GetHorizontalScale();
	void SetHorizontalScale(StreamReference scale);
	StreamReference GetLeading();
	void SetLeading(StreamReference leading);
	StreamReference GetRise();
	StreamReference GetTextWidth();
	StreamReference GetTextHeight();
	StreamReference GetTextDescent();
	void SetTextDescent(StreamReference descent);
	StreamReference GetTextAscent();
	void SetTextAscent(StreamReference ascent);
	StreamReference GetTextLength();
	void SetTextLength(StreamReference length);
	StreamReference GetBaseline();
	System.Tuple<string, string> GetNamePair();
	StreamReference GetDefaultValue();
	void SetDefaultValue(StreamReference value);
	StreamReference GetMinValue();
	void SetMinValue(StreamReference value);
	IScopeKey GetFillPattern();
	void SetFillPattern(IScopeKey pattern);
	StreamReference GetMaxValue();
	void SetMaxValue(StreamReference value);
	hti GetAnnotation();
	void SetAnnotation(hti annotation);
	string GetLabel();
	void SetLabel(string label);
	StreamReference GetCaption();
	void SetCaption(StreamReference caption);
	bool IsBold();
	void SetBold(bool bold);
	OverflowMode GetHeader();
	void SetHeader(OverflowMode header);
	OverflowMode GetFooter();
	void SetFooter(OverflowMode footer);
	StreamReference GetContentBox();
	void SetContentBox(StreamReference contentBox);
	kwx GetKind();
	bool IsSelectable();
	void SetSelectable(bool selectable);
	INode2 GetFirstChild();
	System.Type[] GetTypes();
	/// <summary>
	/// The five Reset overloads add one parameter at a time: none, then x, then y, then keepState,
	/// then recursive. Each implementation decides what the shorter forms use for the omitted
	/// values.
	/// </summary>
	void Reset();
	void Reset(float x);
	void Reset(float x, float y);
	void Reset(float x, float y, bool keepState);
	void Reset(float x, float y, bool keepState, bool recursive);
	dyf GetNormal();
	void SetNormal(dyf appearance);
	dyf GetHover();
	void SetHover(dyf appearance);
	dyf GetPressed();
	void SetPressed(dyf appearance);
	dyf GetDisabled();
	void SetDisabled(dyf appearance);
	szr GetSegment();
	void SetSegment(szr segment);
	zqz CreateTransform(StreamReference a, StreamReference b, StreamReference c, StreamReference d);
	zqz Scale(float factor);
	zqz Translate();
	zqz Invert();
	zqz Clone();
	IPathContext2 GetTransformMatrix();
	void SetTransformMatrix(IPathContext2 matrix);
	StreamReference GetAnchorPoint();
	void SetAnchorPoint(StreamReference anchor);
	StreamReference GetPivot();
	void SetPivot(StreamReference pivot);
	StreamReference GetHandle();
	void SetHandle(StreamReference handle);
	StreamReference GetOffset();
	void SetOffset(StreamReference offset);
	StreamReference GetExtent();
	void SetExtent(StreamReference extent);
	bool IsInverted();
	void SetInverted(bool inverted);
	float GetAngle();
	void SetAngle(float angle);
	StreamReference GetBackground();
	void SetBackground(StreamReference background);
	float GetRotation();
	void SetRotation(float rotation);
	float GetZoom();
	void SetZoom(float zoom);
	/// <summary>
	/// Each string key maps to a list of ints, so one key can hold several integer values. The
	/// getter is typed as the concrete Dictionary, which lets a caller change the returned object
	/// directly.
	/// </summary>
	System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> GetAttributes();
	void SetAttributes(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> attributes);
	/// <summary>
	/// Next and Previous sit beside GetParent and GetRoot as links, and all four have setters.
	/// Keeping both directions of a sibling link in step therefore rests with whoever calls the
	/// setters.
	/// </summary>
	INode2 GetNext();
	void SetNext(INode2 next);
	INode2 GetPrevious();
	void SetPrevious(INode2 previous);
	/// <summary>
	/// The clip rectangle is a nullable RectangleF, so having no clip can be told apart from any
	/// rectangle, including a zero-sized one.
	/// </summary>
	System.Nullable<System.Drawing.RectangleF> GetClipRect();
	void SetClipRect(System.Nullable<System.Drawing.RectangleF> clipRect);
	/// <summary>
	/// The scale pair is a Tuple of two floats, read as Item1 and Item2. Tuple is a reference type,
	/// so this setter can be handed null.
	/// </summary>
	System.Tuple<float, float> GetScalePair();
	void SetScalePair(System.Tuple<float, float> scale);
	INode2 GetRoot();
	void SetRoot(INode2 root);
}
/// <summary>
/// Mutable record of a key, a value and an int position, held as public fields with no checks.
/// Until they are assigned, Index is zero and Key and Value are null.
/// </summary>
internal sealed class KeyValueSlot
{
	public object Key;
	public object Value;
	public int Index;
}
internal interface IDrawingSurface2
{
	ITextLabel GetCanvas();
	BorderStyle2 GetFrame();
	BorderStyle2 GetClip();
	BorderStyle2 GetViewport();
	void Draw(ITextLabel label, tjr options);
	void DrawPath(INodeList3 path, IImageSource3 source);
	void DrawDashedPath(INodeList3 path, double[] dashes);
	void DrawText(string[] lines);
	void DrawSegments(INodeList3 path, hmw[] segments);

}
internal interface IBrushResolver : bid
{
	bro ResolveBrush(IScriptOptions options);
}
internal interface ILinkResolver
{
	Transformation ResolveLink(bool recursive, ITransformer transformer);
}
/// <summary>
/// ComVisible(true) makes the interface visible to COM. Each Binding attribute pairs a member with
/// the name it carries, so the C# names Length2 and ParentRule2 are bound as length and parentRule.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Legacy]
[Binding("CSSStyleDeclaration")]
[ComponentFlags((SpecLevel)3)]
internal interface ICssStyleDeclaration : System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, ICssObject
{
	[Binding("cssText")]
	string CssText
	{
		get;
		set;
	}

	[Binding("getPropertyValue")]
	string GetPropertyValue(string propertyName);
	[Binding("getPropertyCSSValue")]
	ICssValue GetPropertyCSSValue(string propertyName);
	[Binding("removeProperty")]
	string RemoveProperty(string propertyName);
	[Binding("getPropertyPriority")]
	string GetPropertyPriority(string propertyName);
	/// <summary>
	/// Both SetProperty overloads carry the same bound name, setProperty. The two-argument form and
	/// the three-argument form with a priority therefore share one name.
	/// </summary>
	[Binding("setProperty")]
	void SetProperty(string propertyName, string value);
	[Binding("setProperty")]
	void SetProperty(string propertyName, string value, string priority);
	[Binding("length")]
	int Length2
	{
		get;
	}

	/// <summary>
	/// IndexerName sets the metadata name of this int-indexed indexer to Item, and Binding ties it
	/// to item.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Item")]
	[Binding("item")]
	string this[int index]
	{
		get;
	}

	[Binding("parentRule")]
	[NodeResult]
	ICssRule ParentRule2
	{
		get;
	}

}
internal interface IPdfGraphics
{
	/// <summary>
	/// Text is placed at a PointF with an explicit float size, passed in addition to the font
	/// object.
	/// </summary>
	void DrawString(string text, khy font, System.Drawing.PointF location, float size);
	void DrawLine(string name, IResourceType start, IResourceType end);
	void DrawImage(byte[] data, IRenderResult result, System.Drawing.RectangleF bounds, xzz options);
	void ApplyState(gxm state);
	void Save();
	void Clip(IContext context);
	void Restore();
	void SetFont(khy font);
}
/// <summary>
/// Only Push and Pop are declared, with no Peek or Count. What Pop does on an empty stack is left
/// to each implementation.
/// </summary>
internal interface IStack<T0> : System.Collections.Generic.IEnumerable<T0>, System.Collections.IEnumerable
{

	void Push(T0 item);
	T0 Pop();
}
internal interface IReadyState : ICssStyleSheet, IMediaElement
{
	void SetSource(string source);
	/// <summary>
	/// IsReady has a setter as well as a getter, so code outside the implementation can change the
	/// readiness flag.
	/// </summary>
	bool IsReady
	{
		get;
		set;
	}

}
[System.Runtime.InteropServices.ComVisible(true)]
[Legacy]
[Binding("CSSFontFaceRule")]
[ComponentFlags((SpecLevel)3)]
internal interface ICssFontFaceRule : ICssRule
{
	/// <summary>
	/// The font-face rule exposes its descriptors through the same ICssStyleDeclaration contract
	/// that carries cssText and the property accessors.
	/// </summary>
	ICssStyleDeclaration Style
	{
		get;
	}

}
internal interface IDocumentPart : IOutlineSettings
{
	knm GetResources();
	void SetResources(knm resources);
}
/// <summary>
/// Combines the GetService(Type) lookup of IServiceProvider with disposal. GetScope returns the
/// concrete ServiceContainer type rather than an interface.
/// </summary>
internal interface IServiceContainer : System.IServiceProvider, System.IDisposable
{
	ServiceContainer GetScope();
}
/// <summary>
/// Fifteen contiguous values run from 0 to 14. An uninitialised ResourceKind2 field reads as
/// ColorSpaces, since that member is zero.
/// </summary>
internal enum ResourceKind2 : int
{
	ColorSpaces = 0,
	Caches = 1,
	PredefinedCMaps = 2,
	NewTtfFonts = 3,
	SavedNewTtfFonts = 4,
	PreSavedNewTtfFonts = 5,
	Encoding = 6,
	XObject = 7,
	FontEncodedStreams = 8,
	Ifonts = 9,
	StandardIFont = 10,
	Ipdffonts = 11,
	ParsedContents = 12,
	CommandParameter = 13,
	NotResolvedNewTtfFonts = 14,
}
internal interface IBoundingBox
{

	float GetX();
	float GetY();
	float GetWidth();
	float GetHeight();
}
/// <summary>
/// C# chooses among these Visit overloads by the argument's compile-time type, not its runtime
/// type.
/// </summary>
internal interface IDocumentVisitor2
{
	void Visit(pqv node);
	void Visit(jcg node);
	void Visit(mid node);
	void Visit(frr node);
	void Visit(ema node);
	void Visit(ysh node);
	void Visit(gnj node);
	void Visit(pdy node);
	void Visit(bsg node);
	void Visit(ww node);
	void Visit(urd node);
}
/// <summary>
/// Public fields hold an array of options, a context and a Position cursor. Position starts at
/// zero, and nothing here keeps it within the bounds of Items.
/// </summary>
internal sealed class ResultBuffer
{
	public PageRenderOptions[] Items;
	public pro Context;
	public int Position;
}
internal interface IRowSource
{

	ICompositeNode GetItemAt(int index);
	ICompositeNode GetSlotAt(int index);
	bool HasItem(int index);
	ICompositeNode GetFirst();
	INumericValue2 GetRoot();
}
internal interface IBitReader : System.IDisposable
{
	int GetPosition();
	int GetLength();
	IImageSource3 GetSource();
	void ReadUShorts(ushort[] buffer);
	/// <summary>
	/// Returns a byte and also hands back two ints through out parameters, which C# requires the
	/// implementation to assign before returning.
	/// </summary>
	byte ReadBits(out int bitCount, out int value);
	void Flush();
	void Skip();
	void Rewind();
	bool IsEndOfStream();
}
/// <summary>
/// Exposes only scale and translate components, as doubles. This contract has no accessors for
/// rotation or skew terms.
/// </summary>
internal interface IMatrix2 : INodeList3, IPdfObject, System.Collections.Generic.IEnumerable<IPdfObject>, System.Collections.IEnumerable, IDocumentNode
{
	double GetScaleX();
	void SetScaleX(double value);
	double GetScaleY();
	void SetScaleY(double value);
	double GetTranslateX();
	void SetTranslateX(double value);
	double GetTranslateY();
	void SetTranslateY(double value);
}

/// <summary>
/// Sixteen blend modes are numbered 0 to 15, with Normal as zero and so the default. The first
/// twelve combine each colour channel separately, while Hue, Saturation, Color and Luminosity act
/// on the colour as a whole.
/// </summary>
internal enum BlendMode : int
{
	Normal = 0,
	Multiply = 1,
	Screen = 2,
	Overlay = 3,
	Darken = 4,
	Lighten = 5,
	ColorDodge = 6,
	ColorBurn = 7,
	HardLight = 8,
	SoftLight = 9,
	Difference = 10,
	Exclusion = 11,
	Hue = 12,
	Saturation = 13,
	Color = 14,
	Luminosity = 15,
}
internal interface IPaintFactory
{

	rdk CreatePaint(AdapterInput input);
}
/// <summary>
/// Thirty-six overloads, one per content node type. Adding a node type here means every
/// implementing class must add a matching overload before it compiles.
/// </summary>
internal interface IContentVisitor
{
	void Visit(eqe node);
	void Visit(rfd node);
	void Visit(blh node);
	void Visit(cci node);
	void Visit(edb node);
	void Visit(pfi node);
	void Visit(jhx node);
	void Visit(bej node);
	void Visit(rdc node);
	void Visit(hav node);
	void Visit(jfi node);
	void Visit(tyg node);
	void Visit(nhk node);
	void Visit(eki node);
	void Visit(drg node);
	void Visit(irw node);
	void Visit(oak node);
	void Visit(qpa node);
	void Visit(pyt node);
	void Visit(onq node);
	void Visit(hek node);
	void Visit(wwc node);
	void Visit(gfr node);
	void Visit(zxt node);
	void Visit(bxw node);
	void Visit(oqc node);
	void Visit(jhm node);
	void Visit(wnj node);
	void Visit(bhu node);
	void Visit(aaku node);
	void Visit(ycf node);
	void Visit(skq node);
	void Visit(aauy node);
	void Visit(kmn node);
	void Visit(ele node);
	void Visit(mpf node);
}
/// <summary>
/// BeginRender returns an IDisposable, and every Render overload takes an IDisposable device as its
/// first argument. The overloads differ in an extra bool placed before the cancellation token, and
/// in taking an ElementNode array or an IContext array.
/// </summary>
internal interface IPageRenderer
{
	System.IDisposable BeginRender();
	void Render(System.IDisposable device, RenderRequest request, System.Threading.CancellationToken cancellationToken, ElementNode[] elements);
	void Render(System.IDisposable device, RenderRequest request, bool flag, System.Threading.CancellationToken cancellationToken, ElementNode[] elements);
	void Render(System.IDisposable device, RenderRequest request, System.Threading.CancellationToken cancellationToken, IContext[] contexts);
}
/// <summary>
/// A read-only view of a node, covering its parent, style, name, content, box and metadata. No
/// setters are declared.
/// </summary>
internal interface IDocumentNode
{
	IDocumentNode GetParent();
	sfw GetStyle();
	string GetName();
	brw GetContent();
	BorderStyle2 GetBox();
	IDataContainer GetMetadata();
}
internal interface IAttributeHolder : IPdfObject
{
	/// <summary>
	/// The value is typed as object, so any type can pass through, and value types are boxed on the
	/// way in.
	/// </summary>
	object GetValue();
	void SetValue(object value);
}
internal interface IXmlNodeHandler
{
	System.Xml.XmlNode GetNode();
	void AppendNode(System.Xml.XmlNode node);
	bool ContainsNode(System.Xml.XmlNode node);
}
internal interface IPageReader : System.IDisposable, IIdentifierSource
{

	int GetPageCount();
	int GetLineCount();
	int GetDepth();
	int GetOffset();
	void Rewind();
	int Read();
	int Read(int count);
	/// <summary>
	/// Text is selected by a start offset and a length, not by a start and an end.
	/// </summary>
	string GetText(int start, int length);
}
internal interface IGraphicsStateWriter : ILayoutBase
{
	/// <summary>
	/// Coordinates and colour channels are ints, so no fractional positions or channel values pass
	/// through this contract.
	/// </summary>
	void DrawRectangle(int x, int y, int width, int height);
	void SetRgb(int red, int green, int blue);
}
internal interface IRectangleMapper
{
	vnf MapRectangle(ojx rectangle);
}
internal interface IStyleApplier
{
	void ApplyStyle2(ofn target, biv style);
	void ApplyStyle(ofn target, biv style);
	void RemoveStyle(ofn target, biv style);
}
internal interface IGroupNode : IEntryProvider2
{
	BorderStyle2 GetFrame();
	System.Collections.Generic.List<IEntryProvider2> GetChildren2();
}
internal interface IPropertyHolder
{
	void AddProperty(uev property);
	string GetName();
}
internal interface ICollector<T0> : System.Collections.Generic.IEnumerable<T0>, System.Collections.IEnumerable
{
	void Add(T0 item);
	void Remove(T0 item);
}
internal interface IFilterMatcher : IPositionReader
{
	bool Matches(zzf filter);
	/// <summary>
	/// Position is passed by ref, so an implementation can move the caller's cursor. The end
	/// argument is passed by value.
	/// </summary>
	bool MatchesRange(zzf filter, ref int position, int end);
}
internal interface INumericValue
{

	int GetIntValue();
	double GetDoubleValue();
	float GetFloatValue();
	string GetStringValue();
}
/// <summary>
/// The struct constraint limits T0 to non-nullable value types. The three Write overloads take no
/// extra data, one key/value property, or an array of properties.
/// </summary>
internal abstract class ValueWriter<T0> : NodeDescriptor where T0 : struct
{

	public abstract void Write(T0 value);
	public abstract void Write(T0 value, System.Collections.Generic.KeyValuePair<string, object> property);
	public abstract void Write(T0 value, System.Collections.Generic.KeyValuePair<string, object>[] properties);
}
internal interface IDataBinding
{
	void SetBinding(SearchState state);
	SearchState GetBinding();
}
/// <summary>
/// Declares a streaming writer with start and end pairs for objects and arrays, a property-name
/// call, and numbers as long or double. It also covers strings, booleans and a final
/// WriteEndDocument. No state is kept here, so tracking nesting depth is left to subclasses.
/// </summary>
internal abstract class ValueWriterBase
{

	public abstract void WriteStartObject();
	public abstract void WriteNumber(long value);
	public abstract void WriteNumber(double value);
	public abstract void WriteString(string value);
	public abstract void WriteBoolean(bool value);
	public abstract void WriteEndObject();
	public abstract void WriteStartArray();
	public abstract void WriteEndArray();
	public abstract void WritePropertyName(string name);
	public abstract void WriteEndDocument();
}
internal interface IResourceProvider
{
	IScalable GetScalable();
	float GetScaleFactor();
	System.IO.Stream OpenResource(string name);
}
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[ComponentFlags((SpecLevel)1)]
internal interface IImageData
{
	[Binding("width")]
	ulong Width
	{
		get;
	}
	[Binding("height")]
	ulong Height
	{
		get;
	}
	[Binding("data")]
	xvm Data
	{
		get;
	}
}
internal interface ISubtreeEmitter
{
	void Emit(pga node, IMarkupVisitor visitor);
	void Emit(put node, IMarkupVisitor visitor);
	void Emit(cnw node, IMarkupVisitor visitor);
	void Emit(arl node, IMarkupVisitor visitor);
	void Emit(elx node, IMarkupVisitor visitor);
	void Emit(qul node, IMarkupVisitor visitor);
}
internal abstract class ExpressionEvaluator
{

	/// <summary>
	/// The result is typed as object, so callers must cast it or check its type before use.
	/// </summary>
	public abstract object Evaluate(ydp expression, nbb context);
}
internal interface ITextFormatter
{

	string FormatText(string text, bool flag);
}
internal interface IRangeChecker
{

	bool IsInRange(string value, string minimum, string maximum, ahq kind, int start, int end);
}
internal interface IWriterSerializer
{
	void Serialize(ICssStyleSheet styleSheet, System.IO.TextWriter writer);
	void Serialize(ICssStyleSheet styleSheet, System.IO.TextWriter writer, IPropertyBag4 options);
	void Serialize(ICssRuleList rules, System.IO.TextWriter writer);
	void Serialize(ICssRuleList rules, System.IO.TextWriter writer, IPropertyBag4 options);
	void Serialize(ICssRule rule, System.IO.TextWriter writer);
	void Serialize(ICssRule rule, System.IO.TextWriter writer, IPropertyBag4 options);
	void SerializeElement(ElementNode element, hjk declaration, System.IO.TextWriter writer);
	void SerializeElement(ElementNode element, hjk declaration, System.IO.TextWriter writer, IPropertyBag4 options);
}
/// <summary>
/// Regular is 2 rather than 0, so a default-initialised TextScript reads as Subscript.
/// </summary>
internal enum TextScript : int
{
	Subscript = 0,
	Superscript = 1,
	Regular = 2,
}
internal interface IBoundsProvider
{

	/// <summary>
	/// This emptiness test is declared separately from the RectangleF returned by GetBounds, and
	/// need not agree with that rectangle's own IsEmpty.
	/// </summary>
	bool IsEmpty();
	System.Drawing.RectangleF GetBounds();
}
internal interface ICharacterInfo
{

	char GetChar();
	CharacterCode GetStyle();
	IGlyph GetColor();
	double GetAdvance();
	int GetLineIndex();
	int GetGlyphIndex();
}
internal interface IMetricsCalculator
{

	double MeasureWidth(IValueResolver resolver);
}
internal interface ITransformable : IResourceType, System.IDisposable
{
	IPathContext2 TransformMatrix
	{
		get;
		set;
	}

	object GetHost();
}
internal interface IChildCollector
{
	void Collect(rsh child);
}
internal interface IResourceVisitor
{
	void Visit(mde resource);
	void Visit(ICssFontFaceRule rule);
}
/// <summary>
/// The struct holds an array reference and an offset. Copying a DataRecord copies the reference, so
/// all copies share one Values array, and a default instance has Values set to null.
/// </summary>
internal struct DataRecord
{
	public int[] Values;
	public long Offset;
}
internal interface IDiffReporter
{
	void Report(System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> operations);
}
internal interface IRowNode : IEntryProvider2
{
	rbm GetRow();
}
internal interface ILayerFactory
{
	ITextMetrics3 CreateLayer(IRenderContext2 context, IStyleInfo style);
	ITextMetrics3 CreateLayer(float size, vad source, IStyleInfo style);
	ITextMetrics3 CreateLayer(float size, vad source, IStyleInfo style, aawl options);
	IFontDataReader GetDocument();
	cew CreateSelection(string[] names, bool flag);
}
[Exposed]
[Binding("GetSVGDocument")]
internal interface ISvgDocumentProvider
{
	[Binding("getSVGDocument")]
	rig GetSVGDocument();
}
internal interface ICountable
{
	int GetWidth();
	int GetHeight();
	int GetCount();
}
internal sealed class PropertyBag
{
	/// <summary>
	/// A non-generic Hashtable, so keys and values are objects and value types are boxed. The field
	/// stays null until something assigns it.
	/// </summary>
	public System.Collections.Hashtable Properties;
}
internal interface IContentWriter
{
	void WriteElement(IImageInfo element);
	void WriteStartDocument();
	void WriteEndDocument();
	void WriteAttribute(string name, string value);
	void WriteNamespace(string prefix, string uri);
	void WriteComment(string text);
	/// <summary>
	/// Takes a name, public and system identifiers, and a subset lookup. WriteEntity takes the same
	/// three strings without the lookup.
	/// </summary>
	void WriteDocType(string name, string publicId, string systemId, IStringLookup subset);
	void WriteEntity(string name, string publicId, string systemId);
	/// <summary>
	/// Characters arrive as a slice of a buffer, given by a start index and a count, rather than as
	/// a string. WriteRaw takes the same form.
	/// </summary>
	void WriteChars(char[] buffer, int index, int count);
	void WriteRaw(char[] buffer, int index, int count);
	void WriteText(string text);
}
