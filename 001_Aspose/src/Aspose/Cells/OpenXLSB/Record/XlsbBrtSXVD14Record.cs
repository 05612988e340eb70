/*
 * Serializes extended pivot field settings in 12 bytes. Byte 4 is 1 when item labels repeat and
 * byte 8 is 1 when the field is ignorable; every other byte stays zero.
 */
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtSXVD14Record : XlsbRecord
    {
        internal XlsbBrtSXVD14Record(PivotField field)
        {
            identifier = 1061;
            data = new byte[12];

            if (field.IsRepeatItemLabels)
                data[4] = 1;

            if (field._sxVd.IsIgnorable)
                data[8] = 1;

        }
    }
}
