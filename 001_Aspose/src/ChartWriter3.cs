/*
 * Writes one chart of the extended chart family as an XML part through a streaming writer.
 * WriteChartBody is the entry point. It returns early when the workbook disables chart export.
 * Otherwise it stores the output writer in a field that every private write method uses, prepares
 * the shared reference parser for the chart's worksheet, and writes the root element and its
 * namespace declarations. It then writes data, chart, chart-area shape and text, UI data and print
 * settings in that fixed order. FormatReference, ResolveReference and WriteReferenceExtension are
 * virtual, so a subclass can change how series references are resolved and written.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Globalization;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

internal class ChartWriter3 : PartWriterBase
{
	/// <summary>
	/// Source chart, taken from the export context once in the constructor and read by every write
	/// method.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Chart chart = null;

	/// <summary>
	/// Owning workbook, used for the export-disabled check, colour and number-format lookups and
	/// rich text.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Workbook workbook = null;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	internal ChartExportContext context = null;

	/// <summary>
	/// Output writer, assigned only in WriteChartBody; all private write methods go through it, so
	/// they must run inside a WriteChartBody call.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private XmlStreamWriter writer;

	/// <summary>
	/// Caches the chart and its workbook from the context so later methods need not reach through
	/// it again.
	/// </summary>
	internal ChartWriter3(ChartExportContext exportContext)
	{
		this.context = exportContext;
		this.chart = exportContext.Chart;
		this.workbook = exportContext.GetContext().Workbook;
	}

	/// <summary>
	/// Returns true when the chart came from the same namespace string that WriteChartBody declares
	/// on the root element. Otherwise returns true when the type's enum value lies between
	/// BoxWhisker and Map inclusive. A null chart is judged by the type alone.
	/// </summary>
	internal static bool IsChartSupported(Chart sourceChart, ChartType type)
	{
		if (sourceChart != null && sourceChart.SourceNamespace == StringTable.Get(-301129724))
		{
			return true;
		}
		if (type >= ChartType.BoxWhisker && type <= ChartType.Map)
		{
			return true;
		}
		return false;
	}

	private void Prepare()
	{
	}

	internal override void WriteChartBody(XmlStreamWriter output)
	{
		// Returns before the writer field is set, so nothing at all is written for this chart.
		if (this.workbook.InternalSettings.IsChartExportDisabled())
		{
			return;
		}
		// Must come before any helper call, because the helpers write through this field rather
		// than through the parameter.
		this.writer = output;
		Prepare();
		// The reference parser lives on the shared context and is created lazily by whichever
		// writer first needs it.
		if (this.context.GetContext().ReferenceParser == null)
		{
			this.context.GetContext().CreateReferenceParser();
		}
		// Binds the parser to this chart's worksheet and resets it so that FormatReference starts
		// from a fresh parser state.
		this.context.GetContext().ReferenceParser.SetWorksheet(this.chart.Worksheet);
		this.context.GetContext().ReferenceParser.Reset();
		output.WriteStandalone(true);
		output.WriteStartElement(StringTable.Get(-301080790), null);
		// This declaration value is the same string IsChartSupported compares the source namespace
		// against.
		output.WriteQualifiedAttribute(StringTable.Get(-301380479), StringTable.Get(-301284523), null, StringTable.Get(-301129724));
		output.WriteQualifiedAttribute(StringTable.Get(-301380479), StringTable.Get(-301288514), null, this.context.GetContext().Namespaces.GetDrawingNamespace());
		output.WriteQualifiedAttribute(StringTable.Get(-301380479), StringTable.Get(-301432573), null, this.context.GetContext().Namespaces.GetRelationshipNamespace());
		// The data block must come before the chart block, because series in the plot region refer
		// back to the data ids assigned here.
		WriteChartData();
		WriteChart();
		WriteShapeProperties(output, this.chart.ChartArea.ShapeProperties);
		ChartXmlWriter.WriteFrameText(output, this.chart.ChartArea);
		WriteUserInterfaceData();
		WritePrintSettings();
		output.WriteFullEndElement();
		output.WriteNewLineIfIndented();
		// Flushes so the buffered part content reaches the underlying stream before the caller
		// moves on.
		output.Flush();
	}

	/// <summary>
	/// Writes nothing unless there is at least one UI item. Each item gets an element carrying its
	/// ordinal. An item with a colour also gets two nested elements wrapping the colour, written
	/// with -1 as the tint argument.
	/// </summary>
	private void WriteUserInterfaceData()
	{
		if (this.chart.GetUserInterfaceItems() != null && this.chart.GetUserInterfaceItems().Count > 0)
		{
			this.writer.WriteSimpleElement(StringTable.Get(-301129659));
			foreach (ChartItem2 item in this.chart.GetUserInterfaceItems())
			{
				this.writer.WriteSimpleElement(StringTable.Get(-301129291));
				this.writer.WriteEscapedAttribute(StringTable.Get(-301083618), EnumStringConverter.FormatInt(item.Ordinal));
				if (item.Color != null)
				{
					this.writer.WriteSimpleElement(StringTable.Get(-301127549));
					this.writer.WriteSimpleElement(StringTable.Get(-301083272));
					ShapeSerializer.WriteColorWithTint(this.writer, item.Color, -1, this.chart.Worksheet.Workbook);
					this.writer.WriteFullEndElement();
					this.writer.WriteFullEndElement();
				}
				this.writer.WriteFullEndElement();
			}
			this.writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Writes the data block. An optional title element comes first, followed by one data element
	/// per series. Each series gets a zero-based id even when it has no category or value data, so
	/// series 0, 1, 2 receive ids 0, 1, 2. This matches the index WriteSeries later writes, because
	/// WritePlotRegion visits NSeries in the same order.
	/// </summary>
	private void WriteChartData()
	{
		this.writer.WriteStartElement(StringTable.Get(-301129306), null);
		if (this.context.ChartTitle != null)
		{
			this.writer.WriteSimpleElement(StringTable.Get(-301080705));
			this.writer.WriteEscapedAttribute(StringTable.Get(-301105037), this.context.ChartTitle);
			// The second attribute is a fixed table value, not derived from the title.
			this.writer.WriteEscapedAttribute(StringTable.Get(-301129324), StringTable.Get(-301355666));
			this.writer.WriteFullEndElement();
		}
		int num = 0;
		foreach (Aspose.Cells.Charts.Series nSery in this.chart.NSeries)
		{
			this.writer.WriteStartElement(StringTable.Get(-301129223), null);
			this.writer.WriteEscapedAttribute(StringTable.Get(-301379500), EnumStringConverter.FormatInt(num));
			if (nSery.GetCategoryData() != null)
			{
				// The category dimension is tagged with the one type string that
				// WriteDataDimension tests to choose resolve kind 1.
				WriteDataDimension(StringTable.Get(-301129228), nSery.GetCategoryData(), StringTable.Get(-301103437));
			}
			if (nSery.GetValueData() != null)
			{
				// Default value-dimension type. Sunburst and Treemap share one alternative and Map
				// has its own; any other series type keeps this default.
				string type = StringTable.Get(-301377566);
				switch (nSery.Type)
				{
				case ChartType.Sunburst:
				case ChartType.Treemap:
					type = StringTable.Get(-301266055);
					break;
				case ChartType.Map:
					type = StringTable.Get(-301103447);
					break;
				}
				WriteDataDimension(StringTable.Get(-301129241), nSery.GetValueData(), type);
			}
			this.writer.WriteFullEndElement();
			num++;
		}
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Points the shared parser at the source and lets the source render its formula through it. A
	/// null result is passed on unchanged. A result starting with the first table prefix loses its
	/// first five characters. Otherwise, a result starting with the second prefix loses only its
	/// first character, so a 12-character formula becomes 11. Any other text is returned as is.
	/// </summary>
	internal virtual string FormatReference(ChartSeriesSource source)
	{
		this.context.GetContext().ReferenceParser.Source = source;
		string text = source.GetFormulaText(this.context.GetContext().ReferenceParser);
		if (text == null)
		{
			return null;
		}
		if (text.StartsWith(StringTable.Get(-301129262)))
		{
			text = text.Substring(5);
		}
		else if (text.StartsWith(StringTable.Get(-301352423)))
		{
			text = text.Substring(1);
		}
		return text;
	}

	/// <summary>
	/// Base behaviour returns the source unchanged. The kind argument is 0 for a series name, 1 for
	/// a category dimension and 2 for a value dimension. The index is the series index for names
	/// and -1 for dimensions, which lets an override substitute another source.
	/// </summary>
	internal virtual ChartSeriesSource ResolveReference(ChartSeriesSource source, int kind, int index)
	{
		return source;
	}

	/// <summary>
	/// Chooses kind 1 when the type is the category type string and kind 2 for every other type,
	/// then writes the dimension with the resolved source rather than the original.
	/// </summary>
	private void WriteDataDimension(string name, ChartSeriesSource source, string type)
	{
		ChartSeriesSource resolved = this.ResolveReference(source, (!(type == StringTable.Get(-301103437))) ? 2 : 1, -1);
		this.writer.WriteStartQualifiedElement(StringTable.Get(-301284523), name, null);
		this.writer.WriteEscapedAttribute(StringTable.Get(-301357884), type);
		this.writer.WriteStartElement(StringTable.Get(-301127054), null);
		// The direction attribute is written only for non-vertical ranges, so vertical ranges rely
		// on the element's default.
		if (!resolved.IsVerticalRange())
		{
			this.writer.WriteEscapedAttribute(StringTable.Get(-301254704), StringTable.Get(-301261382));
		}
		string content = this.FormatReference(resolved);
		// The text may be null when the source yields no formula; the formula element is still
		// opened and closed.
		this.writer.WriteText(content);
		this.writer.WriteFullEndElement();
		// Extension content goes after the formula element but inside the dimension element, which
		// is why the dimension is closed only afterwards.
		this.WriteReferenceExtension(this.writer, resolved, type);
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Empty hook here; an override can add content for a dimension after its formula, using the
	/// resolved source and type.
	/// </summary>
	[BoolFlag(true)]
	internal virtual void WriteReferenceExtension(XmlStreamWriter output, ChartSeriesSource source, string type)
	{
	}

	/// <summary>
	/// The chart title is written only when one was explicitly set. The plot area always precedes
	/// the legend inside the chart element.
	/// </summary>
	private void WriteChart()
	{
		this.writer.WriteStartElement(StringTable.Get(-301084124), null);
		if (this.chart.GetTitleIfSet() != null)
		{
			WriteTitle(this.chart.GetTitleIfSet(), true);
		}
		WritePlotArea();
		WriteLegend();
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Maps a legend or title position to a side code. Corner and Top share one code, and any
	/// unlisted value falls back to that same code.
	/// </summary>
	private static string GetPositionCode(LegendPositionType position)
	{
		switch (position)
		{
		case LegendPositionType.Bottom:
			return StringTable.Get(-301371544);
		case LegendPositionType.Corner:
		case LegendPositionType.Top:
			return StringTable.Get(-301371552);
		case LegendPositionType.Left:
			return StringTable.Get(-301432565);
		case LegendPositionType.Right:
			return StringTable.Get(-301432573);
		default:
			return StringTable.Get(-301371552);
		}
	}

	/// <summary>
	/// A null or hidden title writes nothing. Only the chart title gets position, alignment and
	/// overlay attributes; axis titles pass false and carry just text and shape properties.
	/// </summary>
	private void WriteTitle(Aspose.Cells.Charts.Title title, bool isChartTitle)
	{
		if (title == null || !title.IsVisible)
		{
			return;
		}
		this.writer.WriteStartElement(StringTable.Get(-301084430), null);
		if (isChartTitle)
		{
			this.writer.WriteEscapedAttribute(StringTable.Get(-301129266), GetPositionCode(title.PositionType));
			this.writer.WriteEscapedAttribute(StringTable.Get(-301254737), AlignmentCode.GetAlignment(title.PositionType, title.AlignmentType));
			this.writer.WriteEscapedAttribute(StringTable.Get(-301084436), title.OverLay ? StringTable.Get(-301362082) : StringTable.Get(-301355666));
		}
		WriteText(title);
		WriteShapeProperties(this.writer, title.ShapeProperties);
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Used for text with more than one character run. It writes a rich wrapper holding body
	/// properties, an empty element and the run-level body. The body is flagged as chart text
	/// before serialization.
	/// </summary>
	private void WriteRichText(ChartTextFrame frame)
	{
		this.writer.WriteStartElement(StringTable.Get(-301126412), null);
		this.writer.WriteStartElement(StringTable.Get(-301126431), null);
		ChartXmlWriter.WriteBodyProperties(this.writer, frame.TextVerticalAlignment, frame.IsAutomaticRotation, frame.RotationAngle, frame.GetTextDirection(), frame.GetTextAnchor(), frame.ReadingOrder, frame.TextOverflow, frame.IsResizeShapeToFitText, null, frame);
		this.writer.WriteElement(StringTable.Get(-301126436), null);
		RichTextBody body = RichTextBody.Create(frame, this.workbook);
		body.IsChartText = true;
		ChartXmlWriter.WriteRichTextBody(this.writer, body, 0);
		this.writer.WriteFullEndElement();
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes nothing when both the formula and the literal text are null or empty. Otherwise it
	/// writes one wrapper with a formula element and a literal element, each only if non-empty.
	/// </summary>
	private void WriteTextData(string formula, string text)
	{
		if (StringUtilities.IsNullOrEmpty(formula) && StringUtilities.IsNullOrEmpty(text))
		{
			return;
		}
		this.writer.WriteStartElement(StringTable.Get(-301126412), null);
		this.writer.WriteStartElement(StringTable.Get(-301129276), null);
		if (!StringUtilities.IsNullOrEmpty(formula))
		{
			this.writer.WriteElement(StringTable.Get(-301127054), formula);
		}
		if (!string.IsNullOrEmpty(text))
		{
			this.writer.WriteElement(StringTable.Get(-301126675), text);
		}
		this.writer.WriteFullEndElement();
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// A frame with no explicit font and automatic text is skipped entirely. Two or more runs take
	/// the rich-text path and stop there. For manual text, the formula is written with no literal,
	/// followed by the frame's text properties. If that formula is also empty, only the text
	/// properties are written.
	/// </summary>
	private void WriteText(ChartTextFrame frame)
	{
		if (frame.GetFontIfSet() == null && frame.IsAutoText)
		{
			return;
		}
		if (frame.GetCharacterRuns() != null && frame.GetCharacterRuns().Count > 1)
		{
			WriteRichText(frame);
			return;
		}
		if (!frame.IsAutoText)
		{
			WriteTextData(frame.GetTextFormula(), null);
		}
		ChartXmlWriter.WriteFrameText(this.writer, frame);
	}

	/// <summary>
	/// Hierarchical and map types have no axes; every other type gets at least a category axis.
	/// </summary>
	private static bool HasAxes(ChartType type)
	{
		if (type == ChartType.Sunburst || type == ChartType.Treemap || type == ChartType.Map)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// The plot region is always written, even with no series; axes and plot-area shape properties
	/// need at least one series. Axis ids are numbered in writing order. A typical chart gets
	/// category 0 and value 1, a Funnel gets only category 0, and a ParetoLine chart with a
	/// secondary axis gets 0, 1 and 2.
	/// </summary>
	private void WritePlotArea()
	{
		this.writer.WriteStartElement(StringTable.Get(-301084450), null);
		WritePlotRegion();
		if (this.chart.NSeries.Count > 0)
		{
			int num = 0;
			if (HasAxes(this.chart.Type))
			{
				WriteAxis(this.chart.CategoryAxis, true, num++);
				if (this.chart.Type != ChartType.Funnel)
				{
					WriteAxis(this.chart.ValueAxis, false, num++);
				}
			}
			// Reached for ParetoLine even though HasAxes is true for it, so the secondary axis
			// always follows the two primary axes.
			if (this.chart.Type == ChartType.ParetoLine && this.chart.SecondaryValueAxis != null)
			{
				WriteAxis(this.chart.SecondaryValueAxis, false, num++);
			}
			WriteShapeProperties(this.writer, this.chart.PlotArea.ShapeProperties);
		}
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes all regular series first. For ParetoLine charts it then appends one Pareto line per
	/// series, so line entries always follow every regular series.
	/// </summary>
	private void WritePlotRegion()
	{
		this.writer.WriteStartElement(StringTable.Get(-301129419), null);
		if (this.chart.NSeries.Count > 0)
		{
			for (int i = 0; i < this.chart.NSeries.Count; i++)
			{
				Aspose.Cells.Charts.Series series = this.chart.NSeries[i];
				WriteSeries(series, i);
			}
			if (this.chart.Type == ChartType.ParetoLine)
			{
				WriteParetoLines();
			}
		}
		this.writer.WriteFullEndElement();
	}

	private void WriteParetoLines()
	{
		for (int i = 0; i < this.chart.NSeries.Count; i++)
		{
			Aspose.Cells.Charts.Series series = this.chart.NSeries[i];
			WriteParetoLineSeries(series, i);
		}
	}

	/// <summary>
	/// Writes the Pareto line that belongs to the series at this index. The layout id is the same
	/// string GetLayoutId returns for ParetoLine.
	/// </summary>
	private void WriteParetoLineSeries(Aspose.Cells.Charts.Series series, int index)
	{
		this.writer.WriteStartElement(StringTable.Get(-301129442), null);
		this.writer.WriteEscapedAttribute(StringTable.Get(-301129457), StringTable.Get(-301129352));
		this.writer.WriteEscapedAttribute(StringTable.Get(-301129361), EnumStringConverter.FormatInt(index));
		// Formats a new GUID, then overwrites its leading characters with the library version
		// digits joined without dots. A joined version of four characters replaces the first four
		// characters, keeping the id length unchanged.
		string id = Base64Helper2.FormatGuid(System.Guid.NewGuid());
		string[] array = CellsHelper.GetVersion().Split(new char[1]
		{
			'.'
		});
		string text = array[0];
		for (int i = 1; i < array.Length; i++)
		{
			text += array[i];
		}
		id = text + id.Substring(text.Length);
		this.writer.WriteEscapedAttribute(StringTable.Get(-301129384), StringTable.Get(-301353930) + id + StringTable.Get(-301353898));
		// Line format indexes are odd: series 0 gets 1 and series 1 gets 3.
		this.writer.WriteEscapedAttribute(StringTable.Get(-301129399), EnumStringConverter.FormatInt(index * 2 + 1));
		// Shape properties are written only on the first line, and only when the series has a
		// Pareto line source.
		if (index == 0 && series.GetParetoLineSource() != null)
		{
			WriteShapeProperties(this.writer, series.GetParetoLineProperties());
		}
		this.writer.WriteStartElement(StringTable.Get(-301128007), null);
		this.writer.WriteEscapedAttribute(StringTable.Get(-301377566), StringTable.Get(-301377800));
		this.writer.WriteFullEndElement();
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Maps a series type to its layout id. Column, Histogram and any unlisted type share one id;
	/// ParetoLine's id is reused by WriteParetoLineSeries.
	/// </summary>
	private static string GetLayoutId(ChartType type)
	{
		switch (type)
		{
		case ChartType.BoxWhisker:
			return StringTable.Get(-301128022);
		case ChartType.Column:
			return StringTable.Get(-301128039);
		case ChartType.Funnel:
			return StringTable.Get(-301128061);
		case ChartType.ParetoLine:
			return StringTable.Get(-301129352);
		case ChartType.Sunburst:
			return StringTable.Get(-301127938);
		case ChartType.Treemap:
			return StringTable.Get(-301127953);
		case ChartType.Waterfall:
			return StringTable.Get(-301127975);
		case ChartType.Histogram:
			return StringTable.Get(-301128039);
		case ChartType.Map:
			return StringTable.Get(-301127991);
		default:
			return StringTable.Get(-301128039);
		}
	}

	/// <summary>
	/// Builds an uppercase, braced GUID in the hyphenated 8-4-4-4-12 layout and splices the
	/// dot-separated parts of a table string into it. The table string must split into at least two
	/// parts. Part 1 replaces characters 4-5 of the first group, so "ABCDEF12" with part "XY"
	/// becomes "ABCDXY12". Part 0 replaces characters 4-5 of the last group. With two-character
	/// parts the result keeps 36 characters inside the braces.
	/// </summary>
	internal static string FormatVersionedGuid()
	{
		string[] array = StringTable.Get(-301128135).Split(new char[1]
		{
			'.'
		});
		Guid guid = Guid.NewGuid();
		string text = guid.ToString(null, CultureInfo.InvariantCulture).ToUpper();
		string[] groups = text.Split(new char[1]
		{
			'-'
		});
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append('{');
		string group = groups[0];
		stringBuilder.Append(group, 0, group.Length - 4);
		stringBuilder.Append(array[1]);
		stringBuilder.Append(group, group.Length - 2, 2);
		stringBuilder.Append('-');
		group = groups[1];
		stringBuilder.Append(group);
		stringBuilder.Append('-');
		group = groups[2];
		stringBuilder.Append(group);
		stringBuilder.Append('-');
		group = groups[3];
		stringBuilder.Append(group);
		stringBuilder.Append('-');
		group = groups[4];
		stringBuilder.Append(group, 0, 4);
		stringBuilder.Append(array[0]);
		stringBuilder.Append(group, 6, group.Length - 6);
		stringBuilder.Append('}');
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Returns a fresh GUID in uppercase hyphenated form wrapped in braces, 38 characters in all.
	/// </summary>
	internal static string NewBracedGuid()
	{
		Guid guid = Guid.NewGuid();
		string text = guid.ToString(null, CultureInfo.InvariantCulture);
		text = text.ToUpper();
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append('{');
		stringBuilder.Append(text);
		stringBuilder.Append('}');
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Writes one series entry. ParetoLine series take the Column layout id here, because their
	/// line is written separately by WriteParetoLineSeries.
	/// </summary>
	private void WriteSeries(Aspose.Cells.Charts.Series series, int index)
	{
		this.writer.WriteStartElement(StringTable.Get(-301129442), null);
		if (series.Type == ChartType.ParetoLine)
		{
			this.writer.WriteEscapedAttribute(StringTable.Get(-301129457), StringTable.Get(-301128039));
		}
		else
		{
			this.writer.WriteEscapedAttribute(StringTable.Get(-301129457), GetLayoutId(series.Type));
		}
		if (series.IsHiddenInternal)
		{
			this.writer.WriteEscapedAttribute(StringTable.Get(-301208464), StringTable.Get(-301362082));
		}
		// A new id is generated on every call, so repeated saves of the same chart produce
		// different ids.
		this.writer.WriteEscapedAttribute(StringTable.Get(-301129384), FormatVersionedGuid());
		// A format index of -1 means none is stored, so the attribute is omitted.
		if (series.FormatIndex != -1)
		{
			this.writer.WriteEscapedAttribute(StringTable.Get(-301129399), EnumStringConverter.FormatInt(series.FormatIndex));
		}
		if (series.NameSource != null)
		{
			// Names resolve with kind 0 and the series index. When a chart title is present in the
			// context and the single literal is empty, the first literal is used instead,
			// converted with the invariant culture.
			ChartSeriesSource source = this.ResolveReference(series.NameSource, 0, index);
			string text = source.GetSingleLiteral();
			if (this.context.ChartTitle != null && string.IsNullOrEmpty(text) && source.GetLiterals() != null && source.GetLiterals().Count > 0)
			{
				text = Convert.ToString(source.GetLiterals()[0], CultureInfo.InvariantCulture);
			}
			WriteTextData(this.FormatReference(source), text);
		}
		WriteShapeProperties(this.writer, series.ShapeProperties);
		bool uniform = true;
		if (series.GetPointsIfCreated() != null)
		{
			_ = series.Points;
			// When every created point matches the series formatting, point entries below carry
			// only their index and no shape properties.
			uniform = this.HasUniformPointFormat(series);
		}
		if (series.GetPointsIfCreated() != null)
		{
			Aspose.Cells.Charts.ChartPointCollection points = series.Points;
			for (int i = 0; i < points.GetInternalCount(); i++)
			{
				Aspose.Cells.Charts.ChartPoint chartPoint = points.GetInternalPoint(i);
				// Only points whose format differs from the default get an entry.
				if (!chartPoint.IsDefaultFormat())
				{
					this.writer.WriteStartElement(StringTable.Get(-301128139), null);
					this.writer.WriteEscapedAttribute(StringTable.Get(-301083618), EnumStringConverter.FormatInt(chartPoint.PointIndex));
					if (!uniform)
					{
						WriteShapeProperties(this.writer, chartPoint.ShapeProperties);
					}
					this.writer.WriteFullEndElement();
				}
			}
		}
		if (this.HasDataLabels(series))
		{
			WriteDataLabels(series.DataLabelsIfSet, series);
		}
		// Links the series to its data element by the same zero-based index WriteChartData
		// assigned, written only when the series has some data.
		if (series.GetValueData() != null || series.GetCategoryData() != null)
		{
			this.writer.WriteStartElement(StringTable.Get(-301128154), null);
			this.writer.WriteEscapedAttribute(StringTable.Get(-301377566), EnumStringConverter.FormatInt(index));
			this.writer.WriteFullEndElement();
		}
		if (series.Type == ChartType.ParetoLine)
		{
			this.writer.WriteStartElement(StringTable.Get(-301128007), null);
			this.writer.WriteEscapedAttribute(StringTable.Get(-301377566), StringTable.Get(-301362082));
			this.writer.WriteFullEndElement();
		}
		WriteLayoutProperties(series);
		// Colour scaling is written only for Map series that carry a colour format.
		if (series.Type == ChartType.Map && series.MapColorFormat != null)
		{
			WriteValueColors(series);
		}
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Compares each created point's shape properties with the series' own. Returns false at the
	/// first mismatch, and true when no points exist or all match.
	/// </summary>
	private bool HasUniformPointFormat(Aspose.Cells.Charts.Series series)
	{
		if (series.GetPointsIfCreated() != null)
		{
			Aspose.Cells.Drawing.ShapePropertyCollection shapeProperties = series.ShapeProperties;
			Aspose.Cells.Charts.ChartPointCollection points = series.GetPointsIfCreated();
			for (int count = points.Count, j = 0; j < count; j++)
			{
				if (!points[j].ShapeProperties.EqualsFormat(shapeProperties, null))
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Always writes the layout wrapper, which may stay empty for types with no case below or when
	/// no case condition holds.
	/// </summary>
	private void WriteLayoutProperties(Aspose.Cells.Charts.Series series)
	{
		this.writer.WriteSimpleElement(StringTable.Get(-301128169));
		Aspose.Cells.Charts.SeriesLayoutProperties layoutProperties = series.LayoutProperties;
		switch (series.Type)
		{
		case ChartType.Waterfall:
		{
			// The connector element is written only to switch connector lines off; shown lines
			// rely on the default.
			if (!layoutProperties.ShowConnectorLines)
			{
				WriteElementWithAttribute(this.writer, StringTable.Get(-301128186), StringTable.Get(-301128085), StringTable.Get(-301355666));
			}
			// Each subtotal point index becomes its own element inside a list. When there are no
			// subtotals, a fixed raw string is written instead.
			if (layoutProperties.Subtotals.Length != 0)
			{
				this.writer.WriteSimpleElement(StringTable.Get(-301128098));
				for (int i = 0; i < layoutProperties.Subtotals.Length; i++)
				{
					WriteElementWithAttribute(this.writer, StringTable.Get(-301128116), StringTable.Get(-301377566), NumberFormatter.ToInvariantString(layoutProperties.Subtotals[i]));
				}
				this.writer.WriteFullEndElement();
			}
			else
			{
				this.writer.WriteRawString(StringTable.Get(-301127752));
			}
			break;
		}
		case ChartType.Treemap:
			// Grouping is written only when layout flag 64 is set. Banner and None map to their
			// own values, and any other mode keeps the first value.
			if (layoutProperties.IsFlagSet(64))
			{
				string text = StringTable.Get(-301127773);
				GroupingMode mode = layoutProperties.GetGroupingMode();
				if (mode == GroupingMode.Banner)
				{
					text = StringTable.Get(-301127791);
				}
				else if (mode == GroupingMode.None)
				{
					text = StringTable.Get(-301365065);
				}
				WriteElementWithAttribute(this.writer, StringTable.Get(-301127796), StringTable.Get(-301377566), text);
			}
			break;
		case ChartType.BoxWhisker:
			// All four box-whisker visibility flags are always written explicitly, followed by the
			// quartile method. Inclusive gets one value and every other setting the other.
			this.writer.WriteSimpleElement(StringTable.Get(-301128186));
			this.writer.WriteEscapedAttribute(StringTable.Get(-301127702), layoutProperties.ShowMeanLine ? StringTable.Get(-301362082) : StringTable.Get(-301355666));
			this.writer.WriteEscapedAttribute(StringTable.Get(-301127717), layoutProperties.ShowMeanMarker ? StringTable.Get(-301362082) : StringTable.Get(-301355666));
			this.writer.WriteEscapedAttribute(StringTable.Get(-301127734), layoutProperties.ShowInnerPoints ? StringTable.Get(-301362082) : StringTable.Get(-301355666));
			this.writer.WriteEscapedAttribute(StringTable.Get(-301127880), layoutProperties.ShowOutlierPoints ? StringTable.Get(-301362082) : StringTable.Get(-301355666));
			this.writer.WriteFullEndElement();
			WriteElementWithAttribute(this.writer, StringTable.Get(-301127895), StringTable.Get(-301127906), layoutProperties.QuartileCalculation == QuartileCalculationType.Inclusive ? StringTable.Get(-301127823) : StringTable.Get(-301127935));
			break;
		case ChartType.ParetoLine:
		case ChartType.Histogram:
		{
			// Aggregate grouping writes a single empty element. The break leaves the switch,
			// skipping the binning element but still closing the wrapper.
			if (layoutProperties.GetGroupingMode() == GroupingMode.Aggregate)
			{
				this.writer.WriteElement(StringTable.Get(-301127839), null);
				break;
			}
			AxisBins axisBins = layoutProperties.GetBins();
			this.writer.WriteSimpleElement(StringTable.Get(-301127851));
			// With no bins object, the binning element carries at most the interval-closed
			// attribute, written only when intervals are left-closed.
			if (axisBins == null)
			{
				if (layoutProperties.IsIntervalLeftClosed)
				{
					this.writer.WriteEscapedAttribute(StringTable.Get(-301127867), StringTable.Get(-301432573));
				}
			}
			else if (axisBins != null && !axisBins.IsByCategory)
			{
				if (axisBins.HasOverflow())
				{
					this.writer.WriteEscapedAttribute(StringTable.Get(-301260481), axisBins.IsOverflowAutomatic() ? StringTable.Get(-301210936) : EnumStringConverter.FormatDouble(axisBins.Overflow));
				}
				if (axisBins.HasUnderflow())
				{
					this.writer.WriteEscapedAttribute(StringTable.Get(-301128536), axisBins.IsUnderflowAutomatic() ? StringTable.Get(-301210936) : EnumStringConverter.FormatDouble(axisBins.Underflow));
				}
				if (!axisBins.IsCountAutomatic())
				{
					this.writer.WriteSimpleElement(StringTable.Get(-301128552));
					this.writer.WriteEscapedAttribute(StringTable.Get(-301377566), EnumStringConverter.FormatInt(axisBins.Count));
					this.writer.WriteFullEndElement();
				}
				if (!axisBins.IsWidthAutomatic())
				{
					this.writer.WriteSimpleElement(StringTable.Get(-301128561));
					this.writer.WriteEscapedAttribute(StringTable.Get(-301377566), EnumStringConverter.FormatDouble(axisBins.Width));
					this.writer.WriteFullEndElement();
				}
			}
			this.writer.WriteFullEndElement();
			break;
		}
		case ChartType.Map:
			// Map series write the label layout first, then the geography block.
			this.writer.WriteSimpleElement(StringTable.Get(-301128449));
			this.writer.WriteEscapedAttribute(StringTable.Get(-301377566), GetLabelLayoutName(layoutProperties.MapLabelLayout));
			this.writer.WriteFullEndElement();
			WriteGeography(layoutProperties);
			break;
		}
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Any projection outside the three listed, including Automatic, maps to the shared fallback
	/// string also used by GetRegionName.
	/// </summary>
	private static string GetProjectionName(MapChartProjectionType projection)
	{
		switch (projection)
		{
		case MapChartProjectionType.Albers:
			return StringTable.Get(-301128475);
		case MapChartProjectionType.Miller:
			return StringTable.Get(-301128496);
		case MapChartProjectionType.Mercator:
			return StringTable.Get(-301128509);
		default:
			return StringTable.Get(-301326784);
		}
	}

	private static string GetRegionName(MapChartRegionType region)
	{
		switch (region)
		{
		case MapChartRegionType.DataOnly:
			return StringTable.Get(-301128644);
		case MapChartRegionType.CountryRegionList:
			return StringTable.Get(-301128659);
		case MapChartRegionType.World:
			return StringTable.Get(-301128683);
		default:
			return StringTable.Get(-301326784);
		}
	}

	/// <summary>
	/// Projection and region attributes are written only when not automatic. Culture, attribution
	/// and the raw geography XML are written only when geography XML is stored. Inside that XML,
	/// one table string is replaced by the prefix that WriteValueElement prepends to names.
	/// </summary>
	private void WriteGeography(Aspose.Cells.Charts.SeriesLayoutProperties layout)
	{
		this.writer.WriteSimpleElement(StringTable.Get(-301128703));
		if (layout.MapChartProjectionType != MapChartProjectionType.Automatic)
		{
			this.writer.WriteEscapedAttribute(StringTable.Get(-301128585), GetProjectionName(layout.MapChartProjectionType));
		}
		if (layout.MapChartRegionType != MapChartRegionType.Automatic)
		{
			this.writer.WriteEscapedAttribute(StringTable.Get(-301128614), GetRegionName(layout.MapChartRegionType));
		}
		if (layout.GeographyXml != null)
		{
			this.writer.WriteEscapedAttribute(StringTable.Get(-301128637), layout.CultureLanguage);
			this.writer.WriteEscapedAttribute(StringTable.Get(-301128267), layout.CultureRegion);
			this.writer.WriteEscapedAttribute(StringTable.Get(-301128295), layout.Attribution);
			this.writer.WriteRawString(layout.GeographyXml.Replace(StringTable.Get(-301128305), StringTable.Get(-301127118)));
		}
		this.writer.WriteFullEndElement();
	}

	private void WriteValueColors(Aspose.Cells.Charts.Series series)
	{
		// The null branch writes a count element with a fixed value. The caller only reaches this
		// method when the format is non-null.
		SeriesFormat format = series.MapColorFormat;
		if (format == null)
		{
			this.writer.WriteSimpleElement(StringTable.Get(-301128315));
			this.writer.WriteEscapedAttribute(StringTable.Get(-301096491), StringTable.Get(-301377800));
			this.writer.WriteFullEndElement();
			return;
		}
		// The gradient wrapper is opened lazily by the first stop that has a colour, so it is
		// written only when at least one stop has one. Stops are always written in minimum,
		// midpoint, maximum order.
		bool started = false;
		if (format.MinimumColor != null && format.MinimumColor.Color != null)
		{
			if (!started)
			{
				this.writer.WriteSimpleElement(StringTable.Get(-301128223));
				started = true;
			}
			this.writer.WriteSimpleElement(StringTable.Get(-301128235));
			ShapeSerializer.WriteColor(this.writer, format.MinimumColor.Color, this.workbook, false);
			this.writer.WriteFullEndElement();
		}
		if (format.MidpointColor != null && format.MidpointColor.Color != null)
		{
			if (!started)
			{
				this.writer.WriteSimpleElement(StringTable.Get(-301128223));
				started = true;
			}
			this.writer.WriteSimpleElement(StringTable.Get(-301128252));
			ShapeSerializer.WriteColor(this.writer, format.MidpointColor.Color, this.workbook, false);
			this.writer.WriteFullEndElement();
		}
		if (format.MaximumColor != null && format.MaximumColor.Color != null)
		{
			if (!started)
			{
				this.writer.WriteSimpleElement(StringTable.Get(-301128223));
				started = true;
			}
			this.writer.WriteSimpleElement(StringTable.Get(-301128405));
			ShapeSerializer.WriteColor(this.writer, format.MaximumColor.Color, this.workbook, false);
			this.writer.WriteFullEndElement();
		}
		if (started)
		{
			this.writer.WriteFullEndElement();
		}
		// The count element is always written. It holds one position child per stop whose section
		// kind is not None, in the same minimum, midpoint, maximum order.
		this.writer.WriteSimpleElement(StringTable.Get(-301128315));
		this.writer.WriteEscapedAttribute(StringTable.Get(-301096491), EnumStringConverter.FormatInt(format.ColorCount));
		if (format.MinimumColor != null && format.MinimumColor.Section != FillKind.None)
		{
			this.writer.WriteSimpleElement(StringTable.Get(-301128422));
			WriteColorPosition(format.MinimumColor);
			this.writer.WriteFullEndElement();
		}
		if (format.MidpointColor != null && format.MidpointColor.Section != FillKind.None)
		{
			this.writer.WriteSimpleElement(StringTable.Get(-301128434));
			WriteColorPosition(format.MidpointColor);
			this.writer.WriteFullEndElement();
		}
		if (format.MaximumColor != null && format.MaximumColor.Section != FillKind.None)
		{
			this.writer.WriteSimpleElement(StringTable.Get(-301128334));
			WriteColorPosition(format.MaximumColor);
			this.writer.WriteFullEndElement();
		}
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// A Number section writes one element kind and any other non-None kind writes the other. Both
	/// carry the scale as a double.
	/// </summary>
	private void WriteColorPosition(LayoutOptions options)
	{
		if (options.Section == FillKind.Number)
		{
			this.writer.WriteSimpleElement(StringTable.Get(-301128346));
		}
		else
		{
			this.writer.WriteSimpleElement(StringTable.Get(-301128361));
		}
		this.writer.WriteEscapedAttribute(StringTable.Get(-301377566), EnumStringConverter.FormatDouble(options.Scale));
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// BestFitOnly and any unlisted layout share one name.
	/// </summary>
	private static string GetLabelLayoutName(MapChartLabelLayout layout)
	{
		switch (layout)
		{
		case MapChartLabelLayout.None:
			return StringTable.Get(-301365065);
		case MapChartLabelLayout.ShowAll:
			return StringTable.Get(-301128377);
		case MapChartLabelLayout.BestFitOnly:
			return StringTable.Get(-301122895);
		default:
			return StringTable.Get(-301122895);
		}
	}

	/// <summary>
	/// True when the series has its own labels or any point has labels set. Either case makes
	/// WriteSeries emit the labels block.
	/// </summary>
	private bool HasDataLabels(Aspose.Cells.Charts.Series series)
	{
		if (series.DataLabelsIfSet != null)
		{
			return true;
		}
		Aspose.Cells.Charts.ChartPointCollection points = series.Points;
		for (int i = 0; i < points.GetInternalCount(); i++)
		{
			if (points.GetInternalPoint(i).GetDataLabelsIfSet() != null)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Series-level labels are written directly onto the labels element. Point labels follow only
	/// when they differ from the series labels, are not default, or carry custom text or a custom
	/// formula. A deleted point label becomes a short element holding just the point index.
	/// </summary>
	private void WriteDataLabels(Aspose.Cells.Charts.DataLabels labels, Aspose.Cells.Charts.Series series)
	{
		this.writer.WriteStartElement(StringTable.Get(-301122905), null);
		if (labels != null)
		{
			WriteDataLabel(labels, series, null);
		}
		Aspose.Cells.Charts.ChartPointCollection points = series.Points;
		for (int i = 0; i < points.GetInternalCount(); i++)
		{
			Aspose.Cells.Charts.ChartPoint chartPoint = points.GetInternalPoint(i);
			Aspose.Cells.Charts.DataLabels dataLabels = chartPoint.GetDataLabelsIfSet();
			if (dataLabels != null && (!dataLabels.IsSameAs(labels) || !dataLabels.IsDefault() || dataLabels.HasCustomText() || !StringUtilities.IsNullOrEmpty(dataLabels.GetCustomFormula())))
			{
				if (dataLabels.IsDeleted)
				{
					this.writer.WriteStartElement(StringTable.Get(-301122924), null);
					this.writer.WriteEscapedAttribute(StringTable.Get(-301083618), EnumStringConverter.FormatInt(chartPoint.PointIndex));
					this.writer.WriteFullEndElement();
				}
				else
				{
					WriteDataLabel(dataLabels, series, chartPoint);
				}
			}
		}
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Four cases. An empty linked format writes nothing. A non-empty unlinked format writes the
	/// code with linked set to false. An empty unlinked format writes only linked false. A
	/// non-empty linked format writes only linked true and drops the code.
	/// </summary>
	private void WriteNumberFormat(string format, bool isLinked)
	{
		if (string.IsNullOrEmpty(format) && isLinked)
		{
			return;
		}
		this.writer.WriteStartElement(StringTable.Get(-301127507), null);
		if (!string.IsNullOrEmpty(format) && !isLinked)
		{
			this.writer.WriteEscapedAttribute(StringTable.Get(-301126849), format);
		}
		this.writer.WriteEscapedAttribute(StringTable.Get(-301127522), isLinked ? StringTable.Get(-301362082) : StringTable.Get(-301355666));
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// A point label opens its own element with the point index. Series-level labels write straight
	/// onto the element the caller opened, so the position attribute must come before any child
	/// element.
	/// </summary>
	private void WriteDataLabel(Aspose.Cells.Charts.DataLabels labels, Aspose.Cells.Charts.Series series, Aspose.Cells.Charts.ChartPoint point)
	{
		if (point != null)
		{
			this.writer.WriteStartElement(StringTable.Get(-301122820), null);
			this.writer.WriteEscapedAttribute(StringTable.Get(-301083618), NumberFormatter.ToInvariantString(point.PointIndex));
		}
		// The position attribute is omitted when no name exists for this position on this series
		// type.
		string text = EnumStringConverter.LabelPositionName(labels.Position, series.Type);
		if (text != null)
		{
			this.writer.WriteEscapedAttribute(StringTable.Get(-301129266), text);
		}
		if (labels.HasNumberFormat())
		{
			WriteNumberFormat(ChartXmlWriter.GetNumberFormat(this.workbook, labels), labels.IsNumberFormatSourceLinked());
		}
		// When no shape properties were written and rotation is not automatic, an empty element is
		// written in their place.
		if (!WriteShapeProperties(this.writer, labels.ShapeProperties) && !labels.IsAutomaticRotation)
		{
			this.writer.WriteElement(StringTable.Get(-301127549), null);
		}
		ChartXmlWriter.WriteFrameText(this.writer, labels);
		WriteVisibility(labels);
		if (labels.HasSeparator())
		{
			this.writer.WriteElement(StringTable.Get(-301125965), labels.SeparatorValue);
		}
		if (point != null)
		{
			this.writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// When any of the three flags is on, all three are written explicitly. When all are off but
	/// ShowValue was explicitly set to false, only the value flag is written. Otherwise nothing is
	/// written.
	/// </summary>
	private void WriteVisibility(Aspose.Cells.Charts.DataLabels labels)
	{
		if (labels.ShowSeriesName || labels.ShowCategoryName || labels.ShowValue)
		{
			this.writer.WriteStartElement(StringTable.Get(-301128186), null);
			this.writer.WriteEscapedAttribute(StringTable.Get(-301122846), labels.ShowSeriesName ? StringTable.Get(-301362082) : StringTable.Get(-301355666));
			this.writer.WriteEscapedAttribute(StringTable.Get(-301122863), labels.ShowCategoryName ? StringTable.Get(-301362082) : StringTable.Get(-301355666));
			this.writer.WriteEscapedAttribute(StringTable.Get(-301358120), labels.ShowValue ? StringTable.Get(-301362082) : StringTable.Get(-301355666));
			this.writer.WriteFullEndElement();
		}
		else if (labels.ShowValueSpecified && !labels.ShowValue)
		{
			this.writer.WriteStartElement(StringTable.Get(-301128186), null);
			this.writer.WriteEscapedAttribute(StringTable.Get(-301358120), StringTable.Get(-301355666));
			this.writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Writes one axis with the id its caller assigned. Category axes write gap scaling and value
	/// axes write bounds and units. Titles use the short form without position attributes.
	/// </summary>
	private void WriteAxis(Aspose.Cells.Charts.Axis axis, bool isCategory, int id)
	{
		this.writer.WriteStartElement(StringTable.Get(-301122874), null);
		this.writer.WriteEscapedAttribute(StringTable.Get(-301379500), EnumStringConverter.FormatInt(id));
		if (!axis.IsVisible)
		{
			this.writer.WriteEscapedAttribute(StringTable.Get(-301208464), StringTable.Get(-301362082));
		}
		if (isCategory)
		{
			WriteCategoryScaling(axis);
		}
		else
		{
			WriteValueScaling(axis);
		}
		WriteTitle(axis.GetTitleIfSet(), false);
		WriteDisplayUnits(axis);
		// Radar charts always get a major gridline element. Its formatting is written only when a
		// custom format exists or the formatting type is not automatic.
		if (axis.GetMajorGridLinesIfSet() != null || ChartTypeHelper.IsRadar(this.chart.Type))
		{
			this.writer.WriteStartElement(StringTable.Get(-301125911), null);
			if (axis.GetMajorGridLineFormat() != null || axis.MajorGridLines.FormattingType != ChartLineFormattingType.Automatic)
			{
				WriteShapeProperties(this.writer, axis.GetMajorGridLineProperties());
			}
			this.writer.WriteFullEndElement();
		}
		if (axis.GetMinorGridLinesIfSet() != null)
		{
			this.writer.WriteStartElement(StringTable.Get(-301125934), null);
			if (axis.GetMinorGridLineFormat() != null || axis.MinorGridLines.FormattingType != ChartLineFormattingType.Automatic)
			{
				WriteShapeProperties(this.writer, axis.GetMinorGridLineProperties());
			}
			this.writer.WriteFullEndElement();
		}
		// Tick marks of type None are omitted rather than written.
		if (axis.MajorTickMark != TickMarkType.None)
		{
			string value = EnumStringConverter.FormatTickMark(axis.MajorTickMark);
			WriteElementWithAttribute(this.writer, StringTable.Get(-301123023), StringTable.Get(-301357884), value);
		}
		if (axis.MinorTickMark != TickMarkType.None)
		{
			string value2 = EnumStringConverter.FormatTickMark(axis.MinorTickMark);
			WriteElementWithAttribute(this.writer, StringTable.Get(-301123046), StringTable.Get(-301357884), value2);
		}
		if (axis.TickLabels.HasMultiLevelMarkup)
		{
			this.writer.WriteRawString(StringTable.Get(-301123069));
		}
		// The number format is skipped only when all of these hold: a ParetoLine chart, a
		// percentage display unit, tick labels set, a format code equal to one table string, and
		// the format not linked.
		if (axis.GetChart().Type != ChartType.ParetoLine || axis.DisplayUnit != DisplayUnitType.Percentage || axis.GetTickLabelsIfSet() == null || !(axis.TickLabelsField.NumberFormatCode == StringTable.Get(-301414678)) || axis.TickLabelsField.NumberFormatLinked)
		{
			string text = null;
			bool numberFormatLinked = axis.TickLabels.NumberFormatLinked;
			if (!numberFormatLinked)
			{
				text = ChartXmlWriter.GetNumberFormat(this.workbook, axis.TickLabels);
			}
			WriteNumberFormat(text, numberFormatLinked);
		}
		if (axis.ShapePropertiesField != null)
		{
			WriteShapeProperties(this.writer, axis.GetShapeProperties());
		}
		// Text properties are written when the tick-label font differs from the chart-area font,
		// rotation is manual, or direction is not horizontal. In the latter two cases a missing
		// explicit font falls back to the effective tick-label font.
		if (!ChartXmlWriter.AreFontsEqual(this.chart.ChartArea.GetFontIfSet(), axis.TickLabels.GetFontIfSet()) || !axis.TickLabels.IsAutomaticRotation || axis.TickLabelsField.DirectionType != ChartTextDirectionType.Horizontal)
		{
			Aspose.Cells.Font font = axis.TickLabels.GetFontIfSet();
			if (font == null && (!axis.TickLabels.IsAutomaticRotation || axis.TickLabelsField.DirectionType != ChartTextDirectionType.Horizontal))
			{
				font = axis.TickLabels.Font;
			}
			ChartXmlWriter.WriteTextProperties(this.writer, this.workbook, font, axis.TickLabels.IsAutomaticRotation, axis.TickLabels.RotationAngle, axis, axis.TickLabels.GetTextDirection(), axis.TickLabels.GetTextAnchor(), axis.TickLabels.ReadingOrder);
		}
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes an element whose name is prefixed with a fixed table string, carrying the value in a
	/// single attribute.
	/// </summary>
	[BoolFlag(true)]
	private static void WriteValueElement(XmlStreamWriter output, string name, string value)
	{
		output.WriteStartElement(StringTable.Get(-301127118) + name, null);
		output.WriteEscapedAttribute(StringTable.Get(-301377566), value);
		output.WriteFullEndElement();
	}

	private static void WriteElementWithAttribute(XmlStreamWriter output, string element, string attribute, string value)
	{
		output.WriteStartElement(element, null);
		output.WriteEscapedAttribute(attribute, value);
		output.WriteFullEndElement();
	}

	/// <summary>
	/// None writes nothing. Custom opens the element without the built-in unit attribute. The label
	/// is written only when it exists and is shown.
	/// </summary>
	private void WriteDisplayUnits(Aspose.Cells.Charts.Axis axis)
	{
		if (axis.DisplayUnit == DisplayUnitType.None)
		{
			return;
		}
		this.writer.WriteStartElement(StringTable.Get(-301122955), null);
		if (axis.DisplayUnit != DisplayUnitType.Custom)
		{
			this.writer.WriteEscapedAttribute(StringTable.Get(-301122969), EnumStringConverter.DisplayUnitToString(axis.DisplayUnit));
		}
		if (axis.GetDisplayUnitLabelIfSet() != null && axis.IsDisplayUnitLabelShown)
		{
			WriteDisplayUnitLabel(axis.DisplayUnitLabel);
		}
		this.writer.WriteFullEndElement();
	}

	private void WriteDisplayUnitLabel(Aspose.Cells.Charts.DisplayUnitLabel label)
	{
		this.writer.WriteStartElement(StringTable.Get(-301122980), null);
		WriteText(label);
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Uses the first series' gap width, since WritePlotArea calls this only when at least one
	/// series exists. Funnel's default is 33 and every other type's is 50; defaults are omitted. A
	/// gap of 150 is written as 1.5.
	/// </summary>
	private void WriteCategoryScaling(Aspose.Cells.Charts.Axis axis)
	{
		this.writer.WriteStartElement(StringTable.Get(-301123007), null);
		int num = -1;
		Aspose.Cells.Charts.Series series = this.chart.NSeries[0];
		if (series.Type == ChartType.Funnel)
		{
			if (series.GapWidth != 33)
			{
				num = series.GapWidth;
			}
		}
		else if (series.GapWidth != 50)
		{
			num = series.GapWidth;
		}
		if (num != -1)
		{
			this.writer.WriteEscapedAttribute(StringTable.Get(-301084585), EnumStringConverter.FormatDouble((double)num / 100.0));
		}
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Each bound or unit is written only when it is not automatic. Bounds go through
	/// FormatAxisValue and units are written as plain doubles.
	/// </summary>
	private void WriteValueScaling(Aspose.Cells.Charts.Axis axis)
	{
		this.writer.WriteStartElement(StringTable.Get(-301122634), null);
		if (!axis.IsAutomaticMaxValue)
		{
			string text = ChartXmlWriter.FormatAxisValue(axis.MaxValueField, false);
			this.writer.WriteEscapedAttribute(StringTable.Get(-301377626), text);
		}
		if (!axis.IsAutomaticMinValue)
		{
			string text2 = ChartXmlWriter.FormatAxisValue(axis.MinValueField, false);
			this.writer.WriteEscapedAttribute(StringTable.Get(-301377636), text2);
		}
		if (!axis.IsAutomaticMajorUnit)
		{
			string text3 = EnumStringConverter.FormatDouble(axis.MajorUnit);
			this.writer.WriteEscapedAttribute(StringTable.Get(-301125676), text3);
		}
		if (!axis.IsAutomaticMinorUnit)
		{
			string text4 = EnumStringConverter.FormatDouble(axis.MinorUnit);
			this.writer.WriteEscapedAttribute(StringTable.Get(-301125848), text4);
		}
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Needs both ShowLegend and an explicitly created legend object; otherwise nothing is written.
	/// </summary>
	private void WriteLegend()
	{
		if (!this.chart.ShowLegend)
		{
			return;
		}
		Aspose.Cells.Charts.Legend legend = this.chart.GetLegendIfSet();
		if (legend == null)
		{
			return;
		}
		this.writer.WriteStartElement(StringTable.Get(-301126461), null);
		// A corner legend aligned left takes the same code GetPositionCode returns for Right, and
		// any other corner alignment takes the code for Top.
		if (legend.Position == LegendPositionType.Corner)
		{
			if (legend.PositionAlignment == ChartTextAlignmentType.Left)
			{
				this.writer.WriteEscapedAttribute(StringTable.Get(-301129266), StringTable.Get(-301432573));
			}
			else
			{
				this.writer.WriteEscapedAttribute(StringTable.Get(-301129266), StringTable.Get(-301371552));
			}
		}
		else
		{
			this.writer.WriteEscapedAttribute(StringTable.Get(-301129266), GetPositionCode(legend.Position));
		}
		this.writer.WriteEscapedAttribute(StringTable.Get(-301254737), AlignmentCode.GetAlignment(legend.Position, legend.PositionAlignment));
		this.writer.WriteEscapedAttribute(StringTable.Get(-301084436), legend.IsOverLay ? StringTable.Get(-301362082) : StringTable.Get(-301355666));
		ChartXmlWriter.WriteFrameText(this.writer, legend);
		WriteShapeProperties(this.writer, legend.ShapeProperties);
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Returns false for null properties, otherwise whatever the drawing context reports.
	/// WriteDataLabel uses that result to decide whether to add an empty placeholder element.
	/// </summary>
	private bool WriteShapeProperties(XmlStreamWriter output, Aspose.Cells.Drawing.ShapePropertyCollection properties)
	{
		if (properties == null)
		{
			return false;
		}
		return DrawingContext.WriteShapeProperties(output, this.context, properties);
	}

	/// <summary>
	/// Written only when the chart has its own page setup. All three children use the same prefix
	/// that qualifies the data dimension elements.
	/// </summary>
	private void WritePrintSettings()
	{
		Aspose.Cells.PageSetup pageSetup = this.chart.PageSetupIfSet;
		if (pageSetup == null)
		{
			return;
		}
		this.writer.WriteStartElement(StringTable.Get(-301122661), null);
		SheetPrintWriter.WriteHeaderFooter(this.writer, pageSetup, StringTable.Get(-301284523));
		WritePageMargins(this.writer, pageSetup, StringTable.Get(-301284523));
		WritePageSetup(this.writer, pageSetup, StringTable.Get(-301284523));
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes all six margins in inches. The left, right, top and bottom attribute names reuse the
	/// strings GetPositionCode returns for those sides.
	/// </summary>
	private static void WritePageMargins(XmlStreamWriter output, Aspose.Cells.PageSetup pageSetup, string prefix)
	{
		output.WriteStartQualifiedElement(prefix, StringTable.Get(-301122675), null);
		output.WriteEscapedAttribute(StringTable.Get(-301432565), EnumStringConverter.FormatDouble(pageSetup.LeftMarginInch));
		output.WriteEscapedAttribute(StringTable.Get(-301432573), EnumStringConverter.FormatDouble(pageSetup.RightMarginInch));
		output.WriteEscapedAttribute(StringTable.Get(-301371552), EnumStringConverter.FormatDouble(pageSetup.TopMarginInch));
		output.WriteEscapedAttribute(StringTable.Get(-301371544), EnumStringConverter.FormatDouble(pageSetup.BottomMarginInch));
		output.WriteEscapedAttribute(StringTable.Get(-301241481), EnumStringConverter.FormatDouble(pageSetup.HeaderMarginInch));
		output.WriteEscapedAttribute(StringTable.Get(-301241570), EnumStringConverter.FormatDouble(pageSetup.FooterMarginInch));
		output.WriteFullEndElement();
	}

	/// <summary>
	/// Writes nothing without printer settings. Paper size appears only when not default. The first
	/// page number is written with its companion flag only when not automatic. Orientation is
	/// always written.
	/// </summary>
	private static void WritePageSetup(XmlStreamWriter output, Aspose.Cells.PageSetup pageSetup, string prefix)
	{
		if (pageSetup == null || !pageSetup.HasPrinterSettings())
		{
			return;
		}
		output.WriteStartQualifiedElement(prefix, StringTable.Get(-301122573), null);
		if (!pageSetup.IsPaperSizeDefault())
		{
			output.WriteEscapedAttribute(StringTable.Get(-301122589), EnumStringConverter.FormatInt((int)pageSetup.GetPaperSizeId()));
		}
		if (!pageSetup.IsAutoFirstPageNumber)
		{
			output.WriteEscapedAttribute(StringTable.Get(-301122605), EnumStringConverter.FormatInt(pageSetup.FirstPageNumber));
			output.WriteEscapedAttribute(StringTable.Get(-301122619), StringTable.Get(-301362082));
		}
		output.WriteEscapedAttribute(StringTable.Get(-301237488), EnumStringConverter.FormatOrientation(pageSetup.Orientation));
		if (pageSetup.BlackAndWhite)
		{
			output.WriteEscapedAttribute(StringTable.Get(-301122772), StringTable.Get(-301362082));
		}
		if (pageSetup.PrintDraft)
		{
			output.WriteEscapedAttribute(StringTable.Get(-301122800), StringTable.Get(-301362082));
		}
		// A positive quality other than 600 is written to two attributes with the same value;
		// copies are written only when not 1.
		if (pageSetup.PrintQuality > 0 && pageSetup.PrintQuality != 600)
		{
			output.WriteEscapedAttribute(StringTable.Get(-301122804), EnumStringConverter.FormatInt(pageSetup.PrintQuality));
			output.WriteEscapedAttribute(StringTable.Get(-301122704), EnumStringConverter.FormatInt(pageSetup.PrintQuality));
		}
		if (pageSetup.PrintCopies != 1)
		{
			output.WriteEscapedAttribute(StringTable.Get(-301122714), EnumStringConverter.FormatInt(pageSetup.PrintCopies));
		}
		output.WriteFullEndElement();
	}
}
