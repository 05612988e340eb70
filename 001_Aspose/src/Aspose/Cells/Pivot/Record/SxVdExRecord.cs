/*
 * Writes a 20-byte BIFF record (identifier 0x0100) with a pivot field's extended view settings.
 * The constructor allocates the zeroed buffer, and SetSxVDEx then fills the first 12 bytes, using
 * ToOption for the main flag word.
 */
using System;
using Aspose.Cells.Record;

namespace Aspose.Cells.Pivot.Record
{
	/// <summary>
	/// Summary description for SxVdExRecord.
	/// </summary>
	internal class SxVdExRecord : BIFFRecord
	{
		internal SxVdExRecord()
		{
			Identifier = 0x0100;
			Length = 20;
			data = new byte[Length];
		}

		/// <summary>
		/// Builds the flag word one bit per setting. For example, ShowAllItems with drag-to-data
		/// disabled gives 0x0021.
		/// </summary>
		internal int ToOption(SxVD sxVdEx)
		{
			int option =0;
			if(sxVdEx.ShowAllItems) option |= 0x0001;
			if(sxVdEx.EnableDragToRow) option |= 0x0002;
			if(sxVdEx.EnableDragToColumn) option |= 0x0004;
			if(sxVdEx.EnableDragToPage) option |= 0x0008;
			if(sxVdEx.EnableDragToHide) option |= 0x0010;
			// This bit is inverted: it is set when dragging to the data area is not enabled.
			if(!sxVdEx.EnableDragToData) option |= 0x0020;
			if(sxVdEx.IsServerBased) option |= 0x0080;
			if(sxVdEx.IsAutoSort) option |= 0x200;
			if(sxVdEx.IsAscendSort) option |= 0x400;
			if(sxVdEx.IsAutoShow) option |= 0x800;
			if(sxVdEx.IsAscendShow) option |= 0x1000;
			// Bit 0x2000 follows the owning pivot field's IsCalculatedField, not a setting on the
			// SxVD itself.
			if(sxVdEx._u_pivotField.IsCalculatedField)
			{
				option |= 0x2000;
			}
			else
			{
				option &= ~0x2000;
			}

			if(sxVdEx.InsertPageBreaksBetweenItems) option |= 0x4000;
			if(sxVdEx.HideNewItems) option |= 0x8000;

			return option;
		}

		internal void SetSxVDEx(SxVD sxVdEx)
		{
			int offset = 0;
			int option = ToOption(sxVdEx);
			// Bytes 0 and 1 hold the low half of the flag word.
			System.Array.Copy(BitConverter.GetBytes(option),0 , data , offset, 2);
			PivotField field = sxVdEx._u_pivotField;
			

			int option1 = 0;
			if(sxVdEx.IsOutline)option1 |= 0x20;
			if(sxVdEx.InsertBlankRow)option1 |= 0x40;
			if(sxVdEx.ShowSubtotalAtTop)option1 |= 0x80;

			// Byte 2 holds the layout bits 0x20, 0x40 and 0x80. Byte 3 holds the show-item size
			// truncated to one byte.
			data[offset + 2] = (byte)option1;
			data[offset + 3] = (byte)sxVdEx._showItemSize;
			
			offset += 4;

			// Offsets 4, 6 and 8 hold the sort field index, SxdiShow and _number.
			System.Array.Copy(BitConverter.GetBytes(sxVdEx.SortFieldIndex),0 , data , offset, 2);
			System.Array.Copy(BitConverter.GetBytes(sxVdEx.SxdiShow),0 , data , offset + 2, 2);
			System.Array.Copy(BitConverter.GetBytes(sxVdEx._number),0 , data , offset + 4, 2);

			offset += 6;

			// Bytes 10 and 11 are set to 0xFFFF. Bytes 12 to 19 remain zero.
			data[offset++] = 0xFF;
			data[offset++] = 0xFF;
		}
	}
}
