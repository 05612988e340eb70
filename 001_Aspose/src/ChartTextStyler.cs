/*
 * Applies chart element styles from a named-node tree to the chart's formats. ApplyTextSource
 * stores the tree and walks the root's children. Each child whose name matches one of the
 * StringTable lookups selects a FormatSource from the chart's format accessor. ApplyFormat then
 * serializes that child's own children one at a time and reads each with a fresh token reader.
 * From them it sets the style format's line, fill, effect and font references, reads a fill
 * through ChartFormatReader, or fills in text options. The context and shared table are only
 * passed on to ChartFormatReader.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Drawing.Texts;

#pragma warning disable 1591

internal sealed class ChartTextStyler
{
	private SheetContext3 context;

	private Hashtable sharedTable;

	/// <summary>
	/// Set by ApplyTextSource; ApplyFormats dereferences it, so it must be set first.
	/// </summary>
	private ChartSheetTree tree;

	private Aspose.Cells.Charts.Chart chart;

	/// <summary>
	/// Taken once from the chart in the constructor; every FormatSource below comes from it.
	/// </summary>
	private ChartFormatAccessor formats;

	internal ChartTextStyler(Aspose.Cells.Charts.Chart chart, SheetContext3 context, Hashtable sharedTable)
	{
		this.chart = chart;
		formats = chart.GetFormatAccessor();
		this.sharedTable = sharedTable;
		this.context = context;
	}

	internal void ApplyTextSource(ChartSheetTree source, bool option)
	{
		tree = source;
		ApplyFormats();
	}

	private void ApplyFormats()
	{
		// A tree without a root leaves every format unchanged.
		if (tree.GetRoot() == null)
		{
			return;
		}
		for (Node child = tree.GetRoot().FirstChild(); child != null; child = child.NextSibling())
		{
			// Only named nodes select a format, and names matching no lookup are skipped. In the
			// else-if chain the first matching name wins.
			if (!(child is NamedValueNode element))
			{
				continue;
			}
			string name = element.Name;
			if (name == StringTable.GetString(-301140546))
			{
				ApplyFormat(element, formats.GetAxisTitle());
			}
			else if (name == StringTable.GetString(-301140498))
			{
				ApplyFormat(element, formats.GetCategoryAxis());
			}
			else if (name == StringTable.GetString(-301140578))
			{
				ApplyFormat(element, formats.GetChartArea());
			}
			else if (name == StringTable.GetString(-301140445))
			{
				ApplyFormat(element, formats.GetDataLabel());
			}
			else if (name == StringTable.GetString(-301140525))
			{
				ApplyFormat(element, formats.GetDataLabelCallout());
			}
			else if (name == StringTable.GetString(-301140594))
			{
				ApplyFormat(element, formats.GetDataPoint());
			}
			else if (name == StringTable.GetString(-301140540))
			{
				ApplyFormat(element, formats.GetDataPoint3D());
			}
			else if (name == StringTable.GetString(-301140694))
			{
				ApplyFormat(element, formats.GetDataPointLine());
				// Once the line variant has been applied, its format is copied into the plain data
				// point format. The copy happens only when the data point has no format yet, so it
				// never overwrites one.
				if (formats.GetDataPointLine().GetFormat() != null && formats.GetDataPoint().GetFormat() == null)
				{
					formats.GetDataPoint().GetOrCreateFormat().CopyFrom(formats.GetDataPointLine().GetFormat(), null);
				}
			}
			else if (name == StringTable.GetString(-301140618))
			{
				ApplyFormat(element, formats.GetDataPointMarker());
			}
			else if (name == StringTable.GetString(-301140648))
			{
				ApplyFormat(element, formats.GetDataPointWireframe());
			}
			else if (name == StringTable.GetString(-301140562))
			{
				ApplyFormat(element, formats.GetDataTable());
			}
			else if (name == StringTable.GetString(-301140665))
			{
				ApplyFormat(element, formats.GetDownBar());
			}
			else if (name == StringTable.GetString(-301151567))
			{
				ApplyFormat(element, formats.GetDropLine());
			}
			else if (name == StringTable.GetString(-301151582))
			{
				ApplyFormat(element, formats.GetErrorBar());
			}
			else if (name == StringTable.GetString(-301333048))
			{
				ApplyFormat(element, formats.GetFloor());
			}
			else if (name == StringTable.GetString(-301140706))
			{
				ApplyFormat(element, formats.GetGridlineMajor());
			}
			else if (name == StringTable.GetString(-301140734))
			{
				ApplyFormat(element, formats.GetGridlineMinor());
			}
			else if (name == StringTable.GetString(-301151597))
			{
				ApplyFormat(element, formats.GetHiLoLine());
			}
			else if (name == StringTable.GetString(-301151496))
			{
				ApplyFormat(element, formats.GetLeaderLine());
			}
			else if (name == StringTable.GetString(-301241528))
			{
				ApplyFormat(element, formats.GetLegend());
			}
			else if (name == StringTable.GetString(-301138172))
			{
				ApplyFormat(element, formats.GetPlotArea());
			}
			else if (name == StringTable.GetString(-301151505))
			{
				ApplyFormat(element, formats.GetPlotArea3D());
			}
			else if (name == StringTable.GetString(-301151522))
			{
				ApplyFormat(element, formats.GetSeriesAxis());
			}
			else if (name == StringTable.GetString(-301151539))
			{
				ApplyFormat(element, formats.GetSeriesLine());
			}
			else if (name == StringTable.GetString(-301426609))
			{
				ApplyFormat(element, formats.GetTitle());
			}
			else if (name == StringTable.GetString(-301141257))
			{
				ApplyFormat(element, formats.GetTrendline());
			}
			else if (name == StringTable.GetString(-301151684))
			{
				ApplyFormat(element, formats.GetTrendlineLabel());
			}
			else if (name == StringTable.GetString(-301151604))
			{
				ApplyFormat(element, formats.GetUpBar());
			}
			else if (name == StringTable.GetString(-301140482))
			{
				ApplyFormat(element, formats.GetValueAxis());
			}
			else if (name == StringTable.GetString(-301333199))
			{
				ApplyFormat(element, formats.GetWall());
			}
		}
	}

	/// <summary>
	/// The style format is fetched once and each recognized child writes into it; child names
	/// outside the switch are ignored.
	/// </summary>
	private void ApplyFormat(NamedValueNode node, FormatSource format)
	{
		ShapeFormat2 shapeFormat = format.GetStyleFormat();
		for (Node child = node.FirstChild(); child != null; child = child.NextSibling())
		{
			if (!(child is NamedValueNode element))
			{
				continue;
			}
			switch (element.Name)
			{
			case "c:tx":
			{
				// Index takes the strRef attribute, or null when it is absent. A color is read
				// only when the element has content, so an empty element keeps the earlier color.
				XmlTokenReader reader = CreateReader(element);
				shapeFormat.LineReference.Index = reader.GetAttributeValue("strRef", null);
				if (!reader.IsEmptyElement())
				{
					CellColor2 color = BulletIdReader.ReadColor(reader);
					shapeFormat.LineReference.Color = color;
				}
				break;
			}
			case "c:spPr":
			{
				// Same pattern for the fill reference; the next two cases set the effect and font
				// references.
				XmlTokenReader reader = CreateReader(element);
				shapeFormat.FillReference.Index = reader.GetAttributeValue("strRef", null);
				if (!reader.IsEmptyElement())
				{
					CellColor2 color = BulletIdReader.ReadColor(reader);
					shapeFormat.FillReference.Color = color;
				}
				break;
			}
			case "c:numFmt":
			{
				XmlTokenReader reader = CreateReader(element);
				shapeFormat.EffectReference.Index = reader.GetAttributeValue("strRef", null);
				if (!reader.IsEmptyElement())
				{
					CellColor2 color = BulletIdReader.ReadColor(reader);
					shapeFormat.EffectReference.Color = color;
				}
				break;
			}
			case "c:extLst":
			{
				XmlTokenReader reader = CreateReader(element);
				shapeFormat.FontReference.Index = reader.GetAttributeValue("strRef", null);
				if (!reader.IsEmptyElement())
				{
					CellColor2 color = BulletIdReader.ReadColor(reader);
					shapeFormat.FontReference.Color = color;
				}
				break;
			}
			case "c:dataLabels":
			{
				// A new ChartFormatReader is built on the format's parent with a false flag, and
				// it reads the fill into format.
				ChartFormatReader formatReader = new ChartFormatReader(format.GetParent(), context, chart, sharedTable, false);
				XmlTokenReader reader = CreateReader(element);
				formatReader.ReadFill(reader, format);
				break;
			}
			case "c:txPr":
			{
				XmlTokenReader reader = CreateReader(element);
				// The settings below need a TextOptions. Any other font is copied into a new
				// TextOptions, which then replaces it. With no attributes the case ends before the
				// attribute loop and the reset.
				TextOptions options = shapeFormat.Font as TextOptions;
				if (options == null)
				{
					options = new TextOptions(chart.GetWorkbook(), chart);
					options.CopyFrom(shapeFormat.Font ?? shapeFormat.GetFont(), null);
					shapeFormat.Font = options;
				}
				if (!reader.HasAttributes())
				{
					break;
				}
				while (reader.MoveToNextAttribute())
				{
					string text = reader.GetQualifiedName();
					switch (text)
					{
					case "sz":
						// Size is in hundredths of a point: 1200 becomes 12.0.
						options.SetFontSize(reader.ReadValueInt(1000) / 100.0);
						break;
					case "b":
						options.IsBold = reader.ReadValueBool(false);
						break;
					case "i":
						options.IsItalic = reader.ReadValueBool(false);
						break;
					case "u":
						options.Underline = EnumStringConverter.ParseFontUnderline(reader.GetValue());
						break;
					case "strike":
						// Two separate checks, one setting IsStrikeout and the other setting
						// StrikeType to Double; a value matching neither changes nothing.
						if (reader.ValueEquals(StringTable.GetString(-301129573)))
						{
							options.IsStrikeout = true;
						}
						if (reader.ValueEquals(StringTable.GetString(-301129589)))
						{
							options.StrikeType = TextStrikeType.Double;
						}
						break;
					case "baseline":
					{
						double baseline = EnumStringConverter.ParseDouble(reader.GetValue());
						// Zero is skipped. Beyond ±10000 the text is also marked superscript or
						// subscript: 30000 sets IsSuperscript and baseline 30000, while 5000 only
						// sets the baseline. The int cast truncates fractions.
						if (baseline == 0.0)
						{
							break;
						}
						if (baseline > 10000.0)
						{
							options.IsSuperscript = true;
						}
						else if (baseline < -10000.0)
						{
							options.IsSubscript = true;
						}
						options.SetBaseline((int)baseline);
						break;
					}
					case "cap":
						if (reader.ValueEquals(StringTable.GetString(-301264773)))
						{
							options.CapsType = TextCapsType.Small;
						}
						else if (reader.ValueEquals(StringTable.GetString(-301401191)))
						{
							options.CapsType = TextCapsType.All;
						}
						break;
					case "normalizeH":
						// Only true is applied, so false does not clear an existing
						// IsNormalizeHeights.
						if (reader.ReadValueBool(false))
						{
							options.IsNormalizeHeights = true;
						}
						break;
					case "spc":
						options.Spacing = reader.ReadValueInt(0);
						break;
					case "kern":
						options.SetKerning(reader.ReadValueInt(0));
						break;
					}
				}
				reader.ResetToRoot();
				break;
			}
			}
		}
	}

	/// <summary>
	/// Each call serializes the node by itself and opens a separate reader, so every child is
	/// parsed independently. The single Read happens before callers query attributes.
	/// </summary>
	[BoolFlag(true)]
	private XmlTokenReader CreateReader(NamedValueNode node)
	{
		XmlTokenReader reader = StreamHelper.OpenFile(DocumentHelpers.SerializeWithFlag(node, true), false);
		reader.SetTextMode(ReaderFlag.None);
		reader.Read();
		return reader;
	}
}
