/*
 * Builds a raster image in memory for a device. SetPosition derives the scale, column count and
 * row count from the device, writes a BitmapFile header into a MemoryStream, and clears a seed
 * row. EncodeRows and WriteRow then copy or decode rows into that stream through the helper chosen
 * by CompressionKind, and shift the device by Scale for each batch of rows. BytesWritten, which
 * includes the header, is the shared counter that every row limit is checked against, and writing
 * stops once Rows rows are in. Finish flushes queued plane rows, rebuilds the image cut down to
 * the rows and widest sample actually written, and returns its bytes.
 */
using System;

internal class RasterEncoder : IStreamState
{
    protected internal IShape Device;
    /// <summary>
    /// Defaults to 75. SetStatus keeps Scale in step with it, but SetMiterLimit and ComputeScales
    /// can replace Scale on their own.
    /// </summary>
    protected internal int Dpi = 75;
    protected internal float Scale;
    protected internal float Margin;
    /// <summary>
    /// -1 means unset: SetPosition then derives Columns from the device's horizontal offset and
    /// sets AutoColumns, so Finish may narrow it to the widest sample seen.
    /// </summary>
    protected internal int Columns = -1;
    protected internal int RowBytes;
    /// <summary>
    /// -1 means unset: SetPosition then derives Rows from the device's vertical offset, going
    /// through SetWidth so the page clamp applies.
    /// </summary>
    protected internal int Rows = -1;
    protected internal bool AutoColumns;
    /// <summary>
    /// Largest sample length passed to UpdateMaxSampleLength since the last SetPosition;
    /// CompactOutput uses it to narrow auto-derived columns.
    /// </summary>
    protected internal int MaxSampleLength;
    protected internal CompressionKind Encoding;
    /// <summary>
    /// Counts header bytes plus row bytes written. ComputeRemainingRows and GetCapacity subtract
    /// Codec.GetColorCount() from it before turning it into rows.
    /// </summary>
    protected internal int BytesWritten;
    protected internal int LineWidth;
    /// <summary>
    /// -1 means not given. ComputeScales stores the device's horizontal offset here when Columns is
    /// known, so later calls treat it as given.
    /// </summary>
    protected internal float ScaleX = -1;
    protected internal float ScaleY = -1;
    /// <summary>
    /// SetRotation accepts only 0 or 3. A value of 3 on a landscape path makes ComputePrefixLength
    /// start from 270.
    /// </summary>
    protected internal int Orientation = 3;
    protected internal System.Drawing.PointF Origin;
    protected internal byte[] RowBuffer;
    protected internal int PrefixLength;
    protected internal byte[] Output;
    internal BinaryWriterWrapper OutputStream;
    protected internal DataFormat Format;
    internal BitmapFile Codec;
    internal ColorState2 ImageSettings;
    /// <summary>
    /// Plane rows queued through SetTag and written by FlushPendingRows: a single row as it is,
    /// several interleaved by CombinePendingRows.
    /// </summary>
    private System.Collections.Generic.List<RasterEncoder2.PendingRow> PendingRows;
    public RasterEncoder(IShape a)
    {
        // Initialize runs before Device is assigned; it touches only Scale, Encoding and the
        // settings and row objects, not the device.
        Initialize();
        Device = a;
    }
    private void Initialize()
    {
        Scale = PageGeometry.SeventyTwoOverCount(Dpi);
        Encoding = CompressionKind.UNENCODED;
        ImageSettings = new ColorState2(1);
        PendingRows = new System.Collections.Generic.List<RasterEncoder2.PendingRow>();
    }
    public virtual IShape GetDevice()
    {
        return Device;
    }

    public virtual void SetDevice(IShape a)
    {
        Device = a;
    }
    public virtual int GetStatus()
    {
        return Dpi;
    }
    public virtual void SetStatus(int a)
    {
        // Changing the resolution resets Scale from it, discarding any scale ComputeScales chose
        // earlier.
        Dpi = a;
        Scale = PageGeometry.SeventyTwoOverCount(a);
    }
    public virtual int GetHeight()
    {
        return Columns;
    }
    public virtual void SetHeight(int a)
    {
        Columns = a;
    }
    public virtual int GetRowBytes()
    {
        return RowBytes;
    }
    public virtual int GetWidth()
    {
        return Rows;
    }
    public virtual void SetWidth(int a)
    {
        Rows = a;
        // When no Origin was set, the device size is used as the origin for the clamp below.
        System.Drawing.PointF b = Origin;
        if (b.IsEmpty)
        {
            b = Device.GetSize();
        }
        // Clamps Rows against the space left below the origin.
        if ((a * Scale) > (Device.GetPath().GetPageHeight() - b.Y))
        {
            // For example, with Scale 1, a page height of 792 and an origin Y of 92, a request for
            // 800 rows becomes 700.
            a = (int)((Device.GetPath().GetPageHeight() - b.Y) / Scale);
            Rows = a;
        }
    }

    public virtual float GetScaleX()
    {
        return ScaleX;
    }
    public virtual void SetScaleX(float a)
    {
        ScaleX = a;
    }
    public virtual float GetScaleY()
    {
        return ScaleY;
    }
    public virtual void SetScaleY(float a)
    {
        ScaleY = a;
    }
    public virtual int GetRotation()
    {
        return Orientation;
    }
    public virtual void SetRotation(int a)
    {
        // Any other value is ignored and the previous orientation is kept.
        if (a == 0 || a == 3)
        {
            Orientation = a;
        }
    }
    public virtual int GetAlpha()
    {
        return (int)Encoding;
    }
    public virtual void SetAlpha(int a)
    {
        Encoding = (CompressionKind)a;
    }
    public virtual int GetFlags()
    {
        return BytesWritten;
    }
    public virtual int GetMode()
    {
        return MaxSampleLength;
    }
    public virtual void UpdateMaxSampleLength(int a)
    {
        // Keeps the largest value seen; only SetPosition resets it.
        MaxSampleLength = System.Math.Max(MaxSampleLength, a);
    }
    public virtual int GetLineWidth()
    {
        return LineWidth;
    }
    public virtual int GetDepth()
    {
        return PrefixLength;
    }
    public virtual byte[] GetBuffer()
    {
        return RowBuffer;
    }
    public virtual void SetBuffer(byte[] a)
    {
        RowBuffer = a;
    }
    public virtual System.Drawing.PointF GetOffset()
    {
        return Origin;
    }
    public virtual void SetOffset(System.Drawing.PointF a)
    {
        Origin = a;
    }

    public void SetClip(LayoutCode a)
    {
        // A value of -10 or less leaves that setting unchanged. SetPosition goes last because it
        // starts the raster with the orientation, Rows and Columns just applied.
        if (a.GetFraction() > -10)
        {
            SetRotation(a.GetFraction());
        }
        if (a.GetTenths() > -10)
        {
            SetWidth(a.GetTenths());
        }
        if (a.GetSeconds() > -10)
        {
            SetHeight(a.GetSeconds());
        }
        if (a.GetAlignment() > -10)
        {
            SetPosition(a.GetAlignment());
        }
    }
    public virtual BitmapFile GetMatrix()
    {
        return Codec;
    }
    public virtual void SetHeader(BitmapFile a)
    {
        Codec = a;
    }
    public virtual float GetMiterLimit()
    {
        return Scale;
    }
    public virtual void SetMiterLimit(float a)
    {
        Scale = a;
    }
    internal virtual ColorState2 GetImageSettings()
    {
        return ImageSettings;
    }
    internal virtual void SetImageSettings(ColorState2 a)
    {
        ImageSettings = a;
    }
    protected int ComputeRemainingRows()
    {
        // Rows done are the bytes past Codec.GetColorCount() divided by GetBitsPerSample() *
        // Columns / 8. For example, 250 such bytes at 1 bit and 80 columns make 25 rows, so with
        // Rows 100 the result is 75.
        int val = (BytesWritten - Codec.GetColorCount()) / (GetBitsPerSample() * Columns / 8);
        return Rows - val;
    }
    protected bool IsExhausted()
    {
        return ComputeRemainingRows() < 1;
    }
    internal virtual BinaryWriterWrapper GetOutputStream()
    {
        return OutputStream;
    }
    public virtual void WriteRow(byte[] a, int b, bool c)
    {
        EncodeRows(a, 0, b, Encoding, c);
    }
    public virtual int EncodeRows(byte[] a, int b, int c, CompressionKind d, bool e)
    {
        // Once every row has been written, nothing is encoded and -1 is returned.
        if (IsExhausted())
        {
            return -1;
        }
        int val = 0;
        try
        {
            // A count of 0, or a count of 1 with a compression value above 0, repeats the seed row
            // once instead of decoding; the seed row is zeroed first only when both values are 0.
            if (c == 0 || (c == 1 && d > 0))
            {
                if (c == 0 && d == 0)
                {
                    ResetRowBuffer();
                }
                // GetPosition already adds its bytes to BytesWritten, which is why this path
                // returns before the += below.
                val = GetPosition();
                SetCapacity(val / RowBytes);
                return val;
            }
            switch (d)
            {

                case CompressionKind.UNENCODED:
                    val = BufferFiller.FillBufferRange(this, a, b, c, OutputStream);
                    break;
                case CompressionKind.RUN_LENGTH:
                    val = RunLengthCodec.Compress(this, a, b, c, OutputStream);
                    break;
                case CompressionKind.TIFF:
                    val = PackBitsDecoder.Decompress(this, a, b, c, OutputStream);
                    break;
                case CompressionKind.DELTA_ROW:
                    val = LzDecoder.Decode(this, a, b, c, OutputStream);
                    break;
                case CompressionKind.EMPTY_ROW:
                    // Writes c all-zero rows, clamped to the rows still left.
                    val = GetChecksum(c);
                    break;
                case CompressionKind.ADAPTIVE:
                    ResetRowBuffer();
                    // Data shorter than 3 bytes gives one blank row. Otherwise the chunk decoder
                    // writes the rows and val stays 0 unless the flush below replaces it.
                    if (a.Length < 3)
                    {
                        val = GetChecksum(1);
                    }
                    else
                    {
                        ChunkDecoder.DecodeChunks(this, a, c, OutputStream, e);
                    }
                    break;
                case CompressionKind.DUPLICATE_ROW:
                    val = WriteDuplicateRows(c);
                    break;
                case CompressionKind.PCL6_UNENCODED:
                    val = Pcl6UnencodedCodec.Write(this, a, b, c, OutputStream);
                    break;
                case CompressionKind.PCL6_RUN_LENGTH:
                    val = RleDecoder.DecodeRle(this, a, c, OutputStream, e);
                    break;
                case CompressionKind.PCL6_DELTA_ROW:
                    // val is not set here, so these rows add nothing to BytesWritten unless the
                    // flush below replaces val.
                    RowDecoder.DecodeRows(this, a, c, OutputStream, e);
                    break;
                default:
                    // Unknown compression kinds write and count nothing; the seed row is only
                    // cleared.
                    val = 0;
                    ResetRowBuffer();
                    break;
            }
            // When e is set, queued plane rows are flushed, their byte count replaces val, and the
            // device is shifted by that many rows.
            if (e && PendingRows.Count > 0)
            {
                val = FlushPendingRows();
                SetCapacity(val / RowBytes);
            }
            BytesWritten += val;
        }
        catch (System.Exception exc)
        {

            // Logs the arguments to the console, then rethrows as a SystemException that keeps the
            // original as its inner exception.
            System.Console.Out.WriteLine("Data compression method               :" + d);
            System.Console.Out.WriteLine("Compression method                    :" + c);
            System.Console.Out.WriteLine("Amount of compressed data             :" + b);
            System.Console.Out.WriteLine("Adobe PDF processing error. Saves the job to file \"rip-debug.arf\".");
            SaveDebugData(a);
            throw new System.SystemException(exc.Message, exc);
        }

        return val;
    }

    public virtual int GetPosition()
    {
        // Repeats the seed row once and counts it, so callers must not add the returned bytes to
        // BytesWritten again.
        int val = WriteDuplicateRows(1);
        BytesWritten += val;
        return val;
    }
    public virtual void SetPosition(int a)
    {
        LineWidth = a;
        // ComputePrefixLength adds to PrefixLength, so it is zeroed first.
        PrefixLength = 0;
        ComputePrefixLength();
        TextPositioner.PositionOffsetText(this, a);
        BytesWritten = 0;
        AutoColumns = false;
        MaxSampleLength = 0;
        try
        {
            // Scale is recomputed from ScaleX and ScaleY only when the argument is above 1.
            // Otherwise the existing Scale, from Dpi or SetMiterLimit, converts device offsets
            // into columns and rows.
            if (a > 1)
            {
                ComputeScales();
            }
            if (Columns == -1)
            {
                SetHeight((int)(PageGeometry.ComputeHorizontalOffset(Device, this) / Scale));
                AutoColumns = true;
            }
            // Must follow the Columns default, because it rounds Columns up to whole bytes and
            // fixes the RowBytes used by every row write.
            NormalizeRowBytes();
            if (Rows == -1)
            {
                SetWidth((int)(PageGeometry.ComputeVerticalOffset(Device, this) / Scale));
            }
            // With zero columns or zero rows, no codec, stream or new row buffer is created.
            if (Columns != 0 && Rows != 0)
            {
                CreateCodec();
                // The stream is pre-sized to the codec's total size, and the header bytes written
                // into it are counted in BytesWritten.
                OutputStream = new BinaryWriterWrapper(new System.IO.MemoryStream(Codec.GetTotalSize()));
                BytesWritten += Codec.WriteTo(OutputStream);
                ResetRowBuffer();
                PendingRows = new System.Collections.Generic.List<RasterEncoder2.PendingRow>(Codec.GetPlanes());
            }
        }
        catch (System.Exception exc)
        {
            throw new System.SystemException(exc.Message, exc);
        }
    }

    public virtual byte[] ToArray2()
    {
        // Finishes with the row buffer released, then sets Encoding and LineWidth back to 0.
        byte[] ret = Finish(true);
        Encoding = 0;
        LineWidth = 0;
        return ret;
    }
    public virtual byte[] Finish(bool a, bool b)
    {
        // Both arguments are ignored, and the call behaves as Finish(true).
        return Finish(true);
    }
    public virtual byte[] Finish(bool a)
    {
        // Flushes when fewer rows than the codec's plane count are queued. That includes an empty
        // queue, in which case nothing is written and the queue is just cleared.
        if (PendingRows != null && Codec != null && PendingRows.Count < Codec.GetPlanes())
        {
            try
            {
                int val = FlushPendingRows();
                SetCapacity(val / RowBytes);
            }
            catch (System.IO.IOException exc)
            {
                throw new System.SystemException(exc.Message, exc);
            }
        }
        // Runs before the stream is read, so Output holds the rebuilt image cut to the rows
        // actually written.
        CompactOutput();
        if (a)
        {
            RowBuffer = null;
        }
        if (OutputStream != null)
        {
            // The stream's bytes become Output, and the stream is dropped before the text
            // positioners run.
            Output = ((System.IO.MemoryStream)OutputStream.BaseStream).ToArray();
            OutputStream = null;
            TextPositioner.PositionFlippedText(this);
            TextPositioner.PositionRotatedText(this);
        }
        return Output;
    }

    internal virtual void NormalizeRowBytes()
    {
        // Rounds the row up to whole bytes and widens Columns to fill it. For example, 100 columns
        // at 1 bit per sample outside RGB give 12 bytes, which hold only 96 columns, so RowBytes
        // becomes 13 and Columns 104. RGB uses a step of 1.
        int pixelstepBytes = 1;
        if (!GetColorMode().Equals(ColorType2.RGB))
        {
            pixelstepBytes = GetBitsPerSample();
        }
        RowBytes = ((pixelstepBytes * Columns / 8));
        if ((RowBytes * 8 / pixelstepBytes) < Columns)
        {
            RowBytes += 1;
        }
        Columns = (RowBytes * 8 / pixelstepBytes);
    }
    public int GetSize()
    {
        return RowBytes;
    }
    public virtual int GetTag(int a)
    {
        int val = GetChecksum(a);
        BytesWritten += val;
        return val;
    }

    protected internal virtual void ComputePrefixLength()
    {
        // 270 is set only for orientation 3 on a landscape path; the device Z order is always
        // added on top.
        if (Orientation == 3 && Device.GetPath().IsLandscape())
        {
            PrefixLength = 270;
        }
        PrefixLength += Device.GetZOrder();
    }
    public DataFormat GetFormat()
    {
        return Format;
    }

    public virtual void SetTag(object a)
    {
        // The argument must be a RasterEncoder2.PendingRow; any other type fails the cast.
        PendingRows.Add((RasterEncoder2.PendingRow)a);
    }

    public System.Collections.Generic.IList<RasterEncoder2.PendingRow> GetPendingRows()
    {
        return PendingRows;
    }
    public virtual int GetCapacity()
    {
        // Rows written so far, found by dividing by RowBytes, unlike ComputeRemainingRows, which
        // divides by bits per sample times Columns.
        return (BytesWritten - Codec.GetColorCount()) / RowBytes;
    }
    protected internal virtual void CreateCodec()
    {
        Codec = new BitmapFile();
        // Rows and Columns must be final before this call. ComputeSizes runs last because
        // GetTotalSize, used to size the stream, depends on it.
        Codec.SetHeight(Rows);
        Codec.SetWidth(Columns);
        Codec.SetXPixelsPerMeter(Dpi);
        Codec.SetYPixelsPerMeter(Dpi);
        if (ImageSettings.GetEmitter() != null)
        {
            Codec.SetColorTable(ImageSettings.GetEmitter());
            Codec.SetBytesPerRow(ImageSettings.GetEmitter().GetBytesPerRow());
        }
        // RGB uses the bits per sample as its plane count, RGB separation uses 3, and any other
        // mode uses 1.
        if (GetColorMode().Equals(ColorType2.RGB))
        {
            Codec.SetPlanes(GetBitsPerSample());
        }
        else if (GetColorMode().Equals(ColorType2.RGB_SEPARATION))
        {
            Codec.SetPlanes(3);
        }
        else
        {
            Codec.SetPlanes(1);
        }
        Codec.SetReserved(Codec.GetColorTable().GetData().Length);
        Codec.ComputeSizes();
    }
    private void ResetRowBuffer()
    {
        // Allocates a fresh zeroed seed row of RowBytes, so a RowBytes change made in
        // NormalizeRowBytes takes effect here.
        RowBuffer = new byte[RowBytes];
        ArrayHelper2.Fill(RowBuffer, 0, RowBytes, (byte)0);
    }
    public void SetCapacity(int a)
    {
        // Shifts the device by a rows times Scale; callers pass bytes written divided by RowBytes.
        PageGeometry.ShiftItemByMargin(Device, a * Scale);
    }
    /// <summary>
    /// Writes a all-zero rows, clamped to the rows left, and zeroes the seed row too, so later
    /// duplicate rows are blank. For example, with 3 rows left, an a of 5 writes 3 rows and returns
    /// 3 * RowBytes. Returns 0 once exhausted, and does not add to BytesWritten.
    /// </summary>
    public virtual int GetChecksum(int a)
    {
        if (IsExhausted())
        {
            return 0;
        }
        int val = ComputeRemainingRows();
        if (a > val)
        {
            a = val;
        }
        ArrayHelper2.Fill(RowBuffer, 0, RowBuffer.Length, (byte)0);
        try
        {
            for (int i = 0; i < a; i++)
            {
                OutputStream.Write(RowBuffer, 0, RowBytes);
            }
        }
        catch (System.IO.IOException exc)
        {
            throw new System.SystemException(exc.Message, exc);
        }
        return RowBytes * a;
    }
    /// <summary>
    /// Uses the same clamp as GetChecksum but repeats the seed row as it stands instead of clearing
    /// it.
    /// </summary>
    private int WriteDuplicateRows(int a)
    {
        int val;
        if (IsExhausted())
        {
            return 0;
        }
        int valASv = ComputeRemainingRows();
        if (a > valASv)
        {
            a = valASv;
        }
        try
        {
            for (val = 0; val < a; val++)
            {
                OutputStream.Write(RowBuffer, 0, RowBytes);
            }
        }
        catch (System.IO.IOException exc)
        {
            throw new System.SystemException(exc.Message, exc);
        }

        return a * RowBytes;
    }
    private static void SaveDebugData(byte[] a)
    {
    }
    private void CompactOutput()
    {
        // With no codec, or nothing written past Codec.GetColorCount(), all sizes become 0 and
        // Output is left unchanged.
        if (Codec == null || BytesWritten == Codec.GetColorCount())
        {
            Columns = 0;
            Rows = 0;
            RowBytes = 0;
            return;
        }
        int i, pixelstepBytes, linebytes;
        int remainingLines = ComputeRemainingRows();
        int oldRowBytes = RowBytes;
        // Shrinks Rows to the rows written; for example, Rows 100 with 40 left becomes 60.
        SetWidth(Rows - remainingLines);
        linebytes = 1;
        if (!GetColorMode().Equals(ColorType2.RGB))
        {
            linebytes = GetBitsPerSample();
        }
        if (AutoColumns)
        {
            // Auto-derived columns narrow to the widest sample: a MaxSampleLength of 30 with a
            // step of 1 gives 240 columns and 30 row bytes.
            SetHeight(8 * MaxSampleLength / linebytes);
            NormalizeRowBytes();
        }
        try
        {
            if (OutputStream != null)
            {
                // The old bytes are taken before the stream is replaced, since the rows are copied
                // out of them.
                Output = ((System.IO.MemoryStream)OutputStream.BaseStream).ToArray();
            }
            BytesWritten = 0;
            CreateCodec();
            // The rebuilt image has one plane, whatever CreateCodec chose.
            Codec.SetPlanes(1);
            OutputStream = new BinaryWriterWrapper(new System.IO.MemoryStream(Codec.GetTotalSize()));
            BytesWritten += Codec.WriteTo(OutputStream);
            pixelstepBytes = 1;
            if (GetColorMode().Equals(ColorType2.RGB))
            {
                pixelstepBytes = GetBitsPerSample();
            }
            i = 0;
            for (; i < Rows; i++)
            {
                // Each row is read at the old row stride, past Codec.GetColorCount(). The step
                // here is the bits per sample for RGB and 1 otherwise.
                OutputStream.Write(Output, Codec.GetColorCount() + (i * oldRowBytes * pixelstepBytes), RowBytes * pixelstepBytes);
                BytesWritten += RowBytes;
            }
        }
        catch (System.Exception exc)
        {
            throw new System.SystemException(exc.Message, exc);
        }
    }

    private int FlushPendingRows()
    {
        int val = 0;
        // A single queued row is written unchanged and several are interleaved. The queue is
        // cleared either way, even when it was empty.
        if (PendingRows.Count > 0)
        {
            if (PendingRows.Count == 1)
            {
                byte[] data = PendingRows[0].GetData();
                OutputStream.Write(data, 0, data.Length);
                val = data.Length;
            }
            else
            {
                val = CombinePendingRows();
            }
        }
        PendingRows.Clear();
        return val;
    }
    public virtual int CombinePendingRows()
    {
        System.Text.StringBuilder stringBuilder;
        int num;
        int i;
        int j;
        byte[] result;
        byte[] buffer;
        bool num2 = false;
        num = 0;
        while (num < PendingRows.Count)
        {
            byte[] data = PendingRows[num].GetData();
            // Each row's bytes are expanded to bits and stored back in its PendingRow, so the rows
            // are changed even if the width check below throws.
            data = BitPacking.BytesToBits(data);
            PendingRows[num].SetData(data);
            // The expanded length divided by 8 must equal RowBytes for every row.
            if (data.Length / 8 != RowBytes)
            {
                num2 = true;
            }
            num++;
        }
        if (num2)
        {
            stringBuilder = new System.Text.StringBuilder("Jbig2.writeDataBlock(): passed data doesn't have uniform width: ");
            for (i = 0; i < PendingRows.Count; i++)
            {
                stringBuilder.Append(" row[");
                stringBuilder.Append(i);
                stringBuilder.Append("] width=");
                stringBuilder.Append(PendingRows[i].GetData().Length / 8);
                stringBuilder.Append(",");
            }
            stringBuilder.Append(" expected=");
            stringBuilder.Append(RowBytes);
            throw new System.SystemException(stringBuilder.ToString());
        }
        // Interleaves bit i of each row: with 3 rows, result holds column 0 of rows 0, 1 and 2,
        // then column 1, and so on, for Columns bits.
        result = new byte[Columns * PendingRows.Count];
        for (i = 0; i < Columns; i++)
        {
            for (j = 0; j < PendingRows.Count; j++)
            {
                result[(i * PendingRows.Count) + j] = PendingRows[j].GetData()[i];
            }
        }
        buffer = BitPacking.PackBits(result, result.Length, 1);
        OutputStream.Write(buffer, 0, buffer.Length);
        // Returns the written byte count divided by the number of queued rows.
        return buffer.Length / PendingRows.Count;
    }

    internal BinaryWriterWrapper OpenOutput()
    {
        return OutputStream;
    }
    protected void ComputeScales()
    {
        float hdivider;
        float vdivider;
        // For each axis: with no given scale and no size, the divider is 1; with a size but no
        // scale, the scale becomes the device offset; otherwise the divider is the size or device
        // offset over the given scale. For example, 600 columns over an offset of 300 give 2, and
        // with Rows unset Scale becomes the smaller value, 1.
        if (ScaleX == -1)
        {
            if (Columns == -1)
            {
                hdivider = 1.0f;
            }
            else
            {
                // ScaleX is stored here, so a later SetPosition treats it as given.
                ScaleX = PageGeometry.ComputeHorizontalOffset(Device, this);
                hdivider = Columns / ScaleX;
            }
        }
        else
        {
            if (Columns == -1)
            {
                hdivider = PageGeometry.ComputeHorizontalOffset(Device, this) / ScaleX;
            }
            else
            {
                hdivider = Columns / ScaleX;
            }
        }
        if (ScaleY == -1)
        {
            if (Rows == -1)
            {
                vdivider = 1.0f;
            }
            else
            {
                ScaleY = PageGeometry.ComputeVerticalOffset(Device, this);
                vdivider = Rows / ScaleY;
            }
        }
        else
        {
            if (Rows == -1)
            {
                vdivider = PageGeometry.ComputeVerticalOffset(Device, this) / ScaleY;
            }
            else
            {
                vdivider = Rows / ScaleY;
            }
        }
        ApplyScale(hdivider, vdivider);
    }

    protected internal virtual void ApplyScale(float a, float b)
    {
        // Scale becomes the smaller of the two dividers.
        Scale = System.Math.Min(a, b);
    }
    protected internal virtual ColorType2 GetColorMode()
    {
        return ImageSettings.GetColorType();
    }
    protected internal virtual int GetBitsPerSample()
    {
        return ImageSettings.GetPhase();
    }
    public float GetMargin()
    {
        return Margin;
    }
    public virtual int GetLimit()
    {
        return GetCapacity();
    }
}
