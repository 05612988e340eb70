/// <summary>
/// Declares contracts with no bodies, so each interface fixes only the signatures an implementing
/// class must supply in full. Several contracts lead into one another: MatchOptions exposes its
/// page tree as an ISegmentCollection, whose GetTail yields a PdfIntegerValue. Likewise,
/// IRuleSource hands back an IRangeInfo whose node reference is an IDocumentOptions, the same type
/// its rules use. Sessions and lists pair adding with removing, as with Attach and Detach or
/// AddRange and RemoveRange. Interfaces that extend others, such as IConverter and INodeCollection,
/// oblige an implementer to satisfy every inherited member as well.
/// </summary>
internal interface IFloatTransform
{
    /// <summary>
    /// Results land in the caller's output array. That array is passed by value, not by ref, so an
    /// implementation cannot resize or replace it, and the caller must size it beforehand.
    /// </summary>
    void Transform(float[] input, float[] output);
    float[] GetValues();
}

internal interface IRenderSession
{
    void Start();
    bool IsActive();
    bool IsPaused();
    SessionState GetSession();
}

internal interface ITextWriter
{
    void Write(string text);
}

internal interface IXmpField
{
    IXmpField Clone();
    IXmpField Combine(IXmpField other);
    DraneZo.XmpFieldType ParseField(System.Xml.XmlNode node);
}

internal interface INamedValueCollection
{
    /// <summary>
    /// Lookup takes both a namespace URI and a name, so two entries that share a name in different
    /// namespaces can be told apart. GetAll returns the whole set as a list.
    /// </summary>
    NamedValue Lookup(string namespaceUri, string name);
    System.Collections.Generic.IList<NamedValue> GetAll();
}

internal interface ISegmentCollection
{
    IPdfContentItem GetSegment(int index);
    IPdfContentItem GetSegmentAt(int index);
    bool HasSegment(int index);
    IPdfContentItem GetHead();
    PdfIntegerValue GetTail();
}

internal interface IRangeInfo
{
    IDocumentOptions GetNodeRef();
    string GetText();
}

internal interface IDocumentSession
{
    string GetTitle();
    void Load(System.IO.Stream stream);
    void Reset();
    DocumentSettings GetSettings();
    void Apply(EmitOptions options);
    bool IsDirty();
    void SetCulture(System.Globalization.CultureInfo culture);
    void Configure(ITextInfo info);
    /// <summary>
    /// Attach and Detach take the same SessionListener type, so a listener added here can later be
    /// removed. The two Register overloads are told apart only by argument type.
    /// </summary>
    void Attach(SessionListener listener);
    void Register(SessionHandler handler);
    void Register(SessionResolver resolver);
    void Detach(SessionListener listener);
}

/// <summary>
/// Any converter must also implement the three inherited interfaces. Convert wraps its output in
/// ConversionResult&lt;TOutput&gt; rather than returning the bare value.
/// </summary>
internal interface IConverter<TInput, TOutput> : IScriptEvaluator, IKeyedValueFactory, IDataMap
{
    ConversionResult<TOutput> Convert(TInput value);
}

internal interface IOperatorSource : IBaseWriter
{
    void Subscribe(object source, IOperatorSink sink);
    void SubscribeRange(object source, int start, int count, IOperatorSink sink);
}

internal interface IChildProvider
{
    System.Collections.Generic.IList<IPdfObject> GetChildren();
    ColorSpaceKind GetChildProvider();
}

/// <summary>
/// Extends IDisposable, so implementations also provide Dispose and can sit in a using statement
/// alongside the explicit Close.
/// </summary>
internal interface MatchOptions : System.IDisposable
{
    ISaveableDocument GetSaveable();
    IHtmlElement GetWriter();
    ISegmentCollection GetPageTree();
    ISettingsStore GetMetadata();
    bool IsEncrypted();
    void SetEncrypted(bool value);
    double GetScale();
    INodeList3 GetSecurityInfo();
    DocumentOutline GetOutline();
    void Open(string fileName);
    void Open(string fileName, string password, DraneZo.Security.ICustomSecurityHandler securityHandler);
    void Save();
    void Save(DraneZo.SaveOptions options);
    void Save(string fileName);
    void Save(string fileName, DraneZo.SaveOptions options);
    void Save(System.IO.Stream stream);
    void Save(System.IO.Stream stream, DraneZo.SaveOptions options);
    /// <summary>
    /// The asynchronous saves follow the synchronous overloads by destination and options, each
    /// adding a CancellationToken and returning a Task.
    /// </summary>
    System.Threading.Tasks.Task SaveAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(string fileName, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(string fileName, DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(System.IO.Stream stream, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(System.IO.Stream stream, DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    /// <summary>
    /// Success comes back as the bool, while the detailed ValidationResult comes back through the
    /// out parameter, which C# requires every implementation to assign before returning.
    /// </summary>
    bool Verify(ISignatureHandler handler, INodeList3 items, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
    void Encrypt(string name, ISignatureHandler handler, SignatureRequest request, System.IO.Stream certificate, string password);
    /// <summary>
    /// Same operation as the overload above, but the certificate arrives as a loaded
    /// X509Certificate2 instead of a stream plus its password.
    /// </summary>
    void Encrypt(string name, ISignatureHandler handler, SignatureRequest request, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate);
    void ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword);
    void Decrypt();
    void Open(System.IO.Stream stream);
    void Open(System.IO.Stream stream, string password, DraneZo.Security.ICustomSecurityHandler securityHandler);
    void Close();
    System.IO.Stream GetStream();
    IAttributeMap3 GetDocumentInfo();
}

internal interface IBindingResolver
{
    /// <summary>
    /// Eight overloads cover four spec types, each paired with either a string or a LocaleRef
    /// value. The compiler picks one from the static types of the second and third arguments.
    /// </summary>
    ResolvedValue ResolveBinding(BindingContext context, LayoutSpec spec, string value);
    ResolvedValue ResolveBinding(BindingContext context, LayoutSpec spec, LocaleRef locale);
    ResolvedValue ResolveBinding(BindingContext context, PaintSpec spec, string value);
    ResolvedValue ResolveBinding(BindingContext context, PaintSpec spec, LocaleRef locale);
    ResolvedValue ResolveBinding(BindingContext context, StyleRules rules, string value);
    ResolvedValue ResolveBinding(BindingContext context, StyleRules rules, LocaleRef locale);
    ResolvedValue ResolveBinding(BindingContext context, FillSpec spec, string value);
    ResolvedValue ResolveBinding(BindingContext context, FillSpec spec, LocaleRef locale);
}

internal interface IContextHolder
{
    void SetContext(ResultState state);
    ResultState GetContext();
}

internal interface IFieldDescriptor
{
    string GetName();
    bool IsReadOnly();
    System.Type GetFieldType();
    System.Type GetDeclaringType();
    void SetFieldType(System.Type type);
    int GetOrder();
    void SetOrder(int order);
    ScalarStyle GetAttributes();
    void SetAttributes(ScalarStyle attributes);
    T GetAttribute<T>() where T : System.Attribute;
    IMetaInfo GetValue(object target);
    void SetValue(object target, object value);
}

internal interface IDescriptorSource
{
    DescriptorInfo GetDescriptor();
}

/// <summary>
/// Listing both generic and non-generic IEnumerable means an implementer supplies both
/// GetEnumerator methods. The indexer adds lookup by string name.
/// </summary>
internal interface INodeCollection : IItemCollection3, System.Collections.Generic.IEnumerable<IXmpField2>, System.Collections.IEnumerable, IXmlSettings, IXmpField2, IXmlNodeHelper
{
    IXmpField2 this[string name]
    {
        get;
    }
}

internal interface IElementFactory
{
    FontHandle Create(FontRequest request);
}

internal interface IRuleSource : IIndexTracker
{
    IDocumentOptions GetRuleAt(int index);
    IDocumentOptions GetRule(int index);
    IRangeInfo GetSource();
    string GetSlice(int start, int end);
    string GetSlice(IDocumentOptions start, IDocumentOptions end);
}

internal interface ICheckableCollection : IElementCollection, IXmlNodeAccessor
{
    bool IsChecked();
}

internal interface IMemberAccessor<TContext>
{
    bool TryGetValue(IMetaInfo member, TContext context);
    bool Matches(IMetaInfo member, IMetaInfo other, TContext context);
    bool Matches(IFieldDescriptor field, IMetaInfo other, TContext context);
    void SetValue(IMetaInfo member, TContext context);
    void ConvertAndSet(IMetaInfo member, System.Type sourceType, System.Type targetType, TContext context);
    void Assign(IMetaInfo member, TContext context);
    void AssignAs(IMetaInfo member, System.Type type, TContext context);
    void Store(IMetaInfo member, TContext context);
}

internal interface IReadyCheck
{
    bool IsReady();
}

internal interface IBufferedList
{
    void AddObserver(ListObserver observer);
    void AddRange(System.Collections.Generic.List<IRequestChannel> channels);
    void RemoveRange(System.Collections.Generic.List<IRequestChannel> channels);
    int GetCount();
    void SetCapacity(int capacity);
}

internal interface IScopeHandler
{
    void Enter();
    void Exit();
}

internal interface IItemFactory
{
    IRangeMatcher CreateItem(ItemContext context, int index);
}

/// <summary>
/// Because ToString is redeclared here, a class's public override of object.ToString already
/// satisfies this member.
/// </summary>
internal interface PdfIntegerValue : IPdfObject
{
    int ToInt32();
    uint ToUInt32();
    double ToDouble();
    long ToInt64();
    float ToSingle();
    double ToDoubleExact();
    void SetDouble(double value);
    string ToString();
}

internal interface IQueuedRetryable<T> : IRetryable<T> where T : class
{
    Callback<T> GetCallback();
    void SetCallback(Callback<T> callback);
    WorkQueue<T> GetQueue();
    void SetQueue(WorkQueue<T> queue);
}

internal interface ICursor
{
    long GetCount();
    object GetCurrent();
    /// <summary>
    /// Seek has a parameterless form and one taking an int position. Bind and Unbind each come with
    /// and without an extra value string.
    /// </summary>
    void Seek();
    void Seek(int position);
    void Pause();
    void Resume();
    void Bind(object target, string name);
    void Bind(object target, string name, string value);
    void Unbind(object target, string name);
    void Unbind(object target, string name, string value);
}
