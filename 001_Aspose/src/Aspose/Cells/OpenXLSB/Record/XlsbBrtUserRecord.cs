/*
 * Builds the record for a revision user: a 4-byte id, a 16-byte GUID, an 8-byte date through
 * WriteShortDtr, then the name through WriteString.
 */
using Aspose.Cells.OpenXLSB.DataInfo;
using Aspose.Cells.Revisions;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtUserRecord : XlsbRecord
    {
        internal XlsbBrtUserRecord(Revisions.RevisionUser user)
        {
            this.identifier = 400;
            // 28 fixed bytes plus 4 for the string's prefix, plus 2 per name character when the
            // name is set.
            int len = 32;
            if (user.m_Name != null)
                len += user.m_Name.Length * 2;

            this.data = new byte[len];
            int current = 0;

            Array.Copy(BitConverter.GetBytes(user.m_Id), 0, this.data, current, 4);
            current += 4;
            Array.Copy(user.m_Guid, 0, this.data, current, 16);
            current += 16;
            WriteShortDtr(user.m_DateTime, current);
            current += 8;
            WriteString(user.m_Name, current);
        }
    }
}
