/*
 * Builds range-data wrapper nodes that a formula's range reference reads from a block of cached
 * cell values, and fills that cache from a cell or external source wrapper. InitData reads the
 * source's enumerable bounds, records the block's origin in _rowBase and _colBase, and stores the
 * values in a layout whose code goes in _dataType. GetWrapper switches on that code and works out
 * where the requested reference falls relative to the stored block. It returns an empty wrapper
 * when they cannot overlap, and otherwise an isolated, 1D, 2D or transposed view, mostly built
 * through CreateWrapperForHArr and CreateWrapperForVArr. For shared formulas the overlap tests
 * cover every position in relInfo.RangeFormulaArea, so one wrapper can serve all copies, with
 * flags saying which dimension moves. With refactorRaw set, GetWrapper can rewrite _data and lower
 * _dataType, so reading the cache can change it.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells.Collections;
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// A data wrapper with start from current position and suitable for a range reference.
    /// </summary>
    internal partial class CachedAreaWrapper
    {
        /// <summary>
        /// Returns the view of the cached data for rr, chosen by _dataType. Code 1 holds one stored
        /// row as a 1D array, 2 one stored column, 3 an object[] of per-row 1D arrays, 4 an
        /// object[] of per-column 1D arrays, 5 a stored wrapper and 6 nothing. Codes 17 to 20 and
        /// 33 to 36 use the same layout as the code 16 or 32 lower. Any other code falls out of the
        /// switch and yields null.
        /// </summary>
        private IRangeDataWrapperFormulaNode GetWrapper(RangeReference rr, FormulaCalcRelInfo relInfo, bool refactorRaw)
        {
            switch (_dataType)
            {
                // One stored row. In the single-cell path of InitData, 17 marks a value whose raw
                // cell type is Formula and 33 a Cell-type node. The last argument passed to every
                // wrapper built here is true for 17 and 33 and false for 1.
                case 1:
                case 17:
                case 33:
                    {
                        var data = (IFormulaArray1DWrapper)_data;
                        // With refactorRaw, a 33 array of calc nodes goes through RefactorArray. A
                        // non-null result replaces _data and lowers the code to 17, so later calls
                        // skip this conversion and the change stays in the cache.
                        if (refactorRaw && _dataType == 33)
                        {
                            var temp = RefactorArray(((FormulaArray1DCalcNode)data).InnerArray);
                            if (temp != null)
                            {
                                _dataType = 17;
                                _data = temp;
                            }
                        }
                        //Horizontal wrapper, dim2
                        int rowShift = _rowBase + RangeArea.StartRow - rr.StartRow;
                        // colShift is the index into data that rr's first column maps to, while
                        // rowShift is where the stored row sits inside rr. Example: RangeArea
                        // starts at row 10, column 0, with _rowBase 2 and _colBase 1. For rr
                        // starting at row 11, column 3, rowShift = 2+10-11 = 1 and colShift =
                        // 3-0-1 = 2.
                        int colShift = rr.StartColumn - RangeArea.StartColumn - _colBase;
                        // A nonzero SharedWrapperCacheType means the wrapper must serve every copy
                        // of the formula across relInfo.RangeFormulaArea, relative to
                        // relInfo.BaseRow and BaseColumn, so the bounds are tested over all those
                        // positions rather than for rr alone.
                        if (relInfo.SharedWrapperCacheType != 0)
                        {
                            // Taken when rows cannot move between copies: the start row is
                            // absolute, or vertical sharing is off. If columns cannot move either,
                            // nothing returns in this block and control falls through to the
                            // unshared checks below.
                            if (rr.AbsoluteStartRow || (relInfo.SharedWrapperCacheType & ShareableDimensionType.SharedVertically) == 0)
                            {
                                //Horizontally moved formula, cache
                                if (!rr.AbsoluteStartColumn && (relInfo.SharedWrapperCacheType & ShareableDimensionType.SharedHorizontally) != 0)
                                {
                                    // Rows are fixed, so a stored row outside rr's rows is missed
                                    // by every copy.
                                    if (rowShift < 0 || rowShift >= rr.Height)
                                    {
                                        //Out of row shoting
                                        return new RangeDataWrapperEmpty(_defaultValue,
                                            RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                                    }
                                    // At formula column c the data index of rr's first column is
                                    // colShift + (c - BaseColumn). The first test asks whether
                                    // even the rightmost copy ends before index 0, the second
                                    // whether the leftmost copy starts past the end of data.
                                    // Example: colShift -5, BaseColumn 4, formula columns 4..6,
                                    // width 2 gives -5+6-4+2 = -1, below 1, so empty.
                                    if (colShift + relInfo.RangeFormulaArea.EndColumn - relInfo.BaseColumn + rr.Width < 1 || colShift + relInfo.RangeFormulaArea.StartColumn - relInfo.BaseColumn >= data.Length)
                                    {
                                        return new RangeDataWrapperEmpty(_defaultValue,
                                                RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                                    }
                                    else if (rr.Height == 1)
                                    {
                                        // A one-row reference becomes a horizontal 1D view. The
                                        // true before the last argument is the column-shift flag
                                        // (shiftCol in CreateWrapperForHArr), letting the offset
                                        // follow the formula's column.
                                        return new RangeDataWrapperArray1D(RefMode.Reference,
                                                 FormulaNodeType.Reference, data, false, colShift, rr.Width, _defaultValue,
                                                 relInfo.BaseColumn, true, _dataType != 1);
                                    }
                                    else
                                    {
                                        // Taller references get a 2D view over the one stored row,
                                        // placed at rowShift inside rr, with rows fixed and
                                        // columns shifting.
                                        return new RangeDataWrapperArray2DFrom1D(RefMode.Reference,
                                                 FormulaNodeType.Reference, data, false, colShift, rr.Width, rowShift,
                                                 rr.Height, _defaultValue, relInfo.BaseRow, relInfo.BaseColumn, false,
                                                 true, _dataType != 1);
                                    }
                                }
                            }
                            else
                            {
                                // Rows move: for formula row r the stored row sits at rowShift -
                                // (r - BaseRow) inside rr. The top copy gives the largest value,
                                // rowShift + BaseRow - StartRow, and the bottom copy the smallest.
                                // It is empty when the smallest is at least Height or the largest
                                // is below 0.
                                if (rowShift + relInfo.BaseRow - relInfo.RangeFormulaArea.EndRow >= rr.Height || rowShift + relInfo.BaseRow - relInfo.RangeFormulaArea.StartRow < 0)
                                {
                                    //Out of shifted row shoting
                                    return new RangeDataWrapperEmpty(_defaultValue,
                                        RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                                }
                                else if (rr.AbsoluteStartColumn)
                                {
                                    // With an absolute start column only rows shift, so the
                                    // generic builder is called with shiftRow true and shiftCol
                                    // false.
                                    return CreateWrapperForHArr(rr, relInfo, data, colShift, rowShift, true, false, _dataType != 1);
                                }
                                else if (colShift + relInfo.RangeFormulaArea.EndColumn - relInfo.BaseColumn + rr.Width < 1 || colShift + relInfo.RangeFormulaArea.StartColumn - relInfo.BaseColumn >= data.Length)
                                {
                                    return new RangeDataWrapperEmpty(_defaultValue,
                                        RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                                }
                                else
                                {
                                    // Both dimensions move. After the all-columns test, the
                                    // 2D-from-1D view shifts rows and columns.
                                    return new RangeDataWrapperArray2DFrom1D(RefMode.Reference,
                                        FormulaNodeType.Reference, data, false, colShift, rr.Width, rowShift,
                                        rr.Height, _defaultValue, relInfo.BaseRow, relInfo.BaseColumn, true,
                                        true, _dataType != 1);
                                }
                            }
                        }
                        // Unshared path, also reached by shared formulas whose reference cannot
                        // move: rr is taken as given, and the stored row must lie within its rows.
                        if (
                           rowShift < 0 ||
                           rowShift >= rr.Height)
                        {
                            //Out of row shoting
                            return new RangeDataWrapperEmpty(_defaultValue,
                                                             RefMode.Reference, FormulaNodeType.Reference, rr.Height,
                                                             rr.Width);//Null
                        }
                        else
                        {
                            // CreateWrapperForHArr picks an empty, isolated or array view from
                            // colShift and rr's width. rowShift is passed as the stored row's
                            // index inside rr, with no shifting.
                            return CreateWrapperForHArr(rr, relInfo, data, colShift, rowShift, false, false, _dataType != 1);
                        }
                    }
                // One stored column: the horizontal case with rows and columns swapped, so data is
                // indexed by row.
                case 2:
                case 18:
                case 34:
                    {
                        var data = (IFormulaArray1DWrapper)_data;
                        // Same one-off conversion as the row case, lowering 34 to 18 when
                        // RefactorArray returns an array.
                        if (refactorRaw && _dataType == 34)
                        {
                            var temp = RefactorArray(((FormulaArray1DCalcNode)data).InnerArray);
                            if (temp != null)
                            {
                                _dataType = 18;
                                _data = temp;
                            }
                        }
                        //Vertical wrapper, dim2
                        int colShift = _colBase + RangeArea.StartColumn - rr.StartColumn;
                        // rowShift is the data index of rr's first row, while colShift is where
                        // the stored column sits inside rr. Both signs mirror the horizontal case.
                        int rowShift = rr.StartRow - RangeArea.StartRow - _rowBase;
                        // Shared formula: bounds are tested over every position in
                        // relInfo.RangeFormulaArea.
                        if (relInfo.SharedWrapperCacheType != 0)
                        {
                            // Columns cannot move here. If rows cannot move either, control falls
                            // through to the unshared checks.
                            if (rr.AbsoluteStartColumn || (relInfo.SharedWrapperCacheType & ShareableDimensionType.SharedHorizontally) == 0)
                            {
                                //Vertically moved formula, cache
                                if (!rr.AbsoluteStartRow && (relInfo.SharedWrapperCacheType & ShareableDimensionType.SharedVertically) != 0)
                                {
                                    // The stored column must lie inside rr's columns, because
                                    // columns are the same for every copy.
                                    if (colShift < 0 || colShift >= rr.Width)
                                    {
                                        //Out of column shoting
                                        return new RangeDataWrapperEmpty(_defaultValue,
                                            RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                                    }
                                    else if (rowShift + relInfo.RangeFormulaArea.EndRow - relInfo.BaseRow + rr.Height < 1 || rowShift + relInfo.RangeFormulaArea.StartRow - relInfo.BaseRow >= data.Length)
                                    {
                                        // For formula row r the data index is rowShift + (r -
                                        // BaseRow). This is empty if even the lowest copy ends
                                        // before index 0 or the highest starts past data.Length.
                                        return new RangeDataWrapperEmpty(_defaultValue,
                                                RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                                    }
                                    else if (rr.Width == 1)
                                    {
                                        // A one-column reference becomes a vertical 1D view
                                        // (true), with the row offset following the formula row.
                                        return new RangeDataWrapperArray1D(RefMode.Reference,
                                                 FormulaNodeType.Reference, data, true, rowShift, rr.Height,
                                                 _defaultValue,
                                                 relInfo.BaseRow, true, _dataType != 2);
                                    }
                                    else
                                    {
                                        // A 2D view over the single stored column, with the
                                        // vertical flag true, rows shifting and columns fixed.
                                        return new RangeDataWrapperArray2DFrom1D(RefMode.Reference,
                                                 FormulaNodeType.Reference, data, true, rowShift, rr.Height, colShift,
                                                 rr.Width, _defaultValue, relInfo.BaseRow, relInfo.BaseColumn, true,
                                                 false, _dataType != 2);
                                    }
                                }
                            }
                            else
                            {
                                // Columns move: for formula column c the stored column sits at
                                // colShift - (c - BaseColumn) inside rr. It is empty if the
                                // leftmost copy's position is below 0 or the rightmost copy's
                                // position reaches Width.
                                if (colShift + relInfo.BaseColumn - relInfo.RangeFormulaArea.EndColumn >= rr.Width || colShift + relInfo.BaseColumn - relInfo.RangeFormulaArea.StartColumn < 0)
                                {
                                    //Out of shifted column shoting
                                    return new RangeDataWrapperEmpty(_defaultValue,
                                        RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                                }
                                else if (rr.AbsoluteStartRow)
                                {
                                    // With an absolute start row only columns shift: shiftRow
                                    // false, shiftCol true.
                                    return CreateWrapperForVArr(rr, relInfo, data, rowShift, colShift, false, true, _dataType != 2);
                                }
                                else if (rowShift + relInfo.RangeFormulaArea.EndRow - relInfo.BaseRow + rr.Height < 1 || rowShift + relInfo.RangeFormulaArea.StartRow - relInfo.BaseRow >= data.Length)
                                {
                                    return new RangeDataWrapperEmpty(_defaultValue,
                                        RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                                }
                                else
                                {
                                    // Both dimensions shift, after the all-rows test on the data
                                    // length.
                                    return new RangeDataWrapperArray2DFrom1D(RefMode.Reference,
                                        FormulaNodeType.Reference, data, true, rowShift, rr.Height, colShift, rr.Width,
                                        _defaultValue, relInfo.BaseRow, relInfo.BaseColumn, true, true, _dataType != 2);
                                }
                            }
                        }
                        // Unshared path: the stored column must lie within rr's columns.
                        if (
                           colShift < 0 || colShift >= rr.Width
                           )
                        {
                            //Column shaped outside
                            return new RangeDataWrapperEmpty(_defaultValue,
                                                             RefMode.Reference, FormulaNodeType.Reference, rr.Height,
                                                             rr.Width); //Null
                        }
                        else
                        {
                            // CreateWrapperForVArr chooses the view from rowShift and rr's height,
                            // with colShift as the column inside rr.
                            return CreateWrapperForVArr(rr, relInfo, data, rowShift, colShift, false, false, _dataType != 2);
                        }
                    }
                // Block of rows: arr[0] holds one 1D array per stored row (an entry may be null),
                // arr[1] an optional int[] of per-row column offsets, arr[2] the block width and
                // arr[3] a BoolArray that RefactorArray uses.
                case 3:
                case 19:
                case 35:
                    {
                        object[] arr = (object[])_data;
                        var arr2D = (IFormulaArray1DWrapper[])arr[0];
                        // When RefactorArray returns 2, arr[3] is replaced by a new BoolArray
                        // sized to the row count, filled through CopyTo with arr2D.Length entries
                        // of the old flags, and the code drops from 35 to 19.
                        if (refactorRaw && _dataType == 35)
                        {
                            var temp = RefactorArray(arr2D, (BoolArray)arr[3]);
                            if (temp == 2)
                            {
                                var temp2 = BoolArray.CreateBoolArray(arr2D.Length);
                                ((BoolArray)arr[3]).CopyTo(arr2D.Length, temp2, 0, arr2D.Length);
                                arr[3] = temp2;
                                _dataType = 19;
                            }
                        }
                        // With offTable, the index into row r's own array is colShift -
                        // offTable[r]. Rows beyond the table, or a null table, use colShift
                        // unchanged.
                        var offTable = arr[1] == null ? null : (int[])arr[1];
                        int wid = (int)arr[2];
                        // Here both shifts are indexes into the stored block, unlike the 1D cases.
                        // Example: RangeArea starts at row 5, column 2, with _rowBase 1 and
                        // _colBase 0. For rr starting at row 7, column 4, rowShift = 7-5-1 = 1 and
                        // colShift = 4-2-0 = 2.
                        int rowShift = rr.StartRow - RangeArea.StartRow - _rowBase;
                        int colShift = rr.StartColumn - RangeArea.StartColumn - _colBase;
                        // Shared formula: overlap is tested across every position of
                        // relInfo.RangeFormulaArea.
                        if (relInfo.SharedWrapperCacheType != 0)
                        {
                            // Rows are fixed, so the rows rr covers, rowShift to rowShift + Height
                            // - 1, must meet 0 to arr2D.Length - 1 or the result is empty.
                            if (rr.AbsoluteStartRow || (relInfo.SharedWrapperCacheType & ShareableDimensionType.SharedVertically) == 0)
                            {
                                //Horizontally moved formula, cache
                                if (rowShift >= arr2D.Length || rowShift + rr.Height < 1)
                                {
                                    //Row shaped outside
                                    return new RangeDataWrapperEmpty(_defaultValue,
                                        RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                                }
                                else if (!rr.AbsoluteStartColumn && (relInfo.SharedWrapperCacheType & ShareableDimensionType.SharedHorizontally) != 0)
                                {
                                    // A one-row reference reads just that stored row's 1D array.
                                    // rowShift is known to be in range because the row test above
                                    // passed with a height of 1.
                                    if (rr.Height == 1)
                                    {
                                        //One row, use 1d
                                        IFormulaArray1DWrapper arr1D = arr2D[rowShift];
                                        // A stored row with no array gives an empty 1-by-Width
                                        // view.
                                        if (arr1D == null)
                                            return new RangeDataWrapperEmpty(_defaultValue,
                                                RefMode.Reference, FormulaNodeType.Reference, 1, rr.Width); //Null
                                        // Converts the block column to the row's own index.
                                        // Example: colShift 4 with offTable[rowShift] 3 gives nc
                                        // 1.
                                        int nc = offTable == null || rowShift >= offTable.Length ? colShift : colShift - offTable[rowShift];
                                        // The all-columns overlap test is made against this row's
                                        // own length instead of the block width.
                                        if (nc + relInfo.RangeFormulaArea.EndColumn - relInfo.BaseColumn + rr.Width < 1 || nc + relInfo.RangeFormulaArea.StartColumn - relInfo.BaseColumn >= arr1D.Length)
                                        {
                                            return new RangeDataWrapperEmpty(_defaultValue,
                                                RefMode.Reference, FormulaNodeType.Reference, 1, rr.Width); //Null
                                        }
                                        else
                                        {
                                            // The variable flag is true only for codes other than
                                            // 3, when relInfo.Cache.HasVariableCells holds and
                                            // VarCellsApplicable returns false for this one row.
                                            return new RangeDataWrapperArray1D(RefMode.Reference,
                                                FormulaNodeType.Reference, arr1D, false, nc, rr.Width,
                                                _defaultValue, relInfo.BaseColumn, true,
                                                _dataType != 3 && relInfo.Cache.HasVariableCells && !VarCellsApplicable(rowShift, 1));
                                        }
                                    }
                                    else if (colShift + relInfo.RangeFormulaArea.EndColumn - relInfo.BaseColumn + rr.Width < 1 || colShift + relInfo.RangeFormulaArea.StartColumn - relInfo.BaseColumn >= wid)
                                    {
                                        // Several rows: the all-columns test is made against the
                                        // block width wid.
                                        return new RangeDataWrapperEmpty(_defaultValue,
                                                RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                                    }
                                    else
                                    {
                                        // A 2D view over the rows wrapped in FormulaArray2DOf1Ds,
                                        // using offTable and wid, with rows fixed and columns
                                        // shifting.
                                        return new RangeDataWrapperArray2D(RefMode.Reference, FormulaNodeType.Reference,
                                            new FormulaArray2DOf1Ds(arr2D), rowShift, colShift, offTable, rr.Height,
                                            rr.Width, _defaultValue, relInfo.BaseRow, relInfo.BaseColumn, false, true, wid,
                                            _dataType != 3 && relInfo.Cache.HasVariableCells && !VarCellsApplicable(rowShift, rr.Height));
                                    }
                                }
                            }
                            else
                            {
                                // Rows move: for formula row r the index of rr's first row is
                                // rowShift + (r - BaseRow). It is empty if the last copy ends
                                // before row 0 or the first copy starts at or after arr2D.Length.
                                if (rowShift + relInfo.RangeFormulaArea.EndRow - relInfo.BaseRow + rr.Height < 1 || rowShift + relInfo.RangeFormulaArea.StartRow - relInfo.BaseRow >= arr2D.Length)
                                {
                                    return new RangeDataWrapperEmpty(_defaultValue,
                                            RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                                }
                                else if (rr.AbsoluteStartColumn)
                                {
                                    // With an absolute column, the column test only checks that rr
                                    // does not end left of block column 0, that is colShift +
                                    // Width <= 0.
                                    if (colShift <= -rr.Width)
                                    {
                                        //Column shaped outside
                                        return new RangeDataWrapperEmpty(_defaultValue,
                                            RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                                    }
                                    else
                                    {
                                        // Rows shift and columns stay fixed in this 2D view.
                                        return new RangeDataWrapperArray2D(RefMode.Reference, FormulaNodeType.Reference,
                                            new FormulaArray2DOf1Ds(arr2D), rowShift, colShift, offTable, rr.Height,
                                            rr.Width, _defaultValue, relInfo.BaseRow, relInfo.BaseColumn, true, false,
                                            wid, _dataType != 3 && relInfo.Cache.HasVariableCells && !VarCellsApplicable(rowShift, rr.Height));
                                    }
                                }
                                else if (colShift + relInfo.RangeFormulaArea.EndColumn - relInfo.BaseColumn + rr.Width < 1 || colShift + relInfo.RangeFormulaArea.StartColumn - relInfo.BaseColumn >= wid)
                                {
                                    // Columns also move: the same all-positions test is made
                                    // against wid.
                                    return new RangeDataWrapperEmpty(_defaultValue,
                                            RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                                }
                                else
                                {
                                    // A 2D view with both rows and columns shifting.
                                    return new RangeDataWrapperArray2D(RefMode.Reference, FormulaNodeType.Reference,
                                        new FormulaArray2DOf1Ds(arr2D), rowShift, colShift, offTable, rr.Height,
                                        rr.Width, _defaultValue, relInfo.BaseRow, relInfo.BaseColumn, true, true, wid,
                                        _dataType != 3 && relInfo.Cache.HasVariableCells && !VarCellsApplicable(rowShift, rr.Height));
                                }
                            }
                        }
                        // Unshared, one row: the row must exist in arr2D and be non-null. It is
                        // then handled as a single horizontal array with the per-row column
                        // offset, at row 0 of rr. A one-column reference instead becomes a
                        // vertical 1D view read down the rows at colShift, if that column and some
                        // of the rows exist.
                        if (rr.Height == 1)
                        {
                            //a3:a4
                            return
                        (rowShift >= 0 && rowShift < arr2D.Length)
                        && arr2D[rowShift] != null
                          ? CreateWrapperForHArr(rr, relInfo, arr2D[rowShift],
                                                offTable != null && rowShift < offTable.Length
                                                    ? colShift - offTable[rowShift]
                                                    : colShift, 0, false, false,
                                                _dataType != 3 && relInfo.Cache.HasVariableCells && !VarCellsApplicable(rowShift, 1))
                          : new RangeDataWrapperEmpty(_defaultValue,
                                                        RefMode.Reference, FormulaNodeType.Reference, 1, rr.Width); //Null
                        }
                        else if (rr.Width == 1)
                        {
                            //Actually not need to be 2d, vertically 1d can store transposed
                            return
                                ((colShift >= 0 && colShift < wid)
                                && rowShift < arr2D.Length
                                && rowShift + rr.Height >= 1)
                                ? new RangeDataWrapperArray1DFrom2D(RefMode.Reference, FormulaNodeType.Reference,
                                                                    new FormulaArray2DOf1Ds(arr2D), rowShift,
                                                                    colShift, offTable, true, rr.Height, _defaultValue,
                                                                    relInfo.BaseRow, relInfo.BaseColumn, false, false, wid,
                                                                    _dataType != 3 && relInfo.Cache.HasVariableCells && !VarCellsApplicable(rowShift, rr.Height))
                                : new RangeDataWrapperEmpty(_defaultValue, RefMode.Reference, FormulaNodeType.Reference, rr.Height, 1); //Null
                        }
                        else
                        {
                            // General case: a 2D view whenever rr's rows meet 0 to arr2D.Length -
                            // 1 and its columns meet 0 to wid - 1, otherwise empty.
                            return
                                ((rowShift < arr2D.Length
                                && rowShift + rr.Height >= 1
                                && colShift < wid) && colShift + rr.Width >= 1)
                                ? new RangeDataWrapperArray2D(RefMode.Reference, FormulaNodeType.Reference,
                                                              new FormulaArray2DOf1Ds(arr2D), rowShift, colShift,
                                                              offTable, rr.Height, rr.Width, _defaultValue,
                                                              relInfo.BaseRow, relInfo.BaseColumn, false, false, wid,
                                                              _dataType != 3 && relInfo.Cache.HasVariableCells && !VarCellsApplicable(rowShift, rr.Height))
                                : new RangeDataWrapperEmpty(_defaultValue, RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                        }
                    }
                // Block of columns, the transpose of the row block: arr[0] holds one 1D array per
                // stored column, arr[1] per-column row offsets and arr[2] the block height.
                case 4:
                case 20:
                case 36:
                    {
                        object[] arr = (object[])_data;
                        var arr2D = (IFormulaArray1DWrapper[])arr[0];
                        // Same flag rebuild as the row block, lowering 36 to 20 when RefactorArray
                        // returns 2.
                        if (refactorRaw && _dataType == 36)
                        {
                            var temp = RefactorArray(arr2D, (BoolArray)arr[3]);
                            if (temp == 2)
                            {
                                var temp2 = BoolArray.CreateBoolArray(arr2D.Length);
                                ((BoolArray)arr[3]).CopyTo(arr2D.Length, temp2, 0, arr2D.Length);
                                arr[3] = temp2;
                                _dataType = 20;
                            }
                        }
                        // With offTable, the index into column c's own array is rowShift -
                        // offTable[c]. Otherwise rowShift is used as is.
                        var offTable = arr[1] == null ? null : (int[])arr[1];
                        int hei = (int)arr[2];
                        // rowShift and colShift index the stored block. colShift selects the
                        // column array in arr2D, and rowShift selects a position within the height
                        // hei.
                        int rowShift = rr.StartRow - RangeArea.StartRow - _rowBase;
                        int colShift = rr.StartColumn - RangeArea.StartColumn - _colBase;
                        // Shared formula: overlap is tested across every position of
                        // relInfo.RangeFormulaArea.
                        if (relInfo.SharedWrapperCacheType != 0)
                        {
                            // Columns are fixed, so rr's columns must meet the stored column
                            // arrays or every copy is empty.
                            if (rr.AbsoluteStartColumn || (relInfo.SharedWrapperCacheType & ShareableDimensionType.SharedHorizontally) == 0)
                            {
                                //Vertically moved formula, cache
                                if (colShift >= arr2D.Length || colShift + rr.Width < 1)
                                {
                                    // rr lies wholly left of, or at or beyond, the stored columns.
                                    return new RangeDataWrapperEmpty(_defaultValue,
                                        RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                                }
                                else if (!rr.AbsoluteStartRow && (relInfo.SharedWrapperCacheType & ShareableDimensionType.SharedVertically) != 0)
                                {
                                    // A one-column reference reads just that stored column's
                                    // array. colShift is in range because the check above passed
                                    // with a width of 1.
                                    if (rr.Width == 1)
                                    {
                                        //One column, use 1d
                                        IFormulaArray1DWrapper arr1D = arr2D[colShift];
                                        // A stored column with no array gives an empty Height-by-1
                                        // view.
                                        if (arr1D == null)
                                            return new RangeDataWrapperEmpty(_defaultValue,
                                                RefMode.Reference, FormulaNodeType.Reference, rr.Height, 1); //Null
                                        // Converts the block row to the column's own index.
                                        // Example: rowShift 6 with offTable[colShift] 2 gives nr
                                        // 4.
                                        int nr = offTable == null || colShift >= offTable.Length ? rowShift : rowShift - offTable[colShift];
                                        // The all-rows overlap test is made against this column's
                                        // own length.
                                        if (nr + relInfo.RangeFormulaArea.EndRow - relInfo.BaseRow + rr.Height < 1 || nr + relInfo.RangeFormulaArea.StartRow - relInfo.BaseRow >= arr1D.Length)
                                        {
                                            return new RangeDataWrapperEmpty(_defaultValue,
                                                RefMode.Reference, FormulaNodeType.Reference, rr.Height, 1); //Null
                                        }
                                        else
                                        {
                                            // A vertical 1D view whose row offset follows the
                                            // formula row. The variable flag needs a code other
                                            // than 4, variable cells in the cache and
                                            // VarCellsApplicable false for this column.
                                            return new RangeDataWrapperArray1D(RefMode.Reference,
                                                 FormulaNodeType.Reference, arr1D, true, nr,
                                                 rr.Height, _defaultValue, relInfo.BaseRow, true,
                                                 _dataType != 4 && relInfo.Cache.HasVariableCells && !VarCellsApplicable(colShift, 1));
                                        }
                                    }
                                    else if (rowShift + relInfo.RangeFormulaArea.EndRow - relInfo.BaseRow + rr.Height < 1 || rowShift + relInfo.RangeFormulaArea.StartRow - relInfo.BaseRow >= hei)
                                    {
                                        // Several columns: the all-rows test is made against the
                                        // block height hei.
                                        return new RangeDataWrapperEmpty(_defaultValue,
                                                RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                                    }
                                    else
                                    {
                                        // The transposed view takes the column index before the
                                        // row index. Rows shift and columns stay fixed.
                                        return new RangeDataWrapperArrayTranspose(RefMode.Reference, FormulaNodeType.Reference,
                                            arr2D, colShift, rowShift, offTable, rr.Height,
                                            rr.Width, _defaultValue, relInfo.BaseRow, relInfo.BaseColumn, true, false,
                                            hei, _dataType != 4 && relInfo.Cache.HasVariableCells && !VarCellsApplicable(colShift, rr.Width));
                                    }
                                }
                            }
                            else
                            {
                                // Columns move: for formula column c the index of rr's first
                                // column is colShift + (c - BaseColumn), tested against the number
                                // of stored columns.
                                if (colShift + relInfo.RangeFormulaArea.EndColumn - relInfo.BaseColumn + rr.Width < 1 || colShift + relInfo.RangeFormulaArea.StartColumn - relInfo.BaseColumn >= arr2D.Length)
                                {
                                    return new RangeDataWrapperEmpty(_defaultValue,
                                            RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                                }
                                else if (rr.AbsoluteStartRow)
                                {
                                    // With an absolute row, only a reference ending above block
                                    // row 0 (rowShift + Height <= 0) is rejected.
                                    if (rowShift <= -rr.Height)
                                    {
                                        return new RangeDataWrapperEmpty(_defaultValue,
                                            RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                                    }
                                    else
                                    {
                                        // Columns shift and rows stay fixed in this transposed
                                        // view.
                                        return new RangeDataWrapperArrayTranspose(RefMode.Reference,
                                                FormulaNodeType.Reference, arr2D, colShift, rowShift, offTable,
                                                rr.Height, rr.Width, _defaultValue, relInfo.BaseRow,
                                                relInfo.BaseColumn, false, true, hei,
                                                _dataType != 4 && relInfo.Cache.HasVariableCells && !VarCellsApplicable(colShift, rr.Width));
                                    }
                                }
                                else if (rowShift + relInfo.RangeFormulaArea.EndRow - relInfo.BaseRow + rr.Height < 1 || rowShift + relInfo.RangeFormulaArea.StartRow - relInfo.BaseRow >= hei)
                                {
                                    // Rows also move: the same all-positions test is made against
                                    // hei.
                                    return new RangeDataWrapperEmpty(_defaultValue,
                                            RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                                }
                                else
                                {
                                    // A transposed view with both dimensions shifting.
                                    return new RangeDataWrapperArrayTranspose(RefMode.Reference, FormulaNodeType.Reference, arr2D,
                                        colShift, rowShift, offTable, rr.Height,
                                        rr.Width, _defaultValue, relInfo.BaseRow, relInfo.BaseColumn, true, true, hei,
                                        _dataType != 4 && relInfo.Cache.HasVariableCells && !VarCellsApplicable(colShift, rr.Width));
                                }
                            }
                        }
                        // Unshared, one column: the column must exist and be non-null. It is then
                        // handled as a single vertical array with its per-column row offset, at
                        // column 0 of rr. A one-row reference instead becomes a horizontal 1D view
                        // across the columns at rowShift.
                        if (rr.Width == 1)
                        {
                            //a3:a4
                            return
                        (colShift >= 0 && colShift < arr2D.Length)
                        && arr2D[colShift] != null
                        ? CreateWrapperForVArr(rr, relInfo, arr2D[colShift],
                                                offTable != null && colShift < offTable.Length
                                                    ? rowShift - offTable[colShift]
                                                    : rowShift, 0, false, false,
                                                _dataType != 4 && relInfo.Cache.HasVariableCells && !VarCellsApplicable(colShift, 1))
                          : new RangeDataWrapperEmpty(_defaultValue,
                                                        RefMode.Reference, FormulaNodeType.Reference, rr.Height, 1); //Null
                        }
                        else if (rr.Height == 1)
                        {
                            //Actually not need to be 2d, vertically 1d can store transposed
                            return
                                ((rowShift >= 0 && rowShift < hei)
                                && colShift < arr2D.Length
                                && colShift + rr.Width >= 1)
                                ? new RangeDataWrapperArray1DFrom2D(RefMode.Reference, FormulaNodeType.Reference,
                                                                    new FormulaArray2DOf1Ds(arr2D), colShift,
                                                                    rowShift, offTable, false, rr.Width,
                                                                    _defaultValue, relInfo.BaseRow, relInfo.BaseColumn, false, false, hei,
                                                                   _dataType != 4 && relInfo.Cache.HasVariableCells && !VarCellsApplicable(colShift, rr.Width))
                                : new RangeDataWrapperEmpty(_defaultValue, RefMode.Reference,
                                                            FormulaNodeType.Reference, 1, rr.Width); //Null
                        }
                        else
                        {
                            // General case: a transposed view when rr's columns meet the stored
                            // columns and its rows meet 0 to hei - 1, otherwise empty.
                            return
                                ((colShift < arr2D.Length
                                && colShift + rr.Width >= 1
                                && rowShift < hei) && rowShift + rr.Height >= 1)
                                ? new RangeDataWrapperArrayTranspose(RefMode.Reference, FormulaNodeType.Reference,
                                                                    arr2D, colShift, rowShift, offTable, rr.Height,
                                                                    rr.Width, _defaultValue, relInfo.BaseRow, relInfo.BaseColumn, false, false, hei,
                                                                    _dataType != 4 && relInfo.Cache.HasVariableCells && !VarCellsApplicable(colShift, rr.Width))
                                : new RangeDataWrapperEmpty(_defaultValue, RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width); //Null
                        }
                    }
                // A stored wrapper. If it is not idle, a copy made with relInfo replaces it in
                // _data and is used instead. An equal reference gets the wrapper itself. Other
                // references are cut out with offsets relative to RangeArea. Example: RangeArea at
                // row 2, column 1 and a one-row rr at row 4, column 3, width 5 call
                // GetSingleRow(2, 2, 5, ...).
                case 5:
                    {
                        var dataWr = (IRangeDataWrapperFormulaNode)_data;
                        if (!dataWr.IsIdle)
                        {
                            dataWr = dataWr.GetCopy(relInfo);
                            _data = dataWr;
                        }
                        if (rr.Equals(RangeArea))
                            return dataWr;
                        else if (rr.IsSingleRow)
                            return dataWr.GetSingleRow(rr.StartRow - RangeArea.StartRow,
                                                       rr.StartColumn - RangeArea.StartColumn, rr.Width,
                                                       RefMode.Reference, FormulaNodeType.Reference);
                        else if (rr.IsSingleColumn)
                            return dataWr.GetSingleColumn(rr.StartColumn - RangeArea.StartColumn,
                                                          rr.StartRow - RangeArea.StartRow, rr.Height,
                                                          RefMode.Reference, FormulaNodeType.Reference);
                        else
                            return dataWr.Sub(rr.StartRow - RangeArea.StartRow, rr.StartColumn - RangeArea.StartColumn,
                                              rr.Height, rr.Width);
                    }
                // No cached values: a Height-by-Width view of the default value.
                case 6:
                    //Null
                    return new RangeDataWrapperEmpty(_defaultValue,
                                                     RefMode.Reference, FormulaNodeType.Reference, rr.Height, rr.Width);
            }
            // Reached only for a code outside the cases above.
            return null;
        }

        /// <summary>
        /// Builds a view of rr over one stored row arr. arrOffset is the index of rr's first column
        /// in arr, and rowIndex is the stored row's position inside rr. The shift flags and hasVar
        /// are passed through. The tests run from narrowest to widest, so the isolated
        /// single-element views win over array views whenever only one element can overlap.
        /// </summary>
        private IRangeDataWrapperFormulaNode CreateWrapperForHArr(RangeReference rangeArea,
                                                                  FormulaCalcRelInfo relInfo,
                                                                  IFormulaArray1DWrapper arr, int arrOffset,
                                                                  int rowIndex, bool shiftRow, bool shiftCol, bool hasVar)
        {
            // One column: rr touches a single element, or none.
            if (rangeArea.Width == 1)
            {
                // The column index falls outside arr, so nothing is stored there.
                if (arrOffset < 0 || arrOffset >= arr.Length)
                {
                    return new RangeDataWrapperEmpty(_defaultValue,
                        RefMode.Reference, FormulaNodeType.Reference, rangeArea.Height, 1); //Null
                }
                // The element is placed at (rowIndex, 0) of a Height-by-1 view, and the default
                // value fills the rest.
                return new RangeDataWrapperIsolated(RefMode.Reference, FormulaNodeType.Reference,
                                                    arr.ToCalcNode(arrOffset), _defaultValue, rangeArea.Height, 1,
                                                    rowIndex, 0, relInfo.BaseRow, relInfo.BaseColumn, shiftRow, shiftCol, hasVar);
            }
            else if (arrOffset >= arr.Length || arrOffset + rangeArea.Width < 1)
            {
                // The covered indexes, arrOffset to arrOffset + Width - 1, miss 0 to arr.Length -
                // 1 entirely.
                return new RangeDataWrapperEmpty(_defaultValue,
                    RefMode.Reference, FormulaNodeType.Reference, rangeArea.Height, rangeArea.Width); //Null
            }
            else if (arrOffset + rangeArea.Width == 1)
            {
                // rr ends exactly on index 0, so only arr[0] overlaps, at column -arrOffset.
                // Example: arrOffset -2, width 3 covers -2, -1 and 0, putting arr[0] in column 2.
                return new RangeDataWrapperIsolated(RefMode.Reference, FormulaNodeType.Reference,
                                                    arr.ToCalcNode(0), _defaultValue, rangeArea.Height, rangeArea.Width,
                                                    rowIndex, -arrOffset, relInfo.BaseRow, relInfo.BaseColumn, shiftRow, shiftCol, hasVar);
            }
            else if (arrOffset == arr.Length - 1)
            {
                // rr starts on the last element, so only that element overlaps, at column 0.
                // Example: length 4, arrOffset 3, width 3 keeps arr[3] and leaves two default
                // columns.
                return new RangeDataWrapperIsolated(RefMode.Reference, FormulaNodeType.Reference,
                                                    arr.ToCalcNode(arrOffset), _defaultValue, rangeArea.Height,
                                                    rangeArea.Width,
                                                    rowIndex, 0, relInfo.BaseRow, relInfo.BaseColumn, shiftRow, shiftCol, hasVar);
            }
            else if (rangeArea.Height == 1)
            {
                // One row with several overlapping elements: a horizontal 1D view (false) that
                // shifts only with shiftCol.
                return new RangeDataWrapperArray1D(RefMode.Reference, FormulaNodeType.Reference, arr, false, arrOffset,
                                                   rangeArea.Width, _defaultValue, relInfo.BaseColumn, shiftCol, hasVar);
            }
            else
            {
                // Several rows: a 2D view in which the stored row appears at rowIndex and other
                // rows take the default value.
                return new RangeDataWrapperArray2DFrom1D(RefMode.Reference, FormulaNodeType.Reference, arr, false,
                                                         arrOffset, rangeArea.Width, rowIndex, rangeArea.Height,
                                                         _defaultValue, relInfo.BaseRow, relInfo.BaseColumn, shiftRow, shiftCol, hasVar);
            }
        }

        /// <summary>
        /// The vertical mirror of CreateWrapperForHArr: arr is one stored column, arrOffset the
        /// index of rr's first row in arr, and colIndex the stored column's position inside rr.
        /// </summary>
        private IRangeDataWrapperFormulaNode CreateWrapperForVArr(RangeReference rangeArea,
                                                                  FormulaCalcRelInfo relInfo,
                                                                  IFormulaArray1DWrapper arr, int arrOffset,
                                                                  int colIndex,
                                                                  bool shiftRow, bool shiftCol, bool hasVar)
        {
            // One row: rr touches a single element of the column, or none.
            if (rangeArea.Height == 1)
            {
                if (arrOffset < 0 || arrOffset >= arr.Length)
                {
                    return new RangeDataWrapperEmpty(_defaultValue,
                        RefMode.Reference, FormulaNodeType.Reference, 1, rangeArea.Width);
                }
                // The element is placed at (0, colIndex) of a 1-by-Width view.
                return new RangeDataWrapperIsolated(RefMode.Reference, FormulaNodeType.Reference,
                                                    arr.ToCalcNode(arrOffset), _defaultValue, 1, rangeArea.Width, 0,
                                                    colIndex, relInfo.BaseRow, relInfo.BaseColumn, shiftRow, shiftCol, hasVar);
            }
            else if (arrOffset >= arr.Length || arrOffset + rangeArea.Height < 1)
            {
                // rr's rows, arrOffset to arrOffset + Height - 1, miss the array entirely.
                return new RangeDataWrapperEmpty(_defaultValue,
                    RefMode.Reference, FormulaNodeType.Reference, rangeArea.Height, rangeArea.Width); //Null
            }
            else if (arrOffset + rangeArea.Height == 1)
            {
                // Only arr[0] overlaps, landing at row -arrOffset of rr.
                return new RangeDataWrapperIsolated(RefMode.Reference, FormulaNodeType.Reference,
                                                    arr.ToCalcNode(0), _defaultValue, rangeArea.Height, rangeArea.Width,
                                                    -arrOffset, colIndex, relInfo.BaseRow, relInfo.BaseColumn, shiftRow, shiftCol, hasVar);
            }
            else if (arrOffset == arr.Length - 1)
            {
                // Only the last element overlaps, landing at row 0 of rr.
                return new RangeDataWrapperIsolated(RefMode.Reference, FormulaNodeType.Reference,
                                                    arr.ToCalcNode(arrOffset), _defaultValue, rangeArea.Height,
                                                    rangeArea.Width, 0, colIndex, relInfo.BaseRow, relInfo.BaseColumn, shiftRow, shiftCol, hasVar);
            }
            else if (rangeArea.Width == 1)
            {
                // One column: a vertical 1D view (true) that shifts only with shiftRow.
                return new RangeDataWrapperArray1D(RefMode.Reference, FormulaNodeType.Reference, arr, true, arrOffset,
                                                   rangeArea.Height, _defaultValue, relInfo.BaseRow, shiftRow, hasVar);
            }
            else
            {
                // Several columns: a 2D view with the stored column at colIndex.
                return new RangeDataWrapperArray2DFrom1D(RefMode.Reference, FormulaNodeType.Reference, arr, true,
                                                         arrOffset, rangeArea.Height, colIndex, rangeArea.Width,
                                                         _defaultValue, relInfo.BaseRow, relInfo.BaseColumn, shiftRow, shiftCol, hasVar);
            }
        }

        /// <summary>
        /// Fills the cache from the source wrapper held in _data. A source that is not a
        /// RangeDataWrapperCells is cast to RangeDataWrapperExternal, and any other type throws
        /// InvalidCastException. A busy source is copied first. The copy is not kept, because the
        /// inner InitData overwrites _data.
        /// </summary>
        private void InitData(FormulaCalcRelInfo relInfo)
        {
            if (_data is RangeDataWrapperCells)
            {
                var wp = (RangeDataWrapperCells)_data;
                // A source that is not idle is not read directly. A copy made with relInfo is read
                // instead.
                if (!wp.IsIdle)
                {
                    wp = (RangeDataWrapperCells)wp.GetCopy(relInfo);
                }
                // The source is marked not idle while it is read and idle again once it has been
                // read.
                wp.IsIdle = false;
                // true tells the reader this is a cell source, which allows raw cell types to be
                // checked.
                InitData(wp, true);
                wp.IsIdle = true;
            }
            else
            {
                // External source: the same busy-copy and idle marking, but raw cell types are not
                // read.
                var wp = (RangeDataWrapperExternal)_data;
                if (!wp.IsIdle)
                {
                    wp = (RangeDataWrapperExternal)wp.GetCopy(relInfo);
                }
                wp.IsIdle = false;
                InitData(wp, false);
                wp.IsIdle = true;
            }
        }

        /// <summary>
        /// Clears _data and picks a layout from the bounding box of the enumerable cells. No cells
        /// gives 6. One cell is stored directly as a one-element array. One row or one column goes
        /// to InitData1D, and larger blocks go to InitDataV2D or InitDataH2D.
        /// </summary>
        private void InitData(IRangeDataWrapperFormulaNode wrapper, bool innerCells)
        {
            _data = null;
            // A negative maximum row index means nothing can be enumerated.
            int maxr = wrapper.MaxEnumerableRowIndex;
            if (maxr < 0)
            {
                _dataType = 6;
            }
            else
            {
                int minr = wrapper.MinEnumerableRowIndex;
                int minc = wrapper.MinEnumerableColumnIndex;
                int maxc = wrapper.MaxEnumerableColumnIndex;
                // Resets the iterator after reading the bounds, so the first MoveNext starts at
                // the first cell.
                wrapper.ResetIterator();
                // Single row: _rowBase is set here. A single cell is stored below, and a wider row
                // goes to InitData1D with the vertical flag false.
                if (maxr == minr)
                {
                    _rowBase = minr;
                    if (maxc == minc)
                    {
                        // _colBase is stored as a short, so the column index is cast.
                        _colBase = (short)minc;
                        RangeDataWrapperCells cells;
                        // Only a cell source is switched to raw value mode with CellDataFields 5,
                        // which lets CurrentData.RawType be checked below. An external source
                        // leaves cells null.
                        if (innerCells)
                        {
                            cells = (RangeDataWrapperCells)wrapper;
                            cells.RawValueMode = true;
                            cells.CellDataFields = 5;
                        }
                        else
                            cells = null;
                        // One MoveNext reaches the only cell in the box.
                        wrapper.MoveNext();
                        var tmp = wrapper.Current;
                        switch (tmp.NodeType)
                        {
                            case FormulaNodeType.Double:
                                // The innerCells test comes first, so cells, which is null for
                                // external sources, is never dereferenced.
                                if (innerCells && cells.CurrentData.RawType == RawCellValueType.Formula)
                                {
                                    _dataType = 17;
                                }
                                else
                                {
                                    _dataType = 1;
                                }
                                double vd = ((FormulaCalcNodeDouble)tmp).DoubleValue;
                                // Whole numbers are stored as an int array and others as a double
                                // array. Example: 3.0 is stored as [3] and 2.5 as [2.5]. NaN fails
                                // the equality, so it goes to the double array.
                                if (vd == (int)vd)
                                {
                                    _data = new FormulaArray1DInt(new[] { (int)vd });
                                }
                                else
                                {
                                    _data = new FormulaArray1DDouble(new[] { vd });
                                }
                                break;
                            case FormulaNodeType.Boolean:
                                if (innerCells && cells.CurrentData.RawType == RawCellValueType.Formula)
                                {
                                    _dataType = 17;
                                }
                                else
                                {
                                    _dataType = 1;
                                }
                                // A single boolean goes into a one-element BoolArray.
                                var barr = BoolArray.CreateBoolArray(1);
                                barr[0] = ((FormulaNodeBoolean)tmp).BooleanValue;
                                _data = new FormulaArray1DBool(barr);
                                break;
                            // A Cell-type node is kept as a calc node under code 33 whatever its
                            // raw type. GetWrapper can later convert it through RefactorArray.
                            case FormulaNodeType.Cell:
                                _dataType = 33;
                                _data = new FormulaArray1DCalcNode(new[] { tmp });
                                break;
                            // A null value caches nothing and returns before the column
                            // adjustment, leaving code 6.
                            case FormulaNodeType.Null:
                                _dataType = 6;
                                _data = null;
                                return;
                            // Any other node type is stored as a calc node, with the same Formula
                            // test choosing 17 or 1.
                            default:
                                if (innerCells && cells.CurrentData.RawType == RawCellValueType.Formula)
                                {
                                    _dataType = 17;
                                }
                                else
                                {
                                    _dataType = 1;
                                }
                                _data = new FormulaArray1DCalcNode(new[] { tmp });
                                break;
                        }
                        // The one-element array is first coded as a row. A single-column RangeArea
                        // turns it into a column: 1 becomes 2, 17 becomes 18 and 33 becomes 34.
                        if (RangeArea.IsSingleColumn) _dataType++;
                    }
                    else
                        InitData1D(wrapper, innerCells, false);
                }
                else if (maxc == minc)
                {
                    // Single column with several rows: _colBase is set and InitData1D is called
                    // with the vertical flag true.
                    _colBase = (short)minc;
                    InitData1D(wrapper, innerCells, true);
                }
                else if (maxr - minr + 1 > ((maxc - minc + 1) << 2))
                {
                    // More than four times as many rows as columns chooses InitDataV2D (<< 2
                    // multiplies by 4). Example: 100 rows by 20 columns gives 100 > 80, so V2D is
                    // used. At 80 by 20 the test fails and InitDataH2D is used.
                    InitDataV2D(wrapper, innerCells, false);
                }
                else
                {
                    // Every other multi-row, multi-column block goes to InitDataH2D.
                    InitDataH2D(wrapper, innerCells);
                }
            }
        }
    }
}
