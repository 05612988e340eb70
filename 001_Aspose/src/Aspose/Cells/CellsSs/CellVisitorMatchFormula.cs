/*
 * Tests formula cells against a target formula, either by exact text or by substring search. One
 * formula builder is set up in the constructor and shared by every Visit call. The builder renders
 * each cell's formula in R1C1 or A1 style and in local or invariant form, as chosen by the caller.
 */
using Aspose.Cells.FormulaModel;
using System;

namespace Aspose.Cells.CellsSs
{
    /// <summary>
    /// Matching cells to specified formula
    /// </summary>
    internal class CellVisitorMatchFormula : ICellVisitor
    {
        private readonly string m_Formula;

        private readonly bool m_Contains;

        private readonly FormulaBuildRelInfo m_Builder;

        internal CellVisitorMatchFormula(Cells cells, string formula, bool contains, bool isR1C1, bool isLocal)
        {
            m_Formula = formula;
            m_Contains = contains;
            // The builder is configured once here with the sheet, so each visited cell only
            // renders its formula and does no further setup.
            m_Builder = new FormulaBuildRelInfo(cells.sheet, CellsProcessType.None, isLocal);
            m_Builder.ExceptionForInvalid = false;
            if (isR1C1)
            {
                m_Builder.IsRC = true;
            }
            m_Builder.ResetForCell();
        }

        public bool Visit(AbstractRow rowData, int position)
        {
            if (rowData.GetTypeByPosition(position) != RawCellValueType.Formula)
                return false;

            var cell = (FormulaCell)rowData.GetValueByPosition(position);

            string value = cell.GetFormula(m_Builder, true);
            if (m_Contains)
            {
                // Only the cell's text is upper-cased, not the target. For the cell "=SUM(A1)",
                // the target "SUM" matches but "sum" does not. A null rendering never matches.
                if (value == null || value.ToUpper().IndexOf(m_Formula) < 0)
                {
                    return false;
                }
            }
            else
            {
                // Exact mode uses ordinary string equality, which is case-sensitive, so "=sum(A1)"
                // differs from "=SUM(A1)".
                if (value != m_Formula)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
