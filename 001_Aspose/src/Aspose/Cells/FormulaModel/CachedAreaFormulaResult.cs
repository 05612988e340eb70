/*
 * Holds the cell area of a cached array formula result, a Remainder counter and two flags, plus
 * Discharge, an empty virtual hook for subclasses.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Memory cache model of array formula
    /// </summary>
    class CachedAreaFormulaResult
    {
        internal readonly CellArea Area;
        internal int Remainder;
        internal bool Removable = false;
        internal bool CheckRemovable = true;

        internal CachedAreaFormulaResult(CellArea ca)
        {
            Area = ca;
            // Starts at the area's cell count, so a 3-wide, 2-high area begins at 6.
            Remainder = ca.Width * ca.Height;
        }

        internal virtual void Discharge()
        {
        }
    }
}
