/*
 * Packs a DataSorter into a record with tag 144. The Data bytes start with a flag short at offset
 * 0 and the character counts of up to three keys at offsets 2-4. From offset 5, each key adds one
 * marker byte followed by its encoded bytes. Serialize writes the base block and then, if it was
 * set, the extension data, behind a 512 marker and a length.
 */
using System;
using Aspose.Cells;

internal sealed class SortRecord : TaggedBlock
{
    internal SortRecord()
    {
        SetTag(144);
    }

    /// <summary>
    /// Returns false when there are no keys or when the first key's cdeh is null.
    /// HasUnsupportedKeys is true when a fourth key exists; otherwise it reflects only whether the
    /// last of the first three keys had a null cdeh.
    /// </summary>
    internal bool TryEncodeSort(DataSorter c)
    {
        if (c.Keys == null || c.Keys.Count == 0)
            return false;

        int length;
        short flag;
        int xlen;
        string k1 = null, k2 = null, k3 = null;
        byte[] key1, key2, key3;
        for (int i = 0; i < c.Keys.Count; i++)
        {
            DataSorterKey key = c.Keys[i];
            if (i > 2)
            {
                HasUnsupportedKeys = true;
                break;
            }
            switch (i)
            {
                case 0:
                    k1 = key.cdeh;
                    HasUnsupportedKeys = k1 == null;
                    break;
                case 1:
                    k2 = key.cdeh;
                    HasUnsupportedKeys = k2 == null;
                    break;
                case 2:
                    k3 = key.cdeh;
                    HasUnsupportedKeys = k3 == null;
                    break;
            }
        }

        if (k1 == null)
            return false;

        // Six fixed bytes plus, for each key, one marker byte and its encoded bytes. For example,
        // one key encoded as 2 bytes gives 6 + 3 = 9: marker at 5, bytes at 6-7, and byte 8 left
        // zero.
        xlen = 6;

        key1 = null;
        if (k1 != null)
        {
            key1 = StringCodec.acha(k1);
            xlen += key1.Length + 1;
        }

        key2 = null;
        if (k2 != null)
        {
            key2 = StringCodec.acha(k2);
            xlen += key2.Length + 1;
        }

        key3 = null;
        if (k3 != null)
        {
            key3 = StringCodec.acha(k3);
            xlen += key3.Length + 1;
        }

        Data = new byte[xlen];

        // Flag bits: 1 for left-to-right, 16 for case-sensitive, 1024 when cdcw is nonzero, and 2,
        // 4 and 8 for a descending first, second or third key.
        flag = 0;
        if (c.SortLeftToRight)
            flag |= 1;

        if (c.CaseSensitive)
            flag |= 16;

        if (c.cdcw != 0)
        {
            flag |= 1024;
        }

        length = 5;



        if (key1 != null)
        {
            // The count bytes store the string's character count, not the encoded byte count, cast
            // to byte so it wraps above 255. The marker byte is set to 1 when the two counts
            // differ.
            Data[2] = (byte)k1.Length;
            if (key1.Length != k1.Length)
                Data[length] = 1;

            if (c.Order1 == SortOrder.Descending)
                flag |= 2;

            length++;
            Array.Copy(key1, 0, Data, length, key1.Length);
            length += key1.Length;
        }

        if (key2 != null)
        {
            Data[3] = (byte)k2.Length;
            if (key2.Length != k2.Length)
                Data[length] = 1;

            if (c.Order2 == SortOrder.Descending)
                flag |= 4;

            length++;
            Array.Copy(key2, 0, Data, length, key2.Length);
            length += key2.Length;
        }

        if (key3 != null)
        {
            Data[4] = (byte)k3.Length;
            if (key3.Length != k3.Length)
                Data[length] = 1;

            if (c.Order3 == SortOrder.Descending)
                flag |= 8;
            length++;

            Array.Copy(key3, 0, Data, length, key3.Length);
            length += key3.Length;
        }

        if (c.cdcx != 0)
        {
            // cdcx is shifted into bits from 5 upward; for example a cdcx of 3 adds 96 to the
            // flag.
            flag |= (short)(c.cdcx << 5);
        }
        // BitConverter uses the machine's byte order, which puts the low byte first on
        // little-endian platforms.
        Array.Copy(BitConverter.GetBytes(flag), 0, Data, 0, 2);
        SetSize((short)xlen);
        return true;
    }

    private byte[] extensionData;
    internal bool HasUnsupportedKeys;
    internal byte[] GetExtensionData()
    {
        return extensionData;
    }
    internal void SetExtensionData(byte[] c)
    {
        extensionData = c;
    }

    internal override void Serialize(BinaryStreamWriter c)
    {
        base.Serialize(c);
        // The extension follows the base block as a 512 marker, a short length (which wraps above
        // 32767 bytes), and then the raw bytes.
        if (extensionData != null)
        {
            c.WriteTruncatedShort(512);
            c.WriteShort((short)extensionData.Length);
            c.WriteBytes(extensionData);
        }
    }
}
