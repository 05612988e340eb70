/*
 * Serializes a slicer cache selection as a four-byte parent count, then the selection's name, then
 * each parent name, each as a length-prefixed wide string.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Slicers;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class BrtSlicerCacheSelectionRecord : XlsbRecord
    {
        internal BrtSlicerCacheSelectionRecord(SlicerCacheSelection selection)
        {
            this.identifier = 1098;
            // The 8 is the parent count plus the name's four-byte length prefix. Each parent adds
            // its own prefix and two bytes per character.
            int dataLength = 8 + selection.Name.Length * 2;
            foreach (string str in selection.Parents)
            {
                dataLength += 4 + str.Length * 2;
            }
            this.data = new byte[dataLength];
            int pos = 0;
            Array.Copy(BitConverter.GetBytes(selection.Parents.Count), 0, this.data, pos, 4);
            pos += 4;
            pos = XlsbHelper.WriteXLWideString(this.data, pos, selection.Name);
            foreach (string str2 in selection.Parents)
            {
                pos = XlsbHelper.WriteXLWideString(this.data, pos, str2);
            }
        }
    }
}
