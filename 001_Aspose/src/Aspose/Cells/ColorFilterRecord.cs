/*
 * Sets syh to 168, then SetColorFilterData writes eight syg bytes: the first four from the bytes
 * of ccut(), and byte 4 set to 1 when FilterByFillColor is on.
 */
namespace Aspose.Cells;

internal sealed class ColorFilterRecord : RecordBase
{
	internal ColorFilterRecord()
	{
		syh = 168;
	}

	internal void SetColorFilterData(ColorFilter filter)
	{
		syg = new byte[8];
		System.Array.Copy((System.Array)System.BitConverter.GetBytes(filter.ccut()), 0, (System.Array)syg, 0, 4);
		if (filter.FilterByFillColor)
		{
			syg[4] = 1;
		}
	}
}
