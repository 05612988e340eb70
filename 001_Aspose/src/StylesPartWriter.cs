/*
 * Serializes a workbook's formatting data into one XML part: custom number formats, fonts, fills,
 * borders, style and cell format records, named cell styles, differential formats, table, slicer
 * and timeline styles, a 64-entry indexed color palette and extension blocks. WriteContent drives
 * a fixed section order. Fonts come from a FontDeduplicator rebuilt at the start of each
 * WriteContent call, while fills, borders, format records and named styles come from the
 * SharedStringTable2 given to the constructor. Format records refer to fonts through the
 * deduplicator's indexMap, so the font table must exist before any format record is written. The
 * static helpers and WriteStyleBlock can also write single fonts, colors or differential blocks
 * for callers outside WriteContent.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Holds the workbook, export context and style table fixed at construction; only fontTable
/// changes, being replaced on every WriteContent call.
/// </summary>
internal sealed class StylesPartWriter : PartWriterBase
{
	private Workbook workbook;

	/// <summary>
	/// Null until WriteContent runs; WriteFonts writes its fonts list, and WriteFormatRecord turns
	/// a record's font key into the written font index through its indexMap.
	/// </summary>
	internal FontDeduplicator fontTable;

	/// <summary>
	/// Supplies fills, borders, style format records, cell format records and named cell styles;
	/// the same object is handed to each of those section writers.
	/// </summary>
	private SharedStringTable2 styleTable;

	private ExportContext7 context;

	/// <summary>
	/// Fixed part kind constant; it does not depend on the workbook's contents.
	/// </summary>
	internal override int PartKind()
	{
		return 51;
	}

	/// <summary>
	/// The workbook is read from the context here, so the context must already hold it; nothing is
	/// written until WriteContent.
	/// </summary>
	internal StylesPartWriter(ExportContext7 context, SharedStringTable2 styleTable)
	{
		this.context = context;
		workbook = context.Workbook;
		this.styleTable = styleTable;
	}

	internal override void WriteContent(XmlStreamWriter writer)
	{
		// The monitor is checked only twice, between groups of sections, never inside the per-item
		// loops.
		AbstractInterruptMonitor monitor = workbook.ActiveInterruptMonitor;
		// Must run before WriteFonts and before any format record, since both read this table.
		fontTable = FontDeduplicator.BuildFontTable(workbook);
		writer.WriteStandalone(true);
		// Opens the root element; every later section nests inside it until the
		// WriteFullEndElement at the end.
		writer.WriteSimpleElement(StringTable.Get(-301161608));
		// Attributes go on the root start tag, so they are written before the first child element
		// is opened.
		WriteRootAttributes(writer);
		// Fonts, fills and borders are written before the format records whose attributes refer to
		// them by index.
		WriteNumberFormats(writer);
		WriteFonts(writer);
		WriteFills(writer, styleTable);
		WriteBorders(writer, styleTable);
		// On interruption the method returns at once, leaving the later sections and the root end
		// tag unwritten and the writer not flushed.
		if (monitor.IsInterrupted())
		{
			return;
		}
		WriteCellStyleFormats(writer, styleTable);
		WriteCellFormats(writer, styleTable);
		WriteCellStyles(writer, styleTable);
		if (monitor.IsInterrupted())
		{
			return;
		}
		// Differential formats precede table styles, whose elements carry dxf indices.
		WriteDxfs(writer);
		WriteTableStyles(writer);
		WriteColors(writer);
		WriteExtensions(writer);
		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
		writer.Flush();
	}

	/// <summary>
	/// Writes the main namespace from the context's namespace manager, then copies any attributes
	/// kept in the workbook's round-trip data by name and value.
	/// </summary>
	private void WriteRootAttributes(XmlStreamWriter writer)
	{
		writer.WriteEscapedAttribute(StringTable.Get(-301380479), context.NamespaceManager.GetMainNamespace());
		// With no round-trip data, or no stored attribute list, only the namespace attribute is
		// written.
		if (workbook.RoundTripData == null)
		{
			return;
		}
		object obj = workbook.RoundTripData.Items.Get(XmlElementKind.AttrList);
		if (obj == null)
		{
			return;
		}
		// The stored object is cast to ArrayList holding AttributeEntry items; entries are written
		// in stored order with their values escaped.
		foreach (AttributeEntry item in (ArrayList)obj)
		{
			writer.WriteEscapedAttribute(item.Name, item.Value);
		}
	}

	/// <summary>
	/// Writes the extension list in a fixed order: slicer dxfs, slicer styles, timeline dxfs,
	/// timeline styles, then raw extension strings from round-trip data. The two dxf entries are
	/// skipped when empty, but both style entries are always written, so the list is never empty.
	/// </summary>
	private void WriteExtensions(XmlStreamWriter writer)
	{
		writer.WriteSimpleElement(StringTable.Get(-301125070));
		WriteSlicerDxfs(writer);
		WriteSlicerStyles(writer);
		WriteTimelineDxfs(writer);
		WriteTimelineStyles(writer);
		if (workbook.RoundTripData != null)
		{
			List<string> list = (List<string>)workbook.RoundTripData.Items.Get(XmlElementKind.ExtList);
			if (list != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					// Each stored string is written raw, without escaping, so it must already be
					// well-formed markup.
					writer.WriteRawString(list[i]);
				}
			}
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes one extension entry wrapping the timeline dxfs with a count attribute; an empty
	/// collection writes nothing at all. Each dxf goes through WriteStyleBlock with no prefix.
	/// </summary>
	private void WriteTimelineDxfs(XmlStreamWriter writer)
	{
		DxfCollection dxfCollection = workbook.Worksheets.GetTimelineDxfs();
		int count = dxfCollection.Count;
		if (count > 0)
		{
			writer.WriteSimpleElement(StringTable.Get(-301125075));
			writer.WriteAttributeValue(StringTable.Get(-301081109), StringTable.Get(-301161617));
			// Declares the timeline namespace on the extension element so the nested elements can
			// use it.
			writer.WriteAttributeValue(StringTable.Get(-301124615), ConstantsHolder.TimelineNamespace);
			writer.WriteSimpleElement(StringTable.Get(-301162310));
			writer.WriteIntAttribute(StringTable.Get(-301096491), count);
			for (int i = 0; i < count; i++)
			{
				Style style = dxfCollection[i];
				WriteStyleBlock(writer, style, null);
			}
			writer.WriteFullEndElement();
			// The first end tag closes the inner dxf list, the second the extension element.
			writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Unlike WriteTimelineDxfs, this always writes its extension entry with the collection's
	/// default name, even when there are no timeline styles, in which case the inner element has no
	/// children.
	/// </summary>
	private void WriteTimelineStyles(XmlStreamWriter writer)
	{
		TimelineCollection2 timelineStyles = workbook.Worksheets.GetTimelineStyles();
		int num = timelineStyles.Count;
		writer.WriteSimpleElement(StringTable.Get(-301125075));
		writer.WriteAttributeValue(StringTable.Get(-301081109), StringTable.Get(-301162325));
		writer.WriteAttributeValue(StringTable.Get(-301124615), ConstantsHolder.TimelineNamespace);
		writer.WriteSimpleElement(StringTable.Get(-301162362));
		writer.WriteEscapedAttribute(StringTable.Get(-301162259), timelineStyles.GetDefaultSheetName());
		for (int i = 0; i < num; i++)
		{
			WriteTimelineStyle(writer, timelineStyles[i]);
		}
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes one named timeline style; the elements wrapper is left out when the style has no
	/// elements. Each element carries its type name from TimelineConverters and its dxf index.
	/// </summary>
	private void WriteTimelineStyle(XmlStreamWriter writer, CellStyleFormat timelineStyle)
	{
		writer.WriteSimpleElement(StringTable.Get(-301162294));
		writer.WriteEscapedAttribute(StringTable.Get(-301357850), timelineStyle.GetName());
		if (timelineStyle.GetElements().Count > 0)
		{
			writer.WriteSimpleElement(StringTable.Get(-301162446));
			EntryCollection4 elements = timelineStyle.GetElements();
			for (int i = 0; i < elements.Count; i++)
			{
				writer.WriteSimpleElement(StringTable.Get(-301162478));
				writer.WriteAttributeValue(StringTable.Get(-301357884), TimelineConverters.TimelineStyleName(elements[i].GetElementType()));
				// DxfIndex is written without a -1 check, unlike table style elements in
				// WriteTableStyle.
				writer.WriteIntAttribute(StringTable.Get(-301121054), elements[i].DxfIndex);
				writer.WriteFullEndElement();
			}
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Same layout as WriteTimelineDxfs but in the slicer namespace: nothing is written when there
	/// are no slicer dxfs.
	/// </summary>
	private void WriteSlicerDxfs(XmlStreamWriter writer)
	{
		DxfCollection dxfCollection = workbook.Worksheets.GetSlicerDxfs();
		int count = dxfCollection.Count;
		if (count > 0)
		{
			writer.WriteSimpleElement(StringTable.Get(-301125075));
			writer.WriteAttributeValue(StringTable.Get(-301081109), StringTable.Get(-301162381));
			writer.WriteAttributeValue(StringTable.Get(-301125002), ConstantsHolder.SlicerNamespace);
			writer.WriteSimpleElement(StringTable.Get(-301162418));
			writer.WriteIntAttribute(StringTable.Get(-301096491), count);
			for (int i = 0; i < count; i++)
			{
				Style style = dxfCollection[i];
				WriteStyleBlock(writer, style, null);
			}
			writer.WriteFullEndElement();
			writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Always writes the slicer style extension entry with the collection name, even with no slicer
	/// styles.
	/// </summary>
	private void WriteSlicerStyles(XmlStreamWriter writer)
	{
		SlicerCollection2 slicerStyles = workbook.Worksheets.GetSlicerStyles();
		int num = slicerStyles.Count;
		writer.WriteSimpleElement(StringTable.Get(-301125075));
		writer.WriteAttributeValue(StringTable.Get(-301081109), StringTable.Get(-301162049));
		writer.WriteAttributeValue(StringTable.Get(-301125002), ConstantsHolder.SlicerNamespace);
		writer.WriteSimpleElement(StringTable.Get(-301162102));
		writer.WriteEscapedAttribute(StringTable.Get(-301161997), slicerStyles.GetCollectionName());
		for (int i = 0; i < num; i++)
		{
			WriteSlicerStyle(writer, slicerStyles[i]);
		}
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes one named slicer style; the element list is omitted when the rule set is empty, and
	/// each rule writes its type name from SpreadsheetConverter and its dxf index.
	/// </summary>
	private void WriteSlicerStyle(XmlStreamWriter writer, TableStyleWrapper slicerStyle)
	{
		writer.WriteSimpleElement(StringTable.Get(-301162022));
		writer.WriteEscapedAttribute(StringTable.Get(-301357850), slicerStyle.GetName());
		if (slicerStyle.GetRuleSet().Count > 0)
		{
			writer.WriteSimpleElement(StringTable.Get(-301162036));
			ItemCollection elements = slicerStyle.GetRuleSet();
			for (int i = 0; i < elements.Count; i++)
			{
				writer.WriteSimpleElement(StringTable.Get(-301162194));
				writer.WriteAttributeValue(StringTable.Get(-301357884), SpreadsheetConverter.GetSlicerTypeName(elements[i].GetElementType()));
				writer.WriteIntAttribute(StringTable.Get(-301121054), elements[i].DxfIndex);
				writer.WriteFullEndElement();
			}
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Returns without output when the workbook has no table style collection. Otherwise the count
	/// attribute is written even when it is 0, and default table and pivot style names are added
	/// only when non-null.
	/// </summary>
	private void WriteTableStyles(XmlStreamWriter writer)
	{
		TableStyleCollection tableStyles = workbook.Worksheets.GetTableStyleCollection();
		if (tableStyles == null)
		{
			return;
		}
		int count = tableStyles.Count;
		writer.WriteSimpleElement(StringTable.Get(-301162231));
		writer.WriteIntAttribute(StringTable.Get(-301096491), count);
		if (tableStyles.DefaultTableStyleName != null)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301162113), tableStyles.DefaultTableStyleName);
		}
		if (tableStyles.DefaultPivotStyleName != null)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301162137), tableStyles.DefaultPivotStyleName);
		}
		for (int i = 0; i < count; i++)
		{
			TableStyle tableStyle = tableStyles[i];
			WriteTableStyle(tableStyle, writer);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// A style that is not a pivot style gets one raw attribute and a style that is not a table
	/// style gets another, so a style that is neither gets both.
	/// </summary>
	private void WriteTableStyle(TableStyle tableStyle, XmlStreamWriter writer)
	{
		writer.WriteSimpleElement(StringTable.Get(-301162161));
		writer.WriteEscapedAttribute(StringTable.Get(-301357850), tableStyle.Name);
		if (!tableStyle.IsPivotStyle())
		{
			writer.WriteRaw(StringTable.Get(-301160770));
		}
		if (!tableStyle.IsTableStyle())
		{
			writer.WriteRaw(StringTable.Get(-301160787));
		}
		TableStyleElementCollection tableStyleElements = tableStyle.TableStyleElements;
		// A null or empty element collection writes no count and no children, leaving an empty
		// style element.
		if (tableStyleElements != null && tableStyleElements.Count != 0)
		{
			int count = tableStyleElements.Count;
			writer.WriteIntAttribute(StringTable.Get(-301096491), count);
			for (int i = 0; i < count; i++)
			{
				TableStyleElement tableStyleElement = tableStyleElements[i];
				TableStyleElementType type = tableStyleElement.Type;
				// For a pivot style, or any style not usable as a table style, the grand total
				// types are rewritten: GrandTotalColumn is written as LastColumn and GrandTotalRow
				// as TotalRow; plain table styles keep them.
				if (tableStyle.IsPivotStyle() || !tableStyle.IsTableStyle())
				{
					if (type == TableStyleElementType.GrandTotalColumn)
					{
						type = TableStyleElementType.LastColumn;
					}
					else if (type == TableStyleElementType.GrandTotalRow)
					{
						type = TableStyleElementType.TotalRow;
					}
				}
				writer.WriteSimpleElement(StringTable.Get(-301160804));
				writer.WriteAttributeValue(StringTable.Get(-301357884), EnumStringConverter.FormatTableStyleElementType(type));
				// Size 1 is left out as the default; a size of 2 writes the size attribute.
				if (tableStyleElement.Size != 1)
				{
					writer.WriteIntAttribute(StringTable.Get(-301266055), tableStyleElement.Size);
				}
				// A DxfId of -1 means the element has no differential format, so the attribute is
				// omitted.
				if (tableStyleElement.DxfId != -1)
				{
					writer.WriteIntAttribute(StringTable.Get(-301121054), tableStyleElement.DxfId);
				}
				writer.WriteFullEndElement();
			}
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes a colors wrapper containing one indexed color list built from palette entries 0
	/// through 63.
	/// </summary>
	private void WriteColors(XmlStreamWriter writer)
	{
		writer.WriteSimpleElement(StringTable.Get(-301432167));
		writer.WriteSimpleElement(StringTable.Get(-301160828));
		// The end bound is exclusive, so exactly 64 entries are written.
		WriteIndexedColors(writer, 0, 64);
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes one color element per palette index in [start, end); the palette is fetched again on
	/// each iteration.
	/// </summary>
	private void WriteIndexedColors(XmlStreamWriter writer, int start, int end)
	{
		for (int i = start; i < end; i++)
		{
			int color = workbook.Worksheets.GetPalette().Colors[i];
			// The integer color becomes hex text from NumberFormatter, its first two characters
			// are dropped and a string-table prefix is put in front.
			string value = StringTable.Get(-301416388) + NumberFormatter.ToHex(color).Substring(2);
			writer.WriteSimpleElement(StringTable.Get(-301160728));
			writer.WriteAttributeValue(StringTable.Get(-301254818), value);
			writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Writes the worksheet collection's number format list, each entry with its id and escaped
	/// format code; an empty list writes no wrapper element.
	/// </summary>
	private void WriteNumberFormats(XmlStreamWriter writer)
	{
		ArrayList arrayList = workbook.Worksheets.GetNumberFormats();
		if (arrayList.Count != 0)
		{
			writer.WriteSimpleElement(StringTable.Get(-301160743));
			writer.WriteIntAttribute(StringTable.Get(-301096491), arrayList.Count);
			foreach (ByteRecordHolder item in arrayList)
			{
				writer.WriteSimpleElement(StringTable.Get(-301160757));
				writer.WriteIntAttribute(StringTable.Get(-301118764), item.GetId());
				writer.WriteEscapedAttribute(StringTable.Get(-301126849), item.GetFormatCode());
				writer.WriteFullEndElement();
			}
			writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Writes the children of one font, leaving out defaults: flags only when true, underline only
	/// when not None, size only when positive, color only when not automatic, name only when
	/// non-empty, charset only when not 0. The caller must open and close the enclosing font
	/// element and chooses the tag for the name child.
	/// </summary>
	internal static void WriteFont(Font font, XmlStreamWriter writer, string nameElement)
	{
		if (font.IsBold)
		{
			writer.WriteElement(StringTable.Get(-301371544), null);
		}
		if (font.IsItalic)
		{
			writer.WriteElement(StringTable.Get(-301453147), null);
		}
		if (font.Underline != FontUnderlineType.None)
		{
			writer.WriteSimpleElement(StringTable.Get(-301285214));
			writer.WriteAttributeValue(StringTable.Get(-301377566), EnumStringConverter.FormatFontUnderline(font.Underline));
			writer.WriteFullEndElement();
		}
		if (font.IsStrikeout)
		{
			writer.WriteElement(StringTable.Get(-301242212), null);
		}
		// When both flags are set, the superscript value wins because it is assigned last.
		if (font.IsSubscript || font.IsSuperscript)
		{
			string value = null;
			if (font.IsSubscript)
			{
				value = StringTable.Get(-301160762);
			}
			if (font.IsSuperscript)
			{
				value = StringTable.Get(-301160906);
			}
			writer.WriteSimpleElement(StringTable.Get(-301160924));
			writer.WriteAttributeValue(StringTable.Get(-301377566), value);
			writer.WriteFullEndElement();
		}
		if (font.Size > 0)
		{
			writer.WriteSimpleElement(StringTable.Get(-301129556));
			// Size is tested as positive, but the written text comes from DoubleSize.
			writer.WriteAttributeValue(StringTable.Get(-301377566), EnumStringConverter.ToText(font.DoubleSize));
			writer.WriteFullEndElement();
		}
		// Both Automatic and AutomaticIndex colors are skipped, so only explicit colors appear in
		// the full font.
		ColorType colorType = font.GetCellColor().GetColorType();
		if (colorType != ColorType.Automatic && colorType != ColorType.AutomaticIndex)
		{
			WriteColor(writer, font.GetCellColor(), StringTable.Get(-301351487));
		}
		if (font.Name != null && font.Name != string.Empty)
		{
			writer.WriteSimpleElement(nameElement);
			writer.WriteEscapedAttribute(StringTable.Get(-301377566), font.Name);
			writer.WriteFullEndElement();
		}
		// Family is written for every font, with no default check.
		writer.WriteSimpleElement(StringTable.Get(-301330858));
		writer.WriteEscapedAttribute(StringTable.Get(-301377566), EnumStringConverter.ToText(font.GetFamily()));
		writer.WriteFullEndElement();
		if (font.Charset != 0)
		{
			writer.WriteSimpleElement(StringTable.Get(-301426256));
			writer.WriteIntAttribute(StringTable.Get(-301377566), font.Charset);
			writer.WriteFullEndElement();
		}
		if (font.GetScheme() != null)
		{
			writer.WriteSimpleElement(StringTable.Get(-301425645));
			writer.WriteAttributeValue(StringTable.Get(-301377566), font.GetScheme());
			writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Writes every font in the deduplicated table in list order; the count attribute equals the
	/// list length.
	/// </summary>
	private void WriteFonts(XmlStreamWriter writer)
	{
		ArrayList fonts = fontTable.fonts;
		writer.WriteSimpleElement(StringTable.Get(-301160940));
		writer.WriteIntAttribute(StringTable.Get(-301096491), fonts.Count);
		foreach (Font item in fonts)
		{
			writer.WriteSimpleElement(StringTable.Get(-301207661));
			WriteFont(item, writer, StringTable.Get(-301357850));
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes every fill from the style table in list order; the wrapper and count are written even
	/// when the list is empty.
	/// </summary>
	private void WriteFills(XmlStreamWriter writer, SharedStringTable2 table)
	{
		ArrayList fills = table.Fills;
		writer.WriteSimpleElement(StringTable.Get(-301160960));
		writer.WriteIntAttribute(StringTable.Get(-301096491), fills.Count);
		foreach (FillDefinition item in fills)
		{
			WriteFill(writer, item);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// A gradient takes priority and the pattern is ignored when Gradient is set. Pattern fills
	/// have three shapes: one pattern type writes only a raw attribute; a second writes a raw
	/// attribute, the foreground color and a background element with fixed raw content; any other
	/// type writes the type plus whichever of its two colors are not automatic.
	/// </summary>
	private void WriteFill(XmlStreamWriter writer, FillDefinition fill)
	{
		writer.WriteSimpleElement(StringTable.Get(-301252996));
		if (fill.Gradient != null)
		{
			WriteGradientFill(writer, fill);
		}
		else
		{
			writer.WriteSimpleElement(StringTable.Get(-301160836));
			string patternType = fill.Pattern.PatternType;
			if (patternType == StringTable.Get(-301365065))
			{
				writer.WriteRaw(StringTable.Get(-301160862));
			}
			else if (patternType == StringTable.Get(-301364864))
			{
				writer.WriteRaw(StringTable.Get(-301160888));
				WriteColor(writer, fill.Pattern.ForegroundColor, StringTable.Get(-301160523));
				// In this branch the background element has fixed raw content and does not read
				// the fill's background color.
				writer.WriteSimpleElement(StringTable.Get(-301160537));
				writer.WriteRaw(StringTable.Get(-301160559));
				writer.WriteFullEndElement();
			}
			else
			{
				writer.WriteAttributeValue(StringTable.Get(-301160571), fill.Pattern.PatternType);
				if (!fill.Pattern.ForegroundColor.IsAutomatic())
				{
					WriteColor(writer, fill.Pattern.ForegroundColor, StringTable.Get(-301160523));
				}
				if (!fill.Pattern.BackgroundColor.IsAutomatic())
				{
					WriteColor(writer, fill.Pattern.BackgroundColor, StringTable.Get(-301160537));
				}
			}
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the gradient element, leaving out an angle of 0 and focus or center values of exactly
	/// 0.0, then one stop per position with its color.
	/// </summary>
	private void WriteGradientFill(XmlStreamWriter writer, FillDefinition fill)
	{
		GradientData gradient = fill.Gradient;
		writer.WriteSimpleElement(StringTable.Get(-301160469));
		if (gradient.Angle != 0)
		{
			writer.WriteIntAttribute(StringTable.Get(-301160488), gradient.Angle);
		}
		if (gradient.ShapeType != null)
		{
			writer.WriteAttributeValue(StringTable.Get(-301357884), gradient.ShapeType);
		}
		if (gradient.FocusX != 0.0)
		{
			writer.WriteAttributeValue(StringTable.Get(-301364575), NumberFormatter.FormatDouble(gradient.FocusX));
		}
		if (gradient.FocusY != 0.0)
		{
			writer.WriteAttributeValue(StringTable.Get(-301364588), NumberFormatter.FormatDouble(gradient.FocusY));
		}
		if (gradient.CenterX != 0.0)
		{
			writer.WriteAttributeValue(StringTable.Get(-301364578), NumberFormatter.FormatDouble(gradient.CenterX));
		}
		if (gradient.CenterY != 0.0)
		{
			writer.WriteAttributeValue(StringTable.Get(-301364608), NumberFormatter.FormatDouble(gradient.CenterY));
		}
		// StopColors is indexed with the same i, so it must have at least as many entries as
		// StopPositions.
		if (gradient.StopPositions != null)
		{
			for (int i = 0; i < gradient.StopPositions.Length; i++)
			{
				writer.WriteSimpleElement(StringTable.Get(-301363937));
				writer.WriteAttributeValue(StringTable.Get(-301261223), NumberFormatter.FormatDouble(gradient.StopPositions[i]));
				WriteColor(writer, gradient.StopColors[i], StringTable.Get(-301351487));
				writer.WriteFullEndElement();
			}
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Each border writes optional raw diagonal flags, then its sides in left, right, top, bottom,
	/// diagonal order; null sides are skipped inside WriteBorderSide.
	/// </summary>
	private void WriteBorders(XmlStreamWriter writer, SharedStringTable2 table)
	{
		ArrayList borders = table.Borders;
		writer.WriteSimpleElement(StringTable.Get(-301160501));
		writer.WriteIntAttribute(StringTable.Get(-301096491), borders.Count);
		foreach (BorderDefinition item in borders)
		{
			writer.WriteSimpleElement(StringTable.Get(-301252881));
			if (item.DiagonalUp)
			{
				writer.WriteRaw(StringTable.Get(-301160507));
			}
			if (item.DiagonalDown)
			{
				writer.WriteRaw(StringTable.Get(-301160657));
			}
			WriteBorderSide(writer, item.Left, StringTable.Get(-301364575));
			WriteBorderSide(writer, item.Right, StringTable.Get(-301364588));
			WriteBorderSide(writer, item.Top, StringTable.Get(-301364578));
			WriteBorderSide(writer, item.Bottom, StringTable.Get(-301364608));
			WriteBorderSide(writer, item.Diagonal, StringTable.Get(-301160681));
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Each named style writes its escaped Text, its StartIndex, a raw flag when IsMarked, and
	/// EndIndex unless it is -1.
	/// </summary>
	private void WriteCellStyles(XmlStreamWriter writer, SharedStringTable2 table)
	{
		ArrayList cellStyles = table.CellStyles;
		writer.WriteSimpleElement(StringTable.Get(-301160704));
		writer.WriteIntAttribute(StringTable.Get(-301096491), cellStyles.Count);
		foreach (ScanState item in cellStyles)
		{
			writer.WriteSimpleElement(StringTable.Get(-301160585));
			writer.WriteEscapedAttribute(StringTable.Get(-301357850), item.Text);
			writer.WriteIntAttribute(StringTable.Get(-301160601), item.StartIndex);
			if (item.IsMarked)
			{
				writer.WriteRaw(StringTable.Get(-301160612));
			}
			if (item.EndIndex != -1)
			{
				writer.WriteIntAttribute(StringTable.Get(-301160638), item.EndIndex);
			}
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Style format records and cell format records share WriteFormatRecord; the two writers differ
	/// only in wrapper element and source list.
	/// </summary>
	private void WriteCellStyleFormats(XmlStreamWriter writer, SharedStringTable2 table)
	{
		ArrayList styleFormats = table.StyleFormats;
		writer.WriteSimpleElement(StringTable.Get(-301161294));
		writer.WriteIntAttribute(StringTable.Get(-301096491), styleFormats.Count);
		foreach (FormatState item in styleFormats)
		{
			WriteFormatRecord(writer, item);
		}
		writer.WriteFullEndElement();
	}

	private void WriteCellFormats(XmlStreamWriter writer, SharedStringTable2 table)
	{
		ArrayList cellFormats = table.CellFormats;
		writer.WriteSimpleElement(StringTable.Get(-301161305));
		writer.WriteIntAttribute(StringTable.Get(-301096491), cellFormats.Count);
		foreach (FormatState item in cellFormats)
		{
			WriteFormatRecord(writer, item);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Two-argument form: an automatic color, unless of type AutomaticIndex, writes nothing.
	/// </summary>
	internal static void WriteColor(XmlStreamWriter writer, CellColor2 color, string elementName)
	{
		WriteColor(writer, color, elementName, false);
	}

	/// <summary>
	/// With writeAutomatic set, an automatic color writes an element with one fixed raw attribute
	/// instead of being skipped. AutomaticIndex colors bypass that branch and are written like
	/// indexed ones.
	/// </summary>
	private static void WriteColor(XmlStreamWriter writer, CellColor2 color, string elementName, bool writeAutomatic)
	{
		if (color.IsAutomatic() && color.GetColorType() != ColorType.AutomaticIndex)
		{
			if (writeAutomatic)
			{
				writer.WriteSimpleElement(elementName);
				writer.WriteRaw(StringTable.Get(-301161327));
				writer.WriteFullEndElement();
			}
			return;
		}
		string value = null;
		string value2 = null;
		// IndexedColor and AutomaticIndex write the index as text, RGB writes a prefixed hex
		// string, and Theme writes the theme index, each under its own attribute name.
		switch (color.GetColorType())
		{
		case ColorType.AutomaticIndex:
		case ColorType.IndexedColor:
			value = StringTable.Get(-301161343);
			value2 = EnumStringConverter.IntToString(color.GetIndexedValue());
			break;
		case ColorType.RGB:
			value = StringTable.Get(-301254818);
			// For RGB the stored integer is treated as packed ARGB by Color.FromArgb before being
			// converted to hex.
			value2 = StringTable.Get(-301367592) + EnumStringConverter.ColorToHex(Color.FromArgb(color.GetIndexedValue()));
			break;
		case ColorType.Theme:
			value = StringTable.Get(-301161229);
			value2 = EnumStringConverter.IntToString(color.GetIndexedValue());
			break;
		}
		writer.WriteSimpleElement(elementName);
		writer.WriteAttributeValue(value, value2);
		// A tint of exactly 0.0 is omitted; any other value is appended as text.
		if (color.GetTint() != 0.0)
		{
			writer.WriteAttributeValue(StringTable.Get(-301160389), EnumStringConverter.ToText(color.GetTint()));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// A null side writes nothing. The style attribute is written unless the line style is null or
	/// equals one particular string-table value; the color is written when not automatic, and a
	/// non-automatic-free side with a written line style gets a fixed raw child string instead.
	/// </summary>
	private void WriteBorderSide(XmlStreamWriter writer, FontSchemeDefinition side, string elementName)
	{
		if (side == null)
		{
			return;
		}
		writer.WriteSimpleElement(elementName);
		if (side.LineStyle != null && side.LineStyle != StringTable.Get(-301365065))
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301208447), side.LineStyle);
		}
		if (!side.Color.IsAutomatic())
		{
			WriteColor(writer, side.Color, StringTable.Get(-301351487));
		}
		else if (side.LineStyle != null && side.LineStyle != StringTable.Get(-301365065))
		{
			writer.WriteRawString(StringTable.Get(-301161233));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes one format record. Top is written as the number format id, with -1 replaced by a
	/// string-table value; Left is looked up in the font table; Bottom and BorderIndex are written
	/// unless -1. IsLocked decides between writing ParentIndex with a raw attribute per applied
	/// part, or a raw attribute per part that is not applied.
	/// </summary>
	private void WriteFormatRecord(XmlStreamWriter writer, FormatState record)
	{
		writer.WriteSimpleElement(StringTable.Get(-301161257));
		string value = EnumStringConverter.IntToString(record.Top);
		if (record.Top == -1)
		{
			value = StringTable.Get(-301355666);
		}
		writer.WriteAttributeValue(StringTable.Get(-301118764), value);
		// A font key missing from indexMap writes no font attribute at all.
		if (fontTable.indexMap.ContainsKey(record.Left))
		{
			int fontIndex = (int)fontTable.indexMap[record.Left];
			writer.WriteIntAttribute(StringTable.Get(-301159377), fontIndex);
		}
		if (record.Bottom != -1)
		{
			writer.WriteIntAttribute(StringTable.Get(-301161266), record.Bottom);
		}
		if (record.BorderIndex != -1)
		{
			writer.WriteIntAttribute(StringTable.Get(-301161415), record.BorderIndex);
		}
		if (record.IsLocked)
		{
			writer.WriteIntAttribute(StringTable.Get(-301160601), record.ParentIndex);
		}
		if (record.IsLocked)
		{
			Style cellStyle = record.CellStyle;
			if (cellStyle.IsNumberFormatApplied)
			{
				writer.WriteRaw(StringTable.Get(-301161430));
			}
			if (cellStyle.IsFontApplied)
			{
				writer.WriteRaw(StringTable.Get(-301161451));
			}
			if (cellStyle.IsFillApplied)
			{
				writer.WriteRaw(StringTable.Get(-301161352));
			}
			if (cellStyle.IsBorderApplied)
			{
				writer.WriteRaw(StringTable.Get(-301161373));
			}
			if (cellStyle.IsAlignmentApplied)
			{
				writer.WriteRaw(StringTable.Get(-301161388));
			}
			if (cellStyle.IsProtectionApplied)
			{
				writer.WriteRaw(StringTable.Get(-301161038));
			}
		}
		else
		{
			Style cellStyle2 = record.CellStyle;
			if (!cellStyle2.IsNumberFormatApplied)
			{
				writer.WriteRaw(StringTable.Get(-301161057));
			}
			if (!cellStyle2.IsFontApplied)
			{
				writer.WriteRaw(StringTable.Get(-301160966));
			}
			if (!cellStyle2.IsFillApplied)
			{
				writer.WriteRaw(StringTable.Get(-301160979));
			}
			if (!cellStyle2.IsBorderApplied)
			{
				writer.WriteRaw(StringTable.Get(-301161008));
			}
			if (!cellStyle2.IsAlignmentApplied)
			{
				writer.WriteRaw(StringTable.Get(-301161159));
			}
			if (!cellStyle2.IsProtectionApplied)
			{
				writer.WriteRaw(StringTable.Get(-301161177));
			}
		}
		if (record.IsHidden)
		{
			writer.WriteRaw(StringTable.Get(-301161204));
		}
		// Pattern holds alignment settings and Shading holds protection; both are written with
		// writeAll false, so only non-default values appear.
		if (record.Pattern != null)
		{
			WriteAlignment(writer, record.Pattern, false);
		}
		if (record.Shading != null)
		{
			WriteProtection(writer, record.Shading, false);
		}
		// Any TypeId other than -1 adds a nested extension block carrying that integer.
		if (record.TypeId != -1)
		{
			WriteFormatExtension(writer, record.TypeId);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes three nested elements: an extension list, one extension with two fixed attributes,
	/// and an inner element whose attribute holds the value formatted by NumberFormatter.
	/// </summary>
	private void WriteFormatExtension(XmlStreamWriter writer, int value)
	{
		writer.WriteSimpleElement(StringTable.Get(-301125070));
		writer.WriteSimpleElement(StringTable.Get(-301125075));
		writer.WriteEscapedAttribute(StringTable.Get(-301081109), StringTable.Get(-301161099));
		writer.WriteEscapedAttribute(StringTable.Get(-301161152), StringTable.Get(-301133102));
		writer.WriteSimpleElement(StringTable.Get(-301155657));
		writer.WriteEscapedAttribute(StringTable.Get(-301453147), NumberFormatter.FormatInt(value));
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Differential alignment: writes only attributes whose StyleModifyFlag is set, and horizontal
	/// and vertical also need a non-null value. Rotation and indent are written even when 0 if
	/// flagged, and wrap and shrink choose between two string-table values from the style's
	/// booleans.
	/// </summary>
	private void WriteAlignmentDifference(XmlStreamWriter writer, AlignmentSettings2 alignment, Style style)
	{
		writer.WriteSimpleElement(StringTable.Get(-301321593));
		if (alignment.HorizontalAlignment != null && style.IsModified(StyleModifyFlag.HorizontalAlignment))
		{
			writer.WriteAttributeValue(StringTable.Get(-301364521), alignment.HorizontalAlignment);
		}
		if (alignment.VerticalAlignment != null && style.IsModified(StyleModifyFlag.VerticalAlignment))
		{
			writer.WriteAttributeValue(StringTable.Get(-301364538), alignment.VerticalAlignment);
		}
		if (style.IsModified(StyleModifyFlag.Rotation))
		{
			writer.WriteIntAttribute(StringTable.Get(-301155681), alignment.GetRotation());
		}
		if (style.IsModified(StyleModifyFlag.WrapText))
		{
			writer.WriteAttributeValue(StringTable.Get(-301155700), style.IsTextWrapped ? StringTable.Get(-301362082) : StringTable.Get(-301355666));
		}
		if (style.IsModified(StyleModifyFlag.Indent))
		{
			writer.WriteIntAttribute(StringTable.Get(-301113447), alignment.GetIndent());
		}
		if (style.IsModified(StyleModifyFlag.RelativeIndent))
		{
			writer.WriteIntAttribute(StringTable.Get(-301155587), alignment.RelativeIndent);
		}
		if (style.IsModified(StyleModifyFlag.ShrinkToFit))
		{
			writer.WriteAttributeValue(StringTable.Get(-301155616), style.ShrinkToFit ? StringTable.Get(-301362082) : StringTable.Get(-301355666));
		}
		if (style.IsModified(StyleModifyFlag.TextDirection))
		{
			writer.WriteAttributeValue(StringTable.Get(-301155626), EnumStringConverter.FormatTextDirectionLenient(alignment.GetTextDirection()));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// With writeAll false, defaults are left out: one particular horizontal value, one particular
	/// vertical value, rotation and indent of 0 or less, text direction 0, and unset wrap and
	/// shrink flags. JustifyLastLine is checked only when a horizontal value exists.
	/// </summary>
	private void WriteAlignment(XmlStreamWriter writer, AlignmentSettings2 alignment, bool writeAll)
	{
		writer.WriteSimpleElement(StringTable.Get(-301321593));
		if (alignment.HorizontalAlignment != null)
		{
			if (writeAll || alignment.HorizontalAlignment != StringTable.Get(-301253118))
			{
				writer.WriteAttributeValue(StringTable.Get(-301364521), alignment.HorizontalAlignment);
			}
			if (alignment.JustifyLastLine)
			{
				writer.WriteRaw(StringTable.Get(-301155781));
			}
		}
		if (alignment.VerticalAlignment != null && (writeAll || alignment.VerticalAlignment != StringTable.Get(-301364608)))
		{
			writer.WriteAttributeValue(StringTable.Get(-301364538), alignment.VerticalAlignment);
		}
		if (writeAll || alignment.GetRotation() > 0)
		{
			writer.WriteIntAttribute(StringTable.Get(-301155681), alignment.GetRotation());
		}
		if (writeAll || alignment.IsWrapped())
		{
			writer.WriteRaw(StringTable.Get(-301155808));
		}
		if (writeAll || alignment.GetIndent() > 0)
		{
			writer.WriteIntAttribute(StringTable.Get(-301113447), alignment.GetIndent());
		}
		if (writeAll || alignment.IsShrinkToFit())
		{
			writer.WriteRaw(StringTable.Get(-301155820));
		}
		if (writeAll || alignment.GetTextDirection() != 0)
		{
			writer.WriteAttributeValue(StringTable.Get(-301155626), EnumStringConverter.FormatTextDirectionLenient(alignment.GetTextDirection()));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// A null protection writes nothing. With writeAll both raw attributes are written whatever the
	/// values; otherwise the first appears only when hidden and the second only when not locked.
	/// </summary>
	private void WriteProtection(XmlStreamWriter writer, FontFamilyInfo protection, bool writeAll)
	{
		if (protection == null)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.Get(-301155715));
		if (writeAll || protection.IsHidden)
		{
			writer.WriteRaw(StringTable.Get(-301160612));
		}
		if (writeAll || !protection.IsLocked)
		{
			writer.WriteRaw(StringTable.Get(-301155732));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the workbook-level dxfs through WriteStyleBlock with no prefix; an empty collection
	/// writes no wrapper.
	/// </summary>
	private void WriteDxfs(XmlStreamWriter writer)
	{
		DxfCollection dxfs = workbook.Worksheets.Dxfs;
		int count = dxfs.Count;
		if (count != 0)
		{
			writer.WriteSimpleElement(StringTable.Get(-301116396));
			writer.WriteIntAttribute(StringTable.Get(-301096491), count);
			for (int i = 0; i < dxfs.Count; i++)
			{
				Style style = dxfs[i];
				WriteStyleBlock(writer, style, null);
			}
			writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Differential form of WriteFont: each property is written only when its modify flag is set.
	/// For bold, italic and strikeout, a false value is written explicitly with the same
	/// string-table value WriteAlignmentDifference uses for a false flag, instead of being omitted.
	/// A flagged script with neither subscript nor superscript set writes nothing.
	/// </summary>
	internal static void WriteFontDifference(Style style, Font font, XmlStreamWriter writer, string nameElement)
	{
		if (style.IsModified(StyleModifyFlag.FontWeight))
		{
			if (font.IsBold)
			{
				writer.WriteElement(StringTable.Get(-301371544), null);
			}
			else
			{
				WriteValueElement(writer, StringTable.Get(-301371544), StringTable.Get(-301355666));
			}
		}
		if (style.IsModified(StyleModifyFlag.FontItalic))
		{
			if (font.IsItalic)
			{
				writer.WriteElement(StringTable.Get(-301453147), null);
			}
			else
			{
				WriteValueElement(writer, StringTable.Get(-301453147), StringTable.Get(-301355666));
			}
		}
		if (style.IsModified(StyleModifyFlag.FontUnderline))
		{
			WriteValueElement(writer, StringTable.Get(-301285214), EnumStringConverter.FormatFontUnderline(font.Underline));
		}
		if (style.IsModified(StyleModifyFlag.FontStrike))
		{
			if (font.IsStrikeout)
			{
				writer.WriteElement(StringTable.Get(-301242212), null);
			}
			else
			{
				WriteValueElement(writer, StringTable.Get(-301242212), StringTable.Get(-301355666));
			}
		}
		if (style.IsModified(StyleModifyFlag.FontScript) && (font.IsSubscript || font.IsSuperscript))
		{
			string value = null;
			if (font.IsSubscript)
			{
				value = StringTable.Get(-301160762);
			}
			if (font.IsSuperscript)
			{
				value = StringTable.Get(-301160906);
			}
			writer.WriteSimpleElement(StringTable.Get(-301160924));
			writer.WriteAttributeValue(StringTable.Get(-301377566), value);
			writer.WriteFullEndElement();
		}
		if (style.IsModified(StyleModifyFlag.FontSize))
		{
			// Unlike WriteFont, size here is the integer Size formatted by NumberFormatter.
			WriteValueElement(writer, StringTable.Get(-301129556), NumberFormatter.FormatInt(font.Size));
		}
		if (style.IsModified(StyleModifyFlag.FontName) && font.Name != null)
		{
			writer.WriteSimpleElement(nameElement);
			writer.WriteEscapedAttribute(StringTable.Get(-301377566), font.Name);
			writer.WriteFullEndElement();
		}
		if (style.IsModified(StyleModifyFlag.FontFamily))
		{
			WriteValueElement(writer, StringTable.Get(-301330858), NumberFormatter.FormatInt(font.GetFamily()));
		}
		if (style.IsModified(StyleModifyFlag.FontColor))
		{
			// writeAutomatic is true, so a flagged automatic color still writes an element.
			WriteColor(writer, font.GetCellColor(), StringTable.Get(-301351487), true);
		}
	}

	/// <summary>
	/// Writes an element whose only attribute is the value attribute used by WriteFont's children.
	/// </summary>
	private static void WriteValueElement(XmlStreamWriter writer, string elementName, string value)
	{
		writer.WriteSimpleElement(elementName);
		writer.WriteAttributeValue(StringTable.Get(-301377566), value);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// A gradient is written in full; otherwise the pattern type and each color are written only
	/// when flagged. The colors use the two-argument WriteColor, so a flagged automatic color
	/// writes nothing.
	/// </summary>
	private void WriteFillDifference(Style style, XmlStreamWriter writer, FillDefinition fill)
	{
		writer.WriteSimpleElement(StringTable.Get(-301252996));
		if (fill.Gradient != null)
		{
			WriteGradientFill(writer, fill);
		}
		else
		{
			writer.WriteSimpleElement(StringTable.Get(-301160836));
			if (style.IsModified(StyleModifyFlag.Pattern))
			{
				writer.WriteEscapedAttribute(StringTable.Get(-301160571), fill.Pattern.PatternType);
			}
			if (style.IsModified(StyleModifyFlag.ForegroundColor))
			{
				WriteColor(writer, fill.Pattern.ForegroundColor, StringTable.Get(-301160523));
			}
			if (style.IsModified(StyleModifyFlag.BackgroundColor))
			{
				WriteColor(writer, fill.Pattern.BackgroundColor, StringTable.Get(-301160537));
			}
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// With a prefix, the element name is the prefix joined to a string-table suffix; with null, a
	/// fixed name is used. Every call in this class passes null.
	/// </summary>
	internal void WriteStyleBlock(XmlStreamWriter writer, Style style, string prefix)
	{
		if (prefix != null)
		{
			writer.WriteSimpleElement(prefix + StringTable.Get(-301155758));
		}
		else
		{
			writer.WriteSimpleElement(StringTable.Get(-301117342));
		}
		WriteStyleProperties(writer, style);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes a wrapper holding only the style's number format, under a different element name than
	/// WriteStyleProperties uses; the wrapper is empty when the number format flag is unset.
	/// </summary>
	internal void WriteStyleDefinition(XmlStreamWriter writer, Style style)
	{
		writer.WriteSimpleElement(StringTable.Get(-301155761));
		WriteNumberFormat(writer, style, StringTable.Get(-301155397), true);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes nothing unless the NumberFormat flag is set and the index is not -1. With
	/// mapBuiltinId, MapNumberFormatId translates the index, and a result of -1 falls back to the
	/// raw index.
	/// </summary>
	private void WriteNumberFormat(XmlStreamWriter writer, Style style, string elementName, bool mapBuiltinId)
	{
		if (!style.IsModified(StyleModifyFlag.NumberFormat))
		{
			return;
		}
		int num = style.GetNumberFormatIndex();
		if (num != -1)
		{
			writer.WriteSimpleElement(elementName);
			if (mapBuiltinId)
			{
				int value = DxfCollection.MapNumberFormatId(num);
				writer.WriteIntAttribute(StringTable.Get(-301118764), (value == -1) ? num : value);
			}
			else
			{
				writer.WriteIntAttribute(StringTable.Get(-301118764), num);
			}
			string text = style.GetCustomFormatString();
			if (text == null || text.Length == 0)
			{
				// Without a custom string, indices below 59 take their text from the workbook's
				// built-in formats and 59 or above write an empty code; index 14 writes built-in
				// format 14's text, index 60 writes an empty string.
				text = ((num >= 59) ? string.Empty : workbook.Settings.GetBuiltinNumberFormats().GetFormat(num));
			}
			writer.WriteEscapedAttribute(StringTable.Get(-301126849), text);
			writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Writes the body of one differential block in a fixed order: font, number format, fill,
	/// alignment, border, protection, each only when the style's flags call for it.
	/// </summary>
	internal void WriteStyleProperties(XmlStreamWriter writer, Style style)
	{
		// Needs both an explicitly set font and the Font flag; a flagged font that was never set
		// is skipped.
		if (style.GetFontIfSet() != null && style.IsModified(StyleModifyFlag.Font))
		{
			writer.WriteSimpleElement(StringTable.Get(-301207661));
			WriteFontDifference(style, style.Font, writer, StringTable.Get(-301357850));
			writer.WriteFullEndElement();
		}
		WriteNumberFormat(writer, style, StringTable.Get(-301160757), true);
		// Any of the three pattern flags, or a gradient, makes a fill element; the fill is rebuilt
		// from the style each time.
		if (style.IsModified(StyleModifyFlag.Pattern) || style.IsModified(StyleModifyFlag.ForegroundColor) || style.IsModified(StyleModifyFlag.BackgroundColor) || style.IsGradient)
		{
			FillDefinition fill = FillDefinition.FromStyle(style, true);
			WriteFillDifference(style, writer, fill);
		}
		if (style.IsModified(StyleModifyFlag.AlignmentSettings))
		{
			// Create can return null, in which case no alignment element is written.
			AlignmentSettings2 alignment = AlignmentSettings2.Create(style, null);
			if (alignment != null)
			{
				WriteAlignmentDifference(writer, alignment, style);
			}
		}
		// The border element is written whenever a borders object exists, even with the Borders
		// flag unset, in which case it can hold only vertical and horizontal sides or be empty.
		if (style.GetBordersIfSet() != null)
		{
			BorderDefinition border = BorderDefinition.FromStyle(style);
			writer.WriteSimpleElement(StringTable.Get(-301252881));
			if (style.IsModified(StyleModifyFlag.Borders))
			{
				// A flagged Diagonal without its DiagonalUp or DiagonalDown flag writes the
				// matching raw attribute.
				if (style.IsModified(StyleModifyFlag.Diagonal) && !style.IsModified(StyleModifyFlag.DiagonalUpBorder))
				{
					writer.WriteRaw(StringTable.Get(-301155404));
				}
				if (style.IsModified(StyleModifyFlag.Diagonal) && !style.IsModified(StyleModifyFlag.DiagonalDownBorder))
				{
					writer.WriteRaw(StringTable.Get(-301155426));
				}
				if (!style.Borders.IsOutline)
				{
					writer.WriteRaw(StringTable.Get(-301155450));
				}
				if (style.IsModified(StyleModifyFlag.LeftBorder))
				{
					WriteBorderSide(writer, border.Left, StringTable.Get(-301364575));
				}
				if (style.IsModified(StyleModifyFlag.RightBorder))
				{
					WriteBorderSide(writer, border.Right, StringTable.Get(-301364588));
				}
				if (style.IsModified(StyleModifyFlag.TopBorder))
				{
					WriteBorderSide(writer, border.Top, StringTable.Get(-301364578));
				}
				if (style.IsModified(StyleModifyFlag.BottomBorder))
				{
					WriteBorderSide(writer, border.Bottom, StringTable.Get(-301364608));
				}
				// The diagonal side is written when any one of the three diagonal flags is set.
				if (style.IsModified(StyleModifyFlag.Diagonal) || style.IsModified(StyleModifyFlag.DiagonalDownBorder) || style.IsModified(StyleModifyFlag.DiagonalUpBorder))
				{
					WriteBorderSide(writer, border.Diagonal, StringTable.Get(-301160681));
				}
			}
			// Vertical and horizontal sides are written whenever present, independent of the
			// Borders flag.
			if (border.Vertical != null)
			{
				WriteBorderSide(writer, border.Vertical, StringTable.Get(-301364538));
			}
			if (border.Horizontal != null)
			{
				WriteBorderSide(writer, border.Horizontal, StringTable.Get(-301364521));
			}
			writer.WriteFullEndElement();
		}
		if (style.IsModified(StyleModifyFlag.Locked))
		{
			// Protection is written with writeAll true, so both of its attributes appear whenever
			// Locked is flagged.
			FontFamilyInfo protection = FontFamilyInfo.FromStyle(style);
			WriteProtection(writer, protection, true);
		}
	}
}
