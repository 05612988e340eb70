/*
 * Builds a record with tag 27. Its data is a two-byte break count followed by one six-byte entry
 * per horizontal page break, with entries ordered by HorizontalPageBreakComparer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Aspose.Cells;

internal sealed class HorizontalPageBreakRecord : TaggedBlock
{
    internal HorizontalPageBreakRecord()
    {
        base.SetTag(27);
    }
    internal void WriteBreaks(HorizontalPageBreakCollection breaks)
    {
        int numBreaks = breaks.Count;
        // For example, 3 breaks give 2 + 6·3 = 20 bytes, and entry i holds row, start column and
        // end column at offsets 6i+2, 6i+4 and 6i+6.
        base.SetSize((short)(2 + 6 * numBreaks));
        this.Data = new byte[base.GetSize()];
        Array.Copy(BitConverter.GetBytes(numBreaks), 0, this.Data, 0, 2);
        System.Collections.SortedList sortedList = new System.Collections.SortedList(new HorizontalPageBreakComparer());
        int num;
        for (num = 0; num < numBreaks; num++)
        {
            HorizontalPageBreak item = breaks[num];
            // SortedList.Add throws ArgumentException when the comparer rates two breaks as equal.
            sortedList.Add(item, item);
        }
        num = 0;
        foreach (HorizontalPageBreak pageBreak in sortedList.Values)
        {
            Array.Copy(BitConverter.GetBytes((ushort)pageBreak.Row), 0, this.Data, 6 * num + 2, 2);
            Array.Copy(BitConverter.GetBytes(pageBreak.StartColumn), 0, this.Data, 6 * num + 4, 2);
            Array.Copy(BitConverter.GetBytes(pageBreak.EndColumn), 0, this.Data, 6 * num + 6, 2);
            num++;
        }
    }
}
