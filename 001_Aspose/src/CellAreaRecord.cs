/*
 * Serializes a list of cell areas into a record tagged 239 and passes it to the stream writer.
 * When the areas exceed one record's capacity, the output is split across follow-on chunks tagged
 * 60.
 */
using System;
using Aspose.Cells;

internal sealed class CellAreaRecord : TaggedBlock
{
    internal CellAreaRecord()
    {
        SetTag(239);
    }

    internal void WriteAreas(FlagHolder holder, BinaryStreamWriter writer)
    {
        // The payload is 2 flag bytes, the kind byte, one byte left zero and a 2-byte count,
        // followed by 8 bytes per area; for 3 areas the size is 30 and Data is 34 bytes including
        // the 4-byte header.
        int size = 6 + holder.Areas.Count * 8;
        if (size > 8224)
        {
            Data = new byte[8228];
        }
        else
        {
            SetSize((short)size);
            Data = new byte[size + 4];
        }

        Data[0] = (byte)GetTag();
        int offset = 4;
        Array.Copy(BitConverter.GetBytes(holder.Flags), 0, Data, offset, 2);
        Data[offset + 2] = holder.Kind;
        offset = offset + 4;
        Array.Copy(BitConverter.GetBytes(holder.Areas.Count), 0, Data, offset, 2);
        offset = offset + 2;
        for (int index = 0; index < holder.Areas.Count; index++)
        {
            // A full chunk is flushed with its length in bytes 2-3. Above 8224 bytes, the
            // 8228-byte buffer holds 1027 areas (ending at offset 8226), so a 1028th area starts a
            // new chunk at offset 4.
            if (offset + 8 > Data.Length)
            {
                Array.Copy(BitConverter.GetBytes(offset - 4), 0, Data, 2, 2);
                writer.WriteBytesCount(Data, offset);
                Data[0] = 60;
                offset = 4;
            }

            CellArea area = (CellArea)holder.Areas[index];
            Array.Copy(BitConverter.GetBytes(area.StartRow), 0, Data, offset, 2);
            Array.Copy(BitConverter.GetBytes(area.EndRow), 0, Data, offset + 2, 2);
            Array.Copy(BitConverter.GetBytes(area.StartColumn), 0, Data, offset + 4, 2);
            Array.Copy(BitConverter.GetBytes(area.EndColumn), 0, Data, offset + 6, 2);
            offset = offset + 8;
        }

        Array.Copy(BitConverter.GetBytes(offset - 4), 0, Data, 2, 2);
        writer.WriteBytesCount(Data, offset);
    }
}
