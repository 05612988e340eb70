/*
 * Orders vertical page breaks by column, then by start row, ascending. It never returns 0, so
 * breaks with equal column and start row are both kept by a SortedList rather than rejected as
 * duplicate keys.
 */
using System.Collections.Generic;

namespace Aspose.Cells.Record
{
    internal class VBreakCompare : System.Collections.IComparer
    {
        //实现IComparer接口的Compare方法
        public int Compare(object a, object b)
        {
            VerticalPageBreak x = (VerticalPageBreak)a;
            VerticalPageBreak y = (VerticalPageBreak)b;
            if (x.Column > y.Column)
            {
                return +1;
            }
            else if (x.Column == y.Column)
            {
                if (x.StartRow > y.StartRow)
                {
                    return +1;
                }
                return -1;
            }
            else
            {
                return -1;
            }

        }
    }

}
