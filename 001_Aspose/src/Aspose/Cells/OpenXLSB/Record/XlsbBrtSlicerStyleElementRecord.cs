/*
 * Serializes one slicer style element as 12 bytes: four zero bytes, the element type mapped to a
 * number by SlicerUtil at offset 4, and the DxfId at offset 8.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Slicers;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtSlicerStyleElementRecord : XlsbRecord
    {
        internal XlsbBrtSlicerStyleElementRecord(SlicerStyleElement element)
        {
            this.identifier = 1130;
            int dataLength = 12;
            this.data = new byte[dataLength];
            int pos = 4;
            int slicerStyleType = SlicerUtil.GetSlicerStyleTSETypeByType(element.ElementType);
            Array.Copy(BitConverter.GetBytes(slicerStyleType), 0, this.data, pos, 4);
            pos += 4;
            Array.Copy(BitConverter.GetBytes(element.DxfId), 0, this.data, pos, 4);
        }
    }
}
