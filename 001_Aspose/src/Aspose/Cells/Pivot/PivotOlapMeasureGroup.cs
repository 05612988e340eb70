/*
 * Holds the name and caption of one OLAP measure group. The default constructor leaves both null.
 */
using Aspose.Cells.Query;

namespace Aspose.Cells.Pivot
{
    internal class PivotOlapMeasureGroup 
    {
        internal string name;
        internal string caption;

        internal PivotOlapMeasureGroup()
        {
        }

        internal PivotOlapMeasureGroup(string name, string caption)
        {
            this.name = name;
            this.caption = caption;
        }

    }
}
