/*
 * DOM-style node navigation, with child, sibling, parent, owner and root getters, plus attribute
 * queries, child mutation, cloning and style-sheet access.
 */
using System.Security;

interface IDomNode2 : IScopeProvider2, PdfObject
{
    INumericValue GetFirstChild();
    INumericValue GetLastChild();
    IMathOps GetAttributes();
    INumericValue GetPreviousSibling();
    ITextValue GetOwnerDocument();
    IToggle GetTextContent();
    PdfObject GetParent();
    INodeList2 ReplaceChild();
    INodeList2 AppendChild();
    IToggle GetChildNodes();
    INodeList2 RemoveChild();
    ISheetNode GetRootNode();
    INumericValue GetNextSibling();
    ITextValue GetNodeName();
    INumericValue GetNodeValue();
    ITextBuffer GetNodeType();
    IPropertyMap GetNamespaceUri();
    IPropertyMap GetLocalName();
    bool HasChildNodes();
    bwq GetStyleSheet();
    bool HasAttributes();
    PdfObject CloneNode();
    /// <summary>
    /// HasAttribute is the only member here that takes an argument; all the other members are
    /// parameterless.
    /// </summary>
    bool HasAttribute(string p0);
}
