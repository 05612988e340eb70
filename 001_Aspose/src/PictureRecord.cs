/*
 * Holds one embedded picture: a byte format code, a state object carrying a 16-byte digest and a
 * counter, and a CryptoRecord carrying the stored payload. WriteChunk loads raw image bytes, picks
 * a format code, re-encodes or compresses the bytes as needed, then rebuilds the state and the
 * record; ReadRecord rebuilds the same fields from a serialized record. Format and GetPayload map
 * the format code back to an image type and to usable bytes, decompressing the metafile codes.
 * WriteRecord and ImageBytes serialize these fields, and GetDataSize and GetTotalSize report sizes
 * derived from them. Reset leaves the record null, so Format falls back to Bmp, GetPayload returns
 * null and both size methods report 36.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows;
using Aspose.Cells.Drawing;


internal sealed class PictureRecord : ImageSource2
{
    /// <summary>
    /// Readers reach this through GetImageData. It holds the digest in Buffer, the two blip type
    /// bytes and the counter that WriteRecord serializes. WriteChunk, ReadRecord, CopyFrom and
    /// Reset replace it with a new object rather than editing it.
    /// </summary>
    private ContextState2 state;
    /// <summary>
    /// Holds the stored payload and its header fields. It is null after Reset, and the null checks
    /// in Format, GetPayload and the size methods guard against that.
    /// </summary>
    private CryptoRecord record;
    /// <summary>
    /// Drives the switches in Format and GetPayload. It starts at 5, which Format reports as Jpeg,
    /// and ReadRecord keeps the prior value when the record length matches none of its cases.
    /// </summary>
    internal byte ImageFormatCode = 5;

    /// <summary>
    /// Starts at a resolution of 96, with an empty state and a record bound back to this picture,
    /// before any image data is loaded.
    /// </summary>
    internal PictureRecord()
    {
        Resolution = 96;
        state = new ContextState2();
        record = new CryptoRecord(this);
    }

    /// <summary>
    /// Returns the record's marker byte, which ReadRecord fills only in its short-header branch.
    /// </summary>
    internal override byte GetFlags()
    {
        return record.marker;
    }

    internal override bool IsCompressed()
    {
        return true;
    }

    internal override int GetCount()
    {
        return state.Counter;
    }

    internal override void SetCount(int c)
    {
        state.Counter = c;
    }

    /// <summary>
    /// Adds c to the shared counter and returns the new total; a counter at 3 with c = 2 becomes 5
    /// and returns 5.
    /// </summary>
    internal override int ReadIndex(int c)
    {
        state.Counter += c;
        return state.Counter;
    }
    
    /// <summary>
    /// With no record or no payload this reports Bmp. Codes 0, 1, 32 and 255 sniff the payload
    /// bytes instead of relying on the code.
    /// </summary>
    internal override ImageType Format
    {
        get
        {
            if (GetFormatInfo() == null || GetFormatInfo().GetPayloadData() == null)
            {
                return ImageType.Bmp;
            }

            switch (ImageFormatCode)
            {
                case 64:
                case 66:
                {
                    return ImageType.Bmp;
                }

                case 7:
                {
                    return ImageType.Bmp;
                }

                case 2:
                {
                    return ImageType.Emf;
                }

                case 0:
                case 1:
                case 32:
                case 255:
                {
                    return ImageLoader.DetectImageType(GetFormatInfo().GetPayloadData());
                }

                case 65:
                {
                    return ImageType.Gif;
                }

                case 5:
                {
                    return ImageType.Jpeg;
                }

                case 4:
                {
                    // Codes 2 and 4 both report Emf; GetPayload tells them apart by the flag it
                    // passes to the decompressor.
                    return ImageType.Emf;
                }

                case 6:
                {
                    return ImageType.Png;
                }

                case 3:
                {
                    return ImageType.Wmf;
                }

                // Any code not listed above falls back to Bmp.
                default:
                {
                    return ImageType.Bmp;
                }
            }
        }
    }


    /// <summary>
    /// Returns bytes ready for use. Metafile codes 2, 3 and 4 are decompressed using Width,
    /// Columns, Resolution and the record offset, code 7 is converted to bitmap bytes, the other
    /// listed codes come back unconverted, and unknown codes give null.
    /// </summary>
    [BoolFlag(false)]
    internal override byte[] GetPayload()
    {
        if (GetFormatInfo() == null || GetFormatInfo().GetPayloadData() == null)
        {
            return null;
        }

        switch (ImageFormatCode)
        {
            case 64:
            case 66:
            {
                return GetFormatInfo().GetPayloadData();
            }

            case 5:
            {
                return GetFormatInfo().GetPayloadData();
            }

            case 0:
            case 1:
            case 32:
            case 255:
            {
                return GetFormatInfo().GetPayloadData();
            }

            case 7:
            {
                return ImageLoader.ToBitmapBytes(GetFormatInfo().GetPayloadData());
            }

            // The two boolean arguments differ per code: 3 passes (true, false), 2 passes (false,
            // false) and 4 passes (false, true).
            case 2:
            {
                return WmfHeaderCodec.Decompress(false, false, Width, Columns, Resolution, GetFormatInfo().GetPayloadData(), GetFormatInfo().offset);
            }

            case 4:
            {
                return WmfHeaderCodec.Decompress(false, true, Width, Columns, Resolution, GetFormatInfo().GetPayloadData(), GetFormatInfo().offset);
            }

            case 65:
            {
                return GetFormatInfo().GetPayloadData();
            }

            case 6:
            {
                return GetFormatInfo().GetPayloadData();
            }

            case 3:
            {
                return WmfHeaderCodec.Decompress(true, false, Width, Columns, Resolution, GetFormatInfo().GetPayloadData(), GetFormatInfo().offset);
            }

            default:
            {
                return null;
            }
        }

    }


    /// <summary>
    /// Loads an image with both scale inputs at 96 and no name hint; passing null clears the
    /// picture through Reset.
    /// </summary>
    internal override void SetData(byte[] c)
    {
        WriteChunk(c, 96, 96, null);
    }

    /// <summary>
    /// Clears the picture to an empty state: a zero-filled 16-byte digest, format code 0, both blip
    /// types 0, size and resolution 96, and no record.
    /// </summary>
    private void Reset()
    {
        state = new ContextState2();
        state.Buffer = new byte[16];
        ImageFormatCode = 0;
        state.WinBlipType = 0;
        state.MacBlipType = 0;
        Resolution = 96;
        Columns = 96;
        Width = 96;
        record = null;
    }

    /// <summary>
    /// Loads image bytes c using scale inputs e and g and a name hint i. ImageLoader.LoadImage
    /// fills ey with the type, width, height, resolution and a flag at index 4, and the type
    /// decides how the bytes are stored. Digest, state, record and size are then rebuilt together
    /// at the end.
    /// </summary>
    internal override void WriteChunk(byte[] c, int e, int g, string i)
    {
        if (c == null)
        {
            Reset();
            return;
        }

        // eg starts as the input length and is passed to the record as its second size argument.
        // The metafile branch replaces it with the uncompressed length.
        int eg = c.Length;
        MemoryStream x = new MemoryStream(c);
        int[] ey = new int[5];
        // A non-null result replaces c, but only the Gif branch uses c afterwards, as input to
        // ImageWriter; the other branches overwrite c or return.
        byte[] ef = ImageLoader.LoadImage(i, x, e, g, ey);
        if (ef != null)
        {
            c = ef;
        }

        // The loader's type value doubles as the format code. The Gif branch and the fallback
        // branch override it with 6, which Format reports as Png.
        byte eh = (byte) ey[0];
        int gi = ey[1];
        int ei = ey[2];
        ImageType ie = (ImageType) ey[0];
        switch (ie)
        {
            case ImageType.Emf:
            case ImageType.Wmf:
            case ImageType.Pict:
            {
                // Metafiles take the bytes left in the stream after the loader's reads and are
                // then compressed, so eg holds the length before compression.
                eg = (int) (x.Length - x.Position);
                c = new byte[eg];
                x.Read(c, 0, c.Length);
                c = WmfHeaderCodec.Compress(c);
                break;
            }

            case ImageType.Jpeg:
            case ImageType.Png:
            {
                // Jpeg and Png keep their encoded bytes without being re-encoded.
                c = new byte[(int) x.Length];
                x.Read(c, 0, c.Length);
                break;
            }

            case ImageType.Gif:
            {
                // Gif is decoded and saved again as Png, so the stored format code is 6 rather
                // than a Gif code.
                eh = 6;
                using (MemoryStream a = new MemoryStream())
                {
                    using (Bitmap ei1 = (Bitmap) System.Drawing.Image.FromStream(x))
                    {
                        // When the loader's flag at index 4 is zero, the resolution is forced to
                        // 96 and the size is recomputed from the PNG metrics. For example, a width
                        // of 144 with e = 96 gives (int)(144 * 96 / 72.0 + 0.5) = 192.
                        if (ey[4] == 0)
                        {
                            ei1.SetResolution(96, 96);
                        }

                        ei1.Save(a, System.Drawing.Imaging.ImageFormat.Png);
                    }

                    if (ey[4] == 0)
                    {
                        a.Position = 0;
                        ImageMetrics q = ImageFormatHelper.ReadPngChunkMetrics(a);
                        gi = (int) (q.GetWidth() * e / 72.0 + 0.5);
                        ei = (int) (q.GetHeight() * g / 72.0 + 0.5);
                    }

                    a.Position = 0;
                    MemoryStream i1 = new MemoryStream();
                    // ImageWriter is given c and an empty stream and writes from the PNG in a;
                    // that stream's contents become the stored bytes.
                    new ImageWriter(c, i1).Write(a);
                    c = i1.ToArray();
                    i1.Close();
                }

                break;
            }

            case ImageType.Svg:
            {
                // Svg is not stored here, so the picture is cleared instead.
                Reset();
                return;
            }

            default:
            {
                // Any other type is tried through System.Drawing and saved as Png. If decoding
                // throws, the picture is cleared rather than left half-updated.
                try
                {
                    eh = 6;
                    using (MemoryStream i1 = new MemoryStream())
                    {
                        using (Bitmap j1 = (Bitmap) System.Drawing.Image.FromStream(x))
                        {
                            if (ey[4] == 0)
                            {
                                j1.SetResolution(96, 96);
                            }
                            j1.Save(i1, System.Drawing.Imaging.ImageFormat.Png);
                        }

                        c = i1.ToArray();
                        if (ey[4] == 0)
                        {
                            i1.Position = 0;
                            ImageMetrics q = ImageFormatHelper.ReadPngChunkMetrics(i1);
                            gi = (int) (q.GetWidth() * e / 72.0 + 0.5);
                            ei = (int) (q.GetHeight() * g / 72.0 + 0.5);
                        }
                    }
                }
                catch (Exception)
                {
                    Reset();
                    return;
                }

                break;
            }
        }

        // The digest is computed over the final stored bytes, after any conversion or compression.
        byte[] em = CompressionHelper.ComputeDigest(c);
        state = new ContextState2();
        state.Buffer = em;
        ImageFormatCode = eh;
        state.WinBlipType = eh;
        state.MacBlipType = eh;
        record = new CryptoRecord(this, c, eg);
        // Resolution comes from the loader, while Width and Columns may have been recomputed
        // above; Columns receives the height value.
        Resolution = ey[3];
        Columns = ei;
        Width = gi;
    }

    /// <summary>
    /// Copies the format code, the state contents, the record contents and the size from another
    /// picture into new state and record objects. Resolution is left as it was.
    /// </summary>
    internal void CopyFrom(PictureRecord c)
    {
        state = new ContextState2();
        state.CopyFrom(c.GetImageData());
        ImageFormatCode = c.ImageFormatCode;
        record = new CryptoRecord(this);
        record.CopyFrom(c.record);
        Columns = c.Columns;
        Width = c.Width;
    }

    /// <summary>
    /// With no record, or a record whose total length is zero, this returns 36; otherwise it
    /// returns the total length plus 8 plus 36, so 1000 gives 1044.
    /// </summary>
    internal uint GetDataSize()
    {
        uint c = record == null ? 0u : record.GetTotalLength();
        if (c != 0u)
        {
            return c + 8u + 36u;
        }

        return 36u;
    }

    /// <summary>
    /// Unlike GetDataSize, this uses the record's header length and checks for a payload. No record
    /// or no payload gives 36; otherwise the result is header length + 8 + 36.
    /// </summary>
    internal int GetTotalSize()
    {
        if (GetFormatInfo() == null || GetFormatInfo().GetPayloadData() == null)
        {
            return 36;
        }

        return record.GetHeaderLength() + 8 + 36;
    }

    /// <summary>
    /// Writes the picture header into a buffer the caller supplies. The buffer must hold the 44
    /// header bytes plus the embedded record header, the optional 16-byte prefix, the digest and
    /// the trailing fields. The payload itself is not copied here, and bytes 36 to 39 keep whatever
    /// the buffer already held.
    /// </summary>
    internal void WriteRecord(byte[] c)
    {
        // The first two bytes pack 2 into the low four bits and the format code above them; code 6
        // gives 0x0062.
        Array.Copy(BitConverter.GetBytes((ushort) (2 | (ushort) (ImageFormatCode << 4))), 0, c, 0, 2);
        c[2] = 0x07;
        c[3] = 0xF0;
        // e is the record's total length. A zero length, or no record, leaves the size at 36,
        // writes zero into the field at 28 and skips the counter at 32.
        uint e = GetFormatInfo() == null ? 0u : GetFormatInfo().GetTotalLength();
        if (e == 0u)
        {
            Array.Copy(BitConverter.GetBytes(e + 36u), 0, c, 4, 4);
        }
        else
        {
            Array.Copy(BitConverter.GetBytes(e + 8u + 36u), 0, c, 4, 4);
        }

        // From byte 8 the header holds the win and mac type bytes, the 16-byte digest at 10, a
        // two-byte threshold at 26, the size at 28, the counter at 32, usage at 40 and a zero at
        // 41, ending at 44.
        int g = 8;
        c[g] = state.WinBlipType;
        c[g + 1] = state.MacBlipType;
        g += 2;
        if (state.Buffer != null)
        {
            Array.Copy(state.Buffer, 0, c, g, 16);
        }

        g += 16;
        Array.Copy(BitConverter.GetBytes(state.Threshold), 0, c, g, 2);
        Array.Copy(BitConverter.GetBytes(e == 0 ? 0u : e + 8u), 0, c, g + 2, 4);
        if (e != 0u)
        {
            Array.Copy(BitConverter.GetBytes(state.Counter), 0, c, g + 6, 4);
        }

        c[g + 14] = state.Usage;
        c[g + 15] = 0;
        g += 18;
        // Without a payload, only the 44-byte header is written.
        if (GetFormatInfo() == null || GetFormatInfo().GetPayloadData() == null)
        {
            return;
        }

        // The embedded record header holds the length field shifted left by 4, the record id and
        // the total length e. The prefix follows when present, then the digest again.
        Array.Copy(BitConverter.GetBytes((ushort) (GetFormatInfo().GetRecordLength() << 4)), 0, c, g, 2);
        Array.Copy(BitConverter.GetBytes(GetFormatInfo().GetRecordId()), 0, c, g + 2, 2);
        Array.Copy(BitConverter.GetBytes(e), 0, c, g + 4, 4);
        g += 8;
        if (record.GetPrefixData() != null)
        {
            Array.Copy(record.GetPrefixData(), 0, c, g, record.GetPrefixData().Length);
            g += record.GetPrefixData().Length;
        }

        if (state.Buffer != null)
        {
            Array.Copy(state.Buffer, 0, c, g, 16);
        }

        g += 16;
        // The extended layout holds the offset, two zero ints, the pixel width and height, the
        // same size scaled by 914400 per 96 pixels, the payload length, then the flag and level
        // bytes. The short layout has only the marker byte.
        if (GetFormatInfo().IsExtendedHeader())
        {
            Array.Copy(BitConverter.GetBytes(GetFormatInfo().offset), 0, c, g, 4);
            g += 4;
            Array.Copy(BitConverter.GetBytes(0), 0, c, g, 4);
            Array.Copy(BitConverter.GetBytes(0), 0, c, g + 4, 4);
            int i = Width;
            // Code 3 stores its pixel size at its own resolution: Width 100 with Resolution 192
            // becomes (int)(100 * 192 / 96.0 + 0.5) = 200. ReadRecord divides this back out to
            // recover the resolution.
            if (ImageFormatCode == 3 && Resolution != 96)
            {
                i = (int) (i * Resolution / 96.0f + 0.5);
            }

            Array.Copy(BitConverter.GetBytes(i), 0, c, g + 8, 4);
            i = Columns;
            if (ImageFormatCode == 3 && Resolution != 96)
            {
                i = (int) (i * Resolution / 96.0f + 0.5);
            }

            Array.Copy(BitConverter.GetBytes(i), 0, c, g + 12, 4);
            g += 16;
            // Width 96 gives (int)(96 / 96.0 * 914400 + 0.5) = 914400. ReadRecord multiplies by
            // its resolution argument and divides by 914400, which gives back 96 when that
            // argument is 96.
            i = (int) (Width / 96.0f * 914400 + 0.5);
            Array.Copy(BitConverter.GetBytes(i), 0, c, g, 4);
            i = (int) (Columns / 96.0f * 914400 + 0.5);
            Array.Copy(BitConverter.GetBytes(i), 0, c, g + 4, 4);
            g += 8;
            i = GetFormatInfo().GetPayloadData().Length;
            Array.Copy(BitConverter.GetBytes(i), 0, c, g, 4);
            g += 4;
            c[g] = GetFormatInfo().flagByte;
            c[g + 1] = GetFormatInfo().levelByte;
            g += 2;
        }
        else
        {
            c[g] = GetFormatInfo().marker;
            g++;
        }
    }


    /// <summary>
    /// Builds the embedded record alone, from header through payload, in an array sized to the
    /// record's total length plus 8. It uses the same field layout as the second half of
    /// WriteRecord but also appends the payload. It needs a record and a digest to be present.
    /// </summary>
    internal override byte[] ImageBytes
    {
        get
        {
            uint i = GetFormatInfo().GetTotalLength();
            byte[] c = new byte[(int) i + 8];
            int e = 0;
            Array.Copy(BitConverter.GetBytes((ushort) (GetFormatInfo().GetRecordLength() << 4)), 0, c, e, 2);
            Array.Copy(BitConverter.GetBytes(GetFormatInfo().GetRecordId()), 0, c, e + 2, 2);
            Array.Copy(BitConverter.GetBytes(i), 0, c, e + 4, 4);
            e += 8;
            if (record.GetPrefixData() != null)
            {
                Array.Copy(record.GetPrefixData(), 0, c, e, record.GetPrefixData().Length);
                e += record.GetPrefixData().Length;
            }

            Array.Copy(state.Buffer, 0, c, e, 16);
            e += 16;
            if (GetFormatInfo().IsExtendedHeader())
            {
                Array.Copy(BitConverter.GetBytes(GetFormatInfo().offset), 0, c, e, 4);
                e += 4;
                Array.Copy(BitConverter.GetBytes(0), 0, c, e, 4);
                Array.Copy(BitConverter.GetBytes(0), 0, c, e + 4, 4);
                int g = Width;
                if (ImageFormatCode == 3 && Resolution != 96)
                {
                    g = (int) (g * Resolution / 96.0f + 0.5);
                }

                Array.Copy(BitConverter.GetBytes(g), 0, c, e + 8, 4);
                g = Columns;
                if (ImageFormatCode == 3 && Resolution != 96)
                {
                    g = (int) (g * Resolution / 96.0f + 0.5);
                }

                Array.Copy(BitConverter.GetBytes(g), 0, c, e + 12, 4);
                e += 16;
                g = (int) (Width / 96.0f * 914400 + 0.5);
                Array.Copy(BitConverter.GetBytes(g), 0, c, e, 4);
                g = (int) (Columns / 96.0f * 914400 + 0.5);
                Array.Copy(BitConverter.GetBytes(g), 0, c, e + 4, 4);
                e += 8;
                g = GetFormatInfo().GetPayloadData().Length;
                Array.Copy(BitConverter.GetBytes(g), 0, c, e, 4);
                e += 4;
                c[e] = GetFormatInfo().flagByte;
                c[e + 1] = GetFormatInfo().levelByte;
                e += 2;
            }
            else
            {
                c[e] = GetFormatInfo().marker;
                e++;
            }

            if (GetFormatInfo().GetPayloadData() != null)
            {
                Array.Copy(GetFormatInfo().GetPayloadData(), 0, c, e, GetFormatInfo().GetPayloadData().Length);
            }

            return c;
        }
    }


    /// <summary>
    /// Parses an embedded record laid out as ImageBytes writes it. e is the resolution used to turn
    /// the scaled size fields back into pixels, and it is kept as Resolution unless code 3
    /// recomputes it.
    /// </summary>
    [BoolFlag(false)]
    internal void ReadRecord(byte[] c, int e)
    {
        Resolution = e;
        state = new ContextState2();
        record = new CryptoRecord(this);
        int g = 0;
        CryptoRecord i = record;
        // The length field is the first ushort shifted right by 4, and it selects the format code;
        // lengths outside the listed pairs leave the current code unchanged.
        i.SetRecordLength((short) (BitConverter.ToUInt16(c, g) >> 4));
        i.SetRecordId(BitConverter.ToUInt16(c, g + 2));
        short o = i.GetRecordLength();
        switch (o)
        {
            case 1760:
            case 1761:
            {
                ImageFormatCode = 6;
                break;
            }

            case 1960:
            case 1961:
            {
                ImageFormatCode = 7;
                break;
            }

            case 1346:
            case 1347:
            {
                ImageFormatCode = 4;
                break;
            }

            case 980:
            case 981:
            {
                ImageFormatCode = 2;
                break;
            }

            case 534:
            case 535:
            {
                ImageFormatCode = 3;
                break;
            }

            case 1130:
            case 1131:
            {
                ImageFormatCode = 5;
                break;
            }
        }

        state.MacBlipType = ImageFormatCode;
        state.WinBlipType = ImageFormatCode;
        BitConverter.ToInt32(c, g + 4);
        g += 8;
        // v is set when the length is the odd member of its pair, one above the base: 1761 ^ 1760
        // = 1, while 1760 ^ 1760 = 0. It marks an extra 16-byte prefix stored before the digest.
        bool v = false;
        byte x = ImageFormatCode;
        switch (x)
        {
            case 6:
            {
                v = (i.GetRecordLength() ^ 1760) == 1;
                break;
            }

            case 7:
            {
                v = (i.GetRecordLength() ^ 1960) == 1;
                break;
            }

            case 4:
            {
                v = (i.GetRecordLength() ^ 1346) == 1;
                break;
            }

            case 2:
            {
                v = (i.GetRecordLength() ^ 980) == 1;
                break;
            }

            case 3:
            {
                v = (i.GetRecordLength() ^ 534) == 1;
                break;
            }

            case 5:
            {
                v = (i.GetRecordLength() ^ 1130) == 1;
                break;
            }
        }

        int y;
        // The extended layout has an optional prefix and a 16-byte digest that is skipped, then
        // the offset, the size group and the scaled size, which is converted back with e / 914400.
        if (i.IsExtendedHeader())
        {
            if (v)
            {
                i.SetPrefixData(new byte[16]);
                Array.Copy(c, g, i.GetPrefixData(), 0, 16);
                g += 16;
            }

            g += 16;
            i.offset = BitConverter.ToInt32(c, g);
            g += 4;
            // y is the int at +8 minus the int at +0 of the 16-byte group that WriteRecord writes
            // as zero, zero, width, height, so it recovers the stored pixel width.
            y = BitConverter.ToInt32(c, g + 8) - BitConverter.ToInt32(c, g);
            g += 16;
            Width = (int) (BitConverter.ToInt32(c, g) * e / 914400);
            Columns = (int) (BitConverter.ToInt32(c, g + 4) * e / 914400);
            // For code 3 the resolution is rebuilt from the stored width: a stored 200 over Width
            // 100 gives 200 * 96 / 100 = 192. A zero Width skips this, so no division by zero
            // occurs.
            if (ImageFormatCode == 3 && Width != 0)
            {
                Resolution = y * 96 / Width;
            }

            g += 8;
            // Skips the four-byte payload length; the payload is taken as everything after the
            // header instead.
            g += 4;
            i.flagByte = c[g];
            i.levelByte = c[g + 1];
            g += 2;
        }
        else
        {
            // The short layout has an optional prefix, a 16-byte digest, then a single marker byte
            // 16 bytes past the digest's start.
            if (v)
            {
                i.SetPrefixData(new byte[16]);
                Array.Copy(c, g, i.GetPrefixData(), 0, 16);
                g += 16;
            }

            i.marker = c[g + 16];
            g += 17;
        }

        // Everything left in the buffer is the payload, and its digest replaces the state's
        // Buffer.
        int @as = c.Length - g;
        i.SetPayloadData(new byte[@as]);
        Array.Copy(c, g, i.GetPayloadData(), 0, @as);
        byte[] bv = CompressionHelper.ComputeDigest(i.GetPayloadData());
        GetImageData().Buffer = bv;
        // Short-layout records take their size from the payload: code 7 reads two ints at 4 and 8,
        // and other codes are measured by their detected type.
        if (!GetFormatInfo().IsExtendedHeader())
        {
            if (ImageFormatCode == 7)
            {
                Width = BitConverter.ToInt32(i.GetPayloadData(), 4);
                Columns = BitConverter.ToInt32(i.GetPayloadData(), 8);
                return;
            }

            // Any failure while measuring is swallowed, leaving Width and Columns at their earlier
            // values.
            try
            {
                ImageType by = ImageLoader.DetectImageType(i.GetPayloadData());
                ImageMetrics ca = ImageLoader.GetImageInfo(i.GetPayloadData(), by);
                if ((int) by == 0)
                {
                    // A detected type of 0 is measured as a bitmap at the current DPI, with code
                    // 64 passed as a flag.
                    int[] @do = RectangleHelper.GetBitmapSize(ImageFormatCode == 64, i.GetPayloadData(), UnitConverter3.GetDpi());
                    Width = @do[0];
                    Columns = @do[1];
                }
                else
                {
                    // Other types scale points to pixels, so a width of 72 at a DPI of 96 gives
                    // 96. The height rounds with 0.9 for Emf instead of 0.5, so 72.2 at a DPI of
                    // 96 yields (int)(96.27 + 0.9) = 97.
                    double fc = 0.5;
                    if (by == ImageType.Emf)
                    {
                        fc = 0.9;
                    }
                    
                    double id = Math.Abs(ca.GetWidth());
                    Width = (int) (id * UnitConverter3.GetDpi() / 72.0 + 0.5);
                    id = Math.Abs(ca.GetHeight());
                    Columns = (int) (id * UnitConverter3.GetDpi() / 72.0 + fc);
                }
            }
            catch
            {
            }
        }
    }

    internal CryptoRecord GetFormatInfo()
    {
        return record;
    }

    internal ContextState2 GetImageData()
    {
        return state;
    }


    /// <summary>
    /// Returns the digest held in the state, not the payload.
    /// </summary>
    internal override byte[] GetData()
    {
        return state.Buffer;
    }

    /// <summary>
    /// Adjusts the counter that GetCount, SetCount and ReadIndex share and that WriteRecord writes
    /// out when the record has a length.
    /// </summary>
    internal void IncrementCounter()
    {
        GetImageData().Counter++;
    }

    internal void DecrementCounter()
    {
        GetImageData().Counter--;
    }
}
