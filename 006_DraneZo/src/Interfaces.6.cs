/*
 * Declares interfaces with no implementations here, covering resources and readers, rendering and
 * scheduling, resolving and deserializing content, CSS values, logging and indexed collections.
 * They hold no state of their own; they link only through types named in signatures, such as
 * IResolver receiving another IResolver and IIndexedList building on IIterable. Several interfaces
 * list base types such as PdfObject and NodeInfo, which C# requires to be interfaces themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

internal interface IVisitable
{
    IVisitResult Accept(IVisitor visitor);
}

/// <summary>
/// An implementation must also provide every member of IWriter, INodeCursor, IDataReader and
/// IDisposable, so each resource has a Dispose method.
/// </summary>
internal interface IResource : IWriter, INodeCursor, IDataReader, IDisposable
{
    string GetLabel();
    bool IsReady();
    void SetReady(bool ready);
}

internal interface ITransformer
{
    bool IsValid();
    ITextSpan Transform(ITextSpan span, string from, string to);
    /// <summary>
    /// The grid is a jagged int[][] array, so its rows may differ in length.
    /// </summary>
    ITextSpan TransformGrid(ITextSpan span, int[][] grid, string from, string to);
}

internal interface IBinding<T> : ICounter3<T> where T : class
{
    /// <summary>
    /// T must be a reference type; the binding exposes one PrimaryHolder and one CollectionHolder,
    /// each replaceable through its setter.
    /// </summary>
    PrimaryHolder<T> GetPrimary();
    void SetPrimary(PrimaryHolder<T> value);
    CollectionHolder<T> GetSecondary();
    void SetSecondary(CollectionHolder<T> value);
}

internal interface IPairProvider : PdfObject
{
    ILabelledValue GetLeft();
    ILabelledValue GetRight();
}

internal interface ICounter : IStreamController
{
    int GetCount();
    void SetCount(int count);
    int GetIndex();
    void SetIndex(int index);
    int Lookup(int key);
    string Format(int index, int count);
}

[ComVersionAttribute(ComVersion.Version2)]
internal interface IRenderer
{
    void Render(RenderContext context, CancellationToken cancellationToken, IRenderTarget target, ElementNode2[] elements);
    /// <summary>
    /// The two Render overloads differ only in the third parameter, so a null literal there binds
    /// only if one of the two types converts to the other; otherwise it needs a cast.
    /// </summary>
    void Render(RenderContext context, CancellationToken cancellationToken, IPageViewer viewer, ElementNode2[] elements);
}

internal interface INamed
{
    string GetName();
}

internal interface IStreamHost : IDisposable
{
    TextWriter GetWriter();
    void SetWriter(TextWriter writer);
    Stream GetStream();
    void SetStream(Stream stream);
    string GetTitle();
    void SetTitle(string title);
    string GetPath();
    void SetPath(string path);
}

internal interface IResolver
{
    /// <summary>
    /// The next resolver arrives as an argument, so an implementation can hand a request on by
    /// calling next.Resolve.
    /// </summary>
    object Resolve(IContentSource3 source, Type type, ResolveContext context, IResolver next);
}

internal interface IDocumentExport
{
    DraneZo.Document GetDocument();
    void SetDocument(DraneZo.Document document);
    XmlTextWriter GetXmlWriter();
    void SetXmlWriter(XmlTextWriter writer);
    object[] GetItems();
    void SetItems(object[] items);
    bool IsComplete();
    bool IsSaved();
}

internal interface IDocumentFactory
{
    IPathBuilder4 CreateContext(ContextOptions options);
    IOwnerProvider CreateOwner(StreamHandle handle, ExportOptions options);
    ISourceEncoding CreateFrame(StreamHandle handle);
    IStreamInfo CreateLayout(LayoutSource source, ProjectHost2 host);
}

internal interface IValueConverter
{
    byte[] ToBytes(ConversionContext context);
    object ToObject(ConversionContext context);
    ConvertedValue Convert(ConversionContext context, string format, double scale);
    string ConvertToString(ConversionContext context, string format, double scale);
}

internal interface ILogSink
{
    void SetFlag(bool value);
    void Write(string category, string message);
    void SetLevel(int level);
    void WriteMessage(string message);
    void Flush();
    void SetEnabled(bool enabled);
    void Clear();
}

internal interface IProcessor
{
    ProcessResult Process(ProcessInput input);
}

internal interface IScaler
{
    ScaledValue Scale(float factor);
}

internal interface IHandler
{
    void Handle(object value);
}

internal interface IConsumer<T>
{
    void Accept(T item);
    /// <summary>
    /// For IConsumer&lt;string&gt;, a string argument binds to Accept(T), and any other argument,
    /// such as a boxed int, binds to Accept(object).
    /// </summary>
    void Accept(object item);
}

[ComVersionAttribute(ComVersion.Version2)]
internal interface IScheduler : IDisposable
{
    void Schedule(CancellationToken cancellationToken, Action action);
}

internal interface IRecoveryLog
{
    /// <summary>
    /// The property has no setter, but whoever holds the List&lt;string&gt; it returns can still
    /// change that list.
    /// </summary>
    List<string> Log { get; }

    void Recover();
    void TrimTop();
    void TrimBottom();
}

internal interface IInputContainer
{
    List<DraneZo.Plugins.IDataSource> Inputs { get; }

    void AddInput(DraneZo.Plugins.IDataSource input);
}

/// <summary>
/// T must implement IBatchItem, so a handler for any other element type fails to compile.
/// </summary>
internal interface IBatchHandler<T> where T : IBatchItem
{
    void Process(Batch<T> batch);
}

internal interface IDeserializer
{
    /// <summary>
    /// Deserialize&lt;T&gt;(null) binds to no overload without a cast, because the string and
    /// TextReader forms both accept null and neither is more specific.
    /// </summary>
    T Deserialize<T>(string text);
    T Deserialize<T>(TextReader reader);
    object Deserialize(TextReader reader);
    object Deserialize(string text, Type type);
    object Deserialize(TextReader reader, Type type);
    T Deserialize<T>(IContentSource3 source);
    object Deserialize(IContentSource3 source);
    object Deserialize(IContentSource3 source, Type type);
}

internal interface IParser
{
    double ParseNumber(string text);
}

internal interface IAttributeApplier
{
    /// <summary>
    /// Attributes and styles arrive as non-generic IDictionary, so their keys and values come as
    /// object and need casts.
    /// </summary>
    void Apply(ConfigurationNode node, IDictionary attributes, IDictionary styles);
}

internal interface IFontSubsetConfig
{
    void SetStrategy(DraneZo.FontSubsetStrategy strategy);
}

internal interface INumeric
{
    /// <summary>
    /// GetValue returns int and GetValueAsDouble returns double, so the double form is the only
    /// getter whose type can carry a fraction.
    /// </summary>
    int GetValue();
    void SetValue(int value);
    double GetValueAsDouble();
}

internal interface INodeCollection : INodeContainer, IEnumerable<ITreeNode3>, NodeInfo, ITreeNode3, ITraversable
{
    ITreeNode3 this[string name] { get; }
}

internal interface INodeResolver
{
    ResolvedNode Resolve(NodePath path);
}

internal interface IObjectVisitor<T>
{
    bool Visit(EmitContext context, T state);
    bool TryConvert(EmitContext source, EmitContext target, T state);
    bool TryConvert(ConversionTarget source, EmitContext target, T state);
    void Emit(EmitContext context, T state);
    void Emit(EmitContext context, Type sourceType, Type targetType, T state);
    void Load(EmitContext context, T state);
    void Store(EmitContext context, Type type, T state);
    void Discard(EmitContext context, T state);
}

internal interface IFlag
{
    bool GetFlag();
    void SetFlag(bool value);
}

internal interface IValueHolder : PdfObject
{
    object GetValue();
    void SetValue(object value);
}

internal interface IUpdatable
{
    void Update(ComponentBase component);
}

internal interface IReaderState
{
    bool CanRead();
    bool CanSeek();
    bool IsOpen();
    bool IsEmpty();
    object GetSource();
    string GetName();
    Stream GetStream();
}

internal interface IReset
{
    void Reset();
}

internal interface IBlockWriter
{
    void Write(ElementRef2 parent, ElementRef2 element);
    void Write(ElementRef2 element);
    void Write(ElementRef2 parent, ElementRef2 element, HtmlDocument document, bool inline);
    void Write(ElementRef2 element, HtmlDocument document);
    void Close(ElementRef2 element);
    /// <summary>
    /// Begin returns an IDisposable, so its result can go in a using statement, which calls Dispose
    /// when the block exits, even on an exception.
    /// </summary>
    IDisposable Begin(IRangeOperations range);
}

internal interface IDocumentSession : IStreamOpener, IDisposable
{
    DocumentHandle Open(string path);
}

internal interface IReadiness
{
    bool IsReady();
}

internal interface IEventSink
{
    void Raise(string type, string name, IStyledElement2 element);
    void Dispatch(string type, string name, IStyledElement2 element);
}

internal interface INodeSet
{
    string[] GetNames();
    IEnumerable<IEncodingTable> GetItems();
    IEncodingTable GetItem(string name);
    IOperatorParser GetFirst();
    List<IOperatorParser> GetAll(string name);
}

internal interface IBounded
{
    bool IsEmpty();
    RectangleF GetBounds();
}

internal interface IGridState
{
    int GetRow();
    void SetRow(int row);
    int GetColumn();
    void SetColumn(int column);
}

internal interface ITextMarkupReader
{
    /// <summary>
    /// TryReadStyle returns size, height and style through out parameters, which C# requires it to
    /// assign even when it returns false.
    /// </summary>
    bool TryReadStyle(DraneZo.Text.MarkupParagraph paragraph, out int size, out double height, out DraneZo.Text.FontStyles style);
    void Collect(ICollection<INumeric> values);
}

internal interface IStyleWriter
{
    string Render(StringBuilder builder);
}

internal interface IRangeMap
{
    bool IsEmpty();
    IItemCursor GetRange(int index);
    /// <summary>
    /// FindRange returns a Tuple whose Item1 is an int and whose Item2 is an IItemCursor, so both
    /// come back from one call.
    /// </summary>
    Tuple<int, IItemCursor> FindRange(float position);
    float GetOffset(int index);
    float MapPosition(float position);
}

internal interface IStateHolder
{
    bool IsActive();
    void SetActive(bool active);
    FillState GetState();
    void SetState(FillState state);
    object GetOwner();
}

internal interface IPageCounter : INodeCursor, IDataReader, IDisposable, IEnumerableProvider
{
    int GetPage();
    void SetPage(int page);
    int GetTotal();
    void SetTotal(int total);
}

internal interface INameResolver
{
    string Resolve(string name);
}

internal interface IFactory
{
    IEnumerable<ConversionTarget> CreateAll(Type type, object state);
    ConversionTarget Create(Type type, object state, string name, bool required);
}

internal interface INodeList : IItemCollection4, IEnumerable<IListItem>, IXmlContext, IListItem, INodeHolder
{
    IListItem this[string name] { get; }
}

internal interface IXmlReaderHandler
{
    void Begin();
    void End();
    void Read(XmlTextReader reader);
    void Write(XmlTextReader reader);
    void Report(string message);
}

internal interface IFieldSource : IPageTreeNode, IPageNode
{
    FieldKind GetKind();
    string GetName();
    IDocumentCollection GetSpec();
    ILabelledValue GetItem();
    /// <summary>
    /// GetLimit returns int?, so the lack of a limit can be reported as null rather than as a
    /// sentinel number.
    /// </summary>
    int? GetLimit();
    string GetPrefix();
    string GetSuffix();
    string GetLabel();
    string GetHint();
    IPropertyTable GetRange();
    string GetValue();
}

internal interface IHttpStreamWriter
{
    string ResolveUrl(string url);
    void Write(WebRequest request, Stream content);
    void Read(HttpWebResponse response, Stream output);
}

internal interface IFontFinder
{
    FontPair FindFont(IGlyphSource source);
}

internal interface IFallbackResolver
{
    /// <summary>
    /// As with any out parameter, result must be assigned before TryResolve returns, even when it
    /// returns false; resolve is a callback over the same source and type.
    /// </summary>
    bool TryResolve(IContentSource3 source, Type type, Func<IContentSource3, Type, object> resolve, out object result);
}

internal interface IMarkerSink
{
    void Mark(Marker marker);
    void Unmark(Marker marker);
}

internal interface IContentPainter
{
    void Paint(IPointTransform transform, PaintOptions options);
}

internal interface ICharReader
{
    char Peek();
    /// <summary>
    /// Peek returns char while Read returns int, so only Read's result can hold a value outside the
    /// char range.
    /// </summary>
    int Read();
    int GetPosition();
    int GetLine();
}

internal interface IIndexedDictionary<TKey, TValue> : IDictionary<TKey, TValue>
{
    /// <summary>
    /// When TKey is int, both the inherited key indexer and this one take an int argument, but this
    /// one returns the whole pair rather than the value.
    /// </summary>
    KeyValuePair<TKey, TValue> this[int index] { get; set; }

    void Insert(int index, TKey key, TValue value);
    void RemoveAt(int index);
}

internal interface IIndexedList<T> : IIterable<T>
{
    T this[int index] { get; }
}

internal interface IReaderSource
{
    TextReader GetReader();
}

internal interface ISerializer2
{
    TypeSerializer<T> GetSerializer<T>();
    string Serialize<T>(T value);
    string Serialize<T>(T value, SerializerSettings settings);
}

internal interface ICssValue : IBounds
{
    CssValueKind GetKind();
    double GetNumber();
    double GetScale();
    void SetNumber(double value);
    Owner GetUnit();
    /// <summary>
    /// ToString is already public on every object, so an implementing class satisfies this member
    /// with its inherited or overridden object.ToString.
    /// </summary>
    string ToString();
}

internal interface IOptional<T>
{
    bool HasValue();
    T GetValue();
    void Clear();
}

internal interface IMatcherSource : IGlyphSource2
{
    IWindow Match(ArgumentList arguments);
}

internal interface IIterable<T> : IEnumerable<T>
{
    /// <summary>
    /// IIterable adds a count getter to IEnumerable&lt;T&gt;, and IIndexedList adds an int indexer
    /// on top of it.
    /// </summary>
    int GetCount();
}
