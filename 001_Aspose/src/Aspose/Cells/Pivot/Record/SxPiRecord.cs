/*
 * Writes 6 bytes per page field into a BIFF record (identifier 0x00B6): the field's base index,
 * its selected item index and a drawing id.
 */
using System;
using Aspose.Cells.Record;

namespace Aspose.Cells.Pivot.Record
{
	/// <summary>
	/// Summary description for SxPiRecord.
	/// </summary>
	internal class SxPiRecord : BIFFRecord
	{
		internal SxPiRecord()
		{
			Identifier = 0x00B6;
		}

		internal void SetFields(PivotFieldCollection fields)
		{
			Length = (short)(6 * fields.Count);
			data = new byte[Length];
			int offset = 0;
			// Drawing ids are numbered in sequence from the collection's StartDrawingId. For
			// example, a start of 5 with three fields gives 5, 6 and 7.
			int drawingId = fields.StartDrawingId;
			// The loop walks InnerList while Length was sized from Count, so the two must agree in
			// size.
			foreach (PivotField field in fields.InnerList)
			{
				System.Array.Copy(System.BitConverter.GetBytes((short)field.BaseIndex), 0, data, offset, 2);
				System.Array.Copy(System.BitConverter.GetBytes(field._sxPi._selectedItemIndex), 0, data, offset + 2, 2);
				System.Array.Copy(System.BitConverter.GetBytes((ushort)drawingId++), 0, data, offset + 4, 2);
				offset+=6;
			}
		}
	}
}
