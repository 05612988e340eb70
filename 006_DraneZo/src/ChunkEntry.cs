/*
 * Mutable pair of a ushort code and a byte payload. Data is null until it is assigned, and nothing
 * checks that the two fields agree.
 */
#pragma warning disable 1591

internal sealed class ChunkEntry
{
    public ushort Code;

    public byte[] Data;
}
