/// <summary>
/// Decodes a zlib stream step by step, as a state machine over the input fields of an imj. States 0
/// and 1 check the two header bytes, and 2 to 5 read an optional dictionary id. State 7 hands the
/// compressed blocks to the fbl window, and 8 to 11 read the Adler-32 trailer; 12 means finished
/// and 13 means failed. Initialize must run first; Inflate is then called as input arrives and
/// returns whenever the input runs out, while SetDictionary and Sync put the machine back into
/// block state 7. With wrapHeader false, the header and trailer are skipped.
/// </summary>
internal sealed class ZlibDecompressor {
    internal int state;
    internal imj inputBuffer;
    internal int cmfByte;
    internal long expectedChecksum;
    /// <summary>
    /// Holds the number of marker bytes Sync has matched so far, and is set to 0 or 5 when a
    /// failure moves the state to 13.
    /// </summary>
    internal int exitState;
    internal int windowBits;
    internal fbl window;
    internal long[] checksumBuffer = new long[1];
    private bool wrapHeader = true;
    public ZlibDecompressor() {
    }
    public ZlibDecompressor(bool wrap) {
        wrapHeader = wrap;
    }
    private static byte[] syncMarker = new byte[]{0, 0, 255, 255};
    internal bool GetWrapHeader() {
        return wrapHeader;
    }
    internal void SetWrapHeader(bool wrap) {
        wrapHeader = wrap;
    }
    internal int ResetStream() {
        inputBuffer.crnb = 0L;
        inputBuffer.crmx = 0L;
        inputBuffer.crnc = null;
        // Wrapped streams start by reading the header, raw streams start directly in block state
        // 7. window must already exist, as Initialize ensures.
        state = GetWrapHeader() ? 0 : 7;
        window.bztz(null);
        return 0;
    }
    internal int ReleaseWindow() {
        if (window != null) {
            window.bzub();
        }
        window = null;
        return 0;
    }
    internal int Initialize(imj stream, int bits) {
        inputBuffer = stream;
        inputBuffer.crnc = null;
        window = null;
        // Only window bits from 8 to 15 are accepted; for example, 15 gives a 32768-byte window.
        if (bits < 8 || bits > 15) {
            ReleaseWindow();
            throw new CompressionException(StringDecoder2.GetString(1580256703));
        }
        windowBits = bits;
        window = new fbl(stream, GetWrapHeader() ? this : null, 1 << bits);
        ResetStream();
        return 0;
    }
    internal int Inflate(TargetStream flush) {
        int index;
        int result = 0;
        int flushResult;
        int flagByte = 0;
        flushResult = (int)flush;
        if (inputBuffer.crmu == null) {
            throw new CompressionException(StringDecoder2.GetString(1580256324));
        }
        // A flush value of 4 maps to -5 and any other value maps to 0. Once a byte has been
        // consumed, that value is returned when input runs out, while a call that consumes nothing
        // returns -5.
        flushResult = flushResult == 4 ? -5 : 0;
        result = -5;
        while (true) {
            switch (state) {
            case 12:
                return 1;
            case 13:
                // Every path that sets state 13 and continues lands here, so header, data and
                // checksum errors surface as a CompressionException that carries crnc.
                throw new CompressionException(string.Format(StringDecoder2.GetString(1580256484), (object)inputBuffer.crnc));
            default:
                throw new CompressionException(StringDecoder2.GetString(1580253331));
            case 0:
                if (inputBuffer.crmw == 0) {
                    return result;
                }
                result = flushResult;
                inputBuffer.crmw--;
                inputBuffer.crmx++;
                index = inputBuffer.crmv;
                inputBuffer.crmv = index + 1;
                cmfByte = inputBuffer.crmu[index];
                // The low nibble of the first header byte must be 8, and the high nibble plus 8
                // must not exceed windowBits. For example, the byte 0x78 gives method 8 and a
                // 15-bit window.
                if ((cmfByte & 15) != 8) {
                    state = 13;
                    inputBuffer.crnc = string.Format(StringDecoder2.GetString(1580256360), (object)cmfByte);
                    exitState = 5;
                    continue;
                }
                if ((cmfByte >> 4) + 8 > windowBits) {
                    state = 13;
                    inputBuffer.crnc = string.Format(StringDecoder2.GetString(1580256284), (object)((cmfByte >> 4) + 8));
                    exitState = 5;
                    continue;
                }
                state = 1;
                continue;
            case 1:
                if (inputBuffer.crmw == 0) {
                    return result;
                }
                result = flushResult;
                inputBuffer.crmw--;
                inputBuffer.crmx++;
                index = inputBuffer.crmv;
                inputBuffer.crmv = index + 1;
                flagByte = inputBuffer.crmu[index] & 255;
                // The two header bytes, read as one 16-bit number, must be a multiple of 31. For
                // example, 0x78 followed by 0x9C gives 30876, which is 31 × 996.
                if (((cmfByte << 8) + flagByte) % 31 != 0) {
                    state = 13;
                    inputBuffer.crnc = StringDecoder2.GetString(1580256316);
                    exitState = 5;
                    continue;
                }
                // Bit 5 of the flag byte announces a dictionary id; without it, decoding moves
                // straight on to the blocks.
                if ((flagByte & 32) == 0) {
                    state = 7;
                    continue;
                }
                state = 2;
                continue;
            case 2:
                if (inputBuffer.crmw == 0) {
                    return result;
                }
                result = flushResult;
                inputBuffer.crmw--;
                inputBuffer.crmx++;
                index = inputBuffer.crmv;
                inputBuffer.crmv = index + 1;
                // States 2 to 5 assemble the four id bytes into expectedChecksum, most significant
                // byte first.
                expectedChecksum = ((long)(inputBuffer.crmu[index] & 255) << 24) & 4278190080L;
                state = 3;
                continue;
            case 3:
                if (inputBuffer.crmw == 0) {
                    return result;
                }
                result = flushResult;
                inputBuffer.crmw--;
                inputBuffer.crmx++;
                index = inputBuffer.crmv;
                inputBuffer.crmv = index + 1;
                expectedChecksum += (inputBuffer.crmu[index] & 255) << 16 & 16711680L;
                state = 4;
                continue;
            case 4:
                if (inputBuffer.crmw == 0) {
                    return result;
                }
                result = flushResult;
                inputBuffer.crmw--;
                inputBuffer.crmx++;
                index = inputBuffer.crmv;
                inputBuffer.crmv = index + 1;
                expectedChecksum += (inputBuffer.crmu[index] & 255) << 8 & 65280L;
                state = 5;
                continue;
            case 5:
                if (inputBuffer.crmw == 0) {
                    return result;
                }
                result = flushResult;
                inputBuffer.crmw--;
                inputBuffer.crmx++;
                index = inputBuffer.crmv;
                inputBuffer.crmv = index + 1;
                expectedChecksum += inputBuffer.crmu[index] & 255L;
                inputBuffer.crnf = expectedChecksum;
                state = 6;
                // Once the full id is stored in crnf, 2 is returned, and the caller must supply
                // the dictionary through SetDictionary before inflating further.
                return 2;
            case 6:
                state = 13;
                inputBuffer.crnc = StringDecoder2.GetString(1580253612);
                exitState = 0;
                return -2;
            case 7:
                // A result of 1 from the window means the last block has ended. Any other value
                // except -3 is returned as it is, with 0 replaced by the current flush result.
                result = window.bzua(result);
                if (result == -3) {
                    state = 13;
                    exitState = 0;
                    continue;
                }
                if (result == 0) {
                    result = flushResult;
                }
                if (result != 1) {
                    return result;
                }
                result = flushResult;
                // checksumBuffer is handed to the window here, and its first element is what the
                // trailer is compared against.
                window.bztz(checksumBuffer);
                if (!GetWrapHeader()) {
                    state = 12;
                    continue;
                }
                state = 8;
                continue;
            case 8:
                if (inputBuffer.crmw == 0) {
                    return result;
                }
                result = flushResult;
                inputBuffer.crmw--;
                inputBuffer.crmx++;
                index = inputBuffer.crmv;
                inputBuffer.crmv = index + 1;
                // Trailer bytes are also read most significant first. This first shift is done in
                // int, so a top byte of 128 or more sign-extends into the long.
                expectedChecksum = (inputBuffer.crmu[index] & 255) << 24 & -16777216;
                state = 9;
                continue;
            case 9:
                if (inputBuffer.crmw == 0) {
                    return result;
                }
                result = flushResult;
                inputBuffer.crmw--;
                inputBuffer.crmx++;
                index = inputBuffer.crmv;
                inputBuffer.crmv = index + 1;
                expectedChecksum += (inputBuffer.crmu[index] & 255) << 16 & 16711680L;
                state = 10;
                continue;
            case 10:
                if (inputBuffer.crmw == 0) {
                    return result;
                }
                result = flushResult;
                inputBuffer.crmw--;
                inputBuffer.crmx++;
                index = inputBuffer.crmv;
                inputBuffer.crmv = index + 1;
                expectedChecksum += (inputBuffer.crmu[index] & 255) << 8 & 65280L;
                state = 11;
                continue;
            case 11:
                break;
            }
            if (inputBuffer.crmw == 0) {
                return result;
            }
            result = flushResult;
            inputBuffer.crmw--;
            inputBuffer.crmx++;
            index = inputBuffer.crmv;
            inputBuffer.crmv = index + 1;
            expectedChecksum += inputBuffer.crmu[index] & 255L;
            // Both sides are cast to int, so only the low 32 bits are compared and any sign
            // extension from the first trailer byte drops out.
            if ((int)checksumBuffer[0] != (int)expectedChecksum) {
                state = 13;
                inputBuffer.crnc = StringDecoder2.GetString(1580256451);
                exitState = 5;
            } else {
                state = 12;
            }
        }
    }
    internal int SetDictionary(byte[] dictionary) {
        int start = 0;
        int length = dictionary.Length;
        // Valid only right after Inflate has returned 2 for a dictionary id.
        if (state != 6) {
            throw new CompressionException(StringDecoder2.GetString(1580253331));
        }
        // The dictionary's Adler-32 must equal the id read from the header; otherwise -3 is
        // returned and the state stays 6.
        if (AdlerChecksum.UpdateAdler32(1L, dictionary, 0, dictionary.Length) != inputBuffer.crnf) {
            return -3;
        }
        inputBuffer.crnf = AdlerChecksum.UpdateAdler32(0L, null, 0, 0);
        // Only the tail that fits the window is kept. With 8 window bits and a 300-byte
        // dictionary, the last 255 bytes, starting at index 45, are loaded.
        if (length >= 1 << windowBits) {
            length = (1 << windowBits) - 1;
            start = dictionary.Length - length;
        }
        window.bzuc(dictionary, start, length);
        state = 7;
        return 0;
    }
    internal int Sync() {
        if (state != 13) {
            state = 13;
            exitState = 0;
        }
        int available = inputBuffer.crmw;
        if (available == 0) {
            return -5;
        }
        int position = inputBuffer.crmv;
        int matched = exitState;
        // A byte that equals the next expected marker byte advances the match, and a non-zero
        // mismatch restarts it. A stray zero sets the count to 4 minus the count; for example,
        // after 00 00 a third 00 keeps the count at 2.
        for (; available != 0 && matched < 4; available--) {
            if (inputBuffer.crmu[position] == syncMarker[matched]) {
                matched++;
            } else if (inputBuffer.crmu[position] != 0) {
                matched = 0;
            } else {
                matched = 4 - matched;
            }
            position++;
        }
        // Scanned bytes are removed from the input even when no full marker was found, and the
        // partial match stays in exitState for the next call.
        inputBuffer.crmx += position - inputBuffer.crmv;
        inputBuffer.crmv = position;
        inputBuffer.crmw = available;
        exitState = matched;
        if (matched != 4) {
            return -3;
        }
        // The totals in crmx and crnb are kept across ResetStream, and decoding then resumes in
        // block state 7 without reading a header.
        long totalIn = inputBuffer.crmx;
        long totalOut = inputBuffer.crnb;
        ResetStream();
        inputBuffer.crmx = totalIn;
        inputBuffer.crnb = totalOut;
        state = 7;
        return 0;
    }
    internal int GetWindowCheck(imj stream) {
        return window.bzud();
    }
}
