/// <summary>
/// Declares a set of unrelated internal contracts: enumerations, three delegates, one abstract
/// class, one plain data class and many interfaces. Nothing here has a method body, so all
/// behaviour lives in the types that implement them. Several interfaces extend System.IDisposable,
/// so code that obtains one of them must dispose it. A few interfaces carry ComVisible and
/// BindingNameAttribute markers that attach names such as item, key, getItem and defaultView to
/// members. Many interfaces pair a getter with a setter of the same type, and IPathBuilder2 returns
/// itself from every call so that calls can be chained.
/// </summary>
internal enum UnaryOperator
{
    /// <summary>
    ///   Represents unary plus (+) operation.
    /// </summary>
    Plus,
    /// <summary>
    ///   Represents unary minus (-) operation.
    /// </summary>
    Minus,
    /// <summary>
    ///   Represents bitwise not (~) operation.
    /// </summary>
    BitwiseNot,
    /// <summary>
    ///   Represents logical not (!) operation.
    /// </summary>
    LogicalNot,
    /// <summary>
    ///   Represents delete operator.
    /// </summary>
    Delete,
    /// <summary>
    ///   Represents void operator.
    /// </summary>
    Void,
    /// <summary>
    ///   Represents typeof operator.
    /// </summary>
    TypeOf,
    /// <summary>
    ///   Represents increment operation.
    /// </summary>
    Increment,
    /// <summary>
    ///   Represents decrement operator.
    /// </summary>
    Decrement
}
/// <summary>
/// Because this interface extends IDisposable, a caller that gets one should dispose it once it has
/// finished calling GetQuery. The attribute argument is the integer 2 cast to IAttributeValue2.
/// </summary>
[Attribute2((IAttributeValue2)2)]
internal interface IQueryScope : System.IDisposable
{
    jnd GetQuery();
}
/// <summary>
/// Maps one float to another float. No range or sign rule is fixed here, so each implementer
/// decides what happens with zero, negative or NaN input.
/// </summary>
internal interface IScalar
{
    float Scale(float p0);
}
internal interface IContentProvider
{
    sox GetContent();
}
/// <summary>
/// This is a callback that takes an ElementNode together with a StyleDeclaration. It returns
/// nothing, so any effect is a side effect inside the implementer.
/// </summary>
internal interface IEventSink2
{
    void OnEvent(ElementNode p0, StyleDeclaration p1);
}
/// <summary>
/// The contract offers Close alongside Dispose and Clear, and it does not say whether one of these
/// implies another. GetSession has two overloads: one takes no argument and the other takes a
/// string.
/// </summary>
internal interface ISessionScope : System.IDisposable
{
    void Clear();

    ICssStyleDeclaration GetSession();

    ICssStyleDeclaration GetSession(string p0);

    void Close();
}
/// <summary>
/// AddBinding and RemoveBinding take the same IBlockSink type, and IsBound reports the resulting
/// state. GetFieldSink selects a sink by a System.Type argument.
/// </summary>
internal interface IBindingSource2
{
    void AddBinding(IBlockSink p0);

    void RemoveBinding(IBlockSink p0);

    bool IsBound();

    void SetValidator(IBlockInput p0);

    IFieldSink GetFieldSink(System.Type p0);
}
/// <summary>
/// This class holds only public mutable fields and does no validation. Every field starts at zero
/// until a caller assigns it.
/// </summary>
internal sealed class PageMetrics
{
    public int Width;

    /// <summary>
    /// Offset is the only long field, so it can hold values beyond the int range of the other
    /// fields.
    /// </summary>
    public long Offset;

    public int Height;

    public int Left;

    public int Top;

    public int Right;

    public int Bottom;
}
internal interface IFlushable5
{
    void Flush();
}
/// <summary>
/// The cancellation token is wrapped in Nullable, so a caller may pass null instead of a token.
/// </summary>
internal interface ITextExtractor
{
    System.Threading.Tasks.Task<string> ExtractTextAsync(DraneZo.AI.DocumentCollection p0, System.Nullable<System.Threading.CancellationToken> p1);
}
internal interface INamedSource
{
    oxb GetSource();

    string GetName();

    bool IsValid();
}
/// <summary>
/// This delegate takes an mmy, an untyped object and a string, and it produces a uxf.
/// </summary>
internal delegate uxf ResolveHandler(mmy p0, object p1, string p2);
internal interface IObjectConverter
{
    cob Convert(object p0);
}
/// <summary>
/// The enum is backed by int with implicit values None = 0, Small = 1 and All = 2. A field that is
/// never assigned therefore reads as None.
/// </summary>
internal enum ExportScope : int
{
    None,
    Small,
    All
}
/// <summary>
/// This interface is disposable. It reports integer width and height separately from the float
/// scale factors on X and Y.
/// </summary>
[Attribute2((IAttributeValue2)2)]
internal interface IResultSource : System.IDisposable
{
    PenStyle GetResult();

    int GetHeight();

    int GetWidth();

    float GetScaleX();

    float GetScaleY();
}
/// <summary>
/// Each of the four margins and four paddings is a separate float getter, while the z-index is an
/// int.
/// </summary>
internal interface ILayoutInfo
{
    ceg GetBox();

    ElementEnums.nno GetFont();

    float GetMarginTop();

    float GetMarginBottom();

    float GetMarginLeft();

    float GetMarginRight();

    float GetPaddingTop();

    float GetPaddingBottom();

    float GetPaddingLeft();

    float GetPaddingRight();

    int GetZIndex();
}
internal interface IFontFlags
{
    bool IsBold();

    bool IsItalic();

    float GetOpacity();
}
/// <summary>
/// It has the sender-and-argument shape of a .NET event handler, with an rkx as the argument.
/// </summary>
internal interface IEventHandler2
{
    void Handle(object p0, rkx p1);
}
/// <summary>
/// The interface can be enumerated with foreach as a sequence of IFileEntry, and it can also be
/// read by int position.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ExposedAttribute]
[BindingNameAttribute("FileList")]
[Attribute2((IAttributeValue2)3)]
internal interface IFileList : System.Collections.Generic.IEnumerable<IFileEntry>, System.Collections.IEnumerable
{
    /// <summary>
    /// IndexerName sets the CLR name of this indexer property to Item. The indexer has only a
    /// getter, so the list is read-only through this interface.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    [BindingNameAttribute("item")]
    IFileEntry this[int p0] {
        get;
    }
}
internal interface IStreamSource4
{
    System.IO.Stream OpenStream(string p0);

    bool IsAvailable();
}
/// <summary>
/// DefaultView returns IDocumentHolder2, which is the same interface this one extends, so the
/// returned view can be passed anywhere a holder is expected.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ExposedAttribute]
[ComVisibleWrapperAttribute]
[Attribute2((IAttributeValue2)3)]
internal interface IDefaultViewDocument : IDocumentHolder2
{
    /// <returns>Window&apos;s associated <code>AbstractView</code>.</returns>
    [BindingNameAttribute("defaultView")]
    IDocumentHolder2 DefaultView {
        get;
    }
}
internal interface IEntryCheckerProvider
{
    IEntryChecker GetChecker(string p0);
}
/// <summary>
/// Contains has one overload for a string and another for a pair of floats. Append takes another
/// IBuffer instead of raw data.
/// </summary>
internal interface IBuffer
{
    void Clear();

    bool Contains(string p0);

    bool Contains(float p0, float p1);

    void Flush();

    void Append(IBuffer p0);

    int GetLength();
}
/// <summary>
/// Values are keyed by object. GetValues and SetValues exchange a whole Dictionary&lt;object,
/// object&gt;, while SetValue and GetValue work on a single key.
/// </summary>
internal interface IPropertyBag4
{
    string GetName();

    qfp GetOwner();

    void SetValues(System.Collections.Generic.Dictionary<object, object> p0);

    void SetValue(object p0, object p1);

    System.Collections.Generic.Dictionary<object, object> GetValues();

    object GetValue(object p0);
}
/// <summary>
/// The type parameters are in the order TResult then TInput, which is the reverse of Func&lt;T,
/// TResult&gt;. For example, Transformer2&lt;string, int&gt; takes an int and returns a string.
/// </summary>
internal delegate TResult Transformer2<TResult, TInput>(TInput p0);
/// <summary>
/// Name and LastModified have only getters. LastModified is a long.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleWrapperAttribute]
[Attribute2((IAttributeValue2)3)]
internal interface IFileEntry : IFileBlob
{
    string Name {
        get;
    }

    long LastModified {
        get;
    }
}
/// <summary>
/// The hash algorithm and the sign hash each have a getter and a matching setter. The name, the
/// reason and the visibility flag have getters only.
/// </summary>
internal interface IDigitalSignature
{
    /// <summary>
    ///   Gets or sets the digest hash algorithm.
    /// </summary>
    DraneZo.DigestHashAlgorithm GetHashAlgorithm();

    void SetHashAlgorithm(DraneZo.DigestHashAlgorithm p0);

    string GetReason();

    string GetName();

    bool IsVisible();

    /// <summary>
    ///   Gets or sets the sign hash.
    /// </summary>
    DraneZo.Forms.SignHash GetSignHash();

    void SetSignHash(DraneZo.Forms.SignHash p0);

    /// <summary>
    /// The result is a list of lists of byte arrays, built from a stream, a string and
    /// OcspSettings.
    /// </summary>
    System.Collections.Generic.IList<System.Collections.Generic.List<byte[]>> GetOcspResponses(System.IO.Stream p0, string p1, DraneZo.OcspSettings p2);

    /// <summary>
    /// This overload reports success as its bool return and hands back the details through the out
    /// ValidationResult.
    /// </summary>
    bool Validate(byte[] p0, DraneZo.Security.ValidationOptions p1, out DraneZo.Security.ValidationResult p2);

    /// <summary>
    /// This is the same as the overload above, but it also takes an X509Certificate2 before the
    /// options.
    /// </summary>
    bool Validate(byte[] p0, System.Security.Cryptography.X509Certificates.X509Certificate2 p1, DraneZo.Security.ValidationOptions p2, out DraneZo.Security.ValidationResult p3);

    DraneZo.Security.SignatureAlgorithmInfo GetAlgorithmInfo();
}
/// <summary>
/// It builds an fpw from a string-to-string dictionary.
/// </summary>
internal interface IFontFactory2
{
    fpw CreateFont(System.Collections.Generic.Dictionary<string, string> p0);
}
/// <summary>
/// Every method returns IPathBuilder2, so calls can be chained, as in
/// builder.SetLineWidth(1).Stroke().Close().
/// </summary>
internal interface IPathBuilder2 : IGraphicsStateProvider
{
    IPathBuilder2 Close();

    IPathBuilder2 Stroke();

    IPathBuilder2 CurveTo(double p0, double p1, double p2, double p3, double p4, double p5);

    IPathBuilder2 SetLineWidth(double p0);

    IPathBuilder2 SetColor(LineCapValue p0);

    IPathBuilder2 SetFont(LineJoinValue p0);

    IPathBuilder2 RotateBy(double p0);

    /// <summary>
    /// SetDash takes an array of doubles together with one further double.
    /// </summary>
    IPathBuilder2 SetDash(double[] p0, double p1);

    IPathBuilder2 Transform(rx p0);

    IPathBuilder2 ScaleBy(double p0);

    IPathBuilder2 ShowText(string p0);
}
/// <summary>
/// Which Create overload runs is chosen at compile time by the argument's static type: tov, joz or
/// umi. All three return ihd.
/// </summary>
internal interface IElementFactory2
{
    ihd Create(tov p0);

    ihd Create(joz p0);

    ihd Create(umi p0);

    INamedValueHolder CreateStyle(jnu p0);

    bzd CreateShape(vpt p0);

    ahk CreateElement(aavo p0);

    kwv CreatePen(zza p0);

    cmr CreateDefault();
}
/// <summary>
/// This is a large disposable contract. It links each node to a parent, a previous node, a next
/// node, an owner and a root owner. Many of its properties are typed BreakMode, and some of these
/// have no setter, such as the border, fill, padding and text nodes.
/// </summary>
internal interface INode : System.IDisposable
{
    mcu.mcw GetMode();

    void SetMode(mcu.mcw p0);

    INode GetParent();

    void SetParent(INode p0);

    System.Collections.Generic.IEnumerable<INode> GetChildNodes();

    /// <summary>
    /// The opacity is nullable, so null is a state separate from every float value.
    /// </summary>
    System.Nullable<float> GetOpacity();

    void SetOpacity(System.Nullable<float> p0);

    BreakMode GetFontNode();

    void SetFontNode(BreakMode p0);

    BreakMode GetBorderNode();

    BreakMode GetFillNode();

    BreakMode GetStrokeNode();

    void SetStrokeNode(BreakMode p0);

    BreakMode GetShadowNode();

    void SetShadowNode(BreakMode p0);

    BreakMode GetMarginNode();

    void SetMarginNode(BreakMode p0);

    BreakMode GetPaddingNode();

    BreakMode GetTextNode();

    BreakMode GetLinkNode();

    void SetLinkNode(BreakMode p0);

    mcu.ScopeRequest GetAlignment();

    void SetAlignment(mcu.ScopeRequest p0);

    /// <summary>
    /// GetItems and SetItems exchange an IList&lt;INode&gt;.
    /// </summary>
    System.Collections.Generic.IList<INode> GetItems();

    void SetItems(System.Collections.Generic.IList<INode> p0);

    BreakMode GetHeaderNode();

    void SetHeaderNode(BreakMode p0);

    BreakMode GetFooterNode();

    BreakMode GetContentNode();

    StyleDeclaration GetStyle();

    void SetStyle(StyleDeclaration p0);

    StyleDeclaration GetSize();

    void SetSize(StyleDeclaration p0);

    BreakMode GetWidthNode();

    void SetWidthNode(BreakMode p0);

    int GetIndex();

    void SetIndex(int p0);

    int GetDepth();

    void SetDepth(int p0);

    bool IsVisible();

    void SetVisible(bool p0);

    bool IsEnabled();

    bool IsLocked();

    bool IsSelected();

    void SetSelected(bool p0);

    bool IsExpanded();

    bool IsHovered();

    bool IsFocused();

    bool IsDirty();

    void SetDirty(bool p0);

    bool IsClipped();

    void SetClipped(bool p0);

    bool IsActive();

    bool IsPrinted();

    bool IsAnnotation();

    void SetAnnotation(bool p0);

    bool IsRotated();

    bool IsFlipped();

    bool IsLocal();

    void SetLocal(bool p0);

    bool IsBold();

    bool IsItalic();

    void SetItalic(bool p0);

    BreakMode GetBackground();

    void SetBackground(BreakMode p0);

    BreakMode GetForeground();

    void SetForeground(BreakMode p0);

    vyv GetEffect();

    void SetEffect(vyv p0);

    wvw GetClip();

    void SetClip(wvw p0);

    ucq GetFilter();

    void SetFilter(ucq p0);

    ltf GetAnimation();

    void SetAnimation(ltf p0);

    BreakMode GetLineNode();

    BreakMode GetArrowNode();

    void SetArrowNode(BreakMode p0);

    BreakMode GetDashNode();

    void SetDashNode(BreakMode p0);

    BreakMode GetCapNode();

    void SetCapNode(BreakMode p0);

    BreakMode GetJoinNode();

    BreakMode GetMiterNode();

    void SetMiterNode(BreakMode p0);

    BreakMode GetOutlineNode();

    void SetOutlineNode(BreakMode p0);

    BreakMode GetGlowNode();

    void SetGlowNode(BreakMode p0);

    BreakMode GetReflectionNode();

    void SetReflectionNode(BreakMode p0);

    BreakMode GetBlurNode();

    void SetBlurNode(BreakMode p0);

    BreakMode GetSoftEdgeNode();

    BreakMode GetBevelNode();

    BreakMode GetScene3DNode();

    BreakMode GetShape3DNode();

    void SetShape3DNode(BreakMode p0);

    BreakMode GetPictureNode();

    void SetPictureNode(BreakMode p0);

    BreakMode GetTableNode();

    void SetTableNode(BreakMode p0);

    BreakMode GetCellNode();

    System.Tuple<string, string> GetNameValuePair();

    BreakMode GetRowNode();

    void SetRowNode(BreakMode p0);

    BreakMode GetColumnNode();

    void SetColumnNode(BreakMode p0);

    ScopeKey GetTextFrame();

    void SetTextFrame(ScopeKey p0);

    BreakMode GetParagraphNode();

    void SetParagraphNode(BreakMode p0);

    ComponentFactory GetRunNode();

    void SetRunNode(ComponentFactory p0);

    string GetText();

    void SetText(string p0);

    BreakMode GetHyperlinkNode();

    void SetHyperlinkNode(BreakMode p0);

    bool IsBulleted();

    void SetBulleted(bool p0);

    OverflowMode GetBullet();

    void SetBullet(OverflowMode p0);

    OverflowMode GetNumbering();

    void SetNumbering(OverflowMode p0);

    BreakMode GetHeightNode();

    void SetHeightNode(BreakMode p0);

    tsp GetTabStops();

    bool IsWrapped();

    void SetWrapped(bool p0);

    /// <summary>
    /// GetNextNode has no setter here, while the previous node has both a getter and a setter.
    /// </summary>
    INode GetNextNode();

    System.Type[] GetTypes();

    /// <summary>
    /// Move has five overloads that take from zero to four arguments: up to two floats, followed by
    /// up to two bools.
    /// </summary>
    void Move();

    void Move(float p0);

    void Move(float p0, float p1);

    void Move(float p0, float p1, bool p2);

    void Move(float p0, float p1, bool p2, bool p3);

    ysd GetOffsetNode();

    void SetOffsetNode(ysd p0);

    ysd GetScaleNode();

    void SetScaleNode(ysd p0);

    ysd GetRotationNode();

    void SetRotationNode(ysd p0);

    ysd GetSkewNode();

    void SetSkewNode(ysd p0);

    veu GetPivotNode();

    void SetPivotNode(veu p0);

    /// <summary>
    /// The CreateMatrix, CreateScale, CreateIdentity, CreateInverse and CreateTransform calls all
    /// return raw.
    /// </summary>
    raw CreateMatrix(BreakMode p0, BreakMode p1, BreakMode p2, BreakMode p3);

    raw CreateScale(float p0);

    raw CreateIdentity();

    raw CreateInverse();

    raw CreateTransform();

    IDrawingContext2 GetRectNode();

    void SetRectNode(IDrawingContext2 p0);

    BreakMode GetLeftNode();

    void SetLeftNode(BreakMode p0);

    BreakMode GetTopNode();

    void SetTopNode(BreakMode p0);

    BreakMode GetRightNode();

    void SetRightNode(BreakMode p0);

    BreakMode GetBottomNode();

    void SetBottomNode(BreakMode p0);

    BreakMode GetCornerNode();

    void SetCornerNode(BreakMode p0);

    bool IsClosed();

    void SetClosed(bool p0);

    float GetStrokeWidth();

    void SetStrokeWidth(float p0);

    BreakMode GetStartNode();

    void SetStartNode(BreakMode p0);

    float GetEndValue();

    void SetEndValue(float p0);

    float GetStartValue();

    void SetStartValue(float p0);

    System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> GetAttributes();

    void SetAttributes(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> p0);

    INode GetPreviousNode();

    void SetPreviousNode(INode p0);

    INode GetOwnerNode();

    void SetOwnerNode(INode p0);

    /// <summary>
    /// The clip bounds are a nullable RectangleF, so null is distinct from an empty rectangle.
    /// </summary>
    System.Nullable<System.Drawing.RectangleF> GetClipBounds();

    void SetClipBounds(System.Nullable<System.Drawing.RectangleF> p0);

    System.Tuple<float, float> GetAnchor();

    void SetAnchor(System.Tuple<float, float> p0);

    INode GetRootOwner();

    void SetRootOwner(INode p0);
}
/// <summary>
/// This interface extends IThemeApplier. Its filters are read and replaced as a whole
/// List&lt;IBuilderChain&gt;, while WriteContent takes a single IBuilderChain.
/// </summary>
internal interface IPageContentWriter : IThemeApplier
{
    Defaults WriteContent(IGlyphLookup p0, IBuilderChain p1);

    IPageContentWriter GetWriter();

    System.Collections.Generic.List<IBuilderChain> GetFilters();

    void SetFilters(System.Collections.Generic.List<IBuilderChain> p0);
}
/// <summary>
/// T is constrained to atc, but the parameter is typed atc and not T, so any atc can be passed. The
/// result is a ukh&lt;T&gt;.
/// </summary>
internal delegate ukh<T> TypedConverter<T>(atc p0) where T : atc;
/// <summary>
/// Both methods take an Action&lt;object&gt;. Dequeue receives an action instead of returning one.
/// </summary>
internal interface IActionQueue
{
    void Enqueue(System.Action<object> p0);

    void Dequeue(System.Action<object> p0);
}
/// <summary>
/// The enum has explicit values from 0 to 3. AsyncGenerator (3) numerically equals Async (1)
/// combined bitwise with Generator (2).
/// </summary>
internal enum FunctionKind : int
{
    Normal = 0,
    Async = 1,
    Generator = 2,
    AsyncGenerator = 3,
}
/// <summary>
/// The enum has explicit values from 0 to 2, so Pad is the default value.
/// </summary>
internal enum WrapMode : int
{
    Pad = 0,
    Repeat = 1,
    Reflect = 2
}
internal interface IMemoryStreamHolder
{
    System.IO.Stream GetStream();

    void SetStream(System.IO.Stream p0);
}
/// <summary>
/// Length is a long, and GetKey also takes a long index.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ExposedAttribute]
[BindingNameAttribute("Storage")]
[Attribute2((IAttributeValue2)3)]
internal interface IStorage
{
    /// <summary>
    ///   Returns the number of key/value pairs currently present in the list associated with the object.
    /// </summary>
    [BindingNameAttribute("length")]
    long Length {
        get;
    }

    /// <summary>
    ///   Returns the name of the nth key in the list, or null if n is greater than or equal to the number of key/value pairs in the object.
    /// </summary>
    [BindingNameAttribute("key")]
    string GetKey(long p0);

    /// <summary>
    ///   Returns the current value associated with the given key, or null if the given key does not exist in the list associated with the object.
    /// </summary>
    [BindingNameAttribute("getItem")]
    string GetItem(string p0);

    /// <summary>
    ///   Sets the value of the pair identified by key to value, creating a new key/value pair if none existed for key previously.
    /// </summary>
    [BindingNameAttribute("setItem")]
    void SetItem(string p0, string p1);

    /// <summary>
    ///   Removes the key/value pair with the given key from the list associated with the object, if a key/value pair with the given key already exists.
    /// </summary>
    [BindingNameAttribute("removeItem")]
    void RemoveItem(string p0);

    /// <summary>
    ///   Removes all key/value pairs, if there are any.
    /// </summary>
    [BindingNameAttribute("clear")]
    void Clear();
}
/// <summary>
/// GetEntries is generic in TKey and TValue but returns object, so callers must cast the result.
/// </summary>
internal interface IKeyedCollection : IValueReader, axh
{
    object GetEntries<TKey, TValue>();

    object GetSource();
}
internal interface IBinder3
{
    IPatternMatcher Bind(uex p0, int p1);
}
/// <summary>
/// This interface extends INode, so every implementer must also supply the whole node contract and
/// IDisposable. The duration, delay and repeat count are ints.
/// </summary>
internal interface IAnimatedNode : ahp, IScopeBuilder, INode, System.IDisposable
{
    int GetDuration();

    void SetDuration(int p0);

    BreakMode GetTimingNode();

    void SetTimingNode(BreakMode p0);

    bool IsAutoReverse();

    void SetAutoReverse(bool p0);

    int GetRepeatCount();

    void SetRepeatCount(int p0);

    int GetDelay();

    void SetDelay(int p0);

    BreakMode GetEffectNode();

    void SetEffectNode(BreakMode p0);
}
/// <summary>
/// It takes three doubles and returns one double.
/// </summary>
internal interface IEasingFunction
{
    double Ease(double p0, double p1, double p2);
}
/// <summary>
/// The overload without a rectangle returns a bool. The overload that takes a
/// System.Drawing.Rectangle returns void.
/// </summary>
internal interface IImageDrawer : ITypeInfo
{
    bool DrawImage(IPropertyBag4 p0, System.Drawing.Image p1);

    void DrawImage(IPropertyBag4 p0, System.Drawing.Image p1, System.Drawing.Rectangle p2);
}
/// <summary>
/// The flags come back as a single byte.
/// </summary>
internal interface IHeaderInfo
{
    byte GetFlags();

    string GetTitle();

    string GetName();

    object GetValue();

    object GetDefault();

    vuw GetKind();
}
/// <summary>
/// This is an abstract class, so each subclass must override Execute.
/// </summary>
internal abstract class ActionBase
{
    public abstract void Execute(aou p0);
}
/// <summary>
/// GetName returns a JsValueKind, not a string.
/// </summary>
internal interface IHandlerFactory2
{
    JsValueKind GetName();

    uxf GetHandler();
}
/// <summary>
/// Start has one overload with no argument and one that takes an int. Log and Trace each take an
/// object with one or two strings. The elapsed value is a long.
/// </summary>
internal interface ITimer
{
    long GetElapsed();

    object GetState();

    void Start();

    void Start(int p0);

    void Stop();

    void Reset();

    void Log(object p0, string p1);

    void Log(object p0, string p1, string p2);

    void Trace(object p0, string p1);

    void Trace(object p0, string p1, string p2);
}
internal interface IDisposeHook
{
    void OnDispose();
}
/// <summary>
/// T is constrained to reference types.
/// </summary>
internal interface IGenericRepository<T> : IItemSource<T> where T : class
{
    ProgressReporter<T> GetRepository();

    void SetRepository(ProgressReporter<T> p0);
}
internal interface ISerializer
{
    void Serialize(PathNode p0);
}
/// <summary>
/// The package stream is disposable. It opens separate streams for reading, writing and entries,
/// and Compress takes a compressor, a dictionary and a target stream.
/// </summary>
internal interface IPackageStream : System.IDisposable
{
    void AddEntry(ChangeHandler p0);

    void RemoveEntry(ChangeHandler p0);

    System.IO.Stream OpenRead();

    System.IO.Stream OpenWrite();

    IPdfDictionary GetDictionary();

    long GetLength();

    System.IO.Stream OpenEntry();

    void Compress(ICompressor p0, IPdfDictionary p1, System.IO.Stream p2);
}
/// <summary>
/// The second overload adds a float argument.
/// </summary>
internal interface IPathRenderer
{
    void Render(IPathBuilder p0);

    void Render(IPathBuilder p0, float p1);
}
/// <summary>
/// This interface adds access to the whole content as a byte array on top of IStreamSource2.
/// </summary>
internal interface IByteSource : IStreamSource2
{
    byte[] GetBytes();
}
/// <summary>
/// The enum has six explicit values from 0 to 5, and NON_JOINING (0) is the default.
/// </summary>
internal enum JoiningType : int
{
    NON_JOINING = 0,
    JOIN_CAUSING = 1,
    DUAL_JOINING = 2,
    LEFT_JOINING = 3,
    RIGHT_JOINING = 4,
    TRANSPARENT = 5,
}
internal interface ICounter2
{
    int GetCount();

    void SetCount(int p0);
}
internal interface IContextInfo
{
    ayy GetScope();

    sjn GetSettings();

    int GetDepth();

    iz GetLocation();
}
/// <summary>
/// This interface adds only a URL getter to IStreamSource2.
/// </summary>
internal interface INamedItem : IStreamSource2
{
    /// <returns> item url </returns>
    string GetUrl();
}
/// <summary>
/// The synchronous and asynchronous copy calls both produce a long. ReadInto takes the IPage by
/// ref, so the implementer may replace the caller's reference.
/// </summary>
internal interface IStreamCopier
{
    System.Threading.Tasks.Task<long> CopyAsync(IByteSink p0, IPage p1);

    long Copy(IByteSink p0, IPage p1);

    void ReadInto(IStreamTokenReader p0, ref IPage p1);
}
