/*
 * Builds record 1117 with a 13-byte body. Bytes 0 to 3 stay zero, byte 4 is 1 when ciwo is set,
 * and bytes 5 to 8 and 9 to 12 hold ciwn and ciwp in BitConverter's platform byte order.
 */
using Aspose.Cells;
using System;

internal sealed class WorkbookSettingsRecord : RecordBase
{
	internal WorkbookSettingsRecord(WorkbookSettings settings)
	{
		base.syh = 1117;
		base.syg = new byte[13];
		int offset = 4;
		if (settings.ciwo)
		{
			base.syg[offset] = 1;
		}
		offset++;
		Array.Copy(BitConverter.GetBytes(settings.ciwn), 0, base.syg, offset, 4);
		offset += 4;
		Array.Copy(BitConverter.GetBytes(settings.ciwp), 0, base.syg, offset, 4);
	}
}
