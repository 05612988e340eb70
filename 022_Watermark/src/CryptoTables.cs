/// <summary>
/// Shared constants for the KeyTable classes: a 3 by 14 byte matrix whose rows they combine with
/// input bytes, two looked-up names, and two sizes.
/// </summary>
internal static class CryptoTables
{
  internal static readonly byte[,] KeyMatrix = new byte[3, 14];

  internal static readonly string FirstLookupName = StringLookup.GetString(1145195361);

  internal static readonly string SecondLookupName = StringLookup.GetString(1145195346);

  internal static readonly int BufferSize = 256;

  internal static readonly int BlockSize = 64;
}
