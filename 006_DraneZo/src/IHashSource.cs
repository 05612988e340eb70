/// <summary>
/// Supplies 16-bit hashes for elements and nodes, plus a 64-bit seed.
/// </summary>
internal interface IHashSource
{
	ushort GetElementHash(ElementStore element);

	ushort GetNodeHash(DomNodeBase node);

	ulong GetSeed();
}
