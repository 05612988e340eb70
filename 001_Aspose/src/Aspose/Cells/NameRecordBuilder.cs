/*
 * Serializes a Name's text and comment into a tagged record. A 16-byte header holds the tag and
 * two lengths, and each string then follows as a flag byte and its StringCodec.acha bytes.
 */
using System;
using System.Text;

namespace Aspose.Cells
{
    internal sealed class NameRecordBuilder : TaggedBlock
    {
        internal NameRecordBuilder()
        {
            SetTag((short)2196);
        }

        internal void WriteName(Aspose.Cells.Name name)
        {
            string text = name.cfzo();
            string comment = name.Comment;
            int offset;
            byte[] textBytes, commentBytes;
            // For 3 text bytes and 5 comment bytes the record is 16 + 2 + 3 + 5 = 26 bytes.
            SetSize(16);
            textBytes = StringCodec.acha(text);
            commentBytes = StringCodec.acha(comment);
            SetSize((short)(GetSize() + (short)(2 + textBytes.Length + commentBytes.Length)));
            Data = new byte[GetSize()];

            // These two bytes are the tag 2196 in little-endian order; bytes 2 to 11 stay zero.
            Data[0] = 0x94;
            Data[1] = 0x08;
            offset = 12;
            Array.Copy(BitConverter.GetBytes((ushort)text.Length), 0, Data, offset, 2);
            Array.Copy(BitConverter.GetBytes((ushort)comment.Length), 0, Data, offset + 2, 2);
            offset += 4;
            // The flag is 0 when the encoded length equals the character count, and 1 otherwise.
            // The lengths at offsets 12 and 14 are character counts, not byte counts.
            if (textBytes.Length == text.Length)
            {
                Data[offset++] = 0;
            }
            else
            {
                Data[offset++] = 1;
            }

            Array.Copy(textBytes, 0, Data, offset, textBytes.Length);
            offset += textBytes.Length;
            if (commentBytes.Length == comment.Length)
            {
                Data[offset++] = 0;
            }
            else
            {
                Data[offset++] = 1;
            }

            Array.Copy(commentBytes, 0, Data, offset, commentBytes.Length);
            offset += commentBytes.Length;
        }
    }
}
