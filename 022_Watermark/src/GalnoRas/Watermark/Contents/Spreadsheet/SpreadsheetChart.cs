/*
 * Exposes a worksheet chart's identity, alternative text, hyperlink, bounds and chart-area fill.
 * Values are read from the chart's shape on each access. X and Y are stored in pixels and
 * converted to points, while width and height are already in points.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Search;

namespace GalnoRas.Watermark.Contents.Spreadsheet;

public class SpreadsheetChart : IHyperlinkHolder, ITwoDObject
{
	private readonly Aspose.Cells.Charts.Chart chart;

	private SpreadsheetWorksheet worksheet;

	private SpreadsheetImageFillFormat imageFillFormat;

	public SpreadsheetWorksheet Worksheet => worksheet;

	private void SetWorksheet(SpreadsheetWorksheet value)
	{
		worksheet = value;
	}

	public int Id => ((Shape)chart.ChartObject).Id;

	public SpreadsheetImageFillFormat ImageFillFormat => imageFillFormat;

	private void SetImageFillFormat(SpreadsheetImageFillFormat value)
	{
		imageFillFormat = value;
	}

	public string Name => chart.Name;

	public string AlternativeText => ((Shape)chart.ChartObject).AlternativeText;

	/// <summary>
	/// Only the hyperlink can be changed through this wrapper, and HyperlinkAccessor reads and
	/// writes it on the chart's shape.
	/// </summary>
	public string Hyperlink
	{
		get
		{
			return HyperlinkAccessor.GetHyperlink((Shape)chart.ChartObject);
		}
		set
		{
			HyperlinkAccessor.SetHyperlink(chart.ChartObject, value);
		}
	}

	public double X => UnitConverter.PixelsToPoints(((Shape)chart.ChartObject).X, Dimension.Width);

	public double Y => UnitConverter.PixelsToPoints(((Shape)chart.ChartObject).Y, Dimension.Height);

	public double Width => ((Shape)chart.ChartObject).WidthPt;

	public double Height => ((Shape)chart.ChartObject).HeightPt;

	internal SpreadsheetChart(Aspose.Cells.Charts.Chart chart, SpreadsheetWorksheet worksheet)
	{
		this.chart = chart;
		// The worksheet must be set first because the fill format is built from
		// Worksheet.GetContent3().
		SetWorksheet(worksheet);
		SetImageFillFormat(new SpreadsheetImageFillFormat(((ChartFrame)chart.ChartArea).Area.FillFormat, Worksheet.GetContent3()));
	}
}
