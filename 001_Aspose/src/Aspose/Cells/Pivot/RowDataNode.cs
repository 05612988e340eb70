namespace Aspose.Cells.Pivot
{
    using System;
    using System.Drawing;    

    using Aspose.Cells.Drawing;
    using Aspose.Cells.Charts;
    using Aspose.Cells.IO;
#if SL && !SILVERLIGHT
    using ISeek = System.IO.Stream;
    using Color = System.Windows.Media.Color;
#endif
#if SILVERLIGHT
    using ISeek = System.IO.Stream;
#endif
    /// <summary>
    /// 行节点
    /// </summary>
	class RowDataNode
	{
        /// <summary>
        /// 源数据
        /// </summary>
		internal PivotRecordSharedItem[] RowData = null;
        /// <summary>
        /// 是否已计算
        /// </summary>
		internal bool UnCalculate = false;
		internal RowDataNode(PivotRecordSharedItem[] rowData)
		{
			RowData = rowData;
        }
	}

    class FieldListActiveTabTopLevelEntity
    {
        internal byte Type;
        internal string Name;
    }

}
