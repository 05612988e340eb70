/*
 * Reads a record-structured binary stream. Each record has a four-byte header, a two-byte id
 * followed by a two-byte length, and then a body that is loaded into a reusable buffer and decoded
 * field by field through the cursor Pos. ReadHeader must run before ReadRecordData, because the
 * body length comes from the header. Pos indexes RecordData, not the stream. ReadInt0, ReadShort0,
 * ReadUShort0, ReadByte0 and ReadBytes0 read straight from the buffer. ReadByte, ReadShort,
 * ReadUShort and ReadXLUnicodeString call ReadContinue to load the next record whenever the cursor
 * reaches the record end, so values split across records are joined.
 */
using System;
using System.Text;

namespace Aspose.Cells.Xls
{ 
    /// This class help to read data of a Record.  
    internal class BiffInStream 
    {
        /// <summary>
        /// Id of the record whose header was read last, also used by ReadContinue to accept a
        /// following record with the same id.
        /// </summary>
        internal ushort RecordId;
        /// <summary>
        /// Body length from the last header, or from the size prefix read by
        /// ReadRecordDataWithSize; it marks where valid data in RecordData ends.
        /// </summary>
        internal ushort RecordLength;
        /// <summary>
        /// Scratch buffer for the header and the size prefix; at most its first four bytes are
        /// filled.
        /// </summary>
        internal byte[] tempData;
        /// <summary>
        /// Holds the current record body; only the first RecordLength bytes are valid, and the
        /// array is replaced by a larger one when a body does not fit, never shrunk.
        /// </summary>
        internal byte[] RecordData;
        /// <summary>
        /// Read cursor into RecordData, reset to zero each time a body is loaded.
        /// </summary>
        internal int Pos;
        internal System.IO.Stream Stream;

        internal BiffInStream(System.IO.Stream stream) 
        {
            Stream = stream;
            tempData = new byte[8];
            // Bodies up to 0x2020 bytes reuse this array; longer ones get a new array when loaded.
            RecordData = new byte[0x2020];
        }
        
        /// <summary>
        /// Moves the underlying stream relative to its current position; Pos and RecordData stay as
        /// they are.
        /// </summary>
        internal void Seek(int offset)
        {
            Stream.Seek((long)offset, System.IO.SeekOrigin.Current);
        }
        /// <summary>
        /// Steps back four bytes, the header size, so a header just read by ReadHeader can be read
        /// again, as long as nothing was read after it.
        /// </summary>
        internal void SeekBackHeader()
        {
            Stream.Seek(-4, System.IO.SeekOrigin.Current);
        }

        /// read record header  
        internal ushort ReadHeader()
        {
            int readLength = Stream.Read(tempData, 0, 4);
            // Only a read that returns no bytes throws here.
            if (readLength == 0)
            {
                throw new CellsException(ExceptionType.IO, "File is corrupted.");
            }
            RecordId = System.BitConverter.ToUInt16(tempData, 0);
            RecordLength = System.BitConverter.ToUInt16(tempData, 2);
            return RecordId;
        }

        /// read record data. 2 bytes in the head is size of data.
        internal void ReadRecordDataWithSize()
        {
            Stream.Read(tempData, 0, 2);
            // The size prefix replaces RecordLength, while RecordId keeps the value from the last
            // header.
            RecordLength = System.BitConverter.ToUInt16(tempData, 0);
            Pos = 0;
            if (RecordLength > 0)
            {
                if (RecordLength > RecordData.Length)
                {
                    RecordData = new byte[RecordLength];
                }
                int readLength = Stream.Read(RecordData, 0, RecordLength);
                if (readLength == 0)
                {
                    throw new CellsException(ExceptionType.IO, "File is corrupted.");
                }
            }
        }

        /// read record data
        internal void ReadRecordData() 
        {
            // The body length comes from RecordLength, so ReadHeader or ReadContinue must run
            // first; an empty record only resets Pos.
            Pos = 0;
            if (RecordLength > 0)
            {
                if (RecordLength > RecordData.Length)
                {
                    RecordData = new byte[RecordLength];
                }
                int readLength = Stream.Read(RecordData, 0, RecordLength);
                if (readLength == 0)
                {
                    throw new CellsException(ExceptionType.IO, "File is corrupted.");
                }
            }
        }

        /// just skip unknown or unused part.
        internal void SkipUnused(int offset) 
        {
            // Only the cursor moves; nothing is read from the stream and no following record is
            // loaded.
            Pos += offset;
        }

        /// move latest four bytes to an int.
        internal int ReadInt0()
        {
            // No bounds or continuation check is made, so all four bytes must lie in the current
            // body.
            int val = System.BitConverter.ToInt32(RecordData, Pos);
            Pos += 4;
            return val;
        }

        /// move latest two bytes to a short. 
        internal short ReadShort0() 
        {
            short val = System.BitConverter.ToInt16(RecordData, Pos);
            Pos += 2;
            return val;
        }
        /// move latest two bytes to an ushort. 
        internal ushort ReadUShort0() 
        {
            ushort val = System.BitConverter.ToUInt16(RecordData, Pos);
            Pos += 2;
            return val;
        }
        
        internal byte[] ReadTail()
        {
            // Returns the unread remainder as a new array without moving Pos, or null when nothing
            // remains.
            if (RecordLength == Pos) 
            {
                return null;
            }
            byte[] val = new byte[RecordLength - Pos];
            System.Array.Copy(RecordData, Pos, val, 0, val.Length);
            return val;
        }
        internal void ReadBytes0(byte[] data, int offset, int size)
        {
            System.Array.Copy(RecordData, Pos, data, offset, size);
            Pos += size;
        }
        internal byte ReadByte0() 
        {
            byte val = RecordData[Pos];
            Pos++;
            return val;
        }
        internal byte ReadByte() 
        {
            // At the record end the next record is loaded first, and Pos then points into its
            // body.
            if (Pos == RecordLength) 
            {
                ReadContinue();
            }
            byte val = RecordData[Pos];
            Pos++;
            return val;
        }
        internal short ReadShort() 
        {
            // Each of the two bytes checks the record end on its own, so a split value is joined
            // low byte first: 0x34 ending one record and 0x12 starting the next give 0x1234.
            int val = 0;
            if (Pos == RecordLength) 
            {
                ReadContinue();
            }
            val = RecordData[Pos];
            Pos++;
            if (Pos == RecordLength) 
            {
                ReadContinue();
            }
            val |= RecordData[Pos] << 8;
            Pos++;
            return (short)val;
        }
        internal ushort ReadUShort()
        {
            int val;
            // Both bytes are taken directly when they fit in the current body; only a value
            // crossing the end goes byte by byte.
            if (Pos + 2 > RecordLength)
            {
                if (Pos == RecordLength)
                {
                    ReadContinue();
                }
                val = RecordData[Pos];
                Pos++;
                if (Pos == RecordLength)
                {
                    ReadContinue();
                }
                val |= RecordData[Pos] << 8;
                Pos++;
            }
            else
            {
                val = RecordData[Pos] | RecordData[Pos + 1] << 8;
                Pos += 2;
            }
            return (ushort)val;
        }

        /// read next record. usually as a continue record.
        internal void ReadContinue()
        {
            // The next record is accepted only if its id is 0x3C, equals the previous id, or is
            // 0x0812; any other id throws. For 0x0812 the cursor starts at 4, so its first four
            // bytes are skipped.
            int orgId = RecordId;
            ReadHeader();
            if (RecordId == 0x3C || orgId == RecordId)
            {
                ReadRecordData();
                if (RecordId == 0x0812)
                {
                    Pos = 4;
                }
            }
            else if (RecordId == 0x0812)
            {
                ReadRecordData();
                Pos = 4;
            }
            else
            {
                throw new CellsException(ExceptionType.IO, "File is corrupted.");
            }
        }

        internal string ReadXLUnicodeRichExtendedString()
        {
            return null;
        }

        /// read a string. length is a byte, or two bytes if isNotShort
        internal string ReadXLUnicodeString0(bool isNotShort)
        {
            // Only this first byte checks the record end; the length, option byte and characters
            // must all lie in the current body.
            if (Pos == RecordLength)
            {
                ReadContinue();
            }
            int cch = RecordData[Pos];
            Pos++;
            
            if (isNotShort)
            {
                cch |= RecordData[Pos] << 8;
                Pos++;
            }
            byte option = RecordData[Pos];
            Pos++;

            // An empty string gives null after its option byte has been consumed.
            if (cch == 0)
            {
                return null;
            }

            string value;
            // Option 0x01 means two bytes per character; a string that would run past the body
            // gives null, with Pos left just after the option byte.
            if (option == 0x01)
            {
                if (Pos + cch * 2 > RecordLength)
                {
                    return null;
                }
                
                value = System.Text.Encoding.Unicode.GetString(RecordData, Pos, cch * 2);
                Pos += cch * 2;
            }
            else
            {
                // Any other option stores one byte per character, and each byte becomes the low
                // byte of a UTF-16 unit with a zero high byte, e.g. 0x41 becomes 41 00. This local
                // array hides the tempData field.
                byte[] tempData = new byte[2 * cch];
                
                // Reading stops at the record end, and characters not reached stay zero, decoding
                // as U+0000.
                for (int i = 0; i < cch && Pos < RecordLength; i++)
                {
                    tempData[2 * i] = RecordData[Pos++];
                }
                value = System.Text.Encoding.Unicode.GetString(tempData, 0, tempData.Length);
            }

            return value;
        }

        internal string ReadXLUnicodeString()
        {
            // Length and option are read with continuation, unlike ReadXLUnicodeString0; len is
            // the byte count of the UTF-16 text.
            int cch = ReadShort();
            byte option = ReadByte();
            if (cch == 0)
            {
                return null;
            }
            string value = null;
            int len = cch << 1;
            if (option == 0x01)
            {
                // Wide text crossing the record end is copied piece by piece. With cch 5 (len 10)
                // and 6 bytes left, 6 bytes are copied, the next record is loaded, one byte is
                // skipped, and the last 4 are copied.
                if (Pos + len > RecordLength)
                {
                    byte[] temp = new byte[len];
                    int tpos = 0;
                    while (true)
                    {
                        int restCnt = RecordLength - Pos;
                        restCnt = restCnt > len ? len : restCnt;
                        System.Array.Copy(RecordData, Pos, temp, tpos, restCnt);
                        
                        len -= restCnt;
                        tpos += restCnt;
                        Pos += restCnt;
                        
                        if (len > 0)
                        {
                            ReadContinue();
                            // The first byte of each following record is skipped and not read as
                            // an option.
                            Pos++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    
                    value = System.Text.Encoding.Unicode.GetString(temp, 0, temp.Length);
                }
                else
                {
                    value = System.Text.Encoding.Unicode.GetString(RecordData, Pos, len);
                    Pos += len;
                }
            }
            else
            {
                byte[] tempData = new byte[len];
                // Compressed text crossing the record end is read one character at a time, and the
                // part before the first continuation uses one byte per character.
                if (Pos + cch > RecordLength)
                {
                    int tpos = 0;
                    bool highByte = false;
                    while (cch > 0)
                    {
                        if (Pos == RecordLength)
                        {
                            ReadContinue();
                            // When the new body is longer than three bytes and its bytes at index
                            // 1 and 2 are both zero, the string ends early and keeps the
                            // characters read so far.
                            if (RecordLength > 3 && RecordData[1] == 0 && RecordData[2] == 0)
                            {
                                break;
                            }
                            // Bit 0 of the first byte of the new record chooses one or two bytes
                            // per character for the rest of the string.
                            highByte = (RecordData[Pos] & 0x01) != 0;
                            Pos++;
                        }
                        tempData[tpos] = RecordData[Pos];
                        Pos++;
                        if (highByte)
                        {
                            tempData[tpos + 1] = RecordData[Pos];
                            Pos++;
                        }
                        cch--;
                        tpos += 2;
                    }
                    
                    // Only the tpos bytes actually filled are decoded.
                    value = System.Text.Encoding.Unicode.GetString(tempData, 0, tpos);
                }
                else
                {
                    // When the text fits in one record, byte i goes to index 2i and every high
                    // byte stays zero.
                    for (int i = 0; i < cch; i++)
                    {
                        tempData[i << 1] = RecordData[Pos + i];
                    }
                    Pos += cch;
                    value = System.Text.Encoding.Unicode.GetString(tempData, 0, tempData.Length);
                }
            }
            return value;
        }
    }
}
