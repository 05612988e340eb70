/*
 * Plain mutable record of an owner reference plus two unsigned 32-bit values, Offset and Length.
 */
#pragma warning disable 1591

namespace DraneZo;

internal sealed class ChunkHeader : IRecordBase
{
    internal IOwnerRef Owner;

    internal uint Offset;

    internal uint Length;
}
