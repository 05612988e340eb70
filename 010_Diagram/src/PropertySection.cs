/*
 * Reads and writes one property section: a header holding the byte size and entry count, a table
 * pairing each property id with an offset from the section start, then each value as a type code
 * followed by its data. Id 1 holds the codepage and id 0 a dictionary of names; every other id
 * becomes a LabeledValue in the list returned by GetProperties. Serialize writes the values first,
 * then back-fills the header, and always declares codepage 1200.
 */
using Aspose.Diagram;
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

internal sealed class PropertySection
{
	private Guid guid;

	private ItemList properties = new ItemList();

	internal PropertySection(Guid guid)
	{
		this.guid = guid;
	}

	internal PropertySection(Guid guid, BinaryReader reader)
	{
		this.guid = guid;
		long start = reader.BaseStream.Position;
		// The section size is skipped; offsets are resolved against start instead.
		reader.ReadInt32();
		int count = reader.ReadInt32();
		EntryList entries = new EntryList();
		// Stops early when fewer than 8 bytes remain, so a count larger than the data yields only
		// the entries present.
		for (int i = 0; i < count && reader.BaseStream.Position + 8L <= reader.BaseStream.Length; i++)
		{
			entries.Add(new IndexPair(reader));
		}
		int codepage = 1252;
		int codepageOffset = entries.LookupValue(1);
		if (codepageOffset != -1)
		{
			reader.BaseStream.Position = start + (long)codepageOffset;
			// Widening through ushort keeps codepages above 32767: a stored -535 becomes 65001.
			short codepageValue = (short)PropertySection.ReadValue(reader, 0);
			codepage = (int)((ushort)codepageValue);
		}
		Hashtable names = new Hashtable();
		int namesOffset = entries.LookupValue(0);
		if (namesOffset != -1)
		{
			reader.BaseStream.Position = start + (long)namesOffset;
			PropertySection.ReadNames(reader, names, codepage);
		}
		for (int j = 0; j < entries.Count; j++)
		{
			int id = entries[j].First;
			if (id != 0 && id != 1)
			{
				reader.BaseStream.Position = start + (long)entries[j].Second;
				object obj = PropertySection.ReadValue(reader, codepage);
				// Unsupported types and rejected blobs or vectors come back null and are dropped.
				if (obj != null)
				{
					// An id with no dictionary entry gets a null name.
					string text = (string)names[id];
					this.properties.Add(new LabeledValue(id, text, obj));
				}
			}
		}
	}
	internal static Guid SummaryInfoSetId = new Guid(StringTable.GetString2(-231396461));
	internal static Guid DocSummaryInfoSetId = new Guid(StringTable.GetString2(-231396794));
	internal static Guid UserDefinedSetId = new Guid(StringTable.GetString2(-231396807));
	internal byte[] Serialize()
	{
		MemoryStream memoryStream = new MemoryStream();
		BinaryWriter binaryWriter = new BinaryWriter(memoryStream, Encoding.Unicode);
		// Eight bytes cover size and count, eight per property, eight for the names entry when
		// present and eight for the codepage entry: three properties with names give 8+24+8+8 =
		// 48.
		int headerSize = 8 + 8 * this.properties.Count;
		if (this.properties.HasPendingItems())
		{
			headerSize += 8;
		}
		headerSize += 8;
		// Values go after the reserved header, so each offset is known before the table is
		// written.
		memoryStream.Position = (long)headerSize;
		EntryList entries = new EntryList();
		if (this.properties.HasPendingItems())
		{
			entries.Add(new IndexPair(0, (int)memoryStream.Position));
			PropertySection.WriteNames(binaryWriter, this.properties);
		}
		entries.Add(new IndexPair(1, (int)memoryStream.Position));
		// Codepage 1200 matches the UTF-16 text WriteString produces; ReadNames reads names as
		// Unicode only under this codepage.
		PropertySection.WriteValue(binaryWriter, (object)(short)1200);
		for (int i = 0; i < this.properties.Count; i++)
		{
			LabeledValue value = this.properties[i];
			if (value.nrz != null)
			{
				entries.Add(new IndexPair(value.code, (int)memoryStream.Position));
				PropertySection.WriteValue(binaryWriter, value.nrz);
			}
		}
		// Returns to the start to write the final length, the entry count and the table over the
		// reserved space.
		memoryStream.Position = 0L;
		binaryWriter.Write((int)memoryStream.Length);
		binaryWriter.Write(entries.Count);
		for (int j = 0; j < entries.Count; j++)
		{
			entries[j].Write(binaryWriter);
		}
		return memoryStream.ToArray();
	}

	internal ItemList GetProperties()
	{
		return this.properties;
	}

	internal Guid GetGuid()
	{
		return this.guid;
	}

	private static void ReadNames(BinaryReader reader, Hashtable properties, int codepage)
	{
		int count = reader.ReadInt32();
		for (int i = 0; i < count; i++)
		{
			int id = reader.ReadInt32();
			string obj;
			// Unicode names are realigned to 4 bytes after each read; ANSI names are not.
			if (codepage == 1200)
			{
				obj = PropertySection.ReadUnicodeString(reader);
				BinaryHelpers.Align(reader.BaseStream, 4);
			}
			else
			{
				obj = PropertySection.ReadAnsiString(reader, codepage);
			}
			// A later entry with the same id replaces the earlier name.
			if (properties[id] == null)
			{
				properties.Add(id, obj);
			}
			else
			{
				properties[id] = obj;
			}
		}
	}

	private static void WriteNames(BinaryWriter writer, ItemList properties)
	{
		// The count comes from CountPending, while the loop writes only values whose HasText is
		// true.
		writer.Write(properties.CountPending());
		for (int i = 0; i < properties.Count; i++)
		{
			LabeledValue value = properties[i];
			if (value.HasText())
			{
				writer.Write(value.code);
				PropertySection.WriteString(writer, value.text);
				BinaryHelpers.Align(writer.BaseStream, 4);
			}
		}
	}

	internal static void ReleaseStream(Stream stream)
	{
	}

	private static object ReadValue(int type, BinaryReader reader, int codepage)
	{
		// Bit 4096 marks a vector, whose element type is the low byte handled by ReadVector.
		if ((type & 4096) != 0)
		{
			return PropertySection.ReadVector(reader, codepage, type);
		}
		switch ((VarEnum)type)
		{
		case VarEnum.VT_I2:
			return reader.ReadInt16();
		case VarEnum.VT_I4:
			return reader.ReadInt32();
		case VarEnum.VT_R8:
			return reader.ReadDouble();
		case VarEnum.VT_BOOL:
			return reader.ReadInt16() != 0;
		case VarEnum.VT_VARIANT:
			return PropertySection.ReadValue(reader.ReadInt32(), reader, codepage);
		case VarEnum.VT_LPSTR:
			return PropertySection.ReadAnsiString(reader, codepage);
		case VarEnum.VT_LPWSTR:
			return PropertySection.ReadUnicodeString(reader);
		case VarEnum.VT_FILETIME:
		{
			DateTime dateTime;
			try
			{
				long ticks = reader.ReadInt64();
				if (ticks == 0L)
				{
					dateTime = DateTime.MinValue;
				}
				else
				{
					dateTime = BinaryHelpers.ToDateTime(ticks, StringTable.GetString2(-231396628));
				}
			}
			catch (Exception)
			{
				// A value that cannot be converted falls back to the current local time instead of
				// failing the read.
				dateTime = DateTime.Now;
			}
			return dateTime;
		}
		case VarEnum.VT_UI4:
			return reader.ReadUInt32();
		case VarEnum.VT_BLOB:
		{
			int count = reader.ReadInt32();
			Stream blobStream = reader.BaseStream;
			// A negative length or one beyond the remaining bytes returns null, so the property is
			// dropped.
			if (count < 0 || (long)count > blobStream.Length - blobStream.Position)
			{
				return null;
			}
			byte[] result = reader.ReadBytes(count);
			return result;
		}
		default:
			return null;
		}
	}

	private static object ReadVector(BinaryReader reader, int codepage, int type)
	{
		int num = reader.ReadInt32();
		// A negative count or one above 1024 rejects the whole vector as null.
		if (num < 0 || num > 1024)
		{
			return null;
		}
		object[] array = new object[num];
		for (int i = 0; i < num; i++)
		{
			array[i] = PropertySection.ReadValue((int)(byte)type, reader, codepage);
			// String and variant elements (types 30, 31 and 12) are realigned to 4 bytes after each read.
			if ((byte)type == 31 || (byte)type == 30 || (byte)type == 12)
			{
				BinaryHelpers.Align(reader.BaseStream, 4);
			}
		}
		return array;
	}

	private static object ReadValue(BinaryReader reader, int codepage)
	{
		int type = reader.ReadInt32();
		return PropertySection.ReadValue(type, reader, codepage);
	}

	private static void WriteValue(BinaryWriter writer, object value)
	{
		if (value is string[])
		{
			// 4127 is the vector bit 4096 plus string type 31, and 4108 below is 4096 plus variant
			// type 12, matching the element types ReadVector reads back.
			writer.Write(4127);
			string[] array = (string[])value;
			writer.Write(array.Length);
			for (int i = 0; i < array.Length; i++)
			{
				PropertySection.WriteString(writer, array[i]);
				BinaryHelpers.Align(writer.BaseStream, 4);
			}
		}
		else if (value is byte[])
		{
			PropertySection.WriteValue(writer, value, false);
		}
		else if (value is object[])
		{
			writer.Write(4108);
			object[] array2 = (object[])value;
			writer.Write(array2.Length);
			for (int j = 0; j < array2.Length; j++)
			{
				// Elements carry their own type codes and are written unpadded; only strings are
				// realigned afterwards.
				PropertySection.WriteValue(writer, array2[j], true);
				if (array2[j] is string)
				{
					BinaryHelpers.Align(writer.BaseStream, 4);
				}
			}
		}
		else
		{
			PropertySection.WriteValue(writer, value, false);
		}
	}

	private static void WriteValue(BinaryWriter writer, object value, bool nopading)
	{
		if (value is string)
		{
			writer.Write(31);
			PropertySection.WriteString(writer, Convert.ToString(value));
		}
		else if (value is short)
		{
			writer.Write(2);
			// A short is written as a 4-byte int; ReadInt16 on the reader takes the low two bytes
			// and the rest acts as padding.
			writer.Write(Convert.ToInt32(value));
		}
		else if (value is int)
		{
			writer.Write(3);
			writer.Write(Convert.ToInt32(value));
		}
		else if (value is uint)
		{
			writer.Write(19);
			writer.Write(Convert.ToUInt32(value));
		}
		else if (value is double)
		{
			writer.Write(5);
			writer.Write(Convert.ToDouble(value));
		}
		else if (value is bool)
		{
			writer.Write(11);
			bool flag = (bool)value;
			// True is stored as -1 in 4 bytes; the reader treats any nonzero Int16 as true.
			writer.Write(flag ? -1 : 0);
		}
		else if (value is DateTime)
		{
			writer.Write(64);
			DateTime dateTime = (DateTime)value;
			// Dates with fewer ticks than this threshold are written as zero, which the reader
			// turns into DateTime.MinValue.
			if (dateTime.Ticks >= 504911232000000000L)
			{
				writer.Write(BinaryHelpers.ToTicks(dateTime, StringTable.GetString2(-231396628)));
			}
			else
			{
				writer.Write(0L);
			}
		}
		else
		{
			if (!(value is byte[]))
			{
				// Every other type, null included, throws.
				throw new NotSupportedException(StringTable.GetString2(-231396637));
			}
			writer.Write(65);
			byte[] array = (byte[])value;
			writer.Write(array.Length);
			writer.Write(array);
		}
		// Vector elements pass true so the caller decides alignment.
		if (!nopading)
		{
			BinaryHelpers.Align(writer.BaseStream, 4);
		}
	}

	private static string ReadAnsiString(BinaryReader reader, int codepage)
	{
		int num = reader.ReadInt32();
		Stream baseStream = reader.BaseStream;
		// A length running past the stream end is cut to the bytes left.
		if ((long)num + baseStream.Position > baseStream.Length)
		{
			num = (int)(baseStream.Length - baseStream.Position);
		}
		byte[] bytes = reader.ReadBytes(num);
		// Decoded with the section's codepage, then every occurrence of a string-table string is
		// removed.
		return Encoding.GetEncoding(codepage).GetString(bytes, 0, num).Replace(StringTable.GetString2(-231396453), string.Empty);
	}

	private static string ReadUnicodeString(BinaryReader reader)
	{
		// The prefix counts characters, so the byte count is twice that, clamped between zero and
		// the bytes remaining.
		long byteCount = (long)reader.ReadInt32() * 2L;
		Stream baseStream = reader.BaseStream;
		long remaining = baseStream.Length - baseStream.Position;
		if (byteCount < 0L)
		{
			byteCount = 0L;
		}
		if (byteCount > remaining)
		{
			byteCount = remaining;
		}
		byte[] bytes = reader.ReadBytes((int)byteCount);
		// The last two bytes, the terminator, are dropped: a prefix of 4 reads 8 bytes and decodes
		// 3 characters.
		int num = bytes.Length - 2;
		if (num < 0)
		{
			num = 0;
		}
		return Encoding.Unicode.GetString(bytes, 0, num);
	}

	/// <summary>
	/// The string is written as UTF-16 with a terminating null, and the length prefix counts
	/// characters, null included. Padding to 4 bytes is left to the caller.
	/// </summary>
	private static void WriteString(BinaryWriter writer, string value)
	{
		byte[] bytes = Encoding.Unicode.GetBytes(value + "\0");
		writer.Write(bytes.Length / 2);
		writer.Write(bytes);
	}
}
