internal sealed partial class LosslessBitEncoder
{
    /// <summary>
    /// bitsPerSample is fixed at one, so GetBytesPerRow counts each pixel as a single bit.
    /// </summary>
    public LosslessBitEncoder()
    {
        bitsPerSample = 1;
    }

    /// <summary>
    /// Call order matters. SetCompression sets the flags and the group 4 choice that
    /// AllocateRowBuffers reads when deciding on a reference row. ResetState must come after
    /// allocation because it clears that row, and it derives kFactor from the resolution stored
    /// just above. data holds packed rows of GetBytesPerRow bytes, with a set bit coded as black.
    /// After the rows, FinishRows closes the last byte and WriteReturnToControl writes the trailer
    /// and flushes the buffer to stream.
    /// </summary>
    public void Encode(byte[] data, CompressionMode4 mode, float resolution, int pixelsPerRow, System.IO.Stream stream)
    {
        output = stream;
        verticalResolution = resolution;
        width = pixelsPerRow;
        SetCompression(mode);
        AllocateRowBuffers();
        ResetState();
        if (isGroup4)
        {
            EncodeGroup4Rows(data, 0, data.Length);
        }
        else
        {
            EncodeRows(data, 0, data.Length);
        }

        FinishRows();
        WriteReturnToControl();
    }

    /// <summary>
    /// Only the four listed modes change options; any other value is stored but leaves the flags,
    /// block type and group 4 choice as they were.
    /// </summary>
    private void SetCompression(CompressionMode4 mode)
    {
        compression = mode;
        switch (compression)
        {
            case CompressionMode4.CcittRle:
                // The RLE variants omit end-of-line codes and the return-to-control trailer, and
                // pad each row to a byte or to an even byte count.
                ConfigureRle();
                return;

            case CompressionMode4.CcittFax3:
                ResetOptions();
                return;

            case CompressionMode4.CcittFax4:
                ConfigureGroup4();
                return;

            case CompressionMode4.CcittRleWord:
                ConfigureRleWord();
                return;
        }
    }

    /// <summary>
    /// Puts the bit writer at an empty byte, starts with a one-dimensional row, clears the
    /// reference row to zero (white) bits and allocates a fresh default-sized output buffer.
    /// </summary>
    private void ResetState()
    {
        bitsFree = 8;
        currentByte = 0;
        scanState = ScanState.OneDimensional;
        if (referenceRow != null)
        {
            System.Array.Clear(referenceRow, 0, referenceRow.Length);
        }

        if (IsTwoDimensional())
        {
            // K factor: a resolution above 150 gives groups of 4 rows (one 1D, then three 2D),
            // otherwise groups of 2. remainingRows counts the 2D rows left in a group, so 200
            // gives kFactor 4 and remainingRows 3.
            kFactor = verticalResolution > 150f ? 4 : 2;
            remainingRows = kFactor - 1;
        }
        else
        {
            kFactor = 0;
            remainingRows = 0;
        }

        InitializeOutputBuffer(null, -1);
    }

    /// <summary>
    /// Group 4 ends with the end-of-facsimile-block pair; other modes only pad the last partial
    /// byte with zero bits.
    /// </summary>
    private void FinishRows()
    {
        if (isGroup4)
        {
            WriteEndOfFacsimileBlock();
        }
        else
        {
            FlushPartialByte();
        }
    }

    /// <summary>
    /// Unless SetFinished(true) was called, as the RLE modes do, this writes six end-of-line codes
    /// as a return-to-control trailer, tagged the same way as WriteEndOfLine in two-dimensional
    /// mode.
    /// </summary>
    private void WriteReturnToControl()
    {
        if (!IsFinished())
        {
            int code = 1;
            int length = 12;
            if (IsTwoDimensional())
            {
                // Example: in two-dimensional mode with the next row one-dimensional, the code is
                // (1 << 1) | 1 = 3 in 13 bits, which is eleven zeros followed by 11.
                code = (code << 1) | (scanState == ScanState.OneDimensional ? 1 : 0);
                length++;
            }

            for (int i = 0; i < 6; i++)
            {
                WriteBits(code, length);
            }

            EmitByte();
        }

        // bufferedCount never drops below zero, so the buffered bytes are always written to the
        // stream here.
        if (bufferedCount >= 0)
        {
            FlushOutput();
        }
    }

    private static bool IsFourByteAligned(int value)
    {
        return (value & 3) == 0;
    }

    private static bool IsEven(int value)
    {
        return (value & 1) == 0;
    }

    /// <summary>
    /// Counts consecutive zero bits from bit start, numbered from the most significant bit of
    /// data[offset] onward, and stops at end or at the first one bit. It first finishes a partial
    /// leading byte. For runs of 64 bits or more, it steps bytewise to a four-byte-aligned array
    /// index and skips all-zero words four bytes at a time. It then checks whole bytes and finally
    /// the tail bits, and each table lookup gives the zero run from the top bit of that byte.
    /// </summary>
    private static int CountZeroBits(byte[] data, int offset, int start, int end)
    {
        int index = offset + (start >> 3);
        int remaining = end - start;
        int bitOffset = start & 7;
        int count = 0;
        if (remaining > 0)
        {
            // When start falls inside a byte, the left shift moves bit start to the top and fills
            // the low bitOffset bits with zeros, so a lookup can count bits past this byte. The
            // first clamp drops those bits and the second stops at end.
            if (bitOffset != 0)
            {
                count = leadingZerosTable[data[index] << bitOffset & 255];
                if (count > 8 - bitOffset)
                {
                    count = 8 - bitOffset;
                }

                if (count > remaining)
                {
                    count = remaining;
                }

                // If the run stops before the byte boundary, a one bit or end was reached inside
                // this byte and the count is final; otherwise the count continues at the next
                // byte.
                if (bitOffset + count < 8)
                {
                    return count;
                }

                remaining -= count;
                index++;
            }
        }

        if (remaining >= 64)
        {
            // At most three single bytes are needed to reach an index divisible by four, and
            // remaining is at least 64 here, so this cannot pass end.
            for (; !IsFourByteAligned(index); index++)
            {
                if (data[index] != 0)
                {
                    return count + leadingZerosTable[data[index]];
                }

                count += 8;
                remaining -= 8;
            }

            // Any word with a non-zero byte ends the fast path, and the byte loop below then finds
            // the exact position.
            while (remaining >= 32)
            {
                bool allZero = true;
                for (int i = 0; i < 4; i++)
                {
                    if (data[index + i] != 0)
                    {
                        allZero = false;
                        break;
                    }
                }

                if (!allZero)
                {
                    break;
                }

                count += 32;
                remaining -= 32;
                index += 4;
            }
        }

        while (remaining >= 8)
        {
            if (data[index] != 0)
            {
                return count + leadingZerosTable[data[index]];
            }

            count += 8;
            remaining -= 8;
            index++;
        }

        // For a tail shorter than a byte, the lookup is clamped to remaining so the count never
        // passes end.
        if (remaining > 0)
        {
            bitOffset = leadingZerosTable[data[index]];
            count += bitOffset > remaining ? remaining : bitOffset;
        }

        return count;
    }

    /// <summary>
    /// Uses the same walk as CountZeroBits with 0 and 255 swapped, counting consecutive one bits
    /// from start up to end through leadingOnesTable.
    /// </summary>
    private static int CountOneBits(byte[] data, int offset, int start, int end)
    {
        int index = offset + (start >> 3);
        int bitOffset = start & 7;
        int count = 0;
        int remaining = end - start;
        if (remaining > 0)
        {
            if (bitOffset != 0)
            {
                count = leadingOnesTable[data[index] << bitOffset & 255];
                if (count > 8 - bitOffset)
                {
                    count = 8 - bitOffset;
                }

                if (count > remaining)
                {
                    count = remaining;
                }

                if (bitOffset + count < 8)
                {
                    return count;
                }

                remaining -= count;
                index++;
            }
        }

        if (remaining >= 64)
        {
            for (; !IsFourByteAligned(index); index++)
            {
                if (data[index] != 255)
                {
                    return count + leadingOnesTable[data[index]];
                }

                count += 8;
                remaining -= 8;
            }

            while (remaining >= 32)
            {
                bool allOnes = true;
                for (int i = 0; i < 4; i++)
                {
                    if (data[index + i] != 255)
                    {
                        allOnes = false;
                        break;
                    }
                }

                if (!allOnes)
                {
                    break;
                }

                count += 32;
                remaining -= 32;
                index += 4;
            }
        }

        while (remaining >= 8)
        {
            if (data[index] != 255)
            {
                return count + leadingOnesTable[data[index]];
            }

            count += 8;
            remaining -= 8;
            index++;
        }

        if (remaining > 0)
        {
            bitOffset = leadingOnesTable[data[index]];
            count += bitOffset > remaining ? remaining : bitOffset;
        }

        return count;
    }

    /// <summary>
    /// Returns the first position at or after start whose bit differs from color, or end if the run
    /// reaches it. Color 0 runs over zero bits, and any other value runs over one bits.
    /// </summary>
    private static int NextChangingElement(byte[] data, int offset, int start, int end, int color)
    {
        if (color == 0)
        {
            return start + CountZeroBits(data, offset, start, end);
        }

        return start + CountOneBits(data, offset, start, end);
    }

    /// <summary>
    /// A start at or past end returns end without reading data; the two-dimensional coder relies on
    /// this when a changing element already sits at the row end.
    /// </summary>
    private static int NextChangingElementBounded(byte[] data, int offset, int start, int end, int color)
    {
        if (start >= end)
        {
            return end;
        }

        return NextChangingElement(data, offset, start, end, color);
    }

    /// <summary>
    /// Ceiling division is done in long so that value + divisor - 1 cannot overflow, and a quotient
    /// above int.MaxValue yields 0. Example: (33 + 31) / 32 = 2.
    /// </summary>
    private static int DivideRoundingUp(int value, int divisor)
    {
        long result = (value + (divisor - 1L)) / divisor;
        if (result > 2147483647L)
        {
            return 0;
        }

        return (int)result;
    }

    /// <summary>
    /// Example: 33 with multiple 32 gives 2 * 32 = 64.
    /// </summary>
    private static int RoundUpToMultiple(int value, int multiple)
    {
        return DivideRoundingUp(value, multiple) * multiple;
    }

    private int GetBytesPerRow()
    {
        return BitsToBytes(MultiplyChecked(width, bitsPerSample));
    }

    /// <summary>
    /// Ceiling of bits / 8: 1728 bits give 216 bytes and 13 bits give 2.
    /// </summary>
    private static int BitsToBytes(int bits)
    {
        if ((bits & 7) != 0)
        {
            return (bits >> 3) + 1;
        }

        return bits >> 3;
    }

    /// <summary>
    /// Returns 0 when dividing the product by second does not give back first, which signals int
    /// overflow.
    /// </summary>
    private static int MultiplyChecked(int first, int second)
    {
        int product = first * second;
        if (second != 0)
        {
            if (product / second != first)
            {
                product = 0;
            }
        }

        return product;
    }

    /// <summary>
    /// Stores the row size in bytes and pixels, and creates a reference row only when
    /// two-dimensional coding or group 4 needs one. alignedWidth (width rounded up to 32, doubled
    /// when a reference row is needed) serves only as a size check. A zero value or an oversized
    /// doubled value returns early without touching referenceRow. Example: width 1728 gives
    /// rowBytes 216 and alignedWidth 1728, doubled to 3456.
    /// </summary>
    private void AllocateRowBuffers()
    {
        int rowBytes = GetBytesPerRow();
        int pixels = width;
        bytesPerRow = rowBytes;
        rowWidth = pixels;
        bool needsReference = (flags & EncoderFlags.TwoDimensional) != 0 || compression == CompressionMode4.CcittFax4;
        int alignedWidth = RoundUpToMultiple(pixels, 32);
        if (needsReference)
        {
            long doubled = alignedWidth * 2L;
            if (doubled > 2147483647L)
            {
                return;
            }

            alignedWidth = (int)doubled;
        }

        if (alignedWidth == 0 || alignedWidth * 2L > 2147483647L)
        {
            return;
        }

        if (needsReference)
        {
            // The array is one byte longer than a row, and the row copies fill only its first
            // bytesPerRow bytes.
            referenceRow = new byte[rowBytes + 1];
        }
        else
        {
            referenceRow = null;
        }
    }

    /// <summary>
    /// A size of -1 requests the default: it becomes 8192 and any passed buffer is replaced by a
    /// new one. Otherwise a null buffer is allocated at size and a given buffer is kept. Both
    /// counters restart at zero.
    /// </summary>
    private void InitializeOutputBuffer(byte[] buffer, int size)
    {
        if (size == -1)
        {
            if (size < 8192)
            {
                size = 8192;
            }

            buffer = null;
        }

        if (buffer == null)
        {
            buffer = new byte[size];
        }

        outputBuffer = buffer;
        outputBufferSize = size;
        bufferedCount = 0;
        bufferPosition = 0;
    }

    /// <summary>
    /// One-dimensional row: runs alternate white (zero bits) and black (one bits), always starting
    /// with white, so a row whose first pixel is black begins with a zero-length white run.
    /// Example: the 10-pixel row 0001100000 writes white 3, black 2, white 5.
    /// </summary>
    private void EncodeOneDimensionalRow()
    {
        int position = 0;
        do
        {
            int run = CountZeroBits(rowData, rowOffset, position, rowWidth);
            WriteRun(run, false);
            position += run;
            if (position >= rowWidth)
            {
                break;
            }

            run = CountOneBits(rowData, rowOffset, position, rowWidth);
            WriteRun(run, true);
            position += run;
        }
        while (position < rowWidth);

        // Byte-aligned modes pad the row's last byte with zeros. Word-aligned mode also adds a
        // zero byte when the byte count since the last flush is odd. EmitByte flushes only at
        // outputBufferSize bytes, which is 8192 after ResetState and therefore even, so this
        // parity matches the whole output.
        if (GetBlockType() != BlockType.None)
        {
            if (bitsFree != 8)
            {
                EmitByte();
            }

            if (GetBlockType() == BlockType.WordAligned && !IsEven(bufferPosition))
            {
                EmitByte();
            }
        }
    }

    /// <summary>
    /// Codes the row two-dimensionally against referenceRow using the ITU-T T.4/T.6 terms:
    /// codingPosition is a0, nextChange is a1, referenceChange is b1 and followingReferenceChange
    /// is b2. Before the first pixel, a0 stands on an imaginary white pixel, so a1 and b1 start at
    /// the first one bit, or at 0 when the row begins black.
    /// </summary>
    private void EncodeTwoDimensionalRow()
    {
        int codingPosition = 0;
        int nextChange = GetBit(rowData, rowOffset, 0) != 0 ? 0 : NextChangingElement(rowData, rowOffset, 0, rowWidth, 0);
        int referenceChange = GetBit(referenceRow, 0, 0) != 0 ? 0 : NextChangingElement(referenceRow, 0, 0, rowWidth, 0);
        while (true)
        {
            // b2 is the next change after b1 on the reference row. When b1 is already at the row
            // end, the bounded call returns rowWidth and GetBit's clamp keeps its read inside the
            // array.
            int followingReferenceChange = NextChangingElementBounded(referenceRow, 0, referenceChange, rowWidth, GetBit(referenceRow, 0, referenceChange));
            // If b2 lies before a1, pass mode is used (the else branch): a0 jumps to b2 without
            // changing color.
            if (followingReferenceChange >= nextChange)
            {
                int delta = referenceChange - nextChange;
                // If a1 is more than three pixels from b1, horizontal mode is used; otherwise
                // vertical mode uses delta = b1 - a1, so the verticalModeCodes index delta + 3
                // falls in 0..6. Example: b1 = 12 and a1 = 10 give delta 2 and index 5.
                if (-3 > delta || delta > 3)
                {
                    int followingChange = NextChangingElementBounded(rowData, rowOffset, nextChange, rowWidth, GetBit(rowData, rowOffset, nextChange));
                    WriteCode(horizontalModeCode);
                    // Horizontal mode writes the runs a0a1 and a1a2, the first in the color at a0.
                    // At the row start with a1 = 0, pixel 0 is black while the imaginary a0 is
                    // white, so a zero-length white run comes first.
                    if (codingPosition + nextChange == 0 || GetBit(rowData, rowOffset, codingPosition) == 0)
                    {
                        WriteRun(nextChange - codingPosition, false);
                        WriteRun(followingChange - nextChange, true);
                    }
                    else
                    {
                        WriteRun(nextChange - codingPosition, true);
                        WriteRun(followingChange - nextChange, false);
                    }

                    codingPosition = followingChange;
                }
                else
                {
                    WriteCode(verticalModeCodes[delta + 3]);
                    codingPosition = nextChange;
                }
            }
            else
            {
                WriteCode(passModeCode);
                codingPosition = followingReferenceChange;
            }

            if (codingPosition >= rowWidth)
            {
                break;
            }

            // a1 becomes the next change after the new a0 in the current row.
            nextChange = NextChangingElement(rowData, rowOffset, codingPosition, rowWidth, GetBit(rowData, rowOffset, codingPosition));
            int oppositeColor = GetBit(rowData, rowOffset, codingPosition);
            if (oppositeColor == 0)
            {
                oppositeColor = 1;
            }
            else
            {
                oppositeColor = 0;
            }

            // b1 is found in two steps: skip reference bits of the color opposite a0, then skip
            // bits of a0's color. This lands on the first opposite-colored bit that follows
            // a0-colored bits.
            referenceChange = NextChangingElement(referenceRow, 0, codingPosition, rowWidth, oppositeColor);
            referenceChange = NextChangingElement(referenceRow, 0, referenceChange, rowWidth, GetBit(rowData, rowOffset, codingPosition));
        }
    }

    /// <summary>
    /// Returns the bit at position, counting most significant bit first from offset, as 0 or 1. The
    /// index is clamped to the last array byte, so positions at or past the end read that byte
    /// instead of throwing. Example: position 10 reads byte offset + 1 shifted right by 5.
    /// </summary>
    private static int GetBit(byte[] data, int offset, int position)
    {
        return data[System.Math.Min(offset + (position >> 3), data.Length - 1)] >> 7 - (position & 7) & 1;
    }

    /// <summary>
    /// Encodes rows of bytesPerRow bytes one after another until length reaches zero or below.
    /// </summary>
    private void EncodeRows(byte[] data, int offset, int length)
    {
        rowData = data;
        rowOffset = offset;
        while (length > 0)
        {
            // Strict alignment, which the RLE modes set, omits end-of-line codes; the other modes
            // write one before each row, tagged with the current scanState.
            if (!IsStrictAlignment())
            {
                WriteEndOfLine();
            }

            // In two-dimensional mode, each group of kFactor rows has one one-dimensional row
            // followed by kFactor - 1 rows coded against the previous row. Example with kFactor 2:
            // row 0 is 1D, row 1 is 2D, row 2 is 1D, and so on.
            if (IsTwoDimensional())
            {
                if (scanState == ScanState.OneDimensional)
                {
                    EncodeOneDimensionalRow();
                    scanState = ScanState.TwoDimensional;
                }
                else
                {
                    EncodeTwoDimensionalRow();
                    remainingRows--;
                }

                if (remainingRows == 0)
                {
                    scanState = ScanState.OneDimensional;
                    remainingRows = kFactor - 1;
                }
                else
                {
                    // The row just coded becomes the reference for the next one. The copy is
                    // skipped when the next row starts a new one-dimensional group and needs no
                    // reference.
                    System.Buffer.BlockCopy(rowData, rowOffset, referenceRow, 0, bytesPerRow);
                }
            }
            else
            {
                EncodeOneDimensionalRow();
            }

            rowOffset += bytesPerRow;
            length -= bytesPerRow;
        }
    }

    private void FlushPartialByte()
    {
        if (bitsFree != 8)
        {
            EmitByte();
        }
    }

    /// <summary>
    /// Clears the flags (including two-dimensional and fill bits), drops the reference row and
    /// turns group 4 off. Block type, strict alignment and the finished flag keep their values.
    /// </summary>
    private void ResetOptions()
    {
        flags = EncoderFlags.None;
        referenceRow = null;
        isGroup4 = false;
    }

    private void FlushOutput()
    {
        if (bufferedCount > 0)
        {
            output.Write(outputBuffer, 0, bufferedCount);
            bufferedCount = 0;
            bufferPosition = 0;
        }
    }

    private void EmitByte()
    {
        if (bufferedCount >= outputBufferSize)
        {
            FlushOutput();
        }

        outputBuffer[bufferPosition] = (byte)currentByte;
        bufferPosition++;
        bufferedCount++;
        currentByte = 0;
        bitsFree = 8;
    }

    /// <summary>
    /// Appends the low length bits of code, most significant first, into currentByte from its top
    /// free bit downward. While more bits remain than fit, the top bitsFree of them fill the byte
    /// and it is emitted. The remaining bits are masked with bitMasks[length] and placed. code must
    /// fit in length bits, because the loop shifts without masking. Example: with bitsFree 3, a
    /// 12-bit code puts 3 bits in this byte, 8 in the next and 1 in a third.
    /// </summary>
    private void WriteBits(int code, int length)
    {
        while (length > bitsFree)
        {
            currentByte |= code >> length - bitsFree;
            length -= bitsFree;
            EmitByte();
        }

        currentByte |= (code & bitMasks[length]) << bitsFree - length;
        bitsFree -= length;
        if (bitsFree == 0)
        {
            EmitByte();
        }
    }

    /// <summary>
    /// secondIndex holds the bit pattern and firstIndex holds its length.
    /// </summary>
    private void WriteCode(Triangle code)
    {
        WriteBits(code.secondIndex, code.firstIndex);
    }

    /// <summary>
    /// Writes a run length as codes from the white or black table. Entry 103 is written repeatedly
    /// while the run is 2624 or more. Then one make-up entry at 63 + length / 64 is written for 64
    /// or more. Each of these lowers length by the entry's thirdIndex, and the terminating entry is
    /// indexed by whatever remains. Example: a run of 200 uses index 63 + 3 = 66.
    /// </summary>
    private void WriteRun(int length, bool black)
    {
        short[] codes;
        if (black)
        {
            codes = blackRunCodes;
        }
        else
        {
            codes = whiteRunCodes;
        }

        var code = Triangle.FromArray(codes, 103);
        while (length >= 2624)
        {
            WriteBits(code.secondIndex, code.firstIndex);
            length -= code.thirdIndex;
        }

        if (length >= 64)
        {
            code = Triangle.FromArray(codes, 63 + (length >> 6));
            WriteBits(code.secondIndex, code.firstIndex);
            length -= code.thirdIndex;
        }

        code = Triangle.FromArray(codes, length);
        WriteBits(code.secondIndex, code.firstIndex);
    }

    /// <summary>
    /// With fill bits, zeros are added until four bits remain free, so a 12-bit end-of-line code
    /// ends on a byte boundary. Example: bitsFree 6 adds 2 zeros, and bitsFree 2 adds 2 + 4 = 6
    /// zeros, finishing that byte and leaving 4 bits free in the next.
    /// </summary>
    private void WriteEndOfLine()
    {
        int padding;
        if ((flags & EncoderFlags.FillBits) != 0)
        {
            padding = 4;
            if (padding != bitsFree)
            {
                if (padding > bitsFree)
                {
                    padding = bitsFree + (8 - padding);
                }
                else
                {
                    padding = bitsFree - padding;
                }

                WriteBits(0, padding);
            }
        }

        // End-of-line is eleven zeros followed by a one. Two-dimensional mode appends a tag bit,
        // which is 1 when the coming row is one-dimensional.
        int code = 1;
        int length = 12;
        if (IsTwoDimensional())
        {
            code <<= 1;
            if (scanState == ScanState.OneDimensional)
            {
                code++;
            }

            length++;
        }

        WriteBits(code, length);
    }

    private void ConfigureRle()
    {
        ResetOptions();
        SetBlockType(BlockType.ByteAligned);
        SetStrictAlignment(true);
        SetFinished(true);
    }

    private void ConfigureRleWord()
    {
        ResetOptions();
        SetBlockType(BlockType.WordAligned);
        SetStrictAlignment(true);
        SetFinished(true);
    }

    /// <summary>
    /// Group 4 sets no flags: every row is coded two-dimensionally with no end-of-line codes, and
    /// AllocateRowBuffers creates a reference row because compression is CcittFax4.
    /// </summary>
    private void ConfigureGroup4()
    {
        ResetOptions();
        isGroup4 = true;
    }

    /// <summary>
    /// The first row is coded against the reference row that ResetState cleared, an all-white line;
    /// each row is then copied in as the reference for the next.
    /// </summary>
    private void EncodeGroup4Rows(byte[] data, int offset, int length)
    {
        rowData = data;
        rowOffset = offset;
        while (length > 0)
        {
            EncodeTwoDimensionalRow();
            System.Buffer.BlockCopy(rowData, rowOffset, referenceRow, 0, bytesPerRow);
            rowOffset += bytesPerRow;
            length -= bytesPerRow;
        }
    }

    /// <summary>
    /// Two 12-bit end-of-line codes form the end-of-facsimile block, and then the last byte is
    /// padded with zeros.
    /// </summary>
    private void WriteEndOfFacsimileBlock()
    {
        WriteBits(1, 12);
        WriteBits(1, 12);
        if (bitsFree != 8)
        {
            EmitByte();
        }
    }

    public bool IsFinished()
    {
        return finished;
    }

    public void SetFinished(bool value)
    {
        finished = value;
    }

    public bool IsStrictAlignment()
    {
        return strictAlignment;
    }

    public void SetStrictAlignment(bool value)
    {
        strictAlignment = value;
    }

    public BlockType GetBlockType()
    {
        return blockType;
    }

    public void SetBlockType(BlockType value)
    {
        blockType = value;
    }

    private bool IsTwoDimensional()
    {
        return (flags & EncoderFlags.TwoDimensional) != 0;
    }

    private BlockType blockType;
    /// <summary>
    /// Free bits left in currentByte, from 8 (empty) down to 1; bits fill from the top.
    /// </summary>
    private int bitsFree;
    private readonly int bitsPerSample;
    private static readonly short[] blackRunCodes;
    private static readonly short[] whiteRunCodes;
    private static readonly Triangle horizontalModeCode;
    private static readonly int[] bitMasks;
    private static readonly byte[] leadingOnesTable;
    private static readonly Triangle passModeCode;
    private static readonly Triangle[] verticalModeCodes;
    private byte[] rowData;
    private int currentByte;
    private static readonly byte[] leadingZerosTable;
    private bool strictAlignment;
    private bool finished;
    private ScanState scanState;
    private bool isGroup4;
    private EncoderFlags flags;
    private int width;
    /// <summary>
    /// Two-dimensional rows still to code in the current K group.
    /// </summary>
    private int remainingRows;
    private int kFactor;
    private int rowOffset;
    private System.IO.Stream output;
    private byte[] outputBuffer;
    private int outputBufferSize;
    /// <summary>
    /// bufferedCount and bufferPosition advance and reset together, and bufferPosition is read for
    /// word-alignment parity.
    /// </summary>
    private int bufferedCount;
    private int bufferPosition;
    /// <summary>
    /// The previous row for two-dimensional coding; ResetState zero-fills it, and it is null when
    /// not needed.
    /// </summary>
    private byte[] referenceRow;
    private int bytesPerRow;
    private int rowWidth;
    private CompressionMode4 compression;
    private float verticalResolution;
}
