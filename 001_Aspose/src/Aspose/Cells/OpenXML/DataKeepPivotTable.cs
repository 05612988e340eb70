/*
 * Kept pivot table values as strings: the definition target, the location and the row page count.
 */
using System;

namespace Aspose.Cells.OpenXML
{
    internal class DataKeepPivotTable
    {
        //ref of definition file
        internal String Target;
        internal String Location;
        internal String RowPageCount;
    }
}
