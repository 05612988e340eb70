/// <summary>
/// Read-only tree navigation for a styled document object: the parent, sibling and first and last
/// child links come back as PdfDictionary, alongside getters for the value, names, URIs,
/// attributes, owner element and child list.
/// </summary>
internal interface IDocumentNode5 : IStyledNode, IDocumentObject
{
  INumeric GetNodeValue();

  IBorderWidths GetNodeType();

  IOwnedList GetNodeAttributes();

  IFontResourceMap GetNodeName();

  PdfDictionary GetParentNode5();

  PdfDictionary GetPreviousSibling2();

  IAttributeMap GetOwnerElement();

  PdfDictionary GetNextSibling();

  ITimeSource GetChildList();

  INumeric GetBaseUri();

  INumeric GetNamespaceUri();

  PdfDictionary GetFirstChildNode();

  PdfDictionary GetLastChildNode();

  ITextRun GetLocalName();
}
