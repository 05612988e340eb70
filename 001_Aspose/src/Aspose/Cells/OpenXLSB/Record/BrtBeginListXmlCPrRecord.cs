/*
 * Serializes an XML column mapping into record 349. It writes the map id, a single-value flag and
 * the XML data type code, each in a four-byte slot, then the path as a wide string.
 */
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginListXmlCPrRecord : XlsbRecord
    {
        internal BrtBeginListXmlCPrRecord(XmlColumnProperty property)
        {
            identifier = 349;
            int len = 16 + property.Path.Length * 2;
            data = new byte[len];
            int pos = 0;
            Array.Copy(BitConverter.GetBytes(property.MapId), 0, data, pos, 4);
            pos += 4;
            // Only 0x2 is written to mark CanBeSingle; otherwise the four bytes stay zero.
            if (property.CanBeSingle)
            {
                data[pos] =0x2;
            }
            pos += 4;
            data[pos] = (byte)EnumHelper.ToIntXmlDataType(property.DataType);
            pos += 4;
            XlsbHelper.WriteXLWideString(data, pos, property.Path);
        }
    }
}
