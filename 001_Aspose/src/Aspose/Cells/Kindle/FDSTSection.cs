/*
 * Reads or builds an FDST section, a list of unsigned 32-bit values. Each entry takes an 8-byte
 * slot starting at offset 12, and only the first 4 bytes of each slot are read or written.
 */
using System;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Kindle
{
	internal class FDSTSection : Section
	{
		internal uint[] table;

		internal FDSTSection(Section section)
			: base(section)
		{
			uint count = AzwUtil.GetUInt32(Raw, 8);
			// The last 4-byte read ends at 12 + 8*(count-1) + 4 = 8 + 8*count, so this rejects any
			// count whose reads would run past Raw.
			if (8L + 8L * count > Raw.Length)
			{
				throw new CellsException(ExceptionType.FileFormat, "Invalid entry count at FDST Section");
			}
			table = new uint[count];
			for (int i = 0; i < count; i++)
			{
				table[i] = AzwUtil.GetUInt32(Raw, 12 + 8 * i);
			}
		}

		internal FDSTSection(uint[] table)
		{
			Type = "FDST";
			// "FDST" goes at offset 0 and the count at offset 8. Bytes 4–7 and the second half of
			// each slot stay zero.
			Raw = new byte[12 + 8 * table.Length];
			byte[] bytes = System.Text.Encoding.ASCII.GetBytes(Type);
			Array.Copy(bytes, 0, Raw, 0, 4);
			bytes = BitConverter.GetBytes(table.Length);
			// The bytes are reversed from BitConverter's host order before being copied.
			ArrayUtil.Reverse(bytes);
			Array.Copy(bytes, 0, Raw, 8, 4);
			for (int i = 0; i < table.Length; i++)
			{
				bytes = BitConverter.GetBytes(table[i]);
				ArrayUtil.Reverse(bytes);
				Array.Copy(bytes, 0, Raw, 12 + 8 * i, 4);
			}
		}
	}
}
