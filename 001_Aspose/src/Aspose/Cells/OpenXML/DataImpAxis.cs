/*
 * Plain record of one chart axis read from the file, linking the Axis to the axis it crosses and
 * keeping the crossing settings as raw strings.
 */
using Aspose.Cells.Charts;

namespace Aspose.Cells.OpenXML
{
    internal class DataImpAxis
    {
        internal Axis AxRef;

        internal Axis CrossAxRef;

        internal string Id;

        internal string CrossId;

        internal string Crosses;

        internal string CrossesAt;

        internal bool IsPrmAxis = true;

        internal string CrossBetween;

        internal bool IsPercentMultipled = false;
    }
}
