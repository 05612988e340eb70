/*
 * Holds one OPF spine itemref: its id, referenced manifest id, linear flag and properties.
 */
using System.Collections.Generic;

namespace Aspose.Cells.EPUB
{
    class OpfSpineItemRef
    {
        public string Id;

        public string IdRef;

        public bool Linear;

        public List<string> Properties = new List<string>();

    }
}
