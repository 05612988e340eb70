/*
 * Serializes one pivot cache definition into a binary workbook package entry as a flat stream of
 * begin/end records. Write is the single entry point: it opens the entry, then calls the section
 * writers in a fixed sequence. Each section writer reads the PivotCache held in the cache field,
 * and the source-range writers also read the data-expression list of the wrapping DataPivotCache.
 * Most collections are written the same way: an opening record that carries the item count, each
 * item bracketed by its own begin and end records, and a closing record. A null collection usually
 * produces no records at all.
 */
using System;
using System.Collections;
using System.IO;
using Aspose.Cells.Collections;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Pivot;
using Aspose.Cells.Xml;
using Aspose.Cells.Zip;

namespace Aspose.Cells.OpenXLSB
{
	/// <summary>
	/// Holds one cache for the whole write; the helpers need no arguments beyond the stream because
	/// every section reads the two fields below.
	/// </summary>
	internal class XlsbPivotCacheDefinitionWriter : XlsbEntryWriter
	{
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private PivotCache cache;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private Aspose.Cells.OpenXML.DataPivotCache dataCache;

		internal XlsbPivotCacheDefinitionWriter(Aspose.Cells.OpenXML.DataPivotCache dataCache)
		{
			this.dataCache = dataCache;
			// Takes the cache reference from the wrapper once, so later changes to
			// dataCache._cache are not seen by this writer.
			cache = dataCache._cache;
		}

		internal override void Write(ZipOutputStream stream)
		{
			// With no cache, nothing is written at all, not even the entry header.
			if (cache == null)
			{
				return;
			}
			// An interrupt request from the workbook also ends the write before the entry is
			// initialized, so no partial entry is started.
			if (cache._u_pivotCaches._worksheets.Workbook.m_InterruptMonitor.CheckInterrupt())
			{
				return;
			}
			PalXmlStreamUtil.InitEntry(EntryName, stream);
			// The uid goes first, ahead of the definition's begin record.
			XlsbWorksheetWriter.WriteUId(stream, cache._uid);
			XlsbBrtBeginPivotCacheDefRecord xlsbBrtBeginPivotCacheDefRecord = new XlsbBrtBeginPivotCacheDefRecord(dataCache);
			xlsbBrtBeginPivotCacheDefRecord.WriteRecord(stream);
			// Sections follow the fixed order of the record stream: source, fields, hierarchies,
			// KPIs, calculated items, calculated members, dimensions, measure groups, maps, then
			// the extension block. Reordering these calls changes the layout of the part.
			WriteCacheSource(stream);
			WriteCacheFields(stream);
			WriteCacheHierarchies(stream);
			WriteKpis(stream);
			WriteCalItems(stream);
			WriteCalculatedMembers(stream);
			WriteDimensions(stream);
			WriteMeasureGroups(stream);
			WriteMaps(stream);
			WriteCacheDefExt(stream);
			XlsbRecord xlsbRecord = new XlsbRecord(180);
			xlsbRecord.WriteRecord(stream);
		}

		private void WriteCalculatedMembers(Stream stream)
		{
			// A null list writes nothing, but an empty non-null list still writes the count record
			// with 0 and the closing 432.
			if (cache._olapCalculatedMembers != null)
			{
				XlsbRecord.WriteBeginCountRecord(431, cache._olapCalculatedMembers.Count, 4, stream);
				foreach (PivotOlapCalculatedMember olapCalculatedMember in cache._olapCalculatedMembers)
				{
					BrtBeginPCDCalcMemRecord brtBeginPCDCalcMemRecord = new BrtBeginPCDCalcMemRecord(olapCalculatedMember);
					brtBeginPCDCalcMemRecord.WriteRecord(stream);
					// The optional extension block sits inside each member, before that member's
					// end record 434.
					WriteCalculatedMemberExt14(stream, olapCalculatedMember);
					XlsbRecord.WriteHeaderRecord(434, stream);
				}
				XlsbRecord.WriteHeaderRecord(432, stream);
			}
		}

		private void WriteCalculatedMemberExt14(Stream stream, PivotOlapCalculatedMember m)
		{
			// Members without the 14 extension add no records here.
			if (!m.HasExt14)
			{
				return;
			}
			XlsbBrtFRTBeginRecord xlsbBrtFRTBeginRecord = new XlsbBrtFRTBeginRecord();
			xlsbBrtFRTBeginRecord.WriteRecord(stream);
			BrtBeginPCDCalcMem14Record brtBeginPCDCalcMem14Record = new BrtBeginPCDCalcMem14Record(m);
			brtBeginPCDCalcMem14Record.WriteRecord(stream);
			BrtBeginSXTupleSetRecord brtBeginSXTupleSetRecord = new BrtBeginSXTupleSetRecord(m);
			brtBeginSXTupleSetRecord.WriteRecord(stream);
			// Headers are bracketed by 1028 and 1029. Rows are bracketed by 1031 and 1032, and
			// each row by 1033 and 1034, so a 2×3 rows array yields two 1033/1034 pairs with three
			// item records each.
			XlsbRecord.WriteHeaderRecord(1028, stream);
			foreach (TupleSetHeader header in m.headers)
			{
				BrtSXTupleSetHeaderItemRecord brtSXTupleSetHeaderItemRecord = new BrtSXTupleSetHeaderItemRecord(header);
				brtSXTupleSetHeaderItemRecord.WriteRecord(stream);
			}
			XlsbRecord.WriteHeaderRecord(1029, stream);
			XlsbRecord.WriteHeaderRecord(1031, stream);
			TupleSetRowItem[][] rows = m.rows;
			foreach (TupleSetRowItem[] array in rows)
			{
				XlsbRecord.WriteHeaderRecord(1033, stream);
				TupleSetRowItem[] array2 = array;
				foreach (TupleSetRowItem rowItem in array2)
				{
					BrtSXTupleSetRowItemRecord brtSXTupleSetRowItemRecord = new BrtSXTupleSetRowItemRecord(rowItem);
					brtSXTupleSetRowItemRecord.WriteRecord(stream);
				}
				XlsbRecord.WriteHeaderRecord(1034, stream);
			}
			XlsbRecord.WriteHeaderRecord(1032, stream);
			XlsbRecord.WriteHeaderRecord(1027, stream);
			XlsbRecord.WriteHeaderRecord(1039, stream);
			XlsbRecord.WriteHeaderRecord(36, stream);
		}

		private void WriteMaps(Stream stream)
		{
			if (cache._olapMaps != null)
			{
				// Same count/begin/end pattern as the other OLAP collections: 488 with the count,
				// then 493 after each map, then 489.
				XlsbRecord.WriteBeginCountRecord(488, cache._olapMaps.Count, 4, stream);
				foreach (PivotOlapMap olapMap in cache._olapMaps)
				{
					BrtBeginMapRecord brtBeginMapRecord = new BrtBeginMapRecord(olapMap);
					brtBeginMapRecord.WriteRecord(stream);
					XlsbRecord.WriteHeaderRecord(493, stream);
				}
				XlsbRecord.WriteHeaderRecord(489, stream);
			}
		}

		private void WriteMeasureGroups(Stream stream)
		{
			if (cache._olapMeasureGroups != null)
			{
				// Count record 486; record 491 ends each group and 487 closes the list.
				XlsbRecord.WriteBeginCountRecord(486, cache._olapMeasureGroups.Count, 4, stream);
				foreach (PivotOlapMeasureGroup olapMeasureGroup in cache._olapMeasureGroups)
				{
					BrtBeginMGRecord brtBeginMGRecord = new BrtBeginMGRecord(olapMeasureGroup);
					brtBeginMGRecord.WriteRecord(stream);
					XlsbRecord.WriteHeaderRecord(491, stream);
				}
				XlsbRecord.WriteHeaderRecord(487, stream);
			}
		}

		private void WriteDimensions(Stream stream)
		{
			if (cache._olapDimensions != null)
			{
				// Count record 273; record 276 ends each dimension and 274 closes the list.
				XlsbRecord.WriteBeginCountRecord(273, cache._olapDimensions.Count, 4, stream);
				foreach (PivotOlapDimension olapDimension in cache._olapDimensions)
				{
					BrtBeginDimRecord brtBeginDimRecord = new BrtBeginDimRecord(olapDimension);
					brtBeginDimRecord.WriteRecord(stream);
					XlsbRecord.WriteHeaderRecord(276, stream);
				}
				XlsbRecord.WriteHeaderRecord(274, stream);
			}
		}

		private void WriteKpis(Stream stream)
		{
			if (cache._olapKpis != null)
			{
				// Count record 269; record 272 ends each KPI and 270 closes the list.
				XlsbRecord.WriteBeginCountRecord(269, cache._olapKpis.Count, 4, stream);
				foreach (PivotOlapKpi olapKpi in cache._olapKpis)
				{
					BrtBeginPCDKPIRecord brtBeginPCDKPIRecord = new BrtBeginPCDKPIRecord(olapKpi);
					brtBeginPCDKPIRecord.WriteRecord(stream);
					XlsbRecord.WriteHeaderRecord(272, stream);
				}
				XlsbRecord.WriteHeaderRecord(270, stream);
			}
		}

		private void WriteCacheHierarchies(Stream stream)
		{
			// Inside each hierarchy the order is begin record, optional field-usage block, group
			// levels, extension, then end record 198.
			if (cache._CacheHierarchies != null)
			{
				System.Collections.Generic.List<PivotCacheHierarchy> cacheHierarchies = cache._CacheHierarchies;
				XlsbRecord.WriteBeginCountRecord(195, cacheHierarchies.Count, 4, stream);
				foreach (PivotCacheHierarchy item in cacheHierarchies)
				{
					BrtBeginPCDHierarchyRecord brtBeginPCDHierarchyRecord = new BrtBeginPCDHierarchyRecord(item);
					brtBeginPCDHierarchyRecord.WriteRecord(stream);
					// The field-usage record and its terminator 200 are emitted only when the
					// hierarchy has a usage list.
					if (item.fieldUsages != null)
					{
						BrtBeginPCDHFieldsUsageRecord brtBeginPCDHFieldsUsageRecord = new BrtBeginPCDHFieldsUsageRecord(item);
						brtBeginPCDHFieldsUsageRecord.WriteRecord(stream);
						XlsbRecord.WriteHeaderRecord(200, stream);
					}
					WriteGroupLevels(item, stream);
					WriteHierarchyExt(item, stream);
					XlsbRecord.WriteHeaderRecord(198, stream);
				}
				XlsbRecord.WriteHeaderRecord(196, stream);
			}
		}

		private void WriteHierarchyExt(PivotCacheHierarchy hierarchy, Stream stream)
		{
			// HasExt gates both blocks below; each of the 14 and 15 blocks is then written only if
			// its own flag is set, so either, both or neither may appear.
			if (!hierarchy.HasExt)
			{
				return;
			}
			if (hierarchy.HasExt14)
			{
				XlsbBrtFRTBeginRecord xlsbBrtFRTBeginRecord = new XlsbBrtFRTBeginRecord();
				xlsbBrtFRTBeginRecord.WriteRecord(stream);
				BrtPCDH14Record brtPCDH14Record = new BrtPCDH14Record(hierarchy);
				brtPCDH14Record.WriteRecord(stream);
				XlsbRecord xlsbRecord = new XlsbRecord(36);
				xlsbRecord.WriteRecord(stream);
			}
			if (hierarchy.HasExt15)
			{
				XlsbBrtFRTBeginRecord xlsbBrtFRTBeginRecord2 = new XlsbBrtFRTBeginRecord(3, 15);
				xlsbBrtFRTBeginRecord2.WriteRecord(stream);
				// Fixed 11-byte template written straight to the stream; the only varying part is
				// the four bytes at offsets 7–10.
				byte[] array = new byte[11]
				{
					172,
					16,
					8,
					0,
					0,
					0,
					0,
					0,
					0,
					0,
					0
				};
				// BitConverter fills the last four template bytes with aggregatedColumn; offsets
				// 7..10 end exactly at the array's length of 11. The template is allocated fresh
				// on each call, so no state carries between hierarchies.
				Array.Copy(BitConverter.GetBytes(hierarchy.aggregatedColumn), 0, array, 7, 4);
				stream.Write(array, 0, 11);
				XlsbRecord xlsbRecord2 = new XlsbRecord(36);
				xlsbRecord2.WriteRecord(stream);
			}
		}

		private void WriteGroupLevels(PivotCacheHierarchy hierarchy, Stream stream)
		{
			// A null groupLevels list writes nothing; an empty list still writes count 0 and the
			// closing 436.
			if (hierarchy.groupLevels != null)
			{
				XlsbRecord.WriteBeginCountRecord(435, hierarchy.groupLevels.Count, 4, stream);
				foreach (PivotOlapGroupLevel groupLevel in hierarchy.groupLevels)
				{
					BrtBeginPCDHGLevelRecord brtBeginPCDHGLevelRecord = new BrtBeginPCDHGLevelRecord(groupLevel);
					brtBeginPCDHGLevelRecord.WriteRecord(stream);
					// Groups are nested inside their level, before the level's end record 438.
					if (groupLevel.pivotOlapGroups != null)
					{
						XlsbRecord.WriteBeginCountRecord(439, groupLevel.pivotOlapGroups.Count, 4, stream);
						foreach (PivotOlapGroup olapGroup in groupLevel.pivotOlapGroups)
						{
							WriteOlapGroup(olapGroup, stream);
						}
						XlsbRecord.WriteHeaderRecord(440, stream);
					}
					XlsbRecord.WriteHeaderRecord(438, stream);
				}
				XlsbRecord.WriteHeaderRecord(436, stream);
			}
		}

		private void WriteOlapGroup(PivotOlapGroup olapGroup, Stream stream)
		{
			BrtBeginPCDHGLGroupRecord brtBeginPCDHGLGroupRecord = new BrtBeginPCDHGLGroupRecord(olapGroup);
			brtBeginPCDHGLGroupRecord.WriteRecord(stream);
			// The member list is optional, but the group's begin and end records 442 are always
			// written.
			if (olapGroup.groupMembers != null)
			{
				XlsbRecord.WriteBeginCountRecord(443, olapGroup.groupMembers.Count, 4, stream);
				foreach (PivotOlapGroupMember groupMember in olapGroup.groupMembers)
				{
					BrtBeginPCDHGLGMemberRecord brtBeginPCDHGLGMemberRecord = new BrtBeginPCDHGLGMemberRecord(groupMember);
					brtBeginPCDHGLGMemberRecord.WriteRecord(stream);
					XlsbRecord.WriteHeaderRecord(446, stream);
				}
				XlsbRecord.WriteHeaderRecord(444, stream);
			}
			XlsbRecord.WriteHeaderRecord(442, stream);
		}

		internal void WriteCacheDefExt(Stream stream)
		{
			// The extension block is written only when the cache carries X14 options. It contains
			// the 14 record followed by two closing records, 1067 and then 36.
			if (cache.X14Options != null)
			{
				XlsbBrtFRTBeginRecord xlsbBrtFRTBeginRecord = new XlsbBrtFRTBeginRecord();
				xlsbBrtFRTBeginRecord.WriteRecord(stream);
				XlsbBrtBeginPCD14Record xlsbBrtBeginPCD14Record = new XlsbBrtBeginPCD14Record(cache);
				xlsbBrtBeginPCD14Record.WriteRecord(stream);
				XlsbRecord xlsbRecord = new XlsbRecord(1067);
				xlsbRecord.WriteRecord(stream);
				XlsbRecord xlsbRecord2 = new XlsbRecord(36);
				xlsbRecord2.WriteRecord(stream);
			}
		}

		internal void WriteCacheFields(Stream stream)
		{
			// A null field list is replaced in the cache itself by an empty one, so the count
			// record 181 (count 0) and the closing 182 are always written.
			if (cache._PivotCacheFields == null)
			{
				cache._PivotCacheFields = new ArrayList();
			}
			XlsbRecord xlsbRecord = new XlsbRecord(181, cache._PivotCacheFields.Count);
			xlsbRecord.WriteRecord(stream);
			PivotCacheField pivotCacheField = null;
			for (int i = 0; i < cache._PivotCacheFields.Count; i++)
			{
				pivotCacheField = (PivotCacheField)cache._PivotCacheFields[i];
				XlsbBrtBeginPCDFieldRecord xlsbBrtBeginPCDFieldRecord = new XlsbBrtBeginPCDFieldRecord(pivotCacheField);
				xlsbBrtBeginPCDFieldRecord.WriteRecord(stream);
				// Only fields taken from the source data get the atbl record, their shared items
				// and the closing 190; fields that are not source fields skip this block.
				if (!pivotCacheField.IsNotSrcField)
				{
					XlsbBrtBeginPCDFAtblRecord xlsbBrtBeginPCDFAtblRecord = new XlsbBrtBeginPCDFAtblRecord(pivotCacheField);
					xlsbBrtBeginPCDFAtblRecord.WriteRecord(stream);
					WriteSharedItems(pivotCacheField, stream);
					XlsbRecord xlsbRecord2 = new XlsbRecord(190);
					xlsbRecord2.WriteRecord(stream);
				}
				if (pivotCacheField.HasGroup)
				{
					WriteFieldGroup(pivotCacheField, stream);
				}
				// The name block appears only for a non-empty list; record 253 carries the count
				// and 254 closes it.
				if (pivotCacheField._sxNames != null && pivotCacheField._sxNames.Count != 0)
				{
					XlsbRecord xlsbRecord3 = new XlsbRecord(253, pivotCacheField._sxNames.Count);
					xlsbRecord3.WriteRecord(stream);
					for (int j = 0; j < pivotCacheField._sxNames.Count; j++)
					{
						WritePName(pivotCacheField._sxNames[j], stream);
					}
					XlsbRecord xlsbRecord4 = new XlsbRecord(254);
					xlsbRecord4.WriteRecord(stream);
				}
				WriteCacheFieldExt(pivotCacheField, stream);
				// Record 184 ends each field after all of its optional blocks.
				XlsbRecord xlsbRecord5 = new XlsbRecord(184);
				xlsbRecord5.WriteRecord(stream);
			}
			XlsbRecord xlsbRecord6 = new XlsbRecord(182);
			xlsbRecord6.WriteRecord(stream);
		}

		private void WriteCacheFieldExt(PivotCacheField fdb, Stream stream)
		{
			// Same gating as WriteHierarchyExt: HasExt first, then independent 14 and 15 blocks.
			if (!fdb.HasExt)
			{
				return;
			}
			if (fdb.HasExt14)
			{
				XlsbBrtFRTBeginRecord xlsbBrtFRTBeginRecord = new XlsbBrtFRTBeginRecord();
				xlsbBrtFRTBeginRecord.WriteRecord(stream);
				// The 14 block is a constant 11-byte payload that does not depend on the field's
				// data.
				byte[] array = new byte[11]
				{
					245,
					8,
					8,
					0,
					0,
					0,
					0,
					1,
					0,
					0,
					0
				};
				stream.Write(array, 0, 11);
				XlsbRecord xlsbRecord = new XlsbRecord(36);
				xlsbRecord.WriteRecord(stream);
			}
			if (fdb.HasExt15)
			{
				XlsbBrtFRTBeginRecord xlsbBrtFRTBeginRecord2 = new XlsbBrtFRTBeginRecord(3, 15);
				xlsbBrtFRTBeginRecord2.WriteRecord(stream);
				// Inside the 15 block, unique names are bracketed by 2106 and 2107 only when the
				// list is non-empty; the block's FRT begin and closing 36 are written either way.
				if (fdb.cachedUniqueNames != null && fdb.cachedUniqueNames.Count > 0)
				{
					XlsbRecord.WriteHeaderRecord(2106, stream);
					{
						foreach (PivotCachedUniqueName cachedUniqueName in fdb.cachedUniqueNames)
						{
							BrtItemUniqueNameRecord brtItemUniqueNameRecord = new BrtItemUniqueNameRecord(cachedUniqueName);
							brtItemUniqueNameRecord.WriteRecord(stream);
						}
					}
					XlsbRecord.WriteHeaderRecord(2107, stream);
				}
				XlsbRecord xlsbRecord2 = new XlsbRecord(36);
				xlsbRecord2.WriteRecord(stream);
			}
		}

		internal void WriteFieldGroup(PivotCacheField fdb, Stream stream)
		{
			// The group record is built from fdb._group before any null check, so callers reach
			// this only when HasGroup is true.
			CacheFieldGroupPr group = fdb._group;
			XlsbBrtBeginPCDFGroupRecord xlsbBrtBeginPCDFGroupRecord = new XlsbBrtBeginPCDFGroupRecord(group);
			xlsbBrtBeginPCDFGroupRecord.WriteRecord(stream);
			if (fdb.IsNotSrcField || (group._discretePr != null && group._discretePr.Count >= 0) || fdb._group != null)
			{
				// With no discrete values, the range record and its terminator 224 are written
				// only when the group has items. With discrete values, the list is written
				// instead: for example [0, 1, 0] gives 225 with count 3, three 26 records carrying
				// 0, 1 and 0, then 226.
				if (group._discretePr == null || group._discretePr.Count == 0)
				{
					if (group._data != null && group._data.Count > 0)
					{
						XlsbBrtBeginPCDFGRangeRecord xlsbBrtBeginPCDFGRangeRecord = new XlsbBrtBeginPCDFGRangeRecord(group);
						xlsbBrtBeginPCDFGRangeRecord.WriteRecord(stream);
						XlsbRecord xlsbRecord = new XlsbRecord(224);
						xlsbRecord.WriteRecord(stream);
					}
				}
				else
				{
					XlsbRecord xlsbRecord2 = new XlsbRecord(225, group._discretePr.Count);
					xlsbRecord2.WriteRecord(stream);
					for (int i = 0; i < group._discretePr.Count; i++)
					{
						XlsbRecord xlsbRecord3 = new XlsbRecord(26, group._discretePr[i]);
						xlsbRecord3.WriteRecord(stream);
					}
					XlsbRecord xlsbRecord4 = new XlsbRecord(226);
					xlsbRecord4.WriteRecord(stream);
				}
				// Group items follow either the range or the discrete list, still inside the
				// group; 220 then closes the group.
				WriteGroupItems(group, stream);
			}
			XlsbRecord xlsbRecord5 = new XlsbRecord(220);
			xlsbRecord5.WriteRecord(stream);
		}

		internal void WriteGroupItems(CacheFieldGroupPr range, Stream stream)
		{
			// Null or empty item data writes nothing: no count record and no closing 222.
			if (range._data != null && range._data.Count != 0)
			{
				XlsbRecord xlsbRecord = new XlsbRecord(221, range._data.Count);
				xlsbRecord.WriteRecord(stream);
				for (int i = 0; i < range._data.Count; i++)
				{
					// Each value is turned into a record by the shared factory instance, so the
					// record kind follows the item's value rather than the field.
					XlsbSharedItemRecord.GetInstance().GetSharedItemRecord(range._data[i]).WriteRecord(stream);
				}
				XlsbRecord xlsbRecord2 = new XlsbRecord(222);
				xlsbRecord2.WriteRecord(stream);
			}
		}

		internal void WriteSharedItems(PivotCacheField fdb, Stream stream)
		{
			// Unlike group items, shared items have no count or closing records of their own here;
			// they sit directly between the atbl record and record 190 written by
			// WriteCacheFields.
			if (fdb._data != null && fdb._data.Count != 0)
			{
				for (int i = 0; i < fdb._data.Count; i++)
				{
					XlsbSharedItemRecord.GetInstance().GetSharedItemRecord(fdb._data[i]).WriteRecord(stream);
				}
			}
		}

		internal void WritePName(SxName name, Stream stream)
		{
			XlsbBrtBeginPNameRecord xlsbBrtBeginPNameRecord = new XlsbBrtBeginPNameRecord(name);
			xlsbBrtBeginPNameRecord.WriteRecord(stream);
			SxNamePairs internalPairs = name.GetInternalPairs();
			// The pair list is written only when non-empty: 257 carries the count and each pair is
			// begin record plus 260. The name's end record 256 is written in every case.
			if (internalPairs != null && internalPairs.Count != 0)
			{
				SxNamePair sxNamePair = null;
				XlsbRecord xlsbRecord = new XlsbRecord(257, internalPairs.Count);
				xlsbRecord.WriteRecord(stream);
				for (int i = 0; i < internalPairs.Count; i++)
				{
					sxNamePair = internalPairs[i];
					XlsbBrtBeginPNPairRecord xlsbBrtBeginPNPairRecord = new XlsbBrtBeginPNPairRecord(sxNamePair);
					xlsbBrtBeginPNPairRecord.WriteRecord(stream);
					XlsbRecord xlsbRecord2 = new XlsbRecord(260);
					xlsbRecord2.WriteRecord(stream);
				}
				XlsbRecord xlsbRecord3 = new XlsbRecord(258);
				xlsbRecord3.WriteRecord(stream);
			}
			XlsbRecord xlsbRecord4 = new XlsbRecord(256);
			xlsbRecord4.WriteRecord(stream);
		}

		internal void WriteCalItems(Stream stream)
		{
			// Null or empty formulas write no records at all, so the 243/244 wrapper is absent.
			if (cache.PivotFormulas == null || cache.PivotFormulas.Count == 0)
			{
				return;
			}
			XlsbRecord xlsbRecord = new XlsbRecord(243, cache.PivotFormulas.Count);
			xlsbRecord.WriteRecord(stream);
			PivotCalculatedItem pivotCalculatedItem = null;
			for (int i = 0; i < cache.PivotFormulas.Count; i++)
			{
				pivotCalculatedItem = cache.PivotFormulas[i];
				XlsbBrtBeginPCDCalcItemRecord xlsbBrtBeginPCDCalcItemRecord = new XlsbBrtBeginPCDCalcItemRecord(pivotCalculatedItem);
				xlsbBrtBeginPCDCalcItemRecord.WriteRecord(stream);
				// Each calculated item holds at most a rule area and a name list, both optional,
				// before its end record 246.
				if (pivotCalculatedItem.SxRule != null)
				{
					WritePivotArea(pivotCalculatedItem.SxRule, stream);
				}
				if (pivotCalculatedItem.SxNames != null && pivotCalculatedItem.SxNames.Count != 0)
				{
					XlsbRecord xlsbRecord2 = new XlsbRecord(253, pivotCalculatedItem.SxNames.Count);
					xlsbRecord2.WriteRecord(stream);
					for (int j = 0; j < pivotCalculatedItem.SxNames.Count; j++)
					{
						WritePName(pivotCalculatedItem.SxNames[j], stream);
					}
					XlsbRecord xlsbRecord3 = new XlsbRecord(254);
					xlsbRecord3.WriteRecord(stream);
				}
				XlsbRecord xlsbRecord4 = new XlsbRecord(246);
				xlsbRecord4.WriteRecord(stream);
			}
			XlsbRecord xlsbRecord5 = new XlsbRecord(244);
			xlsbRecord5.WriteRecord(stream);
		}

		internal void WritePivotArea(PivotArea rule, Stream stream)
		{
			// The rule is always written with isAll set to true. rule._filters and each filter's
			// ItemIndexes are read without null checks, so both must be non-null.
			XlsbBrtBeginPRuleRecord xlsbBrtBeginPRuleRecord = new XlsbBrtBeginPRuleRecord(rule, isAll: true);
			xlsbBrtBeginPRuleRecord.WriteRecord(stream);
			XlsbBrtBeginPRFiltersRecord xlsbBrtBeginPRFiltersRecord = new XlsbBrtBeginPRFiltersRecord(rule);
			xlsbBrtBeginPRFiltersRecord.WriteRecord(stream);
			XlsbBrtBeginPRFilterRecord xlsbBrtBeginPRFilterRecord = null;
			XlsbRecord xlsbRecord = null;
			XlsbRecord xlsbRecord2 = null;
			XlsbBrtBeginPRFItemRecord xlsbBrtBeginPRFItemRecord = null;
			PivotAreaFilter pivotAreaFilter = null;
			IntArrayList intArrayList = null;
			for (int i = 0; i < rule._filters.Count; i++)
			{
				pivotAreaFilter = rule._filters[i];
				xlsbBrtBeginPRFilterRecord = new XlsbBrtBeginPRFilterRecord(pivotAreaFilter);
				xlsbBrtBeginPRFilterRecord.WriteRecord(stream);
				intArrayList = pivotAreaFilter.ItemIndexes;
				// Each item index becomes a begin record followed by 383, inside its filter's end
				// record 252.
				for (int j = 0; j < intArrayList.Count; j++)
				{
					xlsbBrtBeginPRFItemRecord = new XlsbBrtBeginPRFItemRecord(intArrayList[j]);
					xlsbBrtBeginPRFItemRecord.WriteRecord(stream);
					xlsbRecord2 = new XlsbRecord(383);
					xlsbRecord2.WriteRecord(stream);
				}
				xlsbRecord = new XlsbRecord(252);
				xlsbRecord.WriteRecord(stream);
			}
			// 250 closes the filter list and 248 closes the rule, in reverse order of the two
			// begin records above.
			XlsbRecord xlsbRecord3 = new XlsbRecord(250);
			xlsbRecord3.WriteRecord(stream);
			XlsbRecord xlsbRecord4 = new XlsbRecord(248);
			xlsbRecord4.WriteRecord(stream);
		}

		internal void WriteCacheSource(Stream stream)
		{
			XlsbBrtBeginPCDSourceRecord xlsbBrtBeginPCDSourceRecord = new XlsbBrtBeginPCDSourceRecord(cache);
			xlsbBrtBeginPCDSourceRecord.WriteRecord(stream);
			// Only three source types add records. A Sheet source writes one range, a
			// Consolidation source writes pages and range sets, and an External source writes only
			// an optional connection-name FRT block. Any other type leaves just the begin record
			// and 186.
			switch (cache._DataSource.Type)
			{
			case PivotTableSourceType.Sheet:
				WriteListDataBase(stream);
				break;
			case PivotTableSourceType.Consolidation:
				WriteConsolidation(stream);
				break;
			case PivotTableSourceType.External:
			{
				ExternalPivotCacheDataSource externalPivotCacheDataSource = (ExternalPivotCacheDataSource)cache._DataSource;
				// Without an X14 connection name, an external source adds no records between the
				// begin record and 186.
				if (externalPivotCacheDataSource.X14ConnectionName != null)
				{
					XlsbBrtFRTBeginRecord xlsbBrtFRTBeginRecord = new XlsbBrtFRTBeginRecord();
					xlsbBrtFRTBeginRecord.WriteRecord(stream);
					XlsbRecord.WriteExtXLWideStringRecord(1182, externalPivotCacheDataSource.X14ConnectionName, stream);
					XlsbRecord.WriteHeaderRecord(36, stream);
				}
				break;
			}
			}
			XlsbRecord xlsbRecord = new XlsbRecord(186);
			xlsbRecord.WriteRecord(stream);
		}

		internal void WriteListDataBase(Stream stream)
		{
			// Only the first data-expression entry is used, so a sheet source requires
			// dataCache._DataExpDcons to hold at least one entry.
			XlsbBrtBeginPCDSRangeRecord xlsbBrtBeginPCDSRangeRecord = new XlsbBrtBeginPCDSRangeRecord(dataCache._DataExpDcons[0]);
			xlsbBrtBeginPCDSRangeRecord.WriteRecord(stream);
			XlsbRecord xlsbRecord = new XlsbRecord(188);
			xlsbRecord.WriteRecord(stream);
		}

		internal void WriteConsolidation(Stream stream)
		{
			ConsolidationPivotCacheDataSource s = (ConsolidationPivotCacheDataSource)cache._DataSource;
			XlsbBrtBeginPCDSConsolRecord xlsbBrtBeginPCDSConsolRecord = new XlsbBrtBeginPCDSConsolRecord(s);
			xlsbBrtBeginPCDSConsolRecord.WriteRecord(stream);
			// Pages come before range sets, and both sit inside the consolidation begin record and
			// its end record 208.
			WritePages(stream, s);
			WriteRangeSets(stream, s);
			XlsbRecord xlsbRecord = new XlsbRecord(208);
			xlsbRecord.WriteRecord(stream);
		}

		internal void WritePages(Stream stream, ConsolidationPivotCacheDataSource s)
		{
			// Null or empty page lists write nothing. Otherwise, for example [["A","B"],[]] gives
			// 209(2), 211(2), item A, 214, item B, 214, 212, 211(0), 212, 210.
			if (s.PageItems == null || s.PageItems.Length == 0)
			{
				return;
			}
			XlsbRecord xlsbRecord = new XlsbRecord(209, s.PageItems.Length);
			xlsbRecord.WriteRecord(stream);
			for (int i = 0; i < s.PageItems.Length; i++)
			{
				string[] array = s.PageItems[i];
				// An empty page entry writes only its opening and closing records.
				if (array.Length != 0)
				{
					XlsbRecord xlsbRecord2 = new XlsbRecord(211, array.Length);
					xlsbRecord2.WriteRecord(stream);
					for (int j = 0; j < array.Length; j++)
					{
						XlsbBrtBeginPCDSCPItemRecord xlsbBrtBeginPCDSCPItemRecord = new XlsbBrtBeginPCDSCPItemRecord(array[j]);
						xlsbBrtBeginPCDSCPItemRecord.WriteRecord(stream);
						XlsbRecord xlsbRecord3 = new XlsbRecord(214);
						xlsbRecord3.WriteRecord(stream);
					}
					XlsbRecord xlsbRecord4 = new XlsbRecord(212);
					xlsbRecord4.WriteRecord(stream);
				}
				else
				{
					XlsbRecord xlsbRecord6 = new XlsbRecord(211, 0);
					xlsbRecord6.WriteRecord(stream);
					XlsbRecord xlsbRecord7 = new XlsbRecord(212);
					xlsbRecord7.WriteRecord(stream);
				}
			}
			XlsbRecord xlsbRecord5 = new XlsbRecord(210);
			xlsbRecord5.WriteRecord(stream);
		}

		internal void WriteRangeSets(Stream stream, ConsolidationPivotCacheDataSource s)
		{
			// Null or empty range sets write nothing, not even the 215/216 wrapper.
			if (s.RangeSets == null || s.RangeSets.Length == 0)
			{
				return;
			}
			XlsbRecord xlsbRecord = new XlsbRecord(215, s.RangeSets.Length);
			xlsbRecord.WriteRecord(stream);
			for (int i = 0; i < s.RangeSets.Length; i++)
			{
				ConsolidationRangeSet consolidationRangeSet = s.RangeSets[i];
				// Range set i is paired with data-expression entry i, so _DataExpDcons must be at
				// least as long as RangeSets.
				XlsbBrtBeginPCDSCSetRecord xlsbBrtBeginPCDSCSetRecord = new XlsbBrtBeginPCDSCSetRecord(consolidationRangeSet._sxTBPG, dataCache._DataExpDcons[i]);
				xlsbBrtBeginPCDSCSetRecord.WriteRecord(stream);
				XlsbRecord xlsbRecord2 = new XlsbRecord(218);
				xlsbRecord2.WriteRecord(stream);
			}
			XlsbRecord xlsbRecord3 = new XlsbRecord(216);
			xlsbRecord3.WriteRecord(stream);
		}

		/// <summary>
		/// Compares the runtime type of every element with that of the first and stops at the first
		/// mismatch. An empty or one-element list returns true, and a null element reached by the
		/// loop throws NullReferenceException from GetType. For example, [1, 2, "x"] returns false
		/// at index 2.
		/// </summary>
		internal bool IsSameDataType(ArrayList dataItems)
		{
			bool result = true;
			for (int i = 1; i < dataItems.Count; i++)
			{
				if (dataItems[0].GetType() != dataItems[i].GetType())
				{
					result = false;
					break;
				}
			}
			return result;
		}
	}
}
