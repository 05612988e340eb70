/*
 * Declares the shared contracts of a document engine: script-facing DOM and CSS members tagged
 * with the names scripts see, PDF page, graphics-state and font abstractions, text decoding,
 * stream and resource holders, and a few plain data records and enums. None of the members here
 * has a body. Each one is an abstract signature, an enum value or a public field, so all behavior
 * lives in the implementing types. The one exception is ByteCharUnion, whose field layout itself
 * makes bytes and a char share storage. ElementName attributes tie members to their DOM-style
 * names, and ComVisible marks the types exposed to COM. Changing a signature here forces a
 * matching change in every implementer.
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
using System.Xml;
/// <summary>
/// Read-only script view of a CSS import rule; each property carries the DOM name it is exposed
/// under, matching the names used by the CSSImportRule interface in browsers.
/// </summary>
[ComVisible(true)]
[ElementMarker]
[ElementName("CSSImportRule")]
[ExtensionKind(ElementKind.IDispatch)]
internal interface ICssImportRule : ICssRule
{
  [ElementName("href")]
  string Href { get; }
  [ElementName("media")]
  IStringCollection Media { get; }
  /// <summary>
  /// StyleSheet is the only member of this interface that also carries Restricted.
  /// </summary>
  [ElementName("styleSheet")]
  [Restricted]
  ICssStyleSheet StyleSheet { get; }
}
/// <summary>
/// Open is the first member and so has value 0, which means a default-initialized ShadowRootMode
/// field reads as Open until something sets Closed.
/// </summary>
[ComVisible(true)]
[ElementMarker]
[ElementName("ShadowRootMode")]
[ExtensionKind(ElementKind.IDispatch)]
internal enum ShadowRootMode
{
  [ElementName("open")] Open,
  [ElementName("closed")] Closed,
}
internal interface IResourceHolder2
{
  ResourceCollection GetResources();
  ContentInfo GetContentInfo();
  bool IsReadOnly();
  bool IsShared();
}
internal interface IXFormSource : IDocumentContext, IPdfOperatorItem, IFormItem, IPageResources, INodeGroup
{
  DraneZo.XForm GetXForm();
}
/// <summary>
/// An element can be named by key, NodeName, bare local name, or prefix plus local name, optionally
/// with a namespace, which gives seven naming forms. Each form appears twice: the overloads with a
/// trailing string value return one CreatedNode, and those without it return a NodeSequence of
/// keys.
/// </summary>
internal interface IElementCreator
{
  CreatedNode CreateElement(NodeKey key, NodeAttributes attributes, NodeSettings settings, string value);
  CreatedNode CreateElement(NodeName name, NodeAttributes attributes, NodeSettings settings, string value);
  CreatedNode CreateElement(NodeName name, NodeNamespace ns, NodeAttributes attributes, NodeSettings settings, string value);
  CreatedNode CreateElement(string localName, NodeAttributes attributes, NodeSettings settings, string value);
  CreatedNode CreateElement(string localName, NodeNamespace ns, NodeAttributes attributes, NodeSettings settings, string value);
  CreatedNode CreateElement(string prefix, string localName, NodeAttributes attributes, NodeSettings settings, string value);
  CreatedNode CreateElement(string prefix, string localName, NodeNamespace ns, NodeAttributes attributes, NodeSettings settings, string value);
  NodeSequence<NodeKey> CreateElement(NodeKey key, NodeAttributes attributes, NodeSettings settings);
  NodeSequence<NodeKey> CreateElement(NodeName name, NodeAttributes attributes, NodeSettings settings);
  NodeSequence<NodeKey> CreateElement(NodeName name, NodeNamespace ns, NodeAttributes attributes, NodeSettings settings);
  NodeSequence<NodeKey> CreateElement(string localName, NodeAttributes attributes, NodeSettings settings);
  NodeSequence<NodeKey> CreateElement(string localName, NodeNamespace ns, NodeAttributes attributes, NodeSettings settings);
  NodeSequence<NodeKey> CreateElement(string prefix, string localName, NodeAttributes attributes, NodeSettings settings);
  NodeSequence<NodeKey> CreateElement(string prefix, string localName, NodeNamespace ns, NodeAttributes attributes, NodeSettings settings);
}
/// <summary>
/// Enable and Hide each take a name, but the IsEnabled and IsHidden queries take none.
/// </summary>
internal interface IFlagStore
{
  bool IsEnabled();
  bool IsHidden();
  void Enable(string name);
  void Hide(string name);
}
internal interface IEntryLogger
{
  void Log(string key, IFluentValue value, bool overwrite);
}
internal interface IByteTransformer
{
  byte[] Transform(byte[] data);
}
internal interface IStringSplitter
{
  string[] Split(string text, string separator);
}
[ExtensionKind(ElementKind.IUnknown)]
internal interface IResourceScope : IDisposable
{
  ScopeInfo GetScope();
}
/// <summary>
/// Subclasses supply the single Validate check over a page's annotations. Because this is a class
/// rather than an interface, a rule cannot also derive from another base class.
/// </summary>
[ComVisible(true)]
[ExtensionKind(ElementKind.IDispatch)]
internal abstract class ValidationRule
{
  public abstract bool Validate(IPageAnnotations annotations);
}
internal interface IBlockCollector
{
  void Collect(BlockContext context, IPointSource points, List<TextBlock> blocks);
}
/// <summary>
/// Exposes one numeric value as decimal, long, raw object, or long and int arrays. SetLong and
/// SetDecimal each have an overload with a notify flag alongside one without it.
/// </summary>
internal interface INumericStore
{
  long[] GetLongs();
  long[] GetLongValues();
  int[] GetInts();
  object GetRawValue();
  object GetValue();
  void SetDecimal(decimal value);
  void SetLong(long value);
  void SetLong(long value, bool notify);
  void SetDecimal(decimal value, bool notify);
  decimal GetDecimal();
  long GetLong();
}
/// <summary>
/// Mutable holder of two untyped values and an index. Because it is a class, every reference to an
/// instance sees changes made through any other reference.
/// </summary>
internal sealed class ObjectPair
{
  public object First;
  public object Second;
  public int Index;
}
internal interface IStreamSource3
{
  bool CanRead();
  bool CanSeek();
  bool CanWrite();
  bool IsOpen();
  object GetSource();
  string GetName();
  Stream GetStream();
}
/// <summary>
/// GetParent returns the same interface type, so page info can be walked upward as a chain. Glyph
/// data is available both as a whole map keyed by int and per code through GetGlyphInfo.
/// </summary>
internal interface IPageInfo
{
  IPageInfo GetParent();
  string GetName();
  int GetNumber();
  bool IsRotated();
  ITextStyle GetStyle();
  double GetScale();
  bool HasGlyphs();
  Dictionary<int, GlyphData> GetGlyphData();
  double GetWidth();
  double GetHeight();
  Matrix2D GetTransform();
  Matrix2D GetInverseTransform();
  PageBox GetBox();
  double GetLeft();
  double GetTop();
  ColorSpaceInfo GetColorSpace();
  IGlyphInfo GetGlyphInfo(int code);
}
internal interface IRenderer3 : IRenderer
{
  IDomImplementation GetImplementation(RenderContext context);
}
[InterfaceMarker]
internal interface IOnlineStatus
{
  [ElementName("onLine")]
  bool IsOnLine { get; }
}
/// <summary>
/// Mutable drawing-state contract that mixes path building, text positioning, styles and mode
/// flags. Save/Restore, BeginText/EndText and PushState/PopState appear as matching pairs. Every
/// flag from IsClipped through GetLeading has its own setter; IsEmpty, IsClipped's neighbour in
/// spirit, has none.
/// </summary>
internal interface IGraphicsState3
{
  ILayoutState GetLayout();
  bool IsEmpty();
  ClipRegion GetClip();
  RectangleF GetBounds();
  RectangleF GetClipBounds();
  void SetClipBounds(RectangleF bounds);
  float GetScale();
  SizeInfo GetSize();
  void SetSize(SizeInfo size);
  TextState GetTextState();
  FillStyle GetFill();
  void SetFill(FillStyle fill);
  StrokeStyle GetStroke();
  void SetStroke(StrokeStyle stroke);
  char GetLastChar();
  void SetLastChar(char value);
  PointF GetPosition();
  void SetPosition(PointF point);
  PointF GetLineStart();
  void SetLineStart(PointF point);
  void NewLine();
  /// <summary>
  /// The first SetDash overload adds a reset flag to the plain pattern form below it.
  /// </summary>
  void SetDash(bool reset, float[] pattern);
  void SetDash(float[] pattern);
  void ShowText(string text);
  void MoveText(float x, float y);
  /// <summary>
  /// The create flag lets a caller ask for an encoder to be made if none exists. SetEncoder's owned
  /// flag travels with the encoder it passes.
  /// </summary>
  TextEncoder GetEncoder(bool create);
  void SetEncoder(TextEncoder encoder, bool owned);
  void Flush();
  void Measure();
  void Save();
  void Restore();
  void BeginText();
  void EndText();
  void WriteChar(char value);
  void ClosePath();
  void FillPath(bool evenOdd, PathData path);
  /// <summary>
  /// One MoveTo call covers both absolute and relative moves, and can also start a new subpath,
  /// depending on its two flags.
  /// </summary>
  void MoveTo(float x, float y, bool relative, bool newSubpath);
  void Arc(float x, float y, float radius, bool clockwise);
  void LineTo(float x, float y);
  void CurveTo(float x1, float y1, float x2, float y2, bool relative);
  void CurveTo(float x1, float y1, float x2, float y2, float angle, bool relative);
  void DrawLines(float[] points, bool close);
  void DrawCurves(float[] points, bool close);
  /// <summary>
  /// Line width is set together with a cap code and a scaled flag, unlike the separate SetLineCap
  /// below.
  /// </summary>
  void SetLineWidth(float width, int cap, bool scaled);
  void SetFont(int fontIndex, float size, float scale);
  void DrawImage(int width, int height, int bitsPerComponent, byte[] data);
  void Scale(float x, float y);
  void SetPageSize(int width, int height);
  GraphicsOutline GetOutline();
  DashPattern GetDashPattern();
  void SetDashPattern(DashPattern pattern);
  void PushState(GraphicsSnapshot snapshot);
  void PopState(GraphicsSnapshot snapshot);
  int GetRenderMode();
  void SetRenderMode(int mode);
  void SetMatrix(float[] values);
  bool IsClipped();
  void SetClipped(bool value);
  bool IsStroked();
  void SetStroked(bool value);
  bool IsFilled();
  void SetFilled(bool value);
  bool IsTextMode();
  void SetTextMode(bool value);
  bool IsKnockout();
  void SetKnockout(bool value);
  bool IsOverprint();
  void SetOverprint(bool value);
  int GetLineCap();
  void SetLineCap(int value);
  bool IsAntiAlias();
  void SetAntiAlias(bool value);
  float GetCharSpacing();
  void SetCharSpacing(float value);
  float GetWordSpacing();
  void SetWordSpacing(float value);
  float GetHorizontalScale();
  void SetHorizontalScale(float value);
  float GetLeading();
  void SetLeading(float value);
}
/// <summary>
/// Auto is the zero value, so a default-initialized field selects Auto rather than None.
/// </summary>
internal enum ImageFilter
{
  Auto,
  None,
  Rle,
  Flate,
  LzwBaselinePredictor,
  LzwOptimizedPredictor,
  Jpeg,
}
internal interface IEventDispatcher : IEventSource
{
  void Dispatch(object sender, IRangeInfo range);
  void DispatchRange(object sender, int start, int count, IRangeInfo range);
}
/// <summary>
/// Font contract whose Derive overloads return a FontBase varied by size, style, both, or a matrix.
/// Clone also returns a FontBase. GetFontData and SetFontData are internal abstract, so only code
/// inside this assembly can complete a subclass.
/// </summary>
internal abstract class FontBase : IFontInfo
{
  [SpecialName]
  public abstract int GetWeightClass();
  [SpecialName]
  public abstract int GetItalicAngle();
  [SpecialName]
  public abstract string GetStyleName();
  [SpecialName]
  public abstract string GetPostScriptName();
  [SpecialName]
  public abstract string[] GetFamilyNames();
  [SpecialName]
  public abstract Dictionary<string, GlyphChannel> GetGlyphTable();
  internal abstract FontData GetFontData();
  internal abstract void SetFontData(FontData data);
  [SpecialName]
  public abstract Font GetFont();
  [SpecialName]
  public abstract Matrix GetTransformMatrix();
  [SpecialName]
  public abstract float GetFontSize();
  [SpecialName]
  public abstract FontStyle GetFontStyle();
  public abstract FontBase Derive(float size);
  public abstract FontBase Derive(FontStyle style);
  public abstract FontBase Derive(float size, FontStyle style);
  public abstract FontBase Derive(Matrix matrix);
  public abstract float GetCharWidth(char value);
  public abstract GraphicsPath GetCharPath(char value, float x, float y);
  /// <summary>
  /// Clone is declared separately from the Derive overloads, with no argument that changes size,
  /// style or transform.
  /// </summary>
  public abstract FontBase Clone();
}
internal interface IPropertyNames
{
  string[] GetNames();
  string GetDefaultName();
}
[ComVisible(true)]
[ElementMarker]
[ElementName("CSSStyleRule")]
[ExtensionKind(ElementKind.IDispatch)]
internal interface ICssStyleRule : ICssRule
{
  [ElementName("selectorText")]
  string SelectorText { get; }
  [ElementName("style")]
  ICssStyleDeclaration Style { get; }
}
internal interface IObjectResolver2
{
  ResolvedObject Resolve(ObjectReference reference);
}
[ComVisible(true)]
[InterfaceMarker]
[ExtensionKind(ElementKind.IDispatch)]
internal interface IDocumentLookup
{
  [ElementName("getElementById")]
  [Restricted]
  IElement GetElementById(string id);
}
/// <summary>
/// Any method that takes an Exception and returns bool matches this delegate, for example a lambda
/// used as a predicate over caught exceptions.
/// </summary>
internal delegate bool ExceptionFilter(Exception exception);
internal interface IPageContext
{
  PageDocument GetDocument();
  PageSettings GetSettings();
  int GetPageNumber();
  PageMetrics GetMetrics();
}
/// <summary>
/// Subclasses must supply Dispose; the base class adds no state or logic of its own.
/// </summary>
internal abstract class DisposableBase : IResourceOwner, IDisposable
{
  public abstract void Dispose();
}
/// <summary>
/// Explicit layout overlays two bytes on one char. Character spans offsets 0 and 1, LowByte shares
/// offset 0, and HighByte shares offset 1. Writing either byte therefore changes Character, and the
/// reverse is also true.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct ByteCharUnion
{
  /// <summary>
  /// On a little-endian machine, setting Character to 'A' (0x0041) gives LowByte 0x41 and HighByte
  /// 0x00. On big-endian hardware the two bytes swap. A default instance is all zero, so Character
  /// is '\0'.
  /// </summary>
  [FieldOffset(1)]
  public byte HighByte;
  [FieldOffset(0)]
  public byte LowByte;
  [FieldOffset(0)]
  public char Character;
}
internal interface IIntProperty
{
  int GetValue();
  void SetValue(int value);
}
/// <summary>
/// IndexerName fixes the metadata name of this string-keyed indexer as Item, which is also what C#
/// would use by default.
/// </summary>
internal interface IPropertyBag2
{
  [IndexerName("Item")]
  object this[string key] { get; set; }
  PropertyOwner GetOwner();
  void SetOwner(PropertyOwner owner);
  PropertyKeys GetKeys();
  PropertyValues GetValues();
  PropertyParent GetParent();
  void SetParent(PropertyParent parent);
  PropertyStorage GetStorage();
}
[ComVisible(true)]
[ExtensionKind(ElementKind.IDispatch)]
internal interface IColorStyle
{
  Color GetColor();
  void SetColor(Color color);
  float GetOpacity();
  void SetOpacity(float opacity);
}
internal interface IVisibilityState
{
  bool IsVisible();
  void SetVisible(bool visible);
  PathData GetClipPath();
  void SetClipPath(PathData path);
  object Clone();
}
internal interface IGlyphInfo
{
  char GetChar();
  FontReference GetFont();
  GlyphData GetGlyphData();
  double GetWidth();
  int GetCode();
  int GetCid();
}
internal abstract class ContentWriterBase
{
  internal abstract void Write(OutputWriter writer, bool indent);
}
internal interface INameProvider
{
  string GetName();
}
/// <summary>
/// Rotation is the only value in this interface with no setter. The user unit, viewports and each
/// of the five page boxes can all be replaced.
/// </summary>
internal interface IPageRoot : INodeContainer, IPdfElement, IDrawableNode
{
  INumericValue2 GetRotation();
  INumericValue2 GetUserUnit();
  void SetUserUnit(INumericValue2 value);
  IValueList GetViewports();
  void SetViewports(IValueList value);
  INumericValue2 GetMediaBox();
  void SetMediaBox(INumericValue2 value);
  INumericValue2 GetCropBox();
  void SetCropBox(INumericValue2 value);
  INumericValue2 GetBleedBox();
  void SetBleedBox(INumericValue2 value);
  INumericValue2 GetTrimBox();
  void SetTrimBox(INumericValue2 value);
  INumericValue2 GetArtBox();
  void SetArtBox(INumericValue2 value);
}
/// <summary>
/// Sealed element class exposed under the DOM name HTMLFieldSetElement. It inherits its element
/// behavior from HtmlElementBase and adds a single FormOwner field. It uses IDispatchDual, whereas
/// the interfaces here use IDispatch.
/// </summary>
[ComVisible(true)]
[ElementMarker]
[ElementName("HTMLFieldSetElement")]
[ExtensionKind(ElementKind.IDispatchDual)]
internal sealed class HtmlFieldSetElement : HtmlElementBase
{
  private FormOwner form;
}
/// <summary>
/// Any is the zero value, so an unset ScalarStyle reads as Any rather than as a specific style.
/// </summary>
internal enum ScalarStyle
{
  Any,
  Plain,
  SingleQuoted,
  DoubleQuoted,
  Literal,
  Folded,
}
/// <summary>
/// GetValue&lt;T&gt; still returns object whatever T is, so callers must cast the result
/// themselves. HasValue lets a caller check first, and GetDefault supplies the alternative.
/// </summary>
internal interface IGenericSource2 : IPropertyAccessor, IGenericSource
{
  object GetValue<T>();
  bool HasValue();
  object GetDefault();
}
/// <summary>
/// Error accepts a message, an exception, or both, while Warning accepts a message only.
/// </summary>
internal interface ILogger
{
  void Error(string message);
  void Error(string message, Exception exception);
  void Error(Exception exception);
  void Warning(string message);
}
internal interface IContentFactory
{
  IItemProjector GetProjector();
  IEntryProvider GetEntryProvider();
  IFontProvider GetFontProvider();
  IPageResolver GetPageResolver();
  IChildContainer GetChildContainer();
  IConverterPair GetConverters();
}
internal interface IStreamWriter2 : IWritableStream, IFlushableStream, ISeekableStream, IDisposable
{
  bool IsLeaveOpen();
  void SetLeaveOpen(bool leaveOpen);
}
internal abstract class WriterBase
{
  public abstract void WriteTo(TextWriter writer);
}
internal interface IXmlNodeHolder
{
  XmlNode GetNode();
  void SetNode(XmlNode node);
  bool Contains(XmlNode node);
}
/// <summary>
/// NormalHorizontal is the zero value, so a default-initialized field selects it rather than Left.
/// </summary>
internal enum TextAlignment2
{
  NormalHorizontal,
  Left,
  Centre,
  Right,
  ContinuousHorizontal,
}
internal interface IListHolder
{
  List<ListEntry> GetItems();
  void SetItems(List<ListEntry> items);
}
internal interface IItemProvider
{
  IIndexLookup GetLookup(IndexKey key, int index);
}
internal interface IConverterPair
{
  Vertex GetStart(EdgeInfo edge);
  Vertex GetEnd(EdgeInfo edge);
}
/// <summary>
/// Plain record of int fields: four bound values followed by flags, length, offset and size. A new
/// instance has every field set to zero until the caller assigns them.
/// </summary>
internal sealed class Metrics2
{
  public int XMin;
  public int YMin;
  public int XMax;
  public int YMax;
  public int Flags;
  public int Length;
  public int Offset;
  public int Size;
}
internal interface IServiceHost : IServiceProvider, IDisposable
{
  ServiceRegistry GetRegistry();
}
[ExtensionKind(ElementKind.IUnknown)]
internal interface IRangeProvider2
{
  IGraphicsContext4 GetContext(int start, int end);
}
/// <summary>
/// Intersect accepts either a single path or a whole chain. Clone returns the same interface, so a
/// caller can keep a copy before narrowing the clip further.
/// </summary>
internal interface IClipChain
{
  void Intersect(IGraphicsPath path);
  void Intersect(IClipChain chain);
  bool Contains(ClipPoint point);
  bool IsVisible(ClipPoint point);
  IClipChain Clone();
}
internal interface IAttributeMap2 : IDataDictionary, IPdfElement, IDrawableNode, IEnumerable<KeyValuePair<string, IPdfElement>>, IEnumerable
{
  ITextNode GetSourceNode();
  EntryCollection GetEntries();
  IPdfElement GetParent();
}
/// <summary>
/// Length is a ushort, so it tops out at 65535. This type does not tie it to Data's own length, so
/// a caller that needs the two to agree must keep them in step.
/// </summary>
internal sealed class Segment2
{
  public ushort Length;
  public byte[] Data;
}
/// <summary>
/// The decoder offers a CanDecode test next to Decode for the same TextSegment. Process receives
/// the operator collection, the text-show operator and its index, so an implementation can act on
/// that operator in place.
/// </summary>
internal interface ITextDecoder
{
  string Decode(TextSegment segment);
  bool CanDecode(TextSegment segment);
  Dictionary<int, string> GetFontMap(DraneZo.Text.FontCollection fonts);
  void Process(DraneZo.OperatorCollection operators, DraneZo.Operators.TextShowOperator textOperator, int index, TextSegment segment);
}
internal interface ITextBuilder : IOptionsBuilder
{
  ITextBuilder AddText(string text);
  ITextBuilder AddBox(string text, int left, int top, int width, int height);
  ITextBuilder AddBox(string text, float left, float top, float width, float height);
}
[ComVisible(true)]
[ExtensionKind(ElementKind.IDispatch)]
internal interface IResourceStream
{
  string GetName();
  string GetPath();
  string GetMimeType();
  Stream OpenStream();
  float GetScale();
  float Logarithm(float value);
  float Tangent(float value);
}
internal interface IPairProvider
{
  TextSegment GetFirst();
  TextSegment GetSecond();
}
internal interface IPathDrawer
{
  void Draw(IPathBuilder7 builder);
  void Draw(IPathBuilder7 builder, float width);
}
/// <summary>
/// Next comes in a single-step form and a counted form, and both return an int. GetText addresses a
/// cell by explicit row and column rather than through the cursor.
/// </summary>
internal interface IRecordCursor : IDisposable, INamed2
{
  int GetRowCount();
  int GetColumnCount();
  int GetRow();
  int GetColumn();
  void MoveFirst();
  int Next();
  int Next(int count);
  string GetText(int row, int column);
}
internal interface IHandler2
{
  void Handle(object sender, HandlerArgs args);
}
internal interface IFactoryRegistry
{
  FactoryKey Register(string name, string type);
  FactoryProduct Create(ConversionOwner owner, FactoryKey key);
}
internal abstract class ActionBase
{
  public abstract void Execute();
  public abstract void Reset();
}
/// <summary>
/// ToString is redeclared here, so the public ToString every class inherits from object already
/// satisfies it. An implementer that does not override it returns the type name.
/// </summary>
internal interface INumberHolder : INumericSource
{
  NumberFormat GetFormat();
  double GetHeight();
  double GetNumber();
  void SetNumber(double value);
  NumberUnit GetUnit();
  string ToString();
}
[ComVisible(true)]
[ExtensionKind(ElementKind.IDispatch)]
internal interface IUsageHandle : IDisposable
{
  FillKind Type { get; }
}
/// <summary>
/// Every typed value getter and every typed attribute getter appears twice: once plain, and once
/// with a default argument for the missing case. GetChild likewise has a form with a create flag.
/// </summary>
internal interface IDocumentNode
{
  string GetName();
  string GetNamespace();
  string GetText();
  IDocumentNode GetChild(string name);
  IDocumentNode GetChild(string name, bool create);
  IDocumentNode[] GetChildren();
  IDocumentNode[] GetChildren(string name);
  string[] GetAttributeNames();
  string GetAttribute(string name);
  int GetIntAttribute(string name);
  long GetLongAttribute(string name);
  float GetFloatAttribute(string name);
  bool GetBoolAttribute(string name);
  string GetValue();
  int GetIntValue();
  float GetFloatValue();
  bool GetBoolValue();
  long GetLongValue();
  string GetValue(string defaultValue);
  int GetIntValue(int defaultValue);
  long GetLongValue(long defaultValue);
  float GetFloatValue(float defaultValue);
  bool GetBoolValue(bool defaultValue);
  string GetAttribute(string name, string defaultValue);
  int GetIntAttribute(string name, int defaultValue);
  long GetLongAttribute(string name, long defaultValue);
  float GetFloatAttribute(string name, float defaultValue);
  bool GetBoolAttribute(string name, bool defaultValue);
}
/// <summary>
/// Values run 0 to 3 in declaration order, and Normal is the default for an unset field.
/// </summary>
internal enum FunctionKind
{
  Normal,
  Async,
  Generator,
  AsyncGenerator,
}
internal abstract class OperationBase
{
  internal abstract ITextMetrics Measure(IStreamFactory2 streams, IShapeFactory2 shapes, RenderContext context);
}
internal interface IAttributeSetter
{
  void SetAttribute(object target, string value);
}
/// <summary>
/// The context type is a generic parameter of the method. Each call can therefore pass its own
/// context type through to the visitor without casting, and without boxing when TContext is a value
/// type.
/// </summary>
internal interface IVisitor4
{
  void Accept<TContext>(IValueHolder2 holder, IRecordVisitor<TContext> visitor, TContext context);
}
internal interface IDataSource
{
  DataRecord GetRecord();
}
internal interface IEventSubscriber
{
  void Subscribe(Action<object> handler);
  void Unsubscribe(Action<object> handler);
}
internal interface IContentSource2
{
  ICursor GetCursor();
}
internal interface IMapBuilder
{
  void Build(MarkupWriter writer, IDictionary source, IDictionary target);
}
/// <summary>
/// Position and Total are long, so they can exceed the int range, while Id and Count stay int.
/// Unlike the other record types here, this class is not sealed.
/// </summary>
internal class Header
{
  public int Id;
  public long Position;
  public int Count;
  public long Total;
}
/// <summary>
/// Offset is a long while Length is an int, so one chunk can start beyond 2 GB but its length must
/// fit in an int.
/// </summary>
internal sealed class Chunk
{
  public long Offset;
  public int Length;
  public byte[] Data;
  public int Flags;
}
internal interface IWriterSource : IHandlerSink
{
  Vertex Resolve(IFontResolver resolver, IMutableValue value);
  IWriterSource Clone();
  List<IMutableValue> GetValues();
  void SetValues(List<IMutableValue> values);
}
internal interface ICountable
{
  int GetCount();
  int GetCapacity();
}
/// <summary>
/// Counterclockwise is the zero value, so an unset direction reads as counterclockwise.
/// </summary>
internal enum RotationDirection
{
  Counterclockwise,
  Clockwise,
}
[ComVisible(true)]
[ElementMarker]
[InterfaceMarker]
[ExtensionKind(ElementKind.IDispatch)]
internal interface ITreeWalker2 : IDisposable
{
  [ElementName("root")]
  DomNode Root { get; }
  [ElementName("whatToShow")]
  long WhatToShow { get; }
  [ElementName("filter")]
  NodeFilter Filter { get; }
}
/// <summary>
/// Pdf15 is the zero value and therefore the format a default-initialized field selects.
/// </summary>
internal enum PdfFormat2
{
  Pdf15,
  PdfA1a,
  PdfA1b,
}
internal abstract class ResultBase
{
  public abstract ResultValue GetResult();
  public abstract ResultValue GetFallback();
}
/// <summary>
/// Each resolver receives the next resolver of the same type. This lets an implementation answer
/// itself or pass the same context, type and options onward.
/// </summary>
internal interface IValueResolver2
{
  object Resolve(ResolveContext context, Type type, ResolveOptions options, IValueResolver2 next);
}
/// <summary>
/// Both overloads carry the single script name getComputedStyle. The second adds a pseudo-element
/// string.
/// </summary>
[ComVisible(true)]
[ElementMarker]
[InterfaceMarker]
[ExtensionKind(ElementKind.IDispatch)]
internal interface IStyleComputer : IDocumentHolder
{
  [ElementName("getComputedStyle")]
  ICssStyleDeclaration GetComputedStyle(IElement element);
  [ElementName("getComputedStyle")]
  ICssStyleDeclaration GetComputedStyle(IElement element, string pseudoElement);
}
internal interface ICloneableShape : ICloneable
{
  ICloneableShape Copy();
  void Translate(double x, double y);
  void SetTransform(TransformMatrix matrix);
}
internal interface IStreamHolder : IDisposable
{
  TextWriter GetWriter();
  void SetWriter(TextWriter writer);
  Stream GetStream();
  void SetStream(Stream stream);
  string GetPath();
  void SetPath(string path);
  string GetFileName();
  void SetFileName(string fileName);
}
internal interface IValidator2
{
  bool Check(ValidationTarget target);
}
internal interface IScopeHolder : IResourceOwner, IDisposable
{
  IImageSource GetImage();
}
/// <summary>
/// Save and Export take identical parameters: a document, its settings and a target path.
/// </summary>
internal interface IDocumentSaver
{
  void Save(DraneZo.Document document, SaveSettings settings, string path);
  void Export(DraneZo.Document document, SaveSettings settings, string path);
}
/// <summary>
/// Callbacks are registered through Attach and removed through Detach with the same VoidAction.
/// Apply takes a transform, a dictionary and a target stream to write into.
/// </summary>
internal interface ISessionStream : IDisposable
{
  void Attach(VoidAction callback);
  void Detach(VoidAction callback);
  Stream GetInput();
  Stream GetOutput();
  IDataDictionary GetDictionary();
  long GetLength();
  Stream GetRawStream();
  void Apply(IStreamTransform transform, IDataDictionary dictionary, Stream target);
}
internal interface ITypeResolver
{
  Type Resolve(string name);
}
/// <summary>
/// Register records a name, prefix, URI and axis. GetEntry reads entries back by index, and
/// GetCount reports how many there are.
/// </summary>
internal interface IReaderSource : IPropertyAccessor
{
  int GetCount();
  void Register(string name, string prefix, string uri, Axis axis);
  AxisEntry GetEntry(int index);
  ObjectSet<object> GetItems(bool recursive);
}
