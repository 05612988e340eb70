/*
 * Reads and writes one section of an OLE property set: a size, an entry count, a directory of
 * id/offset pairs, then typed values located by offsets relative to the section start. The reading
 * constructor first takes the code page from property 1, then the name dictionary from property 0,
 * and only then decodes properties 2 and up, because string decoding depends on the code page.
 * Serialize reverses this, writing values past a reserved header and filling the header in last,
 * once every offset is known. ReadValue and WriteValue share VarEnum type tags, and strings take
 * the UTF-16 path when the code page is 1200.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

internal sealed class PropertySetStream
{
	/// <summary>
	/// Holds every property except the code page and dictionary; GetEntries returns this same list,
	/// so edits made through it change what Serialize writes.
	/// </summary>
	private readonly EntryList entries;

	private readonly int codePage;

	private Guid formatId = Guid.Empty;

	public static Guid SummaryInfoGuid = new Guid(StringTable.bjbg(390491264));

	public static Guid DocumentInfoGuid = new Guid(StringTable.bjbg(390491327));

	public static Guid ExtendedGuid = new Guid(StringTable.bjbg(390491370));

	private PropertySetStream(Guid id)
	{
		formatId = id;
		entries = new EntryList();
	}

	/// <summary>
	/// Zero or negative code pages are rejected; this overload starts with an empty entry list.
	/// </summary>
	public PropertySetStream(Guid id, int codePage)
		: this(id)
	{
		if (codePage <= 0)
		{
			throw new ArgumentOutOfRangeException(StringTable.bjbg(390491253));
		}
		this.codePage = codePage;
	}

	public PropertySetStream(Guid id, BinaryReader reader)
		: this(id)
	{
		// Directory offsets are relative to this position, not to the start of the stream.
		long start = reader.BaseStream.Position;
		// The stored section size is skipped and not checked.
		reader.ReadInt32();
		int entryCount = reader.ReadInt32();
		List<DirectoryEntry> list = new List<DirectoryEntry>();
		for (int i = 0; i < entryCount; i++)
		{
			list.Add(new DirectoryEntry(reader));
		}
		// Fallback used when property 1 is missing or its value is not a VT_I2.
		codePage = 1252;
		int codePageOffset = FindOffset(list, 1);
		if (codePageOffset != -1)
		{
			reader.BaseStream.Position = start + codePageOffset;
			object codePageValue = ReadValue(reader, 0);
			if (codePageValue is short)
			{
				short shortValue = (short)codePageValue;
				// Masking yields the unsigned value of the short, so a stored -536 (0xFDE8)
				// becomes 65000, while 1200 stays 1200.
				codePage = shortValue & 0xFFFF;
			}
		}
		Dictionary<int, string> dictionary = new Dictionary<int, string>();
		// The dictionary is decoded with the code page found above, so this step must come after
		// it.
		int dictionaryOffset = FindOffset(list, 0);
		if (dictionaryOffset != -1)
		{
			reader.BaseStream.Position = start + dictionaryOffset;
			ReadDictionary(reader, dictionary, codePage);
		}
		int count = list.Count;
		for (int j = 0; j < count; j++)
		{
			DirectoryEntry entry = list[j];
			// Ids 0 and 1 were handled above and are skipped here; the dictionary lookup and the
			// stored item still use the unmasked id.
			long propertyId = entry.afch & 0xFFFFFFFu;
			if (propertyId >= 2 && propertyId <= int.MaxValue)
			{
				reader.BaseStream.Position = start + entry.afci;
				object value = ReadValue(reader, codePage);
				// Unsupported types come back null and are left out; an id absent from the
				// dictionary leaves name null.
				if (value != null)
				{
					dictionary.TryGetValue(entry.afch, out var name);
					entries.akdh(new PropertyItem2(entry.afch, name, value));
				}
			}
		}
	}

	/// <summary>
	/// Returns the offset of the first entry carrying the id, or -1 when none does.
	/// </summary>
	private static int FindOffset(List<DirectoryEntry> list, int id)
	{
		for (int i = 0; i < list.Count; i++)
		{
			DirectoryEntry entry = list[i];
			if (entry.afch == id)
			{
				return entry.afci;
			}
		}
		return -1;
	}

	public byte[] Serialize()
	{
		MemoryStream memoryStream = new MemoryStream();
		BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
		// Header is 8 bytes of size and count plus 8 per directory entry, counting the extra code
		// page entry: 3 properties give 16 + 24 = 40 bytes for 4 entries.
		int headerSize = 16 + 8 * entries.akdg();
		bool hasDictionary = entries.akdk() || formatId.Equals(ExtendedGuid);
		if (hasDictionary)
		{
			// Room for the dictionary's own directory entry.
			headerSize += 8;
		}
		// Values go after the reserved header so their offsets are known before the directory is
		// written.
		memoryStream.Position = headerSize;
		List<DirectoryEntry> list = new List<DirectoryEntry>();
		if (hasDictionary)
		{
			list.Add(new DirectoryEntry(0, (int)memoryStream.Position));
			WriteDictionary(binaryWriter, entries, codePage);
		}
		// The code page is always stored, as property 1, ahead of the other properties.
		list.Add(new DirectoryEntry(1, (int)memoryStream.Position));
		WriteValue(binaryWriter, (short)codePage, codePage, align: true);
		for (int i = 0; i < entries.akdg(); i++)
		{
			PropertyItem2 item = entries[i];
			list.Add(new DirectoryEntry(item.fjpk, (int)memoryStream.Position));
			WriteValue(binaryWriter, item.fjpm, codePage, align: true);
		}
		// Rewinding lets the size and directory overwrite the reserved header; Length covers the
		// whole section, values included.
		memoryStream.Position = 0L;
		binaryWriter.Write((int)memoryStream.Length);
		binaryWriter.Write(list.Count);
		for (int j = 0; j < list.Count; j++)
		{
			list[j].afcj(binaryWriter);
		}
		return memoryStream.ToArray();
	}

	public EntryList GetEntries()
	{
		return entries;
	}

	public Guid GetId()
	{
		return formatId;
	}

	public int GetCodePage()
	{
		return codePage;
	}

	/// <summary>
	/// Stops at the first name for which cfkk returns false, keeping the pairs already read; a
	/// repeated key makes Dictionary.Add throw.
	/// </summary>
	private static void ReadDictionary(BinaryReader reader, Dictionary<int, string> dictionary, int codePage)
	{
		int count = reader.ReadInt32();
		for (int i = 0; i < count; i++)
		{
			int key = reader.ReadInt32();
			string text = ReadString(reader, codePage);
			if (!BinaryHelpers.cfkk(text))
			{
				break;
			}
			dictionary.Add(key, text);
		}
	}

	/// <summary>
	/// Only items whose fjpn() holds get an id and name written; the count written first comes from
	/// akdl().
	/// </summary>
	private static void WriteDictionary(BinaryWriter writer, EntryList list, int codePage)
	{
		writer.Write(list.akdl());
		int count = list.akdg();
		for (int i = 0; i < count; i++)
		{
			PropertyItem2 item = list[i];
			if (item.fjpn())
			{
				writer.Write(item.fjpk);
				WriteString(writer, item.fjpl, codePage);
			}
		}
	}

	private static object ReadValue(BinaryReader reader, int codePage)
	{
		// Reads the 4-byte VarEnum tag, then the value laid out for that tag; unknown tags return
		// null.
		VarEnum varType = (VarEnum)reader.ReadInt32();
		switch (varType)
		{
		case VarEnum.VT_I2:
			return reader.ReadInt16();
		case VarEnum.VT_I4:
			return reader.ReadInt32();
		case VarEnum.VT_UI4:
			return reader.ReadUInt32();
		case VarEnum.VT_LPSTR:
			return ReadAnsiString(reader, codePage);
		case VarEnum.VT_LPWSTR:
		{
			string result = ReadUnicodeString(reader);
			// Runs the same cfjw step that WriteValue applies after aligned values, keeping
			// reading in step with the written layout.
			BinaryHelpers.cfjw(reader.BaseStream, 4);
			return result;
		}
		case VarEnum.VT_BOOL:
			// Any nonzero short reads as true; WriteValue writes true as -1.
			return reader.ReadInt16() != 0;
		case VarEnum.VT_R8:
			return reader.ReadDouble();
		case VarEnum.VT_FILETIME:
		{
			long ticks = reader.ReadInt64();
			// Zero and out-of-range tick counts map to DateTime.MinValue, the value WriteValue
			// turns back into 0.
			if (ticks > DateTime.MinValue.Ticks && ticks <= DateTime.MaxValue.Ticks)
			{
				return BinaryHelpers.cfkh(ticks, StringTable.bjbg(390492929));
			}
			return DateTime.MinValue;
		}
		case VarEnum.VT_BLOB:
		{
			// ReadLength rejects a byte count larger than what remains in the stream.
			int count = ReadLength(reader, 1);
			return reader.ReadBytes(count);
		}
		case VarEnum.VT_VECTOR | VarEnum.VT_LPSTR:
		{
			// An ANSI vector can't be decoded with the UTF-16 code page, so 1252 is used instead
			// when the section code page is 1200.
			int vectorCodePage = ((codePage == 1200) ? 1252 : codePage);
			return ReadStringVector(reader, vectorCodePage);
		}
		case VarEnum.VT_VECTOR | VarEnum.VT_LPWSTR:
			// Passing 1200 makes ReadString take the UTF-16 path for each element.
			return ReadStringVector(reader, 1200);
		case VarEnum.VT_VECTOR | VarEnum.VT_VARIANT:
		{
			// Each element begins with at least a 4-byte tag, hence the unit size of 4 in the
			// bound check.
			int length = ReadLength(reader, 4);
			object[] array = new object[length];
			for (int i = 0; i < length; i++)
			{
				array[i] = ReadValue(reader, codePage);
			}
			return array;
		}
		default:
			return null;
		}
	}

	private static int ReadLength(BinaryReader reader, int unitSize)
	{
		int count = reader.ReadInt32();
		Stream stream = reader.BaseStream;
		// Rejects negative counts and counts needing more bytes than remain: with 10 bytes left
		// and unitSize 4, 10 / 4 = 2, so a count of 3 throws InvalidDataException.
		if (count < 0 || count > (stream.Length - stream.Position) / unitSize)
		{
			throw new InvalidDataException();
		}
		return count;
	}

	private static string[] ReadStringVector(BinaryReader reader, int codePage)
	{
		int length = ReadLength(reader, 4);
		string[] array = new string[length];
		for (int i = 0; i < length; i++)
		{
			array[i] = ReadString(reader, codePage);
		}
		return array;
	}

	/// <summary>
	/// Writes a VarEnum tag, then the value: 30 and 31 are VT_LPSTR and VT_LPWSTR; 2, 3, 19, 5, 11,
	/// 64 and 65 are I2, I4, UI4, R8, BOOL, FILETIME and BLOB; 4126, 4127 and 4108 are those string
	/// and variant tags with VT_VECTOR (0x1000) added. The finally pads with cfjw after each
	/// successful return when align is set.
	/// </summary>
	private static void WriteValue(BinaryWriter writer, object value, int codePage, bool align)
	{
		bool failed = false;
		try
		{
			if (value is string text)
			{
				if (codePage == 1200)
				{
					writer.Write(31);
				}
				else
				{
					writer.Write(30);
				}
				WriteString(writer, text, codePage);
				return;
			}
			switch (value)
			{
			case short shortValue:
				writer.Write(2);
				writer.Write(shortValue);
				return;
			case int intValue:
				writer.Write(3);
				writer.Write(intValue);
				return;
			case uint uintValue:
				writer.Write(19);
				writer.Write(uintValue);
				return;
			case double doubleValue:
				writer.Write(5);
				writer.Write(doubleValue);
				return;
			case bool boolValue:
				writer.Write(11);
				writer.Write((short)(boolValue ? (-1) : 0));
				return;
			case DateTime dateTime:
				writer.Write(64);
				if (dateTime != DateTime.MinValue)
				{
					writer.Write(BinaryHelpers.cfki(dateTime, StringTable.bjbg(391266642)));
				}
				else
				{
					writer.Write(0L);
				}
				return;
			}
			if (value is byte[] bytes)
			{
				writer.Write(65);
				writer.Write(bytes.Length);
				writer.Write(bytes);
				return;
			}
			if (value is string[] strings)
			{
				if (codePage == 1200)
				{
					writer.Write(4127);
				}
				else
				{
					writer.Write(4126);
				}
				writer.Write(strings.Length);
				foreach (string item in strings)
				{
					WriteString(writer, item, codePage);
				}
				return;
			}
			if (!(value is object[] objects))
			{
				throw new NotSupportedException(StringTable.bjbg(390492957));
			}
			writer.Write(4108);
			writer.Write(objects.Length);
			foreach (object item in objects)
			{
				// Variant vector elements are written without padding between them, matching the
				// recursive read in ReadValue.
				WriteValue(writer, item, codePage, align: false);
			}
		}
		catch
		{
			// Marks failure so the finally skips padding; the exception, including
			// NotSupportedException for an unhandled type, still propagates.
			failed = true;
			throw;
		}
		finally
		{
			if (!failed & align)
			{
				BinaryHelpers.cfjw(writer.BaseStream, 4);
			}
		}
	}

	private static string ReadAnsiString(BinaryReader reader, int codePage)
	{
		// Registers the code page provider before GetEncoding so that code pages such as 1252
		// resolve where they are not built in.
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		int length = reader.ReadInt32();
		// When cflm rejects the length, zero bytes are read and an empty string results.
		if (!BinaryHelpers.cflm(reader, length))
		{
			length = 0;
		}
		byte[] bytes = reader.ReadBytes(length);
		// Trailing NUL characters are trimmed from the decoded text.
		return Encoding.GetEncoding(codePage).GetString(bytes, 0, length).TrimEnd('\0');
	}

	private static void WriteAnsiString(BinaryWriter writer, string text, int codePage)
	{
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		// The length prefix written below counts encoded bytes, including the text appended here.
		text += StringTable.bjbg(391536252);
		byte[] bytes = Encoding.GetEncoding(codePage).GetBytes(text);
		writer.Write(bytes.Length);
		writer.Write(bytes);
	}

	private static string ReadUnicodeString(BinaryReader reader)
	{
		// The prefix counts UTF-16 units including the terminator: a prefix of 6 reads 12 bytes
		// and decodes the first 10, giving 5 characters; Math.Max keeps a prefix of 0 from
		// producing a negative count.
		int length = ReadLength(reader, 2) * 2;
		byte[] bytes = reader.ReadBytes(length);
		return Encoding.Unicode.GetString(bytes, 0, Math.Max(bytes.Length - 2, 0));
	}

	private static void WriteUnicodeString(BinaryWriter writer, string text)
	{
		// The terminator is counted in the prefix, so "Title" writes 6, then 10 bytes of text and
		// a 2-byte zero, matching ReadUnicodeString.
		writer.Write(text.Length + 1);
		writer.Write(Encoding.Unicode.GetBytes(text));
		writer.Write((short)0);
	}

	/// <summary>
	/// Code page 1200 selects UTF-16 followed by the cfjw step; any other code page reads an ANSI
	/// string with no such step.
	/// </summary>
	private static string ReadString(BinaryReader reader, int codePage)
	{
		string result;
		if (codePage == 1200)
		{
			result = ReadUnicodeString(reader);
			BinaryHelpers.cfjw(reader.BaseStream, 4);
		}
		else
		{
			result = ReadAnsiString(reader, codePage);
		}
		return result;
	}

	private static void WriteString(BinaryWriter writer, string text, int codePage)
	{
		if (codePage == 1200)
		{
			WriteUnicodeString(writer, text);
			BinaryHelpers.cfjw(writer.BaseStream, 4);
		}
		else
		{
			WriteAnsiString(writer, text, codePage);
		}
	}
}
