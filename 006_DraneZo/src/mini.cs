/*
 * Declares internal interface contracts and nothing else, so no member here has a body and all
 * behaviour comes from whatever types implement them. The contracts cover drawing calls, operator
 * and text writers, gradient and font lookups, stream and compression factories, text readers, and
 * a script-facing CSS object model. Several interfaces are assembled from others (for example
 * IScriptEvaluator with IDataMap, or IDisposable with IRandomAccessStream), so an implementer
 * takes on the members of every listed base as well. The CSS interfaces carry ComVisible and
 * ApiName attributes that publish their members to scripting and COM clients under lowercase
 * names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Extensions.Logging;

/// <summary>
/// Coordinates, sizes and angles are all float. GetState and SetState use IGraphicsState, while
/// Attach and ApplyState take IGraphicsState4, so a value read through GetState can be passed to
/// ApplyState only if the implementing type is both. DrawEllipse and DrawPath each come in two
/// overloads that differ only by a trailing bool fill.
/// </summary>
[ComponentVersion(AttributeTarget.Internal)]
internal interface IGraphicsSink
{
  IGraphicsState GetState();
  void SetState(IGraphicsState state);
  bool IsEmpty();
  object GetTag();
  void Attach(IGraphicsSink parent, IGraphicsState4 state);
  void Flush();
  void Reset();
  void ApplyState(IGraphicsState4 state);
  void DrawRectangle(float x, float y, float width, float height);
  /// <summary>
  /// Takes three x/y pairs and no starting point among its parameters.
  /// </summary>
  void DrawCurve(float x1, float y1, float x2, float y2, float x3, float y3);
  void DrawArc(float x, float y, float width, float height, float angle);
  void DrawLine(float x1, float y1, float x2, float y2);
  void DrawEllipse(float x, float y, float width, float height, float angle);
  void DrawEllipse(float x, float y, float width, float height, float angle, bool fill);
  /// <summary>
  /// Besides the bounding box and angle, this takes separate radiusX and radiusY values.
  /// </summary>
  void DrawPath(float x, float y, float width, float height, float radiusX, float radiusY, float angle);
  void DrawPath(float x, float y, float width, float height, float radiusX, float radiusY, float angle, bool fill);
}

/// <summary>
/// Every write method takes the target as a plain object, so callers get no compile-time check on
/// what they pass, and each takes its IOperatorSink as the last argument. Finish receives only the
/// target and no sink.
/// </summary>
internal interface IOperatorWriter : IBaseWriter
{
  void WriteRange(object target, int first, int second, int third, IOperatorSink sink);
  void WriteItem(object target, IOperatorSink sink);
  void WriteText(object target, string text, int start, int length, IOperatorSink sink);
  void WriteIndexed(object target, string text, int index, IOperatorSink sink);
  /// <summary>
  /// The open and close flags are separate, so a single call can ask for an opening, a closing,
  /// both or neither.
  /// </summary>
  void WriteTagged(object target, string tag, int index, bool open, bool close, IOperatorSink sink);
  void WriteSpan(object target, string name, string value, int index, bool open, bool close, IOperatorSink sink);
  void WriteEntry(object target, string key, string value, IOperatorSink sink);
  void WriteFlag(object target, string name, bool value, IOperatorSink sink);
  void WriteSegment(object target, string text, IOperatorSink sink);
  void WriteBlock(object target, string name, string content, IOperatorSink sink);
  void Finish(object target);
}

[ComponentVersion(AttributeTarget.Internal)]
internal interface IFontResolver
{
  /// <summary>
  /// Takes two circles, each as a centre x/y and a radius (x0, y0, r0 and x1, y1, r1), plus a
  /// callback that turns a string into a System.Drawing Color, and returns an ICanvasGradient.
  /// </summary>
  ICanvasGradient Resolve(double x0, double y0, double r0, double x1, double y1, double r1, Func<string, Color> colorResolver);
}

/// <summary>
/// ComVisible(true) exposes the interface to COM. Each ApiName string gives the name a member is
/// published under, so Length2 appears as "length" and both SetProperty overloads appear as
/// "setProperty". IndexerName("Item") fixes the metadata name of the int indexer.
/// </summary>
[ComVisible(true)]
[Dom]
[ApiName("CSSStyleDeclaration")]
[ComponentVersion(AttributeTarget.Scripting)]
internal interface ICssStyleDeclaration : IEnumerable<string>, IEnumerable, ICssStyle
{
  [ApiName("cssText")]
  string CssText { get; set; }

  [ApiName("getPropertyValue")]
  string GetPropertyValue(string propertyName);

  [ApiName("getPropertyCSSValue")]
  CssValue GetPropertyCssValue(string propertyName);

  [ApiName("removeProperty")]
  string RemoveProperty(string propertyName);

  [ApiName("getPropertyPriority")]
  string GetPropertyPriority(string propertyName);

  [ApiName("setProperty")]
  void SetProperty(string propertyName, string value);

  /// <summary>
  /// Same published name as the two-argument overload; this one adds a priority string.
  /// </summary>
  [ApiName("setProperty")]
  void SetProperty(string propertyName, string value, string priority);

  [ApiName("length")]
  int Length2 { get; }

  [IndexerName("Item")]
  [ApiName("item")]
  string this[int index] { get; }

  /// <summary>
  /// Published as "parentRule" and also carries the Legacy attribute.
  /// </summary>
  [ApiName("parentRule")]
  [Legacy]
  ICSSRule ParentRule2 { get; }
}

/// <summary>
/// Style returns the ICssStyleDeclaration interface above, so page-rule styles are read and written
/// through that same member surface.
/// </summary>
[ComVisible(true)]
[Dom]
[ApiName("CSSPageRule")]
[ComponentVersion(AttributeTarget.Scripting)]
internal interface ICssPageRule : ICSSRule
{
  [ApiName("selectorText")]
  string SelectorText { get; set; }

  [ApiName("style")]
  ICssStyleDeclaration Style { get; }
}

/// <summary>
/// GetStream returns the concrete MemoryStream type rather than Stream. The compressed flag is
/// exposed through a separate getter and setter.
/// </summary>
internal interface IMemoryCodec
{
  MemoryStream GetStream();
  List<int> GetIndexes();
  bool IsCompressed();
  void SetCompressed(bool compressed);
}

/// <summary>
/// Presence is reported by HasValue separately from GetValue, so for a value-type T a default
/// result from GetValue cannot by itself be told apart from an empty holder.
/// </summary>
internal interface IValueHolder2<T>
{
  bool HasValue();
  T GetValue();
  void Clear();
}

internal interface IFontFactory
{
  IFontDescriptor2 CreateFont(string familyName, FontStyle style, bool embed);
  IFontDescriptor2 CreateFont(FontStyle style);
  IFontDescriptor2 CreateDefaultFont();
}

/// <summary>
/// Each Create method returns IGenericFactory, so calls can be chained, for example
/// Create&lt;A&gt;().Create2&lt;B&gt;(). The new() constraints require a public parameterless
/// constructor, and T must derive from BaseComponent, BaseFilter or BaseExtension respectively.
/// </summary>
[ComVisible(true)]
[ComponentVersion(AttributeTarget.Public)]
internal interface IGenericFactory
{
  IGenericFactory Create<T>() where T : BaseComponent, new();
  IGenericFactory Create2<T>() where T : BaseFilter, new();
  IGenericFactory Create3<T>() where T : BaseExtension, new();
}

internal interface IFontPair
{
  void SetFonts(DraneZo.Text.Font primary, DraneZo.Text.Font secondary);
  bool IsSubset();
  IRangeSelection GetPrimary();
}

/// <summary>
/// The class constraint on T means GetItem can return null. TrySet reports success through its bool
/// result instead of throwing.
/// </summary>
internal interface IComparableHolder<T> where T : class
{
  T GetItem();
  bool TrySet(T item);
}

internal interface IResourceLookup
{
  IValueMeasure Find(string name);
}

/// <summary>
/// The constraint TRegistrationType : TService means only types assignable to the registered
/// service can be named here.
/// </summary>
internal interface IRegistration<TService>
{
  void InsteadOf<TRegistrationType>() where TRegistrationType : TService;
}

internal interface IScaler
{
  double Scale(double value);
}

/// <summary>
/// Extends IDisposable, so holders should dispose it, for example with a using block. Transform
/// maps a whole byte array to a new byte array.
/// </summary>
internal interface ICompressor2 : IDisposable
{
  byte[] Transform(byte[] data);
  CompressorOptions GetOptions();
  string GetName();
}

[ComponentVersion(AttributeTarget.Internal)]
internal interface IPageFactory
{
  IResourceScope CreatePage(IGraphicsContext2 context, IRenderer2 renderer);
}

/// <summary>
/// Mixes char reads, byte reads, peeking and positioning with Mark, Reset, Rewind and Seek(long).
/// Through its bases it also extends IDisposable and IRandomAccessStream. Peek() returns one char,
/// while Peek(int) returns a string of the requested count.
/// </summary>
internal interface ITextReader : IDisposable, IRandomAccessStream
{
  char ReadChar();
  int ReadBlock(char[] buffer, int index, int count);
  int ReadBytes(byte[] buffer, int offset, int count);
  byte ReadNextByte();
  /// <summary>
  /// Three Replace overloads take single strings, parallel string arrays or single chars, and each
  /// takes an ignoreCase flag.
  /// </summary>
  string Replace(string oldValue, string newValue, bool ignoreCase);
  string Replace(string[] oldValues, string[] newValues, bool ignoreCase);
  string Replace(char oldChar, char newChar, bool ignoreCase);
  string ReadAll();
  StringBuilder ReadToBuilder();
  string Peek(int count);
  byte[] ReadBytesCount(int count);
  char Peek();
  byte PeekByte();
  bool Matches(string text);
  void Skip();
  void Rewind();
  void Mark();
  void Reset();
  Stream GetStream();
  IPdfObject GetPosition2();
  /// <summary>
  /// Reports through the out parameter whether a token was found, separately from the returned
  /// string.
  /// </summary>
  string ReadToken(out bool found);
  long GetLength2();
  void Seek(long position);
}

/// <summary>
/// CompressionMode comes from System.IO.Compression and selects Compress or Decompress. In the
/// framework's own compression streams, leaveOpen set to true keeps the wrapped stream open after
/// the wrapper is disposed. One CreateStream overload omits leaveOpen.
/// </summary>
internal interface ICompressionFactory
{
  IArchiveWriter Create();
  IArchiveWriter Create(Stream stream);
  ICompressionCodec CreateCodec(Stream stream, CompressionMode mode, bool leaveOpen);
  ICompressionStream CreateStream(Stream stream, CompressionMode mode);
  ICompressionStream CreateStream(Stream stream, CompressionMode mode, bool leaveOpen);
  BufferedStreamBase CreateWrapper(Stream stream, CompressionMode mode, bool leaveOpen);
}

/// <summary>
/// The type parameter of GetValue&lt;T&gt; never appears in its object return type, so callers must
/// cast the result. IOptionalValue2, IOptionalHolder and IOptionalSource share the same two base
/// interfaces and the same GetValue&lt;T&gt; signature.
/// </summary>
internal interface IValueSource : IScriptEvaluator, IDataMap
{
  object GetValue<T>();
  bool HasValue();
  string GetText();
}

internal interface IDocumentNode : IPlainSpec, IDocumentContext6, IPdfResourceHost, IPathContainer
{
  IAttributeMap3 GetParent();
  IListNode GetChildren();
}

internal interface IFilter2
{
  bool Accepts(FilterCandidate candidate);
}

internal interface IPageContext2
{
  ResourceSet GetResources();
  ContentItem GetContents();
  int GetPageNumber();
  SizeValue GetBox();
}

/// <summary>
/// Declares the same members as IOptionalHolder, but the two are distinct types, so an object
/// implementing only one cannot be used where the other is required.
/// </summary>
internal interface IOptionalValue2 : IScriptEvaluator, IDataMap
{
  object GetValue<T>();
  bool HasValue();
}

/// <summary>
/// The parameter shape matches MethodInfo.Invoke(object, object[]), with the MethodInfo passed in
/// explicitly alongside the target and arguments.
/// </summary>
internal interface IInvoker
{
  object Invoke(object target, MethodInfo method, object[] arguments);
}

internal interface IHashProvider
{
  byte[] ComputeHash(byte[] data);
}

internal interface IActionRegistry
{
  void Register(int id, SearchQuery query);
  void Register(string name, SearchQuery query);
}

internal interface IFlagHolder2
{
  bool GetFlag();
  void SetFlag(bool value);
}

/// <summary>
/// Enumerates as name/value pairs. Get and TryGet both look up by name, and TryGet reports a miss
/// through its bool result.
/// </summary>
internal interface IPropertyMap : IEnumerable<KeyValuePair<string, IPropertyValue>>, IEnumerable
{
  IPropertyValue Add(string name, IPropertyValue value);
  void Remove(string name);
  IPropertyValue Get(string name);
  bool TryGet(string name, out IPropertyValue value);
  int GetCount();
  IEnumerable<IPropertyValue> GetValues();
}

internal interface ICounter2
{
  int GetCount();
  void SetCount(int count);
}

internal interface IStreamMerger
{
  IChildProvider Merge(IChildProvider provider, IGraphicsContext context);
  RenderContext MergeWith(IChildProvider provider, IGraphicsContext context, IRequest request);
  /// <summary>
  /// Same as the three-argument MergeWith, with an IStore added as the first argument.
  /// </summary>
  RenderContext MergeWith(IStore store, IChildProvider provider, IGraphicsContext context, IRequest request);
  RenderContext Combine(IChildProvider provider, IGraphicsContext context, IRequest request);
  void Flush();
}

/// <summary>
/// Content can be loaded either from an ITextReader or from a byte array, and both paths report
/// success as a bool. TryRead takes both a byte array and a reader and returns its object through
/// an out parameter.
/// </summary>
internal interface IDocumentSession2
{
  IAsyncCopier GetState();
  PdfObjectKind GetSettings();
  bool Load(ITextReader reader);
  bool Load(byte[] data);
  bool Save(IEffect effect);
  bool TryRead(byte[] data, ITextReader reader, out IPdfObject result);
  bool IsDirty();
  void SetDirty(bool dirty);
}

internal interface IOptionalSource : IScriptEvaluator, IDataMap
{
  object GetValue<T>();
}

/// <summary>
/// Besides its many getters, the interface is enumerable as string-keyed IPdfObject pairs through
/// IEnumerable&lt;KeyValuePair&lt;string, IPdfObject&gt;&gt;. Close is its only member that returns
/// nothing.
/// </summary>
internal interface IFullDocument : IAttributeMap3, IPdfObject, IKeyedSource, IEnumerable<KeyValuePair<string, IPdfObject>>, IEnumerable
{
  PdfIntegerValue GetPages();
  PdfIntegerValue GetFonts();
  PdfIntegerValue GetImages();
  PdfIntegerValue GetForms();
  INodeList3 GetOutlines();
  INamedNode GetInfo();
  IToggleable GetAttachments();
  PdfIntegerValue GetAnnotations();
  INodeList3 GetBookmarks();
  IVectorGeometry GetLinks();
  IPdfObject GetTitle();
  IVectorGeometry GetNames();
  IPdfObject GetAuthor();
  IPdfObject GetSubject();
  IPdfObject GetKeywords();
  IPdfObject GetCreator();
  PdfIntegerValue GetProducer();
  PdfIntegerValue GetMetadata();
  IToggleable GetPermissions();
  IPdfObject GetVersion();
  IPdfObject GetLanguage();
  PdfIntegerValue GetStructure();
  PdfIntegerValue GetRoles();
  IToggleable GetEncryption();
  IToggleable GetSecurity();
  void Close();
}

internal interface IShapeEditor
{
  void Replace(DocumentNode oldNode, DocumentNode newNode);
  void Remove(DocumentNode node);
  void Insert(DocumentNode node, DocumentNode reference, Document4 document, bool before);
  void Attach(DocumentNode node, Document4 document);
  void Select(DocumentNode node);
}

internal interface IStyledElement2 : IPageContent
{
  StyleInfo GetStyle();
  ElementArgs GetLayout();
  string GetName();
  void SetName(string name);
}

[ComponentVersion(AttributeTarget.Internal)]
internal interface IRangeProvider2
{
  IGraphicsContext3 GetRange(int start, int end);
}

/// <summary>
/// Uses the same attribute scheme as ICssStyleDeclaration, with the indexer published as "item" and
/// marked Legacy.
/// </summary>
[ComVisible(true)]
[Dom]
[ApiName("CSSRuleList")]
[ComponentVersion(AttributeTarget.Scripting)]
internal interface ICssRuleList : IEnumerable<ICSSRule>, IEnumerable
{
  [ApiName("length")]
  int Length { get; }

  [IndexerName("Item")]
  [ApiName("item")]
  [Legacy]
  ICSSRule this[int index] { get; }
}

internal interface IColorConverter
{
  ConvertedColor Convert(ConverterInput input);
}

/// <summary>
/// Metrics come back as float, and MeasureText returns a System.Drawing SizeF. GetRuns both takes
/// and returns a List&lt;ITextStyle2&gt;.
/// </summary>
internal interface ITextMeasurer
{
  ITextStyle GetFont();
  IGradient GetBrush();
  bool IsBold();
  bool IsItalic();
  SizeValue GetSize();
  float GetAscent();
  string GetName();
  float GetDescent();
  void SetSpacing(float spacing);
  float GetLeading();
  float GetLineGap();
  float GetHeight();
  float GetUnderlinePosition();
  float GetMinWidth();
  float GetCapHeight();
  float GetXHeight();
  float GetAverageWidth();
  float GetCharWidth(char character);
  float GetTextWidth(string text);
  float GetTextWidth(string text, int start, int length);
  SizeF MeasureText(string text);
  float GetKerning(ushort first, ushort second);
  float GetGlyphWidth(int glyphIndex, char character);
  List<ITextStyle2> GetRuns(List<ITextStyle2> runs);
}

/// <summary>
/// Unlike ITextMeasurer, most metrics here are int. The width methods take the font size as an
/// explicit argument instead of a stored size.
/// </summary>
internal interface ITextStyle
{
  string GetName();
  string GetFamily();
  string GetColor();
  string GetAlignment();
  string GetLanguage();
  IGlyphMap GetBrush();
  IGradient GetPaint();
  int GetWeight();
  TextDecoration GetDecoration();
  ContentItem GetShadow();
  int GetLeftIndent();
  int GetRightIndent();
  int GetTopIndent();
  int GetBottomIndent();
  int GetPadding();
  int GetMargin();
  int GetCapHeight();
  int GetAscent();
  int GetXHeight();
  int GetLineHeight();
  int GetTabSize();
  int GetDescent();
  int GetFirstLineIndent();
  int GetZIndex();
  int GetAverageWidth();
  int GetMinWidth();
  float GetOpacity();
  bool IsBold();
  bool IsItalic();
  bool IsUnderlined();
  IStreamSource GetEncoding();
  bool IsStrikeout();
  byte[] GetData();
  short GetStretch();
  short GetBaseline();
  short GetLevel();
  float GetTextWidth(string text, float size);
  float GetTextWidth(string text, int start, int length, float size);
  float GetCharWidth(char character, float size);
  float GetGlyphWidth(int glyphIndex, float size);
  float GetScaledSize(float size, float factor);
  bool IsSupported(string text);
  /// <summary>
  /// Two Derive overloads exist, one taking both bold and italic and one taking only bold.
  /// </summary>
  INodeLoader Derive(bool bold, bool italic);
  INodeLoader Derive(bool bold);
  IStrokeSetter GetChild(int index);
}

internal interface IPainter2
{
  void Paint(PaintTarget target, IPaintVisitor visitor);
}

internal interface IDocumentSource
{
  RequestContext GetDocument();
}

internal interface IResolver3
{
  ResolvedValue<T> Resolve<T>();
  string Format<T>(T value);
  string Format<T>(T value, FormatOptions options);
}

internal interface IElementVisitor2 : IVisitable
{
  Color32 Process(IFontTable table, IChainable chain);
  IElementVisitor2 Clone();
  List<IChainable> GetItems();
  void SetItems(List<IChainable> items);
}

internal interface IOptionalHolder : IScriptEvaluator, IDataMap
{
  object GetValue<T>();
  bool HasValue();
}

internal interface IIndexTracker
{
  void Reset();
  int IndexOf(int value);
  int GetCurrent();
  int GetNext();
  void SetCurrent(int index);
  void Advance();
  void Skip(int count);
  void SetOffset(int offset);
  int GetOffset();
  string GetLabel();
}

/// <summary>
/// GetFirst, GetSecond, GetThird and GetNext each return another IStyleValue, so values can nest
/// into trees or chains. GetValueType returns a short.
/// </summary>
internal interface IStyleValue
{
  short GetValueType();
  IStyleValue GetFirst();
  IStyleValue GetSecond();
  IStyleValue GetThird();
  int GetIntValue();
  float GetFloatValue();
  string GetStringValue();
  string GetText();
  IStyleValue GetNext();
  string GetCssText();
}

internal interface IStrokeNode : IInfoNode, IElementNode, IDisposable
{
  /// <summary>
  /// Returns a pair of jagged arrays. Each element pairs an (int, float, int) triple with a
  /// (DashKind, float, Color) triple, and SetCurves takes exactly the same type.
  /// </summary>
  Tuple<Tuple<Tuple<int, float, int>, Tuple<DashKind, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<DashKind, float, Color>>[][]> GetCurves();
  void SetCurves(Tuple<Tuple<Tuple<int, float, int>, Tuple<DashKind, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<DashKind, float, Color>>[][]> curves);
  List<IElementNode> GetLayers();
  void SetLayers(List<IElementNode> layers);
  float[] GetWidths();
  void SetWidths(float[] widths);
  float[] GetDashes();
  void SetDashes(float[] dashes);
  float[] GetPhases();
  void SetPhases(float[] phases);
  int GetCount();
  void SetCount(int count);
  int GetIndex2();
  void SetIndex(int index);
  Tuple<int, PairValue> GetPair();
  void SetPair(Tuple<int, PairValue> pair);
}

/// <summary>
/// VisitStart and VisitEnd take the same IPdfMetadata argument, Visit adds a recursive flag, and
/// Complete takes no arguments.
/// </summary>
internal interface IPaintVisitor
{
  void Visit(IPdfMetadata metadata, bool recursive);
  void VisitStart(IPdfMetadata metadata);
  void VisitEnd(IPdfMetadata metadata);
  void Complete();
}

internal interface ITextNode : IDocumentLog, IInfoNode, IElementNode, IDisposable
{
  string GetText();
  bool IsEmpty2();
  void SetEmpty(bool empty);
}

internal interface IDictionaryConverter
{
  ConvertedEntry Convert(Dictionary<string, string> values);
}

internal interface IDocumentEditor
{
  /// <summary>
  /// The text is passed by ref, so Split may replace the caller's string as well as returning the
  /// pieces.
  /// </summary>
  List<string> Split(ref string text, TextSplitter.Mode mode);
  void SetList(List<string> items);
  string Join(string first, string second);
  void Clear();
  void SetHandler(string name, EditHandler handler);
  string Replace(string oldValue, string newValue);
  string Concat(string first, string second);
  string GetText();
  void SetText(string text);
  EditorSettings GetSettings();
  void SetSettings(EditorSettings settings);
  bool IsEnabled();
  void SetEnabled(bool enabled);
  void SetVisible(bool visible);
  bool IsVisible();
  void SetLocked(bool locked);
  void SetReadOnly(bool readOnly);
  void SetSelected(bool selected);
  void SetHost(EditorHost host);
  void Refresh();
  IList<DrawElement> GetItems();
  void AddItem(DrawElement item);
  string GetTitle();
  ImageSource GetHeader();
  void SetValues(string name, List<string> values);
  bool IsModified();
  void SetModified(bool modified);
  bool IsActive();
  void SetActive(bool active);
  DateTime GetDate();
  void SetDate(DateTime date);
  EditorOwner GetOwner();
}

internal interface IHasFlag
{
  bool GetFlag();
}

internal interface ICharLookup
{
  char GetChar(string name);
}

[ComVisible(true)]
[ComponentVersion(AttributeTarget.Scripting)]
internal interface ILoggingContext
{
  /// <summary>
  /// Takes an ILogger from Microsoft.Extensions.Logging and returns an ILoggingContext, as do
  /// Create and CreateDefault.
  /// </summary>
  ILoggingContext WithLogger(ILogger logger);
  ILoggingContext Create();
  ILoggingContext CreateDefault();
}

internal interface IResultSource<T>
{
  IValueSlot<T> GetResult();
}

internal interface IEnableToggle
{
  bool IsEnabled();
  void SetEnabled(bool enabled);
}
