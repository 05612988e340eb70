/// <summary>
/// A DOM-style node that extends its inherited node interfaces with getters and setters for parent,
/// attributes, owner, linked node, text range and content. Content can be written either as an lgg
/// value or as a byte array, and each form takes an append flag.
/// </summary>
internal interface IElementContainer2 : IOutlineNode, IDomNode, IExtendedNode
{
    IDomCollection GetParent();
    IRange2 GetAttributes();
    void SetAttributes(IRange2 attributes);
    eem GetChildren();
    tg GetOwner();
    void SetOwner(tg owner);
    IDomCollection GetDocument();
    IDomList GetNodeList();
    IDomNode GetLinkedNode();
    void SetLinkedNode(IDomNode node);
    IDomCollection GetContext();
    INamedNodeMap GetNamedMap();
    IPdfDictionary GetValue();
    IDomCollection GetRoot();
    IOutlineNode GetPrevious();
    IRunCollection GetTextRange();
    void SetTextRange(IRunCollection range);
    lgg GetContent();
    void SetContent(lgg content);
    vsy GetState();
    IDomCollection GetOwnerDocument();
    void Write(lgg content, bool append);
    void Write(byte[] data, bool append);
    object GetTag();
    void Reset();
    void SetProperty(string name, IDomNode value);
    /// <summary>
    /// Clone takes a deep flag and returns an INamedNodeMap, not the container's own interface
    /// type.
    /// </summary>
    INamedNodeMap Clone(bool deep);
}
