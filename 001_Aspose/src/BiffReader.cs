/*
 * Reads records from a stream. Each record has a 4-byte header (a 16-bit type, then a 16-bit
 * length), and its data is loaded into recordBuffer, which the Read methods consume by advancing
 * position. Callers read a header with ReadRecordHeader, load its data with LoadRecordData, then
 * parse fields. The plain readers assume the value lies in the current record. The Safe, Refill
 * and string readers and SkipBytes call NextRecord when position reaches recordLength, so a value
 * may run on into a following record. When NextRecord stops instead, it sets endReached, and
 * several readers then return -1 or null.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Aspose.Cells;

sealed internal class BiffReader {

	internal ushort recordType;

	
	internal ushort recordLength;

	
	/// <summary>
	/// Holds the 4-byte record header; ReadDouble also uses all 8 bytes to build a value that spans
	/// records.
	/// </summary>
	internal byte[] headerBuffer;

	
	/// <summary>
	/// Sized 0x2020 (8224) bytes; LoadRecordData and ReadRecordData throw if a record's length
	/// exceeds this.
	/// </summary>
	internal byte[] recordBuffer;

	
	/// <summary>
	/// Read offset into recordBuffer; every reader advances it, and comparing it with recordLength
	/// shows when the current record is used up.
	/// </summary>
	internal int position;

	
	internal Stream stream;

	
	/// <summary>
	/// Used here only to report a warning through its Settings.WarningCallback when NextRecord
	/// meets an unexpected record type.
	/// </summary>
	[FieldFlag]
	Workbook workbook;

    /// <summary>
    /// Set by NextRecord when it stops instead of joining the next record; nothing in this class
    /// clears it again.
    /// </summary>
    internal bool endReached = false;

	internal BiffReader(Stream source, Workbook book)
	{
		stream = source;
		headerBuffer = new byte[8];
		recordBuffer = new byte[0x2020];
		workbook = book;
	}

	
	internal void Skip(int count)
	{
		stream.Seek((long) count, SeekOrigin.Current);
	}

	
	/// <summary>
	/// Steps back over the 4 header bytes so the next ReadRecordHeader sees the same header again.
	/// </summary>
	internal void UnreadHeader()
	{
		stream.Seek(-4L, SeekOrigin.Current);
	}

	internal ushort ReadRecordHeader()
	{
		// Throws only when not a single byte can be read.
		if (stream.Read(headerBuffer, 0, 4) == 0)
		{
			throw new CellsException(ExceptionType.IO, StringTable.xjd(-301192906));
		}
		recordType = BitConverter.ToUInt16(headerBuffer, 0);
		recordLength = BitConverter.ToUInt16(headerBuffer, 2);
		return recordType;
	}

	/// <summary>
	/// Reads a fresh 2-byte length from the stream instead of using the one from ReadRecordHeader,
	/// then loads that many bytes and sets position to 0.
	/// </summary>
	internal void ReadRecordData()
	{
		stream.Read(headerBuffer, 0, 2);
		recordLength = BitConverter.ToUInt16(headerBuffer, 0);
		position = 0;
		if (recordLength > recordBuffer.Length)
		{
			throw new CellsException(ExceptionType.IO, StringTable.xjd(-301192906));
		}
		if (recordLength > 0 && stream.Read(recordBuffer, 0, (int)recordLength) == 0)
		{
            throw new CellsException(ExceptionType.IO, StringTable.xjd(-301192906));
		}
	}

	/// <summary>
	/// Loads the data for the header last read, using its recordLength, and sets position to 0;
	/// ReadRecordHeader must be called first.
	/// </summary>
	internal void LoadRecordData()
	{
		position = 0;
		if (recordLength > recordBuffer.Length)
		{
			throw new CellsException(ExceptionType.IO, StringTable.xjd(-301192906));
		}
		if (recordLength > 0 && stream.Read(recordBuffer, 0, (int)recordLength) == 0)
		{
            throw new CellsException(ExceptionType.IO, StringTable.xjd(-301192906));
		}
	}

	internal void AdvanceOffset(int count)
	{
		position += count;
	}

	/// <summary>
	/// Skips count bytes, following into later records when needed. Example: recordLength 10,
	/// position 8, count 5 takes 2 bytes here, loads the next record, then skips 3 more from its
	/// start offset. It returns early if NextRecord refuses the next record.
	/// </summary>
	internal void SkipBytes(int count)
	{
		int remaining = count;
		if (position + remaining <= recordLength)
		{
			position += count;
			return;
		}
		while (remaining > 0)
		{
			int available = (int)recordLength - position;
			if (available > remaining)
			{
				position += remaining;
				return;
			}
			remaining -= available;
			if (!NextRecord())
			{
				return;
			}
		}
	}

	
	/// <summary>
	/// Reads from the current record with no check against recordLength and no move to the next
	/// record, so callers must know the value fits.
	/// </summary>
	internal int ReadInt32()
	{
		int result = BitConverter.ToInt32(recordBuffer, position);
		position += 4;
		return result;
	}

	
	internal short ReadInt16()
	{
		short result = BitConverter.ToInt16(recordBuffer, position);
		position += 2;
		return result;
	}

	
	internal ushort ReadUInt16()
	{
		ushort result = BitConverter.ToUInt16(recordBuffer, position);
		position += 2;
		return result;
	}

	
	/// <summary>
	/// Returns the unread rest of the current record in a new array, or null when position is
	/// already at recordLength.
	/// </summary>
	internal byte[] ReadRemaining()
	{
		if (recordLength == position)
		{
			return null;
		}
		byte[] bytes = new byte[recordLength - position];
		Array.Copy(recordBuffer, position, bytes, 0, bytes.Length);
		return bytes;
	}

	
	internal void CopyTo(byte[] destination, int offset, int count)
	{
		Array.Copy(recordBuffer, position, destination, offset, count);
		position += count;
	}

	
	internal byte ReadByte()
	{
		byte result = recordBuffer[position];
		position++;
		return result;
	}

	/// <summary>
	/// Loads the next record first if the current one is used up; the result of NextRecord is not
	/// checked.
	/// </summary>
	internal byte ReadByteRefill()
	{
		if (position == recordLength)
		{
			NextRecord();
		}
		byte result = recordBuffer[position];
		position++;
		return result;
	}

	/// <summary>
	/// Builds a little-endian 16-bit value one byte at a time, so its two bytes may lie in
	/// different records. It returns -1 when no record follows, and ReadUnicodeString treats that
	/// -1 as the end.
	/// </summary>
	internal short ReadInt16Safe()
	{
		if (position == recordLength)
		{
			NextRecord();
            if (endReached)
            {
                return -1;
            }
        }
		byte low = recordBuffer[position];
		position++;
		if (position == recordLength)
		{
			NextRecord();
		}
		int value = low | (recordBuffer[position] << 8);
		position++;
		return (short)value;
	}

	internal double ReadDouble()
	{
		// The fast path needs more than 8 bytes left (strict <). An exact fit falls through to the
		// byte loop, which yields the same value.
		if (position + 8 < recordLength)
		{
			double result = BitConverter.ToDouble(recordBuffer, position);
			position += 8;
			return result;
		}
		// Copies the 8 bytes one at a time into headerBuffer, loading the next record whenever
		// position reaches recordLength.
		for (int i = 0; i < 8; i++)
		{
			if (position == recordLength)
			{
				NextRecord();
                if (endReached)
                {
                    return -1;
                }
            }
			headerBuffer[i] = recordBuffer[position++];
		}
		return BitConverter.ToDouble(headerBuffer, 0);
	}

	/// <summary>
	/// Uses the same scheme as ReadInt16Safe for four bytes; it returns -1 only when the first byte
	/// has no record to come from.
	/// </summary>
	internal int ReadInt32Safe()
	{
		if (position + 4 < recordLength)
		{
			int result = BitConverter.ToInt32(recordBuffer, position);
			position += 4;
			return result;
		}
		if (position == recordLength)
		{
			NextRecord();
            if (endReached)
            {
                return -1;
            }
        }
		byte low = recordBuffer[position];
		position++;
		if (position == recordLength)
		{
			NextRecord();
		}
		int value1 = low | (recordBuffer[position] << 8);
		position++;
		if (position == recordLength)
		{
			NextRecord();
		}
		int value2 = value1 | (recordBuffer[position] << 16);
		position++;
		if (position == recordLength)
		{
			NextRecord();
		}
		int value3 = value2 | (recordBuffer[position] << 24);
		position++;
		return value3;
	}

	internal ushort ReadUInt16Safe()
	{
		int value = 0;
		// This fast path accepts an exact fit (<=); otherwise either byte may come from the next
		// record.
		if (position + 2 <= recordLength)
		{
			value = recordBuffer[position] | (recordBuffer[position + 1] << 8);
			position += 2;
		}
		else
		{
			if (position == recordLength)
			{
				NextRecord();
			}
			value = recordBuffer[position];
			position++;
			if (position == recordLength)
			{
				NextRecord();
			}
			value |= recordBuffer[position] << 8;
			position++;
		}
		return (ushort)value;
	}

	/// <summary>
	/// Moves on to the next record for a value that runs past the current one. It joins a record of
	/// type 60, one of the same type as the previous record, or one of type 2066 or 2175. For those
	/// last two types, reading starts at position 4 or 12. In any other case it returns false, with
	/// the stream placed before the refused header.
	/// </summary>
	internal bool NextRecord()
	{
		ushort previousType = recordType;
		ReadRecordHeader();
		if (recordType == 60 || previousType == recordType)
		{
			LoadRecordData();
			if (recordType == 2066)
			{
				position = 4;
			}
			else if (recordType == 2175)
			{
				position = 12;
			}
		}
		else if (recordType == 2066)
		{
			LoadRecordData();
			position = 4;
		}
		else if (recordType == 2175)
		{
			LoadRecordData();
			position = 12;
		}
		else
		{
            // Type 430 ends the data with no warning, and its header is unread so the next
            // ReadRecordHeader sees it.
            if (recordType == 430)
            {
                endReached = true;
                UnreadHeader();
                return false;
            }
            // Any other type is reported as a warning instead of thrown; Skip(-4) then unreads the
            // header just as for 430.
            WarningInfo warningInfo = new WarningInfo(ExceptionType.IO, StringTable.xjd(-301192906));
            workbook.Settings.WarningCallback.Warning(warningInfo);
            Skip(-4);
            endReached = true;
            return false;
        }
		return true;
	}

	
	internal string ReadEmptyString()
	{
		return null;
	}

	/// <summary>
	/// Reads a 1-byte character count (2 bytes when wideLength is set), then a flags byte. Flags 1
	/// means UTF-16 text, which must fit in the current record or null is returned. Any other flag
	/// means one byte per character, widened by placing each byte in the low half: count 3 with
	/// bytes 41 42 43 becomes 41 00 42 00 43 00. Characters past the record's end stay zero.
	/// </summary>
	internal string ReadString(bool wideLength)
	{
		if (position == recordLength)
		{
			NextRecord();
		}
		int charCount = recordBuffer[position];
		position++;
		if (wideLength)
		{
			charCount |= (int)recordBuffer[position] << 8;
			position++;
		}
		byte flags = recordBuffer[position];
		position++;
		string result;
		if (charCount == 0)
		{
			result = null;
		}
		else
		{
			result = null;
			if (flags == 1)
			{
				if (position + charCount * 2 > recordLength)
				{
					return null;
				}
				result = Encoding.Unicode.GetString(recordBuffer, position, charCount * 2);
				position += charCount * 2;
			}
			else
			{
				byte[] bytes = new byte[2 * charCount];
				for (int i = 0; i < charCount && position < recordLength; i++)
				{
					bytes[2 * i] = recordBuffer[position++];
				}
				result = Encoding.Unicode.GetString(bytes, 0, bytes.Length);
			}
		}
		return result;
	}

	/// <summary>
	/// Works like ReadString with a 2-byte count, but both text forms may continue into later
	/// records. Returns null for a count of zero or less, or when NextRecord stops.
	/// </summary>
	internal string ReadUnicodeString()
	{
		int charCount = ReadInt16Safe();
		if (charCount == -1)
		{
			return null;
		}
		byte flags = ReadByteRefill();
		string result;
		if (charCount > 0)
		{
			result = null;
			int byteCount = charCount << 1;
			if (flags == 1)
			{
				if (position + byteCount <= recordLength)
				{
					result = Encoding.Unicode.GetString(recordBuffer, position, byteCount);
					position += byteCount;
				}
				else
				{
					// Copies what the current record holds, then moves on: 10 bytes with 4 left
					// copies 4, loads the next record, and copies the other 6 from its start
					// offset.
					byte[] bytes = new byte[byteCount];
					int written = 0;
					while (true)
					{
						int chunk = (int)recordLength - position;
						chunk = ((chunk <= byteCount) ? chunk : byteCount);
						Array.Copy(recordBuffer, position, bytes, written, chunk);
						byteCount -= chunk;
						written += chunk;
						position += chunk;
						if (byteCount <= 0)
						{
							break;
						}
						NextRecord();
						if (endReached)
						{
							return null;
						}
					}
					result = Encoding.Unicode.GetString(bytes, 0, bytes.Length);
				}
			}
			else
			{
				byte[] wideBytes = new byte[byteCount];
				if (position + charCount > recordLength)
				{
					// written counts output bytes, so it grows by 2 per character; only that many
					// bytes are decoded.
					int written = 0;
					while (charCount > 0)
					{
						if (position == recordLength)
						{
							NextRecord();
                            if (endReached)
                            {
                                return null;
                            }
                            // Stops early when the new record has more than 3 bytes and bytes 1
                            // and 2 are zero, keeping the characters read so far.
                            if (recordLength > 3 && recordBuffer[1] == 0 && recordBuffer[2] == 0)
                            {
                                break;
                            }
                        }
						wideBytes[written] = recordBuffer[position];
						position++;
						charCount--;
						written += 2;
					}
					result = Encoding.Unicode.GetString(wideBytes, 0, written);
				}
				else
				{
					// The whole text fits in this record; each byte goes to an even index, leaving
					// every high byte zero.
					for (int i = 0; i < charCount; i++)
					{
						wideBytes[i << 1] = recordBuffer[position + i];
					}
					position += charCount;
					result = Encoding.Unicode.GetString(wideBytes, 0, wideBytes.Length);
				}
			}
		}
		else
		{
			result = null;
		}
		return result;
	}
}
