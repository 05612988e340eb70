/// <summary>
/// Mutable tree node. Its parent and index are settable, and children are read, added, inserted or
/// removed by index. It reports depth, level, position, root, tag name, text, flags and kind, and
/// sets attributes by index and kind.
/// </summary>
internal interface ITreeNode2 {
  int GetDepth();
  ITreeNode2 GetParent();
  void SetParent(ITreeNode2 parent);
  int GetIndex();
  void SetIndex(int index);
  void Detach();
  bool HasChildren();
  int GetChildCount();
  string GetTagName();
  int GetLevel();
  int GetPosition();
  ITreeNode2 GetChild(int index);
  void AddChild(ITreeNode2 child);
  void InsertChild(int index, ITreeNode2 child);
  ITreeNode2 RemoveChild(int index);
  void SetAttribute(int index, int kind, object value);
  int GetFlags();
  void SetFlags(int flags);
  int GetKind();
  void SetKind(int kind);
  ITreeNode2 GetRoot();
  string GetText();
  string ToString();
}
