/*
 * Represents a cell reference in the formula model. The class itself is a single cell on the
 * current sheet; private nested subclasses add an end corner, a bound ExternalSheet, or an index
 * into the extern-sheet table. Relative-row and relative-column flags live in the top two bits of
 * the stored column, so every coordinate read masks with COLUMNFLAG_COLVALUE and every
 * transformation carries the flags forward. The coordinate fields are readonly, so changes always
 * produce new instances: the CreateInstance factories pick the subclass from their arguments, and
 * the virtual BuildInstance lets shared code such as Shift and DeriveInstance create references
 * with the same binding. Output methods write A1 or R1C1 text, or debug text from AppendExternRef.
 */
using System;
using System.Text;

using Aspose.Cells.CellsSs;
using Aspose.Cells;

using Aspose.Cells.Rds;

namespace Aspose.Cells.FormulaModel
{
    internal partial class RangeReference
    {
        /// <summary>
        /// A set bit means the row is relative; AbsoluteStartRow tests for the bit being clear.
        /// </summary>
        private const int COLUMNFLAG_ROW = 0x8000;
        /// <summary>
        /// A set bit means the column is relative.
        /// </summary>
        private const int COLUMNFLAG_COLUMN = 0x4000;
        /// <summary>
        /// Both relative flags together, used to copy a reference's relativity onto new
        /// coordinates.
        /// </summary>
        private const int COLUMNFLAG_RC = 0xC000;
        /// <summary>
        /// The low 14 bits hold the column index itself.
        /// </summary>
        private const int COLUMNFLAG_COLVALUE = 0x3FFF;
        /// <summary>
        /// Everything except the relative-row bit, that is the column value plus the
        /// relative-column flag. ToValid uses it to move only the column part between corners.
        /// </summary>
        private const int COLUMNFLAG_EXCEPTROW = 0x7FFF;
        /// <summary>
        /// All 16 bits; masks the sign-extended short back to its unsigned pattern.
        /// </summary>
        private const int COLUMNFLAG_ALL = 0xFFFF;
        /// <summary>
        /// Shift amounts for GetHashCode: the row is shifted by 11 and the packed column by 3,
        /// which leaves the low three bits free for a per-subclass tag.
        /// </summary>
        private const int IndexLenFactor = 11;
        private const int RcLenFactor = 3;

        /// <summary>
        /// Start cell, or the only cell. m_StartColumn packs the column value and the flags and is
        /// cast to short, so a set relative-row bit makes it negative when read as an int.
        /// </summary>
        protected readonly int m_StartRow;
        protected readonly short m_StartColumn;

        /// <summary>
        /// Packs a column index with relativity flags. For example, column 3 relative in row only
        /// gives 3|0x8000 = 0x8003. colIndex must fit in 0..0x3FFF.
        /// </summary>
        static internal int BuildColumn(int colIndex, bool relativeRow, bool relativeCol)
        {
            if (relativeRow)
            {
                if (relativeCol)
                {
                    return colIndex | COLUMNFLAG_ROW | COLUMNFLAG_COLUMN;
                }
                else
                {
                    return colIndex | COLUMNFLAG_ROW;
                }
            }
            else if (relativeCol)
            {
                return colIndex | COLUMNFLAG_COLUMN;
            }
            else
            {
                return colIndex;
            }
        }

        #region Factory
        /// <summary>
        /// A CellArea carries no flags, so the factories that take one create absolute references:
        /// an address for one cell, a range for anything larger.
        /// </summary>
        static internal RangeReference CreateInstance(CellArea ca)
        {
            if (ca.IsSingle)
            {
                return new RangeReference(ca.StartRow, ca.StartColumn);
            }
            else
            {
                return new PlainRange(ca.StartRow, ca.StartColumn, ca.EndRow, ca.EndColumn);
            }
        }

        static internal RangeReference CreateInstance(ExternalSheet es, CellArea ca)
        {
            if (ca.IsSingle)
            {
                return new AddressWithExternSheet(es, ca.StartRow, ca.StartColumn);
            }
            else
            {
                return new RangeWithExternSheet(es, ca.StartRow, ca.StartColumn, ca.EndRow, ca.EndColumn);
            }
        }

        static internal RangeReference CreateInstance(int refIndex, CellArea ca)
        {
            if (ca.IsSingle)
            {
                return new AddressWithRefIndex(refIndex, ca.StartRow, ca.StartColumn);
            }
            else
            {
                return new RangeWithRefIndex(refIndex, ca.StartRow, ca.StartColumn, ca.EndRow, ca.EndColumn);
            }
        }
        /// <summary>
        /// The coordinate factories accept a column that may already carry flags from BuildColumn.
        /// They never collapse a one-cell range to an address.
        /// </summary>
        static internal RangeReference CreateInstance(int row, int column)
        {
            return new RangeReference(row, column);
        }
        static internal RangeReference CreateInstance(ExternalSheet es, int row, int column)
        {
            return new AddressWithExternSheet(es, row, column);
        }
        static internal RangeReference CreateInstance(int refIndex, int row, int column)
        {
            return new AddressWithRefIndex(refIndex, row, column);
        }
        static internal RangeReference CreateInstance(int startRow, int startColumn, int endRow, int endColumn)
        {
            return new PlainRange(startRow, startColumn, endRow, endColumn);
        }
        static internal RangeReference CreateInstance(ExternalSheet es, int startRow, int startColumn, int endRow, int endColumn)
        {
            return new RangeWithExternSheet(es, startRow, startColumn, endRow, endColumn);
        }
        static internal RangeReference CreateInstance(int refIndex, int startRow, int startColumn, int endRow, int endColumn)
        {
            return new RangeWithRefIndex(refIndex, startRow, startColumn, endRow, endColumn);
        }
        #endregion

        /// <summary>
        /// Private, so instances come only from the factories and the nested subclasses.
        /// </summary>
        private RangeReference(int row, int column)
        {
            m_StartRow = row;
            m_StartColumn = (short)column;
        }

        #region Process methods
        /// <summary>
        /// Overridden by each subclass to keep its sheet binding; the base version makes plain
        /// current-sheet references.
        /// </summary>
        virtual public RangeReference BuildInstance(int row, int col)
        {
            return new RangeReference(row, col);
        }
        virtual public RangeReference BuildInstance(int startRow, int startColumn, int endRow, int endColumn)
        {
            return new PlainRange(startRow, startColumn, endRow, endColumn);
        }
        virtual public RangeReference GetCopy()
        {
            RangeReference result = BuildInstance(m_StartRow, m_StartColumn);
            return result;
        }

        /// <summary>
        /// Rebinds this cell to an extern-sheet index, or to the current sheet when refIndex is -1
        /// or lower; the flags are kept.
        /// </summary>
        virtual public RangeReference DeriveInstance(int refIndex)
        {
            if (refIndex > -1)
            {
                return new AddressWithRefIndex(refIndex, m_StartRow, m_StartColumn);
            }
            return new RangeReference(m_StartRow, m_StartColumn);
        }
        virtual public RangeReference DeriveInstance(ExternalSheet es)
        {
            if (es != null)
            {
                return new AddressWithExternSheet(es, m_StartRow, m_StartColumn);
            }
            return new RangeReference(m_StartRow, m_StartColumn);
        }
        /// <summary>
        /// New coordinates inherit this reference's relativity flags and its binding through
        /// BuildInstance. For example, a relative-column reference derived at (4,2) gets the column
        /// value 2|0x4000.
        /// </summary>
        virtual public RangeReference DeriveInstance(int row, int col)
        {
            return BuildInstance(row, col | (m_StartColumn & COLUMNFLAG_RC));
        }

        /// <summary>
        /// The type is chosen from refIndex, not from BuildInstance, so an ExternalSheet binding
        /// held by this instance is dropped.
        /// </summary>
        virtual public RangeReference DeriveInstance(int refIndex, int row, int col)
        {
            if (refIndex > -1)
            {
                return new AddressWithRefIndex(refIndex, row, col | (m_StartColumn & COLUMNFLAG_RC));
            }
            return new RangeReference(row, col | (m_StartColumn & COLUMNFLAG_RC));
        }

        /// <summary>
        /// A one-cell request stays an address. Otherwise both corners of the new range get the
        /// start cell's flags.
        /// </summary>
        virtual public RangeReference DeriveInstance(int startRow, int startColumn, int endRow, int endColumn)
        {
            if ((startRow == endRow) && (startColumn == endColumn))
            {
                return BuildInstance(startRow, startColumn | (m_StartColumn & COLUMNFLAG_RC));
            }

            int dmask = m_StartColumn & COLUMNFLAG_RC;
            return BuildInstance(startRow, startColumn | dmask, endRow, endColumn | dmask);
        }

        virtual public RangeReference DeriveInstance(int refIndex, int startRow, int startColumn, int endRow, int endColumn)
        {
            if ((startRow == endRow) && (startColumn == endColumn))
            {
                if (refIndex > -1)
                {
                    return new AddressWithRefIndex(refIndex, startRow, startColumn | (m_StartColumn & COLUMNFLAG_RC));
                }
                return new RangeReference(startRow, startColumn | (m_StartColumn & COLUMNFLAG_RC));
            }

            int dmask = m_StartColumn & COLUMNFLAG_RC;
            if (refIndex > -1)
            {
                return new RangeWithRefIndex(refIndex, startRow, startColumn | dmask, endRow, endColumn | dmask);
            }
            return new PlainRange(startRow, startColumn | dmask, endRow, endColumn | dmask);
        }

        /// <summary>
        /// A single cell is always in order.
        /// </summary>
        virtual public RangeReference ToValid()
        {
            return this;
        }
        /// <summary>
        /// Moves only a relative row; an absolute row returns this. DeriveInstance reapplies the
        /// same flags to the new row.
        /// </summary>
        virtual public RangeReference ShiftRow(int offset)
        {
            if ((m_StartColumn & COLUMNFLAG_ROW) != 0)
            {
                return DeriveInstance(m_StartRow + offset, m_StartColumn);
            }
            return this;
        }

        /// <summary>
        /// Adds offset to the masked column and restores the flags. The new column must stay within
        /// 0..0x3FFF.
        /// </summary>
        virtual public RangeReference ShiftColumn(int offset)
        {
            if ((m_StartColumn & COLUMNFLAG_COLUMN) != 0)
            {
                return DeriveInstance(m_StartRow, (m_StartColumn & COLUMNFLAG_COLVALUE) + offset | (m_StartColumn & COLUMNFLAG_RC));
            }
            return this;
        }
        /// <summary>
        /// Each axis moves only when its offset is nonzero and its flag is set. For example, A$1
        /// shifted by (2,3) becomes D$1, because its row is absolute.
        /// </summary>
        virtual public RangeReference Shift(int rowOffset, int colOffset)
        {
            if (rowOffset != 0 && ((m_StartColumn & COLUMNFLAG_ROW) != 0))
            {
                if (colOffset != 0 && (m_StartColumn & COLUMNFLAG_COLUMN) != 0)
                {
                    return DeriveInstance(m_StartRow + rowOffset, (m_StartColumn & COLUMNFLAG_COLVALUE) + colOffset | (m_StartColumn & COLUMNFLAG_RC));
                }
                return DeriveInstance(m_StartRow + rowOffset, m_StartColumn);
            }
            if (colOffset != 0 && (m_StartColumn & COLUMNFLAG_COLUMN) != 0)
            {
                return DeriveInstance(m_StartRow, (m_StartColumn & COLUMNFLAG_COLVALUE) + colOffset | (m_StartColumn & COLUMNFLAG_RC));
            }
            return this;
        }

        virtual public bool IsRangeFormat
        {
            get
            {
                return false;
            }
        }
        virtual public bool HasExternRef
        {
            get
            {
                return false;
            }
        }
        virtual public ExternalSheet GetExternalSheet(FormulaBaseRelInfo relInfo)
        {
            return null;
        }

        virtual public ExternalSheet GetExternalSheet(WorksheetCollection wss)
        {
            return null;
        }

        virtual public ExternRefPart ToExternRefPart(FormulaBaseRelInfo relInfo)
        {
            return null;
        }

        /// <summary>
        /// Null in the base class. Only the sheet-object variants return a sheet; the index-based
        /// variants throw.
        /// </summary>
        virtual internal ExternalSheet ExternalSheet
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Only the index-based variants override this, so asking any other reference for an index
        /// throws CellsException.
        /// </summary>
        virtual internal int ExternSheetIndex
        {
            get
            {
                throw new CellsException(ExceptionType.Formula, "Illegal operation for inner model: Reference.RefIndex");
            }
        }
        /// <summary>
        /// Resolves the extern sheet but treats some entries as no sheet at all. When FirstSheet
        /// and LastSheet both equal 0xFFFE and the supbook is of type Same, or is External with no
        /// sheet names and an EncodedURL of a single NUL character, the result is null, as for a
        /// current-sheet reference.
        /// </summary>
        internal ExternalSheet GetExternalSheetForCalc(FormulaCalcRelInfo relInfo)
        {
            ExternalSheet es = GetExternalSheet(relInfo);
            if (es == null)
            {
                return null;
            }
            if (es.FirstSheet == 0xFFFE && es.LastSheet == 0xFFFE)
            {
                SupbookData sd = relInfo.GetWorksheets().SupbookList[es.SupbookIndex];
                if (sd.Type == SupbookType.Same || (sd.Type == SupbookType.External &&
                    sd.SheetNamesList == null && sd.EncodedURL == "\0"))
                {
                    return null;
                }
            }
            return es;
        }

        #endregion

        #region Propreties
        public int StartRow
        {
            get
            {
                return m_StartRow;
            }
        }
        /// <summary>
        /// Column without flags; StartColumnWithFlag keeps them as an unsigned 16-bit value.
        /// </summary>
        public int StartColumn
        {
            get
            {
                return m_StartColumn & COLUMNFLAG_COLVALUE;
            }
        }

        public int StartColumnWithFlag
        {
            get
            {
                return m_StartColumn & COLUMNFLAG_ALL;
            }
        }

        public bool AbsoluteStartRow
        {
            get
            {
                return (m_StartColumn & COLUMNFLAG_ROW) == 0;
            }
        }
        public bool AbsoluteStartColumn
        {
            get
            {
                return (m_StartColumn & COLUMNFLAG_COLUMN) == 0;
            }
        }

        /// <summary>
        /// For a single cell the end corner is the start corner, so these getters mirror the start
        /// ones; PlainRange overrides them.
        /// </summary>
        virtual public int EndRow
        {
            get
            {
                return m_StartRow;
            }
        }
        virtual public int EndColumn
        {
            get
            {
                return m_StartColumn & COLUMNFLAG_COLVALUE;
            }
        }
        virtual public int EndColumnWithFlag
        {
            get
            {
                return m_StartColumn & COLUMNFLAG_ALL;
            }
        }

        virtual public bool AbsoluteEndRow
        {
            get
            {
                return (m_StartColumn & COLUMNFLAG_ROW) == 0;
            }
        }
        virtual public bool AbsoluteEndColumn
        {
            get
            {
                return (m_StartColumn & COLUMNFLAG_COLUMN) == 0;
            }
        }

        virtual public bool HasRelativeRow
        {
            get
            {
                return (m_StartColumn & COLUMNFLAG_ROW) != 0;
            }
        }
        virtual public bool HasRelativeColumn
        {
            get
            {
                return (m_StartColumn & COLUMNFLAG_COLUMN) != 0;
            }
        }
        virtual public bool HasRelativeDimension
        {
            get
            {
                return (m_StartColumn & COLUMNFLAG_RC) != 0;
            }
        }

        /// <summary>
        /// A single-cell reference is one row by one column.
        /// </summary>
        virtual public bool IsSingle
        {
            get
            {
                return true;
            }
        }
        virtual public bool IsSingleRow
        {
            get
            {
                return true;
            }
        }
        virtual public bool IsSingleColumn
        {
            get
            {
                return true;
            }
        }
        virtual public int Width
        {
            get
            {
                return 1;
            }
        }
        virtual public int Height
        {
            get
            {
                return 1;
            }
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// Exact match on the row and on the flag-free column.
        /// </summary>
        virtual internal bool Contains(int row, int col)
        {
            return m_StartRow == row &&
                (m_StartColumn & COLUMNFLAG_COLVALUE) == col;
        }
        virtual internal bool ContainsRow(int row)
        {
            return m_StartRow == row;
        }
        virtual internal bool ContainsColumn(int col)
        {
            return (m_StartColumn & COLUMNFLAG_COLVALUE) == col;
        }
        /// <summary>
        /// The resulting CellArea carries no flags.
        /// </summary>
        virtual internal CellArea ToCellArea()
        {
            return CellArea.CreateCellArea(m_StartRow, m_StartColumn & COLUMNFLAG_COLVALUE);
        }
        /// <summary>
        /// Resolves against relInfo.Sheet; the extern variants override this to pick their own
        /// sheet.
        /// </summary>
        virtual internal Range ToRange(FormulaBaseRelInfo relInfo)
        {
            return relInfo.Sheet.Cells.CreateRange(m_StartRow, m_StartColumn & COLUMNFLAG_COLVALUE, 1, 1);
        }
        /// <summary>
        /// The CellArea must be one cell at the same position; flags are ignored.
        /// </summary>
        virtual internal bool Equals(CellArea ca)
        {
            return ca.IsSingle &&
                m_StartRow == ca.StartRow && (m_StartColumn & COLUMNFLAG_COLVALUE) == ca.StartColumn;
        }

        virtual internal bool EqualsDimension(RangeReference another)
        {
            return another.IsSingle;
        }
        virtual internal bool EqualsDimension(CellArea another)
        {
            return another.IsSingle;
        }
        /// <summary>
        /// Without a relInfo, a current-sheet reference matches no extern sheet. With one, the
        /// match is handed to relInfo.IsCurrent.
        /// </summary>
        virtual internal bool EqualsExternalSheet(ExternalSheet es)
        {
            return false;
        }

        virtual internal bool EqualsExternalSheet(ExternalSheet es, FormulaCalcRelInfo relInfo)
        {
            return relInfo.IsCurrent(es);
        }
        #endregion

        #region Output methods

        virtual public void RangeToName(StringBuilder sb)
        {
            CellsHelper.CellIndexToName(sb, m_StartRow, m_StartColumn & COLUMNFLAG_COLVALUE);
        }
        #endregion

        #region Utilities
        /// <summary>
        /// The row shifted by 11 is ORed with the packed column shifted by 3. For example, row 2
        /// with absolute column 3 gives 4096|24 = 4120. Subclasses add a tag in the low three bits.
        /// </summary>
        public override int GetHashCode()
        {
            return (m_StartRow << IndexLenFactor) | (m_StartColumn << RcLenFactor);
        }
        /// <summary>
        /// Accepts any single, non-extern RangeReference with the same row and the same packed
        /// column, so the flags must match too.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is RangeReference))
            {
                return false;
            }
            RangeReference r = (RangeReference)obj;

            return r.IsSingle && !r.HasExternRef &&
                m_StartRow == r.m_StartRow && m_StartColumn == r.m_StartColumn;
        }
        /// <summary>
        /// Debug text without $ signs.
        /// </summary>
        public override string ToString()
        {
            return CellsHelper.CellIndexToName(m_StartRow, m_StartColumn & COLUMNFLAG_COLVALUE);
        }
        /// <summary>
        /// A1 text with a $ before each absolute part; for example, absolute column 1 with relative
        /// row 2 gives $B3.
        /// </summary>
        virtual public void ToString(StringBuilder sb)
        {
            if (AbsoluteStartColumn)
            {
                sb.Append('$');
            }
            CellsHelper.ColumnIndexToName(sb, m_StartColumn & COLUMNFLAG_COLVALUE);
            if (AbsoluteStartRow)
            {
                sb.Append('$');
            }
            sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(m_StartRow + 1));
        }

        /// <summary>
        /// R1C1 mode writes absolute parts 1-based and relative parts as bracketed offsets from
        /// BaseRow and BaseColumn, omitted when zero. For example, relative B3 with base (0,0)
        /// gives R[2]C[1], and with base (2,1) just RC.
        /// </summary>
        virtual public void ToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            if (!relInfo.IsRC)
            {
                if (AbsoluteStartColumn)
                {
                    sb.Append('$');
                }
                CellsHelper.ColumnIndexToName(sb, m_StartColumn & COLUMNFLAG_COLVALUE);
                if (AbsoluteStartRow)
                {
                    sb.Append('$');
                }
                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(m_StartRow + 1));
            }
            else
            {
                sb.Append('R');
                if (AbsoluteStartRow)
                {
                    sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(m_StartRow + 1));
                }
                else if (m_StartRow != relInfo.BaseRow)
                {
                    sb.Append('[');
                    sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(m_StartRow - relInfo.BaseRow));
                    sb.Append(']');
                }
                sb.Append('C');
                if (AbsoluteStartColumn)
                {
                    sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr((m_StartColumn & COLUMNFLAG_COLVALUE) + 1));
                }
                else if ((StartColumn) != relInfo.BaseColumn)
                {
                    sb.Append('[');
                    sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(StartColumn - relInfo.BaseColumn));
                    sb.Append(']');
                }
            }
        }
        /// <summary>
        /// Debug prefix: ExternalSheet[supbook:first], or ExternalSheet[supbook:first-last] for a
        /// span, for example ExternalSheet[0:1-3].
        /// </summary>
        static internal void AppendExternRef(ExternalSheet es, StringBuilder sb)
        {
            sb.Append("ExternalSheet[");
            sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(es.SupbookIndex));
            sb.Append(':');

            int first = es.FirstSheet;
            sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(first));
            if (es.LastSheet != first)
            {
                sb.Append("-");
                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(es.LastSheet));
            }
            sb.Append(']');
        }
        #endregion
    }
}
