/// <summary>
/// DOM-style node contract covering tree navigation through the first, last, previous and next
/// nodes and the child nodes, appending a child, node name and value, and owner and parent
/// documents. It also offers a readable and writable parent document and user data. Most getters
/// take no arguments, so which entry GetNamedItem or GetItemAt returns is decided by the
/// implementer, not by a passed name or index.
/// </summary>
internal interface IDomNode : IFlowNode, PdfObject, INodeContainer {
    INamedValue GetFirstChild();
    INamedValue GetLastChild();
    void AppendChild(INamedValue child);
    string GetNodeName();
    ITextRange GetOwnerDocument();
    INamedValue GetPreviousSibling();
    INumericValue GetAttributes();
    FontFlags2 GetNamespace();
    IRectangleNode GetNodeValue();
    INumericValue GetNextSibling();
    INumericValue GetChildNodes();
    INumericValue GetNamedItem();
    INumericValue GetItemAt();
    INumericValue GetLength();
    INumericValue GetEntries();
    INumericValue GetKeys();
    INumericValue GetValues();
    INumericValue GetItems();
    INumericValue GetTags();
    INumericValue GetFlags();
    Appearance GetRoot();
    Appearance GetTarget();
    Appearance GetSource();
    EncodingSet GetParentDocument();
    void SetParentDocument(EncodingSet document);
    INamedNodeCollection GetBaseUri();
    INamedValue GetPrefix();
    INamedNodeCollection GetNamespaceUri();
    UserData GetUserData();
    void SetUserData(UserData data);
    bool HasChildNodes();
}
