/*
 * Serializes an ActiveX control reference. It writes the parsed shape id as a four-byte integer,
 * then the nullable relationship id and the control name as wide strings.
 */
using System;
using System.Text;
using Aspose.Cells.OpenXML;
namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbActiveXRecord : XlsbRecord
    {
        internal XlsbActiveXRecord(DataExpControl info)
        {
            DataKeepControl keep = info.KeepControl;
            identifier = 644;
            int expLen = (int)info.ExpRId.Length;
            int keepLen = keep.Name == null ? 0 : (int)keep.Name.Length;
            // The trailing 8 reserves the two four-byte length prefixes; the leading 4 holds the
            // shape id.
            data = new byte[4 + expLen * 2 + keepLen * 2 + 8];
            Array.Copy(BitConverter.GetBytes(OpenXMLUtil.ParseInt(keep.ShapeId)), 0, data, 0, 4);
            int pos = 4;
            pos = XlsbHelper.WriteXLNullableWideString(data, pos, info.ExpRId);
            pos = XlsbHelper.WriteXLWideString(data, pos, keep.Name);
        }
    }
}
