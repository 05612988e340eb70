/*
 * Implements a rectangular reference that names its sheet by an index into the workbook's
 * ExternSheets table, on top of PlainRange's corner geometry and flag handling. Sheet lookups
 * resolve the index against whichever WorksheetCollection or calc cache is passed in at call time.
 * BuildInstance keeps the index, so PlainRange's shifts and derives stay on the same entry, and a
 * result that collapses to one cell becomes an AddressWithRefIndex. When saving, text output
 * writes #REF! for an entry that is missing or reported as an error sheet.
 */
using System;
using System.Text;

using Aspose.Cells.CellsSs;
using Aspose.Cells;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Rds;

namespace Aspose.Cells.FormulaModel
{
    internal partial class RangeReference
    {
        private class RangeWithRefIndex : PlainRange
        {
            /// <summary>
            /// Index into ExternSheets. It is not range-checked here, so each lookup relies on it
            /// being valid for the collection used.
            /// </summary>
            private int m_RefIndex;

            public RangeWithRefIndex(int refIndex, int startRow, int startColumn, int endRow, int endColumn)
                : base(startRow, startColumn, endRow, endColumn)
            {
                m_RefIndex = refIndex;
            }
            public RangeWithRefIndex(int refIndex, CellArea ca)
                : base(ca)
            {
                m_RefIndex = refIndex;
            }

            /// <summary>
            /// Both overloads keep m_RefIndex, returning the address variant for one cell and this
            /// range type otherwise.
            /// </summary>
            override public RangeReference BuildInstance(int row, int col)
            {
                return new AddressWithRefIndex(m_RefIndex, row, col);
            }
            override public RangeReference BuildInstance(int startRow, int startColumn, int endRow, int endColumn)
            {
                return new RangeWithRefIndex(m_RefIndex, startRow, startColumn, endRow, endColumn);
            }

            /// <summary>
            /// Resolves the entry by index, then applies the same internal-supbook and single-sheet
            /// rules as the sheet-object variant. It then orders the corners; for example, start
            /// column 3 and end column 1 are swapped so the range starts at column 1 with a width
            /// of 3.
            /// </summary>
            override internal Range ToRange(FormulaBaseRelInfo relInfo)
            {
                WorksheetCollection wss = relInfo.GetWorksheets();
                ExternalSheet es = wss.ExternSheets[m_RefIndex];
                if (es.SupbookIndex != wss.InternalSupbook)
                {
                    return null;
                }
                int index = es.FirstSheet;
                if (index != es.LastSheet ||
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
            
            override public bool HasExternRef
            {
                get
                {
                    return true;
                }
            }
            override public ExternalSheet GetExternalSheet(FormulaBaseRelInfo relInfo)
            {
                return relInfo.GetWorksheets().ExternSheets[m_RefIndex];
            }

            override public ExternalSheet GetExternalSheet(WorksheetCollection wss)
            {
                return wss.ExternSheets[m_RefIndex];
            }
            /// <summary>
            /// The stored index is the token index, narrowed to short, so no table search is
            /// needed.
            /// </summary>
            override public ExternRefPart ToExternRefPart(FormulaBaseRelInfo relInfo)
            {
                return ExternRefPart.CreateInstance((short)m_RefIndex);
            }

            /// <summary>
            /// No ExternalSheet object is held, so asking for one throws; use GetExternalSheet or
            /// ExternSheetIndex instead.
            /// </summary>
            override internal ExternalSheet ExternalSheet
            {
                get
                {
                    throw new CellsException(ExceptionType.Formula, "Illegal operation for inner model: Reference.ExternalSheet");
                }
            }

            override internal int ExternSheetIndex
            {
                get
                {
                    return m_RefIndex;
                }
            }
            /// <summary>
            /// With no relInfo to resolve the index, the answer is always false.
            /// </summary>
            override internal bool EqualsExternalSheet(ExternalSheet es)
            {
                return false;
            }

            override internal bool EqualsExternalSheet(ExternalSheet es, FormulaCalcRelInfo relInfo)
            {
                // Looks the index up in the calc cache, then compares by identity or by equal
                // supbook index, first sheet and last sheet.
                ExternalSheet curEs = relInfo.Cache.Worksheets.ExternSheets[m_RefIndex];
                if (curEs == es)
                {
                    return true;
                }
                return curEs.SupbookIndex == es.SupbookIndex &&
                    curEs.FirstSheet == es.FirstSheet && curEs.LastSheet == es.LastSheet;
            }

            /// <summary>
            /// Tag 5. Neither the end corner nor m_RefIndex is hashed, so Equals separates
            /// references that collide.
            /// </summary>
            public override int GetHashCode()
            {
                return (m_StartRow << IndexLenFactor) | (m_StartColumn << RcLenFactor) | 5;
            }
            public override bool Equals(object obj)
            {
                if (!(obj is RangeWithRefIndex))
                {
                    return false;
                }
                RangeWithRefIndex r = (RangeWithRefIndex)obj;
                return m_StartRow == r.m_StartRow && m_EndRow == r.m_EndRow &&
                    m_StartColumn == r.m_StartColumn && m_EndColumn == r.m_EndColumn &&
                    m_RefIndex == r.m_RefIndex;
            }

            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                ToString(sb);
                return sb.ToString();
            }
            
            /// <summary>
            /// Debug form, for example ExternRefIndex[2]!$A$1:B4.
            /// </summary>
            public override void ToString(StringBuilder sb)
            {
                sb.Append("ExternRefIndex[");
                sb.Append(PalFormatter.IntToStr(m_RefIndex));
                sb.Append("]!");
                base.ToString(sb);
            }

            public override void ToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
            {
                // Only saving checks the entry, and IsErrorSheet decides against
                // relInfo.Worksheets. In other process types the prefix from GetExternRefText is
                // always written.
                if (relInfo.ProcessType == CellsProcessType.Saving)
                {
                    ExternalSheet es = relInfo.Worksheets.ExternSheets[m_RefIndex];
                    if (es == null || es.IsErrorSheet(relInfo.Worksheets))
                    {
                        sb.Append("#REF!");
                        return;
                    }
                }

                sb.Append(relInfo.GetExternRefText(m_RefIndex));
                base.ToString(sb, relInfo);
            }
        }
    }
}
