/*
 * Writes every string-valued cell of a worksheet into a message tree as ".TST.TableDataList" list
 * entries keyed 1, 2, 3… in row and cell iteration order.
 */
using System;

namespace Aspose.Cells.Numbers13
{
    internal class ExpSharedString
    {
        /// <summary>
        /// Keys start at 1 and rise by one per string cell, so repeated text gets a separate entry
        /// each time; other cell types use no key.
        /// </summary>
        internal static void SetSharedString(MessageTreeNode root, Worksheet worksheet)
        {
            Cells sheetCells = worksheet.Cells;
            RowCollection rows = worksheet.Cells.Rows;
            int key = 0;

            foreach (Row row in rows)
            {
                foreach (Cell cell in row)
                {
                    if (cell.Type == CellValueType.IsString)
                    {
                        key++;
                        AddSharedString(root, (string)cell.Value, key);
                    }
                }
            }
        }

        /// <summary>
        /// Inserts one entry holding key and cellValue, then recomputes sizes, so n string cells
        /// recompute the tree n times.
        /// </summary>
        internal static void AddSharedString(MessageTreeNode root, string cellValue, int key)
        {
            StandardMessage newStandardMessage = MessageMgr.Add_TableDataList_ListEntry_SharedString_Msg(
                "TST.TableDataList.ListEntry",
                key, cellValue);

            MessageTreeNode.FindAndInsertMassage(root, ".TST.TableDataList", ".TST.TableDataList", newStandardMessage, -1);
            MessageTreeNode.ReCalculateSize(root);//update size
        }

    }
}
