/*
 * Serializes a slicer as a flag byte, four four-byte integers, then up to four optional wide
 * strings for name, cache name, caption and style. Sizing, flag bits and writing each test the
 * same null and default-style conditions in the same order, which keeps the offsets in line. The
 * style name "SlicerStyleLight1" is treated as absent and is not written.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Slicers;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtBeginSlicerRecord : XlsbRecord
    {
        internal XlsbBrtBeginSlicerRecord(Slicer slicer)
        {
            this.identifier = 1083;
            // The 17 is the flag byte plus start item, column count, level and row height. Each
            // present string adds a four-byte prefix and two bytes per character, so name "S1",
            // cache "C", no caption and the default style give 17 + 8 + 6 = 31.
            int dataLength = 17;
            string strVal = slicer.Name;
            if (strVal != null)
            {
                dataLength += strVal.Length * 2 + 4;
            }
            strVal = slicer.slicerCache.name;
            if (strVal != null)
            {
                dataLength += strVal.Length * 2 + 4;
            }
            strVal = slicer.Caption;
            if (strVal != null)
            {
                dataLength += strVal.Length * 2 + 4;
            }
            strVal = slicer.StyleName;
            if ((strVal != null) && !strVal.Equals("SlicerStyleLight1"))
            {
                dataLength += strVal.Length * 2 + 4;
            }
            this.data = new byte[dataLength];
            // Bit 0 marks a visible caption, bit 1 a present caption, bit 2 a non-default style
            // and bit 3 a locked position. The name and cache name have no flag bit and are
            // written whenever non-null.
            if (slicer.CaptionVisible)
            {
                this.data[0] |= 1;
            }
            // An empty caption is written as a zero-length string, so flag 2 is set for it too.
            if (slicer.Caption != null)
            {
                this.data[0] |= 2;
            }
            // An empty style name is likewise written with flag 4 set.
            if (slicer.StyleName != null && !slicer.StyleName.Equals("SlicerStyleLight1"))
            {
                this.data[0] |= 4;
            }
            if (slicer.LockedPosition)
            {
                this.data[0] |= 8;
            }
            // The integers start right after the flag byte at offset 1, so they sit at offsets 1,
            // 5, 9 and 13.
            int pos = 1;
            Array.Copy(BitConverter.GetBytes(slicer.StartItem), 0, this.data, pos, 4);
            pos += 4;
            Array.Copy(BitConverter.GetBytes(slicer.columnCount), 0, this.data, pos, 4);
            pos += 4;
            Array.Copy(BitConverter.GetBytes(slicer.level), 0, this.data, pos, 4);
            pos += 4;
            Array.Copy(BitConverter.GetBytes(slicer.RowHeightEMUs), 0, this.data, pos, 4);
            pos += 4;
            // Strings are written in the same order used for sizing: name, cache name, caption,
            // style.
            strVal = slicer.Name;
            if (strVal != null)
            {
                pos = XlsbHelper.WriteXLWideString(this.data, pos, strVal);
            }
            strVal = slicer.slicerCache.name;
            if (strVal != null)
            {
                pos = XlsbHelper.WriteXLWideString(this.data, pos, strVal);
            }
            strVal = slicer.Caption;
            if (strVal != null)
            {
                pos = XlsbHelper.WriteXLWideString(this.data, pos, strVal);
            }
            strVal = slicer.StyleName;
            if ((strVal != null) && !strVal.Equals("SlicerStyleLight1"))
            {
                pos = XlsbHelper.WriteXLWideString(this.data, pos, strVal);
            }
        }
    }
}
