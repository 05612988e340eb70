/*
 * Implements a single-cell reference that is bound to a specific ExternalSheet object rather than
 * to an index in the workbook's extern-sheet table. BuildInstance keeps the same ExternalSheet
 * when the shared shift and derive code in RangeReference makes new cells or ranges, so a moved
 * reference stays on its sheet. ToRange resolves to a worksheet only for a one-sheet reference
 * inside the internal supbook. ToExternRefPart finds the table index by searching. Text output
 * either builds debug text with AppendExternRef or asks FormulaBuildRelInfo for the sheet prefix,
 * and writes #REF! for a FirstSheet of 0xFFFF.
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
        private class AddressWithExternSheet : RangeReference
        {
            /// <summary>
            /// The sheet this reference points at, passed on to every instance that BuildInstance
            /// creates from it.
            /// </summary>
            private ExternalSheet m_ExternalSheet;
            public AddressWithExternSheet(ExternalSheet externalSheet, int startRow, int startColumn)
                : base(startRow, startColumn)
            {
                m_ExternalSheet = externalSheet;
            }

            /// <summary>
            /// Both BuildInstance overloads carry m_ExternalSheet over, so results of Shift,
            /// DeriveInstance and GetCopy stay on the same sheet. The four-argument overload
            /// returns the range counterpart, RangeWithExternSheet.
            /// </summary>
            override public RangeReference BuildInstance(int row, int col)
            {
                return new AddressWithExternSheet(m_ExternalSheet, row, col);
            }
            public override RangeReference BuildInstance(int startRow, int startColumn, int endRow, int endColumn)
            {
                return new RangeWithExternSheet(m_ExternalSheet, startRow, startColumn, endRow, endColumn);
            }

            /// <summary>
            /// Returns null unless the reference names exactly one sheet of the internal supbook
            /// whose index lies in 0..Count-1. For example, FirstSheet 2 and LastSheet 2 with five
            /// worksheets give a one-cell range on sheet 2, while FirstSheet 1 and LastSheet 3 give
            /// null.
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
                // Masking with COLUMNFLAG_COLVALUE keeps the relative-row and relative-column bits
                // out of the column index.
                return wss[index].Cells.CreateRange(m_StartRow, m_StartColumn & COLUMNFLAG_COLVALUE, 1, 1);

            }
            /// <summary>
            /// A reference that spans several sheets counts as not single, even though it names one
            /// cell.
            /// </summary>
            override public bool IsSingle
            {
                get
                {
                    return m_ExternalSheet.FirstSheet == m_ExternalSheet.LastSheet;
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
            /// Searches the extern-sheet table from the end, so when entries are duplicated the
            /// highest matching index wins. Returns null when no entry is Equal. The index is
            /// narrowed to short for the token.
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

            override internal bool EqualsExternalSheet(ExternalSheet es, FormulaCalcRelInfo relInfo)
            {
                if (m_ExternalSheet == es)
                {
                    return true;
                }
                // A null target stands for the sheet being calculated, so the match is handed to
                // relInfo.IsCurrent.
                if (es == null)
                {
                    return relInfo.IsCurrent(m_ExternalSheet);
                }
                return m_ExternalSheet.SupbookIndex == es.SupbookIndex &&
                    m_ExternalSheet.FirstSheet == es.FirstSheet && m_ExternalSheet.LastSheet == es.LastSheet;
            }

            /// <summary>
            /// Uses the base layout (row shifted by 11, packed column shifted by 3) plus tag 1 in
            /// the low three bits, which the column shift leaves free. For example, row 2, column 3
            /// gives 4096|24|1 = 4121.
            /// </summary>
            public override int GetHashCode()
            {
                return (m_StartRow << IndexLenFactor) | (m_StartColumn << RcLenFactor) | 1;
            }
            public override bool Equals(object obj)
            {
                if (!(obj is AddressWithExternSheet))
                {
                    return false;
                }
                AddressWithExternSheet r = (AddressWithExternSheet)obj;
                // The flags are part of m_StartColumn, so $A$1 and A1 on the same sheet are not
                // equal. The sheet is compared with ==, not field by field as EqualsExternalSheet
                // does.
                return m_StartRow == r.m_StartRow && m_StartColumn == r.m_StartColumn &&
                    m_ExternalSheet == r.m_ExternalSheet;
            }

            /// <summary>
            /// Debug text such as ExternalSheet[0:2]!$B$3, built without a FormulaBuildRelInfo to
            /// resolve a sheet name.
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
                // A FirstSheet of 0xFFFF is written as #REF!. When saving, nothing follows it;
                // otherwise the cell text is still appended after it.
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
                    // Uses the index-based prefix when FindIndex finds the sheet in the table.
                    // When FindIndex returns a negative value, the prefix is built from the sheet
                    // object itself.
                    int index = relInfo.Worksheets.ExternSheets.FindIndex(m_ExternalSheet);
                    sb.Append(index < 0 ? relInfo.GetExternRefText(m_ExternalSheet) : relInfo.GetExternRefText(index));
                }

                base.ToString(sb, relInfo);
            }
        }
    }
}
