/// <summary>
/// Sized element contract that exposes attributes, node value, variables, style sheets, class list
/// and naming parts. It also exposes the owning document, selector, children, siblings and
/// description, all through getters that take no arguments.
/// </summary>
internal interface IElementNode : ISizedCollection, PdfObject {
    INumericValue GetAttributes();
    IRectangleNode GetNodeValue();
    IItemList3 GetVariables();
    IDictionaryMap GetStyleSheets();
    INamedNodeCollection GetClassList();
    INamedNodeCollection GetPrefix();
    Appearance GetDocument();
    INamedNodeCollection GetNamespaceUri();
    ITimeSource GetSelector();
    INumericValue GetChildren();
    INumericValue GetSiblings();
    INamedNodeCollection GetTagName();
    INamedNodeCollection GetLocalName();
    INamedValue GetDescription();
}
