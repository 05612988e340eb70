/*
 * Packs a font's flags, face name, Unicode ranges, character sets and PANOSE values into one
 * 106-byte record, writes it through the RecordWriter2 given to the constructor, then flushes.
 * Fields sit at fixed offsets: flags at 0, face name at 4, ranges at 68, character sets at 84 and
 * PANOSE at 92, with the last four bytes left zero. Each space-separated text field is written
 * only when it has the expected number of parts. A part that fails to parse ends its field
 * silently and leaves that field's remaining bytes zero.
 */
using System;
using System.Text;

sealed class Os2TableWriter
{
    private Aspose.Diagram.Font font;
    private RecordWriter2 writer;

    public Os2TableWriter(Aspose.Diagram.Font font, RecordWriter2 writer)
    {
        this.font = font;
        this.writer = writer;
    }

    internal void WriteTable()
    {
        int pos;
        byte[] buffer = new byte[106];

        // FLAGS (4bytes)
        pos = 0;
        // Integers are stored in BitConverter's machine byte order, four bytes each.
        Array.Copy(BitConverter.GetBytes(font.Flags), 0, buffer, pos, 4);
        pos += 4;

        // FACENAME (32 characters)
        string faceName = font.Name;
        // Names longer than 32 characters are cut to 32, while shorter names leave the rest of the
        // 64-byte slot zero; pos skips the full slot either way.
        if (faceName.Length > 32) { faceName = faceName.Substring(0, 32); }
        Array.Copy(Encoding.Unicode.GetBytes(faceName), 0, buffer, pos, faceName.Length * 2);
        pos += 64;

        // UNICODE RANGES
        try
        {
            if (font.UnicodeRanges != null && font.UnicodeRanges.Length > 0)
            {
                string[] unicodeRanges = font.UnicodeRanges.Split(' ');
                // Exactly four parts are needed, as in "1 2 3 4"; any other count, including an
                // extra part from a doubled space, leaves bytes 68 to 83 zero.
                if (unicodeRanges.Length == 4)
                {
                    System.Array.Copy(System.BitConverter.GetBytes(ValueFormatter.ParseIntStrict(unicodeRanges[0])), 0, buffer, pos,
                        4);
                    pos += 4;

                    System.Array.Copy(System.BitConverter.GetBytes(ValueFormatter.ParseIntStrict(unicodeRanges[1])), 0, buffer, pos,
                        4);
                    pos += 4;

                    System.Array.Copy(System.BitConverter.GetBytes(ValueFormatter.ParseIntStrict(unicodeRanges[2])), 0, buffer, pos,
                        4);
                    pos += 4;

                    System.Array.Copy(System.BitConverter.GetBytes(ValueFormatter.ParseIntStrict(unicodeRanges[3])), 0, buffer, pos,
                        4);
                    pos += 4;
                }
            }
        }
        catch(Exception)
        {
        }

        // CHARSETS
        pos = 84;
        // pos is reset to the fixed offset, so a skipped or partial ranges field does not shift
        // the fields that follow.
        try
        {
            if (font.CharSets != null && font.CharSets.Length > 0)
            {
                string[] charSets = font.CharSets.Split(' ');
                // Two integers fill bytes 84 to 91.
                if (charSets.Length == 2)
                {
                    System.Array.Copy(System.BitConverter.GetBytes(ValueFormatter.ParseIntStrict(charSets[0])), 0, buffer, pos,
                        4);
                    pos += 4;

                    System.Array.Copy(System.BitConverter.GetBytes(ValueFormatter.ParseIntStrict(charSets[1])), 0, buffer, pos,
                        4);
                    pos += 4;
                }
            }
        }
        catch (Exception)
        {
        }

        // PANOSE
        pos = 92;
        try
        {
            if (font.Panos != null && font.Panos.Length > 0)
            {
                string[] panoses = font.Panos.Split(' ');
                // Ten values are each cast to a byte, so only the low eight bits survive: 300 is
                // stored as 44.
                if (panoses.Length == 10)
                {
                    buffer[pos++] = (byte)ValueFormatter.ParseIntStrict(panoses[0]);
                    buffer[pos++] = (byte)ValueFormatter.ParseIntStrict(panoses[1]);
                    buffer[pos++] = (byte)ValueFormatter.ParseIntStrict(panoses[2]);
                    buffer[pos++] = (byte)ValueFormatter.ParseIntStrict(panoses[3]);
                    buffer[pos++] = (byte)ValueFormatter.ParseIntStrict(panoses[4]);
                    buffer[pos++] = (byte)ValueFormatter.ParseIntStrict(panoses[5]);
                    buffer[pos++] = (byte)ValueFormatter.ParseIntStrict(panoses[6]);
                    buffer[pos++] = (byte)ValueFormatter.ParseIntStrict(panoses[7]);
                    buffer[pos++] = (byte)ValueFormatter.ParseIntStrict(panoses[8]);
                    buffer[pos++] = (byte)ValueFormatter.ParseIntStrict(panoses[9]);
                }
            }
        }
        catch (Exception)
        {
        }

        // The whole buffer is written even when every optional field was skipped.
        writer.Write(buffer, 0, buffer.Length);
        writer.Flush();
    }
}
