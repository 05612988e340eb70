/*
 * Serializes OLAP connection properties into record 205. It writes an options byte, a four-byte
 * row drill count and a byte flagging a local connection, followed by that connection string when
 * present.
 */
using System;
using System.Text;
using Aspose.Cells.ExternalConnections;
 
namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginECOlapPropsRecord : XlsbRecord
    { 
        internal BrtBeginECOlapPropsRecord(Aspose.Cells.ExternalConnections.ConnectionOLAPProperties properties)
        { 
            identifier = 205;
            // Six fixed bytes: 1 options byte, 4 for the drill count and 1 for the
            // local-connection flag. With LocalConnection "ab" the total is 6 + 4 + 4 = 14.
            int len = 6;
            if (properties.LocalConnection != null)
            {
                len += (4 + properties.LocalConnection.Length * 2);
            }
            data = new byte[len];

            int startIndex = 0;
            // Options is cut down to its low byte.
            data[startIndex] = (byte)properties.Options;
            startIndex++;
            Array.Copy(BitConverter.GetBytes(properties.RowDrillCount), 0, data, startIndex, 4);
            startIndex += 4;
            if (properties.LocalConnection != null)
            {
                data[startIndex] = 1;
            }
            startIndex++;

            if (properties.LocalConnection != null)
            {
                XlsbHelper.WriteXLWideString(data, startIndex, properties.LocalConnection);
            }
        }
    }
}
