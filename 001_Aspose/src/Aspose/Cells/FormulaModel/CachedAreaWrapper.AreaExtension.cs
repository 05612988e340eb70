/*
 * Merges the cached cell data of a CachedAreaWrapper with data read for a neighbouring strip when
 * the cached area grows. Merged data is an Object[] of {array of 1D arrays, per-slot start offsets
 * or null, a length value, flag BoolArray or null}, described by the _dataType code and placed by
 * _rowBase/_colBase. ConcatDiffPos1D joins two single 1D arrays into that layout.
 * AppendParallelTo2D adds whole arrays beside the existing ones, and Extend2D lengthens arrays in
 * their own direction; both read the strip through CreateCellsWrapper and InitDataV2D/InitDataH2D,
 * which replace the instance's data fields, so they save and restore them. The BuildFmlType
 * methods merge flag arrays and choose the merged code, and the area helpers compute or apply the
 * grown RangeArea.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells.Collections;
using System.Linq;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;


namespace Aspose.Cells.FormulaModel
{       
    internal partial class CachedAreaWrapper
    {
        /// <summary>
        /// Joins the current single 1D array (_data, code _dataType) with another 1D array od (code
        /// ot, bases orb/ocb) into the array-of-arrays layout. The cross-direction base (_colBase
        /// when vertical, _rowBase otherwise) sets the order: the array with the smaller base goes
        /// in slot 0, the other in the last slot, and any slots between stay null. The sign of
        /// nCount decides which array starts at offset 0 along the arrays.
        /// </summary>
        private void ConcatDiffPos1D(IFormulaArray1DWrapper od, Byte ot, int orb, short ocb, Int32 nCount, bool vertical)
        {
            IFormulaArray1DWrapper[] arrs;
            Int32 oi, ni;
            if (vertical)
            {
                // od lies after the current array, so the current array takes slot 0 and od the
                // last slot. Example: _colBase 2 and ocb 5 give 4 slots, with the current array at
                // 0 and od at 3.
                if (ocb > _colBase)
                {
                    arrs = new IFormulaArray1DWrapper[ocb- _colBase + 1];
                    oi = 0;
                    ni = arrs.Length - 1;
                }
                else
                {
                    // od lies before the current array, so od takes slot 0 and the shared cross
                    // base moves to ocb.
                    arrs = new IFormulaArray1DWrapper[_colBase - ocb + 1];
                    _colBase = ocb;
                    ni = 0;
                    oi = arrs.Length - 1;
                }
            }
            else
            {
                if (orb > _rowBase)
                {
                    arrs = new IFormulaArray1DWrapper[orb- _rowBase + 1];
                    oi = 0;
                    ni = arrs.Length - 1;
                }
                else
                {
                    arrs = new IFormulaArray1DWrapper[_rowBase - orb + 1];
                    _rowBase = orb;
                    ni = 0;
                    oi = arrs.Length - 1;
                }
            }

            // One start offset per slot along the arrays; null slots keep 0.
            Int32[] offsets = new Int32[arrs.Length];
            arrs[ni] = od;
            arrs[oi] = (IFormulaArray1DWrapper)_data;
            Int32 maxLen;
            // Negative nCount puts od at offset 0 and moves the base along the arrays to od's
            // base. The current array's offset becomes the area extent plus the former base, minus
            // od's base. Example (vertical): Height 5, _rowBase 1 and orb 0 give maxLen 6 and
            // offset 6, and _rowBase becomes 0.
            if (nCount < 0)
            {
                offsets[ni] = 0;
                if (vertical)
                {
                    maxLen = RangeArea.Height + _rowBase;
                    offsets[oi] = maxLen- orb;
                    _rowBase = orb;
                }
                else
                {
                    maxLen = RangeArea.Width + _colBase;
                    offsets[oi] = maxLen- ocb;
                    _colBase = ocb;
                }
                // The length value ends after the current array, which is the one placed last
                // along the arrays in this case.
                maxLen += arrs[oi].Length;
            }
            else
            {
                // Non-negative nCount keeps the current array at offset 0 and leaves the base
                // unchanged. od's offset is nCount plus orb minus the current base. Example:
                // nCount 5, orb 2 and _rowBase 1 give offset 6 and a length value of 7 plus
                // od.Length.
                offsets[oi] = 0;
                if (vertical)
                {
                    maxLen = nCount + orb;
                    offsets[ni] = maxLen - _rowBase;
                }
                else
                {
                    maxLen = nCount + ocb;
                    offsets[ni] = maxLen - _colBase;
                }
                maxLen += od.Length;
            }
            // The call passes od's slot as the method's oi argument and the current array's slot
            // as ni. The method also sets _dataType.
            _data = new Object[] { arrs, offsets, maxLen, BuildFmlType1D1D(ot, arrs.Length, ni, oi) };
        }

        /// <summary>
        /// 都是一维的时候构建data flag
        /// </summary>
        /// <param name="oi">new是第几个有效的一维数组</param>
        private BoolArray BuildFmlType1D1D(Byte ot, Int32 dataArrCount, Int32 oi, Int32 ni)
        {
            // Builds flags for two 1D arrays. Slot oi gets the bits implied by ot, and slot ni
            // gets those implied by the current _dataType; _dataType then becomes the merged code.
            // Codes 33/34 set both halves of a two-half array (length 2 × dataArrCount), and 17/18
            // set one bit. When a one-bit source is merged into a two-half array, only its
            // upper-half bit is set. If no flags are involved, the result is null and the code
            // becomes 3 for ot 1, else 4.
            BoolArray flags = null;
            if (ot == 33 || ot == 34)
            {
                flags = BoolArray.CreateBoolArray(dataArrCount << 1);
                flags[oi] = true;
                flags[oi + dataArrCount] = true;
                if (_dataType == 33 || _dataType == 34)
                {
                    flags[ni] = true;
                    flags[ni + dataArrCount] = true;
                }
                else if (_dataType == 17 || _dataType == 18)
                {
                    flags[ni + dataArrCount] = true;
                }
                // The code follows whichever source picked this branch: 33 becomes 35 and 34
                // becomes 36. Below, 17 becomes 19 and 18 becomes 20.
                if (ot == 33) _dataType = 35;
                else _dataType = 36;
            }
            else if (_dataType == 33 || _dataType == 34)
            {
                flags = BoolArray.CreateBoolArray(dataArrCount << 1);
                flags[ni] = true;
                flags[ni + dataArrCount] = true;
                if (ot == 17 || ot == 18)
                {
                    flags[oi + dataArrCount] = true;
                }
                if (_dataType == 33) _dataType = 35;
                else _dataType = 36;
            }
            else if (ot == 17 || ot == 18)
            {
                flags = BoolArray.CreateBoolArray(dataArrCount);
                flags[oi] = true;
                if (_dataType == 17 || _dataType == 18)
                {
                    flags[ni] = true;
                }
                if (ot == 17) _dataType = 19;
                else _dataType = 20;
            }
            else if (_dataType == 17 || _dataType == 18)
            {
                flags = BoolArray.CreateBoolArray(dataArrCount);
                flags[ni] = true;
                if (_dataType == 17) _dataType = 19;
                else _dataType = 20;
            }
            else if (ot == 1)
            {
                // Neither side has flags, so flags stays null.
                _dataType = 3;
            }
            else
            {
                _dataType = 4;
            }
            return flags;
        }


        /// <summary>
        /// 构建data flag，1D和2D
        /// </summary>
        /// <param name="ot">old type</param>
        /// <param name="oi">odl是第几个有效的一维数组</param>
        private BoolArray BuildFmlType1D2D(Byte ot, Int32 dataArrCount, Int32 oi, Int32 ni, Boolean vertical)
        {
            // ot describes a 1D array in slot oi. The current _dataType describes 2D data whose
            // flag array is read from _data[3] and copied so that it starts at slot ni, so _data
            // must still hold the current Object[] when this runs. A mask of 48 equal to 32 means
            // two halves and 16 means one. If either side is 32, the result has two halves and
            // one-half sources land in the upper half. The merged code depends only on vertical
            // (36/20/4) or horizontal (35/19/3).
            BoolArray flags = null;
            if ((_dataType & 48) == 32 ||
                (ot & 48) == 32)
            {
                BoolArray newFlags = BoolArray.CreateBoolArray(dataArrCount << 1);
                if ((ot & 48) == 32)
                {
                    newFlags[oi] = true;
                    newFlags[oi + dataArrCount] = true;
                }
                else if ((ot & 48) == 16)
                {
                    newFlags[oi + dataArrCount] = true;
                }
                if ((_dataType & 48) == 32)
                {
                    flags = (BoolArray) (((Object[]) _data)[3]);
                    // Each half of the current array is as long as its own slot count. Example:
                    // flags of length 6 (3 slots), dataArrCount 5 and ni 2 put the lower bits at
                    // 2..4 and the upper bits at 7..9.
                    int srcLeth = flags.Length >> 1;
                    flags.CopyTo(0, newFlags, ni, srcLeth);
                    flags.CopyTo(srcLeth, newFlags, ni + dataArrCount, srcLeth);
                }
                else if ((_dataType & 48) == 16)
                {
                    flags = (BoolArray) (((Object[]) _data)[3]);
                    // One-half flags of the current data move into the upper half.
                    flags.CopyTo(0, newFlags, ni + dataArrCount, flags.Length);
                }
                flags = newFlags;
                if (vertical) _dataType = 36;
                else _dataType = 35;
            }
            else if ((_dataType & 48) == 16 ||
                     (ot & 48) == 16)
            {
                // Only one-half flags are involved, so the result is a single bit per slot.
                BoolArray newFlags = BoolArray.CreateBoolArray(dataArrCount);
                if ((ot & 48) == 16)
                {
                    newFlags[oi] = true;
                }
                if ((_dataType & 48) == 16)
                {
                    flags = (BoolArray) (((Object[]) _data)[3]);
                    flags.CopyTo(0, newFlags, ni, flags.Length);
                }
                flags = newFlags;
                if (vertical) _dataType = 20;
                else _dataType = 19;
            }

            else
            {
                if (vertical) _dataType = 4;
                else _dataType = 3;
            }
            return flags;
        }

        /// <summary>
        /// 构建data flag，2D和2D
        /// </summary>
        /// <param name="of">old flag is 1D or 2D.Don't Care.</param>
        private BoolArray BuildFmlType2D2D(Byte ot, Int32 dataArrCount, Int32 oi, BoolArray of, Int32 ni, Boolean vertical)
        {
            // Same merge as BuildFmlType1D2D, except that the ot side is also 2D and brings its
            // own flag array `of`, copied block-wise from slot oi. In AppendParallelTo2D, ot and
            // of describe the data before the append, while _dataType and _data[3] describe the
            // strip just read.
            BoolArray flags = null;
            if ((_dataType & 48) == 32 ||
                (ot & 48) == 32)
            {
                BoolArray newFlags = BoolArray.CreateBoolArray(dataArrCount << 1);
                if ((ot & 48) == 32)
                {
                    // A two-half `of` holds equal halves; each half is copied to the matching half
                    // of the result.
                    int srcLen = of.Length >> 1;
                    of.CopyTo(0, newFlags, oi, srcLen);
                    of.CopyTo(srcLen, newFlags, oi + dataArrCount, srcLen);
                }
                else if ((ot & 48) == 16)
                {
                    of.CopyTo(0, newFlags, oi + dataArrCount, of.Length);
                }
                if ((_dataType & 48) == 32)
                {
                    flags = (BoolArray) (((Object[]) _data)[3]);
                    int srcLeth = flags.Length >> 1;
                    flags.CopyTo(0, newFlags, ni, srcLeth);
                    flags.CopyTo(srcLeth, newFlags, ni + dataArrCount, srcLeth);
                }
                else if ((_dataType & 48) == 16)
                {
                    flags = (BoolArray) (((Object[]) _data)[3]);
                    flags.CopyTo(0, newFlags, ni + dataArrCount, flags.Length);
                }
                flags = newFlags;
                if (vertical) _dataType = 36;
                else _dataType = 35;
            }
            else if ((_dataType & 48) == 16 ||
                     (ot & 48) == 16)
            {
                BoolArray newFlags = BoolArray.CreateBoolArray(dataArrCount);
                if ((ot & 48) == 16)
                {
                    // One-half `of` is copied into the single-bit array starting at slot oi.
                    of.CopyTo(0, newFlags, oi, of.Length);
                }
                if ((_dataType & 48) == 16)
                {
                    flags = (BoolArray) (((Object[]) _data)[3]);
                    flags.CopyTo(0, newFlags, ni, flags.Length);
                }
                flags = newFlags;
                if (vertical) _dataType = 20;
                else _dataType = 19;
            }

            else
            {
                if (vertical) _dataType = 4;
                else _dataType = 3;
            }
            return flags;
        }

        /// <summary>
        /// Concat old and new to one.Count is abs's and old's 1D array length
        /// </summary>
        private IFormulaArray1DWrapper AppendToTail(IFormulaArray1DWrapper old, Int32 oBase, IFormulaCalcNode n, Int32 nIndex)
        {
            // If old ends exactly where n belongs, n is joined directly. Otherwise the gap is
            // filled with _defaultValue. Example: oBase 2, old.Length 3 and nIndex 8 give a defArr
            // of 4: three defaults for indexes 5..7, then n.
            if (oBase + old.Length == nIndex)
            {
                return old.Splice(0, old.Length, n, 1, true);
            }
            else
            {
                // The range passed to Fill stops before the last slot, which then receives n.
                IFormulaCalcNode[] defArr = new IFormulaCalcNode[nIndex - oBase - old.Length+1];
                PalArrayUtil.Fill(defArr, 0, defArr.Length-1, _defaultValue);
                defArr[defArr.Length - 1] = n;
                return old.Splice(0, old.Length, defArr, 0, defArr.Length, true);
            }
        }

        private IFormulaArray1DWrapper AppendToHead(IFormulaArray1DWrapper old, Int32 oBase, IFormulaCalcNode n)
        {
            // With oBase 0, n is joined directly before old. Otherwise the prefix is n followed by
            // oBase default values; for example, oBase 3 gives n, d, d, d before old.
            if (oBase == 0)
            {
                return old.Splice(0, old.Length, n, 1, false);
            }
            else
            {
                IFormulaCalcNode[] defArr = new IFormulaCalcNode[oBase + 1];
                defArr[0] = n;
                PalArrayUtil.Fill(defArr, 1, defArr.Length, _defaultValue);
                return old.Splice(0, old.Length, defArr, 0, defArr.Length, false);
            }
        }

        private CellArea GetAppendArea(Int32 count, Boolean vertical)
        {
            // Returns only the strip being added next to RangeArea, count rows (vertical) or
            // columns deep. A positive count puts it after the end, a negative count before the
            // start. Example with rows 10..14: count 3 gives 15..17, and count -2 gives 8..9.
            // Count 0 takes the negative branch and yields an area that ends one row or column
            // before it starts.
            if (vertical)
            {
                if (count > 0)
                {
                    return CellArea.CreateCellArea(RangeArea.EndRow + 1, RangeArea.StartColumn, RangeArea.EndRow + count,
                        RangeArea.EndColumn);
                }
                else
                    return CellArea.CreateCellArea(RangeArea.StartRow + count, RangeArea.StartColumn, RangeArea.StartRow - 1,
                        RangeArea.EndColumn);
            }
            else
            {
                if (count > 0)
                {
                    return CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.EndColumn + 1, RangeArea.EndRow,
                        RangeArea.EndColumn + count);
                }
                else
                    return CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn + count, RangeArea.EndRow,
                        RangeArea.StartColumn - 1);
            }
        }

        private CellArea GetExtendedArea(Int32 count, Boolean vertical)
        {
            // Returns RangeArea joined with the strip from GetAppendArea without changing
            // RangeArea. For example, rows 10..14 with count -2 give 8..14.
            if (vertical)
            {
                if (count > 0)
                {
                    return CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn, RangeArea.EndRow + count,
                        RangeArea.EndColumn);
                }
                else
                    return CellArea.CreateCellArea(RangeArea.StartRow + count, RangeArea.StartColumn, RangeArea.EndRow, RangeArea.EndColumn);
            }
            else
            {
                if (count > 0)
                {
                    return CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn, RangeArea.EndRow, RangeArea.EndColumn + count);
                }
                else
                    return CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn + count, RangeArea.EndRow, RangeArea.EndColumn);
            }
        }

        private void ExtendArea(Int32 count, Boolean vertical)
        {
            // Applies the same growth to RangeArea in place. Bases are not touched, so the caller
            // must already have set them for the merged data. Count 0 changes nothing.
            if (count < 0)
            {
                if (vertical) RangeArea.StartRow += count;
                else RangeArea.StartColumn += count;
            }
            else
            {
                if (vertical) RangeArea.EndRow += count;
                else RangeArea.EndColumn += count;
            }
        }

        private void ExtendAreaWithEmpty(Int32 count, Boolean vertical)
        {
            // Grows RangeArea over an empty strip. When growing at the start, the base in the same
            // direction is raised by -count, so StartRow + _rowBase (or StartColumn + _colBase)
            // stays fixed and existing data keeps its cells. Example: StartRow 10, _rowBase 2 and
            // count -3 give StartRow 7 and _rowBase 5. Growing at the end changes no base.
            if (count < 0)
            {
                if (vertical)
                {
                    RangeArea.StartRow += count;
                    _rowBase -= count;
                }
                else
                {
                    RangeArea.StartColumn += count;
                    _colBase -= (Int16)count;
                }
            }
            else
            {
                if (vertical) RangeArea.EndRow += count;
                else RangeArea.EndColumn += count;
            }
        }


        /// <summary>
        /// cache区域是一维的，valuesWrapper是二维的，增加或者减少的个数
        /// 要区分垂直还是水平
        /// </summary>
        private CachedAreaWrapper AppendParallelTo2D(FormulaCalcRelInfo relInfo, Int32 count,Boolean checkDirection)
        {
            // Adds count columns (when arrays run down columns, code low bits 4) or count rows
            // across the arrays, so the strip brings whole new arrays placed beside the old ones,
            // hence !vertical for the strip. Returns this when merged in place or when the strip
            // is empty, a new wrapper when hasDEP holds, and null with state restored when init
            // yields code 5.
            Boolean vertical = (_dataType & 15) == 4;
            // The cells wrapper covers only the added strip.
            IRangeDataWrapperFormulaNode valuesWrapper = CreateCellsWrapper(relInfo, GetAppendArea(count, !vertical));
            // A negative MinEnumerableRowIndex is handled as an empty strip: only the area and
            // base grow.
            if (valuesWrapper.MinEnumerableRowIndex < 0)
            {
                ExtendAreaWithEmpty(count, !vertical);
                return this;
            }
            valuesWrapper.ResetIterator();
            // The old state is kept in locals because the init call below replaces _data,
            // _dataType and both bases with the strip's own data.
            Object[] oldDatasObj = (Object[])_data;
            Int32 rowBase = _rowBase;
            Int16 colBase = _colBase;
            Byte oldData = _dataType;

            if (vertical)
                InitDataV2D(valuesWrapper, valuesWrapper is RangeDataWrapperCells, true);
            else
                InitDataH2D(valuesWrapper,valuesWrapper is RangeDataWrapperCells);
            valuesWrapper.IsIdle = true;
            // Code 5 from init: everything is restored and null is returned.
            if (_dataType == 5)
            {
                _dataType = oldData;
                _data = oldDatasObj;
                _rowBase = rowBase;
                _colBase = colBase;
                return null;
            }
            // Code 6: the strip is treated as empty. Bases are restored before ExtendAreaWithEmpty
            // so that the start-side shift applies to the old base.
            if (_dataType == 6)
            {
                _rowBase = rowBase;
                _colBase = colBase;
                ExtendAreaWithEmpty(count, !vertical);
                _dataType = oldData;
                _data = oldDatasObj;
                return this;
            }
            // hasDEP decides at the end whether the merge is handed to a new wrapper.
            Boolean hasDEP = relInfo.Cache.HasVariableCells && HasFormula;

            // Both sides are now in the Object[] layout: [0] arrays, [1] offsets or null, [2]
            // length value, [3] flags.
            Object[] newDatasObj = (Object[])_data;
            IFormulaArray1DWrapper[] oldArr = ((IFormulaArray1DWrapper[])oldDatasObj[0]);
            Int32[] offsets = (Int32[])oldDatasObj[1];
            IFormulaArray1DWrapper[] newArr = (IFormulaArray1DWrapper[])newDatasObj[0];
            Int32[] newOffsets = (Int32[])newDatasObj[1];

            // Negative count puts the strip before the area, so new arrays come first and old
            // arrays last. The cross base stays the strip's, because the extended area starts
            // where the strip starts.
            if (count < 0)
            {
                IFormulaArray1DWrapper[] tmpNewArr;
                Int32[] tmpOffsets=null;
                if (vertical)
                {
                    // With bases measured from each area's start, old slot 0 lands at colBase -
                    // count - _colBase. Example: count -2, _colBase 0, colBase 1 and 3 old arrays
                    // give 6 slots, with old arrays at 3..5 and slot 2 null when the strip has 2
                    // arrays.
                    tmpNewArr = new IFormulaArray1DWrapper[-count - _colBase + colBase + oldArr.Length];
                    // Along the arrays both blocks share StartRow, so their row bases compare
                    // directly. The smaller base becomes the merged base, and the other side's
                    // offsets grow by the difference. Example: new _rowBase 4 and old 1 add 3 to
                    // the new offsets and set _rowBase to 1.
                    if (_rowBase > rowBase)
                    {
                        tmpOffsets = new Int32[tmpNewArr.Length];
                        if (newOffsets != null)
                        {
                            Int32 l = _rowBase - rowBase;
                            // The strip's own offset array is changed in place before it is
                            // copied.
                            for (Int32 i = 0; i < newOffsets.Length; i++)
                            {
                                newOffsets[i] += l;
                            }
                            Array.Copy(newOffsets,0,tmpOffsets,0,newOffsets.Length);
                        }
                        else
                        {
                            // The strip had no offsets, so each of its slots gets the full
                            // difference.
                            PalArrayUtil.Fill(tmpOffsets,0,newArr.Length,_rowBase-rowBase);
                        }
                        if (offsets!=null)
                            Array.Copy(offsets,0,tmpOffsets,tmpOffsets.Length-offsets.Length,offsets.Length);
                        _rowBase = rowBase;
                    }
                    else if (_rowBase < rowBase)
                    {
                        tmpOffsets=new Int32[tmpNewArr.Length];
                        if (newOffsets != null) Array.Copy(newOffsets, 0, tmpOffsets, 0, newOffsets.Length);
                        if (offsets != null)
                        {
                            Int32 l = rowBase - _rowBase;
                            Int32 o = tmpOffsets.Length - offsets.Length;
                            for (Int32 i = 0; i < offsets.Length; i++)
                            {
                                tmpOffsets[o + i] = offsets[i] + l;
                            }
                        }
                        else
                        {
                            // The old data had no offsets, so its tail slots get the full
                            // difference.
                            PalArrayUtil.Fill(tmpOffsets, tmpOffsets.Length - oldArr.Length, tmpOffsets.Length, rowBase - _rowBase);
                        }
                    }
                    else if (newOffsets != null)
                    {
                        // Equal bases: offsets are copied unchanged. If neither side has any,
                        // tmpOffsets stays null.
                        tmpOffsets = new Int32[tmpNewArr.Length];
                        Array.Copy(newOffsets, 0, tmpOffsets, 0, newOffsets.Length);
                        if (offsets != null) Array.Copy(offsets, 0, tmpOffsets, tmpOffsets.Length - offsets.Length, offsets.Length);
                    }
                    else if (offsets != null)
                    {
                        tmpOffsets = new Int32[tmpNewArr.Length];
                        Array.Copy(offsets, 0, tmpOffsets, tmpOffsets.Length - offsets.Length, offsets.Length);
                    }
                }
                else
                {
                    // Rows as arrays: same layout as the vertical branch, with rows and columns
                    // swapped.
                    tmpNewArr = new IFormulaArray1DWrapper[ -count- _rowBase + rowBase + oldArr.Length];
                    if (_colBase > colBase)
                    {
                        tmpOffsets = new Int32[tmpNewArr.Length];
                        if (newOffsets != null)
                        {
                            Int32 l = _colBase - colBase;
                            for (Int32 i = 0; i < newOffsets.Length; i++)
                            {
                                newOffsets[i] += l;
                            }
                            Array.Copy(newOffsets, 0, tmpOffsets, 0, newOffsets.Length);
                        }
                        else
                        {
                            PalArrayUtil.Fill(tmpOffsets, 0, newArr.Length, _colBase - colBase);
                        }
                        if (offsets != null) Array.Copy(offsets, 0, tmpOffsets, tmpOffsets.Length - offsets.Length, offsets.Length);
                        _colBase = colBase;
                    }
                    else if (_colBase < colBase)
                    {
                        tmpOffsets = new Int32[tmpNewArr.Length];
                        if (newOffsets != null) Array.Copy(newOffsets, 0, tmpOffsets, 0, newOffsets.Length);
                        if (offsets != null)
                        {
                            Int32 l = colBase - _colBase;
                            Int32 o = tmpOffsets.Length - offsets.Length;
                            for (Int32 i = 0; i < offsets.Length; i++)
                            {
                                tmpOffsets[o + i] = offsets[i] + l;
                            }
                        }
                        else
                        {
                            PalArrayUtil.Fill(tmpOffsets, tmpOffsets.Length - oldArr.Length, tmpOffsets.Length, colBase - _colBase);
                        }
                    }
                    else if (newOffsets != null)
                    {
                        tmpOffsets = new Int32[tmpNewArr.Length];
                        Array.Copy(newOffsets, 0, tmpOffsets, 0, newOffsets.Length);
                        if (offsets != null) Array.Copy(offsets, 0, tmpOffsets, tmpOffsets.Length - offsets.Length, offsets.Length);
                    }
                    else if (offsets != null)
                    {
                        tmpOffsets = new Int32[tmpNewArr.Length];
                        Array.Copy(offsets, 0, tmpOffsets, tmpOffsets.Length - offsets.Length, offsets.Length);
                    }
                }
                // New arrays fill from slot 0 and old arrays the last slots.
                Array.Copy(newArr,0,tmpNewArr,0,newArr.Length);
                Array.Copy(oldArr,0,tmpNewArr,tmpNewArr.Length-oldArr.Length,oldArr.Length);
                // The length value is the larger of the two, since arrays do not grow in their own
                // direction here. BuildFmlType2D2D runs inside the initializer, before _data is
                // replaced, so it still reads the strip's flags and code. Old flags go to the tail
                // slots and new flags to slot 0.
                _data = new Object[] {tmpNewArr, tmpOffsets,
                        Math.Max((Int32) newDatasObj[2], (Int32) oldDatasObj[2]),
                        BuildFmlType2D2D(oldData, tmpNewArr.Length, tmpNewArr.Length - oldArr.Length, (BoolArray)oldDatasObj[3], 0, vertical)};
            }
            else
            {
                // Positive count puts the strip after the area, so old arrays come first and new
                // arrays last. The merged cross base becomes the old one.
                IFormulaArray1DWrapper[] tmpNewArr;
                Int32[] tmpOffsets =null;
                if (vertical)
                {
                    // The strip's first array lands at Width + _colBase - colBase. Example: Width
                    // 4, colBase 1, _colBase 0 and 2 new arrays give 5 slots, with new arrays at
                    // 3..4.
                    tmpNewArr = new IFormulaArray1DWrapper[RangeArea.Width - colBase + _colBase + newArr.Length];
                    if (_rowBase > rowBase)
                    {
                        tmpOffsets = new Int32[tmpNewArr.Length];
                        if (newOffsets != null)
                        {
                            Int32 l = _rowBase - rowBase;
                            for (Int32 i = 0; i < newOffsets.Length; i++)
                            {
                                newOffsets[i] += l;
                            }
                            // The strip's offsets go into the tail slots, matching where its
                            // arrays are copied.
                            Array.Copy(newOffsets,0,tmpOffsets,tmpOffsets.Length-newArr.Length,newOffsets.Length);
                        }
                        else
                        {
                            PalArrayUtil.Fill(tmpOffsets,tmpOffsets.Length-newArr.Length,tmpOffsets.Length,_rowBase-rowBase);
                        }
                        if (offsets!=null)
                            Array.Copy(offsets,0,tmpOffsets,0,offsets.Length);
                        _rowBase = rowBase;
                    }
                    else if (_rowBase < rowBase)
                    {
                        tmpOffsets = new Int32[tmpNewArr.Length];
                        if (newOffsets != null) Array.Copy(newOffsets, 0, tmpOffsets, tmpOffsets.Length - newArr.Length, newOffsets.Length);
                        if (offsets != null)
                        {
                            Int32 l = rowBase - _rowBase;
                            for (Int32 i = 0; i < offsets.Length; i++)
                            {
                                tmpOffsets[i] = offsets[i] + l;
                            }
                        }
                        else
                        {
                            PalArrayUtil.Fill(tmpOffsets, 0, oldArr.Length, rowBase - _rowBase);
                        }
                    }
                    else if (newOffsets != null)
                    {
                        tmpOffsets = new Int32[tmpNewArr.Length];
                        Array.Copy(newOffsets, 0, tmpOffsets, tmpOffsets.Length - newArr.Length, newOffsets.Length);
                        if (offsets != null) Array.Copy(offsets, 0, tmpOffsets, 0, offsets.Length);
                    }
                    else if (offsets != null)
                    {
                        tmpOffsets = new Int32[tmpNewArr.Length];
                        Array.Copy(offsets, 0, tmpOffsets, 0, offsets.Length);
                    }
                    // The merged cross base is the old one, because the extended area starts where
                    // the old area starts.
                    _colBase = colBase;
                }
                else
                {
                    // Rows as arrays: mirror of the vertical branch, using Height and the row base
                    // across.
                    tmpNewArr = new IFormulaArray1DWrapper[RangeArea.Height - rowBase + _rowBase + newArr.Length];
                    if (_colBase > colBase)
                    {
                        tmpOffsets = new Int32[tmpNewArr.Length];
                        if (newOffsets != null)
                        {
                            Int32 l = _colBase - colBase;
                            for (Int32 i = 0; i < newOffsets.Length; i++)
                            {
                                newOffsets[i] += l;
                            }
                            Array.Copy(newOffsets, 0, tmpOffsets, tmpOffsets.Length - newArr.Length, newOffsets.Length);
                        }
                        else
                        {
                            PalArrayUtil.Fill(tmpOffsets, tmpOffsets.Length - newArr.Length, tmpOffsets.Length, _colBase - colBase);
                        }
                        if (offsets != null)
                            Array.Copy(offsets, 0, tmpOffsets, 0, offsets.Length);
                        _colBase = colBase;
                    }
                    else if (_colBase < colBase)
                    {
                        tmpOffsets = new Int32[tmpNewArr.Length];
                        if (newOffsets != null) Array.Copy(newOffsets, 0, tmpOffsets, tmpOffsets.Length - newArr.Length, newOffsets.Length);
                        if (offsets != null)
                        {
                            Int32 l = colBase - _colBase;
                            for (Int32 i = 0; i < offsets.Length; i++)
                            {
                                tmpOffsets[i] = offsets[i] + l;
                            }
                        }
                        else
                        {
                            PalArrayUtil.Fill(tmpOffsets, 0, oldArr.Length, colBase - _colBase);
                        }
                    }
                    else if (newOffsets != null)
                    {
                        tmpOffsets = new Int32[tmpNewArr.Length];
                        Array.Copy(newOffsets, 0, tmpOffsets, tmpOffsets.Length - newArr.Length, newOffsets.Length);
                        if (offsets != null) Array.Copy(offsets, 0, tmpOffsets, 0, offsets.Length);
                    }
                    else if (offsets != null)
                    {
                        tmpOffsets = new Int32[tmpNewArr.Length];
                        Array.Copy(offsets, 0, tmpOffsets, 0, offsets.Length);
                    }
                    _rowBase = rowBase;
                }
                // Old arrays go from slot 0 and new arrays into the last slots.
                Array.Copy(oldArr, 0, tmpNewArr, 0, oldArr.Length);
                Array.Copy(newArr, 0, tmpNewArr, tmpNewArr.Length-newArr.Length, newArr.Length);
                _data = new Object[] { tmpNewArr, tmpOffsets, 
                    Math.Max( (Int32)newDatasObj[2],(Int32)oldDatasObj[2]), 
                    BuildFmlType2D2D(oldData, tmpNewArr.Length, 0,  (BoolArray)oldDatasObj[3], tmpNewArr.Length - newArr.Length, vertical) };
            }
            // The new wrapper is built while this one still holds the merged state. This wrapper
            // then gets back its old data, code and bases, and its area is left unchanged.
            if (hasDEP)
            {
                CachedAreaWrapper newArea = new CachedAreaWrapper(this, GetExtendedArea(count, !vertical));
                _dataType = oldData;
                _data = oldDatasObj;
                _rowBase = rowBase;
                _colBase = colBase;
                return newArea;
            }
            else
            {
                // Without dependencies, the merge stays in this wrapper and RangeArea grows across
                // the arrays.
                ExtendArea(count, !vertical);
            }
            return this;
        }

        /// <summary>
        /// 返回新区域
        /// </summary>
        private CachedAreaWrapper Extend2D(FormulaCalcRelInfo relInfo, Int32 count)
        {
            // Adds count rows (arrays run down columns) or count columns in the arrays' own
            // direction. Each merged slot joins its old and new arrays end to end, and any gap is
            // padded with _defaultValue. Return values match AppendParallelTo2D: this, a new
            // wrapper when hasDEP holds, or null for code 5.
            IRangeDataWrapperFormulaNode valuesWrapper;
            Boolean vertical;
            if ((_dataType & 15) == 4)
            {
                vertical = true;
                valuesWrapper = CreateCellsWrapper(relInfo, GetAppendArea(count, true));
            }
            else
            {
                vertical = false;
                valuesWrapper = CreateCellsWrapper(relInfo, GetAppendArea(count, false));
            }
            // The strip holds nothing, so the area grows over empty cells and no data is read.
            if (valuesWrapper.MinEnumerableRowIndex < 0)
            {
                //后面的还是空区域，直接
                valuesWrapper.IsIdle = true;
                ExtendAreaWithEmpty(count, vertical);
                return this;
            }
            valuesWrapper.ResetIterator();
            // Same save and restore around the init call as in AppendParallelTo2D.
            Object[] oldDatasObj = (Object[])_data;
            Int32 rowBase = _rowBase;
            Int16 colBase = _colBase;
            Byte oldData = _dataType;

            if (vertical)
                InitDataV2D(valuesWrapper, valuesWrapper is RangeDataWrapperCells, true);
            else
                InitDataH2D(valuesWrapper, valuesWrapper is RangeDataWrapperCells);
            valuesWrapper.IsIdle = true;
            if (_dataType == 5)
            {
                _dataType = oldData;
                _data = oldDatasObj;
                _rowBase = rowBase;
                _colBase = colBase;
                return null;
            }
            if (_dataType == 6)
            {
                _rowBase = rowBase;
                _colBase = colBase;
                ExtendAreaWithEmpty(count, vertical);
                _dataType = oldData;
                _data = oldDatasObj;
                return this;
            }
            Boolean hasDEP = relInfo.Cache.HasVariableCells && HasFormula;

            // isCur2D is true when the strip's code has two-half flags (36 vertical, 35
            // horizontal); isCur1D is true when the old data's code has them.
            Boolean isCur2D;
            Boolean isCur1D;
            Int32[] conOffsets = null;
            Int32 minOri;
            Int32 maxOri;
            Int32 minNew;
            Int32 maxNew;
            Int32 minR;
            // minOri/minNew are the cross bases (columns when vertical) and maxOri/maxNew are the
            // bases along the arrays. minR, the smaller cross base, maps to slot 0 and becomes the
            // merged cross base.
            if (vertical)
            {
                minOri = colBase;
                minNew = _colBase;
                maxOri = rowBase;
                maxNew = _rowBase;
                if (minOri < minNew)
                {
                    minR = minOri;
                    _colBase = colBase;
                }
                else
                    minR = minNew;
                // The merged code keeps two-half flags if either side has them. Otherwise the
                // one-half code (20 or 19) is kept from whichever side has it, and the strip's
                // code is used when neither does.
                if (_dataType == 36)
                {
                    isCur2D = true;
                    isCur1D = (oldData == 36);
                }
                else
                {
                    isCur2D = false;
                    if (oldData == 36)
                    {
                        isCur1D = true;
                        _dataType = 36;
                    }
                    else
                    {
                        isCur1D = false;
                        if (oldData == 20)
                            _dataType = 20;
                    }
                }
            }
            else
            {
                minOri = rowBase;
                minNew = _rowBase;
                maxOri = colBase;
                maxNew = _colBase;
                if (minOri < minNew)
                {
                    minR = minOri;
                    _rowBase = rowBase;
                }
                else
                    minR = minNew;
                if (_dataType == 35)
                {
                    isCur2D = true;
                    isCur1D = (oldData == 35);
                }
                else
                {
                    isCur2D = false;
                    if (oldData == 35)
                    {
                        isCur1D = true;
                        _dataType = 35;
                    }
                    else
                    {
                        isCur1D = false;
                        if (oldData == 19)
                            _dataType = 19;
                    }
                }
            }

            Object[] oldObj = oldDatasObj;
            IFormulaArray1DWrapper[] oldW = (IFormulaArray1DWrapper[])oldObj[0];
            Int32[] oldOffsets = (Int32[])oldObj[1];
            BoolArray oldF = (BoolArray)oldObj[3];


            Object[] newObj = (Object[])_data;
            IFormulaArray1DWrapper[] newW = (IFormulaArray1DWrapper[])newObj[0];
            Int32[] newOffsets = (Int32[])newObj[1];
            BoolArray newF = (BoolArray)newObj[3];

            // Slots run from minR to the further end of the two blocks. Example: old base 1 with 3
            // arrays and new base 0 with 2 give max(4, 2) - 0 = 4 slots.
            IFormulaArray1DWrapper[] tmpW = new IFormulaArray1DWrapper[Math.Max(minOri + oldW.Length, minNew + newW.Length) - minR];
            BoolArray newFlags=null;
            // Flags have two halves if either side has them, one half if any side has flags, and
            // are null otherwise.
            if (isCur2D || isCur1D)
            {
                newFlags = BoolArray.CreateBoolArray(tmpW.Length << 1);
            }
            else if (newF != null || oldF != null)
            {
                newFlags = BoolArray.CreateBoolArray(tmpW.Length);
            }
            Int32 tmpMaxLen;
            // Negative count puts strip rows before area rows, so in each slot the new array comes
            // first and the old array is joined after it. The merged base along the arrays stays
            // maxNew.
            if (count < 0)
            {
                // Allocation is skipped only when the strip has no offsets and its slots reach
                // past every old slot. The old-only path below allocates lazily if it is still
                // needed.
                if (!(minNew <= minOri && newOffsets == null) ||
                    minOri + oldW.Length > minNew + newW.Length)
                {
                    conOffsets = new Int32[tmpW.Length];
                }
                // The length value is the old value plus the added rows; for example, 10 with
                // count -3 gives 13.
                tmpMaxLen = (Int32)oldObj[2] - count;
                for (Int32 i = 0; i < tmpW.Length; i++)
                {
                    // ni and oi map merged slot i back to each block's own slots.
                    Int32 ni = i + minR - minNew;
                    if (ni > -1 && ni < newW.Length)
                    {
                        IFormulaArray1DWrapper newArr = newW[ni];
                        if (newArr != null && newArr.Length > 0)
                        {
                            Int32 len;
                            if (newOffsets != null)
                            {
                                len = newOffsets[ni];
                                // The merged base equals the strip's base, so the new offset is
                                // kept unchanged. len then becomes the array's start measured from
                                // the strip's start.
                                conOffsets[i] = len;
                                len += maxNew;
                            }
                            else
                            {
                                len = maxNew;
                            }
                            Int32 oi = i + minR - minOri;
                            if (oi > -1 && oi < oldW.Length && oldW[oi] != null)
                            {
                                IFormulaArray1DWrapper oldArr = oldW[oi];
                                // This gives the gap from the new array's start to the old array's
                                // start. The old array starts maxOri - count (plus its offset)
                                // from the strip's start. Example: maxNew 0, maxOri 1 and count -3
                                // put the old array at 4, so a new array of length 2 is padded to
                                // 4.
                                len = maxOri - count - len;
                                if (oldOffsets != null)
                                {
                                    len += oldOffsets[oi];
                                }
                                if (newArr.Length < len)
                                {
                                    newArr = newArr.Splice(0, newArr.Length, _defaultValue, len - newArr.Length, true);
                                }
                                tmpW[i] = newArr.Splice(0, newArr.Length, oldArr, 0, oldArr.Length, true);
                                // Flag merge rule: a lower-half bit comes only from a lower-half
                                // source bit; upper bits and one-half bits from either side go to
                                // the upper half. When neither side has two halves, either side's
                                // bit sets the slot.
                                if (isCur1D)
                                {
                                    if (oldF[oi])
                                    {
                                        newFlags[i] = true; newFlags[i + tmpW.Length] = true;
                                    }
                                    else if (isCur2D)
                                    {
                                        if (newF[ni])
                                        {
                                            newFlags[i] = true; newFlags[i + tmpW.Length] = true;
                                        }
                                        else if (newF[ni + newW.Length] || oldF[oi + oldW.Length])
                                            newFlags[i + tmpW.Length] = true;
                                    }
                                    else if (oldF[oi + oldW.Length] || newF != null && newF[ni]) newFlags[i + tmpW.Length] = true;

                                }
                                else if (isCur2D)
                                {
                                    if (newF[ni])
                                    {
                                        newFlags[i] = true; newFlags[i + tmpW.Length] = true;
                                    }
                                    else if (newF[ni + newW.Length] || oldF != null && oldF[oi]) newFlags[i + tmpW.Length] = true;
                                }
                                else if ((oldF != null && oldF[oi]) || (newF != null && newF[ni])) newFlags[i] = true;
                            }
                            else
                            {
                                // Only the strip has an array in this slot, so it is used as is
                                // with the offset already stored.
                                tmpW[i] = newArr;
                                if (isCur2D)
                                {
                                    if (newF[ni])
                                    {
                                        newFlags[i] = true; newFlags[i + tmpW.Length] = true;
                                    }
                                    else if (newF[ni + newW.Length]) newFlags[i + tmpW.Length] = true;
                                }
                                else if (newF != null && newF[ni]) newFlags[isCur1D ? i + tmpW.Length : i] = true;

                            }
                            continue;
                        }
                    }
                    // A slot without a non-empty new array uses the old array alone.
                    Int32 oi1 = i + minR - minOri;
                    if (oi1 < 0 || oi1 >= oldW.Length || oldW[oi1] == null || oldW[oi1].Length < 1) continue;
                    tmpW[i] = oldW[oi1];
                    if (isCur1D)
                    {
                        if (oldF[oi1])
                        {
                            newFlags[i] = true; newFlags[i + tmpW.Length] = true;
                        }
                        else if (oldF[oi1 + oldW.Length]) newFlags[i + tmpW.Length] = true;
                    }
                    else if (oldF != null && oldF[oi1]) newFlags[isCur2D ? i + tmpW.Length : i] = true;
                    if (conOffsets == null) conOffsets = new Int32[tmpW.Length];
                    // The old array's offset from merged base maxNew is maxOri - count - maxNew
                    // plus its own offset. Example: maxOri 1, count -3 and maxNew 0 give 4.
                    conOffsets[i] = maxOri - count - maxNew + (oldOffsets == null ? 0 : oldOffsets[oi1]);
                }
            }
            else
            {
                // Positive count puts the strip after the area, so in each slot the old array
                // comes first and the new array is appended. Allocation is skipped only when the
                // old data has no offsets and its slots reach past every new slot.
                if (!(minNew >= minOri && oldOffsets == null) ||
                    minOri + oldW.Length < minNew + newW.Length)
                {
                    conOffsets = new Int32[tmpW.Length];
                }
                Int32 maxR;
                if (vertical)
                {
                    maxR = RangeArea.Height;
                    _rowBase = rowBase;
                }
                else
                {
                    maxR = RangeArea.Width;
                    _colBase = colBase;
                }
                // The length value is the old area's extent plus the strip's value; for example,
                // Height 5 and 3 give 8. The merged base along the arrays is reset to the old one.
                tmpMaxLen = maxR + (Int32)newObj[2];
                for (Int32 i = 0; i < tmpW.Length; i++)
                {
                    Int32 oi = i + minR - minOri;
                    if (oi > -1 && oi < oldW.Length)
                    {
                        Int32 len;
                        if (oldOffsets != null)
                        {
                            len = oldOffsets[oi];
                            // The merged base equals the old base, so the old offset is kept
                            // unchanged.
                            conOffsets[i] = len;
                            len += maxOri;
                        }
                        else
                        {
                            len = maxOri;
                        }
                        IFormulaArray1DWrapper oldArr = oldW[oi];
                        if (oldArr != null && oldArr.Length > 0)
                        {
                            Int32 ni = i + minR - minNew;
                            if (ni > -1 && ni < newW.Length && newW[ni] != null)
                            {
                                // This gives the gap from the old array's start to the new array's
                                // start, which is maxR + maxNew (plus its offset) from the old
                                // area's start. Example: maxR 5, maxOri 1 and maxNew 0 pad an old
                                // array to length 4.
                                len = maxR - len + maxNew;
                                if (newOffsets != null)
                                {
                                    len += newOffsets[ni];
                                }
                                IFormulaArray1DWrapper newArr = newW[ni];
                                if (oldArr.Length < len)
                                {
                                    oldArr = oldArr.Splice(0, oldArr.Length, _defaultValue, len - oldArr.Length, true);
                                }
                                tmpW[i] = oldArr.Splice(0, oldArr.Length, newArr, 0, newArr.Length, true);
                                if (isCur1D)
                                {
                                    if (oldF[oi])
                                    {
                                        newFlags[i] = true; newFlags[i + tmpW.Length] = true;
                                    }
                                    else if (isCur2D)
                                    {
                                        if (newF[ni])
                                        {
                                            newFlags[i] = true; newFlags[i + tmpW.Length] = true;
                                        }
                                        else if (newF[ni + newW.Length] || oldF[oi + oldW.Length]) newFlags[i + tmpW.Length] = true;
                                    }
                                    else if (oldF[oi + oldW.Length] || newF != null && newF[ni]) newFlags[i + tmpW.Length] = true;

                                }
                                else if (isCur2D)
                                {
                                    if (newF[ni])
                                    {
                                        newFlags[i] = true; newFlags[i + tmpW.Length] = true;
                                    }
                                    else if (newF[ni + newW.Length] || oldF != null && oldF[oi]) newFlags[i + tmpW.Length] = true;
                                }
                                else if ((oldF != null && oldF[oi]) || (newF != null && newF[ni])) newFlags[i] = true;
                            }
                            else
                            {
                                // Only the old data has an array in this slot, so it is kept as
                                // is.
                                tmpW[i] = oldArr;
                                if (isCur1D)
                                {
                                    if (oldF[oi])
                                    {
                                        newFlags[i] = true; newFlags[i + tmpW.Length] = true;
                                    }
                                    else if (oldF[oi + oldW.Length]) newFlags[i + tmpW.Length] = true;
                                }
                                else if (oldF != null && oldF[oi]) newFlags[isCur2D ? i + tmpW.Length : i] = true;

                            }
                            continue;
                        }
                    }
                    // A slot without a non-empty old array uses the strip's array alone. Its
                    // offset from maxOri is maxR - maxOri + maxNew plus its own offset; for
                    // example, 5, 1 and 0 give 4.
                    Int32 ni1 = i + minR - minNew;
                    if (ni1 < 0 || ni1 >= newW.Length || newW[ni1] == null || newW[ni1].Length < 1) continue;
                    tmpW[i] = newW[ni1];
                    if (isCur2D)
                    {
                        if (newF[ni1]) { newFlags[i] = true; newFlags[i + tmpW.Length] = true; }
                        else if (newF[ni1 + newW.Length]) newFlags[i + tmpW.Length] = true;
                    }
                    else if (newF != null && newF[ni1]) newFlags[isCur1D ? i + tmpW.Length : i] = true;
                    if (conOffsets == null) conOffsets = new Int32[tmpW.Length];
                    conOffsets[i] = maxR - maxOri + maxNew + (newOffsets == null ? 0 : newOffsets[ni1]);
                }
            }
            // The merged layout replaces _data, and _dataType was already set above.
            _data = new Object[] { tmpW, conOffsets, tmpMaxLen, newFlags };
            // Same handoff as in AppendParallelTo2D: build the new wrapper from the merged state,
            // then restore this one.
            if (hasDEP)
            {
                CachedAreaWrapper newWrapper = new CachedAreaWrapper(this, GetExtendedArea(count, vertical));
                _dataType = oldData;
                _data = oldDatasObj;
                _rowBase = rowBase;
                _colBase = colBase;
                return newWrapper;
            }
            else
            {
                ExtendArea(count, vertical);
            }
            return this;
        }

    }
}
