/*
 * Builds an in-memory bitmap out of raster rows. BeginRaster sizes the raster from explicit
 * dimensions or from dimensions derived from the owner, writes a header into a MemoryStream-backed
 * DecodeContext and clears a one-row pixel buffer. EncodeRows then passes each block of row data
 * to the codec for its encoding, or writes blank or repeated rows itself. bytesWritten counts the
 * stream length, header included, and rows stop at rasterHeight. GetBytes or GetData finish by
 * trimming the bitmap to the rows actually written and returning the stream's bytes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

internal class RasterEncoder : IImageData
{
    /// <summary>
    /// Also returned by GetWidth; changing it through SetWidth recomputes scale from it.
    /// </summary>
    protected internal int resolution = 75;
    protected internal IGraphicsState2 Owner;
    protected internal float scale;
    protected internal float resolutionY;
    /// <summary>
    /// -1 means unset, in which case BeginRaster derives the width from the owner and marks
    /// widthComputed.
    /// </summary>
    protected internal int rasterWidth = -1;
    protected internal int bytesPerRow;
    protected internal int rasterHeight = -1;
    /// <summary>
    /// -1 means unset; ApplyScale then fills these from the owner's offsets and keeps them.
    /// </summary>
    protected internal float scaleX = -1f;
    protected internal float scaleY = -1f;
    /// <summary>
    /// When true, TrimToWrittenRows replaces the width with one derived from MaxPixelCount.
    /// </summary>
    protected internal bool widthComputed;
    /// <summary>
    /// Largest value passed to UpdateMaxPixelCount, used as a byte count: TrimToWrittenRows turns
    /// it into a width as 8 * MaxPixelCount / bitsPerPixel.
    /// </summary>
    protected internal int MaxPixelCount;
    protected internal int mode = 3;
    protected internal RasterEncoding encoding;
    /// <summary>
    /// Counts every byte in the output stream, header included, so row counts subtract the header
    /// size first.
    /// </summary>
    protected internal int bytesWritten;
    protected internal int lineCount;
    protected internal PointF origin;
    protected internal byte[] pixels;
    protected internal int Offset;
    protected internal byte[] data;
    internal DecodeContext output;
    protected internal ColorMap2 metadata;
    internal BmpDecoder bitmap;
    internal ColorProfile settings;
    /// <summary>
    /// Rows gathered per plane through AddRow until the last plane arrives or GetBytes flushes
    /// them.
    /// </summary>
    private List<RasterEncoder2.EncodedRow> scanRows;

    public RasterEncoder(IGraphicsState2 owner)
    {
        Initialize();
        Owner = owner;
    }

    private void Initialize()
    {
        scale = LayoutMath.PointsPerCount(resolution);
        encoding = RasterEncoding.UNENCODED;
        settings = new ColorProfile(1);
        scanRows = new List<RasterEncoder2.EncodedRow>();
    }

    public virtual IGraphicsState2 GetFormat() => Owner;

    public virtual void set_Owner(IGraphicsState2 owner) => Owner = owner;

    public virtual int GetWidth() => resolution;

    public virtual void SetWidth(int value)
    {
        resolution = value;
        scale = LayoutMath.PointsPerCount(value);
    }

    public virtual int GetHeight() => rasterWidth;

    public virtual void SetHeight(int value) => rasterWidth = value;

    public virtual int get_BytesPerRow() => bytesPerRow;

    public virtual int get_Height() => rasterHeight;

    /// <summary>
    /// Clamps the height so the raster ends at the clip bottom, measured from the origin or, if the
    /// origin is empty, from the owner's translation. For example, with scale 1, clip bottom 500
    /// and Y 100, a value of 600 becomes 400.
    /// </summary>
    public virtual void set_Height(int value)
    {
        rasterHeight = value;
        PointF position = origin;
        if (position.IsEmpty)
        {
            position = Owner.GetTranslation();
        }

        if ((double)(value * scale) > (double)(Owner.GetClip().GetBottom() - position.Y))
        {
            value = (int)((Owner.GetClip().GetBottom() - position.Y) / scale);
            rasterHeight = value;
        }
    }

    public virtual float get_ScaleX() => scaleX;

    public virtual void set_ScaleX(float value) => scaleX = value;

    public virtual float get_ScaleY() => scaleY;

    public virtual void set_ScaleY(float value) => scaleY = value;

    public virtual int get_Mode() => mode;

    public virtual void set_Mode(int value)
    {
        // Any other value is ignored and the current mode stays.
        if (value == 0 || value == 3)
        {
            mode = value;
        }
    }

    public virtual int get_Encoding() => (int)encoding;

    public virtual void set_Encoding(int value) => encoding = (RasterEncoding)value;

    public virtual int get_BytesWritten() => bytesWritten;

    public virtual int GetMaxPixelCount() => MaxPixelCount;

    public virtual void UpdateMaxPixelCount(int value) => MaxPixelCount = Math.Max(MaxPixelCount, value);

    public virtual int get_LineCount() => lineCount;

    public virtual int GetOffset() => Offset;

    public virtual byte[] GetPixels() => pixels;

    public virtual void SetPixels(byte[] value) => pixels = value;

    public virtual PointF GetOrigin() => origin;

    public virtual void SetOrigin(PointF value) => origin = value;

    /// <summary>
    /// Values of -10 or less mean "not given". Height and width are applied before BeginRaster so
    /// that BeginRaster uses them instead of deriving them.
    /// </summary>
    public void SetPalette(SpanTag tag)
    {
        if (tag.GetFrameCount() > -10)
        {
            set_Mode(tag.GetFrameCount());
        }

        if (tag.GetTickCount() > -10)
        {
            set_Height(tag.GetTickCount());
        }

        if (tag.GetSecondCount() > -10)
        {
            SetHeight(tag.GetSecondCount());
        }

        if (tag.GetAttrValue() > -10)
        {
            BeginRaster(tag.GetAttrValue());
        }
    }

    public virtual BmpDecoder GetResolution() => bitmap;

    public virtual void SetResolution(BmpDecoder value) => bitmap = value;

    public virtual float GetScale() => scale;

    public virtual void SetScale(float value) => scale = value;

    internal virtual ColorProfile get_Settings() => settings;

    internal virtual void set_Settings(ColorProfile value) => settings = value;

    /// <summary>
    /// Rows still allowed after the header. For example, with height 100, 1 bit per pixel, width 80
    /// (10 bytes a row) and 250 data bytes written, 25 rows are done and 75 remain.
    /// </summary>
    protected int GetRemainingLines() => rasterHeight - (bytesWritten - bitmap.GetHeaderSize()) / (GetBitsPerPixel() * rasterWidth / 8);

    protected bool IsFull() => GetRemainingLines() < 1;

    internal virtual DecodeContext get_Output() => output;

    public virtual void Encode(byte[] source, int count, bool lastPlane) => EncodeRows(source, 0, count, encoding, lastPlane);

    public virtual int EncodeRows(byte[] source, int offset, int count, RasterEncoding sourceEncoding, bool lastPlane)
    {
        // A full raster rejects the block with -1 and writes nothing.
        if (IsFull())
        {
            return -1;
        }

        int written = 0;
        try
        {
            // With no data, or a single byte under an encoding whose value is not 0, the current
            // pixel row is repeated once; an empty block under encoding 0 first clears the row, so
            // a blank row is written.
            if (count == 0 || (count == 1 && (int)sourceEncoding > 0))
            {
                if (count == 0 && (int)sourceEncoding == 0)
                {
                    ResetPixels();
                }

                // WriteDuplicateRow already adds to bytesWritten, which is why this path returns
                // before the addition below.
                written = WriteDuplicateRow();
                // Moves the owner's position down by the rows just written.
                SeekToRow(written / bytesPerRow);
                return written;
            }

            switch (sourceEncoding)
            {
            case RasterEncoding.UNENCODED:
                written = UnencodedCodec.Decode(this, source, offset, count, output);
                break;
            case RasterEncoding.RUN_LENGTH:
                written = RunLengthUnpacker.UnpackRunLengthBlock(this, source, offset, count, output);
                break;
            case RasterEncoding.TIFF:
                written = TiffCodec.Decode(this, source, offset, count, output);
                break;
            case RasterEncoding.DELTA_ROW:
                written = BufferDecoder.UnpackRange(this, source, offset, count, output);
                break;
            case RasterEncoding.EMPTY_ROW:
                written = WriteBlankRows(count);
                break;
            // Inputs shorter than 3 bytes produce one blank row. Otherwise ReadChunks's result is
            // not kept, so written stays 0 unless the scan rows are flushed below.
            case RasterEncoding.ADAPTIVE:
                ResetPixels();
                if (source.Length < 3)
                {
                    written = WriteBlankRows(1);
                }
                else
                {
                    ChunkedStreamReader.ReadChunks(this, source, count, output, lastPlane);
                }

                break;
            case RasterEncoding.DUPLICATE_ROW:
                written = WriteDuplicateRows(count);
                break;
            case RasterEncoding.PCL6_UNENCODED:
                written = Pcl6UnencodedCodec.Decode(this, source, offset, count, output);
                break;
            case RasterEncoding.PCL6_RUN_LENGTH:
                written = Pcl6RunLengthCodec.Decode(this, source, count, output, lastPlane);
                break;
            case RasterEncoding.PCL6_DELTA_ROW:
                // The return value is not captured here either; output from this path is counted
                // only through the scan-row flush.
                RowDecoder.DecodeRows(this, source, count, output, lastPlane);
                break;
            case RasterEncoding.JPEG:
            default:
                // Data in this form is neither drawn nor counted; the pixel row is only
                // cleared.
                written = 0;
                ResetPixels();
                break;
            }

            // Once the last plane of a row has arrived, the gathered planes replace this block's
            // count with the bytes they produce.
            if (lastPlane && scanRows.Count > 0)
            {
                written = FlushScanRows();
                SeekToRow(written / bytesPerRow);
            }

            bytesWritten += written;
        }
        catch (Exception ex)
        {
            Console.Out.WriteLine(StringTable5.Lookup(-844193035) + sourceEncoding);
            Console.Out.WriteLine(StringTable5.Lookup(-844193141) + count);
            Console.Out.WriteLine(StringTable5.Lookup(-844193128) + offset);
            Console.Out.WriteLine(StringTable5.Lookup(-844193111));
            DumpData(source);
            throw new SystemException(ex.Message, ex);
        }

        return written;
    }

    public virtual int WriteDuplicateRow()
    {
        int written = WriteDuplicateRows(1);
        bytesWritten += written;
        return written;
    }

    /// <summary>
    /// Starts a new raster. The counters and Offset must be reset before ComputeOffset, because
    /// ComputeOffset adds the rotation to the existing Offset.
    /// </summary>
    public virtual void BeginRaster(int lines)
    {
        lineCount = lines;
        Offset = 0;
        ComputeOffset();
        RotatedTextPlacer.PlaceLabelPoint(this, lines);
        bytesWritten = 0;
        widthComputed = false;
        MaxPixelCount = 0;
        try
        {
            // Scale is fitted from the target dimensions only for multi-line rasters.
            if (lines > 1)
            {
                ApplyScale();
            }

            if (rasterWidth == -1)
            {
                SetHeight((int)(LayoutMath.ComputeOffsetX(Owner, this) / scale));
                widthComputed = true;
            }

            // Rounds the width to whole bytes before the height is derived, so both the header and
            // the row-length math use the rounded width.
            ComputeRowBytes();
            if (rasterHeight == -1)
            {
                set_Height((int)(LayoutMath.ComputeOffsetY(Owner, this) / scale));
            }

            // A zero dimension leaves no header, stream or pixel row set up for this raster.
            if (rasterWidth != 0 && rasterHeight != 0)
            {
                InitHeader();
                output = new DecodeContext(new MemoryStream(bitmap.CreateBuffer()));
                bytesWritten += bitmap.WriteHeader(output);
                ResetPixels();
                // Sized to the plane count, so GetBytes can tell when a partial set of planes is
                // still pending.
                scanRows = new List<RasterEncoder2.EncodedRow>(bitmap.GetPlaneCount());
            }
        }
        catch (Exception ex)
        {
            throw new SystemException(ex.Message, ex);
        }
    }

    /// <summary>
    /// Besides returning the bytes, resets the encoding and line count for the next raster.
    /// </summary>
    public virtual byte[] GetData()
    {
        byte[] result = GetBytes(true);
        encoding = RasterEncoding.UNENCODED;
        lineCount = 0;
        return result;
    }

    public virtual byte[] GetBytes(bool clearPixels, bool flag) => GetBytes(clearPixels);

    public virtual byte[] GetBytes(bool clearPixels)
    {
        // Flushes planes that never reached the last plane. An empty list also passes this check,
        // and flushing it writes nothing.
        if (scanRows != null && scanRows.Count < bitmap.GetPlaneCount())
        {
            try
            {
                int flushed = FlushScanRows();
                SeekToRow(flushed / bytesPerRow);
            }
            catch (IOException ex)
            {
                throw new SystemException(ex.Message, ex);
            }
        }

        TrimToWrittenRows();
        if (clearPixels)
        {
            pixels = null;
        }

        // The stream is detached after copying, so data keeps the finished bytes.
        if (output != null)
        {
            data = ((MemoryStream)output.BaseStream).ToArray();
            output = null;
            RotatedTextPlacer.PlaceRotatedValue(this);
            RotatedTextPlacer.PlaceRotatedLabel(this);
        }

        return data;
    }

    /// <summary>
    /// Planar data is stored one bit per pixel per plane. The byte count is rounded up, and the
    /// width is then widened to fill those bytes: width 100 at 1 bit gives 13 bytes and width 104,
    /// while width 10 at 24 bits gives 30 bytes and width 10.
    /// </summary>
    internal virtual void ComputeRowBytes()
    {
        int bitsPerPixel = 1;
        if (!GetColorMode().Equals(ColorMode.Planar))
        {
            bitsPerPixel = GetBitsPerPixel();
        }

        bytesPerRow = bitsPerPixel * rasterWidth / 8;
        if (bytesPerRow * 8 / bitsPerPixel < rasterWidth)
        {
            bytesPerRow += 1;
        }

        rasterWidth = bytesPerRow * 8 / bitsPerPixel;
    }

    public int GetBytesPerRow() => bytesPerRow;

    public virtual int WriteBlankRowsAndCount(int rows)
    {
        int written = WriteBlankRows(rows);
        bytesWritten += written;
        return written;
    }

    protected internal virtual void ComputeOffset()
    {
        // Mode 3 on a landscape clip starts from 270 before the owner's rotation is added.
        if (mode == 3 && Owner.GetClip().IsLandscape())
        {
            Offset = 270;
        }

        Offset += Owner.GetRotation();
    }

    public ColorMap2 GetMetadata() => metadata;

    public virtual void AddRow(object row) => scanRows.Add((RasterEncoder2.EncodedRow)row);

    public IList<RasterEncoder2.EncodedRow> GetScanRows() => scanRows;

    /// <summary>
    /// Full data rows after the header; a partial row is not counted.
    /// </summary>
    public virtual int GetRowsWritten() => (bytesWritten - bitmap.GetHeaderSize()) / bytesPerRow;

    protected internal virtual void InitHeader()
    {
        bitmap = new BmpDecoder();
        bitmap.set_Height(rasterHeight);
        bitmap.SetHeight(rasterWidth);
        bitmap.SetResolutionX(resolution);
        bitmap.SetResolutionY(resolution);
        if (settings.GetColorTable() != null)
        {
            bitmap.SetColorTable(settings.GetColorTable());
            bitmap.SetColorsUsed(settings.GetColorTable().GetColorCount());
        }
        // Planar data gets one plane per bit of depth, Rgb gets three planes and everything else
        // gets one.
        if (GetColorMode().Equals(ColorMode.Planar))
        {
            bitmap.SetPlaneCount(GetBitsPerPixel());
        }
        else if (GetColorMode().Equals(ColorMode.Rgb))
        {
            bitmap.SetPlaneCount(3);
        }
        else
        {
            bitmap.SetPlaneCount(1);
        }

        bitmap.SetColorTableSize(bitmap.GetColorTable().GetData().Length);
        bitmap.UpdateHeader();
    }

    private void ResetPixels()
    {
        pixels = new byte[bytesPerRow];
        ArrayFillHelper.Fill(pixels, 0, bytesPerRow, 0);
    }

    public void SeekToRow(int row) => LayoutMath.OffsetSignedOnAxis(Owner, row * scale);

    /// <summary>
    /// Clamps to the remaining rows and leaves bytesWritten to the caller. The pixel row is cleared
    /// too, so later duplicate rows are also blank.
    /// </summary>
    public virtual int WriteBlankRows(int rows)
    {
        if (IsFull())
        {
            return 0;
        }

        int remaining = GetRemainingLines();
        if (rows > remaining)
        {
            rows = remaining;
        }

        ArrayFillHelper.Fill(pixels, 0, pixels.Length, 0);
        try
        {
            for (int row = 0; row < rows; row++)
            {
                output.Write(pixels, 0, bytesPerRow);
            }
        }
        catch (IOException ex)
        {
            throw new SystemException(ex.Message, ex);
        }

        return bytesPerRow * rows;
    }

    /// <summary>
    /// Repeats the current pixel row, clamped to the remaining rows. The caller adds the returned
    /// byte count to bytesWritten.
    /// </summary>
    private int WriteDuplicateRows(int rows)
    {
        if (IsFull())
        {
            return 0;
        }

        int remaining = GetRemainingLines();
        if (rows > remaining)
        {
            rows = remaining;
        }

        try
        {
            for (int row = 0; row < rows; row++)
            {
                output.Write(pixels, 0, bytesPerRow);
            }
        }
        catch (IOException ex)
        {
            throw new SystemException(ex.Message, ex);
        }

        return rows * bytesPerRow;
    }

    private static void DumpData(byte[] source)
    {
    }

    /// <summary>
    /// Rebuilds the bitmap to the rows actually written. If only the header exists, all sizes
    /// become 0 and the stream is left as is.
    /// </summary>
    private void TrimToWrittenRows()
    {
        if (bytesWritten == bitmap.GetHeaderSize())
        {
            rasterWidth = 0;
            rasterHeight = 0;
            bytesPerRow = 0;
            return;
        }

        int remaining = GetRemainingLines();
        int oldBytesPerRow = bytesPerRow;
        // Removes the unwritten rows: a raster of height 100 with 75 rows remaining becomes 25
        // rows.
        set_Height(rasterHeight - remaining);
        int bitsPerPixel = 1;
        if (!GetColorMode().Equals(ColorMode.Planar))
        {
            bitsPerPixel = GetBitsPerPixel();
        }

        if (widthComputed)
        {
            // A derived width shrinks to the widest row reported: MaxPixelCount 12 at 1 bit gives
            // width 96, or 12 bytes a row.
            SetHeight(8 * MaxPixelCount / bitsPerPixel);
            ComputeRowBytes();
        }

        try
        {
            if (output != null)
            {
                // The current stream, header included, becomes the source for copying rows into a
                // new stream with a rewritten header.
                data = ((MemoryStream)output.BaseStream).ToArray();
            }

            bytesWritten = 0;
            InitHeader();
            bitmap.SetPlaneCount(1);
            output = new DecodeContext(new MemoryStream(bitmap.CreateBuffer()));
            bytesWritten += bitmap.WriteHeader(output);
            int planes = 1;
            if (GetColorMode().Equals(ColorMode.Planar))
            {
                planes = GetBitsPerPixel();
            }

            for (int row = 0; row < rasterHeight; row++)
            {
                // Rows are read at the old row stride but copied at the new row length, which
                // drops any columns beyond the new width.
                output.Write(data, bitmap.GetHeaderSize() + row * oldBytesPerRow * planes, bytesPerRow * planes);
                bytesWritten += bytesPerRow;
            }
        }
        catch (Exception ex)
        {
            throw new SystemException(ex.Message, ex);
        }
    }

    private int FlushScanRows()
    {
        int written = 0;
        if (scanRows.Count > 0)
        {
            // A single plane is written as is; several planes are merged by CompressScanRows. The
            // list is cleared either way.
            if (scanRows.Count == 1)
            {
                RasterEncoder2.EncodedRow row = scanRows[0];
                output.Write(row.GetData(), 0, row.GetData().Length);
                written = row.GetData().Length;
            }
            else
            {
                written = CompressScanRows();
            }
        }

        scanRows.Clear();
        return written;
    }

    public virtual int CompressScanRows()
    {
        int written = 0;
        bool mismatch = false;
        for (int plane = 0; plane < scanRows.Count; plane++)
        {
            byte[] expanded = RowTransforms.ExpandBits(scanRows[plane].GetData());
            scanRows[plane].SetData(expanded);
            // Each expanded plane must be 8 times bytesPerRow long. For planar data this equals
            // rasterWidth, because ComputeRowBytes makes the width bytesPerRow * 8.
            if (expanded.Length / 8 != bytesPerRow)
            {
                mismatch = true;
            }
        }

        if (mismatch)
        {
            // The exception lists each plane's length against bytesPerRow.
            StringBuilder message = new StringBuilder(StringTable5.Lookup(-844193092));
            for (int plane = 0; plane < scanRows.Count; plane++)
            {
                message.Append(StringTable5.Lookup(-844192926));
                message.Append(plane);
                message.Append(StringTable5.Lookup(-844765738));
                message.Append(scanRows[plane].GetData().Length / 8);
                message.Append(',');
            }

            message.Append(StringTable5.Lookup(-844192907));
            message.Append(bytesPerRow);
            throw new SystemException(message.ToString());
        }

        // Interleaves the planes column by column; with 3 planes, column 2 fills indices 6, 7 and
        // 8.
        byte[] interleaved = new byte[rasterWidth * scanRows.Count];
        for (int column = 0; column < rasterWidth; column++)
        {
            for (int plane = 0; plane < scanRows.Count; plane++)
            {
                interleaved[column * scanRows.Count + plane] = scanRows[plane].GetData()[column];
            }
        }

        byte[] packed = RowTransforms.PackBits(interleaved, interleaved.Length, 1);
        output.Write(packed, 0, packed.Length);
        // Reports the packed size per plane, not the total.
        written = packed.Length / scanRows.Count;
        return written;
    }

    internal DecodeContext GetOutputStream() => output;

    /// <summary>
    /// For each axis, the factor is the target size divided by the owner-derived size. If neither
    /// is known, the factor is 1. An unknown target size is taken from the owner, and an unknown
    /// owner size is computed and stored in scaleX or scaleY.
    /// </summary>
    protected void ApplyScale()
    {
        float horizontal;
        if ((double)scaleX == -1.0)
        {
            if (rasterWidth == -1)
            {
                horizontal = 1f;
            }
            else
            {
                scaleX = LayoutMath.ComputeOffsetX(Owner, this);
                horizontal = (float)((double)rasterWidth / (double)scaleX);
            }
        }
        else if (rasterWidth == -1)
        {
            horizontal = (float)((double)LayoutMath.ComputeOffsetX(Owner, this) / (double)scaleX);
        }
        else
        {
            horizontal = (float)((double)rasterWidth / (double)scaleX);
        }

        float vertical;
        if ((double)scaleY == -1.0)
        {
            if (rasterHeight == -1)
            {
                vertical = 1f;
            }
            else
            {
                scaleY = LayoutMath.ComputeOffsetY(Owner, this);
                vertical = (float)((double)rasterHeight / (double)scaleY);
            }
        }
        else if (rasterHeight == -1)
        {
            vertical = (float)((double)LayoutMath.ComputeOffsetY(Owner, this) / (double)scaleY);
        }
        else
        {
            vertical = (float)((double)rasterHeight / (double)scaleY);
        }

        SetScale(horizontal, vertical);
    }

    protected internal virtual void SetScale(float horizontal, float vertical)
    {
        // The smaller factor is used so that both axes fit; factors 2 and 1.5 give a scale of 1.5.
        scale = Math.Min(horizontal, vertical);
    }

    protected internal virtual ColorMode GetColorMode() => settings.GetColorMode();

    protected internal virtual int GetBitsPerPixel() => settings.GetBitsPerPixel();

    public float GetResolutionY() => resolutionY;

    /// <summary>
    /// Reports the rows counted from bytesWritten, not the lineCount set by BeginRaster.
    /// </summary>
    public virtual int GetLineCount() => GetRowsWritten();
}
