/*
 * Builds binary records as a variable-length type, a variable-length size and a payload, and
 * writes them to a stream. An instance holds a type and a Payload array, which the protected
 * helpers fill at fixed offsets with strings, dates and colors, and WriteTo emits header and
 * payload together. The static writers produce whole records without an instance. Every writer
 * uses EncodeVarInt for the header numbers.
 */
using System;
using System.IO;
using Aspose.Cells;

internal class RecordBase
{
	protected RecordBase()
	{
	}

	internal RecordBase(int recordType)
	{
		this.RecordType2 = recordType;
	}

	internal RecordBase(int recordType, int value)
	{
		this.RecordType2 = recordType;
		// Payload is the four BitConverter bytes of value, in machine byte order.
		this.Payload = BitConverter.GetBytes(value);
	}

	internal void WriteTo(Stream stream)
	{
		byte[] header = new byte[8];
		int offset = 0;
		offset = RecordBase.EncodeVarInt(header, offset, this.RecordType2);
		if (this.Payload != null)
		{
			offset = RecordBase.EncodeVarInt(header, offset, this.Payload.Length);
			stream.Write(header, 0, offset);
			stream.Write(this.Payload, 0, this.Payload.Length);
			return;
		}
		// With no payload, the zeroed byte after the type is written as well, which encodes a size
		// of 0.
		stream.Write(header, 0, offset + 1);
	}

	internal void FillBytes(int offset, int count, byte value)
	{
		for (int i = 0; i < count; i++)
		{
			this.Payload[offset + i] = value;
		}
	}

	internal static void WriteRecordHeader(int recordType, Stream stream)
	{
		byte[] header = new byte[5];
		int offset = 0;
		offset = RecordBase.EncodeVarInt(header, offset, recordType);
		// The extra zero byte is a size of 0, and five bytes hold a type of up to four varint
		// bytes plus that byte.
		stream.Write(header, 0, offset + 1);
	}

	internal static void WriteRecordWithData(int recordType, byte[] data, Stream stream)
	{
		byte[] header = new byte[8];
		int offset = 0;
		offset = RecordBase.EncodeVarInt(header, offset, recordType);
		offset = RecordBase.EncodeVarInt(header, offset, data.Length);
		stream.Write(header, 0, offset);
		stream.Write(data, 0, data.Length);
	}

	internal static void WriteStringRecord(int recordType, string text, Stream stream)
	{
		// The buffer covers both header numbers and the string. The declared size, 4 + 2 * Length,
		// counts a four-byte prefix and two bytes per char.
		byte[] buffer = new byte[12 + text.Length * 2];
		int offset = 0;
		offset = RecordBase.EncodeVarInt(buffer, offset, recordType);
		offset = RecordBase.EncodeVarInt(buffer, offset, 4 + text.Length * 2);
		offset = BinaryRecordCodec.WriteEmptyableString(buffer, offset, text);
		stream.Write(buffer, 0, offset);
	}

	internal static void WriteStringRecordExt(int recordType, string text, Stream stream)
	{
		byte[] buffer = new byte[16 + text.Length * 2];
		int offset = 0;
		offset = RecordBase.EncodeVarInt(buffer, offset, recordType);
		offset = RecordBase.EncodeVarInt(buffer, offset, 8 + text.Length * 2);
		// Four zero bytes are left before the string, which is why the declared size here is 8 + 2
		// * Length.
		offset += 4;
		offset = BinaryRecordCodec.WriteEmptyableString(buffer, offset, text);
		stream.Write(buffer, 0, offset);
	}

	internal static void WriteIntRecord(int recordType, int value, int size, Stream stream)
	{
		// Seven bytes hold the type, the size byte and up to four value bytes, so with size 4 the
		// type must fit in two varint bytes (below 16384).
		byte[] buffer = new byte[7];
		int offset = 0;
		offset = RecordBase.EncodeVarInt(buffer, offset, recordType);
		buffer[offset] = (byte)size;
		offset++;
		// Copies the first size bytes of the value in the order BitConverter lays them out.
		Array.Copy(BitConverter.GetBytes(value), 0, buffer, offset, size);
		offset += size;
		stream.Write(buffer, 0, offset);
	}

	/// <summary>
	/// Writes value seven bits at a time, lowest first, setting bit 0x80 on each byte but the last,
	/// and returns the offset after it. Example: 300 gives 172 (44 | 128) and then 2. Zero writes a
	/// single 0 byte.
	/// </summary>
	internal static int EncodeVarInt(byte[] buffer, int offset, int value)
	{
		int low;
		while (true)
		{
			low = value % 128;
			int rest = value / 128;
			if (rest <= 0)
			{
				break;
			}
			low |= 128;
			buffer[offset++] = (byte)low;
			value = rest;
		}
		buffer[offset++] = (byte)low;
		return offset;
	}

	protected int WriteStringAt(string text, int offset)
	{
		int position = offset;
		// A null string writes four 0xFF bytes and an empty one four zero bytes. Other text gets a
		// four-byte char count followed by UTF-16LE bytes, so Payload must have room for 4 + 2 *
		// Length bytes from offset.
		if (text == null)
		{
			for (int i = 0; i < 4; i++)
			{
				this.Payload[position++] = byte.MaxValue;
			}
		}
		else if (text.Length == 0)
		{
			for (int j = 0; j < 4; j++)
			{
				this.Payload[position++] = 0;
			}
		}
		else
		{
			Array.Copy(BitConverter.GetBytes(text.Length), 0, this.Payload, position, 4);
			position += 4;
			byte[] bytes = System.Text.Encoding.Unicode.GetBytes(text);
			Array.Copy(bytes, 0, this.Payload, position, bytes.Length);
			position += bytes.Length;
		}
		return position;
	}

	protected void WriteDateAt(DateTime date, int offset)
	{
		// Writes eight bytes: a two-byte year, then month, day, hour, minute, second and weekday.
		Array.Copy(BitConverter.GetBytes(date.Year), 0, this.Payload, offset, 2);
		this.Payload[offset + 2] = (byte)date.Month;
		this.Payload[offset + 3] = (byte)date.Day;
		this.Payload[offset + 4] = (byte)date.Hour;
		this.Payload[offset + 5] = (byte)date.Minute;
		this.Payload[offset + 6] = (byte)date.Second;
		int dayOfWeek = (int)date.DayOfWeek;
		// DayOfWeek numbers Sunday as 0; it is stored as 7, so Monday is 1 and Sunday 7.
		if (dayOfWeek == 0)
		{
			dayOfWeek = 7;
		}
		this.Payload[offset + 7] = (byte)dayOfWeek;
	}

	internal static void WriteColor(byte[] buffer, int offset, CellColor2 color, int autoIndex, Workbook workbook)
	{
		// Fills eight bytes: a kind byte (3 indexed, 5 RGB, 6 theme) with its low bit set, an
		// index byte, the tint times 32767 as a two-byte short, then red, green, blue and 0xFF.
		// Automatic colors write only autoIndex and return, leaving the other bytes as they were.
		// Example: tint -0.5 is stored as -16383.
		ColorType colorType = color.GetColorType();
		switch (colorType)
		{
		case ColorType.Automatic:
		case ColorType.AutomaticIndex:
			buffer[offset + 1] = (byte)autoIndex;
			return;
		case ColorType.IndexedColor:
			buffer[offset] = 3;
			buffer[offset + 1] = (byte)color.GetIndexedValue();
			break;
		case ColorType.RGB:
			buffer[offset] = 5;
			break;
		case ColorType.Theme:
			buffer[offset] = 6;
			buffer[offset + 1] = (byte)color.GetIndexedValue();
			break;
		}
		Array.Copy(BitConverter.GetBytes((short)(color.GetTint() * 32767.0)), 0, buffer, offset + 2, 2);
		int argb = color.GetArgb(workbook);
		buffer[offset + 4] = (byte)((argb & 16711680) >> 16);
		buffer[offset + 5] = (byte)((argb & 65280) >> 8);
		buffer[offset + 6] = (byte)(argb & 255);
		buffer[offset + 7] = byte.MaxValue;
		buffer[offset] |= 1;
	}

	/// <summary>
	/// Unlike WriteColor, the kind byte 3 gets no low bit and no tint is written; white sets red,
	/// green and blue to 0xFF.
	/// </summary>
	internal static void WriteIndexedColor(byte[] buffer, int offset, int index, bool white)
	{
		buffer[offset] = 3;
		buffer[offset + 1] = (byte)index;
		if (white)
		{
			buffer[offset + 4] = byte.MaxValue;
			buffer[offset + 5] = byte.MaxValue;
			buffer[offset + 6] = byte.MaxValue;
		}
		buffer[offset + 7] = byte.MaxValue;
	}

	internal void CopyFrom(RecordBase source)
	{
		this.RecordType2 = source.RecordType2;
		// Gives this record its own array holding the source payload; source.Payload must not be
		// null.
		this.Payload = new byte[source.Payload.Length];
		Array.Copy(source.Payload, this.Payload, source.Payload.Length);
	}

	internal byte[] Payload;

	protected int RecordType2;
}
