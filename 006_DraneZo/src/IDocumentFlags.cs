/*
 * Reports read-only and dirty state and accepts title and author strings.
 */
#nullable disable
internal interface IDocumentFlags
{
  bool IsReadOnly();

  bool IsDirty();

  void SetTitle(string p0);

  void SetAuthor(string p0);
}
