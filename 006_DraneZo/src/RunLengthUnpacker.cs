/// <summary>
/// Decodes one row from (count, value) byte pairs. Each count byte plus one is how many times its
/// value byte repeats, clipped to the image's bytes per row, and any unfilled tail is zero-filled.
/// The decoded length is reported to the image first. Then a copy of the row goes into an
/// EncodedRow, and the row itself goes to SetPixels.
/// </summary>
internal sealed class RunLengthUnpacker
{
    public static int UnpackRunLength(IImageData image, byte[] data, int length, DecodeContext context)
    {
        return UnpackRunLengthBlock(image, data, 0, length, context);
    }

    public static int UnpackRunLengthBlock(IImageData image, byte[] data, int offset, int length, DecodeContext context)
    {
        if (data.Length < 2)
        {
            throw new System.ArgumentException(StringTable5.Lookup(-844190099));
        }
        if (offset > data.Length)
        {
            throw new System.ArgumentException(StringTable5.Lookup(-844190701));
        }
        if (offset + length > data.Length)
        {
            length = data.Length - offset;
        }
        byte[] row = new byte[image.get_BytesPerRow()];
        int written = 0;
        int index, count;
        for (index = 0; index < length && written < image.get_BytesPerRow(); index += 2)
        {
            // A count byte of 0 means one byte and 255 means 256; with 5 bytes per row, data 2, 7,
            // 0, 9 decodes to 7, 7, 7, 9 and is then zero-filled.
            count = (data[offset + index] & 255) + 1;
            // A trailing count byte with no value byte after it ends decoding.
            if (index + 1 > length - 1)
            {
                break;
            }
            if (written + count > image.get_BytesPerRow())
            {
                count = image.get_BytesPerRow() - written;
            }
            ArrayFillHelper.cteq(row, written, written + count, data[offset + index + 1]);
            written += count;
        }
        if (written < image.get_BytesPerRow())
        {
            ArrayFillHelper.cteq(row, written, row.Length - 1, (byte)0);
        }
        image.__nca52feecc4727f981ee6624c(written);
        byte[] copy = new byte[row.Length];
        System.Array.Copy((System.Array)row, (System.Array)copy, row.Length);
        image.__nc199d812ef0a6c2ffaa17213(new RasterEncoder2.EncodedRow(image, copy));
        // The decoded width is reported above, but the return value is always the full bytes per
        // row.
        written = image.get_BytesPerRow();
        image.SetPixels(row);
        return written;
    }
}
