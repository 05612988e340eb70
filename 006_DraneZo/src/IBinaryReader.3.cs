/// <summary>
/// Reads unsigned 16-bit values from a DomElement or a ChildNode, plus an unsigned 64-bit total.
/// </summary>
internal interface IBinaryReader
{
    ushort ReadUShortFrom(DomElement element);
    ushort ReadUShortAt(ChildNode node);
    ulong ReadTotal();
}
