/*
 * Writes a query table record with identifier 447: 4-byte options, 2-byte auto format id, 4-byte
 * connection id, then the name.
 */
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtBeginQSIRecord : XlsbRecord
	{
		internal BrtBeginQSIRecord(QueryTable queryTable)
		{
			identifier = 447;
			// 14 is the 10 fixed bytes plus the name's 4-byte prefix; _Name must not be null
			// because its length is read.
			data = new byte[14 + queryTable._Name.Length * 2];
			int num = 0;
			Array.Copy(BitConverter.GetBytes(queryTable._Options), 0, data, num, 4);
			num += 4;
			Array.Copy(BitConverter.GetBytes(queryTable._AutoFormatId), 0, data, num, 2);
			num += 2;
			Array.Copy(BitConverter.GetBytes(queryTable._ConnectionId), 0, data, num, 4);
			num += 4;
			XlsbHelper.WriteXLWideString(data, num, queryTable._Name);
		}
	}
}
