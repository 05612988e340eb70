/// <summary>
/// Selector-based lookup of one or all elements within a context node, plus element ready state and
/// style-sheet registration for a media string.
/// </summary>
internal interface IEntryLookup {
  ElementList FindAll(string selector, IDocumentNode4 context);
  ElementNode Find(string selector, IDocumentNode4 context);
  IReadyState GetState(ElementNode element);
  void AddStyleSheet(ICssStyleSheet styleSheet, string media);
}
