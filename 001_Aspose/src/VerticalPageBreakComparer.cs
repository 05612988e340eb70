/*
 * Orders VerticalPageBreak objects by ascending Column and, within a column, by ascending
 * StartRow. Compare never returns 0: breaks equal in both fields give -1.
 */
using System.Collections;
using Aspose.Cells;

    internal sealed class VerticalPageBreakComparer : IComparer
    {

        public int Compare(object x, object y)
        {
            VerticalPageBreak pb1 = (VerticalPageBreak)x;
            VerticalPageBreak pb2 = (VerticalPageBreak)y;

            if (pb1.Column > pb2.Column)
                return 1;
            else if (pb1.Column == pb2.Column)
            {
                if (pb1.StartRow > pb2.StartRow)
                    return 1;
                else
                    return -1;
            }
            else
                return -1;
        }
    }
