/*
 * Builds a fixed 10-byte record that points a cell at an entry of the shared string table: row,
 * column, format index and a 4-byte table index.
 */
using System;
using System.Text;
using Aspose.Cells.Xls;

namespace Aspose.Cells.Record
{
	internal class LabelSSTRecord : BIFFRecord
	{	
		internal LabelSSTRecord(ushort row, ushort column, 
			ushort xfIndex, uint sstIndex)
		{
			Identifier = XlsRecordConstants.TYPE_LABELSST;
			Length = 10;
			data = new byte[10];

			Array.Copy(BitConverter.GetBytes(row), 0, data, 0, 2);

			// The cast keeps only the low 8 bits of the column; byte 3 stays zero.
			data[2] = (byte)column;
			
			Array.Copy(BitConverter.GetBytes(xfIndex), 0, data, 4, 2);

			Array.Copy(BitConverter.GetBytes(sstIndex), 0, data, 6, 4);																
		}
	}
}
