/*
 * Turns one chart model into an XML chart part through an XmlStreamWriter, in a single pass that
 * WriteContent drives. WriteContent first renumbers series for the legend and prepares the shared
 * formula context held by ChartExportContext. It then writes the root element, style, chart body,
 * plot area (one group element per series group, followed by the axes), legend, text properties
 * and extensions, in a fixed order. Nested helpers write series, points, data labels, trendlines,
 * error bars and data sources, all reading the chart, workbook and Context fields set in the
 * constructor. Several helpers change the chart model while writing, such as layout flags, label
 * offsets and the chart's cbvy flag, so a write is not free of side effects.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

/// <summary>
/// WriteHeader, GetLabel, WriteDataSource and GetSeriesPart are internal virtual, so a subclass can
/// change output at those points. The remaining instance members are private, and the text and run
/// helpers are static so other writers can call them without an instance.
/// </summary>
internal class ChartXmlWriter : PartWriterBase
{
	/// <summary>
	/// Chart being written, taken from the context in the constructor. Almost every method reads
	/// it, and WriteTitle, WritePlotArea, WriteDataLabelLayout and WriteContent also write state
	/// back into it or its frames.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Chart chart;

	/// <summary>
	/// Workbook taken from the context's camw. It supplies number-format lookups, colors,
	/// region-based run languages and the cisg check that can skip the whole write.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Workbook workbook;

	/// <summary>
	/// Export context passed to the constructor. Through GetContext() it supplies the shared
	/// formula contexts caoh and caog and the caor attribute source. It also holds the optional
	/// ChartTitle and Writer and is handed to DrawingContext.aydt for every shape-property block.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	internal ChartExportContext Context;

	/// <summary>
	/// Maps a series position in NSeries, or a trendline key offset by NSeries.Count, to the
	/// renumbered index assigned by AssignSeriesIndexes. It is null when the legend has no cciq()
	/// entries, and WriteLegendEntries then writes entry indexes unchanged.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Hashtable legendIndexMap;

	/// <summary>
	/// Pivot bits read once from PivotOptions.cckm() at construction, so later changes to the
	/// options during a write are not seen. The Row bit is checked in WriteContent and
	/// WriteExtensionList, the Column and Page bits only in WriteExtensionList.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private PivotFlags pivotFlags;

	/// <summary>
	/// The context must already hold a chart whose PivotOptions can be read. Otherwise the
	/// constructor throws before any output is written.
	/// </summary>
	internal ChartXmlWriter(ChartExportContext c)
	{
		Context = c;
		chart = c.Chart;
		workbook = c.GetContext().camw;
		pivotFlags = chart.PivotOptions.cckm();
	}

	/// <summary>
	/// Renumbers series in group order so legend entries can refer to the new positions, and then
	/// hands every regular and filtered series to a SeriesCollection. WriteContent calls this
	/// before any XML is written, because WriteLegendEntries reads legendIndexMap later in the same
	/// pass.
	/// </summary>
	private void AssignSeriesIndexes()
	{
		// The map is built only when the legend has a non-empty cciq() collection. A null or empty
		// collection leaves legendIndexMap null.
		if (chart.Legend.cciq() != null && chart.Legend.cciq().Count > 0)
		{
			legendIndexMap = new Hashtable();
			// Sequential number given to each series as it is met in group order. For three series
			// where series 2 belongs to the first group and series 0 and 1 to the second, the map
			// becomes {2→0, 0→1, 1→2}.
			int num = 0;
			// Trendline numbers start after the last series number. With three series the first
			// trendline found gets 3, the next 4, and so on.
			int count = chart.NSeries.Count;
			SeriesGroupCollection groups = chart.cbwp();
			for (int index3 = 0; index3 < groups.Count; index3++)
			{
				SeriesGroup3 obj = groups[index3];
				for (int index = 0; index < chart.NSeries.Count; index++)
				{
					Series item = chart.NSeries[index];
					// A series is counted only in the group it belongs to by reference, and only
					// when its own Type equals the group's bnbr() type. A series that matches no
					// group gets no map entry.
					if (!ReferenceEquals(item.ccng(), obj) || item.Type != obj.bnbr())
					{
						continue;
					}
					// Hashtable.Add throws ArgumentException on a duplicate key, so each series
					// index may be added only once. The reference-equality test on groups keeps
					// this true as long as a series belongs to a single group object.
					legendIndexMap.Add(index, num);
					// Stores the new number on the series itself through ccml, besides recording
					// it in the map.
					item.ccml(num);
					num++;
					// Trendlines are added only for series whose ccnc() collection exists and is
					// non-empty.
					if (item.ccnc() == null || item.ccnc().Count <= 0)
					{
						continue;
					}
					for (int index2 = 0; index2 < item.TrendLines.Count; index2++)
					{
						// Trendline keys are ccsy() plus NSeries.Count so they cannot clash with
						// series keys 0..Count-1. With 3 series, a trendline whose ccsy() is 1 is
						// stored under key 4.
						legendIndexMap.Add(item.TrendLines[index2].ccsy() + chart.NSeries.Count, count);
						count++;
					}
				}
			}
		}
		else
		{
			// Without legend entries no renumbering map is kept, but the collection pass below
			// still runs.
			legendIndexMap = null;
		}
		// The new collection is built from the regular series first and the filtered series after
		// them, so filtered series always follow regular ones.
		SeriesCollection seriesCollection = new SeriesCollection(chart);
		foreach (Series nSery in chart.NSeries)
		{
			seriesCollection.ccog(nSery);
		}
		foreach (Series filteredNSery in chart.FilteredNSeries)
		{
			seriesCollection.ccog(filteredNSery);
		}
		// ccof() runs once, after every series has been added through ccog.
		seriesCollection.ccof();
	}

	/// <summary>
	/// Empty hook that WriteContent calls right after the root attributes. A subclass can override
	/// it to add elements at that position.
	/// </summary>
	[BoolFlag(true)]
	internal virtual void WriteHeader(XmlStreamWriter c)
	{
	}

	/// <summary>
	/// Writes the whole chart part. The order of calls below fixes the order of the child elements
	/// under the root, so moving a call moves its element in the output.
	/// </summary>
	internal override void WriteContent(XmlStreamWriter c)
	{
		// When the workbook's cisg.aocx() check is true, nothing is written at all, not even the
		// root element, and the chart's cbvy flag is left untouched.
		if (workbook.cisg.aocx())
		{
			return;
		}
		// Must run before WriteLegend, which reads the map this builds.
		AssignSeriesIndexes();
		// GetLabel later reads caoh without a null check, so it is created here through caph()
		// when the context does not have one yet.
		if (Context.GetContext().caoh == null)
		{
			Context.GetContext().caph();
		}
		// Binds the shared formula context to the chart's worksheet and calls adsd() before any
		// formula text is produced by GetLabel.
		Context.GetContext().caoh.adry(chart.Worksheet);
		Context.GetContext().caoh.adsd();
		// Root element with three qualified attributes whose values come from the context's caor
		// object.
		c.WriteStandalone(true);
		c.WriteStartElement(StringTable.xjd(-301080790), null);
		c.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301284523), null, Context.GetContext().caor.abjo());
		c.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301288514), null, Context.GetContext().caor.abjm());
		c.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301432573), null, Context.GetContext().caor.abjk());
		WriteHeader(c);
		// The cbvx() value element is written only when the string is non-empty. Null and empty
		// strings both skip it.
		if (!string.IsNullOrEmpty(chart.cbvx()))
		{
			WriteValueElement(c, StringTable.xjd(-301080801), chart.cbvx());
		}
		// The constant pair is reversed here compared with most flags in this class: a true
		// IsRectangularCornered writes -301355666, while most true flags write -301362082.
		WriteValueElement(c, StringTable.xjd(-301080812), chart.IsRectangularCornered ? StringTable.xjd(-301355666) : StringTable.xjd(-301362082));
		WriteStyle(c);
		// The pivot source is written at this level only for the Row bit. The Column bit writes
		// its own pivot source inside WritePivotFieldExtension instead.
		if ((pivotFlags & PivotFlags.Row) != 0)
		{
			WritePivotSource(c, StringTable.xjd(-301284523));
		}
		WriteChart(c);
		WriteShapeProperties(c, chart.ChartArea.ShapeProperties);
		Font font = chart.ChartArea.ccaw();
		// Text properties for the chart area are written only when the font exists and has the
		// Font modify flag set. Otherwise no text-properties block appears at this level.
		if (font != null && font.cfel(StyleModifyFlag.Font))
		{
			WriteTextProperties(c, workbook, font, false, 0, null, false, false, TextDirectionType.Context);
		}
		// When the context carries a ChartTitle, this single element with the title as an escaped
		// attribute replaces both the external-data element and the extension list.
		if (Context.ChartTitle != null)
		{
			c.WriteSimpleElement(StringTable.xjd(-301080705));
			c.WriteEscapedAttribute(StringTable.xjd(-301105037), Context.ChartTitle);
			c.WriteRawString(StringTable.xjd(-301080734));
			c.WriteFullEndElement();
		}
		else
		{
			// Only reached without a ChartTitle, so WriteExternalData's own ChartTitle test is
			// always true on this path.
			WriteExternalData(c);
			WriteExtensionList(c);
		}
		// Closes the root, then flushes so the whole part reaches the underlying stream before
		// cbvy(false) changes the chart.
		c.WriteFullEndElement();
		c.WriteNewLineIfIndented();
		c.Flush();
		// Clears the chart's cbvy flag after a successful write. An early return at the aocx()
		// check leaves it as it was.
		chart.cbvy(false);
	}

	[BoolFlag(true)]
	private void WriteStyle(XmlStreamWriter c)
	{
		if (chart.cbsu != null && chart.cbsu.asbq != null)
		{
			// The stored string is copied unescaped into the output, so it must already be
			// well-formed XML.
			c.WriteRawString(chart.cbsu.asbq);
			return;
		}
		// Generated block: an outer element holding a prefixed value of cbvu()+100 and a second
		// element holding cbvu() itself. For cbvu() = 2 the values written are 102 and 2.
		if (chart.cbvu() != -1)
		{
			c.WriteSimpleElement(StringTable.xjd(-301080756));
			c.WriteEscapedAttribute(StringTable.xjd(-301081430), StringTable.xjd(-301081445));
			c.WriteSimpleElement(StringTable.xjd(-301081383));
			c.WriteEscapedAttribute(StringTable.xjd(-301081399), StringTable.xjd(-301081542));
			c.WriteEscapedAttribute(StringTable.xjd(-301081552), StringTable.xjd(-301081568));
			WritePrefixedValueElement(c, StringTable.xjd(-301081542), StringTable.xjd(-301208447), EnumStringConverter.adba(chart.cbvu() + 100));
			c.WriteFullEndElement();
			c.WriteSimpleElement(StringTable.xjd(-301081497));
			WriteValueElement(c, StringTable.xjd(-301208447), EnumStringConverter.adba(chart.cbvu()));
			c.WriteFullEndElement();
			c.WriteFullEndElement();
		}
	}

	[BoolFlag(true)]
	private void WriteExtensionList(XmlStreamWriter c)
	{
		// Prevents an empty list element. The test here must stay in step with the writes below.
		if (!HasExtensions())
		{
			return;
		}
		c.WriteSimpleElement(StringTable.xjd(-301081515));
		if (chart.cbsu != null && chart.cbsu.asbu() != null)
		{
			// The null test is on asbu() while the strings come from asbv(). Each string is
			// written raw and unescaped.
			string[] array = chart.cbsu.asbv();
			foreach (string text in array)
			{
				c.WriteRawString(text);
			}
		}
		if ((pivotFlags & PivotFlags.Row) != 0)
		{
			WritePivotFieldExtension(c, PivotFlags.Row);
		}
		if ((pivotFlags & PivotFlags.Column) != 0)
		{
			WritePivotFieldExtension(c, PivotFlags.Column);
		}
		if ((pivotFlags & PivotFlags.Page) != 0)
		{
			WritePageFieldExtension(c);
		}
		c.WriteFullEndElement();
	}

	private bool HasExtensions()
	{
		if (chart.cbsu != null && chart.cbsu.asbu() != null)
		{
			return true;
		}
		// Any bit counts, not only Row, Column and Page. An unknown bit alone would still open an
		// empty list in WriteExtensionList.
		if (pivotFlags == 0)
		{
			return false;
		}
		return true;
	}

	private void WritePageFieldExtension(XmlStreamWriter c)
	{
		string text = StringTable.xjd(-301081530);
		// The second attribute value is taken from the static PivotOptions.cckd, not from
		// StringTable.
		string vis = Aspose.Cells.Charts.PivotOptions.cckd;
		string text2 = StringTable.xjd(-301081156);
		c.WriteSimpleElement(StringTable.xjd(-301081089));
		c.WriteEscapedAttribute(StringTable.xjd(-301081109), vis);
		// The attribute name is a fixed prefix joined to the text chosen in the first local, so
		// the prefix and child element names share the same text.
		c.WriteEscapedAttribute(StringTable.xjd(-301406332) + text, text2);
		c.WriteSimpleElement(text + StringTable.xjd(-301081119));
		c.WriteSimpleElement(text + StringTable.xjd(-301081141));
		c.WriteEscapedAttribute(StringTable.xjd(-301377566), chart.PivotOptions.cckl ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		c.WriteFullEndElement();
		c.WriteFullEndElement();
		c.WriteFullEndElement();
	}

	private void WritePivotFieldExtension(XmlStreamWriter c, PivotFlags type)
	{
		// Any value other than Row is treated as Column for all three choices below.
		string text = ((type == PivotFlags.Row) ? StringTable.xjd(-301081542) : StringTable.xjd(-301081299));
		string vis = ((type == PivotFlags.Row) ? StringTable.xjd(-301374200) : StringTable.xjd(-301374117));
		string text2 = ((type == PivotFlags.Row) ? StringTable.xjd(-301081568) : StringTable.xjd(-301081317));
		c.WriteSimpleElement(StringTable.xjd(-301081089));
		c.WriteEscapedAttribute(StringTable.xjd(-301081109), vis);
		c.WriteEscapedAttribute(StringTable.xjd(-301406332) + text, text2);
		// Only the Column variant carries its own pivot source inside the extension. The Row pivot
		// source was already written at the root in WriteContent.
		if (type == PivotFlags.Column)
		{
			WritePivotSource(c, StringTable.xjd(-301081299));
		}
		c.WriteSimpleElement(text + StringTable.xjd(-301081242));
		c.WriteSimpleElement(text + StringTable.xjd(-301081270));
		// Each of the five flags writes -301362082 when true and -301355666 when false, in the
		// order cckg, cckh, ccki, cckj, cckk.
		c.WriteEscapedAttribute(StringTable.xjd(-301377566), chart.PivotOptions.cckg ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		c.WriteFullEndElement();
		c.WriteSimpleElement(text + StringTable.xjd(-301083972));
		c.WriteEscapedAttribute(StringTable.xjd(-301377566), chart.PivotOptions.cckh ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		c.WriteFullEndElement();
		c.WriteSimpleElement(text + StringTable.xjd(-301084006));
		c.WriteEscapedAttribute(StringTable.xjd(-301377566), chart.PivotOptions.ccki ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		c.WriteFullEndElement();
		c.WriteSimpleElement(text + StringTable.xjd(-301084018));
		c.WriteEscapedAttribute(StringTable.xjd(-301377566), chart.PivotOptions.cckj ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		c.WriteFullEndElement();
		c.WriteSimpleElement(text + StringTable.xjd(-301083920));
		c.WriteEscapedAttribute(StringTable.xjd(-301377566), chart.PivotOptions.cckk ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		c.WriteFullEndElement();
		c.WriteFullEndElement();
		c.WriteFullEndElement();
	}

	private void WritePivotSource(XmlStreamWriter c, string tagName)
	{
		c.WriteStartElement(tagName + StringTable.xjd(-301083944), null);
		c.WriteStartElement(tagName + StringTable.xjd(-301083955), null);
		c.WriteText(StringTable.xjd(-301084103) + chart.PivotSource);
		c.WriteFullEndElement();
		c.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WriteExternalData(XmlStreamWriter c)
	{
		if (Context.Writer != null && Context.ChartTitle == null)
		{
			c.WriteStartElement(StringTable.xjd(-301084105), null);
			c.WriteEscapedAttribute(StringTable.xjd(-301105037), Context.Writer.vis);
			c.WriteFullEndElement();
		}
	}

	private void WriteChart(XmlStreamWriter c)
	{
		c.WriteStartElement(StringTable.xjd(-301084124), null);
		// The title flag value is written only together with the title. Without cbwq() neither
		// element appears.
		if (chart.cbwq() != null)
		{
			Title title = chart.cbwq();
			WriteTitle(c, title);
			// This flag records title.IsDeleted, so it is still written when the title itself was
			// skipped because ccsb() is false.
			WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301084138), title.IsDeleted ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		}
		// Stored fragment cbsu.asbr is copied raw between the title and the 3D elements.
		if (chart.cbsu != null && chart.cbsu.asbr != null)
		{
			c.WriteRawString(chart.cbsu.asbr);
		}
		Write3DElements(c);
		WritePlotArea(c);
		WriteLegend(c);
		// The value element is always written, with -301362082 for true and -301355666 for false.
		if (chart.PlotVisibleCellsOnly)
		{
			WriteValueElement(c, StringTable.xjd(-301084033), StringTable.xjd(-301362082));
		}
		else
		{
			WriteValueElement(c, StringTable.xjd(-301084033), StringTable.xjd(-301355666));
		}
		// The empty-cells setting is always written, as text from FormatPlotEmptyCellsType.
		WriteValueElement(c, StringTable.xjd(-301084051), EnumStringConverter.FormatPlotEmptyCellsType(chart.PlotEmptyCellsType));
		if (chart.cbwf())
		{
			WriteValueElement(c, StringTable.xjd(-301084078), StringTable.xjd(-301362082));
		}
		else
		{
			WriteValueElement(c, StringTable.xjd(-301084078), StringTable.xjd(-301355666));
		}
		// HasChartExtensions only returns cbtn, so the extension list exists exactly when that
		// flag is set.
		if (HasChartExtensions())
		{
			WriteChartExtensions(c);
		}
		c.WriteFullEndElement();
	}

	private void WriteChartExtensions(XmlStreamWriter c)
	{
		c.WriteStartElement(StringTable.xjd(-301081515), null);
		if (chart.cbtn)
		{
			c.WriteStartElement(StringTable.xjd(-301081089), null);
			c.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301083717));
			c.WriteEscapedAttribute(StringTable.xjd(-301083754), StringTable.xjd(-301083772));
			c.WriteStartElement(StringTable.xjd(-301083708), null);
			c.WriteStartElement(StringTable.xjd(-301083877), null);
			c.WriteEscapedAttribute(StringTable.xjd(-301377566), StringTable.xjd(-301362082));
			c.WriteFullEndElement();
			c.WriteFullEndElement();
			c.WriteFullEndElement();
		}
		c.WriteFullEndElement();
	}

	private bool HasChartExtensions()
	{
		return chart.cbtn;
	}

	private void Write3DElements(XmlStreamWriter c)
	{
		if (!Has3DChart())
		{
			return;
		}
		WriteView3D(c);
		WriteFloor(c);
		WriteSideWall(c);
		WriteBackWall(c);
	}

	private void WriteSideWall(XmlStreamWriter c)
	{
		Walls walls = chart.cbwz();
		if (walls != null)
		{
			c.WriteStartElement(StringTable.xjd(-301083903), null);
			WriteShapeProperties(c, walls.ccie());
			c.WriteFullEndElement();
		}
	}

	private void WriteBackWall(XmlStreamWriter c)
	{
		Walls walls = chart.cbwx();
		if (walls != null)
		{
			c.WriteStartElement(StringTable.xjd(-301083792), null);
			WriteShapeProperties(c, walls.ccie());
			c.WriteFullEndElement();
		}
	}

	private void WriteFloor(XmlStreamWriter c)
	{
		Floor floor = chart.cbwv();
		if (floor != null)
		{
			c.WriteStartElement(StringTable.xjd(-301083801), null);
			WriteShapeProperties(c, floor.ccie());
			c.WriteFullEndElement();
		}
	}

	private double[,] ParseMatrix(string value)
	{
		int i = 0;
		int num = 0;
		double[,] array = new double[3, 3];
		num = value.IndexOf('(');
		int num2 = value.IndexOf(StringTable.xjd(-301083823), num + 1);
		string text = value.Substring(num + 1, num2 - num - 2);
		char[] separator = new char[1] { ' ' };
		string[] array2 = text.Split(separator);
		// Fills column by column: field k goes to row k%3, column k/3. The fields "1 2 3 4 5 6 7 8
		// 9" give a first column of 1, 2, 3 and a first row of 1, 4, 7.
		for (i = 0; i < 3; i++)
		{
			for (num = 0; num < 3; num++)
			{
				// double.Parse uses the invariant culture, and fewer than nine fields throws
				// IndexOutOfRangeException.
				array[num, i] = double.Parse(array2[i * 3 + num], CultureInfo.InvariantCulture);
			}
		}
		return array;
	}

	private void ApplyCameraRotation(ChartDocumentProperties ex, ref string value)
	{
		if (ex.bzlq[StringTable.xjd(-301358941)] != null)
		{
			// Two fixed vectors. The matrix below uses their cross product as its first row, the
			// first vector as its second row and the second vector as its third row.
			double[] array = new double[3] { -0.0733876362771618, 0.984807599917971, -0.157379306090273 };
			double[] array2 = new double[3] { 0.416199821709347, 0.173649045905254, 0.892537795986984 };
			string text = ex.bzlq[StringTable.xjd(-301358941)].ToString();
			double[,] value2 = ParseMatrix(text);
			double[,] array3 = ConversionHelper.MultiplyMatrix3x3(new double[3, 3]
			{
				{
					array[1] * array2[2] - array[2] * array2[1],
					array[2] * array2[0] - array[0] * array2[2],
					array[0] * array2[1] - array[1] * array2[0]
				},
				{
					array[0],
					array[1],
					array[2]
				},
				{
					array2[0],
					array2[1],
					array2[2]
				}
			}, value2);
			// Atan2 of two entries in the third row of the product gives radians; multiplying by
			// 57.29577951308232, which is 180/π, turns them into degrees. The result is rounded
			// and 90 is added. An atan2 of 0.5236 rad gives 30 degrees and a written value of 120.
			int num3 = (int)Math.Round(Math.Atan2(array3[2, 1], array3[2, 2]) * 57.29577951308232) + 90;
			value = NumberFormatter.aped(num3);
		}
	}

	private short GetCameraPerspective(ChartDocumentProperties ex)
	{
		int num = 0;
		short result = 15;
		if (ex.bzlq[StringTable.xjd(-301306990)] != null)
		{
			string text = ex.bzlq[StringTable.xjd(-301306990)].ToString();
			double[] array = new double[3];
			num = text.IndexOf('(');
			int num3 = text.IndexOf(')', num + 1);
			// Unlike ParseMatrix, the substring stops right before ')'.
			string text2 = text.Substring(num + 1, num3 - num - 1);
			char[] separator = new char[1] { ' ' };
			string[] array2 = text2.Split(separator);
			// Three fields are parsed with the invariant culture, though only the first is used.
			// Fewer than three fields throws IndexOutOfRangeException.
			for (num = 0; num < 3; num++)
			{
				array[num] = double.Parse(array2[num], CultureInfo.InvariantCulture);
			}
			double num4 = array[0] / 4138.0;
			// The first number divided by 4138 is x, and the result is 103.9/x − 3.9, rounded and
			// cast to short. An input of 4138 gives x = 1 and a result of 100. An input of 0
			// divides by zero, and the cast of the resulting infinity does not produce a
			// meaningful value.
			result = (short)Math.Round(103.9 / num4 - 3.9);
		}
		return result;
	}

	private void WriteView3D(XmlStreamWriter c)
	{
		c.WriteStartElement(StringTable.xjd(-301083825), null);
		string value = EnumStringConverter.adba(chart.Elevation);
		string value2 = EnumStringConverter.adba(chart.RotationAngle);
		// The cbvs property bag, when present, overrides the elevation text through
		// ApplyCameraRotation.
		if (chart.cbvs != null && chart.cbvs.bzlq != null)
		{
			ApplyCameraRotation(chart.cbvs, ref value);
		}
		WriteValueElement(c, StringTable.xjd(-301084488), value);
		// Height percent is written only when AutoScaling is off.
		if (!chart.AutoScaling)
		{
			WriteValueElement(c, StringTable.xjd(-301084491), EnumStringConverter.adba(chart.HeightPercent));
		}
		WriteValueElement(c, StringTable.xjd(-301084506), value2);
		WriteValueElement(c, StringTable.xjd(-301084526), EnumStringConverter.adba(chart.DepthPercent));
		// With right-angle axes on, no perspective value is written.
		if (chart.RightAngleAxes)
		{
			WriteValueElement(c, StringTable.xjd(-301084537), StringTable.xjd(-301362082));
		}
		else
		{
			WriteValueElement(c, StringTable.xjd(-301084537), StringTable.xjd(-301355666));
			// The property bag, when present, replaces chart.Perspective through
			// GetCameraPerspective.
			short num = chart.Perspective;
			if (chart.cbvs != null && chart.cbvs.bzlq != null)
			{
				num = GetCameraPerspective(chart.cbvs);
			}
			// The written perspective is twice the stored value, so the default of 15 becomes 30.
			WriteValueElement(c, StringTable.xjd(-301307118), EnumStringConverter.adba(num * 2));
		}
		c.WriteFullEndElement();
	}

	private bool Has3DChart()
	{
		SeriesGroupCollection groups = chart.cbwp();
		for (int i = 0; i < groups.Count; i++)
		{
			ChartType type = groups[i].bnbr();
			if (ChartTypeHelper.Is3DChart(type) && type != ChartType.Bubble3D)
			{
				return true;
			}
		}
		return false;
	}

	private void WriteTitle(XmlStreamWriter c, Title title)
	{
		if (!title.ccsb())
		{
			return;
		}
		c.WriteStartElement(StringTable.xjd(-301084430), null);
		if (title.ccej() != null)
		{
			WriteTitleText(c, title);
		}
		// Auto layout is requested only when both ccba() and ccbd() are true.
		bool props = title.ccba() && title.ccbd();
		string text = StringTable.xjd(-301075345);
		// The layout mode text starts as -301075345 and switches to -301075366 when either ccal()
		// or ccam() is set.
		if (title.ccal() || title.ccam())
		{
			text = StringTable.xjd(-301075366);
		}
		ChartFrame chartFrame = title;
		// For frames where ccbz() is true, cccg() is 2003 and no default position was set, the
		// chart layout is recomputed through cbvu(false, false) before offsets are taken.
		if (chartFrame.ccbz() && chartFrame.cccg() == 2003 && !chartFrame.IsDefaultPosBeSet)
		{
			chartFrame.ccap().cbvu(false, false);
			// Offsets from the default position are stored only while the mode text is still the
			// first constant. With XRatioToChart 0.40 and a default of 0.35, ccaj receives 0.05.
			if (text == StringTable.xjd(-301075345))
			{
				chartFrame.ccaj(chartFrame.XRatioToChart - chartFrame.DefaultXRatioToChart);
				chartFrame.ccak(chartFrame.YRatioToChart - chartFrame.DefaultYRatioToChart);
			}
		}
		WriteLayout(c, title, text, true, props, title.IsInnerMode);
		// A false OverLay writes -301355666 and a true one writes -301362082, the same pair as
		// most flags.
		if (!title.OverLay)
		{
			WriteValueElement(c, StringTable.xjd(-301084436), StringTable.xjd(-301355666));
		}
		else
		{
			WriteValueElement(c, StringTable.xjd(-301084436), StringTable.xjd(-301362082));
		}
		WriteShapeProperties(c, title.ShapeProperties);
		// Text properties are written when the title has no ccej() text or is linked to a source.
		// Rich text written by WriteTitleText already carries its own run formatting.
		if (title.ccej() == null || title.LinkedSource != null)
		{
			// The test is on ccaw() while the Font property is what gets passed, so a title
			// without ccaw() gets no text-properties block.
			if (title.ccaw() != null)
			{
				WriteTextProperties(c, workbook, title.Font, false, title.RotationAngle, title, false, false, TextDirectionType.Context);
			}
		}
		c.WriteFullEndElement();
	}

	private void WritePlotArea(XmlStreamWriter c)
	{
		c.WriteStartElement(StringTable.xjd(-301084450), null);
		// When ccla() is true, the chart layout is recomputed and several plot-area flags are
		// cleared, including IsInnerMode. This changes the model before the layout is written.
		if (chart.PlotArea.ccla())
		{
			chart.cbvu(false, false);
			chart.PlotArea.ccan(false);
			chart.PlotArea.ccao(false);
			chart.PlotArea.ccbe(false);
			chart.PlotArea.ccba(false);
			chart.PlotArea.IsInnerMode = false;
		}
		// Auto layout needs the 8 and 16 bits of cbwe() not both set, because 24 is 8|16, plus the
		// plot area's ccbb(), ccbc() and ccbd() all true. A cbwe() of 24 or 31 always forces a
		// manual layout.
		bool props = (chart.cbwe() & 24) != 24 && chart.PlotArea.ccbb() && chart.PlotArea.ccbc() && chart.PlotArea.ccbd();
		WriteLayout(c, chart.PlotArea, StringTable.xjd(-301075366), chart.PlotArea.ccbd(), props, chart.PlotArea.IsInnerMode);
		// The tracker records each group after it is written. Its flags then decide which axis
		// elements follow the groups.
		SeriesAxisTracker tracker = new SeriesAxisTracker();
		SeriesGroupCollection groups = chart.cbwp();
		for (int i = 0; i < groups.Count; i++)
		{
			SeriesGroup3 obj = groups[i];
			ChartType type = obj.bnbr();
			// Bar, column and 3D shape types are tested first, then line types, then the pie
			// switch. A type that matches no branch writes no group element but is still given to
			// the tracker.
			if (ChartTypeHelper.IsBarOrColumn(type) || ChartTypeHelper.IsShape3D(type))
			{
				WriteBarChart(c, obj);
			}
			else if (ChartTypeHelper.IsLine(type))
			{
				WriteLineChart(c, obj);
			}
			else
			{
				switch (type)
				{
				case ChartType.Pie:
				case ChartType.PieExploded:
				case ChartType.Pie3D:
				case ChartType.Pie3DExploded:
					WritePieChart(c, obj);
					break;
				case ChartType.PieBar:
				case ChartType.PiePie:
					WriteOfPieChart(c, obj);
					break;
				default:
					if (ChartTypeHelper.IsArea(type))
					{
						WriteAreaChart(c, obj);
					}
					else if (ChartTypeHelper.IsScatter(type))
					{
						WriteScatterChart(c, obj);
					}
					else if (ChartTypeHelper.IsDoughnut(type))
					{
						WriteDoughnutChart(c, obj);
					}
					else if (ChartTypeHelper.IsRadar(type))
					{
						WriteRadarChart(c, obj);
					}
					else if (ChartTypeHelper.IsBubble(type))
					{
						WriteBubbleChart(c, obj);
					}
					else if (ChartTypeHelper.IsStock(type))
					{
						WriteStockChart(c, obj);
					}
					else if (ChartTypeHelper.IsSurface(type))
					{
						WriteSurfaceChart(c, obj);
					}
					break;
				}
			}
			tracker.xqr(obj);
		}
		// Axes are written only when the tracker saw a group needing them, so a pie-only chart
		// gets none.
		if (tracker.xqp)
		{
			// For this axis layout both primary axes are written as value axes with isScatter
			// true, first the category axis and then the value axis, each naming the other as its
			// cross axis.
			if (tracker.xql)
			{
				// tracker.xqn and tracker.xqj go into the isPercent and isBubbleChart parameters
				// of the axis writers.
				WriteValueAxis(c, chart.CategoryAxis, chart.ValueAxis, tracker.xqn, tracker.xqj, true);
				WriteValueAxis(c, chart.ValueAxis, chart.CategoryAxis, tracker.xqn, tracker.xqj, true);
			}
			else if (tracker.xqh)
			{
				WriteCategoryAxis(c, chart.CategoryAxis, chart.ValueAxis, tracker.xqn, tracker.xqj);
				WriteValueAxis(c, chart.ValueAxis, chart.CategoryAxis, tracker.xqn, tracker.xqj, false);
			}
			// Secondary axes follow the same pattern with SecondCategoryAxis, SecondValueAxis and
			// the tracker's xqo and xqk flags.
			if (tracker.xqi)
			{
				if (tracker.xqm)
				{
					WriteValueAxis(c, chart.SecondCategoryAxis, chart.SecondValueAxis, tracker.xqo, tracker.xqk, true);
					WriteValueAxis(c, chart.SecondValueAxis, chart.SecondCategoryAxis, tracker.xqo, tracker.xqk, true);
				}
				else
				{
					WriteCategoryAxis(c, chart.SecondCategoryAxis, chart.SecondValueAxis, tracker.xqo, tracker.xqk);
					WriteValueAxis(c, chart.SecondValueAxis, chart.SecondCategoryAxis, tracker.xqo, tracker.xqk, false);
				}
			}
			// The series (depth) axis comes last, after all primary and secondary axes.
			if (tracker.xqq)
			{
				WriteSeriesAxis(c);
			}
		}
		WriteDataTable(c);
		WriteShapeProperties(c, chart.PlotArea.ShapeProperties);
		c.WriteFullEndElement();
	}

	private void WriteFilteredSeries(XmlStreamWriter c, SeriesGroup3 dp)
	{
		SeriesCollection filteredNSeries = chart.FilteredNSeries;
		if (filteredNSeries == null || filteredNSeries.Count == 0)
		{
			return;
		}
		c.WriteStartElement(StringTable.xjd(-301081515), null);
		c.WriteStartElement(StringTable.xjd(-301081089), null);
		c.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301084467));
		c.WriteEscapedAttribute(StringTable.xjd(-301084648), StringTable.xjd(-301081317));
		// The index passed on is the position in FilteredNSeries, not in NSeries. Filtered series
		// whose group is another object are skipped but still count toward later positions.
		for (int i = 0; i < filteredNSeries.Count; i++)
		{
			Series series = filteredNSeries[i];
			if (ReferenceEquals(series.ccng(), dp))
			{
				WriteSeries(c, series, i, true);
			}
		}
		c.WriteFullEndElement();
		c.WriteFullEndElement();
	}

	private void WriteStockChart(XmlStreamWriter c, SeriesGroup3 dp)
	{
		c.WriteStartElement(StringTable.xjd(-301084664), null);
		SeriesCollection nSeries = chart.NSeries;
		// Series are picked from chart.NSeries by reference equality with this group, keeping
		// their NSeries positions as indexes. The same loop appears in every group writer.
		for (int i = 0; i < nSeries.Count; i++)
		{
			Series series = nSeries[i];
			if (ReferenceEquals(series.ccng(), dp))
			{
				WriteSeries(c, series, i, false);
			}
		}
		WriteGroupDataLabels(c, dp);
		if (dp.bnbw())
		{
			c.WriteStartElement(StringTable.xjd(-301084547), null);
			WriteShapeProperties(c, dp.bnde());
			c.WriteFullEndElement();
		}
		if (dp.bncc())
		{
			c.WriteStartElement(StringTable.xjd(-301084574), null);
			// The gap width value is left out when it equals 150 and written otherwise.
			if (dp.bnci() != 150)
			{
				WriteValueElement(c, StringTable.xjd(-301084585), EnumStringConverter.adba(dp.bnci()));
			}
			c.WriteStartElement(StringTable.xjd(-301084608), null);
			// The bars block always holds two child elements, one with the shape properties of
			// bncd() and one with those of bnce(), in that order. Both getters must return
			// non-null objects.
			DropBars dropBars = dp.bncd();
			WriteShapeProperties(c, dropBars.cchm());
			c.WriteFullEndElement();
			c.WriteStartElement(StringTable.xjd(-301084239), null);
			dropBars = dp.bnce();
			WriteShapeProperties(c, dropBars.cchm());
			c.WriteFullEndElement();
			c.WriteFullEndElement();
		}
		WriteAxisIds(c, dp);
		c.WriteFullEndElement();
	}

	private void WriteBubbleChart(XmlStreamWriter c, SeriesGroup3 dp)
	{
		c.WriteStartElement(StringTable.xjd(-301084256), null);
		string value = (dp.bnch() ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		WriteValueElement(c, StringTable.xjd(-301084268), value);
		SeriesCollection nSeries = chart.NSeries;
		for (int i = 0; i < nSeries.Count; i++)
		{
			Series series = nSeries[i];
			if (ReferenceEquals(series.ccng(), dp))
			{
				WriteSeries(c, series, i, false);
			}
		}
		// The bubble scale is written only when it differs from 100.
		if (dp.bncq() != 100)
		{
			WriteValueElement(c, StringTable.xjd(-301084165), EnumStringConverter.adba(dp.bncq()));
		}
		WriteValueElement(c, StringTable.xjd(-301084183), dp.bncs() ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		// A value element is written only for SizeIsWidth. Any other size mode writes nothing
		// here.
		if (dp.bncr() == BubbleSizeRepresents.SizeIsWidth)
		{
			WriteValueElement(c, StringTable.xjd(-301084196), StringTable.xjd(-301377936));
		}
		WriteAxisIds(c, dp);
		WriteFilteredSeries(c, dp);
		c.WriteFullEndElement();
	}

	private void WriteSurfaceChart(XmlStreamWriter c, SeriesGroup3 dp)
	{
		if (dp.bnbr() == ChartType.Surface3D || dp.bnbr() == ChartType.SurfaceWireframe3D)
		{
			c.WriteStartElement(StringTable.xjd(-301084217), null);
		}
		else
		{
			c.WriteStartElement(StringTable.xjd(-301084376), null);
		}
		// The wireframe flag is written only for the two wireframe variants.
		if (dp.bnbr() == ChartType.SurfaceContourWireframe || dp.bnbr() == ChartType.SurfaceWireframe3D)
		{
			WriteValueElement(c, StringTable.xjd(-301084397), StringTable.xjd(-301362082));
		}
		SeriesCollection nSeries = chart.NSeries;
		for (int i = 0; i < nSeries.Count; i++)
		{
			Series series = nSeries[i];
			if (ReferenceEquals(series.ccng(), dp))
			{
				WriteSeries(c, series, i, false);
			}
		}
		WriteGroupDataLabels(c, dp);
		// The stored fragment cbsy is copied raw when the chart has any series. With no series at
		// all an empty element is written in its place.
		if (chart.cbsy != null)
		{
			if (nSeries.Count > 0)
			{
				c.WriteRawString(chart.cbsy);
			}
			else
			{
				c.WriteElement(StringTable.xjd(-301084413), null);
			}
		}
		WriteAxisIds(c, dp);
		WriteFilteredSeries(c, dp);
		c.WriteFullEndElement();
	}

	private void WriteScatterChart(XmlStreamWriter c, SeriesGroup3 dp)
	{
		c.WriteStartElement(StringTable.xjd(-301084302), null);
		string text = EnumStringConverter.ScatterTypeName(dp.bnbr());
		WriteValueElement(c, StringTable.xjd(-301084315), text);
		string value = (dp.bnch() ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		WriteValueElement(c, StringTable.xjd(-301084268), value);
		SeriesCollection nSeries = chart.NSeries;
		for (int i = 0; i < nSeries.Count; i++)
		{
			Series series = nSeries[i];
			if (ReferenceEquals(series.ccng(), dp))
			{
				WriteSeries(c, series, i, false);
			}
		}
		WriteGroupDataLabels(c, dp);
		WriteAxisIds(c, dp);
		WriteFilteredSeries(c, dp);
		c.WriteFullEndElement();
	}

	private void WriteRadarChart(XmlStreamWriter c, SeriesGroup3 dp)
	{
		c.WriteStartElement(StringTable.xjd(-301084342), null);
		string text = EnumStringConverter.RadarTypeName(dp.bnbr());
		WriteValueElement(c, StringTable.xjd(-301082945), text);
		string value = (dp.bnch() ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		WriteValueElement(c, StringTable.xjd(-301084268), value);
		SeriesCollection nSeries = chart.NSeries;
		for (int i = 0; i < nSeries.Count; i++)
		{
			Series series = nSeries[i];
			if (ReferenceEquals(series.ccng(), dp))
			{
				WriteSeries(c, series, i, false);
			}
		}
		WriteGroupDataLabels(c, dp);
		WriteAxisIds(c, dp);
		WriteFilteredSeries(c, dp);
		c.WriteFullEndElement();
	}

	private void WriteAreaChart(XmlStreamWriter c, SeriesGroup3 dp)
	{
		bool flag = ChartTypeHelper.Is3DChart(dp.bnbr());
		c.WriteStartElement(flag ? StringTable.xjd(-301082962) : StringTable.xjd(-301082990), null);
		string value = EnumStringConverter.AreaTypeName(dp.bnbr());
		WriteValueElement(c, StringTable.xjd(-301320350), value);
		string value2 = (dp.bnch() ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		WriteValueElement(c, StringTable.xjd(-301084268), value2);
		SeriesCollection nSeries = chart.NSeries;
		for (int i = 0; i < nSeries.Count; i++)
		{
			Series series = nSeries[i];
			if (ReferenceEquals(series.ccng(), dp))
			{
				WriteSeries(c, series, i, false);
			}
		}
		WriteGroupDataLabels(c, dp);
		// When bnca() is true, an element with the bndd() shape properties follows the group
		// labels.
		if (dp.bnca())
		{
			c.WriteStartElement(StringTable.xjd(-301083008), null);
			WriteShapeProperties(c, dp.bndd());
			c.WriteFullEndElement();
		}
		// Gap depth is written only for 3D groups and only when chart.GapDepth differs from 150.
		if (flag && chart.GapDepth != 150)
		{
			WriteValueElement(c, StringTable.xjd(-301082890), EnumStringConverter.adba(chart.GapDepth));
		}
		WriteAxisIds(c, dp);
		WriteFilteredSeries(c, dp);
		c.WriteFullEndElement();
	}

	private void WriteGroupDataLabels(XmlStreamWriter c, SeriesGroup3 dp)
	{
		if (dp.bmzy != null)
		{
			c.WriteStartElement(StringTable.xjd(-301082905), null);
			WriteDataLabelFlags(c, dp.bmzy, false);
			c.WriteFullEndElement();
		}
	}

	private void WriteDoughnutChart(XmlStreamWriter c, SeriesGroup3 dp)
	{
		c.WriteStartElement(StringTable.xjd(-301082927), null);
		string value = (dp.bnch() ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		WriteValueElement(c, StringTable.xjd(-301084268), value);
		SeriesCollection nSeries = chart.NSeries;
		for (int i = 0; i < nSeries.Count; i++)
		{
			Series series = nSeries[i];
			if (ReferenceEquals(series.ccng(), dp))
			{
				WriteSeries(c, series, i, false);
			}
		}
		WriteGroupDataLabels(c, dp);
		// First slice angle is written only when non-zero, and hole size bnct() always.
		if (dp.bncj() != 0)
		{
			WriteValueElement(c, StringTable.xjd(-301083077), EnumStringConverter.adba(dp.bncj()));
		}
		WriteValueElement(c, StringTable.xjd(-301083089), EnumStringConverter.adba(dp.bnct()));
		c.WriteFullEndElement();
	}

	private void WriteOfPieChart(XmlStreamWriter c, SeriesGroup3 dp)
	{
		c.WriteStartElement(StringTable.xjd(-301083112), null);
		string value = ((dp.bnbr() == ChartType.PieBar) ? StringTable.xjd(-301417154) : StringTable.xjd(-301083123));
		WriteValueElement(c, StringTable.xjd(-301083013), value);
		value = (dp.bnch() ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		WriteValueElement(c, StringTable.xjd(-301084268), value);
		SeriesCollection nSeries = chart.NSeries;
		for (int i = 0; i < nSeries.Count; i++)
		{
			Series series = nSeries[i];
			if (ReferenceEquals(series.ccng(), dp))
			{
				WriteSeries(c, series, i, false);
			}
		}
		WriteGroupDataLabels(c, dp);
		// Gap width is left out at 150.
		if (dp.bnci() != 150)
		{
			WriteValueElement(c, StringTable.xjd(-301084585), EnumStringConverter.adba(dp.bnci()));
		}
		// Split type and split position are written only when bncp() is false. The position is
		// formatted by adaz, so it is written as a decimal number.
		if (!dp.bncp())
		{
			value = EnumStringConverter.SplitTypeName(dp.bncm());
			WriteValueElement(c, StringTable.xjd(-301083029), value);
			WriteValueElement(c, StringTable.xjd(-301083045), EnumStringConverter.adaz(dp.bncn()));
		}
		// The second pie size bncl() is always written.
		WriteValueElement(c, StringTable.xjd(-301083052), EnumStringConverter.adba(dp.bncl()));
		// The series-lines element is written whenever bnbz() is non-null, unlike bars, which also
		// require bnby().
		if (dp.bnbz() != null)
		{
			c.WriteStartElement(StringTable.xjd(-301082696), null);
			WriteShapeProperties(c, dp.bndc());
			c.WriteFullEndElement();
		}
		WriteFilteredSeries(c, dp);
		c.WriteFullEndElement();
	}

	private void WritePieChart(XmlStreamWriter c, SeriesGroup3 dp)
	{
		bool flag = false;
		if (dp.bnbr() == ChartType.Pie3D || dp.bnbr() == ChartType.Pie3DExploded)
		{
			c.WriteStartElement(StringTable.xjd(-301082705), null);
		}
		else
		{
			flag = true;
			c.WriteStartElement(StringTable.xjd(-301082724), null);
		}
		string value = (dp.bnch() ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		WriteValueElement(c, StringTable.xjd(-301084268), value);
		SeriesCollection nSeries = chart.NSeries;
		for (int i = 0; i < nSeries.Count; i++)
		{
			Series series = nSeries[i];
			if (ReferenceEquals(series.ccng(), dp))
			{
				WriteSeries(c, series, i, false);
			}
		}
		WriteGroupDataLabels(c, dp);
		// First slice angle is written only for 2D pies and only when non-zero. Pie groups have no
		// axis ids.
		if (flag && dp.bncj() != 0)
		{
			WriteValueElement(c, StringTable.xjd(-301083077), EnumStringConverter.adba(dp.bncj()));
		}
		WriteFilteredSeries(c, dp);
		c.WriteFullEndElement();
	}

	private void WriteLineChart(XmlStreamWriter c, SeriesGroup3 dp)
	{
		bool value = false;
		// The test uses the chart-wide cbxq() type, not this group's type, so every non-3D line
		// group in a stock chart gets the stock element name.
		value = ChartTypeHelper.IsStock(chart.cbxq());
		if (dp.bnbr() == ChartType.Line3D)
		{
			c.WriteStartElement(StringTable.xjd(-301082749), null);
		}
		else if (!value)
		{
			c.WriteStartElement(StringTable.xjd(-301082633), null);
		}
		else
		{
			c.WriteStartElement(StringTable.xjd(-301084664), null);
		}
		// Stock-style output leaves out the grouping value from LineTypeName.
		if (!value)
		{
			string value2 = EnumStringConverter.LineTypeName(dp.bnbr());
			WriteValueElement(c, StringTable.xjd(-301320350), value2);
		}
		string value3 = (dp.bnch() ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		WriteValueElement(c, StringTable.xjd(-301084268), value3);
		SeriesCollection nSeries = chart.NSeries;
		for (int i = 0; i < nSeries.Count; i++)
		{
			Series series = nSeries[i];
			if (ReferenceEquals(series.ccng(), dp))
			{
				WriteSeries(c, series, i, false);
			}
		}
		WriteGroupDataLabels(c, dp);
		// Optional blocks follow in a fixed order: bnca() element, bnbw() element, then the bars
		// block with its two bar sets. This mirrors the stock writer.
		if (dp.bnca())
		{
			c.WriteStartElement(StringTable.xjd(-301083008), null);
			WriteShapeProperties(c, dp.bndd());
			c.WriteFullEndElement();
		}
		if (dp.bnbw())
		{
			c.WriteStartElement(StringTable.xjd(-301084547), null);
			WriteShapeProperties(c, dp.bnde());
			c.WriteFullEndElement();
		}
		if (dp.bncc())
		{
			c.WriteStartElement(StringTable.xjd(-301084574), null);
			if (dp.bnci() != 150)
			{
				WriteValueElement(c, StringTable.xjd(-301084585), EnumStringConverter.adba(dp.bnci()));
			}
			c.WriteStartElement(StringTable.xjd(-301084608), null);
			DropBars dropBars = dp.bncd();
			WriteShapeProperties(c, dropBars.cchm());
			c.WriteFullEndElement();
			c.WriteStartElement(StringTable.xjd(-301084239), null);
			dropBars = dp.bnce();
			WriteShapeProperties(c, dropBars.cchm());
			c.WriteFullEndElement();
			c.WriteFullEndElement();
		}
		// This value element is always written with -301362082, whatever the group settings.
		WriteValueElement(c, StringTable.xjd(-301082651), StringTable.xjd(-301362082));
		// Gap depth is written only for Line3D groups and only when it differs from 150.
		if (dp.bnbr() == ChartType.Line3D && chart.GapDepth != 150)
		{
			WriteValueElement(c, StringTable.xjd(-301082890), EnumStringConverter.adba(chart.GapDepth));
		}
		WriteAxisIds(c, dp);
		WriteFilteredSeries(c, dp);
		c.WriteFullEndElement();
	}

	private void WriteBarChart(XmlStreamWriter c, SeriesGroup3 dp)
	{
		bool testFlag = ChartTypeHelper.Is3DChart(dp.bnbr());
		c.WriteStartElement(testFlag ? StringTable.xjd(-301082672) : StringTable.xjd(-301082683), null);
		// GetChartTypeNames fills both output strings from the chart type, and they are written as
		// two value elements in that order.
		EnumStringConverter.GetChartTypeNames(dp.bnbr(), out var fillType, out var polygonType);
		WriteValueElement(c, StringTable.xjd(-301082828), fillType);
		WriteValueElement(c, StringTable.xjd(-301320350), polygonType);
		string value = (dp.bnch() ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		WriteValueElement(c, StringTable.xjd(-301084268), value);
		SeriesCollection nSeries = chart.NSeries;
		for (int i = 0; i < nSeries.Count; i++)
		{
			Series series = nSeries[i];
			if (ReferenceEquals(series.ccng(), dp))
			{
				WriteSeries(c, series, i, false);
			}
		}
		WriteGroupDataLabels(c, dp);
		// Overlap bnck() is written only when non-zero, and gap width only when it is not 150.
		if (dp.bnck() != 0)
		{
			WriteValueElement(c, StringTable.xjd(-301327734), EnumStringConverter.adba(dp.bnck()));
		}
		if (dp.bnci() != 150)
		{
			WriteValueElement(c, StringTable.xjd(-301084585), EnumStringConverter.adba(dp.bnci()));
		}
		if (testFlag && chart.GapDepth != 150)
		{
			WriteValueElement(c, StringTable.xjd(-301082890), EnumStringConverter.adba(chart.GapDepth));
		}
		// The shape family value is written only for 3D groups, and only when ShapeFamilyName
		// returns non-null.
		if (testFlag)
		{
			string value2 = EnumStringConverter.ShapeFamilyName(dp.bnbr());
			if (value2 != null)
			{
				WriteValueElement(c, StringTable.xjd(-301264466), value2);
			}
		}
		Aspose.Cells.Drawing.Line line = dp.bnbz();
		// Series lines need both the bnby() flag and a non-null bnbz() line.
		if (dp.bnby() && line != null)
		{
			c.WriteStartElement(StringTable.xjd(-301082696), null);
			WriteShapeProperties(c, dp.bndc());
			c.WriteFullEndElement();
		}
		WriteAxisIds(c, dp);
		// The stored fragment bmzv is copied raw after the axis ids and before the filtered
		// series.
		if (dp.bmzv != null)
		{
			c.WriteRawString(dp.bmzv);
		}
		WriteFilteredSeries(c, dp);
		c.WriteFullEndElement();
	}

	private bool IsNegativeValue(int index, Aspose.Cells.Range range, ArrayList list)
	{
		// A literal that is not a double, or an index past the list, falls through to the range
		// check rather than returning false.
		if (list != null && index < list.Count && list[index] is double && (double)list[index] < 0.0)
		{
			return true;
		}
		if (range != null)
		{
			Cell cell = null;
			// A single-row range is read across its columns, and any other range down its first
			// column. Index 2 on a 1×5 range reads cell (0, 2), and on a 5×1 range reads cell (2,
			// 0).
			if (range.RowCount == 1)
			{
				if (index < range.ColumnCount)
				{
					cell = range.GetCellOrNull(0, index);
				}
			}
			else if (index < range.RowCount)
			{
				cell = range.GetCellOrNull(index, 0);
			}
			// Only numeric cells count. An empty, string or missing cell gives false.
			if (cell != null && cell.Type == CellValueType.IsNumeric)
			{
				return cell.DoubleValue < 0.0;
			}
		}
		return false;
	}

	private void WriteSeries(XmlStreamWriter c, Series series, int index, bool isFiltered)
	{
		ChartType type = series.ccng().bnbr();
		bool flag = ChartTypeHelper.IsBarOrColumn(type) || ChartTypeHelper.IsShape3D(type);
		bool flag2 = ChartTypeHelper.IsLine(type) || ChartTypeHelper.IsStock(type);
		bool flag3 = ChartTypeHelper.IsPieOrSunburst(type) || ChartTypeHelper.IsDoughnut(type);
		bool flag4 = ChartTypeHelper.IsArea(type);
		bool flag5 = ChartTypeHelper.IsScatter(type);
		bool flag6 = ChartTypeHelper.IsRadar(type);
		bool flag7 = ChartTypeHelper.IsBubble(type);
		bool testFlag = ChartTypeHelper.Is3DChart(type);
		bool flag8 = ChartTypeHelper.IsSurface(type);
		// A filtered series is wrapped in an extra element chosen by family, and that element is
		// closed at the end of the method.
		if (isFiltered)
		{
			if (flag)
			{
				c.WriteStartElement(StringTable.xjd(-301082841), null);
			}
			else if (flag2)
			{
				c.WriteStartElement(StringTable.xjd(-301082877), null);
			}
			else if (flag3)
			{
				c.WriteStartElement(StringTable.xjd(-301082770), null);
			}
			else if (flag4)
			{
				c.WriteStartElement(StringTable.xjd(-301082806), null);
			}
			else if (flag5)
			{
				c.WriteStartElement(StringTable.xjd(-301083467), null);
			}
			else if (flag6)
			{
				c.WriteStartElement(StringTable.xjd(-301083499), null);
			}
			else if (flag7)
			{
				c.WriteStartElement(StringTable.xjd(-301083401), null);
			}
			else if (flag8)
			{
				c.WriteStartElement(StringTable.xjd(-301083440), null);
			}
			c.WriteStartElement(StringTable.xjd(-301083600), null);
		}
		else
		{
			c.WriteStartElement(StringTable.xjd(-301083614), null);
		}
		// ccmm() and ccnp() are always the first two values. The index argument is not used for
		// either.
		WriteValueElement(c, StringTable.xjd(-301083618), EnumStringConverter.adba(series.ccmm()));
		WriteValueElement(c, StringTable.xjd(-301096761), EnumStringConverter.adba(series.ccnp()));
		WriteSeriesText(c, series, isFiltered);
		// For Surface3D and SurfaceWireframe3D the series shape properties are changed through
		// cenf() before being written.
		if (type == ChartType.Surface3D || type == ChartType.SurfaceWireframe3D)
		{
			series.ShapeProperties.cenf();
		}
		WriteShapeProperties(c, series.ShapeProperties);
		if (flag3)
		{
			WriteValueElement(c, StringTable.xjd(-301083628), EnumStringConverter.adba(series.Explosion));
		}
		// Invert-if-negative is written for bar, column, 3D shape and bubble series.
		if (flag | flag7)
		{
			WriteValueElement(c, StringTable.xjd(-301083644), series.Area.InvertIfNegative ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		}
		if (flag | flag4)
		{
			WritePictureOptions(c, series.ccmq());
		}
		// Both flags default to true, so a series without points writes no per-point formatting.
		bool flag9 = true;
		bool flag10 = true;
		if (series.ccmo() != null)
		{
			_ = series.Points;
			flag9 = PointsShareSeriesFormat(series);
			flag10 = PointsShareSeriesMarker(series);
		}
		// Series markers are written only for line, stock, scatter and radar series that have a
		// ccnk() marker.
		if ((flag2 | flag5 | flag6) && series.ccnk() != null)
		{
			WriteMarker(c, series.Marker, series.Shadow, series);
		}
		if (series.ccmo() != null)
		{
			ArrayList ccdo = series.Points.ccdo;
			// The value range is looked up lazily, once per series, and reused for every later
			// point.
			Aspose.Cells.Range range = null;
			int count = ccdo.Count;
			for (int i = 0; i < count; i++)
			{
				ChartPoint point = (ChartPoint)ccdo[i];
				// Points with ccdh() true get no element.
				if (point.ccdh())
				{
					continue;
				}
				// Points are written by their own cccl index, not by their position in ccdo, so
				// sparse points keep their data indexes.
				int pointIndex = point.cccl;
				c.WriteStartElement(StringTable.xjd(-301083539), null);
				WriteValueElement(c, StringTable.xjd(-301083618), EnumStringConverter.adba(pointIndex));
				// Explosion is repeated on a point only when it differs from the series value.
				if (flag3 && point.Explosion != series.Explosion)
				{
					WriteValueElement(c, StringTable.xjd(-301083628), EnumStringConverter.adba(point.Explosion));
				}
				bool flag11 = false;
				if (flag | flag7)
				{
					WriteValueElement(c, StringTable.xjd(-301083644), point.Area.InvertIfNegative ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
					// When a point inverts if negative and its value is negative, flag11
					// suppresses the point's own shape properties and picture options.
					if (point.Area.InvertIfNegative && series.ccmy() != null)
					{
						if (range == null && series.ccmy().FormulaTokens != null)
						{
							range = series.ccmy().GetFirstRange();
						}
						flag11 = IsNegativeValue(pointIndex, range, series.ccmy().GetLiterals());
					}
				}
				// Point shape properties are written only when at least one point differs from the
				// series format. Once that happens every point writes its own properties, not just
				// the differing ones.
				if (!flag11 && !flag9)
				{
					WriteShapeProperties(c, point.ShapeProperties);
					if (flag | flag4)
					{
						WritePictureOptions(c, point.ccdj());
					}
				}
				// Point markers follow the same rule, using the marker comparison in flag10.
				if ((flag2 | flag5 | flag6) && point.ccdk() != null && !flag10)
				{
					WriteMarker(c, point.Marker, point.Shadow, point);
				}
				c.WriteFullEndElement();
			}
		}
		WriteDataLabels(c, series);
		// Trendlines and both error bars are skipped for pie, doughnut, sunburst and radar series.
		// Error bars are also skipped when their DisplayType is None.
		if (!flag3 && !flag6 && series.ccnc() != null && series.TrendLines.Count > 0)
		{
			WriteTrendlines(c, series.TrendLines);
		}
		if (!flag3 && !flag6 && series.ccnm() != null && series.YErrorBar.DisplayType != ErrorBarDisplayType.None)
		{
			WriteErrorBar(c, series.YErrorBar);
		}
		if (!flag3 && !flag6 && series.ccnl() != null && series.XErrorBar.DisplayType != ErrorBarDisplayType.None)
		{
			WriteErrorBar(c, series.XErrorBar);
		}
		// Scatter and bubble series write two data sources at level 2: the x source only when
		// non-empty, then the y source. Other series go through WriteCategories and WriteValues.
		if (flag5 | flag7)
		{
			if (series.ccna() != null && !series.ccna().IsEmpty())
			{
				c.WriteStartElement(StringTable.xjd(-301083559), null);
				WriteDataSource(c, series.ccna(), true, false, isFiltered, 2);
				c.WriteFullEndElement();
			}
			if (series.ccmy() != null)
			{
				c.WriteStartElement(StringTable.xjd(-301083564), null);
				WriteDataSource(c, series.ccmy(), false, false, isFiltered, 2);
				c.WriteFullEndElement();
			}
		}
		else
		{
			WriteCategories(c, series, isFiltered);
			WriteValues(c, series, isFiltered);
		}
		// Bubble series add the ccnb() size source and, when Has3DEffect, a flag set to
		// -301362082.
		if (flag7)
		{
			if (series.ccnb() != null)
			{
				c.WriteStartElement(StringTable.xjd(-301083577), null);
				WriteDataSource(c, series.ccnb(), false, false, isFiltered, 2);
				c.WriteFullEndElement();
			}
			if (series.Has3DEffect)
			{
				WriteValueElement(c, StringTable.xjd(-301083212), StringTable.xjd(-301362082));
			}
		}
		// The smooth flag is written for every line, stock and scatter series, true or false.
		if (flag2 | flag5)
		{
			if (series.Smooth)
			{
				WriteValueElement(c, StringTable.xjd(-301083227), StringTable.xjd(-301362082));
			}
			else
			{
				WriteValueElement(c, StringTable.xjd(-301083227), StringTable.xjd(-301355666));
			}
		}
		// The per-series bar shape is written only for 3D bar, column and shape series with a
		// non-null shape name.
		if (flag & testFlag)
		{
			string shapeName = EnumStringConverter.Bar3DShapeToText(series.Bar3DShapeType);
			if (shapeName != null)
			{
				WriteValueElement(c, StringTable.xjd(-301264466), shapeName);
			}
		}
		// Extensions close the series element. For a filtered series the outer wrapper is closed
		// right after.
		WriteSeriesExtensions(c, series, flag, flag7);
		c.WriteFullEndElement();
		if (isFiltered)
		{
			c.WriteFullEndElement();
		}
	}

	private bool PointsShareSeriesFormat(Series series)
	{
		if (series.ccmo() != null)
		{
			ShapePropertyCollection shapeProperties = series.ShapeProperties;
			ArrayList ccdo = series.ccmo().ccdo;
			int count = ccdo.Count;
			for (int i = 0; i < count; i++)
			{
				if (!((ChartPoint)ccdo[i]).ShapeProperties.cemv(shapeProperties, (EmptyRecord4)null))
				{
					return false;
				}
			}
		}
		return true;
	}

	private bool PointsShareSeriesMarker(Series series)
	{
		if (series.ccmo() != null)
		{
			ArrayList ccdo = series.ccmo().ccdo;
			int count = ccdo.Count;
			for (int i = 0; i < count; i++)
			{
				ChartPoint chartPoint = (ChartPoint)ccdo[i];
				if (series.ccnj() != null && chartPoint.ccdk() != null)
				{
					if (!series.Marker.ccjt(chartPoint.Marker))
					{
						return false;
					}
					continue;
				}
				return false;
			}
		}
		return true;
	}

	private void WriteSeriesExtensions(XmlStreamWriter c, Series series, bool offChart, bool outChart)
	{
		if (!HasSeriesExtensions(series, offChart, outChart))
		{
			return;
		}
		c.WriteSimpleElement(StringTable.xjd(-301081515));
		if (series.ccli != null && series.ccli.boxg() != null)
		{
			string[] array = series.ccli.boxh();
			foreach (string text in array)
			{
				c.WriteRawString(text);
			}
		}
		// The invert color is written only for bar, column, 3D shape or bubble series (passed as
		// offChart and outChart) that invert if negative and use a solid fill.
		if ((offChart || outChart) && series.Area.InvertIfNegative && series.Area.FillFormat.FillType == FillType.Solid)
		{
			WriteInvertColorExtension(c, series);
		}
		WriteDataLabelRangeExtension(c, series);
		c.WriteFullEndElement();
	}

	private bool HasSeriesExtensions(Series series, bool offChart, bool outChart)
	{
		if (series.ccli != null && series.ccli.boxg() != null)
		{
			return true;
		}
		if ((offChart || outChart) && series.Area.InvertIfNegative && series.Area.FillFormat.FillType == FillType.Solid)
		{
			return true;
		}
		if (series.cclu != null && series.cclu.ccdx != null)
		{
			return true;
		}
		return false;
	}

	private void WriteDataLabelRangeExtension(XmlStreamWriter c, Series series)
	{
		if (series.cclu == null || series.cclu.ccdx == null)
		{
			return;
		}
		ChartSeriesSource ccdx = series.cclu.ccdx;
		c.WriteSimpleElement(StringTable.xjd(-301081089));
		c.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301084467));
		c.WriteEscapedAttribute(StringTable.xjd(-301084648), StringTable.xjd(-301081317));
		c.WriteSimpleElement(StringTable.xjd(-301083248));
		c.WriteSimpleElement(StringTable.xjd(-301083138));
		string text = GetLabel(Context, ccdx);
		c.WriteText(text);
		c.WriteFullEndElement();
		// The cache is written only when literals exist and are non-empty, so a range without
		// cached values writes only the formula.
		if (ccdx.GetLiterals() != null && ccdx.GetLiterals().Count > 0)
		{
			WriteCache(c, ccdx, StringTable.xjd(-301083158));
		}
		c.WriteFullEndElement();
		c.WriteFullEndElement();
	}

	private void WriteInvertColorExtension(XmlStreamWriter c, Series series)
	{
		c.WriteSimpleElement(StringTable.xjd(-301081089));
		c.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301083183));
		c.WriteEscapedAttribute(StringTable.xjd(-301081552), StringTable.xjd(-301081568));
		c.WriteSimpleElement(StringTable.xjd(-301083348));
		c.WriteSimpleElement(StringTable.xjd(-301083377));
		c.WriteStartElement(StringTable.xjd(-301083272), null);
		ShapeSerializer.WriteColor(c, series.Area.FillFormat.SolidFill.ceon, workbook, false);
		c.WriteFullEndElement();
		c.WriteFullEndElement();
		c.WriteFullEndElement();
		c.WriteFullEndElement();
	}

	private void WritePictureOptions(XmlStreamWriter c, Aspose.Cells.Drawing.Area area)
	{
		if (area == null)
		{
			return;
		}
		if (area.Formatting == FormattingType.Custom && area.FillFormat.FillType == FillType.Texture)
		{
			TextureFill textureFill = area.FillFormat.TextureFill;
			if (!textureFill.IsTiling)
			{
				PicFormatOption picFormatOption = textureFill.PicFormatOption;
				c.WriteStartElement(StringTable.xjd(-301083282), null);
				// Each of the three flags is written with -301355666 only when its ced* test is
				// false. True settings add no element.
				if (!picFormatOption.cede())
				{
					WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301083305), StringTable.xjd(-301355666));
				}
				if (!picFormatOption.cedd())
				{
					WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301083324), StringTable.xjd(-301355666));
				}
				if (!picFormatOption.cedf())
				{
					WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301126999), StringTable.xjd(-301355666));
				}
				string nable = EnumStringConverter.FillPictureToString(picFormatOption.Type);
				WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301127016), nable);
				// The scale value is written only for StackAndScale pictures.
				if (picFormatOption.Type == FillPictureType.StackAndScale)
				{
					WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301127028), EnumStringConverter.adaz(picFormatOption.Scale));
				}
				c.WriteFullEndElement();
			}
		}
	}

	private void WriteCategories(XmlStreamWriter c, Series series, bool isFiltered)
	{
		ChartSeriesSource source = series.ccna();
		// Null or empty category sources write nothing at all, not even the wrapper element.
		if (source == null || source.IsEmpty())
		{
			return;
		}
		c.WriteStartElement(StringTable.xjd(-301126923), null);
		// caog is created on first use through capg() and then reused for every later series.
		if (Context.GetContext().caog == null)
		{
			Context.GetContext().capg();
		}
		EvalContext3 evalContext = Context.GetContext().caog;
		// The context is rebound only when it points at a different worksheet. It is then bound to
		// the source before the multi-level check.
		if (!ReferenceEquals(evalContext.adrp, chart.Worksheet))
		{
			evalContext.adry(chart.Worksheet);
		}
		evalContext.adry(source);
		bool isMultiLevel = DataSourceChecker.avkm(source, evalContext);
		WriteDataSource(c, source, true, isMultiLevel, isFiltered, 1);
		c.WriteFullEndElement();
	}

	internal virtual string GetLabel(ChartExportContext builder, ChartSeriesSource source)
	{
		builder.GetContext().caoh.adro = source;
		string text = source.GetFormulaText(builder.GetContext().caoh);
		if (text != null)
		{
			// A name token without '!' gets the -301461500 prefix in place of a leading '='. Text
			// without '=' gets the prefix in front of its first character.
			if (text.IndexOf('!') == -1 && source.IsNameToken())
			{
				if (text[0] == '=')
				{
					text = StringTable.xjd(-301461500) + text.Substring(1);
				}
				else
				{
					text = StringTable.xjd(-301461500) + text;
				}
			}
			// adbc transforms the text before the union check below.
			text = EnumStringConverter.adbc(text);
			// A reference holding a comma that does not already start with '(' or '{' is wrapped
			// between two constants. A text like "S!A1,S!B1" is wrapped, while "(S!A1,S!B1)" is
			// left as it is.
			if (source.GetSourceKind() == DataSourceKind.Reference && text[0] != '(' && text.IndexOf(',') != -1 && text[0] != '{')
			{
				text = StringTable.xjd(-301353930) + text + StringTable.xjd(-301353898);
			}
			return text;
		}
		// A source whose GetFormulaText returns null gives null, and callers then write no
		// reference element for it.
		return null;
	}

	internal virtual void WriteDataSource(XmlStreamWriter c, ChartSeriesSource source, bool isCategory, bool isMultiLevel, bool isFiltered, int level)
	{
		ChartSeriesSource part = GetSeriesPart(source, level);
		// A null part, which only an override of GetSeriesPart can return here, writes nothing.
		if (part == null)
		{
			return;
		}
		if (part.FormulaTokens != null && part.FormulaTokens.Length != 0)
		{
			string text = GetLabel(Context, part);
			if (text != null)
			{
				// flag stays true for value sources, so they always use the numeric suffix. Only
				// category sources are tested with IsNumericSource.
				bool flag = true;
				string text2 = StringTable.xjd(-301126943);
				if (isMultiLevel)
				{
					text2 = StringTable.xjd(-301126948);
				}
				else if (isCategory)
				{
					flag = IsNumericSource(part, isMultiLevel);
					text2 = (flag ? StringTable.xjd(-301126943) : StringTable.xjd(-301126969));
				}
				c.WriteStartElement(StringTable.xjd(-301127118) + text2, null);
				// Filtered series and sources with amfy set get an extension. There the amfy note
				// and, for filtered series, the formula are written instead of the plain formula
				// element.
				if (isFiltered || part.amfy)
				{
					c.WriteStartElement(StringTable.xjd(-301081515), null);
					c.WriteStartElement(StringTable.xjd(-301081089), null);
					c.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301084467));
					if (part.amfy)
					{
						c.WriteEscapedAttribute(StringTable.xjd(-301084648), StringTable.xjd(-301081317));
						c.WriteStartElement(StringTable.xjd(-301127127), null);
						c.WriteStartElement(StringTable.xjd(-301127137), null);
						c.WriteText(part.Note);
						c.WriteFullEndElement();
						c.WriteFullEndElement();
					}
					if (isFiltered)
					{
						c.WriteStartElement(StringTable.xjd(-301127153), null);
						c.WriteStartElement(StringTable.xjd(-301127137), null);
						c.WriteText(text);
						c.WriteFullEndElement();
						c.WriteFullEndElement();
					}
					c.WriteFullEndElement();
					c.WriteFullEndElement();
				}
				// The plain formula element is written only for series that are not filtered, so a
				// filtered series carries its formula only inside the extension.
				if (!isFiltered)
				{
					c.WriteStartElement(StringTable.xjd(-301127054), null);
					c.WriteText(text);
					c.WriteFullEndElement();
				}
				if (isMultiLevel)
				{
					WriteMultiLevelCache(c, part);
				}
				else
				{
					// The cache suffix follows the same numeric test as the reference suffix
					// chosen above.
					text2 = (flag ? StringTable.xjd(-301127079) : StringTable.xjd(-301127064));
					WriteCache(c, part, StringTable.xjd(-301127118) + text2);
				}
				c.WriteFullEndElement();
			}
		}
		else
		{
			// A literal list that exists but is empty writes a literal element holding a fixed
			// text. A null list goes on to the literal cache branch.
			if (part.GetLiterals() != null && part.GetLiterals().Count == 0)
			{
				c.WriteStartElement(StringTable.xjd(-301127094), null);
				c.WriteStartElement(StringTable.xjd(-301127054), null);
				c.WriteText(StringTable.xjd(-301464405));
				c.WriteFullEndElement();
				c.WriteFullEndElement();
				return;
			}
			bool flag2 = part.IsPlainLiteral();
			string text3 = (flag2 ? StringTable.xjd(-301126730) : StringTable.xjd(-301126725));
			// For value sources, plain literals that pass AreNumericLiterals keep the numeric
			// cache suffix.
			if (flag2 && !isCategory && AreNumericLiterals(part.GetLiterals()))
			{
				text3 = StringTable.xjd(-301126730);
			}
			WriteCache(c, part, StringTable.xjd(-301127118) + text3);
		}
	}

	private bool AreNumericLiterals(ArrayList al)
	{
		for (int i = 0; i < al.Count; i++)
		{
			try
			{
				object obj = al[i];
				if (obj != null)
				{
					if (obj is string)
					{
						if ((string)obj != string.Empty && (string)obj != StringTable.xjd(-301372023))
						{
							return false;
						}
					}
					else if (!(obj is double))
					{
						return false;
					}
				}
			}
			catch (Exception)
			{
				return false;
			}
		}
		return true;
	}

	private bool IsNumericSource(ChartSeriesSource source, bool isMultiLevel)
	{
		if (source.IsPlainLiteral())
		{
			return true;
		}
		// Multi-level sources skip the literal test and are always read from the sheet.
		if (source.GetLiterals() != null && source.GetLiterals().Count > 0 && !isMultiLevel)
		{
			return AreNumericLiterals(source.GetLiterals());
		}
		int parsedAreaSeriesHeaderCount = 0;
		bool isHeaderMulti = false;
		ArrayList arrayList = source.GetChartDataValues(source.IsVerticalRange(), false, true, ref parsedAreaSeriesHeaderCount, ref isHeaderMulti);
		// A source with no readable values counts as not numeric.
		if (arrayList == null || arrayList.Count == 0)
		{
			return false;
		}
		// When the header count comes back as 1, the result is one flat list of values. Otherwise
		// it is a list of lists, and every inner list is checked.
		if (parsedAreaSeriesHeaderCount == 1)
		{
			for (int i = 0; i < arrayList.Count; i++)
			{
				if (((ChartDataValue)arrayList[i]).cbyy == CellValueType.IsString)
				{
					return false;
				}
			}
		}
		else
		{
			int count = arrayList.Count;
			for (int j = 0; j < count; j++)
			{
				ArrayList arrayList2 = (ArrayList)arrayList[j];
				for (int k = 0; k < arrayList2.Count; k++)
				{
					if (((ChartDataValue)arrayList2[k]).cbyy == CellValueType.IsString)
					{
						return false;
					}
				}
			}
		}
		return true;
	}

	private void SplitMultiLevelLiterals(ArrayList svl, ArrayList datals)
	{
		int num = 0;
		ArrayList arrayList = new ArrayList();
		for (int i = 0; i < datals.Count; i++)
		{
			string obj = (string)datals[i];
			// Null entries contribute no text but keep their position in the level lists.
			if (obj != null)
			{
				string[] array = obj.Split('\n');
				// The number of levels is the largest line count of any entry.
				if (array.Length > num)
				{
					num = array.Length;
				}
				arrayList.Add(array);
			}
			else
			{
				arrayList.Add(new string[0]);
			}
		}
		for (int j = 0; j < num; j++)
		{
			ArrayList arrayList2 = new ArrayList(datals.Count);
			for (int k = 0; k < arrayList.Count; k++)
			{
				string[] array2 = (string[])arrayList[k];
				// Entries with fewer lines are padded with empty strings, so every level list has
				// one slot per point.
				if (j >= array2.Length)
				{
					arrayList2.Add(string.Empty);
				}
				else
				{
					arrayList2.Add(array2[j]);
				}
			}
			svl.Add(arrayList2);
		}
	}

	private void WriteMultiLevelCache(XmlStreamWriter c, ChartSeriesSource source)
	{
		string text = StringTable.xjd(-301126751);
		if (source.GetLiterals() != null && source.GetLiterals().Count > 0)
		{
			ArrayList sourceValue = source.GetLiterals();
			int num = sourceValue.Count;
			if (num > 0)
			{
				c.WriteStartElement(StringTable.xjd(-301127118) + text, null);
				WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301126774), EnumStringConverter.adba(num));
				ArrayList arrayList = new ArrayList();
				SplitMultiLevelLiterals(arrayList, sourceValue);
				for (int i = 0; i < arrayList.Count; i++)
				{
					ArrayList arrayList2 = (ArrayList)arrayList[i];
					c.WriteStartElement(StringTable.xjd(-301126780), null);
					for (int j = 0; j < arrayList2.Count; j++)
					{
						string text2 = (string)arrayList2[j];
						// Empty strings from padding get no point element, but j still advances,
						// so later points keep their indexes.
						if (text2 != null && text2.Length > 0)
						{
							c.WriteStartElement(StringTable.xjd(-301126672), null);
							c.WriteEscapedAttribute(StringTable.xjd(-301083618), EnumStringConverter.adba(j));
							c.WriteStartElement(StringTable.xjd(-301126675), null);
							c.WriteText(text2);
							c.WriteFullEndElement();
							c.WriteFullEndElement();
						}
					}
					c.WriteFullEndElement();
				}
				c.WriteFullEndElement();
			}
		}
		else if ((source.GetLiterals() != null && chart.PivotSource != null) || (source.CountValues() > 0 && source.HasVisibleCells()))
		{
			c.WriteStartElement(StringTable.xjd(-301127118) + text, null);
			c.WriteFullEndElement();
		}
	}

	[BoolFlag(true)]
	private void WriteCache(XmlStreamWriter c, ChartSeriesSource source, string xmlTagName)
	{
		if (source.GetLiterals() != null && source.GetLiterals().Count > 0)
		{
			ArrayList literals = source.GetLiterals();
			int count = literals.Count;
			if (count > 0)
			{
				c.WriteStartElement(xmlTagName, null);
				// The series name is written unless the tag is the -301126693 one that
				// WriteSeriesText uses for its own cache.
				if (!string.IsNullOrEmpty(source.GetSeriesName()) && !xmlTagName.Equals(StringTable.xjd(-301126693)))
				{
					c.WriteStartElement(StringTable.xjd(-301126710), null);
					c.WriteText(source.GetSeriesName());
					c.WriteFullEndElement();
				}
				// The count written is the full literal count, including entries skipped below.
				WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301126774), EnumStringConverter.adba(count));
				for (int i = 0; i < count; i++)
				{
					object obj = literals[i];
					// Null entries, NaN doubles and values whose text is empty are skipped, while
					// the index attribute keeps each point's original position i.
					if (obj == null)
					{
						continue;
					}
					string text;
					if (obj is double)
					{
						double value = (double)obj;
						if (double.IsNaN(value))
						{
							continue;
						}
						text = NumberFormatter.apee(value);
					}
					else
					{
						text = obj.ToString();
					}
					if (text.Length > 0)
					{
						c.WriteStartElement(StringTable.xjd(-301126672), null);
						c.WriteEscapedAttribute(StringTable.xjd(-301083618), EnumStringConverter.adba(i));
						// Source names are attached only when their array has exactly one name per
						// literal.
						if (source.GetSourceNames() != null && source.GetSourceNames().Length == count)
						{
							string text2 = source.GetSourceNames()[i];
							if (!string.IsNullOrEmpty(text2))
							{
								c.WriteEscapedAttribute(StringTable.xjd(-301126849), text2);
							}
						}
						c.WriteStartElement(StringTable.xjd(-301126675), null);
						c.WriteText(text);
						c.WriteFullEndElement();
						c.WriteFullEndElement();
					}
				}
				// The stored Tag fragment is copied raw just before the cache closes.
				if (source.Tag != null)
				{
					c.WriteRawString(source.Tag);
				}
				c.WriteFullEndElement();
			}
		}
		else if ((source.GetLiterals() != null && chart.PivotSource != null) || (source.CountValues() > 0 && source.HasVisibleCells()))
		{
			c.WriteStartElement(xmlTagName, null);
			if (source.CountValues() > 0 && source.HasVisibleCells())
			{
				c.WriteStartElement(StringTable.xjd(-301126866), null);
				c.WriteEscapedAttribute(StringTable.xjd(-301377566), EnumStringConverter.adba(source.CountValues()));
				c.WriteFullEndElement();
			}
			c.WriteFullEndElement();
		}
		else if (source.GetLiterals() == null && source.HasSpecialToken())
		{
			c.WriteStartElement(xmlTagName, null);
			c.WriteFullEndElement();
		}
		else if (source.GetLiterals() == null && source.CountValues() > 0)
		{
			c.WriteStartElement(xmlTagName, null);
			c.WriteFullEndElement();
		}
	}

	private void WriteValues(XmlStreamWriter c, Series series, bool isFiltered)
	{
		if (series.ccmy() != null)
		{
			c.WriteStartElement(StringTable.xjd(-301126882), null);
			WriteDataSource(c, series.ccmy(), false, false, isFiltered, 2);
			c.WriteFullEndElement();
		}
	}

	private void WriteMarker(XmlStreamWriter c, Aspose.Cells.Charts.Marker marker, bool shadow, object parent)
	{
		ChartMarkerType markerStyle = marker.MarkerStyle;
		c.WriteStartElement(StringTable.xjd(-301126902), null);
		// Style None writes only the symbol value -301365065, with no size or shape properties.
		if (markerStyle == ChartMarkerType.None)
		{
			WriteValueElement(c, StringTable.xjd(-301291537), StringTable.xjd(-301365065));
		}
		else
		{
			// Automatic markers write no symbol element.
			if (markerStyle != ChartMarkerType.Automatic)
			{
				bool flag = true;
				if (parent is ChartPoint)
				{
					Aspose.Cells.Charts.Marker marker2 = ((ChartPoint)parent).ccdc().ccnk();
					if (marker2 != null && marker2.MarkerStyle == markerStyle)
					{
						flag = false;
					}
				}
				if (flag)
				{
					string value = EnumStringConverter.MarkerName(markerStyle);
					WriteValueElement(c, StringTable.xjd(-301291537), value);
				}
			}
			// Size is omitted only when ccjo is set and the style is Automatic.
			if (!marker.ccjo || markerStyle != ChartMarkerType.Automatic)
			{
				WriteValueElement(c, StringTable.xjd(-301266055), EnumStringConverter.adba(marker.MarkerSize));
			}
			WriteShapeProperties(c, marker.ccjy());
		}
		c.WriteFullEndElement();
	}

	private bool HasDataLabels(Series series)
	{
		if (series.cclu != null)
		{
			return true;
		}
		if (series.ccmo() != null)
		{
			ChartPointCollection points = series.Points;
			for (int i = 0; i < points.ccds(); i++)
			{
				if (points.ccdt(i).ccdm() != null)
				{
					return true;
				}
			}
		}
		return false;
	}

	private void WriteDataLabelLayout(XmlStreamWriter c, DataLabels datalabels, int tabLevel)
	{
		c.WriteStartElement(StringTable.xjd(-301126789), null);
		c.WriteStartElement(StringTable.xjd(-301126796), null);
		// The tabLevel argument does not affect output.
		if (datalabels.ccbu() && datalabels.cccg() != 2003)
		{
			WriteValueElement(c, StringTable.xjd(-301126817), StringTable.xjd(-301075366));
			WriteValueElement(c, StringTable.xjd(-301126837), StringTable.xjd(-301075366));
			WriteValueElement(c, StringTable.xjd(-301208323), EnumStringConverter.adaz(datalabels.XRatioToChart));
			WriteValueElement(c, StringTable.xjd(-301255337), EnumStringConverter.adaz(datalabels.YRatioToChart));
		}
		else
		{
			if (datalabels.ccbu())
			{
				// The chart layout is recomputed only when no default position was set, so the
				// default ratios used below exist.
				if (!datalabels.IsDefaultPosBeSet)
				{
					datalabels.ccap().cbvu(false, false);
				}
				// ccan and ccao receive the distance from the default position. XRatioToChart 0.30
				// with a default of 0.25 stores 0.05.
				datalabels.ccan(datalabels.XRatioToChart - datalabels.DefaultXRatioToChart);
				datalabels.ccao(datalabels.YRatioToChart - datalabels.DefaultYRatioToChart);
			}
			else if (datalabels.ccbz() && datalabels.cccg() == 2003)
			{
				if (!datalabels.IsDefaultPosBeSet)
				{
					datalabels.ccap().cbvu(false, false);
				}
				datalabels.ccan(datalabels.XRatioToChart - datalabels.DefaultXRatioToChart);
				datalabels.ccao(datalabels.YRatioToChart - datalabels.DefaultYRatioToChart);
			}
			// The two mode values are written only when ccal() or ccam() is set.
			if (datalabels.ccal())
			{
				WriteValueElement(c, StringTable.xjd(-301126817), StringTable.xjd(-301075366));
			}
			if (datalabels.ccam())
			{
				WriteValueElement(c, StringTable.xjd(-301126837), StringTable.xjd(-301075366));
			}
			WriteValueElement(c, StringTable.xjd(-301208323), EnumStringConverter.adaz(datalabels.cccc()));
			WriteValueElement(c, StringTable.xjd(-301255337), EnumStringConverter.adaz(datalabels.cccd()));
		}
		c.WriteFullEndElement();
		c.WriteFullEndElement();
	}

	private void WriteDataLabels(XmlStreamWriter c, Series series)
	{
		if (!HasDataLabels(series))
		{
			return;
		}
		ChartType type = series.ccng().bnbr();
		DataLabels datalabels = series.cclu;
		c.WriteStartElement(StringTable.xjd(-301082905), null);
		// Set once any point label is written in full. Without series labels, this decides between
		// explicit false flags and a single delete flag.
		bool useHyper = false;
		if (series.ccmo() != null)
		{
			ChartPointCollection chartPointCollection = series.Points;
			for (int i = 0; i < chartPointCollection.ccds(); i++)
			{
				ChartPoint chartPoint = chartPointCollection.ccdt(i);
				// A point label is written when it differs from the series labels (ccgo), when
				// there are no series labels, when it is not ccba() or has ccbu() set, or when it
				// has its own ccel() text.
				if ((chartPoint.ccdm() != null && datalabels != null && !datalabels.ccgo(chartPoint.ccdm())) || (datalabels == null && chartPoint.ccdm() != null) || (chartPoint.ccdm() != null && (!chartPoint.ccdm().ccba() || chartPoint.ccdm().ccbu())) || (chartPoint.ccdm() != null && chartPoint.ccdm().ccel() != null && chartPoint.ccdm().ccel().Length > 0))
				{
					DataLabels dataLabels = chartPoint.ccdm();
					c.WriteStartElement(StringTable.xjd(-301126841), null);
					WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301083618), EnumStringConverter.adba(chartPoint.cccl));
					// Deleted labels, and labels where ccgw() is false, write only their index and
					// the delete flag.
					if (dataLabels.IsDeleted || !dataLabels.ccgw())
					{
						WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301127502), StringTable.xjd(-301362082));
					}
					else
					{
						useHyper = true;
						// Labels that are not ccba(), or that have ccbu() or ccbz() set, get a
						// full layout. The rest get an empty layout element.
						if (!dataLabels.ccba() || dataLabels.ccbu() || dataLabels.ccbz())
						{
							WriteDataLabelLayout(c, dataLabels, 1);
						}
						else
						{
							c.WriteElement(StringTable.xjd(-301126789), null);
						}
						bool hasText = false;
						// Text is written when the label is not auto text, has its own text, or
						// when either the point or the series labels have a ccdx range source.
						if (!dataLabels.IsAutoText || (dataLabels.ccel() != null && dataLabels.ccel().Length > 0) || dataLabels.ccdx != null || (datalabels != null && datalabels.ccdx != null))
						{
							hasText = true;
						}
						if (dataLabels.ccgj() || hasText || dataLabels.ccbt() != null)
						{
							c.WriteStartElement(StringTable.xjd(-301127507), null);
							string nable = GetNumberFormat(workbook, dataLabels);
							c.WriteEscapedAttribute(StringTable.xjd(-301126849), nable);
							c.WriteEscapedAttribute(StringTable.xjd(-301127522), dataLabels.ccgf() ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
							c.WriteFullEndElement();
						}
						// When no shape properties were written but the label is rotated, an empty
						// element is written in their place.
						bool flag2 = WriteShapeProperties(c, dataLabels.ShapeProperties);
						if (!flag2 && dataLabels.RotationAngle != 0)
						{
							c.WriteElement(StringTable.xjd(-301127549), null);
						}
						if (hasText)
						{
							WriteDataLabelText(c, dataLabels, true);
						}
						// Point text properties are written when there are no series labels, the
						// fonts differ, the label is rotated, or ccgj() is set and ccgp() is a
						// ChartPoint. Otherwise they are written only when shape properties were.
						if (datalabels == null || !FontsMatch(datalabels.ccaw(), dataLabels.ccaw()) || dataLabels.RotationAngle != 0 || (dataLabels.ccgj() && dataLabels.ccgp() is ChartPoint))
						{
							Font font = dataLabels.ccaw();
							if (font == null && dataLabels.RotationAngle != 0)
							{
								font = dataLabels.Font;
							}
							WriteTextProperties(c, workbook, font, false, dataLabels.RotationAngle, dataLabels, dataLabels.cceh(), dataLabels.ccem(), dataLabels.ReadingOrder);
						}
						else if (flag2)
						{
							Font font3 = dataLabels.Font;
							if (font3 == null && dataLabels.RotationAngle != 0)
							{
								font3 = dataLabels.Font;
							}
							WriteTextProperties(c, workbook, font3, false, dataLabels.RotationAngle, dataLabels, dataLabels.cceh(), dataLabels.ccem(), dataLabels.ReadingOrder);
						}
						// The point's own position is used when ccfu is false, the position is not
						// Moved and ccgw() holds. Otherwise the series position applies under the
						// same rules.
						if (!dataLabels.ccfu && dataLabels.Position != LabelPositionType.Moved && dataLabels.ccgw())
						{
							string value = EnumStringConverter.LabelPositionName(dataLabels.Position, type);
							if (value != null)
							{
								WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301127426), value);
							}
						}
						else if (datalabels != null && !datalabels.ccfu && datalabels.Position != LabelPositionType.Moved && datalabels.ccgw())
						{
							string value2 = EnumStringConverter.LabelPositionName(datalabels.Position, type);
							if (value2 != null)
							{
								WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301127426), value2);
							}
						}
						WriteDataLabelFlags(c, dataLabels, false);
						WriteDataLabelExtensions(c, dataLabels);
					}
					c.WriteFullEndElement();
				}
			}
		}
		// Series-level settings: number format with its linked flag, shape properties, text
		// properties when the font differs from the chart area or the labels are rotated,
		// position, flags, and delete state.
		if (datalabels != null)
		{
			c.WriteStartElement(StringTable.xjd(-301127507), null);
			string day = GetNumberFormat(workbook, datalabels);
			c.WriteEscapedAttribute(StringTable.xjd(-301126849), day);
			if (datalabels.NumberFormatLinked)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301127522), StringTable.xjd(-301362082));
			}
			else
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301127522), StringTable.xjd(-301355666));
			}
			c.WriteFullEndElement();
			WriteShapeProperties(c, datalabels.ShapeProperties);
			if (!FontsMatch(chart.ChartArea.ccaw(), datalabels.ccaw()) || HasRotation(datalabels))
			{
				Font labelFont = datalabels.ccaw();
				// Rotated labels use the Font property even when ccaw() is null, so a rotation is
				// never written without a font.
				if (HasRotation(datalabels))
				{
					labelFont = datalabels.Font;
				}
				WriteTextProperties(c, workbook, labelFont, false, datalabels.RotationAngle, datalabels, datalabels.cceh(), datalabels.ccem(), datalabels.ReadingOrder);
			}
			if (!datalabels.ccfu && datalabels.ccgw())
			{
				string position = EnumStringConverter.LabelPositionName(datalabels.Position, type);
				if (position != null)
				{
					WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301127426), position);
				}
			}
			WriteDataLabelFlags(c, datalabels, true);
			if (datalabels.IsDeleted)
			{
				WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301127502), StringTable.xjd(-301362082));
			}
		}
		else if (useHyper)
		{
			WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301127448), StringTable.xjd(-301355666));
			WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301127460), StringTable.xjd(-301355666));
			WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301127474), StringTable.xjd(-301355666));
			WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301127620), StringTable.xjd(-301355666));
			WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301127646), StringTable.xjd(-301355666));
			WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301127664), StringTable.xjd(-301355666));
			if (series.HasLeaderLines)
			{
				WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301127557), StringTable.xjd(-301362082));
			}
			else
			{
				WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301127557), StringTable.xjd(-301355666));
			}
		}
		else
		{
			// Without series labels and with no full point labels, only the delete flag is
			// written.
			WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301127502), StringTable.xjd(-301362082));
		}
		// Pie, sunburst and doughnut series write the group's bndf() leader-line shape here,
		// directly in the labels element, when bncx() exists.
		bool isPie = ChartTypeHelper.IsPieOrSunburst(series.Type) || ChartTypeHelper.IsDoughnut(series.Type);
		if (isPie && series.ccng().bncx() != null)
		{
			c.WriteStartElement(StringTable.xjd(-301127571), null);
			WriteShapeProperties(c, series.ccng().bndf());
			c.WriteFullEndElement();
		}
		// Leader lines for other series types, cell-range labels and non-rectangle shapes go into
		// an extension instead.
		bool testRef = !isPie && series.HasLeaderLines;
		bool getTableVertical = datalabels != null && datalabels.ShowCellRange;
		bool flag3 = datalabels != null && datalabels.ShapeType != DataLabelShapeType.Rect;
		if ((datalabels != null && datalabels.ccet != null) || testRef || getTableVertical || flag3)
		{
			c.WriteSimpleElement(StringTable.xjd(-301081515));
			if (datalabels != null && datalabels.ccet != null)
			{
				string[] array = datalabels.ccet;
				foreach (string text in array)
				{
					c.WriteRawString(text);
				}
			}
			if (testRef || getTableVertical || flag3)
			{
				c.WriteSimpleElement(StringTable.xjd(-301081089));
				c.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301127599));
				c.WriteEscapedAttribute(StringTable.xjd(-301084648), StringTable.xjd(-301081317));
				if (getTableVertical)
				{
					WritePrefixedValueElement(c, StringTable.xjd(-301081299), StringTable.xjd(-301127252), StringTable.xjd(-301362082));
				}
				if (flag3)
				{
					c.WriteSimpleElement(StringTable.xjd(-301127286));
					c.WriteEscapedAttribute(StringTable.xjd(-301084648), StringTable.xjd(-301081317));
					c.WriteSimpleElement(StringTable.xjd(-301127173));
					string err = EnumStringConverter.FormatDataLabelShape(datalabels.ShapeType);
					c.WriteEscapedAttribute(StringTable.xjd(-301127190), err);
					// Shape guides are written only when their count equals the count ccgd expects
					// for the shape type. Any other count writes an empty guide list.
					if (datalabels.ccgz().Count == DataLabels.ccgd(datalabels.ShapeType))
					{
						c.WriteSimpleElement(StringTable.xjd(-301127193));
						foreach (Aspose.Cells.Drawing.ShapeGuide item in datalabels.ccgz())
						{
							WriteShapeGuide(c, item);
						}
						c.WriteFullEndElement();
					}
					else
					{
						c.WriteElement(StringTable.xjd(-301127193), null);
					}
					c.WriteFullEndElement();
					c.WriteFullEndElement();
				}
				// Inside the extension the leader-line flag is always true, because this block
				// runs only when HasLeaderLines is set.
				if (testRef && series.HasLeaderLines)
				{
					WritePrefixedValueElement(c, StringTable.xjd(-301081299), StringTable.xjd(-301127557), series.HasLeaderLines ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
					if (series.ccng().bncx() != null)
					{
						c.WriteStartElement(StringTable.xjd(-301127215), null);
						WriteShapeProperties(c, series.ccng().bndf());
						c.WriteFullEndElement();
					}
				}
				c.WriteFullEndElement();
			}
			c.WriteFullEndElement();
		}
		c.WriteFullEndElement();
	}

	private bool HasRotation(DataLabels types)
	{
		if (types.RotationAngle != 0 || types.DirectionType != ChartTextDirectionType.Horizontal)
		{
			return true;
		}
		return false;
	}

	private void WriteShapeGuide(XmlStreamWriter c, Aspose.Cells.Drawing.ShapeGuide guide)
	{
		if (guide.cdib() == null || guide.cdic() == null)
		{
			return;
		}
		c.WriteSimpleElement(StringTable.xjd(-301127365));
		c.WriteEscapedAttribute(StringTable.xjd(-301357850), guide.cdib());
		c.WriteEscapedAttribute(StringTable.xjd(-301127376), guide.cdic());
		c.WriteFullEndElement();
	}

	private void WriteDataLabelExtensions(XmlStreamWriter c, DataLabels datalabels)
	{
		bool flag = datalabels.cchb();
		if (!datalabels.ShowCellRange && datalabels.ShapeType == DataLabelShapeType.Rect && !flag && datalabels.ccbd())
		{
			return;
		}
		c.WriteSimpleElement(StringTable.xjd(-301081515));
		c.WriteSimpleElement(StringTable.xjd(-301081089));
		c.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301127599));
		c.WriteEscapedAttribute(StringTable.xjd(-301084648), StringTable.xjd(-301081317));
		// A size layout with width and height ratios is added when ccbd() is false.
		if (!datalabels.ccbd())
		{
			c.WriteSimpleElement(StringTable.xjd(-301127379));
			c.WriteSimpleElement(StringTable.xjd(-301126796));
			WriteValueElement(c, StringTable.xjd(-301377936), EnumStringConverter.adaz(datalabels.WidthRatioToChart));
			WriteValueElement(c, StringTable.xjd(-301377944), EnumStringConverter.adaz(datalabels.HeightRatioToChart));
			c.WriteFullEndElement();
			c.WriteFullEndElement();
		}
		if (datalabels.ShowCellRange)
		{
			WritePrefixedValueElement(c, StringTable.xjd(-301081299), StringTable.xjd(-301127252), StringTable.xjd(-301362082));
		}
		if (datalabels.ShapeType != DataLabelShapeType.Rect)
		{
			c.WriteSimpleElement(StringTable.xjd(-301127286));
			c.WriteEscapedAttribute(StringTable.xjd(-301084648), StringTable.xjd(-301081317));
			c.WriteSimpleElement(StringTable.xjd(-301127173));
			string nable = EnumStringConverter.FormatDataLabelShape(datalabels.ShapeType);
			c.WriteEscapedAttribute(StringTable.xjd(-301127190), nable);
			if (datalabels.ccgz().Count == DataLabels.ccgd(datalabels.ShapeType))
			{
				c.WriteSimpleElement(StringTable.xjd(-301127193));
				foreach (Aspose.Cells.Drawing.ShapeGuide item in datalabels.ccgz())
				{
					WriteShapeGuide(c, item);
				}
				c.WriteFullEndElement();
			}
			else
			{
				c.WriteElement(StringTable.xjd(-301127193), null);
			}
			c.WriteFullEndElement();
			c.WriteFullEndElement();
		}
		// Each ccha() entry writes afjg() as element text, its formula from GetLabel and, when it
		// has literals, a cache.
		if (flag)
		{
			c.WriteSimpleElement(StringTable.xjd(-301127396));
			for (int i = 0; i < datalabels.ccha().Count; i++)
			{
				DataLabelEntry entry = datalabels.ccha()[i];
				c.WriteSimpleElement(StringTable.xjd(-301127301));
				c.WriteElement(StringTable.xjd(-301127315), entry.afjg());
				c.WriteSimpleElement(StringTable.xjd(-301083138));
				string text = GetLabel(Context, entry.afjh());
				c.WriteText(text);
				c.WriteFullEndElement();
				if (entry.afjh().GetLiterals() != null && entry.afjh().GetLiterals().Count > 0)
				{
					WriteCache(c, entry.afjh(), StringTable.xjd(-301127343));
				}
				c.WriteFullEndElement();
			}
			c.WriteFullEndElement();
		}
		c.WriteFullEndElement();
		c.WriteFullEndElement();
	}

	private void WriteDataLabelFlags(XmlStreamWriter c, DataLabels datalabels, bool isSeries)
	{
		if (datalabels == null)
		{
			WriteValueElement(c, StringTable.xjd(-301127460), StringTable.xjd(-301355666));
			WriteValueElement(c, StringTable.xjd(-301127474), StringTable.xjd(-301355666));
			WriteValueElement(c, StringTable.xjd(-301127620), StringTable.xjd(-301355666));
			WriteValueElement(c, StringTable.xjd(-301127646), StringTable.xjd(-301355666));
			WriteValueElement(c, StringTable.xjd(-301127664), StringTable.xjd(-301355666));
			WriteValueElement(c, StringTable.xjd(-301127557), StringTable.xjd(-301355666));
			return;
		}
		string text = null;
		// A separator element is added only when ccgo() is true and the separator is not Auto.
		if (datalabels.ccgo() && datalabels.ccgn() != DataLabelsSeparatorType.Auto)
		{
			text = datalabels.SeparatorValue;
		}
		WriteValueElement(c, StringTable.xjd(-301127448), datalabels.ShowLegendKey ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		string vis = (datalabels.ShowValue ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		WriteValueElement(c, StringTable.xjd(-301127460), vis);
		vis = (datalabels.ShowCategoryName ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		WriteValueElement(c, StringTable.xjd(-301127474), vis);
		vis = (datalabels.ShowSeriesName ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		WriteValueElement(c, StringTable.xjd(-301127620), vis);
		vis = (datalabels.ShowPercentage ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		WriteValueElement(c, StringTable.xjd(-301127646), vis);
		vis = (datalabels.ShowBubbleSize ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		WriteValueElement(c, StringTable.xjd(-301127664), vis);
		// With isSeries true, ccgp() is cast to Series, so the labels must belong to a series or
		// an InvalidCastException is thrown. Group labels use bncy(), and other owners write no
		// leader-line value.
		if (isSeries)
		{
			vis = (((Series)datalabels.ccgp()).HasLeaderLines ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
			WriteValueElement(c, StringTable.xjd(-301127557), vis);
		}
		else if (datalabels.ccgp() is SeriesGroup3 obj)
		{
			vis = (obj.bncy() ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
			WriteValueElement(c, StringTable.xjd(-301127557), vis);
		}
		if (text != null)
		{
			c.WriteElement(StringTable.xjd(-301125965), text);
		}
	}

	private void WriteScaling(XmlStreamWriter c, Axis axis, bool isCross, bool isBubbleChart)
	{
		string value = StringTable.xjd(-301125983);
		if (axis.IsPlotOrderReversed)
		{
			value = StringTable.xjd(-301125988);
		}
		c.WriteStartElement(StringTable.xjd(-301126001), null);
		if (axis.IsLogarithmic)
		{
			WriteValueElement(c, StringTable.xjd(-301125889), EnumStringConverter.adaz(axis.LogBase));
		}
		WriteValueElement(c, StringTable.xjd(-301237488), value);
		if (isBubbleChart)
		{
			// Min is written unless cbrj() is set, and max unless cbpm is set. Both go through
			// FormatAxisValue with the cross flag.
			if (!axis.cbrj())
			{
				string value2 = FormatAxisValue(axis.cbpo, isCross);
				WriteValueElement(c, StringTable.xjd(-301377626), value2);
			}
			if (!axis.cbpm)
			{
				string value3 = FormatAxisValue(axis.cbpl, isCross);
				WriteValueElement(c, StringTable.xjd(-301377636), value3);
			}
		}
		c.WriteFullEndElement();
	}

	internal static string FormatAxisValue(object obj, bool isCross)
	{
		string result;
		if (obj is double)
		{
			double num = (double)obj;
			if (isCross)
			{
				num *= 0.01;
			}
			result = EnumStringConverter.adaz(num);
		}
		else if (obj is DateTime)
		{
			result = EnumStringConverter.adaz(((DateTime)obj).ToOADate());
		}
		else
		{
			result = obj.ToString();
		}
		return result;
	}

	private void WriteAxisCommon(XmlStreamWriter c, Axis axis)
	{
		if (axis.cbrt() != null)
		{
			c.WriteStartElement(StringTable.xjd(-301125911), null);
			// Gridline shape properties are written only when a custom line object exists or the
			// formatting is not Automatic. Otherwise the gridline element is empty.
			if (axis.cbry() != null || axis.MajorGridLines.FormattingType != ChartLineFormattingType.Automatic)
			{
				WriteShapeProperties(c, axis.cbrx());
			}
			c.WriteFullEndElement();
		}
		if (axis.cbru() != null)
		{
			c.WriteStartElement(StringTable.xjd(-301125934), null);
			if (axis.cbsa() != null || axis.MinorGridLines.FormattingType != ChartLineFormattingType.Automatic)
			{
				WriteShapeProperties(c, axis.cbrz());
			}
			c.WriteFullEndElement();
		}
		if (axis.cbrq() != null)
		{
			WriteTitle(c, axis.cbrq());
		}
		// The number format is written only for visible axes. The linked flag is -301355666 when
		// not linked and -301362082 when linked.
		if (axis.IsVisible)
		{
			c.WriteStartElement(StringTable.xjd(-301127507), null);
			if (!axis.TickLabels.NumberFormatLinked)
			{
				string value = GetNumberFormat(workbook, axis.TickLabels);
				c.WriteEscapedAttribute(StringTable.xjd(-301126849), value);
				c.WriteEscapedAttribute(StringTable.xjd(-301127522), StringTable.xjd(-301355666));
			}
			else
			{
				string value2 = GetNumberFormat(workbook, axis.TickLabels);
				c.WriteEscapedAttribute(StringTable.xjd(-301126849), value2);
				c.WriteEscapedAttribute(StringTable.xjd(-301127522), StringTable.xjd(-301362082));
			}
			c.WriteFullEndElement();
		}
		string value3 = EnumStringConverter.FormatTickMark(axis.MajorTickMark);
		WriteValueElement(c, StringTable.xjd(-301126085), value3);
		value3 = EnumStringConverter.FormatTickMark(axis.MinorTickMark);
		WriteValueElement(c, StringTable.xjd(-301126097), value3);
		string text = EnumStringConverter.FormatTickLabelPosition(axis.TickLabelPosition);
		// Radar category axes whose first group has bncw() false get the tick label position
		// -301365065 whatever TickLabelPosition says.
		if (ChartTypeHelper.IsRadar(chart.Type) && axis.cbrg() == AxisType.Category && chart.cbtx.Count > 0 && !chart.cbtx[0].bncw())
		{
			text = StringTable.xjd(-301365065);
		}
		WriteValueElement(c, StringTable.xjd(-301126125), text);
		WriteShapeProperties(c, axis.cbrw());
		// Text properties are written when the tick label font differs from the chart area font,
		// rotation is manual, or the direction is not Horizontal. A null font is then replaced by
		// TickLabels.Font.
		if (!FontsMatch(chart.ChartArea.ccaw(), axis.TickLabels.ccrp()) || !axis.TickLabels.IsAutomaticRotation || axis.cbqf.DirectionType != ChartTextDirectionType.Horizontal)
		{
			Font font = axis.TickLabels.ccrp();
			if (font == null && (!axis.TickLabels.IsAutomaticRotation || axis.cbqf.DirectionType != ChartTextDirectionType.Horizontal))
			{
				font = axis.TickLabels.Font;
			}
			WriteTextProperties(c, workbook, font, axis.TickLabels.IsAutomaticRotation, axis.TickLabels.RotationAngle, axis.TickLabels, axis.TickLabels.ccrs(), axis.TickLabels.ccrt(), axis.TickLabels.TextDirection);
		}
	}

	private void WriteSeriesAxis(XmlStreamWriter c)
	{
		Axis seriesAxis = chart.SeriesAxis;
		c.WriteStartElement(StringTable.xjd(-301126142), null);
		WriteValueElement(c, StringTable.xjd(-301126020), EnumStringConverter.adba(seriesAxis.GetHashCode()));
		WriteScaling(c, seriesAxis, false, true);
		// A visible axis writes -301355666 to the delete flag and a hidden one -301362082.
		WriteValueElement(c, StringTable.xjd(-301127502), seriesAxis.IsVisible ? StringTable.xjd(-301355666) : StringTable.xjd(-301362082));
		WriteValueElement(c, StringTable.xjd(-301126039), StringTable.xjd(-301371544));
		WriteAxisCommon(c, seriesAxis);
		Axis valueAxis = chart.ValueAxis;
		WriteValueElement(c, StringTable.xjd(-301126043), EnumStringConverter.adba(valueAxis.GetHashCode()));
		// The crossing rule comes from ValueAxis. A Custom cross writes CrossAt as a number
		// instead of a crossing constant.
		if (valueAxis.CrossType != CrossType.Custom)
		{
			string value = EnumStringConverter.FormatCrossType(valueAxis.CrossType);
			WriteValueElement(c, StringTable.xjd(-301126057), value);
		}
		else
		{
			double crossAt = valueAxis.CrossAt;
			WriteValueElement(c, StringTable.xjd(-301126079), EnumStringConverter.adaz(crossAt));
		}
		if (!seriesAxis.IsAutoTickLabelSpacing)
		{
			WriteValueElement(c, StringTable.xjd(-301125711), EnumStringConverter.adba(seriesAxis.TickLabelSpacing));
		}
		WriteValueElement(c, StringTable.xjd(-301125721), EnumStringConverter.adba(seriesAxis.TickMarkSpacing));
		c.WriteFullEndElement();
	}

	private void WriteCategoryAxis(XmlStreamWriter c, Axis category, Axis value, bool isPercent, bool isBubbleChart)
	{
		CategoryType categoryType = category.CategoryType;
		bool flag = false;
		if ((categoryType == CategoryType.AutomaticScale && category.cbph == StringTable.xjd(-301372002)) || category.cbrs())
		{
			categoryType = CategoryType.TimeScale;
		}
		if (categoryType == CategoryType.TimeScale)
		{
			flag = true;
			c.WriteStartElement(StringTable.xjd(-301125740), null);
		}
		else
		{
			c.WriteStartElement(StringTable.xjd(-301125755), null);
			// For category axes min and max are written only when the chart type is bubble or
			// scatter.
			flag = ChartTypeHelper.IsBubbleOrScatter(chart.Type);
		}
		WriteValueElement(c, StringTable.xjd(-301126020), EnumStringConverter.adba(category.GetHashCode()));
		WriteScaling(c, category, false, flag);
		WriteValueElement(c, StringTable.xjd(-301127502), category.IsVisible ? StringTable.xjd(-301355666) : StringTable.xjd(-301362082));
		string value3 = GetAxisPosition(category, value, false, isBubbleChart);
		WriteValueElement(c, StringTable.xjd(-301126039), value3);
		WriteAxisCommon(c, category);
		WriteValueElement(c, StringTable.xjd(-301126043), EnumStringConverter.adba(value.GetHashCode()));
		if (value.CrossType != CrossType.Custom)
		{
			string value4 = EnumStringConverter.FormatCrossType(value.CrossType);
			WriteValueElement(c, StringTable.xjd(-301126057), value4);
		}
		else
		{
			double value2 = value.CrossAt;
			// A custom crossing value is scaled for percent charts, so a CrossAt of 50 is written
			// as 0.5.
			if (isPercent)
			{
				value2 *= 0.01;
			}
			WriteValueElement(c, StringTable.xjd(-301126079), EnumStringConverter.adaz(value2));
		}
		// The auto flag is written only when cbqo is set, and its value tracks whether the
		// original CategoryType is AutomaticScale.
		if (category.cbqo)
		{
			if (category.CategoryType == CategoryType.AutomaticScale)
			{
				WriteValueElement(c, StringTable.xjd(-301210936), StringTable.xjd(-301362082));
			}
			else
			{
				WriteValueElement(c, StringTable.xjd(-301210936), StringTable.xjd(-301355666));
			}
		}
		if (categoryType == CategoryType.TimeScale)
		{
			WriteValueElement(c, StringTable.xjd(-301125641), EnumStringConverter.adba(category.TickLabels.Offset));
			// Base unit, major unit with its scale, and minor unit with its scale are each written
			// only when their automatic test is false. The major-unit scale also needs cbrs().
			if (!category.cbrr())
			{
				string value5 = EnumStringConverter.TimeUnitName(category.BaseUnitScale);
				WriteValueElement(c, StringTable.xjd(-301125657), value5);
			}
			if (!category.cbrk())
			{
				WriteValueElement(c, StringTable.xjd(-301125676), EnumStringConverter.adaz(category.MajorUnit));
				if (category.cbrs())
				{
					string value6 = EnumStringConverter.TimeUnitName(category.MajorUnitScale);
					WriteValueElement(c, StringTable.xjd(-301125692), value6);
				}
			}
			if (!category.cbrl())
			{
				WriteValueElement(c, StringTable.xjd(-301125848), EnumStringConverter.adaz(category.MinorUnit));
				string value7 = EnumStringConverter.TimeUnitName(category.MinorUnitScale);
				WriteValueElement(c, StringTable.xjd(-301125864), value7);
			}
		}
		else
		{
			// Label alignment is written only for a non-zero ccrm. Label spacing is written only
			// when not automatic, and tick mark spacing only when it is not 1.
			if (category.cbqf.ccrm != 0)
			{
				WriteValueElement(c, StringTable.xjd(-301125876), EnumText.awfp(category.TickLabels.ccrm));
			}
			WriteValueElement(c, StringTable.xjd(-301125641), EnumStringConverter.adba(category.TickLabels.Offset));
			if (!category.IsAutoTickLabelSpacing)
			{
				WriteValueElement(c, StringTable.xjd(-301125711), EnumStringConverter.adba(category.TickLabelSpacing));
			}
			if (category.TickMarkSpacing != 1)
			{
				WriteValueElement(c, StringTable.xjd(-301125721), EnumStringConverter.adba(category.TickMarkSpacing));
			}
		}
		// The pair is reversed: HasMultiLevelLabels true writes -301355666.
		WriteValueElement(c, StringTable.xjd(-301125762), category.HasMultiLevelLabels ? StringTable.xjd(-301355666) : StringTable.xjd(-301362082));
		c.WriteFullEndElement();
	}

	private string GetAxisPosition(Axis categoryAxis, Axis valueAxis, bool isValueAxis, bool isBubbleChart)
	{
		string result = null;
		if (isValueAxis)
		{
			if (categoryAxis.cbrg() == AxisType.Category)
			{
				result = (valueAxis.IsPlotOrderReversed ? StringTable.xjd(-301371552) : StringTable.xjd(-301371544));
			}
			else if (isBubbleChart)
			{
				result = (valueAxis.IsPlotOrderReversed ? StringTable.xjd(-301371552) : StringTable.xjd(-301371544));
			}
			else
			{
				result = (valueAxis.IsPlotOrderReversed ? StringTable.xjd(-301432573) : StringTable.xjd(-301432565));
			}
		}
		else if (isBubbleChart)
		{
			result = (valueAxis.IsPlotOrderReversed ? StringTable.xjd(-301432573) : StringTable.xjd(-301432565));
		}
		else
		{
			result = (valueAxis.IsPlotOrderReversed ? StringTable.xjd(-301371552) : StringTable.xjd(-301371544));
		}
		return result;
	}

	private void WriteValueAxis(XmlStreamWriter c, Axis categoryAxis, Axis valueAxis, bool isPercent, bool isBubbleChart, bool isScatter)
	{
		c.WriteStartElement(StringTable.xjd(-301125790), null);
		WriteValueElement(c, StringTable.xjd(-301126020), EnumStringConverter.adba(categoryAxis.GetHashCode()));
		WriteScaling(c, categoryAxis, isPercent, true);
		WriteValueElement(c, StringTable.xjd(-301127502), categoryAxis.IsVisible ? StringTable.xjd(-301355666) : StringTable.xjd(-301362082));
		string value2 = GetAxisPosition(categoryAxis, valueAxis, true, isBubbleChart);
		WriteValueElement(c, StringTable.xjd(-301126039), value2);
		WriteAxisCommon(c, categoryAxis);
		WriteValueElement(c, StringTable.xjd(-301126043), EnumStringConverter.adba(valueAxis.GetHashCode()));
		string value3;
		if (valueAxis.CrossType != CrossType.Custom)
		{
			value3 = EnumStringConverter.FormatCrossType(valueAxis.CrossType);
			WriteValueElement(c, StringTable.xjd(-301126057), value3);
		}
		else
		{
			WriteValueElement(c, StringTable.xjd(-301126079), EnumStringConverter.adaz(valueAxis.CrossAt));
		}
		// Cross-between starts as -301125796 and becomes -301332703 only for non-scatter axes
		// whose partner has AxisBetweenCategories.
		value3 = StringTable.xjd(-301125796);
		if (!isScatter && valueAxis.AxisBetweenCategories)
		{
			value3 = StringTable.xjd(-301332703);
		}
		WriteValueElement(c, StringTable.xjd(-301125809), value3);
		// Major and minor units are written only when not automatic, scaled for percent charts: a
		// MajorUnit of 20 becomes 0.2.
		if (!categoryAxis.cbrk())
		{
			double value = categoryAxis.MajorUnit;
			if (isPercent)
			{
				value *= 0.01;
			}
			WriteValueElement(c, StringTable.xjd(-301125676), EnumStringConverter.adaz(value));
		}
		if (!categoryAxis.cbrl())
		{
			double num = categoryAxis.MinorUnit;
			if (isPercent)
			{
				num *= 0.01;
			}
			WriteValueElement(c, StringTable.xjd(-301125848), EnumStringConverter.adaz(num));
		}
		WriteDisplayUnits(c, categoryAxis);
		c.WriteFullEndElement();
	}

	private void WriteDisplayUnits(XmlStreamWriter c, Axis axis)
	{
		if (axis.DisplayUnit != DisplayUnitType.None)
		{
			c.WriteStartElement(StringTable.xjd(-301126468), null);
			if (axis.DisplayUnit != DisplayUnitType.None)
			{
				if (axis.DisplayUnit != DisplayUnitType.Custom)
				{
					WriteValueElement(c, StringTable.xjd(-301126494), EnumStringConverter.DisplayUnitToString(axis.DisplayUnit));
				}
				else
				{
					WriteValueElement(c, StringTable.xjd(-301126512), NumberFormatter.apeg(axis.cbqk));
				}
			}
			// The unit label is added only when cbrp() exists and IsDisplayUnitLabelShown is true.
			if (axis.cbrp() != null && axis.IsDisplayUnitLabelShown)
			{
				WriteDisplayUnitLabel(c, axis.DisplayUnitLabel);
			}
			c.WriteFullEndElement();
		}
	}

	private void WriteDisplayUnitLabel(XmlStreamWriter c, DisplayUnitLabel dul)
	{
		c.WriteStartElement(StringTable.xjd(-301126527), null);
		bool keepTop = dul.ccbd();
		bool props = dul.ccba() && dul.ccbd();
		// Frames where ccbz() is true and cccg() is 2003, without a default position, have the
		// chart layout recomputed first.
		if (dul.ccbz() && dul.cccg() == 2003 && !dul.IsDefaultPosBeSet)
		{
			dul.ccap().cbvu(false, false);
		}
		WriteLayout(c, dul, StringTable.xjd(-301075366), keepTop, props, dul.IsInnerMode);
		if (dul.ccej() != null)
		{
			WriteDisplayUnitLabelText(c, dul);
		}
		WriteShapeProperties(c, dul.ShapeProperties);
		if (!FontsMatch(chart.ChartArea.ccaw(), dul.ccaw()))
		{
			WriteTextProperties(c, workbook, dul.Font, false, dul.RotationAngle, null, dul.cceh(), dul.ccem(), dul.ReadingOrder);
		}
		c.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WriteDisplayUnitLabelText(XmlStreamWriter c, DisplayUnitLabel dul)
	{
		if (dul.ccej() == null && dul.LinkedSource == null)
		{
			return;
		}
		c.WriteStartElement(StringTable.xjd(-301126412), null);
		if (dul.LinkedSource != null)
		{
			string text = dul.ccel();
			WriteFormulaWithCache(c, dul.LinkedSource, (text != null) ? new string[1] { text } : null);
		}
		else
		{
			c.WriteStartElement(StringTable.xjd(-301126431), null);
			WriteBodyProperties(c, dul.TextVerticalAlignment, dul.IsAutomaticRotation, dul.RotationAngle, dul.cceh(), dul.ccem(), dul.ReadingOrder, true, false, null, dul);
			c.WriteElement(StringTable.xjd(-301126436), null);
			RichTextBody body = RichTextBody.bqee(dul, workbook);
			WriteRichText(c, body, 0);
			c.WriteFullEndElement();
		}
		c.WriteFullEndElement();
	}

	private void WriteLegend(XmlStreamWriter c)
	{
		if (!chart.ShowLegend)
		{
			return;
		}
		Legend legend = chart.Legend;
		c.WriteStartElement(StringTable.xjd(-301126461), null);
		LegendPositionType position = legend.Position;
		if (position == LegendPositionType.NotDocked && !legend.cciv())
		{
			position = LegendPositionType.Bottom;
		}
		string nable = EnumStringConverter.FormatLegendPosition(position);
		WriteValueElement(c, StringTable.xjd(-301126596), nable);
		// Legend entries come before the layout, overlay flag, shape properties and text
		// properties.
		WriteLegendEntries(c, legend);
		bool keepTop = legend.ccbd();
		bool props = legend.ccba() && legend.ccbd();
		WriteLayout(c, legend, StringTable.xjd(-301075366), keepTop, props, legend.IsInnerMode);
		if (!legend.IsOverLay)
		{
			WriteValueElement(c, StringTable.xjd(-301084436), StringTable.xjd(-301355666));
		}
		else
		{
			WriteValueElement(c, StringTable.xjd(-301084436), StringTable.xjd(-301362082));
		}
		WriteShapeProperties(c, legend.ShapeProperties);
		if (!FontsMatch(chart.ChartArea.ccaw(), legend.ccaw()))
		{
			WriteTextProperties(c, workbook, legend.Font, legend.IsAutomaticRotation, legend.RotationAngle, legend, false, false, TextDirectionType.Context);
		}
		c.WriteFullEndElement();
	}

	private void WriteDataTable(XmlStreamWriter c)
	{
		if (!chart.ShowDataTable)
		{
			return;
		}
		ChartDataTable chartDataTable = chart.cbwt();
		c.WriteStartElement(StringTable.xjd(-301126612), null);
		if (chartDataTable == null)
		{
			WriteValueElement(c, StringTable.xjd(-301126627), StringTable.xjd(-301362082));
			WriteValueElement(c, StringTable.xjd(-301126656), StringTable.xjd(-301362082));
			WriteValueElement(c, StringTable.xjd(-301126549), StringTable.xjd(-301362082));
			WriteValueElement(c, StringTable.xjd(-301126567), StringTable.xjd(-301362082));
		}
		else
		{
			if (chartDataTable.HasHorizontalBorder)
			{
				WriteValueElement(c, StringTable.xjd(-301126627), StringTable.xjd(-301362082));
			}
			else
			{
				WriteValueElement(c, StringTable.xjd(-301126627), StringTable.xjd(-301355666));
			}
			if (chartDataTable.HasVerticalBorder)
			{
				WriteValueElement(c, StringTable.xjd(-301126656), StringTable.xjd(-301362082));
			}
			else
			{
				WriteValueElement(c, StringTable.xjd(-301126656), StringTable.xjd(-301355666));
			}
			if (chartDataTable.HasOutlineBorder)
			{
				WriteValueElement(c, StringTable.xjd(-301126549), StringTable.xjd(-301362082));
			}
			else
			{
				WriteValueElement(c, StringTable.xjd(-301126549), StringTable.xjd(-301355666));
			}
			if (chartDataTable.ShowLegendKey)
			{
				WriteValueElement(c, StringTable.xjd(-301126567), StringTable.xjd(-301362082));
			}
			else
			{
				WriteValueElement(c, StringTable.xjd(-301126567), StringTable.xjd(-301355666));
			}
			// Shape properties come from cbyn(), but only when cbym() is non-null.
			if (chartDataTable.cbym() != null)
			{
				WriteShapeProperties(c, chartDataTable.cbyn());
			}
			if (!FontsMatch(chart.ChartArea.ccaw(), chartDataTable.cbyk()))
			{
				WriteTextProperties(c, workbook, chartDataTable.Font, false, 0, null, false, false, TextDirectionType.Context);
			}
		}
		c.WriteFullEndElement();
	}

	private void WriteAxisIds(XmlStreamWriter c, SeriesGroup3 dp)
	{
		string value;
		string value2;
		if (!dp.bnbu())
		{
			// Ids are the GetHashCode() of the axis objects, so they match the ids the axis
			// writers emit for the same objects within one write.
			value = EnumStringConverter.adba(chart.CategoryAxis.GetHashCode());
			value2 = EnumStringConverter.adba(chart.ValueAxis.GetHashCode());
		}
		else
		{
			value = EnumStringConverter.adba(chart.SecondCategoryAxis.GetHashCode());
			value2 = EnumStringConverter.adba(chart.SecondValueAxis.GetHashCode());
		}
		WriteValueElement(c, StringTable.xjd(-301126020), value);
		WriteValueElement(c, StringTable.xjd(-301126020), value2);
		if (ChartTypeHelper.HasDepthSeries(dp.bnbr()))
		{
			string value3 = EnumStringConverter.adba(chart.SeriesAxis.GetHashCode());
			WriteValueElement(c, StringTable.xjd(-301126020), value3);
		}
	}

	private void WriteErrorBar(XmlStreamWriter c, ErrorBar errorbar)
	{
		c.WriteStartElement(StringTable.xjd(-301126582), null);
		string nable = string.Empty;
		if (!errorbar.cchs)
		{
			// cchx() picks -301255337 and otherwise -301208323 is written.
			nable = (errorbar.cchx() ? StringTable.xjd(-301255337) : StringTable.xjd(-301208323));
			WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301126214), nable);
		}
		nable = EnumStringConverter.ErrorBarDisplayName(errorbar.DisplayType);
		WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301126219), nable);
		nable = EnumStringConverter.ErrorBarTypeName(errorbar.Type);
		WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301126236), nable);
		// Custom bars write each plus or minus source at level 3 only when it exists. StError bars
		// write no amount.
		if (errorbar.Type == ErrorBarType.Custom)
		{
			if (errorbar.cchy() != null)
			{
				c.WriteStartElement(StringTable.xjd(-301126261), null);
				WriteDataSource(c, errorbar.cchy(), false, false, false, 3);
				c.WriteFullEndElement();
			}
			if (errorbar.cchz() != null)
			{
				c.WriteStartElement(StringTable.xjd(-301126266), null);
				WriteDataSource(c, errorbar.cchz(), false, false, false, 3);
				c.WriteFullEndElement();
			}
		}
		else if (errorbar.Type != ErrorBarType.StError)
		{
			WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301377566), EnumStringConverter.adaz(errorbar.Amount));
		}
		// The pair is reversed: ShowMarkerTTop true writes -301355666.
		if (errorbar.ShowMarkerTTop)
		{
			WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301126160), StringTable.xjd(-301355666));
		}
		else
		{
			WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301126160), StringTable.xjd(-301362082));
		}
		WriteShapeProperties(c, errorbar.ccib());
		c.WriteFullEndElement();
	}

	private void WriteTrendlines(XmlStreamWriter c, TrendlineCollection tlc)
	{
		for (int i = 0; i < tlc.Count; i++)
		{
			Trendline trendline = tlc[i];
			c.WriteStartElement(StringTable.xjd(-301126175), null);
			if (!trendline.IsNameAuto)
			{
				c.WriteElement(StringTable.xjd(-301126185), trendline.Name);
			}
			WriteShapeProperties(c, trendline.cctc());
			string nable = EnumStringConverter.TrendlineTypeName(trendline.Type);
			WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301126206), nable);
			// Order is written only for polynomial trendlines, and period only for moving
			// averages.
			if (trendline.Type == TrendlineType.Polynomial)
			{
				WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301096761), EnumStringConverter.adba(trendline.Order));
			}
			if (trendline.Type == TrendlineType.MovingAverage)
			{
				WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301126346), EnumStringConverter.adba(trendline.Period));
			}
			// Forward, backward, intercept, R-squared and equation flags are skipped for moving
			// averages. Forward and backward are written only when non-zero.
			if (trendline.Type != TrendlineType.MovingAverage)
			{
				if (trendline.Forward != 0.0)
				{
					WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301126367), EnumStringConverter.adaz(trendline.Forward));
				}
				if (trendline.Backward != 0.0)
				{
					WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301126381), EnumStringConverter.adaz(trendline.Backward));
				}
				// Intercept is skipped for logarithmic and power trendlines and when ccsw() is
				// false.
				if (trendline.Type != TrendlineType.Logarithmic && trendline.Type != TrendlineType.Power && trendline.ccsw())
				{
					WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301126388), EnumStringConverter.adaz(trendline.Intercept));
				}
				if (trendline.DisplayRSquared)
				{
					WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301126276), StringTable.xjd(-301362082));
				}
				else
				{
					WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301126276), StringTable.xjd(-301355666));
				}
				if (trendline.DisplayEquation)
				{
					WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301126291), StringTable.xjd(-301362082));
				}
				else
				{
					WritePrefixedValueElement(c, StringTable.xjd(-301284523), StringTable.xjd(-301126291), StringTable.xjd(-301355666));
				}
			}
			DataLabels datalabels = trendline.ccsx();
			if (datalabels != null)
			{
				c.WriteStartElement(StringTable.xjd(-301126312), null);
				// The label layout is written when ccbb() is false or ccbu() or ccbz() is true.
				// Unlike series labels, no empty layout element is written otherwise.
				if (!datalabels.ccbb() || datalabels.ccbu() || datalabels.ccbz())
				{
					WriteDataLabelLayout(c, datalabels, 2);
				}
				// Custom text wins over text properties. Text properties need a ccaw() font or a
				// rotation.
				if (datalabels.ccel() != null && datalabels.ccel().Length > 0 && !datalabels.IsAutoText)
				{
					WriteDataLabelText(c, datalabels, false);
				}
				else if (datalabels.ccaw() != null || datalabels.RotationAngle != 0)
				{
					Font font = datalabels.ccaw();
					if (font == null && datalabels.RotationAngle != 0)
					{
						font = datalabels.Font;
					}
					WriteTextProperties(c, workbook, font, false, datalabels.RotationAngle, datalabels, datalabels.cceh(), datalabels.ccem(), datalabels.ReadingOrder);
				}
				// The number format block appears only when ccgj() is set, and the linked
				// attribute only when ccgf() is true.
				if (datalabels.ccgj())
				{
					c.WriteStartElement(StringTable.xjd(-301127507), null);
					string nable2 = GetNumberFormat(workbook, datalabels);
					c.WriteEscapedAttribute(StringTable.xjd(-301126849), nable2);
					if (datalabels.ccgf())
					{
						c.WriteEscapedAttribute(StringTable.xjd(-301127522), StringTable.xjd(-301362082));
					}
					c.WriteFullEndElement();
				}
				bool flag = WriteShapeProperties(c, datalabels.ShapeProperties);
				if (!flag && datalabels.RotationAngle != 0)
				{
					c.WriteElement(StringTable.xjd(-301127549), null);
				}
				c.WriteFullEndElement();
			}
			c.WriteFullEndElement();
		}
	}

	private void WriteLegendEntries(XmlStreamWriter c, Legend legend)
	{
		if (legend.cciq() == null)
		{
			return;
		}
		int count = legend.LegendEntries.Count;
		if (count == 0)
		{
			return;
		}
		for (int i = 0; i < count; i++)
		{
			LegendEntry legendEntry = legend.LegendEntries.ccjj(i);
			bool flag2 = FontsMatch(legend.ccaw(), legendEntry.ccje());
			if (legendEntry.IsDeleted || !flag2)
			{
				c.WriteStartElement(StringTable.xjd(-301126333), null);
				// The entry's ccjg() index is translated through legendIndexMap when a mapping
				// exists. Entry 2 with the map {2→0} is written as 0, and unmapped indexes stay as
				// they are.
				int num = legendEntry.ccjg();
				if (legendIndexMap != null)
				{
					object obj = legendIndexMap[num];
					if (obj != null)
					{
						num = (int)obj;
					}
				}
				WriteValueElement(c, StringTable.xjd(-301083618), EnumStringConverter.adba(num));
				// A deleted entry writes only the delete flag, even when its font differs.
				if (legendEntry.IsDeleted)
				{
					WriteValueElement(c, StringTable.xjd(-301127502), StringTable.xjd(-301362082));
				}
				else if (!flag2)
				{
					WriteTextProperties(c, workbook, legendEntry.ccje(), false, 0, null, false, false, TextDirectionType.Context);
				}
				c.WriteFullEndElement();
			}
		}
	}

	internal virtual ChartSeriesSource GetSeriesPart(ChartSeriesSource source, int areaLevel)
	{
		return source;
	}

	private void WriteSeriesText(XmlStreamWriter c, Series series, bool isFiltered)
	{
		ChartSeriesSource source = GetSeriesPart(series.ccll, 0);
		if (source == null || source.IsEmpty())
		{
			return;
		}
		c.WriteStartElement(StringTable.xjd(-301126412), null);
		if (!source.HasFormula())
		{
			c.WriteStartElement(StringTable.xjd(-301126675), null);
			string literal = source.GetSingleLiteral();
			if (literal != null)
			{
				c.WriteText(literal);
			}
			c.WriteFullEndElement();
		}
		else
		{
			c.WriteStartElement(StringTable.xjd(-301129033), null);
			string text = GetLabel(Context, source);
			// Filtered series put the formula inside an extension instead of the plain formula
			// element.
			if (isFiltered)
			{
				c.WriteStartElement(StringTable.xjd(-301081515), null);
				c.WriteStartElement(StringTable.xjd(-301081089), null);
				c.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301084467));
				c.WriteStartElement(StringTable.xjd(-301127153), null);
				c.WriteStartElement(StringTable.xjd(-301127137), null);
				c.WriteText(text);
				c.WriteFullEndElement();
				c.WriteFullEndElement();
				c.WriteFullEndElement();
				c.WriteFullEndElement();
			}
			else
			{
				c.WriteStartElement(StringTable.xjd(-301127054), null);
				c.WriteText(text);
				c.WriteFullEndElement();
			}
			ArrayList arrayList = source.GetLiterals();
			if (arrayList != null && arrayList.Count > 0)
			{
				c.WriteStartElement(StringTable.xjd(-301126693), null);
				c.WriteStartElement(StringTable.xjd(-301126866), null);
				c.WriteEscapedAttribute(StringTable.xjd(-301377566), EnumStringConverter.adba(arrayList.Count));
				c.WriteFullEndElement();
				// Null literals get no point, but the index keeps counting so later points keep
				// their positions.
				for (int num = 0; num < arrayList.Count; num++)
				{
					if (arrayList[num] != null)
					{
						c.WriteStartElement(StringTable.xjd(-301126672), null);
						c.WriteEscapedAttribute(StringTable.xjd(-301083618), EnumStringConverter.adba(num));
						c.WriteStartElement(StringTable.xjd(-301126675), null);
						c.WriteText(arrayList[num] as string);
						c.WriteFullEndElement();
						c.WriteFullEndElement();
					}
				}
				c.WriteFullEndElement();
			}
			c.WriteFullEndElement();
		}
		c.WriteFullEndElement();
	}

	private void WriteFormulaText(XmlStreamWriter c, string funcstr)
	{
		funcstr = EnumStringConverter.adbc(funcstr);
		c.WriteStartElement(StringTable.xjd(-301129033), null);
		c.WriteStartElement(StringTable.xjd(-301127054), null);
		c.WriteText(funcstr);
		c.WriteFullEndElement();
		c.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WriteFormulaWithCache(XmlStreamWriter c, string fmla, string[] arrayLiterals)
	{
		fmla = EnumStringConverter.adbc(fmla);
		c.WriteStartElement(StringTable.xjd(-301129033), null);
		c.WriteStartElement(StringTable.xjd(-301127054), null);
		c.WriteText(fmla);
		c.WriteFullEndElement();
		if (arrayLiterals != null && arrayLiterals.Length != 0)
		{
			c.WriteStartElement(StringTable.xjd(-301126693), null);
			c.WriteStartElement(StringTable.xjd(-301126866), null);
			c.WriteEscapedAttribute(StringTable.xjd(-301377566), EnumStringConverter.adba(arrayLiterals.Length));
			c.WriteFullEndElement();
			for (int i = 0; i < arrayLiterals.Length; i++)
			{
				c.WriteStartElement(StringTable.xjd(-301126672), null);
				c.WriteEscapedAttribute(StringTable.xjd(-301083618), EnumStringConverter.adba(i));
				c.WriteElement(StringTable.xjd(-301126675), arrayLiterals[i]);
				c.WriteFullEndElement();
			}
			c.WriteFullEndElement();
		}
		c.WriteFullEndElement();
	}

	[BoolFlag(true)]
	internal static void WriteBodyProperties(XmlStreamWriter c, TextAlignmentType align, bool isAutoRotation, int rotation, bool isVertical, bool isStacked, TextDirectionType readOrder, bool wrapText, bool resizeShape, string[] insets, object owner)
	{
		TickLabels tickLabels = owner as TickLabels;
		ChartTextFrame chartTextFrame = owner as ChartTextFrame;
		c.WriteStartElement(StringTable.xjd(-301129056), null);
		if (isVertical)
		{
			// Vertical text picks its direction constant from the reading order and resets
			// rotation to -301355666.
			if (readOrder == TextDirectionType.RightToLeft)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301129071), StringTable.xjd(-301129074));
			}
			else
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301129071), StringTable.xjd(-301128975));
			}
			c.WriteEscapedAttribute(StringTable.xjd(-301128985), StringTable.xjd(-301355666));
		}
		else if (isStacked)
		{
			c.WriteEscapedAttribute(StringTable.xjd(-301128985), StringTable.xjd(-301355666));
			c.WriteEscapedAttribute(StringTable.xjd(-301129071), StringTable.xjd(-301128995));
		}
		else if (!isAutoRotation)
		{
			c.WriteEscapedAttribute(StringTable.xjd(-301129071), StringTable.xjd(-301129016));
			// Manual rotation is written as degrees times -60000. A 45-degree rotation becomes
			// -2700000 and -30 becomes 1800000.
			c.WriteEscapedAttribute(StringTable.xjd(-301128985), EnumStringConverter.adba(rotation * -60000));
		}
		else if ((chartTextFrame != null && chartTextFrame.ccdu) || (tickLabels != null && tickLabels.ccqw))
		{
			c.WriteEscapedAttribute(StringTable.xjd(-301129071), StringTable.xjd(-301129016));
			c.WriteEscapedAttribute(StringTable.xjd(-301128985), StringTable.xjd(-301087007));
		}
		// Frame-specific attributes follow, from a ChartTextFrame or from TickLabels. An owner
		// that is neither writes none of them.
		if (chartTextFrame != null)
		{
			if (chartTextFrame.cceb)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301129019), StringTable.xjd(-301362082));
			}
			if (chartTextFrame.ccec != null)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301129170), chartTextFrame.ccec);
			}
			if (chartTextFrame.cced != null)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301129197), chartTextFrame.cced);
			}
			if (chartTextFrame.ccee)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301129202), StringTable.xjd(-301362082));
			}
			else
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301129202), StringTable.xjd(-301355666));
			}
		}
		if (tickLabels != null)
		{
			if (tickLabels.ccrd)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301129019), StringTable.xjd(-301362082));
			}
			if (tickLabels.ccre != null)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301129170), tickLabels.ccre);
			}
			if (tickLabels.ccrf != null)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301129197), tickLabels.ccrf);
			}
			if (tickLabels.ccrg)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301129202), StringTable.xjd(-301362082));
			}
		}
		// Wrap is always written, as -301354261 when wrapText is true and -301365065 when false.
		c.WriteEscapedAttribute(StringTable.xjd(-301305134), wrapText ? StringTable.xjd(-301354261) : StringTable.xjd(-301365065));
		// Insets are written only when the array has exactly four entries. Each null entry is
		// skipped on its own.
		if (insets != null && insets.Length == 4)
		{
			if (insets[0] != null)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301129090), insets[0]);
			}
			if (insets[1] != null)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301129109), insets[1]);
			}
			if (insets[2] != null)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301129120), insets[2]);
			}
			if (insets[3] != null)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301129123), insets[3]);
			}
		}
		if (resizeShape)
		{
			c.WriteElement(StringTable.xjd(-301129142), null);
		}
		c.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private static string WriteParagraphProperties(XmlStreamWriter c, TextAlignmentType align, TextAlignmentType align0, TextDirectionType readOrder, Font font, Workbook workbook)
	{
		c.WriteStartElement(StringTable.xjd(-301128776), null);
		// Alignment is written when it differs from align0, and always for Left, even when align0
		// is Left too.
		if (align != align0 || align == TextAlignmentType.Left)
		{
			string value = EnumStringConverter.HorizontalAlignmentName(align);
			c.WriteEscapedAttribute(StringTable.xjd(-301128780), value);
		}
		if (readOrder == TextDirectionType.RightToLeft)
		{
			c.WriteEscapedAttribute(StringTable.xjd(-301264999), StringTable.xjd(-301362082));
		}
		string current = null;
		if (font == null)
		{
			c.WriteElement(StringTable.xjd(-301128799), null);
		}
		else
		{
			current = WriteRunProperties(c, font, StringTable.xjd(-301128799), workbook, null);
		}
		c.WriteFullEndElement();
		return current;
	}

	[BoolFlag(true)]
	private void WriteTitleText(XmlStreamWriter c, Title title)
	{
		string text = title.LinkedSource;
		if (text == null && title.ccej() == null)
		{
			return;
		}
		c.WriteStartElement(StringTable.xjd(-301126412), null);
		if (text != null && Context.ChartTitle == null)
		{
			WriteFormulaText(c, text);
		}
		else
		{
			c.WriteStartElement(StringTable.xjd(-301126431), null);
			WriteBodyProperties(c, title.TextVerticalAlignment, title.IsAutomaticRotation, title.RotationAngle, title.cceh(), title.ccem(), title.ReadingOrder, true, false, null, title);
			c.WriteElement(StringTable.xjd(-301126436), null);
			RichTextBody body = RichTextBody.bqee(title, workbook);
			// Setting the body's bqdv to Center makes centered titles leave out the alignment
			// attribute in WriteParagraphProperties.
			body.bqdv = TextAlignmentType.Center;
			WriteRichText(c, body, 0);
			c.WriteFullEndElement();
		}
		c.WriteFullEndElement();
	}

	[BoolFlag(true)]
	internal static void WriteRichText(XmlStreamWriter c, RichTextBody drwStr, int index)
	{
		c.WriteStartQualifiedElement(StringTable.xjd(-301288514), StringTable.xjd(-301225878), null);
		Font font = drwStr.bqdx;
		// Without font runs, the whole text becomes a single run using the body's field settings,
		// and the paragraph font is passed only in this case.
		bool isStringsnull = drwStr.bqdz == null || drwStr.bqdz.Count == 0;
		string current = WriteParagraphProperties(c, drwStr.bqdu, drwStr.bqdv, drwStr.bqdw, isStringsnull ? drwStr.bqdx : null, drwStr.bqea);
		if (isStringsnull)
		{
			WriteTextRun(c, null, drwStr.bqdy, drwStr.bqea, drwStr.bqeb, drwStr.bqdt, drwStr.bqee(), current);
		}
		else
		{
			int count = drwStr.bqdz.Count;
			for (int i = index; i < count; i++)
			{
				FontSetting fontSetting = (FontSetting)drwStr.bqdz[i];
				if (fontSetting.Length <= 0)
				{
					continue;
				}
				// Text before the first run's StartIndex is written with the base font.
				if (i == 0 && fontSetting.StartIndex != 0)
				{
					WriteTextRun(c, font, drwStr.bqdy.Substring(0, fontSetting.StartIndex), drwStr.bqea, drwStr.bqeb, drwStr.bqdt, drwStr.bqee(), current);
				}
				Font font3 = fontSetting.cfgf();
				if (font3 == null)
				{
					font3 = font;
				}
				int startIndex = fontSetting.StartIndex;
				int length = fontSetting.Length;
				// A run that reaches past the end of the text is cut short. Text of length 10 with
				// a run at 8 of length 5 uses length 2.
				if (drwStr.bqdy.Length < startIndex + length)
				{
					length = drwStr.bqdy.Length - startIndex;
				}
				if (drwStr.bqdy.Length >= startIndex + length && length > 0)
				{
					string text = drwStr.bqdy.Substring(startIndex, length);
					// Once the recursive call returns, this call returns too, so runs after the
					// split are written only by the new paragraph.
					if (i > index && text.StartsWith(StringTable.xjd(-301373166)))
					{
						c.WriteFullEndElement();
						c.Flush();
						WriteRichText(c, drwStr, i);
						return;
					}
					// In the recursive call the marker character is removed from the first run's
					// text.
					if (i != 0 && i == index && text.StartsWith(StringTable.xjd(-301373166)))
					{
						text = text.Substring(1, text.Length - 1);
					}
					WriteTextRun(c, font3, text, drwStr.bqea, drwStr.bqeb, drwStr.bqdt, drwStr.bqee(), current);
				}
				// Text after the last run is written with the base font.
				if (i == count - 1 && fontSetting.StartIndex + fontSetting.Length < drwStr.bqdy.Length)
				{
					WriteTextRun(c, font, drwStr.bqdy.Substring(fontSetting.StartIndex + fontSetting.Length), drwStr.bqea, drwStr.bqeb, drwStr.bqdt, drwStr.bqee(), current);
				}
			}
		}
		// A stored end-of-paragraph fragment from bqec is copied raw before the paragraph closes.
		if (drwStr.bqec != null)
		{
			object obj = drwStr.bqec.bayi(XmlElementKind.TxBody_EndParaRPr);
			if (obj != null)
			{
				c.WriteRawString((string)obj);
			}
		}
		c.WriteFullEndElement();
		c.Flush();
	}

	[BoolFlag(true)]
	private void WriteDataLabelText(XmlStreamWriter c, DataLabels datalabels, bool checkRange)
	{
		bool flag = false;
		if (checkRange)
		{
			flag = datalabels.ccgy();
		}
		if (datalabels.ccel() == null && datalabels.ccdx == null && !flag)
		{
			return;
		}
		c.WriteStartElement(StringTable.xjd(-301126412), null);
		if (datalabels.LinkedSource != null && Context.ChartTitle == null)
		{
			string text = datalabels.ccel();
			WriteFormulaWithCache(c, datalabels.LinkedSource, (text != null) ? new string[1] { text } : null);
		}
		else
		{
			c.WriteStartElement(StringTable.xjd(-301126431), null);
			WriteBodyProperties(c, datalabels.TextVerticalAlignment, datalabels.IsAutomaticRotation, datalabels.RotationAngle, datalabels.cceh(), datalabels.ccem(), datalabels.ReadingOrder, datalabels.ccef, datalabels.IsResizeShapeToFitText, datalabels.ccgl(), datalabels);
			c.WriteElement(StringTable.xjd(-301126436), null);
			RichTextBody body = RichTextBody.bqee(datalabels, workbook);
			// Setting bqdt marks the body's runs as possible fields, so WriteTextRun can turn
			// known label texts into field elements.
			body.bqdt = true;
			// When ccha() entries exist, the body is given the first entry's afjg() value.
			if (datalabels.cchb())
			{
				DataLabelEntry entry = datalabels.ccha()[0];
				body.bqee(entry.afjg());
			}
			WriteRichText(c, body, 0);
			c.WriteFullEndElement();
		}
		c.WriteFullEndElement();
	}

	internal static void WriteFrameTextProperties(XmlStreamWriter c, ChartFrame dpp)
	{
		Font font = dpp.ccaw();
		if (font == null)
		{
			return;
		}
		c.WriteStartElement(StringTable.xjd(-301128814), null);
		bool isAutoRotation = false;
		int rot = 0;
		bool isVertical = false;
		bool isStacked = false;
		TextDirectionType readOrder = TextDirectionType.Context;
		TextAlignmentType align = TextAlignmentType.Top;
		bool resize = false;
		bool wrapText = true;
		ChartTextFrame chartTextFrame = null;
		string[] insets = null;
		if (dpp is ChartTextFrame)
		{
			chartTextFrame = (ChartTextFrame)dpp;
			align = chartTextFrame.TextVerticalAlignment;
			isAutoRotation = chartTextFrame.IsAutomaticRotation;
			rot = chartTextFrame.RotationAngle;
			isVertical = chartTextFrame.cceh();
			isStacked = chartTextFrame.ccem();
			readOrder = chartTextFrame.ReadingOrder;
			wrapText = chartTextFrame.ccef;
			resize = chartTextFrame.IsResizeShapeToFitText;
			if (chartTextFrame is DataLabels dataLabels)
			{
				insets = dataLabels.ccgl();
			}
		}
		WriteBodyProperties(c, align, isAutoRotation, rot, isVertical, isStacked, readOrder, wrapText, resize, insets, chartTextFrame);
		c.WriteElement(StringTable.xjd(-301126436), null);
		c.WriteStartElement(StringTable.xjd(-301128819), null);
		c.WriteStartElement(StringTable.xjd(-301128776), null);
		if (chartTextFrame != null)
		{
			// Alignment is written only when it is not Left, unlike WriteTextProperties, which
			// also writes Left.
			if (chartTextFrame.TextHorizontalAlignment != TextAlignmentType.Left)
			{
				string value = EnumStringConverter.HorizontalAlignmentName(chartTextFrame.TextHorizontalAlignment);
				c.WriteEscapedAttribute(StringTable.xjd(-301128780), value);
			}
			if (chartTextFrame.ReadingOrder == TextDirectionType.RightToLeft)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301264999), StringTable.xjd(-301362082));
			}
		}
		// The workbook for run properties is found through the frame's chart worksheet via cizr().
		WriteRunProperties(c, font, StringTable.xjd(-301128799), dpp.ccap().Worksheet.cizr(), null);
		c.WriteFullEndElement();
		// Titles get no end-of-paragraph run properties.
		if (!(dpp is Title))
		{
			WriteRunProperties(c, font, StringTable.xjd(-301128709), dpp.ccap().Worksheet.cizr(), null);
		}
		// A text frame with non-empty ccej() text also writes that text as a run.
		if (chartTextFrame != null && !string.IsNullOrEmpty(chartTextFrame.ccej()))
		{
			RichTextBody body = RichTextBody.bqee(chartTextFrame, chartTextFrame.ccap().Worksheet.Workbook);
			WriteTextRun(c, chartTextFrame.Font, chartTextFrame.ccej(), body.bqea, body.bqeb, body.bqdt, body.bqee(), null);
		}
		c.WriteFullEndElement();
		c.WriteFullEndElement();
	}

	[BoolFlag(true)]
	internal static void WriteTextProperties(XmlStreamWriter c, Workbook workbook, Font font, bool isAutoRotation, int rotateAngle, object owner, bool isVertical, bool isStacked, TextDirectionType readOrder)
	{
		if (font == null)
		{
			return;
		}
		c.WriteStartElement(StringTable.xjd(-301128814), null);
		ChartTextFrame chartTextFrame = null;
		TextAlignmentType textAlignmentType = TextAlignmentType.Top;
		bool resize = false;
		bool wrap = true;
		string[] ls = null;
		chartTextFrame = owner as ChartTextFrame;
		if (chartTextFrame != null)
		{
			textAlignmentType = chartTextFrame.TextVerticalAlignment;
			wrap = chartTextFrame.ccef;
			resize = chartTextFrame.IsResizeShapeToFitText;
			if (chartTextFrame is DataLabels dataLabels)
			{
				ls = dataLabels.ccgl();
			}
		}
		Title title = owner as Title;
		WriteBodyProperties(c, textAlignmentType, isAutoRotation, rotateAngle, isVertical, isStacked, readOrder, wrap, resize, ls, owner);
		c.WriteElement(StringTable.xjd(-301126436), null);
		c.WriteStartElement(StringTable.xjd(-301128819), null);
		if (font != null)
		{
			c.WriteStartElement(StringTable.xjd(-301128776), null);
			if (chartTextFrame != null)
			{
				// The default alignment is Center for titles and Left otherwise. The attribute is
				// written when the value differs from the default, and always when it is Left.
				if (chartTextFrame.TextHorizontalAlignment != ((title != null) ? TextAlignmentType.Center : TextAlignmentType.Left) || chartTextFrame.TextHorizontalAlignment == TextAlignmentType.Left)
				{
					string value = EnumStringConverter.HorizontalAlignmentName(chartTextFrame.TextHorizontalAlignment);
					c.WriteEscapedAttribute(StringTable.xjd(-301128780), value);
				}
				if (chartTextFrame.ReadingOrder == TextDirectionType.RightToLeft)
				{
					c.WriteEscapedAttribute(StringTable.xjd(-301264999), StringTable.xjd(-301362082));
				}
			}
			WriteRunProperties(c, font, StringTable.xjd(-301128799), workbook, null);
			c.WriteFullEndElement();
			Font font2 = null;
			// Only axis owners pass the font to the end-of-paragraph properties. Other owners get
			// them with a null font, so only a language is written there.
			if (owner is Axis)
			{
				font2 = font;
			}
			WriteRunProperties(c, font2, StringTable.xjd(-301128709), workbook, null);
		}
		c.WriteFullEndElement();
		c.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private static void WriteTextRun(XmlStreamWriter c, Font font, string text, Workbook workbook, string fieldType, bool isField, string fieldId, string language)
	{
		if (fieldType == null && isField && text != null)
		{
			if (text == StringTable.xjd(-301128728))
			{
				fieldType = StringTable.xjd(-301128957);
			}
			else if (text == StringTable.xjd(-301128743))
			{
				fieldType = StringTable.xjd(-301128834);
			}
			else if (text == StringTable.xjd(-301373656))
			{
				fieldType = StringTable.xjd(-301128913);
			}
			else if (text == StringTable.xjd(-301373668))
			{
				fieldType = StringTable.xjd(-301128930);
			}
			else if (text == StringTable.xjd(-301373690))
			{
				fieldType = StringTable.xjd(-301464496);
			}
			else if (text == StringTable.xjd(-301374034))
			{
				fieldType = StringTable.xjd(-301128855);
			}
			else if (text == StringTable.xjd(-301128758))
			{
				fieldType = StringTable.xjd(-301128871);
			}
			else if (text == StringTable.xjd(-301128897))
			{
				fieldType = StringTable.xjd(-301128888);
			}
		}
		if (fieldType != null)
		{
			c.WriteStartQualifiedElement(StringTable.xjd(-301288514), StringTable.xjd(-301129542), null);
			string value;
			// The field id is reused only for the -301128888 field type with a non-empty fieldId.
			// Every other field gets a new braced GUID, so repeated writes of the same chart
			// produce different ids.
			if (fieldType == StringTable.xjd(-301128888) && !string.IsNullOrEmpty(fieldId))
			{
				value = fieldId;
			}
			else
			{
				value = ChartWriter3.NewBracedGuid();
			}
			c.WriteEscapedAttribute(StringTable.xjd(-301379500), value);
			c.WriteEscapedAttribute(StringTable.xjd(-301357884), fieldType);
		}
		else
		{
			c.WriteStartQualifiedElement(StringTable.xjd(-301288514), StringTable.xjd(-301432573), null);
		}
		// The language argument feeds run properties and is used only when the font gives none.
		WriteRunProperties(c, font, StringTable.xjd(-301129552), workbook, language);
		c.WriteStartQualifiedElement(StringTable.xjd(-301288514), StringTable.xjd(-301371552), null);
		if (text != null)
		{
			c.WriteText(text);
		}
		c.WriteFullEndElement();
		c.WriteFullEndElement();
	}

	[BoolFlag(true)]
	internal static string WriteRunProperties(XmlStreamWriter c, Font font, string tagName, Workbook workbook, string language)
	{
		c.WriteSimpleElement(tagName);
		int num = 0;
		Aspose.Cells.Drawing.Texts.TextOptions textOptions = null;
		if (font != null)
		{
			textOptions = font as Aspose.Cells.Drawing.Texts.TextOptions;
			if (textOptions != null)
			{
				num = textOptions.cetq();
			}
		}
		else if (language == null)
		{
			num = LocaleCodeMapper.CountryToLcid(workbook.Settings.Region);
		}
		// Language falls back in order: the culture from a non-zero number, then the language
		// argument, then the -301368362 default.
		string text = StringTable.xjd(-301368362);
		if (num != 0)
		{
			text = LocaleCodeMapper.GetCultureName(num);
		}
		else if (language != null)
		{
			text = language;
		}
		c.WriteEscapedAttribute(StringTable.xjd(-301080801), text);
		if (font != null)
		{
			if (font.cfel(StyleModifyFlag.FontSize))
			{
				// Size, bold and italic are written only when their modify flags are set. The size
				// is cfet() times 5, so a cfet() of 24 writes 120.
				c.WriteEscapedAttribute(StringTable.xjd(-301129556), EnumStringConverter.adba(font.cfet() * 5));
			}
			if (font.cfel(StyleModifyFlag.FontWeight))
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301371544), font.IsBold ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
			}
			if (font.cfel(StyleModifyFlag.FontItalic))
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301453147), font.IsItalic ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
			}
			// Underline and baseline are always written when a font is given.
			c.WriteEscapedAttribute(StringTable.xjd(-301285214), EnumStringConverter.FormatUnderline(font.Underline));
			if (font.StrikeType == TextStrikeType.Single)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301242212), StringTable.xjd(-301129573));
			}
			else if (font.StrikeType == TextStrikeType.Double)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301242212), StringTable.xjd(-301129589));
			}
			c.WriteEscapedAttribute(StringTable.xjd(-301311507), EnumStringConverter.adba(GetBaseline(font)));
			if (font.CapsType == TextCapsType.Small)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301318955), StringTable.xjd(-301264773));
			}
			else if (font.CapsType == TextCapsType.All)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301318955), StringTable.xjd(-301401191));
			}
			// When cetj() is true, textOptions is read without a null check, so that case needs a
			// TextOptions font.
			if (font.cetj())
			{
				if (textOptions.cfel(StyleModifyFlag.FontKerning))
				{
					c.WriteEscapedAttribute(StringTable.xjd(-301129477), EnumStringConverter.adba(textOptions.cetx()));
				}
				if (textOptions.cfel(StyleModifyFlag.FontSpacing))
				{
					c.WriteEscapedAttribute(StringTable.xjd(-301129488), EnumStringConverter.adba(textOptions.cetz()));
				}
			}
			if (font.IsNormalizeHeights)
			{
				c.WriteEscapedAttribute(StringTable.xjd(-301129490), StringTable.xjd(-301362082));
			}
			// A bfar() color writes an empty fill element. A color is written only when cfew() is
			// false.
			if (font.cetw().bfar())
			{
				c.WriteElement(StringTable.xjd(-301129507), null);
			}
			else if (!font.cfew())
			{
				c.WriteStartQualifiedElement(StringTable.xjd(-301288514), StringTable.xjd(-301129522), null);
				ShapeSerializer.WriteColorWithTint(c, font.cetw(), -1, workbook);
				c.WriteFullEndElement();
			}
			// Typeface elements are written when the name flag is set, the lowercase name equals
			// -301291841, or the font is TextOptions. Major and minor scheme fonts write fixed
			// constants, TextOptions fonts write their cett() outlines, and others repeat
			// font.Name three times.
			if (font.cfel(StyleModifyFlag.FontName) || (font.Name != null && font.Name.ToLower() == StringTable.xjd(-301291841)) || font is Aspose.Cells.Drawing.Texts.TextOptions)
			{
				if (font.SchemeType == FontSchemeType.Major)
				{
					WritePrefixedElement(c, StringTable.xjd(-301288514), StringTable.xjd(-301425756), StringTable.xjd(-301129666), StringTable.xjd(-301426169));
					WritePrefixedElement(c, StringTable.xjd(-301288514), StringTable.xjd(-301425747), StringTable.xjd(-301129666), StringTable.xjd(-301426062));
					WritePrefixedElement(c, StringTable.xjd(-301288514), StringTable.xjd(-301425738), StringTable.xjd(-301129666), StringTable.xjd(-301426067));
				}
				else if (font.SchemeType == FontSchemeType.Minor)
				{
					WritePrefixedElement(c, StringTable.xjd(-301288514), StringTable.xjd(-301425756), StringTable.xjd(-301129666), StringTable.xjd(-301426130));
					WritePrefixedElement(c, StringTable.xjd(-301288514), StringTable.xjd(-301425747), StringTable.xjd(-301129666), StringTable.xjd(-301426151));
					WritePrefixedElement(c, StringTable.xjd(-301288514), StringTable.xjd(-301425738), StringTable.xjd(-301129666), StringTable.xjd(-301426156));
				}
				else if (textOptions != null)
				{
					foreach (BulletFormat localFont in textOptions.cett())
					{
						TextBodyWriter.WriteOutline(c, localFont);
					}
				}
				else
				{
					WritePrefixedElement(c, StringTable.xjd(-301288514), StringTable.xjd(-301425756), StringTable.xjd(-301129666), font.Name);
					WritePrefixedElement(c, StringTable.xjd(-301288514), StringTable.xjd(-301425747), StringTable.xjd(-301129666), font.Name);
					WritePrefixedElement(c, StringTable.xjd(-301288514), StringTable.xjd(-301425738), StringTable.xjd(-301129666), font.Name);
				}
			}
		}
		c.WriteFullEndElement();
		return text;
	}

	private void WriteManualLayout(XmlStreamWriter c, ChartElementLayout layout)
	{
		c.WriteStartElement(StringTable.xjd(-301126789), null);
		c.WriteStartElement(StringTable.xjd(-301126796), null);
		if (layout.LayoutMode != null)
		{
			WriteValueElement(c, StringTable.xjd(-301129681), layout.LayoutMode);
		}
		if (layout.XMode != null)
		{
			WriteValueElement(c, StringTable.xjd(-301126817), layout.XMode);
		}
		if (layout.YMode != null)
		{
			WriteValueElement(c, StringTable.xjd(-301126837), layout.YMode);
		}
		if (layout.ajea != null)
		{
			WriteValueElement(c, StringTable.xjd(-301129700), layout.ajea);
		}
		if (layout.HeightMode != null)
		{
			WriteValueElement(c, StringTable.xjd(-301129720), layout.HeightMode);
		}
		if (layout.ajec != null)
		{
			WriteValueElement(c, StringTable.xjd(-301208323), layout.ajec);
		}
		if (layout.ajed != null)
		{
			WriteValueElement(c, StringTable.xjd(-301255337), layout.ajed);
		}
		if (layout.ajee != null)
		{
			WriteValueElement(c, StringTable.xjd(-301377936), layout.ajee);
		}
		if (layout.ajef != null)
		{
			WriteValueElement(c, StringTable.xjd(-301377944), layout.ajef);
		}
		c.WriteFullEndElement();
		c.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WriteLayout(XmlStreamWriter c, ChartFrame cf, string tagName, bool skipSize, bool isAutoLayout, bool isInner)
	{
		bool flag = cf is PlotArea;
		PlotArea plotArea = null;
		if (flag)
		{
			plotArea = (PlotArea)cf;
		}
		if (cf.cbzi != null)
		{
			WriteManualLayout(c, cf.cbzi);
			return;
		}
		if (isAutoLayout || chart.ChartObject.WidthPt <= 0.0 || chart.ChartObject.HeightPt <= 0.0)
		{
			c.WriteElement(StringTable.xjd(-301126789), null);
			return;
		}
		c.WriteStartElement(StringTable.xjd(-301126789), null);
		c.WriteStartElement(StringTable.xjd(-301126796), null);
		// Inner mode adds a layout-target value, and for plot areas the inner ratios are used.
		if (isInner)
		{
			WriteValueElement(c, StringTable.xjd(-301129681), StringTable.xjd(-301075341));
		}
		WriteValueElement(c, StringTable.xjd(-301126817), tagName);
		WriteValueElement(c, StringTable.xjd(-301126837), tagName);
		if (isInner && flag)
		{
			WriteValueElement(c, StringTable.xjd(-301208323), EnumStringConverter.adaz(plotArea.InnerXRatioToChart));
			WriteValueElement(c, StringTable.xjd(-301255337), EnumStringConverter.adaz(plotArea.InnerYRatioToChart));
		}
		else
		{
			// Negative x and y positions are clamped to 0.
			double num = cf.ccbh();
			if (num < 0.0)
			{
				num = 0.0;
			}
			double num2 = cf.ccbk();
			if (num2 < 0.0)
			{
				num2 = 0.0;
			}
			WriteValueElement(c, StringTable.xjd(-301208323), EnumStringConverter.adaz(num));
			// For plot areas a y of 0 is left out when ccbc() holds. For other frames the first
			// test is already true, so plotArea, which is null for them, is never read.
			if (!(num2 == 0.0 && flag) || !plotArea.ccbc())
			{
				WriteValueElement(c, StringTable.xjd(-301255337), EnumStringConverter.adaz(num2));
			}
		}
		// Size is left out when skipSize is true. Callers pass ccbd() here.
		if (!skipSize)
		{
			double num3 = cf.WidthRatioToChart;
			double num4 = cf.HeightRatioToChart;
			if (isInner && flag)
			{
				WriteValueElement(c, StringTable.xjd(-301377936), EnumStringConverter.adaz(plotArea.InnerWidthRatioToChart));
				WriteValueElement(c, StringTable.xjd(-301377944), EnumStringConverter.adaz(plotArea.InnerHeightRatioToChart));
			}
			else
			{
				WriteValueElement(c, StringTable.xjd(-301377936), EnumStringConverter.adaz(num3));
				WriteValueElement(c, StringTable.xjd(-301377944), EnumStringConverter.adaz(num4));
			}
		}
		c.WriteFullEndElement();
		c.WriteFullEndElement();
	}

	private bool WriteShapeProperties(XmlStreamWriter c, ShapePropertyCollection sps)
	{
		return DrawingContext.aydt(c, Context, sps);
	}

	[BoolFlag(true)]
	private static void WriteValueElement(XmlStreamWriter c, string tagName, string val)
	{
		c.WriteStartElement(StringTable.xjd(-301127118) + tagName, null);
		c.WriteEscapedAttribute(StringTable.xjd(-301377566), val);
		c.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private static void WritePrefixedValueElement(XmlStreamWriter c, string tagName, string altName, string tagVal)
	{
		c.WriteStartElement(tagName + StringTable.xjd(-301351153) + altName, null);
		c.WriteEscapedAttribute(StringTable.xjd(-301377566), tagVal);
		c.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private static void WritePrefixedElement(XmlStreamWriter c, string tagName, string altName, string val, string tagVal)
	{
		c.WriteStartElement(tagName + StringTable.xjd(-301351153) + altName, null);
		c.WriteEscapedAttribute(val, tagVal);
		c.WriteFullEndElement();
	}

	internal static string GetNumberFormat(Workbook book, TickLabels tl)
	{
		if (tl.Number == 0 && tl.ccqy == null)
		{
			return StringTable.xjd(-301360344);
		}
		if (tl.ccqy != null)
		{
			return tl.ccqy;
		}
		return book.Settings.ciwy().xor(tl.Number);
	}

	internal static string GetNumberFormat(Workbook book, DataLabels dl)
	{
		if (dl.ccgf())
		{
			return StringTable.xjd(-301360344);
		}
		if (dl.ccgh() != null)
		{
			return dl.ccgh();
		}
		return book.Settings.ciwy().xor(dl.Number);
	}

	private static int GetBaseline(Font font)
	{
		return font.cfeq();
	}

	internal static bool FontsMatch(Font font, Font font2)
	{
		if (font == null)
		{
			return font2 == null;
		}
		if (font2 == null)
		{
			return true;
		}
		return font.cetl(font2);
	}
}
