/*
 * Writes a pivot cache as a nested stream of begin, item and end records. It also builds and
 * checks layered hash trees whose authentication paths are packed into a signature buffer,
 * resolves package parts through relationship ids and relative paths, and draws two custom shape
 * outlines with System.Drawing. PivotCacheWriter3 drives the cache output from WriteCache, calling
 * one section writer after another, and each writer brackets its items with matching open and
 * close records. HashTreeBuilder threads one running offset through a signature byte array:
 * BuildTree writes each layer where the previous one ended, and VerifyPath walks the same offsets
 * to rebuild the top root. The smaller classes wrap a body block with optional parameters, step
 * through an integer list, pack pivot cache flags into a nine-byte record, and add or check random
 * block padding whose length sits in the last byte.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

using Aspose.Cells;
using Aspose.Cells.Pivot;

/// <summary>
/// Most sections follow one shape: a begin record that carries the item count, then each item's
/// records closed by a per-item end record, then a closing record. The count written up front must
/// equal the number of items that follow, so a filter added to a loop must also change the count.
/// </summary>
internal sealed class PivotCacheWriter3 : RecordWriterBase
{
	/// <summary>
	/// Read by every Write method; it is taken from the builder's SourceCache in the constructor.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private PivotCache pivotCache;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private PivotCacheBuilder builder;

	/// <summary>
	/// Read once from the workbook settings and handed to gud.bens whenever item values are
	/// written.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool date1904;

	internal PivotCacheWriter3(PivotCacheBuilder cacheBuilder)
	{
		builder = cacheBuilder;
		pivotCache = cacheBuilder.SourceCache;
		// The owner chain is dereferenced here, so the builder must already hold a SourceCache
		// linked to its workbook when the writer is created.
		date1904 = pivotCache.cgic.cgjn.cjet().Settings.Date1904;
	}

	/// <summary>
	/// Writes nothing, not even the archive entry, when there is no cache or when the check on the
	/// workbook's cisg is true. Otherwise it creates the entry, then writes the sheet guid, the
	/// header record, the source, the fields, parameters, areas, data items, dimensions, field
	/// ranges, group items and extension lists, in that order, followed by a single record 180. The
	/// sequence defines the layout of the entry, so moving a call changes what a reader finds
	/// where.
	/// </summary>
	internal override void WriteCache(ArchiveEntryStream stream)
	{
		if (pivotCache == null)
		{
			return;
		}
		if (pivotCache.cgic.cgjn.cjet().cisg.aocx())
		{
			return;
		}
		// The entry has to exist before the first record, because every later write lands in it.
		StreamHelper.CreateEntry(tvg, stream);
		SheetRecordWriter.WriteSheetGuid(stream, pivotCache.cgit);
		PivotCacheRecord2 cacheRecord = new PivotCacheRecord2(builder);
		cacheRecord.syi(stream);
		WriteSourceType(stream);
		WriteViews(stream);
		WriteFieldInfos(stream);
		WriteParameters(stream);
		WriteAreas(stream);
		WriteDataItems(stream);
		WriteDimensions(stream);
		WriteFieldRanges(stream);
		WriteGroupItems(stream);
		WriteCacheExtLists(stream);
		RecordBase endRecord = new RecordBase(180);
		endRecord.syi((Stream)stream);
	}

	/// <summary>
	/// A null list skips the whole section, but an empty list still writes the begin record with
	/// count 0 and its close 432. With two items the output is 431(count 2), bpj, optional
	/// extension, 434, bpj, optional extension, 434, 432.
	/// </summary>
	private void WriteDataItems(Stream stream)
	{
		if (pivotCache.cgiz == null)
		{
			return;
		}
		RecordBase.syi(431, pivotCache.cgiz.Count, 4, stream);
		foreach (CacheFieldDataItem item in pivotCache.cgiz)
		{
			bpj itemRecord = new bpj(item);
			itemRecord.syi(stream);
			WriteDataItemExtension(stream, item);
			RecordBase.syi(434, stream);
		}
		RecordBase.syi(432, stream);
	}

	/// <summary>
	/// Runs only when abbz() is true and then wraps everything in a record group closed by 36.
	/// Inside it, the abbx items sit between 1028 and 1029, and the abby rows sit between 1031 and
	/// 1032, with each row wrapped in 1033 and 1034 and holding one ExtensionHeader per cell.
	/// Records 1027 and 1039 come after the rows. A row with no cells still writes its 1033/1034
	/// pair.
	/// </summary>
	private void WriteDataItemExtension(Stream stream, CacheFieldDataItem item)
	{
		if (!item.abbz())
		{
			return;
		}
		BeginRecordGroup beginGroup = new BeginRecordGroup();
		beginGroup.syi(stream);
		ewe headerRecord = new ewe(item);
		headerRecord.syi(stream);
		emd detailRecord = new emd(item);
		detailRecord.syi(stream);
		RecordBase.syi(1028, stream);
		foreach (PivotItemRecord2 pivotItem in item.abbx)
		{
			wn pivotItemRecord = new wn(pivotItem);
			pivotItemRecord.syi(stream);
		}
		RecordBase.syi(1029, stream);
		RecordBase.syi(1031, stream);
		foreach (PivotCellRecord[] row in item.abby)
		{
			RecordBase.syi(1033, stream);
			foreach (PivotCellRecord cell in row)
			{
				ExtensionHeader cellRecord = new ExtensionHeader(cell);
				cellRecord.syi(stream);
			}
			RecordBase.syi(1034, stream);
		}
		RecordBase.syi(1032, stream);
		RecordBase.syi(1027, stream);
		RecordBase.syi(1039, stream);
		RecordBase.syi(36, stream);
	}

	/// <summary>
	/// Same count, item, close pattern as the other list sections; a null cgiv writes nothing.
	/// </summary>
	private void WriteGroupItems(Stream stream)
	{
		if (pivotCache.cgiv == null)
		{
			return;
		}
		RecordBase.syi(488, pivotCache.cgiv.Count, 4, stream);
		foreach (CacheGroupItem groupItem in pivotCache.cgiv)
		{
			IdPairHeader groupRecord = new IdPairHeader(groupItem);
			groupRecord.syi(stream);
			RecordBase.syi(493, stream);
		}
		RecordBase.syi(489, stream);
	}

	/// <summary>
	/// Each range becomes a StringPairRecord closed by 491; a null cgiu writes nothing.
	/// </summary>
	private void WriteFieldRanges(Stream stream)
	{
		if (pivotCache.cgiu == null)
		{
			return;
		}
		RecordBase.syi(486, pivotCache.cgiu.Count, 4, stream);
		foreach (CacheFieldRange range in pivotCache.cgiu)
		{
			StringPairRecord rangeRecord = new StringPairRecord(range);
			rangeRecord.syi(stream);
			RecordBase.syi(491, stream);
		}
		RecordBase.syi(487, stream);
	}

	/// <summary>
	/// Each dimension becomes an hrx record closed by 276; a null cgix writes nothing.
	/// </summary>
	private void WriteDimensions(Stream stream)
	{
		if (pivotCache.cgix == null)
		{
			return;
		}
		RecordBase.syi(273, pivotCache.cgix.Count, 4, stream);
		foreach (CacheDimension dimension in pivotCache.cgix)
		{
			hrx dimensionRecord = new hrx(dimension);
			dimensionRecord.syi(stream);
			RecordBase.syi(276, stream);
		}
		RecordBase.syi(274, stream);
	}

	/// <summary>
	/// Each parameter becomes a NameRecord3 closed by 272; a null cgiw writes nothing.
	/// </summary>
	private void WriteParameters(Stream stream)
	{
		if (pivotCache.cgiw == null)
		{
			return;
		}
		RecordBase.syi(269, pivotCache.cgiw.Count, 4, stream);
		foreach (CacheParameterInfo parameter in pivotCache.cgiw)
		{
			NameRecord3 parameterRecord = new NameRecord3(parameter);
			parameterRecord.syi(stream);
			RecordBase.syi(272, stream);
		}
		RecordBase.syi(270, stream);
	}

	/// <summary>
	/// For each field info the writer emits dqi first, then iei closed by 200 only when armr is
	/// set, then the field's group items and its extensions, and finally 198. The nested sections
	/// must stay inside the 198 close, or they would attach to the wrong field.
	/// </summary>
	private void WriteFieldInfos(Stream stream)
	{
		if (pivotCache.cgiy == null)
		{
			return;
		}
		List<CacheFieldInfo> list = pivotCache.cgiy;
		RecordBase.syi(195, list.Count, 4, stream);
		foreach (CacheFieldInfo info in list)
		{
			dqi infoRecord = new dqi(info);
			infoRecord.syi(stream);
			if (info.armr != null)
			{
				iei detailRecord = new iei(info);
				detailRecord.syi(stream);
				RecordBase.syi(200, stream);
			}
			WriteFieldGroupItems(info, stream);
			WriteFieldInfoExtensions(info, stream);
			RecordBase.syi(198, stream);
		}
		RecordBase.syi(196, stream);
	}

	/// <summary>
	/// Nothing is written unless arod() is true. After that, arob() and aroc() each add their own
	/// group closed by 36, so a field can carry none, one or both groups.
	/// </summary>
	private void WriteFieldInfoExtensions(CacheFieldInfo info, Stream stream)
	{
		if (!info.arod())
		{
			return;
		}
		if (info.arob())
		{
			BeginRecordGroup beginGroup = new BeginRecordGroup();
			beginGroup.syi(stream);
			cwt extensionRecord = new cwt(info);
			extensionRecord.syi(stream);
			RecordBase endGroup = new RecordBase(36);
			endGroup.syi(stream);
		}
		if (info.aroc())
		{
			BeginRecordGroup beginGroup = new BeginRecordGroup(3, 15);
			beginGroup.syi(stream);
			byte[] array = new byte[11]
			{
				172, 16, 8, 0, 0, 0, 0, 0, 0, 0,
				0
			};
			// The first four bytes of arnh's BitConverter encoding, in platform byte order, fill
			// offsets 7 to 10 of the fixed block. The bytes before them stay as given.
			Array.Copy(BitConverter.GetBytes(info.arnh), 0, (Array)array, 7, 4);
			// This raw write bypasses the record classes, so the block has to stay exactly 11
			// bytes for the following 36 record to line up.
			stream.Write(array, 0, 11);
			RecordBase endGroup = new RecordBase(36);
			endGroup.syi(stream);
		}
	}

	/// <summary>
	/// Each group item is a CodePageRecord. When it has trm levels, those are nested between 439
	/// (with their count) and 440, and every item is closed by 438. A null arms writes nothing.
	/// </summary>
	private void WriteFieldGroupItems(CacheFieldInfo info, Stream stream)
	{
		if (info.arms == null)
		{
			return;
		}
		RecordBase.syi(435, info.arms.Count, 4, stream);
		foreach (FieldGroupItem item in info.arms)
		{
			CodePageRecord itemRecord = new CodePageRecord(item);
			itemRecord.syi(stream);
			if (item.trm != null)
			{
				RecordBase.syi(439, item.trm.Count, 4, stream);
				foreach (GroupLevelInfo level in item.trm)
				{
					WriteGroupLevel(level, stream);
				}
				RecordBase.syi(440, stream);
			}
			RecordBase.syi(438, stream);
		}
		RecordBase.syi(436, stream);
	}

	/// <summary>
	/// The level record is always written and always closed by 442. The bvez items inside it, each
	/// closed by 446, are written only when that list is non-null.
	/// </summary>
	private void WriteGroupLevel(GroupLevelInfo level, Stream stream)
	{
		ajc levelRecord = new ajc(level);
		levelRecord.syi(stream);
		if (level.bvez != null)
		{
			RecordBase.syi(443, level.bvez.Count, 4, stream);
			foreach (GroupItemInfo groupItem in level.bvez)
			{
				RecordHeaderBuilder groupItemRecord = new RecordHeaderBuilder(groupItem);
				groupItemRecord.syi(stream);
				RecordBase.syi(446, stream);
			}
			RecordBase.syi(444, stream);
		}
		RecordBase.syi(442, stream);
	}

	/// <summary>
	/// Written only when cgia is set: a group holding the flags record and its 1067 close, ended by
	/// 36.
	/// </summary>
	internal void WriteCacheExtLists(Stream stream)
	{
		if (pivotCache.cgia != null)
		{
			BeginRecordGroup beginGroup = new BeginRecordGroup();
			beginGroup.syi(stream);
			PivotCacheFlagsRecord flagsRecord = new PivotCacheFlagsRecord(pivotCache);
			flagsRecord.syi(stream);
			RecordBase flagsEnd = new RecordBase(1067);
			flagsEnd.syi(stream);
			RecordBase endGroup = new RecordBase(36);
			endGroup.syi(stream);
		}
	}

	/// <summary>
	/// Unlike the other sections this one is never skipped. A null cgij is replaced on the cache by
	/// an empty list, so begin 181 with count 0 and end 182 are still written, and the cache keeps
	/// that list afterwards. Each field writes its record, then the items block when IsFlag4() is
	/// false, then filters when HasGrouping() is true, then FieldRefs between 253 and 254 when
	/// there are any, then extensions, and is closed by 184.
	/// </summary>
	internal void WriteViews(Stream stream)
	{
		if (pivotCache.cgij == null)
		{
			pivotCache.cgij = new List<CacheField>();
		}
		RecordBase beginRecord = new RecordBase(181, pivotCache.cgij.Count);
		beginRecord.syi(stream);
		CacheField field = null;
		int i = 0;

		while (i < pivotCache.cgij.Count)
		{
			field = pivotCache.cgij[i];
			ExtendedRecordBuilder fieldRecord = new ExtendedRecordBuilder(field);
			fieldRecord.syi(stream);
			if (!field.IsFlag4())
			{
				BiffHeaderRecord2 itemsRecord = new BiffHeaderRecord2(field);
				itemsRecord.syi(stream);
				// The shared items land inside the block opened by BiffHeaderRecord2 and closed by
				// 190, since WriteViewSortKeys adds no brackets of its own.
				WriteViewSortKeys(field, stream);
				RecordBase itemsEnd = new RecordBase(190);
				itemsEnd.syi(stream);
			}
			if (field.HasGrouping())
			{
				WriteViewFilters(field, stream);
			}
			if (field.FieldRefs != null && field.FieldRefs.Count != 0)
			{
				RecordBase namesBegin = new RecordBase(253, field.FieldRefs.Count);
				namesBegin.syi(stream);
				for (int j = 0; j < field.FieldRefs.Count; j++)
				{
					WriteFilterItems(field.FieldRefs[j], stream);
				}
				RecordBase namesEnd = new RecordBase(254);
				namesEnd.syi(stream);
			}
			WriteCacheFieldExtensions(field, stream);
			RecordBase fieldEnd = new RecordBase(184);
			fieldEnd.syi(stream);
			++i;
		}
		RecordBase endRecord = new RecordBase(182);
		endRecord.syi(stream);
	}

	/// <summary>
	/// Nothing is written unless HasGroupingData() is true. The range group writes a fixed 11-byte
	/// block, and the paired-items group writes the 2106/2107 bracket only when pairs exist.
	/// </summary>
	private void WriteCacheFieldExtensions(CacheField field, Stream stream)
	{
		if (!field.HasGroupingData())
		{
			return;
		}
		if (field.HasRangeGroup())
		{
			BeginRecordGroup beginGroup = new BeginRecordGroup();
			beginGroup.syi(stream);
			stream.Write(new byte[11]
			{
				245, 8, 8, 0, 0, 0, 0, 1, 0, 0,
				0
			}, 0, 11);
			RecordBase endGroup = new RecordBase(36);
			endGroup.syi(stream);
		}
		if (field.HasPairedItems())
		{
			BeginRecordGroup beginGroup = new BeginRecordGroup(3, 15);
			beginGroup.syi(stream);
			// With no pairs, the group's begin record and its 36 close are still written, leaving
			// an empty group.
			if (field.PairedItems != null && field.PairedItems.Count > 0)
			{
				RecordBase.syi(2106, stream);
				foreach (IdNamePair pair in field.PairedItems)
				{
					gja pairRecord = new gja(pair);
					pairRecord.syi(stream);
				}
				RecordBase.syi(2107, stream);
			}
			RecordBase endGroup = new RecordBase(36);
			endGroup.syi(stream);
		}
	}

	/// <summary>
	/// The grouping record and its 220 close are always written. When ItemMap is null or holds no
	/// entries, a gcr record closed by 224 is written, but only if there are grouping items.
	/// Otherwise the map is written: 225 with the entry count, one record 26 per entry, then 226.
	/// For example, a map of three entries gives 225(3), three 26 records, 226. The grouping items
	/// follow in either case.
	/// </summary>
	internal void WriteViewFilters(CacheField field, Stream stream)
	{
		PivotGroupingState grouping = field.Grouping;
		PairRecord groupingRecord = new PairRecord(grouping);
		groupingRecord.syi(stream);
		if (field.IsFlag4() || (grouping.ItemMap != null && grouping.ItemMap.lxt() >= 0) || field.Grouping != null)
		{
			if (grouping.ItemMap == null || grouping.ItemMap.lxt() == 0)
			{
				if (grouping.Items != null && grouping.Items.Count > 0)
				{
					gcr rangeRecord = new gcr(grouping);
					rangeRecord.syi(stream);
					RecordBase rangeEnd = new RecordBase(224);
					rangeEnd.syi(stream);
				}
			}
			else
			{
				RecordBase mapBegin = new RecordBase(225, grouping.ItemMap.lxt());
				mapBegin.syi(stream);
				for (int i = 0; i < grouping.ItemMap.lxt(); i++)
				{
					RecordBase mapEntry = new RecordBase(26, grouping.ItemMap[i]);
					mapEntry.syi(stream);
				}
				RecordBase mapEnd = new RecordBase(226);
				mapEnd.syi(stream);
			}
			WriteViewItems(grouping, stream);
		}
		RecordBase groupingEnd = new RecordBase(220);
		groupingEnd.syi(stream);
	}

	/// <summary>
	/// Writes nothing for a null or empty Items list; otherwise 221 with the count, one gud.bens
	/// record per item using the workbook's date setting, then 222.
	/// </summary>
	internal void WriteViewItems(PivotGroupingState grouping, Stream stream)
	{
		if (grouping.Items == null || grouping.Items.Count == 0)
		{
			return;
		}
		RecordBase beginRecord = new RecordBase(221, grouping.Items.Count);
		beginRecord.syi(stream);
		for (int i = 0; i < grouping.Items.Count; i++)
		{
			gud.bens(grouping.Items[i], date1904).syi(stream);
		}
		RecordBase endRecord = new RecordBase(222);
		endRecord.syi(stream);
	}

	/// <summary>
	/// Emits one record per shared item and no count or close, so the caller must supply the
	/// surrounding block.
	/// </summary>
	internal void WriteViewSortKeys(CacheField field, Stream stream)
	{
		if (field.SharedItems == null || field.SharedItems.Count == 0)
		{
			return;
		}
		for (int i = 0; i < field.SharedItems.Count; i++)
		{
			gud.bens(field.SharedItems[i], date1904).syi(stream);
		}
	}

	/// <summary>
	/// Shared by the view and area writers. The CellRangeInfo record is always written and closed
	/// by 256. When xrq() returns a non-empty list, its items are nested between 257 (with the
	/// count) and 258, each followed by 260.
	/// </summary>
	internal void WriteFilterItems(CacheFieldItems fieldItems, Stream stream)
	{
		CellRangeInfo nameRecord = new CellRangeInfo(fieldItems);
		nameRecord.syi(stream);
		ReportItemList items = fieldItems.xrq();
		if (items != null && items.Count != 0)
		{
			RecordBase pairsBegin = new RecordBase(257, items.Count);
			pairsBegin.syi(stream);
			for (int i = 0; i < items.Count; i++)
			{
				HeaderEncoder pairRecord = new HeaderEncoder(items[i]);
				pairRecord.syi(stream);
				RecordBase pairEnd = new RecordBase(260);
				pairEnd.syi(stream);
			}
			RecordBase pairsEnd = new RecordBase(258);
			pairsEnd.syi(stream);
		}
		RecordBase nameEnd = new RecordBase(256);
		nameEnd.syi(stream);
	}

	/// <summary>
	/// A null or empty cgim writes nothing at all, not even an empty begin/end pair.
	/// </summary>
	internal void WriteAreas(Stream stream)
	{
		if (pivotCache.cgim == null || pivotCache.cgim.Count == 0)
		{
			return;
		}
		RecordBase beginRecord = new RecordBase(243, pivotCache.cgim.Count);
		beginRecord.syi(stream);
		PageRef pageRef = null;
		for (int i = 0; i < pivotCache.cgim.Count; i++)
		{
			pageRef = pivotCache.cgim[i];
			StringRecord8 itemRecord = new StringRecord8(pageRef);
			itemRecord.syi(stream);
			if (pageRef.cafh != null)
			{
				WritePivotArea(pageRef.cafh, stream);
			}
			if (pageRef.caff != null && pageRef.caff.Count != 0)
			{
				RecordBase namesBegin = new RecordBase(253, pageRef.caff.Count);
				namesBegin.syi(stream);
				for (int j = 0; j < pageRef.caff.Count; j++)
				{
					WriteFilterItems(pageRef.caff[j], stream);
				}
				RecordBase namesEnd = new RecordBase(254);
				namesEnd.syi(stream);
			}
			RecordBase itemEnd = new RecordBase(246);
			itemEnd.syi(stream);
		}
		RecordBase endRecord = new RecordBase(244);
		endRecord.syi(stream);
	}

	/// <summary>
	/// Opens the rule and filters records, then writes each filter with its indexes (each index
	/// closed by 383) and a 252 close. It ends with 250 and then 248, closing in reverse of the
	/// opening order. cggs and every filter's cghl must be non-null.
	/// </summary>
	internal void WritePivotArea(PivotArea area, Stream stream)
	{
		PivotAreaSerializer ruleRecord = new PivotAreaSerializer(area, true);
		ruleRecord.syi(stream);
		PivotAreaRecord filtersRecord = new PivotAreaRecord(area);
		filtersRecord.syi(stream);
		int i = 0;
		IndexList indexes;
		while (i < area.cggs.Count)
		{
			PivotAreaFilter pivotAreaFilter = area.cggs[i];
			PivotAreaFilterRecord3 filterRecord = new PivotAreaFilterRecord3(pivotAreaFilter);
			filterRecord.syi(stream);
			indexes = pivotAreaFilter.cghl;
			for (int j = 0; j < indexes.lxt(); j++)
			{
				IntegerRecord3 indexRecord = new IntegerRecord3(indexes[j]);
				indexRecord.syi(stream);
				RecordBase indexEnd = new RecordBase(383);
				indexEnd.syi(stream);
			}
			RecordBase filterEnd = new RecordBase(252);
			filterEnd.syi(stream);
			++i;
		}
		RecordBase filtersEnd = new RecordBase(250);
		filtersEnd.syi(stream);
		RecordBase ruleEnd = new RecordBase(248);
		ruleEnd.syi(stream);
	}

	/// <summary>
	/// The hal record and the 186 close are always written. Only the sheet, consolidation and
	/// external types add records between them; any other source type writes just the pair.
	/// </summary>
	internal void WriteSourceType(Stream stream)
	{
		hal sourceRecord = new hal(pivotCache);
		sourceRecord.syi(stream);
		PivotTableSourceType pivotTableSourceType = pivotCache.cgid.GetSourceType();
		switch (pivotTableSourceType)
		{
		case PivotTableSourceType.Sheet:
			WriteSheetSource(stream);
			break;
		case PivotTableSourceType.Consolidation:
			WriteConsolidationSource(stream);
			break;
		case PivotTableSourceType.External:
		{
			// For an external source cgid must be a PivotSourceInfo, or the cast throws. Without a
			// SourceReference nothing extra is written.
			PivotSourceInfo sourceInfo = (PivotSourceInfo)pivotCache.cgid;
			if (sourceInfo.SourceReference != null)
			{
				BeginRecordGroup beginGroup = new BeginRecordGroup();
				beginGroup.syi(stream);
				RecordBase.syj(1182, sourceInfo.SourceReference, stream);
				RecordBase.syi(36, stream);
			}
			break;
		}
		}
		RecordBase sourceEnd = new RecordBase(186);
		sourceEnd.syi(stream);
	}

	/// <summary>
	/// Takes the first source field, so SourceFields must hold at least one entry for a sheet
	/// source.
	/// </summary>
	internal void WriteSheetSource(Stream stream)
	{
		ajy rangeRecord = new ajy(builder.SourceFields[0]);
		rangeRecord.syi(stream);
		RecordBase rangeEnd = new RecordBase(188);
		rangeEnd.syi(stream);
	}

	internal void WriteConsolidationSource(Stream stream)
	{
		// For a consolidation source cgid must be a PivotFieldSet, or the cast throws.
		PivotFieldSet fieldSet = (PivotFieldSet)pivotCache.cgid;
		BinaryRecord4 consolidationRecord = new BinaryRecord4(fieldSet);
		consolidationRecord.syi(stream);
		WriteConsolidationRanges(stream, fieldSet);
		WriteConsolidationPages(stream, fieldSet);
		RecordBase consolidationEnd = new RecordBase(208);
		consolidationEnd.syi(stream);
	}

	/// <summary>
	/// Each absf entry becomes a block of 211 (with its length) and 212. For example, absf = {{p,
	/// q}, {}} writes 209(2), 211(2), bdb p, 214, bdb q, 214, 212, 211(0), 212, 210. A null or
	/// empty absf writes nothing.
	/// </summary>
	internal void WriteConsolidationRanges(Stream stream, PivotFieldSet fieldSet)
	{
		if (fieldSet.absf != null && fieldSet.absf.Length != 0)
		{
			RecordBase pagesBegin = new RecordBase(209, fieldSet.absf.Length);
			pagesBegin.syi(stream);
			for (int i = 0; i < fieldSet.absf.Length; i++)
			{
				string[] array = fieldSet.absf[i];
				// An empty page writes only its begin and end records.
				if (array.Length != 0)
				{
					RecordBase pageBegin = new RecordBase(211, array.Length);
					pageBegin.syi(stream);
					for (int j = 0; j < array.Length; j++)
					{
						bdb itemRecord = new bdb(array[j]);
						itemRecord.syi(stream);
						RecordBase itemEnd = new RecordBase(214);
						itemEnd.syi(stream);
					}
					RecordBase pageEnd = new RecordBase(212);
					pageEnd.syi(stream);
				}
				else
				{
					RecordBase emptyPageBegin = new RecordBase(211, 0);
					emptyPageBegin.syi(stream);
					RecordBase emptyPageEnd = new RecordBase(212);
					emptyPageEnd.syi(stream);
				}
			}
			RecordBase pagesEnd = new RecordBase(210);
			pagesEnd.syi(stream);
		}
	}

	internal void WriteConsolidationPages(Stream stream, PivotFieldSet fieldSet)
	{
		if (fieldSet.abse != null && fieldSet.abse.Length != 0)
		{
			RecordBase rangesBegin = new RecordBase(215, fieldSet.abse.Length);
			rangesBegin.syi(stream);
			for (int i = 0; i < fieldSet.abse.Length; i++)
			{
				// Entry i of abse is paired with SourceFields[i], so SourceFields needs at least
				// as many entries as abse.
				hsv rangeRecord = new hsv(fieldSet.abse[i].bmvb, builder.SourceFields[i]);
				rangeRecord.syi(stream);
				RecordBase rangeEnd = new RecordBase(218);
				rangeEnd.syi(stream);
			}
			RecordBase rangesEnd = new RecordBase(216);
			rangesEnd.syi(stream);
		}
	}

	/// <summary>
	/// Compares every element's runtime type with that of element 0. A list with zero or one
	/// element returns true, and a null element throws from GetType once there are two or more
	/// elements.
	/// </summary>
	internal bool AllSameType(ArrayList list)
	{
		bool result = true;
		for (int i = 1; i < list.Count; i++)
		{
			if (list[0].GetType() != list[i].GetType())
			{
				result = false;
				break;
			}
		}
		return result;
	}
}

/// <summary>
/// Computes hash-tree roots from leaves derived by Engine.WriteBlocks from the secret seed, writes
/// layered authentication paths, and rebuilds roots from them. Each layer of a signature holds a
/// leaf part of roundKeyLength * arvr bytes followed by blocksPerChunk sibling nodes of arvr bytes
/// each. The root of each layer is the message signed by the layer above.
/// </summary>
internal sealed class HashTreeBuilder
{
	/// <summary>
	/// May be null; in that case the constructor computes no root and Result stays null.
	/// </summary>
	private readonly byte[] secretSeed;

	private readonly byte[] publicSeed;

	internal readonly CipherCore Parameters;

	internal readonly BlockTransformer Engine;

	internal readonly byte[] Result;

	internal HashTreeBuilder(CipherCore parameters, byte[] secret, byte[] seed)
	{
		secretSeed = secret;
		publicSeed = seed;
		Parameters = parameters;
		Engine = new BlockTransformer(parameters);
		StateBlock state = new StateBlock();
		// The root address uses the top layer, rounds - 1, and tree index 0.
		state.SetFirstWord((uint)(parameters.rounds - 1));
		state.SetLongField(0uL);
		byte[] root = null;
		if (secret != null)
		{
			// Starting at leaf 0 with height blocksPerChunk covers all 2^blocksPerChunk leaves of
			// the top tree, which is also the number of leaves that get generated.
			root = new byte[parameters.arvr];
			ComputeSubtreeRoot(secret, 0u, parameters.blocksPerChunk, seed, state, root, 0);
		}
		Result = root;
	}

	/// <summary>
	/// The signature is written from GetTreeSignatureOffset onward. Layer 0 signs the message at
	/// treeIndex and leafIndex, and each higher layer signs the root rebuilt from the layer below.
	/// Per layer, the leaf index is the low blocksPerChunk bits of the tree index and the tree
	/// index shifts right by that many bits. For example, with blocksPerChunk 3 and treeIndex 46,
	/// layer 1 uses leaf 46 &amp; 7 = 6 and tree 5.
	/// </summary>
	internal void BuildTree(byte[] message, ulong treeIndex, uint leafIndex, byte[] signature)
	{
		StateBlock state = new StateBlock();
		state.SetFirstWord(0u);
		state.SetLongField(treeIndex);
		int offset = GetTreeSignatureOffset(Parameters);
		int layerOffset = offset;
		WriteLayerSignature(message, secretSeed, leafIndex, publicSeed, state, signature, ref offset);
		state.SetFirstWord(0u);
		state.SetLongField(treeIndex);
		// layerOffset holds where this layer began, because offset has already moved past it.
		byte[] node = ComputeRootFromSignature(leafIndex, signature, layerOffset, message, publicSeed, state);
		for (uint layer = 1u; layer < Parameters.rounds; layer = (uint)((int)layer + 1))
		{
			// Only the low blocksPerChunk bits are kept, so narrowing treeIndex to int first
			// leaves the result unchanged as long as blocksPerChunk is below 32.
			leafIndex = (uint)((int)treeIndex & ((1 << (int)Parameters.blocksPerChunk) - 1));
			treeIndex >>= (int)Parameters.blocksPerChunk;
			state.SetFirstWord(layer);
			state.SetLongField(treeIndex);
			int nextOffset = offset;
			WriteLayerSignature(node, secretSeed, leafIndex, publicSeed, state, signature, ref offset);
			// The top layer's root is not rebuilt because no layer above signs it.
			if (layer < Parameters.rounds - 1)
			{
				node = ComputeRootFromSignature(leafIndex, signature, nextOffset, node, publicSeed, state);
			}
		}
	}

	/// <summary>
	/// First derives the leaf node from the leaf part at offset with Engine.WriteRows, then climbs
	/// blocksPerChunk levels, hashing with one stored sibling per level. Bit level of leafIndex
	/// decides the argument order: when it is clear the current node goes first, and when it is set
	/// the sibling goes first. For example, leafIndex 5 with three levels moves the node index 5,
	/// 2, 1, 0, taking (i - 1) / 2 at set bits and i / 2 at clear bits.
	/// </summary>
	private byte[] ComputeRootFromSignature(uint leafIndex, byte[] signature, int offset, byte[] message, byte[] seed, StateBlock address)
	{
		int nodeLength = Parameters.arvr;
		StateBlock state = new StateBlock(address, 0u);
		state.SetCounter(leafIndex);
		byte[] node = new byte[Parameters.arvr];
		Engine.WriteRows(signature, offset, message, seed, state, node, 0);
		offset += (int)Parameters.roundKeyLength * nodeLength;
		// Re-seeding with 2 matches the seed ComputeSubtreeRoot uses for inner nodes, so the
		// rebuilt path hashes with the same addresses that produced the tree.
		state.ResetWithSeed(2u);
		state.SetTrailerB(leafIndex);
		for (int level = 0; level < Parameters.blocksPerChunk; level++)
		{
			state.SetTrailerA((uint)(level + 1));
			if ((leafIndex & (1 << level)) == 0)
			{
				state.SetTrailerB(state.GetTrailer() / 2u);
				Parameters.arwd(state, node, 0, signature, offset);
			}
			else
			{
				state.SetTrailerB((state.GetTrailer() - 1) / 2u);
				Parameters.arwe(state, signature, offset, node, 0);
			}
			offset += Parameters.arvr;
		}
		return node;
	}

	/// <summary>
	/// Writes the leaf part, then one node per level: the root of the sibling subtree at that
	/// level. For leafIndex 5, level 0 takes leaf 4, level 1 takes the subtree starting at 6
	/// (leaves 6 to 7), and level 2 takes the subtree starting at 0 (leaves 0 to 3). offset ends
	/// (roundKeyLength + blocksPerChunk) * arvr bytes further on, ready for the next layer.
	/// </summary>
	private void WriteLayerSignature(byte[] message, byte[] secret, uint leafIndex, byte[] seed, StateBlock address, byte[] signature, ref int offset)
	{
		StateBlock state = new StateBlock(address, 0u);
		state.SetCounter(leafIndex);
		Engine.WriteChunks(message, secret, seed, state, signature, offset);
		offset += (int)(Parameters.roundKeyLength * Parameters.arvr);
		state = new StateBlock(address, 2u);
		for (int level = 0; level < Parameters.blocksPerChunk; level++)
		{
			uint sibling = (leafIndex >> level) ^ 1;
			ComputeSubtreeRoot(secret, sibling << level, level, seed, state, signature, offset);
			offset += Parameters.arvr;
		}
	}

	/// <summary>
	/// startIndex must be a multiple of 2^height or the method throws. Leaves are generated in
	/// order and pushed on a stack. While the top entry has the current height, it is popped as the
	/// left child and merged, so at most height + 1 entries are held. For height 2, leaves 0 and 1
	/// merge to height 2, leaf 2 waits, and leaf 3 merges with it and then with the first pair,
	/// leaving one entry: the root. For height 0 the single leaf is returned.
	/// </summary>
	private void ComputeSubtreeRoot(byte[] secret, uint startIndex, int height, byte[] seed, StateBlock address, byte[] output, int offset)
	{
		if ((startIndex >> height) << height != startIndex)
		{
			throw new InvalidOperationException();
		}
		int nodeLength = Parameters.arvr;
		Stack<fy> stack = new Stack<fy>();
		StateBlock state = new StateBlock(address);
		for (uint index = 0u; index < (1 << height); index++)
		{
			state.ResetWithSeed(0u);
			state.SetCounter(startIndex + index);
			byte[] node = new byte[nodeLength];
			Engine.WriteBlocks(secret, seed, state, node, 0);
			state.ResetWithSeed(2u);
			state.SetTrailerA(1u);
			state.SetTrailerB(startIndex + index);
			uint nodeHeight = 1u;
			uint nodeIndex = startIndex + index;
			while (stack.Count > 0 && stack.Peek().Checksum() == nodeHeight)
			{
				nodeIndex = (nodeIndex - 1) / 2u;
				state.SetTrailerB(nodeIndex);
				fy leftNode = stack.Pop();
				Parameters.arwe(state, leftNode.Data(), 0, node, 0);
				nodeHeight++;
				state.SetTrailerA(nodeHeight);
			}
			stack.Push(new fy(node, nodeHeight));
		}
		// After all 2^height leaves, exactly one entry remains, and it is the root.
		Array.Copy(stack.Peek().Data(), 0, output, offset, nodeLength);
	}

	/// <summary>
	/// Starts at the same offset BuildTree uses and, for each higher layer, steps by
	/// (blocksPerChunk + roundKeyLength) * arvr, the size WriteLayerSignature wrote per layer.
	/// Unlike BuildTree it also rebuilds the top root, which ArrayCopier.acro then compares with
	/// expectedRoot.
	/// </summary>
	internal bool VerifyPath(byte[] message, byte[] signature, byte[] seed, ulong treeIndex, uint leafIndex, byte[] expectedRoot)
	{
		int offset = GetTreeSignatureOffset(Parameters);
		StateBlock state = new StateBlock();
		state.SetFirstWord(0u);
		state.SetLongField(treeIndex);
		byte[] node = ComputeRootFromSignature(leafIndex, signature, offset, message, seed, state);
		for (uint layer = 1u; layer < Parameters.rounds; layer = (uint)((int)layer + 1))
		{
			leafIndex = (uint)((int)treeIndex & ((1 << (int)Parameters.blocksPerChunk) - 1));
			treeIndex >>= (int)Parameters.blocksPerChunk;
			state.SetFirstWord(layer);
			state.SetLongField(treeIndex);
			offset += (int)(Parameters.blocksPerChunk + Parameters.roundKeyLength) * Parameters.arvr;
			node = ComputeRootFromSignature(leafIndex, signature, offset, node, seed, state);
		}
		return ArrayCopier.acro(expectedRoot, node);
	}

	/// <summary>
	/// The number of bytes in the signature before the first layer. For example, with arvy 5,
	/// tweaks 10 and arvr 16 the offset is (6 * 10 + 1) * 16 = 976.
	/// </summary>
	private static int GetTreeSignatureOffset(CipherCore parameters)
	{
		return ((parameters.arvy + 1) * parameters.tweaks + 1) * parameters.arvr;
	}
}

/// <summary>
/// Finds parts in root by path and follows relationship ids, either from a part's own relationships
/// or from the package-level registry, turning each target into a full path with ResolvePath.
/// </summary>
internal abstract class PartResolver
{
	protected gcn root;

	protected bwn Package;

	/// <summary>
	/// The package-level registry, used when ResolveRelative has no source part.
	/// </summary>
	private readonly NameRegistry2 registry = new NameRegistry2(StringTable.xjd(-301357307));

	protected PartResolver()
	{
	}

	public gcn GetRoot()
	{
		return root;
	}

	public void SetRoot(gcn value)
	{
		root = value;
	}

	public NameRegistry2 GetNamespaceTable()
	{
		return registry;
	}

	public PackagePart2 FindFile(string path)
	{
		return root[path];
	}

	public PackagePart2 GetFileOrThrow(string path)
	{
		PackagePart2 part = FindFile(path);
		if (part == null)
		{
			throw new System.InvalidOperationException(StringTable.xjd(-301250658) + path + StringTable.xjd(-301239419));
		}
		return part;
	}

	/// <summary>
	/// An unknown id returns null. A known id whose target part is missing throws through
	/// GetFileOrThrow. So null means "no such relationship", not "no such part".
	/// </summary>
	public PackagePart2 ResolveRelative(PackagePart2 source, string id)
	{
		NameRegistry2 relationships;
		string basePath;
		if (source == null)
		{
			relationships = registry;
			basePath = StringTable.xjd(-301357307);
		}
		else
		{
			relationships = source.GetArchive();
			basePath = source.GetPath();
		}
		NamedStringOptions relationship = relationships.FindByValue(id);
		if (relationship != null)
		{
			return GetFileOrThrow(ResolvePath(basePath, relationship.GetTertiaryName()));
		}
		return null;
	}

	public PackagePart2 ResolveRelativeOrThrow(PackagePart2 source, string id)
	{
		PackagePart2 part = ResolveRelative(source, id);
		if (part == null)
		{
			throw new System.InvalidOperationException(StringTable.xjd(-301250683) + id + StringTable.xjd(-301356183));
		}
		return part;
	}

	/// <summary>
	/// A target that does not start with the root prefix is returned unchanged. start ends just
	/// after the last '/' found inside the common prefix, where a '/' at the first mismatch still
	/// counts. Every later '/' in basePath adds one up-step segment, and the rest of the target
	/// from start is appended.
	/// </summary>
	public static string MakeRelativePath(string basePath, string targetPath)
	{
		if (!targetPath.StartsWith(StringTable.xjd(-301357307)))
		{
			return targetPath;
		}
		int start = 0;
		int length = System.Math.Min(basePath.Length, targetPath.Length);
		for (int j = 0; j < length; j++)
		{
			if (basePath[j] == '/')
			{
				start = j;
			}
			if (basePath[j] != targetPath[j])
			{
				break;
			}
		}
		start++;
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		for (int k = start; k < basePath.Length; k++)
		{
			if (basePath[k] == '/')
			{
				stringBuilder.Append(StringTable.xjd(-301352266));
			}
		}
		stringBuilder.Append(targetPath, start, targetPath.Length - start);
		return stringBuilder.ToString();
	}

	/// <summary>
	/// A path already starting with the root prefix is returned as is, and the one value matched
	/// case-insensitively yields an empty string. Otherwise resolution starts from basePath's
	/// parent folder. Each up-step segment first appends any text before it, then moves to the
	/// parent, skipping three characters past each match. IndexOf returns -1 when nothing more is
	/// found, which ends the loop.
	/// </summary>
	public static string ResolvePath(string basePath, string relativePath)
	{
		if (relativePath.StartsWith(StringTable.xjd(-301357307)))
		{
			return relativePath;
		}
		if (BinaryHelpers.EqualsIgnoreCase(relativePath, StringTable.xjd(-301250606)))
		{
			return string.Empty;
		}
		string text = GetParentPath(basePath);
		int position = 0;
		while (true)
		{
			int found = relativePath.IndexOf(StringTable.xjd(-301352266), position);
			if (found < position)
			{
				break;
			}
			if (found > position)
			{
				text += relativePath.Substring(position, found - position);
			}
			text = GetParentPath(text);
			position = found + 3;
		}
		return text + relativePath.Substring(position, relativePath.Length - position);
	}

	/// <summary>
	/// Returns everything up to and including the last '/' that is not the final character, so
	/// a/b/c gives a/b/ and a/b/ gives a/. A path with no such '/' yields an empty string, while a
	/// path without text, or the root value itself, is returned unchanged.
	/// </summary>
	private static string GetParentPath(string path)
	{
		if (!BinaryHelpers.HasText(path))
		{
			return path;
		}
		if (path == StringTable.xjd(-301357307))
		{
			return path;
		}
		int last = path.Length - 1;
		for (int k = last; k >= 0; k--)
		{
			if (path[k] == '/' && k < last)
			{
				return path.Substring(0, k + 1);
			}
		}
		return string.Empty;
	}
}

internal sealed class ShapeDrawer2 : ShapeBase
{
	internal ShapeDrawer2(RenderContext context, float x, float y, ShapeOptions2 options)
		: base(context, x, y, (ShapeObject)options)
	{
	}

	/// <summary>
	/// The three adjust values come from the frame's first three buyr entries when it has more than
	/// two; otherwise fixed defaults are used. The single path is one MoveTo followed by five
	/// LineTo steps, with its 12 values read as six x/y pairs.
	/// </summary>
	internal static System.Drawing.Drawing2D.GraphicsPath[] BuildShapePaths(ShapeObject shape, System.Drawing.RectangleF bounds)
	{
		long adjust1 = 0L;
		long adjust2 = 0L;
		long adjust3 = 0L;
		if (shape.GetFrame() != null)
		{
			if (shape.GetFrame().buyr.Count > 2)
			{
				// Convert.ToInt64 rounds a fractional value to the nearest integer and throws if
				// the entry cannot be converted.
				adjust1 = Convert.ToInt64(shape.GetFrame().buyr[0]);
				adjust2 = Convert.ToInt64(shape.GetFrame().buyr[1]);
				adjust3 = Convert.ToInt64(shape.GetFrame().buyr[2]);
			}
			else
			{
				adjust1 = -25532L;
				adjust2 = -670584L;
				adjust3 = 75000L;
			}
		}
		else
		{
			adjust1 = -25532L;
			adjust2 = -670584L;
			adjust3 = 75000L;
		}
		// bounds is a struct copy, so replacing a zero height changes only the local rectangle.
		// adjust2 is then raised to at least -6530.
		if (bounds.Height == 0f)
		{
			bounds.Height = 1f;
			if (adjust2 < -6530)
			{
				adjust2 = -6530L;
			}
		}
		ShapeGeometry3 geometry = new ShapeGeometry3(new Dimension[3]
		{
			new Dimension(StringTable.xjd(-301429113), adjust1),
			new Dimension(StringTable.xjd(-301429015), adjust2),
			new Dimension(StringTable.xjd(-301176721), adjust3)
		}, new ColorStop[6]
		{
			new ColorStop(StringTable.xjd(-301288831), BorderStyle.MultiplyDivide, -27273042329602L, 27273042316901L, 100000L, false),
			new ColorStop(StringTable.xjd(-300964306), BorderStyle.MultiplyDivide, -27273042329602L, 27273042316903L, 100000L, false),
			new ColorStop(StringTable.xjd(-301236449), BorderStyle.AddDivide, -27273042329612L, -27273042329613L, 2L, false),
			new ColorStop(StringTable.xjd(-301288713), BorderStyle.MultiplyDivide, -27273042329603L, 27273042316902L, 100000L, false),
			new ColorStop(StringTable.xjd(-301288712), BorderStyle.AddDivide, -27273042329609L, -27273042329615L, 2L, false),
			new ColorStop(StringTable.xjd(-300964022), BorderStyle.AddDivide, -27273042329611L, -27273042329615L, 2L, false)
		}, null, new GradientPoint[3]
		{
			new GradientPoint(false, 27273042316901L, -2147483647L, 2147483647L, long.MaxValue, long.MaxValue, long.MaxValue, -27273042329612L, -27273042329616L),
			new GradientPoint(false, long.MaxValue, long.MaxValue, long.MaxValue, 27273042316902L, -2147483647L, 2147483647L, -27273042329614L, -27273042329615L),
			new GradientPoint(false, 27273042316903L, -2147483647L, 2147483647L, long.MaxValue, long.MaxValue, long.MaxValue, -27273042329613L, -27273042329617L)
		}, new PathDefinition[1]
		{
			new PathDefinition(new FormulaOperator[6]
			{
				FormulaOperator.MoveTo,
				FormulaOperator.LineTo,
				FormulaOperator.LineTo,
				FormulaOperator.LineTo,
				FormulaOperator.LineTo,
				FormulaOperator.LineTo
			}, new long[12]
			{
				-27273042329608L,
				-27273042329609L,
				-27273042329612L,
				-27273042329609L,
				-27273042329612L,
				-27273042329615L,
				-27273042329613L,
				-27273042329615L,
				-27273042329613L,
				-27273042329611L,
				-27273042329610L,
				-27273042329611L
			}, 0L, 0L, ArcDirection.Normal, true, true)
		}, new BoundPair(-27273042329608L, -27273042329609L), new BoundPair(-27273042329610L, -27273042329611L));
		geometry.SetKind(CustomKind.Custom);
		return geometry.GetPaths(bounds.X, bounds.Y, bounds.Width, bounds.Height);
	}

	/// <summary>
	/// Nothing is drawn and the graphics state is not saved when there are no paths. Otherwise
	/// antialiasing is enabled only between Save and RestoreState, so base.lef() runs with it and
	/// the caller's state comes back afterwards.
	/// </summary>
	internal override void Draw()
	{
		System.Drawing.Drawing2D.GraphicsPath[] paths = BuildShapePaths(buci, buci.GetRectangle());
		int count = paths.Length;
		if (count <= 0)
		{
			return;
		}
		System.Drawing.Drawing2D.GraphicsState graphicsState = buce.Save();
		buce.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		graphicsPath.AddRectangle(buci.GetRectangle());
		ShapeGeometry.CreateFillBrush(buci.GetLeftHandle(), graphicsPath);
		LinePen pen = ShapeGeometry.CreatePen(buci.GetRightHandle());
		for (int i = 0; i < count; i++)
		{
			// bera() is checked on every pass; when it is true no outline is drawn for any path.
			if (!buci.GetRightHandle().bera())
			{
				buce.DrawPath(pen, paths[i]);
			}
		}
		base.lef();
		buce.RestoreState(graphicsState);
	}
}

/// <summary>
/// Holds a body block and optional parameters; Open turns them into a one-element or two-element
/// DerSequence, depending on whether parameters are present.
/// </summary>
internal sealed class CertificateHolder2 : WritableContent
{
	private readonly BodyBlock content;

	private readonly AlgorithmParams parameters;

	public CertificateHolder2(byte[] data)
		: this(data, (AlgorithmParams)null)
	{
	}

	public CertificateHolder2(byte[] data, AlgorithmParams algorithmParams)
	{
		content = BigIntegerValue.bbqx(data);
		parameters = algorithmParams;
	}

	public CertificateHolder2(BodyBlock body, AlgorithmParams algorithmParams)
	{
		// Unlike the byte-array constructor, a null body is rejected here.
		content = body ?? throw new System.ArgumentNullException(StringTable.xjd(-301960982));
		parameters = algorithmParams;
	}

	/// <summary>
	/// Null returns null and an existing holder is returned as is. Any other value goes through
	/// Asn1Collection.FromObject and the single-argument constructor, so the result carries no
	/// parameters.
	/// </summary>
	public static CertificateHolder2 FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		CertificateHolder2 holder = value as CertificateHolder2;
		if (holder != null)
		{
			return holder;
		}
		return new CertificateHolder2(Asn1Collection.FromObject(value));
	}

	public static CertificateHolder2 Create(CellRangeExpression expression, bool isExplicit)
	{
		return new CertificateHolder2(Asn1Collection.FromStream(expression, isExplicit));
	}

	public static CertificateHolder2 CreateWithOptions(CellRangeExpression expression, bool isExplicit)
	{
		return new CertificateHolder2(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public BodyBlock GetData()
	{
		return content;
	}

	public byte[] GetBytes()
	{
		return ArrayCopier.acrp(content.annh());
	}

	public AlgorithmParams GetExtra()
	{
		return parameters;
	}

	public override BinaryObject Open()
	{
		if (parameters != null)
		{
			return new DerSequence(content, parameters);
		}
		return new DerSequence(content);
	}
}

/// <summary>
/// Advance must be called before the first Attempts. It sets index to -1, so the first Attempts
/// returns element 0; without it, index starts at 0 and the first value returned is element 1. The
/// count is captured in the constructor, so later changes to the source's length are not seen, and
/// -1 signals the end.
/// </summary>
internal sealed class IntArrayEnumerator : IAttemptTracker
{
	private readonly hxu values;

	private readonly int count;

	private int index;

	internal IntArrayEnumerator(hxu source)
	{
		values = source;
		count = source.Count();
	}

	public void Advance()
	{
		index = -1;
	}

	public int Attempts()
	{
		index++;
		if (index >= count)
		{
			return -1;
		}
		return values.GetValueAt(index);
	}
}

/// <summary>
/// Builds record 1066 with a nine-byte payload. Byte 4 collects the four flags, so hidden and
/// selected together give 1 | 4 = 5. Bytes 5 to 8 hold CacheId in platform byte order when it is
/// not negative and stay zero otherwise, as do bytes 0 to 3.
/// </summary>
internal sealed class PivotCacheFlagsRecord : RecordBase
{
	internal PivotCacheFlagsRecord(PivotCache cache)
	{
		syh = 1066;
		syg = new byte[9];
		PivotCacheIdTracker tracker = cache.cgia;
		if (tracker.IsHidden)
		{
			syg[4] |= 1;
		}
		if (tracker.IsExpanded)
		{
			syg[4] |= 2;
		}
		if (tracker.IsSelected)
		{
			syg[4] |= 4;
		}
		if (tracker.IsCollapsed)
		{
			syg[4] |= 8;
		}
		if (tracker.CacheId >= 0)
		{
			Array.Copy(BitConverter.GetBytes(tracker.CacheId), 0, syg, 5, 4);
		}
	}
}

/// <summary>
/// Decode adds padding rather than removing it: the bytes from offset up to the last one are filled
/// from the random source, and the last byte stores the pad length. DecodeAll reads that length
/// back and checks it.
/// </summary>
internal sealed class BlockPadding2 : ITextSink
{
	private RandomSource3 random;

	public BlockPadding2()
	{
	}

	public void SetEncoding(RandomSource3 source)
	{
		random = QueryFactory.Create(source);
	}

	[SpecialName]
	public string Text()
	{
		return StringTable.xjd(-301847703);
	}

	/// <summary>
	/// SetEncoding must run first, because random is used whenever more than one byte is padded.
	/// For example, a 16-byte block at offset 13 gives count 3: bytes 13 and 14 are random, byte 15
	/// becomes 3, and 3 is returned. The count is stored as a byte, so only lengths up to 255
	/// survive.
	/// </summary>
	public int Decode(byte[] block, int offset)
	{
		int count = block.Length - offset;
		if (count > 1)
		{
			random.alhr(block, offset, count - 1);
		}
		block[block.Length - 1] = (byte)count;
		return count;
	}

	public int DecodeAll(byte[] block)
	{
		int count = block[block.Length - 1];
		// The OR is negative exactly when count exceeds the block length or count is below 1, so
		// the arithmetic shift yields nonzero and the method throws. A block of 16 ending in 0 or
		// in 20 is rejected; valid counts run from 1 to the length, and the random bytes are not
		// checked.
		if (((block.Length - count) | (count - 1)) >> 31 != 0)
		{
			throw new PaddingException(StringTable.xjd(-301847720));
		}
		return count;
	}
}

internal sealed class BracketShape2 : ShapeBase
{
	internal BracketShape2(RenderContext context, float x, float y, ShapeOptions2 options)
		: base(context, x, y, (ShapeObject)options)
	{
	}

	/// <summary>
	/// xau values 1 and 2 give a straight left edge with a half-ellipse on the right: the arc
	/// starts at the top and sweeps clockwise through the right to the bottom. Values 3 and 4
	/// mirror this with the arc on the left. Any other value leaves the path empty.
	/// </summary>
	internal override System.Drawing.Drawing2D.GraphicsPath CreatePath(System.Drawing.RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		switch (buci.xau)
		{
		case 1:
		case 2:
			graphicsPath.AddLine(x, y, x + 0.5f * width, y);
			graphicsPath.AddArc(x, y, width, height, 270f, 180f);
			graphicsPath.AddLine(x + width / 2f, y + height, x, y + height);
			graphicsPath.AddLine(x, y + height, x, y);
			break;
		case 3:
		case 4:
			graphicsPath.AddArc(x, y, width, height, 90f, 180f);
			graphicsPath.AddLine(x + width / 2f, y, x + width, y);
			graphicsPath.AddLine(x + width, y, x + width, y + height);
			graphicsPath.AddLine(x + width, y + height, x + width / 2f, y + height);
			break;
		}
		graphicsPath.CloseFigure();
		return graphicsPath;
	}

	internal override void Render(System.Drawing.RectangleF bounds)
	{
		bounds = GetTextBounds(bounds);
		base.Render(bounds);
	}

	/// <summary>
	/// Insets come from the inscribed rectangle. The left edge is kept, the width shrinks by one
	/// horizontal inset, and the height shrinks by the vertical inset at both top and bottom. For
	/// example, bounds (0, 0, 100, 50) with the inscribed rectangle at (10, 5) gives (0, 5, 90,
	/// 40).
	/// </summary>
	private System.Drawing.RectangleF GetTextBounds(System.Drawing.RectangleF bounds)
	{
		System.Drawing.RectangleF rectangleF = CellShapeRenderer.GetInscribedRect(bounds);
		float insetX = rectangleF.X - bounds.X;
		float insetY = rectangleF.Y - bounds.Y;
		float x = bounds.X;
		float top = bounds.Y + insetY;
		return new System.Drawing.RectangleF(x, top, bounds.Width - insetX, bounds.Height - 2f * insetY);
	}
}
