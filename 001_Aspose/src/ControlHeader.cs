/*
 * Builds a record of type 534 with a six-byte payload. Bytes 0–1 come from source.bmuv() and bytes
 * 2–3 from bmus.abkj; skipIds leaves all four zero. Byte 4 carries flag bits 1, 2 and 4.
 */
using System;

internal sealed class ControlHeader : RecordBase
{
	internal ControlHeader(HeaderFooter2 source, bool skipIds)
	{
		syh = 534;
		syg = new byte[6];
		if (!skipIds)
		{
			Array.Copy(BitConverter.GetBytes(source.bmuv()), 0, syg, 0, 2);
			if (source.bmus != null && source.bmus.abkj != null)
			{
				Array.Copy(source.bmus.abkj, 0, syg, 2, 2);
			}
		}
		if (source.bmun)
		{
			syg[4] |= 1;
		}
		if (source.bmum)
		{
			syg[4] |= 2;
		}
		if (source.bmuo)
		{
			syg[4] |= 4;
		}
	}
}
