/*
 * Builds a binary record with tag 20 for slicers and tag 21 otherwise, and its payload holds up to
 * three style names. WriteNames fills Data and the size, and Serialize writes a bare zero-length
 * record when Data was never built.
 */
using static adg;
using System;
using System.Text;
/// <summary>
/// 表格式定义
/// </summary>
internal sealed class HeaderFooter : TaggedBlock
{
	internal HeaderFooter(bool isSlicer)
	{
		if (isSlicer)
		{
			SetTag(20);
		}
		else
		{
			SetTag(21);
		}
	}
	internal void WriteNames(string[] names)
	{
		string name;
		int index, copyIndex;
		byte[][] encoded = new byte[3][];
		// The starting size of 3 covers the 2-byte total character count and a 1-byte flag, and
		// each name then adds its UTF-16 bytes; for example, "Light1" at index 0 becomes
		// "WholeTableLight1" and adds 32 bytes, for a size of 35.
		SetSize(3);
		int totalLength = 0;
		if (names != null)
		{
			// A non-null array must have at least three entries, because indexes 0 to 2 are read
			// directly.
			for (index = 0; index < 3; index++)
			{
				name = names[index];
				if (!string.IsNullOrEmpty(name))
				{
					switch (index)
					{
						case 0:
							if (!name.StartsWith("WholeTable"))
							{
								name = "WholeTable" + name;
							}
							break;
						case 1:
							if (!name.StartsWith("LabelTable"))
							{
								name = "LabelTable" + name;
							}
							break;
						case 2:
							if (!name.StartsWith("PivotStyleDark"))
							{
								name = "PivotStyleDark" + name;
							}
							break;
					}
					encoded[index] = Encoding.Unicode.GetBytes(name);
					SetSize((short)(GetSize() + encoded[index].Length));
					// totalLength counts characters after the prefix is added, and null or empty
					// names are skipped.
					totalLength += name.Length;
				}
			}
			Data = new byte[GetSize()];
			Array.Copy(BitConverter.GetBytes((short)totalLength), 0, Data, 0, 2);
			Data[2] = 1;
			int offset = 3;
			for (copyIndex = 0; copyIndex < 3; copyIndex++)
			{
				if (encoded[copyIndex] != null)
				{
					Array.Copy(encoded[copyIndex], 0, Data, offset, encoded[copyIndex].Length);
					offset += encoded[copyIndex].Length;
				}
			}
		}
	}
	internal override void Serialize(BinaryStreamWriter writer)
	{
		if (Data == null)
		{
			writer.WriteShort(GetTag());
			writer.WriteTruncatedShort(0);//len
		}
		else
		{
			base.Serialize(writer);
		}
	}
}
