/*
 * Packs query table settings into a fixed 10-byte record with identifier 449: 2-byte options,
 * 4-byte next id, then two 2-byte extra column counts. Only the first BitConverter bytes of each
 * value fit its slot.
 */
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtBeginQSIRRecord : XlsbRecord
	{
		internal BrtBeginQSIRRecord(QueryTable queryTable)
		{
			identifier = 449;
			data = new byte[10];
			int num = 0;
			Array.Copy(BitConverter.GetBytes(queryTable._QSIROptions), 0, data, num, 2);
			num += 2;
			Array.Copy(BitConverter.GetBytes(queryTable._NextId), 0, data, num, 4);
			num += 4;
			Array.Copy(BitConverter.GetBytes(queryTable._CcolExtraLeft), 0, data, num, 2);
			num += 2;
			Array.Copy(BitConverter.GetBytes(queryTable._CcolExtraRight), 0, data, num, 2);
			num += 2;
		}
	}
}
