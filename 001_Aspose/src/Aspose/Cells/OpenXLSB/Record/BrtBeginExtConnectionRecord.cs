/*
 * Serializes the common part of an external connection into record 201 and keeps the source
 * connection in _conn. A fixed 23-byte header holds the version bytes, password setting, refresh
 * interval, options, a flags byte, source type, reconnection method, id and credentials method. Up
 * to five optional strings follow it. Each optional string sets one flag bit during sizing, and
 * the strings must be written in the same order, since the header flags tell a reader which
 * strings are present.
 */
using System;
using System.Text;
using Aspose.Cells.ExternalConnections;
using Aspose.Cells.Core;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginExtConnectionRecord : XlsbRecord
    {
        /// <summary>
        /// Holds the connection passed to the constructor.
        /// </summary>
        internal ExternalConnection _conn;
        internal BrtBeginExtConnectionRecord(Aspose.Cells.ExternalConnections.ExternalConnection conn)
        {
            
            identifier = 201;
            _conn = conn;
            // Twenty-three fixed bytes: 1 refreshed version, 1 minimum version, 2 for the password
            // setting, 2 refresh interval, 2 options, 2 flags, 4 source type, 4 reconnection
            // method, 4 id and 1 credentials method.
            int len = 23;
            Byte flags = 0;
            // Flags 0x1, 0x2, 0x4, 0x8 and 0x10 mark the source data file, connection file,
            // description, name and single sign-on id, in that order.
            if (conn._sourceDataFile != null)
            {
                len += 4 + conn._sourceDataFile.Length * 2;
                flags |= 0x1;
            }
            if (conn._connectionFile != null)
            {
                len += 4 + conn._connectionFile.Length * 2;
                flags |= 0x2;
            }
            if (conn._description != null)
            {
                len += 4 + conn._description.Length * 2;
                flags |= 0x4;
            }
            if (conn.name != null)
            {
                len += 4 + conn.name.Length * 2;
                flags |= 0x8;
            }
            if (conn._singleSignOn != null)
            {
                len += 4 + conn._singleSignOn.Length * 2;
                flags |= 0x10;
            }
             
            data = new byte[len];
            int startIndex = 0;
            data[startIndex] = conn.refreshedVersion;
            startIndex++;
            data[startIndex] = conn.minRefreshableVersion;
            startIndex++;
            // Saving the password writes 1, otherwise 2; the byte after it stays zero.
            data[startIndex] = (byte)(conn.bSavePassword ? 0x1 : 0x2);
            startIndex += 2;
            // Refresh interval and options each keep only the first two bytes of their encodings.
            Array.Copy(BitConverter.GetBytes(conn.refreshInterval),0,data,startIndex, 2);
            startIndex += 2;
            Array.Copy(BitConverter.GetBytes(conn.Options),0,data,startIndex, 2);
            startIndex += 2;
            data[startIndex] = flags;
            // The second byte of the flags field stays zero.
            startIndex += 2;
            Array.Copy(BitConverter.GetBytes(conn._sourceType), 0, data, startIndex, 4);
            startIndex += 4;
            // A reconnection method not listed here falls back to the code for Required.
            switch (conn.reconnectionMethodType)
            {
                case ReConnectionMethodType.Required:
                    data[startIndex] = 0x1;
                    break;
                case ReConnectionMethodType.Always:
                    data[startIndex] = 0x2;
                    break;
                case ReConnectionMethodType.Never:
                    data[startIndex] = 0x3;
                    break;
                default:data[startIndex] = 0x1;
                    break;
            }
            startIndex += 4;
            Array.Copy(BitConverter.GetBytes(conn.id), 0, data, startIndex, 4);
            startIndex += 4;
            // A credentials method not listed here leaves the byte zero, the same code as
            // Integrated.
            switch (conn._credentialsMethodType)
            {
                case CredentialsMethodType.Integrated:
                    data[startIndex] = 0x00;
                    break;
                case CredentialsMethodType.None:
                    data[startIndex] = 0x01;
                    break;
                case CredentialsMethodType.Stored:
                    data[startIndex] = 0x02;
                    break;
            }
            startIndex += 1;
            // Strings follow in flag-bit order, lowest bit first.
            if (conn._sourceDataFile != null)
            {
                startIndex = XlsbHelper.WriteXLWideString(data, startIndex, conn._sourceDataFile);
            }
            if (conn._connectionFile != null)
            {
                startIndex = XlsbHelper.WriteXLWideString(data, startIndex, conn._connectionFile);
            }
            if (conn._description != null)
            {
                startIndex = XlsbHelper.WriteXLWideString(data, startIndex, conn._description);
            }
            if (conn.name != null)
            {
                startIndex = XlsbHelper.WriteXLWideString(data, startIndex, conn.name);
            }
            if (conn._singleSignOn != null)
            {
                startIndex = XlsbHelper.WriteXLWideString(data, startIndex, conn._singleSignOn);
            }
        }
    }
}
