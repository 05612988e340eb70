/*
 * Turns one chart of a ChartShape into a chart XML document. The document has a root element with
 * namespace declarations, an automatic-styles section, and a body whose chart element holds the
 * titles, legend, plot area, axes, series and an optional local data table. Writing takes two
 * passes over the chart. First the Write…Style methods emit one style per chart part, name it from
 * a running counter and store the name in styleNames under that part's key; then the body writers
 * fetch the names by the same keys. Prepare captures size, type, 3D flag and literal data before
 * either pass.
 */
using System;
using System.Collections;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells;

/// <summary>
/// An instance fills styleNames, styleCounter, rowCount and the literal flags during a write and
/// never clears them. It therefore serves one write call: a second call would try to Add existing
/// keys to styleNames, and Hashtable.Add throws on a repeated key.
/// </summary>
internal sealed class ChartXmlWriter2
{
	/// <summary>
	/// Receives the document when WriteChart creates its own entry. Only the four-argument
	/// constructor sets this field and entryName, so WriteChart needs an instance built that way.
	/// WriteChartInto uses neither field.
	/// </summary>
	private ArchiveEntryStream entryStream;

	private Aspose.Cells.Drawing.ChartShape chartShape;

	private Chart chart;

	/// <summary>
	/// Chart size in inches, read from the shape in Prepare. ScaleX, ScaleY, ScaleWidth and
	/// ScaleHeight multiply by these sizes, and WritePlotAreaBounds caps the plot area's width and
	/// height at them.
	/// </summary>
	private double widthInch;

	private double heightInch;

	/// <summary>
	/// Chart type as read in Prepare before ApplyType(false, false) runs. Plot-area, axis, series
	/// and transform decisions read this field, while some other checks read chart.Type directly,
	/// which is the value after that call.
	/// </summary>
	private ChartType chartType;

	/// <summary>
	/// 3D flag read in Prepare together with chartType. WritePlotArea uses it to choose computed
	/// scene attributes, and WriteWallAndFloor uses it to choose separate wall and floor elements.
	/// </summary>
	private bool is3D;

	/// <summary>
	/// Six slots, each either null or a pair read as horizontal offset at [0] and vertical offset
	/// at [1]. WritePlotAreaBounds reads slots 0 to 3 and treats a null slot as no offset.
	/// </summary>
	private double[][] axisOffsets;

	/// <summary>
	/// Maps part keys to generated style names. The keys are the key fields below, or a prefix
	/// joined with indexes. Style writers add entries and body writers look them up; a lookup of a
	/// key never added returns null.
	/// </summary>
	private Hashtable styleNames;

	/// <summary>
	/// Numeric suffix of generated style names. It is pre-incremented as each style element is
	/// opened, so the first style gets suffix 1, and right after a style closes the counter equals
	/// that style's suffix, which is what gets recorded in styleNames.
	/// </summary>
	private int styleCounter;

	private XmlStreamWriter writer;

	private string entryName;

	/// <summary>
	/// Supplies the workbook for number styles and the version value written among the root
	/// attributes.
	/// </summary>
	private OdsExportContext context;

	/// <summary>
	/// Set by ScanLiteralData when a series has category values stored as literals rather than as
	/// formula tokens. Such categories are then written into the local table and referenced through
	/// BuildLocalTableRange instead of worksheet cells.
	/// </summary>
	private bool hasLiteralCategories;

	/// <summary>
	/// Set by ScanLiteralData when a series has literal values. While set, series values and series
	/// names point into the local table, and WritePlotArea skips the worksheet cell-range
	/// attribute.
	/// </summary>
	private bool hasLiteralValues;

	/// <summary>
	/// Each key field from here down names one chart part in styleNames. A style writer stores
	/// under it and a body writer reads it back. If two keys resolved to the same string, the
	/// second Add would throw.
	/// </summary>
	private string chartAreaKey = StringTable.GetString(-301218955);

	private string titleKey = StringTable.GetString(-301326495);

	private string subtitleKey = StringTable.GetString(-301326512);

	private string categoryAxisTitleKey = StringTable.GetString(-301326524);

	private string valueAxisTitleKey = StringTable.GetString(-301327188);

	private string secondCategoryAxisTitleKey = StringTable.GetString(-301327209);

	private string secondValueAxisTitleKey = StringTable.GetString(-301327119);

	private string seriesAxisTitleKey = StringTable.GetString(-301327138);

	private string legendKey = StringTable.GetString(-301327168);

	private string plotAreaKey = StringTable.GetString(-301327306);

	private string valueAxisKey = StringTable.GetString(-301327321);

	private string categoryAxisKey = StringTable.GetString(-301327337);

	private string seriesAxisKey = StringTable.GetString(-301327356);

	private string secondValueAxisKey = StringTable.GetString(-301327253);

	private string secondCategoryAxisKey = StringTable.GetString(-301327267);

	private string majorGridKey = StringTable.GetString(-301327292);

	private string minorGridKey = StringTable.GetString(-301326939);

	/// <summary>
	/// The category and secondary-axis grid keys are filled by WriteAxisStyles. WriteAxis looks up
	/// grid styles only under majorGridKey and minorGridKey.
	/// </summary>
	private string categoryMajorGridKey = StringTable.GetString(-301326970);

	private string categoryMinorGridKey = StringTable.GetString(-301326876);

	private string secondValueMajorGridKey = StringTable.GetString(-301327046);

	private string secondValueMinorGridKey = StringTable.GetString(-301327075);

	private string secondCategoryMajorGridKey = StringTable.GetString(-301326992);

	private string secondCategoryMinorGridKey = StringTable.GetString(-301327032);

	/// <summary>
	/// Joined with the zero-based series index as seriesKeyPrefix + i. Both WriteSeriesStyles and
	/// WriteSeries use this form, so both must walk NSeries in the same order.
	/// </summary>
	private string seriesKeyPrefix = StringTable.GetString(-301374748);

	/// <summary>
	/// Joined as prefix + series index + fixed separator + point index. A point gets an entry only
	/// when WritePointStyles wrote a new style for it, so the points in between have no key.
	/// </summary>
	private string pointKeyPrefix = StringTable.GetString(-301329760);

	private string wallKey = StringTable.GetString(-301329764);

	private string floorKey = StringTable.GetString(-301329784);

	private string upBarsKey = StringTable.GetString(-301329788);

	private string downBarsKey = StringTable.GetString(-301329673);

	private string highLowLinesKey = StringTable.GetString(-301329696);

	/// <summary>
	/// -1 means no literal data. ScanLiteralData raises it to the longest literal list, or to 1 for
	/// a literal series name alone. WriteLocalTable writes nothing while it is 0 or less, and
	/// BuildLocalTableRange ends data ranges at row rowCount + 1.
	/// </summary>
	private int rowCount = -1;

	/// <summary>
	/// Chains to the two-argument constructor, then adds the archive target needed by WriteChart.
	/// </summary>
	public ChartXmlWriter2(OdsExportContext exportContext, ArchiveEntryStream stream, Aspose.Cells.Drawing.ChartShape shape, string name)
		: this(exportContext, shape)
	{
		entryStream = stream;
		entryName = name;
	}

	/// <summary>
	/// axisOffsets gets six null slots here, and chart is taken from the shape. Because of that,
	/// chartShape.Chart and chart are the same object in every later read.
	/// </summary>
	public ChartXmlWriter2(OdsExportContext exportContext, Aspose.Cells.Drawing.ChartShape shape)
	{
		context = exportContext;
		axisOffsets = new double[6][];
		chartShape = shape;
		chart = chartShape.Chart;
		styleNames = new Hashtable();
	}

	/// <summary>
	/// Writes a standalone document, then calls chart.RestoreState(false). Prepare changes the
	/// chart through ApplyType, and WriteLegend also calls RestoreState. WriteChartInto makes no
	/// call of its own after writing.
	/// </summary>
	public void WriteChart()
	{
		WriteChartDocument();
		chart.RestoreState(false);
	}

	/// <summary>
	/// Must run before any style or body output, since both read the fields it sets. The order
	/// inside matters. For stock types the actual type is applied first, so chartType is read after
	/// that. chartType and is3D are captured before ApplyType(false, false). The literal scan runs
	/// last.
	/// </summary>
	private void Prepare()
	{
		widthInch = chartShape.WidthInch;
		heightInch = chartShape.HeightInch;
		// For stock charts GetActualChartType's result is applied back to the chart before
		// chart.Type is read. For other types chart.Type is read unchanged.
		ChartType type = chart.GetActualChartType();
		if (IsStockType(type))
		{
			chart.ApplyType(type);
		}
		chartType = chart.Type;
		is3D = chart.Is3D;
		chart.ApplyType(false, false);
		// Sets rowCount and both literal flags. The style pass, plot area, series and local table
		// depend on them.
		ScanLiteralData();
	}

	/// <summary>
	/// Order of output: declaration, root element, namespaces, automatic styles, body, end of root.
	/// Styles must be written before the body because the body only looks up names that the style
	/// pass stored.
	/// </summary>
	private void WriteChartDocument()
	{
		Prepare();
		// The entry name is entryName placed between two fixed strings. With the two-argument
		// constructor entryName is null, and string concatenation treats null as empty.
		writer = OdsWorkbookWriter.CreateXmlEntry(StringTable.GetString(-301430522) + entryName + StringTable.GetString(-301329710), entryStream, null);
		writer.WriteDeclaration();
		writer.WriteSimpleElement(StringTable.GetString(-301329721));
		WriteNamespaces();
		WriteAutomaticStyles();
		WriteBody();
		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
		writer.Flush();
	}

	/// <summary>
	/// Writes the same styles and body into a writer owned by the caller. No XML declaration is
	/// written, a different root element is used, and one extra attribute is added after the
	/// namespaces. The writer field is set first so that every later method writes to the caller's
	/// writer.
	/// </summary>
	internal void WriteChartInto(XmlStreamWriter target)
	{
		writer = target;
		Prepare();
		writer.WriteSimpleElement(StringTable.GetString(-301331888));
		WriteNamespaces();
		writer.WriteEscapedAttribute(StringTable.GetString(-301332401), StringTable.GetString(-301331563));
		WriteAutomaticStyles();
		WriteBody();
		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
		writer.Flush();
	}

	/// <summary>
	/// Writes the namespace declarations on the current root element, all under the same prefix
	/// namespace. Later elements and attributes are written with these prefixes, so removing one
	/// declaration leaves prefixed names unbound.
	/// </summary>
	private void WriteNamespaces()
	{
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301333265), null, StringTable.GetString(-301329887));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301208447), null, StringTable.GetString(-301329814));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301361690), null, StringTable.GetString(-301329476));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301234788), null, StringTable.GetString(-301329529));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301329463), null, StringTable.GetString(-301329466));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301409020), null, StringTable.GetString(-301329650));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301329588), null, StringTable.GetString(-301285899));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301330248), null, StringTable.GetString(-301425918));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301426245), null, StringTable.GetString(-301330249));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301353526), null, StringTable.GetString(-301330182));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301400933), null, StringTable.GetString(-301330240));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301333261), null, StringTable.GetString(-301330431));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301333060), null, StringTable.GetString(-301330357));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301419535), null, StringTable.GetString(-301419538));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301241845), null, StringTable.GetString(-301330018));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301242207), null, StringTable.GetString(-301329951));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301330134), null, StringTable.GetString(-301330144));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301330056), null, StringTable.GetString(-301330059));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301330099), null, StringTable.GetString(-301328710));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301328740), null, StringTable.GetString(-301328758));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301328670), null, StringTable.GetString(-301328675));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301328847), null, StringTable.GetString(-301274800));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301328849), null, StringTable.GetString(-301406233));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301328859), null, StringTable.GetString(-301328877));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301328789), null, StringTable.GetString(-301328798));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301400898), null, StringTable.GetString(-301328457));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301328492), null, StringTable.GetString(-301328512));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301328418), null, StringTable.GetString(-301328433));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301328608), null, StringTable.GetString(-301328623));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301328534), null, StringTable.GetString(-301328538));
		// The only declaration-block attribute whose value comes from outside: the export
		// context's OfficeVersion, written under a namespace other than the one used for the
		// declarations.
		writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301424990), null, context.OfficeVersion);
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301329249), null, StringTable.GetString(-301329269));
	}

	/// <summary>
	/// Collects the unlinked tick-label number formats of the category and value axes, plus the
	/// series axis for 3D charts. AddColumnStyles builds style entries from them, and
	/// AxisDataWriter writes each entry into the automatic styles.
	/// </summary>
	private void WriteNumberStyles()
	{
		ArrayList formats = new ArrayList();
		Hashtable seen = new Hashtable();
		// Index 0 is seeded as already seen, so an axis using format index 0 adds no number style.
		seen.Add(0, StringTable.GetString(-301355666));
		CollectAxisNumberFormat(chart.CategoryAxis, formats, seen);
		CollectAxisNumberFormat(chart.ValueAxis, formats, seen);
		// Reads chart.Is3D directly, not the is3D field captured before ApplyType(false, false).
		if (chart.Is3D)
		{
			CollectAxisNumberFormat(chart.SeriesAxis, formats, seen);
		}
		ArrayList styles = new ArrayList();
		OdsExportContext.AddColumnStyles(formats, styles, context.Workbook);
		foreach (AxisHolder item in styles)
		{
			AxisDataWriter.Write(writer, item);
		}
	}

	/// <summary>
	/// Adds an axis's format at most once per index. An axis is skipped when it has no tick labels
	/// or when its labels follow the source data's format, that is, when NumberFormatLinked is
	/// true.
	/// </summary>
	private void CollectAxisNumberFormat(Aspose.Cells.Charts.Axis axis, ArrayList formats, Hashtable seen)
	{
		TickLabels tickLabels = axis.TickLabelsOrNull;
		if (tickLabels != null && !tickLabels.NumberFormatLinked && seen[tickLabels.NumberFormatIndex] == null)
		{
			EntryTag value = default(EntryTag);
			value.Index = tickLabels.NumberFormatIndex;
			value.Format = tickLabels.NumberFormatText;
			formats.Add(value);
			seen.Add(value.Index, value);
		}
	}

	/// <summary>
	/// Writes every style the body needs, inside one automatic-styles element. Order here decides
	/// the counter suffixes. For example, the chart area is always style 1, because it is the first
	/// style element written.
	/// </summary>
	private void WriteAutomaticStyles()
	{
		writer.WriteSimpleElement(StringTable.GetString(-301332047));
		WriteNumberStyles();
		WriteChartAreaStyle();
		WriteTitleStyle(chart.Title, titleKey);
		WriteTitleStyle(chart.SubTitle, subtitleKey);
		WriteLegendStyle();
		WritePlotAreaStyle();
		WriteAxisStyles();
		WriteSeriesStyles();
		WriteWallStyle();
		WriteFloorStyle();
		if (ChartTypeHelper.IsStock(chart.Type))
		{
			// Drop bars and high-low lines are styled from the last chart group only.
			// WritePlotArea later applies these same three style names to every group that has
			// bars or lines.
			SeriesGroup3 group = chart.ChartGroups[chart.ChartGroups.Count - 1];
			if (group.UpBarsOrNull() != null)
			{
				WriteDropBarsStyle(upBarsKey, group.UpBarsOrNull());
			}
			if (group.DownBarsOrNull() != null)
			{
				WriteDropBarsStyle(downBarsKey, group.DownBarsOrNull());
			}
			if (group.HighLowLinesOrNull() != null)
			{
				WriteGridStyle(group.HighLowLinesOrNull(), highLowLinesKey, false);
			}
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Chart area style: graphic properties from the area colour, border and fill.
	/// WriteChartElement reads it back under chartAreaKey.
	/// </summary>
	private void WriteChartAreaStyle()
	{
		System.Drawing.Color foregroundColor = chart.ChartArea.Area.ForegroundColor;
		Aspose.Cells.Drawing.Line border = chart.ChartArea.Border;
		_ = chart.ChartArea.Area.FillFormat.FillType;
		writer.WriteSimpleElement(StringTable.GetString(-301330950));
		// Pattern shared by the style writers: the name is a fixed prefix plus the pre-incremented
		// counter, followed by a family attribute with the same fixed value every time.
		writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301357850), null, StringTable.GetString(-301423358) + ++styleCounter);
		writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330858), null, StringTable.GetString(-301333261));
		WriteGraphicProperties(foregroundColor, border, chart.ChartArea.Area.FillFormat);
		writer.WriteFullEndElement();
		// Recorded after the element closes. The counter has not moved since the name was written,
		// so the recorded name matches the written one.
		styleNames.Add(chartAreaKey, StringTable.GetString(-301423358) + styleCounter);
	}

	/// <summary>
	/// Writes nothing when HasTitleText is false. WriteTitle runs the same test and returns early,
	/// so the body only looks up title keys that were stored here.
	/// </summary>
	private void WriteTitleStyle(Aspose.Cells.Charts.Title title, string key)
	{
		if (HasTitleText(title))
		{
			Aspose.Cells.Font font = title.Font;
			Aspose.Cells.Drawing.Line border = title.Border;
			System.Drawing.Color foregroundColor = title.Area.ForegroundColor;
			writer.WriteSimpleElement(StringTable.GetString(-301330950));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301357850), null, StringTable.GetString(-301423358) + ++styleCounter);
			writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330858), null, StringTable.GetString(-301333261));
			WriteGraphicProperties(foregroundColor, border, title.Area.FillFormat);
			WriteTextProperties(font);
			writer.WriteFullEndElement();
			styleNames.Add(key, StringTable.GetString(-301423358) + styleCounter);
		}
	}

	/// <summary>
	/// Returns under the same ShowLegend test as WriteLegend, so the legend key exists exactly when
	/// the legend element is written.
	/// </summary>
	private void WriteLegendStyle()
	{
		if (!chart.ShowLegend)
		{
			return;
		}
		Aspose.Cells.Charts.Legend legend = chart.Legend;
		System.Drawing.Color foregroundColor = legend.Area.ForegroundColor;
		Aspose.Cells.Drawing.Line border = legend.Border;
		Aspose.Cells.Font font = legend.Font;
		writer.WriteSimpleElement(StringTable.GetString(-301330950));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301357850), null, StringTable.GetString(-301423358) + ++styleCounter);
		writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330858), null, StringTable.GetString(-301333261));
		// An overlay legend gets an extra properties child with one fixed attribute, written
		// before the graphic and text properties.
		if (chart.Legend.IsOverlay())
		{
			writer.WriteSimpleElement(StringTable.GetString(-301329216));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301326756), null, StringTable.GetString(-301353507));
			writer.WriteFullEndElement();
		}
		WriteGraphicProperties(foregroundColor, border, legend.Area.FillFormat);
		WriteTextProperties(font);
		writer.WriteFullEndElement();
		styleNames.Add(legendKey, StringTable.GetString(-301423358) + styleCounter);
	}

	/// <summary>
	/// Plot area style: chart-level properties from WritePlotAreaProperties come first, then
	/// graphic properties from the plot area's colour, border and fill.
	/// </summary>
	private void WritePlotAreaStyle()
	{
		Aspose.Cells.Charts.ChartFrame plotArea = chart.PlotArea;
		writer.WriteSimpleElement(StringTable.GetString(-301330950));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301357850), null, StringTable.GetString(-301423358) + ++styleCounter);
		writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330858), null, StringTable.GetString(-301333261));
		WritePlotAreaProperties();
		WriteGraphicProperties(chart.PlotArea.Area.ForegroundColor, chart.PlotArea.Border, plotArea.Area.FillFormat);
		writer.WriteFullEndElement();
		styleNames.Add(plotAreaKey, StringTable.GetString(-301423358) + styleCounter);
	}

	/// <summary>
	/// One style per series, in NSeries order. Each series' point styles are written right after
	/// its own style. With two series of three distinct points each, the counter runs series 0, its
	/// points, series 1, its points.
	/// </summary>
	private void WriteSeriesStyles()
	{
		int i = 0;
		Aspose.Cells.Charts.Series series;
		for (; i < chart.NSeries.Count; i++)
		{
			series = chart.NSeries[i];
			writer.WriteSimpleElement(StringTable.GetString(-301330950));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301357850), null, StringTable.GetString(-301423358) + ++styleCounter);
			writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330858), null, StringTable.GetString(-301333261));
			writer.WriteSimpleElement(StringTable.GetString(-301329216));
			// Pie, sunburst and doughnut series carry a start angle derived from the chart's first
			// slice angle. This test reads the series type, while WritePlotAreaProperties tests
			// the chart type.
			if (ChartTypeHelper.IsPieOrSunburst(series.Type) || ChartTypeHelper.IsDoughnut(series.Type))
			{
				// Converts FirstSliceAngle to 90 minus the angle, wrapped into 0..359. For
				// example, 0 gives 90, and 120 gives -30, which becomes 330.
				int angle = 90 - chart.FirstSliceAngle;
				if (angle < 0)
				{
					angle += 360;
				}
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301326682), null, ConversionHelper.FormatInt(angle));
			}
			if (series.Explosion != 0)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301328110), null, ConversionHelper.FormatInt(series.Explosion));
			}
			// GetSolidType returns null for Box and for unlisted shapes. In that case no
			// solid-type attribute is written.
			string text = GetSolidType(series.Bar3DShapeType);
			if (text != null)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301328127), null, text);
			}
			// A marker style of None writes a single attribute. Automatic writes nothing. Any
			// other style writes its symbol name, then a fixed attribute and equal width and
			// height derived from MarkerSize and DPI.
			if (series.Marker.MarkerStyle == Aspose.Cells.Charts.ChartMarkerType.None)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301328035), null, StringTable.GetString(-301365065));
			}
			else if (series.Marker.MarkerStyle != Aspose.Cells.Charts.ChartMarkerType.Automatic)
			{
				string text2 = ConversionHelper.MarkerTypeToString(series.Marker.MarkerStyle, series.GetMarkerIndex());
				// A symbol name equal to this fixed string is left out, but the other marker
				// attributes are still written.
				if (text2 != StringTable.GetString(-301326784))
				{
					writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301328061), null, text2);
				}
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301328035), null, StringTable.GetString(-301326416));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301326671), null, ConversionHelper.FormatScaledLength(Aspose.Cells.CellsHelper.DPI, series.Marker.MarkerSize));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301329373), null, ConversionHelper.FormatScaledLength(Aspose.Cells.CellsHelper.DPI, series.Marker.MarkerSize));
			}
			DataLabels dataLabels = series.DataLabelsOrNull();
			if (dataLabels != null)
			{
				// At most one label-content value is written: a combined value when both value and
				// percentage are shown, otherwise one of the two. Category and series-name flags
				// are not read here.
				if (dataLabels.ShowValue && dataLabels.ShowPercentage)
				{
					writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301326793), null, StringTable.GetString(-301328179));
				}
				else if (dataLabels.ShowValue)
				{
					writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301326793), null, StringTable.GetString(-301358120));
				}
				else if (dataLabels.ShowPercentage)
				{
					writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301326793), null, StringTable.GetString(-301334420));
				}
				// A label position is written only when it is not the default and not Moved. It
				// also needs a name from LabelPositionName for this series' group type; if that
				// name is null, nothing is written.
				if (!dataLabels.IsDefaultPosition && dataLabels.Position != Aspose.Cells.Charts.LabelPositionType.Moved)
				{
					string text3 = EnumStringConverter.LabelPositionName(dataLabels.Position, series.GetGroup().GetChartType());
					if (text3 != null)
					{
						writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301326841), null, text3);
					}
				}
				// A separator is written only when one exists and its type is not 0. The text sits
				// in a paragraph element nested inside another element.
				if (dataLabels.HasSeparator() && dataLabels.GetSeparatorType() != 0)
				{
					string text4 = dataLabels.SeparatorValue;
					writer.WriteSimpleElement(StringTable.GetString(-301329385));
					writer.WriteSimpleElement(StringTable.GetString(-301329293));
					writer.WriteText(text4);
					writer.WriteFullEndElement();
					writer.WriteFullEndElement();
				}
			}
			writer.WriteFullEndElement();
			// && binds tighter than ||. Line and scatter series other than Line3D take the
			// line-style branch, and so do Radar series. Every other series, including Line3D,
			// takes the fill-based WriteGraphicProperties.
			if (ChartTypeHelper.IsLineOrScatter(series.Type) && series.Type != Aspose.Cells.Charts.ChartType.Line3D || series.Type == Aspose.Cells.Charts.ChartType.Radar)
			{
				WriteLineSeriesGraphicProperties(series);
			}
			else
			{
				WriteGraphicProperties(series.Area.ForegroundColor, series.Border, series.Area.FillFormat);
			}
			writer.WriteFullEndElement();
			// Stored before WritePointStyles runs, because the point styles increase the counter
			// again.
			styleNames.Add(seriesKeyPrefix + i, StringTable.GetString(-301423358) + styleCounter);
			WritePointStyles(series, i);
		}
	}

	/// <summary>
	/// Writes styles only for points that differ in look from the point before them, so a run of
	/// identical points shares the first point's style. Returns without output when the series has
	/// no point collection or the list is empty.
	/// </summary>
	private void WritePointStyles(Aspose.Cells.Charts.Series series, int seriesIndex)
	{
		Aspose.Cells.Charts.ChartPointCollection chartPointCollection = series.PointsOrNull();
		if (chartPointCollection == null)
		{
			return;
		}
		ArrayList arrayList = chartPointCollection.PointList;
		if (arrayList != null && arrayList.Count != 0)
		{
			Aspose.Cells.Charts.ChartPoint previous = null;
			int count = arrayList.Count;
			for (int i = 0; i < count; i++)
			{
				// Loops over PointList's count but reads through the collection's indexer, so both
				// must cover the same points.
				Aspose.Cells.Charts.ChartPoint current = chartPointCollection[i];
				// Only fill colour, border colour and border weight are compared. Explosion is
				// written into a new style but does not itself start one.
				if (NeedsNewPointStyle(previous, current))
				{
					writer.WriteSimpleElement(StringTable.GetString(-301330950));
					writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301357850), null, StringTable.GetString(-301423358) + ++styleCounter);
					writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330858), null, StringTable.GetString(-301333261));
					if (current.Explosion != 0)
					{
						WritePointExplosion(current);
					}
					WriteGraphicProperties(current.Area.ForegroundColor, current.Border, current.Area.FillFormat);
					writer.WriteFullEndElement();
					// Only points that got a new style are keyed. WriteDataPoints reads null for
					// the others.
					styleNames.Add(pointKeyPrefix + seriesIndex + StringTable.GetString(-301353922) + i, StringTable.GetString(-301423358) + styleCounter);
				}
				previous = current;
			}
		}
	}

	/// <summary>
	/// Pie and doughnut charts only, tested on chart.Type. Consecutive equal names from styleNames
	/// are merged into one element with a repeat count. Example: fills A,A,A give names s, null,
	/// null, which are written as s×1 and then a style-less element ×2.
	/// </summary>
	private void WriteDataPoints(Aspose.Cells.Charts.Series series, int seriesIndex)
	{
		if (!ChartTypeHelper.IsPieOrSunburst(chart.Type) && !ChartTypeHelper.IsDoughnut(chart.Type))
		{
			return;
		}
		Aspose.Cells.Charts.ChartPointCollection chartPointCollection = series.PointsOrNull();
		if (chartPointCollection == null)
		{
			return;
		}
		ArrayList arrayList = chartPointCollection.PointList;
		if (arrayList == null || arrayList.Count == 0)
		{
			return;
		}
		string styleName = null;
		int repeat = 0;
		int count = arrayList.Count;
		for (int i = 0; i < count; i++)
		{
			string current = (string)styleNames[pointKeyPrefix + seriesIndex + StringTable.GetString(-301353922) + i];
			// The first point only starts a run. Later points flush the previous run when their
			// name differs; string != compares values, and two nulls count as equal.
			if (current != styleName && i != 0)
			{
				WriteDataPoint(styleName, repeat);
				repeat = 0;
			}
			styleName = current;
			repeat++;
		}
		// repeat is at least 1 here, because the early returns guarantee at least one point. The
		// last run is always written.
		if (repeat >= 0)
		{
			WriteDataPoint(styleName, repeat);
		}
	}

	/// <summary>
	/// Emits one data-point element. The repeat attribute appears only for counts above 1, and the
	/// style attribute only when a name is given.
	/// </summary>
	private void WriteDataPoint(string styleName, int repeat)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301329298));
		if (repeat > 1)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301329321), ConversionHelper.FormatInt(repeat));
		}
		if (styleName != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301328966), styleName);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the point's explosion inside a properties child, before the graphic properties are
	/// written.
	/// </summary>
	private void WritePointExplosion(Aspose.Cells.Charts.ChartPoint point)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301329216));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301328110), null, EnumStringConverter.IntToString(point.Explosion));
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Maps the 3D bar shape to a solid-type value. Both pyramid kinds share one value, both cone
	/// kinds share another, and cylinder has its own. Box and anything unlisted give null.
	/// </summary>
	private string GetSolidType(Aspose.Cells.Charts.Bar3DShapeType shapeType)
	{
		switch (shapeType)
		{
		case Aspose.Cells.Charts.Bar3DShapeType.Box:
			break;
		case Aspose.Cells.Charts.Bar3DShapeType.PyramidToPoint:
		case Aspose.Cells.Charts.Bar3DShapeType.PyramidToMax:
			return StringTable.GetString(-301329015);
		case Aspose.Cells.Charts.Bar3DShapeType.Cylinder:
			return StringTable.GetString(-301329000);
		case Aspose.Cells.Charts.Bar3DShapeType.ConeToPoint:
		case Aspose.Cells.Charts.Bar3DShapeType.ConeToMax:
			return StringTable.GetString(-301328989);
		}
		return null;
	}

	/// <summary>
	/// Returns without a style when bars is null. The caller already checked for null, so the check
	/// only matters for other callers.
	/// </summary>
	private void WriteDropBarsStyle(string key, Aspose.Cells.Charts.DropBars bars)
	{
		if (bars != null)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301330950));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301357850), null, StringTable.GetString(-301423358) + ++styleCounter);
			writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330858), null, StringTable.GetString(-301333261));
			WriteGraphicProperties(bars.Area.ForegroundColor, bars.Border, bars.Area.FillFormat);
			writer.WriteFullEndElement();
			styleNames.Add(key, StringTable.GetString(-301423358) + styleCounter);
		}
	}

	/// <summary>
	/// The wall key exists exactly when chart.Walls is non-null. WriteWallAndFloor tests the same
	/// property before reading the key.
	/// </summary>
	private void WriteWallStyle()
	{
		if (chart.Walls != null)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301330950));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301357850), null, StringTable.GetString(-301423358) + ++styleCounter);
			writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330858), null, StringTable.GetString(-301333261));
			WriteGraphicProperties(chart.Walls.ForegroundColor, chart.Walls.Border, chart.Walls.FillFormat);
			writer.WriteFullEndElement();
			styleNames.Add(wallKey, StringTable.GetString(-301423358) + styleCounter);
		}
	}

	private void WriteFloorStyle()
	{
		if (chart.Floor != null)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301330950));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301357850), null, StringTable.GetString(-301423358) + ++styleCounter);
			writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330858), null, StringTable.GetString(-301333261));
			WriteGraphicProperties(chart.Floor.ForegroundColor, chart.Floor.Border, chart.Floor.FillFormat);
			writer.WriteFullEndElement();
			styleNames.Add(floorKey, StringTable.GetString(-301423358) + styleCounter);
		}
	}

	/// <summary>
	/// Styles each axis, its grids and its title. The category, value and depth axes must be
	/// visible; the value axis is also styled when hidden if the chart type is grouped. Grid styles
	/// are written only for grid lines whose formatting type is not None.
	/// </summary>
	private void WriteAxisStyles()
	{
		Aspose.Cells.Charts.Axis categoryAxis = chart.CategoryAxis;
		Aspose.Cells.Charts.Axis valueAxis = chart.ValueAxis;
		Aspose.Cells.Charts.Axis axis = chart.GetDepthAxis();
		Aspose.Cells.Charts.Axis secondCategoryAxis = chart.SecondaryCategoryAxis;
		Aspose.Cells.Charts.Axis secondValueAxis = chart.SecondaryValueAxis;
		if (categoryAxis.IsVisible)
		{
			WriteCategoryAxisStyle(categoryAxis, categoryAxisKey);
			if (categoryAxis.MinorGridLines.FormattingType != Aspose.Cells.Charts.ChartLineFormattingType.None)
			{
				WriteGridStyle(categoryAxis.MinorGridLines, categoryMinorGridKey, true);
			}
			if (categoryAxis.MajorGridLines.FormattingType != Aspose.Cells.Charts.ChartLineFormattingType.None)
			{
				WriteGridStyle(categoryAxis.MajorGridLines, categoryMajorGridKey, true);
			}
			WriteTitleStyle(categoryAxis.Title, categoryAxisTitleKey);
		}
		// For grouped chart types the value axis style is written even when the axis is hidden.
		// WritePieValueAxis always references it.
		if (valueAxis.IsVisible || ConversionHelper.IsGroupedChartType(chartType))
		{
			WriteValueAxisStyle(valueAxis, valueAxisKey, false);
			if (valueAxis.MinorGridLines.FormattingType != Aspose.Cells.Charts.ChartLineFormattingType.None)
			{
				WriteGridStyle(valueAxis.MinorGridLines, minorGridKey, true);
			}
			if (valueAxis.MajorGridLines.FormattingType != Aspose.Cells.Charts.ChartLineFormattingType.None)
			{
				WriteGridStyle(valueAxis.MajorGridLines, majorGridKey, true);
			}
			WriteTitleStyle(valueAxis.Title, valueAxisTitleKey);
		}
		if (axis != null && axis.IsVisible)
		{
			WriteValueAxisStyle(axis, seriesAxisKey, false);
			// The depth axis shares the value axis's grid keys. ContainsKey prevents a second Add,
			// so when both axes have grids the value axis's style is kept.
			if (axis.MinorGridLines.FormattingType != Aspose.Cells.Charts.ChartLineFormattingType.None && !styleNames.ContainsKey(minorGridKey))
			{
				WriteGridStyle(axis.MinorGridLines, minorGridKey, true);
			}
			if (axis.MajorGridLines.FormattingType != Aspose.Cells.Charts.ChartLineFormattingType.None && !styleNames.ContainsKey(majorGridKey))
			{
				WriteGridStyle(axis.MajorGridLines, majorGridKey, true);
			}
			WriteTitleStyle(axis.Title, seriesAxisTitleKey);
		}
		if (secondCategoryAxis.IsVisible)
		{
			WriteCategoryAxisStyle(secondCategoryAxis, secondCategoryAxisKey);
			if (secondCategoryAxis.MinorGridLines.FormattingType != Aspose.Cells.Charts.ChartLineFormattingType.None)
			{
				WriteGridStyle(secondCategoryAxis.MinorGridLines, secondCategoryMinorGridKey, true);
			}
			if (secondCategoryAxis.MajorGridLines.FormattingType != Aspose.Cells.Charts.ChartLineFormattingType.None)
			{
				WriteGridStyle(secondCategoryAxis.MajorGridLines, secondCategoryMajorGridKey, true);
			}
			WriteTitleStyle(secondCategoryAxis.Title, secondCategoryAxisTitleKey);
		}
		if (secondValueAxis.IsVisible)
		{
			WriteValueAxisStyle(secondValueAxis, secondValueAxisKey, true);
			if (secondValueAxis.MinorGridLines.FormattingType != Aspose.Cells.Charts.ChartLineFormattingType.None)
			{
				WriteGridStyle(secondValueAxis.MinorGridLines, secondValueMinorGridKey, true);
			}
			if (secondValueAxis.MajorGridLines.FormattingType != Aspose.Cells.Charts.ChartLineFormattingType.None)
			{
				WriteGridStyle(secondValueAxis.MajorGridLines, secondValueMajorGridKey, true);
			}
			WriteTitleStyle(secondValueAxis.Title, secondValueAxisTitleKey);
		}
	}

	/// <summary>
	/// Returns null when the labels are missing, linked to the source, or have a negative index.
	/// Otherwise the name is a fixed prefix plus the format index that WriteNumberStyles collected.
	/// </summary>
	private string GetAxisDataStyleName(Aspose.Cells.Charts.Axis axis)
	{
		if (axis.TickLabelsOrNull == null || axis.TickLabelsOrNull.NumberFormatLinked || axis.TickLabelsOrNull.NumberFormatIndex < 0)
		{
			return null;
		}
		return StringTable.GetString(-301460769) + axis.TickLabelsOrNull.NumberFormatIndex;
	}

	/// <summary>
	/// Category axis style: optional data-style reference, axis properties, the axis line as
	/// border, then tick-label font. It reads axis.TickLabels unconditionally for the font.
	/// </summary>
	private void WriteCategoryAxisStyle(Aspose.Cells.Charts.Axis axis, string key)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301330950));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301357850), null, StringTable.GetString(-301423358) + ++styleCounter);
		writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330858), null, StringTable.GetString(-301333261));
		string text = GetAxisDataStyleName(axis);
		// Also skips the empty string, although GetAxisDataStyleName only ever returns null or
		// prefix plus index.
		if (!string.IsNullOrEmpty(text))
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301334252), null, text);
		}
		WriteCategoryAxisProperties(axis);
		WriteGraphicProperties(axis.Area.ForegroundColor, axis.AxisLine, axis.Area.FillFormat);
		WriteTextProperties(axis.TickLabels.Font);
		writer.WriteFullEndElement();
		styleNames.Add(key, StringTable.GetString(-301423358) + styleCounter);
	}

	/// <summary>
	/// Same layout as the category style, but the properties come from WriteValueAxisProperties,
	/// which receives the secondary flag.
	/// </summary>
	private void WriteValueAxisStyle(Aspose.Cells.Charts.Axis axis, string key, bool isSecondary)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301330950));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301357850), null, StringTable.GetString(-301423358) + ++styleCounter);
		writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330858), null, StringTable.GetString(-301333261));
		string text = GetAxisDataStyleName(axis);
		if (!string.IsNullOrEmpty(text))
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301334252), null, text);
		}
		WriteValueAxisProperties(axis, isSecondary);
		WriteGraphicProperties(axis.Area.ForegroundColor, axis.AxisLine, axis.Area.FillFormat);
		WriteTextProperties(axis.TickLabels.Font);
		writer.WriteFullEndElement();
		styleNames.Add(key, StringTable.GetString(-301423358) + styleCounter);
	}

	/// <summary>
	/// Grid and high-low line styles. keepStroke true keeps a stroke value even for a line marked
	/// invisible. The fill argument is null, so no fill type is written.
	/// </summary>
	private void WriteGridStyle(Aspose.Cells.Drawing.Line line, string key, bool keepStroke)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301330950));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301357850), null, StringTable.GetString(-301423358) + ++styleCounter);
		writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330858), null, StringTable.GetString(-301333261));
		WriteGraphicProperties(line.Color, line, null, keepStroke);
		writer.WriteFullEndElement();
		styleNames.Add(key, StringTable.GetString(-301423358) + styleCounter);
	}

	/// <summary>
	/// Graphic properties for line-like series. The stroke comes from the series border. When the
	/// border is hidden, the stroke colour comes from the marker instead. The fill comes from the
	/// marker area when markers are shown, otherwise from the series area.
	/// </summary>
	private void WriteLineSeriesGraphicProperties(Aspose.Cells.Charts.Series series)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301328901));
		Aspose.Cells.Drawing.Line border = series.Border;
		writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301286145), null, GetStrokeStyle(border, false));
		// Weight is written only when non-zero, converted from points through the worksheets'
		// settings.
		double wt = border.WeightPt;
		if (wt != 0.0)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301286179), null, ConversionHelper.FormatPointsAsCentimeters(chart.GetWorksheets(), wt));
		}
		// A visible border gives its own colour. A hidden border gives the marker's foreground
		// colour, so the line still takes a colour from the markers.
		if (border.IsVisible)
		{
			System.Drawing.Color color = border.Color;
			if (color.Name != null)
			{
				color = border.Color;
				if (!color.IsEmpty)
				{
					writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301327921), null, ToHexColor(border.Color));
				}
			}
		}
		else
		{
			System.Drawing.Color color = series.Marker.ForegroundColor;
			if (color.Name != null)
			{
				color = series.Marker.ForegroundColor;
				if (!color.IsEmpty)
				{
					writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301327921), null, ToHexColor(series.Marker.ForegroundColor));
				}
			}
		}
		// With marker style None the series area fills the shape. Any other marker style,
		// Automatic included, uses the marker area.
		Aspose.Cells.Drawing.Area area = ((series.Marker.MarkerStyle == Aspose.Cells.Charts.ChartMarkerType.None) ? series.Area : series.Marker.Area);
		FillFormat fillFormat = area.FillFormatOrNull();
		System.Drawing.Color foregroundColor = area.ForegroundColor;
		if (!foregroundColor.IsEmpty)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301327894), null, ToHexColor(foregroundColor));
		}
		// With a fill format present, the fill type is converted only when it is not Automatic and
		// a colour exists. Otherwise the same fixed value that GetStrokeStyle returns for a hidden
		// line is written.
		if (fillFormat != null)
		{
			if (fillFormat.FillType != Aspose.Cells.Drawing.FillType.Automatic && !foregroundColor.IsEmpty)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301252996), null, DrawingEnumConverter.FillTypeToString(fillFormat.FillType));
			}
			else
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301252996), null, StringTable.GetString(-301365065));
			}
		}
		// Transparency 0 writes nothing. Otherwise opacity is (1 - transparency) × 100 plus a
		// suffix. For example, 0.25 gives 75, and it is written to two attributes.
		double transparency = border.Transparency;
		if (transparency != 0.0)
		{
			double num = (1.0 - transparency) * 100.0;
			string text = num.ToString(System.Globalization.CultureInfo.InvariantCulture) + StringTable.GetString(-301423968);
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301286166), null, text);
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301321658), null, text);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Fill-based graphic properties used by areas, series, points, walls, floors and drop bars. A
	/// hidden line's stroke is replaced by the fixed hidden value, because keepStroke is false.
	/// </summary>
	private void WriteGraphicProperties(System.Drawing.Color fillColor, Aspose.Cells.Drawing.Line line, FillFormat fill)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301328901));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301286145), null, GetStrokeStyle(line, false));
		double wt = line.WeightPt;
		if (wt != 0.0)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301286179), null, ConversionHelper.FormatPointsAsCentimeters(chart.GetWorksheets(), wt));
		}
		// The stroke colour needs a visible line and a non-empty colour. An empty Color would
		// otherwise be written as #000000 by ToHexColor.
		if (line.IsVisible && line.Color.Name != null && !line.Color.IsEmpty)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301327921), null, ToHexColor(line.Color));
		}
		if (!fillColor.IsEmpty)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301327894), null, ToHexColor(fillColor));
		}
		// Fill type None writes the fixed hidden value. Other types are converted only when not
		// Automatic and a colour exists; Automatic writes no fill type.
		if (fill != null)
		{
			if (fill.FillType == Aspose.Cells.Drawing.FillType.None)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301252996), null, StringTable.GetString(-301365065));
			}
			else if (fill.FillType != Aspose.Cells.Drawing.FillType.Automatic && !fillColor.IsEmpty)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301252996), null, DrawingEnumConverter.FillTypeToString(fill.FillType));
			}
		}
		double transparency = line.Transparency;
		if (transparency != 0.0)
		{
			// Same opacity conversion as for line series. Transparency 0.4 becomes 60, followed by
			// the suffix. The number is formatted with the invariant culture, so its format does
			// not depend on the current culture.
			string text = ((1.0 - transparency) * 100.0).ToString(System.Globalization.CultureInfo.InvariantCulture) + StringTable.GetString(-301423968);
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301286166), null, text);
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301321658), null, text);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Variant taking keepStroke. Unlike the three-argument form, it converts any non-null fill
	/// type unconditionally. Grid styles pass a null fill, so they get no fill type.
	/// </summary>
	private void WriteGraphicProperties(System.Drawing.Color fillColor, Aspose.Cells.Drawing.Line line, FillFormat fill, bool keepStroke)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301328901));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301286145), null, GetStrokeStyle(line, keepStroke));
		double wt = line.WeightPt;
		if (wt != 0.0)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301286179), null, ConversionHelper.FormatPointsAsCentimeters(chart.GetWorksheets(), wt));
		}
		if (line.IsVisible && line.Color.Name != null && !line.Color.IsEmpty)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301327921), null, ToHexColor(line.Color));
		}
		if (!fillColor.IsEmpty)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301327894), null, ToHexColor(fillColor));
		}
		if (fill != null)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301252996), null, DrawingEnumConverter.FillTypeToString(fill.FillType));
		}
		double transparency = line.Transparency;
		if (transparency != 0.0)
		{
			string text = ((1.0 - transparency) * 100.0).ToString(System.Globalization.CultureInfo.InvariantCulture) + StringTable.GetString(-301423968);
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301286166), null, text);
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301321658), null, text);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Formats red, green and blue as two lowercase hex digits each after '#'. Alpha is ignored.
	/// For example, (255, 128, 10) gives "#ff800a".
	/// </summary>
	private string ToHexColor(System.Drawing.Color color)
	{
		string text = System.Convert.ToString(color.R, 16).PadLeft(2, '0');
		string text2 = System.Convert.ToString(color.G, 16).PadLeft(2, '0');
		string text3 = System.Convert.ToString(color.B, 16).PadLeft(2, '0');
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		stringBuilder.Append('#');
		stringBuilder.Append(text);
		stringBuilder.Append(text2);
		stringBuilder.Append(text3);
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Text properties from a cell Font: colour, family name, then bold, italic and single
	/// underline. Each of these writes three or two attributes in parallel, and the size is written
	/// to three attributes.
	/// </summary>
	private void WriteTextProperties(Aspose.Cells.Font font)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301328924));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301351487), null, ToHexColor(font.Color));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301256206), null, font.Name);
		if (font.IsBold)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301256168), null, StringTable.GetString(-301265937));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301331139), null, StringTable.GetString(-301265937));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301331163), null, StringTable.GetString(-301265937));
		}
		if (font.IsItalic)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301256134), null, StringTable.GetString(-301255798));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301331197), null, StringTable.GetString(-301255798));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301331084), null, StringTable.GetString(-301255798));
		}
		// Only single underline is written. Double and other underline types produce no underline
		// attribute.
		if (font.Underline == Aspose.Cells.FontUnderlineType.Single)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301256126), null, StringTable.GetString(-301364864));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301328960), null, StringTable.GetString(-301210936));
		}
		// The size is the Font.Size value followed by a fixed unit suffix, shared by all three
		// size attributes.
		string text = font.Size + StringTable.GetString(-301412079);
		writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301256632), null, text);
		writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301329107), null, text);
		writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301329129), null, text);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Chart-level plot-area properties, chosen mostly from chartType. Some checks read chart.Type
	/// or chart.Is3D, which hold the values after ApplyType(false, false).
	/// </summary>
	private void WritePlotAreaProperties()
	{
		writer.WriteSimpleElement(StringTable.GetString(-301329216));
		// The deep flag is set for three specific 3D column types, or when OdsChartProperties asks
		// for it.
		if (chart.Type == Aspose.Cells.Charts.ChartType.CylindricalColumn3D || chart.Type == Aspose.Cells.Charts.ChartType.Column3D || chart.Type == Aspose.Cells.Charts.ChartType.PyramidColumn3D || (chart.OdsChartProperties != null && chart.OdsChartProperties.Deep))
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301328016), null, StringTable.GetString(-301353507));
		}
		if (ConversionHelper.IsPairedChartType(chartType))
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301237309), null, StringTable.GetString(-301329025));
		}
		if (ConversionHelper.IsSeriesChart(chartType))
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301328127), null, StringTable.GetString(-301329000));
		}
		if (ConversionHelper.IsBarChart(chartType))
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301364538), null, StringTable.GetString(-301353507));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301329044), null, StringTable.GetString(-301353503));
		}
		// Same angle conversion as the series styles. For example, a first slice angle of 45 gives
		// 45, and 200 gives 250.
		if (ConversionHelper.IsGroupedChartType(chartType) || ChartTypeHelper.IsDoughnut(chartType))
		{
			int angle = 90 - chart.FirstSliceAngle;
			if (angle < 0)
			{
				angle += 360;
			}
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301326682), null, ConversionHelper.FormatInt(angle));
		}
		// Hole size defaults to a fixed string. When chart groups exist, the first group's hole
		// size plus the percent suffix is used instead.
		if (ChartTypeHelper.IsDoughnut(chartType))
		{
			string text = StringTable.GetString(-301329071);
			if (chart.GetChartGroups().Count > 0)
			{
				text = ConversionHelper.FormatInt(chart.ChartGroups[0].GetHoleSize()) + StringTable.GetString(-301423968);
			}
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301328019), null, text);
		}
		// Percent stacking and the special-axis flag are exclusive: a percent-stacked type never
		// gets the special-axis attribute.
		if (ConversionHelper.IsPercentStacked(chartType))
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301334420), null, StringTable.GetString(-301353507));
		}
		else if (ConversionHelper.IsSpecialAxisChart(chartType))
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301328096), null, StringTable.GetString(-301353507));
		}
		// All stock types set one attribute. The two volume variants also set a second attribute.
		switch (chartType)
		{
		case Aspose.Cells.Charts.ChartType.StockHighLowClose:
		case Aspose.Cells.Charts.ChartType.StockOpenHighLowClose:
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301329073), null, StringTable.GetString(-301353507));
			break;
		case Aspose.Cells.Charts.ChartType.StockVolumeHighLowClose:
		case Aspose.Cells.Charts.ChartType.StockVolumeOpenHighLowClose:
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301329073), null, StringTable.GetString(-301353507));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301307221), null, StringTable.GetString(-301353507));
			break;
		}
		writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301307245), null, StringTable.GetString(-301307141));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301307157), null, StringTable.GetString(-301353503));
		// 3D properties follow either the chart's 3D flag or OdsChartProperties. The
		// right-angle-axes setting picks between the two values of the same pair used for other
		// on/off attributes.
		if (chart.Is3D || (chart.OdsChartProperties != null && chart.OdsChartProperties.ThreeDimensional))
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301326617), null, StringTable.GetString(-301353507));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301326641), null, chart.RightAngleAxes ? StringTable.GetString(-301353507) : StringTable.GetString(-301353503));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Value axis properties. For grouped chart types the reversed flag is inverted relative to
	/// IsPlotOrderReversed. A secondary axis gets no crossing attribute.
	/// </summary>
	private void WriteValueAxisProperties(Aspose.Cells.Charts.Axis axis, bool isSecondary)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301329216));
		if (ConversionHelper.IsGroupedChartType(chart.Type))
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327435), null, axis.IsPlotOrderReversed ? StringTable.GetString(-301353503) : StringTable.GetString(-301353507));
		}
		else
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327435), null, axis.IsPlotOrderReversed ? StringTable.GetString(-301353507) : StringTable.GetString(-301353503));
		}
		WriteCommonAxisProperties(axis);
		if (!isSecondary)
		{
			// The crossing written for a value axis is read from the category axis's CrossType and
			// CrossAt.
			WriteAxisCrossing(chart.CategoryAxis);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Category axis properties. The crossing is taken from the value axis, mirroring
	/// WriteValueAxisProperties.
	/// </summary>
	private void WriteCategoryAxisProperties(Aspose.Cells.Charts.Axis axis)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301329216));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327435), null, axis.IsPlotOrderReversed ? StringTable.GetString(-301353507) : StringTable.GetString(-301353503));
		WriteCommonAxisProperties(axis);
		WriteAxisCrossing(chart.ValueAxis);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Properties shared by value and category axes. Radar charts skip one attribute. The order is:
	/// scale, tick marks, label position, spacing.
	/// </summary>
	private void WriteCommonAxisProperties(Aspose.Cells.Charts.Axis axis)
	{
		writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327801), null, axis.IsLogarithmic ? StringTable.GetString(-301353507) : StringTable.GetString(-301353503));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301361690), StringTable.GetString(-301307184), null, StringTable.GetString(-301353503));
		if (!ChartTypeHelper.IsRadar(chart.Type))
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301326709), null, StringTable.GetString(-301353507));
		}
		if (axis.TickLabelsOrNull != null && !axis.TickLabels.NumberFormatLinked)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327371), null, StringTable.GetString(-301353503));
		}
		// Only a hidden value axis on a grouped chart reaches this branch, because the other axes
		// are styled only when visible.
		if (!axis.IsVisible)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301208570), null, StringTable.GetString(-301353503));
		}
		WriteAxisScale(axis);
		WriteTickMarks(axis);
		WriteTickLabelPosition(axis);
		WriteTickSpacing(axis);
	}

	/// <summary>
	/// Only the settings not left on automatic are written: major unit, minor interval count,
	/// maximum and minimum.
	/// </summary>
	private void WriteAxisScale(Aspose.Cells.Charts.Axis axis)
	{
		if (!axis.IsAutomaticMajorUnit)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327687), null, ConversionHelper.FormatDouble(axis.MajorUnit));
		}
		if (!axis.IsAutomaticMinorUnit)
		{
			// Minor units are written as the number of minor steps per major step, rounded. For
			// example, major 10 and minor 4 give 2.5 + 0.5 = 3.0, which becomes 3.
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327664), null, ConversionHelper.FormatInt((int)(axis.MajorUnit / axis.MinorUnit + 0.5)));
		}
		if (!axis.IsAutomaticMaxValue)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327626), null, FormatAxisValue(axis.RawMaxValue));
		}
		if (!axis.IsAutomaticMinValue)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327740), null, FormatAxisValue(axis.RawMinValue));
		}
	}

	/// <summary>
	/// Formats a raw axis bound. Null gives an empty string. Double and decimal go through
	/// FormatDouble. Any other type, such as a date or string, uses its own ToString.
	/// </summary>
	private static string FormatAxisValue(object value)
	{
		if (value == null)
		{
			return string.Empty;
		}
		switch (System.Type.GetTypeCode(value.GetType()))
		{
		case System.TypeCode.Double:
			return ConversionHelper.FormatDouble((double)value);
		case System.TypeCode.Decimal:
			return ConversionHelper.FormatDouble((double)(decimal)value);
		default:
			return value.ToString();
		}
	}

	/// <summary>
	/// Maximum writes a fixed value and Custom writes CrossAt. Automatic and any other cross type
	/// write nothing.
	/// </summary>
	private void WriteAxisCrossing(Aspose.Cells.Charts.Axis axis)
	{
		switch (axis.CrossType)
		{
		case Aspose.Cells.Charts.CrossType.Maximum:
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327487), null, StringTable.GetString(-301292287));
			break;
		case Aspose.Cells.Charts.CrossType.Custom:
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327487), null, ConversionHelper.FormatDouble(axis.CrossAt));
			break;
		}
	}

	private void WriteTickSpacing(Aspose.Cells.Charts.Axis axis)
	{
		_ = axis.TickMarkSpacing;
	}

	/// <summary>
	/// High and Low write a label position plus an on-value flag. None writes the flag with the
	/// other value. NextToAxis and any other value write the on-value flag only.
	/// </summary>
	private void WriteTickLabelPosition(Aspose.Cells.Charts.Axis axis)
	{
		switch (axis.TickLabelPosition)
		{
		case Aspose.Cells.Charts.TickLabelPositionType.High:
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327700), null, StringTable.GetString(-301307193));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327459), null, StringTable.GetString(-301353507));
			break;
		case Aspose.Cells.Charts.TickLabelPositionType.Low:
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327700), null, StringTable.GetString(-301307349));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327459), null, StringTable.GetString(-301353507));
			break;
		case Aspose.Cells.Charts.TickLabelPositionType.None:
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327459), null, StringTable.GetString(-301353503));
			break;
		case Aspose.Cells.Charts.TickLabelPositionType.NextToAxis:
		default:
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327459), null, StringTable.GetString(-301353507));
			break;
		}
		// Rotation is written for every axis that reaches this method, after the position
		// attributes.
		writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301333162), null, EnumStringConverter.IntToString(axis.TickLabels.RotationAngle));
	}

	/// <summary>
	/// Minor and major tick marks each map to an inner flag and an outer flag. Cross sets both on
	/// and None sets both off. Other values, such as automatic ones, write neither flag.
	/// </summary>
	private void WriteTickMarks(Aspose.Cells.Charts.Axis axis)
	{
		switch (axis.MinorTickMark)
		{
		case Aspose.Cells.Charts.TickMarkType.Inside:
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327751), null, StringTable.GetString(-301353507));
			break;
		case Aspose.Cells.Charts.TickMarkType.Outside:
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327772), null, StringTable.GetString(-301353507));
			break;
		case Aspose.Cells.Charts.TickMarkType.Cross:
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327751), null, StringTable.GetString(-301353507));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327772), null, StringTable.GetString(-301353507));
			break;
		case Aspose.Cells.Charts.TickMarkType.None:
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327751), null, StringTable.GetString(-301353503));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327772), null, StringTable.GetString(-301353503));
			break;
		}
		switch (axis.MajorTickMark)
		{
		case Aspose.Cells.Charts.TickMarkType.Inside:
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327821), null, StringTable.GetString(-301353507));
			break;
		case Aspose.Cells.Charts.TickMarkType.Outside:
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327842), null, StringTable.GetString(-301353507));
			break;
		case Aspose.Cells.Charts.TickMarkType.Cross:
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327821), null, StringTable.GetString(-301353507));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327842), null, StringTable.GetString(-301353507));
			break;
		case Aspose.Cells.Charts.TickMarkType.None:
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327821), null, StringTable.GetString(-301353503));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327842), null, StringTable.GetString(-301353503));
			break;
		}
	}

	/// <summary>
	/// Two wrapper elements around the chart element, closed in reverse order.
	/// </summary>
	private void WriteBody()
	{
		writer.WriteSimpleElement(StringTable.GetString(-301307367));
		writer.WriteSimpleElement(StringTable.GetString(-301307377));
		WriteChartElement();
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Chart element: size in centimetres, chart class, chart-area style, and then the children in
	/// a fixed order. The class is taken from chartShape.Chart.Type, which is chart.Type after
	/// Prepare's ApplyType call.
	/// </summary>
	private void WriteChartElement()
	{
		writer.WriteSimpleElement(StringTable.GetString(-301307268));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301208695), null, ConversionHelper.FormatRoundedNumber(chartShape.WidthCM) + StringTable.GetString(-301265325));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301208699), null, ConversionHelper.FormatRoundedNumber(chartShape.HeightCM) + StringTable.GetString(-301265325));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301241661), null, ConversionHelper.GetChartTypeCategory(chartShape.Chart.Type));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301333610), null, (string)styleNames[chartAreaKey]);
		WriteTitle(chart.Title, titleKey, false);
		WriteTitle(chart.SubTitle, subtitleKey, true);
		WriteLegend();
		WritePlotArea();
		WriteLocalTable();
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Titles and subtitles share this writer. Positions are written only when not automatic, and
	/// the text goes into a single paragraph element.
	/// </summary>
	private void WriteTitle(Aspose.Cells.Charts.Title title, string key, bool isSubtitle)
	{
		if (!HasTitleText(title))
		{
			return;
		}
		if (isSubtitle)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301307294));
		}
		else
		{
			writer.WriteSimpleElement(StringTable.GetString(-301307307));
		}
		if (!title.IsAutomaticX())
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301208323), null, ConversionHelper.FormatRoundedNumber(ScaleX(title.GetX())) + StringTable.GetString(-301452304));
		}
		if (!title.IsAutomaticY())
		{
			int y = title.GetY();
			// For plain chart types, a value-axis title moves its Y down by its own height. For
			// example, y 500 with height 200 is scaled as 700.
			if (ChartTypeHelper.IsPlainChart(chart.Type) && title.ParentAxis != null && title.ParentAxis.GetAxisType() == Aspose.Cells.Charts.AxisType.Value)
			{
				y += title.GetHeight();
			}
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301255337), null, ConversionHelper.FormatRoundedNumber(ScaleY(y)) + StringTable.GetString(-301452304));
		}
		writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301333610), null, (string)styleNames[key]);
		writer.WriteSimpleElement(StringTable.GetString(-301329293));
		writer.WriteText(title.GetText());
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// A title counts as present only when it exists, is not deleted and has non-null, non-empty
	/// text.
	/// </summary>
	private bool HasTitleText(Aspose.Cells.Charts.Title title)
	{
		if (title == null || title.GetText() == null || title.IsDeleted || title.GetText() == string.Empty)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Legend element. The position is left out for an undocked legend. X and Y are always scaled.
	/// Width and height are written only for a manual size with a positive ratio.
	/// </summary>
	private void WriteLegend()
	{
		if (!chart.ShowLegend)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301306949));
		// An exception while reading or writing these legend values is caught. RestoreState then
		// runs, and the legend element is still closed after the block.
		try
		{
			if (chart.Legend != null)
			{
				if (chart.Legend.Position != Aspose.Cells.Charts.LegendPositionType.NotDocked)
				{
					writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301333286), null, GetLegendPosition(chart.Legend.Position));
				}
				writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301208323), null, ConversionHelper.FormatRoundedNumber(ScaleX(chart.Legend.GetX())) + StringTable.GetString(-301452304));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301255337), null, ConversionHelper.FormatRoundedNumber(ScaleY(chart.Legend.GetY())) + StringTable.GetString(-301452304));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301333610), null, (string)styleNames[legendKey]);
				if (!chart.Legend.IsAutomaticSize())
				{
					if (chart.Legend.WidthRatioToChart > 0.0)
					{
						// The size is the ratio times the chart object's size in centimetres. For
						// example, a width of 12 cm and a ratio of 0.25 give 3 cm.
						double x = chart.ChartObject.WidthCM * chart.Legend.WidthRatioToChart;
						writer.WriteQualifiedAttribute(StringTable.GetString(-301328608), StringTable.GetString(-301208695), null, ConversionHelper.FormatRoundedNumber(x) + StringTable.GetString(-301265325));
					}
					if (chart.Legend.HeightRatioToChart > 0.0)
					{
						double y = chart.ChartObject.HeightCM * chart.Legend.HeightRatioToChart;
						writer.WriteQualifiedAttribute(StringTable.GetString(-301328608), StringTable.GetString(-301208699), null, ConversionHelper.FormatRoundedNumber(y) + StringTable.GetString(-301265325));
					}
				}
			}
		}
		catch (System.Exception)
		{
		}
		finally
		{
			chart.RestoreState(false);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Plot area element. Children are written in this order: cell range, bounds, scene or light
	/// settings, axes, series, stock bars and lines, wall and floor.
	/// </summary>
	private void WritePlotArea()
	{
		writer.WriteSimpleElement(StringTable.GetString(-301306968));
		// Worksheet cell ranges are referenced only when no series uses literal data. Otherwise
		// the series point into the local table.
		if (!hasLiteralCategories && !hasLiteralValues)
		{
			string text = BuildCellRangeAddress(chart);
			if (text != null)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333398), null, text);
			}
		}
		if (chart.PlotArea != null || chart.ChartArea != null)
		{
			WritePlotAreaBounds();
		}
		// Scene attributes stored on the chart are copied as they are, replacing the computed 3D
		// scene. Computed values are written only for 3D charts without stored ones, and only when
		// GetTransform returns a value.
		if (chart.OdsChartProperties != null && chart.OdsChartProperties.SceneAttributes != null)
		{
			System.Collections.IEnumerator enumerator = chart.OdsChartProperties.SceneAttributes.Keys.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string item = (string)enumerator.Current;
				string text2 = (string)chart.OdsChartProperties.SceneAttributes[item];
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333060), item, null, text2);
			}
		}
		else if (is3D)
		{
			string value = GetTransform();
			if (value != null)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333060), StringTable.GetString(-301358941), null, value);
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333060), StringTable.GetString(-301306990), null, GetViewReferencePoint());
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333060), StringTable.GetString(-301307000), null, GetViewPlaneNormal());
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333060), StringTable.GetString(-301307002), null, GetViewUp());
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333060), StringTable.GetString(-301306884), null, StringTable.GetString(-301306912));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333060), StringTable.GetString(-301306926), null, StringTable.GetString(-301306943));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333060), StringTable.GetString(-301307074), null, StringTable.GetString(-301355666));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333060), StringTable.GetString(-301307101), null, StringTable.GetString(-301307118));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333060), StringTable.GetString(-301307136), null, StringTable.GetString(-301307023));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333060), StringTable.GetString(-301307027), null, StringTable.GetString(-301307054));
			}
		}
		writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301333610), null, (string)styleNames[plotAreaKey]);
		if (chart.OdsChartProperties != null && chart.OdsChartProperties.LightSources != null)
		{
			System.Collections.IEnumerator enumerator2 = chart.OdsChartProperties.LightSources.GetEnumerator();
			while (enumerator2.MoveNext())
			{
				CustomProperty2 light = (CustomProperty2)enumerator2.Current;
				writer.WriteSimpleElement(StringTable.GetString(-301307064));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333060), StringTable.GetString(-301333225), null, light.LightColor);
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333060), StringTable.GetString(-301333125), null, light.LightDirection);
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333060), StringTable.GetString(-301333141), null, light.LightEnabled);
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333060), StringTable.GetString(-301333147), null, light.LightSpecular);
				writer.WriteFullEndElement();
			}
		}
		WriteAxes();
		WriteSeries();
		// Every chart group is checked. Groups with drop bars or high-low lines all reuse the
		// single styles built from the last group.
		if (IsStockType(chartType))
		{
			System.Collections.IEnumerator enumerator3 = chart.GetChartGroups().GetEnumerator();
			while (enumerator3.MoveNext())
			{
				SeriesGroup3 group = (SeriesGroup3)enumerator3.Current;
				if (group.HasUpDownBars())
				{
					WriteStockBars(true, group.GetUpBars(), (string)styleNames[upBarsKey]);
					WriteStockBars(false, group.GetDownBars(), (string)styleNames[downBarsKey]);
				}
				if (group.HasHighLowLines())
				{
					WriteStockRangeLine(group.GetHighLowLines(), (string)styleNames[highLowLinesKey]);
				}
			}
		}
		WriteWallAndFloor();
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Position and size in inches, converted to centimetres. Offsets in slots 1 and 2 are doubled,
	/// shift the position and widen the size; slots 3 and 0 only widen. Example: x 400, width 3200,
	/// chart 5 in gives 0.5 and 4.0; slot 1 at -0.1 gives 0.3 and 4.2.
	/// </summary>
	private void WritePlotAreaBounds()
	{
		if (chart.PlotArea != null)
		{
			double position = ScaleX(chart.PlotArea.GetX());
			double size = ScaleWidth(chart.PlotArea.GetWidth());
			double margin = 0.0;
			if (axisOffsets[1] != null)
			{
				margin += Math.Abs(axisOffsets[1][0]) * 2.0;
				position -= margin;
			}
			if (axisOffsets[3] != null)
			{
				margin += Math.Abs(axisOffsets[3][0]) * 2.0;
			}
			// The position is clamped at 0 and the size at the chart's width or height, so a large
			// margin cannot push the plot area outside the chart.
			if (position < 0.0)
			{
				position = 0.0;
			}
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301208323), null, ConversionHelper.FormatRoundedNumber(ConversionHelper.InchesToCentimeters(position)) + StringTable.GetString(-301265325));
			size += margin;
			if (size > widthInch)
			{
				size = widthInch;
			}
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301208695), null, ConversionHelper.FormatRoundedNumber(ConversionHelper.InchesToCentimeters(size)) + StringTable.GetString(-301265325));
			position = ScaleY(chart.PlotArea.GetY());
			size = ScaleHeight(chart.PlotArea.GetHeight());
			margin = 0.0;
			if (axisOffsets[2] != null)
			{
				margin += Math.Abs(axisOffsets[2][1]) * 2.0;
				position -= margin;
			}
			if (axisOffsets[0] != null)
			{
				margin += Math.Abs(axisOffsets[0][1]) * 2.0;
			}
			if (position < 0.0)
			{
				position = 0.0;
			}
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301255337), null, ConversionHelper.FormatRoundedNumber(ConversionHelper.InchesToCentimeters(position)) + StringTable.GetString(-301265325));
			size += margin;
			if (size > heightInch)
			{
				size = heightInch;
			}
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301208699), null, ConversionHelper.FormatRoundedNumber(ConversionHelper.InchesToCentimeters(size)) + StringTable.GetString(-301265325));
		}
	}

	/// <summary>
	/// Pie and doughnut types get their own two axes. Other types try all five axes in a fixed
	/// order, and WriteAxis skips those that are null or hidden.
	/// </summary>
	private void WriteAxes()
	{
		switch (chartType)
		{
		case Aspose.Cells.Charts.ChartType.Doughnut:
		case Aspose.Cells.Charts.ChartType.DoughnutExploded:
		case Aspose.Cells.Charts.ChartType.Pie:
		case Aspose.Cells.Charts.ChartType.Pie3D:
		case Aspose.Cells.Charts.ChartType.PiePie:
		case Aspose.Cells.Charts.ChartType.PieExploded:
		case Aspose.Cells.Charts.ChartType.Pie3DExploded:
		case Aspose.Cells.Charts.ChartType.PieBar:
			WritePieCategoryAxis();
			WritePieValueAxis();
			break;
		default:
			WriteAxis(chart.CategoryAxis, StringTable.GetString(-301327419), false);
			WriteAxis(chart.ValueAxis, StringTable.GetString(-301327563), false);
			WriteAxis(chart.GetDepthAxis(), StringTable.GetString(-301327495), false);
			WriteAxis(chart.SecondaryCategoryAxis, StringTable.GetString(-301327579), true);
			WriteAxis(chart.SecondaryValueAxis, StringTable.GetString(-301327605), true);
			break;
		}
	}

	/// <summary>
	/// Written only when a series exists and the category axis is visible. The categories come from
	/// the first series' XValues, resolved to a sheet reference.
	/// </summary>
	private void WritePieCategoryAxis()
	{
		if (chart.NSeries.Count < 1 || !chart.CategoryAxis.IsVisible)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301307713));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327403), null, StringTable.GetString(-301208323));
		if (chart.NSeries.Count > 0)
		{
			string xValues = chart.NSeries[0].XValues;
			if (!string.IsNullOrEmpty(xValues))
			{
				writer.WriteSimpleElement(StringTable.GetString(-301307730));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333398), null, ResolveSheetReference(xValues));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301333610), null, (string)styleNames[categoryAxisKey]);
				writer.WriteFullEndElement();
			}
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Always written for pie-like charts, with the value-axis style name. That name is stored only
	/// when the value axis was visible or the chart type grouped.
	/// </summary>
	private void WritePieValueAxis()
	{
		writer.WriteSimpleElement(StringTable.GetString(-301307713));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327403), null, StringTable.GetString(-301255337));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301357850), null, StringTable.GetString(-301327563));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301333610), null, (string)styleNames[valueAxisKey]);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Sets the literal flags and rowCount from every series. Only sources without formula tokens
	/// and with at least one literal count. For example, 3 literal values and 5 literal categories
	/// give rowCount 5.
	/// </summary>
	private void ScanLiteralData()
	{
		for (int i = 0; i < chart.NSeries.Count; i++)
		{
			Aspose.Cells.Charts.Series series = chart.NSeries[i];
			if (series.GetValuesSource() != null && series.GetValuesSource().FormulaTokens == null && series.GetValuesSource().GetLiterals() != null && series.GetValuesSource().GetLiterals().Count > 0)
			{
				if (series.GetValuesSource().GetLiterals().Count > rowCount)
				{
					rowCount = series.GetValuesSource().GetLiterals().Count;
				}
				hasLiteralValues = true;
			}
			if (series.GetCategorySource() != null && series.GetCategorySource().FormulaTokens == null && series.GetCategorySource().GetLiterals() != null && series.GetCategorySource().GetLiterals().Count > 0)
			{
				if (series.GetCategorySource().GetLiterals().Count > rowCount)
				{
					rowCount = series.GetCategorySource().GetLiterals().Count;
				}
				hasLiteralCategories = true;
			}
			ChartSeriesSource nameSource = series.NameSource;
			// A literal (non-formula) series name alone raises rowCount to at least 1. This makes
			// room for the header row even without literal values.
			string text = ((nameSource == null || nameSource.HasFormula()) ? null : series.NameSource.GetSingleLiteral());
			if (text != null)
			{
				rowCount = ((rowCount <= 1) ? 1 : rowCount);
			}
		}
	}

	/// <summary>
	/// Writes one axis with its dimension name, class and style. Then come its title, chosen by
	/// comparing dimension names, and its grids. A null or hidden axis writes nothing.
	/// </summary>
	private void WriteAxis(Aspose.Cells.Charts.Axis axis, string dimensionName, bool isSecondary)
	{
		if (axis != null && axis.IsVisible)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301307713));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301357850), null, dimensionName);
			if (axis.GetAxisType() == Aspose.Cells.Charts.AxisType.Value)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327403), null, StringTable.GetString(-301255337));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301333610), null, (string)styleNames[isSecondary ? secondValueAxisKey : valueAxisKey]);
			}
			else if (axis.GetAxisType() == Aspose.Cells.Charts.AxisType.Category)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327403), null, StringTable.GetString(-301208323));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301333610), null, (string)styleNames[isSecondary ? secondCategoryAxisKey : categoryAxisKey]);
				if (chart.NSeries.Count > 0)
				{
					// Categories that come from a worksheet reference use the first series'
					// XValues. Literal categories point to column 0 of the local table.
					if (IsNumericSource(chart.NSeries[0].GetCategorySource()))
					{
						string xValues = chart.NSeries[0].XValues;
						if (!string.IsNullOrEmpty(xValues))
						{
							writer.WriteSimpleElement(StringTable.GetString(-301307730));
							writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333398), null, ResolveSheetReference(xValues));
							writer.WriteFullEndElement();
						}
					}
					else if (hasLiteralCategories && chart.NSeries[0].GetCategorySource() != null && chart.NSeries[0].GetCategorySource().GetLiterals() != null)
					{
						writer.WriteSimpleElement(StringTable.GetString(-301307730));
						writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333398), null, BuildLocalTableRange(0, false));
						writer.WriteFullEndElement();
					}
				}
			}
			else if (axis.GetAxisType() == Aspose.Cells.Charts.AxisType.Series)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327403), null, StringTable.GetString(-301382564));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301333610), null, (string)styleNames[seriesAxisKey]);
			}
			// Maps each of the five dimension names used by WriteAxes to its title key. Any other
			// name writes no title.
			if (!(dimensionName == StringTable.GetString(-301327419)))
			{
				if (!(dimensionName == StringTable.GetString(-301327563)))
				{
					if (!(dimensionName == StringTable.GetString(-301327495)))
					{
						if (!(dimensionName == StringTable.GetString(-301327579)))
						{
							if (dimensionName == StringTable.GetString(-301327605))
							{
								WriteTitle(axis.Title, secondValueAxisTitleKey, false);
							}
						}
						else
						{
							WriteTitle(axis.Title, secondCategoryAxisTitleKey, false);
						}
					}
					else
					{
						WriteTitle(axis.Title, seriesAxisTitleKey, false);
					}
				}
				else
				{
					WriteTitle(axis.Title, valueAxisTitleKey, false);
				}
			}
			else
			{
				WriteTitle(axis.Title, categoryAxisTitleKey, false);
			}
			// Grid styles are looked up under the shared major and minor keys, whatever the axis.
			// WriteGrid leaves out the style attribute when that key was never stored.
			if (axis.MajorGridLines.FormattingType != Aspose.Cells.Charts.ChartLineFormattingType.None)
			{
				WriteGrid(axis.MajorGridLines, StringTable.GetString(-301377713), majorGridKey);
			}
			if (axis.MinorGridLines.FormattingType != Aspose.Cells.Charts.ChartLineFormattingType.None)
			{
				WriteGrid(axis.MinorGridLines, StringTable.GetString(-301378373), minorGridKey);
			}
			writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Builds a local-table reference: a fixed prefix, then $column$1 for the header, or $column$2
	/// plus a fixed separator, $column$ and rowCount + 1 for data. For example, rowCount 3 covers
	/// rows 2 to 4, below the header row.
	/// </summary>
	private string BuildLocalTableRange(int column, bool headerOnly)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringTable.GetString(-301320294));
		stringBuilder.Append('$');
		stringBuilder.Append(CellsHelper.ColumnIndexToName(column));
		stringBuilder.Append('$');
		if (headerOnly)
		{
			stringBuilder.Append('1');
		}
		else
		{
			stringBuilder.Append('2');
			stringBuilder.Append(StringTable.GetString(-301307753));
			stringBuilder.Append(CellsHelper.ColumnIndexToName(column));
			stringBuilder.Append('$');
			stringBuilder.Append(NumberFormatter.FormatInteger(rowCount + 1));
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Grid element with a class and an optional style. The line argument is not read.
	/// </summary>
	private void WriteGrid(Aspose.Cells.Drawing.Line line, string className, string key)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301307763));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301241661), null, className);
		if (styleNames[key] != null)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301333610), null, (string)styleNames[key]);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Passes seriesKeyPrefix + i, matching the keys stored by WriteSeriesStyles.
	/// </summary>
	private void WriteSeries()
	{
		SeriesCollection nSeries = chart.NSeries;
		int count = chart.NSeries.Count;
		for (int i = 0; i < count; i++)
		{
			Aspose.Cells.Charts.Series series = nSeries[i];
			WriteSeriesElement(series, seriesKeyPrefix + i, i);
		}
	}

	/// <summary>
	/// Only Reference sources count. Null and literal sources return false.
	/// </summary>
	internal static bool IsNumericSource(ChartSeriesSource source)
	{
		if (source != null)
		{
			return source.GetSourceKind() == DataSourceKind.Reference;
		}
		return false;
	}

	/// <summary>
	/// One series element. Attributes come first (values range, class, name, attached axis, style),
	/// then children: domain, first trendline, one error indicator, data points.
	/// </summary>
	private void WriteSeriesElement(Aspose.Cells.Charts.Series series, string key, int index)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301307652));
		string text = string.Empty;
		// Literal values point to local-table column index + 1, because column 0 holds the
		// categories. Reference values use their resolved formula. Otherwise no values attribute
		// is written.
		if (hasLiteralValues && series.GetValuesSource() != null && series.GetValuesSource().FormulaTokens == null)
		{
			text = BuildLocalTableRange(index + 1, false);
		}
		else if (IsNumericSource(series.GetValuesSource()))
		{
			text = GetSourceReference(series.GetValuesSource());
		}
		if (!string.IsNullOrEmpty(text))
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301327540), null, text);
		}
		Aspose.Cells.Charts.ChartType groupType = series.GetGroup().GetChartType();
		// The class attribute depends on the group type. Doughnut groups get none. Line groups get
		// a fixed class on stock charts, or the series' own class when there are several groups.
		// Stock groups mark only Column series.
		switch (groupType)
		{
		case Aspose.Cells.Charts.ChartType.Doughnut:
		case Aspose.Cells.Charts.ChartType.DoughnutExploded:
			break;
		case Aspose.Cells.Charts.ChartType.Line:
		case Aspose.Cells.Charts.ChartType.LineStacked:
		case Aspose.Cells.Charts.ChartType.Line100PercentStacked:
		case Aspose.Cells.Charts.ChartType.LineWithDataMarkers:
		case Aspose.Cells.Charts.ChartType.LineStackedWithDataMarkers:
		case Aspose.Cells.Charts.ChartType.Line100PercentStackedWithDataMarkers:
		case Aspose.Cells.Charts.ChartType.Line3D:
			if (IsStockType(chartType))
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301241661), null, StringTable.GetString(-301326572));
			}
			else if (chart.ChartGroups.Count > 1)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301241661), null, ConversionHelper.GetChartTypeCategory(series.Type));
			}
			break;
		case Aspose.Cells.Charts.ChartType.StockHighLowClose:
		case Aspose.Cells.Charts.ChartType.StockOpenHighLowClose:
		case Aspose.Cells.Charts.ChartType.StockVolumeHighLowClose:
		case Aspose.Cells.Charts.ChartType.StockVolumeOpenHighLowClose:
			if (series.Type == Aspose.Cells.Charts.ChartType.Column)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301241661), null, StringTable.GetString(-301417154));
			}
			break;
		default:
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301241661), null, ConversionHelper.GetChartTypeCategory(series.Type));
			break;
		}
		string name = series.Name;
		if (!string.IsNullOrEmpty(name))
		{
			// A name starting with the reference prefix is resolved to a sheet reference. With
			// literal values, the name points to its local-table header cell. Otherwise the
			// literal name is written as text under another namespace.
			if (name.StartsWith(StringTable.GetString(-301352423)))
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301328212), null, ResolveSheetReference(name));
			}
			else if (hasLiteralValues)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301328212), null, BuildLocalTableRange(index + 1, true));
			}
			else
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301329249), StringTable.GetString(-301328168), null, name);
			}
		}
		// Attaches to the secondary value axis, using the same dimension name WriteAxes gives it,
		// only when that axis exists and is visible. With several groups the others attach to the
		// primary value axis.
		if (series.PlotOnSecondAxis && chart.SecondValueAxis != null && chart.SecondValueAxis.IsVisible)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301328140), null, StringTable.GetString(-301327605));
		}
		else if (chart.ChartGroups.Count > 1)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301328140), null, StringTable.GetString(-301327563));
		}
		writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301333610), null, (string)styleNames[key]);
		// Bubble and scatter groups with reference categories get a domain child holding the
		// category range.
		if ((IsBubbleType(series.GetGroup().GetChartType()) || IsScatterType(series.GetGroup().GetChartType())) && IsNumericSource(series.GetCategorySource()))
		{
			writer.WriteSimpleElement(StringTable.GetString(-301307679));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333398), null, GetSourceReference(series.GetCategorySource()));
			writer.WriteFullEndElement();
		}
		// Only the first trendline is written.
		if (series.TrendLines != null && series.TrendLines.Count > 0)
		{
			WriteRegressionCurve(series.TrendLines[0]);
		}
		// The Y error bar takes precedence. An X error bar is written only when the Y bar's
		// display type is None.
		if (series.YErrorBar.DisplayType != Aspose.Cells.Charts.ErrorBarDisplayType.None)
		{
			WriteErrorIndicator(series.YErrorBar);
		}
		else if (series.XErrorBar.DisplayType != Aspose.Cells.Charts.ErrorBarDisplayType.None)
		{
			WriteErrorIndicator(series.XErrorBar);
		}
		WriteDataPoints(series, index);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// 3D charts or charts with stored scene attributes get a wall and a floor, each only when
	/// present. Other charts get one wall element using the plot-area style.
	/// </summary>
	private void WriteWallAndFloor()
	{
		string text = (string)styleNames[plotAreaKey];
		if (is3D || (chart.OdsChartProperties != null && chart.OdsChartProperties.SceneAttributes != null))
		{
			if (chart.Walls != null)
			{
				writer.WriteSimpleElement(StringTable.GetString(-301307690));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301333610), null, (string)styleNames[wallKey]);
				writer.WriteFullEndElement();
			}
			if (chart.Floor != null)
			{
				writer.WriteSimpleElement(StringTable.GetString(-301307707));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301333610), null, (string)styleNames[floorKey]);
				writer.WriteFullEndElement();
			}
		}
		else if (text != null)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301307690));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301333610), null, text);
			writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// The four stock chart types. Prepare uses this test to apply the actual type, and the body
	/// uses it for drop bars and line classes.
	/// </summary>
	private static bool IsStockType(ChartType type)
	{
		if (type == Aspose.Cells.Charts.ChartType.StockHighLowClose || type == Aspose.Cells.Charts.ChartType.StockOpenHighLowClose || type == Aspose.Cells.Charts.ChartType.StockVolumeHighLowClose || type == Aspose.Cells.Charts.ChartType.StockVolumeOpenHighLowClose)
		{
			return true;
		}
		return false;
	}

	private bool IsBubbleType(ChartType type)
	{
		if (type == Aspose.Cells.Charts.ChartType.Bubble || type == Aspose.Cells.Charts.ChartType.Bubble3D)
		{
			return true;
		}
		return false;
	}

	private bool IsScatterType(ChartType type)
	{
		if (type == Aspose.Cells.Charts.ChartType.Scatter || type == Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithDataMarker || type == Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithoutDataMarker || type == Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithDataMarker || type == Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithoutDataMarker)
		{
			return true;
		}
		return false;
	}

	private bool NeedsNewPointStyle(Aspose.Cells.Charts.ChartPoint previous, Aspose.Cells.Charts.ChartPoint current)
	{
		if (previous == null || !current.Area.ForegroundColor.Equals(previous.Area.ForegroundColor) || !current.Border.Color.Equals(previous.Border.Color) || current.Border.WeightPt != previous.Border.WeightPt)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Local data table used when series hold literal data. It has one header row: an empty cell,
	/// then one cell per series. Data rows follow only when literal values or categories exist.
	/// </summary>
	private void WriteLocalTable()
	{
		if (rowCount <= 0)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301307861));
		writer.WriteEscapedAttribute(StringTable.GetString(-301307879), StringTable.GetString(-301307896));
		writer.WriteSimpleElement(StringTable.GetString(-301307778));
		writer.WriteSimpleElement(StringTable.GetString(-301307811));
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
		writer.WriteSimpleElement(StringTable.GetString(-301307836));
		writer.WriteSimpleElement(StringTable.GetString(-301307811));
		// The repeat attribute is written only for more than one series, in the element for the
		// series columns.
		if (chart.NSeries.Count > 1)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301307486), ConversionHelper.FormatInt(chart.NSeries.Count));
		}
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
		writer.WriteSimpleElement(StringTable.GetString(-301307514));
		writer.WriteSimpleElement(StringTable.GetString(-301307424));
		writer.WriteSimpleElement(StringTable.GetString(-301307446));
		writer.WriteSimpleElement(StringTable.GetString(-301329293));
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
		int i;
		for (i = 0; i < chart.NSeries.Count; i++)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301307446));
			writer.WriteEscapedAttribute(StringTable.GetString(-301307597), StringTable.GetString(-301353596));
			writer.WriteSimpleElement(StringTable.GetString(-301329293));
			Aspose.Cells.Charts.Series series = chart.NSeries[i];
			// The header text is the literal series name. Without one, a fixed prefix plus the
			// column name of position i + 1 is used, matching the column that BuildLocalTableRange
			// gives that series.
			string text = ((series.NameSource == null) ? null : series.NameSource.GetSingleLiteral());
			if (string.IsNullOrEmpty(text))
			{
				text = StringTable.GetString(-301338739) + CellsHelper.ColumnIndexToName(i + 1);
			}
			writer.WriteText(text);
			writer.WriteFullEndElement();
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
		if (hasLiteralCategories || hasLiteralValues)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301307621));
			// Each row holds the first series' category literal followed by every series' value
			// literal at the same index. Lists shorter than rowCount leave empty cells.
			for (int j = 0; j < rowCount; j++)
			{
				writer.WriteSimpleElement(StringTable.GetString(-301307424));
				ChartSeriesSource categorySource = chart.NSeries[0].GetCategorySource();
				ArrayList arrayList = ((categorySource == null) ? null : categorySource.GetLiterals());
				WriteTableCell(arrayList, j, true);
				for (i = 0; i < chart.NSeries.Count; i++)
				{
					Aspose.Cells.Charts.Series series2 = chart.NSeries[i];
					ChartSeriesSource valuesSource = series2.GetValuesSource();
					ArrayList arrayList2 = ((valuesSource == null) ? null : valuesSource.GetLiterals());
					WriteTableCell(arrayList2, j, false);
				}
				writer.WriteFullEndElement();
			}
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// A missing or null category entry becomes an empty string cell. A missing value becomes a
	/// bare empty cell. A non-double entry is cast to string, and the cast throws for any other
	/// type.
	/// </summary>
	private void WriteTableCell(ArrayList values, int row, bool isCategory)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301307446));
		if (values != null && row < values.Count)
		{
			object obj = values[row];
			if (obj == null)
			{
				if (isCategory)
				{
					writer.WriteEscapedAttribute(StringTable.GetString(-301307597), StringTable.GetString(-301353596));
					writer.WriteSimpleElement(StringTable.GetString(-301329293));
					writer.WriteFullEndElement();
				}
			}
			else if (obj is double)
			{
				double num = (double)obj;
				writer.WriteEscapedAttribute(StringTable.GetString(-301307597), StringTable.GetString(-301406199));
				// Whole numbers within int range are written as integers, and anything else with
				// FormatDouble. For example, 3.0 gives "3", while 2.5 and 3e10 go through
				// FormatDouble.
				string text = ((!(num == Math.Floor(num)) || Math.Abs(num) > int.MaxValue) ? ConversionHelper.FormatDouble(num) : ConversionHelper.FormatInt((int)num));
				writer.WriteEscapedAttribute(StringTable.GetString(-301307636), text);
				writer.WriteSimpleElement(StringTable.GetString(-301329293));
				writer.WriteText(text);
				writer.WriteFullEndElement();
			}
			else
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301307597), StringTable.GetString(-301353596));
				string text2 = (string)obj;
				writer.WriteSimpleElement(StringTable.GetString(-301329293));
				writer.WriteText(text2);
				writer.WriteFullEndElement();
			}
		}
		else if (isCategory)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301307597), StringTable.GetString(-301353596));
			writer.WriteSimpleElement(StringTable.GetString(-301329293));
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Regression curve for a trendline. R² display adds one attribute, and adds a second one when
	/// the equation is hidden. Either display option adds an empty equation child.
	/// </summary>
	private void WriteRegressionCurve(Aspose.Cells.Charts.Trendline trendline)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301307535));
		bool hasEquation = false;
		if (trendline.DisplayRSquared)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301307556), null, StringTable.GetString(-301353507));
			if (!trendline.DisplayEquation)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301333261), StringTable.GetString(-301307579), null, StringTable.GetString(-301353503));
			}
			hasEquation = true;
		}
		else if (trendline.DisplayEquation)
		{
			hasEquation = true;
		}
		if (hasEquation)
		{
			_ = trendline.DataLabels;
			writer.WriteSimpleElement(StringTable.GetString(-301306194));
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes an empty error-indicator element for a non-null error bar. No error-bar settings are
	/// read.
	/// </summary>
	private void WriteErrorIndicator(Aspose.Cells.Charts.ErrorBar errorBar)
	{
		if (errorBar != null)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301306223));
			writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Writes the gain or loss marker element, chosen by isUp, with its style when one was stored.
	/// The bars argument is not read.
	/// </summary>
	private void WriteStockBars(bool isUp, Aspose.Cells.Charts.DropBars bars, string styleName)
	{
		string name = (isUp ? StringTable.GetString(-301306145) : StringTable.GetString(-301306115));
		writer.WriteSimpleElement(name);
		if (styleName != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301328966), styleName);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the stock range line with the high-low line style when one was stored. The line
	/// argument is not read.
	/// </summary>
	private void WriteStockRangeLine(Aspose.Cells.Drawing.Line line, string styleName)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301306311));
		if (styleName != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301328966), styleName);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Converts degrees to radians and builds three rotation matrices: x and y put -sin above the
	/// diagonal, while z puts +sin at [0,1]. A zero angle leaves its matrix as identity. The
	/// product is z·(y·x), then a fixed matrix multiplies it from the left.
	/// </summary>
	private static string BuildTransformMatrix(double angleX, double angleY, double angleZ)
	{
		double a = angleX * Math.PI / 180.0;
		double b = angleY * Math.PI / 180.0;
		double b2 = angleZ * Math.PI / 180.0;
		double[,] array = new double[3, 3]
		{
			{ 1.0, 0.0, 0.0 },
			{ 0.0, 1.0, 0.0 },
			{ 0.0, 0.0, 1.0 }
		};
		double[,] array2 = new double[3, 3]
		{
			{ 1.0, 0.0, 0.0 },
			{ 0.0, 1.0, 0.0 },
			{ 0.0, 0.0, 1.0 }
		};
		double[,] array3 = new double[3, 3]
		{
			{ 1.0, 0.0, 0.0 },
			{ 0.0, 1.0, 0.0 },
			{ 0.0, 0.0, 1.0 }
		};
		if (a != 0.0)
		{
			array[1, 1] = Math.Cos(a);
			array[1, 2] = 0.0 - Math.Sin(a);
			array[2, 1] = Math.Sin(a);
			array[2, 2] = Math.Cos(a);
		}
		if (b != 0.0)
		{
			array2[0, 0] = Math.Cos(b);
			array2[0, 2] = 0.0 - Math.Sin(b);
			array2[2, 0] = Math.Sin(b);
			array2[2, 2] = Math.Cos(b);
		}
		if (b2 != 0.0)
		{
			array3[0, 0] = Math.Cos(b2);
			array3[0, 1] = Math.Sin(b2);
			array3[1, 0] = 0.0 - Math.Sin(b2);
			array3[1, 1] = Math.Cos(b2);
		}
		double[,] a2 = ConversionHelper.MultiplyMatrix3x3(array2, array);
		a2 = ConversionHelper.MultiplyMatrix3x3(array3, a2);
		double[,] array4 = new double[3, 3]
		{
			{ 0.9063067710498242, -0.0733876362771618, 0.416199821709347 },
			{ 0.0, 0.984807599917971, 0.173649045905254 },
			{ -0.4226204405246404, -0.157379306090273, 0.892537795986984 }
		};
		double[,] array5 = ConversionHelper.MultiplyMatrix3x3(array4, a2);
		System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
		// Emits the nine entries column by column ([0,0], [1,0], [2,0], then the next column), in
		// invariant culture. Each entry is followed by the separator, and the closing string comes
		// after the last separator.
		return StringTable.GetString(-301306332) + array5[0, 0].ToString(inv) + StringTable.GetString(-301352415) + array5[1, 0].ToString(inv) + StringTable.GetString(-301352415) + array5[2, 0].ToString(inv) + StringTable.GetString(-301352415) + array5[0, 1].ToString(inv) + StringTable.GetString(-301352415) + array5[1, 1].ToString(inv) + StringTable.GetString(-301352415) + array5[2, 1].ToString(inv) + StringTable.GetString(-301352415) + array5[0, 2].ToString(inv) + StringTable.GetString(-301352415) + array5[1, 2].ToString(inv) + StringTable.GetString(-301352415) + array5[2, 2].ToString(inv) + StringTable.GetString(-301352415) + StringTable.GetString(-301306347);
	}

	/// <summary>
	/// Pie3D types compute the matrix from Elevation - 90 about x. For example, elevation 30 gives
	/// -60 degrees. Surface contour types and every other type return fixed strings.
	/// </summary>
	private string GetTransform()
	{
		switch (chartType)
		{
		case Aspose.Cells.Charts.ChartType.Pie3D:
		case Aspose.Cells.Charts.ChartType.Pie3DExploded:
			return BuildTransformMatrix(chart.Elevation - 90, 0.0, 0.0);
		case Aspose.Cells.Charts.ChartType.SurfaceContour:
		case Aspose.Cells.Charts.ChartType.SurfaceContourWireframe:
			return StringTable.GetString(-301306246);
		default:
			return StringTable.GetString(-301305900);
		}
	}

	/// <summary>
	/// Scales a fixed vector by 103.9 / (Perspective + 3.9). For example, perspective 30 gives
	/// about 3.065, and the first coordinate becomes about 12683.
	/// </summary>
	private string GetViewReferencePoint()
	{
		double[] array = new double[3] { 4138.0, 2410.0, 5771.0 };
		double num = 103.9 / (chart.Perspective + 3.9);
		return string.Concat(string.Concat(StringTable.GetString(-301355190) + num * array[0] + StringTable.GetString(-301352415), num * array[1] + StringTable.GetString(-301352415)), num * array[2] + StringTable.GetString(-301355198));
	}

	private string GetViewPlaneNormal()
	{
		return StringTable.GetString(-301306737);
	}

	private string GetViewUp()
	{
		return StringTable.GetString(-301306679);
	}

	/// <summary>
	/// A hidden line gives the fixed hidden value unless keepStroke is true. Dash has its own
	/// value. Solid, dot, dash-dot and the gray styles all map to one shared value, and any other
	/// style gives the hidden value.
	/// </summary>
	private string GetStrokeStyle(Aspose.Cells.Drawing.Line line, bool keepStroke)
	{
		if (!line.IsVisible && !keepStroke)
		{
			return StringTable.GetString(-301365065);
		}
		switch (line.Style)
		{
		case Aspose.Cells.Drawing.LineType.Dash:
			return StringTable.GetString(-301306572);
		case Aspose.Cells.Drawing.LineType.Solid:
		case Aspose.Cells.Drawing.LineType.Dot:
		case Aspose.Cells.Drawing.LineType.DashDot:
		case Aspose.Cells.Drawing.LineType.DashDotDot:
		case Aspose.Cells.Drawing.LineType.DarkGray:
		case Aspose.Cells.Drawing.LineType.MediumGray:
		case Aspose.Cells.Drawing.LineType.LightGray:
			return StringTable.GetString(-301364864);
		default:
			return StringTable.GetString(-301365065);
		}
	}

	/// <summary>
	/// Unknown positions, such as NotDocked, give an empty string. WriteLegend does not call this
	/// for NotDocked.
	/// </summary>
	private string GetLegendPosition(Aspose.Cells.Charts.LegendPositionType position)
	{
		switch (position)
		{
		case Aspose.Cells.Charts.LegendPositionType.Top:
			return StringTable.GetString(-301364578);
		case Aspose.Cells.Charts.LegendPositionType.Bottom:
			return StringTable.GetString(-301364608);
		case Aspose.Cells.Charts.LegendPositionType.Left:
			return StringTable.GetString(-301266941);
		case Aspose.Cells.Charts.LegendPositionType.Right:
			return StringTable.GetString(-301292287);
		case Aspose.Cells.Charts.LegendPositionType.Corner:
			return StringTable.GetString(-301306591);
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Scales a position to inches in proportion to the chart width. For example, 2000 on a 5-inch
	/// chart gives 2.5. Negative values stay negative.
	/// </summary>
	private double ScaleX(int value)
	{
		return (double)widthInch * (double)value / 4000.0;
	}

	/// <summary>
	/// Unlike ScaleX, zero and negative values give 0. For example, 1000 on a 4-inch-high chart
	/// gives 1.0.
	/// </summary>
	private double ScaleY(int value)
	{
		if (value <= 0)
		{
			return 0.0;
		}
		return (double)heightInch * (double)value / 4000.0;
	}

	private double ScaleWidth(int value)
	{
		return (double)widthInch * (double)value / 4000.0;
	}

	private double ScaleHeight(int value)
	{
		return (double)heightInch * (double)value / 4000.0;
	}

	/// <summary>
	/// Joins, for each series, its reference values range and a reference-style name, with a fixed
	/// separator before every part after the first. Returns null when no series contributes.
	/// </summary>
	private static string BuildCellRangeAddress(Chart sourceChart)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		string text = string.Empty;
		foreach (Aspose.Cells.Charts.Series current in sourceChart.NSeries)
		{
			// The separator is appended before every contribution after the first one. Series
			// that contribute nothing add no separator.
			if (IsNumericSource(current.GetValuesSource()))
			{
				stringBuilder.Append(text);
				AppendSourceReference(current.GetValuesSource(), stringBuilder);
				text = StringTable.GetString(-301352415);
			}
			string name = current.Name;
			if (name != null && name.StartsWith(StringTable.GetString(-301352423)))
			{
				stringBuilder.Append(text);
				stringBuilder.Append(ResolveSheetReference(name));
				text = StringTable.GetString(-301352415);
			}
		}
		if (stringBuilder.Length > 0)
		{
			return stringBuilder.ToString();
		}
		return null;
	}

	/// <summary>
	/// Appends nothing unless the source is a Reference.
	/// </summary>
	private static void AppendSourceReference(ChartSeriesSource source, System.Text.StringBuilder builder)
	{
		if (source != null && source.GetSourceKind() == DataSourceKind.Reference)
		{
			builder.Append(GetSourceReference(source));
		}
	}

	/// <summary>
	/// Takes the source's default formula text and resolves it as a sheet reference.
	/// </summary>
	private static string GetSourceReference(ChartSeriesSource source)
	{
		return ResolveSheetReference(source.GetFormulaTextDefault());
	}

	/// <summary>
	/// Text without the reference prefix is returned unchanged. Otherwise the first character is
	/// dropped, every occurrence of a fixed string is removed, and text without '!' is returned as
	/// is.
	/// </summary>
	internal static string ResolveSheetReference(string formula)
	{
		if (!formula.StartsWith(StringTable.GetString(-301352423)))
		{
			return formula;
		}
		formula = formula.Substring(1);
		formula = formula.Replace(StringTable.GetString(-301351161), string.Empty);
		if (formula.IndexOf('!') < 0)
		{
			return formula;
		}
		// The sheet name is the text before the first '!', and the cell part is the text between
		// the first and second '!'. The cell part is split on ':'.
		string[] array = formula.Split('!');
		string sheetName = array[0];
		string[] array2 = array[1].Split(':');
		string text2 = string.Empty;
		string text3 = string.Empty;
		for (int i = 0; i < array2.Length; i++)
		{
			// Each piece is joined by a fixed separator, with the sheet name placed only before
			// even-indexed pieces. For A1:B5 that gives sheet, marker, A1, separator, marker, B5.
			text2 = text2 + text3 + ((i % 2 == 1) ? string.Empty : sheetName) + StringTable.GetString(-301356944) + array2[i];
			text3 = StringTable.GetString(-301351153);
		}
		return text2;
	}
}
