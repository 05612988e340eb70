/*
 * 2007-style axis renderer that builds its line, area, gridline, title, tick-label and
 * display-unit renderers in the constructor and exposes them cast to their 2007 types. It also
 * checks and rounds the logarithmic base and maps values into and out of log space.
 */
using Aspose.Cells.Charts;

namespace Aspose.Cells.Rendering
{
	internal class AxisRender2007 : AxisRender
	{
		internal System.Drawing.Size[] ScaleSizes;

		internal System.Drawing.Size[] ScaleWrapSizes;

		internal bool IsBarCombineScatter = false;

		internal bool IsAddUnit = false;

		internal System.Drawing.Size AxisSize = System.Drawing.Size.Empty;

		internal AxisRender2007 OneSideAxis = null;

		internal bool IsTextCategory = false;

		/// <summary>
		/// The constructor already casts chart to ChartRender2007 and creates every sub-renderer as
		/// its 2007 type, and these accessors rely on that.
		/// </summary>
		internal ChartRender2007 Chart => (ChartRender2007)(object)chart;

		internal LineRender2007 AxisLineInternal => (LineRender2007)(object)axisLine;

		internal AreaRender2007 AreaInternal => (AreaRender2007)(object)area;

		internal LineRender2007 MajorGridLinesInternal => (LineRender2007)(object)majorGridLines;

		internal LineRender2007 MinorGridLinesInternal => (LineRender2007)(object)minorGridLines;

		internal TickLabelsRender2007 TickLabelsInternal => (TickLabelsRender2007)(object)tickLabels;

		internal TitleRender2007 TitleInternal => (TitleRender2007)(object)title;

		internal DisplayUnitRender2007 DisplayUnitInternal => (DisplayUnitRender2007)(object)displayUnit;

		/// <summary>
		/// Once GetDecuple exceeds 1, the value is rounded to two decimals. Above 2, a fractional
		/// rounded value is also cut to one decimal, e.g. 123.46 becomes 123.4.
		/// </summary>
		public override double LogBase
		{
			get
			{
				return logBase;
			}
			set
			{
				// Bases from 2 to 1000 inclusive are accepted; anything else throws
				// CellsException.
				if (value < 2.0 || value > 1000.0)
				{
					throw new CellsException(ExceptionType.Chart, "Logarithmic Scale Base must between 2 to 1000");
				}
				int decuple = UtilDrawing.GetDecuple(value);
				if (decuple > 1)
				{
					double roundedValue = System.Math.Round(value, 2);
					if (decuple <= 2 || roundedValue == System.Math.Floor(roundedValue))
					{
						logBase = roundedValue;
					}
					else
					{
						// The cut to one decimal is done in decimal so that multiplying by 10 and
						// truncating do not pick up binary floating-point error.
						logBase = (double)(System.Math.Truncate((decimal)roundedValue * 10) / 10);
					}
				}
				else
				{
					logBase = value;
				}
			}
		}

		internal AxisRender2007(ChartRender chart, AxisTypeChart axisType, LineParentTypeChart _lineParentTypeChart)
			: base(chart, axisType)
		{
			// The axis line takes the caller's line parent type, while the gridlines use fixed
			// major and minor types.
			axisLine = new LineRender2007(chart, _lineParentTypeChart);
			area = new AreaRender2007((ChartRender2007)(object)chart, this, AreaParentTypeChart.Axis);
			majorGridLines = new LineRender2007(chart, LineParentTypeChart.MajorGridLine);
			minorGridLines = new LineRender2007(chart, LineParentTypeChart.MinorGridLine);
			// InitGridLines runs only after both gridline renderers exist.
			InitGridLines();
			title = new TitleRender2007((ChartRender2007)(object)chart, this, AreaParentTypeChart.AxisTitle, LineParentTypeChart.AxisTitle);
			tickLabels = new TickLabelsRender2007(this);
			displayUnit = new DisplayUnitRender2007((ChartRender2007)(object)chart, this, AreaParentTypeChart.DisplayUnit);
		}

		/// <summary>
		/// Linear axes return d unchanged; logarithmic axes defer to GetLogValue.
		/// </summary>
		internal double GetLogValueAnyCase(double d)
		{
			if (!isLogarithmic)
			{
				return d;
			}
			return GetLogValue(d);
		}

		/// <summary>
		/// Inverse of the log mapping: LogBase raised to d, so base 10 with d 2 gives 100.
		/// </summary>
		internal double GetPowerValueAnyCase(double d)
		{
			if (!isLogarithmic)
			{
				return d;
			}
			return System.Math.Pow(LogBase, d);
		}
	}
}
