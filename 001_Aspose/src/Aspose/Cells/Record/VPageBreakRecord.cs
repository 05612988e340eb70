/*
 * Writes the vertical page break record: a 2-byte count followed by one 6-byte entry per break,
 * sorted with VBreakCompare.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace Aspose.Cells.Record
{
    /// <summary>
    /// 垂直分页符记录
    /// </summary>
    internal class VPageBreakRecord : BIFFRecord
    {
        internal VPageBreakRecord()
        {
            this.Identifier = 0x001A;
        }

        /// <summary>
        /// 增加垂直分页符
        /// </summary>
        /// <param name="vPageBreaks"> </param>
        internal void AddVPageBreaks(VerticalPageBreakCollection vPageBreaks)
        {
            int sum = vPageBreaks.Count;
            // Three breaks make a 20-byte body; an empty collection gives just the 2-byte zero
            // count.
            this.Length = (short)(2 + 6 * sum);
            this.data = new byte[this.Length];

            Array.Copy(BitConverter.GetBytes(sum), 0, this.data, 0, 2);

            //按一定的排序列表
            SortedList vBreak = new SortedList(new VBreakCompare());
            int i = 0;
            for (i = 0; i < sum; i++)
            {
                VerticalPageBreak vPageBreak = vPageBreaks[i];
                vBreak.Add(vPageBreak, vPageBreak);
            }
            i = 0;
            // Each entry at 2 + 6i holds column, start row and end row as 16-bit values, in sorted
            // order rather than collection order.
            foreach (VerticalPageBreak vPageBreak in vBreak.Values)
            {
                Array.Copy(BitConverter.GetBytes((ushort)vPageBreak.Column), 0, this.data, 6 * i + 2, 2);
                Array.Copy(BitConverter.GetBytes((ushort)vPageBreak.StartRow), 0, this.data, 6 * i + 4, 2);
                Array.Copy(BitConverter.GetBytes((ushort)vPageBreak.EndRow), 0, this.data, 6 * i + 6, 2);
                i++;
            }

        }
    }
}
