/*
 * Copies the raw strip bytes of a TIFF stream's first image directory to an output stream, strip
 * after strip, without decoding them. ExtractStrips makes a fresh instance per call. Extract reads
 * the byte-order mark, then the directory, and copies only when ImageLength, RowsPerStrip,
 * StripOffsets and StripByteCounts were all found. The reader chosen by the mark is kept in a
 * field and used for every later read.
 */
using System.IO;

internal sealed class TiffStripExtractor
{
	private BinaryReader littleEndianReader;

	private EndianReader bigEndianReader;

	private Stream source;

	private int imageLength = -1;

	private bool hasImageLength;

	private int rowsPerStrip = -1;

	private bool hasRowsPerStrip;

	private int[] stripOffsets;

	private bool hasStripOffsets;

	private int[] stripByteCounts;

	private bool hasStripByteCounts;

	private bool isLittleEndian;

	internal static void ExtractStrips(System.IO.Stream input, System.IO.Stream output)
	{
		TiffStripExtractor extractor = new TiffStripExtractor();
		extractor.Extract(input, output);
		return;
	}

	private void Extract(System.IO.Stream input, System.IO.Stream output)
	{
		source = input;
		source.Position = 0L;
		if (ReadByteOrder())
		{
			this.ReadDirectory();
			if (this.HasAllTags())
			{
				int remainingRows = imageLength;
				int strip = 0;
				// Rows drive the loop: with ImageLength 100 and RowsPerStrip 30, four strips are
				// copied (100, 70, 40 and 10 rows left before each). If RowsPerStrip is zero or
				// negative, the row count never drops, and only the array lengths end the loop.
				while (remainingRows > 0 && strip < stripOffsets.Length && strip < stripByteCounts.Length)
				{
					int stripOffset = stripOffsets[strip];
					int stripByteCount = stripByteCounts[strip];
					// A strip that starts outside the stream or has a negative count stops the
					// copy; one that runs past the end is cut to what remains.
					if (stripOffset < 0 || stripOffset > source.Length || stripByteCount < 0)
					{
						break;
					}

					source.Position = stripOffset;
					int count = (int)System.Math.Min((long)stripByteCount, source.Length - stripOffset);
					byte[] data = isLittleEndian ? littleEndianReader.ReadBytes(count) : bigEndianReader.ReadBytes(count);
					output.Write(data, 0, data.Length);
					strip++;
					remainingRows -= rowsPerStrip;
				}
			}
		}

		return;
	}

	private bool ReadByteOrder()
	{
		littleEndianReader = new BinaryReader(source);
		bool isValid;
		int byteOrder = littleEndianReader.ReadInt16();
		// 18761 is 0x4949 and 19789 is 0x4D4D, each the same two bytes in either order, so one
		// little-endian read identifies both marks. Any other value leaves the output empty, and a
		// stream shorter than two bytes makes ReadInt16 throw.
		if (byteOrder == 18761)
		{
			isLittleEndian = true;
			isValid = true;
		}
		else if (byteOrder == 19789)
		{
			bigEndianReader = new EndianReader(source);
			littleEndianReader = null;
			isLittleEndian = false;
			isValid = true;
		}
		else
		{
			isValid = false;
		}

		return isValid;
	}

	private void ReadDirectory()
	{
		source.Position = 4L;
		// The directory offset is read as a signed 32-bit value, so offsets at 2147483648 or beyond
		// come out negative and stop the read.
		int directoryOffset = isLittleEndian ? littleEndianReader.ReadInt32() : bigEndianReader.ReadInt();
		if (directoryOffset < 0)
		{
			return;
		}

		source.Position = directoryOffset;
		ChunkHeader2 entry = new ChunkHeader2();
		// The count is read as a signed 16-bit value, so counts of 32768 or more come out negative
		// and end the read as zero does.
		int entryCount = isLittleEndian ? littleEndianReader.ReadInt16() : bigEndianReader.ReadShort();
		int entryIndex = 0;
		if (entryCount <= 0)
		{
			return;
		}

		// Reads entries until all four strip tags are present, the declared count is used up, or
		// the stream ends.
		do
		{
			entryIndex++;
			if (isLittleEndian)
			{
				entry.ReadFrom(littleEndianReader);
			}
			else
			{
				entry.ReadFrom(bigEndianReader);
			}

			switch (entry.GetKind())
			{
				case aje.ImageLength:
				{
					int[] values = this.ReadTagValues(entry);
					if (values.Length > 0)
					{
						imageLength = values[0];
						hasImageLength = true;
					}
					break;
				}

				case aje.RowsPerStrip:
				{
					int[] values = this.ReadTagValues(entry);
					if (values.Length > 0)
					{
						rowsPerStrip = values[0];
						hasRowsPerStrip = true;
					}
					break;
				}

				case aje.StripOffsets:
				{
					int[] values = this.ReadTagValues(entry);
					if (values.Length > 0)
					{
						stripOffsets = values;
						hasStripOffsets = true;
					}
					break;
				}

				case aje.StripByteCounts:
				{
					int[] values = this.ReadTagValues(entry);
					if (values.Length > 0)
					{
						stripByteCounts = values;
						hasStripByteCounts = true;
					}
					break;
				}
			}
		}
		while (!this.HasAllTags() & entryIndex < entryCount & source.Position < source.Length);
	}

	private bool HasAllTags()
	{
		return hasImageLength && hasRowsPerStrip && hasStripOffsets && hasStripByteCounts;
	}

	private int[] ReadTagValues(ChunkHeader2 entry)
	{
		if (!IsInlineValue(entry))
		{
			return ReadValueArray(entry);
		}

		return ReadInlineValue(entry);
	}

	private static bool IsInlineValue(ChunkHeader2 entry)
	{
		// GetOffset() serves as the value count and GetLength() as either the value itself or the
		// array's position. A single Byte, Short or Long value is taken straight from the entry;
		// anything else is read from the file.
		return (entry.GetFormat() == bov.Byte || entry.GetFormat() == bov.Short || entry.GetFormat() == bov.Long) && entry.GetOffset() == 1;
	}

	private static int[] ReadInlineValue(ChunkHeader2 entry)
	{
		int[] values = new int[1];
		values[0] = entry.GetLength();
		return values;
	}

	private int[] ReadValueArray(ChunkHeader2 entry)
	{
		long originalPosition = source.Position;
		int count = entry.GetOffset();
		long start = entry.GetLength();
		// Rejects arrays that would run past the stream. With length 1000, start 900 and Long
		// values, at most 100 / 4 = 25 fit, so a count of 26 returns an empty array and the tag
		// counts as missing.
		if (count < 0 || start < 0 || start > source.Length || count > (source.Length - start) / GetValueSize(entry.GetFormat()))
		{
			return new int[0];
		}

		source.Position = start;
		int[] values = new int[count];
		for (int index = 0; index < count; index++)
		{
			// A format outside the three cases reads nothing and leaves zeros in the array.
			switch (entry.GetFormat())
			{
				case bov.Short:
					values[index] = isLittleEndian ? littleEndianReader.ReadInt16() : bigEndianReader.ReadShort();
					break;

				case bov.Long:
					values[index] = isLittleEndian ? littleEndianReader.ReadInt32() : bigEndianReader.ReadInt();
					break;

				case bov.Byte:
					values[index] = isLittleEndian ? littleEndianReader.ReadByte() : bigEndianReader.ReadByte();
					break;
			}
		}

		// The saved position is restored so the directory loop resumes at the next entry.
		source.Position = originalPosition;
		return values;
	}

	private static int GetValueSize(bov format)
	{
		if (format == bov.Long)
		{
			return 4;
		}

		return format == bov.Short ? 2 : 1;
	}

	public TiffStripExtractor()
	{
	}
}
