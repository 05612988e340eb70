/*
 * Describes one exported column or run of columns: its width style, cell style name, visibility,
 * print-title position, index and the number of columns it spans. The collection class holds these
 * entries as a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Cells.Ods.DataInfo
{
    ///<summary>
    /// 导出时包含列的基本信息
    /// </summary>
    class OdsExpColumnInfo
    {
        ///<summary>
        ///列风格
        ///</summary>
        internal ODSDataColumnWidthStyle columnWidthStyle;
        ///<summary>
        ///包含的单元格风格
        ///</summary>
        internal string CellStyle;
        ///<summary>
        ///包含的列数,默认为1
        ///</summary>
        internal int Span;
        ///<summary>
        ///如果不为0,表示第几个打印标题,大于0
        ///</summary>
        internal int PrintTitle;
        ///<summary>
        ///列是否可见
        ///</summary>
        internal bool IsVisible;

        internal int Index;

        internal OdsExpColumnInfo()
        {
            // A new entry covers a single column until Span is changed.
            this.Span = 1;
        }

        internal bool CanSpan(OdsExpColumnInfo columnInfo)
        {
            if (this.Index + this.Span == columnInfo.Index)
            {
            }
            return false;
        }
    }

    class OdsExpColumnInfoCollection:List<OdsExpColumnInfo>
    {
        internal OdsExpColumnInfo GetBy(int columnIndex)
        {
            return null;
        }
    }
}
