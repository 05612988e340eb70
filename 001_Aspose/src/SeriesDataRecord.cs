/*
 * Sets syh to 1026 and builds a 12-byte payload with the abby and Rules lengths at offsets 4 and
 * 8.
 */
using System;

internal sealed class SeriesDataRecord : RecordBase
{
	internal SeriesDataRecord(CacheFieldDataItem ptgAttr)
	{
		syh = 1026;
		syg = new byte[12];
		Array.Copy(BitConverter.GetBytes(ptgAttr.abby.Length), 0, syg, 4, 4);
		Array.Copy(BitConverter.GetBytes(ptgAttr.Rules.Length), 0, syg, 8, 4);
	}
}
