/*
 * Implements a single-cell reference that names its sheet by a position in the workbook's
 * ExternSheets table instead of holding the ExternalSheet object. Every sheet lookup goes through
 * that index at call time, so the result follows whatever entry currently sits at m_RefIndex.
 * BuildInstance keeps the index when the shared shift and derive code in RangeReference makes new
 * cells or ranges. Text output either prints the raw index or asks FormulaBuildRelInfo for the
 * sheet prefix, and adds #REF! checks when saving.
 */
using System;
using System.Text;

using Aspose.Cells.CellsSs;
using Aspose.Cells;
using Aspose.Cells.Rds;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    internal partial class RangeReference
    {
        private class AddressWithRefIndex : RangeReference
        {
            /// <summary>
            /// Position in ExternSheets. It is not range-checked here, so every lookup assumes it
            /// is valid for the collection passed in.
            /// </summary>
            private int m_RefIndex;
            public AddressWithRefIndex(int refIndex, int startRow, int startColumn)
                : base(startRow, startColumn)
            {
                m_RefIndex = refIndex;
            }


            /// <summary>
            /// Both overloads keep m_RefIndex, so shifted or derived references stay on the same
            /// table entry; the four-argument one returns RangeWithRefIndex.
            /// </summary>
            override public RangeReference BuildInstance(int row, int col)
            {
                return new AddressWithRefIndex(m_RefIndex, row, col);
            }
            public override RangeReference BuildInstance(int startRow, int startColumn, int endRow, int endColumn)
            {
                return new RangeWithRefIndex(m_RefIndex, startRow, startColumn, endRow, endColumn);
            }

            /// <summary>
            /// Follows the same rules as the sheet-object variant: returns null for a foreign
            /// supbook, a span of several sheets, or a sheet index outside 0..Count-1.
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
                return wss[index].Cells.CreateRange(m_StartRow, m_StartColumn & COLUMNFLAG_COLVALUE, 1, 1);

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
            /// No search is needed, because the stored index is the token index; it is narrowed to
            /// short.
            /// </summary>
            override public ExternRefPart ToExternRefPart(FormulaBaseRelInfo relInfo)
            {
                return ExternRefPart.CreateInstance((short)m_RefIndex);
            }

            /// <summary>
            /// This variant holds no ExternalSheet object, so asking for one throws. Callers use
            /// GetExternalSheet or ExternSheetIndex instead.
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
            /// With no relInfo to resolve the index, no comparison is made and the answer is false.
            /// </summary>
            override internal bool EqualsExternalSheet(ExternalSheet es)
            {
                return false;
            }

            override internal bool EqualsExternalSheet(ExternalSheet es, FormulaCalcRelInfo relInfo)
            {
                // Resolves the index in the calc cache's worksheets, then matches by identity or
                // by equal supbook index, first sheet and last sheet.
                ExternalSheet curEs = relInfo.Cache.Worksheets.ExternSheets[m_RefIndex];
                if (curEs == es)
                {
                    return true;
                }
                return curEs.SupbookIndex == es.SupbookIndex &&
                    curEs.FirstSheet == es.FirstSheet && curEs.LastSheet == es.LastSheet;
            }


            /// <summary>
            /// Tag 2 in the low bits separates this variant from other types with the same cell.
            /// m_RefIndex is not hashed, so the same cell on different sheets collides, and Equals
            /// tells them apart.
            /// </summary>
            public override int GetHashCode()
            {
                return (m_StartRow << IndexLenFactor) | (m_StartColumn << RcLenFactor) | 2;
            }
            public override bool Equals(object obj)
            {
                if (!(obj is AddressWithRefIndex))
                {
                    return false;
                }
                AddressWithRefIndex r = (AddressWithRefIndex)obj;
                return m_StartRow == r.m_StartRow && m_StartColumn == r.m_StartColumn &&
                    m_RefIndex == r.m_RefIndex;
            }
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                ToString(sb);
                return sb.ToString();
            }
            /// <summary>
            /// Debug form, for example ExternRefIndex[3]!$B$3 for index 3.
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
                // Only saving validates the entry. In other process types the prefix is written
                // without these checks.
                if (relInfo.ProcessType == CellsProcessType.Saving)
                {
                    ExternalSheet es = relInfo.Worksheets.ExternSheets[m_RefIndex];
                    if (es == null || es.FirstSheet == 0xFFFF)
                    {
                        sb.Append("#REF!");
                        return;
                    }
                    SupbookData sd = relInfo.Worksheets.SupbookList[es.SupbookIndex];
                    // For a supbook other than Same or Internal, the sheet must appear in
                    // SheetNamesList. For example, FirstSheet 4 with only three names gives #REF!.
                    if (sd.Type != SupbookType.Same && sd.Type != SupbookType.Internal &&
                        (sd.SheetNamesList == null || es.FirstSheet >= sd.SheetNamesList.Length))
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
