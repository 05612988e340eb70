/*
 * Reads and writes a binary layout built on Int32 counts in BitConverter byte order: UTF-16
 * strings prefixed by their length in characters, 16-byte cell areas and two-part byte blocks.
 * Readers take one of three kinds of position: a plain offset, a ref offset that they advance, or
 * a one-element int array. Slot 0 of that array is a cursor shared across calls, as when
 * ReadByteArrayList calls ReadRecordBytes and ReadLengthPrefixedBytes. Writers fill a buffer that
 * the caller has already sized.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Drawing.Texts;

internal sealed class BinaryRecordCodec
{
	/// <summary>
	/// Reads a flag byte at o, whose bit 0 says that a run table follows, then reads the text into
	/// g.ceql. The table is an Int32 count of 4-byte entries, each holding a UInt16 start and then
	/// a UInt16 font number. A run ends at the start stored four bytes further on, or at
	/// g.Text.Length when the entry is the last thing in i. For example, runs at 0 and 5 over 12
	/// characters, with the table ending the buffer, give the ranges (0,5) and (5,7).
	/// </summary>
	internal static void ApplyFontRuns(WorksheetCollection c, Hashtable e, FontSettingCollection g, byte[] i, int o)
	{
		bool flag = (i[o] & 1) != 0;
		o++;
		g.ceql = BinaryRecordCodec.ReadLengthPrefixedString(i, ref o);
		if (flag)
		{
			int num = BitConverter.ToInt32(i, o);
			o += 4;
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			int num5 = o;
			for (int j = 0; j < num; j++)
			{
				num4 = (int)BitConverter.ToUInt16(i, num5);
				if (num5 + 4 != i.Length)
				{
					num3 = (int)BitConverter.ToUInt16(i, num5 + 4);
				}
				else
				{
					num3 = g.Text.Length;
				}
				FontSetting fontSetting = g.ceqt(num4, num3 - num4);
				num2 = (int)BitConverter.ToUInt16(i, num5 + 2);
				// Font numbers at or above e.Count are not applied to the run; lower ones are
				// first mapped through e and then fetched through c.
				if (num2 < e.Count)
				{
					num2 = (int)e[num2];
					fontSetting.Font.cetl(c.cjfg().ajdw(num2), null);
				}
				num5 += 4;
			}
		}
	}

	internal static byte[][] ReadByteArrayList(byte[] c, int[] e)
	{
		int num = e[0];
		int num2 = BitConverter.ToInt32(c, num);
		num += 4;
		e[0] = num;
		// By this point the cursor has already moved past the count, even when null is returned.
		if (num2 < 1)
		{
			return null;
		}
		// Each item needs at least the 4 bytes that ReadRecordBytes skips, so a count larger than
		// that is rejected before anything is allocated.
		if (num2 > (c.Length - num) / 4)
		{
			throw new ArgumentOutOfRangeException("e");
		}
		byte[][] array = new byte[num2][];
		for (int j = 0; j < num2; j++)
		{
			array[j] = BinaryRecordCodec.ReadRecordBytes(c, e);
		}
		return array;
	}

	/// <summary>
	/// Skips 4 bytes at the cursor without reading them, so e[0] must sit on those bytes when this
	/// is called.
	/// </summary>
	internal static byte[] ReadRecordBytes(byte[] c, int[] e)
	{
		int num = e[0];
		num += 4;
		e[0] = num;
		return BinaryRecordCodec.ReadLengthPrefixedBytes(c, e);
	}

	/// <summary>
	/// Expects two Int32 lengths, A and B, followed by A bytes and then B bytes, and repacks them
	/// as A, A's bytes, B, B's bytes. With A = 3 and B = 2 at offset 0, the result is 13 bytes
	/// long, B's length sits at bytes 7 to 10, and e[0] becomes 13.
	/// </summary>
	internal static byte[] ReadLengthPrefixedBytes(byte[] c, int[] e)
	{
		int num = e[0];
		int num2 = BitConverter.ToInt32(c, num);
		// Returning null here leaves e[0] unchanged, so it still points at the two lengths.
		if (num2 < 1)
		{
			return null;
		}
		int num3 = BitConverter.ToInt32(c, num + 4);
		// The sum is done in long so that large lengths cannot wrap around and slip past the
		// check.
		if (num3 < 0 || (long)num + 8L + num2 + num3 > c.Length)
		{
			throw new ArgumentOutOfRangeException("e");
		}
		byte[] array = new byte[num2 + num3 + 8];
		Buffer.BlockCopy(c, num, array, 0, 4);
		Buffer.BlockCopy(c, num + 8, array, 4, num2);
		Buffer.BlockCopy(c, num + 4, array, num2 + 4, 4);
		num += num2 + 8;
		Buffer.BlockCopy(c, num, array, num2 + 8, num3);
		num += num3;
		e[0] = num;
		return array;
	}

	/// <summary>
	/// Column values keep only their low 14 bits, so 16385 reads as 1 and -1 reads as 16383; row
	/// values are taken unchanged.
	/// </summary>
	internal static CellArea ReadCellArea(byte[] c, int e)
	{
            CellArea result = default(CellArea);

		result.StartRow = BitConverter.ToInt32(c, e);
		result.EndRow = BitConverter.ToInt32(c, e + 4);
		result.StartColumn = BitConverter.ToInt32(c, e + 8) & 16383;
		result.EndColumn = BitConverter.ToInt32(c, e + 12) & 16383;
		return result;
	}

	/// <summary>
	/// A negative count, such as the -1 the writers store for an empty list, yields an empty list
	/// rather than null. The loop also stops once the offset reaches the end of c.
	/// </summary>
	internal static ArrayList ReadCellAreaList(byte[] c, int e)
	{
		int num = e;
		int num2 = BitConverter.ToInt32(c, num);
		ArrayList arrayList = new ArrayList();
		num += 4;
		for (int i = 0; i < num2; i++)
		{
			if (num >= c.Length)
			{
				break;
			}
			CellArea cellArea = default(CellArea);
			cellArea.StartRow = BitConverter.ToInt32(c, num);
			cellArea.EndRow = BitConverter.ToInt32(c, num + 4);
			cellArea.StartColumn = BitConverter.ToInt32(c, num + 8) & 16383;
			cellArea.EndColumn = BitConverter.ToInt32(c, num + 12) & 16383;
			arrayList.Add(cellArea);
			num += 16;
		}
		return arrayList;
	}

	internal static MergedRowRanges ReadCellAreaCollection(byte[] c, int e)
	{
		int num = e;
		int num2 = BitConverter.ToInt32(c, num);
		// The constructor argument is the stored count capped at the number of whole 16-byte
		// entries left in c, plus 4; a count of -1 gives 3.
		MergedRowRanges mergedRowRanges = new MergedRowRanges(Math.Min(num2, (c.Length - num - 4) / 16) + 4);
		num += 4;
		for (int i = 0; i < num2; i++)
		{
			if (num >= c.Length)
			{
				break;
			}
			CellArea cellArea = default(CellArea);
			cellArea.StartRow = BitConverter.ToInt32(c, num);
			cellArea.EndRow = BitConverter.ToInt32(c, num + 4);
			cellArea.StartColumn = BitConverter.ToInt32(c, num + 8) & 16383;
			cellArea.EndColumn = BitConverter.ToInt32(c, num + 12) & 16383;
			mergedRowRanges.bzlb(cellArea);
			num += 16;
		}
		return mergedRowRanges;
	}

	internal static void WriteCellAreaList(ArrayList c, byte[] e, int g)
	{
		int num = g;
		// Null or empty is stored as the count -1 alone. Otherwise e needs 4 + 16 × count bytes
		// starting at g, and columns are written without the readers' mask.
		if (c == null || c.Count == 0)
		{
			Array.Copy(BitConverter.GetBytes(-1), 0, e, num, 4);
			return;
		}
		Array.Copy(BitConverter.GetBytes(c.Count), 0, e, num, 4);
		num += 4;
		for (int i = 0; i < c.Count; i++)
		{
			CellArea cellArea = (CellArea)c[i];
			Array.Copy(BitConverter.GetBytes(cellArea.StartRow), 0, e, num, 4);
			Array.Copy(BitConverter.GetBytes(cellArea.EndRow), 0, e, num + 4, 4);
			Array.Copy(BitConverter.GetBytes(cellArea.StartColumn), 0, e, num + 8, 4);
			Array.Copy(BitConverter.GetBytes(cellArea.EndColumn), 0, e, num + 12, 4);
			num += 16;
		}
	}

	/// <summary>
	/// Uses the same layout as WriteCellAreaList, and ReadCellAreaCollection reads it back.
	/// </summary>
	internal static void WriteCellAreaCollection(CellAreaList c, byte[] e, int g)
	{
		int num = g;
		if (c == null || c.bzle() == 0)
		{
			Array.Copy(BitConverter.GetBytes(-1), 0, e, num, 4);
			return;
		}
		Array.Copy(BitConverter.GetBytes(c.bzle()), 0, e, num, 4);
		num += 4;
		for (int i = 0; i < c.bzle(); i++)
		{
			CellArea cellArea = c[i];
			Array.Copy(BitConverter.GetBytes(cellArea.StartRow), 0, e, num, 4);
			Array.Copy(BitConverter.GetBytes(cellArea.EndRow), 0, e, num + 4, 4);
			Array.Copy(BitConverter.GetBytes(cellArea.StartColumn), 0, e, num + 8, 4);
			Array.Copy(BitConverter.GetBytes(cellArea.EndColumn), 0, e, num + 12, 4);
			num += 16;
		}
	}

	internal static void WriteCellArea(CellArea c, byte[] e, int g)
	{
		Array.Copy(BitConverter.GetBytes(c.StartRow), 0, e, g, 4);
		Array.Copy(BitConverter.GetBytes(c.EndRow), 0, e, g + 4, 4);
		Array.Copy(BitConverter.GetBytes(c.StartColumn), 0, e, g + 8, 4);
		Array.Copy(BitConverter.GetBytes(c.EndColumn), 0, e, g + 12, 4);
	}

	internal static string ReadPrefixedUnicodeString(byte[] c, ref int e)
	{
		if (e >= c.Length)
		{
			return null;
		}
		int num = BitConverter.ToInt32(c, e);
		e += 4;
		if (num < 0)
		{
			return null;
		}
		if (num == 0)
		{
			return string.Empty;
		}
		num *= 2;
		if (e + num > c.Length)
		{
			num = c.Length - e;
		}
		int num2 = e + num;
		for (int i = e; i < num2; i += 2)
		{
			// Any code unit whose bytes are 93 and 0 gets its low byte changed to 95. The change
			// is made in the caller's buffer itself, so later reads of c see it. Only even steps
			// from e are tested.
			if (c[i] == 93 && i + 1 < num2 && c[i + 1] == 0)
			{
				c[i] = 95;
			}
		}
		string @string = Encoding.Unicode.GetString(c, e, num);
		e += num;
		return @string;
	}

	/// <summary>
	/// Returns null without moving e when e is at or past the end. It also returns null for a
	/// negative count and an empty string for 0. A count that runs past the end is cut to the bytes
	/// left: a count of 10 with 6 bytes left decodes 3 characters.
	/// </summary>
	[BoolFlag(true)]
	internal static string ReadLengthPrefixedString(byte[] c, ref int e)
	{
		if (e >= c.Length)
		{
			return null;
		}
		int num = BitConverter.ToInt32(c, e);
		e += 4;
		if (num < 0)
		{
			return null;
		}
		if (num == 0)
		{
			return string.Empty;
		}
		num *= 2;
		if (e + num > c.Length)
		{
			num = c.Length - e;
		}
		string @string = Encoding.Unicode.GetString(c, e, num);
		e += num;
		return @string;
	}

	/// <summary>
	/// Null and empty both become count 0 and read back as an empty string. For example, "ab" takes
	/// 8 bytes and the method returns e + 8.
	/// </summary>
	[BoolFlag(true)]
	internal static int WriteEmptyableString(byte[] c, int e, string g)
	{
		int num = e;
		if (string.IsNullOrEmpty(g))
		{
			for (int i = 0; i < 4; i++)
			{
				c[num++] = 0;
			}
		}
		else
		{
			Array.Copy(BitConverter.GetBytes(g.Length), 0, c, num, 4);
			num += 4;
			byte[] bytes = Encoding.Unicode.GetBytes(g);
			Array.Copy(bytes, 0, c, num, bytes.Length);
			num += bytes.Length;
		}
		return num;
	}

	/// <summary>
	/// Null is written as four 0xFF bytes, the Int32 -1, which the readers return as null; an empty
	/// string is written as 0.
	/// </summary>
	[BoolFlag(true)]
	internal static int WriteNullableString(byte[] c, int e, string g)
	{
		int num = e;
		if (g == null)
		{
			for (int i = 0; i < 4; i++)
			{
				c[num++] = byte.MaxValue;
			}
		}
		else if (g.Length == 0)
		{
			for (int j = 0; j < 4; j++)
			{
				c[num++] = 0;
			}
		}
		else
		{
			Array.Copy(BitConverter.GetBytes(g.Length), 0, c, num, 4);
			num += 4;
			byte[] bytes = Encoding.Unicode.GetBytes(g);
			Array.Copy(bytes, 0, c, num, bytes.Length);
			num += bytes.Length;
		}
		return num;
	}

	/// <summary>
	/// Does not report how far it read. A string that runs past the end gives an empty string
	/// rather than truncated text.
	/// </summary>
	[BoolFlag(true)]
	internal static string ReadStringAt(byte[] c, int e)
	{
		int num = BitConverter.ToInt32(c, e);
		e += 4;
		if (num < 0)
		{
			return null;
		}
		if (num == 0)
		{
			return string.Empty;
		}
		num <<= 1;
		if (e + num <= c.Length)
		{
			return Encoding.Unicode.GetString(c, e, num);
		}
		return string.Empty;
	}

	/// <summary>
	/// When g is true, a string that runs past the end gives null; when g is false,
	/// Encoding.GetString throws for it.
	/// </summary>
	internal static string ReadOptionalString(byte[] c, int e, bool g)
	{
		int num = BitConverter.ToInt32(c, e);
		e += 4;
		if (num < 0)
		{
			return null;
		}
		if (num == 0)
		{
			return string.Empty;
		}
		if (g && e + num * 2 > c.Length)
		{
			return null;
		}
		return Encoding.Unicode.GetString(c, e, num * 2);
	}

	/// <summary>
	/// Works like ReadStringAt but with a 16-bit count and no end-of-buffer check.
	/// </summary>
	[BoolFlag(true)]
	internal static string ReadShortString(byte[] c, int e)
	{
		int num = (int)BitConverter.ToInt16(c, e);
		e += 2;
		if (num < 0)
		{
			return null;
		}
		if (num == 0)
		{
			return string.Empty;
		}
		return Encoding.Unicode.GetString(c, e, num * 2);
	}
}
