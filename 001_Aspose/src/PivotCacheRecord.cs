/*
 * Serialises a pivot cache's settings into a record with tag 198. Its size is 21 bytes plus the
 * source string's encoded length. Values are laid out at fixed offsets in the platform's byte
 * order via BitConverter, and the string is written last through StringCodec.
 */
using System;

internal sealed class PivotCacheRecord : TaggedBlock
{
    internal PivotCacheRecord(Aspose.Cells.Pivot.PivotCache pivotCache)
    {
        SetTag((short)198);
        int num = 0;
        bool flag = StringCodec.acgz(pivotCache.cgil);
        // The string takes one byte per character when StringCodec.acgz reports true for it,
        // otherwise two. For example, a 10-character string gives size 31 or 41.
        SetSize((short)(21 + ((!flag) ? ((int)pivotCache.cgil.Length * 2) : ((int)pivotCache.cgil.Length))));
        Data = new byte[(int)GetSize()];
        Array.Copy(BitConverter.GetBytes(pivotCache.xyu()), 0, Data, num, 4);
        num += 4;
        // A zero cghz is written as 1 at offset 4; cgie fills offset 6.
        if (pivotCache.cghz == 0)
        {
            Array.Copy(BitConverter.GetBytes((ushort)1), 0, Data, num, 2);
        }
        else
        {
            Array.Copy(BitConverter.GetBytes((ushort)pivotCache.cghz), 0, Data, num, 2);
        }

        Array.Copy(BitConverter.GetBytes(pivotCache.cgie), 0, Data, num + 2, 2);
        num += 4;
        // Offsets 8 and 10, then the cgij count at 12, which stays zero when the list is null, and
        // a constant 1 at 14.
        Array.Copy(BitConverter.GetBytes((ushort)pivotCache.cgiq), 0, Data, num, 2);
        Array.Copy(BitConverter.GetBytes((ushort)pivotCache.xyt()), 0, Data, num + 2, 2);
        if (pivotCache.cgij != null)
        {
            Array.Copy(BitConverter.GetBytes((ushort)pivotCache.cgij.Count), 0, Data, num + 4, 2);
        }

        Array.Copy(BitConverter.GetBytes((ushort)1), 0, Data, num + 6, 2);
        num += 8;
        // SourceType is narrowed to a byte and stored as a 2-byte value at offset 16.
        Array.Copy(BitConverter.GetBytes((ushort)(byte)pivotCache.SourceType), 0, Data, num, 2);
        num += 2;
        string cgil = pivotCache.cgil;
        // Offset 18 holds the character count, and StringCodec writes the remaining 1 + string
        // bytes of the size from offset 20.
        Array.Copy(BitConverter.GetBytes((short)cgil.Length), 0, Data, num, 2);
        num += 2;
        num += StringCodec.acgz(Data, num, cgil);
    }
}
