/*
 * Breaks up a shared formula into smaller shared formulas or into ordinary per-cell formulas. In a
 * shared formula, every cell points back to one header cell that holds the common expression.
 * First the token visitor passes over the header's expression with this handler. That pass records
 * the byte offset of each relative reference token in mRefPositions. When the handler is built for
 * an insert or delete, the same pass also lets SplitRefData cut the formula range wherever such a
 * reference meets the shifted region. SplitToAreas then walks each resulting area row by row:
 * UpdateHeader tries to give the area its own header, and otherwise ToNormalFormula gives each
 * matching cell its own copy of the expression, with relative references resolved for that cell.
 * An area keeps a shared formula only when it has at least ShareCountLimit matching cells and is
 * not flagged to become ordinary formulas.
 */
using Aspose.Cells.CellsSs;

using System;
using Aspose.Cells.Collections;

namespace Aspose.Cells.FormulaModel
{

    /// <summary>
    /// Passed to FormulaTokenVisitor.Visit as the handler, so the Process overrides below run for
    /// reference tokens of the header's expression. mRefPositions is filled by that visit, so
    /// SplitToAreas must only run after it.
    /// </summary>
    internal class FormulaTokenSplitSharedFormula : AbstractSkipTokenHandler
    {
        /// <summary>
        /// This value is both the threshold and the initial capacity. An area of exactly 4 cells is
        /// tried as a shared formula in SplitToAreas unless its force flag is set. That is why
        /// HeaderToNormal and the Separate helpers flag such areas.
        /// </summary>
        private const int ShareCountLimit = 4;  //共享公式中子分支中的若干范围数值总和（不包含表头）少于该值，则会拆分为普通公式

        /// <summary>
        /// Null only for instances made by the private constructor. The instance Split,
        /// ResetForSplit and SplitData access all go through it, so they belong to the two
        /// non-private constructors.
        /// </summary>
        private readonly SplitData mSplitData;  //拆分满足条件的共享公式
        /// <summary>
        /// When false, the Process overrides only collect positions and never touch SplitRefData.
        /// That reference data is null in every case where this flag is false.
        /// </summary>
        private readonly bool mCheckReference;  //是否检查引用

        //以下为在下面范围单元格列表中拆分共享公式所使用的变量。
        private readonly IntArrayList mRefPositions = new IntArrayList(ShareCountLimit);  //每个引用 和 范围引用的起始位置。
        /// <summary>
        /// Set by the static helpers or by ResetForSplit. SplitToAreas needs it to walk the cells
        /// and to reach the formula pool.
        /// </summary>
        private Cells mCells;

        /**
         * 拆共享公式
         * @param visitor Token获取处理对象
         * @param shiftSheet 插入/删除位置所在的Sheet
         * @param shiftRange 插入/删除区域 引用格式：如果插入/删除单元格 则宽高都为1的范围；
         * @param shiftVertical 插入/删除种类
         * @param initSplits 初始拆分 引用格式：同表头
         */
        internal FormulaTokenSplitSharedFormula(FormulaTokenVisitor visitor,
                            Worksheet shiftSheet, CellArea shiftRange, bool shiftVertical, CellArea[] initSplits)
        : base(visitor)
        {
            // Builds reference data for the shifted sheet, so that references which meet the
            // shifted region can cut the range during the visit.
            mSplitData = new SplitData(shiftSheet, shiftRange, shiftVertical, initSplits);
            mCheckReference = true;
        }

        /**
         * 拆共享公式
         * @param visitor Token获取处理对象
         * @param initSplits 初始拆分 引用格式：同表头
         */
        internal FormulaTokenSplitSharedFormula(FormulaTokenVisitor visitor, CellArea[] initSplits)
        : base(visitor)
        {
            // No reference data is made here. Cuts come only from initSplits, and SplitData.Reset
            // applies them only after mSameSheet has been set through ResetForSplit.
            mSplitData = new SplitData(initSplits);
            mCheckReference = false;
        }

        /**
         * 将共享公式拆分成普通公式
         * @param visitor Token获取处理对象
         */
        private FormulaTokenSplitSharedFormula(FormulaTokenVisitor visitor)
            : base(visitor)
        {
            // This form only gathers reference positions, which are later used to turn cells into
            // ordinary formulas.
            mSplitData = null;
            mCheckReference = false;
        }


        /**
         <ignore/>
         */
        internal static void Split(Cells cells, FormulaCellExp fcHeader, FormulaTokenVisitor visitor, CellArea splitBy)
        {
            // Starts from the whole formula range and cuts it along splitBy. Passing null force
            // flags means every piece of 4 or more cells is tried as a shared formula.
            CellAreaCollection splitAreas = new CellAreaCollection(ShareCountLimit);
            splitAreas.Add(fcHeader.FormulaRange);
            splitAreas.SplitBy(splitBy.StartRow, splitBy.StartColumn, splitBy.EndRow, splitBy.EndColumn, null);
            FormulaTokenSplitSharedFormula.Split(cells, fcHeader, visitor, splitAreas, null);
        }

        /**
         * 将共享公式拆分成普通公式
         * @param cells 所在的Cells对象
         * @param fcHeader 公式表头
         * @param visitor Token获取处理对象
         */
        internal static void AllToNormal(Cells cells, FormulaCellExp fcHeader, FormulaTokenVisitor visitor)
        {
            FormulaTokenSplitSharedFormula h2n = new FormulaTokenSplitSharedFormula(visitor);
            h2n.mCells = cells;
            // Positions are taken from ExpFormula. ToNormalFormula later copies this same array
            // into each cell, so the recorded offsets line up with every copy.
            visitor.ResetFormula(fcHeader.ExpFormula, 0, -1);
            visitor.Visit(h2n);

            CellAreaCollection splitAreas = new CellAreaCollection(1);

            splitAreas.Add(fcHeader.FormulaRange);

            // The one area is flagged, so even a range of 4 or more cells becomes ordinary
            // formulas and no new header is created.
            BoolArray forceNormal = BoolArray.CreateBoolArray(1);
            forceNormal[0] = true;

            h2n.SplitToAreas(fcHeader, splitAreas, forceNormal);
        }


        /**
         * 仅拆分共享公式的表头使其变为普通公式，其他的单元格仍然保留共享公式
         * @param cells 所在的Cells对象
         * @param fcHeader 共享公式的表头单元格
         * @param visitor Token获取处理对象
         */
        internal static void HeaderToNormal(Cells cells, FormulaCellExp fcHeader, FormulaTokenVisitor visitor)
        {
            CellArea area = fcHeader.FormulaRange;
            // Example: a single-row range of columns 0 to 9 with the header at column 0 gives the
            // areas [1..9] and the lone header cell. SplitToAreas works from the last area, so the
            // header cell becomes ordinary first, then the nine cells left get a new header at
            // column 1.
            if (area.Count > ShareCountLimit)
            {
                CellAreaCollection splitAreas = new CellAreaCollection(2);
                // The header is trimmed only from a single row or a single column, and only when
                // it sits at one end. Otherwise the area is added unchanged beside the header
                // cell.
                if (area.IsSingleRow)
                {
                    if (area.StartColumn == fcHeader.CellColumn)
                        area.StartColumn++;
                    else if (area.EndColumn == fcHeader.CellColumn)
                        area.EndColumn--;
                }
                else if (area.IsSingleColumn)
                {
                    if (area.StartRow == fcHeader.CellRow)
                        area.StartRow++;
                    else if (area.EndRow == fcHeader.CellRow)
                        area.EndRow--;
                }
                splitAreas.Add(area);
                // The header cell on its own is one cell, which is under the limit, so it always
                // becomes an ordinary formula.
                splitAreas.Add(CellArea.CreateCellArea(fcHeader.CellRow, (int)(fcHeader.CellColumn)));
                FormulaTokenSplitSharedFormula.Split(cells, fcHeader, visitor, splitAreas, null);
            }
            else
            {
                CellAreaCollection splitAreas = new CellAreaCollection(1);
                splitAreas.Add(area);
                // A range of exactly 4 cells would otherwise be tried as shared, so it is flagged.
                // Ranges of fewer cells need no flag, because they fall below the limit anyway.
                // Either way every cell here ends up ordinary.
                if (area.Count == ShareCountLimit)  //只包含1个数值个数小于4的子分支
                {
                    BoolArray forceNormal = BoolArray.CreateBoolArray(1);
                    forceNormal[0] = true;
                    FormulaTokenSplitSharedFormula.Split(cells, fcHeader, visitor, splitAreas, forceNormal);
                }
                else  //区域中数值个数小于4
                    FormulaTokenSplitSharedFormula.Split(cells, fcHeader, visitor, splitAreas, null);
            }

        }


        /**
         * 拆分共享公式
         * @param cells 所在的Cells对象
         * @param fcHeader 共享公式的表头单元格
         * @param visitor Token获取处理对象
         * @param cellRow 共享公式中  将形成特定共享公式的单元格的行位置
         * @param cellColumn 共享公式中  将形成特定共享公式的单元格的列位置
         */
        internal static void Split(Cells cells, FormulaCellExp fcHeader, FormulaTokenVisitor visitor,
                        int cellRow, int cellColumn)
        {
            // Lays out areas so that the row or column strip holding the given cell, or a short
            // piece of it, is flagged to become ordinary formulas. The larger remainders may keep
            // shared formulas.
            CellArea fa = fcHeader.FormulaRange;
            CellAreaCollection splitAreas;
            BoolArray forceNormal = null;
            // Small ranges go through as one unflagged area: 4 cells are tried as shared, fewer
            // become ordinary.
            if (fa.Count <= ShareCountLimit)
            {
                splitAreas = new CellAreaCollection(1);
                splitAreas.Add(fa);
            }
            else if (fa.IsSingleRow)
            {
                splitAreas = new CellAreaCollection(3);
                forceNormal = BoolArray.CreateBoolArray(3);
                SeparateSingleRow(fa, cellColumn, splitAreas, forceNormal);
            }
            else if (fa.IsSingleColumn)
            {
                splitAreas = new CellAreaCollection(3);
                forceNormal = BoolArray.CreateBoolArray(3);
                SeparateSingleColumn(fa, cellRow, splitAreas, forceNormal);
            }
            else if (fa.Width <= ShareCountLimit)
            {
                splitAreas = new CellAreaCollection(3);
                forceNormal = BoolArray.CreateBoolArray(3);
                // For a narrow range, whole rows are kept. Rows above and rows below the given row
                // become their own areas.
                if (fa.StartRow < cellRow)
                    splitAreas.Add(CellArea.CreateCellArea(fa.StartRow, fa.StartColumn, cellRow - 1, fa.EndColumn));
                // splitAreas.Count is the index the next Add receives, so this flags the given row
                // whether or not a band above it was added.
                forceNormal[splitAreas.Count] = true;
                splitAreas.Add(CellArea.CreateCellArea(cellRow, fa.StartColumn, cellRow, fa.EndColumn));
                if (fa.EndRow > cellRow)
                    splitAreas.Add(CellArea.CreateCellArea(cellRow + 1, fa.StartColumn, fa.EndRow, fa.EndColumn));
            }
            else if (fa.Height <= ShareCountLimit)
            {
                splitAreas = new CellAreaCollection(3);
                forceNormal = BoolArray.CreateBoolArray(3);
                if (fa.StartColumn < cellColumn)
                    splitAreas.Add(CellArea.CreateCellArea(fa.StartRow, fa.StartColumn, fa.EndRow, cellColumn - 1));
                forceNormal[splitAreas.Count] = true;
                splitAreas.Add(CellArea.CreateCellArea(fa.StartRow, cellColumn, fa.EndRow, cellColumn));
                if (fa.EndColumn > cellColumn)
                    splitAreas.Add(CellArea.CreateCellArea(fa.StartRow, cellColumn + 1, fa.EndRow, fa.EndColumn));
            }
            else if (fa.StartRow == cellRow)
            {
                // The given cell is in the first row. That row is cut by SeparateSingleRow into up
                // to three areas, and all rows below form one more, which is why the capacity is
                // 4.
                splitAreas = new CellAreaCollection(ShareCountLimit);
                forceNormal = BoolArray.CreateBoolArray(ShareCountLimit);
                SeparateSingleRow(CellArea.CreateCellArea(cellRow, fa.StartColumn, cellRow, fa.EndColumn), cellColumn,
                        splitAreas, forceNormal);
                splitAreas.Add(CellArea.CreateCellArea(cellRow + 1, fa.StartColumn, fa.EndRow, fa.EndColumn));
            }
            else if (fa.EndRow == cellRow)
            {
                // Mirror of the first-row case: the rows above form one area, and the last row is
                // cut after it.
                splitAreas = new CellAreaCollection(ShareCountLimit);
                forceNormal = BoolArray.CreateBoolArray(ShareCountLimit);
                splitAreas.Add(CellArea.CreateCellArea(fa.StartRow, fa.StartColumn, cellRow - 1, fa.EndColumn));
                SeparateSingleRow(CellArea.CreateCellArea(cellRow, fa.StartColumn, cellRow, fa.EndColumn), cellColumn,
                        splitAreas, forceNormal);
            }
            else if (fa.StartColumn == cellColumn)
            {
                // The given cell is in the first column. That column is cut into up to three
                // areas, and the columns to its right form one more.
                splitAreas = new CellAreaCollection(ShareCountLimit);
                forceNormal = BoolArray.CreateBoolArray(ShareCountLimit);
                SeparateSingleColumn(CellArea.CreateCellArea(fa.StartRow, cellColumn, fa.EndRow, cellColumn), cellRow,
                        splitAreas, forceNormal);
                splitAreas.Add(CellArea.CreateCellArea(fa.StartRow, cellColumn + 1, fa.EndRow, fa.EndColumn));
            }
            else if (fa.EndColumn == cellColumn)
            {
                // The given cell is in the last column. The columns to its left come first, then
                // the cut last column.
                splitAreas = new CellAreaCollection(ShareCountLimit);
                forceNormal = BoolArray.CreateBoolArray(ShareCountLimit);
                splitAreas.Add(CellArea.CreateCellArea(fa.StartRow, fa.StartColumn, fa.EndRow, cellColumn - 1));
                SeparateSingleColumn(CellArea.CreateCellArea(fa.StartRow, cellColumn, fa.EndRow, cellColumn), cellRow,
                        splitAreas, forceNormal);
            }
            else
            {
                // Reached only when the range is wider and taller than 4 cells and the cell is on
                // no edge. The layout is the band above, up to three pieces of the given row, and
                // the band below, so at most 5 areas.
                splitAreas = new CellAreaCollection(5);
                forceNormal = BoolArray.CreateBoolArray(5);
                splitAreas.Add(CellArea.CreateCellArea(fa.StartRow, fa.StartColumn, cellRow - 1, fa.EndColumn));
                SeparateSingleRow(CellArea.CreateCellArea(cellRow, fa.StartColumn, cellRow, fa.EndColumn), cellColumn,
                        splitAreas, forceNormal);
                splitAreas.Add(CellArea.CreateCellArea(cellRow + 1, fa.StartColumn, fa.EndRow, fa.EndColumn));
            }

            //以上代码是根据当前公式的范围计算出要得到的拆分结果，下面才开始根据计算出来的拆分结果来拆分。
            FormulaTokenSplitSharedFormula.Split(cells, fcHeader, visitor, splitAreas, forceNormal);
        }

        /**
         * 因为在封装数据的时候会出现保留原有单元格对象的公式表头，并将其他单元格的公式设置为新的公式表头，所以在拆分完公式后应该重新设置一下当前对象。
         */
        internal void ResetForSplit(Worksheet formulaSheet, bool isShiftSheet)
        {
            mCells = formulaSheet.Cells;
            // mSameSheet decides whether SplitData.Reset applies the shift range and initSplits,
            // and whether RefN and AreaN tokens are checked. It must therefore be set before
            // Split.
            mSplitData.mSameSheet = isShiftSheet;
        }

        /**
         * 根据插入/删除区域重新设置当前对象中的值，然后传入表头并获取共享公式中的所有范围引用，再将这些范围引用所代表的单元格区域添加到拆分数据集合中。
         * @param fcHeader 公式表头
         */
        internal void Split(FormulaCellExp fcHeader)
        {
            // mRefPositions is reused across headers, so offsets left from an earlier header are
            // dropped first.
            mRefPositions.Reset();
            // Rebuilds the area list from a new CellArea made from the header's range. This also
            // resets the reference bookkeeping for this header.
            mSplitData.Reset(fcHeader.CellRow, fcHeader.CellColumn, CellArea.CreateCellArea(fcHeader.FormulaRange));
            mVisitor.ResetFormula(fcHeader.ExpFormula, 0, -1);
            // During this visit, OnAddress and OnArea may cut mSplitData further, so the number of
            // areas is known only afterwards.
            mVisitor.Visit(this);
            // A single area means nothing was cut, and the shared formula is left as it is.
            if (mSplitData.Count > 1)
                SplitToAreas(fcHeader, mSplitData, null);
        }

        //拆分指定引用区域。
        private static void Split(Cells cells, FormulaCellExp fcHeader, FormulaTokenVisitor visitor,
                   CellAreaCollection splitAreas, BoolArray flagsForceNormal)
        {
            // A fresh instance per call, so its mRefPositions holds only this header's offsets.
            FormulaTokenSplitSharedFormula h2n = new FormulaTokenSplitSharedFormula(visitor);
            h2n.mCells = cells;
            visitor.ResetFormula(fcHeader.ExpFormula, 0, -1);
            visitor.Visit(h2n);
            h2n.SplitToAreas(fcHeader, splitAreas, flagsForceNormal);
        }

        //将共享公式单元格上表头的其他单元格拆分成新的共享公式或者普通公式。
        private void SplitToAreas(FormulaCellExp fcHeader, CellAreaCollection splitAreas, BoolArray flagsForceNormal)
        {
            // Both cell visitors are built only when first needed. normalFunc is reused for every
            // area that falls back to the original header.
            ToNormalFormula normalFunc = null;
            UpdateHeader updateHeaderFunc = null;
            // forceAll is true when no flags are given. Every area of 4 or more cells is then
            // tried as a shared formula.
            bool forceAll = flagsForceNormal == null;
            for (int i = splitAreas.Count - 1; i > -1; i--)
            {
                CellArea area = splitAreas[i];
                if (area.Count >= ShareCountLimit)
                {
                    //数值个数超过Share公式支持数量则尝试拆分出共享公式
                    //必须通过拆分更新共享公式的表头  或者 强制拆分为普通公式
                    if ((forceAll || !flagsForceNormal[i]))
                    {
                        if (updateHeaderFunc == null)
                            updateHeaderFunc = new UpdateHeader(mVisitor, mCells, fcHeader);
                        updateHeaderFunc.Reset(area);
                        // UpdateHeader counts the cells in the area that still point to fcHeader
                        // and re-points them to the first such cell.
                        mCells.VisitCellByRow(area, area.StartRow, area.StartColumn, updateHeaderFunc, false, false); //遍历area中的单元格 拆为几个共享公式
                        if (updateHeaderFunc.Count >= ShareCountLimit)
                            continue;  //拆分为共享公式成功
                        // Too few cells matched, but a new header object was already made and
                        // those cells now point to it. They must be converted against that new
                        // header, because they no longer carry fcHeader's position.
                        if (updateHeaderFunc.NewHeader != null)
                        {
                            mCells.VisitCellByRow(area, area.StartRow, area.StartColumn,
                                new ToNormalFormula(mCells, mVisitor, mRefPositions, updateHeaderFunc.NewHeader), false, false);
                            continue;
                        }
                    }
                }
                //拆分为普通公式
                if (normalFunc == null)
                    normalFunc = new ToNormalFormula(mCells, mVisitor, mRefPositions, fcHeader);
                // Only cells whose header address matches fcHeader's position are rewritten. Other
                // cells, and cells inside array formulas, are left alone.
                mCells.VisitCellByRow(area, area.StartRow, area.StartColumn, normalFunc, false, false);
            }
        }
        /**
         * <ignore/>
         */
        public override bool ProcessRefN()
        {
            //相对引用格式的处理方式：P295 2.3.1 Cell Addresses
            mRefPositions.Add(mVisitor.TokenPosition);
            //同一个Sheet内插入/删除单元格引发的单元格拆分会遇到
            if (mCheckReference && mSplitData.mSameSheet)
            {
                //只处理行或者列任意一方为相对引用时的情况
                mVisitor.Jump(1);
                // With both 0xC0 bits clear, the data is stepped over and SplitRefData is not
                // consulted. The token position was still recorded above, and ToNormalFormula
                // re-checks these bits before rewriting.
                if ((mVisitor.AddressRelativeFlag & 192) == 0)  //000xxxx
                {
                    mVisitor.Jump(mVisitor.AddressDataSize);
                    return false;
                }

                // OnAddress reads the flags at the current position and then steps back one byte
                // by itself, so it expects to be called just past the token byte.
                mSplitData.mRefData.OnAddress(mVisitor);
            }
            else
                mVisitor.ProcessRefN();

            return false;
        }

        /**
        * <ignore/>
        */
        public override bool ProcessAreaN()
        {
            //相对引用格式的处理方式：P295 2.3.1 Cell Addresses
            mRefPositions.Add(mVisitor.TokenPosition);
            //同一个Sheet内插入/删除单元格引发的单元格拆分会遇到
            if (mCheckReference && mSplitData.mSameSheet)
            {
                //只处理行或者列任意一方为相对引用时的情况
                mVisitor.Jump(1);
                // A range is skipped only when neither of its two ends has a 0xC0 bit set.
                if ((mVisitor.RangeStartRelativeFlag & 192) == 0 && (mVisitor.RangeEndRelativeFlag & 192) == 0)  //0000xxxx
                {
                    mVisitor.Jump(mVisitor.RangeDataSize);
                    return false;
                }

                mSplitData.mRefData.OnArea(mVisitor);
            }
            else
                mVisitor.ProcessAreaN();

            return false;
        }

        /**
        * <ignore/>
        */
        public override bool ProcessRef3D()
        {
            // Three bytes are skipped: the token byte and the two-byte sheet index that is read
            // below at TokenPosition - 2. The address data follows.
            mVisitor.Jump(3);   //ExternSheetIndex
            //只处理行或者列任意一方为相对引用时的情况
            if ((mVisitor.AddressRelativeFlag & 192) == 0)  //000xxxx
            {
                mVisitor.Jump(mVisitor.AddressDataSize);
                return false;
            }

            // Unlike RefN, a 3D reference is recorded only when some relative bit is set, so
            // ToNormalFormula rewrites 3D positions without checking again. TokenPosition - 3 is
            // the token byte.
            mRefPositions.Add(mVisitor.TokenPosition - 3);
            // mCheckReference is tested first because mRefData is null whenever it is false. For
            // 3D tokens, the sheet index takes the place of the mSameSheet test.
            if (mCheckReference && //可以进行引用处理
                mSplitData.mRefData.mShiftRefId == BitConverter.ToUInt16(mVisitor.FormulaData, mVisitor.TokenPosition - 2))  //引用为插入/删除位置所在的Sheet
            {
                mSplitData.mRefData.OnAddress(mVisitor);
            }
            else
                mVisitor.Jump(mVisitor.AddressDataSize);
            return false;
        }

        /**
        * <ignore/>
        */
        public override bool ProcessArea3D()
        {
            // Same layout as the 3D address: token byte, then sheet index, then range data.
            mVisitor.Jump(3);   //ExternSheetIndex
            //只处理行或者列任意一方为相对引用时的情况
            if ((mVisitor.RangeStartRelativeFlag & 192) == 0 && (mVisitor.RangeEndRelativeFlag & 192) == 0)  //0000xxxx
            {
                mVisitor.Jump(mVisitor.RangeDataSize);
                return false;
            }

            // Recorded only when at least one end of the range is relative.
            mRefPositions.Add(mVisitor.TokenPosition - 3);
            if (mCheckReference && //可以进行引用处理
                mSplitData.mRefData.mShiftRefId == BitConverter.ToUInt16(mVisitor.FormulaData, mVisitor.TokenPosition - 2))  //引用为插入/删除位置所在的Sheet
            {
                mSplitData.mRefData.OnArea(mVisitor);
            }
            else
                mVisitor.Jump(mVisitor.RangeDataSize);
            return false;
        }


        //如果当前区域中单元格少于4会拆分出新的共享公式则将拆分区域加入到待拆分区域列表中，后续会一起处理。
        private static void SeparateSingleRow(CellArea ca, int cellColumn, CellAreaCollection splitAreas,
                       BoolArray forceNormal)
        {
            // Examples with columns 0 to 9. cellColumn 2 gives [0..2] flagged and [3..9].
            // cellColumn 7 gives [0..6] and [7..9] flagged. cellColumn 5 gives [0..4], [5] and
            // [6..9].
            if (cellColumn - ca.StartColumn < ShareCountLimit)
            {
                // The piece holding the cell is flagged so it becomes ordinary formulas even when
                // it has 4 or more cells. This includes the case where the whole row is short
                // enough to stay as one piece.
                forceNormal[splitAreas.Count] = true;
                if (ca.EndColumn - cellColumn < ShareCountLimit)
                {
                    splitAreas.Add(ca);
                }
                else
                {
                    int r = ca.StartRow;
                    splitAreas.Add(CellArea.CreateCellArea(r, ca.StartColumn, r, cellColumn));
                    splitAreas.Add(CellArea.CreateCellArea(r, cellColumn + 1, r, ca.EndColumn));
                }
            }
            else if (ca.EndColumn - cellColumn < ShareCountLimit)
            {
                int r = ca.StartRow;
                splitAreas.Add(CellArea.CreateCellArea(r, ca.StartColumn, r, cellColumn - 1));
                forceNormal[splitAreas.Count] = true;
                splitAreas.Add(CellArea.CreateCellArea(r, cellColumn, r, ca.EndColumn));
            }
            else
            {
                int r = ca.StartRow;
                splitAreas.Add(CellArea.CreateCellArea(r, ca.StartColumn, r, cellColumn - 1));
                // The lone cell is not flagged: one cell is under the limit and becomes ordinary
                // anyway. Both sides hold at least 4 cells and may stay shared.
                splitAreas.Add(CellArea.CreateCellArea(r, cellColumn));
                splitAreas.Add(CellArea.CreateCellArea(r, cellColumn + 1, r, ca.EndColumn));
            }
        }

        /// <summary>
        /// Same layout as SeparateSingleRow, with rows in place of columns. Example: rows 10 to 19
        /// with cellRow 12 give [10..12] flagged and [13..19].
        /// </summary>
        private static void SeparateSingleColumn(CellArea ca, int cellRow, CellAreaCollection splitAreas,
                     BoolArray forceNormal)
        {
            if (cellRow - ca.StartRow < ShareCountLimit)
            {
                forceNormal[splitAreas.Count] = true;
                if (ca.EndRow - cellRow < ShareCountLimit)
                {
                    splitAreas.Add(ca);
                }
                else
                {
                    int c = ca.StartColumn;
                    splitAreas.Add(CellArea.CreateCellArea(ca.StartRow, c, cellRow, c));
                    splitAreas.Add(CellArea.CreateCellArea(cellRow + 1, c, ca.EndRow, c));
                }
            }
            else if (ca.EndRow - cellRow < ShareCountLimit)
            {
                int c = ca.StartColumn;
                splitAreas.Add(CellArea.CreateCellArea(ca.StartRow, c, cellRow - 1, c));
                forceNormal[splitAreas.Count] = true;
                splitAreas.Add(CellArea.CreateCellArea(cellRow, c, ca.EndRow, c));
            }
            else
            {
                int c = ca.StartColumn;
                splitAreas.Add(CellArea.CreateCellArea(ca.StartRow, c, cellRow - 1, c));
                splitAreas.Add(CellArea.CreateCellArea(cellRow, c));
                splitAreas.Add(CellArea.CreateCellArea(cellRow + 1, c, ca.EndRow, c));
            }
        }


        ///<summary>
        /// 描述需要拆分的区域列表及相关数据。
        ///</summary>
        private class SplitData : CellAreaCollection
        {
            /// <summary>
            /// Applied in Reset only when mSameSheet is set.
            /// </summary>
            private readonly CellArea[] mInitSplits;  //初始拆分区域
            /// <summary>
            /// Set only through ResetForSplit; its default is false.
            /// </summary>
            internal bool mSameSheet;  //是否插入删除并且拆分是同一个Sheet中的
            /// <summary>
            /// Null when built from initSplits alone.
            /// </summary>
            internal SplitRefData mRefData;

            internal SplitData(CellArea[] initSplits) : base(ShareCountLimit)
            {
                mInitSplits = initSplits;
                mRefData = null;
            }

            internal SplitData(Worksheet shiftSheet, CellArea shiftRange, bool shiftVertical, CellArea[] initSplits)
            : base(ShareCountLimit)
            {
                mInitSplits = initSplits;
                // Is2007Process selects the larger row and column bounds passed to the base
                // splitter as maxRow and maxCol. Otherwise MASK_COLUMN and 255 are passed.
                if (shiftSheet.InnerWorkbook.Is2007Process)
                    mRefData = new SplitRefData(shiftSheet, shiftRange, shiftVertical, this, 1048575, 16383);
                else
                    mRefData = new SplitRefData(shiftSheet, shiftRange, shiftVertical, this, MASK_COLUMN, 255);
            }

            /// <summary>
            /// Declares that areas in this collection may not overlap. SplitBy and Add of the base
            /// collection read this setting.
            /// </summary>
            public override bool AllowOverlap
            {
                get { return false; }
            }


            /// <summary>
            /// The order here matters. The list is first reset to the whole formula range, then cut
            /// by the shift range and by initSplits. Cuts driven by references are added later by
            /// the visit in the instance Split.
            /// </summary>
            internal void Reset(int rowBase, int colBase, CellArea formulaRange)
            {
                Clear(-1);
                Add(formulaRange);
                if (mRefData != null)
                {
                    mRefData.Reset(rowBase, colBase, formulaRange);
                    //插入/删除位置临近的公式中有对插入/删除位置所在区域的引用
                    if (mSameSheet)
                    {
                        // Cuts along the inserted or deleted region itself, when it lies on the
                        // same sheet as the formula.
                        SplitBy(mRefData.mShiftRange.StartRow, mRefData.mShiftRange.StartColumn, mRefData.mShiftRange.EndRow, mRefData.mShiftRange.EndColumn, null);
                    }
                }

                if (mSameSheet && mInitSplits != null)
                {
                    foreach (CellArea ca in mInitSplits)
                        SplitBy(ca.StartRow, ca.StartColumn, ca.EndRow, ca.EndColumn, null);
                }
            }
        }

        ///<summary>
        /// 描述检测是否需要拆分区域列表的相关数据。
        ///</summary>
        private class SplitRefData : SplitterByReferenceInFormula
        {
            /// <summary>
            /// The shifted sheet's index in the extern sheet list. It is compared with the sheet
            /// index stored in 3D reference tokens.
            /// </summary>
            internal readonly int mShiftRefId;
            internal readonly CellArea mShiftRange;
            private readonly bool mShiftVertical;
            /// <summary>
            /// The SplitData that owns this object. Split cuts it directly.
            /// </summary>
            private readonly CellAreaCollection mSplitAreas;

            private int mRowBase;  //当前共享公式表头单元格所在的行位置
            private int mColBase;  //当前共享公式表头单元格所在的列位置
            private CellArea mFormulaRange;  //当前共享公式表头的范围

            //当前共享公式中已经处理过的通过引用拆分所需要的区域。
            private SortedLongList mProcessedAddresses = new SortedLongList(ShareCountLimit);  //处理过可以拆分的引用单元格
            /// <summary>
            /// Distinct ranges already handled under the current header, kept sorted so IndexOf can
            /// return an insertion point.
            /// </summary>
            private SortedAreaCollection mProcessedAreas = new SortedAreaCollection(ShareCountLimit);


            internal SplitRefData(Worksheet shiftSheet, CellArea shiftRange, bool shiftVertical,
                         CellAreaCollection splitAreas, int maxRow, int maxCol)
                : base(maxRow, maxCol)
            {
                mShiftRefId = shiftSheet.Sheets.ExternSheets.FindIndex(shiftSheet.Sheets.InternalSupbook, shiftSheet.Index);
                mShiftRange = shiftRange;
                mShiftVertical = shiftVertical;
                mSplitAreas = splitAreas;
            }


            /// <summary>
            /// Called from SplitData.Reset for each header, so references handled for one shared
            /// formula do not suppress those of the next.
            /// </summary>
            internal void Reset(int rowBase, int colBase, CellArea formulaRange)
            {
                mRowBase = rowBase;
                mColBase = colBase;
                mFormulaRange = formulaRange;
                mProcessedAddresses.Clear();
                mProcessedAreas.Clear(-1);
            }


            /// <summary>
            /// This and the next three properties are hooks for the base splitter. They describe
            /// the current formula range and header position as set by the last Reset.
            /// </summary>
            protected override bool AppliedSignleColumn
            {
                get { return mFormulaRange.IsSingleColumn; }
            }

            protected override bool AppliedSignleRow
            {
                get { return mFormulaRange.IsSingleRow; }
            }

            protected override int RowBase
            {
                get { return mRowBase; }
            }

            protected override int ColumnBase
            {
                get { return mColBase; }
            }

            /// <summary>
            /// Override called by the base splitter with a rectangle to cut along. A rectangle that
            /// misses the formula range entirely is ignored. Example: for a range of rows 5 to 20,
            /// a rectangle in rows 25 to 30 has sr 25 &gt; EndRow 20, so nothing is cut.
            /// </summary>
            protected override void Split(int partId, int sr, int sc, int er, int ec)
            {
                if (sr > mFormulaRange.EndRow || er < mFormulaRange.StartRow
                    || sc > mFormulaRange.EndColumn || ec < mFormulaRange.StartColumn)
                    return;
                mSplitAreas.SplitBy(sr, sc, er, ec, null);
            }

            internal void OnAddress(FormulaTokenVisitor visitor)
            {
                //记录已经处理过的引用并忽略起始引用不符合拆分条件的插入/删除行和列对引用区域的影响范围
                if (!mFormulaRange.IsSingleRow)
                {
                    if (mFormulaRange.IsSingleColumn && (visitor.AddressRelativeFlag & 128) == 0)
                    {
                        visitor.Jump(visitor.AddressDataSize);
                        return;
                    }
                }
                else if ((visitor.AddressRelativeFlag & 64) == 0)
                {
                    visitor.Jump(visitor.AddressDataSize);
                    return;
                }

                // Steps back to the token byte, where ReadAddressB starts. The address is resolved
                // against the header cell's row and column.
                visitor.Jump(-1);
                RangeReference area = visitor.ReadAddressB(mRowBase, mColBase);
                // The key is built from the row and the flagged column. A negative result from Add
                // is taken as already seen, so each distinct address is handled once per header.
                if (mProcessedAddresses.Add(Cell.ToAddress(area.StartRow, area.StartColumnWithFlag)) < 0)
                    return;

                //重新计算出引用指向的位置
                if (mShiftVertical)
                    OnAddressVerticalShift(area, mFormulaRange, mShiftRange);
                else
                    OnAddressHorizontalShift(area, mFormulaRange, mShiftRange);
            }

            internal void OnArea(FormulaTokenVisitor visitor)
            {
                if (!mFormulaRange.IsSingleRow)
                {
                    // Same rule as OnAddress, except that either end of the range having the
                    // needed bit is enough.
                    if (mFormulaRange.IsSingleColumn && (visitor.RangeStartRelativeFlag & 128) == 0 && (visitor.RangeEndRelativeFlag & 128) == 0)
                    {
                        visitor.Jump(visitor.RangeDataSize);
                        return;
                    }
                }
                else if ((visitor.RangeStartRelativeFlag & 64) == 0 && (visitor.RangeEndRelativeFlag & 64) == 0)
                {
                    visitor.Jump(visitor.RangeDataSize);
                    return;
                }

                visitor.Jump(-1);
                // ToValid is applied before the range becomes the duplicate key and is passed to
                // the shift methods.
                RangeReference area = visitor.ReadRangeB(mRowBase, mColBase).ToValid();

                // For a range not yet stored, IndexOf returns a negative value, and -index - 1
                // gives the slot that keeps the list sorted. For example, -3 gives slot 2.
                int index = mProcessedAreas.IndexOf(area.StartRow, area.StartColumnWithFlag,
                                                       area.EndRow, area.EndColumnWithFlag);
                if (index > -1)
                    return; //添加时重复跳出

                mProcessedAreas.Insert(-index - 1, area.StartRow, area.StartColumnWithFlag,
                                              area.EndRow, area.EndColumnWithFlag);

                //重新计算引用指向的位置
                if (mShiftVertical)
                    OnAreaVerticalShift(area, mFormulaRange, mShiftRange);
                else
                    OnAreaHorizontalShift(area, mFormulaRange, mShiftRange);
            }
        }

        /// <summary>
        /// Cell visitor that gives each cell pointing to mHeaderFormula its own ordinary formula,
        /// built from the header's expression.
        /// </summary>
        private class ToNormalFormula : ICellVisitor
        {
            private readonly Cells mCells;
            private readonly FormulaTokenVisitor mVisitor;
            /// <summary>
            /// Offsets of reference tokens within the header's ExpFormula, shared with the outer
            /// instance.
            /// </summary>
            private readonly IntArrayList mRefPositions;
            private readonly FormulaCellExp mHeaderFormula;

            internal ToNormalFormula(Cells cells, FormulaTokenVisitor visitor, IntArrayList refPositions, FormulaCellExp header)
            {
                mCells = cells;
                mVisitor = visitor;
                mRefPositions = refPositions;
                mHeaderFormula = header;
            }

            public bool Visit(AbstractRow rowData, int position)
            {
                if (rowData.GetTypeByPosition(position) != RawCellValueType.Formula)
                    return false;

                FormulaCell fc = (FormulaCell)rowData.GetValueByPosition(position);
                // Cells inside array formulas are left unchanged.
                if (fc.IsInArrayFormula) //有很大可能是矩阵公式
                    return false;

                FormulaTokenVisitor visitor = mVisitor;
                visitor.ResetFormula(fc.BinaryFormula, 0, -1);
                // Only a cell whose first token has code 1 carries a header address to compare.
                // Any other cell is left unchanged.
                if (!visitor.HasToken || visitor.Current != 1)
                    return false;

                RangeReference refer = visitor.ReadHeaderAddress();
                if (refer.StartRow == mHeaderFormula.CellRow && refer.StartColumn == mHeaderFormula.CellColumn)
                {
                    //是由同一个表头封装的范围
                    if (fc.IsRangeFormulaHeader)
                    {
                        if (fc != mHeaderFormula) //不是同一个公式则存在并列的共享公式
                            return false;
                        // The header is replaced by a plain FormulaCell with the same pool index.
                        // The replacement goes into the pool table and, when one exists, into the
                        // row's cell data object.
                        fc = new FormulaCell(fc.CellRow, (int)fc.CellColumn);
                        fc.CopyCommon(mHeaderFormula);
                        fc.Index = mHeaderFormula.Index;
                        mCells.FormulaPool.Table[fc.Index] = fc;
                        if (rowData.HasCellDataObject)
                            rowData.ValueToCellData(position, null).Value = fc;
                    }
                    fc.CopyOptions(mHeaderFormula);
                    // Each cell starts from its own copy of the shared expression. Its token
                    // offsets therefore match mRefPositions.
                    fc.BinaryFormula = new byte[mHeaderFormula.ExpFormula.Length];
                    Array.Copy(mHeaderFormula.ExpFormula, 0, fc.BinaryFormula, 0, fc.BinaryFormula.Length);
                    visitor.ResetFormula(fc.BinaryFormula, 0, -1);
                    for (int i = mRefPositions.Count - 1; i > -1; i--)
                    {
                        int pos = mRefPositions[i];
                        // The low nibble of the token byte chooses the layout. For 0x0C and 0x0D
                        // the flags follow the token byte. For 0x0A and 0x0B a two-byte sheet
                        // index comes first, hence pos + 2.
                        switch (fc.BinaryFormula[pos] & 0x0F)
                        {//r or r' or x或者x'
                            case 0x0C:
                                // Clearing bit 3 turns a low nibble of 0x0C into 0x04. This is
                                // done even when the data below stays as it is.
                                fc.BinaryFormula[pos] &= 0xF7;//只是文件格式的原因
                                visitor.TokenPosition = pos + 1;
                                if ((visitor.AddressRelativeFlag & 0xC0) != 0)
                                {
                                    // Steps back one byte, resolves the reference against this
                                    // cell's own row and column, steps back over the data just
                                    // read, and overwrites it in place.
                                    visitor.Jump(-1);
                                    refer = visitor.ReadAddressB(fc.CellRow, fc.CellColumn);
                                    visitor.Jump(-visitor.AddressDataSize);
                                    visitor.WriteAddressA(refer);
                                }
                                break;
                            case 0x0D:
                                // Clearing bit 3 turns a low nibble of 0x0D into 0x05, the same
                                // change as for the address case.
                                fc.BinaryFormula[pos] &= 0xF7;//只是文件格式的原因
                                visitor.TokenPosition = pos + 1;
                                if ((visitor.RangeStartRelativeFlag & 0xC0) != 0 || (visitor.RangeEndRelativeFlag & 0xC0) != 0)
                                {
                                    visitor.Jump(-1);
                                    refer = visitor.ReadRangeB(fc.CellRow, fc.CellColumn);
                                    visitor.Jump(-visitor.RangeDataSize);
                                    visitor.WriteRangeA(refer);
                                }
                                break;
                            case 0x0A:

                                // pos + 2 is one byte before the address data, matching where the
                                // other cases start ReadAddressB. No flag check is needed, because
                                // only relative 3D references were recorded.
                                visitor.TokenPosition = pos + 2;
                                refer = visitor.ReadAddressB(fc.CellRow, fc.CellColumn);
                                visitor.Jump(-visitor.AddressDataSize);
                                visitor.WriteAddressA(refer);
                                break;
                            case 0x0B:
                                // Same as the 3D address case, but for a range.
                                visitor.TokenPosition = pos + 2;
                                refer = visitor.ReadRangeB(fc.CellRow, fc.CellColumn);
                                visitor.Jump(-visitor.RangeDataSize);
                                visitor.WriteRangeA(refer);
                                break;
                        }
                    }

                }
                return false;
            }
        }

        /// <summary>
        /// Cell visitor that re-points every cell of one area from the old header to the first
        /// matching cell of that area. It creates a new header object there when that cell is not
        /// the old header.
        /// </summary>
        private class UpdateHeader : ICellVisitor
        {
            private readonly FormulaTokenVisitor mVisitor;
            private readonly FormulaPool mFormulaPool;
            private readonly FormulaCellExp mHeaderFormula;
            /// <summary>
            /// A copy of the header cell's own binary formula. Its header address is overwritten
            /// for each area, and the bytes are then copied into every matching cell.
            /// </summary>
            private readonly byte[] mRefBin;

            private CellArea mArea;
            /// <summary>
            /// True until the first matching cell of the current area is met.
            /// </summary>
            private bool mInitHeader = true;
            private int mCount = 0;
            private FormulaCellExp mNewHeader;

            internal UpdateHeader(FormulaTokenVisitor visitor, Cells cells, FormulaCellExp fcHeader)
            {
                mVisitor = visitor;
                mFormulaPool = cells.FormulaPool;
                mHeaderFormula = fcHeader;

                mRefBin = new byte[fcHeader.BinaryFormula.Length];
                Array.Copy(fcHeader.BinaryFormula, 0, mRefBin, 0, mRefBin.Length);
            }

            internal int Count
            {
                get { return mCount; }
            }

            internal FormulaCellExp NewHeader
            {
                get { return mNewHeader; }
            }

            /// <summary>
            /// Must be called before each area's walk, because one instance serves several areas
            /// within a single SplitToAreas call.
            /// </summary>
            internal void Reset(CellArea area)
            {
                mInitHeader = true;
                mCount = 0;
                mArea = area;
                mNewHeader = null;
            }

            public bool Visit(AbstractRow rowData, int position)
            {
                if (rowData.GetTypeByPosition(position) != RawCellValueType.Formula)
                    return false;

                FormulaCell fc = (FormulaCell)rowData.GetValueByPosition(position);
                if (fc.IsInArrayFormula) //有很大可能是矩阵公式
                    return false;

                mVisitor.ResetFormula(fc.BinaryFormula, 0, -1);
                if (!mVisitor.HasToken || mVisitor.Current != 1)
                    return false;

                RangeReference refer = mVisitor.ReadHeaderAddress();
                // Cells pointing to any other header are not counted or changed.
                if (refer.StartRow != mHeaderFormula.CellRow || refer.StartColumn != mHeaderFormula.CellColumn)
                    return false;

                mCount++;
                if (mInitHeader)
                {
                    mInitHeader = false;
                    // Writes the first matching cell's position into the header token at offset 1
                    // of mRefBin.
                    mVisitor.ResetFormula(mRefBin, 0, -1);
                    mVisitor.Jump(1);
                    mVisitor.WriteAddressA(RangeReference.CreateInstance(fc.CellRow, (int)fc.CellColumn));
                    // If the old header comes first in this area, it stays the header and only its
                    // range shrinks to the area.
                    if (fc == mHeaderFormula)
                        mHeaderFormula.FormulaRange = mArea;
                    else
                    {
                        // Otherwise a new header object takes over this cell. It keeps the cell's
                        // pool index and gets a copy of the expression, the old header's options
                        // and this cell's calculation state. It is then placed in the pool table
                        // and the row's cell data.
                        byte[] data = new byte[mHeaderFormula.ExpFormula.Length];
                        Array.Copy(mHeaderFormula.ExpFormula, 0, data, 0, data.Length);
                        FormulaCell fcNew = new FormulaCellExp(fc.CellRow, fc.CellColumn, mArea, data);
                        fcNew.Index = fc.Index;
                        mNewHeader = (FormulaCellExp)fcNew;
                        fcNew.CopyOptions(mHeaderFormula);
                        fcNew.CopyCalculation(fc);

                        fc = fcNew;
                        fc.BinaryFormula = new byte[mRefBin.Length]; //由于长度固定，所以直接分配
                        mFormulaPool.Table[fc.Index] = fc;
                        if (rowData.HasCellDataObject)
                            rowData.ValueToCellData(position, null).Value = fc;
                    }
                }
                else if (fc == mHeaderFormula)
                {
                    // The old header met later in an area becomes a plain cell that shares the old
                    // header's BinaryFormula array. The copy below then overwrites that array.
                    fc = new FormulaCell(fc.CellRow, (int)fc.CellColumn);
                    fc.CopyCommon(mHeaderFormula);
                    fc.Index = mHeaderFormula.Index;
                    fc.BinaryFormula = mHeaderFormula.BinaryFormula;
                    mFormulaPool.Table[fc.Index] = fc;
                    if (rowData.HasCellDataObject)
                        rowData.ValueToCellData(position, null).Value = fc;
                }

                // Every matching cell, a new header included, ends up with bytes that point to
                // this area's header.
                Array.Copy(mRefBin, 0, fc.BinaryFormula, 0, mRefBin.Length);
                return false;
            }
        }
    }
}
