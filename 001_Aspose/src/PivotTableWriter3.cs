/*
 * Writes one pivot table as a tree of XML elements with record-style names. WriteContent opens
 * BrtBeginPivotTableDefinition and writes its attributes. It then calls helpers in a fixed order:
 * location, fields, row and column items, page and data fields, formats, conditional formats,
 * cache links, style, filters, field index lists and future-record blocks. Each helper opens
 * elements with WriteSimpleElement and closes each with WriteFullEndElement, so every helper
 * leaves the nesting balanced. The three fields set by the constructor are only read. Most
 * attributes are written only when they differ from a default, and many helpers write nothing for
 * a null or empty source.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Aspose.Cells;
using Aspose.Cells.Pivot;

/// <summary>
/// One instance writes one pivot table through the WriteContent override of PartWriterBase. The
/// instance keeps no state beyond the three fields below.
/// </summary>
internal sealed class PivotTableWriter3 : PartWriterBase
{
	/// <summary>
	/// Export context for the whole write. In this class it only supplies the value of the
	/// definition element's first "indent" attribute, through context.caor.abjl().
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private ExportContext7 context;

	/// <summary>
	/// The pivot table being written. Every helper reads its collections, flags and formatting info
	/// (cgpd) from here.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private PivotTable pivotTable;

	/// <summary>
	/// Written verbatim as the "cacheId" attribute of the definition element. No formatting or
	/// validation is applied to it here.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string cacheId;

	/// <summary>
	/// Stores the three references as given, with no null checks. A null pivotTable fails on the
	/// first access inside WriteContent.
	/// </summary>
	internal PivotTableWriter3(ExportContext7 context, PivotTable pivotTable, string cacheId)
	{
		this.context = context;
		this.pivotTable = pivotTable;
		this.cacheId = cacheId;
	}

	/// <summary>
	/// Writes the whole definition in one pass. The order of the helper calls below is the order of
	/// the child elements in the output, so moving a call reorders the output.
	/// </summary>
	internal override void WriteContent(XmlStreamWriter writer)
	{
		// When this condition holds, nothing is written at all: no standalone marker, no element
		// and no Flush.
		if (pivotTable.cgqy().cisg.aocx())
			return;

		writer.WriteStandalone(true);
		writer.WriteSimpleElement("BrtBeginPivotTableDefinition");
		// This "indent" value comes from the export context. WriteDefinitionAttributes may add its
		// own "indent" of "0" later, depending on a formatting flag.
		writer.WriteEscapedAttribute("indent", context.caor.abjl());

		// Only a pivot table with a non-null cgpy gets these four attributes. The last one carries
		// cgpy after conversion by Base64Helper2.bvvb.
		if (pivotTable.cgpy != null)
		{
			writer.WriteEscapedAttribute("DataCaption", "");
			writer.WriteEscapedAttribute("errorCaption", "");
			writer.WriteEscapedAttribute(StringTable.xjd(-301122412), StringTable.xjd(-301122427));
			writer.WriteEscapedAttribute("mashupName", Base64Helper2.bvvb(pivotTable.cgpy));
		}

		// Every attribute of the definition element is written here, before WriteLocation opens
		// the first child element.
		WriteDefinitionAttributes(writer);

		WriteLocation(writer);

		WriteFields(writer);

		WriteRowFields(writer);

		WriteRowItems(writer);

		WriteColumnFields(writer);

		WriteColumnItems(writer);

		WritePageFields(writer);

		WriteDataFields(writer);

		WriteFormats(writer);

		WriteConditionalFormats(writer);

		WriteCacheLinks(writer);

		WriteStyleInfo(writer);

		WriteFilters(writer);

		WriteColumnFieldIndexes(writer);

		WriteRowFieldIndexes(writer);

		WriteFutureRecords(writer);

		// Closes the BrtBeginPivotTableDefinition element opened at the start of this method.
		writer.WriteFullEndElement();

		writer.WriteNewLineIfIndented();

		// Flushes only after the closing element and the optional newline, so the caller receives
		// the complete definition.
		writer.Flush();
	}

	/// <summary>
	/// Writes the column field indexes from cgqb. A null array writes nothing, and an empty array
	/// writes a BrtColFields element with length "0" and no children. For example, {2, 0} gives
	/// length="2" followed by BrtField x="2" and BrtField x="0", in array order.
	/// </summary>
	private void WriteColumnFieldIndexes(XmlStreamWriter writer)
	{
		int[] cols = pivotTable.cgqb;
		if (cols == null)
			return;

		writer.WriteSimpleElement("BrtColFields");
		writer.WriteEscapedAttribute("length", NumberFormatter.aped(cols.Length));

		for (int i = 0; i < cols.Length; i++)
		{
			writer.WriteSimpleElement("BrtField");
			writer.WriteEscapedAttribute("x", NumberFormatter.aped(cols[i]));
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Same layout as WriteColumnFieldIndexes, but for the row index array cgqc under a
	/// BrtRowFields element. A null array writes nothing.
	/// </summary>
	private void WriteRowFieldIndexes(XmlStreamWriter writer)
	{
		int[] rows = pivotTable.cgqc;
		if (rows == null)
			return;

		writer.WriteSimpleElement("BrtRowFields");
		writer.WriteEscapedAttribute("length", NumberFormatter.aped(rows.Length));

		for (int i = 0; i < rows.Length; i++)
		{
			writer.WriteSimpleElement("BrtField");
			writer.WriteEscapedAttribute("x", NumberFormatter.aped(rows[i]));
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the cgqa list under BrtPCDLTCache, with length equal to the list count, and one child
	/// per entry through WriteCacheLink. A null list writes nothing, and an empty list writes the
	/// wrapper with length "0".
	/// </summary>
	private void WriteCacheLinks(XmlStreamWriter writer)
	{
		List<StyleRecord3> formatList = pivotTable.cgqa;
		if (formatList == null)
			return;

		writer.WriteSimpleElement("BrtPCDLTCache");
		writer.WriteEscapedAttribute("length", NumberFormatter.aped(formatList.Count));

		foreach (StyleRecord3 f in formatList)
		{
			this.WriteCacheLink(writer, f);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes one cache-link entry. Some attributes appear only when their flag is set and others
	/// only when their flag is clear, so a value equal to its default is left out. After the
	/// attributes come three optional child blocks, in this order: field ids, field names, then the
	/// future-storage block.
	/// </summary>
	private void WriteCacheLink(XmlStreamWriter writer, StyleRecord3 link)
	{
		writer.WriteSimpleElement("BrtBeginPCDLTCache");

		if (link.HasFlag1())
			writer.WriteAttributeValue("outline", "1");

		if (link.HasFlag2())
			writer.WriteAttributeValue("sumSubtotal", "1");

		if (link.HasFlag4())
			writer.WriteAttributeValue("defaultSubtotal", "1");

		// The check is the negation of IsNotFlag8, so the attribute is written when IsNotFlag8
		// returns false.
		if (!link.IsNotFlag8())
			writer.WriteAttributeValue("legacyDefineTable", "0");

		if (!link.HasFlag16())
			writer.WriteAttributeValue("showDropDowns", "0");

		if (!link.HasFlag32())
			writer.WriteAttributeValue("showDataDropDown", "0");

		if (!link.HasFlag64())
			writer.WriteAttributeValue("showCell", "0");

		if (link.HasFlag256())
			writer.WriteAttributeValue("showment", "1");

		if (!link.HasFlag128())
			writer.WriteAttributeValue("showAll", "0");

		if (!link.HasFlag512())
			writer.WriteAttributeValue("measureFilter", "1");

		// A null or empty Name gives no tableName attribute. A non-empty one is escaped, unlike
		// the literal flag values above, which use WriteAttributeValue.
		if (!String.IsNullOrEmpty(link.Name))
			writer.WriteEscapedAttribute("tableName", link.Name);

		WriteCacheLinkIndexes(writer, link);

		WriteCacheLinkLabels(writer, link);

		WriteCacheLinkSpace(writer, link);

		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes nothing unless IsHiddenValue holds. When it holds but IsHidden does not, an empty
	/// BrtFRTBegin element is still written.
	/// </summary>
	private void WriteCacheLinkSpace(XmlStreamWriter writer, StyleRecord3 link)
	{
		if (!link.IsHiddenValue())
			return;

		writer.WriteSimpleElement("BrtFRTBegin");

		if (link.IsHidden())
		{
			writer.WriteSimpleElement("BrtFutureStorage_FutureStorage_FutureStorage");
			writer.WriteEscapedAttribute("association", "legacyTableXml");
			writer.WriteEscapedAttribute("lbt", ConstantsHolder.bmjw);

			// The query element is always written inside the storage block. Only its
			// fillDownLabelsDefault attribute depends on link.Hidden.
			writer.WriteSimpleElement("query");
			if (link.Hidden)
				writer.WriteEscapedAttribute("fillDownLabelsDefault", "1");
			writer.WriteFullEndElement();

			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the Indexes array as BrtBeginPCDTInterchangeFieldIds, with length equal to the array
	/// size, followed by one BrtCachedInterchangeFieldID per element in array order. A null array
	/// writes nothing.
	/// </summary>
	private void WriteCacheLinkIndexes(XmlStreamWriter writer, StyleRecord3 link)
	{
		if (link.Indexes == null)
			return;

		writer.WriteSimpleElement("BrtBeginPCDTInterchangeFieldIds");
		writer.WriteAttributeValue("length", NumberFormatter.aped(link.Indexes.Length));
		foreach (int fieldID in link.Indexes)
		{
			writer.WriteSimpleElement("BrtCachedInterchangeFieldID");
			writer.WriteAttributeValue("field", NumberFormatter.aped(fieldID));
			writer.WriteFullEndElement();
		}

		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the Labels array as a list of field names. A null array writes nothing. The name
	/// strings are escaped, while length and dbTableIndex are numeric.
	/// </summary>
	private void WriteCacheLinkLabels(XmlStreamWriter writer, StyleRecord3 link)
	{
		if (link.Labels == null)
			return;

		writer.WriteSimpleElement("BrtBeginPCDTInterchangeFieldNames");
		writer.WriteAttributeValue("length", NumberFormatter.aped(link.Labels.Length));
		// A LinkIndex of -1 leaves out dbTableIndex. Any other value, including 0, is written on
		// the wrapper element before the name children.
		if (link.LinkIndex != -1)
		{
			writer.WriteIntAttribute("dbTableIndex", link.LinkIndex);
		}

		foreach (string name in link.Labels)
		{
			writer.WriteSimpleElement("BrtCachedInterchangeFieldName");
			writer.WriteEscapedAttribute("name", name);
			writer.WriteFullEndElement();
		}

		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes one dataField element per entry in DataFields, with length equal to the count. An
	/// empty collection writes nothing. The per-field settings are read from item.cgkn, and the
	/// field index from item.cgkq.
	/// </summary>
	[BoolFlag(true)]
	private void WriteDataFields(XmlStreamWriter writer)
	{
		PivotFieldCollection dataFields = pivotTable.DataFields;
		int count = dataFields.Count;
		if (count == 0)
			return;

		writer.WriteSimpleElement("BrtBeginPivotTableDataFields");
		writer.WriteEscapedAttribute("length", EnumStringConverter.adba(count));

		for (int i = 0; i < count; i++)
		{
			PivotField item = dataFields[i];
			DataFieldSettings dataField = item.cgkn;
			writer.WriteSimpleElement("dataField");
			// argd() is called twice, once for the check and once for the value, so it must return
			// the same string both times.
			if (dataField.argd() != null)
				writer.WriteEscapedAttribute("name", dataField.argd());

			writer.WriteEscapedAttribute("fld", EnumStringConverter.adba(item.cgkq));

			// Sum is treated as the default consolidation, so no subtotal attribute is written for
			// it. For example, Average writes a subtotal attribute and Sum writes none.
			if (dataField.arfo != ConsolidationFunction.Sum)
				writer.WriteEscapedAttribute("subtotal", EnumStringConverter.ConsolidationFunctionToString(dataField.arfo));

			// A showDataAs value of 0 writes nothing here. The six kinds excluded by this check
			// are not written on this element; WriteDataFieldFuture writes them inside its
			// extension block instead. For example, RankLargestToSmallest appears only there.
			if (dataField.arfp != 0 && dataField.arfp != PivotShowValuesAsType.PercentageOfParentColumnTotal
				&& dataField.arfp != PivotShowValuesAsType.PercentageOfParentRowTotal
				 && dataField.arfp != PivotShowValuesAsType.PercentageOfParentTotal
				  && dataField.arfp != PivotShowValuesAsType.RankLargestToSmallest
				   && dataField.arfp != PivotShowValuesAsType.RankSmallestToLargest
				    && dataField.arfp != PivotShowValuesAsType.PercentageOfRunningTotalIn)
				writer.WriteEscapedAttribute("showDataAs", EnumStringConverter.ShowValuesAsToString(dataField.arfp));

			// baseField and baseItem are written for every data field, whatever their value.
			writer.WriteEscapedAttribute("baseField", EnumStringConverter.adba(dataField.arfq));
			writer.WriteEscapedAttribute("baseItem", EnumStringConverter.adba(dataField.arfr));
			// numFmtId is written only for a positive arfs. Zero or a negative value leaves it
			// out.
			if (dataField.arfs > 0)
			{
				writer.WriteEscapedAttribute("numFmtId", EnumStringConverter.adaz(dataField.arfs));
			}
			// Any future-storage block for the data field is nested inside this dataField element,
			// before the element is closed.
			WriteDataFieldFuture(writer, item);
			writer.WriteFullEndElement();
		}

		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes one BrtPageItem per page field, with length equal to the count. An empty collection
	/// writes nothing.
	/// </summary>
	[BoolFlag(true)]
	private void WritePageFields(XmlStreamWriter writer)
	{
		PivotFieldCollection pageFields = pivotTable.PageFields;
		int count = pageFields.Count;
		if (count == 0)
			return;
		writer.WriteSimpleElement("BrtBeginPageFields");
		writer.WriteEscapedAttribute("length", EnumStringConverter.adba(count));

		for (int i = 0; i < count; i++)
		{
			PivotField item = pageFields[i];

			writer.WriteSimpleElement("BrtPageItem");
			writer.WriteEscapedAttribute("fld", EnumStringConverter.adba(item.cgkq));

			// The item attribute is left out when bhts equals 0x7FFD, and also whenever multiple
			// item selection is allowed, whatever bhts holds.
			if (item.cgko.bhts != 0x7FFD && item.IsMultipleItemSelectionAllowed == false)
				writer.WriteEscapedAttribute("item", EnumStringConverter.adaz(item.cgko.bhts));

			// hier is always written. name and cap are written only when non-null.
			writer.WriteEscapedAttribute("hier", EnumStringConverter.adba(item.cgko.bhtu));
			if (item.cgko.bhtv != null)
				writer.WriteEscapedAttribute("name", item.cgko.bhtv);

			if (item.cgko.bhtw != null)
				writer.WriteEscapedAttribute("cap", item.cgko.bhtw);
			writer.WriteFullEndElement();

		}

		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Lists the row fields as "field" children of an "Items" element. An empty RowFields
	/// collection writes nothing.
	/// </summary>
	[BoolFlag(true)]
	private void WriteRowFields(XmlStreamWriter writer)
	{
		PivotFieldCollection rowFields = pivotTable.RowFields;
		int count = rowFields.Count;
		if (count == 0)
			return;

		writer.WriteSimpleElement("Items");
		writer.WriteEscapedAttribute("length", EnumStringConverter.adba(count));

		for (int i = 0; i < count; i++)
		{
			PivotField item = rowFields[i];
			writer.WriteSimpleElement("field");
			// The field index is cast to short before formatting, so only values within the 16-bit
			// signed range are written unchanged.
			writer.WriteEscapedAttribute("x", EnumStringConverter.adaz((short)item.cgkq));
			writer.WriteFullEndElement();
		}

		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Reads ColumnFields despite the local variable name, and writes them under BrtBeginColItems
	/// in the same layout as WriteRowFields. An empty collection writes nothing.
	/// </summary>
	[BoolFlag(true)]
	private void WriteColumnFields(XmlStreamWriter writer)
	{
		PivotFieldCollection rowFields = pivotTable.ColumnFields;
		int count = rowFields.Count;
		if (count == 0)
			return;

		writer.WriteSimpleElement("BrtBeginColItems");
		writer.WriteEscapedAttribute("length", EnumStringConverter.adba(count));

		for (int i = 0; i < count; i++)
		{
			PivotField item = rowFields[i];
			writer.WriteSimpleElement("field");
			writer.WriteEscapedAttribute("x", EnumStringConverter.adaz((short)item.cgkq));
			writer.WriteFullEndElement();
		}

		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the row item paths from cgpm. A null list writes nothing. An empty list writes a
	/// single empty "i" element with length "1", but only when there are no row fields; otherwise
	/// it writes nothing. A non-empty list passes each path's Slots to WriteItem in list order.
	/// </summary>
	[BoolFlag(true)]
	private void WriteRowItems(XmlStreamWriter writer)
	{
		List<PivotItemPath> dataItemIdList = pivotTable.cgpm;
		if (dataItemIdList == null)
			return;
		int dataItemIdCount = dataItemIdList.Count;
		if (dataItemIdCount == 0)
		{
			if (pivotTable.RowFields.Count == 0)
			{
				writer.WriteSimpleElement("BrtRowItems");
				writer.WriteEscapedAttribute("length", EnumStringConverter.adba(1));
				writer.WriteSimpleElement("i");
				writer.WriteFullEndElement();

				writer.WriteFullEndElement();
			}
			return;
		}
		writer.WriteSimpleElement("BrtRowItems");
		writer.WriteEscapedAttribute("length", EnumStringConverter.adba(dataItemIdCount));

		for (int i = 0; i < dataItemIdCount; i++)
		{
			int[] ids = dataItemIdList[i].Slots;
			this.WriteItem(writer, ids);
		}

		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Decodes one Slots array as follows. [0] is written as "c" and is also the first x index. [1]
	/// is written as the type "t". [2] is the end of the x range. Bits 1 to 8 of [3] are written as
	/// "i". Each x value is read from [4 + j]. Zero values leave their attribute out.
	/// </summary>
	[BoolFlag(true)]
	private void WriteItem(XmlStreamWriter writer, int[] ids)
	{
		writer.WriteSimpleElement("i");
		if (ids[1] != 0)
			writer.WriteEscapedAttribute("t", EnumStringConverter.FormatAlignment((AxisEntryKind)ids[1]));

		if (ids[0] != 0)
			writer.WriteEscapedAttribute("c", EnumStringConverter.adba(ids[0]));

		// Example: ids[3] = 0x0A. Then 0x0A & 0x1FE is 0x0A, and shifting right by one gives 5, so
		// i="5" is written. Bit 0 and bits 9 and above do not affect the result.
		int r = (ids[3] & 0x1FE) >> 1;
		if (r != 0)
			writer.WriteEscapedAttribute("i", EnumStringConverter.adba(r));

		// Example: ids = {1, 0, 3, 0, 7, 0, 9}. The loop runs j = 1 and 2. ids[5] is 0, so that x
		// has no v; ids[6] is 9, so that x gets v="9". The array must have at least 4 + ids[2]
		// entries. When ids[2] is at most ids[0], no x elements are written.
		if (ids[2] > 0)
		{
			for (int j = ids[0]; j < ids[2]; j++)
			{
				writer.WriteSimpleElement("x");
				if (ids[4 + j] != 0)
					writer.WriteEscapedAttribute("v", EnumStringConverter.adba(ids[4 + j]));

				writer.WriteFullEndElement();

			}
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Column counterpart of WriteRowItems. It reads cgpn and checks ColumnFields before writing
	/// the single-placeholder form.
	/// </summary>
	[BoolFlag(true)]
	private void WriteColumnItems(XmlStreamWriter writer)
	{
		List<PivotItemPath> dataItemIdList = pivotTable.cgpn;
		if (dataItemIdList == null)
			return;
		int dataItemIdCount = dataItemIdList.Count;
		if (dataItemIdCount == 0)
		{
			if (pivotTable.ColumnFields.Count == 0)
			{
				writer.WriteSimpleElement("BrtColItems");
				writer.WriteEscapedAttribute("length", EnumStringConverter.adba(1));
				writer.WriteSimpleElement("i");
				writer.WriteFullEndElement();

				writer.WriteFullEndElement();
			}
			return;
		}
		writer.WriteSimpleElement("BrtColItems");
		writer.WriteEscapedAttribute("length", EnumStringConverter.adba(dataItemIdCount));

		for (int i = 0; i < dataItemIdCount; i++)
		{
			int[] ids = dataItemIdList[i].Slots;
			this.WriteItem(writer, ids);
		}

		writer.WriteFullEndElement();
	}


	/// <summary>
	/// Writes each filter in cgqk as a BrtPivotTableFilter element. A null or empty collection
	/// writes nothing.
	/// </summary>
	[BoolFlag(true)]
	private void WriteFilters(XmlStreamWriter writer)
	{
		// cgqt() is called before cgqk is read. Keep this order when editing.
		pivotTable.cgqt();
		PivotFilterCollection filters = pivotTable.cgqk;

		if (filters == null || filters.Count == 0)
			return;

		int count = filters.Count;
		writer.WriteSimpleElement("BrtBeginPivotTableFilters");
		writer.WriteEscapedAttribute("length", EnumStringConverter.adba(count));

		for (int i = 0; i < count; i++)
		{
			PivotFilter fitem = filters[i];

			writer.WriteSimpleElement("BrtPivotTableFilter");
			writer.WriteEscapedAttribute("fld", EnumStringConverter.adba(fitem.cgmp));
			writer.WriteEscapedAttribute("type", PivotValueConverter.PivotFilterTypeToString(fitem.cgmq));

			// A value of -1 leaves the attribute out. The same rule applies to mpFieldId,
			// evalOrder and indent below. iMeasureFld has no such check and is always written.
			if (fitem.cgmu != -1)
				writer.WriteEscapedAttribute("iMeasureHier", EnumStringConverter.adba(fitem.cgmu));

			writer.WriteEscapedAttribute("iMeasureFld", EnumStringConverter.adba(fitem.cgmr));

			if (fitem.cgms != -1)
				writer.WriteEscapedAttribute("mpFieldId", EnumStringConverter.adba(fitem.cgms));

			if (fitem.cgmt != -1)
				writer.WriteEscapedAttribute("evalOrder", EnumStringConverter.adba(fitem.cgmt));

			if (fitem.cgmz != null)
				writer.WriteEscapedAttribute("name", fitem.cgmz);

			// The two string values are written only for label filters. Each one is written only
			// when it is non-null.
			if (fitem.FilterCategory == FilterCategory.Label)
			{
				if (fitem.cgmw != null)
				{
					writer.WriteEscapedAttribute("stringValue1", fitem.cgmw);
				}
				if (fitem.cgmx != null)
					writer.WriteEscapedAttribute("m_piStrValue2", fitem.cgmx);

			}

			if (fitem.cgmy != -1)
				writer.WriteEscapedAttribute("indent", EnumStringConverter.adba(fitem.cgmy));


			// Writes the filter's nested autofilter element from cgmv, inside the current
			// BrtPivotTableFilter element.
			WorksheetXmlWriter3.WriteAutoFilter(writer, fitem.cgmv, true);


			// Both cgnc() and UseWholeDay must hold for the whole-day block to be written. The
			// three closing calls below end, in order, the flags element, the storage element and
			// BrtFRTBegin.
			if (fitem.cgnc() && fitem.UseWholeDay)
			{

				writer.WriteSimpleElement("BrtFRTBegin");
				writer.WriteSimpleElement("BrtFutureStorage_FutureStorage_FutureStorage");
				writer.WriteEscapedAttribute("association", "FRT");
				writer.WriteEscapedAttribute("lbt", ConstantsHolder.bmjx);
				writer.WriteSimpleElement("BrtPivotTableFilterFlags");
				writer.WriteEscapedAttribute("isWholeDay", "1");
				writer.WriteFullEndElement();
				writer.WriteFullEndElement();


				writer.WriteFullEndElement();

			}


			writer.WriteFullEndElement();

		}


		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes one pivot area, with its filters as children. A field byte of 255 writes no field
	/// attribute, 254 is written as "-2", and any other value is written as is. Conditional formats
	/// and field areas use this method, and it passes view = false to WriteAreaFilter.
	/// </summary>
	[BoolFlag(true)]
	private void WritePivotArea(XmlStreamWriter writer, PivotArea area)
	{
		writer.WriteSimpleElement("BrtBeginPivotArea");
		if (area.cggp != (byte)255)
		{
			if (area.cggp == (byte)254)
				writer.WriteEscapedAttribute("field", "-2");
			else
				writer.WriteEscapedAttribute("field", EnumStringConverter.adba(area.cggp));

		}
		WriteAreaType(writer, area.RuleType);

		if (area.OnlyData == false)
			writer.WriteEscapedAttribute("dataOnly", "0");

		if (area.OnlyLabel)
			writer.WriteEscapedAttribute("labelOnly", "1");

		if (area.IsColumnGrandIncluded)
			writer.WriteEscapedAttribute("grandCol", "1");

		if (area.IsRowGrandIncluded)
			writer.WriteEscapedAttribute("grandRow", "1");

		if (area.IsOutline == false)
			writer.WriteEscapedAttribute("outline", "0");

		// When cggz() holds, the four cggt to cggw values are copied into a CellArea and written
		// as the "offset" attribute through its cblo() text form.
		if (area.cggz())
		{
			CellArea range = new CellArea();
			range.StartRow = area.cggt;
			range.EndRow = area.cggu;
			range.StartColumn = area.cggv;
			range.EndColumn = area.cggw;
			writer.WriteEscapedAttribute("offset", range.cblo());
		}

		if (area.cggy())
			writer.WriteEscapedAttribute("collapsedLevelsAreSubtotals", "1");

		WriteAxis(writer, area.AxisType);
		// The count attribute is always written from cggo, even when there are no filters.
		writer.WriteEscapedAttribute("count", EnumStringConverter.adaz(area.cggo));

		// The filter list is wrapped in an "Items" element only when it is non-empty. Each filter
		// is written in list order.
		if (area.cggs.Count > 0)
		{
			int count = area.cggs.Count;
			writer.WriteSimpleElement("Items");
			writer.WriteEscapedAttribute("length", EnumStringConverter.adba(count));

			for (int i = 0; i < area.cggs.Count; i++)
			{
				PivotAreaFilter filter = area.cggs[i];
				this.WriteAreaFilter(writer, filter, false);
			}

			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the "type" attribute for the six listed area types. Any other value writes no type
	/// attribute.
	/// </summary>
	private static void WriteAreaType(XmlStreamWriter writer, PivotAreaType type)
	{
		switch (type)
		{
			case PivotAreaType.TopRight:
				writer.WriteEscapedAttribute("type", "topRight");
				break;
			case PivotAreaType.Button:
				writer.WriteEscapedAttribute("type", "button");
				break;
			case PivotAreaType.Origin:
				writer.WriteEscapedAttribute("type", "origin");
				break;
			case PivotAreaType.All:
				writer.WriteEscapedAttribute("type", "all");
				break;
			case PivotAreaType.Data:
				writer.WriteEscapedAttribute("type", "data");
				break;
			case PivotAreaType.None:
				writer.WriteEscapedAttribute("type", "normal");
				break;
		}
	}

	/// <summary>
	/// Writes one area filter with its item indexes as "x" children. The view flag is true only
	/// when WriteFormats calls this method.
	/// </summary>
	private void WriteAreaFilter(XmlStreamWriter writer, PivotAreaFilter filter, bool view)
	{
		writer.WriteSimpleElement("BrtBeginPivotAreaFilter");
		// The field value goes through short, then uint, then long. For example, -2 becomes
		// 4294967294. A non-negative value that fits in a short stays unchanged.
		writer.WriteEscapedAttribute("field", NumberFormatter.aped((long)(uint)(short)filter.cghs()));
		if (filter.IsSubtotalSet(PivotFieldSubtotalType.Average))
			writer.WriteEscapedAttribute("average", "1");

		if (filter.IsSubtotalSet(PivotFieldSubtotalType.Count))
			writer.WriteEscapedAttribute("countA", "1");

		if (filter.IsSubtotalSet(PivotFieldSubtotalType.CountNums))
			writer.WriteEscapedAttribute("count", "1");

		if (filter.IsSubtotalSet(PivotFieldSubtotalType.Automatic))
			writer.WriteEscapedAttribute("defaultSubtotal", "1");

		if (filter.IsSubtotalSet(PivotFieldSubtotalType.Max))
			writer.WriteEscapedAttribute("max", "1");

		if (filter.IsSubtotalSet(PivotFieldSubtotalType.Min))
			writer.WriteEscapedAttribute("min", "1");

		if (filter.IsSubtotalSet(PivotFieldSubtotalType.Product))
			writer.WriteEscapedAttribute("product", "1");

		if (filter.IsSubtotalSet(PivotFieldSubtotalType.Stdevp))
			writer.WriteEscapedAttribute("stdDevP", "1");

		if (filter.IsSubtotalSet(PivotFieldSubtotalType.Stdev))
			writer.WriteEscapedAttribute("stdDev", "1");


		if (filter.IsSubtotalSet(PivotFieldSubtotalType.Sum))
			writer.WriteEscapedAttribute("sum", "1");

		if (filter.IsSubtotalSet(PivotFieldSubtotalType.Varp))
			writer.WriteEscapedAttribute("varP", "1");

		if (filter.IsSubtotalSet(PivotFieldSubtotalType.Var))
			writer.WriteEscapedAttribute("var", "1");

		// length equals the count from lxt(), and the loop writes exactly that many x elements in
		// index order.
		var fieldItems = filter.cghl;
		int itemCount = fieldItems.lxt();
		writer.WriteEscapedAttribute("length", EnumStringConverter.adba(itemCount));

		if (filter.Selected == false)
			writer.WriteEscapedAttribute("selected", "0");

		for (int i = 0; i < itemCount; i++)
		{
			writer.WriteSimpleElement("x");
			// Only with view set does an item equal to 0x7fff get replaced by 1048832. Every other
			// item is written unchanged.
			if ((view == true) && (fieldItems[i] == 0x7fff))
			{
				writer.WriteEscapedAttribute("v", EnumStringConverter.adba(1048832));
			}
			else
			{
				writer.WriteEscapedAttribute("v", EnumStringConverter.adba(fieldItems[i]));
			}
			writer.WriteFullEndElement();
		}

		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the conditional formats that pass cfie(true) as BrtDxf entries. It is called only
	/// from WriteDefinitionX14 when the old definition index is positive. A null or empty
	/// collection, or a valid count below 1, writes nothing. The length comes from
	/// CountValidConditionalFormats, not from counting the loop.
	/// </summary>
	private void WriteConditionalFormatDxfs(XmlStreamWriter writer)
	{
		PivotConditionalFormat format;
		PivotConditionalFormatCollection formatCollection = pivotTable.cgql;
		if (formatCollection == null || formatCollection.Count == 0)
			return;
		int i, j;
		FormatConditionCollection formatConditions;
		int validCount, pauCount;
		int conditionalFormatCount = formatCollection.Count;
		validCount = PivotValueConverter.CountValidConditionalFormats(formatCollection);
		if (validCount < 1)
			return;
		writer.WriteSimpleElement("BrtBeginDxfs");
		writer.WriteEscapedAttribute("length", EnumStringConverter.adba(validCount));

		for (i = 0; i < conditionalFormatCount; i++)
		{
			format = formatCollection[i];
			formatConditions = format.cgjy;
			if ((formatConditions != null) && (formatConditions.cfie(true)))
			{
				writer.WriteSimpleElement("BrtDxf");

				writer.WriteEscapedAttribute("ID", EnumStringConverter.adba(format.cgjz()));

				// Selection scope is the default and writes no scope attribute. A rule type of 0
				// also writes no type attribute.
				if (format.cgjw != PivotConditionFormatScopeType.Selection)
					writer.WriteEscapedAttribute("scope", PivotValueConverter.ConditionFormatScopeToString(format.cgjw));

				if (format.cgjx != 0)
					writer.WriteEscapedAttribute("type", PivotValueConverter.ConditionFormatRuleToString(format.cgjx));

				// iMeasureFld comes only from the first condition, after conversion by
				// Base64Helper2.bvvb. A condition collection with no entries omits it.
				if (formatConditions.Count > 0)
					writer.WriteEscapedAttribute("iMeasureFld", Base64Helper2.bvvb(formatConditions[0].cfhk()));

				// Every area of the format is written under BrtBeginPivotAreas, with length equal
				// to the area count, even when that count is zero.
				pauCount = format.cgju.Count;
				writer.WriteSimpleElement("BrtBeginPivotAreas");
				writer.WriteEscapedAttribute("length", EnumStringConverter.adba(pauCount));

				for (j = 0; j < pauCount; j++)
				{
					PivotArea area = format.cgju[j];
					this.WritePivotArea(writer, area);
				}

				writer.WriteFullEndElement();

				writer.WriteFullEndElement();
			}

		}

		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the conditional formats not covered by WriteConditionalFormatDxfs. It skips those
	/// with null conditions and those for which cfie(false) returns true.
	/// </summary>
	[BoolFlag(true)]
	private void WriteConditionalFormats(XmlStreamWriter writer)
	{
		PivotConditionalFormat format;
		PivotConditionalFormatCollection formatCollection = pivotTable.cgql;
		if (formatCollection == null || formatCollection.Count == 0)
			return;
		int i, k;
		FormatConditionCollection formatConditions;
		int conditionalFormatCount;
		// The length is the total count minus the valid count from CountValidConditionalFormats.
		// For example, 5 formats with 2 valid give length "3". A result below 1 writes nothing.
		int arrayStartingIndex = PivotValueConverter.CountValidConditionalFormats(formatCollection);
		conditionalFormatCount = formatCollection.Count;
		int actualCondFormatCount = conditionalFormatCount - arrayStartingIndex;

		if (actualCondFormatCount < 1)
			return;

		writer.WriteSimpleElement("BrtBeginConditionalFormattings");
		writer.WriteEscapedAttribute("length", EnumStringConverter.adba(actualCondFormatCount));
		for (i = 0; i < conditionalFormatCount; i++)
		{
			format = formatCollection[i];
			formatConditions = format.cgjy;
			if (formatConditions == null || formatConditions.cfie(false))
				continue;
			// The attribute order here is scope, type, then ID. The dxf writer uses ID first.
			writer.WriteSimpleElement("BrtBeginPCFormat");
			if (format.cgjw != PivotConditionFormatScopeType.Selection)
				writer.WriteEscapedAttribute("scope", PivotValueConverter.ConditionFormatScopeToString(format.cgjw));

			if (format.cgjx != 0)
				writer.WriteEscapedAttribute("type", PivotValueConverter.ConditionFormatRuleToString(format.cgjx));

			writer.WriteEscapedAttribute("ID", EnumStringConverter.adba(format.cgjz()));

			int pauCount = format.cgju.Count;
			writer.WriteSimpleElement("BrtBeginPivotAreas");
			writer.WriteEscapedAttribute("length", EnumStringConverter.adba(pauCount));
			for (k = 0; k < pauCount; k++)
			{
				PivotArea area = format.cgju[k];
				WritePivotArea(writer, area);
			}
			writer.WriteFullEndElement();

			writer.WriteFullEndElement();
		}

		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Maps the field type to the "axis" attribute. Any type other than the four listed writes no
	/// axis attribute.
	/// </summary>
	private void WriteAxis(XmlStreamWriter writer, PivotFieldType type)
	{
		switch (type)
		{
			case PivotFieldType.Column:
				writer.WriteEscapedAttribute("axis", "axisCol");
				break;
			case PivotFieldType.Data:
				writer.WriteEscapedAttribute("axis", "axisValues");
				break;
			case PivotFieldType.Page:
				writer.WriteEscapedAttribute("axis", "axisPage");
				break;
			case PivotFieldType.Row:
				writer.WriteEscapedAttribute("axis", "axisRow");
				break;
		}
	}

	/// <summary>
	/// Writes each format override together with its pivot area. cgqi is read with no null check,
	/// so it must be non-null; an empty collection writes nothing.
	/// </summary>
	[BoolFlag(true)]
	private void WriteFormats(XmlStreamWriter writer)
	{
		int count;
		PivotTableFormat item;
		PivotArea area;

		PivotTableFormatCollection formats = pivotTable.cgqi;
		int c = formats.Count;
		if (c == 0)
			return;

		writer.WriteSimpleElement("BrtBeginFormatOverrides");
		writer.WriteEscapedAttribute("length", EnumStringConverter.adba(c));

		for (int i = 0; i < formats.Count; i++)
		{
			item = formats[i];
			writer.WriteSimpleElement("BrtFormatOverride");
			// action="set" is written only when cgsh is 0. dxfId is left out when cgsi is -1.
			if (item.cgsh == 0)
				writer.WriteEscapedAttribute("action", "set");

			if (item.cgsi != -1)
				writer.WriteEscapedAttribute("dxfId", EnumStringConverter.adba(item.cgsi));

			area = item.cgsj;
			// The area is written inline rather than through WritePivotArea. It writes grandRow
			// before grandCol and passes view = true to WriteAreaFilter.
			writer.WriteSimpleElement("BrtBeginPivotArea");
			if (area.cggp != (byte)255)
			{
				if (area.cggp == (byte)254)
					writer.WriteEscapedAttribute("field", "-2");
				else
					writer.WriteEscapedAttribute("field", EnumStringConverter.adba(area.cggp));

			}
			WriteAreaType(writer, area.RuleType);


			if (area.OnlyData == false)
				writer.WriteEscapedAttribute("dataOnly", "0");

			if (area.OnlyLabel)
				writer.WriteEscapedAttribute("labelOnly", "1");

			if (area.IsRowGrandIncluded)
				writer.WriteEscapedAttribute("grandRow", "1");

			if (area.IsColumnGrandIncluded)
				writer.WriteEscapedAttribute("grandCol", "1");

			if (area.IsOutline == false)
				writer.WriteEscapedAttribute("outline", "0");
			if (area.cggz())
			{
				CellArea range = new CellArea();
				range.StartRow = area.cggt;
				range.EndRow = area.cggu;
				range.StartColumn = area.cggv;
				range.EndColumn = area.cggw;
				writer.WriteEscapedAttribute("offset", range.cblo());
			}
			if (area.cggy())
				writer.WriteEscapedAttribute("collapsedLevelsAreSubtotals", "1");

			WriteAxis(writer, area.AxisType);
			writer.WriteEscapedAttribute("count", EnumStringConverter.adaz(area.cggo));

			if (area.cggs.Count > 0)
			{
				count = area.cggs.Count;
				writer.WriteSimpleElement("Items");
				writer.WriteEscapedAttribute("length", EnumStringConverter.adba(count));

				for (int j = 0; j < area.cggs.Count; j++)
				{
					PivotAreaFilter filter = area.cggs[j];
					this.WriteAreaFilter(writer, filter, true);
				}
				writer.WriteFullEndElement();
			}
			// The first call closes the BrtBeginPivotArea element, and the second closes
			// BrtFormatOverride.
			writer.WriteFullEndElement();
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Always writes the style-info element. name is written only for a non-empty style name, and
	/// the five show flags are always written as "1" or "0".
	/// </summary>
	[BoolFlag(true)]
	private void WriteStyleInfo(XmlStreamWriter writer)
	{
		writer.WriteSimpleElement("BrtBeginPivotTableStyleInfo");
		if (pivotTable.PivotTableStyleName != null && pivotTable.PivotTableStyleName.Length != 0)
			writer.WriteEscapedAttribute("name", pivotTable.PivotTableStyleName);
		writer.WriteEscapedAttribute("showRowHeaders", pivotTable.ShowPivotStyleRowHeader ? "1" : "0");
		writer.WriteEscapedAttribute("showColHeaders", pivotTable.ShowPivotStyleColumnHeader ? "1" : "0");
		writer.WriteEscapedAttribute("showRowStripes", pivotTable.ShowPivotStyleRowStripes ? "1" : "0");
		writer.WriteEscapedAttribute("showColStripes", pivotTable.ShowPivotStyleColumnStripes ? "1" : "0");
		writer.WriteEscapedAttribute("showLastColumn", pivotTable.ShowPivotStyleLastColumn ? "1" : "0");
		writer.WriteFullEndElement();

	}

	/// <summary>
	/// Returns the length that WriteFieldItems writes: the item count, plus one for automatic
	/// subtotals. Otherwise, unless the None subtotal is set, it adds one per set bit 1 to 13 of
	/// aplr. For example, 4 items with bits 1 and 2 set give 6. Bit 0 and bits 14 and 15 are never
	/// counted.
	/// </summary>
	private int CountFieldItems(PivotField pf)
	{
		int ret = pf.cgkm.Count;
		if (pf.IsAutoSubtotals)
		{
			ret++;
		}
		else if (!pf.GetSubtotals(PivotFieldSubtotalType.None))
		{
			UInt16 subtotals = pf.cgkl.aplr;
			for (int i = 1; i < 14; i += 1)
			{
				if (((subtotals >> i) & 1) != 0)
				{
					ret++;
				}
			}
		}
		return ret;
	}

	/// <summary>
	/// Writes one attribute per subtotal type that GetSubtotals reports. The None type writes
	/// defaultSubtotal="0", and each other type writes its own attribute as "1".
	/// </summary>
	[BoolFlag(true)]
	private void WriteSubtotalAttributes(XmlStreamWriter writer, PivotField pf)
	{
		if (pf.GetSubtotals(PivotFieldSubtotalType.None))
			writer.WriteEscapedAttribute("defaultSubtotal", "0");

		if (pf.GetSubtotals(PivotFieldSubtotalType.Sum))
			writer.WriteEscapedAttribute("sum", "1");

		if (pf.GetSubtotals(PivotFieldSubtotalType.Count))
			writer.WriteEscapedAttribute("countA", "1");

		if (pf.GetSubtotals(PivotFieldSubtotalType.CountNums))
			writer.WriteEscapedAttribute("count", "1");


		if (pf.GetSubtotals(PivotFieldSubtotalType.Stdev))
			writer.WriteEscapedAttribute("stdDev", "1");

		if (pf.GetSubtotals(PivotFieldSubtotalType.Stdevp))
			writer.WriteEscapedAttribute("stdDevP", "1");


		if (pf.GetSubtotals(PivotFieldSubtotalType.Var))
			writer.WriteEscapedAttribute("var", "1");

		if (pf.GetSubtotals(PivotFieldSubtotalType.Varp))
			writer.WriteEscapedAttribute("varP", "1");

		if (pf.GetSubtotals(PivotFieldSubtotalType.Average))
			writer.WriteEscapedAttribute("average", "1");



		if (pf.GetSubtotals(PivotFieldSubtotalType.Max))
			writer.WriteEscapedAttribute("max", "1");

		if (pf.GetSubtotals(PivotFieldSubtotalType.Min))
			writer.WriteEscapedAttribute("min", "1");

		if (pf.GetSubtotals(PivotFieldSubtotalType.Product))
			writer.WriteEscapedAttribute("product", "1");

	}

	/// <summary>
	/// Returns true only for Table1 to Table5 and Table7, and false for any other auto-format type.
	/// WriteFieldAttributes uses it only for the first field.
	/// </summary>
	private bool IsTableAutoFormat()
	{
		if (pivotTable.AutoFormatType == PivotTableAutoFormatType.Table1
				|| pivotTable.AutoFormatType == PivotTableAutoFormatType.Table2
				|| pivotTable.AutoFormatType == PivotTableAutoFormatType.Table3
				|| pivotTable.AutoFormatType == PivotTableAutoFormatType.Table4
				|| pivotTable.AutoFormatType == PivotTableAutoFormatType.Table5
				|| pivotTable.AutoFormatType == PivotTableAutoFormatType.Table7)
			return true;
		return false;
	}

	/// <summary>
	/// Writes the attributes of one BrtPivotField element. Most flags are written only when they
	/// differ from their default. The index argument matters only for the "compact" rule of the
	/// first field.
	/// </summary>
	[BoolFlag(true)]
	private void WriteFieldAttributes(XmlStreamWriter writer, PivotField pf, int index)
	{
		PivotFieldState field = pf.cgkl;

		if (field.apls != null)
			writer.WriteEscapedAttribute("name", field.apls);

		if (pf.cgkp != 0)
			writer.WriteEscapedAttribute("axis", EnumStringConverter.PivotFieldTypeToString(pf.cgkp));

		if (pf.cgks)
			writer.WriteEscapedAttribute("dataField", "1");

		if (field.IsFlag5() == false)
			writer.WriteEscapedAttribute("multipleItemSelectionAllowed", "0");

		if (field.IsFlag1())
			writer.WriteEscapedAttribute("hideNewItems", "1");

		if (pf.cgkl.aplu > 0)
			writer.WriteEscapedAttribute("numFmtId", EnumStringConverter.adaz(pf.cgkl.aplu));

		if (field.IsExtFlag7() == false)
			writer.WriteEscapedAttribute("outline", "0");

		if (field.IsExtFlag9() == false)
			writer.WriteEscapedAttribute("defaultSubtotal", "0");

		if (field.IsExtFlag19())
			writer.WriteEscapedAttribute("sumSubtotal", "1");

		if (field.aplw != null)
			writer.WriteEscapedAttribute("uniqueMemberProperty", field.aplw);

		if (field.IsExtFlag1() == false)
			writer.WriteEscapedAttribute("showDropDowns", "0");

		if (field.IsExtFlag2() == false)
			writer.WriteEscapedAttribute("showDataDropDown", "0");

		if (field.IsExtFlag3() == false)
			writer.WriteEscapedAttribute("showCell", "0");

		if (field.IsExtFlag5() == false)
			writer.WriteEscapedAttribute("showment", "0");

		if (field.IsExtFlag4() == false)
			writer.WriteEscapedAttribute("showAll", "0");

		if (field.IsExtFlag6() == false)
			writer.WriteEscapedAttribute("aggregationFuncNotEditable", "0");

		// The first field (index 0) also gets compact="1" when the table uses one of the table
		// auto-formats. Every other field gets it only from IsExtFlag8.
		if (index == 0)
		{
			if (IsTableAutoFormat() || field.IsExtFlag8())
				writer.WriteEscapedAttribute("compact", "1");
		}
		else
		{
			if (field.IsExtFlag8())
				writer.WriteEscapedAttribute("compact", "1");
		}

		if (field.IsFlag8())
			writer.WriteEscapedAttribute("allDrilled", "1");

		if (field.IsExtFlag20())
			writer.WriteEscapedAttribute("subtotalTop", "1");

		if (field.IsExtFlag10())
			writer.WriteEscapedAttribute("insertBlankRow", "1");

		if (field.IsExtFlag11())
			writer.WriteEscapedAttribute("insertPageBreak", "1");

		// autoSortScope is written when IsExtFlag14 holds. autoShow="0" is added only when
		// IsExtFlag15 is clear in that case.
		if (field.IsExtFlag14())
		{
			writer.WriteEscapedAttribute("autoSortScope", "1");
			if (field.IsExtFlag15() == false)
				writer.WriteEscapedAttribute("autoShow", "0");
		}

		if (field.IsExtFlag16())
			writer.WriteEscapedAttribute("repeatItemLabels", "1");

		if (field.IsExtFlag18Clear())
			writer.WriteEscapedAttribute("measureFilter", "1");

		// sortType is written only when IsExtFlag12 holds. IsExtFlag13 then chooses between
		// "descending" and "ascending".
		if (field.IsExtFlag12())
		{
			string sortType = field.IsExtFlag13() ? "descending" : "ascending";
			writer.WriteEscapedAttribute("sortType", sortType);
		}
		if (field.IsExtFlag14())
		{
			int autoShowCount = field.aplz;
			// A count of 10 is left out as the default. Any other value, including 0, is written.
			// defaultAttributeDrillState is written only for a non-negative apma.
			if (autoShowCount != 10)
				writer.WriteEscapedAttribute("autoShowCount",
					EnumStringConverter.adba(autoShowCount));
			if (field.apma >= 0)
				writer.WriteEscapedAttribute("defaultAttributeDrillState",
					EnumStringConverter.adaz(field.apma));
		}

		// The subtotal attributes come between the sort settings and the server flags in the
		// attribute order.
		WriteSubtotalAttributes(writer, pf);
		if (field.IsExtFlag21())
			writer.WriteEscapedAttribute("serverField", "1");

		if (field.IsExtFlag22())
			writer.WriteEscapedAttribute("uniqueList", "1");

		if (field.IsExtFlag23())
			writer.WriteEscapedAttribute("excelDefaultAttributeDrillState", "1");

		if (field.IsExtFlag24())
			writer.WriteEscapedAttribute("makeMemberPropertiesUnique", "1");
	}

	/// <summary>
	/// Writes the field's own pivot area from cgkl.aply when it is non-null. It uses
	/// WritePivotArea, so filter items are written without the view substitution.
	/// </summary>
	[BoolFlag(true)]
	private void WriteFieldArea(XmlStreamWriter writer, PivotField pf)
	{
		PivotArea area = pf.cgkl.aply;
		if (area != null)
		{
			WritePivotArea(writer, area);
		}
	}

	/// <summary>
	/// Writes a field's items followed by its subtotal items. A null collection writes nothing. An
	/// empty one writes nothing unless the field is a page field with automatic subtotals.
	/// </summary>
	[BoolFlag(true)]
	private void WriteFieldItems(XmlStreamWriter writer, PivotField pf)
	{
		PivotItem item;
		int i, count;
		PivotItemCollection items = pf.cgkm;
		if (items == null)
			return;

		if (items.Count == 0)
		{
			if (pf.cgkp != PivotFieldType.Page || pf.IsAutoSubtotals == false)
				return;
		}

		writer.WriteSimpleElement("BrtBeginPivotTableFieldItems");
		int countOfAllSumItems = CountFieldItems(pf);
		count = 0;
		writer.WriteEscapedAttribute("length", EnumStringConverter.adba(countOfAllSumItems));


		// With automatic subtotals, the length includes one extra default item, so one is
		// subtracted to get the number of regular items. The Min then keeps the loop within the
		// actual item count.
		if (pf.IsAutoSubtotals)
		{
			count = countOfAllSumItems - 1;
		}
		else
		{
			count = countOfAllSumItems;
		}
		count = System.Math.Min(count, items.Count);
		for (i = 0; i < count; i++)
		{
			item = items[i];
			// An item whose cgns is -1 produces no element. All others write their flags and then
			// "x", the item's index.
			if (item.cgns != -1)
			{
				writer.WriteSimpleElement("item");
				if (String.IsNullOrEmpty(item.cgnq) == false)
					writer.WriteEscapedAttribute("name", item.cgnq);

				if (item.cgnz())
					writer.WriteEscapedAttribute("hidden", "1");

				if (item.cgoa())
					writer.WriteEscapedAttribute("showDetails", "0");

				if (item.cgob())
					writer.WriteEscapedAttribute("serverBased", "1");

				if (item.cgoc())
					writer.WriteEscapedAttribute("calculatedMember", "1");

				if (item.cgog())
					writer.WriteEscapedAttribute("d1Error", "1");

				if (item.cgoe())
					writer.WriteEscapedAttribute("d1DrillEnabled", "1");

				writer.WriteEscapedAttribute("x", EnumStringConverter.adba(item.cgns));

				if (item.cgod())
					writer.WriteEscapedAttribute("d1Measure", "1");

				if (item.cgof() == false)
					writer.WriteEscapedAttribute("collapsedNodes", "0");
				writer.WriteFullEndElement();
			}
		}
		// Subtotal items follow the regular items. Example: 3 items, no automatic subtotals, bits
		// 1 and 3 set. The length is 5, three regular items are written, then two "t" items for
		// subtotal values 2 and 8 (1 << 1 and 1 << 3). With automatic subtotals, a single
		// t="default" item is written instead.
		if (pf.IsAutoSubtotals)
		{
			this.WriteFieldItem(writer, "t", "default");
		}
		else if (!pf.GetSubtotals(PivotFieldSubtotalType.None))
		{
			UInt16 subtotals = pf.cgkl.aplr;
			for (int j = 1; j < 14; j += 1)
			{
				if (((subtotals >> j) & 1) != 0)
				{
					string value = EnumStringConverter.PivotSubtotalToString((PivotFieldSubtotalType)(1 << j));
					this.WriteFieldItem(writer, "t", value);
				}
			}
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes every base field as a BrtPivotField element with, in order, its attributes, items,
	/// area and future block. An empty BaseFields collection writes nothing.
	/// </summary>
	[BoolFlag(true)]
	private void WriteFields(XmlStreamWriter writer)
	{
		PivotFieldCollection fields = pivotTable.BaseFields;
		int count = fields.Count;
		if (count == 0)
			return;
		writer.WriteSimpleElement("BrtPivotTableFields");
		writer.WriteEscapedAttribute("length", EnumStringConverter.adba(count));
		for (int i = 0; i < count; i++)
		{
			PivotField item = fields[i];
			writer.WriteSimpleElement("BrtPivotField");
			WriteFieldAttributes(writer, item, i);

			WriteFieldItems(writer, item);

			WriteFieldArea(writer, item);

			WriteFieldFuture(writer, item);

			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes a single BrtFRTBegin wrapper only when at least one of three extensions is needed.
	/// The three are: an old definition index other than -1, a non-null cgpz, or HasHighOptions.
	/// The blocks inside are written in the order X14 definition, formula calcs, consolidation.
	/// </summary>
	[BoolFlag(true)]
	private void WriteFutureRecords(XmlStreamWriter writer)
	{
		int oldPivotTableDefIndex = pivotTable.cgpd.CountConditionalFormats(pivotTable);
		bool needBrtFormulaFutureStorage = pivotTable.cgpz != null;
		bool needBrtConsolidationFutureStorage = pivotTable.cgpd.HasHighOptions();
		if (needBrtFormulaFutureStorage || needBrtConsolidationFutureStorage || oldPivotTableDefIndex != -1)
		{
			writer.WriteSimpleElement("BrtFRTBegin");

			if (oldPivotTableDefIndex != -1)
				WriteDefinitionX14(writer, oldPivotTableDefIndex);

			if (needBrtFormulaFutureStorage)
				WriteFormulaStorage(writer);

			if (needBrtConsolidationFutureStorage)
				WriteConsolidationStorage(writer);

			writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Writes the consolidation storage block. hiddenFields and hiddenItems are written only when
	/// their flags are clear, and unusedItems only when its flag is set.
	/// </summary>
	private void WriteConsolidationStorage(XmlStreamWriter writer)
	{
		writer.WriteSimpleElement("BrtFutureStorage_FutureStorage_FutureStorage");
		writer.WriteEscapedAttribute("association", PivotTable.cgpa);
		writer.WriteEscapedAttribute("lbt", StringTable.xjd(-301119707));
		PivotTableFormatting info = pivotTable.cgpd;
		writer.WriteSimpleElement("BrtDocRelationPath");
		if (info.FlagBitC17() == false)
			writer.WriteEscapedAttribute("hiddenFields", "0");

		if (info.FlagBitC18() == false)
			writer.WriteEscapedAttribute("hiddenItems", "0");

		if (info.FlagBitC19())
			writer.WriteEscapedAttribute("unusedItems", "1");
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the formula-calc storage block. It is called only after WriteFutureRecords has found
	/// cgpz non-null.
	/// </summary>
	private void WriteFormulaStorage(XmlStreamWriter writer)
	{
		RuleSnapshot formula = pivotTable.cgpz;
		writer.WriteSimpleElement("BrtFutureStorage_FutureStorage_FutureStorage");
		writer.WriteEscapedAttribute("association", PivotTable.cgoz);
		writer.WriteEscapedAttribute("lbt", ConstantsHolder.bmjx);

		writer.WriteSimpleElement("BrtBeginPCDSDTCEFormulaCalcs");
		if (String.IsNullOrEmpty(formula.aoas) == false)
			writer.WriteEscapedAttribute("tableDefinition", formula.aoas);

		if (formula.aoat)
			writer.WriteEscapedAttribute("protected", "1");

		if (formula.Items != null)
		{
			foreach (ValueTag fInfo in formula.Items)
			{
				writer.WriteSimpleElement("BrtCalcFormula");
				writer.WriteEscapedAttribute("name", fInfo.acms);
				// type is written only for a non-zero Tag, and it is formatted as an int. The name
				// attribute is always written.
				if (fInfo.Tag != 0)
					writer.WriteEscapedAttribute("type", NumberFormatter.aped((int)fInfo.Tag));
				writer.WriteFullEndElement();
			}
		}
		writer.WriteFullEndElement();


		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Maps AxisKind2 to its attribute text. Any value not listed falls back to
	/// "tablesAndMultidimensional", the same as TablesAndMultidimensional.
	/// </summary>
	private string AxisKindToString(AxisKind2 flags)
	{
		switch (flags)
		{
			case AxisKind2.TablesAndMultidimensional:
				return "tablesAndMultidimensional";
			case AxisKind2.PivotTableAreaAndFilterArea:
				return "pivotTableAreaAndFilterArea";
			case AxisKind2.WorksheetRange:
				return "worksheetRange";
			case AxisKind2.DataModelNoChecks:
				return "dataModelNoChecks";
			default:
				return "tablesAndMultidimensional";
		}
	}

	/// <summary>
	/// Writes the X14 definition storage block. Optional attributes come from the formatting flags
	/// and strings in cgpd.
	/// </summary>
	private void WriteDefinitionX14(XmlStreamWriter writer, int oldPivotTableDefIndex)
	{
		PivotTableFormatting info = pivotTable.cgpd;
		writer.WriteSimpleElement("BrtFutureStorage_FutureStorage_FutureStorage");
		writer.WriteEscapedAttribute("association", PivotTable.cgoy);
		writer.WriteEscapedAttribute("lbt", ConstantsHolder.bmjw);
		writer.WriteSimpleElement("BrtPivotTableDefinitionX14");
		if (info.FlagBitC9())
			writer.WriteEscapedAttribute("pivotCacheId", "1");
		if (info.FlagBitC10())
			writer.WriteEscapedAttribute("hideValuesRow", "1");
		if (info.FlagBitC14())
			writer.WriteEscapedAttribute("autoApply", "1");

		if (info.ayil != null)
			writer.WriteEscapedAttribute("applyNumberFormats", info.ayil);

		if (info.ayim != null)
			writer.WriteEscapedAttribute("applyBorderFormats", info.ayim);

		if (info.FlagBitC11())
			writer.WriteEscapedAttribute("applyFontFormats", "1");

		if (info.FlagBitC12())
			writer.WriteEscapedAttribute("applyPatternFormats", "1");

		// dataCaption is written only when Owner is non-zero, and its text comes from
		// AxisKindToString.
		if (info.Owner != 0)
			writer.WriteEscapedAttribute("dataCaption", AxisKindToString(info.Owner));

		if (info.ayin != null)
			writer.WriteEscapedAttribute("applyAlignmentFormats", info.ayin);



		if (info.FlagBitC13())
			writer.WriteEscapedAttribute("editData", "1");
		// Only a positive index adds the r:id attribute and the nested dxf list. An index of 0
		// writes the X14 element without either.
		if (oldPivotTableDefIndex > 0)
		{
			writer.WriteEscapedAttribute("r:id", "rId1");
			WriteConditionalFormatDxfs(writer);
		}
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the data field's extension blocks inside BrtFRTBegin, and writes nothing when arfz()
	/// is false. The first block carries the six showDataAs kinds that WriteDataFields leaves off
	/// the main element.
	/// </summary>
	[BoolFlag(true)]
	private void WriteDataFieldFuture(XmlStreamWriter writer, PivotField pf)
	{
		DataFieldSettings dataField = pf.cgkn;
		if (!dataField.arfz())
			return;
		writer.WriteSimpleElement("BrtFRTBegin");
		if (dataField.argb())
		{
			writer.WriteSimpleElement("BrtFutureStorage_FutureStorage_FutureStorage");
			writer.WriteEscapedAttribute("association", "1");
			writer.WriteEscapedAttribute("lbt", ConstantsHolder.bmjw);

			writer.WriteSimpleElement("BrtBeginDataFieldFutureDataFieldAttributes");
			switch (dataField.arfp)
			{
				case PivotShowValuesAsType.PercentageOfParentRowTotal:
				case PivotShowValuesAsType.PercentageOfParentColumnTotal:
				case PivotShowValuesAsType.PercentageOfParentTotal:
				case PivotShowValuesAsType.PercentageOfRunningTotalIn:
				case PivotShowValuesAsType.RankSmallestToLargest:
				case PivotShowValuesAsType.RankLargestToSmallest:
					writer.WriteEscapedAttribute("showDataAs",
						EnumStringConverter.ShowValuesAsToString(dataField.arfp));
					break;
			}
			// A count of -2 is left out. Any other value is written.
			if (dataField.arfx != -2)
				writer.WriteEscapedAttribute("count", NumberFormatter.aped(dataField.arfx));

			if (dataField.arfy != null)
				writer.WriteEscapedAttribute("customName", dataField.arfy);
			writer.WriteFullEndElement();
			writer.WriteFullEndElement();
		}

		// The second block is written only when arga() holds and the consolidation is
		// DistinctCount. It can appear with the first block, without it, or not at all.
		if (dataField.arga() && dataField.arfo == ConsolidationFunction.DistinctCount)
		{
			writer.WriteSimpleElement("BrtFutureStorage_FutureStorage_FutureStorage");
			writer.WriteEscapedAttribute("association", "1");
			writer.WriteEscapedAttribute("lbt", ConstantsHolder.bmjx);

			writer.WriteSimpleElement("BrtBeginConsolidationFunctionAttributes");
			writer.WriteEscapedAttribute("u", "1");
			writer.WriteFullEndElement();
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes a field's extension block inside BrtFRTBegin, and writes nothing when cglk() is
	/// false. When cglj() is false, the BrtFRTBegin element is written empty.
	/// </summary>
	private void WriteFieldFuture(XmlStreamWriter writer, PivotField pf)
	{
		if (pf.cglk() == false)
			return;
		writer.WriteSimpleElement("BrtFRTBegin");
		if (pf.cglj())
		{
			writer.WriteSimpleElement("BrtFutureStorage_FutureStorage_FutureStorage");
			writer.WriteEscapedAttribute("association", "1");
			writer.WriteEscapedAttribute("lbt", ConstantsHolder.bmjw);

			writer.WriteSimpleElement("BrtBeginTRFutureFieldFieldAttributes");

			if (pf.IsRepeatItemLabels)
				writer.WriteEscapedAttribute("fillDownLabels", "1");

			if (pf.cgle())
				writer.WriteEscapedAttribute("fillDownLabelsDefault", "1");
			writer.WriteFullEndElement();
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes one empty "item" element carrying a single attribute. The subtotal items use it with
	/// the attribute name "t".
	/// </summary>
	[BoolFlag(true)]
	private void WriteFieldItem(XmlStreamWriter writer, string element, string element_value)
	{
		writer.WriteSimpleElement("item");
		writer.WriteEscapedAttribute(element, element_value);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the location element. display is always written from TableRange1.
	/// </summary>
	private void WriteLocation(XmlStreamWriter writer)
	{
		writer.WriteSimpleElement("BrtBeginPivotTableLocation");
		writer.WriteEscapedAttribute("display", (pivotTable.TableRange1.cblo()));

		// Each of the three values is a difference clamped at zero. For example, cgps 5 and cgpo 3
		// give 2, while cgps 2 and cgpo 3 give 0.
		int numPageFieldWrap = (pivotTable.cgps) - (pivotTable.cgpo) > 0 ? (pivotTable.cgps) - (pivotTable.cgpo) : 0;
		int numOfRowLabelCols = (pivotTable.cgpt) - (pivotTable.cgpo) > 0 ? (pivotTable.cgpt) - (pivotTable.cgpo) : 0;
		int resizeData = (pivotTable.cgpu) - (pivotTable.cgpq) > 0 ? (pivotTable.cgpu) - (pivotTable.cgpq) : 0;


		writer.WriteEscapedAttribute("numPageWrap", EnumStringConverter.adba(numPageFieldWrap));
		writer.WriteEscapedAttribute("numOfRowLabelCols", EnumStringConverter.adba(numOfRowLabelCols));
		writer.WriteEscapedAttribute("resizeData", EnumStringConverter.adba(resizeData));


		// Without page fields, neither attribute is written. If either cgpv or cgpw is -1, the
		// page field count and "1" are written instead of the stored values.
		if (pivotTable.PageFields.Count > 0)
		{
			if (pivotTable.cgpv == -1 || pivotTable.cgpw == -1)
			{
				writer.WriteEscapedAttribute("pageFieldCount", EnumStringConverter.adba(pivotTable.PageFields.Count));
				writer.WriteEscapedAttribute("showAllItems", "1");
			}
			else
			{
				writer.WriteEscapedAttribute("pageFieldCount", EnumStringConverter.adba(pivotTable.cgpv));
				writer.WriteEscapedAttribute("showAllItems", EnumStringConverter.adba(pivotTable.cgpw));
			}
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Adds dataOnRows and dataPosition only when cgph has more than one entry and ValuesField is
	/// non-null.
	/// </summary>
	[BoolFlag(true)]
	private void WriteDataPosition(XmlStreamWriter writer)
	{
		bool dataOnRow = false;
		int itemIdListIndex = -1;
		if (pivotTable.cgph.Count > 1)
		{
			PivotField pf = pivotTable.ValuesField;
			if (pf != null)
			{
				itemIdListIndex = pf.Position;
				switch (pf.cgkp)
				{
					case PivotFieldType.Row:
						dataOnRow = true;
						// A values field in the last position of its axis writes no dataPosition.
						// For example, Position 2 with 3 row fields is omitted, while Position 0
						// writes "0". For an axis other than Row or Column, Position is written
						// unchanged.
						if (itemIdListIndex == pivotTable.RowFields.Count - 1)
							itemIdListIndex = -1;
						break;

					case PivotFieldType.Column:
						if (itemIdListIndex == pivotTable.ColumnFields.Count - 1)
							itemIdListIndex = -1;
						break;
				}
			}
		}
		if (dataOnRow)
			writer.WriteEscapedAttribute("dataOnRows", "1");

		if (itemIdListIndex != -1)
			writer.WriteEscapedAttribute("dataPosition", EnumStringConverter.adba(itemIdListIndex));
	}

	/// <summary>
	/// Writes every attribute of the definition element before any of its children. name, cacheId
	/// and the data position come first.
	/// </summary>
	[BoolFlag(true)]
	private void WriteDefinitionAttributes(XmlStreamWriter writer)
	{
		PivotTableFormatting info = pivotTable.cgpd;
		writer.WriteEscapedAttribute("name", pivotTable.Name);
		writer.WriteEscapedAttribute("cacheId", (cacheId));

		this.WriteDataPosition(writer);

		// autoFormatId is written only for an auto-format type other than Classic. The type is
		// mapped to an id through PivotAutoFormatToId.
		if (info.GetAutoFormatType() != PivotTableAutoFormatType.Classic)
		{
			int autoFormatId = EnumStringConverter.PivotAutoFormatToId(info.GetAutoFormatType());
			writer.WriteEscapedAttribute("autoFormatId", EnumStringConverter.adba(autoFormatId));
		}

		writer.WriteEscapedAttribute("applyNumberFormats", (info.FlagBitB17() ? "1" : "0"));
		writer.WriteEscapedAttribute("applyBorderFormats", (info.FlagBitB20() ? "1" : "0"));
		writer.WriteEscapedAttribute("applyFontFormats", (info.FlagBitB18() ? "1" : "0"));
		writer.WriteEscapedAttribute("applyPatternFormats", (info.FlagBitB21() ? "1" : "0"));
		writer.WriteEscapedAttribute("applyAlignmentFormats", (info.FlagBitB19() ? "1" : "0"));
		writer.WriteEscapedAttribute("applyWidthHeightFormats", (info.FlagBitB22() ? "1" : "0"));

		// dataCaption is always written from ayhs. The grand-total caption is written only when
		// info.Caption is non-null, but its value comes from GrandTotalName.
		writer.WriteEscapedAttribute("dataCaption", info.ayhs);
		if (info.Caption != null)
			writer.WriteEscapedAttribute("grandTotalCaption", pivotTable.GrandTotalName);

		if (info.Footer != null)
			writer.WriteEscapedAttribute("errorCaption", pivotTable.ErrorString);

		if (pivotTable.DisplayErrorString)
			writer.WriteEscapedAttribute("showError", "1");

		// missingCaption is written whenever NullString differs from string.Empty.
		if (pivotTable.NullString != string.Empty)
			writer.WriteEscapedAttribute("missingCaption", pivotTable.NullString);

		if (pivotTable.DisplayNullString == false)
			writer.WriteEscapedAttribute("showMissing", "0");

		if (pivotTable.Tag != null)
			writer.WriteEscapedAttribute("pageStyle", pivotTable.Tag);

		writer.WriteEscapedAttribute("pivotTableStyle",
			EnumStringConverter.adba(info.ResolveSheetBreaks(false)));

		if (info.FlagBitA13() == false)
			writer.WriteEscapedAttribute("applyProperties", "0");

		if (info.FlagBitA15() == false)
			writer.WriteEscapedAttribute("applyFields", "0");

		if (info.FlagBitA1() == false)
			writer.WriteEscapedAttribute("indent", "0");

		if (pivotTable.EnableDataValueEditing)
			writer.WriteEscapedAttribute("published", "1");

		if (info.FlagBitA24() == false)
			writer.WriteEscapedAttribute("colGrandTotals", "0");

		if (info.FlagBitC5() == false)
			writer.WriteEscapedAttribute("outlineData", "0");

		if (info.FlagBitA29() == false)
			writer.WriteEscapedAttribute("gridDropZones", "0");

		if (info.FlagBitA30() == false)
			writer.WriteEscapedAttribute("fieldListSortAscending", "0");

		if (info.FlagBitA31() == false)
			writer.WriteEscapedAttribute("showMultipleLabel", "0");

		if (info.FlagBitA32() == false)
			writer.WriteEscapedAttribute("showDrill", "0");

		if (info.FlagBitB1())
			writer.WriteEscapedAttribute("chartFormat", "1");

		if (info.ayig > 0)
			writer.WriteEscapedAttribute("itemPrintTitles",
				EnumStringConverter.adba(info.ayig));

		if (info.GetPrintOrder() == PrintOrderType.OverThenDown)
			writer.WriteEscapedAttribute("printDrill", "1");

		if (info.FlagBitB5())
			writer.WriteEscapedAttribute("mdxSubqueries", "1");

		// colGrandTotals is written here only when the earlier check has not already written it.
		if (pivotTable.ShowColumnGrandTotals == false && info.FlagBitA24())
			writer.WriteEscapedAttribute("colGrandTotals", "0");

		if (pivotTable.ShowRowGrandTotals == false)
			writer.WriteEscapedAttribute("rowGrandTotals", "0");

		if (info.FlagBitA3())
			writer.WriteEscapedAttribute("itemPrintTitles", "1");

		if (info.UseAutoFormat())
			writer.WriteEscapedAttribute("customListSort", "1");

		if (info.FlagBitB10())
			writer.WriteEscapedAttribute("hiddenFields", "1");

		if (info.FlagBitB11())
			writer.WriteEscapedAttribute("hideNewItems", "1");

		if (info.FlagBitA25())
			writer.WriteEscapedAttribute("showMemberPropertyTips", "0");

		writer.WriteEscapedAttribute("subtotalHiddenItems", EnumStringConverter.adba(info.ResolveColumnBreaks(false)));

		// updatedVersion is written only when ExtractOptionBits returns a value other than 1.
		int updateInterval = info.ExtractOptionBits();
		if (updateInterval != 1)
			writer.WriteEscapedAttribute("updatedVersion", EnumStringConverter.adba(updateInterval));

		if (info.FlagBitA28())
			writer.WriteEscapedAttribute("multipleFieldFilters", "1");

		if (info.FlagBitA27())
			writer.WriteEscapedAttribute("asteriskTotals", "1");

		if (info.FlagBitB25() == false)
			writer.WriteEscapedAttribute("multipleItemSelectionAllowed", "0");

		if (info.FlagBitB28() == false)
			writer.WriteEscapedAttribute("enableShowDetails", "0");

		if (info.ShowGridlines())
			writer.WriteEscapedAttribute("outline", "1");

		if (info.FlagBitB27())
			writer.WriteEscapedAttribute("createdVersion", "1");

		if (info.FlagBitB29())
			writer.WriteEscapedAttribute("preserveFormat", "1");

		// The row and column header captions are written only when non-null. An empty string is
		// still written.
		if (pivotTable.RowHeaderCaption != null)
			writer.WriteEscapedAttribute("rowHeaderCaption", pivotTable.RowHeaderCaption);

		if (pivotTable.ColumnHeaderCaption != null)
			writer.WriteEscapedAttribute("colHeaderCaption", pivotTable.ColumnHeaderCaption);

		if (info.FlagBitC2())
			writer.WriteEscapedAttribute("indentCompact", "0");

		if (info.FlagBitA16() == false)
			writer.WriteEscapedAttribute("disableFieldList", "0");

		if (info.FlagBitC6())
			writer.WriteEscapedAttribute("visualTotals", "1");

		// showDataDropDown="1" is the last attribute written for the definition element.
		// WriteLocation then opens its first child.
		if (info.FlagBitA14())
			writer.WriteEscapedAttribute("showDataDropDown", "1");
	}
}
