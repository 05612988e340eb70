/*
 * Implements a rectangular reference bound to a specific ExternalSheet object, reusing PlainRange
 * for corner geometry, flag handling and the cell part of the text. Overriding BuildInstance is
 * what keeps the sheet binding: every shift, ToValid or derive step in PlainRange calls it. When a
 * result collapses to one cell, it returns the address counterpart, AddressWithExternSheet, on the
 * same sheet. ToRange resolves the sheet only inside the internal supbook and for exactly one
 * sheet. Text output puts a sheet reference or #REF! in front of the cell part.
 */
using System;
using System.Text;

using Aspose.Cells.CellsSs;
using Aspose.Cells;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    internal partial class RangeReference
    {
        private class RangeWithExternSheet : PlainRange
        {

            /// <summary>
            /// Passed on to every instance that BuildInstance creates. ToRange, IsSingle and the
            /// text methods read its supbook index and sheet span.
            /// </summary>
            private ExternalSheet m_ExternalSheet;
            public RangeWithExternSheet(ExternalSheet externalSheet, int startRow, int startColumn, int endRow, int endColumn)
                : base(startRow, startColumn, endRow, endColumn)
            {
                m_ExternalSheet = externalSheet;
            }
            public RangeWithExternSheet(ExternalSheet externalSheet, CellArea ca)
                : base(ca)
            {
                m_ExternalSheet = externalSheet;
            }
            /// <summary>
            /// Both overloads keep m_ExternalSheet, so PlainRange's shifts and derives stay on this
            /// sheet whether they produce a cell or a range.
            /// </summary>
            override public RangeReference BuildInstance(int row, int col)
            {
                return new AddressWithExternSheet(m_ExternalSheet, row, col);
            }
            override public RangeReference BuildInstance(int startRow, int startColumn, int endRow, int endColumn)
            {
                return new RangeWithExternSheet(m_ExternalSheet, startRow, startColumn, endRow, endColumn);
            }
            /// <summary>
            /// Returns null for a sheet of another supbook, a span of several sheets, or a sheet
            /// index outside 0..Count-1. Otherwise it orders the corners and builds the range
            /// there. For example, rows 5..2 and columns D..B give a range of 4 rows by 3 columns
            /// starting at row 2, column 1.
            /// </summary>
            override internal Range ToRange(FormulaBaseRelInfo relInfo)
            {
                WorksheetCollection wss = relInfo.GetWorksheets();
                if (m_ExternalSheet.SupbookIndex != wss.InternalSupbook)
                {
                    return null;
                }
                int index = m_ExternalSheet.FirstSheet;
                if (index != m_ExternalSheet.LastSheet ||
                    index < 0 || index >= wss.Count)
                {
                    return null;
                }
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
                    return wss[index].Cells.CreateRange(m_EndRow, startCol, m_StartRow - m_EndRow + 1, endCol - startCol + 1);
                }
                else
                {
                    return wss[index].Cells.CreateRange(m_StartRow, startCol, m_EndRow - m_StartRow + 1, endCol - startCol + 1);
                }

            }
            /// <summary>
            /// Single only when the corners meet and the reference spans exactly one sheet.
            /// </summary>
            override public bool IsSingle
            {
                get
                {
                    return base.IsSingle && m_ExternalSheet.FirstSheet == m_ExternalSheet.LastSheet;
                }
            }
            
            override public bool HasExternRef
            {
                get
                {
                    return true;
                }
            }
            override public ExternalSheet GetExternalSheet(FormulaBaseRelInfo relInfo)
            {
                return m_ExternalSheet;
            }

            override public ExternalSheet GetExternalSheet(WorksheetCollection wss)
            {
                return m_ExternalSheet;
            }
            /// <summary>
            /// Searches the table from the end, so the highest matching index wins when entries are
            /// duplicated. Returns null when the sheet is absent; the index found is narrowed to
            /// short.
            /// </summary>
            override public ExternRefPart ToExternRefPart(FormulaBaseRelInfo relInfo)
            {
                ExternalSheetCollection ess = relInfo.GetWorksheets().ExternSheets;
                for (int i = ess.Count - 1; i >= 0; i--)
                {
                    ExternalSheet es = ess[i];
                    if (es.Equals(m_ExternalSheet))
                    {
                        return ExternRefPart.CreateInstance((short)i);
                    }
                }
                return null;
            }

            override internal ExternalSheet ExternalSheet
            {
                get
                {
                    return m_ExternalSheet;
                }
            }
            /// <summary>
            /// The == test is a quick exit. Otherwise the two sheets match when supbook index,
            /// first sheet and last sheet are all equal.
            /// </summary>
            override internal bool EqualsExternalSheet(ExternalSheet es)
            {
                if (m_ExternalSheet == es)
                {
                    return true;
                }
                return m_ExternalSheet.SupbookIndex == es.SupbookIndex &&
                    m_ExternalSheet.FirstSheet == es.FirstSheet && m_ExternalSheet.LastSheet == es.LastSheet;
            }

            /// <summary>
            /// Matches by identity, or by equal supbook index, first sheet and last sheet.
            /// </summary>
            override internal bool EqualsExternalSheet(ExternalSheet es, FormulaCalcRelInfo relInfo)
            {
                if (m_ExternalSheet == es)
                {
                    return true;
                }
                return m_ExternalSheet.SupbookIndex == es.SupbookIndex &&
                    m_ExternalSheet.FirstSheet == es.FirstSheet && m_ExternalSheet.LastSheet == es.LastSheet;
            }


            /// <summary>
            /// Tag 4. Only the start corner is hashed; Equals also compares the end corner, and the
            /// sheet by ==.
            /// </summary>
            public override int GetHashCode()
            {
                return (m_StartRow << IndexLenFactor) | (m_StartColumn << RcLenFactor) | 4;
            }
            public override bool Equals(object obj)
            {
                if (!(obj is RangeWithExternSheet))
                {
                    return false;
                }
                RangeWithExternSheet r = (RangeWithExternSheet)obj;
                return m_StartRow == r.m_StartRow && m_EndRow == r.m_EndRow &&
                    m_StartColumn == r.m_StartColumn && m_EndColumn == r.m_EndColumn &&
                    m_ExternalSheet == r.m_ExternalSheet;
            }

            /// <summary>
            /// Debug text such as ExternalSheet[0:1-3]!A1:B2, with the $ signs written by
            /// PlainRange.
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                AppendExternRef(m_ExternalSheet,sb);
                sb.Append('!');
                base.ToString(sb);
                return sb.ToString();
            }

            public override void ToString(StringBuilder sb)
            {
                AppendExternRef(m_ExternalSheet, sb);
                sb.Append('!');
                base.ToString(sb);
            }
            public override void ToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
            {
                // A FirstSheet of 0xFFFF yields #REF!. When saving, nothing follows it; otherwise
                // the cell part is appended after it.
                if (m_ExternalSheet.FirstSheet == 0xFFFF)
                {
                    sb.Append("#REF!");
                    if (relInfo.ProcessType == CellsProcessType.Saving)
                    {
                        return;
                    }
                }
                else
                {
                    // An entry found in ExternSheets is written by its index. When FindIndex
                    // returns a negative value, the prefix is built from the sheet object.
                    int index = relInfo.Worksheets.ExternSheets.FindIndex(m_ExternalSheet);
                    sb.Append(index < 0 ? relInfo.GetExternRefText(m_ExternalSheet) : relInfo.GetExternRefText(index));
                }

                base.ToString(sb, relInfo);

            }
        }
    }
}
