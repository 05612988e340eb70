/*
 * Base type for binary workbook records; each record is a type plus a payload. WriteRecord writes
 * the type and the payload length, each in the variable-length 7-bit form of WriteHeaderId,
 * followed by the payload bytes. Subclasses set identifier and fill data before WriteRecord is
 * called. The static helpers write whole records straight to a stream without an instance, and the
 * remaining helpers encode strings, dates and colors into a payload buffer the caller has already
 * sized.
 */
using System;
using System.Text;
using System.IO;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbRecord
    {

		/// <summary>
		/// Payload bytes; null is written as a record of length 0.
		/// </summary>
		internal byte[] data;
		/// <summary>
		/// Record type, written first in the header.
		/// </summary>
		protected int identifier = 0;

		protected XlsbRecord()
		{
		}
		internal XlsbRecord(int identifier)
		{
			this.identifier = identifier;
		}
		internal XlsbRecord(int identifier, int count)
		{
			this.identifier = identifier;
			// The payload is the 4 bytes BitConverter gives for count.
			this.data = BitConverter.GetBytes(count);
		}

		internal void WriteRecord(Stream stream)
		{
			// Eight bytes suffice when the type and the length each encode to at most four bytes.
			byte[] header = new byte[8];
			int offset = 0;
			offset = WriteHeaderId(header, offset, this.identifier);
			if(this.data != null)
			{
				offset = WriteHeaderId(header, offset, this.data.Length);
				stream.Write(header, 0, offset);
				stream.Write(this.data, 0, this.data.Length);
			}
			else
			{
				// The extra byte is the zero already in the new header array, which encodes a
				// payload length of 0.
				stream.Write(header, 0, offset + 1);
			}
		}
		/// <summary>
		/// Write repeat bytes
		/// </summary>
		/// <param name="offset"></param>
		/// <param name="count"></param>
		/// <param name="v"></param>
		internal void WriteRepeatByte(int offset, int count, byte v)
		{
			// The caller must keep offset + count within data.
			for(int i = 0; i < count; i++)
			{
				this.data[offset + i] = v;
			}
		}

		internal static void WriteHeaderRecord(int identifier, Stream stream)
		{
			byte[] header = new byte[5];
			int offset = 0;
			offset = WriteHeaderId(header, offset, identifier);
			// The header array is fresh, so the byte after the type is zero, which writes a record
			// with no payload.
			stream.Write(header, 0, offset + 1);
		}

		internal static void WriteRecord(int identifier, byte[] data0, Stream stream)
		{
			byte[] header = new byte[8];
			int offset = 0;
			offset = WriteHeaderId(header, offset, identifier);
			offset = WriteHeaderId(header, offset, data0.Length);
			stream.Write(header, 0, offset);
			stream.Write(data0, 0, data0.Length);
		}

		internal static void WriteXLWideStringRecord(int identifier, String stringValue,  Stream stream)
		{
            // 12 is 8 header bytes plus the 4-byte string length; the payload length is 4 plus two
            // bytes per character.
            byte[] data = new byte[12 + stringValue.Length * 2];
            int offset = 0;
            offset = WriteHeaderId(data, offset, identifier);
            offset = WriteHeaderId(data, offset, 4 + stringValue.Length * 2);
            offset = XlsbHelper.WriteXLWideString(data, offset, stringValue);
            stream.Write(data, 0, offset);
		}

		internal static void WriteExtXLWideStringRecord(int identifier, String stringValue,  Stream stream)
		{
			byte[] data = new byte[16 + stringValue.Length * 2];
			int offset = 0;
			offset = WriteHeaderId(data, offset, identifier);
			offset = WriteHeaderId(data, offset, 8 + stringValue.Length * 2);
			// Four zero bytes precede the string, which is why the payload length is 8 plus two
			// bytes per character.
			offset += 4;
			offset = XlsbHelper.WriteXLWideString(data, offset, stringValue);
			stream.Write(data, 0, offset);
		}

		internal static void WriteBeginCountRecord(int identifier, int count, int byteCounts, Stream stream)
		{
			// The type, one size byte and the count bytes must fit in 7 bytes. byteCounts cannot
			// exceed 4, since BitConverter yields four bytes for an int.
			byte[] data0 = new byte[7];
			int offset = 0;
			offset = WriteHeaderId(data0, offset, identifier);
			// The size byte holds byteCounts itself, not a varint, and only the first byteCounts
			// bytes of count follow it.
			data0[offset] = (byte)byteCounts;
			offset++;
			Array.Copy(BitConverter.GetBytes(count), 0, data0, offset, byteCounts);
			offset += byteCounts;
			stream.Write(data0, 0, offset);
		}

		/// <summary>
		/// Writes intValue as 7-bit groups, lowest group first, with 0x80 set on every byte except
		/// the last, and returns the offset after them. Example: 494 gives 494 % 128 = 110, written
		/// as 0xEE, then 3, written as 0x03. A value of 0 gives a single 0x00.
		/// </summary>
		internal static int WriteHeaderId(byte[] header, int offset, int intValue)
		{
			while(true)
			{
				int tmp = intValue % 0x80;
				int value1 = intValue / 0x80;
				if(value1 > 0)
				{
					tmp |= 0x80;
					header[offset++] = (byte)tmp;
					intValue = value1;
				}
				else
				{
					header[offset++] = (byte)tmp;
					break;
				}
			}
			return offset;

		}

		/// <summary>
		/// Writes a 4-byte character count followed by UTF-16LE text and returns the offset past
		/// it. Null becomes FF FF FF FF, and an empty string becomes four zero bytes.
		/// </summary>
		protected int WriteString(String stringValue, int offset0)
		{
			int offset = offset0;
			if(stringValue == null)
			{
				for(int i = 0; i < 4; i++)
				{
					data[offset++] = 0xff;
				}
			}
			else if(stringValue.Length == 0)
			{
				for(int i = 0; i < 4; i++)
				{
					data[offset++] = 0;
				}
			}
			else
			{
				Array.Copy(BitConverter.GetBytes(stringValue.Length), 0, data, offset, 4);
				offset += 4;
				byte[] stringData = Encoding.Unicode.GetBytes(stringValue);
				Array.Copy(stringData, 0, data, offset, stringData.Length);
				offset += stringData.Length;
			}
			return offset;
		}

		protected void WriteShortDtr(DateTime dateTime, int offset)
		{
			// Writes 8 bytes: a 2-byte year, then one byte each for month, day, hour, minute,
			// second and day of week.
			Array.Copy(BitConverter.GetBytes(dateTime.Year), 0, data, offset, 2);
			data[offset + 2] = (byte)dateTime.Month;
			data[offset + 3] = (byte)dateTime.Day;
			data[offset + 4] = (byte)dateTime.Hour;
			data[offset + 5] = (byte)dateTime.Minute;
			data[offset + 6] = (byte)dateTime.Second;
			int day = (int)dateTime.DayOfWeek;
			// DayOfWeek counts Sunday as 0; here Monday is 1 and Sunday becomes 7.
			if(day == 0)
			{
				day = 7;
			}
			data[offset + 7] = (byte)day;
		}

		/// <summary>
		/// Writes an 8-byte color: a type byte, an index byte, a 2-byte tint, then red, green, blue
		/// and 0xFF.
		/// </summary>
		internal static void WriteColor(byte[] data, int offset, InternalColor internalColor, int defaultIndex, Workbook workbook)
		{
			switch(internalColor.ColorType)
			{
				// Automatic colors only get defaultIndex at offset + 1 and return before the tint,
				// RGB and flag bytes are written.
				case ColorType.Automatic:
				case ColorType.AutomaticIndex:
					data[offset + 1] = (byte)defaultIndex;
					return;
				case ColorType.IndexedColor:
					data[offset] = 3;
					data[offset + 1] = (byte)internalColor.ColorValue;
					break;
				case ColorType.RGB:
					data[offset] = 5;
					break;
				case ColorType.Theme:
					data[offset] = 6;
					data[offset + 1] = (byte)internalColor.ColorValue;
					break;
			}
			// The tint is scaled by 32767 and truncated; for example, -0.5 becomes -16383.
			Array.Copy(BitConverter.GetBytes((short)(internalColor.Tint * short.MaxValue)), 0, data, offset + 2, 2);
			int colorValue = internalColor.GetDisplayRGB(workbook);
			data[offset + 4] = (byte)((colorValue & 0x00ff0000) >> 16);
			data[offset + 5] = (byte)((colorValue & 0x0000ff00) >> 8);
			data[offset + 6] = (byte)((colorValue & 0x000000ff));
			data[offset + 7] = 0xff;
			// The low bit is added to the type byte, so indexed stays 3, RGB stays 5 and theme 6
			// becomes 7. Types outside the switch get only this bit on whatever byte was already
			// there.
			data[offset] |= 1;
		}

		internal static void WriteAutoColor(byte[] data, int offset, int defaultIndex, bool isWhite)
		{
			// Sets type 3 with the default index. RGB is white when isWhite is true; otherwise
			// those bytes are left unchanged.
			data[offset] = 3;
			data[offset + 1] = (byte)defaultIndex;
			if(isWhite)
			{
				data[offset + 4] = 0xff;
				data[offset + 5] = 0xff;
				data[offset + 6] = 0xff;
			}
			data[offset + 7] = 0xff;
		}

		/// <summary>
		/// Makes a deep copy of the type and payload; source.data must not be null.
		/// </summary>
		internal void Copy(XlsbRecord source)
		{
			this.identifier = source.identifier;
			this.data = new byte[source.data.Length];
			Array.Copy(source.data, this.data, source.data.Length);
		}
    }
}
