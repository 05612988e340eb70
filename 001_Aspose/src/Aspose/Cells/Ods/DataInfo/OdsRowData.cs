/*
 * Describes a run of rows, from RowIndex to EndRowIndex, with the data needed to write row
 * elements: height style, outline level, row style index and whether the row holds cells. Create
 * builds an entry only for rows that carry something to write. CanSpan decides whether the next
 * entry may join this run, so consecutive matching empty rows can be treated as one run.
 */
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.Ods.DataInfo
{
    internal class OdsRowData
    {
        internal int RowIndex;
        internal int EndRowIndex;
        internal ODSDataRowHeightStyle RowHeightStyle;
        internal byte PrintTitle;
        internal Row RowInfo;
        internal int OutlineLevel;
        internal int XfIndex;
        internal bool HasRo;
        internal bool hasXF;
        internal bool HasCellData;
        internal OdsRowData(int rowIndex)
        {
            RowIndex = rowIndex;
            EndRowIndex = rowIndex;
        }

        /// <summary>
        /// Copies everything except the row bounds, which the caller sets itself.
        /// </summary>
        internal void CopyData(OdsRowData rowData)
        {
            RowHeightStyle = rowData.RowHeightStyle;
            PrintTitle = rowData.PrintTitle;
            RowInfo = rowData.RowInfo;
            OutlineLevel = rowData.OutlineLevel;
            XfIndex = rowData.XfIndex;
            HasRo = rowData.HasRo;
            hasXF = rowData.hasXF;
            HasCellData = rowData.HasCellData;
        }

        internal static OdsRowData Create(OdsDataWorksheet dataExpWorksheet, RowCollection rows, AbstractRow abstractRow,
            ODSDataRowHeightStyle RowHeightStyle)
        {
            bool hasCellData = abstractRow.Count != 0;
            // A height style counts only when its name differs from the worksheet's default row
            // style.
            bool hasRO = RowHeightStyle != null && dataExpWorksheet.DefaultDataRowStyle.Name != RowHeightStyle.Name;
            int xfIndex = abstractRow.RowXfIndex;
            byte outlineLevel = (byte)RowProperties.GetRowOutlineLevel(abstractRow.GetRowOption(0));
            // Style indexes -1 and 15 are both treated as having no row style.
            bool hasXF = xfIndex != -1 && xfIndex != 15;
            // A row with no cells, no row style, no non-default height style and outline level 0
            // gives null.
            if (hasCellData || hasXF || hasRO || outlineLevel != 0)
            {
                OdsRowData rowData = new OdsRowData(abstractRow.RowIndex);
                rowData.RowInfo = new Row(dataExpWorksheet.Cells, rows, abstractRow, false);
                rowData.RowHeightStyle = RowHeightStyle;
                rowData.OutlineLevel = outlineLevel;
                // Stores -1 when there is no row style, so CanSpan can compare indexes directly.
                rowData.XfIndex = hasXF ? xfIndex : -1;
                rowData.HasRo = hasRO;
                rowData.HasCellData = hasCellData;
                return rowData;
            }

            return null;
        }

        internal bool CanSpan(OdsDataWorksheet dataExpWorksheet, OdsRowData nextRow)
        {
            // The two runs join only when all of these hold: neither has cells, the next run
            // starts right after this one ends (e.g. run 3..5 and row 6), and print title, outline
            // level, style index and height style all match. Having no height style on both sides
            // counts as a match.
            if (nextRow == null)
            {
                return false;
            }

            if (this.HasCellData)
            {
                return false;
            }

            if (nextRow.HasCellData)
            {
                return false;
            }

            if (this.EndRowIndex + 1 != nextRow.RowIndex)
            {
                return false;
            }

            if (this.PrintTitle != nextRow.PrintTitle)
            {
                return false;
            }

            if (this.OutlineLevel != nextRow.OutlineLevel)
            {
                return false;
            }

            if (this.XfIndex != nextRow.XfIndex)
            {
                return false;
            }

            if (this.HasRo)
            {
                if (nextRow.HasRo)
                {
                    if (this.RowHeightStyle.Name != nextRow.RowHeightStyle.Name)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (nextRow.HasRo)
            {
                return false;
            }

            return true;
        }
    }
}
