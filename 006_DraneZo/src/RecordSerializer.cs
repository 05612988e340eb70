/*
 * Decodes big-endian binary structures into model objects. The header method reads a fixed
 * sequence of fields into a ChunkWriter, turns numeric codes into values through EnumCodeMap, and
 * treats the trailing bytes as a caption. Tile chunks either set square tile dimensions or attach
 * a raw buffer. Slot data is read raw or run-length encoded into a SlotState whose stored length
 * carries over between calls, so data can arrive in several pieces. Every data path rounds the bit
 * depth up to whole bytes before sizing buffers.
 */
using System;
using System.Text;
using System.IO;

internal sealed class RecordSerializer : BitstreamDecoder
{
    internal override void __n93ffe94390e0eded33aaf53d(ReaderAdapter reader, ChunkWriter dict, int n)
    {
        // The first byte is a type code whose decoded header fields are written into dict.
        BitstreamDecoder.DecodeHeaderFields(EnumCodeMap.FindTypeById(reader.ReadByte()), dict);
        // This byte is kept and later paired with the byte read after the priority code; the
        // second slot is filled then.
        byte[] headerBytes = new byte[2] { reader.ReadByte(), 0 };
        reader.ReadByte();
        dict.SetWidth((short)reader.ReadBigEndianUInt16());
        dict.SetHeight((short)reader.ReadBigEndianUInt16());
        dict.SetDepth((short)reader.ReadBigEndianUInt16());
        int modeCode = reader.ReadByte();
        dict.SetPalette(EnumCodeMap.FindModeById(modeCode));
        // The stored flag is the inverse of the byte: a nonzero byte means not locked.
        dict.SetIsLocked(!reader.ReadBoolean());
        int profileCode = reader.ReadBigEndianUInt16();
        dict.SetLookup(EnumCodeMap.FindProfileById(profileCode));
        dict.SetLeft((short)reader.ReadBigEndianUInt16());
        dict.SetTop((short)reader.ReadBigEndianUInt16());
        dict.Priority = (short)reader.ReadBigEndianUInt16();
        // This code and several later ones are read as signed bytes, so values from -128 to 127
        // reach the lookup.
        int priorityCode = reader.ReadSByte();
        dict.SetTable(EnumCodeMap.FindPriorityById(priorityCode));
        headerBytes[1] = reader.ReadByte();
        // The two saved bytes are reread through a separate ReaderAdapter as one char for
        // DecodeIndexFields.
        ReaderAdapter headerReader = new ReaderAdapter(new MemoryStream(headerBytes));
        char index = headerReader.ReadBigEndianChar();
        BitstreamDecoder.DecodeIndexFields(index, dict);
        int num3 = reader.ReadSByte();
        dict.SetStyle(EnumCodeMap.FindChannelById(num3));
        BitstreamDecoder.DecodeTextFields(new byte[2]
        {
            reader.ReadByte(),
            reader.ReadByte()
        }, dict);
        int num4 = reader.ReadByte();
        dict.SetTheme(EnumCodeMap.FindRegionById(num4));
        int num5 = reader.ReadByte();
        dict.SetLayout(EnumCodeMap.FindUnitById(num5));
        int num6 = reader.ReadSByte();
        dict.SetFrame(EnumCodeMap.FindStateById(num6));
        dict.__n38f81f2a76a7680de43adae9(reader.ReadSByte());
        dict.__n23fecae276601e64969c76d4(reader.ReadByte());
        dict.SetPadding((short)reader.ReadBigEndianUInt16());
        dict.__n3dd5acf31fffef4c3f485309((short)reader.ReadBigEndianUInt16());
        // Two 16-bit words are skipped here.
        reader.ReadBigEndianUInt16();
        reader.ReadBigEndianUInt16();
        dict.SetScale(reader.ReadByte());
        dict.SetOffset(reader.ReadByte());
        dict.SetStride((short)reader.ReadBigEndianUInt16());
        BitstreamDecoder.DecodeFlagFields((int)reader.ReadBigEndianUInt32(), dict);
        // The label is a fixed 16-byte field decoded with Encoding.Default, with NUL characters
        // stripped and whitespace trimmed.
        string label = Encoding.Default.GetString(reader.ReadBytes(16));
        label = BitstreamDecoder.StripNulCharacters(label);
        dict.SetLabel(label.Trim());
        // Only Tiled sections cast dict to TileDescriptor and read two more 16-bit values; the
        // cast throws InvalidCastException if dict isn't one.
        if (dict.Section().Equals(MarkerKind.Tiled))
        {
            TileDescriptor tile = (TileDescriptor)dict;
            tile.SetTileWidth((short)reader.ReadBigEndianUInt16());
            tile.SetTileHeight((short)reader.ReadBigEndianUInt16());
        }
        try
        {
            // Whatever remains except the last byte becomes the caption; with Length 100 and
            // Position 90, ReadChars is asked for 9 characters. An IOException here is swallowed,
            // so the fields already read stay set.
            if (reader.GetBaseStream().Position < reader.GetBaseStream().Length - 1)
            {
                string name = new string(reader.ReadChars((int)(reader.GetBaseStream().Length - 1 - reader.GetBaseStream().Position)));
                dict.SetCaption(name);
            }
        }
        catch (IOException)
        {
        }
    }

    internal override void WriteText(ReaderAdapter reader, ChunkWriter dict, string open_type)
    {
        // The cast happens before open_type is checked, so dict must be a TileDescriptor for every
        // chunk type.
        TileDescriptor tile = (TileDescriptor)dict;
        if (MessageTable.GetMessage(FieldKind.TileInfo).Equals(open_type))
        {
            // A 32-bit value precedes the tile width and height and is skipped.
            reader.ReadBigEndianUInt32();
            tile.SetTileWidth((short)reader.ReadBigEndianUInt16());
            tile.SetTileHeight((short)reader.ReadBigEndianUInt16());
            // Only square tiles are accepted; for example, 256 by 128 throws
            // NotSupportedException.
            if (tile.GetTileWidth() != tile.GetTileHeight())
            {
                throw new NotSupportedException(StringDecoder2.GetString(1581189034));
            }
        }
        else
        {
            if (MessageTable.GetMessage(FieldKind.RawData).Equals(open_type))
            {
                // The raw chunk is a 32-bit big-endian length followed by that many bytes, which
                // become the tile's buffer.
                int length = (int)reader.ReadBigEndianUInt32();
                byte[] buffer = reader.ReadBytes(length);
                tile.SetBuffer(buffer);
                return;
            }
            // Any other chunk type throws, with open_type appended to the message.
            throw new NotSupportedException(StringDecoder2.GetString(1581188735) + open_type);
        }
    }

    internal override void WriteObject(ReaderAdapter reader, BlockBase kt)
    {
        SlotState slot = (SlotState)kt;
        Phase tablesModeFlag = slot.GetAnchor();
        // The slot header is read only while the slot holds no data yet; on later calls the stored
        // anchor selects the decoder and new bytes are appended.
        if (slot.GetLength() == 0)
        {
            reader.ReadByte();
            tablesModeFlag = EnumCodeMap.FindSubKindById(reader.ReadByte());
            slot.SetAnchor(tablesModeFlag);
            int num = reader.ReadByte();
            slot.SetSource(EnumCodeMap.FindModeById(num));
            reader.ReadByte();
            slot.__naed50de76392809e6570d027(reader.ReadBigEndianInt16());
            slot.SetHeight(reader.ReadBigEndianInt16());
            slot.SetDepth((short)reader.ReadBigEndianUInt16());
            slot.SetScale((short)reader.ReadBigEndianUInt16());
            slot.SetOffset(reader.ReadBigEndianInt16());
        }
        try
        {
            if (tablesModeFlag.Equals(Phase.RunLength))
            {
                ReadRunLengthBits(reader, slot);
            }
            else
            {
                ReadRawBytes(reader, slot);
            }
        }
        catch (IOException ex)
        {
            // IOException from either decoder is rethrown as a SystemException that keeps the
            // original as its inner exception.
            throw new SystemException(StringDecoder2.GetString(1581188659), ex);
        }
    }

    internal override void WriteObjectPair(ReaderAdapter reader, BlockBase kt, BlockBase ks)
    {
        SlotState slot = (SlotState)kt;
        int tablesModeFlag = reader.ReadByte();
        // The first byte must equal the code of Phase.Raw; any other value throws with the code
        // appended.
        if (tablesModeFlag != LookupTables.GetCode(Phase.Raw))
        {
            throw new NotSupportedException(StringDecoder2.GetString(1581188826) + tablesModeFlag.ToString());
        }
        slot.SetAnchor(Phase.Raw);
        slot.__naed50de76392809e6570d027(reader.ReadBigEndianInt16());
        slot.SetHeight(reader.ReadBigEndianInt16());
        slot.SetDepth((short)reader.ReadBigEndianUInt16());
        slot.SetScale((short)reader.ReadBigEndianUInt16());
        // The block is read in one piece, replacing any existing data.
        ReadFixedBlock(reader, slot);
    }

    internal void ReadRawBytes(ReaderAdapter fr, SlotState dt)
    {
        int num = dt.GetDepth();
        // The depth is rounded up to a multiple of 8; for example, depth 12 becomes 16, and with
        // scale 10 the buffer is 16 / 8 * 10 = 20 bytes.
        if (num % 8 != 0)
        {
            num = 8 * (num / 8) + 8;
        }
        if (dt.GetLength() == 0)
        {
            // The buffer is allocated only on the first call; later calls fill it from the current
            // length onward.
            dt.SetData(new byte[num / 8 * dt.GetScale()]);
        }
        // ReadInto is asked for all bytes left in the stream, written at offset GetLength(); the
        // count it returns extends the stored length.
        int num2 = fr.ReadInto(dt.GetData(), dt.GetLength(), (int)(fr.GetBaseStream().Length - fr.GetBaseStream().Position));
        dt.SetLength(dt.GetLength() + num2);
        // The rounded depth is stored, so later calls see a multiple of 8.
        dt.SetDepth((short)num);
    }

    protected internal static void ReadFixedBlock(ReaderAdapter fr, SlotState dt)
    {
        int num = dt.GetDepth();
        if (num % 8 != 0)
        {
            num = 8 * (num / 8) + 8;
        }
        // Reads exactly depth / 8 * scale bytes after rounding.
        byte[] bytes = fr.ReadBytes(num / 8 * dt.GetScale());
        dt.SetData(bytes);
        dt.SetDepth((short)num);
    }

    public void ReadRunLengthBits(ReaderAdapter fr, SlotState dt)
    {
        int num11 = 0;
        int num = dt.GetDepth();
        if (num % 8 != 0)
        {
            num = 8 * (num / 8) + 8;
        }
        // Continuing calls reuse the existing data array instead of allocating.
        byte[] array = dt.GetLength() == 0 ? new byte[num / 8 * dt.GetScale()] : dt.GetData();
        // Rows are decoded until the output is full or fewer than two bytes remain in the stream.
        while (dt.GetLength() + num11 < array.Length && fr.GetBaseStream().Position + 1 < fr.GetBaseStream().Length)
        {
            // The first byte of each row is a repeat count; the decoded row is copied count + 1
            // times, so 0 means once.
            int num6 = fr.ReadByte() & 0xFF;
            int num9 = 0;
            char value = '0';
            // The row is built as '0' and '1' characters, one per bit of the rounded depth, and
            // starts as all zeros.
            char[] array2 = new char[num];
            ArrayHelper2.Fill(array2, 0, array2.Length, '0');
            // The following bytes are run lengths that alternate between '0' and '1', starting
            // with '0', and each is clipped to the row width. For example, depth 8 with runs 3 and
            // 5 gives 00011111, which is byte 0x1F.
            while (num9 < dt.GetDepth() && fr.GetBaseStream().Position < fr.GetBaseStream().Length)
            {
                int num7 = fr.ReadByte() & 0xFF;
                if (num9 + num7 > array2.Length)
                {
                    num7 = array2.Length - num9;
                }
                ArrayHelper2.Fill(array2, num9, num7, value);
                num9 += num7;
                if (value == '0')
                {
                    value = '1';
                    continue;
                }
                value = '0';
            }
            int num8 = num / 8;
            byte[] array3 = new byte[num / 8];
            for (int i = 0; i < num8; i++)
            {
                // Each group of 8 characters is parsed as a base-2 number into one byte.
                int value2 = Convert.ToInt32(new string(array2, i * 8, 8), 2);
                array3[i] = (byte)value2;
            }
            int num2 = array3.Length;
            for (int j = 0; j < num6 + 1; j++)
            {
                // The last copy is cut short so it ends exactly at the end of the output array.
                if (dt.GetLength() + num11 + array3.Length > array.Length)
                {
                    num2 = array.Length - (dt.GetLength() + num11);
                }
                Array.Copy(array3, 0, array, dt.GetLength() + num11, num2);
                num11 += num2;
            }
        }
        dt.SetData(array);
        // The stored length grows by the bytes written in this call.
        dt.SetLength(dt.GetLength() + num11);
        dt.SetDepth((short)num);
    }
}
