/*
 * Produces 16-bit hashes for elements and nodes, plus a 64-bit seed.
 */
#nullable disable
internal interface IHashSource
{
  ushort GetHashA(Element2 p0);

  ushort GetHashB(DocumentNode p0);

  ulong GetSeed();
}
