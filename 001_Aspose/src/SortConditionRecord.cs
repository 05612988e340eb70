/*
 * Serializes slicer cache options into a record of type 1090. The layout is a 4-byte cache id,
 * then one byte holding the sort order in its low two bits and the cross-filter value shifted left
 * by 2, then the label and description strings.
 */
using System;
using Aspose.Cells;

internal sealed class SortConditionRecord : RecordBase
{
	internal SortConditionRecord(SlicerCacheOptions options)
	{
		RecordType = 1090;
		// Example: a two-character label and no description give 9 + 4 + 4 = 17 bytes.
		int size = 9 + options.Label.Length * 2 + 4;
		if (options.Description != null)
		{
			size += options.Description.Length * 2;
		}
		Data = new byte[size];
		int offset = 0;
		Array.Copy(BitConverter.GetBytes(options.CacheId), 0, Data, offset, 4);
		offset += 4;
		int order = 0;
		switch (options.ItemSortOrder)
		{
		case SortOrder.Natural:
			order = 0;
			break;
		case SortOrder.Ascending:
			order = 1;
			break;
		case SortOrder.Descending:
			order = 2;
			break;
		}
		Data[offset] = (byte)(order | ((int)options.CrossFilter << 2));
		offset++;
		offset = BinaryRecordCodec.WriteEmptyableString(Data, offset, options.Label);
		BinaryRecordCodec.WriteNullableString(Data, offset, options.Description);
	}
}
