/*
 * Plain data holder for one pivot item: the item, its index, child nodes, its row records, a grand
 * value and a sorted flag.
 */
using Aspose.Cells.Internal.Porting;
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells.Pivot
{
    internal class PivotItemNode
    {
        [CXXRawPointerMember]
        internal PivotItem PivotItem;
        internal int ItemIndex;
        internal ArrayList Children = new ArrayList();
        internal List<RowDataNode> C8Records;
        internal double grandValue;
        internal bool isSorted;
    }
}
