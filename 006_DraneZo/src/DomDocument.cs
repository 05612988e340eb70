/*
 * Implements the document node of a DOM tree: it starts loads through a request pipeline, creates
 * elements, attributes, text and other nodes, finds and traverses nodes, and exposes event
 * subscriptions that map onto AddEventListener. Every Load, LoadAsync and Request overload ends in
 * Pipeline.SendAsync. The void overloads return without awaiting what SendAsync starts, while the
 * async ones await its task. Session supplies the configuration used to intern names, the window
 * behind Location and DefaultView, the scheduler stopped on dispose, and the render state that
 * runs selector queries. Implementation doubles as the node factory through GetDomFactory, so
 * Pipeline, Session and Implementation must be set before content is loaded or nodes are created.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// The document represents whole HTML file.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("Document")]
[Scope(ElementKind.Document)]
internal partial class DomDocument : Node4, IDomTreeFactory, IExpressionEvaluator, IEventFactory, INodeFactory2, IElementTraversal, IElementLookup, IStyleSheetHost, IDomTree
{
    internal ulong Revision;

    /// <summary>
    /// Shared context for this document: it supplies the name configuration, the window, the
    /// scheduler and the render state, and it is returned as Context. Dispose2 disposes it together
    /// with the document.
    /// </summary>
    internal readonly DocumentSession2 Session;

    private readonly IResourceHandle environment;

    /// <summary>
    /// Stored and returned by StrictErrorChecking; nothing else in this class reads it.
    /// </summary>
    private bool strictErrorChecking;

    /// <summary>
    /// Compared with the Config2 tokens to decide whether CreateElement and CreateAttribute
    /// lowercase names. ContentType converts it to and from a string.
    /// </summary>
    internal MediaType MimeType;

    /// <summary>
    /// CharacterSet reads its WebName, so it must be non-null before CharacterSet, Charset or
    /// InputEncoding is read.
    /// </summary>
    internal Encoding TextEncoding;

    /// <summary>
    /// Write and WriteLn do nothing while this is null; GetOutputSink calls it without a null
    /// check.
    /// </summary>
    internal RenderingOperation Output;

    private readonly CookieContainer cookies;

    /// <summary>
    /// Cache filled on the first GetDomFactory call.
    /// </summary>
    private IAnnotationFactory domFactory;

    private readonly IStyleSheetCollection styleSheets;

    /// <summary>
    /// Value returned by ReadyState. SetReadyState replaces it and then dispatches an event.
    /// </summary>
    private String readyState;

    internal IStyleLink ActiveLink;

    internal IStyleLink PendingFlag;

    internal int NestingLevel;

    private Url sourceUrl;

    internal readonly Flags2 Flags;

    /// <summary>
    /// Target of every load and request overload, so it must be assigned before the first load.
    /// </summary>
    internal RequestSenderBase Pipeline;

    private IDomImplementation implementation;

    private DocumentLocator locator;

    /// <summary>
    /// CreateNodeIterator adds each iterator it creates to this list, taken from the root's owning
    /// document.
    /// </summary>
    private SiblingWalker.SiblingWalkerList mutationObservers;

    /// <summary>
    /// Checked and acquired by Dispose2 to stop repeated or nested disposal.
    /// </summary>
    private readonly ScopeGuard disposeGuard;

    /// <summary>
    /// The convenience overloads pass CancellationToken.None. That token can never be canceled, so
    /// these loads cannot be stopped through a token.
    /// </summary>
    public void Load(String address)
    {
        Load(address, CancellationToken.None);
    }

    public void Load(Url source)
    {
        Load(source, CancellationToken.None);
    }

    public void Load(String content, String baseUri)
    {
        Load(content, baseUri, CancellationToken.None);
    }

    public void Load(String content, Url baseUri)
    {
        Load(content, baseUri, CancellationToken.None);
    }

    public void Load(Stream stream, String baseUri)
    {
        Load(stream, baseUri, CancellationToken.None);
    }

    public void Load(Stream stream, Url baseUri)
    {
        Load(stream, baseUri, CancellationToken.None);
    }

    /// <summary>
    /// With CancellationToken.None, the cancellation check in the token overload replaces a
    /// non-cancelable request token with another non-cancelable one, so the request's own
    /// cancellation stays in effect.
    /// </summary>
    public void Load(HttpRequestOptions request)
    {
        Load(request, CancellationToken.None);
    }

    /// <summary>
    /// Forwards to the token overload with a token that can never be canceled.
    /// </summary>
    internal CompletionArgs Request(ResponseWrapper response)
    {
        return Request(response, CancellationToken.None);
    }

    /// <summary>
    /// Relative addresses resolve against the current directory with a separator appended. For
    /// example, a current directory of /srv/app gives the base /srv/app/, and "page.html" then
    /// refers to a file inside that directory.
    /// </summary>
    public void Load(String address, CancellationToken cancellationToken)
    {
        FileInputSource input = new FileInputSource(address, String.Concat(Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar.ToString()));
        // The file source is converted to a Url explicitly and then follows the same path as
        // Load(Url, CancellationToken).
        Load((Url)input, cancellationToken);
    }

    /// <summary>
    /// Starts the send and returns at once. The result of SendAsync is discarded, so completion and
    /// errors are not observed here.
    /// </summary>
    public void Load(Url source, CancellationToken cancellationToken)
    {
        Pipeline.SendAsync(source, cancellationToken);
    }

    /// <summary>
    /// Unlike the void Load overloads, this awaits the task of the started send.
    /// ConfigureAwait(false) means the continuation does not return to the caller's synchronization
    /// context.
    /// </summary>
    public async Task LoadAsync(String address, CancellationToken cancellationToken)
    {
        await Pipeline.SendAsync(address, cancellationToken).GetTask().ConfigureAwait(false);
    }

    public async Task LoadAsync(Url source, CancellationToken cancellationToken)
    {
        await Pipeline.SendAsync(source, cancellationToken).GetTask().ConfigureAwait(false);
    }

    public async Task LoadAsync(String content, String baseUri, CancellationToken cancellationToken)
    {
        await Pipeline.SendAsync(content, baseUri, cancellationToken).GetTask().ConfigureAwait(false);
    }

    public async Task LoadAsync(String content, Url baseUri, CancellationToken cancellationToken)
    {
        await Pipeline.SendAsync(content, baseUri, cancellationToken).GetTask().ConfigureAwait(false);
    }

    public async Task LoadAsync(Stream stream, String baseUri, CancellationToken cancellationToken)
    {
        await Pipeline.SendAsync(stream, baseUri, cancellationToken).GetTask().ConfigureAwait(false);
    }

    public async Task LoadAsync(Stream stream, Url baseUri, CancellationToken cancellationToken)
    {
        await Pipeline.SendAsync(stream, baseUri, cancellationToken).GetTask().ConfigureAwait(false);
    }

    public async Task LoadAsync(HttpRequestOptions request, CancellationToken cancellationToken)
    {
        await Pipeline.SendAsync(request, cancellationToken).GetTask().ConfigureAwait(false);
    }

    /// <summary>
    /// Starts the load and returns without waiting. Use the matching LoadAsync overload to wait for
    /// the document.
    /// </summary>
    public void Load(String content, String baseUri, CancellationToken cancellationToken)
    {
        Pipeline.SendAsync(content, baseUri, cancellationToken);
    }

    public void Load(String content, Url baseUri, CancellationToken cancellationToken)
    {
        Pipeline.SendAsync(content, baseUri, cancellationToken);
    }

    public void Load(Stream stream, String baseUri, CancellationToken cancellationToken)
    {
        Pipeline.SendAsync(stream, baseUri, cancellationToken);
    }

    public void Load(Stream stream, Url baseUri, CancellationToken cancellationToken)
    {
        Pipeline.SendAsync(stream, baseUri, cancellationToken);
    }

    /// <summary>
    /// The given token is placed on the request only when the request's own cancellation cannot be
    /// canceled, so a cancelable token already on the request takes precedence. A null request
    /// skips this step and goes straight to the pipeline.
    /// </summary>
    public void Load(HttpRequestOptions request, CancellationToken cancellationToken)
    {
        if (request != null)
        {
            if (!request.GetCancellation().CanBeCanceled)
            {
                request.SetCancellation(cancellationToken);
            }
        }
        Pipeline.SendAsync(request, cancellationToken);
    }

    /// <summary>
    /// Applies the same precedence rule to the request inside the response. When response is null,
    /// both the request and the response reach SendAsync as null, and the pipeline's result is
    /// returned to the caller.
    /// </summary>
    internal CompletionArgs Request(ResponseWrapper response, CancellationToken cancellationToken)
    {
        if (response != null && response.GetRequest() != null)
        {
            if (!response.GetRequest().GetCancellation().CanBeCanceled)
            {
                response.GetRequest().SetCancellation(cancellationToken);
            }
        }
        return Pipeline.SendAsync(response != null ? response.GetRequest() : null, response, cancellationToken);
    }

    /// <summary>
    /// Returns the same configuration object that the name-interning calls in this class use
    /// through Session.
    /// </summary>
    internal NameTable5 GetFactory()
    {
        return Session.GetConfiguration();
    }

    /// <summary>
    /// A document has no owning document of its own, so this override reports null.
    /// </summary>
    public override DomDocument OwnerDocument => null;

    public IBrowsingContext Context => Session;

    [Tag("implementation")]
    public IDomImplementation Implementation
    {
        get
        {
            return implementation;
        }
        private set
        {
            implementation = value;
        }
    }

    /// <summary>
    /// Read through Session.Window on each access. DocumentURI and Origin derive from it, so all
    /// three need a session that has a window.
    /// </summary>
    [Tag("location")]
    public LocationProxy Location => Session.Window.Location2;

    [Tag("documentURI")]
    public String DocumentURI => Location.Href;

    [Tag("origin")]
    public String Origin => Location.Origin;

    public override string NodeName => Config2.Sentinels.Sentinel1.GetText();

    /// <summary>
    /// The type code that ImportNode and AdoptNode reject.
    /// </summary>
    public override ushort NodeType => 9;

    internal DocumentLocator GetLocator()
    {
        return locator;
    }

    internal void SetLocator(DocumentLocator value)
    {
        locator = value;
    }

    /// <summary>
    /// Maps the encoding's WebName through EncodingLookup. Charset and InputEncoding return the
    /// same value.
    /// </summary>
    [Tag("characterSet")]
    public String CharacterSet => EncodingLookup.GetPreferredName(TextEncoding.WebName);

    [Tag("charset")]
    public String Charset => CharacterSet;

    [Tag("inputEncoding")]
    public String InputEncoding => CharacterSet;

    /// <summary>
    /// Both accessors rely on the explicit conversions between MediaType and string.
    /// DocumentAccessors.SetContentType uses this setter.
    /// </summary>
    [Tag("contentType")]
    public String ContentType
    {
        get
        {
            return (string)MimeType;
        }
        internal set
        {
            MimeType = (MediaType)value;
        }
    }

    [Tag("readyState")]
    public String ReadyState => readyState;

    internal MediaType GetMimeType()
    {
        return MimeType;
    }

    /// <summary>
    /// Scans only the direct children and returns the first node with type 10, cast to
    /// DocumentTypeNode. Returns null when there is none.
    /// </summary>
    [Tag("doctype")]
    [Exposed]
    public DocumentTypeNode Doctype
    {
        get
        {
            foreach (Node4 node in Node4.NodeAccess.GetChildNodeList(this))
            {
                if (node.NodeType == 10)
                {
                    return (DocumentTypeNode)node;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Returns the first direct child with node type 1, cast to Element6, or null when the document
    /// has no element child. Later element children are never examined.
    /// </summary>
    [Tag("documentElement")]
    public Element6 DocumentElement
    {
        get
        {
            foreach (Node4 node in Node4.NodeAccess.GetChildNodeList(this))
            {
                if (node.NodeType == 1)
                {
                    return (Element6)node;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Builds a qualified name and passes it to the factory obtained from Implementation, so
    /// Implementation must already be set.
    /// </summary>
    [Tag("createElement")]
    public Element6 CreateElement(String tagName)
    {
        String namespaceUri = null;
        // For any of the three listed MIME types, the tag is lowercased and gets a fixed
        // namespace, so "DIV" becomes "div". For other types the name keeps its case and the
        // namespace stays null.
        if (Config2.Tokens.Token06 == MimeType || (Config2.Tokens.Token01 == MimeType || Config2.Tokens.Token11 == MimeType))
        {
            tagName = tagName.ToLowerInvariant();
            namespaceUri = Config2.MarkerKeys.MarkerKey1.GetText();
        }
        QualifiedName name = QualifiedName.Create(tagName, null, namespaceUri, Session.GetConfiguration());
        return GetDomFactory().CreateAnnotation(name, this);
    }

    /// <summary>
    /// No lowercasing here. QualifiedName.Parse splits the qualified name and pairs it with the
    /// given namespace, using the session configuration.
    /// </summary>
    [Tag("createElementNS")]
    public Element6 CreateElementNS(String namespaceUri, String qualifiedName)
    {
        QualifiedName name = QualifiedName.Parse(namespaceUri, qualifiedName, Session.GetConfiguration());
        return GetDomFactory().CreateAnnotation(name, this);
    }

    [Tag("createDocumentFragment")]
    public DocumentFragmentNode CreateDocumentFragment()
    {
        return new DocumentFragmentNode(this);
    }

    [Tag("createTextNode")]
    public TextNode5 CreateTextNode(String data)
    {
        return new TextNode5(data, this);
    }

    [Tag("createComment")]
    public CommentNode2 CreateComment(String data)
    {
        return new CommentNode2(data, this);
    }

    [Tag("createCDATASection")]
    public CDataSectionNode CreateCDATASection(String data)
    {
        return new CDataSectionNode(data, this);
    }

    [Tag("createProcessingInstruction")]
    public ProcessingInstructionNode CreateProcessingInstruction(String target, String data)
    {
        return new ProcessingInstructionNode(target, data, this);
    }

    /// <summary>
    /// The name is validated before any case change, so an invalid name throws even when the
    /// document would lowercase it.
    /// </summary>
    [Tag("createAttribute")]
    public DomAttribute CreateAttribute(String name)
    {
        // An NCName cannot contain a colon, so a prefixed name such as "x:id" is rejected here.
        // CreateAttributeNS is the route for prefixed names.
        if (!QNameValidator.IsValidNcName(name))
        {
            ThrowHelper.ThrowError5();
        }
        // Only two of the three tokens that CreateElement checks are tested here. For a document
        // of the third type, attribute names keep their case while element names are lowercased.
        if (Config2.Tokens.Token01 == MimeType || Config2.Tokens.Token06 == MimeType)
        {
            name = name.ToLowerInvariant();
        }
        QualifiedName qualified = QualifiedName.Create(name, null, null, NodeDocument.Session.GetConfiguration());
        return CreateAttribute(qualified);
    }

    [Tag("createAttributeNS")]
    public DomAttribute CreateAttributeNS(String namespaceUri, String qualifiedName)
    {
        QualifiedName qualified = QualifiedName.Parse(namespaceUri, qualifiedName, NodeDocument.Session.GetConfiguration());
        return CreateAttribute(qualified);
    }

    /// <summary>
    /// Shared by CreateAttribute and CreateAttributeNS. It uses the same lazily cached factory as
    /// element creation.
    /// </summary>
    private DomAttribute CreateAttribute(QualifiedName name)
    {
        return GetDomFactory().CreateAttribute(name, this);
    }

    [Tag("createEntityReference")]
    public EntityReferenceNode CreateEntityReference(String name)
    {
        return new EntityReferenceNode(name, this);
    }

    /// <summary>
    /// Delegates to Implementation, passing only the qualified name, public id and system id.
    /// </summary>
    [Tag("createDocumentType")]
    public DocumentTypeNode CreateDocumentType(String qualifiedName, String publicId, String systemId, String internalSubset)
    {
        return Implementation.CreateDocumentType(qualifiedName, publicId, systemId);
    }

    /// <summary>
    /// Interns the name through the session configuration, so the filter compares against the
    /// shared interned text.
    /// </summary>
    [Tag("getElementsByTagName")]
    public HtmlCollection GetElementsByTagName(String qualifiedName)
    {
        NullableText name = Session.GetConfiguration().Intern(qualifiedName);
        return GetElementsByTagName(name);
    }

    /// <summary>
    /// The result is an ItemList10 over this document, filtered by name and built from this
    /// document as the context node.
    /// </summary>
    internal HtmlCollection GetElementsByTagName(NullableText qualifiedName)
    {
        NodeMatchFilter filter = NodeMatchFilter.Create(qualifiedName, (Node4)this);
        return new ItemList10(this, filter);
    }

    [Tag("getElementsByTagNameNS")]
    public HtmlCollection GetElementsByTagNameNS(String namespaceUri, String localName)
    {
        // The filter receives the namespace, the local name and a fixed string from
        // StringDecoder2.
        return new ItemList10(this, new NamespaceFilter2(namespaceUri, localName, StringDecoder2.GetString(1580707054)));
    }

    /// <summary>
    /// Interns the string, walks elements under this document with ElementSelectorFilter, and
    /// returns the first element the walker yields, or null. The using block disposes the walker
    /// before returning.
    /// </summary>
    public Element6 QuerySelector(String elementId)
    {
        NullableText id = NodeDocument.Session.GetConfiguration().Intern(elementId);
        using (ITreeWalker walker = CreateTreeWalker(this, 1L, new ElementSelectorFilter(id)))
        {
            return walker.NextNode() as Element6;
        }
    }

    [Tag("getElementsByClassName")]
    public HtmlCollection GetElementsByClassName(String classNames)
    {
        return new ItemList10(this, new ClassListFilter(classNames));
    }

    /// <summary>
    /// The default mask 4294967295 has all 32 low bits set, so the mask itself excludes no node
    /// type.
    /// </summary>
    public INodeIterator2 CreateNodeIterator(Node4 root)
    {
        return CreateNodeIterator(root, 4294967295L);
    }

    public INodeIterator2 CreateNodeIterator(Node4 root, long whatToShow)
    {
        return CreateNodeIterator(root, whatToShow, null);
    }

    /// <summary>
    /// A null root throws. Each iterator is registered with the mutation observers of the root's
    /// owning document, not necessarily this one, so that document's list grows by one per call.
    /// </summary>
    public INodeIterator2 CreateNodeIterator(Node4 root, long whatToShow, INodeFilter filter)
    {
        if (root == null)
        {
            ThrowHelper.ThrowError9();
        }
        SiblingWalker walker = new SiblingWalker(root, whatToShow, filter);
        root.NodeDocument.GetMutationObservers().Add(walker);
        return walker;
    }

    public ITreeWalker CreateTreeWalker(Node4 root)
    {
        return CreateTreeWalker(root, 4294967295L);
    }

    public ITreeWalker CreateTreeWalker(Node4 root, long whatToShow)
    {
        return CreateTreeWalker(root, whatToShow, null);
    }

    /// <summary>
    /// Same null check as CreateNodeIterator, but the walker is not registered with any mutation
    /// list.
    /// </summary>
    public ITreeWalker CreateTreeWalker(Node4 root, long whatToShow, INodeFilter filter)
    {
        if (root == null)
        {
            ThrowHelper.ThrowError9();
        }
        return new DomTreeWalker(root, whatToShow, filter);
    }

    /// <summary>
    /// Mask 1 is the whatToShow bit for element nodes in DOM traversal. The walker is disposed once
    /// the first child has been read.
    /// </summary>
    public Element6 FirstElementChild
    {
        get
        {
            using (ITreeWalker walker = CreateTreeWalker(this, 1L, null))
            {
                return walker.FirstChild() as Element6;
            }
        }
    }

    public Element6 LastElementChild
    {
        get
        {
            using (ITreeWalker walker = CreateTreeWalker(this, 1L, null))
            {
                return walker.LastChild() as Element6;
            }
        }
    }

    /// <summary>
    /// Returns null immediately when there is no previous sibling, so no iterator is created in
    /// that case.
    /// </summary>
    public Element6 PreviousElementSibling
    {
        get
        {
            if (PreviousSibling == null)
            {
                return null;
            }
            using (INodeIterator2 iterator = CreateNodeIterator(this, 1L, null))
            {
                return iterator.PreviousNode() as Element6;
            }
        }
    }

    /// <summary>
    /// Returns null immediately without a next sibling. Otherwise it iterates from that sibling
    /// with the element mask and returns the first node the iterator produces as an Element6.
    /// </summary>
    public Element6 NextElementSibling
    {
        get
        {
            if (NextSibling == null)
            {
                return null;
            }
            using (INodeIterator2 iterator = CreateNodeIterator(NextSibling, 1L, null))
            {
                return iterator.NextNode() as Element6;
            }
        }
    }

    /// <summary>
    /// Builds a new Children collection on each read and returns its Length.
    /// </summary>
    public int ChildElementCount => Children.Length;

    /// <summary>
    /// Each read returns a new ItemList10 filtered by ParentScorer for this document.
    /// </summary>
    public HtmlCollection Children => new ItemList10(this, new ParentScorer(this));

    /// <summary>
    /// Both selector methods delegate to the session's render state with this document as the
    /// scope.
    /// </summary>
    public NodeList4 QuerySelectorAll(String selectors)
    {
        return Session.GetRenderState().Create(selectors, this);
    }

    public Element6 QuerySelector2(String selectors)
    {
        return Session.GetRenderState().Open(selectors, this);
    }

    /// <summary>
    /// Document nodes and null are rejected. The copy passes the caller's deep flag as its
    /// deep-copy argument.
    /// </summary>
    [Tag("importNode")]
    public Node4 ImportNode(Node4 externalNode, Boolean deep)
    {
        if (externalNode == null || externalNode.NodeType == 9)
        {
            ThrowHelper.ThrowError9();
        }
        // Unlike AdoptNode, this leaves the external node attached to its current parent and
        // returns the copy made for this document.
        return Node4.CopyNode(externalNode, this, deep);
    }

    [Tag("xmlEncoding")]
    private String XmlEncoding => null;

    /// <summary>
    /// The getter always returns false, and assignments are discarded.
    /// </summary>
    [Tag("xmlStandalone")]
    public Boolean XmlStandalone
    {
        get
        {
            return false;
        }
        set
        {
        }
    }

    /// <summary>
    /// Always null, and assignments are discarded.
    /// </summary>
    [Tag("xmlVersion")]
    public String XmlVersion
    {
        get
        {
            return null;
        }
        set
        {
        }
    }

    [Tag("strictErrorChecking")]
    public Boolean StrictErrorChecking
    {
        get
        {
            return strictErrorChecking;
        }
        set
        {
            strictErrorChecking = value;
        }
    }

    /// <summary>
    /// The same value that DocumentAccessors exposes as GetResolver and SetResolver.
    /// </summary>
    internal Url GetSource()
    {
        return sourceUrl;
    }

    internal void SetSource(Url value)
    {
        sourceUrl = value;
    }

    /// <summary>
    /// Moves the given node instead of copying it. Document nodes throw, and so does a type 11 node
    /// that is a ShadowRootElement.
    /// </summary>
    [Tag("adoptNode")]
    internal Node4 AdoptNode(Node4 externalNode)
    {
        if (externalNode.NodeType == 9)
        {
            ThrowHelper.ThrowError9();
        }
        if (externalNode.NodeType == 11 && externalNode is ShadowRootElement)
        {
            ThrowHelper.ThrowError3();
        }
        // The owning document is captured before detaching, to decide below whether ownership has
        // to change.
        DomDocument oldDocument = externalNode.NodeDocument;
        // A node with a parent is first removed from it, so after adoption it has no parent even
        // when it already belonged to this document.
        if (externalNode.ParentNode != null)
        {
            externalNode.ParentNode.RemoveChild(externalNode);
        }
        // Ownership is reassigned only when the node came from another document. The same instance
        // is returned in either case.
        if (this != oldDocument)
        {
            Node4.SetOwnerDocument(externalNode, this);
        }
        return externalNode;
    }

    public DomEvent CreateEvent(String eventType)
    {
        return DomEvent.Create(eventType);
    }

    /// <summary>
    /// Both write methods pass the string array unchanged to Output. WriteLn uses the variant that
    /// adds line returns, and both do nothing while Output is null.
    /// </summary>
    [Tag("write")]
    public void Write(String[] text)
    {
        if (Output != null)
        {
            Output.WriteLines(text);
        }
    }

    [Tag("writeln")]
    public void WriteLn(String[] text)
    {
        if (Output != null)
        {
            Output.WriteLinesWithReturn(text);
        }
    }

    /// <summary>
    /// Returns null without a session, otherwise the session's window.
    /// </summary>
    [Tag("defaultView")]
    public IWindowHost2 DefaultView
    {
        get
        {
            if (Session == null)
            {
                return null;
            }
            return Session.Window;
        }
    }

    /// <summary>
    /// Builds an expression from the text and resolver through CreateExpression, then evaluates it
    /// against the context node with the given type and result object.
    /// </summary>
    public IXPathResult Evaluate(String expression, Node4 contextNode, INamespaceResolver resolver, ArgumentsInfo type, Object result)
    {
        return CreateExpression(expression, resolver).Evaluate(contextNode, type, result);
    }

    public IStyleSheetCollection StyleSheets => styleSheets;

    /// <summary>
    /// Subscribes to the same event type that SetReadyState dispatches. The options object has its
    /// second flag set, while removal passes false, so add and remove do not use the same options.
    /// </summary>
    public void AddListener(StateChangedHandler handler)
    {
        FlagDictionary options = new FlagDictionary();
        options.SetFlagTwo(true);
        AddEventListener(StringDecoder2.GetString(1580375381), handler, options);
    }

    public void RemoveListener(StateChangedHandler handler)
    {
        RemoveEventListener(StringDecoder2.GetString(1580375381), handler, false);
    }

    /// <summary>
    /// Each event accessor pair registers or removes the handler for one fixed event type string,
    /// with false as the third argument on both sides.
    /// </summary>
    public event StateChangedHandler Event01
    {
        add { AddEventListener(StringDecoder2.GetString(1580435372), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580435372), value, false); }
    }

    public event StateChangedHandler Event02
    {
        add { AddEventListener(StringDecoder2.GetString(1580435360), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580435360), value, false); }
    }

    public event StateChangedHandler Event03
    {
        add { AddEventListener(StringDecoder2.GetString(1580435381), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580435381), value, false); }
    }

    public event StateChangedHandler Event04
    {
        add { AddEventListener(StringDecoder2.GetString(1580435016), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580435016), value, false); }
    }

    public event StateChangedHandler Event05
    {
        add { AddEventListener(StringDecoder2.GetString(1580435038), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580435038), value, false); }
    }

    public event StateChangedHandler Event06
    {
        add { AddEventListener(StringDecoder2.GetString(1580435045), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580435045), value, false); }
    }

    public event StateChangedHandler Event07
    {
        add { AddEventListener(StringDecoder2.GetString(1580435064), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580435064), value, false); }
    }

    public event StateChangedHandler Event08
    {
        add { AddEventListener(StringDecoder2.GetString(1580434956), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580434956), value, false); }
    }

    public event StateChangedHandler Event09
    {
        add { AddEventListener(StringDecoder2.GetString(1580434972), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580434972), value, false); }
    }

    public event StateChangedHandler Event10
    {
        add { AddEventListener(StringDecoder2.GetString(1580434989), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580434989), value, false); }
    }

    public event StateChangedHandler Event11
    {
        add { AddEventListener(StringDecoder2.GetString(1580435000), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580435000), value, false); }
    }

    public event StateChangedHandler Event12
    {
        add { AddEventListener(StringDecoder2.GetString(1580435150), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580435150), value, false); }
    }

    public event StateChangedHandler Event13
    {
        add { AddEventListener(StringDecoder2.GetString(1580488331), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580488331), value, false); }
    }

    public event StateChangedHandler Event14
    {
        add { AddEventListener(StringDecoder2.GetString(1580435138), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580435138), value, false); }
    }

    public event StateChangedHandler Event15
    {
        add { AddEventListener(StringDecoder2.GetString(1580592362), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580592362), value, false); }
    }

    public event StateChangedHandler Event16
    {
        add { AddEventListener(StringDecoder2.GetString(1580435158), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580435158), value, false); }
    }

    public event StateChangedHandler Event17
    {
        add { AddEventListener(StringDecoder2.GetString(1580435172), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580435172), value, false); }
    }

    public event StateChangedHandler Event18
    {
        add { AddEventListener(StringDecoder2.GetString(1580435194), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580435194), value, false); }
    }

    public event StateChangedHandler Event19
    {
        add { AddEventListener(StringDecoder2.GetString(1580435083), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580435083), value, false); }
    }

    /// <summary>
    /// The one event whose add accessor passes a FlagDictionary with the second flag set, like
    /// AddListener. Its remove accessor still passes false.
    /// </summary>
    public event StateChangedHandler Event20
    {
        add
        {
            FlagDictionary options = new FlagDictionary();
            options.SetFlagTwo(true);
            AddEventListener(StringDecoder2.GetString(1580435103), value, options);
        }
        remove { RemoveEventListener(StringDecoder2.GetString(1580435103), value, false); }
    }

    public event StateChangedHandler Event21
    {
        add { AddEventListener(StringDecoder2.GetString(1580435088), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580435088), value, false); }
    }

    public event StateChangedHandler Event22
    {
        add { AddEventListener(StringDecoder2.GetString(1580435107), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580435107), value, false); }
    }

    public event StateChangedHandler Event23
    {
        add { AddEventListener(StringDecoder2.GetString(1580433742), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433742), value, false); }
    }

    public event StateChangedHandler Event24
    {
        add { AddEventListener(StringDecoder2.GetString(1580433758), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433758), value, false); }
    }

    public event StateChangedHandler Event25
    {
        add { AddEventListener(StringDecoder2.GetString(1580433774), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433774), value, false); }
    }

    public event StateChangedHandler Event26
    {
        add { AddEventListener(StringDecoder2.GetString(1580433785), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433785), value, false); }
    }

    public event StateChangedHandler Event27
    {
        add { AddEventListener(StringDecoder2.GetString(1580433672), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433672), value, false); }
    }

    public event StateChangedHandler Event28
    {
        add { AddEventListener(StringDecoder2.GetString(1580433688), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433688), value, false); }
    }

    public event StateChangedHandler Event29
    {
        add { AddEventListener(StringDecoder2.GetString(1580433705), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433705), value, false); }
    }

    public event StateChangedHandler Event30
    {
        add { AddEventListener(StringDecoder2.GetString(1580433721), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433721), value, false); }
    }

    public event StateChangedHandler Event31
    {
        add { AddEventListener(StringDecoder2.GetString(1580372642), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580372642), value, false); }
    }

    public event StateChangedHandler Event32
    {
        add { AddEventListener(StringDecoder2.GetString(1580658565), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580658565), value, false); }
    }

    public event StateChangedHandler Event33
    {
        add { AddEventListener(StringDecoder2.GetString(1580433886), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433886), value, false); }
    }

    public event StateChangedHandler Event34
    {
        add { AddEventListener(StringDecoder2.GetString(1580433875), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433875), value, false); }
    }

    public event StateChangedHandler Event35
    {
        add { AddEventListener(StringDecoder2.GetString(1580433889), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433889), value, false); }
    }

    public event StateChangedHandler Event36
    {
        add { AddEventListener(StringDecoder2.GetString(1580433910), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433910), value, false); }
    }

    public event StateChangedHandler Event37
    {
        add { AddEventListener(StringDecoder2.GetString(1580486689), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580486689), value, false); }
    }

    public event StateChangedHandler Event38
    {
        add { AddEventListener(StringDecoder2.GetString(1580433793), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433793), value, false); }
    }

    public event StateChangedHandler Event39
    {
        add { AddEventListener(StringDecoder2.GetString(1580681050), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580681050), value, false); }
    }

    public event StateChangedHandler Event40
    {
        add { AddEventListener(StringDecoder2.GetString(1580433812), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433812), value, false); }
    }

    public event StateChangedHandler Event41
    {
        add { AddEventListener(StringDecoder2.GetString(1580433835), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433835), value, false); }
    }

    public event StateChangedHandler Event42
    {
        add { AddEventListener(StringDecoder2.GetString(1580487058), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580487058), value, false); }
    }

    public event StateChangedHandler Event43
    {
        add { AddEventListener(StringDecoder2.GetString(1580633946), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580633946), value, false); }
    }

    public event StateChangedHandler Event44
    {
        add { AddEventListener(StringDecoder2.GetString(1580433849), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433849), value, false); }
    }

    public event StateChangedHandler Event45
    {
        add { AddEventListener(StringDecoder2.GetString(1580486674), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580486674), value, false); }
    }

    public event StateChangedHandler Event46
    {
        add { AddEventListener(StringDecoder2.GetString(1580433487), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433487), value, false); }
    }

    public event StateChangedHandler Event47
    {
        add { AddEventListener(StringDecoder2.GetString(1580433501), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433501), value, false); }
    }

    public event StateChangedHandler Event48
    {
        add { AddEventListener(StringDecoder2.GetString(1580433516), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433516), value, false); }
    }

    public event StateChangedHandler Event49
    {
        add { AddEventListener(StringDecoder2.GetString(1580433507), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433507), value, false); }
    }

    public event StateChangedHandler Event50
    {
        add { AddEventListener(StringDecoder2.GetString(1580433420), value, false); }
        remove { RemoveEventListener(StringDecoder2.GetString(1580433420), value, false); }
    }

    /// <summary>
    /// Empty virtual hook that subclasses may override. Nothing in this class calls it.
    /// </summary>
    public virtual void OnDocumentChanged(IPrintSession session)
    {
    }

    /// <summary>
    /// Casts Implementation to IAnnotationFactory on first use and caches the result. If
    /// Implementation does not implement that interface, the cast throws InvalidCastException. A
    /// null Implementation leaves the cache null, so the cast is tried again on the next call.
    /// </summary>
    internal IAnnotationFactory GetDomFactory()
    {
        if (domFactory == null)
        {
            domFactory = (IAnnotationFactory)Implementation;
        }
        return domFactory;
    }

    internal SiblingWalker.SiblingWalkerList GetMutationObservers()
    {
        return mutationObservers;
    }

    private void SetMutationObservers(SiblingWalker.SiblingWalkerList value)
    {
        mutationObservers = value;
    }

    /// <summary>
    /// Dereferences Output directly, so it throws when Output is null, unlike Write and WriteLn.
    /// </summary>
    internal ReportingBase GetOutputSink()
    {
        return Output.Executor();
    }

    /// <summary>
    /// The state is stored before the event is dispatched, so handlers that read ReadyState see the
    /// new value. The event is created with one type string and then initialized with the type used
    /// by AddListener, with both bubbling and cancelation turned off.
    /// </summary>
    internal void SetReadyState(String state)
    {
        readyState = state;
        DomEvent stateEvent = CreateEvent(StringDecoder2.GetString(1580394050));
        stateEvent.InitEvent(StringDecoder2.GetString(1580375381), false, false);
        DispatchEvent(stateEvent);
    }

    /// <summary>
    /// Returns at once when disposal is already running or finished, so a nested Dispose2 call
    /// during Session.Dispose does nothing.
    /// </summary>
    protected override void Dispose2(Boolean disposing)
    {
        if (disposeGuard.IsInUse() || disposeGuard.IsDisposed())
        {
            return;
        }
        // The scheduler is stopped before the guard is acquired, so no scheduled work runs while
        // the session and the base node are torn down.
        Session.GetScheduler().Stop();
        // While the guard is held, IsInUse reports true, and re-entrant calls return through the
        // check above.
        using (disposeGuard.Acquire<DomDocument>())
        {
            Session.Dispose();
            base.Dispose2(disposing);
        }
    }

    /// <summary>
    /// Static helpers through which other code reads or changes private state of a document.
    /// </summary>
    internal static class DocumentAccessors
    {
        public static IResourceHandle GetEnvironment(DomDocument document)
        {
            return document.environment;
        }

        /// <summary>
        /// Goes through the ContentType setter, so the string passes through the same MediaType
        /// conversion.
        /// </summary>
        public static void SetContentType(DomDocument document, String contentType)
        {
            document.ContentType = contentType;
        }

        public static CookieContainer GetCookies(DomDocument document)
        {
            return document.cookies;
        }

        /// <summary>
        /// Both resolver helpers read and write the source URL through GetSource and SetSource.
        /// </summary>
        public static Url GetResolver(DomDocument document)
        {
            return document.GetSource();
        }

        public static void SetResolver(DomDocument document, Url resolver)
        {
            document.SetSource(resolver);
        }
    }
}
