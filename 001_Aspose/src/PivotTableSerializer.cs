/*
 * Writes one pivot table into an archive entry as a nested stream of binary records. WriteTo
 * creates the entry, writes the sheet guid and header records, opens with record 313, emits the
 * sections in a fixed order and closes with 315. Most sections follow one pattern: a start record
 * that often carries a count, each item's records followed by an item end record, then a section
 * end record. A section whose data is null or empty usually writes nothing. Each record object
 * writes itself through syi, so stream order equals call order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed class PivotTableSerializer : RecordWriterBase
{
	/// <summary>
	/// Supplies every section's data; WriteFilters calls cgqt() on it before reading PivotFilters.
	/// </summary>
	[FieldFlag]
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private PivotTable pivotTable;

	/// <summary>
	/// Read only by the ddc record written at the start of WriteTo.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int index;

	internal PivotTableSerializer(PivotTable pivot, int index)
	{
		pivotTable = pivot;
		this.index = index;
	}

	internal override void WriteTo(ArchiveEntryStream stream)
	{
		// When this holds, the method returns before creating the entry, so nothing is written for
		// this table.
		if (pivotTable.cgqy().cisg.aocx())
		{
			return;
		}
		StreamHelper.CreateEntry(tvg, stream);
		SheetRecordWriter.WriteSheetGuid(stream, pivotTable.cgpy);
		ddc i = new ddc(pivotTable, index);
		i.syi(stream);
		ixx n = new ixx(pivotTable);
		n.syi(stream);
		RecordBase ef = new RecordBase(313);
		ef.syi(stream);
		// The order of the calls below sets the record order in the output; moving a call moves
		// its records.
		WriteBaseFields(stream);
		WriteRowFields(stream);
		WriteRowItemGroups(stream);
		WriteColumnFields(stream);
		WriteColumnItemGroups(stream);
		WritePageFields(stream);
		WriteDataFieldsSection(stream);
		WriteFormats(stream);
		WriteConditionalFormats(stream);
		WriteChangeRecords(stream);
		WriteStyleInfo(stream);
		// Index lists use ids 320 and 322, and WriteIndexList closes each with id + 1.
		WriteIndexList(stream, pivotTable.cgqb, 320);
		WriteIndexList(stream, pivotTable.cgqc, 322);
		WriteFilters(stream);
		WriteViewInfo(stream);
		WriteCacheSource(stream);
		WriteOptionFlags(stream);
		RecordBase jm = new RecordBase(315);
		jm.syi(stream);
	}

	/// <summary>
	/// A null list writes nothing, but an empty list still writes record 316 with count 0 and the
	/// closing 317. Each change writes its indexes, labels and flags between its geu record and the
	/// 319 end record.
	/// </summary>
	private void WriteChangeRecords(Stream stream)
	{
		List<StyleRecord3> diff = pivotTable.cgqa;
		if ( diff == null)
		{
			return;
		}
		RecordBase.syi(316, diff.Count, 4, stream);
		foreach (StyleRecord3 ptdrd in diff)
		{
			geu pivotchangerec = new geu(ptdrd);
			pivotchangerec.syi(stream);
			WriteChangeIndexes(stream, ptdrd);
			WriteChangeLabels(stream, ptdrd);
			WriteChangeFlags(stream, ptdrd);
			RecordBase.syi(319, stream);
		}
		RecordBase.syi(317, stream);
	}

	/// <summary>
	/// Writes only when both IsHiddenValue() and IsHidden() are true: a group holding record 1040
	/// with a 1-byte value of 1, closed by 36.
	/// </summary>
	private void WriteChangeFlags(Stream stream, StyleRecord3 changeRecord)
	{
		if (!changeRecord.IsHiddenValue())
		{
			return;
		}
		if (changeRecord.IsHidden())
		{
			BeginRecordGroup sx = new BeginRecordGroup();
			sx.syi(stream);
			RecordBase.syi(1040, 1, 1, stream);
			RecordBase yi = new RecordBase(36);
			yi.syi(stream);
		}
	}

	/// <summary>
	/// Record 324 carries the index count. Each index goes in a 668 record followed by a 327 end,
	/// and 325 closes the list.
	/// </summary>
	private void WriteChangeIndexes(Stream stream, StyleRecord3 changeRecord)
	{
		int[] indexs = changeRecord.Indexes;
		if ( indexs == null)
		{
			return;
		}
		RecordBase.syi(324, indexs.Length, 4, stream);
		for (int i = 0; i < indexs.Length; i++)
		{
			RecordBase.syi(668, indexs[i], 4, stream);
			RecordBase.syi(327, stream);
		}
		RecordBase.syi(325, stream);
	}

	private void WriteChangeLabels(Stream stream, StyleRecord3 changeRecord)
	{
		if (changeRecord.Labels == null)
		{
			return;
		}
		// The first three bytes go out as given. Bytes 3-6 are overwritten with Labels.Length and
		// bytes 7-10 with LinkIndex, four BitConverter bytes each.
		byte[] header = new byte[11] {
			200,2,
			8,4,
			0,0,0,0,
			0,0,0
		};
		Array.Copy(BitConverter.GetBytes(changeRecord.Labels.Length), 0, header, 3, 4);
		Array.Copy(BitConverter.GetBytes(changeRecord.LinkIndex), 0, header, 7, 4);
		stream.Write(header, 0, header.Length);
		// Each label is a 330 record closed by 331, and 329 closes the list.
		foreach (string str in changeRecord.Labels)
		{
			RecordBase.syi(330, str, stream);
			RecordBase.syi(331, stream);
		}
		RecordBase.syi(329, stream);
	}

	/// <summary>
	/// Writes nothing without a snapshot. Otherwise it writes a (3, 15) group with the bzg record,
	/// one ProtectionRecord2 per item, then 2073 and the 36 group end.
	/// </summary>
	internal void WriteCacheSource(Stream stream)
	{
		RuleSnapshot ruleSnapshot = pivotTable.cgpz;
		if (ruleSnapshot == null)
		{
			return;
		}
		BeginRecordGroup brAtBeginOfPivotTableDefinition = new BeginRecordGroup(3, 15);
		brAtBeginOfPivotTableDefinition.syi(stream);
		bzg sxiimi = new bzg(ruleSnapshot);
		sxiimi.syi(stream);
		if (ruleSnapshot.Items != null)
		{
			foreach (ValueTag tag in ruleSnapshot.Items)
			{
				ProtectionRecord2 protectionRecord = new ProtectionRecord2(tag);
				protectionRecord.syi(stream);
			}
		}
		RecordBase.syi(2073, stream);
		RecordBase.syi(36, stream);
	}

	/// <summary>
	/// Always written. Each true flag sets one bit: aylg 1, aylh 256, ayli 65536, so aylg and ayli
	/// alone give 65537. The value is written in 3 bytes under record 5000.
	/// </summary>
	internal void WriteOptionFlags(Stream stream)
	{
		BeginRecordGroup group = new BeginRecordGroup(3, 17);
		group.syi(stream);
		int num = 0;
		if (pivotTable.cgpd.aylg())
		{
			num |= 1;
		}
		if (pivotTable.cgpd.aylh())
		{
			num |= 256;
		}
		if (pivotTable.cgpd.ayli())
		{
			num |= 65536;
		}
		RecordBase.syi(5000, num, 3, stream);
		RecordBase.syi(5001, stream);
		RecordBase.syi(36, stream);
	}

	/// <summary>
	/// A null list writes nothing; otherwise the list record with the given id is closed by id + 1.
	/// </summary>
	private void WriteIndexList(Stream stream, int[] indexes, int id)
	{
		if (indexes == null)
		{
			return;
		}
		IntArrayPacket nfs = new IntArrayPacket(id, indexes);
		nfs.syi(stream);
		RecordBase.syi(id + 1, stream);
	}

	/// <summary>
	/// No row fields means no records; otherwise a dxq record with id 309 is written and closed by
	/// 310.
	/// </summary>
	internal void WriteRowFields(Stream stream)
	{
		PivotFieldCollection rowFields = pivotTable.RowFields;
		if (rowFields.Count == 0)
		{
			return;
		}
		dxq fieldsOfAxis = new dxq(309, rowFields);
		fieldsOfAxis.syi(stream);
		RecordBase yi = new RecordBase(310);
		yi.syi(stream);
	}

	/// <summary>
	/// Null or empty paths write nothing. Otherwise record 299 carries the count, each path's slots
	/// go through WriteItemIndexes, and 300 closes.
	/// </summary>
	internal void WriteRowItemGroups(Stream stream)
	{
		List<PivotItemPath> rowItems = pivotTable.cgpm;
		if ( rowItems == null)
		{
			return;
		}
		int count = rowItems.Count;
		if (count == 0)
		{
			return;
		}
		RecordBase sxfdgar = new RecordBase(299, count);
		sxfdgar.syi(stream);
		for (int i = 0; i < count; i += 1)
		{
			int[] indexes = rowItems[i].Slots;
			WriteItemIndexes(stream, indexes);
		}
		RecordBase yi = new RecordBase(300);
		yi.syi(stream);
	}

	private void WriteItemIndexes(Stream stream, int[] indexes)
	{
		ckd pitIndexArray = new ckd(indexes);
		pitIndexArray.syi(stream);
		// The extra fnh and 389 records are skipped only for exactly four slots with slot 2 equal
		// to slot 0. {1,0,1,0} skips them; {1,0,2,0} or any three-slot array writes them.
		if (indexes.Length != 4 || indexes[2] - indexes[0] != 0)
		{
			fnh pitAttrData = new fnh(indexes);
			pitAttrData.syi(stream);
			RecordBase rbStakedLabels = new RecordBase(389);
			rbStakedLabels.syi(stream);
		}
		RecordBase rb = new RecordBase(298);
		rb.syi(stream);
	}

	/// <summary>
	/// Mirrors WriteRowFields for column fields, with ids 311 and 312.
	/// </summary>
	private void WriteColumnFields(Stream stream)
	{
		PivotFieldCollection columnFields = pivotTable.ColumnFields;
		if (columnFields.Count == 0)
		{
			return;
		}
		dxq fieldsOfAxis = new dxq(311, columnFields);
		fieldsOfAxis.syi(stream);
		RecordBase yi = new RecordBase(312);
		yi.syi(stream);
	}

	/// <summary>
	/// Mirrors WriteRowItemGroups for column item paths, with ids 301 and 302.
	/// </summary>
	internal void WriteColumnItemGroups(Stream stream)
	{
		List<PivotItemPath> colItems = pivotTable.cgpn;
		if ( colItems == null)
		{
			return;
		}
		int count = colItems.Count;
		if (count == 0)
		{
			return;
		}
		RecordBase sxzdacol = new RecordBase(301, count);
		sxzdacol.syi(stream);
		for (int i = 0; i < count; i += 1)
		{
			int[] indexes = colItems[i].Slots;
			WriteItemIndexes(stream, indexes);
		}
		RecordBase yi = new RecordBase(302);
		yi.syi(stream);
	}

	/// <summary>
	/// Record 295 carries the data field count. Each field gets an frx record, its optional
	/// settings groups and a 294 end, and 296 closes.
	/// </summary>
	internal void WriteDataFieldsSection(Stream stream)
	{
		PivotFieldCollection dataFields = pivotTable.DataFields;
		int count = dataFields.Count;
		if (count == 0)
		{
			return;
		}
		RecordBase sxfdadra = new RecordBase(295, count);
		sxfdadra.syi(stream);
		for (int i = 0; i < count; i++)
		{
			PivotField field = dataFields[i];
			DataFieldSettings set = field.cgkn;
			frx fieldSetup = new frx(field);
			fieldSetup.syi(stream);
			WriteDataFieldSettings(stream, set);
			RecordBase yi = new RecordBase(294);
			yi.syi(stream);
		}
		RecordBase ef = new RecordBase(296);
		ef.syi(stream);
	}

	/// <summary>
	/// The two groups are independent, so a field may get neither, either or both. argb() adds the
	/// kkj record, and arga() adds record 2136 with a 1-byte value of 1.
	/// </summary>
	private void WriteDataFieldSettings(Stream stream, DataFieldSettings set)
	{
		if (set.argb())
		{
			BeginRecordGroup uni = new BeginRecordGroup();
			uni.syi(stream);
			kkj showDataAs = new kkj(set);
			showDataAs.syi(stream);
			RecordBase yi = new RecordBase(36);
			yi.syi(stream);
		}
		if (set.arga())
		{
			BeginRecordGroup group = new BeginRecordGroup(3, 15);
			group.syi(stream);
			RecordBase.syi(2136, 1, 1, stream);
			RecordBase yi = new RecordBase(36);
			yi.syi(stream);
		}
	}

	/// <summary>
	/// Record 291 carries the count. Each page field is one PivotFieldRecord4 with a 290 end, and
	/// 292 closes.
	/// </summary>
	internal void WritePageFields(Stream stream)
	{
		PivotFieldCollection pageFields = pivotTable.PageFields;
		int count = pageFields.Count;
		if (count == 0)
		{
			return;
		}
		RecordBase sxzagp = new RecordBase(291, count);
		sxzagp.syi(stream);
		for (int i = 0; i < count; i++)
		{
			PivotFieldRecord4 pageField = new PivotFieldRecord4(pageFields[i]);
			pageField.syi(stream);
			RecordBase yi = new RecordBase(290);
			yi.syi(stream);
		}
		RecordBase ef = new RecordBase(292);
		ef.syi(stream);
	}

	internal void WriteFormats(Stream stream)
	{
		PivotTableFormatCollection formats = pivotTable.cgqi;
		if (formats == null || formats.Count == 0)
		{
			return;
		}
		// The 305 count is formats.Count, while the item records below are written only for
		// formats whose cgsj is not null.
		RecordBase agf = new RecordBase(305, formats.Count);
		agf.syi(stream);
		PivotTableFormat fr = null;
		for (int i = 0; i < formats.Count; i++)
		{
			fr = formats[i];
			if (fr.cgsj != null)
			{
				PivotFormatRecord qfmr = new PivotFormatRecord(fr);
				qfmr.syi(stream);
				WriteAreaSelectionExtended(fr.cgsj, stream);
				RecordBase yi = new RecordBase(304);
				yi.syi(stream);
			}
		}
		RecordBase ef = new RecordBase(306);
		ef.syi(stream);
	}

	/// <summary>
	/// Writes the formats that CountValidConditionalFormats does not count; the counted ones go to
	/// WriteConditionalFormatsExtended. With 5 formats of which 2 are counted, record 0x230 gets 3.
	/// A result below 1 writes nothing.
	/// </summary>
	internal void WriteConditionalFormats(Stream stream)
	{
		PivotConditionalFormatCollection conditionalFormats = pivotTable.ConditionalFormats;
		if (conditionalFormats == null || conditionalFormats.Count == 0)
		{
			return;
		}
		int ignoreCount = PivotValueConverter.CountValidConditionalFormats(conditionalFormats);
		int count = conditionalFormats.Count - ignoreCount;
		if (count < 1)
		{
			return;
		}
		RecordBase opsqf = new RecordBase(0x230, count);
		opsqf.syi(stream);
		PivotConditionalFormat cf = null;
		for (int i = 0; i < conditionalFormats.Count; i++)
		{
			cf = conditionalFormats[i];
			FormatConditionCollection fcc = cf.cgjy;
			// Uses the same cfie test as the extended writer but with false, and skips formats
			// without a condition collection.
			if (fcc == null || fcc.cfie(false))
			{
				continue;
			}
			PivotConditionalFormatRecord pcfdPtg = new PivotConditionalFormatRecord(cf);
			pcfdPtg.syi(stream);
			// For a format with no areas, the loop continues here, before the 0x22F record.
			if (cf.cgju == null || cf.cgju.Count == 0)
			{
				continue;
			}
			RecordBase araPcfAreasData = new RecordBase(0x281, cf.cgju.Count);
			araPcfAreasData.syi(stream);
			for (int j = 0; j < cf.cgju.Count; j++)
			{
				if (cf.cgju[j] != null)
				{
					WriteAreaSelectionExtended(cf.cgju[j], stream);
				}
			}
			RecordBase ebn = new RecordBase(0x282);
			ebn.syi(stream);
			RecordBase pcfs = new RecordBase(0x22F);
			pcfs.syi(stream);
		}
		RecordBase q = new RecordBase(0x231);
		q.syi(stream);
	}

	internal void WriteStyleInfo(Stream stream)
	{
		iep r = new iep(pivotTable);
		r.syi(stream);
	}

	/// <summary>
	/// cgqt() runs before the null check, so it runs even when no filters are written. Each filter
	/// writes its record, then an auto filter if one exists, then a (3, 15) group with record 2079
	/// when cgnc() holds, then a 0x25A end. Record 0x258 closes the section.
	/// </summary>
	internal void WriteFilters(Stream stream)
	{
		pivotTable.cgqt();
		if (pivotTable.PivotFilters == null || pivotTable.PivotFilters.Count == 0)
		{
			return;
		}
		RecordBase sxfisdata = new RecordBase(0x257, pivotTable.PivotFilters.Count);
		sxfisdata.syi(stream);
		for (int i = 0; i < pivotTable.PivotFilters.Count; i++)
		{
			PivotFilter filter = pivotTable.PivotFilters[i];
			PivotFilterRecord filterRecord = new PivotFilterRecord(filter);
			filterRecord.syi(stream);
			if (filter.cgmv != null)
			{
				SheetRecordWriter.WriteAutoFilter(filter.cgmv, stream);
			}
			if (filter.cgnc())
			{
				BeginRecordGroup kjbt = new BeginRecordGroup(3, 15);
				kjbt.syi(stream);
				RecordBase.syi(2079, 1, 1, stream);
				RecordBase.syi(36, stream);
			}
			RecordBase cpg = new RecordBase(0x25A);
			cpg.syi(stream);
		}
		RecordBase cp = new RecordBase(0x258);
		cp.syi(stream);
	}

	/// <summary>
	/// Always written: a group holding the gtt record, the extended conditional formats, record
	/// 0x427 and the 0x24 end.
	/// </summary>
	internal void WriteViewInfo(Stream stream)
	{
		BeginRecordGroup brtAb = new BeginRecordGroup();
		brtAb.syi(stream);
		gtt pconSlicerCachesRecord = new gtt(pivotTable);
		pconSlicerCachesRecord.syi(stream);
		WriteConditionalFormatsExtended(stream);
		RecordBase rwfwali = new RecordBase(0x427);
		rwfwali.syi(stream);
		RecordBase enderecords = new RecordBase(0x24);
		enderecords.syi(stream);
	}

	internal void WriteConditionalFormatsExtended(Stream stream)
	{
		PivotConditionalFormatCollection conditionalFormats = pivotTable.ConditionalFormats;
		if (conditionalFormats == null || conditionalFormats.Count == 0)
		{
			return;
		}
		// Here the counted formats are the ones written, and the loop keeps only those for which
		// cfie(true) holds.
		int ac = PivotValueConverter.CountValidConditionalFormats(conditionalFormats);
		if (ac < 1)
		{
			return;
		}
		RecordHeader4 header = new RecordHeader4(ac);
		header.syi(stream);
		PivotConditionalFormat cf = null;
		for (int i = 0; i < conditionalFormats.Count; i++)
		{
			cf = conditionalFormats[i];
			FormatConditionCollection fcc = cf.cgjy;
			if (fcc == null || !fcc.cfie(true))
			{
				continue;
			}
			PivotConditionalFormatKey formatKey = new PivotConditionalFormatKey(cf);
			formatKey.syi(stream);
			if (cf.cgju == null || cf.cgju.Count == 0)
			{
				continue;
			}
			adg areasRef = new adg(cf.cgju.Count);
			areasRef.syi(stream);
			for (int pArea = 0; pArea < cf.cgju.Count; pArea++)
			{
				if (cf.cgju[pArea] != null)
				{
					WriteAreaSelection(cf.cgju[pArea], stream);
				}
			}
			RecordBase ebn = new RecordBase(0x488);
			ebn.syi(stream);
			RecordBase pcf = new RecordBase(0x47C);
			pcf.syi(stream);
		}
		RecordBase q = new RecordBase(0x47E);
		q.syi(stream);
	}

	/// <summary>
	/// Writes the area record. If the area has filters, it then writes a gmx vector; each filter
	/// writes its record, one IntMessage plus a 1168 per index, and a 1166 end; then 1164 follows.
	/// Record 1162 closes the area in every case.
	/// </summary>
	internal void WriteAreaSelection(PivotArea pr, Stream stream)
	{
		PivotAreaRecord2 fieldSetup = new PivotAreaRecord2(pr);
		fieldSetup.syi(stream);
		if (pr.cggs != null && pr.cggs.Count > 0)
		{
			gmx refsVector = new gmx(pr.cggs.Count);
			refsVector.syi(stream);
			IndexList item = null;
			for (int i = 0; i < pr.cggs.Count; i++)
			{
				PivotAreaFilter tuple = pr.cggs[i];
				PivotAreaFilterRecord2 tupleItem = new PivotAreaFilterRecord2(tuple);
				tupleItem.syi(stream);
				item = tuple.cghl;
				for (int j = 0; j < item.lxt(); j++)
				{
					IntMessage areafilterX14 = new IntMessage(item[j]);
					areafilterX14.syi(stream);
					RecordBase x4ExtRec = new RecordBase(1168);
					x4ExtRec.syi(stream);
				}
				RecordBase x4TupleEndRec = new RecordBase(1166);
				x4TupleEndRec.syi(stream);
			}
			RecordBase x4Filter = new RecordBase(1164);
			x4Filter.syi(stream);
		}
		RecordBase x4 = new RecordBase(1162);
		x4.syi(stream);
	}

	/// <summary>
	/// Same nesting as WriteAreaSelection with a different record set: a PivotAreaRecord vector,
	/// IntegerRecord3 plus 383 per index, 252 per filter, 250 after the filters and 248 at the end.
	/// Formats, the main conditional formats and field areas use this form.
	/// </summary>
	internal void WriteAreaSelectionExtended(PivotArea pr, Stream stream)
	{
		PivotAreaSerializer fieldSetup = new PivotAreaSerializer(pr);
		fieldSetup.syi(stream);
		if (pr.cggs != null && pr.cggs.Count > 0)
		{
			PivotAreaRecord refsVector = new PivotAreaRecord(pr);
			refsVector.syi(stream);
			IndexList item = null;
			for (int i = 0; i < pr.cggs.Count; i++)
			{
				PivotAreaFilter tuple = pr.cggs[i];
				PivotAreaFilterRecord3 tupleItem = new PivotAreaFilterRecord3(tuple);
				tupleItem.syi(stream);
				item = tuple.cghl;
				for (int j = 0; j < item.lxt(); j++)
				{
					IntegerRecord3 memberPropRecord = new IntegerRecord3(item[j]);
					memberPropRecord.syi(stream);
					RecordBase extRecord = new RecordBase(383);
					extRecord.syi(stream);
				}
				RecordBase tupleEndRecord = new RecordBase(252);
				tupleEndRecord.syi(stream);
			}
			RecordBase filterEndRecord = new RecordBase(250);
			filterEndRecord.syi(stream);
		}
		RecordBase arraySeEndRecord = new RecordBase(248);
		arraySeEndRecord.syi(stream);
	}

	/// <summary>
	/// Always written, even with no base fields: record 287 carries the count and 0x120 closes.
	/// Each field writes tj, its subtotals, its area and its layout, then 0x11e.
	/// </summary>
	internal void WriteBaseFields(Stream stream)
	{
		RecordBase sxfe = new RecordBase(287, pivotTable.BaseFields.Count);
		sxfe.syi(stream);
		foreach (PivotField field in pivotTable.BaseFields)
		{
			tj fieldExRecord1 = new tj(field);
			fieldExRecord1.syi(stream);
			WriteFieldSubtotals(field, stream);
			WriteFieldArea(field, stream);
			WriteFieldLayout(field, stream);
			RecordBase fieldExEnd = new RecordBase(0x11e);
			fieldExEnd.syi(stream);
		}
		RecordBase fieldExs = new RecordBase(0x120);
		fieldExs.syi(stream);
	}

	/// <summary>
	/// Writes a group holding the vx record only when cglj() is true.
	/// </summary>
	internal void WriteFieldLayout(PivotField baseField, Stream stream)
	{
		if (!baseField.cglj())
		{
			return;
		}
		BeginRecordGroup brAtPFGroupDefinitions = new BeginRecordGroup();
		brAtPFGroupDefinitions.syi(stream);
		vx groupData = new vx(baseField);
		groupData.syi(stream);
		RecordBase endRecord = new RecordBase(0x24);
		endRecord.syi(stream);
	}

	/// <summary>
	/// Nothing is written when cgkl.aply is null; otherwise the area sits between records 0x1cb and
	/// 0x1cc.
	/// </summary>
	internal void WriteFieldArea(PivotField baseField, Stream stream)
	{
		PivotArea item = baseField.cgkl.aply;
		if (item == null)
		{
			return;
		}
		RecordBase pcrarraysw = new RecordBase(0x1cb);
		pcrarraysw.syi(stream);
		if (item != null)
		{
			WriteAreaSelectionExtended(item, stream);
		}
		RecordBase pcrend = new RecordBase(0x1cc);
		pcrend.syi(stream);
	}

	/// <summary>
	/// The 0x11b count comes from CountSubtotalItems, which counts every item plus the extra
	/// subtotal entries. Items with cgns -1 are still counted but are skipped below.
	/// </summary>
	internal void WriteFieldSubtotals(PivotField baseField, Stream stream)
	{
		if (baseField.cgkm == null || baseField.cgkm.Count == 0)
		{
			return;
		}
		int count = CountSubtotalItems(baseField);
		RecordBase fidata = new RecordBase(0x11b, count);
		fidata.syi(stream);
		int index;
		// The loop bound leaves out the extra entries. With auto subtotals, count is items + 1, so
		// the bound equals the item count; otherwise the bound is count, cut to the item count by
		// Math.Min.
		if (baseField.IsAutoSubtotals)
		{
			index = count - 1;
		}
		else
		{
			index = count;
		}
		index = Math.Min(index, baseField.cgkm.Count);
		for (int i = 0; i < index; i++)
		{
			PivotItem item = baseField.cgkm[i];
			if (item.cgns != -1)
			{
				PivotItemRecord fieldItem = new PivotItemRecord(item);
				fieldItem.syi(stream);
				RecordBase fieldEndRecord = new RecordBase(0x119);
				fieldEndRecord.syi(stream);
			}
		}
		if (baseField.IsAutoSubtotals)
		{
			PivotItemRecord lastItem = new PivotItemRecord(baseField.IsAutoSubtotals);
			lastItem.syi(stream);
			RecordBase endRec2 = new RecordBase(0x119);
			endRec2.syi(stream);
		}
		else if (!baseField.GetSubtotals(PivotFieldSubtotalType.None))
		{
			ushort nn = baseField.cgkl.aplr;
			// Each set bit among bits 1-13 of aplr adds one subtotal record. For example, 3 items
			// with aplr 10 (bits 1 and 3) give count 5, three item records and two subtotal
			// records.
			for (int i = 1; i < 14; i++)
			{
				if (((nn >> i) & 1) != 0)
				{
					PivotItemRecord lastItem = new PivotItemRecord(FormatCodeConverter.PivotSubtotalToCode((PivotFieldSubtotalType)(1 << i)));
					lastItem.syi(stream);
					RecordBase endRec2 = new RecordBase(0x119);
					endRec2.syi(stream);
				}
			}
		}
		RecordBase sawz = new RecordBase(0x11c);
		sawz.syi(stream);
	}

	/// <summary>
	/// Must test the same bits as WriteFieldSubtotals, because its result is both the written count
	/// and the loop bound there.
	/// </summary>
	private int CountSubtotalItems(PivotField baseField)
	{
		int ac = baseField.cgkm.Count;
		if (baseField.IsAutoSubtotals)
		{
			ac++;
		}
		else if (!baseField.GetSubtotals(PivotFieldSubtotalType.None))
		{
			ushort nn = baseField.cgkl.aplr;
			for (int i = 1; i < 14; i++)
			{
				if (((nn >> i) & 1) != 0)
				{
					ac++;
				}
			}
		}
		return ac;
	}
}
