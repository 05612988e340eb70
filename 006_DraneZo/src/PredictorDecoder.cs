using System;

/// <summary>
/// Undoes per-row prediction over a byte source and serves decoded bytes one at a time.
/// </summary>
internal sealed class PredictorDecoder
{
    private IByteSource source;
    private int predictor;
    private int columns;
    private int colors;
    private int bitsPerComponent;
    private int samplesPerRow;
    private int bytesPerPixel;
    private int rowLength;
    private byte[] row;
    private int position;

    public PredictorDecoder(IByteSource source, int predictor, int columns, int colors, int bitsPerComponent)
    {
        this.source = source;
        this.predictor = predictor;
        this.columns = columns;
        this.colors = colors;
        this.bitsPerComponent = bitsPerComponent;
        samplesPerRow = checked(this.columns * this.colors);
        // Bytes per whole pixel, rounded up; for example, 3 colors at 8 bits give 3 and 1 color at
        // 1 bit gives 1.
        bytesPerPixel = checked(this.colors * this.bitsPerComponent + 7) >> 3;
        // The row carries bytesPerPixel leading zero bytes so that left neighbours at the row
        // start read as zero. For example, 10 columns, 3 colors and 8 bits give 30 + 3 = 33.
        rowLength = checked((checked(samplesPerRow * this.bitsPerComponent + 7) >> 3) + bytesPerPixel);
        row = new byte[rowLength];
        for (int i = 0; i < rowLength; i++)
        {
            row[i] = 0;
        }
        // Starting at the end forces the first read to fill a row.
        position = rowLength;
    }

    /// <summary>
    /// Returns -1 once the source is exhausted at a row boundary, without advancing.
    /// </summary>
    public int PeekByte()
    {
        if (position >= rowLength && !FillRow())
        {
            return -1;
        }
        return row[position];
    }

    public int ReadByte()
    {
        if (position >= rowLength && !FillRow())
        {
            return -1;
        }
        return row[position++];
    }

    private bool FillRow()
    {
        int rowPredictor;
        // Holds the last bytesPerPixel+1 values of the row above, so previous[bytesPerPixel] is
        // the upper-left byte.
        byte[] previous = new byte[Math.Max(65, Math.Max(bytesPerPixel, colors) + 1)];
        // With predictors 10 and above, each row begins with a filter-type byte, which is mapped
        // onto cases 10 to 14.
        if (predictor >= 10)
        {
            int tag = source.NextByte();
            rowPredictor = tag;
            if (tag == -1)
            {
                return false;
            }
            rowPredictor += 10;
        }
        else
        {
            rowPredictor = predictor;
        }

        int i;
        for (i = 0; i < bytesPerPixel + 1; i++)
        {
            previous[i] = 0;
        }
        // row[i] still holds the byte from the previous row, so it serves as "up" before it is
        // overwritten.
        for (i = bytesPerPixel; i < rowLength; i++)
        {
            for (int k = bytesPerPixel; k > 0; k--)
            {
                previous[k] = previous[k - 1];
            }
            previous[0] = row[i];
            int value = source.NextByte();
            if (value == -1)
            {
                // A source that ends mid-row keeps the partial row, and the remaining bytes keep
                // old values. A source that ends before any data byte means no row.
                if (i > bytesPerPixel)
                {
                    break;
                }
                return false;
            }
            switch (rowPredictor)
            {
                case 11:
                    row[i] = (byte)(row[i - bytesPerPixel] + value);
                    break;
                case 12:
                    row[i] = (byte)(row[i] + value);
                    break;
                case 13:
                    // (left + up) / 2 is computed in int before adding, so the sum does not wrap
                    // at 8 bits.
                    row[i] = (byte)((row[i - bytesPerPixel] + row[i] >> 1) + value);
                    break;
                // Paeth: picks whichever of left, up or upper-left is nearest to left + up -
                // upperLeft, with ties going to left, then up.
                case 14:
                    {
                        int left = row[i - bytesPerPixel];
                        int up = row[i];
                        int upperLeft = previous[bytesPerPixel];
                        int estimate = left + up - upperLeft;
                        int distLeft = estimate - left;
                        if (distLeft < 0)
                        {
                            distLeft = -distLeft;
                        }
                        int distUp = estimate - up;
                        if (distUp < 0)
                        {
                            distUp = -distUp;
                        }
                        int distUpperLeft = estimate - upperLeft;
                        if (distUpperLeft < 0)
                        {
                            distUpperLeft = -distUpperLeft;
                        }
                        if (distLeft <= distUp && distLeft <= distUpperLeft)
                        {
                            row[i] = (byte)(left + value);
                        }
                        else if (distUp <= distUpperLeft)
                        {
                            row[i] = (byte)(up + value);
                        }
                        else
                        {
                            row[i] = (byte)(upperLeft + value);
                        }
                        break;
                    }
                default:
                    row[i] = (byte)value;
                    break;
            }
        }

        // Predictor 2 is a horizontal difference applied after the row is read; for 8-bit samples
        // each byte adds the byte one pixel back.
        if (predictor == 2)
        {
            if (bitsPerComponent == 1)
            {
                ulong bits = row[bytesPerPixel - 1];
                for (i = bytesPerPixel; i < rowLength; i++)
                {
                    for (int b = 7; b >= 0; b--)
                    {
                        bits = bits << 1 | ((ulong)(row[i] >> b & 1) ^ (bits >> (colors - 1) & 1));
                    }
                    row[i] = (byte)bits;
                }
            }
            else if (bitsPerComponent == 8)
            {
                for (i = bytesPerPixel; i < rowLength; i++)
                {
                    row[i] += row[i - colors];
                }
            }
            else
            {
                // General bit depth: per-color running sums are unpacked, added modulo
                // 2^bitsPerComponent and repacked in place.
                for (i = 0; i < colors + 1; i++)
                {
                    previous[i] = 0;
                }
                ulong mask = (ulong)((1 << bitsPerComponent) - 1);
                ulong outBits = 0;
                ulong inBits = 0;
                int inCount = 0;
                int outCount = 0;
                int readIndex = bytesPerPixel;
                int writeIndex = bytesPerPixel;
                for (i = 0; i < columns; i++)
                {
                    for (int k = 0; k < colors; k++)
                    {
                        if (inCount < bitsPerComponent)
                        {
                            inBits = inBits << 8 | (ulong)(row[readIndex++] & 255);
                            inCount += 8;
                        }
                        previous[k] = (byte)(previous[k] + (inBits >> inCount - bitsPerComponent) & mask);
                        inCount -= bitsPerComponent;
                        outBits = outBits << bitsPerComponent | previous[k];
                        outCount += bitsPerComponent;
                        if (outCount >= 8)
                        {
                            row[writeIndex++] = (byte)(outBits >> outCount - 8);
                            outCount -= 8;
                        }
                    }
                }
                // Flushes leftover bits into the final partial byte, keeping the low input bits
                // beneath them.
                if (outCount > 0)
                {
                    row[writeIndex++] = (byte)((long)(outBits << 8 - outCount) + ((long)inBits & (1 << 8 - outCount) - 1));
                }
            }
        }
        // Decoded data starts after the leading zero padding.
        position = bytesPerPixel;
        return true;
    }

    internal interface IByteSource
    {
        int NextByte();
    }
}
