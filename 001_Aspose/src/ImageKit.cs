using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// Builds a nine-vertex arrow outline inside a rectangle and keeps the area where text goes.
/// BuildPath rebuilds textBounds every time it runs, and Render passes the latest value to the base
/// renderer, so the text area follows the orientation last used to build the path.
/// </summary>
internal sealed class BlockArrowShape3 : ShapeBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private RectangleF textBounds;

    internal BlockArrowShape3(RenderContext pic, float x, float y, ShapeOptions2 lineFormat)
        : base(pic, x, y, lineFormat)
    {
        textBounds = new RectangleF(x, y, lineFormat.GetRectangle().Width, lineFormat.GetRectangle().Height);
    }

    /// <summary>
    /// num is the thickness of the bar and shaft, num2 is half the arrowhead width, and num3 is the
    /// arrowhead depth. All three are measured along the shorter side of rect, and the four
    /// orientation cases place the same outline mirrored into different corners.
    /// </summary>
    internal override GraphicsPath BuildPath(RectangleF rect)
    {
        PointF[] array;
        float x = rect.X;
        float y = rect.Y;
        float width = rect.Width;
        float height = rect.Height;
        float num = 0f;
        float num2 = 0f;
        float num3 = 0f;
        // Scaling all three sizes by the shorter side keeps the arrow in proportion on long, thin
        // rectangles; for a 200 by 100 rectangle, val is 100.
        float val = Math.Min(width, height);
        // Without a frame or adjust values, all three sizes fall back to the same default fraction
        // of the shorter side. When three values are present, indices 0 to 2 are read.
        if (RenderContext2.GetFrame() != null)
        {
            if (RenderContext2.GetFrame().AdjustValues.Count > 2)
            {
                // Each adjust value is read as a fraction of ShapeScale, so an adjust value equal
                // to a quarter of ShapeScale gives 25 when val is 100.
                num = val * (Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) / ShapeScale);
                num2 = val * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[1]) / ShapeScale;
                num3 = val * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[2]) / ShapeScale;
            }
            else
            {
                num = val * (25000f / ShapeScale);
                num2 = val * (25000f / ShapeScale);
                num3 = val * (25000f / ShapeScale);
            }
        }
        else
        {
            num = val * (25000f / ShapeScale);
            num2 = val * (25000f / ShapeScale);
            num3 = val * (25000f / ShapeScale);
        }

        GraphicsPath graphicsPath = new GraphicsPath();
        // num6 is the gap from the outer side to the outer edge of the shaft, which centres the
        // shaft under the tip; with num 25 and num2 25, num6 is 12.5, so the shaft runs from 12.5
        // to 37.5 in from the side and is centred at 25, where the tip sits.
        float num6 = num2 - num / 2f;
        array = new PointF[9];
        // Only orientations 1 to 4 fill the array; any other value leaves nine default (0,0)
        // points in the polygon and leaves textBounds unchanged.
        switch (RenderContext2.Orientation)
        {
            // Arrowhead points up at the right edge, and the bar runs along the bottom to the left
            // edge.
            case 1:
                array[0] = new PointF(x + (width - 2f * num2), y + num3);
                array[1] = new PointF(x + (width - num2), y);
                array[2] = new PointF(x + width, y + num3);
                array[3] = new PointF(x + (width - num6), y + num3);
                array[4] = new PointF(x + (width - num6), y + height);
                array[5] = new PointF(x, y + height);
                array[6] = new PointF(x, y + (height - num));
                array[7] = new PointF(x + (width - num - num6), y + (height - num));
                array[8] = new PointF(x + (width - num - num6), y + num3);
                // The text area is the bottom bar from the left edge to the outer edge of the
                // shaft, num high.
                textBounds = new RectangleF(array[6].X, array[6].Y, array[3].X - array[6].X, array[5].Y - array[6].Y);
                break;
            // Vertical mirror of case 1: the head points down at the right edge, and the bar runs
            // along the top.
            case 2:
                array[0] = new PointF(x + (width - 2f * num2), y + height - num3);
                array[1] = new PointF(x + (width - num2), y + height);
                array[2] = new PointF(x + width, y + height - num3);
                array[3] = new PointF(x + (width - num6), y + height - num3);
                array[4] = new PointF(x + (width - num6), y);
                array[5] = new PointF(x, y);
                array[6] = new PointF(x, y + num);
                array[7] = new PointF(x + (width - num - num6), y + num);
                array[8] = new PointF(x + (width - num - num6), y + height - num3);
                textBounds = new RectangleF(array[5].X, array[5].Y, array[4].X - array[5].X, array[6].Y - array[5].Y);
                break;
            // Horizontal mirror of case 2: the head points down at the left edge, and the bar runs
            // along the top to the right edge.
            case 3:
                array[0] = new PointF(x + 2f * num2, y + height - num3);
                array[1] = new PointF(x + num2, y + height);
                array[2] = new PointF(x, y + height - num3);
                array[3] = new PointF(x + num6, y + height - num3);
                array[4] = new PointF(x + num6, y);
                array[5] = new PointF(x + width, y);
                array[6] = new PointF(x + width, y + num);
                array[7] = new PointF(x + num + num6, y + num);
                array[8] = new PointF(x + num + num6, y + height - num3);
                // The text area starts at the outer edge of the shaft, reaches the right edge and
                // is num high, because array[6].Y minus array[5].Y equals num.
                textBounds = new RectangleF(array[4].X, array[4].Y, array[5].X - array[4].X, array[6].Y - array[5].Y);
                break;
            // Horizontal mirror of case 1: the head points up at the left edge, and the bar runs
            // along the bottom to the right edge.
            case 4:
                array[0] = new PointF(x + 2f * num2, y + num3);
                array[1] = new PointF(x + num2, y);
                array[2] = new PointF(x, y + num3);
                array[3] = new PointF(x + num6, y + num3);
                array[4] = new PointF(x + num6, y + height);
                array[5] = new PointF(x + width, y + height);
                array[6] = new PointF(x + width, y + height - num);
                array[7] = new PointF(x + num + num6, y + height - num);
                array[8] = new PointF(x + num + num6, y + num3);
                textBounds = new RectangleF(array[4].X, array[6].Y, array[5].X - array[4].X, array[5].Y - array[6].Y);
                break;
        }

        graphicsPath.AddPolygon(array);
        return graphicsPath;
    }

    /// <summary>
    /// Returns six points derived from the rectangle. Unlike BuildPath, the adjust values here are
    /// used directly as fractions, and they are used only when more than two are present. For a
    /// 0,0,200,100 rectangle with the 0.25 defaults, num is 100, each size is 25 and num9 is 12.5,
    /// which gives (175,0), (150,25), (0,87.5), (93.75,100), (187.5,62.5) and (200,25).
    /// </summary>
    internal static PointF[] ComputeVertices(RectangleF rect, Aspose.Cells.Drawing.Geometry geom)
    {
        PointF[] result;
        float num;
        float val;
        float val2;
        float num5;
        float num6;
        float val3;
        float x = rect.X;
        float y = rect.Y;
        val = rect.X + rect.Width;
        num5 = rect.Y + rect.Height;
        float width = rect.Width;
        float height = rect.Height;
        num = Math.Min(width, height);
        num6 = num * 0.25f;
        val3 = num * 0.25f;
        val2 = num * 0.25f;
        if (geom != null && geom.ShapeAdjustValues.Count > 2)
        {
            num6 = num * (float)geom.ShapeAdjustValues[0].Value;
            val3 = num * (float)geom.ShapeAdjustValues[1].Value;
            val2 = num * (float)geom.ShapeAdjustValues[2].Value;
        }

        // Same centring offset as num6 in BuildPath: half the head width minus half the shaft
        // thickness.
        float num9 = val3 - num6 / 2f;
        result = new PointF[6];
        result[0] = new PointF(val - num6, y);
        result[1] = new PointF(val - 2f * val3, y + val2);
        result[2] = new PointF(x, num5 - val2 / 2f);
        result[3] = new PointF(x + (width - num9) / 2f, num5);
        result[4] = new PointF(val - num9, num5 - (rect.Height - val2) / 2f);
        result[5] = new PointF(val, result[1].Y);
        return result;
    }

    internal override void Render()
    {
        // Uses the text rectangle set by the last BuildPath call, so the text sits in the arrow's
        // bar and not across the whole bounds.
        base.Render(textBounds);
    }
}

/// <summary>
/// Wraps an ASN.1 collection for writing; Open emits a DER sequence of the content alone, or of
/// content followed by extra when extra is set.
/// </summary>
internal sealed class ExpressionWrapper2 : WritableContent
{
    private readonly Asn1Collection content;
    private readonly Asn1Collection extra;

    public ExpressionWrapper2(CertificateHolder2 sequence)
    {
        // The argument is nested inside a new DerSequence, so Open writes it one sequence level
        // deeper than it was passed.
        content = new DerSequence(sequence);
    }

    /// <summary>
    /// A null argument gives null, an existing wrapper is returned as the same instance, and
    /// anything else is converted through Asn1Collection.FromObject.
    /// </summary>
    public static ExpressionWrapper2 Wrap(object obj)
    {
        if (obj == null)
        {
            return null;
        }

        if (obj is ExpressionWrapper2 result)
        {
            return result;
        }

        return new ExpressionWrapper2(Asn1Collection.FromObject(obj));
    }

    /// <summary>
    /// The explicitly flag is forwarded unchanged to the collection parser.
    /// </summary>
    public static ExpressionWrapper2 Wrap(CellRangeExpression obj, bool explicitly)
    {
        return new ExpressionWrapper2(Asn1Collection.FromStream(obj, explicitly));
    }

    /// <summary>
    /// Same as Wrap, but the collection comes from FromStreamOptional.
    /// </summary>
    public static ExpressionWrapper2 WrapAlternate(CellRangeExpression obj, bool explicitly)
    {
        return new ExpressionWrapper2(Asn1Collection.FromStreamOptional(obj, explicitly));
    }

    public override BinaryObject Open()
    {
        if (extra != null)
        {
            return DerSequence.FromItems(content, extra);
        }

        return DerSequence.FromItems(content);
    }
}

/// <summary>
/// Builds the payload of record type 189 from a cache field: a 2-byte flag word, a 4-byte
/// shared-item count and, when allowed, two 8-byte numeric bounds, so Data is 6 or 22 bytes long.
/// </summary>
internal sealed class BiffHeaderRecord2 : RecordBase
{
    internal BiffHeaderRecord2(CacheField pivotInfoHdr)
    {
        RecordType = 189;
        short num;
        bool flag;
        int num2;
        int num3;
        // The base size of 6 covers the flag word and the item count.
        int num4 = 6;
        // flag decides whether the numeric range is written. It needs a range, plus either option
        // eight with both bounds inside the date range, or option two or four.
        flag = pivotInfoHdr.NumericRange != null;
        if (flag)
        {
            if (pivotInfoHdr.IsOptionEight())
            {
                for (num2 = 0; num2 < 2; num2 += 1)
                {
                    // Only entries 0 and 1 are checked; a bound of -1, or one above MaxSerial1900,
                    // drops the range, which keeps Data at 6 bytes and leaves bit 0x100 clear.
                    if (pivotInfoHdr.NumericRange[num2] < 0.0 || pivotInfoHdr.NumericRange[num2] > WorkbookConstants.MaxSerial1900)
                    {
                        flag = false;
                        break;
                    }
                }
            }
            else if (!pivotInfoHdr.HasOptionTwoOrFour())
            {
                flag = false;
            }
        }

        if (flag)
        {
            // Room for two doubles.
            num4 += 16;
        }

        Data = new byte[num4];
        num = 0;
        int num5;
        bool flag2 = pivotInfoHdr.IsPlainItemsOnly();
        // Option eight sets bit 4, and also bit 2 when grouping or text is in use; without option
        // eight, bit 2 comes from any group option, option one or options two and four.
        if (pivotInfoHdr.IsOptionEight())
        {
            num = (short)(num | 4);
            if (pivotInfoHdr.UsesGroupingOrText())
            {
                num = (short)(num | 2);
            }
        }
        else if (pivotInfoHdr.HasAnyGroupOption() || pivotInfoHdr.IsOptionOne() || pivotInfoHdr.HasOptionTwoOrFour())
        {
            num = (short)(num | 2);
        }

        if (pivotInfoHdr.HasAnyGroupOption())
        {
            num = (short)(num | 8);
        }

        if (pivotInfoHdr.IsGroupedValues() || flag2)
        {
            num = (short)(num | 1);
        }

        if (pivotInfoHdr.IsOptionOne())
        {
            num = (short)(num | 0x10);
        }

        if (pivotInfoHdr.IsMixedGroup())
        {
            num = (short)(num | 0x20);
        }

        // Bits 0x40 and 0x80 are never set together with option eight.
        if (pivotInfoHdr.HasOptionTwoOrFour() && !pivotInfoHdr.IsOptionEight())
        {
            num = (short)(num | 0x40);
        }

        if (pivotInfoHdr.IsOptionTwo() && !pivotInfoHdr.IsOptionEight() && pivotInfoHdr.IsOptionTwoValid())
        {
            num = (short)(num | 0x80);
        }

        if (flag)
        {
            // Bit 0x100 is set exactly when the two bounds are appended, so a reader can tell
            // whether the record is 6 or 22 bytes long.
            num = (short)(num | 0x100);
        }

        if (pivotInfoHdr.IsFlag128())
        {
            num = (short)(num | 0x200);
        }

        // BitConverter writes in the machine's byte order, little-endian on the usual platforms.
        Array.Copy(BitConverter.GetBytes(num), 0, Data, 0, 2);
        // With no shared items, the count bytes stay zero from the array allocation.
        if (pivotInfoHdr.SharedItems != null)
        {
            Array.Copy(BitConverter.GetBytes(pivotInfoHdr.SharedItems.Count), 0, Data, 2, 4);
        }

        if (flag)
        {
            // Bounds 0 and 1 go at offsets 6 and 14, right after the count.
            num5 = 6;
            for (num3 = 0; num3 < 2; num3 += 1)
            {
                Array.Copy(BitConverter.GetBytes(pivotInfoHdr.NumericRange[num3]), 0, Data, num5, 8);
                num5 += 8;
            }
        }
    }
}

/// <summary>
/// Collects input into whole blocks for a block cipher. It processes full blocks as more data
/// arrives but always keeps the last block buffered; FlushBuffered then pads that block before
/// encrypting it, or decrypts it and strips its padding.
/// </summary>
internal sealed class BufferedOutputStream : BufferedBlockStream
{
    /// <summary>
    /// Fills the free tail of the final block before encryption, and after decryption reports how
    /// many trailing bytes to drop.
    /// </summary>
    private readonly ITextSink padding;

    public BufferedOutputStream(BlockCipher2 stream, ITextSink padCipher)
        : this(StreamWrapper5.Wrap(stream), padCipher)
    {
    }

    public BufferedOutputStream(ICipherState stream, ITextSink padCipher)
        : base(stream)
    {
        padding = padCipher;
    }

    /// <summary>
    /// Without a padding object, a new DefaultChecksum instance is used.
    /// </summary>
    public BufferedOutputStream(ICipherState stream)
        : this(stream, (ITextSink)new DefaultChecksum())
    {
    }

    /// <summary>
    /// finished sets the direction, and true means encrypting. The buffer is cleared before the
    /// cipher is initialised so that bytes left from an earlier run are not processed under the new
    /// key, and the padding object receives the random source split off the parameters.
    /// </summary>
    public override void ApplyKey(bool finished, CipherParameters extraInput)
    {
        isEncrypting = finished;
        RandomSource3 paddedInput;
        extraInput = KeyConverter2.Unwrap(extraInput, out paddedInput);
        ResetBuffer();
        padding.SetEncoding(paddedInput);
        ((BlockCipher2)cipher).Init(finished, extraInput);
    }

    /// <summary>
    /// Gives the most output that the pending bytes plus length can produce; when encrypting, one
    /// whole block is added on top for the padding block that FlushBuffered may emit.
    /// </summary>
    public override int GetOffsetPosition(int length)
    {
        int num = bufferOffset + length;
        int num2 = buffer.Length;
        if (!isEncrypting)
        {
            return PositionMath.RoundDown(num + num2 - 1, num2);
        }

        return PositionMath.RoundDown(num, num2) + num2;
    }

    /// <summary>
    /// The minus one matches TransformBlocks, which holds back a block that is exactly full instead
    /// of emitting it.
    /// </summary>
    public override int GetRemainingCapacity(int length)
    {
        return PositionMath.RoundDown(bufferOffset + length - 1, buffer.Length);
    }

    /// <summary>
    /// A full buffer is processed only when another byte arrives, so the final block always stays
    /// for FlushBuffered; the result is 0 when no block was processed.
    /// </summary>
    public override int WriteBufferedByte(byte input, byte[] outBytes, int outOff)
    {
        int result = 0;
        if (bufferOffset == buffer.Length)
        {
            ArgumentChecks.CheckOutputLength(outBytes, outOff, buffer.Length, "output buffer too short");
            result = ((BlockCipher2)cipher).ProcessBlock(buffer, 0, outBytes, outOff);
            bufferOffset = 0;
        }

        buffer[bufferOffset++] = input;
        return result;
    }

    /// <summary>
    /// Negative lengths throw, and zero returns 0. Input that fits in the free space is only
    /// appended. Otherwise, with a block size of 16, 10 bytes buffered and 40 new bytes, 6 bytes
    /// top up the buffer and that block is processed, then two more blocks come straight from the
    /// input, and the last 2 bytes are buffered, for 48 bytes of output.
    /// </summary>
    public override int TransformBlocks(byte[] input, int inOff, int inLen, byte[] outBytes, int outOff)
    {
        if (inLen < 1)
        {
            if (inLen < 0)
            {
                throw new ArgumentException("Can't have a negative input length!");
            }

            return 0;
        }

        int num = 0;
        int num2 = buffer.Length;
        int num3 = num2 - bufferOffset;
        if (inLen > num3)
        {
            int num4 = GetRemainingCapacity(inLen);
            ArgumentChecks.CheckOutputLength(outBytes, outOff, num4, "output buffer too short");
            Array.Copy(input, inOff, buffer, bufferOffset, num3);
            inOff += num3;
            inLen -= num3;
            // When output and input share one array and the unread input overlaps where the
            // buffered block is written, that input is copied aside first so the write can't
            // overwrite it.
            if (outBytes == input && ArrayCopier.Overlaps(outOff, num2, inOff, inLen))
            {
                input = new byte[inLen];
                Array.Copy(outBytes, inOff, input, 0, inLen);
                inOff = 0;
            }

            num = ((BlockCipher2)cipher).ProcessBlock(buffer, 0, outBytes, outOff);
            bufferOffset = 0;
            // The strict greater-than leaves a last block that is exactly full in the input, and
            // the copy below buffers it.
            for (; inLen > num2; inLen -= num2)
            {
                num += ((BlockCipher2)cipher).ProcessBlock(input, inOff, outBytes, outOff + num);
                inOff += num2;
            }
        }

        Array.Copy(input, inOff, buffer, bufferOffset, inLen);
        bufferOffset += inLen;
        return num;
    }

    /// <summary>
    /// Finish the operation, processing buffered input.
    /// </summary>
    public override int FlushBuffered(byte[] outBytes, int outOff)
    {
        try
        {
            int num = 0;
            int num2 = buffer.Length;
            // When the buffer is full, that block is emitted first and the padding fills a fresh
            // block, giving up to two blocks of output; for example, 16 bytes buffered with a
            // 16-byte block size give 32 bytes, and 5 bytes buffered give 16.
            if (isEncrypting)
            {
                if (bufferOffset == num2)
                {
                    ArgumentChecks.CheckOutputLength(outBytes, outOff, num2 * 2, "output buffer too short");
                    num = ((BlockCipher2)cipher).ProcessBlock(buffer, 0, outBytes, outOff);
                    bufferOffset = 0;
                }
                else
                {
                    ArgumentChecks.CheckOutputLength(outBytes, outOff, num2, "output buffer too short");
                }

                padding.Decode(buffer, bufferOffset);
                num += ((BlockCipher2)cipher).ProcessBlock(buffer, 0, outBytes, outOff + num);
            }
            else
            {
                // Ciphertext must end on a block boundary. The final block is decrypted in place
                // and only its data bytes are copied; a 16-byte block with 4 padding bytes copies
                // 12.
                ArgumentChecks.ThrowIf(bufferOffset != num2, "data not block size aligned");
                num = ((BlockCipher2)cipher).ProcessBlock(buffer, 0, buffer, 0);
                int num3 = padding.DecodeAll(buffer);
                num -= num3;
                ArgumentChecks.CheckOutputLength(outBytes, outOff, num, "output buffer too short");
                Array.Copy(buffer, 0, outBytes, outOff, num);
            }

            return num;
        }
        finally
        {
            // Clears the buffer even when a check throws, so the next operation starts empty.
            ResetBuffer();
        }
    }
}

/// <summary>
/// Draws a cylinder lying on its side. The right end is a full ellipse one third of the width wide,
/// and the body runs from the left half of that ellipse to the left half of an ellipse of the same
/// size at the left edge.
/// </summary>
internal sealed class CylinderShape3 : ShapeBase
{
    internal CylinderShape3(RenderContext pic, float x, float y, ShapeOptions2 lineFormat)
        : base(pic, x, y, lineFormat)
    {
    }

    internal override void BuildPaths()
    {
        float val = PositionX;
        float val2 = PositionY;
        float width = RenderContext2.GetRectangle().Width;
        float height = RenderContext2.GetRectangle().Height;
        // The graphics state is saved so that the anti-aliasing switched on here is undone by
        // RestoreState at the end.
        GraphicsState result = GraphicsCanvas.Save();
        GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
        RectangleF rectangleF = new RectangleF(val, val2, width, height);
        GraphicsPath graphicsPath = new GraphicsPath();
        graphicsPath.AddRectangle(rectangleF);
        // The brush is built on the path of the whole bounding rectangle, so a gradient spans the
        // full shape and not just the body.
        Brush brush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), graphicsPath);
        LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
        if (!RenderContext2.GetLeftHandle().IsNoFill())
        {
            // The right end is filled first; the body path then covers from the left ellipse's
            // bottom-centre at width/6 to the right ellipse's centre at 5*width/6.
            GraphicsCanvas.FillEllipse(brush, val + 2f * width / 3f, val2, width / 3f, height);
            GraphicsPath graphicsPath2 = new GraphicsPath();
            // An arc from 90 degrees sweeping 180 degrees runs from the bottom through the left to
            // the top, tracing the left half of each ellipse.
            graphicsPath2.AddArc(val + 2f * width / 3f, val2, width / 3f, height, 90f, 180f);
            graphicsPath2.AddLine(val + 5f * width / 6f, val2 + height, val + width / 6f, val2 + height);
            graphicsPath2.AddArc(val, val2, width / 3f, height, 90f, 180f);
            graphicsPath2.AddLine(val + width / 6f, val2, val + 5f * width / 6f, val2);
            graphicsPath2.CloseFigure();
            GraphicsCanvas.FillPath(brush, graphicsPath2);
            graphicsPath2.Dispose();
        }

        if (!RenderContext2.GetRightHandle().IsNoLine())
        {
            GraphicsCanvas.DrawEllipse(pen, val + 2f * width / 3f, val2, width / 3f, height);
            GraphicsCanvas.DrawArc(pen, val + 2f * width / 3f, val2, width / 3f, height, 90f, 180f);
            GraphicsCanvas.DrawLine(pen, val + 5f * width / 6f, val2 + height, val + width / 6f, val2 + height);
            GraphicsCanvas.DrawArc(pen, val, val2, width / 3f, height, 90f, 180f);
            GraphicsCanvas.DrawLine(pen, val + width / 6f, val2, val + 5f * width / 6f, val2);
        }

        // Text is drawn through the base renderer before the brush, the path and the graphics
        // state are released.
        base.Render();
        brush.Dispose();
        graphicsPath.Dispose();
        GraphicsCanvas.RestoreState(result);
    }

    internal override void Render(RectangleF rect)
    {
        // Text is placed in the middle of the body instead of across the ellipse ends.
        rect = GetTextBounds(rect);
        base.Render(rect);
    }

    /// <summary>
    /// The text area runs from the left ellipse's centre line, at one sixth of the width, for half
    /// the width, so it stops at the right ellipse's left edge; a 0,0,120,60 rectangle gives
    /// 20,0,60,60.
    /// </summary>
    private RectangleF GetTextBounds(RectangleF outer_rect)
    {
        float width = outer_rect.X + outer_rect.Width / 6f;
        float num = outer_rect.Y;
        float width2 = outer_rect.Width / 2f;
        float height = outer_rect.Height;
        return new RectangleF(width, num, width2, height);
    }

    /// <summary>
    /// Returns the top and bottom midpoints, the left and right midpoints, and a point num2 in from
    /// the right at mid-height. num2 defaults to the width of the drawn right ellipse; for 120 by
    /// 60, that gives (60,0), (0,30), (60,60), (80,30) and (120,30).
    /// </summary>
    internal static PointF[] ComputeVertices(RectangleF rect, Aspose.Cells.Drawing.Geometry geom)
    {
        float val;
        float x = rect.X;
        float y = rect.Y;
        float val2 = rect.X + rect.Width;
        float val3 = rect.Y + rect.Height;
        float num = rect.X + rect.Width / 2f;
        val = rect.Y + rect.Height / 2f;
        float width = rect.Width;
        float height = rect.Height;
        float num2 = width / 3f;
        if (geom != null && geom.ShapeAdjustValues.Count > 0)
        {
            // When an adjust value is present, it is a fraction of the shorter side instead of one
            // third of the width.
            num2 = (float)(Math.Min(width, height) * geom.ShapeAdjustValues[0].Value);
        }

        return new PointF[5]
        {
            new PointF(num, y),
            new PointF(x, val),
            new PointF(num, val3),
            new PointF(val2 - num2, val),
            new PointF(val2, val)
        };
    }
}

/// <summary>
/// Provides the same factories as ExpressionWrapper2, but Open returns the stored collection itself
/// without wrapping it in a further sequence.
/// </summary>
internal sealed class SimpleWrapper : WritableContent
{
    private readonly Asn1Collection sequence;

    private SimpleWrapper(Asn1Collection seq)
    {
        sequence = seq;
    }

    public static SimpleWrapper Wrap(object obj)
    {
        if (obj == null)
        {
            return null;
        }

        if (obj is SimpleWrapper result)
        {
            return result;
        }

        return new SimpleWrapper(Asn1Collection.FromObject(obj));
    }

    public static SimpleWrapper Wrap(CellRangeExpression obj, bool explicitly)
    {
        return new SimpleWrapper(Asn1Collection.FromStream(obj, explicitly));
    }

    public static SimpleWrapper WrapAlternate(CellRangeExpression obj, bool explicitly)
    {
        return new SimpleWrapper(Asn1Collection.FromStreamOptional(obj, explicitly));
    }

    public override BinaryObject Open()
    {
        return sequence;
    }
}

/// <summary>
/// ResolveRange needs both fields set first: sourceReference through Load or Read with an
/// ISourceAdapter, and sourceDelegate through Load or Read with EncryptionOptions.
/// </summary>
internal sealed class ExternalNameReference : CipherBase4
{
    protected IResolverFactory sourceReference;

    protected CertificateSource sourceDelegate;

    /// <summary>
    /// The type is validated before the base constructor runs, so a value other than 7 or 9 throws
    /// ArgumentException and no instance is built.
    /// </summary>
    public ExternalNameReference(int dsprmSpecialType)
        : base(ValidateType(dsprmSpecialType))
    {
    }

    private static int ValidateType(int dsprmSpecialType)
    {
        if (dsprmSpecialType == 7 || dsprmSpecialType == 9)
        {
            return dsprmSpecialType;
        }

        throw new ArgumentException("nArg value must be 7 or 9", "value");
    }

    public override void Load()
    {
        throw new ShortCodeException((short)80);
    }

    /// <summary>
    /// This overload and Read with an ISourceAdapter do the same work.
    /// </summary>
    public override void Load(ISourceAdapter wb)
    {
        sourceReference = BinaryHelper3.CreateResolver(wb);
    }

    public override void Load(EncryptionOptions vars)
    {
        // Takes source 1 of item 0; this overload and Read with EncryptionOptions do the same
        // work.
        sourceDelegate = vars.GetItem(0).GetSource(1);
    }

    public override short[] GetSignature()
    {
        // A new array is returned on each call, so callers can change it without affecting other
        // callers.
        return new short[2]{ 4, 3 };
    }

    public override void Save()
    {
        throw new ShortCodeException((short)10);
    }

    public override void Read(ISourceAdapter wb)
    {
        sourceReference = BinaryHelper3.CreateResolver(wb);
    }

    public override void Read(Stream stream)
    {
    }

    public override void Read(EncryptionOptions vars)
    {
        sourceDelegate = vars.GetItem(0).GetSource(1);
    }

    public override void Save(Stream stream)
    {
    }

    [SpecialName]
    public override bool IsReadOnly()
    {
        return false;
    }

    public override Decoder ResolveRange()
    {
        // Throws NullReferenceException when no resolver has been created yet.
        return sourceReference.Resolve(sourceDelegate);
    }
}

/// <summary>
/// Chooses between two fixed strings from the hour of the date.
/// </summary>
internal sealed class AmPmDateFormatPart : DateFormatBase
{
    private string amText;

    private string pmText;

    /// <summary>
    /// before becomes the morning text and after the afternoon text.
    /// </summary>
    internal AmPmDateFormatPart(FormatContext2 parent, int id, string pattern, string digits, string before, string after)
        : base(parent, id, pattern, digits)
    {
        amText = before;
        pmText = after;
    }

    protected override void AppendMeridiem(FormatContext context, DateTime date, double w, StringBuilder subSb)
    {
        // Hours 0 to 11 use amText and hours 12 to 23 use pmText, so 00:15 gives the morning text
        // and 12:30 the afternoon text.
        if (date.Hour < 12)
        {
            subSb.Append(amText);
        }
        else
        {
            subSb.Append(pmText);
        }
    }
}

/// <summary>
/// Writes one XML part with a root element that carries count attributes, followed by one
/// NextSibling element for each workbook string item; the element's contents depend on whether the
/// item is missing, formula-flagged or plain, and error-flagged items with phonetic runs also get a
/// phonetic block.
/// </summary>
internal sealed class WorksheetXmlWriter2 : PartWriterBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private readonly Aspose.Cells.Workbook workbook;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private readonly ExportContext7 context;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private readonly StylesPartWriter stylesWriter;

    internal WorksheetXmlWriter2(ExportContext7 parser, StylesPartWriter serializer)
    {
        workbook = parser.Workbook;
        context = parser;
        stylesWriter = serializer;
    }

    [SpecialName]
    internal override int ElementId()
    {
        return 52;
    }

    /// <summary>
    /// The interrupt monitor is checked before the loop and on each item; an interruption returns
    /// at once without writing end elements or flushing.
    /// </summary>
    internal override void WriteContent(XmlStreamWriter writer)
    {
        writer.WriteStandalone(true);
        writer.WriteSimpleElement("diffgram");
        writer.WriteEscapedAttribute("msdata", context.Namespaces.GetDefault());
        CellText default_style;
        int i;
        IItemCollection worksheets = workbook.Worksheets.StringItems;
        // PreviousSibling carries the collection's flags as a number, and DefaultStyleExtraCount
        // carries the item count that bounds the loop.
        writer.WriteEscapedAttribute("PreviousSibling", NumberFormatter.Format((long)worksheets.Flags()));
        RowData row;
        int defaultStyleExtraCount = worksheets.Index();
        writer.WriteEscapedAttribute("DefaultStyleExtraCount", EnumStringConverter.FormatInt(defaultStyleExtraCount));
        Aspose.Cells.AbstractInterruptMonitor monitor = workbook.InterruptMonitor;
        if (monitor.IsInterrupted())
        {
            return;
        }

        for (i = 0; i < defaultStyleExtraCount; i++)
        {
            if (monitor.CheckInterrupted((short)100))
            {
                return;
            }

            default_style = worksheets.GetItem(i);
            writer.WriteSimpleElement("NextSibling");
            // A missing item is written as a cr element whose text is the literal word Cells.
            if (default_style == null)
            {
                WriteElement(writer, "Cells");
            }
            else
            {
                // Formula-flagged items are written as rich-text runs; all other items are written
                // as plain text, truncated when CheckExcelRestriction is set.
                if (default_style.IsFormula())
                {
                    WriteElement(writer, (CellData2)(object)default_style, workbook);
                }
                else
                {
                    WriteElement(writer, default_style, context.Settings.CheckExcelRestriction);
                }

                // Error-flagged items that have phonetic runs also get the phonetic block after
                // their text.
                if (default_style.IsError())
                {
                    row = (RowData)(object)default_style;
                    if (row != null && row.PhoneticRuns.Count > 0)
                    {
                        WriteElement(writer, row, stylesWriter);
                    }
                }
            }

            writer.WriteFullEndElement();
        }

        writer.WriteFullEndElement();
        writer.WriteNewLineIfIndented();
        writer.Flush();
    }

    /// <summary>
    /// Writes each phonetic run as an OwnerIndex element, then a ws element with the style and
    /// optional placement. ColumnSpan holds the end position, so Start 2 with Length 3 gives 2 and
    /// 5.
    /// </summary>
    internal static void WriteElement(XmlStreamWriter writer, RowData data, StylesPartWriter serializer)
    {
        int i;
        CellRun run;
        for (i = 0; i < data.PhoneticRuns.Count; i++)
        {
            run = data.PhoneticRuns[i];
            writer.WriteSimpleElement("OwnerIndex");
            writer.WriteAttributeWithNamespace("StartColumn", null, EnumStringConverter.FormatInt(run.Start));
            writer.WriteAttributeWithNamespace("ColumnSpan", null, EnumStringConverter.FormatInt(run.Start + run.Length));
            WriteElement(writer, run.Text);
            writer.WriteFullEndElement();
        }

        writer.WriteSimpleElement("ws");
        int num2 = data.FontIndex;
        // The font index is remapped through the styles writer; an unmapped index falls back to
        // the last mapped position, Count minus one.
        if (serializer.Fonts.IndexMap.ContainsKey(num2))
        {
            num2 = (int)serializer.Fonts.IndexMap[num2];
        }
        else
        {
            num2 = serializer.Fonts.IndexMap.Count - 1;
        }

        writer.WriteAttributeWithNamespace("Style", null, EnumStringConverter.FormatInt(num2));
        // Position and Alignment appear only when they are not the defaults, and values not named
        // in the switches keep the text from the string table.
        if (data.GetPositionKind() != CellPositionKind.Default)
        {
            string text = StringTable.GetString(-301364575);
            switch (data.GetPositionKind())
            {
                case CellPositionKind.Left:
                    text = "Left";
                    break;
                case CellPositionKind.Right:
                    text = "Right";
                    break;
                case CellPositionKind.Center:
                    text = "Center";
                    break;
            }

            writer.WriteAttributeWithNamespace("Position", null, text);
        }

        if (data.GetAlignmentKind() != CellAlignmentKind.None)
        {
            string text2 = StringTable.GetString(-301159304);
            switch (data.GetAlignmentKind())
            {
                case CellAlignmentKind.Top:
                    text2 = "Top";
                    break;
                case CellAlignmentKind.Center:
                    text2 = "Center";
                    break;
                case CellAlignmentKind.Bottom:
                    text2 = "Bottom";
                    break;
            }

            writer.WriteAttributeWithNamespace("Alignment", null, text2);
        }

        writer.WriteFullEndElement();
    }

    internal static void WriteElement(XmlStreamWriter writer, CellText column, bool limitLen)
    {
        string text = column.Text;
        // Text longer than 32767 characters is cut to its first 32767 characters, but only when
        // limitLen is set.
        if (limitLen && text != null && text.Length > 32767)
        {
            text = text.Substring(0, 32767);
        }

        WriteElement(writer, text);
    }

    [BoolFlag(true)]
    internal static void WriteElement(XmlStreamWriter writer, string name)
    {
        // Null or empty text gives an empty cr element.
        writer.WriteSimpleElement("cr");
        if (name != null && !(name == string.Empty))
        {
            // Leading or trailing whitespace adds space="preserve", so XML readers keep that
            // whitespace.
            if (EnumStringConverter.HasSurroundingWhitespace(name))
            {
                writer.WriteAttributeWithNamespace("space", null, "preserve");
            }

            writer.WriteText(name);
        }

        writer.WriteFullEndElement();
    }

    [BoolFlag(true)]
    internal static void WriteElement(XmlStreamWriter writer, CellData2 cell, Aspose.Cells.Workbook wb)
    {
        // The formatting data is built once and stored on the cell, so later calls reuse it.
        if (cell.FormattingData == null)
        {
            cell.FormattingData = cell.BuildFormattingData(wb.Worksheets);
        }

        // A cell without runs is written as plain text.
        if (cell.GetRuns().Length == 0)
        {
            WriteElement(writer, cell.Text);
            return;
        }

        ArrayList arrayList = RichTextRun.Split(cell, null, wb);

        // Each run becomes a Cells element with an optional xz font block followed by its text in
        // a cr element.
        for (int i = 0; i < arrayList.Count; i++)
        {
            RichTextRun run = (RichTextRun)arrayList[i];
            writer.WriteSimpleElement("Cells");
            if (run.Font != null)
            {
                writer.WriteSimpleElement("xz");
                StylesPartWriter.WriteFont(run.Font, writer, "Text");
                writer.WriteFullEndElement();
            }

            WriteElement(writer, run.Text);
            writer.WriteFullEndElement();
        }
    }
}
