/// <summary>
/// Tree node contract with parent, next sibling and child appending, plus block, hidden, weight and
/// z-index state.
/// </summary>
internal interface IStyledNode: PdfObject, IObjectNode {
  PdfObject GetParentNode();
  bool IsBlock();
  void SetBlock(bool block);
  ISpan GetDisplay();
  int GetWeight();
  int GetZIndex();
  PdfObject GetNextSibling();
  void AppendChild(PdfObject child);
  bool IsHidden();
  void SetHidden(bool hidden);
  bool IsRoot();
}
