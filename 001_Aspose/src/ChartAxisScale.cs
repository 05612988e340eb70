/*
 * Holds the layout data for a chart axis. The constructor builds its fill, brush, label, text and
 * grid format objects. The LogBase property and the two conversion methods move values between
 * linear and logarithmic space when m_IsLogScale is set. The remaining fields carry label and tick
 * sizes, a linked scale, and flags for smoothing, reversal and overlap.
 */
using System;
using System.Drawing;
using Aspose.Cells;

internal sealed class ChartAxisScale : AxisLayoutData
{
	internal Size[] labelSizes;
	internal bool isSmoothed;
	internal bool isReversed;
	internal ChartAxisScale linkedScale;
	internal bool hasOverlap;
	internal Size[] tickSizes;
	internal Size maxLabelSize = Size.Empty;

	/// <summary>
	/// InitDefaults is called after the four fill and brush formats exist but before the label,
	/// text and grid formats are built, so moving the call changes which format objects exist when
	/// it runs.
	/// </summary>
	internal ChartAxisScale(ChartElement oSheet, AxisKind5 vctype, BrushKind type)
		: base(oSheet, vctype)
	{
		m_FormatOne = new FillFormat3(oSheet, type);
		m_FormatTwo = new BrushFactory3((ChartTitle)oSheet, this, ElementKind2.Brush);
		m_FormatThree = new FillFormat3(oSheet, BrushKind.Major);
		m_FormatFour = new FillFormat3(oSheet, BrushKind.Minor);
		InitDefaults();
		m_LabelFormat = new RotatedTextRenderer((ChartTitle)oSheet, this, ElementKind2.RotatedText, BrushKind.Label);
		m_TextFormat = new ShapeTextFormat(this);
		m_GridFormat = new ChartLayoutAdjuster((ChartTitle)oSheet, this, ElementKind2.Layout);
	}
	internal ChartTitle GetBaseObject()
	{
		return (ChartTitle)m_BaseObject;
	}
	internal FillFormat3 GetFormatOne()
	{
		return (FillFormat3)m_FormatOne;
	}
	internal BrushFactory3 GetFormatTwo()
	{
		return (BrushFactory3)m_FormatTwo;
	}
	internal FillFormat3 GetFormatThree()
	{
		return (FillFormat3)m_FormatThree;
	}
	internal FillFormat3 GetFormatFour()
	{
		return (FillFormat3)m_FormatFour;
	}
	internal ShapeTextFormat GetTextFormat()
	{
		return (ShapeTextFormat)m_TextFormat;
	}
	internal RotatedTextRenderer GetLabelFormat()
	{
		return (RotatedTextRenderer)m_LabelFormat;
	}
	internal ChartLayoutAdjuster GetGridFormat()
	{
		return (ChartLayoutAdjuster)m_GridFormat;
	}
	public override double LogBase
	{
		get
		{
			return m_LogBase;
		}

		set
		{
			// Accepted bases run from 2 to 1000 inclusive; anything else throws a CellsException
			// before the stored base changes.
			if (value < 2 || value > 1000)
			{
				throw new CellsException(ExceptionType.Chart, "Invalid Skip Labels For Category Axis");
			}
			// Values with more than one significant decimal digit are rounded to two places; past
			// two, the rounded value is cut to one decimal unless it is whole.
			int decpoint = DrawingUtils.GetSignificantDigits(value);
			//We take max 2 decimal points
			if (decpoint > 1)
			{
				double tempval = System.Math.Round(value, 2);

				// Example: with decpoint 3, 2.456 rounds to 2.46, which is not whole, so it is
				// truncated to 2.4; with decpoint 2 the rounded value is stored as is.
				if (decpoint == 2 || tempval == System.Math.Floor(tempval))
				{
					m_LogBase = tempval;
					return;
				}
				//So, We have taken 3 digit
				//So, We will decrease its 1 digit
				m_LogBase = (double)(System.Math.Truncate((decimal)tempval * 10) / 10);
			}
			else
			{
				m_LogBase = value;
			}
		}

	}
	/// <summary>
	/// When log scale is off, this method and ToLinearValue return their input unchanged, so
	/// callers can convert values without checking the flag first.
	/// </summary>
	internal double ToLogValue(double y)
	{
		if (!m_IsLogScale)
			return y;
		return ComputeLog(y);
	}
	/// <summary>
	/// Maps back by raising LogBase to x; with base 10, x = 2 gives 100.
	/// </summary>
	internal double ToLinearValue(double x)
	{
		if (!m_IsLogScale)
			return x;
		return System.Math.Pow(this.LogBase, x);
	}
}
