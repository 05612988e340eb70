/*
 * Builds a fixed 14-byte tagged record for a chart error bar. The constructor sets the tag and
 * size and allocates a zero-filled payload, and Initialize then fills it from an ErrorBar. Byte 0
 * holds the direction combined with plus or other display, byte 1 a type code, byte 2 the marker
 * flag, bytes 4–11 the amount, and bytes 12–13 a count.
 */
using System;
using Aspose.Cells.Charts;
internal sealed class ErrorBarRecord : TaggedBlock
{
	public ErrorBarRecord()
	{
		SetTag((short)4187);
		SetSize((short)14);
		Data = new byte[14];
	}

	internal void Initialize(ErrorBar errorBar)
	{
		if (errorBar.IsVertical())
		{
			if (errorBar.DisplayType == ErrorBarDisplayType.Plus)
			{
				Data[0] = 3;
			}
			else
			{
				Data[0] = 4;
			}
		}
		else if (errorBar.DisplayType == ErrorBarDisplayType.Plus)
		{
			Data[0] = 1;
		}
		else
		{
			Data[0] = 2;
		}
		// Any type not listed leaves byte 1 unchanged, which is 0 on a freshly constructed record.
		switch (errorBar.Type)
		{
		case ErrorBarType.Percent:
			Data[1] = 1;
			break;
		case ErrorBarType.FixedValue:
			Data[1] = 2;
			break;
		case ErrorBarType.StError:
			Data[1] = 5;
			break;
		case ErrorBarType.StDev:
			Data[1] = 3;
			break;
		case ErrorBarType.Custom:
			Data[1] = 4;
			break;
		}
		if (errorBar.ShowMarkerTTop)
		{
			Data[2] = 1;
		}
		Data[3] = 1;
		Array.Copy(BitConverter.GetBytes(errorBar.Amount), 0, Data, 4, 8);
		// For Custom bars, bytes 12–13 take the value count of the plus or minus source, chosen by
		// display type; a null source leaves them unchanged.
		if (errorBar.Type == ErrorBarType.Custom)
		{
			ChartSeriesSource source = null;
			if (errorBar.DisplayType == ErrorBarDisplayType.Plus)
			{
				source = errorBar.GetPlusValues();
			}
			else
			{
				source = errorBar.GetMinusValues();
			}
			if (source != null)
			{
				Array.Copy(BitConverter.GetBytes((ushort)source.CountValues()), 0, Data, 12, 2);
			}
		}
		else
		{
			Data[12] = 1;
		}
	}
}
