/*
 * Serializes a database connection's properties into record 203. It writes a command type code and
 * a flags byte that marks which optional command strings follow. Then come the connection string
 * and whichever commands are present.
 */
using Aspose.Cells.ExternalConnections;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginECDbPropsRecord : XlsbRecord
    {
        internal BrtBeginECDbPropsRecord(DBConnection conn)
        {
            identifier = 203;
            // Five fixed bytes: four for the command type slot and one for the flags. The
            // connection string always gets at least its 4-byte header, because it is written
            // whether or not it is null.
            int len = 5;
            if (conn.ConnectionInfo != null)
            {
                len += (conn.ConnectionInfo.Length * 2 + 4);
            }
            else
            {
                len += 4;
            }
            // Bit 0x2 marks command text and 0x1 marks a server command. A reader uses these bits
            // to know which strings follow, so they must match the conditional writes below.
            byte flags = 0x0;
            if (conn.Command != null)
            {
                len += conn.Command.Length * 2 + 4;
                flags |= 0x2;
            }
            if (conn._serverCommand != null)
            {
                len += conn._serverCommand.Length * 2 + 4;
                flags |= 0x1;
            }
            int startIndex = 0;
            data = new byte[len];
            // Only the first byte of the four-byte slot gets the code. A command type not listed
            // here leaves it zero, the same code as None.
            switch (conn.CommandType)
            {
                case OLEDBCommandType.CubeName:
                    data[startIndex] = 0x1;
                    break;
                case OLEDBCommandType.None:
                    data[startIndex] = 0x0;
                    break;
                case OLEDBCommandType.DefaultInformation:
                    data[startIndex] = 0x4;
                    break;
                case OLEDBCommandType.SqlStatement:
                    data[startIndex] = 0x2;
                    break;
                case OLEDBCommandType.TableName:
                    data[startIndex] = 0x3;
                    break;
                case OLEDBCommandType.WebBasedList:
                    data[startIndex] = 0x5;
                    break;
            }
            startIndex += 4;
            data[startIndex] = flags;
            startIndex++;
            // Strings follow in the order connection, command, server command, which is the order
            // the length sum assumed.
            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, conn.ConnectionInfo);
            if(conn.Command!=null)
            {
                startIndex = XlsbHelper.WriteXLWideString(data, startIndex, conn.Command);
            }
            if (conn._serverCommand != null)
            {
                startIndex = XlsbHelper.WriteXLWideString(data, startIndex, conn._serverCommand);
            }
        }
    }
}
