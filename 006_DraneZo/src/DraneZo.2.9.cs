/// <summary>
/// Declares contracts that other types implement: interfaces, abstract classes, delegates, small
/// field-only classes and enums with fixed numbers. None of the members has a body, so these
/// declarations set only signatures, parameter order and numeric values. Several of the types refer
/// to each other. IVisitable2.Accept takes an IVisitor5, IBufferedStreamSession extends
/// IStreamSession, and IPdfElement returns ILabelledValue and IBrushList. IOperandConverter
/// produces an xrm, which IValueConverter3 and IEncodingResolver2 take together with an
/// IPageViewer. Because the enums carry explicit values, any stored or compared integer must match
/// those numbers exactly.
/// </summary>
internal interface IBlockCipher : System.IDisposable {
    /// <summary>
    /// Transform takes and returns a whole byte array rather than a stream, so each call works on
    /// one complete buffer held in memory.
    /// </summary>
    byte[] Transform(byte[] data);
    ufl CreateContext();
    string GetName();
}

/// <summary>
/// The DomProperty strings repeat the interface and method names, so renaming a member in code
/// without changing its attribute string would make the two differ.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InteropMarker]
[DomProperty("XPathNSResolver")]
[ComVersionAttribute(ComVersion.Version3)]
internal interface IXPathNSResolver
{
  /// <summary>
  /// The lower camel case name matches the string in its DomProperty attribute rather than the
  /// usual C# style.
  /// </summary>
  [DomProperty("lookupNamespaceURI")]
  string lookupNamespaceURI(string prefix);
}

/// <summary>
/// Several setters take a bool apply next to the value, so one call carries both the new value and
/// a separate flag. Save/Restore, Begin/End text, layer and group calls appear as pairs, but
/// nothing in the interface enforces that they are called in matching order.
/// </summary>
internal interface IGraphicsStateWriter
{
  aakh GetCurrentState();

  bool ContainsOperator(IEncodedValue value);

  void SetTextScale(float scale, bool apply);

  void SetWordSpacing(float spacing, bool apply);

  void SaveState();

  void RestoreState();

  void BeginText();

  void EndText();

  void ClosePath();

  void EndPath();

  void StrokePath();

  void FillPath();

  void ClipPath();

  void BeginLayer();

  void EndLayer();

  void SetLineCap(int lineCap);

  void SetLineJoin(int lineJoin);

  void SetAntiAlias(bool enabled);

  IFontSettings GetColorSpace();

  Entry GetFontResource(bool create);

  void SetFont(Entry font, bool apply);

  System.Text.Encoding GetEncoding(bool create);

  void SetEncoding(System.Text.Encoding encoding, bool apply);

  Entry GetFontSetting();

  void SetFontSetting(Entry setting);

  Entry GetFallbackFont();

  void SetFallbackFont(Entry font);

  bool IsTransparent();

  mrx GetImage();

  void SetImage(mrx image);

  void SetOpacity(int opacity);

  void SetRenderMode(int mode);

  void BeginGroup();

  void EndGroup();

  /// <summary>
  /// Stack&lt;mrx&gt; is last-in, first-out, so states taken from GetStateStack come back in the
  /// reverse order from the one in which they were pushed.
  /// </summary>
  System.Collections.Generic.IDictionary<int, mrx> GetResourceMap();

  System.Collections.Generic.Stack<mrx> GetStateStack();

  void SetStateIndex(int index);

  int GetCurrentIndex();

  void SetCurrentIndex(int index);

  bool IsClosed();

  void SetClosed(bool closed);

  ITransform2 GetMatrix();

  void SetMatrix(ITransform2 matrix);

  void AppendSegment(vin segment);

  int GetLineWidth();

  void SetLineWidth(int width);

  mzu GetDashPattern();

  void SetDashPattern(mzu pattern);

  IDrawingState GetClipRegion();

  void SetClipRegion(IDrawingState region);

  IRenderState GetTextState();

  void SetTextState(IRenderState state);

  void SetTextRise(int rise);

  /// <summary>
  /// The count travels with the array, so a caller can pass a buffer larger than the bytes meant to
  /// be written. The flush flag is a third choice made on each call.
  /// </summary>
  void WriteBytes(byte[] data, int count, bool flush);

  void SetStrokeAdjust(bool enabled);

  IGraphicsState GetShading();

  void SetCharSpacing(int spacing);

  void SetOverprint(bool enabled);

  void ApplyStyle(trs style);

  ytf GetSoftMask();

  void SetSoftMask(ytf mask);

  ids GetBlendMode();

  IPaintState2 GetTransferFunction();

  byte[] GetRawData();

  void SetRawData(byte[] data);

  void SetFlatness(int flatness);

  void SetEvenOdd(bool evenOdd);

  bool HasPendingPath();

  kyb GetRenderingIntent();

  void SetInterpolate(bool interpolate);

  void SetAutoStroke(bool autoStroke);

  void SetFontSize(int size);

  void FlushBuffer();
}

/// <summary>
/// All three fields are public and mutable. Because this is a class, every holder of the same
/// instance sees any change to Primary, Secondary or Position.
/// </summary>
internal sealed class SlotPair
{
  public object Primary;

  public object Secondary;

  public int Position;
}

/// <summary>
/// The parameter is not marked params, so callers must build the ddz[] themselves. How an empty or
/// null array is handled is up to the method bound to the delegate.
/// </summary>
internal delegate ddz ArrayReducer(ddz[] values);

/// <summary>
/// Create and CreateCollection have seven overloads each, chosen by the types of the leading
/// arguments. Every overload ends with btv context and xwp options, and Create adds a name. When
/// the first argument is a bare null, cast it so that the intended overload is chosen explicitly.
/// </summary>
internal interface IObjectFactory
{
  ejn Create(Presentation presentation, btv context, xwp options, string name);

  ejn Create(ColorSpace3 colorSpace, btv context, xwp options, string name);

  ejn Create(ColorSpace3 colorSpace, LoadOptions2 loadOptions, btv context, xwp options, string name);

  ejn Create(string path, btv context, xwp options, string name);

  ejn Create(string path, LoadOptions2 loadOptions, btv context, xwp options, string name);

  ejn Create(string path, string baseUri, btv context, xwp options, string name);

  ejn Create(string path, string baseUri, LoadOptions2 loadOptions, btv context, xwp options, string name);

  /// <summary>
  /// Every CreateCollection overload returns ure&lt;Presentation&gt;, even when the input is a path
  /// or a ColorSpace3 rather than a Presentation.
  /// </summary>
  ure<Presentation> CreateCollection(Presentation presentation, btv context, xwp options);

  ure<Presentation> CreateCollection(ColorSpace3 colorSpace, btv context, xwp options);

  ure<Presentation> CreateCollection(ColorSpace3 colorSpace, LoadOptions2 loadOptions, btv context, xwp options);

  ure<Presentation> CreateCollection(string path, btv context, xwp options);

  ure<Presentation> CreateCollection(string path, LoadOptions2 loadOptions, btv context, xwp options);

  ure<Presentation> CreateCollection(string path, string baseUri, btv context, xwp options);

  ure<Presentation> CreateCollection(string path, string baseUri, LoadOptions2 loadOptions, btv context, xwp options);
}

/// <summary>
/// OwnerElement declares no setter, so through this interface callers can only read it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InteropMarker]
[Restricted]
[ComVersionAttribute(ComVersion.Version3)]
internal interface IAttributeNode
{
  [DomProperty("ownerElement")]
  ElementRef OwnerElement { get; }
}

/// <summary>
/// This interface has nine Visit overloads, one per node type. Overloads are picked from the
/// argument's compile-time type, so a call through a more general variable cannot choose among
/// them. Because IVisitable2.Accept takes an IVisitor5, a node can make the call with its own
/// static type.
/// </summary>
internal interface IVisitor5
{
  void Visit(ksw node);

  void Visit(cev node);

  void Visit(maj node);

  void Visit(xqa node);

  void Visit(tsv node);

  void Visit(pql node);

  void Visit(usi node);

  void Visit(axj node);

  void Visit(jqx node);
}

internal interface IPaintSettings
{
  Metadata GetFillPaint();

  void SetFillPaint(Metadata paint);

  Metadata GetStrokePaint();

  void SetStrokePaint(Metadata paint);
}

/// <summary>
/// C# requires every indexer in a type to share one IndexerName, so both the int and the long
/// indexer use "Value". The long overload accepts positions above int.MaxValue.
/// </summary>
internal interface IFloatSequence : ICounted
{
  [System.Runtime.CompilerServices.IndexerName("Value")]
  float this[int index] { get; set; }

  [System.Runtime.CompilerServices.IndexerName("Value")]
  float this[long index] { get; set; }
}

internal interface IResourceLocator2
{
  /// <summary>
  /// All five parameters are strings, so swapping two arguments still compiles. Only the order
  /// tells them apart.
  /// </summary>
  bib Resolve(string first, string second, string third, string fourth, string fifth);
}

[ComVersionAttribute(ComVersion.Version2)]
internal interface IOperandConverter
{
  /// <summary>
  /// The xrm returned here has the same type as the first argument of IValueConverter3.ConvertValue
  /// and IEncodingResolver2.Resolve, so its result can be passed to either of them.
  /// </summary>
  xrm Convert(ImageSource source, IRenderer renderer);
}

[ComVersionAttribute(ComVersion.Version2)]
internal interface IValueConverter3
{
  IScheduler ConvertValue(xrm value, IPageViewer viewer);
}

/// <summary>
/// T has no constraint, so value types are allowed. PeekFront and PeekBack return a bare T with no
/// success flag, so the signature cannot report emptiness, and callers can test IsEmpty first.
/// </summary>
internal interface IRingBuffer<T>
{
  bool IsFull();

  T PeekFront();

  bool IsEmpty();

  T PeekBack();

  int GetCapacity();

  int GetCount();

  void Clear();

  void Push(T item);

  void Enqueue(T item);
}

internal interface IUnitValue : PdfObject
{
  /// <summary>
  /// The number and the unit are read and written separately, so changing both takes two calls.
  /// </summary>
  double GetNumber();

  void SetNumber(double number);

  string GetUnit();

  void SetUnit(string unit);
}

internal sealed class PropertyBag
{
  /// <summary>
  /// Hashtable stores keys and values as object. Value types are boxed, and reads need casts. The
  /// field has no initializer, so it is null until assigned.
  /// </summary>
  public System.Collections.Hashtable Entries;
}

internal interface IXmpValueList : IListItem, INodeHolder, IItemCollection4, System.Collections.Generic.IEnumerable<IListItem>, System.Collections.IEnumerable
{
  xxb GetSource();

  void SetSource(xxb source);

  DraneZo.XmpValue[] GetValues();

  /// <summary>
  /// SetValue takes a single string, while GetValues returns an array of DraneZo.XmpValue.
  /// </summary>
  void SetValue(string value);
}

internal interface ITextRenderer3
{
  bool IsVisible();

  ddz GetForeground();

  void SetForeground(ddz foreground);

  /// <summary>
  /// GetBackground returns aaem, the same type as Render's background parameter, so its result can
  /// be passed straight to Render.
  /// </summary>
  aaem GetBackground();

  IDocumentContext GetAlignment();

  ddz GetBounds();

  ddz Measure(ddz value);

  void Render(jjj target, aaem background, ddz[] values);
}

internal interface IDocumentSerializer2
{
  string GetName();

  void ReadFrom(System.IO.Stream stream);

  void Flush();

  /// <summary>
  /// GetSettings returns qrd but SetSettings takes ISubscriptionOptions, so the getter's result
  /// cannot be assumed to fit the setter.
  /// </summary>
  qrd GetSettings();

  void SetSettings(ISubscriptionOptions settings);

  bool IsOpen();

  void SetCulture(System.Globalization.CultureInfo culture);

  void AddHandler(ITextMetric handler);

  /// <summary>
  /// Filters have both an add and a remove method. Handlers and the two writer overloads have only
  /// add methods.
  /// </summary>
  void AddFilter(blt filter);

  void AddWriter(pfq writer);

  void AddWriter(aop writer);

  void RemoveFilter(blt filter);
}

internal interface IBufferWriter : System.IDisposable
{
  void Write(byte[] data);

  void Write(ushort[] data);

  /// <summary>
  /// Because count is an out parameter, every implementation must assign it before returning
  /// normally.
  /// </summary>
  void ReadInto(byte[] buffer, out int count);

  void Flush();

  void Skip(int count);

  bool IsEmpty();

  bool IsComplete();
}

internal delegate IVisitor3 ComponentFactory(IFactory factory, ITypeResolver2 resolver, System.Collections.Generic.IEnumerable<IObjectSerializer> serializers, int options);

internal interface IContentBuilder
{
  /// <summary>
  /// The out error string must be assigned on every normal return, including successful ones. The
  /// two bools are positional, so their order matters at each call site.
  /// </summary>
  FormResult Build(IStyleMap styles, IDocumentContext2 context, bool includeHidden, bool strict, out string error);
}

internal interface IOutputWriter
{
  void WriteHeader(string name, string publicId, string systemId);

  void BeginSection();

  void WriteTitle(string title);

  void EndSection();

  void Flush();

  /// <summary>
  /// The offset and count pick a slice of the buffer. For example, offset 2 with count 3 covers
  /// indices 2, 3 and 4.
  /// </summary>
  void WriteChars(char[] buffer, int offset, int count);
}

internal interface ITokenReader3
{
  vur GetCurrentToken();

  arr GetLookahead();

  bool HasMoreTokens();

  bool IsAtEnd();

  void Advance();
}

internal interface INode2
{
  int GetIndex();

  INode2 GetParent();

  void AppendChild(INode2 child);

  int GetChildCount();

  void RemoveChildAt(int index);

  void Detach();

  bool IsLeaf();

  int GetLevel();

  string GetName();

  int GetWeight();

  int GetOrder();

  INode2 GetChild(int index);

  void RemoveChild(INode2 child);

  void InsertChild(int index, INode2 child);

  /// <summary>
  /// GetValue takes only a key, while SetValue also takes an int flags argument.
  /// </summary>
  object GetValue(int key);

  void SetValue(int key, int flags, object value);

  int GetVersion();

  void SetVersion(int version);

  int GetFlags();

  void SetFlags(int flags);

  INode2 GetNext();

  string GetText();

  /// <summary>
  /// Every class already inherits a public ToString from object, so implementing classes satisfy
  /// this member without declaring anything new.
  /// </summary>
  string ToString();
}

internal interface ICounter3<T> where T : class
{
  int GetCount();

  void SetCount(int count);

  void Reset();
}

internal interface IPropertyMap
{
  string GetName();

  qrd GetCodec();

  /// <summary>
  /// A Dictionary passed here rejects null keys. It compares keys with their Equals and GetHashCode
  /// unless it was built with its own comparer.
  /// </summary>
  void SetEntries(System.Collections.Generic.Dictionary<object, object> entries);

  void Add(object key, object value);

  System.Collections.Generic.Dictionary<object, object> GetEntries();

  object Lookup(object key);
}

internal interface IValueProvider
{
  /// <summary>
  /// The result is typed object, so callers must cast it to the requested type.
  /// </summary>
  object Resolve(System.Type type);
}

internal interface ITextExtractor
{
  string GetFontName(IDocumentNode2 font);

  bool IsSymbolic(IDocumentNode2 font);

  /// <summary>
  /// The names are keyed by int in the returned dictionary.
  /// </summary>
  System.Collections.Generic.Dictionary<int, string> GetFontNames(DraneZo.Text.FontCollection fonts);

  void ApplyTextOperator(DraneZo.OperatorCollection operators, DraneZo.Operators.TextShowOperator textOperator, int index, IDocumentNode2 font);
}

internal interface IFormVisitor
{
  void VisitAnnotation(IContentSource3 annotation);

  void VisitField(IAcceptor field);
}

internal enum SampleFormat : int
{
  /// <summary>
  /// UBYTE is 0, so default(SampleFormat) and any uninitialized field of this type equal UBYTE.
  /// </summary>
  UBYTE = 0,
  SBYTE = 1,
  UINT16 = 2,
  SINT16 = 3,
}

internal interface IPageSource3
{
  jck GetSource();

  int GetPageIndex();

  void SetPageIndex(int index);
}

/// <summary>
/// Being IDisposable, a session can be held in a using block, whose Dispose call runs even when an
/// exception leaves the block. Commit and Rollback are separate explicit calls.
/// </summary>
internal interface IStreamSession : System.IDisposable
{
  void Commit();

  ICssStyleDeclaration OpenStream();

  ICssStyleDeclaration OpenStream(string name);

  void Rollback();
}

internal interface IEncodingResolver2
{
  IShapeStyle2 Resolve(xrm value, IPageViewer viewer);
}

/// <summary>
/// Clone, from ICloneable, returns object, so a copy must be cast back to IRenderOptions.
/// </summary>
internal interface IRenderOptions : IMutableRange, IListenerRegistry, System.ICloneable, System.IDisposable
{
  IMatrixTransform GetFillBrush();

  tjq GetStrokeBrush();

  void SetStrokeBrush(tjq brush);

  BlendMode GetLineStyle();

  void SetLineStyle(BlendMode style);

  double GetOpacity();

  void SetOpacity(double opacity);

  aase GetLineCap();

  void SetLineCap(aase lineCap);

  uel GetTransform();

  void SetTransform(uel transform);

  float[] GetDashArray();

  void SetDashArray(float[] dashArray);

  float GetDashPhase();

  void SetDashPhase(float phase);

  float GetMiterLimit();

  void SetMiterLimit(float limit);

  float GetFlatness();

  void SetFlatness(float flatness);

  float GetSmoothness();

  void SetSmoothness(float smoothness);

  IPageSet GetFillRule();

  void SetFillRule(IPageSet rule);

  IPathBuilder GetCompositeMode();

  void SetCompositeMode(IPathBuilder mode);

  IByteSource GetStrokeColor();

  void SetStrokeColor(IByteSource color);

  IByteSource GetFillColor();

  void SetFillColor(IByteSource color);

  IBitmapData GetStrokeAlpha();

  void SetStrokeAlpha(IBitmapData alpha);

  IBitmapData GetFillAlpha();

  void SetFillAlpha(IBitmapData alpha);

  INullableRange GetHatchStyle();

  void SetHatchStyle(INullableRange style);

  bool IsAntialiased();

  void SetAntialiased(bool antialiased);

  void Reset();
}

internal interface ITextFormatter
{
  string Format(object value, kcl options);
}

/// <summary>
/// The count is passed separately from the array, so it can describe fewer elements than
/// values.Length.
/// </summary>
internal delegate int ArrayIndexComparer(int index, int[] values, int count);

/// <summary>
/// The fields have no initializers, so Rows, Columns and Stride start at 0.
/// </summary>
internal sealed class LayoutMetrics3
{
  internal int Rows;

  internal int Columns;

  internal int Stride;
}

/// <summary>
/// All four members are abstract, so every concrete subclass must override each of them.
/// </summary>
internal abstract class ResourceDescriptor
{
  public abstract string GetName();

  public abstract string GetDescription();

  public abstract string GetMimeType();

  public abstract bool IsSupported();
}

internal interface ITextEncoder
{
  /// <summary>
  /// Encodings are passed as string names rather than System.Text.Encoding objects.
  /// </summary>
  string DecodeWithMode(byte[] data, mha mode, string encoding);

  string DecodeBytes(byte[] data, string encoding);

  string EncodeBytes(byte[] data, string encoding);

  string EncodeText(string text, string encoding);
}

internal interface IStyleFactory
{
  IFilterTarget CreateStyle(bool inherit, ITransformPoint point);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVersionAttribute(ComVersion.Version3)]
internal interface IDrawingSurface : ISettingsHolder2, IPathHolder, IFill, System.IDisposable
{
  /// <summary>
  /// RectangleF is a struct returned by value, so editing the returned rectangle does not change
  /// the surface. Use SetBounds to change it.
  /// </summary>
  System.Drawing.RectangleF GetBounds();

  void SetBounds(System.Drawing.RectangleF bounds);

  float GetScale();

  void SetScale(float scale);
}

internal interface IPathProvider
{
  /// <summary>
  /// GraphicsPath and Matrix implement IDisposable, so every path or matrix obtained here holds a
  /// GDI+ handle until it is disposed.
  /// </summary>
  System.Drawing.Drawing2D.GraphicsPath GetOutlinePath(int index);

  System.Drawing.Drawing2D.GraphicsPath GetFillPath(int index);

  System.Drawing.RectangleF GetBoundsAt(int index);

  jyn GetLayout();

  int GetCountAt(int index);

  int[] CopyIndices(int index, int count, int[] target);

  System.Drawing.PointF GetPointAt(int index);

  float[] CopyValues(int index, int count, float[] target);

  System.Drawing.Drawing2D.Matrix GetMatrixAt(int index);

  System.Drawing.Drawing2D.GraphicsPath GetCurvePath(int index);

  System.Drawing.RectangleF GetTotalBounds();

  void SetPointAt(int index, System.Drawing.PointF point);

  void SetMatrixAt(int index, System.Drawing.Drawing2D.Matrix matrix);

  void SetFlagAt(int index, bool flag);

  bool IsFlagAt(int index);

  int GetCount();

  System.Drawing.Drawing2D.GraphicsPath GetFullPath();

  System.Drawing.Drawing2D.GraphicsPath GetOffsetPath(float offsetX, float offsetY);

  System.Drawing.RectangleF GetOffsetBounds();

  System.Drawing.RectangleF GetBoundsFor(tok item);
}

/// <summary>
/// Extends IStreamSession, so an implementation must also supply Commit, Rollback and both
/// OpenStream overloads. Reset is overloaded with and without a PseudoElementKind.
/// </summary>
internal interface IBufferedStreamSession : IStreamSession, System.IDisposable
{
  void Attach(CssStyleDeclaration declaration);

  ICssStyleDeclaration OpenStream2();

  void Reset();

  void Reset(PseudoElementKind kind);

  void Close();
}

internal interface IFileArchive : IObjectNode, System.IDisposable
{
  int GetLength();

  System.Collections.Generic.List<IRangeCursor> GetEntries();

  IDocumentCollection GetHeader();

  PdfObject GetRoot();

  int ReadBlock(byte[] buffer, int offset, int count, int position);

  /// <summary>
  /// SeekOrigin makes the offset relative to the start, the current position or the end.
  /// </summary>
  PdfObject SeekTo(long offset, System.IO.SeekOrigin origin);

  System.IO.Stream OpenRead();

  System.IO.Stream OpenWrite();
}

internal interface IRunLookup : joz
{
  bool Contains(tob run);

  /// <summary>
  /// Because index is passed by ref, the caller must assign it before the call, and the method may
  /// change it.
  /// </summary>
  bool TryFind(tob run, ref int index, int limit);
}

/// <summary>
/// Numbering starts at 1, so default(CssUnit3) is 0, which matches no named member.
/// </summary>
internal enum CssUnit3 : int
{
  FontRelative = 1,
  ViewportRelative = 2,
  Length = 3,
  Angle = 4,
  Time = 5,
  Frequency = 6,
  Resolution = 7,
  Percentage = 8,
}

internal interface IProvider<T> where T : class
{
  /// <summary>
  /// The class constraint on T means Create and Release work only with reference types.
  /// </summary>
  T Create();

  bool Release(T item);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVersionAttribute(ComVersion.Version1)]
internal abstract class Transformer
{
  /// <summary>
  /// CanTransform takes the same argument type as Transform, so a caller can test a source before
  /// transforming it.
  /// </summary>
  public abstract bool CanTransform(IElementFactory3 source);

  public abstract ajw Transform(IElementFactory3 source);
}

internal interface IRangeChecker
{
  bool InRange(int start, int end);
}

internal interface IStreamContainer : System.IDisposable
{
  void AddEntry(ActionCallback callback);

  void RemoveEntry(ActionCallback callback);

  System.IO.Stream GetInputStream();

  System.IO.Stream GetOutputStream();

  IDocumentCollection GetSettings();

  long GetSize();

  System.IO.Stream GetBuffer();

  void Write(IStreamFilter filter, IDocumentCollection parameters, System.IO.Stream output);
}

internal interface ILabelledValue : PdfObject
{
  string GetLabel();

  string GetText();

  void SetText(string text);

  string ToString();
}

internal enum RenderingIntent2 : int
{
  Perceptual = 0,
  RelativeColorimetric = 1,
  Saturation = 2,
  AbsoluteColorimetric = 3,
  /// <summary>
  /// Undefined lies far outside 0 to 3, so a range check on those four intents excludes it.
  /// </summary>
  Undefined = 1061109567,
}

internal interface IUnitConverter
{
  dbz ConvertFrom(ElementRef2 element);

  dbz ConvertTo(ElementRef2 element);
}

internal interface IItemSource2 : IFactoryBase, IOptionReader
{
  /// <summary>
  /// TItem appears in no parameter, so the compiler cannot infer it, and every call must name it
  /// explicitly. The result is still typed object.
  /// </summary>
  object CreateItem<TItem>();

  bool HasNext();

  object GetCurrent();
}

internal interface IBrushList : PdfObject, System.Collections.Generic.IEnumerable<PdfObject>, System.Collections.IEnumerable, IObjectNode
{
  [System.Runtime.CompilerServices.IndexerName("Item")]
  PdfObject this[int index] { get; set; }

  int GetLength();

  void Add(PdfObject item);

  void AddRange(PdfObject[] items);

  /// <summary>
  /// The item comes before the index here, the reverse of List&lt;T&gt;.Insert(index, item).
  /// </summary>
  void Insert(PdfObject item, int index);

  void Remove(PdfObject item);

  void RemoveAt(int index);

  void Clear();

  int IndexOf(PdfObject item);

  System.Collections.Generic.List<PdfObject> GetItems();

  System.Collections.Generic.List<PdfObject> GetList();

  void SetList(System.Collections.Generic.List<PdfObject> list);
}

internal interface IOwnerProvider
{
  ProjectHost2 GetContext();
}

internal interface IRangeInfo
{
  int GetMinimum();

  int GetMaximum();

  string GetLabel();

  string GetDescription();
}

internal abstract class ExpressionEvaluator
{
  public abstract object Evaluate(vvy expression, zwm context);
}

internal interface IDimensionHolder3
{
  void SetWidth(double width);

  void SetHeight(double height);

  void SetVisible(bool visible);

  bac GetStyle();
}

internal interface IGridSize2
{
  int GetRows();

  int GetColumns();
}

internal interface IConstructorLocator
{
  System.Reflection.ConstructorInfo FindConstructor(System.Type type, object[] arguments);
}

internal interface INamedInfoSource
{
  string[] GetNames();

  ITextWriter GetInfo();
}

internal interface IMatchable : IListItem, INodeHolder
{
  bool IsMatch();
}

/// <summary>
/// Position is a field, not a property, so Position.X can be assigned in place even though PointF
/// is a struct.
/// </summary>
internal sealed class LabelledPoint
{
  public System.Drawing.PointF Position;

  public string Label;
}

internal interface IBrushFactory
{
  IFill CreateBrush(System.Drawing.Color color, IPageViewer viewer, float opacity);

  bool TryGetSize(out System.Drawing.SizeF size);
}

/// <summary>
/// Combined members are unions of single bits. Location is X | Y = 1 | 2 = 3, Size is Width |
/// Height = 4 | 8 = 12, and All is 3 | 12 = 15. Test a single bit with a mask, such as (value &amp;
/// BoundsFlags.Y) != 0.
/// </summary>
[System.Flags]
internal enum BoundsFlags : byte
{
  None = 0,
  X = 1,
  Y = 2,
  Location = 3,
  Width = 4,
  Height = 8,
  Size = 12,
  All = 15,
}

internal interface IFormatConverter
{
  object Convert(object value, System.Type targetType, System.IFormatProvider provider);

  /// <summary>
  /// The out result must be assigned on every normal return, including when the bool reports
  /// failure.
  /// </summary>
  bool TryConvert(object value, System.Type targetType, System.IFormatProvider provider, out object result);
}

internal interface IShapeFactory
{
  ITextMeasurer CreateShape(IResourceSource source, xpi options);

  ITextMeasurer CreateShape(float size, hdw style, xpi options);

  ITextMeasurer CreateShape(float size, hdw style, xpi options, ManifestRef manifest);

  IDataParser GetPalette();

  INodeSet CreateNodeSet(string[] names, bool ignoreCase);
}

internal enum ResourceKind3 : int
{
  /// <summary>
  /// None is 0, so default(ResourceKind3) is None.
  /// </summary>
  None = 0,
  Font = 1,
  Pattern = 2,
  ExtGState = 3,
  XObject = 4,
}

internal interface IVisitable2
{
  void Accept(IVisitor5 visitor);
}

internal sealed class PendingEntry
{
  public object Key;

  public object Value;

  public int Index;
}

/// <summary>
/// Width and Height are int while Length is long. A product of two ints overflows in int
/// arithmetic, for example 50000 * 50000 exceeds 2,147,483,647, so widen to long before
/// multiplying.
/// </summary>
internal sealed class Dimensions2
{
  public int Width;

  public int Height;

  public long Length;
}

internal interface IPdfElement : IStyledNode, PdfObject, IObjectNode
{
  IDocumentCollection GetDictionary();

  ILabelledValue GetTitle();

  void SetTitle(ILabelledValue title);

  IRangeAccessor GetStyle();

  xp GetBorder();

  void SetBorder(xp border);

  IDocumentCollection GetAppearance();

  IBrushList GetChildren();

  PdfObject GetParent();

  void SetParent(PdfObject parent);

  IDocumentCollection GetContents();

  IAttributeMap2 GetDestination();

  IColorSpaceCollection GetAction();

  IDocumentCollection GetPage();

  IStyledNode GetOwner();

  blq GetRect();

  void SetRect(blq rect);

  mdk GetColor();

  void SetColor(mdk color);

  etj GetFlags();

  IDocumentCollection GetMetadata();

  /// <summary>
  /// Apply is overloaded on mdk and byte[], and both overloads take the same overwrite flag.
  /// </summary>
  void Apply(mdk value, bool overwrite);

  void Apply(byte[] data, bool overwrite);

  object GetData();

  void Refresh();

  void SetEntry(string key, PdfObject value);

  /// <summary>
  /// ResolveDestination returns the same IAttributeMap2 type as GetDestination and adds a create
  /// flag.
  /// </summary>
  IAttributeMap2 ResolveDestination(bool create);
}

internal interface IIntArrayProvider : IGradientBase
{
  int[] GetIndices();
}

internal interface ITimeZoneSettings
{
  System.Collections.Generic.IList<CallbackBinder> GetRules();

  /// <summary>
  /// TimeZoneInfo is a system type, so the zone can come from TimeZoneInfo.FindSystemTimeZoneById
  /// or TimeZoneInfo.Utc.
  /// </summary>
  System.TimeZoneInfo GetTimeZone();

  void SetTimeZone(System.TimeZoneInfo timeZone);

  void ApplyOffset(ArgumentList arguments);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVersionAttribute(ComVersion.Version1)]
internal interface IContentHolder
{
  /// <summary>
  /// Content has no setter, so through this interface it can only be read.
  /// </summary>
  pc Content { get; }
}
