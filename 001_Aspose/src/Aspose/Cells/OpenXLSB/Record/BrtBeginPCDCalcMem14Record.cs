/*
 * Serializes the newer part of an OLAP calculated member into record 1038. It writes four zero
 * bytes, the low four option bits in one byte, then the display folder and long MDX strings.
 */
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginPCDCalcMem14Record : XlsbRecord
    {
        internal BrtBeginPCDCalcMem14Record(PivotOlapCalculatedMember m)
        {
            identifier = 1038;
            // Thirteen fixed bytes: four leading bytes, one options byte, and four header bytes
            // for each of the two strings, counted even when a string is null.
            int len = 13;
            if (m.displayFolder != null)
            {
                len += m.displayFolder.Length * 2;
            }
            if (m.mdxLong != null)
            {
                len += m.mdxLong.Length * 2;
            }
            data = new byte[len];
            int startIndex = 4;
            data[startIndex] = (byte)(m.Options & 0xF);
            startIndex++;
            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, m.displayFolder);
            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, m.mdxLong);
        }
    }
}
