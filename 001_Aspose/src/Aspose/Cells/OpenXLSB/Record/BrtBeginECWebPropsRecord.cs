/*
 * Serializes web query connection properties into record 261. It writes an HTML formatting code,
 * two option bytes, a reserved byte, and a flags byte saying which of the URL, post data and edit
 * page strings follow. Those strings then come in that order.
 */
using System;
using System.Text;
using Aspose.Cells.ExternalConnections;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginECWebPropsRecord : XlsbRecord
    {
        internal BrtBeginECWebPropsRecord(Aspose.Cells.ExternalConnections.WebQueryConnection conn)
        { 
            identifier = 261;
            // Five fixed bytes: the formatting code, two option bytes, one unused byte and the
            // flags byte.
            int len = 5;
            byte flags = 0;
            // Flag 0x04 marks the URL, 0x01 the post data and 0x02 the edit page. Each string that
            // is present adds 4 bytes plus 2 per character.
            if (conn._url!=null)
            {
                len += 4 + conn._url.Length * 2;
                flags |= 0x04;
            }
            if (conn._webPost != null)
            {
                len += 4 + conn._webPost.Length * 2;
                flags |= 0x01;
            }
            if (conn._editWebPage != null)
            {
                len += 4 + conn._editWebPage.Length * 2;
                flags |= 0x02;
            }
            data = new byte[len];
            int startIndex = 0;
            // A formatting type not listed here leaves the byte zero, the same code as Rtf.
            switch (conn.htmlFormatType)
            {
                case HtmlFormatHandlingType.All:
                    data[startIndex] = 0x02;
                    break;
                case HtmlFormatHandlingType.None:
                    data[startIndex] = 0x01;
                    break;
                case HtmlFormatHandlingType.Rtf:
                    data[startIndex] = 0x00;
                    break;
            }
            startIndex++;
            Array.Copy(BitConverter.GetBytes(conn.WebPrOptions), 0, data, startIndex, 2);
            // Advancing by 3 skips the two option bytes and one reserved byte, which puts the
            // flags at offset 4.
            startIndex += 3;
            data[startIndex] = flags;
            startIndex++;
            if (conn._url != null)
            {
                startIndex = XlsbHelper.WriteXLWideString(data, startIndex, conn._url);
            }
            if (conn._webPost != null)
            {
                startIndex = XlsbHelper.WriteXLWideString(data, startIndex, conn._webPost);
            }
            if (conn._editWebPage != null)
            {
                startIndex = XlsbHelper.WriteXLWideString(data, startIndex, conn._editWebPage);
            }
        }
    }
}
