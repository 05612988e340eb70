using System;
using System.IO;

/// <summary>
/// Decodes two-dimensional CCITT coding: every row is coded relative to the transitions of the row
/// above.
/// </summary>
internal sealed class CcittDecoder
{
    #region Properties

    /// <summary>
    /// Reads one byte from the stream.
    /// </summary>
    /// <returns>Byte value</returns>
    private uint ReadNextByte()
    {
        int c = -1;

        // Throws instead of returning -1, both at stream end and once byteLimit bytes have been
        // read; -1 means unlimited.
        if (byteLimit == -1 || byteLimit > bytesRead)
        {
            c = stream.ReadByte();
        }

        if (c == -1)
        {
            throw new Exception(StringTable5.Lookup(-844119724));
        }

        bytesRead++;

        return (uint)(c & 255);
    }

    /// <summary>
    /// Peeks the specified number of bits from the stream.
    /// </summary>
    /// <param name="numberOfBits">The number of bits.</param>
    /// <returns>First bits that will be read from the stream.</returns>
    internal uint PeekBits(int numberOfBits)
    {
        uint c;

        // Refills whole bytes until enough bits are buffered; a refill past 32 bits throws. At the
        // byte limit uint.MaxValue is returned, which callers treat as no data.
        while (bitCount < numberOfBits)
        {
            if ((bitCount + 8) > 32)
            {
                throw new Exception(StringTable5.Lookup(-844119806));
            }

            if (byteLimit != -1 && byteLimit <= bytesRead)
            {
                return uint.MaxValue;
            }

            c = ReadNextByte();

            bitBuffer = (bitBuffer << 8) | c;

            bitCount += 8;
        }

        // numberOfBits must stay below 32, because C# masks the shift count and 1u << 32 is 1.
        // Example: bitCount 10, three bits wanted: shift right by 7, mask 7, giving the three
        // oldest buffered bits.
        uint d = (1u << numberOfBits) - 1;

        uint e = bitBuffer >> (bitCount - numberOfBits);

        e = e & d;

        return e;
    }

    /// <summary>
    /// Only consumes bits already peeked; call PeekBits with at least this count first, or this
    /// throws.
    /// </summary>
    internal void SkipBits(int numberOfBits)
    {
        if (bitCount < numberOfBits)
        {
            throw new Exception(StringTable5.Lookup(-844119780));
        }

        bitCount -= numberOfBits;
    }

    /// <summary>
    /// Resets the bit reader state.
    /// </summary>
    public void ResetBits()
    {
        // bytesRead is cleared too, so byteLimit counts from the reset.
        bitBuffer = 0;
        bitCount = 0;
        bytesRead = 0;
    }
    #endregion

    #region Static Methods

    /// <summary>
    /// Decodes the image of the given source into a bitmap.
    /// </summary>
    /// <param name="data">Image source.</param>
    /// <param name="totalWidth">Total page width.</param>
    /// <param name="totalHeight">Total page height.</param>
    /// <param name="phraseWidth">Number of bytes to read, or 0 when not limited.</param>
    /// <returns>Decoded bitmap.</returns>
    internal static BitMatrix DecodeImage(ImageSource2 data, int totalWidth, int totalHeight, int phraseWidth)
    {
        // phraseWidth is passed on and becomes the byte limit of the decode.
        var strm = data.ciou();

        var pixsLine = strm.DecodeRows(totalWidth, totalHeight, phraseWidth);

        return pixsLine;
    }
    #endregion

    #region Fields

    private Stream stream;

    /// <summary>
    /// Bit buffer
    /// </summary>
    private uint bitBuffer;

    /// <summary>
    /// Number of bits in the buffer
    /// </summary>
    private int bitCount;

    /// <summary>
    /// Number of bytes read
    /// </summary>
    private int bytesRead;

    /// <summary>
    /// Transitions of the line being decoded.
    /// </summary>
    private int[] codingLine;

    /// <summary>
    /// Transitions of the reference (previous) line.
    /// </summary>
    private int[] referenceLine;

    /// <summary>
    /// Position in the coding line.
    /// </summary>
    private int codingPos;

    /// <summary>
    /// Position in the reference line.
    /// </summary>
    private int referencePos;

    /// <summary>
    /// Image width.
    /// </summary>
    private int width;

    /// <summary>
    /// Represents the current line to be decoded.
    /// </summary>
    private int currentRow;

    private BitMatrix bitmap;

    /// <summary>
    /// Current column.
    /// </summary>
    private int column;

    /// <summary>
    /// -1 means no limit; any other value caps bytesRead. DecodeRows overwrites it with
    /// phraseWidth.
    /// </summary>
    internal int byteLimit = -1;
    #endregion
    #region Constructor

    public CcittDecoder(Stream data)
    {
        stream = data;
    }
    #endregion

    /// <summary>
    /// Discards bytes until bytesRead reaches nlength; buffered bits are left untouched, and
    /// ReadNextByte throws if input or the limit runs out first.
    /// </summary>
    public void SkipBytesTo(int nlength)
    {
        uint n;
        for (; bytesRead < nlength; )
        {
            n = ReadNextByte();
        }
    }

    /// <summary>
    /// Codes of 64 and above are followed by more codes until one below 64. Example: 128 then 5
    /// gives 133. A failed lookup returns -1, ends the loop and is added to the sum.
    /// </summary>
    private int ReadRunLength(bool blackState)
    {
        var sum = 0;

        int count;

        do
        {
            count = blackState ? ReadBlackRunLength() : ReadWhiteRunLength();
            sum += count;
        } while (count >= 64);

        return sum;
    }

    internal BitMatrix DecodeRows(int totalWidth, int totalHeight, int phraseWidth)
    {
        var i = 0;

        /* Gets the with to be used in the low level functions */
        width = totalWidth;

        /* Set up the structure to a bitmap */
        bitmap = new BitMatrix(totalWidth, totalHeight);

        /* Make sure that the information is reseted to not generete garbage. */
        ResetBits();

        /* Configures the low level methods */
        byteLimit = phraseWidth > 0 ? phraseWidth : -1;

        // Two slots past the width hold sentinel transitions equal to totalWidth that stop the
        // scans; the first row is coded against a row with no transitions.
        referenceLine = new int[totalWidth + 2];
        codingLine = new int[totalWidth + 2];

        /* Initializes the base line */
        codingLine[0] = totalWidth;
        codingLine[1] = totalWidth;

        codingLine[totalWidth] = totalWidth;
        codingLine[totalWidth + 1] = totalWidth;

        column = 0;

        for (currentRow = 0; currentRow < totalHeight; currentRow++)
        {
            /* Copy the previous line to the reference line */

            i = 0;

            // Copies transitions up to the first at or past totalWidth, at least one entry, then
            // two sentinels, so stale entries from earlier rows are cut off.
            do
            {
                referenceLine[i] = codingLine[i];
                i++;
            } while (codingLine[i] < totalWidth);

            referenceLine[i] = totalWidth;
            referenceLine[i + 1] = totalWidth;

            codingPos = 0;
            column = 0;
            referencePos = 0;

            CodeMode r;

            do
            {
                r = ReadMode();

                switch (r)
                {

                    /* Pass mode: a0 = b2 */

                    case CodeMode.Pass:
                        // Pass mode moves column to b2 without adding a transition; at the
                        // sentinel it does nothing.
                        if (referenceLine[referencePos] < totalWidth)
                        {
                            column = referenceLine[referencePos + 1];
                            referencePos += 2;
                        }

                        break;

                    /* Horizontal code: two runs follow. */
                    case CodeMode.Horizontal:
                        DecodeHorizontal();
                        break;

                    case CodeMode.Vertical0:

                        // a1 sits exactly under b1; referencePos steps once unless on the
                        // sentinel, which switches colour parity, then moves past changes at or
                        // before column.
                        column = referenceLine[referencePos];
                        codingLine[codingPos++] = column;
                        if (referenceLine[referencePos] < totalWidth)
                        {
                            referencePos++;
                            this.AdvanceReference();
                        }

                        break;

                    case CodeMode.VerticalRight1:
                        VerticalRight(1);
                        break;

                    case CodeMode.VerticalLeft1:
                        VerticalLeft(1);
                        break;

                    case CodeMode.VerticalRight2:
                        VerticalRight(2);
                        break;

                    case CodeMode.VerticalLeft2:
                        VerticalLeft(2);
                        break;

                    case CodeMode.VerticalRight3:
                        VerticalRight(3);
                        break;

                    case CodeMode.VerticalLeft3:
                        VerticalLeft(3);
                        break;
                }
            } while (column < totalWidth && r != CodeMode.EndOfData);

            // The row ends at totalWidth or when no mode code could be read; FillRow paints
            // whatever transitions were collected.
            FillRow();
        }

        // After the last row a byte limit is consumed to its end; otherwise 24 bits are peeked but
        // not consumed.
        if (phraseWidth > 0)
        {
            SkipBytesTo(phraseWidth);
        }
        else
        {
            PeekBits(24);
        }

        return bitmap;
    }

    public CodeMode ReadMode()
    {
        // Mode codes are 1 to 7 bits; a result of -1 becomes CodeMode.EndOfData.
        var result = LookupCode(CodeTables3.egpn, 7, 1, 7, 0u);

        return (CodeMode)result;
    }

    private void DecodeHorizontal()
    {
        // The parity of codingPos selects which run table is read first; the second run uses the
        // other table.
        bool oddPosition = (codingPos & 1) != 0;

        var a1 = ReadRunLength(!oddPosition);
        var a2 = ReadRunLength(oddPosition);

        // Two zero runs add no transitions, so codingPos keeps its parity.
        if (a1 > 0 || a2 > 0)
        {
            column += a1;
            codingLine[codingPos++] = column;
            column += a2;
            codingLine[codingPos++] = column;
            this.AdvanceReference();
        }
    }

    private ShortPair GetTableEntry(short[,] table, uint index)
    {
        ShortPair entry;
        entry.Reserved1 = table[(int)index, 0];
        entry.Reserved2 = table[(int)index, 1];
        return entry;
    }

    /// <summary>
    /// a holds pairs (code length, value). Lengths minBits to maxBits are tried; the peeked bits,
    /// left-aligned to maxBits and reduced by offset, index a pair, accepted only when its length
    /// equals the length tried. Example: maxBits 7, three bits 101 become 80, pair at 160.
    /// </summary>
    private int LookupCode(short[] a, int maxBits, int minBits, int maskBits, uint offset)
    {
        uint bits;

        var output = -1;

        uint mask = (1u << maskBits) - 1u;

        for (var i = minBits; i <= maxBits; i++)
        {
            bits = PeekBits(i);

            if (bits == uint.MaxValue)
            {
                return -1;
            }

            bits <<= (maxBits - i);

            if (bits < offset)
            {
                break;
            }

            bits -= offset;

            // The index must fit in maskBits bits; a larger one ends the search with -1.
            if ((bits & ~mask) != 0)
            {
                break;
            }

            var j = a[(int)bits * 2];

            if (j == i)
            {
                SkipBits(j);
                output = a[(int)bits * 2 + 1];
                break;
            }
        }

        return output;
    }

    /// <summary>
    /// Tries 2-6 bit codes, then 7-12 bit codes with offset 64, then 10-13 bit codes; -1 if none
    /// match.
    /// </summary>
    public int ReadWhiteRunLength()
    {
        var bit = LookupCode(CodeTables3.egps, 6, 2, 6, 0u);

        if (bit == -1)
        {
            bit = LookupCode(CodeTables3.egpr, 12, 7, 8, 64u);
        }

        if (bit == -1)
        {
            bit = LookupCode(CodeTables3.egpq, 13, 10, 7, 0u);
        }

        return bit;
    }

    public int ReadBlackRunLength()
    {
        // Tries 1-9 bit codes, then 11-12 bit codes; -1 if none match.
        var bit = LookupCode(CodeTables3.egpp, 9, 1, 9, 0u);

        if (bit == -1)
        {
            bit = LookupCode(CodeTables3.egpo, 12, 11, 5, 0u);
        }

        return bit;
    }

    /// <summary>
    /// Steps by two to keep colour parity, stopping at the first reference transition right of
    /// column or at the width sentinel.
    /// </summary>
    private void AdvanceReference()
    {
        while (referenceLine[referencePos] <= column && referenceLine[referencePos] < width)
        {
            referencePos += 2;
        }
    }

    /// <summary>
    /// a1 = b1 + pos; at the sentinel referencePos stays, otherwise it moves past b1 and on beyond
    /// column.
    /// </summary>
    private void VerticalRight(int pos)
    {
        column = referenceLine[referencePos] + pos;

        codingLine[codingPos++] = column;

        if (referenceLine[referencePos] >= width)
        {
            return;
        }

        referencePos++;
        this.AdvanceReference();
    }

    /// <summary>
    /// a1 = b1 - pos; stepping back one, or forward from index 0, changes parity either way before
    /// the search.
    /// </summary>
    private void VerticalLeft(int pos)
    {
        column = referenceLine[referencePos] - pos;

        codingLine[codingPos++] = column;

        if (referencePos > 0)
        {
            referencePos--;
        }
        else
        {
            referencePos++;
        }

        this.AdvanceReference();
    }

    /// <summary>
    /// Closes the row with a width sentinel, which also stops the next row's copy, then sets pixels
    /// from each even transition to the next odd one. Example: 3, 7, width sets columns 3 to 6.
    /// </summary>
    private void FillRow()
    {
        codingLine[codingPos] = width;
        codingPos = 0;

        while (codingLine[codingPos] < width)
        {
            for (var i = codingLine[codingPos]; i < codingLine[codingPos + 1]; i++)
            {
                bitmap.SetPixel(i, currentRow, true);
            }

            codingPos += 2;
        }
    }

    /// <summary>
    /// ReadMode casts the looked-up value directly, so these numbers must stay in step with
    /// CodeTables3.egpn.
    /// </summary>
    internal enum CodeMode
    {
        EndOfData = -1, // No code could be read
        Pass = 0, // Pass mode
        Horizontal = 1, // Horizontal mode
        Vertical0 = 2, // Vertical 0

        /* Vertical modes with an offset of 1, 2 or 3 to the right or to the left */
        VerticalRight1 = 3,
        VerticalLeft1 = 4,
        VerticalRight2 = 5,
        VerticalLeft2 = 6,
        VerticalRight3 = 7,
        VerticalLeft3 = 8,
    }
}
