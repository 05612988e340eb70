/*
 * Keeps row entries sorted by row, with runs that do not overlap. GetAndAdd finds the entry for a
 * row by binary search. When the row lies inside a longer run, the run is split so the row gets
 * its own entry; otherwise a new entry is inserted at its sorted position.
 */
using System.Collections.Generic;

namespace Aspose.Cells.Ods.DataInfo
{
    internal class OdsRowDataCollection : List<OdsRowData>
    {
        internal OdsRowData GetAndAdd(int row)
        {
            OdsRowData rowData = null;
            if (this.Count == 0)
            {
                rowData = new OdsRowData(row);
                this.Add(rowData);
                return rowData;
            }
            int min = 0;
            int max = this.Count - 1;
            int index = 0;
            while (min <= max)
            {
                index = (min + max) / 2;
                rowData = (OdsRowData)this[index];
                if (row > rowData.EndRowIndex)
                {
                    min = index + 1;
                }
                else if (row < rowData.RowIndex)
                {
                    max = index - 1;
                }
                else
                {
                    // Split example: run 2..6 and row 4 give a copy 2..3 inserted before and a
                    // copy 5..6 inserted after, and the found entry is narrowed to 4..4 and
                    // returned.
                    int span = row - rowData.RowIndex;
                    if (span > 0)
                    {
                        OdsRowData rowData2 = new OdsRowData(rowData.RowIndex);
                        rowData2.EndRowIndex = rowData2.RowIndex + span - 1;
                        rowData2.CopyData(rowData);
                        this.Insert(index, rowData2);
                        // The index moves up so it still points at the found entry after an insert
                        // before it.
                        index++;
                    }
                    span = rowData.EndRowIndex - row;
                    if (span > 0)
                    {
                        OdsRowData rowData2 = new OdsRowData(row + 1);
                        rowData2.EndRowIndex = rowData2.RowIndex + span - 1;
                        rowData2.CopyData(rowData);
                        this.Insert(index + 1, rowData2);
                        index++;
                    }
                    rowData.RowIndex = row;
                    rowData.EndRowIndex = row;
                    return rowData;
                }
            }
            // When nothing matches, index is the last probe, and the new entry goes after it only
            // if that entry starts before the row. E.g. with runs 1..1 and 5..5, row 3 ends
            // probing at 5..5 and is inserted at position 1.
            if (rowData != null && rowData.RowIndex < row) index++;
            rowData = new OdsRowData(row);
            this.Insert(index, rowData);
            return rowData;
        }
    }
}
