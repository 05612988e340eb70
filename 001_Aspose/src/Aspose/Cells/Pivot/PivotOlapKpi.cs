/*
 * Holds the string settings of one OLAP KPI: names, caption, display folder, measure group, parent
 * and the value, goal, status, trend, weight and time expressions.
 */
namespace Aspose.Cells.Pivot
{
    internal class PivotOlapKpi
    {
        internal string uniqueName;
        internal string caption;
        internal string displayFolder;
        internal string measureGroup;
        internal string parent;
        internal string value;
        internal string goal;
        internal string status;
        internal string trend;
        internal string weight;
        internal string time;

        internal PivotOlapKpi()
        {
        }

        /// <summary>
        /// Copies all eleven string fields from source.
        /// </summary>
        internal PivotOlapKpi(PivotOlapKpi source)
        {
            this.uniqueName = source.uniqueName;
            this.caption = source.caption;
            this.displayFolder = source.displayFolder;
            this.measureGroup = source.measureGroup;
            this.parent = source.parent;
            this.value = source.value;
            this.goal = source.goal;
            this.status = source.status;
            this.trend = source.trend;
            this.weight = source.weight;
            this.time = source.time;
        }
    }
}
