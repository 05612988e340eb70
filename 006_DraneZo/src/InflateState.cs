/// <summary>
/// Decodes a zlib-style stream as a resumable state machine. Inflate checks the two-byte header,
/// optionally reads a four-byte dictionary id, hands the body to a CompressedBlockDecoder and
/// compares the four-byte trailing checksum. It returns whenever input runs out, and a later call
/// resumes at the same step. InitializeStream must run first; a negative size selects a raw stream
/// with no header or trailer. When the header asks for a dictionary, Inflate returns 2 and
/// CommitWindow must supply it. Errors park the machine in state 13, from which FindSyncMarker may
/// resume at a 00 00 FF FF marker.
/// </summary>
sealed class InflateState
{
    /// <summary>
    /// Step Inflate resumes at: 0–1 header, 2–5 dictionary id, 6 awaiting CommitWindow, 7 block
    /// decoding, 8–11 trailer, 12 done, 13 error.
    /// </summary>
    internal int state;
    internal int flagsByte;
    /// <summary>
    /// Big-endian value assembled from four input bytes; a long keeps values with the top bit set
    /// positive.
    /// </summary>
    internal long checksum;
    /// <summary>
    /// Set to 5 on header and trailer errors and to 0 on the others. In state 13 it doubles as the
    /// number of marker bytes FindSyncMarker has matched so far, so a scan can span several calls.
    /// </summary>
    internal int errorCode;
    internal int wrapFlag;
    internal int windowSize;
    internal CompressedBlockDecoder window;
    /// <summary>
    /// One-element array passed to the decoder's Reset when the blocks end; its first element is
    /// compared with the trailer in state 11.
    /// </summary>
    internal long[] expectedChecksum = new long[1];
    static byte[] syncMarker = new byte[] { (byte)0x00, (byte)0x00, (byte)0xff, (byte)0xff };
    internal int ResetState(DeflateState2 stream)
    {
        // Returns -2 when there is no stream or inflater. Otherwise it clears totals and message
        // and restarts at state 0, or straight at block decoding for a raw stream.
        if (stream == null || stream.Inflater == null)
            return -2;
        stream.TotalOut = 0;
        stream.TotalIn = 0;
        stream.Message = null;
        stream.Inflater.state = stream.Inflater.wrapFlag != 0 ? 7 : 0;
        stream.Inflater.window.Reset(stream, null);
        return 0;
    }
    internal int EndStream(DeflateState2 stream)
    {
        if (window != null)
        {
            window.Free(stream);
        }

        window = null;
        return 0;
    }
    internal int InitializeStream(DeflateState2 stream, int bits)
    {
        stream.Message = null;
        window = null;
        wrapFlag = 0;
        if (bits < 0)
        {
            bits = -bits;
            wrapFlag = 1;
        }

        if ((bits < 8) || (bits > 15))
        {
            EndStream(stream);
            return -2;
        }

        windowSize = bits;
        // The fields were set on this above but are read here through stream.Inflater, so
        // stream.Inflater must be this instance. A raw stream gives the decoder null instead of
        // this.
        stream.Inflater.window = new CompressedBlockDecoder(stream, stream.Inflater.wrapFlag != 0 ? null : this, 1 << bits);
        ResetState(stream);
        return 0;
    }
    internal int Inflate(DeflateState2 stream, int flush)
    {
        int value;
        if ((stream == null) || (stream.Inflater == null) || (stream.InputBuffer == null))
            return -2;
        // A flush of 4 becomes -5 and any other value becomes 0. That value is returned on running
        // out of input once a byte has been consumed; before that, result stays -5.
        flush = (flush == 4 ? -5 : 0);
        int result = -5;
        while (true)
        {
            switch (stream.Inflater.state)
            {
                case 0:
                    if (stream.AvailableIn == 0)
                        return result;
                    result = flush;
                    stream.AvailableIn--;
                    stream.TotalIn++;
                    value = stream.InputBuffer[stream.InputOffset++];
                    stream.Inflater.flagsByte = value;
                    // The low four bits of the first byte must be 8, and the high four bits plus 8
                    // must not exceed windowSize. For example, 0x78 gives 7 + 8 = 15, which is
                    // accepted only when windowSize is 15.
                    if ((value & 0xf) != 8)
                    {
                        stream.Inflater.state = 13;
                        stream.Message = StringDecoder2.GetString(1581235233);
                        stream.Inflater.errorCode = 5;
                        break;
                    }

                    if ((stream.Inflater.flagsByte >> 4) + 8 > stream.Inflater.windowSize)
                    {
                        stream.Inflater.state = 13;
                        stream.Message = StringDecoder2.GetString(1581235392);
                        stream.Inflater.errorCode = 5;
                        break;
                    }

                    stream.Inflater.state = 1;
                    break;
                case 1:
                    if (stream.AvailableIn == 0)
                        return result;
                    result = flush;
                    stream.AvailableIn--;
                    stream.TotalIn++;
                    value = stream.InputBuffer[stream.InputOffset++] & 0xff;
                    // Both header bytes, read as one 16-bit number, must be a multiple of 31: 0x78
                    // then 0x9C gives 30876 = 31 × 996.
                    if (((stream.Inflater.flagsByte << 8) + value) % 31 != 0)
                    {
                        stream.Inflater.state = 13;
                        stream.Message = StringDecoder2.GetString(1580256316);
                        stream.Inflater.errorCode = 5;
                        break;
                    }

                    // Bit 0x20 of the second byte announces a four-byte dictionary id; without it,
                    // block decoding starts at once.
                    if ((value & 0x20) == 0)
                    {
                        stream.Inflater.state = 7;
                        break;
                    }

                    stream.Inflater.state = 2;
                    break;
                case 2:
                    if (stream.AvailableIn == 0)
                        return result;
                    result = flush;
                    stream.AvailableIn--;
                    stream.TotalIn++;
                    stream.Inflater.checksum = (long)(stream.InputBuffer[stream.InputOffset++] & 0xff) << 24 & 0xff000000;
                    stream.Inflater.state = 3;
                    break;
                case 3:
                    if (stream.AvailableIn == 0)
                        return result;
                    result = flush;
                    stream.AvailableIn--;
                    stream.TotalIn++;
                    stream.Inflater.checksum += (long)(stream.InputBuffer[stream.InputOffset++] & 0xff) << 16 & 0xff0000;
                    stream.Inflater.state = 4;
                    break;
                case 4:
                    if (stream.AvailableIn == 0)
                        return result;
                    result = flush;
                    stream.AvailableIn--;
                    stream.TotalIn++;
                    stream.Inflater.checksum += (long)(stream.InputBuffer[stream.InputOffset++] & 0xff) << 8 & 0xff00;
                    stream.Inflater.state = 5;
                    break;
                case 5:
                    if (stream.AvailableIn == 0)
                        return result;
                    result = flush;
                    stream.AvailableIn--;
                    stream.TotalIn++;
                    stream.Inflater.checksum += stream.InputBuffer[stream.InputOffset++] & 0xff;
                    stream.Checksum = stream.Inflater.checksum;
                    stream.Inflater.state = 6;
                    // Returns 2 with the id in stream.Checksum; CommitWindow must be called next
                    // and moves the machine to state 7.
                    return 2;
                case 6:
                    stream.Inflater.state = 13;
                    stream.Message = StringDecoder2.GetString(1580253612);
                    stream.Inflater.errorCode = 0;
                    return -2;
                case 7:
                    // A decoder result of -3 enters the error state and tries the sync scan at
                    // once. A result of 0 is replaced by the flush-derived value, and any result
                    // other than 1 is returned. A result of 1 means the blocks have ended.
                    result = stream.Inflater.window.Decompress(stream, result);
                    if (result == -3)
                    {
                        stream.Inflater.state = 13;
                        stream.Inflater.errorCode = 0;
                        break;
                    }

                    if (result == 0)
                        result = flush;
                    if (result != 1)
                        return result;
                    result = flush;
                    // expectedChecksum is handed to the decoder's Reset here, and its first
                    // element is what state 11 compares with the trailer, using only the low 32
                    // bits.
                    stream.Inflater.window.Reset(stream, stream.Inflater.expectedChecksum);
                    if (stream.Inflater.wrapFlag != 0)
                    {
                        stream.Inflater.state = 12;
                        break;
                    }

                    stream.Inflater.state = 8;
                    break;
                case 8:
                    if (stream.AvailableIn == 0)
                        return result;
                    result = flush;
                    stream.AvailableIn--;
                    stream.TotalIn++;
                    stream.Inflater.checksum = (long)(stream.InputBuffer[stream.InputOffset++] & 0xff) << 24 & 0xff000000;
                    stream.Inflater.state = 9;
                    break;
                case 9:
                    if (stream.AvailableIn == 0)
                        return result;
                    result = flush;
                    stream.AvailableIn--;
                    stream.TotalIn++;
                    stream.Inflater.checksum += (long)(stream.InputBuffer[stream.InputOffset++] & 0xff) << 16 & 0xff0000;
                    stream.Inflater.state = 10;
                    break;
                case 10:
                    if (stream.AvailableIn == 0)
                        return result;
                    result = flush;
                    stream.AvailableIn--;
                    stream.TotalIn++;
                    stream.Inflater.checksum += (long)(stream.InputBuffer[stream.InputOffset++] & 0xff) << 8 & 0xff00;
                    stream.Inflater.state = 11;
                    break;
                case 11:
                    if (stream.AvailableIn == 0)
                        return result;
                    result = flush;
                    stream.AvailableIn--;
                    stream.TotalIn++;
                    stream.Inflater.checksum += stream.InputBuffer[stream.InputOffset++] & 0xff;
                    if ((int)stream.Inflater.expectedChecksum[0] != (int)stream.Inflater.checksum)
                    {
                        stream.Inflater.state = 13;
                        stream.Message = StringDecoder2.GetString(1580256451);
                        stream.Inflater.errorCode = 5;
                        break;
                    }

                    stream.Inflater.state = 12;
                    break;
                case 12:
                    return 1;
                case 13:
                    // A successful sync scan continues in state 7; otherwise -3 is returned, even
                    // when the scan had no input. With errorCode 5 the scan never starts, since 5
                    // is not below 4, so such errors keep returning -3.
                    if (FindSyncMarker(stream) == 0)
                        break;
                    return -3;
                default:
                    return -2;
            }
        }
    }
    internal int CommitWindow(DeflateState2 stream, byte[] dictionary, int size)
    {
        int offset = 0;
        int length = size;
        // Accepted only in state 6. The dictionary's checksum, seeded with 1, must equal the id
        // read from the header, or -3 is returned.
        if ((stream == null) || (stream.Inflater == null) || (stream.Inflater.state != 6))
            return -2;
        if (stream.Crc.Update(1L, dictionary, 0, size) != stream.Checksum)
        {
            return -3;
        }

        stream.Checksum = stream.Crc.Update(0L, null, 0, 0);
        // A dictionary at least as long as the window keeps only its last (1 << windowSize) - 1
        // bytes. For example, windowSize 8 with 300 bytes gives length 255 and offset 45.
        if (length >= 1 << stream.Inflater.windowSize)
        {
            length = (1 << stream.Inflater.windowSize) - 1;
            offset = size - length;
        }

        stream.Inflater.window.SetWindow(dictionary, offset, length);
        stream.Inflater.state = 7;
        return 0;
    }
    internal int FindSyncMarker(DeflateState2 stream)
    {
        int remaining;
        if ((stream == null) || (stream.Inflater == null))
            return -2;
        if (stream.Inflater.state != 13)
        {
            stream.Inflater.state = 13;
            stream.Inflater.errorCode = 0;
        }

        remaining = stream.AvailableIn;
        if (remaining == 0)
            return -5;
        int position = stream.InputOffset;
        int matched = stream.Inflater.errorCode;
        // Matches 00 00 FF FF byte by byte, and any other nonzero byte resets the count. An
        // unexpected zero keeps the zeros already matched: after 00 00 FF (matched 3), a 00 sets
        // matched to 1; after 00 00, a third 00 leaves it at 2.
        while (remaining != 0 && matched < 4)
        {
            if (stream.InputBuffer[position] == syncMarker[matched])
            {
                matched++;
            }
            else if (stream.InputBuffer[position] != 0)
            {
                matched = 0;
            }
            else
            {
                matched = 4 - matched;
            }

            position++;
            remaining--;
        }

        // Scanned bytes are consumed even when no marker is found, and the partial count is kept
        // in errorCode for the next call.
        stream.TotalIn += position - stream.InputOffset;
        stream.InputOffset = position;
        stream.AvailableIn = remaining;
        stream.Inflater.errorCode = matched;
        if (matched != 4)
            return -3;
        // ResetState zeroes the totals, so they are saved and restored around it. Decoding then
        // resumes at state 7 whatever wrapFlag is.
        long totalIn = stream.TotalIn;
        long totalOut = stream.TotalOut;
        ResetState(stream);
        stream.TotalIn = totalIn;
        stream.TotalOut = totalOut;
        stream.Inflater.state = 7;
        return 0;
    }
    internal int GetDictionaryId(DeflateState2 stream)
    {
        // Returns the decoder's IsInStoredHeader result, or -2 when there is no stream, inflater
        // or decoder.
        if ((stream == null) || (stream.Inflater == null) || (stream.Inflater.window == null))
            return -2;
        return stream.Inflater.window.IsInStoredHeader();
    }
}
