/// <summary>
/// Declares DOM-style interfaces for tree walking, XPath evaluation, SVG viewport data, event
/// dispatch, attributes and nodes. Most are marked ComVisible and carry CssName attributes whose
/// strings match the camel-case DOM member names, for example ParentNode with parentNode. No bodies
/// are given here, so navigation behaviour and any current-node state belong to the implementers.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[CssName("TreeWalker")]
[JsAccess(JsExposureKind.Full)]
internal interface ITreeWalker : INodeIterator, System.IDisposable
{
    /// <summary>
    /// CurrentNode is the only settable member. The seven navigation methods take no arguments, so
    /// they can work only from state the walker keeps.
    /// </summary>
    [CssName("currentNode")]
    DomNode CurrentNode
    {
        get;
        set;
    }

    [CssName("parentNode")]
    DomNode ParentNode();

    [CssName("firstChild")]
    DomNode FirstChild();

    [CssName("lastChild")]
    DomNode LastChild();

    [CssName("previousSibling")]
    DomNode PreviousSibling();

    [CssName("nextSibling")]
    DomNode NextSibling();

    [CssName("previousNode")]
    DomNode PreviousNode();

    [CssName("nextNode")]
    DomNode NextNode();
}

internal interface IXPathEvaluator2
{
    /// <summary>
    /// Evaluate takes the expression text, a LockTarget and a namespace resolver, which
    /// CreateNSResolver can build from a DomNode.
    /// </summary>
    IXPathExpression Evaluate(string expression, LockTarget target, IXPathNSResolver resolver);

    IXPathNSResolver CreateNSResolver(DomNode node);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[CssName("XPathNSResolver")]
[JsAccess(JsExposureKind.Full)]
internal interface IXPathNSResolver
{
    [CssName("lookupNamespaceURI")]
    string LookupNamespaceURI(string prefix);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[DomAttribute]
[JsAccess(JsExposureKind.Full)]
internal interface ISvgViewport
{
    /// <summary>
    /// Both viewport members are read-only getters that return animated value types.
    /// </summary>
    [CssName("viewBox")]
    AnimatedRect ViewBox
    {
        get;
    }

    [CssName("preserveAspectRatio")]
    AnimatedAspectRatio PreserveAspectRatio
    {
        get;
    }
}

[System.Runtime.InteropServices.ComVisible(true)]
[DomAttribute]
[JsAccess(JsExposureKind.Full)]
internal interface IEventTarget
{
    [CssName("dispatchEvent")]
    bool DispatchEvent(DomEvent domEvent);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[DomAttribute]
[JsAccess(JsExposureKind.Full)]
internal interface IAttributeNode
{
    [CssName("ownerElement")]
    Element2 OwnerElement
    {
        get;
    }
}

[System.Runtime.InteropServices.ComVisible(true)]
[DomAttribute]
[JsAccess(JsExposureKind.Full)]
internal interface IDocumentHolder
{
    [CssName("document")]
    IDefaultViewHolder Document
    {
        get;
    }
}

[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Internal)]
internal interface IMarkupInfo
{
    /// <summary>
    /// Namespace and prefix come back as plain strings here, unlike the wrapped values in
    /// IDocumentNode3.
    /// </summary>
    string GetNamespace();

    string GetPrefix();
}

/// <summary>
/// Node contract that inherits the content-element, PDF-object and node-info interfaces. Of its
/// many accessors, only node type, user data and flags have setters.
/// </summary>
internal interface IDocumentNode3 : IContentElement, IPdfObject, INodeInfo
{
    INamedValue2 GetNodeName();

    INamedValue2 GetNodeType();

    void SetNodeType(INamedValue2 nodeType);

    string GetNodeValue();

    ITextNode GetAttributes();

    INamedValue2 GetLocalName();

    INumericValue2 GetFirstChild();

    DocumentNode GetOwnerDocument();

    IRealProperty GetNamespaceUri();

    INumericValue2 GetLastChild();

    INumericValue2 GetPreviousSibling();

    INumericValue2 GetNextSibling();

    INumericValue2 GetParentNode2();

    INumericValue2 GetBaseUri();

    INumericValue2 GetChildIndex();

    INumericValue2 GetDepth();

    INumericValue2 GetLocalName2();

    INumericValue2 GetPrefix();

    INumericValue2 GetTextContent();

    INumericValue2 GetInnerText();

    INamedValues GetStyle();

    INamedValues GetClassList();

    INamedValues GetDataset();

    UserData GetUserData();

    void SetUserData(UserData userData);

    ISymbolMap GetTextStyleInfo();

    INamedValue2 GetNodeRef();

    ISymbolMap GetFontInfo();

    NodeFlags GetFlags();

    void SetFlags(NodeFlags flags);

    bool IsReadOnly();
}
