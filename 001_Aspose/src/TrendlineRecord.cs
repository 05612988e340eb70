/*
 * Fills a 28-byte tagged record from a chart Trendline: type code, order or period, intercept,
 * display flags, and forward and backward values.
 */
using System;
using Aspose.Cells.Charts;

internal sealed class TrendlineRecord : TaggedBlock
{
	internal TrendlineRecord()
	{
		SetTag(4171);
		SetSize(28);
		Data = new byte[28];
	}

	/// <summary>
	/// Types outside the switch leave byte 0 as the constructor's zero.
	/// </summary>
	internal void ApplyTrendline(Trendline trendline)
	{
		Data[1] = 1;
		switch (trendline.Type)
		{
		case TrendlineType.Exponential:
			Data[0] = 1;
			break;
		case TrendlineType.Logarithmic:
			Data[0] = 2;
			break;
		case TrendlineType.MovingAverage:
			Data[0] = 4;
			// Period and Order are cast to byte, so values above 255 wrap.
			Data[1] = (byte)trendline.Period;
			break;
		case TrendlineType.Polynomial:
			Data[1] = (byte)trendline.Order;
			break;
		case TrendlineType.Power:
			Data[0] = 3;
			break;
		}
		// Doubles use BitConverter's machine byte order: Intercept at 2-9, Forward at 12-19,
		// Backward at 20-27.
		Array.Copy(BitConverter.GetBytes(trendline.Intercept), 0, Data, 2, 8);
		if (!trendline.ccsw())
		{
			for (int i = 2; i < 6; i++)
			{
				Data[i] = byte.MaxValue;
			}
			Data[7] = 1;
			Data[8] = byte.MaxValue;
			Data[9] = byte.MaxValue;
		}
		if (trendline.DisplayEquation)
		{
			Data[10] = 1;
		}
		if (trendline.DisplayRSquared)
		{
			Data[11] = 1;
		}
		Array.Copy(BitConverter.GetBytes(trendline.Forward), 0, Data, 12, 8);
		Array.Copy(BitConverter.GetBytes(trendline.Backward), 0, Data, 20, 8);
	}
}
