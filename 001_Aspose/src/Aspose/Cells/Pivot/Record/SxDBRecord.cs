/*
 * Serializes a pivot cache summary into a record of 21 bytes plus the refresher name, at one byte
 * per character when the name is ASCII and two otherwise. The fields are record count, id,
 * options, block size, base field count, cache field count, a constant 1, source type and then the
 * name.
 */
using System;
using Aspose.Cells.Record;

namespace Aspose.Cells.Pivot.Record
{
	internal class SxDBRecord : BIFFRecord
	{
		internal SxDBRecord(PivotCache cache)
		{
			Identifier = 198;
			int num = 0;
			bool flag = BiffStringHelper.IsASCII(cache.refreshedByWho);
			Length = (short)(21 + (flag ? cache.refreshedByWho.Length : (cache.refreshedByWho.Length * 2)));
			data = new byte[Length];
			Array.Copy(BitConverter.GetBytes(cache.RecordCount), 0, data, num, 4);
			// An Id of 0 is written as 1.
			if (cache.Id == 0)
			{
				Array.Copy(BitConverter.GetBytes((ushort)1), 0, data, num + 4, 2);
			}
			else
			{
				Array.Copy(BitConverter.GetBytes((ushort)cache.Id), 0, data, num + 4, 2);
			}
			Array.Copy(BitConverter.GetBytes(cache._sxdbOption), 0, data, num + 6, 2);
			num += 8;
			Array.Copy(BitConverter.GetBytes((ushort)cache.NumberOfEachBlock), 0, data, num, 2);
			Array.Copy(BitConverter.GetBytes((ushort)cache.NumberOfBaseFields), 0, data, num + 2, 2);
			// Without a field list this count stays 0.
			if (cache._PivotCacheFields != null)
			{
				Array.Copy(BitConverter.GetBytes((ushort)cache._PivotCacheFields.Count), 0, data, num + 4, 2);
			}
			Array.Copy(BitConverter.GetBytes((ushort)1), 0, data, num + 6, 2);
			num += 8;
			Array.Copy(BitConverter.GetBytes((ushort)(byte)cache.SourceType), 0, data, num, 2);
			num += 2;
			string text = cache.refreshedByWho;
			Array.Copy(BitConverter.GetBytes((short)text.Length), 0, data, num, 2);
			num += 2;
			num += BiffStringHelper.WriteStringWithoutSize(data, num, text);
		}
	}
}
