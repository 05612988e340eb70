/*
 * Serializes an OLAP calculated member into record 433. It writes flags, solve order and a set
 * marker in three four-byte slots, then the required name and MDX strings, then member name,
 * hierarchy and parent when present. The flags byte records which optional strings follow, so
 * sizing and writing must test the same fields in the same order.
 */
using System;
using System.Text;
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginPCDCalcMemRecord : XlsbRecord
    {
        internal BrtBeginPCDCalcMemRecord(PivotOlapCalculatedMember m)
        {
            identifier = 433;
            // Twelve bytes for the three fixed slots. Name and MDX are always counted, each as 4
            // bytes plus 2 per character.
            int len = 12;
            len += m.name.Length * 2 + 4;
            len += m.mdx.Length * 2 + 4;
            // Bits 0x1, 0x2 and 0x4 mark member name, hierarchy and parent.
            int flags = 0;
            if (m.memberName != null)
            {
                len += m.memberName.Length * 2 + 4;
                flags |= 0x1;
            }
            if (m.hierarchy != null)
            {
                len += m.hierarchy.Length * 2 + 4;
                flags |= 0x2;
            }
            if (m.parent != null)
            {
                len += m.parent.Length * 2 + 4;
                flags |= 0x4;
            }
            data = new byte[len];
            int startIndex = 0;
            data[startIndex] = (byte)flags;
            startIndex += 4;
            Array.Copy(BitConverter.GetBytes(m.solveOrder), 0, data, startIndex, 4);
            startIndex += 4;
            // A set member writes 1 in the slot's first byte; otherwise the slot stays zero.
            if (m.isSet)
                data[startIndex] = 0x1;

            startIndex += 4;

            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, m.name);
            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, m.mdx);
            if (m.memberName != null)
                startIndex = XlsbHelper.WriteXLWideString(data, startIndex, m.memberName);
            if (m.hierarchy != null)
                startIndex = XlsbHelper.WriteXLWideString(data, startIndex, m.hierarchy);
            if (m.parent != null)
                startIndex = XlsbHelper.WriteXLWideString(data, startIndex, m.parent);
        }
    }
}
