/*
 * Writes a 4-byte BIFF record (identifier 0x0103) with bytes 0 and 1 left zero and the item's
 * ApplyField in bytes 2 and 3.
 */
using System;
using Aspose.Cells.Record;

namespace Aspose.Cells.Pivot.Record
{
	internal class SxFormulaRecord : BIFFRecord
	{
		internal SxFormulaRecord(PivotCalculatedItem item)
		{
			this.Identifier = 0x0103;
			this.Length= 4;
			data = new byte[Length];
			Array.Copy(BitConverter.GetBytes((short)item.ApplyField), 0 , data ,2 , 2);
		}
	}
}
