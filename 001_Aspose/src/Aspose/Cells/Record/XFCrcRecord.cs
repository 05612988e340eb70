using System;
using Aspose.Cells;

namespace Aspose.Cells.Record
{
	/// <summary>
	/// Represents the XFCRC record, that contains crc of XFs.
	/// </summary>
	internal class XFCrcRecord : BIFFRecord
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		internal XFCrcRecord()
		{
			Identifier=0x87C;
			Length=20;
			data=new byte[Length];
		}

		internal void SetCrc(int xfCount, uint crc)
		{
            // The first two bytes repeat the identifier 0x87C, low byte first. The count is cut to
            // 16 bits.
            data[0] = 0x7C;
            data[1] = 0x08;

            Array.Copy(BitConverter.GetBytes((ushort)xfCount), 0, data, 14, 2);
			Array.Copy(BitConverter.GetBytes(crc), 0, data, 16, 4);
		}
	}
}
