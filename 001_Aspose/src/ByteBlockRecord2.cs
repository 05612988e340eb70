/*
 * Wraps a byte-block record whose first payload byte is read apart from the rest; one constructor
 * requires a non-empty payload, and the other builds the payload by putting an int, cast to a
 * byte, in front.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Charts;

internal sealed class ByteBlockRecord2 : EncodedBlock
{
    public ByteBlockRecord2(bool c, bool e, byte[] g) : base(RecordType.ByteBlock, c, e, ValidateData(g))
    {
    }

    public ByteBlockRecord2(bool c, int e, byte[] g) : base(RecordType.ByteBlock, c, false, ArrayCopier.Prepend(g, (byte) e))
    {
    }

    private static byte[] ValidateData(byte[] c)
    {
        if (c.Length < 1)
        {
            throw new ArgumentException("gid", "data");
        }

        return c;
    }

    public int FirstByte()
    {
        return GetPayload()[0];
    }

    public byte[] RemainingBytes()
    {
        return ArrayCopier.CopyRange(GetPayload(), 1, GetPayload().Length);
    }
}
