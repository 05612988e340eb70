/*
 * Supplies NameCodeMap with a fixed table that maps seventeen decoded strings to the codes 0
 * through 16.
 */
using System.Collections.Generic;

internal sealed class NameCodeTable : NameCodeMap
{
    /// <summary>
    /// Built once for the type on first use. The codes run consecutively in entry order, and the
    /// collection initializer calls Add, which throws if two keys decode to the same string or a
    /// key is null, so keys must stay distinct and non-null.
    /// </summary>
    private static readonly Dictionary<string, ushort> codes = new Dictionary<string, ushort>()
{
  {
    StringDecoder2.GetString(1580350103),
    (ushort) 0
  },
  {
    StringDecoder2.GetString(1580671978),
    (ushort) 1
  },
  {
    StringDecoder2.GetString(1580564734),
    (ushort) 2
  },
  {
    StringDecoder2.GetString(1580451727),
    (ushort) 3
  },
  {
    StringDecoder2.GetString(1580336467),
    (ushort) 4
  },
  {
    StringDecoder2.GetString(1580336486),
    (ushort) 5
  },
  {
    StringDecoder2.GetString(1580336500),
    (ushort) 6
  },
  {
    StringDecoder2.GetString(1580336394),
    (ushort) 7
  },
  {
    StringDecoder2.GetString(1580336404),
    (ushort) 8
  },
  {
    StringDecoder2.GetString(1580336423),
    (ushort) 9
  },
  {
    StringDecoder2.GetString(1580336438),
    (ushort) 10
  },
  {
    StringDecoder2.GetString(1580336577),
    (ushort) 11
  },
  {
    StringDecoder2.GetString(1580336592),
    (ushort) 12
  },
  {
    StringDecoder2.GetString(1580336608),
    (ushort) 13
  },
  {
    StringDecoder2.GetString(1580336634),
    (ushort) 14
  },
  {
    StringDecoder2.GetString(1580696711),
    (ushort) 15
  },
  {
    StringDecoder2.GetString(1580336517),
    (ushort) 16
  }
};

    /// <summary>
    /// Returns the shared static dictionary itself, so any change made through the returned
    /// reference affects every instance.
    /// </summary>
    protected override Dictionary<string, ushort> GetValueMap() => NameCodeTable.codes;
}
