/*
 * Parses a slicer cache from a binary record stream, where each record starts with a type read
 * from the stream. ReadSlicerCache dispatches each type to a handler and skips unknown records by
 * their int length. Several handlers run their own nested loop that ends at a matching end type,
 * after which one extra byte is skipped. ReadSlicerCacheBegin must come first, because it creates
 * the slicerCache that every other handler writes into.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Cells;
using Aspose.Cells.Slicers;

#pragma warning disable CS1591

internal sealed class SlicerCacheReader
{
	[FieldFlag]
	private ConnectionSource connection;

	[FieldFlag]
	private Workbook workbook;

	[FieldFlag]
	private RecordStream reader;

	[FieldFlag]
	private SlicerCacheList slicerCaches;

	/// <summary>
	/// This is the cache being filled. It is replaced each time a begin record is read.
	/// </summary>
	private SlicerCache slicerCache;

	private string cacheName;

	private int recordType;

	/// <summary>
	/// This shared payload buffer is overwritten by every handler, so each handler reads its own
	/// fields before looping into child records.
	/// </summary>
	private byte[] recordData;

	private int recordLength;

	internal SlicerCacheReader(ConnectionSource source)
	{
		connection = source;
		workbook = source.bjvc;
		slicerCaches = workbook.Worksheets.cjfw();
	}

	/// <summary>
	/// Nothing is read when workbook.cisg.aocx() is true. Otherwise records are consumed until the
	/// end type 1076.
	/// </summary>
	internal void ReadSlicerCache(RecordStream stream, string name)
	{
		if (workbook.cisg.aocx())
		{
			return;
		}
		reader = stream;
		cacheName = name;
		while (true)
		{
			recordType = reader.ReadByte();
			switch (recordType)
			{
			case 1076:
				reader.Skip(1);
				return;
			case 1077:
				ReadSlicerCacheBegin();
				continue;
			case 1085:
				ReadPivotTableReferences();
				continue;
			case 1100:
				ReadPivotCache();
				continue;
			case 1102:
				ReadItemStates();
				continue;
			case 2105:
				ReadImageCacheEntries();
				continue;
			case 2077:
				ReadTableCache();
				continue;
			case 1086:
				ReadTabularCache();
				continue;
			}
			// Unrecognised records are skipped by their int length so the stream stays aligned on
			// the next record type.
			recordLength = reader.ReadInt();
			reader.Skip(recordLength);
		}
	}

	/// <summary>
	/// The first int of the payload goes to chwd, and a fresh ElementSet collects fields and name
	/// lists until 1087. Type 1099 is skipped like any unknown record.
	/// </summary>
	private void ReadTabularCache()
	{
		recordData = reader.ReadRemaining();
		ElementSet elementSet = new ElementSet();
		slicerCache.chwk = elementSet;
		slicerCache.chwd = BitConverter.ToInt32(recordData, 0);
		while (true)
		{
			recordType = reader.ReadByte();
			switch (recordType)
			{
			case 1087:
				reader.Skip(1);
				return;
			case 1090:
				ReadCacheField(elementSet);
				continue;
			case 1098:
				elementSet.blou.Add(ReadNameList());
				continue;
			case 1099:
			default:
				recordLength = reader.ReadInt();
				reader.Skip(recordLength);
				continue;
			}
		}
	}

	/// <summary>
	/// The payload holds an int32 at 0, then a flag byte at 4 (bits 0-1 sort order, bits 2-3 cross
	/// filter), then the label and description strings. For example, the byte 0x06 gives Descending
	/// and CrossFilter 1. A sort value of 3 leaves aaio at its default.
	/// </summary>
	private void ReadCacheField(ElementSet elementSet)
	{
		recordData = reader.ReadRemaining();
		SlicerCacheOptions options = new SlicerCacheOptions();
		elementSet.blot.Add(options);
		int num = 0;
		int num2 = (options.aain = BitConverter.ToInt32(recordData, num));
		num += 4;
		byte b = recordData[num++];
		switch (b & 3)
		{
		case 0:
			options.aaio = SortOrder.Natural;
			break;
		case 1:
			options.aaio = SortOrder.Ascending;
			break;
		case 2:
			options.aaio = SortOrder.Descending;
			break;
		}
		options.CrossFilter = (SlicerCacheCrossFilterType)(b >> 2 & 3);
		options.Label = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref num);
		options.Description = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref num);
		while (true)
		{
			recordType = reader.ReadByte();
			num2 = recordType;
			switch (num2)
			{
			case 1091:
				reader.Skip(1);
				return;
			case 1094:
				ReadRecordGroup(options);
				continue;
			case 1098:
				elementSet.blou.Add(ReadNameList());
				continue;
			}
			recordLength = reader.ReadInt();
			reader.Skip(recordLength);
		}
	}

	/// <summary>
	/// Groups end at 1095. In each 1096 entry, bit 0 of the first byte sets IsQuoted and the
	/// remaining bits count the extra strings that follow the two fixed ones. For example, 0x05
	/// means quoted with 2 extra strings.
	/// </summary>
	private void ReadRecordGroup(SlicerCacheOptions options)
	{
		recordData = reader.ReadRemaining();
		RecordGroup item = new RecordGroup
		{
			bcay = BitConverter.ToInt32(recordData, 0)
		};
		options.aais.Add(item);
		while (true)
		{
			recordType = reader.ReadByte();
			int num = recordType;
			if (num == 1095)
			{
				break;
			}
			switch (num)
			{
			case 1096:
			{
				recordData = reader.ReadRemaining();
				StringBundle bundle = new StringBundle
				{
					IsQuoted = (recordData[0] & 1) != 0
				};
				item.Entries.Add(bundle);
				int num2 = recordData[0] >> 1;
				int num3 = 1;
				bundle.bupd = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref num3);
				bundle.bupe = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref num3);
				for (int i = 0; i < num2; i++)
				{
					bundle.bupc.Add(BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref num3));
				}
				break;
			}
			default:
				recordLength = reader.ReadInt();
				reader.Skip(recordLength);
				break;
			}
		}
		reader.Skip(1);
	}

	/// <summary>
	/// The payload is a count at offset 0, then a name string, then that many item strings.
	/// </summary>
	private NameList ReadNameList()
	{
		recordData = reader.ReadRemaining();
		NameList nameList = new NameList();
		int num = BitConverter.ToInt32(recordData, 0);
		int num2 = 4;
		nameList.Name = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref num2);
		for (int i = 0; i < num; i++)
		{
			nameList.Items.Add(BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref num2));
		}
		return nameList;
	}

	/// <summary>
	/// Bytes 0-3 are not read. The ints at 4 and 8 and the flag byte at 12 are decoded, and the
	/// cache is marked with fwh.A1 and chvz.
	/// </summary>
	private void ReadTableCache()
	{
		slicerCache.chwc = fwh.A1;
		slicerCache.chvz = true;
		recordData = reader.ReadRemaining();
		slicerCache.chwb = BitConverter.ToInt32(recordData, 4);
		slicerCache.chwa = BitConverter.ToInt32(recordData, 8);
		byte b = recordData[12];
		ApplySortFlags(b);
	}

	/// <summary>
	/// The list capacity is clamped to how many 4-byte entries the remaining bytes could hold, so a
	/// large stored count does not preallocate a huge list. For example, a 20-byte payload with
	/// count 1000 gives capacity (20-4-4)/4 = 3.
	/// </summary>
	private void ReadImageCacheEntries()
	{
		recordData = reader.ReadRemaining();
		int num = 4;
		int num2 = BitConverter.ToInt32(recordData, num);
		int capacity = Math.Max(0, Math.Min(num2, (recordData.Length - num - 4) / 4));
		slicerCache.chvy = new List<ImageCacheEntry>(capacity);
		num += 4;
		if (num2 != 0 && recordData.Length > 8)
		{
			for (int i = 0; i < num2; i++)
			{
				ImageCacheEntry entry = new ImageCacheEntry();
				slicerCache.chvy.Add(entry);
				entry.Offset = BitConverter.ToInt32(recordData, num);
				num += 4;
				entry.byfl = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref num);
			}
		}
	}

	/// <summary>
	/// Each item takes 5 bytes: an int32, then a flag byte with bit 0 for chwz and bit 1 for chxa.
	/// Two items therefore need 4 + 2 × 5 = 14 bytes.
	/// </summary>
	private void ReadItemStates()
	{
		recordData = reader.ReadRemaining();
		int num = BitConverter.ToInt32(recordData, 0);
		int num2 = 4;
		for (int i = 0; i < num; i++)
		{
			SlicerCacheItem slicerCacheItem = new SlicerCacheItem(slicerCache.SlicerCacheItems);
			slicerCache.SlicerCacheItems.chxg(slicerCacheItem);
			slicerCacheItem.chwx = BitConverter.ToInt32(recordData, num2);
			num2 += 4;
			slicerCacheItem.chwz = (recordData[num2] & 1) != 0;
			slicerCacheItem.chxa = (recordData[num2] & 2) != 0;
			num2++;
		}
	}

	/// <summary>
	/// This matches the table layout shifted by 4: an int at 4 into chwd and flags at 8.
	/// </summary>
	private void ReadPivotCache()
	{
		slicerCache.chwc = fwh.A1;
		recordData = reader.ReadRemaining();
		slicerCache.chwd = BitConverter.ToInt32(recordData, 4);
		byte flags = recordData[8];
		ApplySortFlags(flags);
		// Bit 5 is stored here as chwh, in addition to chwf set by ApplySortFlags from bit 4.
		slicerCache.chwh = (flags >> 5 & 1) != 0;
	}

	/// <summary>
	/// Sort values 1 and 2 map to Ascending and Descending, and any other value leaves chwe
	/// unchanged. Bits 2-3 always set chwg. For example, 0x16 gives Descending, Last and chwf true.
	/// </summary>
	private void ApplySortFlags(byte flags)
	{
		int num = flags & 3;
		if (num == 1)
		{
			slicerCache.chwe = SortOrder.Ascending;
		}
		else if (num == 2)
		{
			slicerCache.chwe = SortOrder.Descending;
		}
		int num2 = flags >> 2 & 3;
		if (num2 == 1)
		{
			slicerCache.chwg = ItemsWithNoDataShowMode.Last;
		}
		else if (num2 == 2)
		{
			slicerCache.chwg = ItemsWithNoDataShowMode.Natural;
		}
		else
		{
			slicerCache.chwg = ItemsWithNoDataShowMode.None;
		}
		slicerCache.chwf = (flags >> 4 & 1) != 0;
	}

	/// <summary>
	/// Each reference is a sheet index int followed by a length-prefixed string.
	/// </summary>
	private void ReadPivotTableReferences()
	{
		recordData = reader.ReadRemaining();
		int num = BitConverter.ToInt32(recordData, 0);
		int num2 = 4;
		for (int i = 0; i < num; i++)
		{
			PivotTableReference reference = new PivotTableReference();
			slicerCache.chwu().ajph(reference);
			reference.SheetIndex = BitConverter.ToInt32(recordData, num2);
			num2 += 4;
			reference.bcuy = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref num2);
		}
	}

	/// <summary>
	/// The cache is registered with slicerCaches before its payload is parsed. A supplied name
	/// overrides chvu, and two strings follow from offset 0.
	/// </summary>
	private void ReadSlicerCacheBegin()
	{
		slicerCache = new SlicerCache(slicerCaches);
		if (cacheName != null)
		{
			slicerCache.chvu = cacheName;
		}
		slicerCaches.atze(slicerCache);
		recordData = reader.ReadRemaining();
		int startIndex = 0;
		slicerCache.chvw = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref startIndex);
		slicerCache.chvx = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref startIndex);
	}
}
