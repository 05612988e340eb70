/*
 * Writes vertical page breaks into a tag-26 record: a two-byte count, then each break, sorted by
 * the comparer, as three two-byte values.
 */
using System.Collections;
using System;
using Aspose.Cells;

internal sealed class VerticalPageBreakRecord : TaggedBlock
{
	internal VerticalPageBreakRecord()
	{
		SetTag(26);
	}

	internal void WritePageBreaks(VerticalPageBreakCollection breaks)
	{
		int index;
		int count = breaks.Count;
		// Size is 2 plus 6 per break, e.g. 3 breaks give 20 bytes, with entry i at offset 6*i+2.
		SetSize((short)(2 + 6 * count));
		Data = new byte[(int)GetSize()];
		Array.Copy(BitConverter.GetBytes(count), 0, Data, 0, 2);
		SortedList sorted = new SortedList(new VerticalPageBreakComparer());
		index = 0;
		while (index < count)
		{
			VerticalPageBreak pageBreak = breaks[index];
			sorted.Add(pageBreak, pageBreak);
			index++;
		}
		index = 0;
		foreach (VerticalPageBreak item in sorted.Values)
		{
			Array.Copy(BitConverter.GetBytes((ushort)item.Column), 0, Data, 6 * index + 2, 2);
			Array.Copy(BitConverter.GetBytes((ushort)item.StartRow), 0, Data, 6 * index + 4, 2);
			Array.Copy(BitConverter.GetBytes((ushort)item.EndRow), 0, Data, 6 * index + 6, 2);
			index++;
		}
	}
}
