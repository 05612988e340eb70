/*
 * Holds row and column offsets, a list of RowDataNode records, a calculated item, a data field and
 * a numeric type, with both offsets and the type starting at -1.
 */
using System.Collections.Generic;


namespace Aspose.Cells.Pivot
{
    /// <summary>
    /// CacheRecord 及记录 PivotCalculatedItem
    /// </summary>
    internal class PivotCalcCache
    {
        internal int _CacheROffset = -1;
        internal int _CacheCOffset = -1;
        internal List<RowDataNode> _CacheRecords;
        internal int CalItemType = -1;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal PivotCalculatedItem _CacheCalItem;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal PivotField _CacheDataField;
        internal void Copy(PivotCalcCache c)
        {

        }
    }
}
