/*
 * Builds fixed-layout binary records that describe a pivot table, its fields and its cache, and
 * writes each one as a byte array to a BinaryStreamWriter. Each record opens with a 10-byte
 * header: bytes 100 and 8, a 16-bit length equal to the record size minus 4, bytes 100 and 8, two
 * zero bytes, then a type byte and a subtype byte. GetRecordSize predicts the size of one (type,
 * subtype) record, the single-record helpers allocate that many bytes and fill them through
 * WriteRecordBody, and WriteRecordByType picks the helper.
 */
using System;
using System.Text;
using Aspose.Cells.Pivot;

internal sealed class PivotRecordWriter
{
	public PivotRecordWriter()
	{
	}

	/// <summary>
	/// Uses a shorter 8-byte header with the length word at bytes 2-3 and zeros in bytes 6-7
	/// instead of type bytes. A 6-byte body, for example, gives a 14-byte record with length 10.
	/// </summary>
	internal static void WriteRawRecord(BinaryStreamWriter writer, byte[] data)
	{
		byte[] buffer = new byte[data.Length + 8];
		buffer[0] = 100;
		buffer[4] = 100;
		buffer[1] = 8;
		buffer[5] = 8;
		Array.Copy(BitConverter.GetBytes((ushort)(data.Length + 4)), 0, buffer, 2, 2);
		Array.Copy(data, 0, buffer, 8, data.Length);
		writer.WriteBytes(buffer);
	}

	/// <summary>
	/// Always emits 16 bytes: the header with length 12, the int in bytes 10-13 and two zero bytes
	/// after it.
	/// </summary>
	internal static void WriteIntRecord(BinaryStreamWriter writer, int type, int subType, int value)
	{
		byte[] buffer = new byte[16];
		int offset = PivotRecordWriter.WriteRecordHeader(buffer, 0, 12, type, subType);
		Array.Copy(BitConverter.GetBytes(value), 0, buffer, offset, 4);
		offset += 6;
		writer.WriteBytes(buffer);
	}

	/// <summary>
	/// Layout is header, 16-bit character count, four zero bytes, the count again, then the text
	/// written by StringCodec.acgz. The buffer is sized with StringCodec.acgy, so both must agree
	/// on the text's byte length. Counts above 32767 wrap when cast to short.
	/// </summary>
	internal static void WriteStringRecord(BinaryStreamWriter writer, int type, int subType, string text)
	{
		int size = 10;
		size += 8 + StringCodec.acgy(text);
		byte[] buffer = new byte[size];
		int offset = PivotRecordWriter.WriteRecordHeader(buffer, 0, size - 4, type, subType);
		Array.Copy(BitConverter.GetBytes((short)text.Length), 0, buffer, offset, 2);
		Array.Copy(BitConverter.GetBytes(0), 0, buffer, offset + 2, 4);
		offset += 6;
		Array.Copy(BitConverter.GetBytes((short)text.Length), 0, buffer, offset, 2);
		offset += 2;
		offset += StringCodec.acgz(buffer, offset, text);
		writer.WriteBytes(buffer);
	}

	/// <summary>
	/// Writes one record at start and returns its byte count. The length word is left blank and
	/// patched at the end once the body size is known, so the buffer must hold GetRecordSize(type,
	/// subType, value) bytes from start. number is read only for type 3, subtype 2.
	/// </summary>
	internal static int WriteRecordBody(byte[] buffer, int start, byte type, byte subType, object value, double number)
	{
		int offset = start;
		int begin = offset;
		buffer[offset++] = 100;
		buffer[offset++] = 8;
		offset += 2;
		buffer[offset++] = 100;
		buffer[offset++] = 8;
		buffer[offset++] = 0;
		buffer[offset++] = 0;
		buffer[offset++] = type;
		buffer[offset++] = subType;
		switch (type)
		{
		case 0:
		{
			if (subType != 0)
			{
				// Body is six zero bytes, the byte 50, a zero byte, then a 16-bit count and UTF-16
				// text, or two zero bytes for null. For "Ab" this gives 10 + 6 + 2 + 2 + 4 = 24
				// bytes, the same as GetRecordSize's 20 + 2 * 2.
				if (subType == 30)
				{
					offset += 6;
					buffer[offset++] = 50;
					offset++;
					if (value != null)
					{
						string s = (string)value;
						Array.Copy(BitConverter.GetBytes((short)s.Length), 0, buffer, offset, 2);
						offset += 2;
						byte[] bytes = Encoding.Unicode.GetBytes(s);
						Array.Copy(bytes, 0, buffer, offset, bytes.Length);
						offset += bytes.Length;
					}
					else
					{
						offset += 2;
					}
				}
				else if (subType == 2)
				{
					// FlagBitA3 is shifted into bit 2, so the second byte is 65 or 69. With the
					// byte 64 and three zero bytes the record totals the 16 bytes GetRecordSize
					// counts.
					if (value is PivotTable)
					{
						PivotTable pivotTable = (PivotTable)value;
						int flag = 0;
						if (pivotTable.cgpd.FlagBitA3())
						{
							flag = 1;
						}
						buffer[offset++] = 2;
						buffer[offset++] = (byte)(65 + (flag << 2));
						buffer[offset++] = 64;
						offset += 3;
					}
				}
				else
				{
					// Other type 0 subtypes, such as 25 and 255, get six zero bytes and so match
					// the 16 bytes GetRecordSize gives them.
					offset += 6;
				}
			}
			else if (value is string)
			{
				string text = (string)value;
				Array.Copy(BitConverter.GetBytes((short)text.Length), 0, buffer, offset, 2);
				Array.Copy(BitConverter.GetBytes(0), 0, buffer, offset + 2, 4);
				offset += 6;
				Array.Copy(BitConverter.GetBytes((short)text.Length), 0, buffer, offset, 2);
				offset += 2;
				offset += StringCodec.acgz(buffer, offset, text);
			}
			break;
		}
		case 3:
			// Subtypes 0, 52 and 255 each add six body bytes, making a 16-byte record. Subtype 0
			// needs value to be a boxed int stored at the first body byte; 52 puts the byte 1
			// there and 255 the byte 0.
			if (subType == 0)
			{
				Array.Copy(BitConverter.GetBytes((int)value), 0, buffer, offset, 4);
				offset += 6;
			}
			else if (subType == 2)
			{
				// The double follows the 4-byte item count and two version bytes; the rest stay zero.
				Array.Copy(BitConverter.GetBytes(number), 0, buffer, offset + 6, 8);
				offset += 22;
			}
			else if (subType == 52)
			{
				buffer[offset] = 1;
				offset += 6;
			}
			else if (subType == 255)
			{
				buffer[offset] = 0;
				offset += 6;
			}
			break;
		case 23:
			if (subType != 0)
			{
				if (subType == 25)
				{
					// ShowInCompactForm goes to bit 3 and a cleared IsIncludeNewItemsInFilter to
					// bit 5. Compact form with new items excluded gives 8 + 32 = 40.
					if (value is PivotField)
					{
						PivotField pivotField = (PivotField)value;
						int excludeNewItems = 0;
						if (!pivotField.IsIncludeNewItemsInFilter)
						{
							excludeNewItems = 1;
						}
						int compactForm = 0;
						if (pivotField.ShowInCompactForm)
						{
							compactForm = 1;
						}
						buffer[offset++] = (byte)((compactForm << 3) + (excludeNewItems << 5));
						offset += 5;
					}
					else
					{
						offset += 6;
					}
				}
			}
			else if (value is string)
			{
				string text2 = (string)value;
				Array.Copy(BitConverter.GetBytes((short)text2.Length), 0, buffer, offset, 2);
				Array.Copy(BitConverter.GetBytes(0), 0, buffer, offset + 2, 4);
				offset += 6;
				Array.Copy(BitConverter.GetBytes((short)text2.Length), 0, buffer, offset, 2);
				offset += 2;
				offset += StringCodec.acgz(buffer, offset, text2);
			}
			break;
		}
		// The stored length counts every byte after the first four header bytes, so a 16-byte
		// record stores 12.
		Array.Copy(BitConverter.GetBytes((short)(offset - begin - 4)), 0, buffer, begin + 2, 2);
		return offset - begin;
	}

	/// <summary>
	/// Writes three type 3 records back to back (the int, the double, then the end record) and
	/// returns 16 + 32 + 16 = 64.
	/// </summary>
	internal static int WriteNumericRecords(byte[] buffer, int start, int value, double number)
	{
		int offset = start;
		int begin = offset;
		offset += PivotRecordWriter.WriteRecordBody(buffer, offset, 3, 0, value, 0.0);
		// Subtype 2 carries the double in a 32-byte record, matching GetRecordSize, so the bytes
		// returned here equal GetNumericRecordsSize.
		offset += PivotRecordWriter.WriteRecordBody(buffer, offset, 3, 2, 0, number);
		offset += PivotRecordWriter.WriteRecordBody(buffer, offset, 3, byte.MaxValue, 0, 0.0);
		return offset - begin;
	}

	internal static int GetNumericRecordsSize()
	{
		return PivotRecordWriter.GetRecordSize(3, 0, 0) + PivotRecordWriter.GetRecordSize(3, 2, 0) + PivotRecordWriter.GetRecordSize(3, byte.MaxValue, 0);
	}

	/// <summary>
	/// Adds the two 16-byte records (subtype 2 and end) to the size of the text record.
	/// </summary>
	internal static int GetStringRecordsSize(string text)
	{
		return PivotRecordWriter.GetRecordSize(0, 0, text) + PivotRecordWriter.GetRecordSize(0, 2, 0) + PivotRecordWriter.GetRecordSize(0, byte.MaxValue, 0);
	}

	/// <summary>
	/// Starts from the 10-byte header and adds body bytes for each listed (type, subtype); pairs
	/// not listed keep only the header size. For type 0, value must be a string for subtype 0, and
	/// a string or null for subtype 30.
	/// </summary>
	internal static int GetRecordSize(byte type, byte subType, object value)
	{
		int size = 10;
		switch (type)
		{
		case 0:
			switch (subType)
			{
			case 2:
				size += 6;
				break;
			default:
				if (subType == 25)
				{
					size += 6;
				}
				else if (subType == 30)
				{
					if (value == null)
					{
						size += 10;
					}
					else
					{
						size += 10 + 2 * ((string)value).Length;
					}
				}
				else if (subType == byte.MaxValue)
				{
					size += 6;
				}
				break;
			case 0:
				size += 8 + StringCodec.acgy((string)value);
				break;
			}
			break;
		case 3:
			size += 6;
			if (subType == 2)
			{
				size += 16;
			}
			break;
		case 23:
			if (subType == 25)
			{
				size += 6;
			}
			break;
		}
		return size;
	}

	/// <summary>
	/// Emits the five table records in order: name, table record, flags, style name, end.
	/// WritePivotTableHeader and WritePivotTableTail split this same sequence after the flags
	/// record.
	/// </summary>
	internal static void WritePivotTable(BinaryStreamWriter writer, PivotTable table)
	{
		PivotRecordWriter.WriteRecordByType(writer, 0, 0, table, null);
		PivotRecordWriter.WriteRecordByType(writer, 0, 2, table, null);
		PivotRecordWriter.WriteRecordByType(writer, 0, 25, table, null);
		PivotRecordWriter.WriteRecordByType(writer, 0, 30, table, null);
		PivotRecordWriter.WriteRecordByType(writer, 0, byte.MaxValue, table, null);
	}

	internal static void WritePivotTableHeader(BinaryStreamWriter writer, PivotTable table)
	{
		PivotRecordWriter.WriteRecordByType(writer, 0, 0, table, null);
		PivotRecordWriter.WriteRecordByType(writer, 0, 2, table, null);
		PivotRecordWriter.WriteRecordByType(writer, 0, 25, table, null);
	}

	internal static void WritePivotTableTail(BinaryStreamWriter writer, PivotTable table)
	{
		PivotRecordWriter.WriteRecordByType(writer, 0, 30, table, null);
		PivotRecordWriter.WriteRecordByType(writer, 0, byte.MaxValue, table, null);
	}

	/// <summary>
	/// Writes the 10-byte header and returns the offset just past it; only the first two bytes of
	/// length's BitConverter output are kept.
	/// </summary>
	private static int WriteRecordHeader(byte[] buffer, int start, int length, int type, int subType)
	{
		int offset = start;
		buffer[offset++] = 100;
		buffer[offset++] = 8;
		Array.Copy(BitConverter.GetBytes(length), start, buffer, offset, 2);
		offset += 2;
		buffer[offset++] = 100;
		buffer[offset++] = 8;
		buffer[offset++] = 0;
		buffer[offset++] = 0;
		buffer[offset++] = (byte)type;
		buffer[offset++] = (byte)subType;
		return offset;
	}

	/// <summary>
	/// Emits the cache's three records: the int from cghz, a subtype 52 record holding the byte 1,
	/// and the end record.
	/// </summary>
	internal static void WritePivotCache(BinaryStreamWriter writer, PivotCache cache)
	{
		PivotRecordWriter.WriteRecordByType(writer, 3, 0, null, cache);
		PivotRecordWriter.WriteRecordByType(writer, 3, 52, null, cache);
		PivotRecordWriter.WriteRecordByType(writer, 3, byte.MaxValue, null, cache);
	}

	/// <summary>
	/// Only type 0 reads table and only type 3 reads cache, so the unused one may be null. Any type
	/// or subtype not listed here writes nothing.
	/// </summary>
	internal static void WriteRecordByType(BinaryStreamWriter writer, int type, int subType, PivotTable table, PivotCache cache)
	{
		if (type != 0)
		{
			if (type == 3)
			{
				if (subType != 0)
				{
					if (subType != 52)
					{
						if (subType == 255)
						{
							PivotRecordWriter.WriteCacheEndRecord(writer);
						}
					}
					else
					{
						PivotRecordWriter.WriteBlankRecord(writer);
					}
				}
				else
				{
					PivotRecordWriter.WriteIntValueRecord(writer, cache.cghz);
				}
			}
		}
		else
		{
			switch (subType)
			{
			case 0:
				PivotRecordWriter.WriteNameRecord(writer, table.Name);
				break;
			case 2:
				PivotRecordWriter.WriteTableRecord(writer, table);
				break;
			case 25:
				PivotRecordWriter.WriteTableFlags(writer, table);
				break;
			case 30:
				PivotRecordWriter.WriteStringValueRecord(writer, table.PivotTableStyleName);
				break;
			case 255:
				PivotRecordWriter.WriteEndRecord(writer);
				break;
			}
		}
	}

	/// <summary>
	/// Builds the same flag value as WriteRecordBody's type 23, subtype 25 branch, but stores it as
	/// a 4-byte int through WriteIntRecord. Compact form with new items included gives 8.
	/// </summary>
	internal static void WritePivotField(BinaryStreamWriter writer, PivotField field)
	{
		int excludeNewItems = 0;
		if (!field.IsIncludeNewItemsInFilter)
		{
			excludeNewItems = 1;
		}
		int compactForm = 0;
		if (field.ShowInCompactForm)
		{
			compactForm = 1;
		}
		int flags = (byte)((compactForm << 3) + (excludeNewItems << 5));
		PivotRecordWriter.WriteIntRecord(writer, 23, 25, flags);
	}

	/// <summary>
	/// Each single-record helper sizes its buffer with GetRecordSize and fills it with
	/// WriteRecordBody, so the two must agree for the (type, subtype) pair used.
	/// </summary>
	internal static void WriteNameRecord(BinaryStreamWriter writer, string name)
	{
		byte[] buffer = new byte[PivotRecordWriter.GetRecordSize(0, 0, name)];
		int offset = 0;
		offset += PivotRecordWriter.WriteRecordBody(buffer, offset, 0, 0, name, 0.0);
		writer.WriteBytes(buffer);
	}

	internal static void WriteIntValueRecord(BinaryStreamWriter writer, int value)
	{
		byte[] buffer = new byte[PivotRecordWriter.GetRecordSize(3, 0, value)];
		int offset = 0;
		offset += PivotRecordWriter.WriteRecordBody(buffer, offset, 3, 0, value, 0.0);
		writer.WriteBytes(buffer);
	}

	internal static void WriteBlankRecord(BinaryStreamWriter writer)
	{
		byte[] buffer = new byte[PivotRecordWriter.GetRecordSize(3, 52, null)];
		int offset = 0;
		offset += PivotRecordWriter.WriteRecordBody(buffer, offset, 3, 52, null, 0.0);
		writer.WriteBytes(buffer);
	}

	internal static void WriteStringValueRecord(BinaryStreamWriter writer, string text)
	{
		byte[] buffer = new byte[PivotRecordWriter.GetRecordSize(0, 30, text)];
		int offset = 0;
		offset += PivotRecordWriter.WriteRecordBody(buffer, offset, 0, 30, text, 0.0);
		writer.WriteBytes(buffer);
	}

	internal static void WriteTableRecord(BinaryStreamWriter writer, PivotTable table)
	{
		byte[] buffer = new byte[PivotRecordWriter.GetRecordSize(0, 2, null)];
		int offset = 0;
		offset += PivotRecordWriter.WriteRecordBody(buffer, offset, 0, 2, table, 0.0);
		writer.WriteBytes(buffer);
	}

	/// <summary>
	/// Writes a 16-byte subtype 25 record whose six body bytes start as zeros. It then overwrites
	/// bytes 10-11 and 12-13 with two 16-bit flag words, and bytes 14-15 stay zero.
	/// </summary>
	internal static void WriteTableFlags(BinaryStreamWriter writer, PivotTable table)
	{
		PivotTableFormatting formatting = table.cgpd;
		byte[] buffer = new byte[16];
		int written = 0;
		written += PivotRecordWriter.WriteRecordBody(buffer, written, 0, 25, null, 0.0);
		int offset = 10;
		// Some bits are set when their flag is false: FlagBitC5 gives 1024 here, and below
		// FlagBitA13 gives 16, FlagBitA16 gives 128 and FlagBitA24 gives 32768.
		int flags = 0;
		if (formatting.FlagBitB25())
		{
			flags |= 1;
		}
		if (formatting.ShowGridlines())
		{
			flags |= 2;
		}
		if (formatting.FlagBitB28())
		{
			flags |= 4;
		}
		if (formatting.FlagBitB27())
		{
			flags |= 8;
		}
		if (formatting.FlagBitB29())
		{
			flags |= 16;
		}
		if (formatting.FlagBitC2())
		{
			flags |= 128;
		}
		if (formatting.FlagBitC6())
		{
			flags |= 256;
		}
		if (!formatting.FlagBitC5())
		{
			flags |= 1024;
		}
		Array.Copy(BitConverter.GetBytes(flags), 0, buffer, offset, 2);
		offset += 2;
		flags = 0;
		if (!formatting.FlagBitA13())
		{
			flags |= 16;
		}
		if (formatting.FlagBitA14())
		{
			flags |= 32;
		}
		if (formatting.FlagBitA15())
		{
			flags |= 64;
		}
		if (!formatting.FlagBitA16())
		{
			flags |= 128;
		}
		// The option bits are shifted to bit 8 and up, and only the low 16 bits of the word are
		// copied, so option values of 128 or more reach the bit FlagBitA24 uses, or get dropped.
		// Option bits 3 with FlagBitA13 false and FlagBitA24 true give 16 | 768 = 784.
		int optionBits = formatting.ExtractOptionBits();
		if (optionBits != 0)
		{
			flags |= optionBits << 8;
		}
		if (!formatting.FlagBitA24())
		{
			flags |= 32768;
		}
		Array.Copy(BitConverter.GetBytes(flags), 0, buffer, offset, 2);
		offset += 2;
		writer.WriteBytes(buffer);
	}

	internal static void WriteEndRecord(BinaryStreamWriter writer)
	{
		byte[] buffer = new byte[PivotRecordWriter.GetRecordSize(0, byte.MaxValue, null)];
		int offset = 0;
		offset += PivotRecordWriter.WriteRecordBody(buffer, offset, 0, byte.MaxValue, null, 0.0);
		writer.WriteBytes(buffer);
	}

	internal static void WriteCacheEndRecord(BinaryStreamWriter writer)
	{
		byte[] buffer = new byte[PivotRecordWriter.GetRecordSize(3, byte.MaxValue, null)];
		int offset = 0;
		offset += PivotRecordWriter.WriteRecordBody(buffer, offset, 3, byte.MaxValue, null, 0.0);
		writer.WriteBytes(buffer);
	}
}
