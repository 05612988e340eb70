/*
 * Declares contracts only: interfaces, abstract classes, enums, one struct, small field-only
 * classes and a delegate, with no method bodies, so nothing here runs or holds state. The types
 * refer to one another. IMarker links to other IMarker instances as parent, children and nodes,
 * and FontInfoBase derives and clones further FontInfoBase values. IExtendedObject is the target
 * that IOperatorWriter writes to and that IResourceResolver resolves against. Several interfaces
 * carry ComVisible, JsAccess(JsExposureKind.All) and CssName attributes, which attach
 * script-facing names such as "Console", "log", "CSSStyleSheet" and "insertRule" to interfaces and
 * members.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Extends IDisposable, so whoever owns an instance is responsible for disposing it. Only some
/// properties get a setter here; right margin, top margin, width and height of the page, indent and
/// several flags can be read but not assigned through this interface. Tree links come in two sets:
/// first and last child and siblings are typed ChildNode, while parent, first, last and next node
/// are typed IMarker.
/// </summary>
internal interface IMarker : IDisposable
{
 LayoutTypes.BorderInfo GetBorder();
 void SetBorder(LayoutTypes.BorderInfo border);
 IMarker GetParent();
 void SetParent(IMarker parent);
 IEnumerable<IMarker> GetChildren();
 /// <summary>
 /// Nullable, so an opacity can be absent rather than numeric; GetOpacityValue further down returns
 /// a plain float with no way to express absence.
 /// </summary>
 float? GetOpacity();
 void SetOpacity(float? opacity);
 ChannelId GetLeftMargin();
 void SetLeftMargin(ChannelId value);
 ChannelId GetRightMargin();
 ChannelId GetTopMargin();
 ChannelId GetBottomMargin();
 void SetBottomMargin(ChannelId value);
 ChannelId GetHeaderOffset();
 void SetHeaderOffset(ChannelId value);
 ChannelId GetFooterOffset();
 void SetFooterOffset(ChannelId value);
 ChannelId GetPageWidth();
 ChannelId GetPageHeight();
 ChannelId GetPageMargin();
 void SetPageMargin(ChannelId value);
 LayoutTypes.ChannelOptions GetAlignment();
 void SetAlignment(LayoutTypes.ChannelOptions alignment);
 IList<IMarker> GetColumns();
 void SetColumns(IList<IMarker> columns);
 ChannelId GetLineSpacing();
 void SetLineSpacing(ChannelId value);
 ChannelId GetIndent();
 ChannelId GetHangingIndent();
 StyleDeclaration GetFontInfo();
 void SetFontInfo(StyleDeclaration value);
 StyleDeclaration GetFontStyle();
 void SetFontStyle(StyleDeclaration value);
 ChannelId GetSpacingAfter();
 void SetSpacingAfter(ChannelId value);
 int GetRowCount();
 void SetRowCount(int count);
 int GetColumnCount();
 void SetColumnCount(int count);
 bool IsVisible();
 void SetVisible(bool value);
 bool IsEnabled();
 bool IsLocked();
 bool IsHidden();
 void SetHidden(bool value);
 bool IsBold();
 bool IsItalic();
 bool IsUnderlined();
 bool IsStriked();
 void SetStriked(bool value);
 bool IsSelected();
 void SetSelected(bool value);
 bool IsFocused();
 bool IsExpanded();
 bool IsCollapsed();
 void SetCollapsed(bool value);
 bool IsRequired();
 bool IsReadOnly();
 bool IsMultiline();
 void SetMultiline(bool value);
 bool IsWrapped();
 bool IsClipped();
 void SetClipped(bool value);
 ChannelId GetWidth();
 void SetWidth(ChannelId value);
 ChannelId GetHeight();
 void SetHeight(ChannelId value);
 IFillStyle GetFill();
 void SetFill(IFillStyle fill);
 IStrokeStyle GetStroke();
 void SetStroke(IStrokeStyle stroke);
 IShadowStyle GetShadow();
 void SetShadow(IShadowStyle shadow);
 IEffect GetEffect();
 void SetEffect(IEffect effect);
 ChannelId GetX();
 ChannelId GetY();
 void SetY(ChannelId value);
 ChannelId GetZ();
 void SetZ(ChannelId value);
 ChannelId GetOffsetX();
 void SetOffsetX(ChannelId value);
 ChannelId GetOffsetY();
 ChannelId GetScaleX();
 void SetScaleX(ChannelId value);
 ChannelId GetScaleY();
 void SetScaleY(ChannelId value);
 ChannelId GetRotation();
 void SetRotation(ChannelId value);
 ChannelId GetSkew();
 void SetSkew(ChannelId value);
 ChannelId GetPadding();
 void SetPadding(ChannelId value);
 ChannelId GetBorderColor();
 ChannelId GetBorderWidth();
 ChannelId GetCornerRadius();
 ChannelId GetTag();
 void SetTag(ChannelId value);
 ChannelId GetName();
 void SetName(ChannelId value);
 ChannelId GetCaption();
 void SetCaption(ChannelId value);
 ChannelId GetTitle();
 /// <summary>
 /// Tuple is immutable, so both strings are fixed once the pair is built.
 /// </summary>
 Tuple<string, string> GetKeyValuePair();
 ChannelId GetDescription();
 void SetDescription(ChannelId value);
 ChannelId GetValue();
 void SetValue(ChannelId value);
 IColorSpaceInfo GetColorSpace();
 void SetColorSpace(IColorSpaceInfo colorSpace);
 ChannelId GetUnit();
 void SetUnit(ChannelId value);
 IConnectionHost GetCulture();
 void SetCulture(IConnectionHost culture);
 string GetText();
 void SetText(string text);
 ChannelId GetLabel();
 void SetLabel(ChannelId value);
 bool IsInline();
 void SetInline(bool value);
 BoxStyle GetBorderStyle();
 void SetBorderStyle(BoxStyle style);
 BoxStyle GetBackgroundStyle();
 void SetBackgroundStyle(BoxStyle style);
 ChannelId GetBackground();
 void SetBackground(ChannelId value);
 ConnectionState GetLayout();
 bool IsAutoSize();
 void SetAutoSize(bool value);
 IMarker GetParentNode();
 Type[] GetTypes();
 /// <summary>
 /// Reset overloads grow one argument at a time: none, one float, two floats, then two floats with
 /// one or two bool flags.
 /// </summary>
 void Reset();
 void Reset(float first);
 void Reset(float first, float second);
 void Reset(float first, float second, bool firstFlag);
 void Reset(float first, float second, bool firstFlag, bool secondFlag);
 ChildNode GetFirstChild();
 void SetFirstChild(ChildNode node);
 ChildNode GetLastChild();
 void SetLastChild(ChildNode node);
 ChildNode GetNextSibling();
 void SetNextSibling(ChildNode node);
 ChildNode GetPreviousSibling();
 void SetPreviousSibling(ChildNode node);
 TextRange GetRange();
 void SetRange(TextRange range);
 /// <summary>
 /// Rectangle coordinates and size are ChannelId values, while CreateCircle takes a plain float
 /// radius.
 /// </summary>
 IShape CreateRect(ChannelId x, ChannelId y, ChannelId width, ChannelId height);
 IShape CreateCircle(float radius);
 IShape CreateBorder();
 IShape CreateFill();
 IShape CreateShadow();
 IGraphicsMatrix GetLineStyle();
 void SetLineStyle(IGraphicsMatrix matrix);
 ChannelId GetLineWidth();
 void SetLineWidth(ChannelId value);
 ChannelId GetLineHeight();
 void SetLineHeight(ChannelId value);
 ChannelId GetCellWidth();
 void SetCellWidth(ChannelId value);
 ChannelId GetCellHeight();
 void SetCellHeight(ChannelId value);
 ChannelId GetCellSpacing();
 void SetCellSpacing(ChannelId value);
 bool IsWordWrap();
 void SetWordWrap(bool value);
 float GetOpacityValue();
 void SetOpacityValue(float value);
 ChannelId GetScale();
 void SetScale(ChannelId value);
 float GetAngle();
 void SetAngle(float angle);
 float GetSpacing();
 void SetSpacing(float spacing);
 /// <summary>
 /// Each string key maps to a list of ints; the setter takes a whole dictionary rather than single
 /// entries.
 /// </summary>
 Dictionary<string, List<int>> GetIndexMap();
 void SetIndexMap(Dictionary<string, List<int>> indexMap);
 IMarker GetFirstNode();
 void SetFirstNode(IMarker node);
 IMarker GetLastNode();
 void SetLastNode(IMarker node);
 /// <summary>
 /// Nullable, so the clip box can be absent rather than an empty rectangle.
 /// </summary>
 RectangleF? GetClipBox();
 void SetClipBox(RectangleF? clipBox);
 /// <summary>
 /// Tuple&lt;float, float&gt; cannot be changed in place, so moving the position means passing a
 /// new tuple to SetPosition.
 /// </summary>
 Tuple<float, float> GetPosition();
 void SetPosition(Tuple<float, float> position);
 IMarker GetNextNode();
 void SetNextNode(IMarker node);
}
internal interface IScaleSource { float GetScaleFactor(); }
/// <summary>
/// GetRenderer returns a DocumentProvider, the same type Render accepts, so a caller can pass the
/// result of GetRenderer for a context straight into Render with that context.
/// </summary>
internal interface IRenderTarget { ICanvas GetCanvas();
 void Render(RenderContext context, DocumentProvider provider);
 bool CanRender(RenderContext context);
 DocumentProvider GetRenderer(RenderContext context); }
/// <summary>
/// CssName maps the interface to the script name "Console" and Log to "log"; all logged values
/// arrive together as one object array.
/// </summary>
[ComVisible][CssName("Console")]
internal interface IConsole { [CssName("log")]
 void Log(object[] values); }
/// <summary>
/// The bool result reports back to the caller; the message comes with its source, url, level and a
/// line and column position.
/// </summary>
internal interface IConsoleMessageHandler { bool HandleMessage(string message, string source, string url, MessageLevel level, int line, int column); }
/// <summary>
/// Every Transform, Transform2 and Convert overload returns void and takes the output array from
/// the caller, so results come back by filling target. Double input goes either to double or to
/// byte output, and ushort input always goes to byte output.
/// </summary>
internal interface ColorSpace { IHeaderInfo GetHeader();
 ColorSpace2 GetBody();
 int GetCount();
 INamedValue2 GetFooter();
 IPathSource GetMetadata();
 IPdfObject GetResources();
 void Transform2(double[] source, double[] target);
 void Transform2(ushort[] source, byte[] target);
 void Transform(double[] source, double[] target);
 void Transform(ushort[] source, byte[] target);
 void Convert(double[] source, byte[] target);
 void Convert(ushort[] source, byte[] target); }
/// <summary>
/// Adds a long index to the base filter contract.
/// </summary>
internal interface IIndexedNodeFilter : INodeFilter { long GetIndex(); }
internal interface ILinkInfo : INodeInfo { ILinkSource GetSource();
 INumericLabel GetSink(); }
/// <summary>
/// Format takes two unnamed flags and a precision count for rendering the weighted values as text.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.All)] internal interface IWeightedValues { ValueKind GetKind();
 float[] GetValues();
 float GetWeight();
 IBounds GetBounds();
 string Format(bool first, bool second, int precision); }
/// <summary>
/// Listeners are added and removed by reference; no query for the current listeners exists.
/// </summary>
internal interface IListenerHost { void AddListener(IListener listener);
 void RemoveListener(IListener listener); }
internal interface IXmlWritable { void Accept(IXmlWriter writer); }
/// <summary>
/// Stream already declares SetLength(long) as abstract, so a concrete subclass must implement both
/// that and this int overload, along with Stream's other abstract members.
/// </summary>
internal abstract class ResizableStream : System.IO.Stream { public abstract void SetLength(int length); }
/// <summary>
/// All public getters are abstract and marked SpecialName. The native font accessors are internal
/// and so reachable only inside the assembly. Each Derive overload and Clone returns a
/// FontInfoBase, so variations of a font come back as instances of the same base type.
/// </summary>
internal abstract class FontInfoBase : IFontInfo2 { [System.Runtime.CompilerServices.SpecialName]
 public abstract int GetSize();
 [System.Runtime.CompilerServices.SpecialName]
 public abstract int GetWeight();
 [System.Runtime.CompilerServices.SpecialName]
 public abstract string GetStyleName();
 [System.Runtime.CompilerServices.SpecialName]
 public abstract string GetFamilyName();
 [System.Runtime.CompilerServices.SpecialName]
 public abstract string[] GetFontNames();
 [System.Runtime.CompilerServices.SpecialName]
 public abstract Dictionary<string, ICoordinateSource> GetFontFamilies();
 internal abstract Font2 GetNativeFont();
 internal abstract void SetNativeFont(Font2 font);
 [System.Runtime.CompilerServices.SpecialName]
 public abstract System.Drawing.Font GetFont();
 [System.Runtime.CompilerServices.SpecialName]
 public abstract System.Drawing.Drawing2D.Matrix GetTransform();
 [System.Runtime.CompilerServices.SpecialName]
 public abstract float GetEmSize();
 [System.Runtime.CompilerServices.SpecialName]
 public abstract System.Drawing.FontStyle GetFontStyle();
 public abstract FontInfoBase Derive(float size);
 public abstract FontInfoBase Derive(System.Drawing.FontStyle style);
 public abstract FontInfoBase Derive(float size, System.Drawing.FontStyle style);
 public abstract FontInfoBase Derive(System.Drawing.Drawing2D.Matrix transform);
 /// <summary>
 /// Per-character metrics: a width for one char, and a GraphicsPath outline for one char placed at
 /// the given x and y.
 /// </summary>
 public abstract float GetCharWidth(char character);
 public abstract System.Drawing.Drawing2D.GraphicsPath GetCharPath(char character, float x, float y);
 public abstract FontInfoBase Clone(); }
/// <summary>
/// Send is synchronous and returns the response directly; the sender itself is disposable.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.All)]internal interface IRequestSender : IDisposable { HttpResponse Send(HttpRequest request); }
/// <summary>
/// Holds a request as the key and its response as the value, and each half can be replaced
/// independently.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.All)]internal interface IRequestResponsePair { HttpRequest GetResourceKey();
 void SetResourceKey(HttpRequest request);
 HttpResponse GetResourceValue();
 void SetResourceValue(HttpResponse response); }
/// <summary>
/// Running, paused and stopped are separate queries rather than one state value.
/// </summary>
internal interface IStopwatchState { bool IsRunning();
 bool IsPaused();
 ITimer GetTimer();
 bool IsStopped();
 System.TimeSpan GetElapsed(); }
internal interface IByteSource { byte[] GetBytes(); }
/// <summary>
/// GetSize returns a FontFileType, the same type that Open takes to produce an AccessContext.
/// </summary>
internal interface IExtendedObject { FontFileType GetSize();
 string GetCulture();
 void SetCulture(string culture);
 FontStyleFlags GetEncoding();
 string GetTitleText();
 void SetTitleText(string text);
 string GetFamilyName();
 void SetFamilyName(string name);
 TextPosition GetStartPosition();
 TextPosition GetEndPosition();
 int GetIndex();
 ITransformState GetCursor();
 IFlagTable GetNames();
 IDataTable GetTable();
 IDataStream GetStream();
 IDocumentLoader GetLoader();
 AccessContext Open(FontFileType type); }
/// <summary>
/// Format takes a start and a count, so it works on a sub-range of the collection.
/// </summary>
internal interface IKeyedSourceCollection { void Add(IKeyedSource source);
 void Remove(IKeyedSource source);
 void Insert(IKeyedSource source);
 void Update(IKeyedSource source);
 string Format(int start, int count); }
/// <summary>
/// CanCompute and Compute take the same double, so a caller can test a value before computing it.
/// </summary>
internal interface IFunction1D : IFunction { bool CanCompute(double value);
 double Compute(double value); }
/// <summary>
/// A struct, so assignment copies Character, but Replacements is an array reference, so both copies
/// share and see changes to the same array elements.
/// </summary>
internal struct CharMapping { public char Character;
 public char[] Replacements; }
/// <summary>
/// Only X and Y have setters; Z can be read but not assigned through this interface.
/// </summary>
internal interface IPoint3 { void Apply(ICoordinateTransform transform, TransformMode mode);
 void SetX(double x);
 void SetY(double y);
 double GetX();
 double GetY();
 double GetZ(); }
/// <summary>
/// Start and Finish take the same context type and each return a Color2.
/// </summary>
internal interface IColorBuilder { Color2 Start(ColorContext context);
 Color2 Finish(ColorContext context); }
/// <summary>
/// Overloads take either a raw uint code or a Measurement, and may add WriteOptions and an
/// IOperandFormatter. WriteOperatorAsync returns void, not a Task, so a caller has nothing to await
/// or observe completion with.
/// </summary>
internal interface IOperatorWriter { void WriteOperator(IExtendedObject target, uint code);
 void WriteOperator(IExtendedObject target, uint code, WriteOptions options);
 void WriteOperator(IExtendedObject target, Measurement measurement);
 void WriteOperator(IExtendedObject target, Measurement measurement, WriteOptions options);
 void WriteOperator(IExtendedObject target, Measurement measurement, IOperandFormatter formatter, WriteOptions options);
 void WriteOperatorAsync(IExtendedObject target, Measurement measurement, IOperandFormatter formatter, WriteOptions options); }
internal interface IStringNormalizer { string Normalize(string text, bool strict); }
internal interface IGlyphProvider { IIndexLookup GetGlyph(FontProgram font, int index); }
internal interface IHandleSource { IDisposableHandle GetStream(); }
/// <summary>
/// Uses the non-generic IDictionary, so keys and values are plain objects and need casting.
/// </summary>
internal interface ICopier { void Copy(ObjectNode node, System.Collections.IDictionary source, System.Collections.IDictionary target); }
internal interface IContainerList { IPdfContainer GetItem();
 List<IPdfContainer> GetItems();
 bool HasItems(); }
/// <summary>
/// One Format overload works on text with a context, the other builds text from two alignments and
/// a compact flag.
/// </summary>
internal abstract class FormatterBase { public abstract string Format(string text, FormatContext context);
 public abstract string Format(Alignment horizontal, Alignment vertical, bool compact); }
/// <summary>
/// Plain public fields with no logic, so Width and Height are stored apart from Left, Right, Top
/// and Bottom, and changing one does not update the others. As a class, it is shared by reference
/// between holders.
/// </summary>
internal sealed class LayoutBox { public int Left;
 public int Top;
 public int Right;
 public int Bottom;
 public int Width;
 public int Height;
 public int OffsetX;
 public int OffsetY; }
/// <summary>
/// Exposes both a TextWriter and a Stream, each settable; disposing the target is part of the
/// contract.
/// </summary>
internal interface IOutputTarget : System.IDisposable { System.IO.TextWriter GetWriter();
 void SetWriter(System.IO.TextWriter writer);
 System.IO.Stream GetStream();
 void SetStream(System.IO.Stream stream);
 string GetFileName();
 void SetFileName(string fileName);
 string GetNames();
 void SetNames(string names); }
/// <summary>
/// Values are written out explicitly and run without gaps from 0 to 95. Renaming or reordering
/// members keeps the numbers, and casting an int outside that range yields an unnamed value that
/// Enum.IsDefined reports as false.
/// </summary>
internal enum PclXlAttribute :
int { PaletteDepth = 0, ColorSpace = 1, NullBrush = 2, NullPen = 3, PaletteData = 4, PatternSelectID = 5, GrayLevel = 6, RGBColor = 7, PatternOrigin = 8, NewDestinationSize = 9, PrimaryArray = 10, PrimaryDepth = 11, AllObjectTypes = 12, TextObjects = 13, VectorObjects = 14, RasterObjects = 15, DeviceMatrix = 16, DitherMatrixDataType = 17, DitherOrigin = 18, MediaDestination = 19, MediaSize = 20, MediaSource = 21, MediaType = 22, Orientation = 23, PageAngle = 24, PageOrigin = 25, PageScale = 26, ROP3 = 27, TxMode = 28, CustomMediaSize = 29, CustomMediaSizeUnits = 30, PageCopies = 31, DitherMatrixSize = 32, DitherMatrixDepth = 33, SimplexPageMode = 34, DuplexPageMode = 35, DuplexPageSide = 36, ArcDirection = 37, BoundingBox = 38, DashOffset = 39, EllipseDimension = 40, EndPoint = 41, FillMode = 42, LineCapStyle = 43, LineJoinStyle = 44, MiterLength = 45, LineDashStyle = 46, PenWidth = 47, Point = 48, NumberOfPoints = 49, SolidLine = 50, StartPoint = 51, PointType = 52, ControlPoint1 = 53, ControlPoint2 = 54, ClipRegion = 55, ClipMode = 56, ColorDepth = 57, BlockHeight = 58, ColorMapping = 59, CompressMode = 60, DestinationBox = 61, DestinationSize = 62, PatternPersistence = 63, PatternDefineID = 64, SourceHeight = 65, SourceWidth = 66,
StartLine = 67, PadBytesMultiple = 68, BlockByteLength = 69, NumberOfScanLines = 70, ColorTreatment = 71, CommentData = 72, DataOrg = 73, Measure = 74, SourceType = 75, UnitsPerMeasure = 76, StreamName = 77, StreamDataLength = 78, ErrorReport = 79, CharAngle = 80, CharCode = 81, CharDataSize = 82, CharScale = 83, CharShear = 84, CharSize = 85, FontHeaderLength = 86, FontName = 87, FontFormat = 88, SymbolSet = 89, TextData = 90, CharSubModeArray = 91, WritingMode = 92, XSpacingData = 93, YSpacingData = 94, CharBoldValue = 95 }
/// <summary>
/// GetChar maps one char to another char rather than looking one up by position.
/// </summary>
internal interface ITextSource { string GetText(); char GetChar(char character); string[] GetLines(); char[] GetChars(); }
/// <summary>
/// One Visit overload per shape type; the compiler picks the overload from the argument's static
/// type.
/// </summary>
internal interface IShapeVisitor { void Visit(LineShape shape);
 void Visit(CurveShape shape);
 void Visit(TextShape shape);
 void Visit(ImageShape shape); }
/// <summary>
/// Fields are object, so value types stored in First or Second are boxed.
/// </summary>
internal sealed class ObjectPair { public object First;
 public object Second;
 public int Index; }
/// <summary>
/// GetSettings returns a read-side ISettingsView while SetSettings takes a SessionSettings, so
/// reading and writing settings use different types.
/// </summary>
internal interface IRenderSession { IDocumentInfo GetDocument();
 IPageInfo GetPage();
 IFontCache GetFonts();
 IColorCache GetColors();
 IImageCache GetImages();
 IErrorLog GetTimer();
 ISettingsView GetSettings();
 void SetSettings(SessionSettings settings); }
/// <summary>
/// Script-visible under "CSSStyleSheet". OwnerRule may return null, per NullableResult. InsertRule
/// takes an int position but returns a long.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[CssName("CSSStyleSheet")]
[JsAccess(JsExposureKind.All)]internal interface IMarkup : INode {
 [CssName("ownerRule")]
 [NullableResult]
 ICSSRule OwnerRule { get;
 }
 [CssName("cssRules")]
 ICssRuleList CssRules { get;
 }
 [CssName("insertRule")]
 long InsertRule(string rule, int index);
 [CssName("deleteRule")]
 void DeleteRule(int index); }
/// <summary>
/// Explicit values 0 to 4.
/// </summary>
internal enum BorderLineStyle : int { Solid = 0, Dashed = 1, Dotted = 2, Double = 3, Groove = 4 }
/// <summary>
/// Count and positional access use long, while keys are strings; SetPair takes both key and value.
/// </summary>
internal interface IKeyValueStore { long GetCount();
 string GetKeyAt(long index);
 string GetKey(string key);
 void SetPair(string key, string value);
 void Remove(string key);
 void Clear(); }
/// <summary>
/// Readonly fixes the array reference once the type is initialized, but the elements themselves
/// stay writable.
/// </summary>
internal static class IntTables { internal static readonly int[] Table; }
/// <summary>
/// Even-odd fills a point when a ray from it crosses an odd number of edges; nonzero fills when the
/// winding count is not zero. A point inside two overlapping subpaths drawn in the same direction
/// has 2 crossings and winding 2, so even-odd leaves it unfilled and nonzero fills it.
/// </summary>
internal enum FillRule : int { EvenOdd = 0, NonZero = 1 }
/// <summary>
/// System.Drawing.Drawing2D.Matrix is IDisposable, so whoever receives the returned matrix has to
/// manage its disposal.
/// </summary>
internal abstract class MatrixSource { internal abstract System.Drawing.Drawing2D.Matrix
GetMatrix(); }
internal interface ILocaleInfo { string GetName();
 void SetName(string name);
 System.Globalization.CultureInfo GetCultureInfo(); }
internal interface IFontSet { FontEntry[] GetFonts();
 FontFileEntry[] GetFontFiles(); }
/// <summary>
/// Tests a single character against a string.
/// </summary>
internal delegate bool CharPredicate(string text, char character);
/// <summary>
/// Explicit values 0 to 2 for the three compliance levels.
/// </summary>
internal enum PdfCompliance : int { Pdf15 = 0, PdfA1a = 1, PdfA1b = 2 }
/// <summary>
/// CanConvert checks a System.Type; Convert reads through a provider and ConvertBack writes a value
/// out through an event handler.
/// </summary>
internal interface INodeValueConverter {
 bool CanConvert(System.Type type);
 object Convert(INodeProvider2 provider, System.Type type);
 void ConvertBack(IEventHandler handler, object value, System.Type type); }
/// <summary>
/// Events come in start and end shapes, plain, named and indexed. Each receives the sender and an
/// IErrorContext, and value and flag changes carry the name they apply to.
/// </summary>
internal interface IParseEventSink : ILogSink { void OnOpen(object sender, IErrorContext context);
 void OnClose(object sender, IErrorContext context);
 void OnNamedStart(object sender, string name, IErrorContext context);
 void OnNamedEvent(object sender, string name, IErrorContext context);
 void OnStart(object sender, IErrorContext context);
 void OnStop(object sender, IErrorContext context);
 void OnIndexedEvent(object sender, string name, int index,
IErrorContext context);
 void OnEnd(object sender, IErrorContext context);
 void OnNamedEnd(object sender, string name, IErrorContext context);
 void OnIndexedEnd(object sender, string name, int index, IErrorContext context);
 void OnValueChange(object sender, string name, object value, int index, IErrorContext context);
 void OnFlagChange(object sender, string name, bool flag, IErrorContext context); }
/// <summary>
/// One OpenStream overload adds an int mode. CloseStream takes a stream back, so streams opened
/// here are handed back to the locator to close.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.All)] internal interface ResourceLocator : System.IDisposable { System.IO.Stream OpenStream(string baseUri, string path);
 System.IO.Stream OpenStream(string baseUri, string path, int mode);
 void CloseStream(System.IO.Stream stream); }
/// <summary>
/// MoveTo reports through its bool whether the move happened, separately from SetNode.
/// </summary>
internal interface IXmlNodeCursor { System.Xml.XmlNode GetNode();
 void SetNode(System.Xml.XmlNode node);
 bool MoveTo(System.Xml.XmlNode node); }
/// <summary>
/// GetFirst returns a single parser, while GetAll filters by key and returns a list.
/// </summary>
internal interface IEntryTable { string[] GetKeys();
 IEnumerable<TableEntry> GetEntries();
 TableEntry GetEntry(string key);
 ITokenParser GetFirst();
 List<ITokenParser> GetAll(string key); }
/// <summary>
/// The out name parameter must be assigned by an implementation on every return path, as the
/// language requires for out parameters.
/// </summary>
internal interface IResourceResolver { ResolvedResource
Resolve(INamedResourceMap resources, IExtendedObject target, bool first, bool second, out string name); }
/// <summary>
/// Combines four base interfaces; GetStart and GetEnd give int bounds alongside the id and child
/// objects.
/// </summary>
internal interface IStructureElement : IFormattingOptions, IContentElement, IPdfObject, INodeInfo { string GetId();
 List<IPdfObject> GetChildren();
 IPdfObject GetNames();
 IResolveResult GetKind();
 void SetKind(IResolveResult kind);
 int GetStart();
 int GetEnd(); }
/// <summary>
/// One Accept overload per element type; SectionElement is the nested type inside ElementTypes.
/// </summary>
internal interface IElementVisitor { void Accept(TableElement element);
 void Accept(ListElement element);
 void Accept(ElementTypes.SectionElement element); }
/// <summary>
/// Segments, dash lengths and widths are each get and set as whole arrays.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.All)] internal interface IDashPattern : IResourceHolder, IDisposableHandle, System.IDisposable { IColorStyle[] GetSegments();
 void SetSegments(IColorStyle[] segments);
 float[] GetDashArray();
 void SetDashArray(float[] dashArray);
 float[] GetWidths();
 void SetWidths(float[] widths); }
/// <summary>
/// Map and MapInverse both take a DomNode and return a MappedNode.
/// </summary>
internal interface INodeMapper { MappedNode Map(DomNode node);
 MappedNode MapInverse(DomNode node); }
internal interface IValueSource { string GetValue(); }
/// <summary>
/// Any class already has a public Equals(object) from System.Object, so that inherited method
/// satisfies this member unless overridden. Clone returns object, so callers must cast.
/// </summary>
internal interface ICloneableValue { object Clone();
 bool Equals(object other); }
