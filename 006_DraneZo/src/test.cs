/*
 * Declares contracts and data shapes only: interfaces, abstract bases, enums, a delegate, a struct
 * and a small holder class, covering fonts, raster and vector drawing, script hosting, DOM and CSS
 * objects exposed to script, and opening, saving, signing and encrypting documents. No member
 * carries a body, so behaviour lives wholly in implementers, and the pieces connect only through
 * shared parameter and return types. For example, Descriptor values returned by
 * ScriptHostBase.Resolve feed its Evaluate overload, and FontBase answers every IFont member while
 * adding font-source access.
 */
#pragma warning disable
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
/// <summary>
/// Each of the three Create overloads takes the same glyph data in a different shape: GlyphInfo
/// arrays, uint arrays, or dictionaries keyed by uint. Each overload takes two such collections
/// plus a string. CreateEmpty and CreateDefault need no input, and the constraint means every
/// result is a NodeKey.
/// </summary>
internal interface IKeyFactory<T0> where T0 : NodeKey { T0 Create(GlyphInfo[] p0, GlyphInfo[] p1, string p2); T0 Create(uint[] p0, uint[] p1, string p2); T0 Create(System.Collections.Generic.IDictionary<uint,GlyphInfo> p0, System.Collections.Generic.IDictionary<uint,GlyphInfo> p1, string p2); T0 CreateEmpty(); T0 CreateDefault(); }
/// <summary>
/// Value and SetValue traffic in object, so callers must cast what they read and may store any
/// type.
/// </summary>
internal interface Owner2:INode3 { object Value(); void SetValue(object p0); }
/// <summary>
/// ResolveProperty returns its string and its IStringList together as one Tuple, and IsMatch then
/// tests such a list against a node.
/// </summary>
internal interface IPropertyResolver { System.Tuple<string, IStringList> ResolveProperty(string p0, ProviderFactory2 p1); bool IsMatch(IStringList p0, IExtendedNode p1); }
/// <summary>
/// Entries are counted and fetched by a long index but written and deleted by string name, with
/// ResolveName between the two. Commit is a separate call from SetEntry and DeleteEntry.
/// </summary>
internal interface IEntryStore { long GetCount(); string GetEntry(long p0); string ResolveName(string p0); void SetEntry(string p0, string p1); void DeleteEntry(string p0); void Commit(); }

/// <summary>
/// Implements IFont entirely through abstract members. The With* methods and Clone return FontBase
/// rather than IFont, so variations can be chained while keeping access to the internal font-source
/// members.
/// </summary>
internal abstract class FontBase:IFont
{
	[SpecialName]
	public abstract int Ascent();
	[SpecialName]
	public abstract int Descent();
	[SpecialName]
	public abstract string FamilyName();
	[SpecialName]
	public abstract string FaceName();
	[SpecialName]
	public abstract string[] Aliases();
	[SpecialName]
	public abstract Dictionary<string,IGlyphMetrics> Glyphs();
	/// <summary>
	/// GetFontSource and SetFontSource are internal and absent from IFont, so only code in this
	/// assembly holding a FontBase can reach the FontHandle.
	/// </summary>
	internal abstract FontHandle GetFontSource();
	internal abstract void SetFontSource(FontHandle p0);
	[SpecialName]
	public abstract Font BaseFont();
	[SpecialName]
	public abstract Matrix TransformMatrix();
	[SpecialName]
	public abstract float Size();
	[SpecialName]
	public abstract FontStyle Style();
	public abstract FontBase WithSize(float p0);
	public abstract FontBase WithStyle(FontStyle p0);
	/// <summary>
	/// Takes size and style in one call instead of chaining WithSize and WithStyle.
	/// </summary>
	public abstract FontBase WithSizeAndStyle(float p0, FontStyle p1);
	public abstract FontBase WithMatrix(Matrix p0);
	public abstract float MeasureChar(char p0);
	/// <summary>
	/// Besides the character, takes two floats whose meaning the signature does not fix.
	/// </summary>
	public abstract GraphicsPath GetCharPath(char p0, float p1, float p2);
	public abstract FontBase Clone();
}
/// <summary>
/// Splits incoming content into three block kinds, each with its own callback, plus Flush.
/// </summary>
internal interface IBlockSink:tzs { void OnTextBlock(fby p0); void OnBlock(yoo p0); void OnShapeBlock(itm p0); void Flush(); }
internal interface IVisibleProperty:IXmpProperty, IVisitable { bool IsVisible(); }
internal interface IResettable { void Register(MessageHandler p0); void Unregister(MessageHandler p0); }
/// <summary>
/// Exposed to COM. Beyond IDataSlice it adds only a read-only name and a LastModified value typed
/// as long.
/// </summary>
[ComVisible(true)]
[Bindable]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IFileEntry:IDataSlice { string Name{get;} long LastModified{get;} }
/// <summary>
/// Bundles what a format conversion reads, namely target format, source document, conversion
/// options and settings, with the logging, progress, input and output channels.
/// </summary>
internal interface RenderContext { DraneZo.PdfFormat TargetFormat(); DraneZo.Document SourceDocument(); bool IsEnabled(); bool IsValid(); IDocumentContext Settings(); DraneZo.PdfFormatConversionOptions ConversionOptions(); lwc Logger(); IContentAppender Context(); IToggleState Output(); vgi Input(); juv Progress(); }
[ComVisible(true)]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IQuadValue { vhi GetPrimary(); void SetPrimary(vhi p0); vhi GetSecondary(); void SetSecondary(vhi p0); nib GetTertiary(); void SetTertiary(nib p0); nib GetQuaternary(); void SetQuaternary(nib p0); }
/// <summary>
/// Each of TextWriter, Stream, Path and Encoding is an overload pair: the parameterless form reads
/// and the one-argument form assigns. Because it is IDisposable, a target should be disposed after
/// use.
/// </summary>
internal interface IOutputTarget:IDisposable { TextWriter TextWriter(); void TextWriter(TextWriter p0); Stream Stream(); void Stream(Stream p0); string Path(); void Path(string p0); string Encoding(); void Encoding(string p0); }
internal interface IScaler { float Scale(float p0); }
internal interface IByteTransform { byte[] Transform(byte[] p0); }
internal abstract class DualSource { public abstract bgr Primary(); public abstract bgr Secondary(); }
/// <summary>
/// Mostly parameterless factory methods, one per component. Several return the same short-named
/// type, for example the Left, Right, Top, Bottom, Margin, Padding and Border creators. Accepts and
/// Attach come before or after creation, and Resolve looks a service up by Type.
/// </summary>
internal interface ComponentContext { bool Accepts(fuo p0); sn CreateHeader(); AccessorEventBuilder CreateBody(); rov CreateFooter(); kgz CreateLeft(); kgz CreateRight(); ScriptFunctionNode CreateTable(); ibn CreateCaption(); ValueConverter CreateLink(); zng CreateList(); kgz CreateTop(); kgz CreateBottom(); rpw CreateRow(); ResolverService CreateCell(); kgz CreateMargin(); kgz CreatePadding(); kgz CreateBorder(); ScriptValue CreateValue(); IFormFieldModel CreateFragment(); void Attach(zru p0); scd Resolve(Type p0); }
/// <summary>
/// The four intents take the contiguous values 0 to 3, while Undefined sits far outside that range,
/// so a check for values 0 through 3 never accepts Undefined.
/// </summary>
internal enum RenderingIntent { Perceptual = 0, RelativeColorimetric = 1, Saturation = 2, AbsoluteColorimetric = 3, Undefined = 1061109567 }
internal interface IHasCount { int GetCount(); }

/// <summary>
/// Each setting is a getter and setter overload pair. WithLabel and WithItems instead return an
/// IViewSettings, and WithItems takes a concrete List while the Items setter takes any IList.
/// </summary>
internal interface IViewSettings:IStateful, IDisposable
{
	float Scale();
	void Scale(float p0);
	ete.etg Mode();
	void Mode(ete.etg p0);
	bool IsEnabled();
	void IsEnabled(bool p0);
	string Label();
	void Label(string p0);
	IList<irz> Items();
	void Items(IList<irz> p0);
	cao Options();
	void Options(cao p0);
	IFontMetrics Layout();
	void Layout(IFontMetrics p0);
	IViewSettings WithLabel(string p0);
	IViewSettings WithItems(List<irz> p0);
}

internal interface INamed { string Name(); }
internal interface ILayoutRule { void Apply(PageLayout p0, LayoutContext p1, hno p2); ILayoutRule Clone(); }
internal interface IEventHandler { void OnEvent(object p0, mnb p1); }
/// <summary>
/// Seven kinds numbered 0 to 6 in declaration order; stored numeric values depend on that order.
/// </summary>
internal enum BrushKind { Solid = 0, Hatch = 1, Texture = 2, LinearGradient = 3, RadialGradient = 4, PathGradient = 5, Tiling = 6 }
/// <summary>
/// Enumerates its children as name-to-node pairs, and exposes tag, styles, classes, events, data,
/// ids and namespaces as separate accessors.
/// </summary>
internal interface IElementNode:INodeCollection, INode3, IElementContext, IEnumerable<KeyValuePair<string,INode3>>, IEnumerable { INamedValue GetTag(); xbp GetStyles(); INumericValue3 GetClasses(); kvt GetEvents(); xcd GetData(); grr GetParent(); INumericValue3 GetIds(); IToggle GetNamespaces(); }
internal interface IFilter { bool IsActive(); string Filter(string p0); }
[ComVisible(true)]
[ComInterfaceKind(VersionLevel.Level3)]
internal enum SvgFormat { Svg = 0, Svgz = 1 }
/// <summary>
/// Lists the same members as FontBase except the internal font-source pair, and its With* methods
/// already return FontBase.
/// </summary>
internal interface IFont { Dictionary<string,IGlyphMetrics> Glyphs(); string[] Aliases(); string FaceName(); int Descent(); string FamilyName(); int Ascent(); Font BaseFont(); float Size(); FontStyle Style(); Matrix TransformMatrix(); FontBase Clone(); FontBase WithSize(float p0); FontBase WithSizeAndStyle(float p0, FontStyle p1); FontBase WithStyle(FontStyle p0); FontBase WithMatrix(Matrix p0); float MeasureChar(char p0); GraphicsPath GetCharPath(char p0, float p1, float p2); }

/// <summary>
/// Names are turned into a Descriptor by Resolve, or by ResolveWithScope with an extra scope
/// argument, and that Descriptor goes to the first Evaluate overload. The second overload evaluates
/// a raw string directly. Invoke passes a params array, so callers may list arguments inline.
/// </summary>
internal abstract class ScriptHostBase:IScriptHost
{
	[SpecialName]
	public abstract DelegateInvokerBase Engine();
	public abstract void SetGlobal(string p0, object p1);
	public abstract void Register(BufferBase p0);
	public abstract void RegisterResources(Dictionary<string,ResourceHandle> p0);
	public abstract Descriptor Resolve(string p0, ProviderFactory2 p1);
	public abstract Descriptor ResolveWithScope(string p0, mby p1, ProviderFactory2 p2);
	public abstract object Evaluate(Descriptor p0, ProviderFactory2 p1);
	public abstract object Evaluate(string p0, ProviderFactory2 p1);
	public abstract AttributeBag CreateContext();
	public abstract void Invoke(object p0, object p1, params object[] p2);
	public abstract string Escape(string p0);
	public abstract string Unescape(string p0);
	public abstract IHandler3<T> Get<T>();
	public abstract AttributeBag GetScope(string p0);
}
internal interface ITreeNode { INode3 Value(); ITreeNode Parent(); IOutlineNode FirstChild(); IResourceRegistry3 Sibling(); List<ITreeNode> Children(); IOutlineNode LastChild(); }
/// <summary>
/// Provides two indexers, one for int and one for long positions, so storage larger than int range
/// stays addressable. CopyRange and ReadRange each take a Stream plus two long values.
/// </summary>
internal interface IByteStorage:IMetricSource { byte this[int p0]{get; set;} byte this[long p0]{get; set;} void CopyFrom(Stream p0); void CopyRange(Stream p0, long p1, long p2); int ReadRange(Stream p0, long p1, long p2); }
internal interface ITransformState:IChainEnumerator, IStateful, IDisposable { float Scale(); void Scale(float p0); Tuple<float,float> Offset(); void Offset(Tuple<float,float> p0); }
/// <summary>
/// Both methods report success as a bool and hand back three results through out parameters. The
/// second variant also takes an ICompletable2.
/// </summary>
internal interface FontSource2 { bool Validate(string p0, IResourceGroup p1, EmbedMode p2, bool p3, bool p4, out FontHandle3 p5, out IFontProgram p6, out string p7); bool ValidateWithContext(string p0, IResourceGroup p1, EmbedMode p2, bool p3, bool p4, ICompletable2 p5, out FontHandle3 p6, out IFontProgram p7, out string p8); }

internal interface IFormatter { string Format(object p0); eve GetCulture(); }
/// <summary>
/// Blit takes two rectangles and a second raster as its source. CreateMask takes two flags and
/// returns a binary blob.
/// </summary>
internal interface IRaster:IDisposable { int Width(); int Height(); float Resolution(); float Opacity(); vcv Surface(); Color[] Colors(); tpm Format(); void Fill(Color p0); void Blit(Rectangle p0, Rectangle p1, IRaster p2); void Draw(Rectangle p0, IBrushBase p1); void Paint(uvg p0); IBinaryBlob CreateMask(bool p0, bool p1); }
internal interface IBitmapSource:IDisposable { double Threshold(); void Threshold(double p0); int Height(); int Width(); bool IsGrayscale(); System.Drawing.Bitmap Bitmap(); ILayoutSettingsProvider Settings(); }
internal interface IMarkPair { IFontProgram StartMark(); IFontProgram EndMark(); }
internal interface IWeightInfo { int Level(); double Ratio(); float Weight(); string Name(); }
/// <summary>
/// Add returns the stored vih. TryGet is the non-throwing lookup, returning false and setting the
/// out value to its default when the key is absent.
/// </summary>
internal interface IValueMap:IEnumerable<KeyValuePair<string,vih>>, IEnumerable { vih Add(string p0, vih p1); void Remove(string p0); vih Get(string p0); bool TryGet(string p0, out vih p1); int Count(); IEnumerable<vih> Values(); }

internal interface IKeyedItem { eky Kind(); string Key(); bool IsValid(); }
internal interface ILengthResolver { zww Resolve(ArrayLength[] p0, ArrayLength p1); }
internal interface INotifier { void Notify(); void Reset(); }
internal interface IResourceLocator { ResourceHandle GetResource(); ixf GetLocator(); }
internal abstract class SelectorBase { public abstract string Pattern(); public abstract bool Matches(INodeCollection p0, SignatureProcessor p1); }

/// <summary>
/// Has one callback per content kind, plus paired boundaries (VisitBegin/VisitFinish and
/// VisitStart/VisitStop) and the two closing calls VisitEnd and Complete.
/// </summary>
internal interface IContentVisitor:IDynamicInvoker
{
	void VisitText(tlp p0);
	void VisitTextRun(tlp p0);
	void VisitPath(vgx p0);
	void VisitImage(ohv p0);
	void VisitObject(object p0);
	void VisitForm(wnz p0);
	void VisitItem(object p0);
	void VisitWithContext(object p0, abmd<object> p1);
	void VisitContext(abmd<object> p0);
	void VisitList(wnl p0);
	void VisitLink(aij p0);
	void VisitAnnotation(mro p0);
	void VisitTable(sht p0);
	void VisitNode(qol p0, object p1, bool p2);
	void VisitEnd();
	void VisitScope(abmd<object> p0);
	void VisitNamed(string p0, object p1);
	void VisitBegin(aawp p0);
	void VisitFinish(aawp p0);
	void VisitShape(shp p0);
	void VisitStart(jss p0);
	void VisitStop(jss p0);
	void VisitPair(qol p0, object p1);
	void Complete();
}

/// <summary>
/// Find and FindByObject locate a listener by string and by object respectively, using the same
/// first argument.
/// </summary>
internal interface IListenerFactory { Element4 CreateFirst(cib p0, InsertRule p1); rah CreateSecond(cib p0, InsertRule p1); IEventListener Find(pyy p0, string p1); IEventListener FindByObject(pyy p0, object p1); }
internal interface IFontMapper { string GetFontName(IFontProgram p0); bool IsSymbolic(IFontProgram p0); Dictionary<int,string> GetFontMap(DraneZo.Text.FontCollection p0); void ApplyOperator(DraneZo.OperatorCollection p0, DraneZo.Operators.TextShowOperator p1, int p2, IFontProgram p3); }
internal interface ILayoutConverter { cvn Convert(LayoutInput p0); }
internal interface IValueSequence<T0>:IAttributeSource { new IValueProvider<T0> GetEnumerator(); }
internal interface IContentWriter:IFlushable2 { void Write(Stream p0); void Apply(abp p0); }

internal interface IArchiveBuilder
{
	hcw<bmj.bmk,nnq> Build(nnq p0, IZipArchive p1);
	hcw<bmj.bmk,nnq> BuildFromName(nnq p0, string p1);
	hcw<bmj.bmk,nnq> BuildFromStream(nnq p0, Stream p1);
}
internal interface IWindowLinker:pnz { IWindowObject Link(ProviderFactory2 p0); }
internal interface IWriterSource { TextWriter Writer(); }
internal interface IElementBuilder:IGraphicsContext2 { new IElementBuilder WithName(string p0); new IElementBuilder WithNameAndAttributes(string p0, Dictionary<string,Column> p1); new IElementBuilder Reset(); new IElementBuilder WithValue(string p0); IElementBuilder WithValueAndAttributes(string p0, Dictionary<string,Column> p1); }
/// <summary>
/// JsName exposes this interface to script as XPathExpression and its method as evaluate.
/// DomInterface and ComVisible publish it to those hosts.
/// </summary>
[ComVisible(true)]
[DomInterface]
[JsName("XPathExpression")]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IXPathExpression
{
	[JsName("evaluate")]
	IXPathResult Evaluate(FontOptions p0, aaoa p1, object p2);
}
/// <summary>
/// Data is a public mutable field that stays null until it is assigned.
/// </summary>
internal sealed class ByteHolder { public byte[] Data; }
internal interface INodeList:INode2, usz, IBoundedList, IEnumerable<INode2>, IEnumerable
{
	new INode2 this[string p0]{get;}
	kt[] GetItems();
	void Remove(string p0);
}
internal interface IAutoTagger { void Apply(DraneZo.Document p0, DraneZo.AutoTaggingSettings p1); }
internal interface IBinderSource { IList<DataBinder> GetBinders(); }
internal interface IFlag:IValueRanges, IStateful, IDisposable { bool IsSet(); void IsSet(bool p0); }

/// <summary>
/// Open accepts a path or a Stream, each optionally with a password-like string and a custom
/// security handler. Save writes in place, to a path or to a Stream, each with or without
/// SaveOptions, and each async variant also takes a CancellationToken. Close and Dispose are
/// distinct members.
/// </summary>
internal interface SignatureProcessor:IDisposable
{
	vgh GetFormat();
	IDocumentNode2 GetOptions();
	IRowSource GetPages();
	IDocumentInfo GetMetadata();
	bool IsEncrypted();
	void IsEncrypted(bool p0);
	double Version();
	IChildList GetChildren();
	amj GetForm();
	void Open(string p0);
	void Open(string p0, string p1, DraneZo.Security.ICustomSecurityHandler p2);
	void Save();
	void Save(DraneZo.SaveOptions p0);
	void Save(string p0);
	void Save(string p0, DraneZo.SaveOptions p1);
	void Save(Stream p0);
	void Save(Stream p0, DraneZo.SaveOptions p1);
	Task SaveAsync(DraneZo.SaveOptions p0, CancellationToken p1);
	Task SaveAsync(string p0, CancellationToken p1);
	Task SaveAsync(string p0, DraneZo.SaveOptions p1, CancellationToken p2);
	Task SaveAsync(Stream p0, CancellationToken p1);
	Task SaveAsync(Stream p0, DraneZo.SaveOptions p1, CancellationToken p2);
	/// <summary>
	/// The bool is the outcome, and the detailed ValidationResult comes back through the out
	/// parameter. ValidateWithCertificate additionally checks against a supplied X509Certificate2.
	/// </summary>
	bool Validate(ISignatureOptions p0, IChildList p1, DraneZo.Security.ValidationOptions p2, out DraneZo.Security.ValidationResult p3);
	bool ValidateWithCertificate(ISignatureOptions p0, X509Certificate2 p1, IChildList p2, DraneZo.Security.ValidationOptions p3, out DraneZo.Security.ValidationResult p4);
	/// <summary>
	/// Sign takes signing material as a Stream plus a string, while SignWithCertificate takes an
	/// X509Certificate2 directly.
	/// </summary>
	void Sign(string p0, ISignatureOptions p1, SigningRequest p2, Stream p3, string p4);
	void SignWithCertificate(string p0, ISignatureOptions p1, SigningRequest p2, X509Certificate2 p3);
	/// <summary>
	/// Encrypt takes three strings. Decrypt takes none, and IsEncrypted can be read or set
	/// separately.
	/// </summary>
	void Encrypt(string p0, string p1, string p2);
	void Decrypt();
	void Open(Stream p0);
	void Open(Stream p0, string p1, DraneZo.Security.ICustomSecurityHandler p2);
	void Close();
	Stream GetStream();
	INodeCollection GetNodes();
}
internal interface IRetriever:IDynamicInvoker, IMarker
{
	object Retrieve<T>();
	bool IsAvailable();
}
internal interface IScopeList
{
	void Add(nmu p0);
	void AddRange(List<ScopeItem> p0);
	void Insert(List<ScopeItem> p0);
	int Count();
	void Trim(int p0);
}
/// <summary>
/// GetLength returns int, so sources are sized within int range. Rewind and Close are explicit
/// calls.
/// </summary>
internal interface IStreamSource { Stream GetStream(); int GetLength(); void Rewind(); void Close(); }
/// <summary>
/// The new Value() and ToString() hide the inherited members with string-typed forms. Value(string)
/// writes, and CharAt is paired with HasCharAt so callers can check an index before reading it.
/// </summary>
internal interface FontHandle3:INode3 { bool IsNull(); void IsNull(bool p0); string Text(); string Format(); string Locale(); char CharAt(int p0); bool HasCharAt(int p0); ITextEncoder Encoding(); void Encoding(ITextEncoder p0); int Length(); IIndexTable GetIndex(); void Clear(); new string Value(); void Value(string p0); string Raw(); new string ToString(); }
/// <summary>
/// Receives two long values and a string and returns a bool.
/// </summary>
internal delegate bool RangeCallback(long p0, long p1, string p2);
internal interface IReceiver<T0> where T0 : dzm { void Receive(kxj<T0> p0); }
/// <summary>
/// Mirrors the script-side CSSValueList: length and item are published under those script names,
/// with item as a read-only int indexer.
/// </summary>
[ComVisible(true)]
[DomInterface]
[JsName("CSSValueList")]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface ICssValueList
{
	[JsName("length")]
	int Length{get;}
	[JsName("item")]
	CssValue this[int p0]{get;}
}
internal interface ILabelSource { FontDescriptor Label(); }
internal interface IRowSource { Schema GetRow(int p0); Schema GetRowAt(int p0); bool HasRow(int p0); Schema GetFirst(); INumericValue3 GetLength(); }
/// <summary>
/// Counter style fields are read-only properties, but symbols come through the GetSymbols method.
/// </summary>
[ComVisible(true)]
[DomInterface]
[JsName("CSSCounterStyleRule")]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface ICssCounterStyleRule:ICssRule { string Name{get;} string CounterType{get;} string GetSymbols(); string Prefix{get;} string Suffix{get;} string Fallback{get;} }
[ComVisible(true)]
[DomInterface]
[JsName("CSSKeyframeRule")]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface ICssKeyframe:ICssRule { string KeyText{get;} ICssStyleDeclaration Style{get;} }
internal interface IEventRaiser { void Raise(object p0); }
/// <summary>
/// Four public int edges; a default Insets has all four at zero.
/// </summary>
internal struct Insets { public int Left; public int Top; public int Right; public int Bottom; }
internal interface IFilterPair { IStreamFilter First(); IByteEncoder Second(); }
internal interface IRangeCheck { bool InRange(int p0, int p1); }
internal interface IMapper { whz Map(string p0, string p1); IList<whz> GetMappings(); }
internal abstract class QueueSourceBase { internal abstract fgi<sse> GetQueue(); }
internal interface Schema:IOutlineNode, INode3, IElementContext { IDocumentModel GetChildren(); IScopedValue GetAttributes(); grs GetValue(); }
internal interface IFlushable { void Flush(); }
/// <summary>
/// Name, key, value and label are each read by position between zero and Count. GetNameByKey reads
/// by key instead of by position.
/// </summary>
internal interface INameTable { int Count(); string GetKey(int p0); string GetValue(int p0); string GetLabel(int p0); string GetName(int p0); string GetNameByKey(string p0); }
/// <summary>
/// Width and Height are get/set overload pairs. GetRange takes two ints and returns a string.
/// </summary>
internal interface IGridMetrics:ssu { int Width(); void Width(int p0); int Height(); void Height(int p0); int GetSpan(int p0); string GetRange(int p0, int p1); }
