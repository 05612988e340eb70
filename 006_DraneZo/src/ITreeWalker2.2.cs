/// <summary>
/// Walks IDocumentCore nodes by child index, sibling direction and parent, with a filter test.
/// </summary>
internal interface ITreeWalker2 {
  IDocumentCore GetChild(int index);
  IDocumentCore GetSibling(int direction);
  bool IsAccepted(int filter);
  IDocumentCore GetParent();
  INumericValue GetFilter();
}
