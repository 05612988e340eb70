/*
 * Contracts for a PDF-style document model: activation, message writing, a content stream buffer
 * that stores, finds and edits elements and ranges, document state accessors, profile lookup and
 * an XML writer context. One abstract class re-declares two inherited members as abstract, so its
 * subclasses must implement them again.
 */
using System.Xml;

internal interface IActivatable : IPdfObject
{
    bool IsActive();
    void SetActive(bool active);
}

internal interface IMessageWriter
{
    void WriteInfo(string message);
    void WriteError(string message);
}

internal interface IResettable4
{
    void Reset();
}

internal interface IValueHolder5
{
    object GetValue();
    void SetMessageSink(IMessageSink sink);
}

/// <summary>
/// Elements are addressed three ways: by object, by index, or by start and length. ContentRange
/// forms of Create, Find and Remove cover the start-and-length case.
/// </summary>
internal interface IContentStreamBuffer
{
    IHeaderTable GetGraphicsState();
    ResourceDictionary GetResources();
    void Append(IContentElement element);
    IContentElement Duplicate(IContentElement element);
    void Assign(IContentElement element, int index);
    void Remove(IContentElement element);
    void Append(ISparseArray array);
    void Clear();
    IContentElement Create(int start, int length);
    IContentElement Create(int start, int length, bool register);
    ISparseArray PeekAt(int index);
    void Reset();
    void RemoveAt(int index);
    bool Contains(IContentElement element);
    int Count();
    int Capacity();
    void Flush();
    DraneZo.Document GetDocument();
    int IndexOf(int position);
    ContentRange Find(int start, int length);
    ContentRange Find(IContentElement element);
    IContentElement Create(ContentRange range);
    void Assign(int start, int length, int value);
    void Remove(ContentRange range);
    bool IsRegistered(IContentElement element);
    void Register(IContentElement element, bool register);
    ContentRange[] ToArray();
    bool IsEmpty();
    void SetVisible(bool visible);
    bool IsVisible();
    void SetEnabled(bool enabled);
    bool IsReadOnly();
    void SetReadOnly(bool readOnly);
    ResourceDictionary GetRoot();
    void Insert(ContentRange range);
    void Sort();
    IPdfObject Slice(int start, int length);
    void Replace(int start, int length, IPdfObject value);
}

/// <summary>
/// abstract override turns the base class's virtual or abstract GetEntryIndex and WriteEntry back
/// into abstract members. Every concrete subclass must supply its own, even if EntryHandlerBase
/// already had bodies.
/// </summary>
internal abstract class ObjectReaderBase : EntryHandlerBase
{
    public abstract override int GetEntryIndex(string name);
    public abstract override void WriteEntry(IGraphicsState state);
}

internal interface IPdfDocumentState
{
    DraneZo.PdfFormat GetFormat();
    DraneZo.Document GetDocument();
    bool IsEncrypted();
    bool IsOptimized();
    IContentStreamBuffer GetBuffer();
    DraneZo.PdfFormatConversionOptions GetConversionOptions();
    ComplianceProfile GetProfile();
    IRenderer2 GetMetadata();
    IFlagHolder GetPageLayout();
    SignatureCollection GetSignatures();
    FormFieldCollection GetFormFields();
}

internal interface IProfileProvider
{
    IValueSetter4 GetProfile(ProfileKey key);
}

internal interface IFlushable2
{
    void Flush();
}

internal interface IRangeSource
{
    ValueRange GetRange();
}

internal interface IContentAppender
{
    void Append(ContentOperator contentOperator);
    void Apply(ContentOperation operation);
}

internal interface INodeProvider
{
    ITextComposer GetNode();
}

/// <summary>
/// Mutable holder with public fields. Key and Value are typed as object, so callers cast on read,
/// and Index is a plain int with no range enforced here.
/// </summary>
internal sealed class ResourcePair
{
    public object Key;
    public object Value;
    public int Index;
}

internal interface IIndexed
{
    int GetIndex();
    void SetIndex(int index);
}

/// <summary>
/// Paired getters and setters for the document, the XmlTextWriter and the argument array, plus two
/// read-only status checks.
/// </summary>
internal interface IXmlDocumentWriter
{
    DraneZo.Document GetDocument();
    void SetDocument(DraneZo.Document document);
    XmlTextWriter GetXmlWriter();
    void SetXmlWriter(XmlTextWriter writer);
    object[] GetArguments();
    void SetArguments(object[] arguments);
    bool IsStarted();
    bool IsFinalized();
}
