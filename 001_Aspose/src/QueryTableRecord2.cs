/*
 * Sets syh to 449 and fills syg, a ten-byte buffer, from four QueryTable fields packed in order as
 * 2, 4, 2 and 2 bytes in BitConverter's platform byte order.
 */
using System;
using Aspose.Cells;

internal sealed class QueryTableRecord2 : RecordBase
{
	internal QueryTableRecord2(QueryTable queryTable)
	{
		syh = 449;
		syg = new byte[10];
		int offset = 0;
		Array.Copy(BitConverter.GetBytes(queryTable.cgwm), 0, syg, offset, 2);
		offset += 2;
		Array.Copy(BitConverter.GetBytes(queryTable.cgwl), 0, syg, offset, 4);
		offset += 4;
		Array.Copy(BitConverter.GetBytes(queryTable.cgwn), 0, syg, offset, 2);
		offset += 2;
		Array.Copy(BitConverter.GetBytes(queryTable.cgwo), 0, syg, offset, 2);
	}
}
