/*
 * Holds a data-field record whose bytes exist only after SetPivotField, which sizes and fills them
 * from an SxDI. The layout is six 16-bit values, then the name, or the 0xFFFF marker in a 14-byte
 * record when _name is null.
 */
using System;
using Aspose.Cells.Record;

namespace Aspose.Cells.Pivot.Record
{
	internal class SxDiRecord : BIFFRecord
	{
		internal SxDiRecord()
		{
			Identifier = 197;
		}

		internal void SetPivotField(SxDI sxDi)
		{
			Length = (short)(14 + (sxDi._name == null ? 0 : BiffStringHelper.StringBytesLength(sxDi.Name)));
			data = new byte[Length];
			var num = 0;
			Array.Copy(BitConverter.GetBytes((short)sxDi._u_pivotField.BaseIndex), 0, data, num, 2);
			Array.Copy(BitConverter.GetBytes((short)sxDi._function), 0, data, num + 2, 2);
			Array.Copy(BitConverter.GetBytes((ushort)sxDi._dataDisplayFormat), 0, data, num + 4, 2);
			Array.Copy(BitConverter.GetBytes((short)sxDi._baseFieldIndex), 0, data, num + 6, 2);
			// The Previous and Next base-item positions replace the item index with 32763 and
			// 32764.
			if (sxDi._u_pivotField.ShowValuesSetting.BaseItemPositionType == PivotItemPositionType.Previous)
			{
				Array.Copy(BitConverter.GetBytes((short)32763), 0, data, num + 8, 2);
			}
			else if (sxDi._u_pivotField.ShowValuesSetting.BaseItemPositionType == PivotItemPositionType.Next)
			{
				Array.Copy(BitConverter.GetBytes((short)32764), 0, data, num + 8, 2);
			}
			else
			{
				Array.Copy(BitConverter.GetBytes((short)sxDi._baseItemIndex), 0, data, num + 8, 2);
			}
			Array.Copy(BitConverter.GetBytes(sxDi._number), 0, data, num + 10, 2);
			num += 12;
			if (sxDi._name == null)
			{
				data[num++] = byte.MaxValue;
				data[num++] = byte.MaxValue;
				return;
			}
			var text = sxDi.Name;
			Array.Copy(BitConverter.GetBytes((short)text.Length), 0, data, num, 2);
			num += 2;
			num += BiffStringHelper.WriteStringWithoutSize(data, num, text);
		}
	}
}
