/*
 * Builds record 351 as a leading byte followed by the column's data bytes; the leading byte is 2
 * for special columns and 0 otherwise.
 */
using System;
using Aspose.Cells.Tables;

internal sealed class ListColumnRecord2 : RecordBase
{
	internal ListColumnRecord2(ListColumn column)
	{
		this.RecordType = 351;
		int num = column.DataBytes.Length;
		this.Data = new byte[num + 1];
		if (column.IsSpecial())
		{
			this.Data[0] = 2;
		}
		Array.Copy(column.DataBytes, 0, this.Data, 1, num);
	}
}
