/// <summary>
/// Decodes a zlib-wrapped, or with wrapping off a raw, deflate stream as a resumable state machine.
/// Inflate reads header bytes one at a time from Codec's input, hands block data to InflateBlocks,
/// then reads a 4-byte big-endian check value and compares it with Was. Mode records the current
/// step, so a call that runs out of input returns and the next call resumes there. Initialize must
/// run first; SetDictionary answers a dictionary request and Sync scans for a marker after an
/// error.
/// </summary>
internal sealed class ZlibInflater
{
    /// <summary>
    /// Steps: 0 method byte, 1 flag byte, 2 to 5 dictionary id, 6 awaiting a dictionary, 7 blocks,
    /// 8 to 11 check value, 12 done, 13 error.
    /// </summary>
    internal int Mode;
    internal ZStream Codec;
    internal int HeaderByte;
    internal long Need;
    /// <summary>
    /// In the error state this is Sync's count of marker bytes matched; header errors set it to 5,
    /// which makes Sync return -3 without scanning.
    /// </summary>
    internal int Marker;
    internal int WindowBits;
    internal InflateBlocks Blocks;
    /// <summary>
    /// Handed to Blocks.chsx when blocks end; its first element is compared with the trailer at
    /// mode 11.
    /// </summary>
    internal long[] Was = new long[1];
    private bool wrapping = true;
    public ZlibInflater()
    {
    }
    public ZlibInflater(bool awrap)
    {
        wrapping = awrap;
    }
    private static byte[] SyncMarker = new byte[4] { 0, 0, byte.MaxValue, byte.MaxValue };
    internal bool IsWrapping()
    {
        return wrapping;
    }
    internal void SetWrapping(bool awrap)
    {
        wrapping = awrap;
    }
    internal int Reset()
    {
        Codec.fpfz = 0L;
        Codec.fpfv = 0L;
        Codec.fpga = null;
        // Without wrapping there is no header, so decoding starts at the block step.
        Mode = IsWrapping() ? 0 : 7;
        Blocks.chsx(null);
        return 0;
    }
    internal int Release()
    {
        if (Blocks != null)
        {
            Blocks.chsz();
        }
        Blocks = null;
        return 0;
    }
    internal int Initialize(ZStream z, int w)
    {
        Codec = z;
        Codec.fpga = null;
        Blocks = null;
        // Only windows of 8 to 15 bits are accepted; 15 gives a 32768-byte window.
        if (w < 8 || w > 15)
        {
            Release();
            throw new ZStreamException(StringTable5.Lookup(-845060301));
        }

        WindowBits = w;
        // Blocks must exist before Reset runs, since Reset calls Blocks.chsx.
        Blocks = new InflateBlocks(z, IsWrapping() ? this : null, 1 << w);
        Reset();
        return 0;
    }
    internal int Inflate(FlushMode f)
    {
        int result = 0;
        int flushCode;
        int flags = 0;
        flushCode = (int)f;
        if (Codec.fpfs == null)
        {
            throw new ZStreamException(StringTable5.Lookup(-845060148));
        }

        // Under flush mode 4 a call that makes progress reports -5, otherwise 0; a call that reads
        // no byte keeps the initial -5.
        flushCode = ((flushCode == 4) ? (-5) : 0);
        result = -5;
        while (true)
        {
            switch (Mode)
            {
            case 12:
                return 1;
            case 13:
                throw new ZStreamException(string.Format(StringTable5.Lookup(-845062036), Codec.fpga));
            default:
                throw new ZStreamException(StringTable5.Lookup(-845061081));
            case 0:
                if (Codec.fpfu == 0)
                {
                    return result;
                }

                result = flushCode;
                Codec.fpfu--;
                Codec.fpfv++;
                HeaderByte = Codec.fpfs[Codec.fpft++];
                // The low nibble of the first header byte must be 8; e.g. 0x78 passes.
                if ((HeaderByte & 0xF) != 8)
                {
                    Mode = 13;
                    Codec.fpga = string.Format(StringTable5.Lookup(-845060128), HeaderByte);
                    Marker = 5;
                    continue;
                }

                // The high nibble plus 8 is the window the stream needs: 0x78 needs 15, which
                // fails if Initialize was given less.
                if ((HeaderByte >> 4) + 8 > WindowBits)
                {
                    Mode = 13;
                    Codec.fpga = string.Format(StringTable5.Lookup(-845060204), (HeaderByte >> 4) + 8);
                    Marker = 5;
                    continue;
                }

                Mode = 1;
                continue;
            case 1:
                if (Codec.fpfu == 0)
                {
                    return result;
                }

                result = flushCode;
                Codec.fpfu--;
                Codec.fpfv++;
                flags = Codec.fpfs[Codec.fpft++] & 0xFF;
                // Both header bytes read as a big-endian 16-bit number must divide by 31: 0x78
                // 0x9C gives 30876 = 31 * 996.
                if (((HeaderByte << 8) + flags) % 31 != 0)
                {
                    Mode = 13;
                    Codec.fpga = StringTable5.Lookup(-845060172);
                    Marker = 5;
                    continue;
                }

                // Bit 0x20 of the flag byte requests a preset dictionary; 0x9C lacks it and goes
                // straight to blocks.
                if ((flags & 0x20) == 0)
                {
                    Mode = 7;
                    continue;
                }

                Mode = 2;
                continue;
            case 2:
                if (Codec.fpfu == 0)
                {
                    return result;
                }

                result = flushCode;
                Codec.fpfu--;
                Codec.fpfv++;
                // Masking with the long 0xFF000000L keeps the top byte as an unsigned 32-bit value
                // even when the int shift is negative.
                Need = (Codec.fpfs[Codec.fpft++] & 0xFF) << 24 & 0xFF000000L;
                Mode = 3;
                continue;
            case 3:
                if (Codec.fpfu == 0)
                {
                    return result;
                }

                result = flushCode;
                Codec.fpfu--;
                Codec.fpfv++;
                Need += (Codec.fpfs[Codec.fpft++] & 0xFF) << 16 & 0xFF0000L;
                Mode = 4;
                continue;
            case 4:
                if (Codec.fpfu == 0)
                {
                    return result;
                }

                result = flushCode;
                Codec.fpfu--;
                Codec.fpfv++;
                Need += (Codec.fpfs[Codec.fpft++] & 0xFF) << 8 & 0xFF00L;
                Mode = 5;
                continue;
            case 5:
                if (Codec.fpfu == 0)
                {
                    return result;
                }

                result = flushCode;
                Codec.fpfu--;
                Codec.fpfv++;
                Need += Codec.fpfs[Codec.fpft++] & 0xFFL;
                // The full id goes to Codec.fpgd and 2 is returned, so the caller must call
                // SetDictionary before calling Inflate again.
                Codec.fpgd = Need;
                Mode = 6;
                return 2;
            case 6:
                // Reaching this step again means Inflate ran without SetDictionary, so the error
                // state is set and -2 returned.
                Mode = 13;
                Codec.fpga = StringTable5.Lookup(-845063388);
                Marker = 0;
                return -2;
            case 7:
                result = Blocks.chsy(result);
                // -3 from Blocks enters the error state, 0 becomes the flush code, any result
                // other than 1 is returned, and 1 means the blocks finished.
                if (result == -3)
                {
                    Mode = 13;
                    Marker = 0;
                    continue;
                }

                if (result == 0)
                {
                    result = flushCode;
                }

                if (result != 1)
                {
                    return result;
                }

                result = flushCode;
                Blocks.chsx(Was);
                // Raw streams carry no trailer, so they end here.
                if (!IsWrapping())
                {
                    Mode = 12;
                    continue;
                }

                Mode = 8;
                continue;
            case 8:
                if (Codec.fpfu == 0)
                {
                    return result;
                }

                result = flushCode;
                Codec.fpfu--;
                Codec.fpfv++;
                // This mask is an int, so Need can turn negative; mode 11 casts both sides to int,
                // so only the low 32 bits are compared.
                Need = (Codec.fpfs[Codec.fpft++] & 0xFF) << 24 & -16777216;
                Mode = 9;
                continue;
            case 9:
                if (Codec.fpfu == 0)
                {
                    return result;
                }

                result = flushCode;
                Codec.fpfu--;
                Codec.fpfv++;
                Need += (Codec.fpfs[Codec.fpft++] & 0xFF) << 16 & 0xFF0000L;
                Mode = 10;
                continue;
            case 10:
                if (Codec.fpfu == 0)
                {
                    return result;
                }

                result = flushCode;
                Codec.fpfu--;
                Codec.fpfv++;
                Need += (Codec.fpfs[Codec.fpft++] & 0xFF) << 8 & 0xFF00L;
                Mode = 11;
                continue;
            case 11:
                if (Codec.fpfu == 0)
                {
                    return result;
                }

                result = flushCode;
                Codec.fpfu--;
                Codec.fpfv++;
                Need += Codec.fpfs[Codec.fpft++] & 0xFFL;
                // A mismatch leads to mode 13's exception on the next pass; a match leads to mode
                // 12's return of 1.
                if ((int)Was[0] != (int)Need)
                {
                    Mode = 13;
                    Codec.fpga = StringTable5.Lookup(-845062057);
                    Marker = 5;
                }
                else
                {
                    Mode = 12;
                }

                continue;
            }
        }
    }
    internal int SetDictionary(byte[] dictionary)
    {
        int num = 0;
        int num2 = dictionary.Length;
        // Valid only in mode 6, entered when Inflate has just returned 2.
        if (Mode != 6)
        {
            throw new ZStreamException(StringTable5.Lookup(-845061081));
        }

        // Adler32.haph seeded with 1 over the whole dictionary must equal the id read from the
        // header.
        if (Adler32.haph(1L, dictionary, 0, dictionary.Length) != Codec.fpgd)
        {
            return -3;
        }

        Codec.fpgd = Adler32.haph(0L, null, 0, 0);
        // Only the last (1 << WindowBits) - 1 bytes are kept: with 8 bits a 300-byte dictionary
        // keeps 255 bytes from offset 45, and because the test is >= a 256-byte one is trimmed
        // too.
        if (num2 >= 1 << WindowBits)
        {
            num2 = (1 << WindowBits) - 1;
            num = dictionary.Length - num2;
        }

        Blocks.chta(dictionary, num, num2);
        Mode = 7;
        return 0;
    }
    internal int Sync()
    {
        // If the decoder is already in the error state, the stored Marker carries over, so a scan
        // split across calls continues.
        if (Mode != 13)
        {
            Mode = 13;
            Marker = 0;
        }

        int count = Codec.fpfu;
        if (count == 0)
        {
            return -5;
        }

        int index = Codec.fpft;
        int marker = Marker;
        // A byte equal to the next expected one advances the count, a nonzero mismatch restarts at
        // 0, and a zero mismatch sets 4 minus the count: after 00 00 FF a 00 gives 1, since it may
        // begin a new marker.
        for (; count != 0 && marker < 4; count--)
        {
            if (Codec.fpfs[index] == SyncMarker[marker])
            {
                marker++;
            }
            else if (Codec.fpfs[index] != 0)
            {
                marker = 0;
            }
            else
            {
                marker = 4 - marker;
            }

            index++;
        }

        // Scanned bytes are consumed from the input even when no marker is found, so the next call
        // resumes after them.
        Codec.fpfv += index - Codec.fpft;
        Codec.fpft = index;
        Codec.fpfu = count;
        Marker = marker;
        if (marker != 4)
        {
            return -3;
        }

        // Reset clears both totals, so they are saved and restored; decoding resumes at the block
        // step with no header.
        long fpfv = Codec.fpfv;
        long fpfz = Codec.fpfz;
        Reset();
        Codec.fpfv = fpfv;
        Codec.fpfz = fpfz;
        Mode = 7;
        return 0;
    }
    internal int GetCheck(ZStream z)
    {
        // The z argument is not used; the value comes from Blocks.
        return Blocks.chtb();
    }
}
