/*
 * Implements a rectangular reference between two corner cells on the current sheet, and serves as
 * the base for the two extern-sheet range variants. Each corner stores its column together with
 * relative-row and relative-column flag bits, so every geometric result masks with
 * COLUMNFLAG_COLVALUE and every transformation rebuilds the flags corner by corner. Shift, ToValid
 * and the DeriveInstance overloads build their results through the virtual BuildInstance, which
 * lets subclasses keep their sheet binding. They collapse to a single-cell reference when both
 * corners meet with the same flags. The corners may be stored in reverse order: ToCellArea and
 * ToRange normalize them, while Width, Height and Contains use them as stored.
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
        private class PlainRange : RangeReference
        {
            /// <summary>
            /// End corner. m_EndColumn packs the column value with the same flag bits as
            /// m_StartColumn. It is a short, so a set relative-row bit makes it negative until it
            /// is masked.
            /// </summary>
            protected readonly int m_EndRow;
            protected readonly short m_EndColumn;
            internal PlainRange(int startRow, int startColumn, int endRow, int endColumn)
                : base(startRow, startColumn)
            {
                m_EndRow = endRow;
                m_EndColumn = (short)endColumn;
            }
            /// <summary>
            /// A CellArea carries no flag bits, so both corners come out absolute.
            /// </summary>
            internal PlainRange(CellArea ca)
                : base(ca.StartRow, ca.StartColumn)
            {
                m_EndRow = ca.EndRow;
                m_EndColumn = (short)ca.EndColumn;
            }

            /// <summary>
            /// Uses BuildInstance so the copy keeps the concrete type and its sheet binding.
            /// </summary>
            override public RangeReference GetCopy()
            {
                RangeReference result = BuildInstance(m_StartRow, m_StartColumn, m_EndRow, m_EndColumn);
                return result;
            }

            /// <summary>
            /// Rebinds the same corners to an index when refIndex is 0 or more, or to the current
            /// sheet for -1 and below. DeriveInstance(ExternalSheet) does the same with a sheet
            /// object or null.
            /// </summary>
            override public RangeReference DeriveInstance(int refIndex)
            {
                if (refIndex > -1)
                {
                    return new RangeWithRefIndex(refIndex, m_StartRow, m_StartColumn, m_EndRow, m_EndColumn);
                }
                return new PlainRange(m_StartRow, m_StartColumn, m_EndRow, m_EndColumn);
            }
            override public RangeReference DeriveInstance(ExternalSheet es)
            {
                if (es != null)
                {
                    return new RangeWithExternSheet(es, m_StartRow, m_StartColumn, m_EndRow, m_EndColumn);
                }
                return new PlainRange(m_StartRow, m_StartColumn, m_EndRow, m_EndColumn);
            }

            /// <summary>
            /// A single address can hold only one flag set, so an address is returned only when
            /// both corners share their relative flags. Otherwise a one-cell range keeps each
            /// corner's flags; for example, A$1:$A1 mapped to (5,2) stays a range, C$6:$C6.
            /// </summary>
            override public RangeReference DeriveInstance(int row, int col)
            {
                int dmask = m_StartColumn & COLUMNFLAG_RC;
                if (dmask == (m_EndColumn & COLUMNFLAG_RC))
                {
                    return BuildInstance(row, col | dmask);
                }

                return BuildInstance(row, col | dmask, row, col | (m_EndColumn & COLUMNFLAG_RC));
            }

            /// <summary>
            /// The new coordinates take this range's flags corner by corner. A degenerate input
            /// collapses to a single address only if both corners carry the same flags.
            /// </summary>
            override public RangeReference DeriveInstance(int startRow, int startColumn, int endRow, int endColumn)
            {
                int dmask = m_StartColumn & COLUMNFLAG_RC;
                if (startRow == endRow && startColumn == endColumn && dmask == (m_EndColumn & COLUMNFLAG_RC))
                {
                    return BuildInstance(startRow, startColumn | dmask);
                }

                return BuildInstance(startRow, startColumn | dmask, endRow, endColumn | (m_EndColumn & COLUMNFLAG_RC));
            }

            /// <summary>
            /// Works like the four-argument overload, but the result type is chosen from refIndex
            /// rather than from BuildInstance. An extern sheet object held by this instance is
            /// therefore not carried over.
            /// </summary>
            override public RangeReference DeriveInstance(int refIndex, int startRow, int startColumn, int endRow, int endColumn)
            {
                int dmask = m_StartColumn & COLUMNFLAG_RC;
                if (startRow == endRow && startColumn == endColumn &&
                    dmask == (m_EndColumn & COLUMNFLAG_RC))
                {
                    if (refIndex > -1)
                    {
                        return new AddressWithRefIndex(refIndex, startRow, startColumn | dmask);
                    }
                    return new RangeReference(startRow, startColumn | dmask);
                }
                if (refIndex > -1)
                {
                    return new RangeWithRefIndex(refIndex, startRow, startColumn | dmask, endRow, endColumn | (m_EndColumn & COLUMNFLAG_RC));
                }
                return new PlainRange(startRow, startColumn | dmask, endRow, endColumn | (m_EndColumn & COLUMNFLAG_RC));
            }


            #region Properties
            /// <summary>
            /// True even when both corners are the same cell.
            /// </summary>
            override public bool IsRangeFormat
            {
                get
                {
                    return true;
                }
            }
            override public int EndRow
            {
                get
                {
                    return m_EndRow;
                }
            }
            /// <summary>
            /// EndColumn strips the flags. EndColumnWithFlag masks with COLUMNFLAG_ALL so the
            /// sign-extended short comes back as its unsigned 16-bit pattern.
            /// </summary>
            override public int EndColumn
            {
                get
                {
                    return m_EndColumn & COLUMNFLAG_COLVALUE;
                }
            }
            override public int EndColumnWithFlag
            {
                get
                {
                    return m_EndColumn & COLUMNFLAG_ALL;
                }
            }

            /// <summary>
            /// A corner is absolute when its flag bit is clear. The end corner's flags are
            /// independent of the start corner's.
            /// </summary>
            override public bool AbsoluteEndRow
            {
                get
                {
                    return (m_EndColumn & COLUMNFLAG_ROW) == 0;
                }
            }
            override public bool AbsoluteEndColumn
            {
                get
                {
                    return (m_EndColumn & COLUMNFLAG_COLUMN) == 0;
                }
            }

            /// <summary>
            /// True when either corner has the flag, so a range such as A$1:A2 counts as having a
            /// relative row.
            /// </summary>
            override public bool HasRelativeRow
            {
                get
                {
                    return (m_StartColumn & COLUMNFLAG_ROW) != 0 ||
                        (m_EndColumn & COLUMNFLAG_ROW) != 0;
                }
            }
            override public bool HasRelativeColumn
            {
                get
                {
                    return (m_StartColumn & COLUMNFLAG_COLUMN) != 0 ||
                        (m_EndColumn & COLUMNFLAG_COLUMN) != 0;
                }
            }
            override public bool HasRelativeDimension
            {
                get
                {
                    return (m_StartColumn & COLUMNFLAG_RC) != 0 ||
                        (m_EndColumn & COLUMNFLAG_RC) != 0;
                }
            }
            
            /// <summary>
            /// Compares column values only, so $A1:A1 is single even though the corners differ in
            /// their flags.
            /// </summary>
            override public bool IsSingle
            {
                get
                {
                    return m_StartRow == m_EndRow &&
                        (m_StartColumn & COLUMNFLAG_COLVALUE) == (m_EndColumn & COLUMNFLAG_COLVALUE);
                }
            }
            override public bool IsSingleRow
            {
                get
                {
                    return m_StartRow == m_EndRow;
                }
            }
            override public bool IsSingleColumn
            {
                get
                {
                    return (m_StartColumn & COLUMNFLAG_COLVALUE) == (m_EndColumn & COLUMNFLAG_COLVALUE);
                }
            }
            /// <summary>
            /// Width and Height use the corners as stored. For example, start column 4 and end
            /// column 2 give a width of -1; ToValid or ToCellArea give the ordered form.
            /// </summary>
            override public int Width
            {
                get
                {
                    return (m_EndColumn & COLUMNFLAG_COLVALUE) - (m_StartColumn & COLUMNFLAG_COLVALUE) + 1;
                }
            }
            override public int Height
            {
                get
                {
                    return m_EndRow - m_StartRow + 1;
                }
            }
            #endregion
            #region Process methods
            /// <summary>
            /// Reorders reversed corners so that start is top-left, moving each flag with the
            /// coordinate it describes. Returns this when the corners are already in order.
            /// </summary>
            public override RangeReference ToValid()
            {
                if (m_StartRow > m_EndRow)
                {
                    // When both axes are reversed, the whole packed columns swap along with the
                    // rows, so every flag follows its own cell.
                    if (StartColumn > EndColumn)
                    {
                        return BuildInstance(m_EndRow, m_EndColumn, m_StartRow, m_StartColumn);
                    }
                    // When only the rows are reversed and both corners agree on row relativity,
                    // swapping the row numbers is enough.
                    if ((m_StartColumn & COLUMNFLAG_ROW) == (m_EndColumn & COLUMNFLAG_ROW))
                    {
                        return BuildInstance(m_EndRow, m_StartColumn, m_StartRow, m_EndColumn);
                    }
                    // When the row flags differ, the relative-row bit moves to the corner that now
                    // holds its row. For example, rows 5 (relative) to 2 (absolute) become start 2
                    // absolute and end 5 relative, with each column and its column flag left in
                    // place.
                    if ((m_StartColumn & COLUMNFLAG_ROW) != 0)
                    {
                        return BuildInstance(m_EndRow, m_StartColumn & COLUMNFLAG_EXCEPTROW,
                            m_StartRow, m_EndColumn | COLUMNFLAG_ROW);
                    }
                    return BuildInstance(m_EndRow, m_StartColumn | COLUMNFLAG_ROW,
                        m_StartRow, m_EndColumn & COLUMNFLAG_EXCEPTROW);

                }
                // When only the columns are reversed, the column value and its relative-column bit
                // swap (COLUMNFLAG_EXCEPTROW keeps both), while each relative-row bit stays with
                // its row, which did not move.
                if (StartColumn > EndColumn)
                {
                    if ((m_StartColumn & COLUMNFLAG_RC) == (m_EndColumn & COLUMNFLAG_RC))
                    {
                        return BuildInstance(m_StartRow, m_EndColumn, m_EndRow, m_StartColumn);
                    }
                    return BuildInstance(m_StartRow, (m_EndColumn & COLUMNFLAG_EXCEPTROW) | (m_StartColumn & COLUMNFLAG_ROW),
                        m_EndRow, (m_StartColumn & COLUMNFLAG_EXCEPTROW) | (m_EndColumn & COLUMNFLAG_ROW));
                }
                return this;
            }
            /// <summary>
            /// Only corners whose row is relative move; a range with both rows absolute returns
            /// this unchanged. For example, start row 3 (relative) and end row 10 (absolute)
            /// shifted by 2 become 5 and 10.
            /// </summary>
            public override RangeReference ShiftRow(int offset)
            {
                if ((m_StartColumn & COLUMNFLAG_ROW) != 0)
                {
                    if ((m_EndColumn & COLUMNFLAG_ROW) != 0)
                    {
                        return BuildInstance(m_StartRow + offset, m_StartColumn, m_EndRow + offset, m_EndColumn);
                    }
                    return BuildInstance(m_StartRow + offset, m_StartColumn, m_EndRow, m_EndColumn);
                }
                if ((m_EndColumn & COLUMNFLAG_ROW) != 0)
                {
                    return BuildInstance(m_StartRow, m_StartColumn, m_EndRow + offset, m_EndColumn);
                }
                return this;
            }

            /// <summary>
            /// The offset is added to the masked column value and the flags are ORed back. The sum
            /// is not masked again, so it must stay within 0..0x3FFF to keep the flag bits intact.
            /// </summary>
            public override RangeReference ShiftColumn(int offset)
            {
                if ((m_StartColumn & COLUMNFLAG_COLUMN) != 0)
                {
                    if ((m_EndColumn & COLUMNFLAG_COLUMN) != 0)
                    {
                        return BuildInstance(m_StartRow, (m_StartColumn & COLUMNFLAG_COLVALUE) + offset | (m_StartColumn & COLUMNFLAG_RC),
                            m_EndRow, (m_EndColumn & COLUMNFLAG_COLVALUE) + offset | (m_EndColumn & COLUMNFLAG_RC));
                    }
                    return BuildInstance(m_StartRow, (m_StartColumn & COLUMNFLAG_COLVALUE) + offset | (m_StartColumn & COLUMNFLAG_RC),
                        m_EndRow, m_EndColumn);
                }
                if ((m_EndColumn & COLUMNFLAG_COLUMN) != 0)
                {
                    return BuildInstance(m_StartRow, m_StartColumn, m_EndRow, (m_EndColumn & COLUMNFLAG_COLVALUE) + offset | (m_EndColumn & COLUMNFLAG_RC));
                }
                return this;
            }

            /// <summary>
            /// Combines ShiftRow and ShiftColumn in one BuildInstance call. The modified flag
            /// avoids building a new instance when both offsets are zero or no relative part moves.
            /// </summary>
            override public RangeReference Shift(int rowOffset, int colOffset)
            {
                int newStartRow = m_StartRow;
                int newEndRow = m_EndRow;
                int newStartColumn = m_StartColumn;
                int newEndColumn = m_EndColumn;
                bool modified = false;
                if (rowOffset != 0)
                {
                    if ((m_StartColumn & COLUMNFLAG_ROW) != 0)
                    {
                        newStartRow += rowOffset;
                        modified = true;
                    }
                    if ((m_EndColumn & COLUMNFLAG_ROW) != 0)
                    {
                        newEndRow += rowOffset;
                        modified = true;
                    }
                }
                if (colOffset != 0)
                {
                    if ((m_StartColumn & COLUMNFLAG_COLUMN) != 0)
                    {
                        newStartColumn = (m_StartColumn & COLUMNFLAG_COLVALUE) + colOffset |
                            (m_StartColumn & COLUMNFLAG_RC);
                        modified = true;
                    }
                    if ((m_EndColumn & COLUMNFLAG_COLUMN) != 0)
                    {
                        newEndColumn = (m_EndColumn & COLUMNFLAG_COLVALUE) + colOffset |
                            (m_EndColumn & COLUMNFLAG_RC);
                        modified = true;
                    }
                }
                if (modified)
                {
                    return BuildInstance(newStartRow, newStartColumn, newEndRow, newEndColumn);
                }
                return this;
            }

            #endregion
            #region InternalMethods
            /// <summary>
            /// Assumes the corners are in order: with start row 5 and end row 2, no row satisfies
            /// both bounds.
            /// </summary>
            override internal bool Contains(int row, int col)
            {
                return m_StartRow <= row && m_EndRow >= row &&
                    (m_StartColumn & COLUMNFLAG_COLVALUE) <= col && (m_EndColumn & COLUMNFLAG_COLVALUE) >= col;
            }
            override internal bool ContainsRow(int row)
            {
                return m_StartRow <= row && m_EndRow >= row;
            }
            override internal bool ContainsColumn(int col)
            {
                return (m_StartColumn & COLUMNFLAG_COLVALUE) <= col && (m_EndColumn & COLUMNFLAG_COLVALUE) >= col;
            }
            /// <summary>
            /// Produces an ordered CellArea without flags, whatever order the corners are in. For
            /// example, rows 5..2 and columns D..B give rows 2..5 and columns B..D.
            /// </summary>
            override internal CellArea ToCellArea()
            {
                int start = m_StartColumn & COLUMNFLAG_COLVALUE;
                int end = m_EndColumn & COLUMNFLAG_COLVALUE;
                if (m_StartRow > m_EndRow)
                {
                    if (start > end)
                    {
                        return CellArea.CreateCellArea(m_EndRow, end, m_StartRow, start);
                    }
                    return CellArea.CreateCellArea(m_EndRow, start, m_StartRow, end);
                }
                if (start > end)
                {
                    return CellArea.CreateCellArea(m_StartRow, end, m_EndRow, start);
                }
                return CellArea.CreateCellArea(m_StartRow, start, m_EndRow, end);
            }
            /// <summary>
            /// Builds the range on relInfo.Sheet after ordering columns and rows. The size on each
            /// axis is end minus start plus one.
            /// </summary>
            override internal Range ToRange(FormulaBaseRelInfo relInfo)
            {
                int startCol = m_StartColumn & COLUMNFLAG_COLVALUE;
                int endCol = m_EndColumn & COLUMNFLAG_COLVALUE;
                if (startCol > endCol)
                {
                    int temp = startCol;
                    startCol = endCol;
                    endCol = temp;
                }
                if (m_StartRow > m_EndRow)
                {
                    return relInfo.Sheet.Cells.CreateRange(m_EndRow, startCol, m_StartRow - m_EndRow + 1, endCol - startCol + 1);
                }
                else
                {
                    return relInfo.Sheet.Cells.CreateRange(m_StartRow, startCol, m_EndRow - m_StartRow + 1, endCol - startCol + 1);
                }
            }

            /// <summary>
            /// Ignores flags but not corner order: the CellArea must match the stored corners
            /// exactly.
            /// </summary>
            override internal bool Equals(CellArea ca)
            {
                return m_StartRow == ca.StartRow && m_EndRow == ca.EndRow &&
                    (m_StartColumn & COLUMNFLAG_COLVALUE) == ca.StartColumn && (m_EndColumn & COLUMNFLAG_COLVALUE) == ca.EndColumn;
            }

            override internal bool EqualsDimension(RangeReference another)
            {
                return this.Width == another.Width && this.Height == another.Height;
            }
            override internal bool EqualsDimension(CellArea another)
            {
                return this.Width == another.Width && this.Height == another.Height;
            }
            #endregion
            #region Output methods
            /// <summary>
            /// Writes the A1-style span without $ signs.
            /// </summary>
            public override void RangeToName(StringBuilder sb)
            {
                RangeHelper.RangeToName(sb, m_StartRow, m_StartColumn & COLUMNFLAG_COLVALUE, m_EndRow, m_EndColumn & COLUMNFLAG_COLVALUE);
            }
            #endregion
            #region Utilities
            /// <summary>
            /// Tag 3 marks a plain range. The end corner is not hashed, so ranges that share a
            /// start cell collide and Equals decides.
            /// </summary>
            public override int GetHashCode()
            {
                return (m_StartRow << IndexLenFactor) | (m_StartColumn << RcLenFactor) | 3;
            }
            public override bool Equals(object obj)
            {
                if (!(obj is PlainRange))
                {
                    return false;
                }

                PlainRange r = (PlainRange)obj;

                // The HasExternRef test stops the extern-sheet subclasses, which are also
                // PlainRange, from equalling a plain range with the same corners.
                return !r.HasExternRef &&
                    m_StartRow == r.m_StartRow && m_EndRow == r.m_EndRow &&
                    m_StartColumn == r.m_StartColumn && m_EndColumn == r.m_EndColumn;
            }
            /// <summary>
            /// Debug text without $ signs; the StringBuilder overload below keeps them.
            /// </summary>
            public override string ToString()
            {
                return RangeHelper.RangeToName(m_StartRow, m_StartColumn & COLUMNFLAG_COLVALUE, m_EndRow, m_EndColumn & COLUMNFLAG_COLVALUE);
            }
            public override void ToString(StringBuilder sb)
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
                sb.Append(':');
                if (AbsoluteEndColumn)
                {
                    sb.Append('$');
                }
                CellsHelper.ColumnIndexToName(sb, m_EndColumn & COLUMNFLAG_COLVALUE);
                if (AbsoluteEndRow)
                {
                    sb.Append('$');
                }
                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(m_EndRow + 1));
            }

            /// <summary>
            /// Chooses one of three shapes. Whole rows are used when the columns run from 0 to
            /// MaxColumnIndex, and whole columns when the rows run from 0 to MaxRowIndex; otherwise
            /// a corner-to-corner area is written. The whole-row test is tried first, and each
            /// shape has an A1 and an R1C1 form.
            /// </summary>
            public override void ToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
            {
                int startCol = m_StartColumn & COLUMNFLAG_COLVALUE;
                int endCol = m_EndColumn & COLUMNFLAG_COLVALUE;

                // Whole rows also require both column corners to be equally absolute. The A1 form
                // is, for example, $3:5 for rows 2 (absolute) to 4 (relative).
                if (startCol == 0 && endCol == relInfo.MaxColumnIndex && AbsoluteStartColumn == AbsoluteEndColumn)
                {
                    if (!relInfo.IsRC)
                    {
                        if (AbsoluteStartRow)
                        {
                            sb.Append('$');
                        }
                        sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(m_StartRow + 1));
                        sb.Append(':');
                        if (AbsoluteEndRow)
                        {
                            sb.Append('$');
                        }
                        sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(m_EndRow + 1));
                    }
                    else if (!AbsoluteStartRow && !AbsoluteEndRow && m_StartRow == relInfo.BaseRow && m_EndRow == m_StartRow)
                    {
                        // The short form R:R is used when both rows are relative and equal to
                        // BaseRow.
                        sb.Append("R:R");
                    }
                    else
                    {
                        // Absolute rows print 1-based. Relative rows print their offset from
                        // BaseRow in brackets, and nothing when the offset is zero. For example,
                        // relative rows 3..7 with BaseRow 5 give R[-2]:R[2].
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
                        // The second half is omitted when both corners are the same row with the
                        // same absoluteness, so an absolute row 4 alone prints R4.
                        if (m_StartRow != m_EndRow || AbsoluteStartRow != AbsoluteEndRow)
                        {
                            sb.Append(":R");
                            if (AbsoluteEndRow)
                            {
                                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(m_EndRow + 1));
                            }
                            else if (m_EndRow != relInfo.BaseRow)
                            {
                                sb.Append('[');
                                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(m_EndRow - relInfo.BaseRow));
                                sb.Append(']');
                            }
                        }
                    }
                }
                else if (m_StartRow == 0 && m_EndRow == relInfo.MaxRowIndex && AbsoluteStartRow == AbsoluteEndRow)
                {
                    // Whole columns in A1 form, for example $B:D.
                    if (!relInfo.IsRC)
                    {
                        if (AbsoluteStartColumn)
                        {
                            sb.Append('$');
                        }
                        CellsHelper.ColumnIndexToName(sb, startCol);
                        sb.Append(':');
                        if (AbsoluteEndColumn)
                        {
                            sb.Append('$');
                        }
                        CellsHelper.ColumnIndexToName(sb, endCol);
                    }
                    else if (m_StartColumn == m_EndColumn && startCol == relInfo.BaseColumn && !AbsoluteStartColumn)
                    {
                        // C:C is printed when both packed columns match exactly and the column is
                        // relative and equal to BaseColumn.
                        sb.Append("C:C");
                    }
                    else
                    {
                        // Absolute columns print as 1-based numbers and relative ones as a
                        // bracketed offset from BaseColumn. For example, relative B..D with
                        // BaseColumn 0 give C[1]:C[3].
                        sb.Append('C');
                        if (AbsoluteStartColumn)
                        {
                            sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(startCol + 1));
                        }
                        else if (startCol != relInfo.BaseColumn)
                        {
                            sb.Append('[');
                            sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(startCol - relInfo.BaseColumn));
                            sb.Append(']');
                        }
                        if (startCol != endCol || AbsoluteStartColumn != AbsoluteEndColumn)
                        {
                            sb.Append(":C");
                            if (AbsoluteEndColumn)
                            {
                                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(endCol + 1));
                            }
                            else if (endCol != relInfo.BaseColumn)
                            {
                                sb.Append('[');
                                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(endCol - relInfo.BaseColumn));
                                sb.Append(']');
                            }
                        }
                    }
                }
                else if (!relInfo.IsRC)
                {
                    // General A1 area such as $A$1:B2, with each corner carrying its own $ signs.
                    if (AbsoluteStartColumn)
                    {
                        sb.Append('$');
                    }
                    CellsHelper.ColumnIndexToName(sb, startCol);
                    if (AbsoluteStartRow)
                    {
                        sb.Append('$');
                    }
                    sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(m_StartRow + 1));
                    sb.Append(':');
                    if (AbsoluteEndColumn)
                    {
                        sb.Append('$');
                    }
                    CellsHelper.ColumnIndexToName(sb, m_EndColumn & COLUMNFLAG_COLVALUE);
                    if (AbsoluteEndRow)
                    {
                        sb.Append('$');
                    }
                    sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(m_EndRow + 1));
                }
                else
                {
                    // General R1C1 area, with every part written for both corners. For example,
                    // cells B3:C4, relative, with base (0,0) give R[2]C[1]:R[3]C[2].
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
                        sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(startCol + 1));
                    }
                    else if (startCol != relInfo.BaseColumn)
                    {
                        sb.Append('[');
                        sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(startCol - relInfo.BaseColumn));
                        sb.Append(']');
                    }
                    sb.Append(":R");
                    if (AbsoluteEndRow)
                    {
                        sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(m_EndRow + 1));
                    }
                    else if (m_EndRow != relInfo.BaseRow)
                    {
                        sb.Append('[');
                        sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(m_EndRow - relInfo.BaseRow));
                        sb.Append(']');
                    }
                    sb.Append('C');
                    if (AbsoluteEndColumn)
                    {
                        sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr((m_EndColumn & COLUMNFLAG_COLVALUE) + 1));
                    }
                    else if (endCol != relInfo.BaseColumn)
                    {
                        sb.Append('[');
                        sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(endCol - relInfo.BaseColumn));
                        sb.Append(']');
                    }

                }

            }
            #endregion
        }
    }
}
