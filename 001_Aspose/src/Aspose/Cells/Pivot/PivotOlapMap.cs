/*
 * Links an OLAP measure group to a dimension by their indexes. The default constructor sets both
 * indexes to -1.
 */
using Aspose.Cells.Query;

namespace Aspose.Cells.Pivot
{
    internal class PivotOlapMap
    {
        internal int measureGroup;
        internal int dimension;
        internal PivotOlapMap()
        {
            this.measureGroup = this.dimension = -1;
        }

        internal PivotOlapMap(int measureGroup, int dimension)
        {
            this.measureGroup = measureGroup;
            this.dimension = dimension;
        }
    }
}
