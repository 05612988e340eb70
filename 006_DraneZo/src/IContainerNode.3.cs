/// <summary>
/// Declares a tree node contract that combines visual element, PDF object and context roles, with
/// access to parent, owner, child nodes, value, kind, state, condition, style and attributes.
/// </summary>
internal interface IContainerNode : IVisualElement, PdfObject, PdfContext
{
    IPropertyMap GetName();
    ITextValue GetParentValue();
    /// <summary>
    /// SetParent takes an ITextValue, the same type GetParentValue returns, so parent reads and
    /// writes pair up.
    /// </summary>
    void SetParent(ITextValue parent);
    ILineTable GetOwner();
    NodeKind GetKind();
    void SetKind(NodeKind kind);
    IPropertyMap GetTitle();
    INodeList2 GetChildNodes();
    PdfObject GetValue();
    void SetValue(PdfObject value);
    IPropertyMap GetPath();
    IPropertyBag3 GetDefinition();
    ContentSource GetSource();
    IPropertyMap GetDescription();
    IVisualElement GetChild();
    ISheetNode GetCondition();
    void SetCondition(ISheetNode condition);
    NodeState GetState();
    void SetState(NodeState state);
    NodeStyle GetStyle();
    IPropertyMap GetLabel();
    /// <summary>
    /// Load has two overloads, one from a NodeState and one from raw bytes, each with a replace
    /// flag.
    /// </summary>
    void Load(NodeState state, bool replace);
    void Load(byte[] data, bool replace);
    object GetTag();
    void Reset();
    void SetAttribute(string name, PdfObject value);
    IPropertyBag3 GetChildren(bool deep);
}
