/*
 * Serializes a revision log header into one byte array. After the RevisionRRD prefix come a
 * 16-byte GUID, an 8-byte date, the maximum tab id, the minimum and maximum revision ids, the user
 * name and RId strings, then two counted lists. All sizes are computed up front in the constructor
 * before anything is written.
 */
using Aspose.Cells.OpenXLSB.DataInfo;
using Aspose.Cells.Revisions;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtRRHeaderRecord : XlsbRecord
    {
        internal XlsbBrtRRHeaderRecord(Revisions.RevisionLog log)
        {
            Revisions.RevisionHeader rh = log._Header;
            this.identifier = 411;
            // 64 fixed bytes plus 2 per character of both strings, 2 per tab id entry and 4 per
            // reviewed entry.
            int len = 64;
            len += rh.m_UserName.Length * 2 + rh.RId.Length * 2 + rh.m_TabIdMap.Length * 2;
            if (rh.m_ReviewedList != null)
                len += rh.m_ReviewedList.Length * 4;

            this.data = new byte[len];

            RevisionRRD why = new RevisionRRD(log);
            int current = why.Write(this.data);

            // m_Guid must hold at least 16 bytes or Array.Copy throws.
            Array.Copy(rh.m_Guid, 0, this.data, current, 16);
            current += 16;
            WriteShortDtr(rh.m_DateTime, current);
            current += 8;
            Array.Copy(BitConverter.GetBytes(rh.m_MaxTabId), 0, this.data, current, 2);
            current += 2;
            Array.Copy(BitConverter.GetBytes(rh.m_MinRevisionId), 0, this.data, current, 4);
            current += 4;
            Array.Copy(BitConverter.GetBytes(rh.m_MaxRevisionId), 0, this.data, current, 4);
            current += 4;
            // WriteString returns the offset after the string, so no manual advance is needed.
            current = WriteString(rh.m_UserName, current);
            current = WriteString(rh.RId, current);

            // A count followed by 2-byte entries; three tab ids take 4 + 6 = 10 bytes.
            int ilen = rh.m_TabIdMap.Length;
            Array.Copy(BitConverter.GetBytes(ilen), 0, this.data, current, 4);
            current += 4;
            for (int i = 0; i < ilen; i++)
            {
                Array.Copy(BitConverter.GetBytes(rh.m_TabIdMap[i]), 0, this.data, current, 2);
                current += 2;
            }

            // A null reviewed list still takes its 4-byte count, which stays zero because a new
            // array starts zeroed.
            if (rh.m_ReviewedList == null)
            {
                current += 4;
            }
            else
            {
                ilen = rh.m_ReviewedList.Length;
                Array.Copy(BitConverter.GetBytes(ilen), 0, this.data, current, 4);
                current += 4;
                for (int i = 0; i < ilen; i++)
                {
                    Array.Copy(BitConverter.GetBytes(rh.m_ReviewedList[i]), 0, this.data, current, 4);
                    current += 4;
                }
            }
        }
    }
}
