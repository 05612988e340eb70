/*
 * Loads a list of strings from the array-strings child of a record node, once, in the constructor,
 * so IndexOfString gives positions in load order. Modes up to 5 with no child records use one
 * packed block. Otherwise each child record holds one string after a 4-byte prefix.
 */
using System;
using System.Collections.Specialized;
using System.Text;

internal sealed class StringTableLoader
{
	private RecordNode node;

	private int mode;

	private StringCollection strings = new StringCollection();

	public StringTableLoader(RecordNode parent, int tableMode)
	{
		mode = tableMode;
		node = parent;
		LoadStrings();
	}

	internal int GetTableMode()
	{
		return mode;
	}

	internal StringCollection GetStrings()
	{
		return strings;
	}

	internal int IndexOfString(string value)
	{
		return strings.IndexOf(value);
	}

	private void LoadStrings()
	{
		RecordNode arrayNode = node.FindChild(VisioStreamRecord.ArrayStrings);
		if (arrayNode == null)
		{
			return;
		}
		// In the packed layout, the last 4 bytes give an entry count and an end offset. Before
		// them sit 4-byte entries stored backwards from the end, each a kind and a start offset
		// rounded up to a multiple of 4; with 100 bytes, entry 0 sits at 92 and entry 1 at 88. A
		// slice ends at the next entry's unrounded start, or at the end offset for the last entry.
		if (mode <= 5 && arrayNode.GetChildren().Count == 0)
		{
			byte[] array = arrayNode.GetReader().oip();
			int num = array.Length;
			if (num < 4)
			{
				return;
			}
			int num2 = BinaryConverter.ReadInt16(array, num - 4);
			int num3 = BinaryConverter.ReadInt16(array, num - 2);
			if (num2 == 0)
			{
				return;
			}
			int num4 = 4 + num2 * 4;
			if (num < num4)
			{
				return;
			}
			string text = string.Empty;
			for (int num5 = 0; num5 < num2; num5++)
			{
				int num6 = num - 4 - (num5 + 1) * 4;
				int kind = BinaryConverter.ReadInt16(array, num6);
				int num7 = BinaryConverter.ReadInt16(array, num6 + 2);
				int num8 = num7 % 4;
				if (num8 != 0)
				{
					num7 += 4 - num8;
				}
				int num9;
				if (num5 == num2 - 1)
				{
					num9 = num3;
				}
				else
				{
					int nextEntry = num - 4 - (num5 + 2) * 4;
					num9 = BinaryConverter.ReadInt16(array, nextEntry + 2);
				}
				// Any inconsistent offset stops loading but keeps the strings already added.
				if (num7 < 0 || num7 > num3 || num7 >= num9 || num9 > num)
				{
					return;
				}
				int num10 = num9 - num7;
				byte[] array2 = new byte[num10];
				Array.Copy(array, num7, array2, 0, num10);
				// Only kind 51 slices become strings, read from byte 2 of the slice.
				if (kind == 51)
				{
					text = BinaryConverter.ReadNullTerminatedString(array2, 2);
					strings.Add(text);
				}
			}
		}
		foreach (RecordNode item in arrayNode.GetChildren())
		{
			byte[] array4 = item.GetReader().oip();
			int num13 = 4;
			string text2 = string.Empty;
			// Records of 4 bytes or fewer still add an empty string, which keeps positions aligned
			// with the children.
			if (array4.Length > num13)
			{
				if (mode != 6)
				{
					text2 = BinaryConverter.ReadUnicodeStringFrom(array4, num13);
				}
				else
				{
					text2 = BinaryConverter.ReadNullTerminatedString(array4, num13);
					// When the first text byte exceeds 128, the whole tail is decoded again with a
					// named encoding and NUL chars are trimmed from both ends.
					if (array4[num13] > 128)
					{
						Encoding eNCODING = Encoding.GetEncoding(StringTable.GetString2(-231466710));
						string text3 = eNCODING.GetString(array4, num13, array4.Length - num13);
						char[] array5 = new char[1];
						text2 = text3.Trim(array5);
					}
				}
			}
			strings.Add(text2);
		}
	}
}
