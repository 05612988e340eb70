/*
 * Feeds rows and cells to a save routine by merging the ascending row and column indices reported
 * by a LightCellsDataProvider with the rows and cells already stored in the worksheet. Two
 * position enumerators walk the stored rows and the current row's cells in step with the
 * provider's indices. When an index matches a stored entry, that entry is returned; otherwise one
 * reused row object and one reused cell object are reset and returned. Callers must call NextRow,
 * then NextCell until it returns null, before the next NextRow, because NextCell relies on the
 * cell enumerator and row state that NextRow sets.
 */
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells
{
    internal class CellsDataWrapperLightCells : ICellsDataWrapper
    {
        /// <summary>
        /// Upper bounds taken from the gathered export data; provider indices above them end the
        /// row or cell sequence, just as negative ones do.
        /// </summary>
        private readonly int MAX_ROW_INDEX;
        private readonly short MAX_COL_INDEX;


        [CXXRawPointerMember]
        private Cells cells;


        private Aspose.Cells.CellsSs.IPositionEnumerator iterRow;
        private Aspose.Cells.CellsSs.IPositionEnumerator iterCell;


        [CXXRawPointerMember]
        private RowCollection rows;
        [CXXRawPointerMember]
        private Aspose.Cells.CellsSs.AbstractRowCollection rowsData;
        [CXXRawPointerMember]
        private Aspose.Cells.CellsSs.AbstractRow rowData;
        [CXXRawPointerMember]
        private LightCellsDataProvider provider;


        /// <summary>
        /// Reused for every provider row that has no stored row in the sheet; rowStuff wraps it and
        /// rowProps refers to its RowProperties.
        /// </summary>
        private LightRowData rowDataStuff;
        private Row rowStuff;
        /// <summary>
        /// Reused for every provider cell with no stored counterpart; NextCell resets its CellData
        /// to defaults before each use.
        /// </summary>
        private Cell cellStuff;


        /// <summary>
        /// Default row properties built once; NextRow only changes its RowIndex before loading it
        /// into rowDataStuff.
        /// </summary>
        private Aspose.Cells.CellsSs.RowProperties rowPropsDefault;


        [CXXRawPointerMember]
        private Aspose.Cells.CellsSs.RowProperties rowProps;


        /// <summary>
        /// Last indices returned by the provider, kept to reject indices that do not strictly
        /// increase; prevColIndex goes back to -1 at each new row.
        /// </summary>
        private int prevRowIndex = -1;
        private int prevColIndex = -1;


        /// <summary>
        /// Lookahead into the stored rows: the row, position and index the row enumerator is parked
        /// on, with nextRowIndex set to -1 once the stored rows run out.
        /// </summary>
        private Row nextRowInCells;

        private Row curRowInCells;


        private Cell curCellInCells;

        private int curRowPosition;


        private int curCellPosition;

        private int nextRowPosition;


        /// <summary>
        /// The same lookahead over the cells of the current stored row; nextColIndex is -1 when no
        /// stored cells remain or the current row is light.
        /// </summary>
        private int nextCellPosition;

        private int nextRowIndex;


        private int nextColIndex;

        [CXXRawPointerMember]
        private LightCellsExpData lightCellsExpData;

        /// <summary>
        /// Row style index read from rowStuff on the first light cell of a row and reused for the
        /// rest of it; NextRow resets it to -1.
        /// </summary>
        private int rowXF;


        /// <summary>
        /// Tell whether the current row or cell is the reused object rather than a stored one, and
        /// so choose what the Current properties return.
        /// </summary>
        private bool isLightRow;


        private bool isLightCell;


        internal CellsDataWrapperLightCells(
            Worksheet sheet, LightCellsDataProvider provider, LightCellsExpData gatheredData)
        {
            MAX_ROW_INDEX = gatheredData._globalExpData.MAX_ROW_INDEX;
            MAX_COL_INDEX = gatheredData._globalExpData.MAX_COL_INDEX;

            cells = sheet.Cells;
            rows = cells.Rows;
            this.provider = provider;
            lightCellsExpData = gatheredData;
            rowsData = cells.RowsData;

            rowDataStuff = new LightRowData();
            rowStuff = new Row(cells, rows, rowDataStuff, false);
            rowProps = rowDataStuff.RowProperties;

            rowPropsDefault = new Aspose.Cells.CellsSs.RowProperties();
            rowPropsDefault.ToDefault(0, cells);

            cellStuff = new LightSaveCell(rowStuff, gatheredData, 0, new Aspose.Cells.CellsSs.CellData());


            // Positions -1, -1 enumerate all stored rows; the first one is primed here so NextRow
            // can compare indices against it.
            iterRow = rowsData.GetPositionEnumeratorBetweenPosition(-1, -1, false);

            nextRowPosition = iterRow.MoveNext();

            if (nextRowPosition > -1)
            {
                nextRowInCells = rows.GetRowByPosition(nextRowPosition, false);
                nextRowIndex = nextRowInCells.Index;
            }
            else
            {
                this.nextRowIndex = -1;
            }
        }


        public Aspose.Cells.CellsSs.AbstractRowCollection CurrentRowsData
        {
            get
            {
                // Null for a light row, since its data is not held in the sheet's row collection.
                return (isLightRow) ? null : rowsData;
            }
        }


        public int CurrentRowPosition
        {
            get
            {
                return curRowPosition;
            }
        }


        public int CurrentCellPosition
        {
            get
            {
                // A light cell always reports position 0.
                return (isLightCell) ? 0 : curCellPosition;
            }
        }


        public Row CurrentRowObject
        {
            get
            {
                if (isLightRow)
                {
                    return rowStuff;
                }
                else
                    return curRowInCells;
            }
        }


        public Cell CurrentCellObject
        {
            get
            {
                if (isLightCell)
                {
                    return cellStuff;
                }
                else
                    return curCellInCells;
            }
        }


        public Aspose.Cells.CellsSs.AbstractRow NextRow()
        {
            // A negative index or one above MAX_ROW_INDEX ends the rows and returns null without
            // changing any state.
            int rowIndex = provider.NextRow();


            if ((rowIndex < 0) || (rowIndex > MAX_ROW_INDEX))
            {
                return (Aspose.Cells.CellsSs.AbstractRow)null;
            }


            if (rowIndex <= prevRowIndex)
            {
                throw new CellsException(ExceptionType.InvalidData,
                    "Row index must be greater than prior one.");
            }
            prevRowIndex = rowIndex;
            curRowPosition = -1;

            // Advance the stored-row lookahead until it reaches an index at or past rowIndex. For
            // example, with stored rows 2, 5 and 9 and the lookahead on 2, a request for 5 skips
            // 2, stops on 5 and uses that row; a request for 7 stops on 9 instead and falls
            // through to the light row.
            if (nextRowIndex > -1)
            {
                if (rowIndex > nextRowIndex)
                {
                    do
                    {
                        nextRowPosition = iterRow.MoveNext();
                        if (nextRowPosition < 0)
                        {
                            nextRowIndex = -1;
                            break;
                        }
                        nextRowInCells = rows.GetRowByPosition(nextRowPosition, false);
                        nextRowIndex = nextRowInCells.Index;
                        if (nextRowIndex >= rowIndex)
                            break;
                    } while (true);
                }


                if (rowIndex == nextRowIndex)
                {
                    curRowPosition = nextRowPosition;
                    curRowInCells = nextRowInCells;
                    rowData = curRowInCells.RowData;
                    // Move the lookahead past the matched row so the next call compares against
                    // the following stored row.
                    nextRowPosition = iterRow.MoveNext();
                    if (nextRowPosition > -1)
                    {
                        nextRowInCells = rows.GetRowByPosition(nextRowPosition, false);
                        nextRowIndex = nextRowInCells.Index;
                    }
                    else
                    {
                        nextRowIndex = -1;
                    }
                    // Prime the cell lookahead for this row; a null enumerator is treated as a row
                    // with no stored cells.
                    iterCell = rowData.GetPositionEnumeratorBetweenPosition(-1, -1, false);
                    if (iterCell == null)
                    {
                        nextCellPosition = -1;
                        nextColIndex = -1;
                    }
                    else
                    {
                        nextCellPosition = iterCell.MoveNext();
                        nextColIndex = (nextCellPosition < 0) ? -1 : rowData.GetIdByPosition(nextCellPosition);
                    }


                    isLightRow = false;
                    prevColIndex = -1;
                    rowXF = -1;
                    provider.StartRow(curRowInCells);


                    // ToRowProperties may fill the object passed in or return a different one;
                    // only in the latter case is a copy needed so that rowDataStuff holds this
                    // row's properties.
                    var newsRowProps = rowData.ToRowProperties(rowDataStuff.RowProperties, 15);
                    if (!object.ReferenceEquals(newsRowProps, rowDataStuff.RowProperties))
                        rowDataStuff.RowProperties.Copy(newsRowProps);


                    return (Aspose.Cells.CellsSs.AbstractRow)rowData;
                }
            }


            // No stored row matches, so clear the cell lookahead to make every cell of this row
            // light, and load default properties carrying the requested index.
            nextColIndex = -1;
            rowPropsDefault.RowIndex = rowIndex;
            rowDataStuff.UpdateRowProperties(rowPropsDefault, 15);
            isLightRow = true;
            prevColIndex = -1;
            rowXF = -1;
            provider.StartRow(rowStuff);

            return (Aspose.Cells.CellsSs.AbstractRow)rowStuff.RowData;
        }


        public Aspose.Cells.CellsSs.CellData NextCell()
        {
            // Same end rule as NextRow, bounded by MAX_COL_INDEX.
            int colIndex = provider.NextCell();

            if ((colIndex < 0) || (colIndex > MAX_COL_INDEX))
            {
                return (Aspose.Cells.CellsSs.CellData)null;
            }


            if (colIndex <= prevColIndex)
            {
                throw new CellsException(ExceptionType.InvalidData,
                    "Cell's column index must be greater than prior one.");
            }
            prevColIndex = colIndex;


            // Mirrors the row lookahead in NextRow over the current stored row's cells; for a
            // light row nextColIndex is -1, so this is skipped.
            if ((nextColIndex > -1))
            {
                if (colIndex > nextColIndex)
                {
                    do
                    {
                        nextCellPosition = iterCell.MoveNext();
                        if (nextCellPosition < 0)
                        {
                            nextColIndex = -1;
                            break;
                        }
                        nextColIndex = curRowInCells.RowData.GetIdByPosition(nextCellPosition);

                        if (nextColIndex >= colIndex)
                            break;
                    } while (true);
                }


                if (nextColIndex == colIndex)
                {
                    curCellPosition = nextCellPosition;
                    curCellInCells = curRowInCells.GetCellByPosition(nextCellPosition);
                    // Advance the cell lookahead past the matched cell for the next call.
                    nextCellPosition = iterCell.MoveNext();
                    nextColIndex = (nextCellPosition < 0) ? -1 : rowData.GetIdByPosition(nextCellPosition);


                    isLightCell = false;
                    provider.StartCell(curCellInCells);


                    this.curCellInCells.PrepareSave();


                    return curCellInCells.CellData;
                }
            }


            // No stored cell at this column, so the reused cell is reset to defaults for colIndex.
            this.curCellPosition = 0;


            this.isLightCell = true;
            this.cellStuff.CellData.ToDefault(colIndex);
            // rowStuff's XF index is read on the first light cell of each row, then written to
            // rowDataStuff for this cell and later ones.
            if (rowXF < 0)
            {
                rowXF = rowStuff.XFIndex;
            }
            rowDataStuff.RowXfIndex = rowXF;


            provider.StartCell(cellStuff);


            cellStuff.PrepareSave();


            return cellStuff.CellData;
        }
    }
}
