/*
 * Decodes a JPEG 2000 image, either a raw codestream or one wrapped in JP2 boxes, and serves its
 * samples as a read-only byte stream. ResetDecodingState rewinds the input and calls ReadHeader,
 * which walks the boxes and hands the codestream to ReadCodestream. ReadCodestream parses the main
 * header and indexes the tile-parts. For each tile it then reads packets, runs the
 * arithmetic-coded bit-plane passes per code-block, dequantizes, applies the inverse wavelet and
 * colour transforms, and leaves big-endian sample bytes in each component's Bytes. Read packs
 * those samples into bytes through FillSampleBuffer, while ParseJp2Container is a separate,
 * lighter scan that only recovers the bit depth.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class Jpeg2000DecodeStream : Stream
{
    /// <summary>
    /// Context lookup tables shared by all instances. SignificanceContexts is indexed by the counts
    /// of significant horizontal (0-2), vertical (0-2) and diagonal (0-4) neighbours and by the
    /// band orientation. SignContexts is indexed by the two sign sums (each 0-4, starting at 2),
    /// with slot 0 giving the context and slot 1 the bit XORed onto the decoded sign.
    /// </summary>
    public static uint[,,,] SignificanceContexts;
    public static uint[,,] SignContexts;
    /// <summary>
    /// Bit position tested when counting diagonal and refinement neighbours; at its default of 0 it
    /// reads the same bit as SignificantFlag.
    /// </summary>
    public int SignificanceShift;
    /// <summary>
    /// ZeroContext, RunLengthContext and UniformContext are context indexes that DecodeCodeblock
    /// gives explicit starting entries when it creates a code-block's context table.
    /// </summary>
    public int ZeroContext;
    /// <summary>
    /// State a code-block moves to after a cleanup pass; left at 0, the significance pass comes
    /// next.
    /// </summary>
    public int NextPassState;
    public int DefaultLayerCount = 1;
    public int DefaultGuardBits = 2;
    public int DefaultCodeblockSizeExponent = 7;
    /// <summary>
    /// Flag bits kept in each coefficient's MajorVersion. SignificantFlag is set once the
    /// coefficient becomes nonzero. VisitedFlag is set once it is coded in the current bit-plane
    /// and is cleared again by the cleanup pass. FirstRefinementFlag stays set until its first
    /// refinement bit, and NegativeFlag holds its sign.
    /// </summary>
    public int SignificantFlag = 1;
    public int VisitedFlag = 2;
    public int FirstRefinementFlag = 4;
    public int NegativeFlag = 128;
    /// <summary>
    /// Number of fractional bits coefficients carry when Counter9 is 0, the floating-point lifting
    /// path; ConvertTile shifts them back out before clamping.
    /// </summary>
    public int ReconstructionShift = 16;
    /// <summary>
    /// Size of the per-code-block context table; contexts 14 to 16 are used by refinement,
    /// RunLengthContext (17) and UniformContext (18) by cleanup run mode.
    /// </summary>
    public int ContextCount = 19;
    public int SignContextBase = 9;
    public int PrecinctSizeExponent = 14;
    public int RunLengthContext = 17;
    public int UniformContext = 18;
    /// <summary>
    /// Values of a code-block's paddingTop that select the refinement and cleanup passes, with 0
    /// selecting the significance pass; new code-blocks start at CleanupPassState.
    /// </summary>
    public int MagnitudeRefinementPassState = 1;
    public int CleanupPassState = 2;
    /// <summary>
    /// Lifting coefficients and scale factors for the floating-point inverse transform in
    /// InverseTransform1D, which applies ScaleK and InverseScaleK first, then Delta, Gamma, Beta
    /// and Alpha in that order.
    /// </summary>
    public double Alpha = -1.586134342059924;
    public double Beta = -0.052980118572961;
    public double Gamma = 0.882911075530934;
    public double Delta = 0.443506852043971;
    public double ScaleK = 1.230174104914001;
    public double InverseScaleK = 0.8128930661159609;

    private long m_nPos;
    /// <summary>
    /// Image description filled by ReadHeader from the ihdr and bpcc boxes or, for a raw
    /// codestream, from the SIZ segment; once imageHeaderRead is set, ReadCodestream requires the
    /// SIZ component count to match componentCount.
    /// </summary>
    private uint componentCount;
    private uint[] bitDepths;
    private uint imageWidth;
    private uint imageHeight;
    private bool imageHeaderRead;
    /// <summary>
    /// colourSpec holds the supported colr box with the highest precedence seen so far;
    /// colourSpecFound lets the first supported one be taken whatever its precedence.
    /// </summary>
    private ColourSpecification colourSpec;
    private bool colourSpecFound;
    private PaletteBox palette;
    private CompressionState componentMapping;
    private BufferInfo channelDefinitions;
    /// <summary>
    /// Codestream state: SIZ values, tiles per row (Hash9) and per column (Hash10), and one
    /// ImageHeader per tile in Blocks, each holding a DecoderState per component.
    /// </summary>
    private HashState codestream;
    /// <summary>
    /// Packet-header bit reader: shift_data holds unread bits, shift_count of them valid;
    /// last_was_ff marks that the previous byte was 0xff so the next one gives only 7 bits;
    /// shift_value counts down the bytes left in the tile-part.
    /// </summary>
    private uint shift_data;
    private int shift_count;
    private bool last_was_ff;
    private uint shift_value;
    /// <summary>
    /// Output cursor for Read: sampleX and sampleY walk the image grid, sampleComponent picks the
    /// component within a pixel, and sampleBuffer holds sampleBits not-yet-returned bits, oldest at
    /// the top.
    /// </summary>
    private uint sampleX;
    private uint sampleY;
    private uint sampleComponent;
    private uint sampleBuffer;
    private uint sampleBits;
    private Stream inbuf;

    /// <summary>
    /// Stores the input stream and empty tables only; nothing is read until ResetDecodingState or
    /// ParseJp2Container is called.
    /// </summary>
    public Jpeg2000DecodeStream(Stream a)
    {
        inbuf = a;
        colourSpec = new ColourSpecification();
        palette = new PaletteBox();
        componentMapping = new CompressionState();
        channelDefinitions = new BufferInfo();
        codestream = new HashState();
        componentCount = 0;
        bitDepths = null;
        imageWidth = imageHeight = 0;
        colourSpecFound = false;
        shift_data = 0;
        shift_count = 0;
        last_was_ff = false;
        shift_value = 0;
    }

    /// <summary>
    /// Must run before Read: it rewinds the input and decodes the whole image through ReadHeader.
    /// On failure sampleY is set to ddut, the row at which FillSampleBuffer stops, so Read returns
    /// 0 bytes.
    /// </summary>
    public void ResetDecodingState()
    {
        inbuf.Seek(0, SeekOrigin.Begin);

        if (ReadHeader())
            sampleY = codestream.Hash3;
        else
            sampleY = codestream.ddut;

        sampleX = codestream.Hash2;
        sampleComponent = 0;
        sampleBits = 0;
    }

    /// <summary>
    /// Returns the next 8 bits of the packed sample stream, or -1 once no bits are left. Samples
    /// are appended at their own depth, so bytes can span samples: with depth 12 the first call
    /// holds 12 bits and returns the top 8, keeping 4; the next call adds another 12 (16 held) and
    /// returns the following 8.
    /// </summary>
    public int ReadPackedByte()
    {
        if (sampleBits < 8)
        {
            FillSampleBuffer();
        }

        int retval;
        if (sampleBits == 8)
        {
            retval = (int)sampleBuffer & 0xff;
            sampleBits = 0;
        }
        else if (sampleBits > 8)
        {
            // Takes the 8 bits just below the oldest unread bit; higher bits shifted in earlier
            // are removed by the & 0xff mask.
            retval = (int)(sampleBuffer >> (int)(sampleBits - 8)) & 0xff;
            sampleBits -= 8;
        }
        else if (sampleBits == 0)
        {
            // Reached only when FillSampleBuffer found the image already finished and no bits
            // remain.
            retval = -1;
        }
        else
        {
            // End of image with fewer than 8 bits held: the shift is by 8 - sampleBits, moving the
            // remaining bits to the top of the byte and padding with zeros, so 3 bits 101 become
            // 10100000.
            retval = (int)(sampleBuffer << 8 - (int)sampleBits) & 0xff;
            sampleBits = 0;
        }

        return retval;
    }

    /// <summary>
    /// Same selection as ReadPackedByte without consuming bits, though it may still call
    /// FillSampleBuffer and so move the sample cursor on into the buffer.
    /// </summary>
    public int PeekPackedByte()
    {
        if (sampleBits < 8)
        {
            FillSampleBuffer();
        }

        int retval;
        if (sampleBits == 8)
        {
            retval = (int)sampleBuffer & 0xff;
        }
        else if (sampleBits > 8)
        {
            retval = (int)(sampleBuffer >> (int)(sampleBits - 8)) & 0xff;
        }
        else if (sampleBits == 0)
        {
            retval = -1;
        }
        else
        {
            retval = (int)(sampleBuffer << 8 - (int)sampleBits) & 0xff;
        }

        return retval;
    }

    /// <summary>
    /// Peeks one byte by reading and restoring Position, so callers can tell a raw codestream
    /// (first byte 0xff) from a box-wrapped file without consuming anything.
    /// </summary>
    int inbuffchar()
    {
        long currentPos = inbuf.Position;
        int byteRead = inbuf.ReadByte();
        inbuf.Position = currentPos;
        return byteRead;
    }

    /// <summary>
    /// Scans only far enough to find the bit depth: a raw codestream goes straight to
    /// ReadCodestreamBitDepth, otherwise boxes are walked and ihdr supplies the depth.
    /// bitsPerComponent stays unchanged if neither ihdr nor SIZ is found.
    /// </summary>
    public void ParseJp2Container(ref int bitsPerComponent, ColourType colourType)
    {
        uint boxType = 0, boxLength = 0, dataLength = 0;
        uint value = 0, bitDepth = 0, enumerated = 0;
        int method = 0, precedence = 0, approximation = 0;
        int bestPrecedence = 0;
        bool colourFound = false, headerFound = false;
        uint i;

        inbuf.Seek(0, SeekOrigin.Begin);

        if (inbuffchar() == 0xff)
        {
            ReadCodestreamBitDepth(ref bitsPerComponent, colourType);
            return;
        }

        while (read_segment_header(ref boxType, ref boxLength, ref dataLength))
        {
            // jp2h is a container box: instead of skipping its data, the loop reads its children
            // as the next box headers.
            if (boxType == 0x6a703268) //jp2h
            {
                continue;
            }

            if (boxType == 0x69686472) //ihdr
            {
                // Reads the 14-byte ihdr payload: two 4-byte dimensions, a 2-byte component count,
                // the depth byte, then three single bytes. Only the depth is kept: its low 7 bits
                // hold depth minus one, so 7 gives 8 bits and 0x8F gives 16 with the high signed
                // bit dropped.
                if (Read4Bytes(ref value) && Read4Bytes(ref value) && ReadTypeUint16(ref value) && ReadTypeUint(ref bitDepth) &&
                    ReadTypeUint(ref value) && ReadTypeUint(ref value) && ReadTypeUint(ref value))
                {
                    bitsPerComponent = ((int)bitDepth & 127) + 1;
                    headerFound = true;
                }
            }
            else if (boxType == 0x636f6c72) //colr
            {
                // Method, precedence and approximation are read as signed bytes, so a precedence
                // byte of 0xFF compares as -1.
                if (ReadType(ref method) && ReadType(ref precedence) && ReadType(ref approximation))
                {
                    if (method == 1)
                    {
                        if (Read4Bytes(ref enumerated))
                        {
                            ColourType type = ColourType.Unknown;
                            // Enumerated values are mapped onto the three handled colour types;
                            // anything else stays Unknown and never replaces an earlier choice.
                            if (enumerated == 0 || enumerated == 17)
                                type = ColourType.Gray;
                            else if (enumerated == 12)
                                type = ColourType.Cmyk;
                            else if (enumerated == 16 || enumerated == 20 || enumerated == 21)
                                type = ColourType.Rgb;

                            if (type != ColourType.Unknown)
                            {
                                // The first recognised colr box is taken, and a later one replaces
                                // it only with strictly higher precedence.
                                if (!colourFound || precedence > bestPrecedence)
                                {
                                    colourType = type;
                                    bestPrecedence = precedence;
                                    colourFound = true;
                                }
                            }

                            // Seven payload bytes are consumed by now, the three header bytes plus
                            // the 4-byte enumeration, so the remainder of the box is skipped.
                            for (i = 0; i < dataLength - 7; i++)
                                inbuf.ReadByte();
                        }
                    }
                    else
                    {
                        // Non-enumerated methods are skipped past their three header bytes.
                        for (i = 0; i < dataLength - 3; i++)
                            inbuf.ReadByte();
                    }
                }
            }
            else if (boxType == 0x6a703263) //jp2c
            {
                // Reaching the codestream with both ihdr and a colour found means the depth is
                // already known; otherwise the SIZ segment supplies it.
                if (headerFound && colourFound)
                    return;

                ReadCodestreamBitDepth(ref bitsPerComponent, colourType);
                return;
            }
            else
            {
                for (i = 0; i < dataLength; i++)
                    inbuf.ReadByte();
            }
        }
    }

    /// <summary>
    /// Appends whole samples to sampleBuffer until at least 8 bits are held or the cursor passes
    /// the last row. The cursor is advanced before the sample is read, but x, y and the component
    /// were computed from its old position. The order runs through all components of a pixel, then
    /// along the row, then down to the next row.
    /// </summary>
    private void FillSampleBuffer()
    {
        do
        {
            if (sampleY >= codestream.ddut)
                return;

            // Picks the tile holding the sample: tile row (sampleY - Hash7) / Hash5 times Hash9
            // tiles per row, plus tile column (sampleX - dduy) / Hash4. With Hash4 = Hash5 = 256,
            // Hash9 = 4 and origins 0, sample (300, 600) gives 2 * 4 + 1 = tile 9.
            uint tileIndex = (sampleY - codestream.Hash7) / codestream.Hash5 * codestream.Hash9 + (sampleX - codestream.dduy) / codestream.Hash4;
            DecoderState component = codestream.Blocks[(int)tileIndex].Items[(int)sampleComponent];
            // Converts the offset inside the tile to the component's own grid, rounding up by the
            // subsampling factors Counter2 and Counter3; offset 5 with Counter2 = 2 gives (5 + 1)
            // / 2 = 3.
            uint x = ((sampleX - codestream.dduy) % codestream.Hash4 + component.Counter2 - 1) / component.Counter2;
            uint y = ((sampleY - codestream.Hash7) % codestream.Hash5 + component.Counter3 - 1) / component.Counter3;
            // Counter1 already holds the plain bit count here; bytesPerSample matches the layout
            // written by ConvertTile, so depth 12 uses 2 bytes.
            int depth = (int)component.Counter1;
            int bytesPerSample = (depth + 7) / 8;

            if (++sampleComponent == codestream.ddva)
            {
                sampleComponent = 0;
                if (++sampleX == codestream.ddus)
                {
                    sampleX = codestream.Hash2;
                    sampleY++;
                }
            }

            if (depth == 8)
            {
                // Rows in Bytes are Counter14 - Counter12 samples wide, the component's width
                // within its tile.
                int value = component.Bytes[(int)(y * (component.Counter14 - component.Counter12) + x)];
                sampleBuffer = sampleBuffer << 8 | (uint)(value & 0xff);
            }
            else
            {
                // Multi-byte samples are stored big-endian, so they are reassembled most
                // significant byte first before the depth bits are appended.
                long index = (long)(y * (component.Counter14 - component.Counter12) + x) * bytesPerSample;
                uint value = 0;
                for (int b = 0; b < bytesPerSample; b++)
                    value = value << 8 | component.Bytes[index + b];
                sampleBuffer = sampleBuffer << depth | value;
            }

            sampleBits += (uint)depth;
        } while (sampleBits < 8);
    }

    /// <summary>
    /// Walks markers until SIZ and reads past its fixed fields (2-byte capabilities, eight 4-byte
    /// values, 2-byte component count) to the first component's depth byte, decoded like the ihdr
    /// depth. Other segments are skipped by their length, which counts its own two bytes.
    /// </summary>
    private void ReadCodestreamBitDepth(ref int bitsPerComponent, ColourType colourType)
    {
        int marker = 0;
        uint length = 0, value = 0, components = 0, depth = 0;

        while (ReadMarker(ref marker, ref length))
        {
            if (marker == 0x51) //SIZ
            {
                if (!ReadTypeUint16(ref value) || !Read4Bytes(ref value) || !Read4Bytes(ref value) || !Read4Bytes(ref value) ||
                    !Read4Bytes(ref value) || !Read4Bytes(ref value) || !Read4Bytes(ref value) || !Read4Bytes(ref value) ||
                    !Read4Bytes(ref value) || !ReadTypeUint16(ref components) || !ReadTypeUint(ref depth))
                    break;

                bitsPerComponent = ((int)depth & 127) + 1;
                return;
            }

            // Markers without a length field come back with length 0 and skip nothing.
            if (length > 2)
            {
                for (uint i = 0; i < length - 2; i++)
                    inbuf.ReadByte();
            }
        }
    }

    /// <summary>
    /// Decodes the entire image as a side effect, directly for a raw codestream or else while
    /// walking JP2 boxes until the input runs out. Returns false on any truncated or rejected box;
    /// the pixel data ends up in each tile component's Bytes.
    /// </summary>
    private bool ReadHeader()
    {
        uint boxType = 0, boxLength = 0, dataLength = 0;
        uint bitDepth = 0, compression = 0, unknownColour = 0, intellectualProperty = 0;
        uint i, j;

        imageHeaderRead = false;

        if (inbuffchar() == 0xff)
        {
            // For a raw codestream the image size comes from SIZ: width ddus - Hash2, height ddut
            // - Hash3. Depths are taken from the first tile, where SIZ handling has already turned
            // them into plain bit counts.
            if (!ReadCodestream(0))
                return false;
            componentCount = codestream.ddva;
            bitDepths = new uint[(int)componentCount];
            for (i = 0; i < componentCount; i++)
                bitDepths[i] = codestream.Blocks[0].Items[i].Counter1;
            imageWidth = codestream.ddus - codestream.Hash2;
            imageHeight = codestream.ddut - codestream.Hash3;
            return true;
        }

        while (read_segment_header(ref boxType, ref boxLength, ref dataLength))
        {
            switch (boxType)
            {
                case 0x69686472: //ihdr
                    // Height is read before width, and a compression byte other than 7 rejects the
                    // file.
                    if (!Read4Bytes(ref imageHeight) || !Read4Bytes(ref imageWidth) || !ReadTypeUint16(ref componentCount) ||
                        !ReadTypeUint(ref bitDepth) || !ReadTypeUint(ref compression) || !ReadTypeUint(ref unknownColour) ||
                        !ReadTypeUint(ref intellectualProperty))
                        return false;
                    if (compression != 7)
                        return false;
                    // Every component gets the ihdr depth byte here; a later bpcc box may replace
                    // the values one by one.
                    bitDepths = new uint[(int)componentCount];
                    for (i = 0; i < componentCount; i++)
                        bitDepths[i] = bitDepth;
                    imageHeaderRead = true;
                    break;
                case 0x62706363: //bpcc
                    // bpcc needs ihdr to have been read first and must carry exactly one byte per
                    // component.
                    if (!imageHeaderRead)
                        return false;
                    if (dataLength != componentCount)
                        return false;
                    for (i = 0; i < componentCount; i++)
                    {
                        if (!ReadTypeUint(ref bitDepths[i]))
                            return false;
                    }
                    break;
                case 0x636f6c72: //colr
                    if (!ReadColourSpecification(dataLength))
                        return false;
                    break;
                case 0x70636c72: //pclr
                    // pclr layout: a 2-byte entry count (fhpl), a 1-byte column count (fhpm), one
                    // depth byte per column, then fhpl rows of fhpm values.
                    if (!ReadTypeUint16(ref palette.fhpl) || !ReadTypeUint(ref palette.fhpm))
                        return false;
                    palette.fhpn = new uint[(int)palette.fhpm];
                    palette.fhpo = new int[(int)(palette.fhpl * palette.fhpm)];
                    for (i = 0; i < palette.fhpm; i++)
                    {
                        if (!ReadTypeUint(ref palette.fhpn[i]))
                            return false;
                        // Each depth byte is incremented so that its low 7 bits become the bit
                        // count. The byte count per value is that count rounded up to whole bytes:
                        // 0x8B becomes 0x8C, 12 bits and signed, read as 2 bytes with sign
                        // extension.
                        palette.fhpn[i]++;
                    }
                    for (i = 0; i < palette.fhpl; i++)
                    {
                        for (j = 0; j < palette.fhpm; j++)
                        {
                            if (!ReadBytes(((int)palette.fhpn[j] & 127) + 7 >> 3, (palette.fhpn[j] & 128) != 0, ref palette.fhpo[(int)(i * palette.fhpm + j)]))
                                return false;
                        }
                    }
                    break;
                case 0x636d6170: //cmap
                    // A cmap claiming more bytes than remain is rejected before any array is sized
                    // from it; each 4-byte entry is a 2-byte value and two single bytes.
                    if (dataLength > inbuf.Length - inbuf.Position)
                        return false;
                    componentMapping.Version = dataLength / 4;
                    componentMapping.Table = new uint[(int)componentMapping.Version];
                    componentMapping.Keys = new uint[(int)componentMapping.Version];
                    componentMapping.Values = new uint[(int)componentMapping.Version];
                    for (i = 0; i < componentMapping.Version; i++)
                    {
                        if (!ReadTypeUint16(ref componentMapping.Table[i]) || !ReadTypeUint(ref componentMapping.Keys[i]) || !ReadTypeUint(ref componentMapping.Values[i]))
                            return false;
                    }
                    break;
                case 0x63646566: //cdef
                    // cdef: a 2-byte count, then three 2-byte fields per entry.
                    if (!ReadTypeUint16(ref channelDefinitions.Length))
                        return false;
                    channelDefinitions.Offsets = new uint[(int)channelDefinitions.Length];
                    channelDefinitions.Sizes = new uint[(int)channelDefinitions.Length];
                    channelDefinitions.Hashes = new uint[(int)channelDefinitions.Length];
                    for (i = 0; i < channelDefinitions.Length; i++)
                    {
                        if (!ReadTypeUint16(ref channelDefinitions.Offsets[i]) || !ReadTypeUint16(ref channelDefinitions.Sizes[i]) || !ReadTypeUint16(ref channelDefinitions.Hashes[i]))
                            return false;
                    }
                    break;
                case 0x6a703263: //jp2c
                    // The codestream box triggers the full decode; ReadCodestream relies on
                    // markers to find where the codestream ends.
                    if (!ReadCodestream(dataLength))
                        return false;
                    break;
                // jp2h is a container; leaving its data unread lets the loop parse the nested
                // boxes next.
                case 0x6a703268: //jp2h
                    break;
                default:
                    // Unrecognised boxes are skipped byte by byte, and a box shorter than it
                    // claims fails the header; a box of length 0 skips nothing here.
                    for (i = 0; i < dataLength; i++)
                    {
                        if (inbuf.ReadByte() == -1)
                            return false;
                    }
                    break;
            }
        }

        return true;
    }

    /// <summary>
    /// Parses one colr box and keeps it in colourSpec if it is supported and has higher precedence.
    /// Returns false only for truncated data, an unlisted enumerated space, or a CieLab box of
    /// unexpected length; other methods are accepted but never kept.
    /// </summary>
    private bool ReadColourSpecification(uint length)
    {
        uint approximation = 0, enumerated = 0;
        bool supported = false;
        ColourSpecification specification = new ColourSpecification();

        // cczd is the method byte read unsigned, ccze the precedence read signed.
        if (!ReadTypeUint(ref specification.cczd) || !ReadType(ref specification.ccze) || !ReadTypeUint(ref approximation))
            return false;

        uint method = specification.cczd;
        if (method == 1)
        {
            if (!Read4Bytes(ref enumerated))
                return false;

            specification.cczf.fnoe = (EnumeratedColourSpace)(int)enumerated;
            switch (specification.cczf.fnoe)
            {
                case EnumeratedColourSpace.Bilevel:
                case EnumeratedColourSpace.YCbCr1:
                case EnumeratedColourSpace.YCbCr2:
                case EnumeratedColourSpace.YCbCr3:
                case EnumeratedColourSpace.PhotoYcc:
                case EnumeratedColourSpace.Cmy:
                case EnumeratedColourSpace.Cmyk:
                case EnumeratedColourSpace.Ycck:
                case EnumeratedColourSpace.Srgb:
                case EnumeratedColourSpace.Greyscale:
                case EnumeratedColourSpace.Sycc:
                case EnumeratedColourSpace.ESrgb:
                case EnumeratedColourSpace.RommRgb:
                case EnumeratedColourSpace.YPbPr112560:
                case EnumeratedColourSpace.YPbPr125050:
                case EnumeratedColourSpace.ESycc:
                    supported = true;
                    break;
                case EnumeratedColourSpace.CieLab:
                    // A 35-byte CieLab box carries seven 4-byte parameters after the 7 bytes
                    // already read; a 7-byte box carries none and gets the fixed values below.
                    if (length == 35)
                    {
                        if (!Read4Bytes(ref specification.cczf.fnof.erpg) || !Read4Bytes(ref specification.cczf.fnof.erph) ||
                            !Read4Bytes(ref specification.cczf.fnof.erpi) || !Read4Bytes(ref specification.cczf.fnof.erpj) ||
                            !Read4Bytes(ref specification.cczf.fnof.erpk) || !Read4Bytes(ref specification.cczf.fnof.erpl) ||
                            !Read4Bytes(ref specification.cczf.fnof.erpm))
                            return false;
                    }
                    else if (length == 7)
                    {
                        specification.cczf.fnof.erpg = 100;
                        specification.cczf.fnof.erph = 0;
                        specification.cczf.fnof.erpi = 255;
                        specification.cczf.fnof.erpj = 128;
                        specification.cczf.fnof.erpk = 255;
                        specification.cczf.fnof.erpl = 96;
                        specification.cczf.fnof.erpm = 4470064;
                    }
                    else
                    {
                        return false;
                    }
                    supported = true;
                    break;
                default:
                    return false;
            }
        }
        else if (method - 2 <= 2)
        {
            for (uint i = 0; i < length - 3; i++)
            {
                if (inbuf.ReadByte() == -1)
                    return false;
            }
        }

        if (supported)
        {
            // Same rule as ParseJp2Container: the first supported box wins, and a later one
            // replaces it only with strictly greater precedence.
            if (!colourSpecFound || specification.ccze > colourSpec.ccze)
            {
                colourSpec = specification;
                colourSpecFound = true;
            }
        }

        return true;
    }

    /// <summary>
    /// Parses the main header marker by marker until the first SOT. It needs SIZ before COD and
    /// QCD, COD before COC, and QCD before QCC. It then indexes the tile-parts, decodes tiles in
    /// ascending index order, and returns true only if the marker after the last tile-part is EOC.
    /// </summary>
    private bool ReadCodestream(uint length)
    {
        bool headerEnd = false, hasCoding = false, hasQuantization = false, hasSize = false;
        int marker = 0;
        uint segmentLength = 0, capabilities = 0, style = 0, precinct = 0;
        uint b, c = 0, f, j;
        DecoderState defaults, component, selected;
        ImageHeader tile;

        do
        {
            if (!ReadMarker(ref marker, ref segmentLength))
                return false;

            switch (marker)
            {
                case 0x4f: //SOC
                    continue;
                case 0x51: //SIZ
                {
                    // SIZ fields in order: 2-byte capabilities, then ddus, ddut, Hash2, Hash3,
                    // Hash4, Hash5, dduy and Hash7 as 4-byte values, then the 2-byte component
                    // count ddva.
                    if (!ReadTypeUint16(ref capabilities) || !Read4Bytes(ref codestream.ddus) || !Read4Bytes(ref codestream.ddut) ||
                        !Read4Bytes(ref codestream.Hash2) || !Read4Bytes(ref codestream.Hash3) || !Read4Bytes(ref codestream.Hash4) ||
                        !Read4Bytes(ref codestream.Hash5) || !Read4Bytes(ref codestream.dduy) || !Read4Bytes(ref codestream.Hash7) ||
                        !ReadTypeUint16(ref codestream.ddva))
                        return false;
                    if (imageHeaderRead && codestream.ddva != componentCount)
                        return false;
                    // Rejects zero components, zero tile steps, an empty image area, or a tile
                    // origin beyond the image origin, because the tile arithmetic below divides by
                    // Hash4 and Hash5 and subtracts dduy and Hash7.
                    if (codestream.ddva == 0 || codestream.Hash4 == 0 || codestream.Hash5 == 0 ||
                        codestream.Hash2 >= codestream.ddus || codestream.Hash3 >= codestream.ddut ||
                        codestream.dduy > codestream.Hash2 || codestream.Hash7 > codestream.Hash3)
                        return false;

                    // Tile counts round up in 64-bit arithmetic so large 32-bit sizes cannot
                    // overflow: ddus 1000, dduy 0 and Hash4 256 give (1000 + 255) / 256 = 4 tiles
                    // across.
                    codestream.Hash9 = (uint)(((ulong)codestream.ddus - codestream.dduy + codestream.Hash4 - 1) / codestream.Hash4);
                    codestream.Hash10 = (uint)(((ulong)codestream.ddut - codestream.Hash7 + codestream.Hash5 - 1) / codestream.Hash5);
                    // Caps the tile count at 65535 before allocating one ImageHeader per tile,
                    // each with a DecoderState per component.
                    if ((ulong)codestream.Hash9 * codestream.Hash10 > 65535)
                        return false;
                    uint tileCount = codestream.Hash9 * codestream.Hash10;
                    codestream.Blocks = new ImageHeader[(int)tileCount];
                    for (b = 0; b < tileCount; b++)
                    {
                        tile = new ImageHeader();
                        tile.Items = new DecoderState[(int)codestream.ddva];
                        for (c = 0; c < codestream.ddva; c++)
                            tile.Items[c] = new DecoderState();
                        codestream.Blocks[b] = tile;
                    }

                    for (c = 0; c < codestream.ddva; c++)
                    {
                        // For each component: the depth byte, then the subsampling factors
                        // Counter2 and Counter3, which must be nonzero because they divide
                        // coordinates later.
                        if (!ReadTypeUint(ref codestream.Blocks[0].Items[c].Counter1) || !ReadTypeUint(ref codestream.Blocks[0].Items[c].Counter2) ||
                            !ReadTypeUint(ref codestream.Blocks[0].Items[c].Counter3) ||
                            codestream.Blocks[0].Items[c].Counter2 == 0 || codestream.Blocks[0].Items[c].Counter3 == 0)
                            return false;

                        // The signed bit is split from the depth and both are copied to every
                        // tile, tile 0 included, so from here on Counter1 holds the plain bit
                        // count; byte 0x87 becomes a signed 8-bit component.
                        defaults = codestream.Blocks[0].Items[c];
                        bool isSigned = (defaults.Counter1 & 128) != 0;
                        uint depth = (codestream.Blocks[0].Items[c].Counter1 & 127) + 1;
                        for (b = 0; b < tileCount; b++)
                        {
                            component = codestream.Blocks[b].Items[c];
                            component.ddve = isSigned;
                            component.Counter1 = depth;
                            component.Counter2 = defaults.Counter2;
                            component.Counter3 = defaults.Counter3;
                        }
                    }

                    hasSize = true;
                    continue;
                }
                // COD values go first into tile 0, component 0, and into tile 0's Version, Flags
                // and Length. That component then serves as the template copied to all other tiles
                // and components.
                case 0x52: //COD
                {
                    if (!hasSize)
                        return false;

                    uint tileCount = codestream.Hash9 * codestream.Hash10;
                    defaults = codestream.Blocks[0].Items[0];
                    // Order read: style byte (Counter4); the order byte that ReadPackets switches
                    // on (Version); the 2-byte count at which ReadPackets wraps tile.Padding
                    // (Flags); the byte that enables ConvertTile's colour transform when 1
                    // (Length); then Counter5 to Counter9. Counter9 = 0 selects the floating-point
                    // reconstruction path.
                    if (!ReadTypeUint(ref defaults.Counter4) || !ReadTypeUint(ref codestream.Blocks[0].Version) || !ReadTypeUint16(ref codestream.Blocks[0].Flags) ||
                        !ReadTypeUint(ref codestream.Blocks[0].Length) || !ReadTypeUint(ref defaults.Counter5) || !ReadTypeUint(ref defaults.Counter6) ||
                        !ReadTypeUint(ref defaults.Counter7) || !ReadTypeUint(ref defaults.Counter8) || !ReadTypeUint(ref defaults.Counter9))
                        return false;

                    // Counter6 and Counter7 are stored as exponents plus 2, so a byte of 4 yields
                    // 6, code-blocks 64 samples wide; HasValidCodingLayout then bounds them.
                    defaults.Counter6 += 2;
                    defaults.Counter7 += 2;
                    if (!HasValidCodingLayout(defaults))
                        return false;

                    for (b = 0; b < tileCount; b++)
                    {
                        tile = codestream.Blocks[b];
                        if (b != 0)
                        {
                            tile.Version = codestream.Blocks[0].Version;
                            tile.Flags = codestream.Blocks[0].Flags;
                            tile.Length = codestream.Blocks[0].Length;
                        }
                        for (c = 0; c < codestream.ddva; c++)
                        {
                            component = tile.Items[c];
                            if (b != 0 || c != 0)
                            {
                                component.Counter4 = defaults.Counter4;
                                component.Counter5 = defaults.Counter5;
                                component.Counter6 = defaults.Counter6;
                                component.Counter7 = defaults.Counter7;
                                component.Counter8 = defaults.Counter8;
                                component.Counter9 = defaults.Counter9;
                            }
                            // Every component's resolution array has Counter5 + 1 entries; it must
                            // exist before the precinct bytes below are stored into defaults.ddwa.
                            component.ddwa = new DigestState[(int)component.Counter5 + 1];
                            for (f = 0; f <= component.Counter5; f++)
                                component.ddwa[f] = new DigestState();
                        }
                    }

                    for (f = 0; f <= defaults.Counter5; f++)
                    {
                        // With bit 0 of the style byte set, one byte per resolution follows
                        // holding two 4-bit exponents, the low nibble going to gaal and the high
                        // one to BitCountHigh; otherwise both are 15.
                        if ((defaults.Counter4 & 1) != 0)
                        {
                            if (!ReadTypeUint(ref precinct))
                                return false;
                            defaults.ddwa[f].gaal = precinct & 15;
                            defaults.ddwa[f].BitCountHigh = precinct >> 4 & 15;
                        }
                        else
                        {
                            defaults.ddwa[f].gaal = 15;
                            defaults.ddwa[f].BitCountHigh = 15;
                        }
                    }

                    // Copies the precinct nibbles from the template to every other tile and
                    // component.
                    for (b = 0; b < tileCount; b++)
                    {
                        tile = codestream.Blocks[b];
                        for (c = 0; c < codestream.ddva; c++)
                        {
                            if (b != 0 || c != 0)
                            {
                                component = tile.Items[c];
                                for (f = 0; f <= codestream.Blocks[b].Items[c].Counter5; f++)
                                {
                                    component.ddwa[f].gaal = defaults.ddwa[f].gaal;
                                    component.ddwa[f].BitCountHigh = defaults.ddwa[f].BitCountHigh;
                                }
                            }
                        }
                    }

                    hasCoding = true;
                    continue;
                }
                // COC overrides one component across all tiles; its index takes 2 bytes when there
                // are more than 256 components, else 1.
                case 0x53: //COC
                {
                    if (!hasCoding)
                        return false;

                    uint tileCount = codestream.Hash9 * codestream.Hash10;
                    if ((codestream.ddva > 256 ? !ReadTypeUint16(ref c) : !ReadTypeUint(ref c)) || c >= codestream.ddva || !ReadTypeUint(ref style) ||
                        !ReadTypeUint(ref codestream.Blocks[0].Items[c].Counter5) || !ReadTypeUint(ref codestream.Blocks[0].Items[c].Counter6) ||
                        !ReadTypeUint(ref codestream.Blocks[0].Items[c].Counter7) || !ReadTypeUint(ref codestream.Blocks[0].Items[c].Counter8) ||
                        !ReadTypeUint(ref codestream.Blocks[0].Items[c].Counter9))
                        return false;

                    selected = codestream.Blocks[0].Items[c];
                    // Only bit 0 of the COC style replaces the component's style; the other bits
                    // inherited from COD stay.
                    selected.Counter4 = selected.Counter4 & ~1u | style & 1;
                    selected.Counter6 += 2;
                    selected.Counter7 += 2;
                    if (!HasValidCodingLayout(selected))
                        return false;

                    // Tile 0 already holds the new values; other tiles copy them, and every tile's
                    // resolution array is rebuilt for the possibly changed level count.
                    for (b = 0; b < tileCount; b++)
                    {
                        component = codestream.Blocks[b].Items[c];
                        if (b != 0)
                        {
                            component.Counter4 = selected.Counter4;
                            component.Counter5 = selected.Counter5;
                            component.Counter6 = selected.Counter6;
                            component.Counter7 = selected.Counter7;
                            component.Counter8 = selected.Counter8;
                            component.Counter9 = selected.Counter9;
                        }
                        component.ddwa = new DigestState[(int)component.Counter5 + 1];
                        for (f = 0; f <= component.Counter5; f++)
                        {
                            component.ddwa[f] = new DigestState();
                            component.ddwa[f].Blocks = null;
                        }
                    }

                    for (f = 0; f <= selected.Counter5; f++)
                    {
                        if ((selected.Counter4 & 1) != 0)
                        {
                            if (!ReadTypeUint(ref precinct))
                                return false;
                            selected.ddwa[f].gaal = precinct & 15;
                            selected.ddwa[f].BitCountHigh = precinct >> 4 & 15;
                        }
                        else
                        {
                            selected.ddwa[f].gaal = 15;
                            selected.ddwa[f].BitCountHigh = 15;
                        }
                    }

                    for (b = 1; b < tileCount; b++)
                    {
                        component = codestream.Blocks[b].Items[c];
                        for (f = 0; f <= component.Counter5; f++)
                        {
                            component.ddwa[f].gaal = selected.ddwa[f].gaal;
                            component.ddwa[f].BitCountHigh = selected.ddwa[f].BitCountHigh;
                        }
                    }

                    continue;
                }
                // QCD needs a length of at least 4: 2 length bytes, the style byte and one value.
                // The low 5 bits of the style byte choose the layout: 0 means one byte per entry,
                // 1 a single 2-byte entry, and 2 two bytes per entry. The top 3 bits are read
                // later as guard bits.
                case 0x5c: //QCD
                {
                    if (!hasSize || segmentLength < 4)
                        return false;

                    uint tileCount = codestream.Hash9 * codestream.Hash10;
                    defaults = codestream.Blocks[0].Items[0];
                    if (!ReadTypeUint(ref defaults.Counter10))
                        return false;

                    if ((defaults.Counter10 & 31) == 0)
                    {
                        // Entry counts come from the segment length minus its 2 length bytes and 1
                        // style byte: length 19 with style 0 gives 16 one-byte entries, and length
                        // 35 with style 2 gives 16 two-byte entries.
                        defaults.Counter11 = segmentLength - 3;
                        defaults.Counters = new uint[(int)defaults.Counter11];
                        for (b = 0; b < defaults.Counter11; b++)
                        {
                            if (!ReadTypeUint(ref defaults.Counters[b]))
                                return false;
                        }
                    }
                    else if ((defaults.Counter10 & 31) == 1)
                    {
                        defaults.Counter11 = 1;
                        defaults.Counters = new uint[(int)defaults.Counter11];
                        if (!ReadTypeUint16(ref defaults.Counters[0]))
                            return false;
                    }
                    else if ((defaults.Counter10 & 31) == 2)
                    {
                        defaults.Counter11 = (segmentLength - 3) / 2;
                        defaults.Counters = new uint[(int)defaults.Counter11];
                        for (b = 0; b < defaults.Counter11; b++)
                        {
                            if (!ReadTypeUint16(ref defaults.Counters[b]))
                                return false;
                        }
                    }
                    else
                    {
                        return false;
                    }

                    // Every other tile and component gets its own copy of the quantization array.
                    for (b = 0; b < tileCount; b++)
                    {
                        tile = codestream.Blocks[b];
                        for (c = 0; c < codestream.ddva; c++)
                        {
                            if (b != 0 || c != 0)
                            {
                                component = tile.Items[c];
                                component.Counter10 = defaults.Counter10;
                                component.Counter11 = defaults.Counter11;
                                component.Counters = new uint[(int)defaults.Counter11];
                                for (j = 0; j < defaults.Counter11; j++)
                                    component.Counters[j] = defaults.Counters[j];
                            }
                        }
                    }

                    hasQuantization = true;
                    continue;
                }
                case 0x5d: //QCC
                {
                    if (!hasQuantization)
                        return false;

                    uint tileCount = codestream.Hash9 * codestream.Hash10;
                    if ((codestream.ddva > 256 ? !ReadTypeUint16(ref c) : !ReadTypeUint(ref c)) || c >= codestream.ddva ||
                        !ReadTypeUint(ref codestream.Blocks[0].Items[c].Counter10))
                        return false;

                    selected = codestream.Blocks[0].Items[c];
                    // The QCC header is 2 length bytes, the component index (1 or 2 bytes) and the
                    // style byte, so 4 or 5 bytes; the entry count is computed from what is left.
                    int headerSize = codestream.ddva <= 256 ? 4 : 5;
                    if (segmentLength <= headerSize)
                        return false;
                    if ((selected.Counter10 & 31) == 0)
                    {
                        selected.Counter11 = (uint)((long)segmentLength - headerSize);
                        selected.Counters = new uint[(int)selected.Counter11];
                        for (b = 0; b < selected.Counter11; b++)
                        {
                            if (!ReadTypeUint(ref selected.Counters[b]))
                                return false;
                        }
                    }
                    else if ((selected.Counter10 & 31) == 1)
                    {
                        selected.Counter11 = 1;
                        selected.Counters = new uint[(int)selected.Counter11];
                        if (!ReadTypeUint16(ref selected.Counters[0]))
                            return false;
                    }
                    else if ((selected.Counter10 & 31) == 2)
                    {
                        selected.Counter11 = (uint)(((long)segmentLength - headerSize) / 2);
                        selected.Counters = new uint[(int)selected.Counter11];
                        for (b = 0; b < selected.Counter11; b++)
                        {
                            if (!ReadTypeUint16(ref selected.Counters[b]))
                                return false;
                        }
                    }
                    else
                    {
                        return false;
                    }

                    for (b = 1; b < tileCount; b++)
                    {
                        component = codestream.Blocks[b].Items[c];
                        component.Counter10 = selected.Counter10;
                        component.Counter11 = selected.Counter11;
                        component.Counters = new uint[(int)selected.Counter11];
                        for (j = 0; j < selected.Counter11; j++)
                            component.Counters[j] = selected.Counters[j];
                    }

                    continue;
                }
                // Segments not needed for decoding are skipped by their length; running out of
                // data here fails the header.
                case 0x55: //TLM
                case 0x57: //PLM
                case 0x5e: //RGN
                case 0x5f: //POC
                case 0x60: //PPM
                case 0x63: //CRG
                case 0x64: //COM
                    for (b = 0; b < segmentLength - 2; b++)
                    {
                        if (inbuf.ReadByte() == -1)
                            return false;
                    }
                    continue;
                // SOT ends the main header. ReadMarker has already consumed SOT's 2-byte length,
                // so the stream now sits at the tile index field.
                case 0x90: //SOT
                    headerEnd = true;
                    continue;
                // Unknown markers are skipped too, but unlike the listed ones an early end of data
                // does not fail here; the next ReadMarker will.
                default:
                    for (b = 0; b < segmentLength - 2; b++)
                    {
                        if (inbuf.ReadByte() == -1)
                            break;
                    }
                    continue;
            }
        } while (!headerEnd);

        // All three required segments must have appeared before the first tile-part.
        if (!hasSize)
            return false;
        if (!hasCoding)
            return false;
        if (!hasQuantization)
            return false;

        // First pass: IndexTilePart records where each tile-part's fields start and jumps over its
        // data, continuing while the next marker is another SOT. The loop stops on the first other
        // marker or on an error, leaving marker set for the EOC check below.
        long headerEndPos = inbuf.Position;
        SortedList<uint, TilePartIndexEntry> tiles = new SortedList<uint, TilePartIndexEntry>();
        while (IndexTilePart(tiles) && ReadMarker(ref marker, ref segmentLength) && marker == 0x90)
        {
        }

        long streamEndPos = inbuf.Position;
        inbuf.Seek(headerEndPos, SeekOrigin.Begin);

        // Second pass: tiles are decoded in ascending index order because SortedList keeps its
        // keys sorted, and each tile's parts are read in file order. ReadTilePart builds a tile's
        // structures on part 0, and later parts add further packets. After a tile's components are
        // reconstructed and converted, Release is called on each of them.
        foreach (uint tileIndex in tiles.Keys)
        {
            foreach (long offset in tiles[tileIndex].PartOffsets)
            {
                inbuf.Seek(offset, SeekOrigin.Begin);
                ReadTilePart();
            }

            tile = codestream.Blocks[(int)tileIndex];
            for (c = 0; c < codestream.ddva; c++)
                ReconstructComponent(tile.Items[c]);
            ConvertTile(tile);
            for (c = 0; c < codestream.ddva; c++)
                tile.Items[c].Release();
        }

        // Returns to where indexing stopped, so the position reflects the end of the codestream.
        inbuf.Seek(streamEndPos, SeekOrigin.Begin);

        if (marker != 0xd9) //EOC
            return false;

        return true;
    }

    /// <summary>
    /// Caps resolution levels at 32 and each code-block exponent at 10, with a sum of at most 12.
    /// That keeps a code-block's coefficient array at 4096 entries or fewer and keeps 1 &lt;&lt;
    /// Counter6 in range.
    /// </summary>
    private bool HasValidCodingLayout(DecoderState component)
    {
        return component.Counter5 <= 32 && component.Counter6 <= 10 && component.Counter7 <= 10 &&
               component.Counter6 + component.Counter7 <= 12;
    }

    /// <summary>
    /// Reads one SOT's fields starting just past its length: 2-byte tile index, 4-byte part length,
    /// then part index and part count bytes. The part's start offset is appended to its tile's
    /// entry, which is created on first sight with the part count as list capacity.
    /// </summary>
    private bool IndexTilePart(SortedList<uint, TilePartIndexEntry> tiles)
    {
        uint tileIndex = 0, partLength = 0, partIndex = 0, partCount = 0;
        TilePartIndexEntry entry;
        long start = inbuf.Position;

        if (!ReadTypeUint16(ref tileIndex) || !Read4Bytes(ref partLength) || !ReadTypeUint(ref partIndex) || !ReadTypeUint(ref partCount))
            return false;

        if (tileIndex >= codestream.Hash9 * codestream.Hash10)
            return false;

        if (!tiles.ContainsKey(tileIndex))
        {
            entry = new TilePartIndexEntry(partCount);
            tiles.Add(tileIndex, entry);
            entry.TileIndex = tileIndex;
        }
        else
        {
            entry = tiles[tileIndex];
        }

        entry.PartOffsets.Add(start);
        // A part length of 0 means the part runs to the end of the codestream, so the stream moves
        // to 2 bytes before the end, where the closing marker is expected.
        if (partLength == 0)
        {
            inbuf.Seek(-2, SeekOrigin.End);
            return true;
        }
        // The part length counts from the SOT marker itself: 2 marker + 2 length + 2 index + 4
        // length + 1 + 1 = 12 bytes already passed, so skipping the rest lands on the next marker.
        partLength -= 12;
        inbuf.Seek(partLength, SeekOrigin.Current);
        return true;
    }

    /// <summary>
    /// Decodes one tile-part from just past its SOT length. Tile-part COD, COC, QCD and QCC
    /// segments override settings for this tile only. After SOD, part 0 also builds the tile's
    /// geometry and code-block structures, then ReadPackets consumes the packet data.
    /// </summary>
    private bool ReadTilePart()
    {
        uint tileIndex = 0, remaining = 0, partIndex = 0, partCount = 0;
        uint segmentLength = 0, style = 0, precinct = 0;
        int marker = 0;
        uint b, c, h = 0, n;
        ImageHeader tile;
        DecoderState component, defaults;

        if (!ReadTypeUint16(ref tileIndex) || !Read4Bytes(ref remaining) || !ReadTypeUint(ref partIndex) || !ReadTypeUint(ref partCount))
            return false;

        if (tileIndex >= codestream.Hash9 * codestream.Hash10)
            return false;

        // remaining starts as the part length minus 12 and drops by 2 + segment length per marker,
        // so at SOD it equals the packet data size: length 1000 with only SOD leaves 1000 - 12 - 2
        // = 986. With length 0 the count is ignored and packets run to the end.
        bool untilEnd = remaining == 0;
        remaining -= 12;
        bool dataStart = false;

        do
        {
            if (!ReadMarker(ref marker, ref segmentLength))
                return false;

            remaining -= 2 + segmentLength;
            tile = codestream.Blocks[(int)tileIndex];

            switch (marker)
            {
                case 0x52: //COD
                    // Tile COD works like the main-header version but is limited to this tile,
                    // with component 0 as the template for the tile's other components.
                    defaults = tile.Items[0];
                    if (!ReadTypeUint(ref defaults.Counter4) || !ReadTypeUint(ref tile.Version) || !ReadTypeUint16(ref tile.Flags) ||
                        !ReadTypeUint(ref tile.Length) || !ReadTypeUint(ref defaults.Counter5) || !ReadTypeUint(ref defaults.Counter6) ||
                        !ReadTypeUint(ref defaults.Counter7) || !ReadTypeUint(ref defaults.Counter8) || !ReadTypeUint(ref defaults.Counter9))
                        return false;

                    defaults.Counter6 += 2;
                    defaults.Counter7 += 2;
                    if (!HasValidCodingLayout(defaults))
                        return false;

                    for (h = 0; h < codestream.ddva; h++)
                    {
                        component = tile.Items[h];
                        if (h != 0)
                        {
                            component.Counter4 = defaults.Counter4;
                            component.Counter5 = defaults.Counter5;
                            component.Counter6 = defaults.Counter6;
                            component.Counter7 = defaults.Counter7;
                            component.Counter8 = defaults.Counter8;
                            component.Counter9 = defaults.Counter9;
                        }
                        // Every component in the tile gets a fresh resolution array sized for the
                        // new level count.
                        component.ddwa = new DigestState[(int)component.Counter5 + 1];
                        for (c = 0; c <= component.Counter5; c++)
                            component.ddwa[c] = new DigestState();
                    }

                    for (c = 0; c <= defaults.Counter5; c++)
                    {
                        if ((defaults.Counter4 & 1) != 0)
                        {
                            if (!ReadTypeUint(ref precinct))
                                return false;
                            defaults.ddwa[c].gaal = precinct & 15;
                            defaults.ddwa[c].BitCountHigh = precinct >> 4 & 15;
                        }
                        else
                        {
                            defaults.ddwa[c].gaal = 15;
                            defaults.ddwa[c].BitCountHigh = 15;
                        }
                    }

                    for (h = 1; h < codestream.ddva; h++)
                    {
                        component = tile.Items[h];
                        for (c = 0; c <= component.Counter5; c++)
                        {
                            component.ddwa[c].gaal = defaults.ddwa[c].gaal;
                            component.ddwa[c].BitCountHigh = defaults.ddwa[c].BitCountHigh;
                        }
                    }
                    continue;
                case 0x53: //COC
                    // Tile COC replaces one component's settings within this tile only and
                    // rebuilds its resolution array before reading its precinct bytes into it.
                    if ((codestream.ddva > 256 ? !ReadTypeUint16(ref h) : !ReadTypeUint(ref h)) || h >= codestream.ddva || !ReadTypeUint(ref style) ||
                        !ReadTypeUint(ref tile.Items[h].Counter5) || !ReadTypeUint(ref tile.Items[h].Counter6) ||
                        !ReadTypeUint(ref tile.Items[h].Counter7) || !ReadTypeUint(ref tile.Items[h].Counter8) ||
                        !ReadTypeUint(ref tile.Items[h].Counter9))
                        return false;

                    component = tile.Items[h];
                    component.Counter4 = component.Counter4 & ~1u | style & 1;
                    component.Counter6 += 2;
                    component.Counter7 += 2;
                    if (!HasValidCodingLayout(component))
                        return false;
                    component.ddwa = new DigestState[(int)component.Counter5 + 1];
                    for (c = 0; c <= component.Counter5; c++)
                        component.ddwa[c] = new DigestState();

                    for (c = 0; c <= component.Counter5; c++)
                    {
                        if ((component.Counter4 & 1) != 0)
                        {
                            if (!ReadTypeUint(ref precinct))
                                return false;
                            component.ddwa[c].gaal = precinct & 15;
                            component.ddwa[c].BitCountHigh = precinct >> 4 & 15;
                        }
                        else
                        {
                            component.ddwa[c].gaal = 15;
                            component.ddwa[c].BitCountHigh = 15;
                        }
                    }
                    continue;
                case 0x5c: //QCD
                    // Tile QCD is parsed like the main-header one into component 0, then copied to
                    // the tile's other components.
                    defaults = tile.Items[0];
                    if (segmentLength < 4 || !ReadTypeUint(ref defaults.Counter10))
                        return false;

                    if ((defaults.Counter10 & 31) == 0)
                    {
                        defaults.Counter11 = segmentLength - 3;
                        defaults.Counters = new uint[(int)defaults.Counter11];
                        for (b = 0; b < defaults.Counter11; b++)
                        {
                            if (!ReadTypeUint(ref defaults.Counters[b]))
                                return false;
                        }
                    }
                    else if ((defaults.Counter10 & 31) == 1)
                    {
                        defaults.Counter11 = 1;
                        defaults.Counters = new uint[(int)defaults.Counter11];
                        if (!ReadTypeUint16(ref defaults.Counters[0]))
                            return false;
                    }
                    else if ((defaults.Counter10 & 31) == 2)
                    {
                        defaults.Counter11 = (segmentLength - 3) / 2;
                        defaults.Counters = new uint[(int)defaults.Counter11];
                        for (b = 0; b < defaults.Counter11; b++)
                        {
                            if (!ReadTypeUint16(ref defaults.Counters[b]))
                                return false;
                        }
                    }
                    else
                    {
                        return false;
                    }

                    for (h = 1; h < codestream.ddva; h++)
                    {
                        component = tile.Items[h];
                        component.Counter10 = defaults.Counter10;
                        component.Counter11 = defaults.Counter11;
                        component.Counters = new uint[(int)defaults.Counter11];
                        for (n = 0; n < defaults.Counter11; n++)
                            component.Counters[n] = defaults.Counters[n];
                    }
                    continue;
                case 0x5d: //QCC
                {
                    // Tile QCC applies to one component of this tile; each layout branch continues
                    // the marker loop itself.
                    if ((codestream.ddva > 256 ? !ReadTypeUint16(ref h) : !ReadTypeUint(ref h)) || h >= codestream.ddva ||
                        !ReadTypeUint(ref tile.Items[h].Counter10))
                        return false;

                    component = tile.Items[h];
                    int headerSize = codestream.ddva <= 256 ? 4 : 5;
                    if (segmentLength <= headerSize)
                        return false;
                    if ((component.Counter10 & 31) == 0)
                    {
                        component.Counter11 = (uint)((long)segmentLength - headerSize);
                        component.Counters = new uint[(int)component.Counter11];
                        for (b = 0; b < component.Counter11; b++)
                        {
                            if (!ReadTypeUint(ref component.Counters[b]))
                                return false;
                        }
                        continue;
                    }
                    if ((component.Counter10 & 31) == 1)
                    {
                        component.Counter11 = 1;
                        component.Counters = new uint[(int)component.Counter11];
                        if (ReadTypeUint16(ref component.Counters[0]))
                            continue;
                        return false;
                    }
                    if ((component.Counter10 & 31) == 2)
                    {
                        component.Counter11 = (uint)(((long)segmentLength - headerSize) / 2);
                        component.Counters = new uint[(int)component.Counter11];
                        for (b = 0; b < component.Counter11; b++)
                        {
                            if (!ReadTypeUint16(ref component.Counters[b]))
                                return false;
                        }
                        continue;
                    }
                    return false;
                }
                case 0x58: //PLT
                case 0x5e: //RGN
                case 0x5f: //POC
                case 0x61: //PPT
                case 0x64: //COM
                    for (b = 0; b < segmentLength - 2; b++)
                    {
                        if (inbuf.ReadByte() == -1)
                            return false;
                    }
                    continue;
                case 0x93: //SOD
                    dataStart = true;
                    continue;
                default:
                    for (b = 0; b < segmentLength - 2; b++)
                    {
                        if (inbuf.ReadByte() == -1)
                            break;
                    }
                    continue;
            }
        } while (!dataStart);

        // Geometry is built only for a tile's first part; later parts reuse it and the block
        // states left by earlier packets.
        if (partIndex == 0)
        {
            tile = codestream.Blocks[(int)tileIndex];
            uint tileRow = tileIndex / codestream.Hash9;
            uint tileColumn = tileIndex % codestream.Hash9;

            // Tile bounds on the reference grid: Width and Height receive the left and top edges
            // clamped up to Hash2 and Hash3, and Depth and Stride the right and bottom edges
            // clamped down to ddus and ddut. With Hash4 256, dduy 0, Hash2 0 and ddus 1000, column
            // 3 gives Width 768 and Depth 1000.
            tile.Width = codestream.dduy + tileColumn * codestream.Hash4;
            if (tile.Width < codestream.Hash2)
                tile.Width = codestream.Hash2;
            tile.Height = codestream.Hash7 + tileRow * codestream.Hash5;
            if (tile.Height < codestream.Hash3)
                tile.Height = codestream.Hash3;
            tile.Depth = codestream.dduy + (tileColumn + 1) * codestream.Hash4;
            if (tile.Depth > codestream.ddus)
                tile.Depth = codestream.ddus;
            tile.Stride = codestream.Hash7 + (tileRow + 1) * codestream.Hash5;
            if (tile.Stride > codestream.ddut)
                tile.Stride = codestream.ddut;

            // Resets the counters ReadPackets uses: Alignment picks the component, Checksum the
            // resolution, Reserved the precinct, and Padding the threshold for the inclusion tag
            // tree. Offset becomes the largest Counter5, so resolutions run from 0 to Offset.
            tile.Alignment = 0;
            tile.Checksum = 0;
            tile.Reserved = 0;
            tile.Padding = 0;
            tile.Offset = 0;

            for (h = 0; h < codestream.ddva; h++)
            {
                component = tile.Items[h];
                if (component.Counter5 > tile.Offset)
                    tile.Offset = component.Counter5;

                // Component bounds within the tile are the tile edges divided by the subsampling
                // factors, rounded up; Counter16 and Counter17 are the code-block width and
                // height. Indices holds the whole component for this tile. Links is a 1D work
                // buffer as long as the longer side plus 8, for the mirrored samples
                // InverseTransform1D writes on each side.
                component.Counter12 = (tile.Width + component.Counter2 - 1) / component.Counter2;
                component.Counter13 = (tile.Height + component.Counter3 - 1) / component.Counter3;
                component.Counter14 = (tile.Depth + component.Counter2 - 1) / component.Counter2;
                component.Counter15 = (tile.Stride + component.Counter3 - 1) / component.Counter3;
                component.Counter16 = 1u << (int)component.Counter6;
                component.Counter17 = 1u << (int)component.Counter7;
                component.Indices = new int[(int)((component.Counter14 - component.Counter12) * (component.Counter15 - component.Counter13))];

                uint span;
                if (component.Counter14 - component.Counter12 > component.Counter15 - component.Counter13)
                    span = component.Counter14 - component.Counter12;
                else
                    span = component.Counter15 - component.Counter13;
                component.Links = new int[(int)span + 8];

                // Resolution c covers the component scaled down by 2^shift, where shift is
                // Counter5 for both c = 0 and c = 1 and one less for each higher c. With Counter5
                // 2 and a width of 100, resolutions 0 and 1 span 25 columns and resolution 2 spans
                // 50.
                for (c = 0; c <= component.Counter5; c++)
                {
                    DigestState resolution = component.ddwa[c];
                    int shift = (int)(c != 0 ? component.Counter5 - c + 1 : component.Counter5);
                    long scale = 1 << shift;

                    resolution.gaan = (uint)(component.Counter12 + scale - 1 >> shift);
                    resolution.RegisterB = (uint)(component.Counter13 + scale - 1 >> shift);
                    resolution.RegisterC = (uint)(component.Counter14 + scale - 1 >> shift);
                    resolution.RegisterD = (uint)(component.Counter15 + scale - 1 >> shift);

                    // Resolution 0 has a single band equal to its own bounds.
                    if (c == 0)
                    {
                        resolution.gaar[0] = resolution.gaan;
                        resolution.gaat[0] = resolution.RegisterB;
                        resolution.gaas[0] = resolution.RegisterC;
                        resolution.WorkBufferD[0] = resolution.RegisterD;
                    }
                    else
                    {
                        // For c > 0 the three bands use the bound ceil((v - 2^(shift-1)) /
                        // 2^shift) on x for band 0, on y for band 1 and on both for band 2, and
                        // the resolution's own bound elsewhere. With shift 2 and x from 0 to 100:
                        // (0 - 2 + 3) >> 2 = 0 and (100 - 2 + 3) >> 2 = 25.
                        long half = 1 << shift - 1;
                        resolution.gaar[0] = (uint)(component.Counter12 - half + scale - 1 >> shift);
                        resolution.gaat[0] = resolution.RegisterB;
                        resolution.gaas[0] = (uint)(component.Counter14 - half + scale - 1 >> shift);
                        resolution.WorkBufferD[0] = resolution.RegisterD;
                        resolution.gaar[1] = resolution.gaan;
                        resolution.gaat[1] = (uint)(component.Counter13 - half + scale - 1 >> shift);
                        resolution.gaas[1] = resolution.RegisterC;
                        resolution.WorkBufferD[1] = (uint)(component.Counter15 - half + scale - 1 >> shift);
                        resolution.gaar[2] = (uint)(component.Counter12 - half + scale - 1 >> shift);
                        resolution.gaat[2] = (uint)(component.Counter13 - half + scale - 1 >> shift);
                        resolution.gaas[2] = (uint)(component.Counter14 - half + scale - 1 >> shift);
                        resolution.WorkBufferD[2] = (uint)(component.Counter15 - half + scale - 1 >> shift);
                    }

                    // Each resolution is treated as a single precinct holding all its code-blocks.
                    resolution.Blocks = new TableHeader[1];
                    TableHeader header = new TableHeader();
                    resolution.Blocks[0] = header;
                    header.fieldOne = resolution.gaan;
                    header.fieldTwo = resolution.RegisterB;
                    header.fieldThree = resolution.RegisterC;
                    header.fieldFour = resolution.RegisterD;

                    uint bandCount = (uint)(c != 0 ? 3 : 1);
                    header.entries = new RecordLayout2[(int)bandCount];
                    for (uint p = 0; p < bandCount; p++)
                    {
                        RecordLayout2 band = new RecordLayout2();
                        header.entries[p] = band;
                        band.Flags0 = resolution.gaar[p];
                        band.bcaf = resolution.gaat[p];
                        band.bcag = resolution.gaas[p];
                        band.Flags3 = resolution.WorkBufferD[p];
                        // Code-block grid size counts the aligned cells touched between the band's
                        // edges: a band x from 0 to 25 with Counter6 6 gives (25 + 63) >> 6 - (0
                        // >> 6) = 1 column.
                        band.bcai = (uint)(((long)band.bcag + (1 << (int)component.Counter6) - 1 >> (int)component.Counter6) - (band.Flags0 >> (int)component.Counter6));
                        band.Flags5 = (uint)(((long)band.Flags3 + (1 << (int)component.Counter7) - 1 >> (int)component.Counter7) - (band.bcaf >> (int)component.Counter7));

                        // bcak becomes ceil(log2) of the larger grid side, the number of tag-tree
                        // levels above the leaves: a larger side of 5 counts 4, 2, 1 for 3 levels,
                        // a side of 4 counts 3, 1 for 2, and a side of 1 gives 0.
                        uint levels = band.bcai <= band.Flags5 ? band.Flags5 : band.bcai;
                        band.bcak = 0;
                        for (levels--; levels != 0; levels >>= 1)
                            band.bcak++;

                        // Node count shared by both tag trees is every level's grid rounded up: a
                        // 3 by 2 grid with bcak 2 gives 1 + 2 + 6 = 9 nodes, stored coarsest level
                        // first.
                        uint nodes = 0;
                        for (int level = (int)band.bcak; level >= 0; level--)
                        {
                            uint levelWidth = (uint)((long)band.bcai + (1 << level) - 1 >> level);
                            uint levelHeight = (uint)((long)band.Flags5 + (1 << level) - 1 >> level);
                            nodes += levelWidth * levelHeight;
                        }

                        band.bcal = new ClipInfo[(int)nodes];
                        band.bcam = new ClipInfo[(int)nodes];
                        band.bcan = new LayoutBounds[(int)(band.bcai * band.Flags5)];

                        // Each code-block is its aligned grid cell clipped to the band, so blocks
                        // on the band's edges can be smaller or empty.
                        uint blockX = band.Flags0 >> (int)component.Counter6;
                        uint blockY = band.bcaf >> (int)component.Counter7;
                        int index = 0;
                        for (uint y = 0; y < band.Flags5; y++)
                        {
                            for (uint x = 0; x < band.bcai; x++)
                            {
                                LayoutBounds block = new LayoutBounds();
                                band.bcan[index] = block;
                                block.left = blockX + x << (int)component.Counter6;
                                block.right = block.left + component.Counter16;
                                if (band.Flags0 > block.left)
                                    block.left = band.Flags0;
                                if (band.bcag < block.right)
                                    block.right = band.bcag;
                                block.top = blockY + y << (int)component.Counter7;
                                block.bottom = block.top + component.Counter17;
                                if (band.bcaf > block.top)
                                    block.top = band.bcaf;
                                if (band.Flags3 < block.bottom)
                                    block.bottom = band.Flags3;
                                // New code-blocks are not yet included, start with a length-bit
                                // count (paddingLeft) of 3, begin with the cleanup pass, and have
                                // no arithmetic decoder until their first contribution; dcec has
                                // room for a full-size block.
                                block.isVisible = false;
                                block.paddingLeft = 3;
                                block.paddingTop = (uint)CleanupPassState;
                                block.paddingRight = 0;
                                block.dcec = new FontTableHeader3[1 << (int)(component.Counter6 + component.Counter7)];
                                block.dced = null;
                                block.dcee = null;
                                index++;
                            }
                        }
                    }
                }
            }
        }

        // Packet parsing starts at the stream position right after SOD, with the byte budget left
        // in this part.
        return ReadPackets(tileIndex, remaining, untilEnd);
    }

    /// <summary>
    /// Reads packets until the part's byte budget is spent, or until a read fails for a part of
    /// unknown length. The tile counters pick each packet's component, resolution and precinct. Its
    /// header is read with the bit reader, then each included code-block's length is passed to
    /// DecodeCodeblock in header order, and the counters advance in the order chosen by
    /// tile.Version.
    /// </summary>
    private bool ReadPackets(uint tileIndex, uint remaining, bool untilEnd)
    {
        ImageHeader tile = codestream.Blocks[(int)tileIndex];
        uint bit = 0;

        while (untilEnd || remaining != 0)
        {
            DecoderState component = tile.Items[tile.Alignment];
            DigestState resolution = component.ddwa[tile.Checksum];
            // Reserved is never advanced, so only precinct 0 of each resolution is used.
            TableHeader precinct = resolution.Blocks[tile.Reserved];
            uint bandCount = tile.Checksum != 0 ? 3u : 1u;
            RecordLayout2 band;
            LayoutBounds block;
            uint k, i, j;

            // Each packet header starts byte-aligned with fresh bit state; the budget goes to the
            // bit reader so it can count the header bytes it consumes.
            init(remaining);
            if (!ReadBits(1, ref bit))
                return false;

            // A leading 0 bit marks an empty packet in which no code-block contributes.
            if (bit == 0)
            {
                for (k = 0; k < bandCount; k++)
                {
                    band = precinct.entries[k];
                    for (i = 0; i < band.Flags5; i++)
                    {
                        for (j = 0; j < band.bcai; j++)
                        {
                            block = band.bcan[i * band.bcai + j];
                            block.paddingBottom = 0;
                        }
                    }
                }
            }
            else
            {
                for (k = 0; k < bandCount; k++)
                {
                    band = precinct.entries[k];
                    for (i = 0; i < band.Flags5; i++)
                    {
                        for (j = 0; j < band.bcai; j++)
                        {
                            block = band.bcan[i * band.bcai + j];
                            // Code-blocks with an empty area after clipping never contribute.
                            if (block.left >= block.right || block.top >= block.bottom)
                            {
                                block.paddingBottom = 0;
                                continue;
                            }

                            // A code-block already included by an earlier packet signals a new
                            // contribution with a single bit.
                            if (block.isVisible)
                            {
                                if (!ReadBits(1, ref block.paddingBottom))
                                    return false;
                            }
                            else
                            {
                                // First inclusion is tag-tree coded, walking from the root down to
                                // this block's leaf. Each node starts from its parent's value
                                // unless its own is already set or nonzero. Bits are read while
                                // the value does not exceed tile.Padding: a 0 raises the value and
                                // a 1 fixes it. If a node's value passes tile.Padding the walk
                                // stops and the block is not included yet.
                                uint value = 0, levelOffset = 0;
                                int level;
                                for (level = (int)band.bcak; level >= 0; level--)
                                {
                                    uint levelWidth = (uint)((long)band.bcai + (1 << level) - 1 >> level);
                                    uint levelHeight = (uint)((long)band.Flags5 + (1 << level) - 1 >> level);
                                    uint node = levelOffset + (i >> level) * levelWidth + (j >> level);

                                    if (!band.bcal[node].IsSet && band.bcal[node].Value == 0)
                                        band.bcal[node].Value = value;
                                    else
                                        value = band.bcal[node].Value;

                                    while (!band.bcal[node].IsSet && value <= tile.Padding)
                                    {
                                        if (!ReadBits(1, ref bit))
                                            return false;
                                        if (bit == 1)
                                            band.bcal[node].IsSet = true;
                                        else
                                            value++;
                                    }

                                    band.bcal[node].Value = value;
                                    if (value > tile.Padding)
                                        break;
                                    levelOffset += levelWidth * levelHeight;
                                }

                                // level ends below 0 only when every node down to the leaf was
                                // resolved within the threshold.
                                block.paddingBottom = level < 0 ? 1u : 0u;
                            }

                            if (block.paddingBottom != 0)
                            {
                                if (!block.isVisible)
                                {
                                    // On first inclusion a second tag tree, bcam, is decoded fully
                                    // with no threshold; its leaf value goes to paddingRight and
                                    // later reduces the bit-plane shift in reconstruction.
                                    uint value = 0, levelOffset = 0;
                                    for (int level = (int)band.bcak; level >= 0; level--)
                                    {
                                        uint levelWidth = (uint)((long)band.bcai + (1 << level) - 1 >> level);
                                        uint levelHeight = (uint)((long)band.Flags5 + (1 << level) - 1 >> level);
                                        uint node = levelOffset + (i >> level) * levelWidth + (j >> level);

                                        if (!band.bcam[node].IsSet && band.bcam[node].Value == 0)
                                            band.bcam[node].Value = value;
                                        else
                                            value = band.bcam[node].Value;

                                        while (!band.bcam[node].IsSet)
                                        {
                                            if (!ReadBits(1, ref bit))
                                                return false;
                                            if (bit == 1)
                                                band.bcam[node].IsSet = true;
                                            else
                                                value++;
                                        }

                                        band.bcam[node].Value = value;
                                        levelOffset += levelWidth * levelHeight;
                                    }
                                    block.paddingRight = value;
                                }

                                // Number of coding passes: 0 gives 1; 10 gives 2; 11 then 2 bits
                                // below 3 gives 3 to 5; then 5 more bits below 31 give 6 to 36;
                                // otherwise 7 more bits give 37 to 164.
                                if (!ReadBits(1, ref bit))
                                    return false;
                                if (bit == 0)
                                {
                                    block.dcea = 1;
                                }
                                else
                                {
                                    if (!ReadBits(1, ref bit))
                                        return false;
                                    if (bit == 0)
                                    {
                                        block.dcea = 2;
                                    }
                                    else
                                    {
                                        if (!ReadBits(2, ref bit))
                                            return false;
                                        if (bit < 3)
                                        {
                                            block.dcea = 3 + bit;
                                        }
                                        else
                                        {
                                            if (!ReadBits(5, ref bit))
                                                return false;
                                            if (bit < 31)
                                            {
                                                block.dcea = 6 + bit;
                                            }
                                            else
                                            {
                                                if (!ReadBits(7, ref bit))
                                                    return false;
                                                block.dcea = 37 + bit;
                                            }
                                        }
                                    }
                                }

                                // Each leading 1 bit permanently adds one to the block's
                                // length-bit count.
                                while (true)
                                {
                                    if (!ReadBits(1, ref bit))
                                        return false;
                                    if (bit == 0)
                                        break;
                                    block.paddingLeft++;
                                }

                                // The data length is read with paddingLeft + floor(log2(passes))
                                // bits: with paddingLeft 3 and 5 passes, 5 >> 1 = 2 iterates
                                // twice, giving 5 bits.
                                uint lengthBits = block.paddingLeft;
                                for (uint passes = block.dcea >> 1; passes != 0; passes >>= 1)
                                    lengthBits++;

                                if (!ReadBits((int)lengthBits, ref block.marginTop))
                                    return false;
                            }
                        }
                    }
                }
            }

            // Ends the header, skipping a stuffed byte after a trailing 0xff, and takes back the
            // remaining byte budget; code-block data follows immediately.
            remaining = FinishBitReader();

            for (k = 0; k < bandCount; k++)
            {
                band = precinct.entries[k];
                for (i = 0; i < band.Flags5; i++)
                {
                    for (j = 0; j < band.bcai; j++)
                    {
                        block = band.bcan[i * band.bcai + j];
                        if (block.paddingBottom != 0)
                        {
                            // Code-block data follows in the same order the header listed the
                            // blocks, so this loop must visit them in the same order as the header
                            // loop.
                            if (!DecodeCodeblock(component, resolution, precinct, band, tile.Checksum, k, block))
                                return false;
                            remaining -= block.marginTop;
                            block.isVisible = true;
                        }
                    }
                }
            }

            // Advances the counters, the first listed being the fastest. Order 0 steps component,
            // then resolution, then Padding; 1 steps component, Padding, resolution; 2 steps
            // Padding, component, resolution; 3 and 4 step Padding, resolution, component. Other
            // values leave the counters as they are.
            switch (tile.Version)
            {
                case 0:
                    if (++tile.Alignment == codestream.ddva)
                    {
                        tile.Alignment = 0;
                        if (++tile.Checksum == tile.Offset + 1)
                        {
                            tile.Checksum = 0;
                            if (++tile.Padding == tile.Flags)
                                tile.Padding = 0;
                        }
                    }
                    break;
                case 1:
                    if (++tile.Alignment == codestream.ddva)
                    {
                        tile.Alignment = 0;
                        if (++tile.Padding == tile.Flags)
                        {
                            tile.Padding = 0;
                            if (++tile.Checksum == tile.Offset + 1)
                                tile.Checksum = 0;
                        }
                    }
                    break;
                case 2:
                    if (++tile.Padding == tile.Flags)
                    {
                        tile.Padding = 0;
                        if (++tile.Alignment == codestream.ddva)
                        {
                            tile.Alignment = 0;
                            if (++tile.Checksum == tile.Offset + 1)
                                tile.Checksum = 0;
                        }
                    }
                    break;
                case 3:
                case 4:
                    if (++tile.Padding == tile.Flags)
                    {
                        tile.Padding = 0;
                        if (++tile.Checksum == tile.Offset + 1)
                        {
                            tile.Checksum = 0;
                            if (++tile.Alignment == codestream.ddva)
                                tile.Alignment = 0;
                        }
                    }
                    break;
            }
        }

        return true;
    }

    /// <summary>
    /// Runs block.dcea coding passes for one code-block contribution, cycling significance,
    /// refinement and cleanup through block.paddingTop so a later contribution resumes where the
    /// last one stopped. The decoder and context table are created on the first contribution and
    /// kept; later contributions only pass the new segment length through ResetLength. Coefficients
    /// live in dcec with row length Counter16 and are scanned in stripes of four rows, column by
    /// column.
    /// </summary>
    private bool DecodeCodeblock(DecoderState component, DigestState resolution, TableHeader precinct, RecordLayout2 band, uint level, uint bandIndex, LayoutBounds block)
    {
        if (block.dced != null)
        {
            block.dced.ResetLength((int)block.marginTop);
        }
        else
        {
            block.dced = new LzmaRangeDecoder();
            block.dced.hbge(inbuf, (int)block.marginTop);
            block.dced.InitializeRange();
            block.dcee = new ByteBuffer6(ContextCount);
            // ZeroContext, RunLengthContext and UniformContext are given explicit starting
            // entries.
            block.dcee.SetEntry((uint)ZeroContext, 4, 0);
            block.dcee.SetEntry((uint)RunLengthContext, 3, 0);
            block.dcee.SetEntry((uint)UniformContext, 46, 0);
        }

        int stride = (int)component.Counter16;
        // Orientation indexes the significance table: 1 for resolution 0, otherwise the band index
        // 0 to 2.
        int orientation = (int)(level == 0 ? 1u : bandIndex);

        for (uint pass = 0; pass < block.dcea; pass++)
        {
            FontTableHeader3[] coefficients;
            int rowStart;
            uint row, x, i, context, predicted;

            switch (block.paddingTop)
            {
                // Significance pass: codes insignificant coefficients whose table context, built
                // from their eight neighbours, is nonzero.
                case 0:
                    coefficients = block.dcec;
                    rowStart = 0;
                    for (row = block.top; row < block.bottom; row += 4)
                    {
                        int column = 0;
                        for (x = block.left; x < block.right; x++, column++)
                        {
                            int offset = 0;
                            // Walks down the four rows of the stripe, stopping early at the
                            // block's bottom edge.
                            for (i = 0; i < 4 && row + i < block.bottom; i++, offset += stride)
                            {
                                // rowStart + column + i * stride addresses row row + i and column
                                // x, relative to the block's top-left.
                                int index = rowStart + column + offset;
                                if ((coefficients[index].MajorVersion & SignificantFlag) != 0)
                                    continue;

                                uint diagonal = 0, vertical = 0, horizontal = 0;
                                // Sign sums start at 2 and move by +1 or -1 for each significant
                                // neighbour according to its sign, so each stays within 0 to 4 and
                                // 2 means balanced or no neighbours.
                                int horizontalSign = 2, verticalSign = 2;

                                if (x > block.left)
                                {
                                    if ((coefficients[index - 1].MajorVersion & SignificantFlag) != 0)
                                    {
                                        horizontal++;
                                        horizontalSign += (coefficients[index - 1].MajorVersion & NegativeFlag) != 0 ? -1 : 1;
                                    }
                                    if (row + i > block.top)
                                        diagonal += (uint)(coefficients[index - stride - 1].MajorVersion >> SignificanceShift & 1);
                                    if (row + i < block.bottom - 1)
                                        diagonal += (uint)(coefficients[index + stride - 1].MajorVersion >> SignificanceShift & 1);
                                }
                                if (x < block.right - 1)
                                {
                                    if ((coefficients[index + 1].MajorVersion & SignificantFlag) != 0)
                                    {
                                        horizontal++;
                                        horizontalSign += (coefficients[index + 1].MajorVersion & NegativeFlag) != 0 ? -1 : 1;
                                    }
                                    if (row + i > block.top)
                                        diagonal += (uint)(coefficients[index - stride + 1].MajorVersion >> SignificanceShift & 1);
                                    if (row + i < block.bottom - 1)
                                        diagonal += (uint)(coefficients[index + stride + 1].MajorVersion >> SignificanceShift & 1);
                                }
                                if (row + i > block.top && (coefficients[index - stride].MajorVersion & SignificantFlag) != 0)
                                {
                                    vertical++;
                                    verticalSign += (coefficients[index - stride].MajorVersion & NegativeFlag) != 0 ? -1 : 1;
                                }
                                if (row + i < block.bottom - 1 && (coefficients[index + stride].MajorVersion & SignificantFlag) != 0)
                                {
                                    vertical++;
                                    verticalSign += (coefficients[index + stride].MajorVersion & NegativeFlag) != 0 ? -1 : 1;
                                }

                                context = SignificanceContexts[(int)horizontal, (int)vertical, (int)diagonal, orientation];
                                // A zero context skips the coefficient here; the cleanup pass
                                // codes it instead.
                                if (context != 0)
                                {
                                    if (block.dced.DecodeBit(context, block.dcee) != 0)
                                    {
                                        // Becoming significant appends a 1 to the magnitude bits
                                        // in Checksum and marks the first refinement as pending;
                                        // the sign is the decoded bit XOR the predicted bit.
                                        coefficients[index].MajorVersion |= (ushort)(SignificantFlag | FirstRefinementFlag);
                                        coefficients[index].Checksum = coefficients[index].Checksum << 1 | 1;
                                        context = SignContexts[horizontalSign, verticalSign, 0];
                                        predicted = SignContexts[horizontalSign, verticalSign, 1];
                                        if ((block.dced.DecodeBit(context, block.dcee) ^ predicted) != 0)
                                            coefficients[index].MajorVersion |= (ushort)NegativeFlag;
                                    }
                                    // MinorVersion counts the bit-planes coded for this
                                    // coefficient, and VisitedFlag keeps the cleanup pass from
                                    // coding it again in this plane.
                                    coefficients[index].MinorVersion++;
                                    coefficients[index].MajorVersion |= (ushort)VisitedFlag;
                                }
                            }
                        }
                        // Moves to the next stripe, four rows of Counter16 entries further on.
                        rowStart += 4 << (int)component.Counter6;
                    }
                    block.paddingTop++;
                    continue;
                // Refinement pass: appends one magnitude bit to each coefficient that was already
                // significant before this plane.
                case 1:
                    coefficients = block.dcec;
                    rowStart = 0;
                    for (row = block.top; row < block.bottom; row += 4)
                    {
                        int column = 0;
                        for (x = block.left; x < block.right; x++, column++)
                        {
                            int offset = 0;
                            for (i = 0; i < 4 && row + i < block.bottom; i++, offset += stride)
                            {
                                int index = rowStart + column + offset;
                                // Skips insignificant coefficients and those already visited, that
                                // is, those the significance pass made significant in this plane.
                                if ((coefficients[index].MajorVersion & SignificantFlag) == 0 || (coefficients[index].MajorVersion & VisitedFlag) != 0)
                                    continue;

                                // The first refinement uses context 15 if any of the eight
                                // neighbours is significant, otherwise 14; later refinements use
                                // 16.
                                if ((coefficients[index].MajorVersion & FirstRefinementFlag) != 0)
                                {
                                    uint neighbours = 0;
                                    if (x > block.left)
                                    {
                                        neighbours += (uint)(coefficients[index - 1].MajorVersion >> SignificanceShift & 1);
                                        if (row + i > block.top)
                                            neighbours += (uint)(coefficients[index - stride - 1].MajorVersion >> SignificanceShift & 1);
                                        if (row + i < block.bottom - 1)
                                            neighbours += (uint)(coefficients[index + stride - 1].MajorVersion >> SignificanceShift & 1);
                                    }
                                    if (x < block.right - 1)
                                    {
                                        neighbours += (uint)(coefficients[index + 1].MajorVersion >> SignificanceShift & 1);
                                        if (row + i > block.top)
                                            neighbours += (uint)(coefficients[index - stride + 1].MajorVersion >> SignificanceShift & 1);
                                        if (row + i < block.bottom - 1)
                                            neighbours += (uint)(coefficients[index + stride + 1].MajorVersion >> SignificanceShift & 1);
                                    }
                                    if (row + i > block.top)
                                        neighbours += (uint)(coefficients[index - stride].MajorVersion >> SignificanceShift & 1);
                                    if (row + i < block.bottom - 1)
                                        neighbours += (uint)(coefficients[index + stride].MajorVersion >> SignificanceShift & 1);
                                    context = (uint)(neighbours != 0 ? 15 : 14);
                                }
                                else
                                {
                                    context = 16;
                                }

                                coefficients[index].Checksum = coefficients[index].Checksum << 1 | (uint)block.dced.DecodeBit(context, block.dcee);
                                coefficients[index].MinorVersion++;
                                coefficients[index].MajorVersion |= (ushort)VisitedFlag;
                                coefficients[index].MajorVersion &= (ushort)~FirstRefinementFlag;
                            }
                        }
                        rowStart += 4 << (int)component.Counter6;
                    }
                    block.paddingTop++;
                    continue;
                // Cleanup pass: codes every coefficient not visited in this plane and clears
                // VisitedFlag on the rest for the next plane. column starts at rowStart, so it
                // indexes the top of the current stripe column directly.
                case 2:
                    coefficients = block.dcec;
                    rowStart = 0;
                    for (row = block.top; row < block.bottom; row += 4)
                    {
                        int column = rowStart;
                        for (x = block.left; x < block.right; x++, column++)
                        {
                            int k = 0;
                            i = 0;
                            bool firstColumn = x == block.left;
                            bool lastColumn = x == block.right - 1;
                            bool firstRow = row == block.top;
                            bool lastStripe = row + 4 == block.bottom;

                            // Run mode applies only to a full four-row stripe column whose four
                            // coefficients are unvisited and whose whole neighbourhood is
                            // insignificant, where those neighbours exist: the row above, both
                            // side columns and the row below the stripe.
                            if (row + 3 < block.bottom
                                && (coefficients[column].MajorVersion & VisitedFlag) == 0
                                && (coefficients[column + stride].MajorVersion & VisitedFlag) == 0
                                && (coefficients[column + 2 * stride].MajorVersion & VisitedFlag) == 0
                                && (coefficients[column + 3 * stride].MajorVersion & VisitedFlag) == 0
                                && (firstColumn || firstRow || (coefficients[column - stride - 1].MajorVersion & SignificantFlag) == 0)
                                && (firstRow || (coefficients[column - stride].MajorVersion & SignificantFlag) == 0)
                                && (lastColumn || firstRow || (coefficients[column - stride + 1].MajorVersion & SignificantFlag) == 0)
                                && (firstColumn || (coefficients[column - 1].MajorVersion & SignificantFlag) == 0
                                    && (coefficients[column + stride - 1].MajorVersion & SignificantFlag) == 0
                                    && (coefficients[column + 2 * stride - 1].MajorVersion & SignificantFlag) == 0
                                    && (coefficients[column + 3 * stride - 1].MajorVersion & SignificantFlag) == 0)
                                && (lastColumn || (coefficients[column + 1].MajorVersion & SignificantFlag) == 0
                                    && (coefficients[column + stride + 1].MajorVersion & SignificantFlag) == 0
                                    && (coefficients[column + 2 * stride + 1].MajorVersion & SignificantFlag) == 0
                                    && (coefficients[column + 3 * stride + 1].MajorVersion & SignificantFlag) == 0)
                                && (firstColumn || lastStripe || (coefficients[column + 4 * stride - 1].MajorVersion & SignificantFlag) == 0)
                                && (lastStripe || (coefficients[column + 4 * stride].MajorVersion & SignificantFlag) == 0)
                                && (lastColumn || lastStripe || (coefficients[column + 4 * stride + 1].MajorVersion & SignificantFlag) == 0))
                            {
                                // A 1 on the run context means one of the four becomes
                                // significant; two uniform-context bits, most significant first,
                                // give its position 0 to 3. Coefficients above it only count a
                                // coded plane. It takes sign context SignContexts[2, 2], as with
                                // no significant neighbours, and coding resumes below it.
                                if (block.dced.DecodeBit((uint)RunLengthContext, block.dcee) != 0)
                                {
                                    i = (uint)block.dced.DecodeBit((uint)UniformContext, block.dcee);
                                    i = i << 1 | (uint)block.dced.DecodeBit((uint)UniformContext, block.dcee);
                                    k = 0;
                                    for (uint skipped = 0; skipped < i; skipped++, k += stride)
                                        coefficients[k + column].MinorVersion++;

                                    coefficients[k + column].MajorVersion |= (ushort)(SignificantFlag | FirstRefinementFlag);
                                    coefficients[k + column].Checksum = coefficients[column + k].Checksum << 1 | 1;
                                    coefficients[k + column].MinorVersion++;
                                    context = SignContexts[2, 2, 0];
                                    predicted = SignContexts[2, 2, 1];
                                    if ((block.dced.DecodeBit(context, block.dcee) ^ predicted) != 0)
                                        coefficients[k + column].MajorVersion |= (ushort)NegativeFlag;
                                    i++;
                                }
                                else
                                {
                                    // A 0 means all four stay insignificant in this plane; each
                                    // still counts the plane, and setting i to 4 finishes the
                                    // column.
                                    k = 0;
                                    for (i = 0; i < 4; i++, k += stride)
                                        coefficients[column + k].MinorVersion++;
                                    i = 4;
                                }
                            }

                            // k jumps to row i of this column; i stays 0 unless run mode handled
                            // some rows.
                            k = (int)(column + (long)(i << (int)component.Counter6));
                            while (i < 4 && row + i < block.bottom)
                            {
                                if ((coefficients[k].MajorVersion & VisitedFlag) == 0)
                                {
                                    uint diagonal = 0, vertical = 0, horizontal = 0;
                                    int horizontalSign = 2, verticalSign = 2;

                                    if (x > block.left)
                                    {
                                        if ((coefficients[k - 1].MajorVersion & SignificantFlag) != 0)
                                        {
                                            horizontal++;
                                            horizontalSign += (coefficients[k - 1].MajorVersion & NegativeFlag) != 0 ? -1 : 1;
                                        }
                                        if (row + i > block.top)
                                            diagonal += (uint)(coefficients[k - stride - 1].MajorVersion >> SignificanceShift & 1);
                                        if (row + i < block.bottom - 1)
                                            diagonal += (uint)(coefficients[k + stride - 1].MajorVersion >> SignificanceShift & 1);
                                    }
                                    if (x < block.right - 1)
                                    {
                                        if ((coefficients[k + 1].MajorVersion & SignificantFlag) != 0)
                                        {
                                            horizontal++;
                                            horizontalSign += (coefficients[k + 1].MajorVersion & NegativeFlag) != 0 ? -1 : 1;
                                        }
                                        if (row + i > block.top)
                                            diagonal += (uint)(coefficients[k - stride + 1].MajorVersion >> SignificanceShift & 1);
                                        if (row + i < block.bottom - 1)
                                            diagonal += (uint)(coefficients[k + stride + 1].MajorVersion >> SignificanceShift & 1);
                                    }
                                    if (row + i > block.top && (coefficients[k - stride].MajorVersion & SignificantFlag) != 0)
                                    {
                                        vertical++;
                                        verticalSign += (coefficients[k - stride].MajorVersion & NegativeFlag) != 0 ? -1 : 1;
                                    }
                                    if (row + i < block.bottom - 1 && (coefficients[k + stride].MajorVersion & SignificantFlag) != 0)
                                    {
                                        vertical++;
                                        verticalSign += (coefficients[k + stride].MajorVersion & NegativeFlag) != 0 ? -1 : 1;
                                    }

                                    context = SignificanceContexts[(int)horizontal, (int)vertical, (int)diagonal, orientation];
                                    // Unlike the significance pass, every unvisited coefficient is
                                    // coded here, even when its context is 0.
                                    if (block.dced.DecodeBit(context, block.dcee) != 0)
                                    {
                                        coefficients[k].MajorVersion |= (ushort)(SignificantFlag | FirstRefinementFlag);
                                        coefficients[k].Checksum = coefficients[k].Checksum << 1 | 1;
                                        context = SignContexts[horizontalSign, verticalSign, 0];
                                        predicted = SignContexts[horizontalSign, verticalSign, 1];
                                        if ((block.dced.DecodeBit(context, block.dcee) ^ predicted) != 0)
                                            coefficients[k].MajorVersion |= (ushort)NegativeFlag;
                                    }
                                    coefficients[k].MinorVersion++;
                                }
                                else
                                {
                                    // Already coded in this plane; clearing VisitedFlag prepares
                                    // it for the next bit-plane.
                                    coefficients[k].MajorVersion &= (ushort)~VisitedFlag;
                                }
                                i++;
                                k += stride;
                            }
                        }
                        rowStart += 4 << (int)component.Counter6;
                    }
                    block.paddingTop = (uint)NextPassState;
                    continue;
                default:
                    continue;
            }
        }

        block.dced.DrainPending();
        return true;
    }

    /// <summary>
    /// Dequantizes resolution 0's single band into the top-left of Indices, then runs one inverse
    /// transform level per remaining resolution. Each level doubles the area up to the next
    /// resolution's bounds or, at the last level, to the component's tile bounds.
    /// </summary>
    private void ReconstructComponent(DecoderState component)
    {
        DigestState resolution = component.ddwa[0];
        RecordLayout2 band = resolution.Blocks[0].entries[0];
        uint style = component.Counter10 & 31;
        uint guardBits = component.Counter10 >> 5 & 7;
        uint bitPlanes;
        double stepSize;
        LayoutBounds[] blocks;
        int blockIndex, target, value, shift;
        uint row, column, y, x, offset, position;
        uint x0, y0, x1, y1;
        FontTableHeader3 coefficient;

        // With style 0, the 5-bit exponent in bits 3 to 7 of the first entry sets the bit-plane
        // count and no scaling is applied: guard bits 2 and exponent 8 give 9 planes. With other
        // styles the count comes from the component depth, and the scale is 1 + mantissa / 2048
        // using the low 11 bits.
        if (style == 0)
        {
            uint exponent = component.Counters[0] >> 3 & 31;
            bitPlanes = guardBits + exponent - 1;
            stepSize = 0;
        }
        else
        {
            bitPlanes = guardBits - 1 + component.Counter1;
            stepSize = (2048 + (component.Counters[0] & 2047)) / 2048d;
        }

        // The floating-point path carries ReconstructionShift extra fractional bits through the
        // transforms.
        if (component.Counter9 == 0)
            bitPlanes += (uint)ReconstructionShift;

        blocks = band.bcan;
        blockIndex = 0;
        for (row = 0; row < band.Flags5; row++)
        {
            for (column = 0; column < band.bcai; column++)
            {
                FontTableHeader3[] coefficients = blocks[blockIndex].dcec;
                offset = 0;
                for (y = blocks[blockIndex].top; y < blocks[blockIndex].bottom; y++, offset += component.Counter16)
                {
                    // Band coordinates are rebased to the band's top-left and laid out with the
                    // component's full tile row length, not the band width.
                    target = (int)((y - band.bcaf) * (component.Counter14 - component.Counter12) + (blocks[blockIndex].left - band.Flags0));
                    position = offset;
                    for (x = blocks[blockIndex].left; x < blocks[blockIndex].right; x++, position++)
                    {
                        coefficient = coefficients[position];
                        value = (int)coefficient.Checksum;
                        if (value != 0)
                        {
                            // Shifts the decoded magnitude bits up to their plane and adds half of
                            // the undecoded range: bitPlanes 9, paddingRight 2, MinorVersion 3 and
                            // Checksum 5 give shift 4 and (5 << 4) + 8 = 88. A negative shift
                            // drops the excess bits.
                            shift = (int)bitPlanes - ((int)blocks[blockIndex].paddingRight + coefficient.MinorVersion);
                            if (shift > 0)
                                value = (value << shift) + (1 << shift - 1);
                            else
                                value >>= -shift;

                            if (style == 0)
                            {
                                // For style 0 on the floating-point path, the low
                                // ReconstructionShift bits are cleared.
                                if (component.Counter9 == 0)
                                    value &= -1 << ReconstructionShift;
                            }
                            else
                            {
                                value = (int)(value * stepSize);
                            }

                            if ((coefficient.MajorVersion & NegativeFlag) != 0)
                                value = -value;
                        }
                        component.Indices[target] = value;
                        target++;
                    }
                }
                blockIndex++;
            }
        }

        for (uint level = 1; level <= component.Counter5; level++)
        {
            resolution = component.ddwa[level];
            // The last level outputs the component's own tile area; earlier levels stop at the
            // next resolution's bounds.
            if (level == component.Counter5)
            {
                x0 = component.Counter12;
                y0 = component.Counter13;
                x1 = component.Counter14;
                y1 = component.Counter15;
            }
            else
            {
                x0 = component.ddwa[level + 1].gaan;
                y0 = component.ddwa[level + 1].RegisterB;
                x1 = component.ddwa[level + 1].RegisterC;
                y1 = component.ddwa[level + 1].RegisterD;
            }
            InverseTransformLevel(component, level, resolution, x0, y0, x1, y1);
        }
    }

    /// <summary>
    /// Performs one 2D inverse transform level in place in Indices. The packed low-pass samples are
    /// spread to even positions and the three bands of this resolution are dequantized into the odd
    /// positions. Then every row and every column of the x0..x1 by y0..y1 area goes through
    /// InverseTransform1D.
    /// </summary>
    private void InverseTransformLevel(DecoderState component, uint level, DigestState resolution, uint x0, uint y0, uint x1, uint y1)
    {
        long width = component.Counter14 - component.Counter12;
        int start;

        // Walks backwards from the last sample because each destination index is at or past its
        // source; going forwards would overwrite samples not yet moved.
        for (int y = (int)resolution.RegisterD - 1; y >= (int)resolution.RegisterB; y--)
        {
            for (int x = (int)resolution.RegisterC - 1; x >= (int)resolution.gaan; x--)
            {
                component.Indices[(2 * y - (long)y0) * width + (2 * x - (long)x0)] = component.Indices[(y - (long)resolution.RegisterB) * width + (x - (long)resolution.gaan)];
            }
        }

        uint style = component.Counter10 & 31;
        uint guardBits = component.Counter10 >> 5 & 7;
        TableHeader precinct = resolution.Blocks[0];
        uint bitPlanes;
        double stepSize;

        for (uint j = 0; j < 3; j++)
        {
            if (style == 0)
            {
                // Band j of level L uses quantization entry 3L - 2 + j, after resolution 0's entry
                // 0, so level 2, band 1 uses entry 5.
                uint exponent = component.Counters[3 * (int)level - 2 + (int)j] >> 3 & 31;
                bitPlanes = guardBits + exponent - 1;
                stepSize = 0;
            }
            else
            {
                // Relative to bands 0 and 1, band 2 adds one bit-plane and resolution 0 uses one
                // fewer. With style 1 the single stored mantissa serves every band.
                bitPlanes = guardBits + component.Counter1;
                if (j == 2)
                    bitPlanes++;
                uint mantissa = component.Counters[(int)(style == 1 ? 0 : 3 * level - 2 + j)];
                stepSize = (2048 + (mantissa & 2047)) / 2048d;
            }

            if (component.Counter9 == 0)
                bitPlanes += (uint)ReconstructionShift;

            // Band 0 fills odd x with even y, band 1 even x with odd y, and band 2 odd x with odd
            // y, matching the band bounds built in ReadTilePart.
            uint xOffset = (uint)((j & 1) == 0 ? 1 : 0);
            uint yOffset = (uint)(j != 0 ? 1 : 0);
            RecordLayout2 band = precinct.entries[j];
            LayoutBounds[] blocks = band.bcan;
            int blockIndex = 0;

            for (uint row = 0; row < band.Flags5; row++)
            {
                for (uint column = 0; column < band.bcai; column++)
                {
                    FontTableHeader3[] coefficients = blocks[blockIndex].dcec;
                    uint offset = 0;
                    for (uint line = blocks[blockIndex].top; line < blocks[blockIndex].bottom; line++, offset += component.Counter16)
                    {
                        // The destination is row 2 * line + yOffset and column 2 * left + xOffset,
                        // both relative to x0 and y0; successive band samples land two columns
                        // apart.
                        int target = (2 * (int)line + (int)yOffset - (int)y0) * (int)(component.Counter14 - component.Counter12) + (2 * (int)blocks[blockIndex].left + (int)xOffset - (int)x0);
                        int position = (int)offset;
                        for (uint n = blocks[blockIndex].left; n < blocks[blockIndex].right; n++, position++)
                        {
                            FontTableHeader3 coefficient = coefficients[position];
                            int value = (int)coefficient.Checksum;
                            if (value != 0)
                            {
                                int shift = (int)bitPlanes - ((int)blocks[blockIndex].paddingRight + coefficient.MinorVersion);
                                if (shift > 0)
                                    value = (value << shift) + (1 << shift - 1);
                                else
                                    value >>= -shift;

                                if (style == 0)
                                {
                                    if (component.Counter9 == 0)
                                        value &= -1 << ReconstructionShift;
                                }
                                else
                                {
                                    value = (int)(value * stepSize);
                                }

                                if ((coefficient.MajorVersion & NegativeFlag) != 0)
                                    value = -value;
                            }
                            component.Indices[target] = value;
                            target += 2;
                        }
                    }
                    blockIndex++;
                }
            }
        }

        // Rows are transformed first with step 1, then columns with a step of one full row.
        start = 0;
        for (uint line = 0; line < y1 - y0; line++)
        {
            InverseTransform1D(component, start, 1, x0, x1);
            start += (int)(component.Counter14 - component.Counter12);
        }

        start = 0;
        for (uint column = 0; column < x1 - x0; column++)
        {
            InverseTransform1D(component, start, component.Counter14 - component.Counter12, y0, y1);
            start++;
        }
    }

    /// <summary>
    /// Inverse 1D lifting over the samples first..last, taken every step entries from offset in
    /// Indices. They are copied into Links with symmetric extension on both sides, lifted, then
    /// copied back. start is 3 or 4 so that even positions, the low-pass samples, always land on
    /// odd buffer indices, whatever the parity of first.
    /// </summary>
    private void InverseTransform1D(DecoderState component, int offset, uint step, uint first, uint last)
    {
        uint count = last - first;
        uint f;

        // A single sample needs no lifting; a lone sample at an odd position is halved.
        if (count == 1)
        {
            if ((first & 1) != 0)
                component.Indices[offset] >>= 1;
            return;
        }

        uint start = 3 + (first & 1);
        uint end = start + count;
        int[] buffer = component.Links;

        for (f = 0; f < count; f++)
            buffer[start + f] = component.Indices[offset + (long)(f * step)];

        // The right-hand extension mirrors around the last sample without repeating it; for 2 to 4
        // samples the mirror folds back repeatedly, so s0 s1 s2 continues s1 s0 s1 s2. It is
        // written before the left side because for short runs the left mirror reads buffer[start +
        // 2] and buffer[start + 3], which by then hold extended values.
        buffer[end] = buffer[end - 2];
        if (count == 2)
        {
            buffer[end + 1] = buffer[start + 1];
            buffer[end + 2] = buffer[start];
            buffer[end + 3] = buffer[start + 1];
        }
        else
        {
            buffer[end + 1] = buffer[end - 3];
            if (count == 3)
            {
                buffer[end + 2] = buffer[start + 1];
                buffer[end + 3] = buffer[start + 2];
            }
            else
            {
                buffer[end + 2] = buffer[end - 4];
                if (count == 4)
                    buffer[end + 3] = buffer[start + 1];
                else
                    buffer[end + 3] = buffer[end - 5];
            }
        }

        // The left-hand extension mirrors around the first sample; with start 4, a fourth mirrored
        // sample fills buffer[0].
        buffer[start - 1] = buffer[start + 1];
        buffer[start - 2] = buffer[start + 2];
        buffer[start - 3] = buffer[start + 3];
        if (start == 4)
            buffer[0] = buffer[start + 4];

        // Floating-point path: low-pass samples are scaled by ScaleK and high-pass ones by
        // InverseScaleK, then the four lifting steps are undone, each over a range wide enough for
        // the next step. Every step truncates to int.
        if (component.Counter9 == 0)
        {
            for (f = 1; f <= end + 2; f += 2)
                buffer[f] = (int)(ScaleK * buffer[f]);
            for (f = 0; f <= end + 3; f += 2)
                buffer[f] = (int)(InverseScaleK * buffer[f]);
            for (f = 1; f <= end + 2; f += 2)
                buffer[f] = (int)(buffer[f] - Delta * (buffer[f - 1] + buffer[f + 1]));
            for (f = 2; f <= end + 1; f += 2)
                buffer[f] = (int)(buffer[f] - Gamma * (buffer[f - 1] + buffer[f + 1]));
            for (f = 3; f <= end; f += 2)
                buffer[f] = (int)(buffer[f] - Beta * (buffer[f - 1] + buffer[f + 1]));
            for (f = 4; f <= end - 1; f += 2)
                buffer[f] = (int)(buffer[f] - Alpha * (buffer[f - 1] + buffer[f + 1]));
        }
        else
        {
            // Integer path: low-pass samples lose the rounded quarter sum of their neighbours,
            // then high-pass samples gain half the sum of the updated neighbours. Neighbours 10
            // and 13 lower a low-pass 20 by (10 + 13 + 2) >> 2 = 6, to 14.
            for (f = 3; f <= end; f += 2)
                buffer[f] -= buffer[f - 1] + buffer[f + 1] + 2 >> 2;
            for (f = 4; f < end; f += 2)
                buffer[f] += buffer[f - 1] + buffer[f + 1] >> 1;
        }

        // Only the original count of samples is written back; the extensions are scratch.
        for (f = 0; f < count; f++)
            component.Indices[offset + (long)(f * step)] = buffer[start + f];
    }

    /// <summary>
    /// Applies the inverse colour transform when tile.Length is 1, then writes each component as
    /// big-endian bytes clamped to its depth. If the transform is requested with fewer than 3
    /// components or with differing subsampling among the first three, it returns false before any
    /// Bytes are written.
    /// </summary>
    private bool ConvertTile(ImageHeader tile)
    {
        DecoderState component;
        uint index, row, column;
        int value, luma, blueDiff, redDiff, sample, maximum;

        if (tile.Length == 1)
        {
            if (codestream.ddva < 3 || tile.Items[0].Counter2 != tile.Items[1].Counter2 || tile.Items[0].Counter3 != tile.Items[1].Counter3 ||
                tile.Items[1].Counter2 != tile.Items[2].Counter2 || tile.Items[1].Counter3 != tile.Items[2].Counter3)
                return false;

            // Component 0's Counter9 chooses between the floating-point and the integer colour
            // transform.
            if (tile.Items[0].Counter9 == 0)
            {
                index = 0;
                for (row = 0; row < tile.Items[0].Counter15 - tile.Items[0].Counter13; row++)
                {
                    for (column = 0; column < tile.Items[0].Counter14 - tile.Items[0].Counter12; column++)
                    {
                        luma = tile.Items[0].Indices[index];
                        blueDiff = tile.Items[1].Indices[index];
                        redDiff = tile.Items[2].Indices[index];
                        // Floating-point path: red is luma + 1.402 * redDiff, green subtracts
                        // 0.34413 * blueDiff and 0.71414 * redDiff from luma, and blue is luma +
                        // 1.772 * blueDiff, each with +0.5 before truncation.
                        tile.Items[0].Indices[index] = (int)(luma + 1.402 * redDiff + 0.5);
                        tile.Items[1].Indices[index] = (int)(luma - 0.34413 * blueDiff - 0.71414 * redDiff + 0.5);
                        tile.Items[2].Indices[index] = (int)(luma + 1.772 * blueDiff + 0.5);
                        index++;
                    }
                }
            }
            else
            {
                index = 0;
                for (row = 0; row < tile.Items[0].Counter15 - tile.Items[0].Counter13; row++)
                {
                    for (column = 0; column < tile.Items[0].Counter14 - tile.Items[0].Counter12; column++)
                    {
                        luma = tile.Items[0].Indices[index];
                        blueDiff = tile.Items[1].Indices[index];
                        redDiff = tile.Items[2].Indices[index];
                        // Integer path: green = luma - floor((redDiff + blueDiff) / 4), then red
                        // and blue add green back. Luma 100, blueDiff 8 and redDiff -4 give green
                        // 99, red 95, blue 107.
                        int green = luma - (redDiff + blueDiff >> 2);
                        tile.Items[1].Indices[index] = green;
                        tile.Items[0].Indices[index] = redDiff + green;
                        tile.Items[2].Indices[index] = blueDiff + green;
                        index++;
                    }
                }
            }
        }

        for (uint p = 0; p < codestream.ddva; p++)
        {
            component = tile.Items[p];
            // Components of 1 to 8 bits use one byte per sample, 9 to 16 bits two, and so on.
            int bytesPerSample = (int)Math.Max(Math.Ceiling(component.Counter1 / 8d), 1d);
            component.Bytes = new byte[component.Indices.Length * bytesPerSample];

            if (component.ddve)
            {
                // Signed samples are clamped to -(2^(d-1)) .. 2^(d-1) - 1 with no offset added.
                int minimum = -(1 << (int)component.Counter1 - 1);
                maximum = (1 << (int)component.Counter1 - 1) - 1;
                sample = 0;
                for (row = 0; row < component.Counter15 - component.Counter13; row++)
                {
                    for (column = 0; column < component.Counter14 - component.Counter12; column++)
                    {
                        value = component.Indices[sample];
                        if (component.Counter9 == 0)
                            value >>= ReconstructionShift;
                        if (value < minimum)
                            value = minimum;
                        else if (value > maximum)
                            value = maximum;
                        // Bytes are written most significant first, so a 12-bit 0x0ABC is stored
                        // as 0x0A, 0xBC.
                        for (int b = 0; b < bytesPerSample; b++)
                            component.Bytes[sample * bytesPerSample + b] = (byte)(value >> (bytesPerSample - b - 1) * 8);
                        sample++;
                    }
                }
            }
            else
            {
                // Unsigned samples get 2^(d-1) added back and are then clamped to 0 .. 2^d - 1;
                // for 8 bits on the integer path, -3 becomes 125 and 200 becomes 255.
                maximum = (1 << (int)component.Counter1) - 1;
                int levelShift = 1 << (int)component.Counter1 - 1;
                sample = 0;
                for (row = 0; row < component.Counter15 - component.Counter13; row++)
                {
                    for (column = 0; column < component.Counter14 - component.Counter12; column++)
                    {
                        value = component.Indices[sample];
                        if (component.Counter9 == 0)
                            value >>= ReconstructionShift;
                        value += levelShift;
                        if (value < 0)
                            value = 0;
                        else if (value > maximum)
                            value = maximum;
                        for (int b = 0; b < bytesPerSample; b++)
                            component.Bytes[sample * bytesPerSample + b] = (byte)(value >> (bytesPerSample - b - 1) * 8);
                        sample++;
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Reads a box header: a 4-byte length, then the 4-byte type into a. Length 1 means an 8-byte
    /// length follows, whose upper half must be 0, and the data is length - 16. Length 0 means the
    /// box runs to the end, and both outputs are 0. Otherwise the data is length - 8, so a 22-byte
    /// ihdr box has 14 data bytes.
    /// </summary>
    bool read_segment_header(ref uint a, ref uint b, ref uint c)
    {
        uint length = 0, extended = 0;

        if (!Read4Bytes(ref length) || !Read4Bytes(ref a))
        {
            return false;
        }

        if (length == 1)
        {
            if (!Read4Bytes(ref extended) || !Read4Bytes(ref length))
                return false;

            if (extended != 0)
            {
                return false;
            }

            b = length;
            c = length - 16;
        }
        else if (length == 0)
        {
            b = 0;
            c = 0;
        }
        else
        {
            b = length;
            c = length - 8;
        }

        return true;
    }

    /// <summary>
    /// Scans forward to the next marker: bytes before a 0xff are skipped, repeated 0xff bytes
    /// collapse, and 0xff followed by 0x00 is not a marker. Returns the marker code without its
    /// 0xff prefix.
    /// </summary>
    private bool ReadMarker(ref int marker, ref uint length)
    {
        int value;

        while (true)
        {
            value = inbuf.ReadByte();
            if (value == -1)
                return false;

            if (value == 0xff)
            {
                do
                {
                    value = inbuf.ReadByte();
                    if (value == -1)
                        return false;
                } while (value == 0xff);

                if (value != 0)
                    break;
            }
        }

        marker = value;

        // These marker codes have no length field and report 0; all others read a 2-byte
        // big-endian length that includes its own 2 bytes.
        if (value >= 0x30 && value <= 0x3f || value == 0x4f || value == 0x92 || value == 0x93 || value == 0xd9)
        {
            length = 0;
            return true;
        }

        return ReadTypeUint16(ref length);
    }

    /// <summary>
    /// Reads one unsigned byte, returning false at end of input and leaving a unchanged; the
    /// readers below follow the same convention.
    /// </summary>
    bool ReadTypeUint(ref uint a)
    {
        var byteRead = inbuf.ReadByte();
        if (byteRead == -1)
        {
            return false;
        }

        a = (uint)byteRead;
        return true;
    }

    /// <summary>
    /// Signed byte: values with the top bit set are sign-extended, so 0xFE gives -2.
    /// </summary>
    bool ReadType(ref int a)
    {
        var byteRead = inbuf.ReadByte();
        if (byteRead == -1)
        {
            return false;
        }

        a = byteRead;

        if ((byteRead & 128) != 0)
            a = a | -256;

        return true;
    }

    /// <summary>
    /// Big-endian 2-byte value; fails if either byte is missing.
    /// </summary>
    bool ReadTypeUint16(ref uint a)
    {
        var byteRead = inbuf.ReadByte();
        if (byteRead == -1)
        {
            return false;
        }

        var byteRead2 = inbuf.ReadByte();
        if (byteRead2 == -1)
        {
            return false;
        }

        a = (uint)(byteRead << 8 | byteRead2);
        return true;
    }

    /// <summary>
    /// Big-endian 4-byte value; fails if any of the four bytes is missing, possibly after consuming
    /// some of them.
    /// </summary>
    bool Read4Bytes(ref uint a)
    {
        var byteRead = inbuf.ReadByte();
        if (byteRead == -1)
        {
            return false;
        }

        var byteRead2 = inbuf.ReadByte();
        if (byteRead2 == -1)
        {
            return false;
        }

        var byteRead3 = inbuf.ReadByte();
        if (byteRead3 == -1)
        {
            return false;
        }

        var byteRead4 = inbuf.ReadByte();
        if (byteRead4 == -1)
        {
            return false;
        }

        a = (uint)(byteRead << 24 | byteRead2 << 16 | byteRead3 << 8 | byteRead4);
        return true;
    }

    /// <summary>
    /// Reads a bytes big-endian into c; if b is set and the value's top bit is 1, it is
    /// sign-extended, so the 2 bytes 0xFF 0x38 give -200.
    /// </summary>
    bool ReadBytes(int a, bool b, ref int c)
    {
        var retval = 0;

        for (var i = 0; i < a; i++)
        {
            var byteRead = inbuf.ReadByte();
            if (byteRead == -1)
                return false;

            retval = (retval << 8) + byteRead;
        }

        if (b && (retval & 1 << 8 * a - 1) != 0)
            retval |= -1 << 8 * a;

        c = retval;
        return true;
    }

    /// <summary>
    /// Returns the next a bits, most significant first. After a 0xff byte, the next byte
    /// contributes only its low 7 bits, and every byte read lowers shift_value.
    /// </summary>
    bool ReadBits(int a, ref uint b)
    {
        while (shift_count < a)
        {
            var byteRead = inbuf.ReadByte();
            if (byteRead == -1)
                return false;

            --shift_value;

            if (last_was_ff)
            {
                shift_data = shift_data << 7 | (uint)(byteRead & 0x7F);
                shift_count += 7;
            }
            else
            {
                shift_data = shift_data << 8 | (uint)(byteRead & 0xFF);
                shift_count += 8;
            }

            last_was_ff = byteRead == 255;
        }

        // With shift_count 10 and a = 3, bits 9 to 7 of shift_data are returned and 7 bits stay
        // pending.
        b = (uint)((shift_data >> shift_count - a) & (1 << a) - 1);
        shift_count -= a;

        return true;
    }

    void set()
    {
        shift_count = 0;
        last_was_ff = false;
        shift_value = 0;
    }

    /// <summary>
    /// Starts a packet header with no pending bits and a budget of c bytes.
    /// </summary>
    void init(uint c)
    {
        shift_count = 0;
        last_was_ff = false;
        shift_value = c;
    }

    /// <summary>
    /// A header ending on 0xff is followed by a stuffed byte that must be skipped before code-block
    /// data; returns the budget left.
    /// </summary>
    private uint FinishBitReader()
    {
        if (last_was_ff)
        {
            inbuf.ReadByte();
            shift_value--;
        }

        return shift_value;
    }

    public override void Flush()
    {
    }

    /// <summary>
    /// Seeking the decoded stream has no effect and reports 0, and CanSeek reports false.
    /// </summary>
    public override long Seek(long a, SeekOrigin b)
    {
        return 0;
    }

    public override void SetLength(long a)
    {
    }

    /// <summary>
    /// Fills up to c bytes from offset b with packed samples, stopping early at the end of the
    /// image; returns the count, which is 0 once the image is exhausted or if decoding failed.
    /// </summary>
    public override int Read(byte[] a, int b, int c)
    {
        int retval = 0;
        for (int i = 0; i < c; i++)
        {
            int n = ReadPackedByte();
            if (n == -1)
                break;

            retval++;
            a[b + i] = (byte)n;
        }

        return retval;
    }

    public override void Write(byte[] a, int b, int c)
    {
    }

    public override bool CanRead
    {
        get { return true; }
    }

    public override bool CanSeek
    {
        get { return false; }
    }

    public override bool CanWrite
    {
        get { return false; }
    }

    public override long Length
    {
        get { return 0L; }
    }

    public override long Position
    {
        get
        {
            return 0L;
        }
        set
        {
            m_nPos = value;
        }
    }

    /// <summary>
    /// Per-tile record built by IndexTilePart: the offsets of its tile-parts in the order they
    /// appear, with the signalled part count as the list's starting capacity.
    /// </summary>
    private sealed class TilePartIndexEntry
    {
        public uint TileIndex;
        public uint TilePartCount;
        public List<long> PartOffsets;

        public TilePartIndexEntry(uint a)
        {
            TilePartCount = a;
            PartOffsets = new List<long>((int)a);
        }
    }
}
