/*
 * Fills the 8-byte icon filter record (type 169). The icon set type, converted by
 * XlsbUtil.SetIconSetType, goes at offset 0 and the icon id at offset 4, each as a 4-byte integer.
 */
using Aspose.Cells.OpenXML;
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbIconFilterRecord : XlsbRecord
    {
        internal XlsbIconFilterRecord()
        {
            identifier = 169;
        }
        internal void SetIconFilter(IconFilter iconFilter)
        {
            this.data = new byte[8];
            Array.Copy(BitConverter.GetBytes(XlsbUtil.SetIconSetType(iconFilter.IconSetType)), 0, this.data, 0, 4);
            Array.Copy(BitConverter.GetBytes(iconFilter.IconId), 0, this.data, 4, 4);
        }
    }
}
