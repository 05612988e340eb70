/*
 * Serializes an OLAP group into record 441. It writes a four-byte id and a byte flagging a parent,
 * then the name, unique name and caption, and the unique parent when it is set.
 */
using System;
using System.Text;
using Aspose.Cells.Pivot;
using Aspose.Cells.Core;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginPCDHGLGroupRecord : XlsbRecord
    {
        internal BrtBeginPCDHGLGroupRecord(Aspose.Cells.Pivot.PivotOlapGroup olapGroup)
        {
            identifier = 441;
            // Five fixed bytes hold the id and the parent flag, and each string adds 4 bytes plus
            // 2 per character. Names "a", "b" and "c" without a parent give 5 + 3 × 6 = 23.
            int len = 5;
            len += 4 + olapGroup.name.Length * 2;
            len += 4 + olapGroup.uniqueName.Length * 2;
            len += 4 + olapGroup.caption.Length * 2;
            if (olapGroup.uniqueParent != null)
            {
                len += 4 + olapGroup.uniqueParent.Length * 2;
            }
            data = new byte[len];
            Array.Copy(BitConverter.GetBytes(olapGroup.id), 0, data, 0, 4);
            // The flag byte at offset 4 must agree with whether the parent string is appended
            // below.
            if (olapGroup.uniqueParent != null)
            {
                data[4] = 1;
            }
            int startIndex = 5;
            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, olapGroup.name);
            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, olapGroup.uniqueName);
            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, olapGroup.caption);
            if (olapGroup.uniqueParent!=null)
                startIndex = XlsbHelper.WriteXLWideString(data, startIndex, olapGroup.uniqueParent);
        }
    }
}
