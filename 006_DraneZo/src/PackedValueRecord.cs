/*
 * Stores one int. Reading keeps only its low 22 bits, so 0x7FFFFFFF loads as 0x3FFFFF, while
 * writing emits the stored int as four bytes.
 */
using System.IO;

internal sealed class PackedValueRecord : BinaryRecord10
{
    private int _packedValue;

    internal int GetPackedValue()
    {
        return _packedValue;
    }

    internal void SetPackedValue(int value)
    {
        _packedValue = value;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        SetPackedValue(reader.ReadInt32() & 0x3FFFFF);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        writer.Write(GetPackedValue());
    }
}
