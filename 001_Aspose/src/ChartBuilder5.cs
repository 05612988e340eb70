/*
 * Reads a chart element from an XML token stream into a new chart on the worksheet. ReadChart adds
 * the chart, binds it to the drawing object, positions it from each property child and sends title
 * children to ReadTitle. ReadTitle hands each leading rich child to ReadSeriesData. ReadSeriesData
 * gathers range and item lists, adds a series per value range, then sets category data and series
 * names, preferring a single resolved range over literal items. Ranges resolve against the sheet
 * index captured at construction.
 */
using System.Collections.Generic;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

internal sealed class ChartBuilder5
{
	[FieldFlag]
	private Worksheet sheet;

	[FieldFlag]
	private DrawingObjectInfo drawing;

	[FieldFlag]
	private Chart chart;

	[FieldFlag]
	private WorkbookContext context;

	private int sheetIndex;

	internal ChartBuilder5(WorkbookContext docx, Worksheet sheet, DrawingObjectInfo drw)
	{
		context = docx;
		this.sheet = sheet;
		drawing = drw;
		sheetIndex = sheet.Index;
	}

	/// <summary>
	/// Only "lineChart" maps to Line; null, "barChart" and any other value give Column.
	/// </summary>
	private static ChartType GetChartType(string chartType)
	{
		if (chartType == null)
		{
			return ChartType.Column;
		}
		if (chartType == "barChart")
		{
			return ChartType.Column;
		}
		if (chartType == "lineChart")
		{
			return ChartType.Line;
		}
		return ChartType.Column;
	}

	internal void ReadChart(XmlTokenReader rd)
	{
		if (rd.IsEmptyElement())
		{
			rd.SkipElementContent();
			return;
		}
		// The chart is added to the sheet's chart collection with the type from the chartType
		// attribute, and the returned index fetches it back.
		int value = sheet.ciyl.cbxw(GetChartType(rd.GetAttributeValue("chartType", null)), 0, 0, 0, 0, 100, 100);
		chart = sheet.ciyl[value];
		drawing.Shape = chart.ChartObject;
		drawing.DrawingType = MsoDrawingType.Chart;
		rd.Read();
		while (DocumentHelpers.AdvanceToStart(rd))
		{
			string text = rd.GetQualifiedName();
			// Title children are read, while style and unknown children are skipped whole.
			if (!(text == "property"))
			{
				if (text == "title")
				{
					ReadTitle(rd);
				}
				else if (text == "style")
				{
					rd.SkipElementContent();
				}
				else
				{
					rd.SkipElementContent();
				}
				continue;
			}
			SheetImporter.ReadPictureAnchor(rd, drawing);
			// Anchor values on the drawing are in points and are scaled to integers at the current
			// DPI before the chart is placed free-floating.
			chart.ChartObject.ceia(PlacementType.FreeFloating, false, UnitConverter3.PointsScaleToInt(drawing.Left, UnitConverter3.GetDpi()), UnitConverter3.PointsScaleToInt(drawing.Top, UnitConverter3.GetDpi()), UnitConverter3.PointsScaleToInt(drawing.Width, UnitConverter3.GetDpi()), UnitConverter3.PointsScaleToInt(drawing.Height, UnitConverter3.GetDpi()));
		}
	}

	private void ReadTitle(XmlTokenReader rd)
	{
		if (rd.IsEmptyElement())
		{
			rd.SkipElementContent();
			return;
		}
		rd.Read();
		// Reading stops at the first start element not named rich.
		while (DocumentHelpers.AdvanceToStart(rd) && rd.GetQualifiedName() == "rich")
		{
			ReadSeriesData(rd);
		}
	}

	private void ReadSeriesData(XmlTokenReader rd)
	{
		if (rd.IsEmptyElement())
		{
			rd.SkipElementContent();
			return;
		}
		List<string> seriesNames = null;
		List<string> categoryValues = null;
		List<string> categoryRanges = null;
		List<string> nameRanges = null;
		rd.Read();
		while (DocumentHelpers.AdvanceToStart(rd))
		{
			string text = rd.GetQualifiedName();
			switch (text)
			{
			case "categoryDataRange":
				seriesNames = ReadItemList(rd);
				continue;
			case "rich":
				categoryRanges = ReadRangeList(rd);
				continue;
			case "property":
				SheetImporter.ReadPictureAnchor(rd, drawing);
				chart.ChartObject.ceia(PlacementType.FreeFloating, false, UnitConverter3.PointsScaleToInt(drawing.Left, UnitConverter3.GetDpi()), UnitConverter3.PointsScaleToInt(drawing.Top, UnitConverter3.GetDpi()), UnitConverter3.PointsScaleToInt(drawing.Width, UnitConverter3.GetDpi()), UnitConverter3.PointsScaleToInt(drawing.Height, UnitConverter3.GetDpi()));
				continue;
			case "categoryRange":
				categoryValues = ReadItemList(rd);
				continue;
			case "fillColor":
				rd.SkipElementContent();
				continue;
			case "marksStyle":
				rd.SkipElementContent();
				continue;
			case "lineColorList":
				rd.SkipElementContent();
				continue;
			// Each value range becomes a new series appended to the chart's series collection,
			// with ccmk given the chart's first cbtx entry.
			case "markFillColor":
			{
				List<string> valueRanges = ReadRangeList(rd);
				if (valueRanges != null)
				{
					foreach (string valueRange in valueRanges)
					{
						Series series = new Series(chart.NSeries, chart.NSeries.Count);
						series.ccmk(chart.cbtx[0]);
						chart.NSeries.ccog(series);
						series.Values = valueRange;
					}
				}
				continue;
			}
			case "yerrmControlInfoRange":
				nameRanges = ReadRangeList(rd);
				continue;
			}
			rd.SkipElementContent();
		}
		// Category data prefers a range list that resolves to one range. Otherwise literal items
		// are joined in braces, so ["a", "b"] gives "{a,b}".
		Range range = GetRange(categoryRanges);
		if (range != null)
		{
			chart.NSeries.CategoryData = range.RefersTo;
		}
		else if (categoryValues != null && categoryValues.Count > 0)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append('{');
			foreach (string item in categoryValues)
			{
				stringBuilder.Append(item);
				stringBuilder.Append(',');
			}
			// Drops the trailing comma; the Count > 0 check guarantees one exists.
			stringBuilder.Remove(stringBuilder.Length - 1, 1);
			stringBuilder.Append('}');
			chart.NSeries.CategoryData = stringBuilder.ToString();
		}
		Range range2 = GetRange(nameRanges);
		if (range2 != null)
		{
			// Moving the start row onto the end row keeps only the last row of the name range,
			// which is then set as series names from index 0.
			range2.cgzz.StartRow = range2.cgzz.EndRow;
			chart.NSeries.SetSeriesNames(0, range2.RefersTo, true);
		}
		else if (seriesNames != null)
		{
			// Without a name range, literal names go to series by position, stopping at the
			// shorter of the two lists.
			for (int i = 0; i < chart.NSeries.Count && i < seriesNames.Count; i++)
			{
				chart.NSeries[i].Name = seriesNames[i];
			}
		}
	}

	/// <summary>
	/// Returns a range only when all addresses union into exactly one range. A null or empty list,
	/// or a union of several ranges, gives null.
	/// </summary>
	private Range GetRange(List<string> rangeAddresses)
	{
		if (rangeAddresses == null)
		{
			return null;
		}
		UnionRange unionRange = null;
		for (int i = 0; i < rangeAddresses.Count; i++)
		{
			string rangeAddr = rangeAddresses[i];
			UnionRange unionRange2 = context.afzb.Worksheets.CreateUnionRange(rangeAddr, sheetIndex);
			if (unionRange == null)
			{
				unionRange = unionRange2;
			}
			else
			{
				unionRange = unionRange.Union(unionRange2);
			}
		}
		if (unionRange != null && unionRange.RangeCount == 1)
		{
			return unionRange.Ranges[0];
		}
		return null;
	}

	private List<string> ReadRangeList(XmlTokenReader rd)
	{
		// An empty element gives null, but an element with no property children gives an empty
		// list.
		if (rd.IsEmptyElement())
		{
			rd.SkipElementContent();
			return null;
		}
		List<string> list = new List<string>();
		rd.Read();
		while (DocumentHelpers.AdvanceToStart(rd))
		{
			if (rd.GetQualifiedName() == "property")
			{
				string text = rd.GetAttributeValue("value", null);
				// Removes every "@this" and the last character, then converts the text through
				// context.afzo. For example, "@thisA1:B2;" becomes "A1:B2" before conversion.
				text = text.Replace("@this", string.Empty);
				text = text.Substring(0, text.Length - 1);
				text = context.afzo(text);
				list.Add(text);
			}
			rd.SkipElementContent();
		}
		return list;
	}

	private List<string> ReadItemList(XmlTokenReader rd)
	{
		if (rd.IsEmptyElement())
		{
			rd.SkipElementContent();
			return null;
		}
		List<string> list = new List<string>();
		rd.Read();
		while (DocumentHelpers.AdvanceToStart(rd))
		{
			if (rd.GetQualifiedName() == "li")
			{
				// Each li child contributes the value of its own li attribute.
				list.Add(rd.GetAttributeValue("li", null));
			}
			rd.SkipElementContent();
		}
		return list;
	}
}
