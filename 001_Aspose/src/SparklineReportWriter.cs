/*
 * Writes a worksheet's sparkline groups as XML through an XmlStreamWriter. An outer Sparklines
 * element holds one SparklineGroup per group, each with its settings as attributes and then a
 * nested Sparklines list holding one Sparkline element per sparkline. Nothing is written when the
 * worksheet has no groups. All of a group's attributes are written before WriteSparklineItems
 * opens child elements. Every WriteSimpleElement is paired with a WriteFullEndElement, which keeps
 * the nesting balanced.
 */
using System;

using Aspose.Cells;
using Aspose.Cells.Charts;

internal sealed class SparklineReportWriter
{
	internal SparklineReportWriter(Worksheet worksheet, XmlStreamWriter writer)
	{
		this.worksheet = worksheet;
		this.writer = writer;
	}

	internal void WriteSparklines()
	{
		SparklineGroupCollection sparklineGroupCollection = this.worksheet.RawSparklineGroups;
		if (sparklineGroupCollection == null || sparklineGroupCollection.Count == 0)
		{
			return;
		}
		this.writer.WriteSimpleElement("Sparklines");
		foreach (SparklineGroup sparklineGroup in sparklineGroupCollection)
		{
			this.writer.WriteSimpleElement("SparklineGroup");
			this.writer.WriteEscapedAttribute("useDefaultAttributes", "false");
			this.writer.WriteEscapedAttribute("SparklineType", FormatSparklineType(sparklineGroup.Type));
			this.writer.WriteEscapedAttribute("VerticalAxisMinValueType", EnumStringConverter.FormatAxisMinMaxType(sparklineGroup.VerticalAxisMinValueType));
			this.writer.WriteEscapedAttribute("VerticalAxisMaxValueType", EnumStringConverter.FormatAxisMinMaxType(sparklineGroup.VerticalAxisMaxValueType));
			// Explicit axis bounds are written only for the Custom type; other types carry no
			// value.
			if (sparklineGroup.VerticalAxisMaxValueType == SparklineAxisMinMaxType.Custom)
			{
				this.writer.WriteEscapedAttribute("VerticalAxisMaxValue", NumberFormatter.FormatDouble(sparklineGroup.CustomMaxValue));
			}
			if (sparklineGroup.VerticalAxisMinValueType == SparklineAxisMinMaxType.Custom)
			{
				this.writer.WriteEscapedAttribute("VerticalAxisMinValue", NumberFormatter.FormatDouble(sparklineGroup.CustomMinValue));
			}
			if (sparklineGroup.Type == SparklineType.Line)
			{
				// Only line groups get a weight, with a pt unit appended to the formatted number.
				this.writer.WriteEscapedAttribute("LineWeight", NumberFormatter.FormatDouble(sparklineGroup.LineWeight) + "pt");
			}
			if (sparklineGroup.HorizontalAxisDateRange != null)
			{
				// Only the presence of a date range is recorded, as a flag; the range itself is
				// not written.
				this.writer.WriteEscapedAttribute("UseShowHorizontalAxisDateSpan", "true");
			}
			// NotPlotted is treated as the default and left out. This matches FormatEmptyCellsType,
			// where NotPlotted maps to Default.
			if (sparklineGroup.PlotEmptyCellsType != PlotEmptyCellsType.NotPlotted)
			{
				this.writer.WriteEscapedAttribute("PlotEmptyCellsType", FormatEmptyCellsType(sparklineGroup.PlotEmptyCellsType));
			}
			// Markers are written only for line groups, even if ShowMarkers is set on another
			// type.
			if (sparklineGroup.Type == SparklineType.Line && sparklineGroup.ShowMarkers)
			{
				this.writer.WriteEscapedAttribute("ShowMarkers", "true");
			}
			// Each flag from here on appears only when true; a false value is shown by leaving the
			// attribute out.
			if (sparklineGroup.ShowHighPoint)
			{
				this.writer.WriteEscapedAttribute("ShowHighPoint", "true");
			}
			if (sparklineGroup.ShowLowPoint)
			{
				this.writer.WriteEscapedAttribute("ShowLowPoint", "true");
			}
			if (sparklineGroup.ShowFirstPoint)
			{
				this.writer.WriteEscapedAttribute("ShowFirstPoint", "true");
			}
			if (sparklineGroup.ShowLastPoint)
			{
				this.writer.WriteEscapedAttribute("ShowLastPoint", "true");
			}
			if (sparklineGroup.ShowNegativePoints)
			{
				this.writer.WriteEscapedAttribute("ShowNegativePoints", "true");
			}
			if (sparklineGroup.ShowHorizontalAxis)
			{
				this.writer.WriteEscapedAttribute("ShowHorizontalAxis", "true");
			}
			if (sparklineGroup.DisplayHidden)
			{
				this.writer.WriteEscapedAttribute("DisplayHidden", "true");
			}
			if (sparklineGroup.PlotRightToLeft)
			{
				this.writer.WriteEscapedAttribute("PlotRightToLeft", "true");
			}
			// Colours are written only when they differ from the default. Several attribute names
			// differ from the property names, such as AxisColor for HorizontalAxisColor and
			// FirstMarkerColor for FirstPointColor.
			if (!sparklineGroup.SeriesColor.IsDefault())
			{
				this.writer.WriteEscapedAttribute("SeriesColor", ConversionHelper.ColorToRgbaString(sparklineGroup.SeriesColor.Color));
			}
			if (!sparklineGroup.NegativePointsColor.IsDefault())
			{
				this.writer.WriteEscapedAttribute("NegativePointsColor", ConversionHelper.ColorToRgbaString(sparklineGroup.NegativePointsColor.Color));
			}
			if (!sparklineGroup.HorizontalAxisColor.IsDefault())
			{
				this.writer.WriteEscapedAttribute("AxisColor", ConversionHelper.ColorToRgbaString(sparklineGroup.HorizontalAxisColor.Color));
			}
			if (!sparklineGroup.MarkersColor.IsDefault())
			{
				this.writer.WriteEscapedAttribute("MarkersColor", ConversionHelper.ColorToRgbaString(sparklineGroup.MarkersColor.Color));
			}
			if (!sparklineGroup.FirstPointColor.IsDefault())
			{
				this.writer.WriteEscapedAttribute("FirstMarkerColor", ConversionHelper.ColorToRgbaString(sparklineGroup.FirstPointColor.Color));
			}
			if (!sparklineGroup.LastPointColor.IsDefault())
			{
				this.writer.WriteEscapedAttribute("LastMarkerColor", ConversionHelper.ColorToRgbaString(sparklineGroup.LastPointColor.Color));
			}
			if (!sparklineGroup.HighPointColor.IsDefault())
			{
				this.writer.WriteEscapedAttribute("HighMarkerColor", ConversionHelper.ColorToRgbaString(sparklineGroup.HighPointColor.Color));
			}
			if (!sparklineGroup.LowPointColor.IsDefault())
			{
				this.writer.WriteEscapedAttribute("LowMarkerColor", ConversionHelper.ColorToRgbaString(sparklineGroup.LowPointColor.Color));
			}
			// Called after every group attribute, so the items become child elements of this
			// group.
			this.WriteSparklineItems(sparklineGroup.Sparklines);
			this.writer.WriteFullEndElement();
		}
		this.writer.WriteFullEndElement();
	}

	private void WriteSparklineItems(SparklineCollection c)
	{
		this.writer.WriteSimpleElement("Sparklines");
		foreach (Sparkline sparkline in c)
		{
			this.writer.WriteSimpleElement("Sparkline");
			// Joins the sheet name and the cell name; for example, zero-based row 2, column 1 on
			// Sheet1 gives Sheet1!B3.
			this.writer.WriteEscapedAttribute("Location", this.worksheet.Name + "!" + CellsHelper.CellIndexToName(sparkline.Row, sparkline.Column));
			// A leading quote is added before the range is resolved, and the attribute is skipped
			// when the result is null or empty.
			string sparklineRangeOutText = ChartXmlWriter2.ResolveSheetReference("'" + sparkline.DataRange);
			if (!string.IsNullOrEmpty(sparklineRangeOutText))
			{
				this.writer.WriteEscapedAttribute("DataRange", sparklineRangeOutText);
			}
			this.writer.WriteFullEndElement();
		}
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Interpolated maps to InAsConnect; Zero and any unlisted value both map to AsZero.
	/// </summary>
	internal static string FormatEmptyCellsType(PlotEmptyCellsType c)
	{
		switch (c)
		{
		case PlotEmptyCellsType.NotPlotted:
			return "Default";
		case PlotEmptyCellsType.Zero:
			return "AsZero";
		case PlotEmptyCellsType.Interpolated:
			return "InAsConnect";
		default:
			return "AsZero";
		}
	}

	/// <summary>
	/// Unlisted types fall back to the same text as Line.
	/// </summary>
	internal static string FormatSparklineType(SparklineType c)
	{
		switch (c)
		{
		case SparklineType.Line:
			return "Line";
		case SparklineType.Column:
			return "Column";
		case SparklineType.Stacked:
			return "Stacked";
		default:
			return "Line";
		}
	}

	private Worksheet worksheet;

	private XmlStreamWriter writer;
}
