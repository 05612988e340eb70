/*
 * Serializes an OLAP group member into record 445. It puts a group marker in the first of four
 * leading bytes, then writes the unique name as a wide string at offset 4.
 */
using Aspose.Cells.Pivot;
using Aspose.Cells.Core;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginPCDHGLGMemberRecord : XlsbRecord
    {
        internal BrtBeginPCDHGLGMemberRecord(Aspose.Cells.Pivot.PivotOlapGroupMember olapMember)
        {
            identifier = 445;
            int len = 4;
            len += (olapMember.uniqueName.Length * 2 + 4);
            data = new byte[len];
            if (olapMember.IsGroup)
                data[0] = 1;
            XlsbHelper.WriteXLWideString(data, 4, olapMember.uniqueName);
        }

    }
}
