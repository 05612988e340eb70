/*
 * Holds a header record read from an EndianReader and passes its fields to a BlockWriter2 in the
 * same order the constructor read them. Version 131072 adds a table of 16-bit codes followed by
 * short ASCII names. ApplyCodeTable can rebuild that table from a SortedObjectList before writing.
 * Versions 65536 and 196608 carry only the header, and any other version throws in the
 * constructor, WriteTo and ApplyCodeTable.
 */
using System;
using System.Collections;
using System.Text;

internal sealed class CompressedBlockRecord : PayloadWriter
{
	private readonly int version;

	private readonly int headerValue;

	private readonly short majorValue;

	private readonly short minorValue;

	private readonly int flags;

	private int offset1;

	private int offset2;

	private int offset3;

	private int offset4;

	private int codeCount;

	private int[] codes;

	/// <summary>
	/// Names referenced by codes 258 to 32767, where code c uses names[c - 258].
	/// </summary>
	private ArrayList names;

	internal CompressedBlockRecord(EndianReader reader)
	{
		version = reader.ReadInt();
		headerValue = reader.ReadInt();
		majorValue = reader.ReadShort();
		minorValue = reader.ReadShort();
		flags = reader.ReadInt();
		offset1 = reader.ReadInt();
		offset2 = reader.ReadInt();
		offset3 = reader.ReadInt();
		offset4 = reader.ReadInt();
		switch (version)
		{
		case 131072:
		{
			codeCount = reader.ReadUShort();
			codes = new int[codeCount];
			int num = 0;
			int num2;
			ushort code;
			for (num2 = 0; num2 < codes.Length; num2++)
			{
				code = reader.ReadUShort();
				codes[num2] = code;
				if (code <= 32767)
				{
					num = Math.Max(code, num);
				}
			}
			// The name count follows from the largest code not above 32767. A largest code of 260
			// gives 3 names; a largest code below 258 gives none.
			int num3 = num - 258 + 1;
			num3 = ((num3 < 0) ? 0 : num3);
			names = new ArrayList(num3);
			for (int j = 0; j < num3; j++)
			{
				names.Add(ReadShortString(reader));
			}
			break;
		}
		default:
			throw new InvalidOperationException(StringTable.GetString2(-231348254));
		case 65536:
		case 196608:
			break;
		}
	}

	internal override void WriteTo(BlockWriter2 writer)
	{
		writer.abdm(version);
		writer.abdm(headerValue);
		writer.abdn(majorValue);
		writer.abdn(minorValue);
		writer.abdm(flags);
		writer.abdm(offset1);
		writer.abdm(offset2);
		writer.abdm(offset3);
		writer.abdm(offset4);
		int num;
		switch (version)
		{
		case 131072:
		{
			writer.abdn(codeCount);
			int[] array = codes;
			foreach (int code in array)
			{
				writer.abdn(code);
			}
			for (num = 0; num < names.Count; num++)
			{
				WriteShortString((string)names[num], writer);
			}
			break;
		}
		default:
			throw new InvalidOperationException(StringTable.GetString2(-231348254));
		case 65536:
		case 196608:
			break;
		}
	}

	/// <summary>
	/// Clears the four offsets before remapping.
	/// </summary>
	internal void ApplyCodeTable(SortedObjectList table)
	{
		offset1 = 0;
		offset2 = 0;
		offset3 = 0;
		offset4 = 0;
		switch (version)
		{
		case 131072:
			RemapCodes(table);
			break;
		default:
			throw new InvalidOperationException(StringTable.GetString2(-231348254));
		case 65536:
		case 196608:
			break;
		}
	}

	/// <summary>
	/// Each table key is an index into the old codes, and its value is the slot in the new array;
	/// values must stay below the table count. Codes outside 258 to 32767 are copied unchanged.
	/// Name-backed codes get new names in table order, so the first kept name becomes code 258, and
	/// a name referenced twice is added twice.
	/// </summary>
	private void RemapCodes(SortedObjectList table)
	{
		int[] array = new int[table.GetCount()];
		ArrayList arrayList = new ArrayList();
		for (int num = 0; num < table.GetCount(); num++)
		{
			int num2 = table.GetKeyAt(num);
			int num3 = (int)table.GetValueAt(num);
			int num4 = codes[num2];
			if (num4 < 258 || num4 > 32767)
			{
				array[num3] = (ushort)num4;
				continue;
			}
			string text = (string)names[num4 - 258];
			int num5 = arrayList.Add(text);
			array[num3] = (ushort)(num5 + 258);
		}
		codeCount = (ushort)table.GetCount();
		codes = array;
		names = arrayList;
	}

	private static string ReadShortString(EndianReader reader)
	{
		int num = reader.ReadByte();
		byte[] bytes = reader.ReadBytes(num);
		Encoding aSCII = Encoding.ASCII;
		return aSCII.GetString(bytes);
	}

	/// <summary>
	/// Rejects more than 255 chars because the length is a single byte; ASCII encoding yields one
	/// byte per char.
	/// </summary>
	private static void WriteShortString(string value, BlockWriter2 writer)
	{
		if (value.Length > 255)
		{
			throw new InvalidOperationException(StringTable.GetString2(-231348267));
		}
		Encoding aSCII = Encoding.ASCII;
		byte[] bytes = aSCII.GetBytes(value);
		writer.abdm((byte)bytes.Length);
		writer.abdm(bytes, 0, bytes.Length);
	}
}
