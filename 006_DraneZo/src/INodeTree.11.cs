/// <summary>
/// Builds and edits a tree of trl nodes tied to DomNode objects: creation with optional kind and
/// text, parent, child and sibling navigation, insertion, replacement and removal, per-node kind,
/// text, flags and start and end values, and depth. Build constructs a tree for a DomNode range
/// under ypn options.
/// </summary>
internal interface INodeTree {
  trl Create(DomNode node);
  trl GetParent(trl node);
  trl GetFirstChild(trl node);
  trl GetRoot();
  trl Build(IDomNavigator navigator, DomNode start, DomNode end, ypn options);
  bool IsLeaf(trl node);
  void AppendChild(trl parent, trl child);
  trl InsertBefore(trl node, trl reference);
  trl GetNextSibling(trl node);
  int GetChildCount(trl node);
  trl Find(DomNode node, trl scope);
  trl Create(int kind, DomNode node);
  trl Create(int kind, DomNode node, string text);
  trl Create(int kind, string text);
  int GetKind(trl node);
  void SetKind(trl node, int kind);
  string GetText(trl node);
  void SetText(trl node, string text);
  DomNode GetNode(trl node);
  void SetNodes(trl node, DomNode start, DomNode end);
  int GetStart(trl node);
  int GetEnd(trl node);
  trl GetChild(trl node, int index);
  void SetChild(trl node, int index, trl child);
  trl RemoveChild(trl node, int index);
  int GetDepth(trl node);
  trl GetPreviousSibling(trl node);
  void Replace(trl node, trl replacement);
  int GetFlags(trl node);
  void SetFlags(trl node, int flags);
  void ReplaceRange(trl node, int start, int count, trl replacement);
}
