/// <summary>
/// Reads from a binary reader an entry count, a width, count + 1 packed offsets, and then a byte
/// block whose length is the last offset minus one. Only that byte block is exposed.
/// </summary>
sealed class CodeTable7
{
    readonly int[] offsets;
    readonly byte[] data;
    readonly int count;
    readonly BinaryValueReader reader;
    readonly short width;

    internal CodeTable7(BinaryValueReader moduleReference)
    {
        reader = moduleReference;
        count = reader.ReadUInt16Value();

        width = reader.ReadPaddedByte();
        offsets = reader.ReadPackedInts(width, count + 1);
        data = reader.GetReader().ReadBytes(offsets[count] - 1);
    }

    internal byte[] GetData() { return data; }
}
