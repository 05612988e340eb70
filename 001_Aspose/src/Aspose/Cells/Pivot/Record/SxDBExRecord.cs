/*
 * Fixed 12-byte record: the cache's refresh date as an 8-byte double, then its pivot formula
 * count, or 0 when there is no formula list.
 */
using System;
using Aspose.Cells.Record;

namespace Aspose.Cells.Pivot.Record
{
	internal class SxDBExRecord : BIFFRecord
	{
		internal SxDBExRecord(PivotCache cache)
		{
			Identifier = 290;
			Length = 12;
			data = new byte[12];
			Array.Copy(BitConverter.GetBytes(cache._refreshDateDValue), 0, data, 0, 8);
			int num = (cache.PivotFormulas != null) ? cache.PivotFormulas.Count : 0;
			Array.Copy(BitConverter.GetBytes(num), 0, data, 8, 4);
		}
	}
}
