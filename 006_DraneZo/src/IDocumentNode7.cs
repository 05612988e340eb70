/// <summary>
/// DOM-like node contract layered on IGraphicsNode, IDocumentNode and INodeBase. It covers
/// navigation to the parent, children, siblings and descendants. The owner document, namespace
/// info, document type and implementation each have a getter and a setter. Content loads either
/// from a jul source or from a byte array, with a replace flag. The node can also normalize, clone
/// deep or shallow, and set attribute nodes by name.
/// </summary>
internal interface IDocumentNode7 : IGraphicsNode, IDocumentNode, INodeBase {
    INamedNodeCollection GetParentNode();
    INamedItem GetOwnerDocument();
    void SetOwnerDocument(INamedItem document);
    ISegmentList GetStyleSheet();
    hqp GetNamespaceInfo();
    void SetNamespaceInfo(hqp info);
    INamedNodeCollection GetFirstChild();
    IPdfArray GetAttributes2();
    IDocumentNode GetNextSibling();
    void SetNextSibling(IDocumentNode sibling);
    INamedNodeCollection GetLastChild();
    IExtendedNodeCollection GetChildNodes();
    IEntryCollection3 GetNodeValue();
    INamedNodeCollection GetPreviousNode();
    IGraphicsNode GetParent7();
    IAttributeCollection GetDocumentType();
    void SetDocumentType(IAttributeCollection documentType);
    jul GetImplementation();
    void SetImplementation(jul implementation);
    bak GetTextContent();
    INamedNodeCollection GetDescendants();
    void LoadFrom(jul source, bool replace);
    void LoadFrom(byte[] data, bool replace);
    object GetUserData();
    void Normalize();
    void SetAttributeNode(string name, IDocumentNode node);
    IExtendedNodeCollection CloneNode(bool deep);
}
