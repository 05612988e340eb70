/// <summary>
/// Decodes one bitmap plane from a stream. ReadHeader records where the header starts and reads a
/// flags byte that selects MMR coding, one of four context templates and typical prediction. For
/// the arithmetic path it also reads the adaptive pixel offsets. DecodePlane then passes these
/// settings, with the width and height from the base class, to the static DecodeBitPlane. That
/// method either hands the data to a separate MMR decoder or decodes every pixel from a context
/// built out of neighbouring pixels. ReadHeader must run before DecodePlane, because dataStart and
/// the offset arrays are filled only there.
/// </summary>
internal sealed class ContextPlaneDecoder : qfu
{
    private int flags;

    private bool useMmr;

    private int template;

    private bool typicalPrediction;

    private sbyte[] adaptiveX;

    private sbyte[] adaptiveY;

    /// <summary>
    /// Stays -1 until ReadHeader runs; DecodePlane subtracts it from the current position to count
    /// header bytes.
    /// </summary>
    private long dataStart = -1L;

    internal ContextPlaneDecoder(ndi.ndj header)
        : base(header)
    {
    }

    protected override void ReadHeader()
    {
        // Taken before the base header is read, so the length computed in DecodePlane covers the
        // base header as well as the fields read here.
        dataStart = drjj.ascj();
        base.ReadHeader();
        // The flags byte holds bit 0 for MMR, bits 1–2 for the template and bit 3 for typical
        // prediction; for example 0x0B (binary 1011) gives useMmr true, template 1 and
        // typicalPrediction true.
        flags = drjj.asbx(1);
        useMmr = (flags & 1) != 0;
        template = (flags >> 1) & 3;
        typicalPrediction = ((flags >> 3) & 1) != 0;
        // The offset arrays are created only for arithmetic coding, so with MMR they stay null;
        // the MMR path in DecodeBitPlane never reads them.
        if (!useMmr)
        {
            adaptiveX = new sbyte[4];
            adaptiveY = new sbyte[4];
            if (template == 0)
            {
                // Template 0 reads four (x, y) byte pairs; each byte is reinterpreted as signed so
                // offsets can point left or up, e.g. 0xFD becomes -3.
                byte[] array = drjj.asby(8);
                for (int i = 0; i < 4; i++)
                {
                    adaptiveX[i] = (sbyte)array[i * 2];
                    adaptiveY[i] = (sbyte)array[i * 2 + 1];
                }
            }
            else
            {
                // Other templates read a single pair; slots 1 to 3 stay zero and only slot 0 is
                // used by their decoding loops.
                byte[] array2 = drjj.asby(2);
                adaptiveX[0] = (sbyte)array2[0];
                adaptiveY[0] = (sbyte)array2[1];
            }
        }
        if (!useMmr)
        {
            // These stream calls run only for arithmetic coding and only after every header byte
            // has been consumed.
            drjj.ascb(template, null);
            drjj.ascg().erqs();
        }
    }

    protected override aasr DecodePlane()
    {
        // Header bytes consumed since dataStart; for MMR the data length is drjr() minus this,
        // e.g. 100 - 18 = 82.
        int headerLength = (int)(drjj.ascj() - dataStart);
        return DecodeBitPlane(drjj, useMmr, eiwr(), eiws(), template, typicalPrediction, false, null, adaptiveX, adaptiveY, useMmr ? (drjr() - headerLength) : 0);
    }

    /// <summary>
    /// Static so that callers can supply their own settings; when useSkip is set, pixels where
    /// skipBitmap is nonzero are forced to 0 without reading from the decoder, and dataLength
    /// matters only on the MMR path.
    /// </summary>
    internal static aasr DecodeBitPlane(bvo stream, bool useMmr, int width, int height, int template, bool typicalPrediction, bool useSkip, aasr skipBitmap, sbyte[] adaptiveX, sbyte[] adaptiveY, int dataLength)
    {
        aasr bitmap = null;
        if (useMmr)
        {
            bitmap = rbx.eskr(stream, width, height, dataLength);
        }
        else
        {
            bitmap = new aasr(width, height);
            // Holds a fixed context chosen per template and is used only to decode the per-row
            // prediction bit; it stays 0 when prediction is off.
            uint predictionContext = 0u;
            if (typicalPrediction)
            {
                switch (template)
                {
                case 0:
                    predictionContext = 14675u;
                    break;
                case 1:
                    predictionContext = 1946u;
                    break;
                case 2:
                    predictionContext = 227u;
                    break;
                case 3:
                    predictionContext = 394u;
                    break;
                }
            }
            qzu decoder = stream.ascg();
            // Each nonzero prediction bit flips this flag, and while it is set each row is a copy
            // of the row above; for example bits 1, 0, 1 on rows 0 to 2 copy rows 0 and 1 and
            // decode row 2.
            bool lineSkipped = false;
            for (int row = 0; row < height; row++)
            {
                if (typicalPrediction)
                {
                    if (decoder.erqp(predictionContext, stream.asbg) != 0)
                    {
                        lineSkipped = !lineSkipped;
                    }
                    if (lineSkipped)
                    {
                        // Row 0 has no row above, so 0 is passed as its own source.
                        bitmap.guay(row, (row > 0) ? (row - 1) : 0);
                        continue;
                    }
                }
                switch (template)
                {
                case 0:
                {
                    // Template 0 builds a 16-bit context: 3 bits from two rows up at bits 13–15, 5
                    // bits from the row above at bits 8–12, the last 4 decoded pixels of this row
                    // at bits 4–7 and the four adaptive pixels at bits 0–3.
                    aasr.aast twoAbove = bitmap.guaz(0, row - 2);
                    uint upper2 = (uint)bitmap.gubg(twoAbove);
                    upper2 = upper2 << 1 | (uint)bitmap.gubg(twoAbove);
                    aasr.aast oneAbove = bitmap.guaz(0, row - 1);
                    uint upper1 = (uint)bitmap.gubg(oneAbove);
                    upper1 = upper1 << 1 | (uint)bitmap.gubg(oneAbove);
                    upper1 = upper1 << 1 | (uint)bitmap.gubg(oneAbove);
                    uint current = 0u;
                    aasr.aast adaptive0 = bitmap.guaz(adaptiveX[0], row + adaptiveY[0]);
                    aasr.aast adaptive1 = bitmap.guaz(adaptiveX[1], row + adaptiveY[1]);
                    aasr.aast adaptive2 = bitmap.guaz(adaptiveX[2], row + adaptiveY[2]);
                    aasr.aast adaptive3 = bitmap.guaz(adaptiveX[3], row + adaptiveY[3]);
                    for (int x = 0; x < width; x++)
                    {
                        uint context = upper2 << 13 | upper1 << 8 | current << 4 | (uint)(bitmap.gubg(adaptive0) << 3) | (uint)(bitmap.gubg(adaptive1) << 2) | (uint)(bitmap.gubg(adaptive2) << 1) | (uint)bitmap.gubg(adaptive3);
                        uint bit;
                        // A skipped pixel still enters the current-row window as 0, so later
                        // contexts on the row see it as white.
                        if (useSkip && skipBitmap.guba(x, row) != 0)
                        {
                            bit = 0u;
                        }
                        else
                        {
                            bit = (uint)decoder.erqp(context, stream.asbg);
                            if (bit != 0u)
                            {
                                bitmap.gube(x, row);
                            }
                        }
                        // The masks keep each window at its fixed width (3, 5 and 4 bits) so the
                        // shifted fields never overlap in the next context.
                        upper2 = (upper2 << 1 | (uint)bitmap.gubg(twoAbove)) & 7u;
                        upper1 = (upper1 << 1 | (uint)bitmap.gubg(oneAbove)) & 31u;
                        current = (current << 1 | bit) & 15u;
                    }
                    break;
                }
                case 1:
                {
                    // Template 1 builds a 13-bit context: 4 bits from two rows up at bits 9–12, 5
                    // from the row above at bits 4–8, 3 from this row at bits 1–3 and one adaptive
                    // pixel at bit 0.
                    aasr.aast twoAbove = bitmap.guaz(0, row - 2);
                    uint upper2 = (uint)bitmap.gubg(twoAbove);
                    upper2 = upper2 << 1 | (uint)bitmap.gubg(twoAbove);
                    upper2 = upper2 << 1 | (uint)bitmap.gubg(twoAbove);
                    aasr.aast oneAbove = bitmap.guaz(0, row - 1);
                    uint upper1 = (uint)bitmap.gubg(oneAbove);
                    upper1 = upper1 << 1 | (uint)bitmap.gubg(oneAbove);
                    upper1 = upper1 << 1 | (uint)bitmap.gubg(oneAbove);
                    uint current = 0u;
                    aasr.aast adaptive0 = bitmap.guaz(adaptiveX[0], row + adaptiveY[0]);
                    for (int x = 0; x < width; x++)
                    {
                        uint context = upper2 << 9 | upper1 << 4 | current << 1 | (uint)bitmap.gubg(adaptive0);
                        uint bit;
                        if (useSkip && skipBitmap.guba(x, row) != 0)
                        {
                            bit = 0u;
                        }
                        else
                        {
                            bit = (uint)decoder.erqp(context, stream.asbg);
                            if (bit != 0u)
                            {
                                bitmap.gube(x, row);
                            }
                        }
                        upper2 = (upper2 << 1 | (uint)bitmap.gubg(twoAbove)) & 15u;
                        upper1 = (upper1 << 1 | (uint)bitmap.gubg(oneAbove)) & 31u;
                        current = (current << 1 | bit) & 7u;
                    }
                    break;
                }
                case 2:
                {
                    // Template 2 builds a 10-bit context: 3 bits from two rows up at bits 7–9, 4
                    // from the row above at bits 3–6, 2 from this row at bits 1–2 and one adaptive
                    // pixel at bit 0.
                    aasr.aast twoAbove = bitmap.guaz(0, row - 2);
                    uint upper2 = (uint)bitmap.gubg(twoAbove);
                    upper2 = upper2 << 1 | (uint)bitmap.gubg(twoAbove);
                    aasr.aast oneAbove = bitmap.guaz(0, row - 1);
                    uint upper1 = (uint)bitmap.gubg(oneAbove);
                    upper1 = upper1 << 1 | (uint)bitmap.gubg(oneAbove);
                    uint current = 0u;
                    aasr.aast adaptive0 = bitmap.guaz(adaptiveX[0], row + adaptiveY[0]);
                    for (int x = 0; x < width; x++)
                    {
                        uint context = upper2 << 7 | upper1 << 3 | current << 1 | (uint)bitmap.gubg(adaptive0);
                        uint bit;
                        if (useSkip && skipBitmap.guba(x, row) != 0)
                        {
                            bit = 0u;
                        }
                        else
                        {
                            bit = (uint)decoder.erqp(context, stream.asbg);
                            if (bit != 0u)
                            {
                                bitmap.gube(x, row);
                            }
                        }
                        upper2 = (upper2 << 1 | (uint)bitmap.gubg(twoAbove)) & 7u;
                        upper1 = (upper1 << 1 | (uint)bitmap.gubg(oneAbove)) & 15u;
                        current = (current << 1 | bit) & 3u;
                    }
                    break;
                }
                case 3:
                {
                    // Template 3 reads no row two above: 5 bits from the row above at bits 5–9, 4
                    // from this row at bits 1–4 and one adaptive pixel at bit 0 make a 10-bit
                    // context.
                    aasr.aast oneAbove = bitmap.guaz(0, row - 1);
                    uint upper1 = (uint)bitmap.gubg(oneAbove);
                    upper1 = upper1 << 1 | (uint)bitmap.gubg(oneAbove);
                    uint current = 0u;
                    aasr.aast adaptive0 = bitmap.guaz(adaptiveX[0], row + adaptiveY[0]);
                    for (int x = 0; x < width; x++)
                    {
                        uint context = upper1 << 5 | current << 1 | (uint)bitmap.gubg(adaptive0);
                        uint bit;
                        if (useSkip && skipBitmap.guba(x, row) != 0)
                        {
                            bit = 0u;
                        }
                        else
                        {
                            bit = (uint)decoder.erqp(context, stream.asbg);
                            if (bit != 0u)
                            {
                                bitmap.gube(x, row);
                            }
                        }
                        upper1 = (upper1 << 1 | (uint)bitmap.gubg(oneAbove)) & 31u;
                        current = (current << 1 | bit) & 15u;
                    }
                    break;
                }
                }
            }
        }
        // On the MMR path this is whatever the MMR decoder returned.
        return bitmap;
    }
}
