/*
 * Serializes a CacheFieldDataItem into a record of type 433: a 12-byte header followed by Name,
 * Source and whichever of Prefix, Suffix and Comment are set.
 */
using System;

internal sealed class SettingsBlob : RecordBase
{
    internal SettingsBlob(CacheFieldDataItem item)
    {
        this.syh = 433;
        // Each string takes 4 bytes plus 2 per character; with Name "ab" and Source "xyz", size is
        // 12 + 8 + 10 = 30. Name and Source must be non-null here.
        int size = 12 + item.Name.Length * 2 + 4 + item.Source.Length * 2 + 4;
        int flags = 0;
        // Flag bits 1, 2 and 4 record which optional strings follow, and they are written in that
        // order.
        object obj = item.Prefix;
        if (obj != null)
        {
            size += ((string)obj).Length * 2 + 4;
            flags |= 1;
        }
        obj = item.Suffix;
        if (obj != null)
        {
            size += ((string)obj).Length * 2 + 4;
            flags |= 2;
        }
        obj = item.Comment;
        if (obj != null)
        {
            size += ((string)obj).Length * 2 + 4;
            flags |= 4;
        }
        this.syg = new byte[size];
        int offset = 0;
        // Header layout: flags in the first 4-byte slot, Index in the second in machine byte
        // order, and IsDefault as 1 or 0 in the third.
        this.syg[offset] = (byte)flags;
        offset += 4;
        Array.Copy(BitConverter.GetBytes(item.Index), 0, this.syg, offset, 4);
        offset += 4;
        if (item.IsDefault)
        {
            this.syg[offset] = 1;
        }
        offset += 4;
        offset = BinaryRecordCodec.WriteEmptyableString(this.syg, offset, item.Name);
        offset = BinaryRecordCodec.WriteEmptyableString(this.syg, offset, item.Source);
        obj = item.Prefix;
        if (obj != null)
        {
            offset = BinaryRecordCodec.WriteEmptyableString(this.syg, offset, (string)obj);
        }
        obj = item.Suffix;
        if (obj != null)
        {
            offset = BinaryRecordCodec.WriteEmptyableString(this.syg, offset, (string)obj);
        }
        obj = item.Comment;
        if (obj != null)
        {
            offset = BinaryRecordCodec.WriteEmptyableString(this.syg, offset, (string)obj);
        }
    }
}
