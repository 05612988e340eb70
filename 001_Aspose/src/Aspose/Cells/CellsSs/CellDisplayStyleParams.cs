/*
 * Gathers, for one cell, the inputs needed to work out its displayed style (row, row XF, column,
 * cell XF and cell data) together with the outputs of that work (DisplayStyle, ICFStyle, the
 * conditional style and the modify flags), so later steps need not look them up again. A Reset
 * overload fills the inputs from a Cell, a row object or bare indexes. Every overload that sets a
 * column ends in ResetCellXf, which settles the cell XF and points DisplayStyle at the pooled
 * style for it. Cell data is read from the row only when the CellData property is first used, and
 * RequireCopy clones DisplayStyle before a caller changes it.
 */
using System.Collections;

using Aspose.Cells.Metas;
using Aspose.Cells.Format;

using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.CellsSs 
{ 
    /// <summary> 
    /// 封装一个Cell的输入输出参数，以便之后不需要再进入工作表、行以及样式管理结构（StylePool）获得一个Cell的 
    /// ColumnIndex、 
    /// RowXF、RowData、 
    /// CellXF、CellData、 
    /// Original、DisplayStyle、ICFStyle、CondStyle、CondStyleModifiedFlags、TableStyleModifiedFlags等信息。 
    /// </summary> 
    internal class CellDisplayStyleParams 
    { 
        [CXXRawPointerMember] internal readonly IStylePool StylePool;
        [CXXRawPointerMember] internal readonly Cells Cells;
        internal int RowIndex;
        internal int RowXF;
        internal AbstractRow RowData;

        internal int ColumnIndex; 
        /// <summary>
        /// State of the lazy cell lookup. -2 means nothing has been looked up yet, so the getter
        /// searches RowData by ColumnIndex. A value of 0 or more is a known position in RowData
        /// whose data has not been read yet. -1 means the lookup is resolved.
        /// </summary>
        internal int CellPos = -2; 
        internal int CellXF;

        private CellData mCellData; 
        /// <summary> 
        /// 输出信息 
        /// </summary> 
        internal bool Original;
        /// <summary>
        /// While Original is true, this is the object StylePool.GetRefStyle returned and must not
        /// be changed in place; see RequireCopy.
        /// </summary>
        internal Style DisplayStyle;
        internal Style ConditionalStyle = null;
        internal StyleModifyFlag CondStyleModifiedFlags = StyleModifyFlag.None;
        internal StyleModifyFlag TableStyleModifiedFlags = StyleModifyFlag.None;
        internal Hashtable ICFStyle;


        public CellDisplayStyleParams(Cells cells) 
        {
            this.Cells = cells;
            StylePool = cells.Sheets.StylePool;
        }
        /// <summary>
        /// Copies the input side, including the cached cell data and the lookup state, plus
        /// DisplayStyle, which follows from the cell XF; the other output fields keep their values.
        /// </summary>
        internal void CopyInput(CellDisplayStyleParams src) 
        { 
            RowIndex = src.RowIndex; 
            RowXF = src.RowXF; 
            RowData = src.RowData;

            ColumnIndex = src.ColumnIndex; 
            CellPos = src.CellPos;
            CellXF = src.CellXF;
            mCellData = src.mCellData;
            DisplayStyle = src.DisplayStyle;
        }
        /// <summary>
        /// Original is copied along with DisplayStyle so that a style still coming from the pool
        /// stays marked for copying.
        /// </summary>
        internal void CopyOutput(CellDisplayStyleParams src)
        {
            Original = src.Original;
            DisplayStyle = src.DisplayStyle;
            ICFStyle = src.ICFStyle;
            ConditionalStyle = src.ConditionalStyle;
            CondStyleModifiedFlags = src.CondStyleModifiedFlags;
            TableStyleModifiedFlags = src.TableStyleModifiedFlags;
        }
        internal CellData CellData
        {
            get
            {
                // A known position is read once into a fresh CellData and CellPos drops to -1, so
                // later calls return the cached object without reading the row again.
                if (CellPos > -1)
                {
                    mCellData = RowData.ToCellData(CellPos, new CellData(), CellData.FIELD_ALL);
                    CellPos = -1;
                }
                else if (CellPos < -1)
                {
                    // Lookup by column: a missing row, or a column with no stored cell, gives
                    // null, and that null is cached too because CellPos is already -1.
                    CellPos = -1;
                    AbstractRow r = RowData;
                    if (r == null)
                    {
                        mCellData = null;
                        return null;
                    }
                    int pos = r.GetPosition(ColumnIndex);
                    if (pos < 0)
                    {
                        mCellData = null;
                        return null;
                    }
                    mCellData = r.ToCellData(pos, new CellData(), CellData.FIELD_ALL);
                }
                return mCellData;

            }
            set 
            {
                // Assigning data marks the lookup as done, so the getter will not replace it from
                // the row.
                CellPos = -1;
                mCellData = value; 
            }
        }

        /// <summary>
        /// Clears every output field; callers then set the inputs and let ResetCellXf fill
        /// DisplayStyle.
        /// </summary>
        private void Reset()
        {
            Original = true;
            DisplayStyle = null;
            ICFStyle = null;
            ConditionalStyle = null;
            CondStyleModifiedFlags = StyleModifyFlag.None;
            TableStyleModifiedFlags = StyleModifyFlag.None;
        }
        /// <summary>
        /// Finds the XF by falling back from the cell's own index to the row's, then the column's,
        /// then 15. For example, a stored cell with no XF of its own, in a row without one, takes
        /// the column XF. The found position is passed on so the data itself still loads lazily.
        /// </summary>
        internal void Reset(int row, int column)
        {
            AbstractRow rd = Cells.Rows.CellsAccessor.GetRowData(row);
            if (rd==null)
            {
                ResetEmpty(row, column);
                return;
            }
            int pos = rd.GetPosition(column);
            if (pos < 0)
            {
                int rxf = Row.GetRowXfIndex(rd);
                ResetEmpty(rd, column, rxf < 0 ? Cells.GetColumnXF(column) : rxf);
            }
            else
            {
                int cxf = rd.GetXfIndexByPosition(pos);
                if (cxf < 0)
                {
                    cxf = Row.GetRowXfIndex(rd);
                    if (cxf < 0)
                    {
                        cxf = Cells.GetColumnXF(column);
                        if (cxf < 0) cxf = 15;
                    }
                }
                ResetLazyLoad(rd, column, pos, cxf);
            }
        }
        public void Reset(Cell cell) 
        { 
            ResetRow(cell.RowObj.RowData); 
            ResetCell(cell.CellData); 
        } 
         
        public void ResetEmpty(AbstractRow rowData, int colIndex, int cellXf) 
        { 
            Reset(); 
            RowIndex = rowData.RowIndex; 
            RowXF = Row.GetRowXfIndex(rowData);
            // Row XF indexes at or above the pool's CeilingXF are out of range and are treated as
            // no row XF.
            if (RowXF >= StylePool.CeilingXF) RowXF = -1;
            RowData = rowData; 

            ColumnIndex = colIndex; 
            CellPos = -1; 
            ResetCellXf(cellXf); 
        }
        public void ResetEmpty(AbstractRow rowData, int colIndex) 
        { 
            Reset(); 
            RowIndex = rowData.RowIndex;
            RowXF = Row.GetRowXfIndex(rowData);
            if (RowXF >= StylePool.CeilingXF) RowXF = -1;
            RowData = rowData; 

            ColumnIndex = colIndex;
            CellPos = -1; 
            ResetCellXf(RowXF < 0 ? Cells.GetColumnXF(colIndex) : RowXF); 
        }
        public void ResetLazyLoad(AbstractRow rowData, int colIndex) 
        { 
            Reset(); 
            RowIndex = rowData.RowIndex;
            RowXF = Row.GetRowXfIndex(rowData);
            if (RowXF >= StylePool.CeilingXF) RowXF = -1;
            RowData = rowData; 

            ColumnIndex = colIndex;
            // Looks up the position itself. Without a stored cell, CellPos becomes -1 and the XF
            // comes from the row or the column; with one, the cell's own XF is used when it is not
            // negative.
            int pos = rowData.GetPosition(colIndex);
            int cxf;
            if (pos < 0)
            {
                CellPos = -1;
                cxf = RowXF < 0 ? Cells.GetColumnXF(colIndex) : RowXF;
            }
            else
            {
                CellPos = pos;
                cxf = rowData.GetXfIndexByPosition(pos);
                if (cxf < 0) cxf = RowXF < 0 ? Cells.GetColumnXF(colIndex) : RowXF;
            }
            ResetCellXf(cxf); 
        }
        public void ResetLazyLoad(AbstractRow rowData, int colIndex, int cellPos) 
        { 
            Reset(); 
            RowIndex = rowData.RowIndex;
            RowXF = Row.GetRowXfIndex(rowData);
            if (RowXF >= StylePool.CeilingXF) RowXF = -1;
            RowData = rowData; 

            ColumnIndex = colIndex;
            CellPos = cellPos; 
            int cxf = rowData.GetXfIndexByPosition(cellPos);
            if (cxf < 0)
            {
                cxf = RowXF < 0 ? Cells.GetColumnXF(colIndex) : RowXF;
            }
            ResetCellXf(cxf); 
        }
        /// <summary>
        /// The caller supplies both position and XF, so nothing is looked up here; ResetCellXf
        /// still range-checks the XF.
        /// </summary>
        public void ResetLazyLoad(AbstractRow rowData, int colIndex, int cellPos, int cellXf) 
        { 
            Reset(); 
            RowIndex = rowData.RowIndex;
            RowXF = Row.GetRowXfIndex(rowData);
            if (RowXF >= StylePool.CeilingXF) RowXF = -1;
            RowData = rowData; 

            ColumnIndex = colIndex;
            CellPos = cellPos;
            ResetCellXf(cellXf);
        }

        /// <summary>
        /// For a row with no row object there is no row XF, so a negative cellXf falls straight
        /// back to 15 in ResetCellXf.
        /// </summary>
        public void ResetEmpty(int rowIndex, int colIndex, int cellXf)
        {
            Reset(); 
            RowIndex = rowIndex; 
            RowXF = -1;
            RowData = null; 

            ColumnIndex = colIndex;
            CellPos = -1;
            mCellData = null;
            ResetCellXf(cellXf); 
        } 
        public void ResetEmpty(int rowIndex, int colIndex)
        {
            Reset(); 
            RowIndex = rowIndex; 
            RowXF = -1; 
            RowData = null; 
            
            ColumnIndex = colIndex; 
            CellPos = -1; 
            mCellData = null;
            ResetCellXf(Cells.GetColumnXF(colIndex)); 
        } 

        /// <summary>
        /// Sets only the row side; ColumnIndex and CellXF keep their old values until a ResetCell
        /// overload follows.
        /// </summary>
        public void ResetRow(int rowIndex)
        {
            Reset();
            RowIndex = rowIndex;
            RowXF = -1;
            RowData = null;
            CellPos = -1;
        }
        public void ResetRow(AbstractRow rowData) 
        { 
            Reset(); 
            RowIndex = rowData.RowIndex; 
            RowXF = Row.GetRowXfIndex(rowData);
            if (RowXF >= StylePool.CeilingXF) RowXF = -1;
            RowData = rowData; 
        } 

        /// <summary>
        /// Unlike the other ResetCell overloads, this one skips Reset(), so ICFStyle and
        /// ConditionalStyle keep their values; ResetCellXf still resets Original, DisplayStyle and
        /// both flag fields.
        /// </summary>
        public void ResetCell(int colIndex, int cellPos, int cellXf) 
        { 
            ColumnIndex = colIndex; 
            CellPos = cellPos; 
            mCellData = null; 
            ResetCellXf(cellXf); 
        }
        /// <summary>
        /// Takes the XF the cell inherits from the current RowXF and the column, so a ResetRow call
        /// has to come first.
        /// </summary>
        public void ResetCell(int colIndex) 
        { 
            Reset(); 
            ColumnIndex = colIndex; 
            CellPos = -1;
            mCellData = null; 
            ResetCellXf(Cell.GetInheritedXFIndex(Cells, RowXF, colIndex)); 
        }
        public void ResetCell(int colIndex, int cellXf) 
        { 
            Reset(); 
            ColumnIndex = colIndex; 
            CellPos = -1; 
            mCellData = null; 
            ResetCellXf(cellXf); 
        } 
        /// <summary>
        /// Uses the given data as is; CellPos -1 makes the CellData getter return it without
        /// reading the row.
        /// </summary>
        public void ResetCell(CellData celldata) 
        { 
            Reset(); 
            ColumnIndex = celldata.Column; 
            CellPos = -1; 
            mCellData = celldata; 
            ResetCellXf(Cell.GetXFIndex(Cells, RowXF, celldata)); 
        }

        private void ResetCellXf(int cellXf) 
        { 
            // A negative index falls back to RowXF, or to 15 when there is no row XF. An index at
            // or above CeilingXF also becomes 15. DisplayStyle is then the pool's style for the
            // chosen index, marked Original so it is copied before any change.
            if (cellXf < 0) 
            {
                CellXF = RowXF < 0 ? 15 : RowXF; 
            } 
            else if (cellXf >= StylePool.CeilingXF)
            {
                CellXF = 15; 
            } 
            else
            {
                CellXF = cellXf; 
            } 

            Original = true; 
            DisplayStyle = StylePool.GetRefStyle(CellXF);
            CondStyleModifiedFlags = StyleModifyFlag.None;
            TableStyleModifiedFlags = StyleModifyFlag.None;
        }


        /// <summary> 
        /// 根据Original标志确定是否需要复制当前显示样式。 
        /// 仅当确实要修改样式时才需要复制，毕竟这需要额外的开销 
        /// </summary> 
        public void RequireCopy() 
        {
            // Only the first call copies; later calls see Original false and keep working on the
            // same private copy. Changing DisplayStyle without this call would alter the object
            // StylePool.GetRefStyle returned.
            if (Original) 
            { 
                Original = false; 
                Style newStyle=new Style(DisplayStyle.Sheets);
                newStyle.InnerCopy(DisplayStyle,null);
                DisplayStyle = newStyle;
            }
        }

        #region YE5
        public string GetCurrentDisplayStringValue(FormatOptions opts) 
        {
            // Reading the property here is what triggers the lazy load and fills mCellData, which
            // the next line then uses directly. The text is formatted from ToPlainData with the
            // current DisplayStyle, so style changes already made here take effect.
            if (this.CellData == null)
            {
                return "";
            }
            else
            {
                return Cell.GetDisplayStringValue(mCellData.ToPlainData(), opts, DisplayStyle, Cells, false);
            }
        }
        #endregion

    } 

} 
