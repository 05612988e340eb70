/*
 * Declares internal contracts for the wider program: interfaces, abstract bases, enums and small
 * data holders, with no method bodies. The graphics members cover matrices, brushes, paths and
 * bounds, and the text members cover fonts, glyphs and character lookup. Other members cover
 * document metadata, binary writing and resource lookup. Members marked ComVisible with DomName
 * attributes are published to script under the DOM names given in those attributes, not their C#
 * names. Since nothing here executes, these declarations share no state and impose no call order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Xml;

/// <summary>
/// Values run from 0 to 9, and several names share a number: None and Level0 are 0, BestSpeed and
/// Level1 are 1, Default and Level6 are 6, BestCompression and Level9 are 9. Enum.Parse accepts
/// either alias. Enum.ToString on a shared value may return either name, so compare numeric values,
/// not names. A cast such as (CompressionLevel2)12 is not rejected, so range checks belong to the
/// consumer.
/// </summary>
internal enum CompressionLevel2
{
	None = 0,
	Level0 = 0,
	BestSpeed = 1,
	Level1 = 1,
	Level2 = 2,
	Level3 = 3,
	Level4 = 4,
	Level5 = 5,
	Default = 6,
	Level6 = 6,
	Level7 = 7,
	Level8 = 8,
	BestCompression = 9,
	Level9 = 9
}

/// <summary>
/// Fetch takes its CharPair by ref, so an implementation may overwrite the caller's variable. Each
/// GetGlyphs and GetGlyph overload has a twin with an extra strict flag.
/// </summary>
internal interface IPageWriter : IStringFormatter2
{
	lme GetRoot();

	void Reset();

	string Encode(string text, bool strict, bool trim);

	void Write(ITextNode node, bool flush);

	char ReadChar(int index, bool strict);

	void Fetch(int index, bool strict, ref CharPair pair);

	abej[] GetGlyphs(ITextNode node);

	abej[] GetGlyphs(ITextNode node, bool strict);

	abej GetGlyph(int code);

	abej GetGlyph(int code, bool strict);
}

internal interface IResourceMerger
{
	[mfw(true)]
	void Merge(yry target, IDictionary<string, abta> source, IDictionary<string, abta> existing);
}

internal interface IDocumentSettings
{
	string GetName();

	void Load(Stream stream);

	void Flush();

	hoy GetInfo();

	void Apply(uen options);

	bool IsValid();

	void SetCulture(CultureInfo culture);

	void Attach(IIdentified item);

	void AddItem(dro item);

	void Register(lvh item);

	void Register(fus item);

	void RemoveItem(dro item);
}

/// <summary>
/// Solid is 0, Texture is 1 and LinearGradient is 2. An uninitialized SessionType field reads as
/// Solid.
/// </summary>
[ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal enum SessionType
{
	Solid,
	Texture,
	LinearGradient
}

/// <summary>
/// Script sees this contract as EventListener, with one member named handleEvent instead of the C#
/// name HandleEvent.
/// </summary>
[ComVisible(true)]
[DomInterface]
[DomName("EventListener")]
[Exposure(ExposureLevel.All)]
internal interface IEventListener
{
	[DomName("handleEvent")]
	void HandleEvent(wez evt);
}

/// <summary>
/// The six-float CreateMatrix takes elements in the order m11, m12, m21, m22, dx, dy, which matches
/// System.Drawing.Drawing2D.Matrix's six-argument constructor. The other two overloads either copy
/// from an existing IMatrix2 or take no arguments. Because the context is IDisposable, objects it
/// creates should not be relied on after Dispose.
/// </summary>
[ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal interface IGraphicsContext2 : IDisposable
{
	IColorSource CreateSolidBrush(Color color);

	IGeometry CreateGradientBrush(RectangleF bounds, IStrokeStyle[] stops);

	IMatrix2 CreateMatrix(IMatrix2 matrix);

	IMatrix2 CreateMatrix(float m11, float m12, float m21, float m22, float dx, float dy);

	IMatrix2 CreateMatrix();

	IStrokeStyle CreatePen(Color color, float width);
}

/// <summary>
/// The first four members take 0 through 3 implicitly, and Undefined has its own explicit value
/// outside that range. default(RenderingIntent) is therefore 0, which is Perceptual, not Undefined.
/// A field that was never set will read as Perceptual unless code assigns Undefined explicitly.
/// </summary>
internal enum RenderingIntent
{
	Perceptual,
	RelativeColorimetric,
	Saturation,
	AbsoluteColorimetric,
	Undefined = 1061109567
}

/// <summary>
/// As a struct, each assignment copies all three fields, so changing a copy leaves the original
/// untouched. A default instance has Offset 0, Channel 0 and Enabled false. Channel is signed, so
/// it ranges from -128 to 127.
/// </summary>
internal struct ChannelSample
{
	public short Offset;

	public sbyte Channel;

	public bool Enabled;
}

/// <summary>
/// Invert, Identity, both Multiply overloads, Translate and SetElements return void, so they can
/// only change the instance itself. Call Clone first to keep the prior values. Multiply with
/// MatrixOrder lets the caller choose Prepend or Append, and matrix products depend on that order.
/// </summary>
internal interface IMatrix
{
	float M11();

	float M12();

	float M21();

	float M22();

	float OffsetX();

	float OffsetY();

	float[] Elements();

	IMatrix Clone();

	void Invert();

	void Identity();

	void Multiply(IMatrix matrix);

	void Multiply(IMatrix matrix, MatrixOrder order);

	void Translate(float x, float y);

	void SetElements(IMatrix matrix);

	void SetElements(float m11, float m12, float m21, float m22, float dx, float dy);

	void TransformPoint(float x, float y, out float newX, out float newY);

	void TransformVector(float x, float y, out float newX, out float newY);

	void TransformOffset(float x, float y, out float newX, out float newY);
}

internal interface IObjectBinder
{
	IEnumerable<IReflectionInfo> BindAll(Type type, object target);

	/// <summary>
	/// With ignoreCase true, name matching should not depend on letter case. BindAll takes no name
	/// and returns a sequence, not a single match.
	/// </summary>
	IReflectionInfo Bind(Type type, object target, string name, bool ignoreCase);
}

internal interface IValueConverter
{
	object Convert(object value);

	void SetValue(object target, object value);

	IProvider4 GetContext();

	void SetContext(IProvider4 context);
}

/// <summary>
/// Subclasses implement the IProcessor&lt;mht&gt; contract by overriding Process, which receives a
/// whole Batch&lt;mht&gt; per call, not single items.
/// </summary>
internal abstract class ItemFilterBase : IProcessor<mht>
{
	public abstract void Process(Batch<mht> batch);
}

internal interface IEditableNode : IGraphicsNode, IDocumentNode, INodeBase
{
	eqo GetEditor();

	INamedItem GetSelection();

	IPdfArray GetLayout3();
}

internal interface ICharLookup
{
	char GetFirstChar(string text);
}

internal interface IStructureElementProvider
{
	DraneZo.LogicalStructure.StructureElement GetStructureElement();
}

/// <summary>
/// Pairs a float scale with a list of oum entries. Until something assigns them, scale is 0 and
/// layers is null, so any reader must allow for an absent list.
/// </summary>
internal sealed class LayerGroup
{
	private float scale;

	private List<oum> layers;
}

internal interface ISettingsStore
{
	INamedNodeCollection GetOwner();

	string GetTitle();

	void SetTitle(string value);

	string GetAuthor();

	void SetAuthor(string value);

	string GetSubject();

	void SetSubject(string value);

	string GetKeywords();

	void SetKeywords(string value);

	string GetCreator();

	void SetCreator(string value);

	string GetProducer();

	DateTime GetCreationDate();

	void SetCreationDate(DateTime value);

	TimeSpan GetDuration();

	void SetDuration(TimeSpan value);

	DateTime GetModifiedDate();

	void SetModifiedDate(DateTime value);

	TimeSpan GetElapsed();

	void SetElapsed(TimeSpan value);

	bool IsLocked();

	void SetLocked(bool value);

	string GetTag();

	void SetTag(string value);
}

internal interface IWrapper
{
	xal Wrap(object value);
}

[ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal delegate void ComEventHandler(object sender, wez e);

internal interface IBoundsProvider3
{
	msb GetFillPaint();

	msb GetStrokePaint();

	yrf GetFillPath();

	yrf GetStrokePath();

	yrf GetClipPath();

	yrf GetMaskPath();

	int GetLeft();

	int GetTop();

	int GetRight();

	int GetBottom();
}

/// <summary>
/// Script sees these members under their DOM names, some of which differ from the C# ones: Contains
/// is published as has and SetValue as set. Enumeration yields each entry as a string array, not as
/// a key-value pair type.
/// </summary>
[ComVisible(true)]
[DomInterface]
[DomName("UrlSearchParams")]
[Exposure(ExposureLevel.All)]
internal interface IUrlSearchParams : IEnumerable<string[]>, IEnumerable
{
	[DomName("append")]
	void Append(string name, string value);

	[DomName("delete")]
	void Delete(string name);

	[DomName("get")]
	string Get(string name);

	[DomName("getAll")]
	IList<string> GetAll(string name);

	[DomName("has")]
	bool Contains(string name);

	[DomName("set")]
	void SetValue(string name, string value);

	[DomName("sort")]
	void Sort();
}

internal interface IFrameHandler
{
	void Draw(ifo frame, mck context);

	void Fill(ifo frame, mck context);

	void Stroke(ifo frame, mck context);
}

internal interface IFontProvider
{
	zyt GetFamily();

	abej[] GetFonts();

	abej[] FindFonts(string name);

	gma GetFont(abej font);
}

/// <summary>
/// Holds two maps with swapped key and value types, so a string can be turned into a ggo and a ggo
/// back into a string. For the round trip to agree, every entry in one map needs its mirror in the
/// other.
/// </summary>
internal static class KeyTable
{
	private static readonly IDictionary<string, ggo> nameToKey;

	private static readonly IDictionary<ggo, string> keyToName;
}

internal interface INestedSection
{
	void Begin();

	void End();
}

internal interface IExpressionRewriter
{
	bool CanRewrite();

	IStringSlice Rewrite(IStringSlice source, string pattern, string replacement);

	/// <summary>
	/// Unlike Rewrite, this variant also takes a jagged int array of indexes alongside the same
	/// source, pattern and replacement.
	/// </summary>
	IStringSlice RewriteWithIndexes(IStringSlice source, int[][] indexes, string pattern, string replacement);
}

internal interface IRecordLookup<T>
{
	aame<T> Lookup(string key);
}

internal interface INodeQuery
{
	IEnumerable<mhg> Query(irf query);

	IEnumerable<mhg> Select(brn selector);
}

/// <summary>
/// Script sees each property and method under its DomName, such as snapshotLength and iterateNext.
/// SnapshotItem takes an int index, while SnapshotLength reports how many items there are.
/// </summary>
[ComVisible(true)]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface IXPathResult
{
	[DomName("resultType")]
	cyf ResultType
	{
		get;
	}

	[DomName("numberValue")]
	double NumberValue
	{
		get;
	}

	[DomName("stringValue")]
	string StringValue
	{
		get;
	}

	[DomName("booleanValue")]
	bool BooleanValue
	{
		get;
	}

	[DomName("singleNodeValue")]
	[mob]
	OpcodeEntry SingleNodeValue
	{
		get;
	}

	[DomName("invalidIteratorState")]
	bool InvalidIteratorState
	{
		get;
	}

	[DomName("snapshotLength")]
	int SnapshotLength
	{
		get;
	}

	[DomName("iterateNext")]
	OpcodeEntry IterateNext();

	[DomName("snapshotItem")]
	[mob]
	OpcodeEntry SnapshotItem(int index);
}

/// <summary>
/// The Invoke overloads accept Action delegates with zero to three type parameters, and every one
/// returns object, so callers cast the result themselves.
/// </summary>
internal abstract class ScriptBridge
{
	public abstract object Invoke(Action action);

	public abstract object Invoke<T>(Action<T> action);

	public abstract object Invoke<T1, T2>(Action<T1, T2> action);

	public abstract object Invoke<T1, T2, T3>(Action<T1, T2, T3> action);

	public abstract object GetMember(object target, string name);

	public abstract bdo Wrap(object value);
}

internal interface IFlushable3
{
	void Flush();
}

internal interface ISpanSetter : sdj
{
	void SetBounds(int left, int top, int right, int bottom);

	void SetSpan(int start, int length, int value);
}

internal interface IResourceLocator2
{
	zto Locate(string path);
}

internal interface INodeBase
{
	INodeBase Clone();

	IPageContent GetStyle();

	string GetKey();

	ICryptoSettings GetOwner();

	INamedNodeCollection GetParent();

	IPropertyTable GetChildren();
}

internal interface IResolver3
{
	ISlotSetter Resolve(OpenTypeTable table);
}

/// <summary>
/// Add and Remove return void, so callers get no signal about duplicates or missing items and must
/// check through enumeration if that matters.
/// </summary>
internal interface IItemCollection<T> : IEnumerable<T>, IEnumerable
{
	void Add(T item);

	void Remove(T item);
}

internal interface IFilterSource
{
	IList<ItemFilterBase> GetFilters();
}

internal interface IFontMetrics
{
	string GetName();

	IFontMetrics Scale(float factor);

	float GetWeight();

	float GetKerning(int first, int second);

	float GetTracking(int first, int second);
}

/// <summary>
/// Being a class, a single Margins3 instance can be shared, and writing Left, Top, Right or Bottom
/// changes it for every holder. All four fields start at 0.
/// </summary>
internal sealed class Margins3
{
	internal float Left;

	internal float Top;

	internal float Right;

	internal float Bottom;
}

/// <summary>
/// Subclasses supply only ConvertValue, which maps a TValue to the TResult that this base's
/// ilu&lt;TResult&gt; contract uses.
/// </summary>
internal abstract class ValueConverterBase2<TResult, TValue> : ilu<TResult>
{
	protected abstract TResult ConvertValue(TValue value);
}

internal interface IValueReader
{
	byte[] GetBytes(mlp source);

	object GetObject(mlp source);

	abv GetValue(mlp source, string name, double defaultValue);

	string GetText(mlp source, string name, double defaultValue);
}

internal interface INameEncoder
{
	string Encode(string name);
}

/// <summary>
/// Parent refers to another TextSpan, so spans can be linked into a chain toward an outer span. A
/// top-level span leaves it null, and code walking upward stops there. Start, End, Line, Column and
/// Width default to 0, and Text defaults to null.
/// </summary>
internal sealed class TextSpan
{
	public int Start;

	public int End;

	public int Line;

	public int Column;

	public int Width;

	public string Text;

	public TextSpan Parent;
}

internal interface IXmlNodeParser
{
	IXmlNodeParser Clone();

	IXmlNodeParser Merge(IXmlNodeParser other);

	lkg Parse(XmlNode node);
}

[ComVisible(true)]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface IDocumentHolder2
{
	[DomName("document")]
	IDocumentView Document
	{
		get;
	}
}

internal interface IVectorNode : IGraphicsNode, IDocumentNode, INodeBase
{
	rmm GetTransform2();

	double[] GetValues();

	double[] GetOffsets();

	int GetCount();

	int GetDimension();

	double[] Evaluate(double[] input);

	double Evaluate(double input);
}

internal interface IToggleable2
{
	bool IsEnabled();
}

internal interface IRegistrar
{
	void Register(string name);

	void Unregister(string name);
}

internal interface IVersionInfo
{
	int GetMajor();

	int GetMinor();

	int GetPatch();
}

internal interface IHierarchyNode : IServiceHub
{
	IPdfContainer GetSource();

	IDocumentNode GetParent();

	List<IContentNode> GetChildren();

	void SetParent(IDocumentNode parent);

	void SetSource(IPdfContainer source);
}

internal interface IDisposableReader : IDisposable
{
	ImageBytes GetReader();

	int GetPosition();

	int GetLength();

	float GetScaleX();

	float GetScaleY();
}

internal interface IStringSlice
{
	int GetLength();

	char GetCharAt(int index);

	IStringSlice Substring(int start, int length);
}

internal interface IFontFace
{
	IFontFace Clone();

	string GetName();

	int GetIndex();

	bool IsItalic();

	IFontFace2 GetStyle();

	double GetSize();

	bool IsBold();

	Dictionary<int, hyo> GetGlyphs();

	double GetAscent();

	double GetDescent();

	IMatrix GetMatrix();

	IMatrix GetInverseMatrix();

	mvc GetCharMap();

	double GetLineGap();

	double GetUnitsPerEm();

	cfk GetMetrics();

	IStyleSource GetGlyphStyle(int code);
}

internal interface IStreamHolder
{
	Stream GetStream();

	void SetStream(Stream stream);
}

internal interface IBufferView : IPaintable, ICloneable, IDisposable
{
	bool IsOpen();

	bool IsEmpty();

	IBufferView Copy();

	IBufferView Slice();

	IBufferView Trim();

	IBufferView Reverse();
}

internal interface IDocumentSession
{
    /// <summary>
    /// The text argument is passed by ref, so an implementation may replace the caller's string as
    /// well as returning the list of lines.
    /// </summary>
    List<string> ParseLines(ref string text, LayoutHelper.nmm mode);

    void SetLines(List<string> lines);

    string Replace(string oldValue, string newValue);

    void Clear();

    void Bind(string name, ydi value);

    string Merge(string first, string second);

    string Combine(string first, string second);

    string GetText();

    void SetText(string value);

    pdv GetOptions();

    void SetOptions(pdv value);

    bool IsEnabled();

    void SetEnabled(bool value);

    void SetActive(bool value);

    bool IsVisible();

    void SetVisible(bool value);

    void SetLocked(bool value);

    void SetSelected(bool value);

    void Register(wso item);

    void Reset();

    IList<TextRun> GetItems();

    void AddItem(TextRun item);

    string GetKey();

    INodeFactory GetNodeFactory();

    void SetValues(string name, List<string> values);

    bool IsChecked();

    void SetChecked(bool value);

    bool IsOpen();

    void SetOpen(bool value);

    DateTime GetTimestamp();

    void SetTimestamp(DateTime value);

    pef GetProperties();
}

internal interface ILogger2
{
	void Log(string message);

	void Warn(string message);
}

internal interface IGradientState : IElementSet, IDocumentNode2, IDisposable
{
	/// <summary>
	/// Returns two jagged arrays of the same shape. Each element pairs an (int, float, int) triple
	/// with a (cnv, float, Color) triple, and any value passed to SetSegments must follow that
	/// structure.
	/// </summary>
	Tuple<Tuple<Tuple<int, float, int>, Tuple<cnv, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<cnv, float, Color>>[][]> GetSegments();

	void SetSegments(Tuple<Tuple<Tuple<int, float, int>, Tuple<cnv, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<cnv, float, Color>>[][]> value);

	List<IDocumentNode2> GetLayers();

	void SetLayers(List<IDocumentNode2> value);

	float[] GetWeights();

	void SetWeights(float[] value);

	float[] GetOffsets();

	void SetOffsets(float[] value);

	float[] GetDashes();

	void SetDashes(float[] value);

	int GetCount();

	void SetCount(int value);

	int GetIndex3();

	void SetIndex(int value);

	Tuple<int, fzg> GetPair();

	void SetPair(Tuple<int, fzg> value);

	List<KeyValuePair<RectangleF, Color>> GetPoints();

	void SetPoints(List<KeyValuePair<RectangleF, Color>> value);
}

internal interface ISize2
{
	int GetWidth();

	int GetHeight();
}

internal interface IProcessor2
{
	void Reset();

	bool IsReady();

	bool IsFinished();

	abdh GetResult();
}

internal interface ICommittable
{
	void Commit();
}

internal interface IColorScheme
{
	Color GetBaseColor();

	bool IsDark();

	Color GetHoverColor();

	Color GetActiveColor();

	Color GetDisabledColor();

	Color GetBorderColor();

	Color GetTextColor();

	cnv GetBrush();

	cnv GetPen();

	cnv GetGradient();

	cnv GetImage();

	float GetMinWidth();

	float GetMaxWidth();

	float GetMinHeight();

	float GetMaxHeight();

	float GetPadding();

	float GetSpacing();

	float GetRadius();

	float GetBorderWidth();

	float GetShadowOffset();

	float GetShadowBlur();

	float GetLineHeight();

	float GetLetterSpacing();

	float GetWordSpacing();

	float GetTabSize();

	float GetIndent();

	float GetOutlineWidth();

	float GetScale();

	bool IsTransparent();

	bool IsAnimated();

	bool IsCompact();

	IEnumerable<Tuple<PointF, string>> GetLabels();
}

internal abstract class Interpolator
{
	public abstract double Interpolate(double start, double end);

	public abstract void Apply(ufe target, int index, double position);
}

internal interface IAttachable2
{
	void Attach(cqm item);

	void Attach(suh item);
}

/// <summary>
/// T is limited to EventArgsA or its subclasses. The three Merge overloads accept glyph arrays,
/// uint arrays or uint-keyed dictionaries, each with a name.
/// </summary>
internal interface IFontMerger<T> where T : EventArgsA
{
	T Merge(abej[] first, abej[] second, string name);

	T Merge(uint[] first, uint[] second, string name);

	T Merge(IDictionary<uint, abej> first, IDictionary<uint, abej> second, string name);

	T Create();

	T Build();
}

internal interface IBatchWriter : IDisposable
{
	void Accept(INodeVisitor visitor);
}

/// <summary>
/// Width and Height are ushort, so each is limited to 0 through 65535, and larger sizes cannot be
/// stored. Flags is a separate 32-bit unsigned field, and all three default to 0.
/// </summary>
internal struct Dimensions2
{
	public ushort Width;

	public ushort Height;

	public uint Flags;
}

internal interface IListProvider
{
	bool IsEmpty();

	string[] GetNames();

	void Register(string name, List<dro> items);
}

/// <summary>
/// Each synchronous Write overload has a Task-returning WriteAsync twin with the same parameters.
/// ReadByte is the only read member this interface adds on top of IRandomAccessStream.
/// </summary>
internal interface IBinaryWriter : IDisposable, IRandomAccessStream
{
	byte ReadByte();

	void Write(string value);

	void Write(byte value);

	void Write(byte[] buffer);

	void Write(char value);

	void Write(char[] buffer);

	void Write(byte[] buffer, int offset, int count);

	Task WriteAsync(string value);

	Task WriteAsync(byte value);

	Task WriteAsync(byte[] buffer);

	Task WriteAsync(char value);

	Task WriteAsync(char[] buffer);

	Task WriteAsync(byte[] buffer, int offset, int count);
}

internal interface IInitializable
{
	void Initialize();
}

/// <summary>
/// CanHandle and Handle take the same IResourceProvider4 argument, pairing a test with the action
/// it gates. Unlike most ComVisible types here, this one is exposed at window level.
/// </summary>
[ComVisible(true)]
[Exposure(ExposureLevel.Window)]
internal abstract class MessageHandler2
{
	public abstract bool CanHandle(IResourceProvider4 provider);

	public abstract vfo Handle(IResourceProvider4 provider);
}

/// <summary>
/// AnyOn is 0, AllOn is 1, AnyOff is 2 and AllOff is 3, so an unset ToggleMode reads as AnyOn.
/// </summary>
internal enum ToggleMode
{
	AnyOn,
	AllOn,
	AnyOff,
	AllOff
}

internal interface IEntryRegistry
{
	void AddEntry(FieldDefinition field);

	List<IMeasuredItem> GetEntries();
}

internal interface ISeries
{
	bool IsEmpty();

	IArchiveSource GetItem(int index);

	/// <summary>
	/// Returns an index together with the matching IArchiveSource in one Tuple, so one call gives
	/// the caller both.
	/// </summary>
	Tuple<int, IArchiveSource> FindItem(float position);

	float GetValueAt(int index);

	float Normalize(float position);
}

internal interface IFactory3
{
	IRangeMatcher Create(OpenTypeTable table, int index);
}

/// <summary>
/// T must be a reference type, and the only member is the parameterless Reset.
/// </summary>
internal interface IResettable2<T> where T : class
{
	void Reset();
}

[ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal interface IGeometry : IPalette, IResourceHolder, ISessionScope, IDisposable
{
	RectangleF GetBounds();

	void SetBounds(RectangleF bounds);

	float GetAngle();

	void SetAngle(float angle);
}

internal interface IDecoder
{
	int GetCount();

	/// <summary>
	/// Both overloads take identical inputs and differ only in whether the four channels come back
	/// as float or int. Because they are out parameters, C# requires an implementation to assign
	/// all four before returning normally.
	/// </summary>
	void Decode(int x, int y, int width, int height, int stride, int offset, int bits, int[] data, out float c0, out float c1, out float c2, out float c3);

	void Decode(int x, int y, int width, int height, int stride, int offset, int bits, int[] data, out int c0, out int c1, out int c2, out int c3);
}

internal interface IPathBuilder5
{
	xpr<IStorable> GetCollection();

	bes GetProvider();

	xgb GetCache();

	djh GetDocument();

	yck GetBinding();

	fte GetContext();

	sfy GetState();

	umn GetOwnerSettings();

	cpq GetStyle();

	PointF GetPosition();

	void MoveTo(float x, float y, bool relative);

	void Close();
}

/// <summary>
/// The members mirror the Web Storage interface, and script sees them as length, key, getItem,
/// setItem, removeItem and clear. Length and the key index are long, not int.
/// </summary>
[ComVisible(true)]
[DomInterface]
[DomName("Storage")]
[Exposure(ExposureLevel.All)]
internal interface IStorage
{
	[DomName("length")]
	long Length
	{
		get;
	}

	[DomName("key")]
	string GetKey(long index);

	[DomName("getItem")]
	string GetItem(string key);

	[DomName("setItem")]
	void SetItem(string key, string value);

	[DomName("removeItem")]
	void RemoveItem(string key);

	[DomName("clear")]
	void Clear();
}

/// <summary>
/// Values are uint, so negative numbers cannot be formatted or parsed through this interface. One
/// Parse overload takes a start offset within the text, and Format can take a width.
/// </summary>
internal interface INumberFormatter
{
	int GetLength(uint value);

	string Format(uint value, int width);

	string Format(uint value);

	uint Parse(string text, int start);

	int Measure(string text);

	uint Parse(string text);
}
