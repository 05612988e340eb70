/*
 * Serializes an OLAP group level into record 437. It writes a user-defined flag byte, then the
 * unique name and caption as consecutive wide strings.
 */
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginPCDHGLevelRecord : XlsbRecord
    {
        internal BrtBeginPCDHGLevelRecord(Aspose.Cells.Pivot.PivotOlapGroupLevel groupLevel)
        {
            identifier = 437;
            // One byte for the flag; each string then takes 4 bytes plus 2 per character.
            int len = 1;
            len += (4 + groupLevel.uniqueName.Length * 2);
            len += (4 + groupLevel.caption.Length * 2);
            data = new byte[len];
            if (groupLevel.IsUser)
                data[0] = 1;
            int startIndex = 1;
            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, groupLevel.uniqueName);
            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, groupLevel.caption);
        }

    }
}
