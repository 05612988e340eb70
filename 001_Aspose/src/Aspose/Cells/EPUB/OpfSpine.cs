/*
 * Models an OPF spine: the toc reference plus the ordered item references that give the reading
 * order.
 */
using System.Collections.Generic;

namespace Aspose.Cells.EPUB
{
    class OpfSpine
    {
        string toc;
        public string Toc
        {
            get { return toc; }
            set { toc = value; }
        }

        public List<OpfSpineItemRef> ItemRefs = new List<OpfSpineItemRef>();
    }
}
