/*
 * Writes a pivot field's view BIFF record (identifier 0x00B1): field type flags, subtotal count
 * and type, visible item count and the optional field name.
 */
using System;
using Aspose.Cells.Record;

namespace Aspose.Cells.Pivot.Record
{
	/// <summary>
	/// Summary description for SxVdRecord.
	/// </summary>
	internal class SxVdRecord : BIFFRecord
	{
		internal SxVdRecord()
		{
			Identifier = 0x00B1;
		}

		internal void SetSxVd(SxVD sxVd)
		{
			PivotField field = sxVd._u_pivotField;
			// 8 header bytes plus 2 for the name length, plus the name's encoded size.
			Length = (short)(10 + BiffStringHelper.StringBytesLength(sxVd._name));
			data = new byte[Length];
			int offset = 0;
			int cItm = field._pivotItems == null ? 0 : field._pivotItems.Count;

			short cSub = sxVd.CSub;
			// The field type is used as the flag word, and data fields also get 0x0008.
			ushort grbit = (ushort)field._fieldType;
			if (field.IsData)
			{
				grbit |= 0x0008;
			}
			System.Array.Copy(System.BitConverter.GetBytes(grbit), 0, data, offset, 2);
			System.Array.Copy(System.BitConverter.GetBytes(cSub), 0, data, offset + 2, 2);
			System.Array.Copy(System.BitConverter.GetBytes(sxVd._subtotalType), 0, data, offset + 4, 2);
			// The item count includes subtotal entries. For example, 5 items with 2 subtotals
			// gives 7. A field without items writes 0 whatever cSub is.
			System.Array.Copy(System.BitConverter.GetBytes(cItm == 0 ? 0 : cItm + cSub), 0, data, offset + 6, 2);
			offset += 8;

			// A missing name is written as a length of 0xFFFF with no characters.
			if (sxVd._name == null)
			{
				data[offset++] = 0xFF;
				data[offset++] = 0xFF;
			}
			else
			{
				System.Array.Copy(System.BitConverter.GetBytes((short)sxVd._name.Length), 0, data, offset, 2);
				offset += 2;
				offset += BiffStringHelper.WriteStringWithoutSize(data, offset, (sxVd._name));
			}
		}
	}
}
