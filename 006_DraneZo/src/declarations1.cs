/// <summary>
/// Declares the contracts and plain data shapes shared across a larger program: interfaces,
/// abstract base classes whose own members are abstract methods or plain fields, enums with
/// explicit values, two delegate types, and sealed classes holding only public fields. No member
/// here has a body, so every behavior and any required call order belong to the implementing types.
/// Several interfaces pair a getter with a setter over one value, and several offer overload
/// ladders where each overload adds a parameter. Some types carry ComVisible(true) for COM, and
/// JsName attributes that give members the names script code sees.
/// </summary>
internal interface IResourceLoader5
{
  bool IsLoaded();
  string[] GetNames();
  /// <summary>
  /// Returns nothing, so anything it loads can reach the caller only through the list passed in,
  /// which the caller creates and which may already hold entries.
  /// </summary>
  void LoadInto(string name, System.Collections.Generic.List<byh> items);
}
/// <summary>
/// Items are addressed three ways across these members: by node, by integer index, and by a
/// number-and-generation pair of integers.
/// </summary>
internal interface IDocumentEditor
{
  aawd GetPageTree();
  qjp GetResources();
  void AddItem(IDictionaryNode item);
  /// <summary>
  /// Unlike the void AddItem overloads, InsertItem returns a node, so callers should keep the
  /// returned reference, which the signature does not promise is the argument.
  /// </summary>
  IDictionaryNode InsertItem(IDictionaryNode item);
  void MoveItem(IDictionaryNode item, int index);
  void RemoveItem(IDictionaryNode item);
  void AddItem(aawq item);
  void Clear();
  IDictionaryNode CreateItem(int number, int generation);
  IDictionaryNode CreateItem(int number, int generation, bool register);
  aawq GetItemAt(int index);
  void Normalize();
  void SelectItem(int index);
  bool Contains(IDictionaryNode item);
  int GetCount();
  int GetIndex();
  void Update();
  DraneZo.Document GetDocument();
  int GetRotation(int pageIndex);
  lmq CreateRange(int start, int count);
  lmq CreateRange(IDictionaryNode item);
  IDictionaryNode CreateItem(lmq range);
  void MoveItem(int from, int to, int count);
  void RemoveItem(lmq range);
  bool IsSelected(IDictionaryNode item);
  void SetSelected(IDictionaryNode item, bool selected);
  lmq[] GetRanges();
  bool IsModified();
  void SetModified(bool modified);
  bool IsVisible();
  void SetVisible(bool visible);
  bool IsLocked();
  void SetLocked(bool locked);
  qjp GetStyles();
  void Apply(lmq range);
  void Commit();
  /// <summary>
  /// GetBlock and SetBlock take the same number-and-generation pair as CreateItem, so both integers
  /// must be passed consistently to reach the same entry.
  /// </summary>
  IDictionaryItem GetBlock(int number, int generation);
  void SetBlock(int number, int generation, IDictionaryItem block);
}
internal interface ITextFontProvider
{
  string ResolveFontName(string name);
  byte[] LoadFontBytes(string name);
  [idp(true)]
  byte[] LoadEmbeddedFont(string name);
  /// <summary>
  /// FontStyle is a flags enum, so styles combine in one argument, e.g. FontStyle.Bold |
  /// FontStyle.Italic is 1 | 2 = 3.
  /// </summary>
  imi CreateFont(string name, float size, System.Drawing.FontStyle style);
}
/// <summary>
/// The struct constraint makes T a non-nullable value type, so target arrives as a copy: an
/// override that changes its fields changes only that copy, not the caller's value.
/// </summary>
internal abstract class PropertyWriterBase<T> : StyleSourceBase where T : struct
{
  public abstract void WriteValue(T target);
  public abstract void WriteValue(T target, System.Collections.Generic.KeyValuePair<string, object> property);
  public abstract void WriteValue(T target, System.Collections.Generic.KeyValuePair<string, object>[] properties);
}
internal interface IByteTransformer
{
  /// <summary>
  /// The signature allows either a new array or the input array itself as the result, so callers
  /// that still need the input should not assume the two are distinct.
  /// </summary>
  byte[] Transform(byte[] data);
}
internal interface INamedContent : ITreeNode3
{
  string GetName();
  void SetName(string name);
  tm GetValue();
  void SetValue(tm value);
}
internal interface IStreamHolder
{
  System.IO.Stream GetStream();
  void SetStream(System.IO.Stream stream);
}
/// <summary>
/// Extending IDisposable lets an instance be scoped with a using statement, which calls Dispose
/// when the block ends, also when an exception leaves it.
/// </summary>
[InterfaceVersion(VersionKind.Version2)]
internal interface IDisposableSession : System.IDisposable
{
  vys GetSession();
}
internal interface IPageContext3
{
  pfp GetPage();
  yfy GetResources();
  int GetPageIndex();
  ehe GetOptions();
}
internal interface IGraphicsCanvas
{
  void DrawText(string text, ysh font, System.Drawing.PointF origin, float size);
  void BindTextures(string name, TextureHandle source, TextureHandle target);
  void DrawImage(byte[] data, ResponseInfo info, System.Drawing.RectangleF bounds, jri options);
  void DrawShape(sks shape);
  void BeginGroup();
  void SetDocument(DomDocument document);
  void EndGroup();
  void SetFont(ysh font);
}
internal interface IGraphicsContext5
{
  void SetTransform(ktz transform);
  ktz GetTransform();
  void SetStroke(bld brush);
  bld GetBrush();
  void SetFill(bld brush);
  IRegistrar GetRegistrar();
  ILocalizationProvider GetFontInfo();
  IStyleVisitor GetTextState();
  bool IsTextVisible();
  string GetLanguage();
  /// <summary>
  /// SaveState and RestoreState, BeginText and EndText, and BeginMarkedContent and EndMarkedContent
  /// are declared as pairs, but nothing here enforces their order, so callers must match each
  /// opening call with its closing one.
  /// </summary>
  void SaveState();
  void RestoreState();
  void SetCulture(System.Globalization.CultureInfo culture);
  void BeginText();
  void EndText();
  void BeginMarkedContent();
  void EndMarkedContent();
  void SetTag(string tag);
  void ClosePath();
  void AddPageBox(int pageIndex, string name, string label, System.Drawing.SizeF size);
  void Stroke();
  void Fill();
  void GetColorSpace();
  IDrawingDevice GetDevice();
  void Flush();
  void Finish();
  void Reset();
  /// <summary>
  /// Attach takes object, so any argument compiles and a wrong type can only surface at run time.
  /// </summary>
  void Attach(object target);
}
internal interface IPropertyBag2
{
  long GetLength();
  object GetValue();
  void Begin();
  void Begin(int capacity);
  void End();
  void Cancel();
  void Set(object value, string name);
  /// <summary>
  /// Value comes first and name second, and because value is object, swapping two string arguments
  /// still compiles.
  /// </summary>
  void Set(object value, string name, string ns);
  void Lookup(object value, string name);
  void Lookup(object value, string name, string ns);
}
internal interface IScalarValue
{
  float ReadFloat();
}
internal sealed class Utf8Payload
{
  /// <summary>
  /// The field starts null, and as a public array it can be replaced or changed in place by anyone
  /// holding the instance.
  /// </summary>
  public byte[] Utf8Bytes;
}
internal interface IMeasurementSource
{
  double GetWidth();
  double GetWidth(wee context);
  int GetDepth();
  bool IsEmpty();
  int GetHeight();
  int GetHeight(wee context);
  void SetDepth(int depth);
  int GetSpacing();
}
internal sealed class EventSubscription
{
  public object Target;
  public object Handler;
  /// <summary>
  /// A new instance has Id 0, so 0 cannot tell an assigned id from an unset one unless callers
  /// never assign it.
  /// </summary>
  public int Id;
}
internal interface IRegionMap
{
  void Register(string name);
  void Register(int id);
  void Assign(int id, string name);
  void Assign(System.Drawing.PointF point, int id, string name);
  void Place(int id, System.Drawing.RectangleF bounds);
  /// <summary>
  /// Each id maps to a list of rectangles, so one id can own several areas, e.g. two Place calls
  /// with id 4 can leave two rectangles under key 4.
  /// </summary>
  System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> GetRegions();
}
/// <summary>
/// ComVisible(true) exposes the interface to COM, and the JsName attributes keep the lower-case
/// member names of the Web Storage interface, so scripts call length, key, getItem, setItem,
/// removeItem and clear directly.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[JsName("Storage")]
[InterfaceVersion(VersionKind.Version3)]
internal interface Storage
{
  [JsName("length")]
  long length {get;}
  [JsName("key")]
  string key(long index);
  [JsName("getItem")]
  string getItem(string key);
  [JsName("setItem")]
  void setItem(string key, string value);
  [JsName("removeItem")]
  void removeItem(string key);
  [JsName("clear")]
  void clear();
}
internal interface IMemoryBuffer
{
  System.IO.MemoryStream GetStream();
  System.Collections.Generic.List<int> GetIndices();
  bool IsCompressed();
  void SetCompressed(bool compressed);
}
/// <summary>
/// All three methods share one signature, so which behavior runs is chosen by the method name
/// alone.
/// </summary>
internal interface IRenderingSink
{
  void Render(mrr target, tws state);
  void Draw(mrr target, tws state);
  void Paint(mrr target, tws state);
}
internal interface IStateFlag
{
  bool IsActive();
}
internal interface IElementSink
{
  void Add(yai element);
  void Remove(yai element);
}
internal interface IFormatConverter
{
  object Convert(object value, System.Type targetType, System.IFormatProvider provider);
  /// <summary>
  /// C# requires an out parameter to be assigned before a normal return, so result always holds a
  /// value afterwards, even when false is returned.
  /// </summary>
  bool TryConvert(object value, System.Type targetType, System.IFormatProvider provider, out object result);
}
internal interface IDocumentSaver : System.IDisposable
{
  void Save(DraneZo.SaveOptions options);
  void Export(DraneZo.SaveOptions options);
}
internal interface IReferenceHolder
{
  void SetReference(tzk reference);
}
/// <summary>
/// IDisposable arrives both directly and through IContentSource, and an implementing type supplies
/// a single Dispose that serves both.
/// </summary>
internal interface IPageState2 : krg, IContentSource, IPdfElement, System.IDisposable
{
  int GetPageNumber();
  void SetPageNumber(int pageNumber);
  Animation GetViewport();
  void SetViewport(Animation viewport);
  bool IsRotated();
  void SetRotated(bool rotated);
  int GetZoom();
  void SetZoom(int zoom);
  int GetOffset();
  void SetOffset(int offset);
  Animation GetBounds();
  void SetBounds(Animation bounds);
}
internal interface IFieldDefinition : cjp
{
  qce GetField();
  void SetField(qce field);
  NodeRef GetDefaultValue();
}
internal interface IOutlineSource
{
  ilm GetOutline();
}
internal interface IMatrixTransform
{
  oem Transform(ugq matrix, oem value);
}
internal interface IRefreshable
{
  void Refresh();
}
internal interface IValueHolder3 : IDictionaryItem
{
  object GetContent();
  void SetContent(object content);
}
internal interface IFieldOptions
{
  string GetTitle();
  void SetTitle(string title);
  System.Collections.Generic.List<string> GetItems();
  void SetItems(System.Collections.Generic.List<string> items);
  icq GetFlags();
  void SetFlags(icq flags);
}
/// <summary>
/// Values start at 1, so default(CssLengthUnit), which is 0, names no member. Groups stay
/// contiguous: lengths 1 to 15, angles 16 to 19, time 20 and 21, frequency 22 and 23, resolution 24
/// to 26, and Percentage 27.
/// </summary>
internal enum CssLengthUnit : int
{
  Em = 1,
  Ex = 2,
  Ch = 3,
  Rem = 4,
  Vw = 5,
  Vh = 6,
  Vmin = 7,
  Vmax = 8,
  Cm = 9,
  Mm = 10,
  Q = 11,
  In = 12,
  Pc = 13,
  Pt = 14,
  Px = 15,
  Deg = 16,
  Grad = 17,
  Rad = 18,
  Turn = 19,
  S = 20,
  Ms = 21,
  Hz = 22,
  KHz = 23,
  Dpi = 24,
  Dpcm = 25,
  Dppx = 26,
  Percentage = 27,
}
/// <summary>
/// Every method returns ITextOperator, so calls chain, e.g. op.MoveTo(10, 20).SetFont("F1",
/// 12).ShowText("Hi", 0, 0); the signatures do not say whether each call returns the same instance.
/// </summary>
internal interface ITextOperator : IDocumentFactory
{
  ITextOperator Restart();
  ITextOperator NewLine();
  ITextOperator MoveTo(double x, double y);
  ITextOperator LineTo(double x, double y);
  ITextOperator MoveTo();
  /// <summary>
  /// Six values in the a-to-f order of a 2D affine matrix, where a, b, c and d carry scale,
  /// rotation and skew, and e and f carry translation.
  /// </summary>
  ITextOperator SetMatrix(double a, double b, double c, double d, double e, double f);
  ITextOperator ShowText(string text, double x, double y, kir font);
  ITextOperator ShowText(string text, double x, double y);
  ITextOperator ShowText(string text, double x, double y, kir font, double size);
  /// <summary>
  /// This method and the ShowText overload below have identical parameter lists, so only the method
  /// name tells them apart.
  /// </summary>
  ITextOperator ShowTextWithFont(string text, double x, double y, string fontName, double size);
  ITextOperator ShowText(string text, double x, double y, string fontName, double size);
  ITextOperator ShowText(string text, double x, double y, IFormulaEngine font, double size);
  ITextOperator SetCharacterSpacing(double spacing);
  ITextOperator SetWordSpacing(double spacing);
  ITextOperator SetHorizontalScaling(double scale);
  ITextOperator SetLeading(double leading);
  ITextOperator SetFont(string fontName, double size);
  ITextOperator SetRenderingMode(DraneZo.Text.TextRenderingMode mode);
  ITextOperator SetRise(double rise);
}
/// <summary>
/// Solid is 0, so a default or unset FillKind reads as Solid.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
internal enum FillKind : int
{
  Solid = 0,
  Texture = 1,
  LinearGradient = 2,
}
internal abstract class ContentWriterBase : ParseState
{
  internal abstract void WriteTo(Item item);
}
internal interface IXmpNodeList : IElementList, System.Collections.Generic.IEnumerable<IXmpFieldProvider>, System.Collections.IEnumerable, IXmlQueryContext, IXmpFieldProvider, IXmlNodeHolder
{
  /// <summary>
  /// IndexerName gives this indexer the metadata name Node instead of Item; C# callers still write
  /// list["name"].
  /// </summary>
  [System.Runtime.CompilerServices.IndexerName("Node")]
  IXmpFieldProvider this[string name] {get;}
}
internal interface IXmpNodeCollection : IXmpFieldProvider, IXmlNodeHolder, IElementList, System.Collections.Generic.IEnumerable<IXmpFieldProvider>, System.Collections.IEnumerable
{
  /// <summary>
  /// Same indexer shape under the metadata name Field; inheriting IXmpFieldProvider lets a
  /// collection stand wherever one provider is expected.
  /// </summary>
  [System.Runtime.CompilerServices.IndexerName("Field")]
  IXmpFieldProvider this[string name] {get;}
  DraneZo.XmpField[] GetFields();
  void RemoveField2(string name);
}
/// <summary>
/// Automatic is 0, so an unset VerticalAlignment2 means Automatic.
/// </summary>
internal enum VerticalAlignment2 : int
{
  Automatic = 0,
  Top = 1,
  Center = 2,
  Baseline = 3,
  Bottom = 4,
}
internal abstract class ElementBase : xax
{
  public buo Primary;
  public zub Secondary;
}
internal interface INodeLocator
{
  eor FindNext(DomNode node);
  eor FindPrevious(DomNode node);
}
internal interface ISequenceProvider<T>
{
  IValueIterator<T> GetIterator();
}
/// <summary>
/// JsName repeats each member name, so script sees the same constants 0 to 5, and
/// RENDERING_INTENT_UNKNOWN is also the enum default.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[JsName("SVGRenderingIntent")]
[InterfaceVersion(VersionKind.Version3)]
internal enum SVGRenderingIntent : int
{
  [JsName("RENDERING_INTENT_UNKNOWN")]
  RENDERING_INTENT_UNKNOWN = 0,
  [JsName("RENDERING_INTENT_AUTO")]
  RENDERING_INTENT_AUTO = 1,
  [JsName("RENDERING_INTENT_PERCEPTUAL")]
  RENDERING_INTENT_PERCEPTUAL = 2,
  [JsName("RENDERING_INTENT_RELATIVE_COLORIMETRIC")]
  RENDERING_INTENT_RELATIVE_COLORIMETRIC = 3,
  [JsName("RENDERING_INTENT_SATURATION")]
  RENDERING_INTENT_SATURATION = 4,
  [JsName("RENDERING_INTENT_ABSOLUTE_COLORIMETRIC")]
  RENDERING_INTENT_ABSOLUTE_COLORIMETRIC = 5,
}
/// <summary>
/// The fourteen Create overloads form seven pairs: each returning egg ends with a string name, and
/// its twin returning gnv&lt;rvn&gt; takes the same leading arguments without it.
/// </summary>
internal interface IElementFactory4
{
  egg Create(rvn source, aof settings, cqs context, string name);
  egg Create(RequestInfo request, aof settings, cqs context, string name);
  egg Create(RequestInfo request, gpq headers, aof settings, cqs context, string name);
  egg Create(string address, aof settings, cqs context, string name);
  egg Create(string address, gpq headers, aof settings, cqs context, string name);
  egg Create(string address, string baseAddress, aof settings, cqs context, string name);
  egg Create(string address, string baseAddress, gpq headers, aof settings, cqs context, string name);
  gnv<rvn> Create(rvn source, aof settings, cqs context);
  gnv<rvn> Create(RequestInfo request, aof settings, cqs context);
  gnv<rvn> Create(RequestInfo request, gpq headers, aof settings, cqs context);
  gnv<rvn> Create(string address, aof settings, cqs context);
  gnv<rvn> Create(string address, gpq headers, aof settings, cqs context);
  gnv<rvn> Create(string address, string baseAddress, aof settings, cqs context);
  gnv<rvn> Create(string address, string baseAddress, gpq headers, aof settings, cqs context);
}
internal interface IFlushable4
{
  void Flush();
}
[System.Runtime.InteropServices.ComVisible(true)]
[xch]
[InterfaceVersion(VersionKind.Version3)]
internal interface IBlob
{
  [JsName("size")]
  ulong size {get;}
  [JsName("type")]
  string type {get;}
  [JsName("slice")]
  IBlob slice(ulong start, ulong end, string contentType);
}
internal interface IShortSetter
{
  void SetShortValue(short value);
}
internal interface IObjectConsumer
{
  void Accept(object item);
}
internal interface IXmlReaderHandler
{
  void Start();
  void Finish();
  void ReadFrom(System.Xml.XmlTextReader reader);
  /// <summary>
  /// Both methods take the same forward-only XmlTextReader, so nodes one call consumes are gone for
  /// the next call on that reader.
  /// </summary>
  void ReadChildren(System.Xml.XmlTextReader reader);
  void SetSource(string source);
}
internal interface IResettable5
{
  void Reset();
}
internal interface IXmlNodeCursor
{
  System.Xml.XmlNode GetCurrent();
  void SetCurrent(System.Xml.XmlNode node);
  bool Matches(System.Xml.XmlNode node);
}
/// <summary>
/// The value side is always uint, so negative numbers cannot be encoded; Encode and Decode each
/// exist with and without a digits count.
/// </summary>
internal interface IUintCodec
{
  int GetLength(uint value);
  string Encode(uint value, int digits);
  string Encode(uint value);
  uint Decode(string text, int digits);
  int GetDigitCount(string text);
  uint Decode(string text);
}
internal interface IBlockWriter
{
  void WriteBlock(int offset, int length, ugq block);
}
internal interface IDocumentSession2
{
  DraneZo.Document GetDocument();
  void SetDocument(DraneZo.Document document);
  System.Xml.XmlTextWriter GetWriter();
  void SetWriter(System.Xml.XmlTextWriter writer);
  object[] GetItems();
  void SetItems(object[] items);
  bool IsOpen();
  bool IsValid();
}
/// <summary>
/// Member names follow the DOM NodeIterator, so script written against it maps onto these members;
/// the type also extends IDisposable.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[JsName("NodeIterator")]
[InterfaceVersion(VersionKind.Version3)]
internal interface NodeIterator : ITreeWalker2, System.IDisposable
{
  [JsName("referenceNode")]
  DomNode referenceNode {get;}
  [JsName("pointerBeforeReferenceNode")]
  bool pointerBeforeReferenceNode {get;}
  [JsName("nextNode")]
  DomNode nextNode();
  [JsName("previousNode")]
  DomNode previousNode();
  [JsName("detach")]
  void detach();
}
/// <summary>
/// Offset is a long but Length and Size are ints, so a position can pass 2,147,483,647 while a
/// length cannot.
/// </summary>
internal sealed class HeaderRecord
{
  public int Version;
  public long Offset;
  public int Length;
  public int Flags;
  public int Reserved;
  public int Checksum;
  public int Size;
}
/// <summary>
/// Nothing here ties Capacity to Payload.Length, so neither should be read as the other.
/// </summary>
internal sealed class DataChunk
{
  public long Position;
  public int Capacity;
  public byte[] Payload;
  public int ChunkFlags;
}
internal interface IEnabledState
{
  bool IsEnabled();
  void SetEnabled(bool enabled);
}
internal enum OpenTypeTag : int
{
  NoTag = 0,
  LigTag = 1,
  ListTag = 2,
  ExtTag = 3,
}
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
internal abstract class SelectorBase
{
  public abstract bool Matches(ILayoutBox box);
}
/// <summary>
/// Scale, Skew, Multiply, Rotate and RotateAt each have forms with and without an hde order
/// argument; Translate has only the form without.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
internal interface ITransformMatrix
{
  bool IsIdentity();
  /// <summary>
  /// Invert returns nothing, so its result shows only in this instance; Clone first if the original
  /// is still needed.
  /// </summary>
  void Invert();
  float GetScaleX();
  void SetScaleX(float value);
  float GetScaleY();
  void SetScaleY(float value);
  float GetShearX();
  void SetShearX(float value);
  float GetShearY();
  void SetShearY(float value);
  float GetTranslateX();
  void SetTranslateX(float value);
  float GetTranslateY();
  void SetTranslateY(float value);
  float[] GetElements();
  System.Drawing.PointF TransformPoint(System.Drawing.PointF point);
  /// <summary>
  /// PointF is a struct and this returns nothing, so results come back only by overwriting the
  /// array elements, unlike TransformPoint, which returns a new value.
  /// </summary>
  void TransformPoints(System.Drawing.PointF[] points);
  System.Drawing.RectangleF TransformRectangle(System.Drawing.RectangleF rectangle);
  void Scale(float scaleX, float scaleY, hde order);
  void Scale(float scaleX, float scaleY);
  void Skew(float shearX, float shearY, hde order);
  void Skew(float shearX, float shearY);
  void Multiply(ITransformMatrix matrix, hde order);
  void Multiply(ITransformMatrix matrix);
  void Translate(float offsetX, float offsetY);
  void Rotate(float angle, hde order);
  void Rotate(float angle);
  void RotateAt(float angle, System.Drawing.PointF center, hde order);
  void RotateAt(float angle, System.Drawing.PointF center);
  void Reset();
  ITransformMatrix Clone();
  bool IsInvertible();
}
internal interface ICounterSource
{
  knf GetSource();
  int GetCount();
  void SetCount(int count);
}
internal interface IAvailabilityCheck
{
  bool IsAvailable();
}
internal interface IResourceList
{
  System.Collections.Generic.List<ISourceProvider> GetItems();
  void AddItem(ISourceProvider item);
}
internal interface IResourceRegistry
{
  ILayoutResolver GetLayoutResolver();
  IUnitCollectionProvider GetColors();
  ITextFontProvider GetFontProvider();
  IPageFactory GetPageFactory();
  IRenderCommands GetRenderCommands();
  IRequestRouter GetMetadata();
}
internal interface IRasterWriter
{
  int GetBitsPerPixel();
  /// <summary>
  /// The overloads differ only in float versus int out channels, so the caller's variable types
  /// pick one, and a call using out var matches both and fails to compile as ambiguous.
  /// </summary>
  void WriteRaster(int x, int y, int width, int height, int bitsPerComponent, int stride, int offset, int[] values, out float red, out float green, out float blue, out float alpha);
  void WriteRaster(int x, int y, int width, int height, int bitsPerComponent, int stride, int offset, int[] values, out int red, out int green, out int blue, out int alpha);
}
internal interface IBitmapReader : System.IDisposable
{
  int GetWidth();
  int GetHeight();
  IPixelConverter GetConverter();
  void ReadScanline(ushort[] buffer);
  byte ReadPixel(out int x, out int y);
  void Rewind();
  void Advance();
  void Close();
  bool IsEndOfData();
}
internal interface IImageElement : IPdfPageContainer, IOperatorItem, IPageContext2, IPageResources, IContainerNode2
{
  DraneZo.XImage GetImage();
}
internal interface ISizeMetrics
{
  string GetLabel();
  ISizeMetrics Scale(float factor);
  float GetSize();
  float GetKerning(int first, int second);
  float GetAdvance(int first, int second);
}
internal interface IDateTimeMetadata
{
  IAttributeTable GetSchema();
  string GetAuthor();
  void SetAuthor(string author);
  string GetTitle();
  void SetTitle(string title);
  string GetSubject();
  void SetSubject(string subject);
  string GetKeywords();
  void SetKeywords(string keywords);
  string GetCreatorTool();
  void SetCreatorTool(string creatorTool);
  /// <summary>
  /// GetProducer is the only string value here without a setter.
  /// </summary>
  string GetProducer();
  System.DateTime GetCreationDate();
  void SetCreationDate(System.DateTime date);
  System.TimeSpan GetDuration();
  void SetDuration(System.TimeSpan duration);
  System.DateTime GetModifiedDate();
  void SetModifiedDate(System.DateTime date);
  System.TimeSpan GetOffset();
  void SetOffset(System.TimeSpan offset);
  bool IsTrapped();
  void SetTrapped(bool trapped);
  string GetVersion();
  void SetVersion(string version);
}
internal interface IIntArrayProvider : djl
{
  int[] GetValues();
}
internal delegate IByteHolder EvaluatorCallback(double x, double y, object[] args, object state);
internal interface INumberLookup
{
  double GetNumber(string name);
}
internal interface IMarkupSession : msu, System.IDisposable
{
  gwf GetWriter();
}
internal interface IPropertyList
{
  object GetSource();
  object GetTarget();
  System.Collections.Generic.IList<IEqualityHolder> GetEntries();
  void SetEntries(System.Collections.Generic.IList<IEqualityHolder> entries);
}
internal interface IBoundsProvider
{
  void Initialize(foa context);
  StyleDeclaration ComputeBounds(NodeRef node, StyleDeclaration style);
}
/// <summary>
/// The result type parameter comes first, the reverse of System.Func&lt;T, TResult&gt;, so
/// ValueProjection&lt;string, int&gt; maps an int to a string.
/// </summary>
internal delegate TResult ValueProjection<TResult, TSource>(TSource source);
internal interface IGenericProvider : IRoot, IPropertyAccessor
{
  /// <summary>
  /// Returns object rather than T, so callers cast the result and a wrong cast fails only at run
  /// time.
  /// </summary>
  object CreateInstance<T>();
  bool IsReady();
  object GetDefault();
}
internal interface INodeChain
{
  void Append(gis node);
  void Append(INodeChain chain);
  bool HasNode(IDrawingContext2 context);
  bool HasLink(IDrawingContext2 context);
  INodeChain Clone();
}
internal interface ICounterGroup
{
  int GetFirst();
  void SetFirst(int value);
  int GetSecond();
  void SetSecond(int value);
  int GetThird();
  void SetThird(int value);
  int GetFourth();
  void SetFourth(int value);
  int GetFifth();
  void SetFifth(int value);
  string GetLabel();
  void SetLabel(string label);
}
internal interface IRenderBinder
{
  xtx Bind(gxi target);
}
internal interface IContentSource : IPdfElement, System.IDisposable
{
  /// <summary>
  /// The Open overloads form a ladder: mode alone, then with readOnly, then with recursive as well.
  /// </summary>
  IContentSource Open(lcc.lcd mode);
  IContentSource Open(lcc.lcd mode, bool readOnly);
  IContentSource Open(lcc.lcd mode, bool readOnly, bool recursive);
  System.Collections.Generic.IEnumerable<IPdfElement> GetChildren();
  IDocumentStyle GetRoot();
  void Configure(bool enabled, bool recursive);
  void Visit(tup visitor);
  System.Collections.Generic.IEnumerable<System.Tuple<mbv, IPdfElement>> Query(mbv query);
}
