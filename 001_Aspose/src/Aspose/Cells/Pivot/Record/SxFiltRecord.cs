/*
 * Writes an 8-byte filter BIFF record (identifier 0x00F2) with two option words, a subtotal set
 * and the number of item indexes.
 */
using System;
using Aspose.Cells.Record;

namespace Aspose.Cells.Pivot.Record
{
	/// <summary>
	/// Summary description for SxFiltRecord.
	/// </summary>
	internal class SxFiltRecord :BIFFRecord
	{
		internal SxFiltRecord(PivotAreaFilter filt)
		{
			this.Identifier = 0x00F2;
			this.Length = 8;
			data = new byte[Length];

			Array.Copy(BitConverter.GetBytes(filt.Option1) ,0 , data ,0 , 2);
			Array.Copy(BitConverter.GetBytes(filt.Option2) ,0 , data ,2 , 2);
			
			short subtotalsSet = (short)filt.SubtotalsSet;
			// A subtotal set of 0 is written as 1, so the record never stores 0 in bytes 4 and 5.
			if(subtotalsSet == 0)
			{
				subtotalsSet = 1;
			}
			Array.Copy(BitConverter.GetBytes(subtotalsSet),0 , data , 4 , 2);

			// Only the count of indexes goes here. The index values themselves are not written
			// into this record.
			Array.Copy(BitConverter.GetBytes((ushort)filt.ItemIndexes.Count),0 , data, 6 , 2);
		}

		/// <summary>
		/// Same layout as the first constructor, except that an Option1 of 8 is remapped when a
		/// data field is given.
		/// </summary>
		internal SxFiltRecord(PivotAreaFilter filt, PivotField dataField)
		{
			this.Identifier = 0x00F2;
			this.Length = 8;
			data = new byte[Length];

			short option1 = (short)filt.Option1;
			// The remap depends on the data field's type: a Column field gives 2, a Row field
			// keeps 8, and any other type gives 1. With a null dataField, 8 is kept.
			if(option1 == 8 && dataField != null)
			{
				if(dataField._fieldType == PivotFieldType.Column)
				{
					option1 = 2;
				}
				else if(dataField._fieldType != PivotFieldType.Row)
				{
					option1 = 1;//default
				}
			}

			Array.Copy(BitConverter.GetBytes(option1) ,0 , data ,0 , 2);
			Array.Copy(BitConverter.GetBytes(filt.Option2) ,0 , data ,2 , 2);
			
			short subtotalsSet = (short)filt.SubtotalsSet;
			if(subtotalsSet == 0)
			{
				subtotalsSet = 1;
			}
			Array.Copy(BitConverter.GetBytes(subtotalsSet),0 , data , 4 , 2);

			Array.Copy(BitConverter.GetBytes((ushort)filt.ItemIndexes.Count),0 , data, 6 , 2);
		}

	}
}
