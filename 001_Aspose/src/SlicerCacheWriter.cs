/*
 * Serialises a slicer cache as a run of numbered records into an ArchiveEntryStream. WriteContent
 * creates the entry and writes begin record 1075, the cache and entry-table records, one body
 * chosen from the cache's flags, an optional extension block, and the closing 1078 and 1076. The
 * element-set body nests option, group and name lists, each wrapped in an opening and a closing
 * record.
 */
using System;
using System.Diagnostics;

using Aspose.Cells.Slicers;

/// <summary>
/// Represents slicer cache writer.
/// </summary>
internal sealed class SlicerCacheWriter : RecordWriterBase
{
	//	constructor

	internal SlicerCacheWriter(SlicerCache c)
	{
		this.slicerCache = c;
	}

	internal override void WriteContent(ArchiveEntryStream c)
	{
		// When this check is true nothing is written, not even the entry.
		if (this.slicerCache.chwn().cjet().cisg.aocx())
		{
			return;
		}

		StreamHelper.CreateEntry(this.tvg, c);
		RecordBase beginRecord = new RecordBase(1075);
		beginRecord.syi(c);
		SlicerCacheRecord3 cacheRecord = new SlicerCacheRecord3(this.slicerCache);
		cacheRecord.syi(c);
		EntryTableRecord entryRecord = new EntryTableRecord(this.slicerCache.chwu());
		entryRecord.syi(c);
		// List takes precedence: chwk is looked at only when List is false, and with both unset no
		// body is written.
		if (this.slicerCache.List)
		{
			if (this.slicerCache.chvz)
			{
				// Blocks opened with iic are closed with record 36, here and in the extension
				// block below.
				iic extRecord = new iic();
				extRecord.syi(c);
				dkn tableRecord = new dkn(this.slicerCache);
				tableRecord.syi(c);
				RecordBase record2 = new RecordBase(2078);
				record2.syi(c);
				RecordBase record3 = new RecordBase(36);
				record3.syi(c);
			}
			else
			{
				apr listRecord = new apr(this.slicerCache);
				listRecord.syi(c);
				SlicerCacheRecord2 itemsRecord = new SlicerCacheRecord2(this.slicerCache.SlicerCacheItems);
				itemsRecord.syi(c);
				RecordBase record4 = new RecordBase(1101);
				record4.syi(c);
			}
		}
		else if (this.slicerCache.chwk != null)
		{
			this.WriteElementSet(c);
		}
		if (this.slicerCache.chvy != null)
		{
			iic extRecord2 = new iic();
			extRecord2.syi(c);
			exf extData = new exf(this.slicerCache);
			extData.syi(c);
			RecordBase record5 = new RecordBase(36);
			record5.syi(c);
		}
		RecordBase record6 = new RecordBase(1078);
		record6.syi(c);
		RecordBase endRecord = new RecordBase(1076);
		endRecord.syi(c);
	}

	private void WriteElementSet(ArchiveEntryStream c)
	{
		ElementSet elementSet = this.slicerCache.chwk;
		RecordBase record = new RecordBase(1086, this.slicerCache.chwd);
		record.syi(c);
		this.WriteOptionsList(c, elementSet);
		this.WriteNameList(c, elementSet);
		RecordBase record2 = new RecordBase(1087);
		record2.syi(c);
	}

	private void WriteNameList(ArchiveEntryStream c, ElementSet e)
	{
		// The opening record carries the count, so an empty list writes 1097 with 0 and then 1099.
		RecordBase record = new RecordBase(1097, e.blou.Count);
		record.syi(c);
		foreach (NameList f in e.blou)
		{
			StringListPacket packet = new StringListPacket(f);
			packet.syi(c);
		}
		RecordBase record2 = new RecordBase(1099);
		record2.syi(c);
	}

	private void WriteOptionsList(ArchiveEntryStream c, ElementSet e)
	{
		RecordBase record = new RecordBase(1088, e.blot.Count);
		record.syi(c);
		// Each option is written as its sort record, then its groups, then 1091.
		foreach (SlicerCacheOptions f in e.blot)
		{
			SortConditionRecord sortRecord = new SortConditionRecord(f);
			sortRecord.syi(c);
			this.WriteRecordGroups(c, f);
			RecordBase record2 = new RecordBase(1091);
			record2.syi(c);
		}
		RecordBase record3 = new RecordBase(1089);
		record3.syi(c);
	}

	private void WriteRecordGroups(ArchiveEntryStream c, SlicerCacheOptions e)
	{
		// Unlike the other lists, 1092 carries no count.
		RecordBase record = new RecordBase(1092);
		record.syi(c);
		foreach (RecordGroup group in e.aais)
		{
			StreamHeaderRecord headerRecord = new StreamHeaderRecord(group);
			headerRecord.syi(c);
			foreach (StringBundle f in group.Entries)
			{
				bqu entry = new bqu(f);
				entry.syi(c);
			}
			RecordBase record2 = new RecordBase(1095);
			record2.syi(c);
		}
		RecordBase record3 = new RecordBase(1093);
		record3.syi(c);
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private SlicerCache slicerCache;
}
