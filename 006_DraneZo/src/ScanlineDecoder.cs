/// <summary>
/// Reverses PNG-style row filters and horizontal differencing on bytes pulled from an IByteSource,
/// and hands out the decoded bytes one at a time. The buffer holds one row plus bytesPerPixel
/// leading zero bytes, which act as the left neighbour of the first pixel. It is reused across
/// rows, so before a row is decoded it still holds the previous row as the Up reference. PeekByte
/// and ReadNext decode a new row only once position reaches rowLength. Both return -1 when no
/// further row can be read, and only ReadNext advances position.
/// </summary>
internal sealed class ScanlineDecoder
{
    private ScanlineDecoder.IByteSource source;
    private int predictor;
    private int columns;
    private int colors;
    private int bitsPerComponent;
    private int samplesPerRow;
    private int bytesPerPixel;
    private int rowLength;
    private byte[] buffer;
    private int position;
    public ScanlineDecoder(ScanlineDecoder.IByteSource source, int predictor, int columns, int colors, int bitsPerComponent)
    {
        this.source = source;
        this.predictor = predictor;
        this.columns = columns;
        this.colors = colors;
        this.bitsPerComponent = bitsPerComponent;
        samplesPerRow = this.columns * this.colors;
        // Bit counts round up to whole bytes. For example, 3 colors at 8 bits over 10 columns give
        // bytesPerPixel 3 and rowLength 30 + 3 = 33, while 1 color at 1 bit over 10 columns gives
        // 1 and 2 + 1 = 3.
        bytesPerPixel = this.colors * this.bitsPerComponent + 7 >> 3;
        rowLength = (samplesPerRow * this.bitsPerComponent + 7 >> 3) + bytesPerPixel;
        buffer = new byte[rowLength];
        for (int i = 0; i < rowLength; i++)
        {
            buffer[i] = 0;
        }
        // Starting at rowLength forces the first read to decode a row.
        position = rowLength;
    }

    public int PeekByte()
    {
        if (position >= rowLength)
        {
            if (!DecodeRow())
            {
                return -1;
            }
        }
        return buffer[position];
    }

    public int ReadNext()
    {
        if (position >= rowLength)
        {
            if (!DecodeRow())
            {
                return -1;
            }
        }
        return buffer[position++];
    }

    private bool DecodeRow()
    {
        int rowPredictor;
        byte[] history = new byte[65];
        int left;
        int up;
        int corner;
        int estimate;
        int distLeft;
        int distUp;
        int distCorner;
        // With a predictor of 10 or above, each row starts with a tag byte that selects its
        // filter, offset by 10. Otherwise the constructor's predictor applies to every row.
        if (predictor >= 10)
        {
            int tag = source.NextSourceByte();
            if (tag == -1)
            {
                return false;
            }
            rowPredictor = tag + 10;
        }
        else
        {
            rowPredictor = predictor;
        }
        for (int i = 0; i < bytesPerPixel + 1; i++)
        {
            history[i] = 0;
        }
        // history shifts in the previous row's bytes, so history[bytesPerPixel] holds the byte one
        // pixel up and to the left, which the Paeth case uses as its corner.
        for (int i = bytesPerPixel; i < rowLength; i++)
        {
            for (int k = bytesPerPixel; k > 0; k--)
            {
                history[k] = history[k - 1];
            }
            history[0] = buffer[i];
            int value = source.NextSourceByte();
            if (value == -1)
            {
                // When the source ends mid-row, the bytes decoded so far are kept and the row
                // still counts as read. Ending at the very first data byte fails the row.
                if (i > bytesPerPixel)
                {
                    break;
                }
                return false;
            }
            // Cases 11 to 14 follow the PNG Sub, Up, Average and Paeth filters, while 10 and any
            // other value copy the byte unchanged. Sums wrap at 8 bits through the byte cast.
            switch (rowPredictor)
            {
            case 11:
                buffer[i] = (byte)(buffer[i - bytesPerPixel] + value);
                break;
            case 12:
                buffer[i] = (byte)(buffer[i] + value);
                break;
            case 13:
                buffer[i] = (byte)((buffer[i - bytesPerPixel] + buffer[i] >> 1) + value);
                break;
            case 14:
                left = buffer[i - bytesPerPixel];
                up = buffer[i];
                corner = history[bytesPerPixel];
                estimate = left + up - corner;
                if ((distLeft = estimate - left) < 0)
                {
                    distLeft = -distLeft;
                }
                if ((distUp = estimate - up) < 0)
                {
                    distUp = -distUp;
                }
                if ((distCorner = estimate - corner) < 0)
                {
                    distCorner = -distCorner;
                }
                // Ties prefer left, then up, then the corner.
                if (distLeft <= distUp && distLeft <= distCorner)
                {
                    buffer[i] = (byte)(left + value);
                }
                else if (distUp <= distCorner)
                {
                    buffer[i] = (byte)(up + value);
                }
                else
                {
                    buffer[i] = (byte)(corner + value);
                }
                break;
            case 10:
            default:
                buffer[i] = (byte)value;
                break;
            }
        }
        // Predictor 2 then undoes horizontal differencing on the row, with separate paths for
        // 1-bit, 8-bit and other component depths.
        if (predictor == 2)
        {
            if (bitsPerComponent == 1)
            {
                ulong bits = buffer[bytesPerPixel - 1];
                for (int i = bytesPerPixel; i < rowLength; i++)
                {
                    // Each bit is XORed with the decoded bit one pixel to the left.
                    for (int b = 7; b >= 0; b--)
                    {
                        bits = (bits << 1) | ((ulong)(buffer[i] >> b & 1) ^ (bits >> (colors - 1) & 1));
                    }
                    buffer[i] = (byte)bits;
                }
            }
            else if (bitsPerComponent == 8)
            {
                // Each byte adds the byte colors positions earlier, which for 8-bit samples is the
                // same component of the previous pixel.
                for (int i = bytesPerPixel; i < rowLength; i++)
                {
                    buffer[i] += buffer[i - colors];
                }
            }
            else
            {
                for (int i = 0; i < colors + 1; i++)
                {
                    history[i] = 0;
                }
                // Other depths unpack each sample, add it to its component's running value in
                // history, mask it to bitsPerComponent bits and pack the result back in place.
                ulong mask = (ulong)((1 << bitsPerComponent) - 1);
                ulong outBuffer = 0;
                ulong inBuffer = 0;
                int inBits = 0;
                int outBits = 0;
                int readIndex = bytesPerPixel;
                int writeIndex = bytesPerPixel;
                for (int column = 0; column < columns; column++)
                {
                    for (int component = 0; component < colors; component++)
                    {
                        if (inBits < bitsPerComponent)
                        {
                            inBuffer = (inBuffer << 8) | (ulong)(buffer[readIndex++] & 255);
                            inBits += 8;
                        }
                        history[component] = (byte)((history[component] + (inBuffer >> (inBits - bitsPerComponent))) & mask);
                        inBits -= bitsPerComponent;
                        outBuffer = (outBuffer << bitsPerComponent) | history[component];
                        outBits += bitsPerComponent;
                        if (outBits >= 8)
                        {
                            buffer[writeIndex++] = (byte)(outBuffer >> (outBits - 8));
                            outBits -= 8;
                        }
                    }
                }
                if (outBits > 0)
                {
                    buffer[writeIndex++] = (byte)((long)(outBuffer << (8 - outBits)) + ((long)inBuffer & (1 << (8 - outBits)) - 1));
                }
            }
        }
        position = bytesPerPixel;
        return true;
    }

    internal interface IByteSource
    {
        int NextSourceByte();
    }
}
