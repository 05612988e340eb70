/*
 * Stores a chart element's layout as strings: a layout mode plus a mode and value for X, Y, width
 * and height. The Apply methods copy it onto a title, plot area, legend, data labels or display
 * unit label. Every value goes through EnumStringConverter.adbd and is applied only when its
 * string is non-null. Modes are compared with table strings: layout mode -301075341 sets
 * IsInnerMode, and a position mode is null, -301075345 or -301075366, with each element type
 * deciding which of these it honours.
 */
using Aspose.Cells.Charts;

internal sealed class ChartElementLayout
{
	//	constructor

	public ChartElementLayout()
	{

	}

	/// <summary>
	/// A missing X or Y passes; the result is false only when a present value converts to below
	/// 0.0, such as an XValue converting to -0.1.
	/// </summary>
	internal bool HasNonNegativeOffsets()
	{
		if (this.XValue != null && EnumStringConverter.adbd(this.XValue) < 0.0)
		{
			return false;
		}
		if (this.YValue != null && EnumStringConverter.adbd(this.YValue) < 0.0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Both modes null or -301075345 apply the values with a false flag and return; both -301075366
	/// apply them with a true flag after ccbe(false); a mixed pair such as X null and Y -301075366
	/// sets nothing except IsInnerMode.
	/// </summary>
	internal void ApplyToTitle(Chart c, Title e)
	{
		if (this.LayoutMode == StringTable.xjd(-301075341))
		{
			e.IsInnerMode = true;
		}
		if (this.XMode == null || this.XMode == StringTable.xjd(-301075345))
		{
			if (this.YMode == null || this.YMode == StringTable.xjd(-301075345))
			{
				//Apply layout only if set
				if (this.XValue != null)
				{
					e.ccaj(EnumStringConverter.adbd(this.XValue));
					e.ccan(false);
					e.ccaj(false);
				}
				if (this.YValue != null)
				{
					e.ccak(EnumStringConverter.adbd(this.YValue));
					e.ccao(false);
					e.ccak(false);
					return;
				}
				return;
			}
		}
		if (this.XMode == StringTable.xjd(-301075366) && this.YMode == StringTable.xjd(-301075366))
		{
			e.ccbe(false);
			if (this.XValue != null)
			{
				e.ccaj(EnumStringConverter.adbd(this.XValue));
				e.ccan(false);
				e.ccaj(true);
			}
			if (this.YValue != null)
			{
				e.ccak(EnumStringConverter.adbd(this.YValue));
				e.ccao(false);
				e.ccak(true);
				return;
			}
		}
	}

	/// <summary>
	/// Without the IsInnerMode layout mode the outer ratio setters are used, otherwise the Inner*
	/// ones; in both cases X and Y apply only under -301075366, and width and height only under
	/// null or -301075345.
	/// </summary>
	internal void ApplyToPlotArea(Chart c)
	{
		PlotArea plotArea = c.PlotArea;
		if (this.LayoutMode != StringTable.xjd(-301075341))
		{
			if (this.XMode == StringTable.xjd(-301075366) && this.XValue != null)
			{
				plotArea.ccaj(EnumStringConverter.adbd(this.XValue));
				plotArea.ccan(false);
				plotArea.ccaj(true);
			}
			if (this.YMode == StringTable.xjd(-301075366) && this.YValue != null)
			{
				plotArea.ccak(EnumStringConverter.adbd(this.YValue));
				plotArea.ccao(false);
				plotArea.ccak(true);
			}
			if (this.WidthMode == null || this.WidthMode == StringTable.xjd(-301075345))
			{
				if (this.WidthValue != null)
				{
					plotArea.WidthRatioToChart = EnumStringConverter.adbd(this.WidthValue);
					plotArea.ccal(false);
				}
			}
			if ((this.HeightMode == null || this.HeightMode == StringTable.xjd(-301075345)) && this.HeightValue != null)
			{
				plotArea.HeightRatioToChart = EnumStringConverter.adbd(this.HeightValue);
				plotArea.ccam(false);
			}
		}
		else
		{
			if (this.XMode == StringTable.xjd(-301075366) && this.XValue != null)
			{
				plotArea.InnerXRatioToChart = EnumStringConverter.adbd(this.XValue);
				plotArea.ccan(false);
				plotArea.ccaj(true);
			}
			if (this.YMode == StringTable.xjd(-301075366) && this.YValue != null)
			{
				plotArea.InnerYRatioToChart = EnumStringConverter.adbd(this.YValue);
				plotArea.ccao(false);
				plotArea.ccak(true);
			}
			if (this.WidthMode == null || this.WidthMode == StringTable.xjd(-301075345))
			{
				if (this.WidthValue != null)
				{
					plotArea.InnerWidthRatioToChart = EnumStringConverter.adbd(this.WidthValue);
					plotArea.ccal(false);
				}
			}
			if (this.HeightMode == null || this.HeightMode == StringTable.xjd(-301075345))
			{
				if (this.HeightValue != null)
				{
					plotArea.InnerHeightRatioToChart = EnumStringConverter.adbd(this.HeightValue);
					plotArea.ccam(false);
				}
			}
		}
		// ORs 24 into the cbwe flags on every call, even when no value was applied; flags of 1
		// become 25.
		c.cbvu((byte)((int)c.cbwe() | 24));
	}

	internal void ApplyToLegend(Chart c, Legend e)
	{
		if (this.LayoutMode == StringTable.xjd(-301075341))
		{
			e.IsInnerMode = true;
		}
		if (this.XMode == StringTable.xjd(-301075366) && this.XValue != null)
		{
			e.ccaj(EnumStringConverter.adbd(this.XValue));
			e.ccan(false);
			e.ccaj(true);
		}
		if (this.YMode == StringTable.xjd(-301075366) && this.YValue != null)
		{
			e.ccak(EnumStringConverter.adbd(this.YValue));
			e.ccao(false);
			e.ccak(true);
		}
		if (this.WidthMode == null || this.WidthMode == StringTable.xjd(-301075345))
		{
			if (this.WidthValue != null)
			{
				e.WidthRatioToChart = EnumStringConverter.adbd(this.WidthValue);
				e.ccal(false);
			}
		}
		else if (this.WidthMode == StringTable.xjd(-301075366) && this.WidthValue != null)
		{
			// Under -301075366 the width value marks an end position, so XRatioToChart, possibly
			// just set above, is subtracted: a value of 0.9 with X at 0.7 gives a width of 0.2.
			e.WidthRatioToChart = EnumStringConverter.adbd(this.WidthValue) - e.XRatioToChart;
			e.ccal(false);
		}

		if (this.HeightMode == null || this.HeightMode == StringTable.xjd(-301075345))
		{
			if (this.HeightValue != null)
			{
				e.HeightRatioToChart = EnumStringConverter.adbd(this.HeightValue);
				e.ccam(false);
			}
		}
		else if (this.HeightMode == StringTable.xjd(-301075366) && this.HeightValue != null)
		{
			e.HeightRatioToChart = EnumStringConverter.adbd(this.HeightValue) - e.YRatioToChart;
			e.ccam(false);
		}
	}

	/// <summary>
	/// Any of the three mode states is accepted; the flag passed to ccaj and ccak is true only for
	/// -301075366, and ccbd(2007) follows each applied value.
	/// </summary>
	internal void ApplyToDataLabels(Chart c, DataLabels e)
	{
		if (this.XMode == null || this.XMode == StringTable.xjd(-301075345) || this.XMode == StringTable.xjd(-301075366))
		{
			if (this.XValue != null)
			{
				e.ccan(EnumStringConverter.adbd(this.XValue));
				e.ccaj(this.XMode == StringTable.xjd(-301075366));
				e.ccbd(2007);
			}
		}
		if (this.YMode == null || this.YMode == StringTable.xjd(-301075345) || this.YMode == StringTable.xjd(-301075366))
		{
			// A YValue equal to table string -301378435 is skipped.
			if (this.YValue != null && this.YValue != StringTable.xjd(-301378435))
			{
				e.ccao(EnumStringConverter.adbd(this.YValue));
				e.ccak(this.YMode == StringTable.xjd(-301075366));
				e.ccbd(2007);
			}
		}
		// The position becomes Moved even when no offset was applied.
		e.ccgd(LabelPositionType.Moved);
	}

	internal void ApplyDataLabelSizes(Chart c, DataLabels e)
	{
		// Sizes ignore WidthMode and HeightMode entirely.
		if (this.WidthValue != null)
		{
			e.ccam(EnumStringConverter.adbd(this.WidthValue));
			e.ccbe(false);
			e.ccal(true);
		}
		if (this.HeightValue != null)
		{
			e.ccal(EnumStringConverter.adbd(this.HeightValue));
			e.ccbe(false);
			e.ccam(true);
		}
	}

	internal void ApplyToDisplayUnitLabel(Chart c, DisplayUnitLabel e)
	{
		if (this.LayoutMode == StringTable.xjd(-301075341))
		{
			e.IsInnerMode = true;
		}
		if (this.XMode == StringTable.xjd(-301075366) && this.XValue != null)
		{
			e.ccaj(EnumStringConverter.adbd(this.XValue));
			e.ccan(false);
			e.ccaj(true);
		}
		if (this.YMode == StringTable.xjd(-301075366) && this.YValue != null)
		{
			e.ccak(EnumStringConverter.adbd(this.YValue));
			e.ccao(false);
			e.ccak(true);
		}
	}

	/// <summary>
	/// Null in any of these fields means the value is absent, and its setter is skipped.
	/// </summary>
	internal string LayoutMode;

	internal string XMode;

	internal string YMode;

	internal string WidthMode;

	internal string HeightMode;

	internal string XValue;

	internal string YValue;

	internal string WidthValue;

	internal string HeightValue;
}
