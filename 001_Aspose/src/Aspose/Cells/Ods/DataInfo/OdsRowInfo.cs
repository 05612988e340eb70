/*
 * Holds a row index, its repeat count and its cell style name.
 */
using System;

namespace Aspose.Cells.Ods.DataInfo
{
    internal class OdsRowInfo
    {
        internal int Index;
        internal int Repeated;
        internal string CellStyleName;
    }
}
