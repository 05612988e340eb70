/*
 * Builds BIFF continue records with identifier 0x3c that carry data overflowing another record.
 * SetData copies a slice of a buffer, and SetText splits a string into record-sized chunks,
 * writing all but the last straight to a stream. The SetCommentRuns overloads write 8-byte
 * formatting runs.
 */
using System;
using System.Collections;
using System.Text;

namespace Aspose.Cells.Record
{
    internal class ContinueRecord : BIFFRecord
    {
        internal ContinueRecord()
        {
            Identifier = 0x3c;
        }

        internal void SetData(byte[] buffer, int index, int length)
        {
            Length = (short) length;
            data = new byte[length];
            Array.Copy(buffer, index, data, 0, length);
        }
        /// <summary>
        /// Text whose UTF-16 high bytes are all zero is stored one byte per character with option
        /// byte 0; otherwise it is stored as UTF-16 with option byte 1. Each chunk that would
        /// exceed 8224 bytes is written to the stream at once, and the two-byte case is capped at
        /// 8222 text bytes so no character is split. The final chunk stays in this record for the
        /// caller to write; for example, 10000 ASCII characters write one record of 8223 characters
        /// and leave 1777.
        /// </summary>
        internal void SetText(string text, Aspose.Cells.Xls.DataOutStream stream)
        {
            bool flag = true;
            byte[] buf = Encoding.Unicode.GetBytes(text);
            for (int i = 0; i < buf.Length / 2; i++)
            {
                if (buf[2 * i + 1] != 0)
                {
                    flag = false;
                    break;
                }
            }
            if (flag)
            {
                byte[] temp = new byte[text.Length];
                for (int i = 0; i < text.Length; i++)
                {
                    temp[i] = buf[2 * i];
                }
                buf = temp;
            }
            int offset = 0;
            int len = 0;
            while (true)
            {
                len = buf.Length - offset;
                if (len + 1 > 8224)
                {
                    if (flag)
                    {
                        Length = 8224;
                        data = new byte[Length];
                        data[0] = 0;
                    }
                    else
                    {
                        Length = 8223;
                        data = new byte[(int)Length];
                        data[0] = (byte)1;
                    }
                    Array.Copy(buf, offset, data, 1, Length - 1);
                    offset += Length - 1;
                    WriteRecord(stream);
                }
                else
                {
                    Length = (short)(len + 1);
                    data = new byte[Length];
                    data[0] = (byte)(flag ? 0 : 1);
                    Array.Copy(buf, offset, data, 1, Length - 1);
                    return;
                }
            }
        }
        /// <summary>
        /// Writes two 8-byte runs with the same font, one starting at position 0 and one starting
        /// at position length.
        /// </summary>
        internal void SetCommentRuns(ushort fontIndex, ushort length)
        {
            Length = (short)16;
            data = new byte[Length];
            Array.Copy(BitConverter.GetBytes(fontIndex), 0, data, 2, 2);
            Array.Copy(BitConverter.GetBytes(length), 0, data, 8, 2);
            Array.Copy(BitConverter.GetBytes(fontIndex), 0, data, 10, 2);
        }
        /// <summary>
        /// Each run is the start index and font index as 16-bit values followed by 4 zero bytes.
        /// </summary>
        internal void SetCommentRuns(ArrayList charsList)
        {
            Length = (short)(charsList.Count * 8);
            data = new byte[Length];
            int index = 0;
            foreach(TextRuns tr in  charsList)
            {
                Array.Copy(BitConverter.GetBytes((ushort)tr.StartIndex), 0, data, index, 2);
                Array.Copy(BitConverter.GetBytes((ushort)tr.FontIndex), 0, data, index + 2, 2);
                index += 8;
            }
        }
    }
}
