/// <summary>
/// Decodes one run-length encoded row into an image's pixel bytes. Each header byte gives a run
/// length and a skip. Skipped bytes keep the image's previous pixels, and run bytes are copied from
/// the input. The result is stored as both the encoded row and the new pixels, and the position is
/// set to where decoding stopped.
/// </summary>
internal sealed class BufferDecoder
{
    public static int Unpack(IImageData image, byte[] data, int length, DecodeContext context)
    {
        return UnpackRange(image, data, 0, length, context);
    }

    public static int UnpackRange(IImageData image, byte[] data, int offset, int count, DecodeContext context)
    {
        // Input shorter than two bytes returns 0 and leaves the image untouched.
        if (data.Length < 2)
        {
            return 0;
        }

        if (offset > data.Length)
        {
            throw new System.SystemException(StringTable5.Lookup(-844190701));
        }

        // The count is clipped to the end of the data.
        if (offset + count > data.Length)
        {
            count = data.Length - offset;
        }

        // Decoding works on a copy, so the image changes only at the end.
        byte[] tmpPixels = new byte[image.GetPixels().Length];
        System.Array.Copy(image.GetPixels(), tmpPixels, image.GetPixels().Length);
        int extra;
        int result = data.Length;
        var currentPixelPosition = 0;
        var decodedPosition = 0;
        while (decodedPosition < count && currentPixelPosition < image.get_BytesPerRow())
        {
            var header = data[offset + decodedPosition] & 0xFF;
            decodedPosition++;
            // The top three bits give the run length minus one, and the low five bits give the
            // skip. Header 0x45 means run 3, skip 5.
            var runLength = (header >> 5) + 1;
            var skip = header & 31;
            // A skip of 31 adds the next byte, and each further 255 adds another byte. Bytes 31,
            // 255, 10 give a skip of 296.
            if (skip == 31)
            {
                if (decodedPosition > count - 1)
                {
                    break;
                }

                extra = data[offset + decodedPosition] & 0xFF;
                decodedPosition++;
                skip += extra;
                if (extra == 255)
                {
                    while (extra == 255)
                    {
                        if (decodedPosition > count - 1)
                        {
                            break;
                        }

                        extra = data[offset + decodedPosition] & 0xFF;
                        skip += extra;
                        decodedPosition++;
                    }
                }
            }

            // The run is clipped to the input bytes that remain.
            if (runLength > count - decodedPosition)
            {
                runLength = count - decodedPosition;
            }

            // A skip past the end of the row stops decoding.
            if (currentPixelPosition + skip > image.get_BytesPerRow())
                break;

            currentPixelPosition += skip;
            if (currentPixelPosition + runLength > image.get_BytesPerRow())
            {
                runLength = image.get_BytesPerRow() - currentPixelPosition;
            }

            System.Array.Copy(data, offset + decodedPosition, tmpPixels, currentPixelPosition, runLength);
            decodedPosition += runLength;
            currentPixelPosition += runLength;
        }
        // A separate copy goes into the encoded row, so it does not share an array with the
        // pixels.
        var prsizedPixels = new byte[tmpPixels.Length];
        System.Array.Copy(tmpPixels, prsizedPixels, tmpPixels.Length);
        image.SetEncodedRow(new RasterEncoder2.EncodedRow(image, prsizedPixels));
        // The return value is the row width, however much input was used.
        result = image.get_BytesPerRow();
        image.SetPixels(tmpPixels);
        image.SetPosition(currentPixelPosition);
        return result;
    }
}
