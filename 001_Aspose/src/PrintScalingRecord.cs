/*
 * Builds the payload of record type 479 from a PageSetup's six header and footer strings. The
 * payload holds a flag byte and then the strings in the order odd, even, first, each header before
 * its footer. An empty string is written as a four-byte 255 marker.
 */
using System;
using Aspose.Cells;

internal sealed class PrintScalingRecord : RecordBase
{
    /// <summary>
    /// Four-byte marker written in place of an empty header or footer.
    /// </summary>
    private static readonly byte[] MissingText = new byte[] { 255, 255, 255, 255 };

    internal PrintScalingRecord()
    {
        RecordType2 = 479;
    }

    internal void WriteHeaderFooter(PageSetup pageSetup)
    {
        string firstHeader = pageSetup.cgeg(true, HeaderFooterPart.First);
        string firstFooter = pageSetup.cgeg(false, HeaderFooterPart.First);
        string evenHeader = pageSetup.cgeg(true, HeaderFooterPart.Even);
        string evenFooter = pageSetup.cgeg(false, HeaderFooterPart.Even);
        string oddHeader = pageSetup.cgeg(true, HeaderFooterPart.Odd);
        string oddFooter = pageSetup.cgeg(false, HeaderFooterPart.Odd);

        // 26 is the 2 leading bytes plus 4 per string, matching the marker's size. Each character
        // adds 2 bytes. Example: only "Page" in the odd header gives 26 + 8 = 34 bytes.
        int size = 26 + 2 * firstHeader.Length + 2 * firstFooter.Length + 2 * evenHeader.Length
            + 2 * evenFooter.Length + 2 * oddHeader.Length + 2 * oddFooter.Length;
        Payload = new byte[size];

        // The payload is allocated before this check. When all six strings are empty, the result
        // is a zero-filled 26-byte payload with no markers.
        if (firstHeader.Length == 0 && firstFooter.Length == 0 && evenHeader.Length == 0
            && evenFooter.Length == 0 && oddHeader.Length == 0 && oddFooter.Length == 0)
        {
            return;
        }

        // Bit 1 marks different odd and even pages, 2 a different first page, 4 scale with
        // document and 8 align with margins. Example: a different first page with margins aligned
        // gives 10.
        byte flags = 0;
        if (pageSetup.IsHFDiffOddEven)
        {
            flags |= 1;
        }

        if (pageSetup.IsHFDiffFirst)
        {
            flags |= 2;
        }

        if (pageSetup.IsHFScaleWithDoc)
        {
            flags |= 4;
        }

        if (pageSetup.IsHFAlignMargins)
        {
            flags |= 8;
        }

        Payload[0] = flags;

        // Payload[1] is left at zero, and the strings start at offset 2.
        int offset = 2;
        offset = WriteText(offset, oddHeader);
        offset = WriteText(offset, oddFooter);
        offset = WriteText(offset, evenHeader);
        offset = WriteText(offset, evenFooter);
        offset = WriteText(offset, firstHeader);
        WriteText(offset, firstFooter);
    }

    /// <summary>
    /// Returns the offset just after what was written. Non-empty text goes through
    /// BinaryRecordCodec.WriteNullableString, and empty text takes 4 bytes.
    /// </summary>
    private int WriteText(int offset, string text)
    {
        if (text.Length > 0)
        {
            return BinaryRecordCodec.WriteNullableString(Payload, offset, text);
        }

        Array.Copy(MissingText, 0, Payload, offset, 4);
        return offset + 4;
    }
}
