/*
 * Maps runs of character positions to shared property lists: offsets holds sorted run boundaries,
 * propertyIndices holds each run's list index plus indexBase, and propertySets holds the distinct
 * lists. ReadPages loads runs from 512-byte pages listed in a bin table, AppendEntry and
 * InsertEntry add runs, FindRunIndex resolves a position to its run, and WriteFkpPages packs runs
 * back into pages. After ReadPages, offsets has one more element than propertyIndices; the extra
 * element closes the last run.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ParagraphRunIndex : ListenerBase
{
	private readonly List<long> offsets;

	private readonly List<int> propertyIndices;

	private readonly List<ItemListRecord2> propertySets;

	private readonly Container container;

	private int pendingCount;

	/// <summary>
	/// Added to stored property indices and subtracted on lookup; CommitPending raises it by the
	/// number of runs it drops.
	/// </summary>
	private int indexBase;

	/// <summary>
	/// The first AppendEntry overwrites propertySets[0] and offsets[1], which must already exist.
	/// </summary>
	private bool isFirst = true;

	public ParagraphRunIndex(Container owner)
	{
		offsets = new List<long>();
		propertyIndices = new List<int>();
		propertySets = new List<ItemListRecord2>();
		container = owner;
		owner.GetListeners().Add(this);
	}

	internal void MarkPending()
	{
		// Counts all boundaries but the last, so CommitPending leaves only the final boundary in
		// offsets.
		pendingCount = offsets.Count - 1;
	}

	internal void CommitPending()
	{
		indexBase += pendingCount;
		offsets.RemoveRange(0, pendingCount);
		propertyIndices.RemoveRange(0, pendingCount);
		propertySets.RemoveRange(0, pendingCount);
	}

	internal List<long> GetFileOffsets()
	{
		return offsets;
	}

	internal List<int> GetPropertyIndices()
	{
		return propertyIndices;
	}

	internal List<ItemListRecord2> GetPropertySets()
	{
		return propertySets;
	}

	public override bool Equals(object obj)
	{
		ParagraphRunIndex other = obj as ParagraphRunIndex;
		if (other == null)
		{
			return false;
		}
		int i;
		// Lists of different lengths are unequal; otherwise the elements are compared in order.
		if (offsets.Count != other.offsets.Count || propertySets.Count != other.propertySets.Count || propertyIndices.Count != other.propertyIndices.Count)
		{
			return false;
		}
		for (i = 0; i < offsets.Count; i++)
		{
			if (!offsets[i].Equals(other.offsets[i]))
			{
				return false;
			}
		}
		for (i = 0; i < propertySets.Count; i++)
		{
			if (!propertySets[i].Equals(other.propertySets[i]))
			{
				return false;
			}
		}
		for (i = 0; i < propertyIndices.Count; i++)
		{
			if (!propertyIndices[i].Equals(other.propertyIndices[i]))
			{
				return false;
			}
		}
		return true;
	}

	private void ClearAll()
	{
		offsets.Clear();
		propertyIndices.Clear();
		propertySets.Clear();
	}

	public List<long> GetKeyView()
	{
		return offsets;
	}

	public static short MeasureSize(ItemListRecord2 properties)
	{
		// Starts at 2 and adds each item's total size: items of 3 and 4 bytes give 9.
		short size = 2;
		foreach (SprmEntry item in properties.GetItems())
		{
			size = (short)(size + item.GetTotalSize());
		}
		return size;
	}

	private int FindOrAddProperty(ItemListRecord2 properties)
	{
		int index = -1;
		// Without a break the last equal list wins; the returned index excludes indexBase, which
		// callers add.
		for (int i = 0; i < propertySets.Count; i++)
		{
			if (properties.Equals(propertySets[i]))
			{
				index = i;
			}
		}
		if (index == -1)
		{
			index = propertySets.Count;
			propertySets.Add(properties);
		}
		return index;
	}

	public void InsertEntry(long cp, ItemListRecord2 properties)
	{
		// Needs offsets sorted ascending; an exact hit only reassigns that run's property.
		int index = offsets.BinarySearch(cp);
		if (index >= 0)
		{
			propertyIndices[index] = FindOrAddProperty(properties) + indexBase;
		}
		else
		{
			// A negative BinarySearch result is the complement of the insertion point, which
			// places the new offset before the first larger key.
			index = ~index;
			offsets.Insert(index, cp);
			propertyIndices.Insert(index, FindOrAddProperty(properties) + indexBase);
		}
	}

	internal ItemListRecord2 GetPropertyForCp(long cp)
	{
		return propertySets[GetIndexForCp(cp)];
	}

	internal int GetIndexForCp(long cp)
	{
		return propertyIndices[FindRunIndex(cp)] - indexBase;
	}

	internal int FindRunIndex(long cp)
	{
		// With offsets [0, 10, 20]: position 15 gives complement 2, minus 1, so run 1; a position
		// below the first boundary gives -1, which becomes run 0; position 20 or later gives 2,
		// equal to the run count, and steps back to run 1.
		long index = offsets.BinarySearch(cp);
		if (index < 0)
		{
			index = ~index - 1;
		}
		if (index == -1)
		{
			index = ~index;
		}
		if (propertyIndices.Count == index && index != 0)
		{
			index--;
		}
		return (int)index;
	}

	public void WriteFkpPages(DocumentSaver2 saver)
	{
		IdListRecord binTable = new IdListRecord(0L);
		Dictionary<int, long> dataOffsets = new Dictionary<int, long>();
		List<int> pageIndices = new List<int>();
		short pageUsed = 0;
		MemoryStream dataStream = new MemoryStream();
		IndexBlock page = new IndexBlock();
		for (int i = 0; i < propertyIndices.Count; i++)
		{
			short size = 0;
			// dataOffsets is per page, so a list already written to this page gets size 0 and
			// shares the earlier data.
			if (!dataOffsets.ContainsKey(propertyIndices[i]))
			{
				size = MeasureSize(propertySets[propertyIndices[i] - indexBase]);
			}
			short entrySize;
			// Lists over 450 bytes move to the trailer behind a short of size - 2, and the page
			// gets a one-item list holding the trailer position taken before that short.
			if (size > 450)
			{
				int hugeOffset = (int)saver.GetTrailerWriter().BaseStream.Position;
				ItemListRecord2 hugeProperties = propertySets[propertyIndices[i] - indexBase];
				saver.GetTrailerWriter().Write((short)(size - 2));
				hugeProperties.IsHuge = true;
				hugeProperties.WriteTo(saver.GetTrailerWriter());
				ItemListRecord2 reference = new ItemListRecord2();
				reference.SetItemCount(0);
				reference.GetItems().Add(SprmOperation2.CreateFromInt(SprmOperation.sprmPHugePapx, hugeOffset));
				propertySets[propertyIndices[i] - indexBase] = reference;
				size = MeasureSize(reference);
			}
			// Size 9 (odd) gives 17 + 9 + 2 = 28 and size 10 (even) gives 17 + 10 + 1 = 28.
			entrySize = 17;
			if (size != 0)
			{
				entrySize = (short)(entrySize + size);
				if (size % 2 == 0)
				{
					entrySize++;
				}
				else
				{
					entrySize += 2;
				}
			}
			// If the entry would break the 511-byte budget with 5 bytes spare but fits an empty
			// page, its start closes this page, the page is flushed, and i-- retries the run on a
			// new page.
			if (pageUsed + entrySize + 5 > 511 && entrySize + 5 <= 511)
			{
				page.GetOffsets().Add(container.ToFileOffset(offsets[i]));
				WritePage(saver.GetMetadataWriter(), binTable, dataOffsets, pageIndices, dataStream, page);
				pageIndices.Clear();
				dataOffsets.Clear();
				pageUsed = 0;
				dataStream = new MemoryStream();
				page = new IndexBlock();
				i--;
				continue;
			}
			if (size != 0)
			{
				BinaryWriter binaryWriter = new BinaryWriter(dataStream);
				// Even data offsets let WritePage store them halved.
				if (dataStream.Position % 2 != 0)
				{
					BinaryHelper.WriteByte(binaryWriter, 0);
				}
				long position = dataStream.Position;
				// Even sizes get a 0 byte and then the word count, odd ones one byte of size / 2 +
				// 1: 10 gives 0, 5 and 9 gives 5.
				if (size % 2 == 0)
				{
					int words = size / 2;
					BinaryHelper.WriteByte(binaryWriter, 0);
					BinaryHelper.WriteByte(binaryWriter, (short)words);
				}
				else
				{
					int words = size / 2 + 1;
					BinaryHelper.WriteByte(binaryWriter, (short)words);
				}
				propertySets[propertyIndices[i] - indexBase].WriteTo(binaryWriter);
				dataOffsets[propertyIndices[i]] = position;
			}
			page.GetOffsets().Add(container.ToFileOffset(offsets[i]));
			pageIndices.Add(propertyIndices[i]);
			pageUsed = (short)(pageIndices.Count * 17 + dataStream.Length + 1);
		}
		if (pageUsed < 511)
		{
			page.GetOffsets().Add(container.ToFileOffset(offsets[offsets.Count - 1]));
			WritePage(saver.GetMetadataWriter(), binTable, dataOffsets, pageIndices, dataStream, page);
		}
		saver.RecordObject(binTable);
	}

	private static void WritePage(BinaryWriter writer, IdListRecord binTable, Dictionary<int, long> dataOffsets, List<int> pageIndices, MemoryStream dataStream, IndexBlock page)
	{
		long position = writer.BaseStream.Position;
		page.SetCount((short)pageIndices.Count);
		// The header takes 17 bytes per entry plus 4, rounded up to even: 3 entries give 55, then
		// 56.
		int dataStart = pageIndices.Count * 17 + 4;
		if (dataStart % 2 != 0)
		{
			dataStart++;
		}
		for (int i = 0; i < pageIndices.Count; i++)
		{
			HeaderRecord2 entry = new HeaderRecord2();
			// Codes are page-relative data offsets in 2-byte units; ReadPages doubles them.
			entry.SetCode((short)((dataOffsets[pageIndices[i]] + dataStart) / 2));
			page.GetEntries().Add(entry);
		}
		page.WriteTo(writer);
		writer.BaseStream.Position = position + dataStart;
		writer.Write(dataStream.ToArray());
		writer.BaseStream.Position = position + 512;
		IndexRecord2 pageNumber = new IndexRecord2();
		// Pages are 512 bytes, so position 1536 is page 3.
		pageNumber.SetIndex((int)(position >> 9));
		binTable.GetTags().Add(pageNumber);
		// The first page also adds its opening boundary; each page adds its closing one, which the
		// next page written by WriteFkpPages repeats as its opening.
		if (binTable.GetIds().Count == 0)
		{
			binTable.GetIds().Add(page.GetOffsets()[0]);
		}
		binTable.GetIds().Add(page.GetOffsets()[page.GetOffsets().Count - 1]);
	}

	private int IndexOfProperty(ItemListRecord2 properties)
	{
		for (int i = 0; i < propertySets.Count; i++)
		{
			if (propertySets[i].Equals(properties))
			{
				return i;
			}
		}
		return -1;
	}

	public void AppendEntry(ItemListRecord2 properties, long cp, bool forceNew)
	{
		if (isFirst)
		{
			propertySets[0] = properties;
			offsets[1] = cp;
			isFirst = false;
			return;
		}
		// forceNew always appends a new list instead of reusing the first equal one.
		int index = (forceNew ? (-1) : IndexOfProperty(properties));
		if (index == -1)
		{
			index = GetPropertySets().Count;
			propertySets.Add(properties);
		}
		propertyIndices.Add(index + indexBase);
		offsets.Add(cp);
	}

	internal ItemListRecord2 LastProperty()
	{
		return propertySets[propertySets.Count - 1];
	}

	internal void SetLastOffset(long cp)
	{
		offsets[offsets.Count - 1] = cp;
	}

	public void ReplaceLastProperty(ItemListRecord2 properties, bool forceNew)
	{
		// The given list is mutated: the last run's items are appended to it before matching.
		foreach (SprmEntry item in propertySets[propertyIndices[propertyIndices.Count - 1] - indexBase].GetItems())
		{
			properties.GetItems().Add(item);
		}
		int index = (forceNew ? (-1) : IndexOfProperty(properties));
		if (index == -1)
		{
			// Indices are stored with indexBase added to match AppendEntry.
			index = propertySets.Count;
			propertySets.Add(properties);
		}
		propertyIndices[propertyIndices.Count - 1] = index + indexBase;
	}

	public void ReadPages(DocumentSaver2 saver)
	{
		ClearAll();
		saver.GetContentReader().BaseStream.Seek(saver.GetDocumentIndex().PapxBinTableOffset, SeekOrigin.Begin);
		IdListRecord binTable = new IdListRecord(saver.GetDocumentIndex().PapxBinTableLength);
		binTable.ReadFrom(saver.GetContentReader());
		long lastOffset = 0L;
		foreach (IndexRecord2 item in binTable.GetTags())
		{
			long position = (saver.GetMetadataReader().BaseStream.Position = item.GetIndex() * 512);
			long pageStart = position;
			IndexBlock page = new IndexBlock();
			page.ReadFrom(saver.GetMetadataReader());
			Dictionary<long, int> readProperties = new Dictionary<long, int>();
			for (int i = 0; i < page.GetOffsets().Count - 1; i++)
			{
				offsets.Add(container.FromFileOffset(page.GetOffsets()[i]));
				// The entry's code times 2 is its data offset within the page, the inverse of
				// WritePage.
				long propertyOffset = pageStart + page.GetEntries()[i].GetCode() * 2;
				// Entries on one page that share a data offset read it once; equal lists across
				// pages merge through IndexOfProperty.
				if (readProperties.ContainsKey(propertyOffset))
				{
					propertyIndices.Add(readProperties[propertyOffset]);
					continue;
				}
				saver.GetMetadataReader().BaseStream.Position = propertyOffset;
				ParagraphPropertyRecord record = new ParagraphPropertyRecord();
				record.ReadFrom(saver.GetMetadataReader());
				int index = IndexOfProperty(record.Properties);
				if (index == -1)
				{
					index = propertySets.Count;
					propertySets.Add(record.Properties);
				}
				readProperties.Add(propertyOffset, index);
				propertyIndices.Add(index);
			}
			lastOffset = page.GetOffsets()[page.GetOffsets().Count - 1];
		}
		offsets.Add(container.FromFileOffset(lastOffset));
	}
}
