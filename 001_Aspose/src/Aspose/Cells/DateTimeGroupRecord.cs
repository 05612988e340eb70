/*
 * Encodes a date-time grouping item as a record of type 175 with a 24-byte payload.
 */
using System;
namespace Aspose.Cells
{
internal sealed class DateTimeGroupRecord : RecordBase
	{
		internal DateTimeGroupRecord()
		{
			this.RecordType2 = 175;
		}

		internal void SetDateTimeGroup(DateTimeGroupItem item)
		{
			// Offsets: year 0, month 2, day 4 (4 bytes), hour 8, minute 10, second 12, grouping
			// code 20; bytes 14 to 19 stay zero.
			this.Payload = new byte[24];
			System.Array.Copy(BitConverter.GetBytes((ushort)item.Year), 0, this.Payload, 0, 2);
			System.Array.Copy(BitConverter.GetBytes((ushort)item.Month), 0, this.Payload, 2, 2);
			System.Array.Copy(BitConverter.GetBytes(item.Day), 0, this.Payload, 4, 4);
			System.Array.Copy(BitConverter.GetBytes((ushort)item.Hour), 0, this.Payload, 8, 2);
			System.Array.Copy(BitConverter.GetBytes((ushort)item.Minute), 0, this.Payload, 10, 2);
			System.Array.Copy(BitConverter.GetBytes((ushort)item.Second), 0, this.Payload, 12, 2);
			System.Array.Copy(BitConverter.GetBytes(FormatCodeConverter.DateGroupingToCode(item.DateTimeGroupingType)), 0, this.Payload, 20, 4);
		}
	}
}
