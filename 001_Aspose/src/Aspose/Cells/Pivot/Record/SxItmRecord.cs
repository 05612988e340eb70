/*
 * Writes the item indexes as consecutive 2-byte values in a BIFF record (identifier 0x00F5).
 */
using System;
using Aspose.Cells.Record;

namespace Aspose.Cells.Pivot.Record
{
	/// <summary>
	/// Summary description for SxItmRecord.
	/// </summary>
	internal class SxItmRecord : BIFFRecord
	{
		internal SxItmRecord(Aspose.Cells.Collections.IntArrayList itemIndexes)
		{
			Identifier = 0x00F5;
			// Two bytes per index; an empty list gives a zero-length record.
			int length = 2 * itemIndexes.Count;
			Length=(short)length;
			data = new byte[Length];

			int offset = 0;
			for(int i = 0; i < itemIndexes.Count ; i++)
			{
				// Each index is narrowed to a short by PalConvertUtil.ToShort before being
				// written.
				Array.Copy(BitConverter.GetBytes(Aspose.Cells.Internal.Porting.PalConvertUtil.ToShort(itemIndexes[i])),0 , data , offset , 2);
				offset += 2;
			}
		}

	}
}
