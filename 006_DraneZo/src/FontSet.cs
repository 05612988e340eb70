/*
 * Font collection loaded from a stream, with two or three flags, that maps chars to indices and
 * exposes glyph fonts, names and objects by int key.
 */
using System.Collections.Generic;
using System.IO;

#nullable disable
internal interface FontSet
{
  int IndexOfChar(char p0);

  void Load(Stream p0, bool p1);

  void Load(Stream p0, bool p1, bool p2);

  IDictionary<int, GlyphFont> GetLookup();

  IEnumerable<KeyValuePair<int, string>> GetNameEntries();

  bool IsEmpty();

  IEnumerable<KeyValuePair<int, object>> GetObjectEntries();

  int GetOrAdd(int p0, string p1);
}
