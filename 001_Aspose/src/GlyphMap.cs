/// <summary>
/// Reads e pairs of an unsigned and a signed 16-bit value, then g − e signed 16-bit deltas, all
/// little-endian; EntryAt answers indexes past the pairs with the last pair's code.
/// </summary>
internal sealed class GlyphMap
{
  internal readonly EncodedPair[] Entries;

  internal readonly short[] Deltas;

  internal GlyphMap(LittleEndianReader c, int e, int g)
  {
    Entries = new EncodedPair[e];
    for (int i = 0; i < Entries.Length; i++)
    {
      ushort c2 = c.ReadUInt16Le();
      short c3 = c.ReadInt16Le();
      Entries[i] = new EncodedPair(c2, c3);
    }
    int num = g - e;
    Deltas = new short[num];
    for (int j = 0; j < Deltas.Length; j++)
    {
      Deltas[j] = c.ReadInt16Le();
    }
  }

  internal EncodedPair EntryAt(int c)
  {
    if (c < Entries.Length)
    {
      return Entries[c];
    }
    // With 3 entries and 2 deltas, index 4 gives the last code with Deltas[1], and index 5 onward
    // gives it with 0.
    EncodedPair last = Entries[Entries.Length - 1];
    if (c - Entries.Length < Deltas.Length)
    {
      short e = Deltas[c - Entries.Length];
      return new EncodedPair(last.Code, e);
    }
    return new EncodedPair(last.Code, 0);
  }
}
