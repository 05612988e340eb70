/*
 * Reads sparkline groups from worksheet XML with a forward-only token reader, adding each group to
 * the worksheet and each sparkline to its group. LoadSparklines hands each sparklineGroup element
 * to LoadSparklineGroup, which reads attributes into group settings, then descends into sparklines
 * and sparkline elements; unknown elements are skipped whole. Each loader skips an empty element
 * first, and after reading attributes calls ResetToRoot before Read steps into children. The
 * static parsers map attribute text to enum values with a fallback for unknown text.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;

internal sealed class SparklineReader
{
	private WorkbookContext2 context;
	private Worksheet worksheet;
	private XmlTokenReader reader;
	internal SparklineReader(WorkbookContext2 context, Worksheet worksheet, XmlTokenReader reader)
	{
		this.context = context;
		this.worksheet = worksheet;
		this.reader = reader;
	}
	internal void LoadSparklines()
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == "sparklineGroup")
			{
				LoadSparklineGroup();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Unknown or null text gives Line, matching the default LoadSparklineGroup sets before reading
	/// attributes.
	/// </summary>
	internal static SparklineType ParseSparklineType(string value)
	{
		if (!(value == "column"))
		{
			if (value == "stacked")
			{
				return SparklineType.Stacked;
			}
			return SparklineType.Line;
		}
		return SparklineType.Column;
	}

	/// <summary>
	/// Any other text, including null, gives Zero, the same as the explicit zero value and the
	/// group default.
	/// </summary>
	internal static PlotEmptyCellsType ParsePlotEmptyCells(string value)
	{
		return value switch
		{
			"gap" => PlotEmptyCellsType.NotPlotted, 
			"zero" => PlotEmptyCellsType.Zero, 
			"span" => PlotEmptyCellsType.Interpolated, 
			_ => PlotEmptyCellsType.Zero, 
		};
	}

	/// <summary>
	/// Unknown text falls back to AutoIndividual.
	/// </summary>
	internal static SparklineAxisMinMaxType ParseAxisMinMax(string value)
	{
		if (!(value == "group"))
		{
			if (value == "custom")
			{
				return SparklineAxisMinMaxType.Custom;
			}
			return SparklineAxisMinMaxType.AutoIndividual;
		}
		return SparklineAxisMinMaxType.Group;
	}

	private void LoadSparklineGroup()
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		// The group joins the worksheet's collection before its attributes are read, so it is
		// registered even when it holds no sparklines.
		SparklineGroup group = new SparklineGroup(worksheet.cjam());
		worksheet.ciyk.ccql(group);
		// Applied before attributes, so absent attributes leave Line and Zero.
		group.Type = SparklineType.Line;
		group.PlotEmptyCellsType = PlotEmptyCellsType.Zero;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				switch (reader.GetQualifiedName())
				{
				case "displayEmptyCellsAs":
					group.PlotEmptyCellsType = ParsePlotEmptyCells(reader.ReadValueString());
					break;
				case "high":
					group.ShowHighPoint = reader.ReadValueBool(false);
					break;
				case "low":
					group.ShowLowPoint = reader.ReadValueBool(false);
					break;
				case "first":
					group.ShowFirstPoint = reader.ReadValueBool(false);
					break;
				case "last":
					group.ShowLastPoint = reader.ReadValueBool(false);
					break;
				case "markers":
					group.ShowMarkers = reader.ReadValueBool(false);
					break;
				case "negative":
					group.ShowNegativePoints = reader.ReadValueBool(false);
					break;
				case "displayHidden":
					group.DisplayHidden = reader.ReadValueBool(false);
					break;
				case "displayXAxis":
					group.ShowHorizontalAxis = reader.ReadValueBool(false);
					break;
				case "lineWeight":
					// Converted to points using the cells DPI.
					group.LineWeight = ConversionHelper.ParseLengthToPoints(CellsHelper.DPI, reader.ReadValueString());
					break;
				case "manualMax":
					group.ccpz = reader.ReadValueDouble(0d);
					break;
				case "manualMin":
					group.ccqa = reader.ReadValueDouble(0d);
					break;
				case "maxAxisType":
					group.VerticalAxisMaxValueType = ParseAxisMinMax(reader.GetValue());
					break;
				case "minAxisType":
					group.VerticalAxisMinValueType = ParseAxisMinMax(reader.GetValue());
					break;
				case "rightToLeft":
					group.PlotRightToLeft = reader.ReadValueBool(false);
					break;
				case "type":
					group.Type = ParseSparklineType(reader.GetValue());
					break;
				case "colorAxis":
					// Each color attribute becomes an RGB CellsColor bound to the workbook, built
					// from the parsed color's ARGB value.
					group.HorizontalAxisColor = new CellsColor(context.workbook, new CellColor2(false, ColorType.RGB, ConversionHelper.ParseColor(reader.ReadValueString()).ToArgb()));
					break;
				case "colorHigh":
					group.HighPointColor = new CellsColor(context.workbook, new CellColor2(false, ColorType.RGB, ConversionHelper.ParseColor(reader.ReadValueString()).ToArgb()));
					break;
				case "colorLast":
					group.LastPointColor = new CellsColor(context.workbook, new CellColor2(false, ColorType.RGB, ConversionHelper.ParseColor(reader.ReadValueString()).ToArgb()));
					break;
				case "colorFirst":
					group.FirstPointColor = new CellsColor(context.workbook, new CellColor2(false, ColorType.RGB, ConversionHelper.ParseColor(reader.ReadValueString()).ToArgb()));
					break;
				case "colorLow":
					group.LowPointColor = new CellsColor(context.workbook, new CellColor2(false, ColorType.RGB, ConversionHelper.ParseColor(reader.ReadValueString()).ToArgb()));
					break;
				case "colorMarkers":
					group.MarkersColor = new CellsColor(context.workbook, new CellColor2(false, ColorType.RGB, ConversionHelper.ParseColor(reader.ReadValueString()).ToArgb()));
					break;
				case "colorNegative":
					group.NegativePointsColor = new CellsColor(context.workbook, new CellColor2(false, ColorType.RGB, ConversionHelper.ParseColor(reader.ReadValueString()).ToArgb()));
					break;
				case "colorSeries":
					group.SeriesColor = new CellsColor(context.workbook, new CellColor2(false, ColorType.RGB, ConversionHelper.ParseColor(reader.ReadValueString()).ToArgb()));
					break;
				}
			}
			// Returns the reader from the attribute list to the element so the Read below steps
			// into its children.
			reader.ResetToRoot();
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == "sparklines")
			{
				LoadSparklinesOfGroup(group);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void LoadSparklinesOfGroup(SparklineGroup group)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == "sparkline")
			{
				LoadSparkline(group.Sparklines);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void LoadSparkline(SparklineCollection sparklines)
	{
		string text = null;
		string text2 = null;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				switch (reader.GetQualifiedName())
				{
				case "f":
					text = reader.ReadValueString();
					break;
				case "sqref":
					text2 = reader.ReadValueString();
					break;
				}
			}
			reader.ResetToRoot();
		}
		// Skipped once attributes are read, so any children of a sparkline element are ignored.
		reader.SkipElementContent();
		// f names the data range and sqref the target cell; if either resolves to null, no
		// sparkline is added.
		Range[] array = ConversionHelper.ResolveRanges(text, context, null, null);
		Range[] array2 = ConversionHelper.ResolveRanges(text2, context, null, null);
		if (array != null && array2 != null)
		{
			// Only the first range of each is used. The data address gets a quoted sheet name with
			// apostrophes doubled, e.g. sheet Q1's gives 'Q1''s'!A1:A5, and the sparkline sits at
			// the target range's first row and column.
			sparklines.Add("'" + array[0].Worksheet.Name.Replace("'", "''") + "'!" + array[0].Address, array2[0].FirstRow, array2[0].FirstColumn);
		}
	}
}
