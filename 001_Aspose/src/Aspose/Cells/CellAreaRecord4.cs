/*
 * Builds a record of type 176 whose 16-byte payload holds start row, end row, start column and end
 * column as 4-byte values in BitConverter byte order.
 */
using System;
namespace Aspose.Cells
{
internal sealed class CellAreaRecord4 : RecordBase
	{
		internal CellAreaRecord4(CellArea area)
		{
			this.RecordType2 = 176;
			this.Payload = new byte[16];
			System.Array.Copy(BitConverter.GetBytes(area.StartRow), 0, this.Payload, 0, 4);
			System.Array.Copy(BitConverter.GetBytes(area.EndRow), 0, this.Payload, 4, 4);
			System.Array.Copy(BitConverter.GetBytes(area.StartColumn), 0, this.Payload, 8, 4);
			System.Array.Copy(BitConverter.GetBytes(area.EndColumn), 0, this.Payload, 12, 4);
		}
	}
}
