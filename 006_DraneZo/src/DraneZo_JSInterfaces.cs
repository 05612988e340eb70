/// <summary>
/// Declares the shared contracts of a script-facing document and drawing layer: COM-visible
/// interfaces for DOM and CSS objects, drawing-state, matrix and content-operator handlers, stream,
/// compression, deserialization and data-command services, plus small data holders and enums.
/// Nothing here runs. Every member is a signature, a public field or a constant, so all behaviour,
/// call order and ownership rules come from the implementers. Interfaces marked ComVisible(true)
/// are made visible to COM interop. Many members come as getter and setter pairs, and the others
/// pair up as Start and End, Lock and Unlock, or sync and Async.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.All)]
internal interface IShadingResource : IEventChannel, ITypedResource, System.IDisposable {
    /// <summary>
    /// Stops, coordinates and domain each come as a get and set pair over arrays. The signatures
    /// fix no array length, so callers should not assume a size.
    /// </summary>
    IBorderStyle[] GetStops();
    void SetStops(IBorderStyle[] stops);
    float[] GetCoords();
    void SetCoords(float[] coords);
    float[] GetDomain();
    void SetDomain(float[] domain);
}
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ComType(ExposureLevel.All)]
internal interface IDocumentLookup {
    /// <summary>
    /// The DomName string is the lower-camel form of the C# method name. If either name is renamed,
    /// the other has to be changed to match.
    /// </summary>
    [DomName("getElementById")]
    [ParameterFlag]
    IElementNode GetElementById(string id);
}
[System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.Properties)]
internal interface ICollectionHolder {
    /// <summary>
    /// This property is read-only. The holder exposes its element list but gives no way to replace
    /// it.
    /// </summary>
    IElementList Elements {
        get;
    }

}
internal interface IIndexSource {
    /// <summary>
    /// The array holds unsigned values, so no index can be negative.
    /// </summary>
    uint[] GetIndexArray();
}
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("CSSKeyframesRule")]
[ComType(ExposureLevel.All)]
internal interface ICssKeyframesRule : ICssParentRule {
    /// <summary>
    /// Name and CSSRules are read-only. The rule set changes only through AppendRule and
    /// DeleteRule.
    /// </summary>
    string Name {
        get;
    }
    ICssRuleList CSSRules {
        get;
    }
    /// <summary>
    /// A rule is added as full text, but it is deleted or found by a key string. DeleteRule and
    /// FindRule take the same kind of key.
    /// </summary>
    void AppendRule(string rule);
    void DeleteRule(string key);
    ICssKeyframeRule FindRule(string key);
}
internal abstract class ByteSourceBase : SourceBase {
    /// <summary>
    /// Each concrete subclass must supply all three read-only properties. Position and TotalSize
    /// are int, so a source larger than int.MaxValue bytes cannot report its size.
    /// </summary>
    public abstract IInputResource Input {
        get;
    }
    public abstract int Position {
        get;
    }
    public abstract int TotalSize {
        get;
    }

}
internal interface IFunctionEvaluator {
    double Evaluate(double x, double y);
}
/// <summary>
/// Eight mutable int fields. Because this is a class, copies share one instance, and a write
/// through any reference is seen by every holder.
/// </summary>
internal sealed class IntegerOctet {
    public int Value0;
    public int Value1;
    public int Value2;
    public int Value3;
    public int Value4;
    public int Value5;
    public int Value6;
    public int Value7;
}
[System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.Properties)]
internal interface IContentHolder {
    IContentNode Content {
        get;
    }

}
[System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.All)]
internal interface IStreamResource {
    /// <summary>
    /// The name, description and source getters return plain strings. OpenStream hands back a
    /// System.IO.Stream, and this contract does not say who disposes it.
    /// </summary>
    string GetName();
    string GetDescription();
    string GetSourceName();
    System.IO.Stream OpenStream();
    float GetWeight();
    IFontInfo GetBounds();
    /// <summary>
    /// ScaleWeight and ScaleOffset each map one float to another. The signature does not fix the
    /// factor.
    /// </summary>
    float ScaleWeight(float value);
    float ScaleOffset(float value);
}
internal interface IIdentifiedValue {
    int GetCount();
    string GetLabel();
}
internal interface IAcceptor {
    /// <summary>
    /// This is the single visitor hook. Which methods of the visitor get called is left to each
    /// implementer.
    /// </summary>
    void Accept(IAcceptVisitor visitor);
}
internal interface ICryptoHandler {
    /// <summary>
    /// Encrypt and decrypt share one signature (bytes, key, text) and both return a string.
    /// </summary>
    ICipherState GetCipherState();
    string EncryptText(byte[] data, ICipherKey key, string text);
    string DecryptText(byte[] data, ICipherKey key, string text);
    /// <summary>
    /// Because value is passed by ref, the caller must assign it before the call. After the call it
    /// holds whatever the implementation left there, whether the method returns true or false.
    /// </summary>
    bool TryGetEntry(string key, ref string value);
    void StoreEntry(string key, string value);
    /// <summary>
    /// ReadStreamText and ReadStreamAlternate take the same stream and name. WriteStreamText takes
    /// text and no name.
    /// </summary>
    string ReadStreamText(System.IO.Stream stream, string name);
    void WriteStreamText(System.IO.Stream stream, string text);
    string FormatRange(int start, int end);
    string ReadStreamAlternate(System.IO.Stream stream, string name);
    string GetDefaultName();
}
/// <summary>
/// Every method carries the same TState, so a visitor can thread caller state through a whole walk
/// without capturing it elsewhere.
/// </summary>
internal interface IReferenceVisitor<TState> {
    /// <summary>
    /// Three members return bool, which lets the implementer report a result per visit. The other
    /// five return nothing.
    /// </summary>
    bool VisitReference(IValueConverter2 reference, TState state);
    bool VisitReferencePair(IValueConverter2 first, IValueConverter2 second, TState state);
    /// <summary>
    /// This overload differs from the previous one only by its first parameter, an IDeclaredMember
    /// in place of a converter. Overload resolution picks it by the static type of the argument.
    /// </summary>
    bool VisitReferencePair(IDeclaredMember member, IValueConverter2 second, TState state);
    void VisitTarget(IValueConverter2 target, TState state);
    /// <summary>
    /// The typed pair takes two System.Type values next to the converter, while VisitTyped takes
    /// one.
    /// </summary>
    void VisitTypedPair(IValueConverter2 source, System.Type firstType, System.Type secondType, TState state);
    void VisitSource(IValueConverter2 source, TState state);
    void VisitTyped(IValueConverter2 source, System.Type type, TState state);
    void VisitValue(IValueConverter2 value, TState state);
}
internal interface IOperatorHandler : IVariableStore {
    /// <summary>
    /// The handler extends IVariableStore, and most members take one typed operator or content
    /// argument each.
    /// </summary>
    void ApplyOcgVisibility(ContentGroup group);
    void ApplyOcgMembership(ContentGroup group);
    void ApplyOigState(ImageOperator op);
    void ApplyNglState(PathOperator op);
    void ApplyObjectA(object value);
    void ApplyOgState(GraphicsOperator op);
    void ApplyObjectB(object value);
    /// <summary>
    /// ApplyObjectList takes a value plus operands. ApplyObjectListOnly and ApplyObjectListAlt take
    /// only the operand list.
    /// </summary>
    void ApplyObjectList(object value, OperandList<object> operands);
    void ApplyObjectListOnly(OperandList<object> operands);
    void ApplyTafState(TextOperator op);
    void ApplyLhfState(StateOperator op);
    void ApplyJlgState(ColorOperator op);
    void ApplyAgaState(ShadingOperator op);
    /// <summary>
    /// ApplyLheFlagged and ApplyLheValue share their first two parameters. The flagged form adds a
    /// bool.
    /// </summary>
    void ApplyLheFlagged(ResourceOperator op, object value, bool flag);
    void ResetState();
    void ApplyObjectListAlt(OperandList<object> operands);
    void SetNamedValue(string name, object value);
    /// <summary>
    /// The Kro pair takes a TextObject and the Rfn pair a MarkedContent. Each comes as Start and
    /// End with the same argument type.
    /// </summary>
    void ApplyKroStart(TextObject textObject);
    void ApplyKroEnd(TextObject textObject);
    void ApplyRbdState(XObjectOperator op);
    void ApplyRfnStart(MarkedContent content);
    void ApplyRfnEnd(MarkedContent content);
    void ApplyLheValue(ResourceOperator op, object value);
    /// <summary>
    /// ResetState and CompleteOperators take no arguments, so any state they act on has to live in
    /// the implementer.
    /// </summary>
    void CompleteOperators();
}
internal interface IPatternMatcher {
    /// <summary>
    /// MatchPattern returns only whether the input matched, not where.
    /// </summary>
    bool MatchPattern(string input, string pattern, string flags, MatchOptions options, int start, int length);
}
internal interface ITextSink {
    /// <summary>
    /// BeginGroup and EndGroup form a bracket pair around the write calls.
    /// </summary>
    void SetRangeInfo(IRangeInfo range);
    void BeginGroup();
    void EndGroup();
    void WriteKeyValue(string key, string value);
    void WriteNamedText(string name, string text);
    void WriteText(string text);
    /// <summary>
    /// WriteFormattedText takes the same prefix, name and text as WriteQualifiedText, plus a locale
    /// table.
    /// </summary>
    void WriteFormattedText(string prefix, string name, string text, ILocaleTable locale);
    void WriteQualifiedText(string prefix, string name, string text);
    /// <summary>
    /// Both char writers use the usual array-slice form of buffer, start offset and character
    /// count.
    /// </summary>
    void WriteChars(char[] buffer, int offset, int count);
    void WriteCharsAlt(char[] buffer, int offset, int count);
    void WriteLine(string text);
}
[System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.All)]
internal interface IMatrixTransform {
    /// <summary>
    /// Scale, shear and translate for X and Y each come as a get and set pair.
    /// </summary>
    bool IsIdentity();
    void ResetMatrix();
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
    /// <summary>
    /// PointF is a struct, so the point is copied in and the result comes back by value. The
    /// caller's variable is not changed.
    /// </summary>
    System.Drawing.PointF TransformPoint(System.Drawing.PointF point);
    /// <summary>
    /// This method returns nothing, so transformed coordinates can reach the caller only through
    /// the passed array.
    /// </summary>
    void TransformPoints(System.Drawing.PointF[] points);
    System.Drawing.RectangleF TransformRectangle(System.Drawing.RectangleF rectangle);
    /// <summary>
    /// Scale, shear, multiply, rotate and rotate-at each have a WithOrder form taking a
    /// TransformOrder and a plain form without one. Translate has only the plain form.
    /// </summary>
    void ScaleWithOrder(float scaleX, float scaleY, TransformOrder order);
    void Scale(float scaleX, float scaleY);
    void ShearWithOrder(float shearX, float shearY, TransformOrder order);
    void Shear(float shearX, float shearY);
    void MultiplyWithOrder(IMatrixTransform matrix, TransformOrder order);
    void Multiply(IMatrixTransform matrix);
    void Translate(float offsetX, float offsetY);
    void RotateWithOrder(float angle, TransformOrder order);
    void Rotate(float angle);
    void RotateAtWithOrder(float angle, System.Drawing.PointF center, TransformOrder order);
    void RotateAt(float angle, System.Drawing.PointF center);
    /// <summary>
    /// Invert returns nothing. IsInvertible is a separate query a caller can make first.
    /// </summary>
    void Invert();
    IMatrixTransform Clone();
    bool IsInvertible();
}
internal interface IAssistantClient {
    /// <summary>
    /// Assistant, vector store and thread each come as a get and set pair holding the client's
    /// current objects.
    /// </summary>
    DraneZo.AI.AssistantResponse GetAssistant();
    void SetAssistant(DraneZo.AI.AssistantResponse assistant);
    DraneZo.AI.VectorStoreResponse GetVectorStore();
    void SetVectorStore(DraneZo.AI.VectorStoreResponse vectorStore);
    DraneZo.AI.ThreadResponse GetThread();
    void SetThread(DraneZo.AI.ThreadResponse thread);
    System.Collections.Generic.List<string> GetFileIds();
    void SetContext(DraneZo.AI.OpenAIContext context);
    /// <summary>
    /// The token is a Nullable&lt;CancellationToken&gt;, so null is a legal argument and differs
    /// from passing CancellationToken.None.
    /// </summary>
    System.Threading.Tasks.Task CreateAssistantAsync(DraneZo.AI.AssistantCreateRequest request, System.Nullable<System.Threading.CancellationToken> cancellationToken);
    System.Threading.Tasks.Task CreateThreadAsync(DraneZo.AI.ThreadCreateRequest request, System.Nullable<System.Threading.CancellationToken> cancellationToken);
    System.Threading.Tasks.Task CreateVectorStoreAsync(DraneZo.AI.VectorStoreCreateRequest request, System.Nullable<System.Threading.CancellationToken> cancellationToken);
    /// <summary>
    /// Only the two run-creating methods return Task&lt;string&gt;. The other async members return
    /// a plain Task.
    /// </summary>
    System.Threading.Tasks.Task<string> CreateRunAsync(DraneZo.AI.RunCreateRequest request, System.Nullable<System.Threading.CancellationToken> cancellationToken);
    System.Threading.Tasks.Task<string> CreateThreadRunAsync(DraneZo.AI.ThreadCreateRequest threadRequest, DraneZo.AI.RunCreateRequest runRequest, System.Nullable<System.Threading.CancellationToken> cancellationToken);
    System.Threading.Tasks.Task DeleteResourcesAsync(System.Nullable<System.Threading.CancellationToken> cancellationToken);
}
internal interface IIntegerProperty {
    int GetValue();
    void SetValue(int value);
}
internal interface IUrlResolver {
    /// <summary>
    /// All five inputs are strings, and the result is an IInputResource.
    /// </summary>
    IInputResource ResolveUrl(string baseUrl, string relativeUrl, string mimeType, string charset, string referrer);
}
internal struct ColorRect {
    /// <summary>
    /// The rectangle is stored as four int edges. As a struct it is copied on assignment, and
    /// nothing here checks that Left is at most Right or Top at most Bottom.
    /// </summary>
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
}
internal interface IPathSink {
    void AddPath(PathFigure path);
}
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[Scriptable]
[ComType(ExposureLevel.All)]
internal interface IZoomAndPanOption {
    [DomName("zoomAndPan")]
    ushort ZoomAndPan {
        get;
        set;
    }

}
internal interface IPairWriter {
    void WriteFirst(string value);
    void WriteSecond(string value);
}
internal interface IFlushable2 {
    void Flush();
}
internal interface IItemLookup {
    ILookupItem FindItem(string name);
}
[System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.All)]
internal interface IColorSource : ITypedResource, System.IDisposable {
    System.Drawing.Color GetColor();
}
/// <summary>
/// The constraint TResult : TSource means the result can stand in for the source. The source comes
/// first in the parameters even though TArg is the first type argument. For example,
/// Transformer2&lt;int, Stream, MemoryStream&gt; takes (Stream, int) and returns a MemoryStream.
/// </summary>
internal delegate TResult Transformer2<TArg, TSource, TResult>(TSource source, TArg arg) where TResult : TSource;
internal enum RotationDirection : int {
    /// <summary>
    /// Counterclockwise is 0, so default(RotationDirection) is Counterclockwise.
    /// </summary>
    Counterclockwise = 0,
    Clockwise = 1,
}
[Scriptable]
internal interface INavigatorInfo {
    /// <summary>
    /// All three navigator members are read-only getters.
    /// </summary>
    [DomName("plugins")]
    IIndexedSource Plugins {
        get;
    }
    [DomName("mimeTypes")]
    IItemCollection2 MimeTypes {
        get;
    }
    [DomName("javaEnabled")]
    bool JavaEnabled {
        get;
    }

}
internal enum ShadingType : int {
    /// <summary>
    /// Numbering starts at 1, so a zero value, as from default(ShadingType), matches no member.
    /// </summary>
    FunctionBased = 1,
    Axial = 2,
    Radial = 3,
    FeeFormGouraudShadedTriangleMesh = 4,
    LatticeFormGouraudShadedTriangleMesh = 5,
    CoonsPatchMesh = 6,
    TenzorproductPatchMesh = 7,
}
internal struct CharBuffer {
    /// <summary>
    /// Copying this struct copies the Characters reference, not the array contents, so both copies
    /// share one array.
    /// </summary>
    public char Character;
    public char[] Characters;
}
internal abstract class ConverterBase<TResult, TSource> : ConverterCore<TResult> {
    /// <summary>
    /// TResult is the first type argument and TSource the second. Subclasses must override Convert
    /// to map one source value to one result.
    /// </summary>
    protected abstract TResult Convert(TSource value);
}
internal interface IIntegerFlagHolder : ITimeoutHolder {
    /// <summary>
    /// The level and enabled flag sit on top of the ITimeoutHolder contract.
    /// </summary>
    int GetLevel();
    void SetLevel(int level);
    bool IsEnabled();
    void SetEnabled(bool enabled);
}
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[Scriptable]
[ComType(ExposureLevel.All)]
internal interface IViewBoxHolder {
    [DomName("viewBox")]
    IAnimatedRect ViewBox {
        get;
    }
    [DomName("preserveAspectRatio")]
    IAnimatedAspectRatio PreserveAspectRatio {
        get;
    }

}
internal interface IRangeComparer {
    /// <summary>
    /// CompareNodes takes LinkedListNode values, so an implementation can reach neighbouring
    /// entries through Next and Previous. CompareRange gets only the two values.
    /// </summary>
    IItemList CompareRange(IPixelInfo first, IPixelInfo second);
    IItemList CompareNodes(System.Collections.Generic.LinkedListNode<IPixelInfo> first, System.Collections.Generic.LinkedListNode<IPixelInfo> second);
}
internal interface IIntArrayHolder {
    int[] GetValues();
    void SetValues(int[] values);
}
internal interface IDeserializer {
    /// <summary>
    /// Eight overloads cover three inputs: string, TextReader and IResultSource. A string has no
    /// untyped object overload, so text needs either a generic argument or a System.Type.
    /// </summary>
    T Deserialize<T>(string text);
    T Deserialize<T>(System.IO.TextReader reader);
    object Deserialize(System.IO.TextReader reader);
    object Deserialize(string text, System.Type type);
    object Deserialize(System.IO.TextReader reader, System.Type type);
    T Deserialize<T>(IResultSource source);
    object Deserialize(IResultSource source);
    object Deserialize(IResultSource source, System.Type type);
}
internal interface IDrawingSink2 : IStyleSet {
    /// <summary>
    /// Path, fill, stroke, clip and glyph drawing each take an IStyleProperty. Images and masks
    /// take an ILayout.
    /// </summary>
    void DrawShape(IPalette palette);
    void DrawPath(IStyleProperty property);
    void FillPath(IStyleProperty property);
    void StrokePath(IStyleProperty property);
    void ClipPath(IStyleProperty property);
    void DrawGlyphs(IStyleProperty property);
    void DrawImage(ILayout layout);
    void DrawImageMask(ILayout layout);
}
internal interface IDatabaseCommands {
    /// <summary>
    /// Each of the seventeen sync Execute members has an Async twin with the same parameters. Sync
    /// members that return long map to Task&lt;long&gt;, and those that return void map to a plain
    /// Task.
    /// </summary>
    long ExecuteBool(IByteWriter writer, bool value);
    long ExecuteString(IByteWriter writer, string value);
    long ExecuteStringAlt(IByteWriter writer, string value);
    long ExecuteCount(IByteWriter writer);
    long ExecuteDouble(IByteWriter writer, double value);
    long ExecuteLong(IByteWriter writer, long value);
    /// <summary>
    /// Start and length are nullable ints, so null can be passed for either, apart from any number.
    /// </summary>
    long ExecuteQuery(IByteWriter writer, string query, bool first, bool second, QueryOptions options, System.Nullable<int> start, System.Nullable<int> length);
    long ExecuteQueryText(IByteWriter writer, string query);
    long ExecuteNamed(IByteWriter writer, string name);
    long ExecuteRange(IByteWriter writer, int start, int end);
    void ExecuteStream(IByteWriter writer, System.IO.Stream stream);
    long ExecuteTotal(IByteWriter writer);
    void ExecuteVoid(IByteWriter writer);
    long ExecuteLength(IByteWriter writer);
    void ExecuteReset(IByteWriter writer);
    long ExecuteSpan(IByteWriter writer, int start, int end);
    void ExecuteFlush(IByteWriter writer);
    System.Threading.Tasks.Task<long> ExecuteBoolAsync(IByteWriter writer, bool value);
    System.Threading.Tasks.Task<long> ExecuteStringAsync(IByteWriter writer, string value);
    System.Threading.Tasks.Task<long> ExecuteStringAsyncAlt(IByteWriter writer, string value);
    System.Threading.Tasks.Task<long> ExecuteCountAsync(IByteWriter writer);
    System.Threading.Tasks.Task<long> ExecuteDoubleAsync(IByteWriter writer, double value);
    System.Threading.Tasks.Task<long> ExecuteLongAsync(IByteWriter writer, long value);
    System.Threading.Tasks.Task<long> ExecuteQueryAsync(IByteWriter writer, string query, bool first, bool second, QueryOptions options, System.Nullable<int> start, System.Nullable<int> length);
    System.Threading.Tasks.Task<long> ExecuteQueryTextAsync(IByteWriter writer, string query);
    System.Threading.Tasks.Task<long> ExecuteNamedAsync(IByteWriter writer, string name);
    System.Threading.Tasks.Task<long> ExecuteRangeAsync(IByteWriter writer, int start, int end);
    System.Threading.Tasks.Task ExecuteStreamAsync(IByteWriter writer, System.IO.Stream stream);
    System.Threading.Tasks.Task<long> ExecuteTotalAsync(IByteWriter writer);
    System.Threading.Tasks.Task ExecuteVoidAsync(IByteWriter writer);
    System.Threading.Tasks.Task<long> ExecuteLengthAsync(IByteWriter writer);
    System.Threading.Tasks.Task ExecuteResetAsync(IByteWriter writer);
    System.Threading.Tasks.Task<long> ExecuteSpanAsync(IByteWriter writer, int start, int end);
    System.Threading.Tasks.Task ExecuteFlushAsync(IByteWriter writer);
    /// <summary>
    /// The remaining members work on an IStreamReader rather than an IByteWriter.
    /// </summary>
    bool HasValue(IStreamReader reader);
    string GetValueText(IStreamReader reader);
    string GetName(IStreamReader reader);
    void ClearValue(IStreamReader reader);
    System.Nullable<double> GetNumber(IStreamReader reader);
    string GetTypeName(IStreamReader reader);
    string GetDisplayName(IStreamReader reader);
    /// <summary>
    /// Both range ends are out parameters, so the implementation must assign them even when it
    /// returns false.
    /// </summary>
    bool TryGetRange(IStreamReader reader, out int start, out int end);
    IDataItem GetItemAt(IStreamReader reader, long index);
    /// <summary>
    /// Lock and Unlock, and Attach and Detach, come as paired operations on the same reader.
    /// </summary>
    void Lock(IStreamReader reader);
    void Unlock(IStreamReader reader);
    void Attach(IStreamReader reader);
    void Detach(IStreamReader reader);
    /// <summary>
    /// Although the name says Set, both ends are out parameters. The caller's values are not passed
    /// in, and the implementation must write both.
    /// </summary>
    void SetRange(IStreamReader reader, out int start, out int end);
    void Release(IStreamReader reader);
    /// <summary>
    /// first is ref, so it must be assigned by the caller and may be replaced. second is out and is
    /// produced only by the method. resolved is ref as well.
    /// </summary>
    void ResolveTriple(string input, ref string first, out string second, ref bool resolved);
    bool CompareItems(PdfObjectType first, PdfObjectType second, int depth);
}
internal interface IGraphicsStateHolder {
    /// <summary>
    /// Most state values come as get and set pairs. GetRenderMode has no setter.
    /// </summary>
    float GetLineWidth();
    void SetLineWidth(float value);
    float GetMiterLimit();
    void SetMiterLimit(float value);
    float GetFlatness();
    void SetFlatness(float value);
    System.Drawing.Color GetStrokeColor();
    void SetStrokeColor(System.Drawing.Color color);
    string GetFontName();
    void SetFontName(string name);
    IFontResource GetFont();
    void SetFont(IFontResource font);
    IPatternResource GetPattern();
    void SetPattern(IPatternResource pattern);
    float GetOpacity();
    void SetOpacity(float value);
    bool GetOverprint();
    void SetOverprint(bool value);
    BlendMode GetBlendMode();
    void SetBlendMode(BlendMode mode);
    float GetDashPhase();
    void SetDashPhase(float value);
    string GetAlias();
    void SetAlias(string alias);
    float GetRenderingIntentValue();
    void SetRenderingIntentValue(float value);
    ITypedResource GetStrokeSpace();
    void SetStrokeSpace(ITypedResource space);
    IStreamResource GetTextState();
    void SetTextState(IStreamResource state);
    float GetTextLeading();
    void SetTextLeading(float value);
    IFontInfo GetTextFont();
    void SetTextFont(IFontInfo font);
    TextRenderMode GetTextRender();
    void SetTextRender(TextRenderMode mode);
    float GetTextRise();
    void SetTextRise(float value);
    float[] GetDashArray();
    void SetDashArray(float[] values);
    ISmoothness GetSmoothness();
    void SetSmoothness(ISmoothness smoothness);
    float GetWordSpacing();
    void SetWordSpacing(float value);
    float GetCharSpacing();
    void SetCharSpacing(float value);
    ITypedResource GetFillColorSpace();
    void SetFillColorSpace(ITypedResource space);
    RenderMode GetRenderMode();
    /// <summary>
    /// SetMatrix replaces the current matrix, while ConcatMatrix takes a matrix to combine with it.
    /// </summary>
    IMatrixTransform GetMatrix();
    void SetMatrix(IMatrixTransform matrix);
    void ConcatMatrix(IMatrixTransform matrix);
}
internal interface IFlagged {
    bool IsFlagged();
}
internal interface IResourceProvider2 {
    /// <summary>
    /// These are read-only getters plus four bool status queries. Nothing here opens or changes the
    /// document.
    /// </summary>
    IDocumentStream GetStream();
    ICatalog GetCatalog();
    ObjectTable<Locator> GetObjects();
    IPageTree GetPages();
    bool IsOpen();
    bool IsReadOnly();
    bool IsEncrypted();
    bool IsModified();
    IDocumentInfo GetInfo();
}
internal interface IServiceHost : IMapper, IServiceRegistry {
    /// <summary>
    /// Besides the members it inherits from IMapper and IServiceRegistry, the host builds services,
    /// contexts and sessions. Contexts and sessions are built from an IWindowHost.
    /// </summary>
    IService CreateService(IServiceDescriptor descriptor);
    ITraceSink CreateContext(IWindowHost host);
    ISession CreateSession(IWindowHost host);
    IConsole GetProvider(System.IServiceProvider serviceProvider);
}
internal interface IStateHolder2 {
    /// <summary>
    /// The buffer is a MemoryStream and the indices a mutable List. A dirty flag has its own get
    /// and set.
    /// </summary>
    System.IO.MemoryStream GetBuffer();
    System.Collections.Generic.List<int> GetIndices();
    bool IsDirty();
    void SetDirty(bool dirty);
}
internal interface IGradientHolder : INodeTree2, IShapeNode, System.IDisposable {
    /// <summary>
    /// The tuple holds two jagged arrays. Each element pairs an (int, float, int) triple with a
    /// (StopKind, float, Color) stop. Tuple is a reference type, so any slot may hold null.
    /// </summary>
    System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<StopKind, float, System.Drawing.Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<StopKind, float, System.Drawing.Color>>[][]> GetStopPairs();
    void SetStopPairs(System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<StopKind, float, System.Drawing.Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<StopKind, float, System.Drawing.Color>>[][]> stopPairs);
    System.Collections.Generic.List<IShapeNode> GetChildren();
    void SetChildren(System.Collections.Generic.List<IShapeNode> children);
    float[] GetFirstArray();
    void SetFirstArray(float[] values);
    float[] GetSecondArray();
    void SetSecondArray(float[] values);
    float[] GetThirdArray();
    void SetThirdArray(float[] values);
    int GetCount();
    void SetCount(int count);
    int GetIndex();
    void SetIndex(int index);
    /// <summary>
    /// The tagged item pairs an int with an ITaggedValue in one immutable Tuple. Changing it means
    /// setting a new tuple.
    /// </summary>
    System.Tuple<int, ITaggedValue> GetTaggedItem();
    void SetTaggedItem(System.Tuple<int, ITaggedValue> item);
}
internal interface IXmpMetadata : IXmlAdapter {
    INamespaceResolver GetRoot();
    DraneZo.XmpFieldType GetFieldType();
    DraneZo.XmpField GetField();
    DraneZo.XmpField[] GetFields();
    bool HasField();
    /// <summary>
    /// Fields are added as whole XmpField objects but removed by name string.
    /// </summary>
    void AddField(DraneZo.XmpField field);
    void RemoveField(string name);
}
internal enum EncodingMode : int {
    /// <summary>
    /// Values 0 to 7 run in sequence, and the three PCL6 entries continue at 8 to 10.
    /// </summary>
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
internal interface IEnabledCheck {
    bool IsEnabled();
}
internal enum LengthUnit : int {
    /// <summary>
    /// Point is 0 and so is the default value. None is 9, the last value.
    /// </summary>
    Point = 0,
    Em = 1,
    Ex = 2,
    Percents = 3,
    Pixel = 4,
    Inch = 5,
    Centimeter = 6,
    Millimeter = 7,
    Pica = 8,
    None = 9,
}
[System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.All)]
internal enum FillType : int {
    /// <summary>
    /// Solid is 0, so default(FillType) is Solid.
    /// </summary>
    Solid = 0,
    Texture = 1,
    LinearGradient = 2,
}
internal interface IObjectConverter {
    IConvertedValue ConvertObject(object value);
}
internal interface IPainter {
    /// <summary>
    /// Fill, stroke and clip painting share one parameter pair: a render target and a PaintContext.
    /// </summary>
    void PaintFill(IRenderTarget target, PaintContext context);
    void PaintStroke(IRenderTarget target, PaintContext context);
    void PaintClip(IRenderTarget target, PaintContext context);
}
internal interface IGlyphSource {
    IValidator GetGlyph(IGlyphFont font, int index);
}
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("CSSFontFaceRule")]
[ComType(ExposureLevel.All)]
internal interface ICssFontFaceRule : ICssParentRule {
    ICssStyleDeclaration Style {
        get;
    }

}
internal interface ICompressionFactory {
    /// <summary>
    /// Two compressors are created, one without a stream and one for a given stream. The other four
    /// factories take a stream and a CompressionMode that chooses Compress or Decompress.
    /// </summary>
    IArchiveWriter CreateCompressor();
    IArchiveWriter CreateCompressorFor(System.IO.Stream stream);
    IDeflaterStream CreateDeflater(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
    /// <summary>
    /// Only CreateStream lacks a leaveOpen argument. The three sibling stream factories take one.
    /// </summary>
    ICompressedStream CreateStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode);
    ICompressedStream CreateStreamChecked(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
    IDecoderStream CreateDecoder(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
    ResizableStream CreateEncoder(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
}
internal interface IRasterWriter {
    void WriteRaster(int width, int height, RasterData data);
}
internal sealed class ImageSampler : TimingInfo {
    /// <summary>
    /// Width, Height and Samples are public mutable fields in a sealed class.
    /// </summary>
    public int Width;
    public int Height;
    public int[] Samples;
}
internal sealed class PairHolder {
    /// <summary>
    /// Both slots are typed object, so value types stored here are boxed. Count is a separate int
    /// field.
    /// </summary>
    public object First;
    public object Second;
    public int Count;
}
internal struct PackedPair {
    /// <summary>
    /// The three fields are independent storage, so writing Low or High leaves Packed as it was.
    /// </summary>
    public ushort Low;
    public ushort High;
    public uint Packed;
}
internal interface IMarker {
    void Mark();
    void Unmark();
}
internal interface IRecordHolder {
    /// <summary>
    /// The record can be set and read, but the header can only be read.
    /// </summary>
    void SetRecord(IRecord record);
    IRecord GetRecord();
    IRecordHeader GetHeader();
}
internal enum SampleFormat : int {
    /// <summary>
    /// UBYTE is 0, so default(SampleFormat) is UBYTE.
    /// </summary>
    UBYTE = 0,
    SBYTE = 1,
    UINT16 = 2,
    SINT16 = 3,
}
internal abstract class IStreamFilter {
    /// <summary>
    /// Both members are internal abstract, so only subclasses in the same assembly can override
    /// them, and every such subclass must override both.
    /// </summary>
    [Retained(true)]
    internal abstract System.IO.Stream Filter(System.IO.Stream input);
    [Retained(true)]
    internal abstract void Configure(FilterSettings settings);
}
internal enum PdfStandard : int {
    /// <summary>
    /// Pdf15 is 0 and therefore the default value.
    /// </summary>
    Pdf15 = 0,
    PdfA1a = 1,
    PdfA1b = 2,
}
