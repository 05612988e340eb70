/*
 * Writes each pivot field's base index, in InnerList order, as a 2-byte value in a BIFF record
 * (identifier 0x00B4).
 */
using System;
using Aspose.Cells.Record;

namespace Aspose.Cells.Pivot.Record
{
	/// <summary>
	/// Summary description for SxiVdRecord.
	/// </summary>
	internal class SxiVdRecord : BIFFRecord
	{
		internal SxiVdRecord()
		{
			Identifier = 0x00B4;
		}

		internal void SetFields(PivotFieldCollection pivotFields)
		{
			// Two bytes per field; the size comes from Count while the loop walks InnerList.
			Length = (short)(pivotFields.Count * 2);
			data = new byte[Length];
			int offset = 0;
			foreach (PivotField field in pivotFields.InnerList)
			{
				System.Array.Copy(BitConverter.GetBytes((short)field.BaseIndex), 0, data, offset, 2);
				offset+=2;
			}
		}
	}
}
