/// <summary>
/// Attribute map that is also a tree node and an enumerable of name-to-PdfObject pairs. Callers can
/// iterate its entries, step to sibling, parent, owner, child, document and root nodes, and remove
/// an attribute by name.
/// </summary>
internal interface IAttributeMap2: IDocumentCollection, PdfObject, IObjectNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
  ITreeNode GetFirstNode();
  ITreeNode GetLastNode();
  ITreeNode GetNextNode();
  ITreeNode GetPreviousNode();
  ITreeNode GetParentNode();
  ITreeNode GetOwnerNode();
  ITreeNode GetFirstChild();
  ITreeNode GetLastChild();
  ITreeNode GetDocumentNode();
  ITreeNode GetRootElement();
  void RemoveAttribute(string name);
}
