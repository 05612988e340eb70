/// <summary>
/// Navigation links from an element to its document, its siblings, its first and last child, its
/// parent and its context.
/// </summary>
interface IElementLinks {
  DocumentRef GetDocument();
  ElementLink GetPreviousSibling();
  ElementLink GetNextSibling();
  ElementLink GetFirstChild();
  ElementLink GetLastChild();
  ElementLink GetParentLink();
  ContextRef GetContext();
}
