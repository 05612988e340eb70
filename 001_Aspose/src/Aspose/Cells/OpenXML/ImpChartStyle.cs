/*
 * Imports a chart style XML document into the chart's ChartStyle object. ParseDoc walks the direct
 * children of the root element and matches each known local name to the matching ChartElementStyle
 * on the chart's style. It passes each match to ReadChartElement, which fills the line, fill, font
 * and effect style references, the shape properties and the default text run settings. Every child
 * element is serialized again and reparsed by GetXmlTextReader, so that the reader-based helpers
 * ImpColor and ImpDrawingSpPr can read it. Call Read after construction; element names it does not
 * recognise are skipped without effect.
 */
using System.Collections;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Xml;

namespace Aspose.Cells.OpenXML
{
	/// <summary>
	/// Holds one chart and its style for a single import; the fields set in the constructor are
	/// shared by every ReadChartElement call.
	/// </summary>
	internal class ImpChartStyle
	{
		private XmlDocument _mDoc;

		private Chart _chart;

		private ChartStyle _chartStyle;

		private DataImpWorksheet _dataImpWorksheet = null;

		/// <summary>
		/// Passed unchanged, together with the worksheet and chart, to each ImpDrawingSpPr created
		/// for an spPr child.
		/// </summary>
		private Hashtable _chartRelMap = null;

		internal ImpChartStyle(Chart chart, DataImpWorksheet dataImpWorksheet, Hashtable chartRelMap)
		{
			_chart = chart;
			_chartStyle = chart.ChartStyle;
			_chartRelMap = chartRelMap;
			_dataImpWorksheet = dataImpWorksheet;
		}

		internal void Read(XmlDocument doc, bool kept)
		{
			// ParseDoc reads the document from this field, so it must be stored before parsing
			// starts.
			_mDoc = doc;
			ParseDoc();
		}

		private void ParseDoc()
		{
			// A document with no root element leaves the chart style untouched.
			if (_mDoc.RootElement == null)
			{
				return;
			}
			XmlNode rootElement = _mDoc.RootElement;
			// Only direct children of the root are visited; text nodes, comments and unmatched
			// names fall through the switch without changing anything.
			for (XmlNode xmlNode = rootElement.FirstChild; xmlNode != null; xmlNode = xmlNode.NextSibling)
			{
				if (!(xmlNode is XmlElement))
				{
					continue;
				}
				XmlElement xmlElement = (XmlElement)xmlNode;
				switch (xmlElement.LocalName)
				{
				case "axisTitle":
					ReadChartElement(xmlElement, _chartStyle.AxisTitle);
					break;
				case "categoryAxis":
					ReadChartElement(xmlElement, _chartStyle.CategoryAxis);
					break;
				case "chartArea":
					ReadChartElement(xmlElement, _chartStyle.ChartArea);
					break;
				case "dataLabel":
					ReadChartElement(xmlElement, _chartStyle.DataLabel);
					break;
				case "dataLabelCallout":
					ReadChartElement(xmlElement, _chartStyle.DataLabelCallout);
					break;
				case "dataPoint":
					ReadChartElement(xmlElement, _chartStyle.DataPoint);
					break;
				case "dataPoint3D":
					ReadChartElement(xmlElement, _chartStyle.DataPoint3D);
					break;
				case "dataPointLine":
					ReadChartElement(xmlElement, _chartStyle.DataPointLine);
					// dataPoint inherits a copy of the dataPointLine line only when dataPoint has
					// no line at this moment, so a dataPoint element read earlier keeps its own
					// line.
					if (_chartStyle.DataPointLine.GetInternalLine() != null && _chartStyle.DataPoint.GetInternalLine() == null)
					{
						_chartStyle.DataPoint.Line.Copy(_chartStyle.DataPointLine.GetInternalLine(), null);
					}
					break;
				case "dataPointMarker":
					ReadChartElement(xmlElement, _chartStyle.DataPointMarker);
					break;
				case "dataPointWireframe":
					ReadChartElement(xmlElement, _chartStyle.DataPointWireframe);
					break;
				case "dataTable":
					ReadChartElement(xmlElement, _chartStyle.DataTable);
					break;
				case "downBar":
					ReadChartElement(xmlElement, _chartStyle.DownBar);
					break;
				case "dropLine":
					ReadChartElement(xmlElement, _chartStyle.DropLine);
					break;
				case "errorBar":
					ReadChartElement(xmlElement, _chartStyle.ErrorBar);
					break;
				case "floor":
					ReadChartElement(xmlElement, _chartStyle.Floor);
					break;
				case "gridlineMajor":
					ReadChartElement(xmlElement, _chartStyle.GridlineMajor);
					break;
				case "gridlineMinor":
					ReadChartElement(xmlElement, _chartStyle.GridlineMinor);
					break;
				case "hiLoLine":
					ReadChartElement(xmlElement, _chartStyle.HiLoLine);
					break;
				case "leaderLine":
					ReadChartElement(xmlElement, _chartStyle.LeaderLine);
					break;
				case "legend":
					ReadChartElement(xmlElement, _chartStyle.Legend);
					break;
				case "plotArea":
					ReadChartElement(xmlElement, _chartStyle.PlotArea);
					break;
				case "plotArea3D":
					ReadChartElement(xmlElement, _chartStyle.PlotArea3D);
					break;
				case "seriesAxis":
					ReadChartElement(xmlElement, _chartStyle.SeriesAxis);
					break;
				case "seriesLine":
					ReadChartElement(xmlElement, _chartStyle.SeriesLine);
					break;
				case "title":
					ReadChartElement(xmlElement, _chartStyle.Title);
					break;
				case "trendline":
					ReadChartElement(xmlElement, _chartStyle.Trendline);
					break;
				case "trendlineLabel":
					ReadChartElement(xmlElement, _chartStyle.TrendlineLabel);
					break;
				case "upBar":
					ReadChartElement(xmlElement, _chartStyle.UpBar);
					break;
				case "valueAxis":
					ReadChartElement(xmlElement, _chartStyle.ValueAxis);
					break;
				case "wall":
					ReadChartElement(xmlElement, _chartStyle.Wall);
					break;
				}
			}
		}

		/// <summary>
		/// Matches each child element by local name and writes into eStyle; if a child name
		/// repeats, the later one overwrites the values set by the earlier one.
		/// </summary>
		private void ReadChartElement(XmlElement element, ChartElementStyle eStyle)
		{
			DrawingShapeStyle drawingShapeStyle = eStyle.DrawingShapeStyle;
			for (XmlNode xmlNode = element.FirstChild; xmlNode != null; xmlNode = xmlNode.NextSibling)
			{
				if (!(xmlNode is XmlElement))
				{
					continue;
				}
				XmlElement xmlElement = (XmlElement)xmlNode;
				switch (xmlElement.LocalName)
				{
				case "lnRef":
				{
					XmlTextReader xmlTextReader = GetXmlTextReader(xmlElement);
					// idx is stored as the raw attribute string; for a self-closing element no
					// color is read, so the reference keeps whatever InternalColor it already had.
					drawingShapeStyle.LineRef.Index = xmlTextReader.GetAttribute("idx", null);
					if (!xmlTextReader.IsEmptyElement)
					{
						InternalColor internalColor4 = ImpColor.ReadColor(xmlTextReader);
						drawingShapeStyle.LineRef.InternalColor = internalColor4;
					}
					break;
				}
				case "fillRef":
				{
					XmlTextReader xmlTextReader2 = GetXmlTextReader(xmlElement);
					drawingShapeStyle.FillRef.Index = xmlTextReader2.GetAttribute("idx", null);
					if (!xmlTextReader2.IsEmptyElement)
					{
						InternalColor internalColor3 = ImpColor.ReadColor(xmlTextReader2);
						drawingShapeStyle.FillRef.InternalColor = internalColor3;
					}
					break;
				}
				case "fontRef":
				{
					XmlTextReader xmlTextReader3 = GetXmlTextReader(xmlElement);
					string text2 = xmlTextReader3.GetAttribute("idx", null);
					drawingShapeStyle.FontRef.Index = text2;
					if (!xmlTextReader3.IsEmptyElement)
					{
						InternalColor internalColor2 = ImpColor.ReadColor(xmlTextReader3);
						drawingShapeStyle.FontRef.InternalColor = internalColor2;
					}
					break;
				}
				case "effectRef":
				{
					XmlTextReader xmlTextReader4 = GetXmlTextReader(xmlElement);
					drawingShapeStyle.EffectRef.Index = xmlTextReader4.GetAttribute("idx", null);
					if (!xmlTextReader4.IsEmptyElement)
					{
						InternalColor internalColor = ImpColor.ReadColor(xmlTextReader4);
						drawingShapeStyle.EffectRef.InternalColor = internalColor;
					}
					break;
				}
				case "spPr":
				{
					// The shape properties are written into eStyle.ShapeProperties, and eStyle
					// itself is also handed to Read.
					ImpDrawingSpPr impDrawingSpPr = new ImpDrawingSpPr(eStyle.ShapeProperties, _dataImpWorksheet, _chart, _chartRelMap, false);
					XmlTextReader xmlTextReader6 = GetXmlTextReader(xmlElement);
					impDrawingSpPr.Read(xmlTextReader6, eStyle);
					break;
				}
				case "defRPr":
				{
					XmlTextReader xmlTextReader5 = GetXmlTextReader(xmlElement);
					// Font settings live in a TextOptions held in m_Font; when m_Font is null or a
					// plain Font, a new TextOptions is seeded from m_Font or GetFont() and stored
					// back, so the attributes below build on it.
					TextOptions textOptions = drawingShapeStyle.m_Font as TextOptions;
					if (textOptions == null)
					{
						textOptions = new TextOptions(_chart.Sheets, _chart);
						TextOptions textOptions2 = textOptions;
						Font font;
						if (drawingShapeStyle.m_Font != null)
						{
							font = drawingShapeStyle.m_Font;
						}
						else
						{
							font = drawingShapeStyle.GetFont();
						}
						textOptions2.Copy(font, null);
						drawingShapeStyle.m_Font = textOptions;
					}
					// With no attributes, only the TextOptions creation above takes effect.
					if (!xmlTextReader5.HasAttributes)
					{
						break;
					}
					while (xmlTextReader5.MoveToNextAttribute())
					{
						switch (xmlTextReader5.LocalName)
						{
						case "sz":
							// sz is divided by 100, so sz="1800" gives 18.0; 1000 is the fallback
							// handed to GetIntValue, which would give 10.0.
							textOptions.SetReadDoubleSize((double)xmlTextReader5.GetIntValue(1000) / 100.0);
							break;
						case "b":
							// GetBooleanValue falls back to false, so b and i are always written
							// when present, and they can clear an inherited bold or italic.
							textOptions.IsBold = xmlTextReader5.GetBooleanValue(defaultValue: false);
							break;
						case "i":
							textOptions.IsItalic = xmlTextReader5.GetBooleanValue(defaultValue: false);
							break;
						case "u":
							textOptions.Underline = OpenXMLUtil.FontUnderlineTypeFromTextUnderLineTypeString_Chart(xmlTextReader5.Value0);
							break;
						case "strike":
							// sngStrike sets IsStrikeout and dblStrike sets StrikeType to Double;
							// any other value, such as noStrike, leaves both unchanged.
							if (xmlTextReader5.ValueEquals("sngStrike"))
							{
								textOptions.IsStrikeout = true;
							}
							if (xmlTextReader5.ValueEquals("dblStrike"))
							{
								textOptions.StrikeType = TextStrikeType.Double;
							}
							break;
						case "baseline":
						{
							double num2 = OpenXMLUtil.ParsePercentageTo100000ths(xmlTextReader5.Value0);
							// A parsed value of zero leaves BaseLine as it was.
							if (num2 == 0.0)
							{
								break;
							}
							// The thresholds are in the parsed units: 30000 sets IsSuperscript and
							// BaseLine 30000, -25000 sets IsSubscript, and 5000 sets only
							// BaseLine.
							if (num2 > 10000.0)
							{
								textOptions.IsSuperscript = true;
							}
							else if (num2 < -10000.0)
							{
								textOptions.IsSubscript = true;
							}
							textOptions.BaseLine = (int)num2;
							break;
						}
						case "cap":
							// Values other than small and all leave CapsType unchanged.
							if (xmlTextReader5.ValueEquals("small"))
							{
								textOptions.CapsType = TextCapsType.Small;
							}
							else if (xmlTextReader5.ValueEquals("all"))
							{
								textOptions.CapsType = TextCapsType.All;
							}
							break;
						case "normalizeH":
							// Only true is applied; normalizeH="0" never clears an inherited
							// IsNormalizeHeights.
							if (xmlTextReader5.GetBooleanValue(defaultValue: false))
							{
								textOptions.IsNormalizeHeights = true;
							}
							break;
						case "spc":
							// spc and kern are stored as raw integers with no unit conversion, and
							// fall back to 0.
							textOptions.Spacing = xmlTextReader5.GetIntValue(0);
							break;
						case "kern":
							textOptions.KerningPercentage = xmlTextReader5.GetIntValue(0);
							break;
						}
					}
					// Moves the reader off the last attribute and back onto the element node.
					xmlTextReader5.MoveToElement();
					break;
				}
				}
			}
		}

		/// <summary>
		/// Serializes the element with its subtree to a string and opens a new reader on it. A
		/// single Read places the reader on the element itself, so callers can read its attributes
		/// and IsEmptyElement at once. Whitespace-only text is skipped, and the caller gets the
		/// reader without it being closed here.
		/// </summary>
		[JavaThrows(true)]
		private XmlTextReader GetXmlTextReader(XmlElement elm)
		{
			string outerXml = PalXmlUtil.GetOuterXml(elm, true);
			XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(outerXml, false);
			xmlTextReader.WhitespaceHandling = WhitespaceHandling.None;
			xmlTextReader.Read();
			return xmlTextReader;
		}
	}
}
