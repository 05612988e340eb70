/// <summary>
/// Stores and fetches GlyphInfo entries by integer index, flagging Unicode entries.
/// </summary>
internal interface IIndexedStore
{
  void SetEntry(int idx, GlyphInfo character, bool isUnicode);

  GlyphInfo GetEntry(int idx);
}
