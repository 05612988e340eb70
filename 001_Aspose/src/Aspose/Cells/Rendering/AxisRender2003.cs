/*
 * Builds an axis with its line, area, major and minor grid lines, title, tick labels and display
 * unit, and gives each one typed access. IsAutoCategoryLabel reports whether the category labels
 * must be generated, because the series collection supplies none for this axis. The Log properties
 * return each scale value (maximum, minimum, crossing point, major and minor unit) on the axis's
 * own scale: passed through UtilDrawing.GetLogValue when the axis is logarithmic, or unchanged
 * when it is not.
 */
using System.Drawing;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering.Util;
using StringAlignment = System.Drawing.StringAlignment;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Represents an axis of the chart.
    /// </summary>
    class AxisRender2003 : AxisRender
    {
        /// <summary>
        /// The casts to ChartRender2003 throw InvalidCastException if another ChartRender subtype
        /// is passed. The chart is still accepted as a plain ChartRender for the base class.
        /// </summary>
        internal AxisRender2003(ChartRender chart, AxisTypeChart axisType):base(chart, axisType)
        {
            axisLine = new LineRender2003(chart);
            area = new AreaRender2003((ChartRender2003)chart);
            majorGridLines = new LineRender2003(chart);
            minorGridLines = new LineRender2003(chart);
            // Called only after both grid-line renderers exist, because it sets up those objects.
            InitGridLines();
            title = new TitleRender2003((ChartRender2003)chart, this, AreaParentTypeChart.AxisTitle);
            tickLabels = new TickLabelsRender2003(this);
            displayUnit = new DisplayUnitRender2003((ChartRender2003)chart, this, AreaParentTypeChart.DisplayUnit);
        }

        /// <summary>
        /// Each typed accessor casts a base-class field that the constructor filled with its 2003
        /// subtype.
        /// </summary>
        internal ChartRender2003 Chart => (ChartRender2003)chart;

        internal LineRender2003 AxisLineInternal => (LineRender2003)axisLine;

        internal AreaRender2003 AreaInternal => (AreaRender2003)area;

        internal LineRender2003 MajorGridLinesInternal => (LineRender2003)majorGridLines;

        internal LineRender2003 MinorGridLinesInternal => (LineRender2003)minorGridLines;

        internal TickLabelsRender2003 TickLabelsInternal => (TickLabelsRender2003)tickLabels;

        internal TitleRender2003 TitleInternal => (TitleRender2003)title;

        internal DisplayUnitRender2003 DisplayUnitInternal => (DisplayUnitRender2003)displayUnit;

        /// <summary>
        /// For X this is false only when the series collection has category labels; for X2 only
        /// when it has second-category labels. Every other axis type, the Y axes included, always
        /// gets true.
        /// </summary>
        internal bool IsAutoCategoryLabel
        {
            get
            {
                if (AxisType == AxisTypeChart.X)
                {
                    if (chart.NSeries.CategoryLabelsInternal.Count != 0)
                    {
                        return false;
                    }
                }
                else
                    if (AxisType == AxisTypeChart.X2)
                    {
                        if (chart.NSeries.Category2LabelsInternal.Count != 0)
                        {
                            return false;
                        }
                    }
                return true;
            }
        }


        /// <summary>
        /// Each Log property follows the same pattern. On a logarithmic axis the raw value goes
        /// through UtilDrawing.GetLogValue, so limits, crossing point and units can be compared on
        /// one transformed scale; on any other axis the raw value is returned.
        /// </summary>
        internal override double LogMaxValue
        {
            get
            {
                if (IsLogarithmic)
                {
                    return UtilDrawing.GetLogValue(MaxValue);
                }
                else
                {
                    return MaxValue;
                }
            }
        }

        internal override double LogMinValue
        {
            get
            {
                if (IsLogarithmic)
                {
                    return UtilDrawing.GetLogValue(MinValue);
                }
                else
                {
                    return MinValue;
                }
            }
        }

        internal override double LogCrossAt
        {
            get
            {
                if (IsLogarithmic)
                {
                    return UtilDrawing.GetLogValue(CrossAt);
                }
                else
                {
                    return CrossAt;
                }
            }
        }

        internal override double LogMajorUnit
        {
            get
            {
                if (IsLogarithmic)
                {
                    return UtilDrawing.GetLogValue(MajorUnit);
                }
                else
                {
                    return MajorUnit;
                }
            }
        }

        internal override double LogMinorUnit
        {
            get
            {
                if (IsLogarithmic)
                {
                    return UtilDrawing.GetLogValue(MinorUnit);
                }
                else
                {
                    return MinorUnit;
                }
            }
        }
    }
}
