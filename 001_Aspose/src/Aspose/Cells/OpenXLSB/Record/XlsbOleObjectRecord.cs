/*
 * Builds the OLE object record (type 639) from export info. It starts with 14 fixed bytes: display
 * mode, auto-update flag, shape id and link flags. Then comes the ProgID string, followed by
 * either the formula bytes for a linked object or the relationship id for an embedded one.
 */
using Aspose.Cells.OpenXML;
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbOleObjectRecord : XlsbRecord
    {
        internal XlsbOleObjectRecord(DataExpOleObject info)
        {
            identifier = 639;
            // Example: an embedded object with ProgID "Pkg" and RId "rId1" gives 14 + 4 + 6 + 4 +
            // 8 = 36 bytes. A null or empty ProgID still reserves its 4-byte length slot.
            int len = 14;
            byte[] refData = null;
            if (info.OleObj.IsLink) refData = info.OleObj.XlsbFormula;
            if (info.OleObj.ProgID != null && info.OleObj.ProgID.Length > 0)
                len += 4 + info.OleObj.ProgID.Length * 2;
            else
                len += 4;
            if (info.OleObj.IsLink)
            {
                len += refData == null ? 0 : refData.Length;
            }
            else
            {
                // An embedded object needs a non-null RId, because its length is read here.
                len += 4 + info.RId.Length * 2;
            }
            this.data = new byte[len];
            // Byte 0 is 4 when the object is shown as an icon, otherwise 1.
            this.data[0] = (byte)(info.OleObj.DisplayAsIcon ? 4 : 1);
            if (info.OleObj.AutoUpdate)
            {
                this.data[4] = 1;
            }
            Array.Copy(BitConverter.GetBytes(OpenXMLUtil.ParseInt(info.ShapeId)), 0, this.data, 8, 4);
            byte fLnk = 0;
            // In the link flag byte, 1 marks a linked object and 2 auto-load.
            if (info.OleObj.IsLink) fLnk |= 1;
            if (info.OleObj.AutoLoad) fLnk |= 2;
            this.data[12] = fLnk;

            int offset = 14;
            offset = XlsbHelper.WriteXLWideString(this.data, offset, info.OleObj.ProgID);
            if (info.OleObj.IsLink)
            {
                if (refData != null)
                {
                    Array.Copy(refData, 0, this.data, offset, refData.Length);
                }
            }
            else
            {
                offset = XlsbHelper.WriteXLNullableWideString(this.data, offset, info.RId);
            }
        }
    }
}
