/*
 * Builds record 185 with an 8-byte payload: the source-type code, then the cache index for
 * external PivotSourceInfo sources, otherwise zero.
 */
using System;

internal sealed class PivotCacheRecord3 : RecordBase
{
	internal PivotCacheRecord3(Aspose.Cells.Pivot.PivotCache cache)
	{
		RecordType2 = 185;
		Payload = new byte[8];
		Array.Copy(BitConverter.GetBytes(FormatCodeConverter.PivotSourceToCode(cache.SourceType)), 0, Payload, 0, 4);
		if (cache.cgid.GetSourceType() == Aspose.Cells.Pivot.PivotTableSourceType.External && cache.cgid is PivotSourceInfo)
		{
			Array.Copy(BitConverter.GetBytes(((PivotSourceInfo)cache.cgid).CacheIndex), 0, Payload, 4, 4);
		}
	}
}
