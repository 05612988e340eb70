/*
 * Stores manual layout values for a chart element as raw strings (target, x, y, w, h and their
 * modes) and applies them to a title, plot area, legend, data labels or display unit label. Each
 * SetDataTo method parses a number with OpenXMLUtil.ParseDouble only when its string is present,
 * writes it as a ratio on the element and clears the matching auto-position flag. An edge mode
 * marks the value as an edge coordinate, while factor or a missing mode marks it as a factor. The
 * targets accept different modes, so one layout can set some fields on one element and none on
 * another.
 */
using Aspose.Cells.Charts;
namespace Aspose.Cells.OpenXML
{
	internal class DataLayout
	{
        internal string LayoutTarget;

        internal string xMode;
        internal string yMode;
        internal string wMode;
        internal string hMode;
        internal string x;
        internal string y;
        internal string w;
        internal string h;

        /// <summary>
        /// Rejects only a negative x or y; missing values and any w or h are accepted, so a layout
        /// with no coordinates counts as valid.
        /// </summary>
        internal bool IsValid()
        {
            if (x != null && OpenXMLUtil.ParseDouble(x) < 0)
                return false;
            if (y != null && OpenXMLUtil.ParseDouble(y) < 0)
                return false;
            return true;
        }
        internal void SetDataToTitle(Chart chart, Title title)
        {
            // An inner target only switches on inner mode; the coordinates below are applied the
            // same way either way.
            if (this.LayoutTarget == "inner")
            {
                title.IsInnerMode = true;
            }
            // Both modes must be factor or absent; a mixed pair such as x edge with y factor
            // matches neither branch and leaves the title unchanged.
            if ((this.xMode == null || this.xMode == "factor") && (this.yMode == null || this.yMode == "factor"))
            {
                if (this.x != null)
                {
                    title.SetInternalXRatioToChart(OpenXMLUtil.ParseDouble(x));
                    title.IsAutoXPos = false;
                    title.IsXEdge = false;
                }
                if (this.y != null)
                {
                    title.SetInternalYRatioToChart(OpenXMLUtil.ParseDouble(y));
                    title.IsAutoYPos = false;
                    title.IsYEdge = false;
                }
            }
            else if (this.xMode == "edge" && this.yMode == "edge")
            {
                // In edge mode the title stops auto-sizing even when x and y are both absent.
                title.IsAutoSize = false;
                if (this.x != null)
                {
                    title.SetInternalXRatioToChart(OpenXMLUtil.ParseDouble(x));
                    title.IsAutoXPos = false;
                    title.IsXEdge = true;
                }
                if (this.y != null)
                {
                    title.SetInternalYRatioToChart(OpenXMLUtil.ParseDouble(y));
                    title.IsAutoYPos = false;
                    title.IsYEdge = true;
                }
            }
        }
        internal void SetDataToPlotArea(Chart chart)
        {
            PlotArea plotArea = chart.PlotArea;
            // The outer layout writes through the X/Y ratio setters and the width/height ratios,
            // while the inner layout writes the separate Inner properties. In both, x and y apply
            // only in edge mode, and w and h only in factor or absent mode.
            if (this.LayoutTarget != "inner")
            {
                if (this.xMode == "edge" && this.x != null)
                {
                    plotArea.SetInternalXRatioToChart(OpenXMLUtil.ParseDouble(this.x));
                    plotArea.IsAutoXPos = false;
                    plotArea.IsXEdge = true;
                }
                if (this.yMode == "edge" && this.y != null)
                {
                    plotArea.SetInternalYRatioToChart(OpenXMLUtil.ParseDouble(this.y));
                    plotArea.IsAutoYPos = false;
                    plotArea.IsYEdge = true;
                }
                if ((this.wMode == null || this.wMode == "factor") && this.w != null)
                {
                    plotArea.WidthRatioToChart = OpenXMLUtil.ParseDouble(this.w);
                    plotArea.IsWEdge = false;
                }
                if ((this.hMode == null || this.hMode == "factor") && this.h != null)
                {
                    plotArea.HeightRatioToChart = OpenXMLUtil.ParseDouble(this.h);
                    plotArea.IsHEdge = false;
                }
            }
            else
            {
                if (this.xMode == "edge" && this.x != null)
                {
                    plotArea.InnerXRatioToChart = OpenXMLUtil.ParseDouble(this.x);
                    plotArea.IsAutoXPos = false;
                    plotArea.IsXEdge = true;
                }
                if (this.yMode == "edge" && this.y != null)
                {
                    plotArea.InnerYRatioToChart = OpenXMLUtil.ParseDouble(this.y);
                    plotArea.IsAutoYPos = false;
                    plotArea.IsYEdge = true;
                }
                if ((this.wMode == null || this.wMode == "factor") && this.w != null)
                {
                    plotArea.InnerWidthRatioToChart = OpenXMLUtil.ParseDouble(this.w);
                    plotArea.IsWEdge = false;
                }
                if ((this.hMode == null || this.hMode == "factor") && this.h != null)
                {
                    plotArea.InnerHeightRatioToChart = OpenXMLUtil.ParseDouble(this.h);
                    plotArea.IsHEdge = false;
                }
            }
            // Bits 0x18 are ORed into Shtprops after either branch, even when no field was
            // applied.
            chart.Shtprops = (byte)(chart.Shtprops | (byte)0x18);
        }
        internal void SetDataToLegend(Chart chart, Legend legend)
        {
            if (this.LayoutTarget == "inner")
            {
                legend.IsInnerMode = true;
            }
            // Unlike the title, the legend takes x and y only in edge mode.
            if (this.xMode == "edge" && this.x != null)
            {
                legend.SetInternalXRatioToChart(OpenXMLUtil.ParseDouble(this.x));
                legend.IsAutoXPos = false;
                legend.IsXEdge = true;
            }
            if (this.yMode == "edge" && this.y != null)
            {
                legend.SetInternalYRatioToChart(OpenXMLUtil.ParseDouble(this.y));
                legend.IsAutoYPos = false;
                legend.IsYEdge = true;
            }
            if ((this.wMode == null || this.wMode == "factor") && this.w != null)
            {
                legend.WidthRatioToChart = OpenXMLUtil.ParseDouble(this.w);
                legend.IsWEdge = false;
            }
            else if (this.wMode == "edge" && this.w != null)
            {
                // An edge width is a right-edge coordinate, so the left ratio is subtracted: w 0.9
                // with XRatioToChart 0.7 gives a width ratio of 0.2. XRatioToChart is read after x
                // may have been set above, so the order of these steps matters. The stored value
                // is a size, so IsWEdge stays false.
                legend.WidthRatioToChart = OpenXMLUtil.ParseDouble(this.w) - legend.XRatioToChart;
                legend.IsWEdge = false;
            }
            if ((this.hMode == null || this.hMode == "factor") && this.h != null)
            {
                legend.HeightRatioToChart = OpenXMLUtil.ParseDouble(this.h);
                legend.IsHEdge = false;
            }
            else if (this.hMode == "edge" && this.h != null)
            {
                // Same subtraction for height: h 0.8 with YRatioToChart 0.5 gives 0.3.
                legend.HeightRatioToChart = OpenXMLUtil.ParseDouble(this.h) - legend.YRatioToChart;
                legend.IsHEdge = false;
            }
        }

        internal void SetDataToDataLabels(Chart chart, DataLabels label)
        {
            // All three modes are accepted for offsets; IsXEdge records whether the mode was edge,
            // and any applied offset sets OffsetPosType to 2007.
            if ((this.xMode == null || this.xMode == "factor" || this.xMode == "edge") && x != null)
            {
                label.OffsetXRatioToChart = OpenXMLUtil.ParseDouble(x);
                label.IsXEdge = (this.xMode == "edge");
                label.OffsetPosType = 2007;
            }
            // A y of "-" is skipped as if absent, so only the x offset, if any, is applied.
            if ((this.yMode == null || this.yMode == "factor" || this.yMode == "edge") && y != null && y != "-")
            {
                label.OffsetYRatioToChart = OpenXMLUtil.ParseDouble(y);
                label.IsYEdge = (this.yMode == "edge");
                label.OffsetPosType = 2007;
            }
            // The label position becomes Moved on every call, even when neither offset was set.
            label.SetInternalLabelPosition(LabelPositionType.Moved);
        }
        internal void SetDataToDataLabelsExt(Chart chart, DataLabels label)
        {
            // Width and height apply whatever their modes, are always flagged as edge values, and
            // turn auto size off.
            if (w != null)
            {
                label.SetInternalwidthRatioToChart(OpenXMLUtil.ParseDouble(w));
                label.IsAutoSize = false;
                label.IsWEdge = true;
            }
            if (h != null)
            {
                label.SetInternalHeightRatioToChart(OpenXMLUtil.ParseDouble(h));
                label.IsAutoSize = false;
                label.IsHEdge = true;
            }
        }

        internal void SetDataToDisplayUnitLabel(Chart chart, DisplayUnitLabel displayUnitLabel)
        {
            // Only x and y in edge mode are used for this element; w and h are ignored.
            if (this.LayoutTarget == "inner")
            {
                displayUnitLabel.IsInnerMode = true;
            }
            if (this.xMode == "edge" && this.x != null)
            {
                displayUnitLabel.SetInternalXRatioToChart(OpenXMLUtil.ParseDouble(this.x));
                displayUnitLabel.IsAutoXPos = false;
                displayUnitLabel.IsXEdge = true;
            }
            if (this.yMode == "edge" && this.y != null)
            {
                displayUnitLabel.SetInternalYRatioToChart(OpenXMLUtil.ParseDouble(this.y));
                displayUnitLabel.IsAutoYPos = false;
                displayUnitLabel.IsYEdge = true;
            }
        }
	}
}
