/*
 * Decides whether a cell counts as non-blank. A null cell never counts. With both flags off, every
 * other cell counts. The flags can make empty strings blank, and can make formulas whose cached
 * result is null or an empty string blank.
 */
using System;
using Aspose.Cells.FormulaModel;

namespace Aspose.Cells.CellsSs
{
    /// <summary>
    /// Not null cell matcher visitor for iterating
    /// </summary>
    /// <remarks>Note that empty formula is also no null cell.</remarks>
    internal class CellVisitorMatchNonBlank : ICellVisitor
    {
        private readonly bool m_EmptyStringAsBlank;

        private readonly bool m_EmptyFormulaAsBlank;

        /// <summary>
        /// With this constructor, formulas always count as non-blank whatever their cached result.
        /// </summary>
        public CellVisitorMatchNonBlank(bool emptyStringAsBlank)
        {
            m_EmptyStringAsBlank = emptyStringAsBlank;
            m_EmptyFormulaAsBlank = false;
        }

        public CellVisitorMatchNonBlank(bool emptyStringAsBlank, bool emptyFormulaAsBlank)
        {
            m_EmptyStringAsBlank = emptyStringAsBlank;
            m_EmptyFormulaAsBlank = emptyFormulaAsBlank;
        }

        public bool Visit(AbstractRow rowData, int position)
        {
            // When both flags are off, the type check at the end is enough, and no cell value is
            // read.
            if (m_EmptyStringAsBlank || m_EmptyFormulaAsBlank)
            {
                RawCellValueType type = rowData.GetTypeByPosition(position);
                if (type == RawCellValueType.Null)
                    return false;

                if (type == RawCellValueType.String)
                    return !m_EmptyStringAsBlank || ((RefString)rowData.GetValueByPosition(position)).Value.Length > 0;

                if (m_EmptyFormulaAsBlank && type == RawCellValueType.Formula)
                {
                    var f = (FormulaCell)rowData.GetValueByPosition(position);
                    // A formula whose cached result is "" is blank, and one whose result is 0 is
                    // non-blank. Here a string result is read as a plain string, unlike the string
                    // cell above.
                    return f.RawType != RawCellValueType.Null && (f.RawType != RawCellValueType.String || ((string)f.Value).Length > 0);
                }

                // Numbers, booleans and the remaining types all count as non-blank.
                return true;
            }
            return rowData.GetTypeByPosition(position) != RawCellValueType.Null;
        }
    }
}
