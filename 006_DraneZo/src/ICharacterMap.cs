/// <summary>
/// Maps nodes to ushort codes and indexes, and exposes a single ulong hash.
/// </summary>
internal interface ICharacterMap
{
    ushort GetCode(Node node);
    ushort GetIndex(ChildNode node);
    ulong GetHash();
}
