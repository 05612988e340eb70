/// <summary>
/// Ordered list of text lines with read-only and visible flags, copied into a new list or filled
/// from another.
/// </summary>
internal interface ITextLineList
{
  int GetCount();

  bool IsReadOnly();

  void SetReadOnly(bool p0);

  bool IsVisible();

  void SetVisible(bool p0);

  void Add(TextLine p0);

  TextLine GetFirst();

  TextLine GetAt(int p0);

  void Clear();

  ITextLineList Copy();

  void CopyFrom(ITextLineList p0);
}
