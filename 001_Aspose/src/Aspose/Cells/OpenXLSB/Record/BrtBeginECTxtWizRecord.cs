/*
 * Serializes text-file import settings into record 538. It writes an options word with the code
 * page packed into bits 2 through 11, then the custom delimiter, first row, decimal and thousands
 * separators, and finally the source file path.
 */
using System;
using System.Text;
using Aspose.Cells.ExternalConnections;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginECTxtWizRecord : XlsbRecord
    {
        internal BrtBeginECTxtWizRecord(TextBasedConnection conn)
        { 
            identifier = 538;
            // Sixteen fixed bytes: 4 for options, 2 for the delimiter, 4 for the first row, 1 each
            // for the two separators, and 4 for the path's header.
            int len = 16 + conn.TextSourceFile.Length * 2;
            data = new byte[len];
            int startIndex = 0;
            int txtOpt = conn.TextOptions;
            // Mask 0xFFC clears bits 2–11 before the code page index is shifted in, so an old code
            // page value in TextOptions cannot mix with the new one.
            txtOpt &= (~0xFFC);
            txtOpt |= TextBasedConnection.XlsbCodePage(conn.CodePage) << 2;
            Array.Copy(BitConverter.GetBytes(txtOpt), 0, data, startIndex, 4);
            startIndex += 4;
            Array.Copy(BitConverter.GetBytes((int)conn.CustomDelimiter), 0, data, startIndex, 2);
            startIndex += 2;
            Array.Copy(BitConverter.GetBytes(conn.FirstRow), 0, data, startIndex, 4);
            startIndex += 4;
            data[startIndex] = (byte)conn._DecimalSeparator;
            startIndex++;
            data[startIndex] = (byte)conn._ThousandsSeparator;
            startIndex++;

            XlsbHelper.WriteXLWideString(data, startIndex, conn.TextSourceFile);
        }
    }
}
