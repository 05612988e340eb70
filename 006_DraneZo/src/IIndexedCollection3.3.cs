/// <summary>
/// Indexed collection of ahr entries with first and last index bounds, plus Try-style set and add.
/// </summary>
internal interface IIndexedCollection3 {
  int GetFirstIndex();
  int GetLastIndex();
  ahr GetEntry(int index);
  bool TrySetEntry(int index, ahr entry);
  bool TryAddEntry(int index, ahr entry);
  bool HasEntry(int index);
  PdfObject[] GetEntries();
}
