/*
 * Builds a tagged block that stores an area's bounds and a text value encoded as UTF-16.
 */
using System;
using System.Text;

namespace Aspose.Cells.Cells.Importing
{
	internal sealed class CellRangeTextRecord : TaggedBlock
	{
		internal CellRangeTextRecord()
		{
			SetTag(2048);
		}

		[BoolFlagAttribute(true)]
		internal void WriteRangeText(CellArea area, string text)
		{
			byte[] bytes = Encoding.Unicode.GetBytes(text);
			// Ten header bytes come before the text, and two spare bytes follow it: "AB" gives 16.
			SetSize((short)(bytes.Length + 12));
			Data = new byte[GetSize()];
			Data[1] = 8;
			// Rows are cut to 16 bits and columns to one byte.
			Array.Copy(BitConverter.GetBytes((ushort)area.StartRow), 0, Data, 2, 2);
			Array.Copy(BitConverter.GetBytes((ushort)area.EndRow), 0, Data, 4, 2);
			Data[6] = (byte)area.StartColumn;
			Data[8] = (byte)area.EndColumn;
			Array.Copy(bytes, 0, Data, 10, bytes.Length);
		}
	}
}
