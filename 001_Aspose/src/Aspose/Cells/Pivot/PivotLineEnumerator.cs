/*
 * Steps through a list of pivot lines forward or backward. MoveNext moves pos first and then
 * reports whether it is still in range, so the start pos must be one before the first line to
 * visit, e.g. -1 ascending or Count descending.
 */
using System.Collections.Generic;

namespace Aspose.Cells.Pivot
{
    internal class PivotLineEnumerator
    {
        private List<PivotLine> sxlis;

        internal int pos;
        private bool ascend;

        internal PivotLineEnumerator(List<PivotLine> sxlis, bool ascend, int pos)
        {
            this.sxlis = sxlis;
            this.ascend = ascend;
            this.pos = pos;
        }

        internal object Current
        {
            get
            {
                return sxlis[pos];
            }
        }

        internal bool MoveNext()
        {
            if (ascend)
            {
                pos++;
                return pos < sxlis.Count;
            }
            else
            {
                pos--;
                return pos >= 0;
            }
        }
    }
}
