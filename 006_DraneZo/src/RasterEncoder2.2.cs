/*
 * Builds one raster page at a time into an in-memory bitmap. StartPage derives the page's row
 * length, row count and pixel size from the graphics state, writes a header through a layout
 * object and opens a writer over a MemoryStream. EncodeRows then either repeats or blanks the
 * current row buffer, or hands the bytes to a codec chosen by encoding, and adds the bytes written
 * to a counter that also decides how many rows still fit. Rows queued with AddRow are flushed
 * together, interleaved and packed, when a flush is requested. When finishing is requested,
 * GetBytes rewrites the rows in reverse order, pads each to a multiple of four bytes behind a
 * rebuilt header, and returns the bytes; here imageHeight holds pixels per row and imageWidth
 * holds the row count, with -1 meaning not yet set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Drawing;

/// <summary>
/// All per-page state lives in the fields below and is partly reset by StartPage and
/// ResetIfAllowed, so one instance serves successive pages.
/// </summary>
internal class RasterEncoder2 : IImageData
{
    /// <summary>
    /// Supplies translation, clip, skew and rotation; SeekToRow moves its position as rows are
    /// emitted.
    /// </summary>
    protected internal IGraphicsState2 pageContext;
    /// <summary>
    /// Page units covered by one pixel; every page distance is divided by it to get pixel counts.
    /// </summary>
    protected internal float pixelSize;
    /// <summary>
    /// Pixel size for the default resolution, set once in Initialize; nothing else in this class
    /// writes it.
    /// </summary>
    protected internal float basePixelSize;
    /// <summary>
    /// Bytes in one output row, used as the stride for every row write.
    /// </summary>
    protected internal int rowBytes;
    protected internal int resolution = 75;
    /// <summary>
    /// Pixels per row, despite the name; -1 lets StartPage derive it from
    /// LayoutMath.ComputeOffsetX.
    /// </summary>
    protected internal int imageHeight = -1;
    /// <summary>
    /// Number of rows, despite the name; -1 lets StartPage derive it from
    /// LayoutMath.ComputeOffsetY, clamped by set_Height.
    /// </summary>
    protected internal int imageWidth = -1;
    /// <summary>
    /// -1 means unset; ComputeResolution stores a derived value here on first use and reuses it
    /// afterwards, as it does for verticalResolution.
    /// </summary>
    protected internal float horizontalResolution = -1;
    protected internal float verticalResolution = -1;
    /// <summary>
    /// Set when StartPage derived the row length itself; FinishPage then narrows the row length to
    /// the widest row seen.
    /// </summary>
    protected internal bool resolutionAuto = false;
    protected internal int widestRow = 0;
    /// <summary>
    /// set_Mode keeps only 0 or 3; 3 together with a rotated clip adds 270 to the rotation.
    /// </summary>
    protected internal int filterMode = 3;
    protected internal RasterEncoding compression;
    /// <summary>
    /// Header plus all row bytes in the current output; GetRowsRemaining and CountRows subtract the
    /// header size, so each write path must add its bytes exactly once.
    /// </summary>
    protected internal int bytesWritten;
    /// <summary>
    /// Number given to StartPage; above 1 it triggers ComputeResolution.
    /// </summary>
    protected internal int pageIndex;
    /// <summary>
    /// Origin for the row-count clamp in set_Height; when empty, the context translation is used.
    /// </summary>
    protected internal System.Drawing.PointF pageOrigin;
    /// <summary>
    /// Current row; duplicate rows repeat it, and blank rows zero it in place.
    /// </summary>
    protected internal byte[] rowBuffer;
    protected internal int rotation;
    /// <summary>
    /// Last snapshot of the output stream, returned by GetBytes.
    /// </summary>
    protected internal byte[] outputBytes;
    internal DecodeContext outputWriter;
    protected internal ColorMap2 colorMap;
    internal BmpDecoder layout;
    internal ColorProfile settings;
    /// <summary>
    /// Plane rows queued by AddRow until FlushPendingRows writes and clears them.
    /// </summary>
    private List<EncodedRow> pendingRows;
    internal bool resetEnabled = true;

    /// <summary>
    /// Pairs one row's bytes with the image object it came from; WriteCombinedRows replaces the
    /// bytes in place through SetData.
    /// </summary>
    public sealed class EncodedRow
    {
        private IImageData owner;
        internal byte[] data;

        internal EncodedRow(IImageData rowOwner, byte[] rowData)
        {
            this.SetOwner(rowOwner);
            this.data = rowData;
        }

        private void SetOwner(IImageData rowOwner)
        {
            this.owner = rowOwner;
        }

        internal byte[] GetData()
        {
            return this.data;
        }

        internal void SetData(byte[] rowData)
        {
            this.data = rowData;
        }

        internal IImageData GetOwner()
        {
            return this.owner;
        }
    }

    public RasterEncoder2(IGraphicsState2 context)
    {
        // Fields start at their declared defaults, so pixelSize comes from resolution 75 until
        // SetResolution, SetScale or ComputeResolution changes it.
        this.Initialize();
        this.pageContext = context;
    }

    private void Initialize()
    {
        this.pixelSize = LayoutMath.PointsPerCount(this.resolution);
        this.basePixelSize = this.pixelSize;
        this.compression = RasterEncoding.UNENCODED;
        this.settings = new ColorProfile(1);
        this.pendingRows = new List<EncodedRow>();
    }

    public virtual IGraphicsState2 GetFormat()
    {
        return this.pageContext;
    }

    public virtual void set_PageContext(IGraphicsState2 context)
    {
        this.pageContext = context;
    }

    public virtual int GetWidth()
    {
        return this.resolution;
    }

    /// <summary>
    /// Also updates pixelSize, but not basePixelSize or the row dimensions; it must run before
    /// StartPage to shape that page's sizes and layout DPI.
    /// </summary>
    public virtual void SetResolution(int i)
    {
        this.resolution = i;
        this.pixelSize = LayoutMath.PointsPerCount(i);
    }

    public virtual int GetImageHeight()
    {
        return this.imageHeight;
    }

    public virtual void SetHeight(int i)
    {
        this.imageHeight = i;
    }

    public virtual int get_BytesPerRow()
    {
        return this.rowBytes;
    }

    /// <summary>
    /// Rounds the row up to whole bytes, then widens imageHeight to fill them. For a monochrome
    /// 10-pixel row, 10/8 gives 1 byte, but 1*8/1 = 8 &lt; 10, so 2 bytes, and imageHeight becomes
    /// 16. The int argument is not read.
    /// </summary>
    public virtual void RecalculateRowBytes(int i)
    {
        int num = 1;
        if (!this.GetColorMode().Equals(ColorMode.Monochrome))
        {
            num = this.GetSampleBits();
        }
        this.rowBytes = num * this.imageHeight / 8;
        if (this.rowBytes * 8 / num < this.imageHeight)
        {
            this.rowBytes = this.rowBytes + 1;
        }
        this.imageHeight = this.rowBytes * 8 / num;
    }

    public virtual int GetImageWidth()
    {
        return this.imageWidth;
    }

    /// <summary>
    /// Sets the row count, then clamps it to what fits between the origin's Y and the clip bottom.
    /// With pixelSize 2, bottom 100 and Y 20, a request for 50 rows (100 units) exceeds 80 and
    /// becomes 40.
    /// </summary>
    public virtual void set_Height(int i)
    {
        this.imageWidth = i;

        PointF point = this.pageOrigin;

        if (point.IsEmpty)
        {
            point = this.pageContext.GetTranslation();
        }
        if (i * this.pixelSize > pageContext.GetClip().GetBottom() - point.Y)
        {
            i = (int)((this.pageContext.GetClip().GetBottom() - point.Y) / this.pixelSize);
        }
        this.imageWidth = i;
    }

    public virtual float get_ScaleX()
    {
        return this.horizontalResolution;
    }

    public virtual void set_ScaleX(float f)
    {
        this.horizontalResolution = f;
    }

    public virtual float get_ScaleY()
    {
        return this.verticalResolution;
    }

    public virtual void set_ScaleY(float f)
    {
        this.verticalResolution = f;
    }

    public virtual int GetFilterMode()
    {
        return this.filterMode;
    }

    public virtual void set_Mode(int i)
    {
        // Values other than 0 and 3 are silently ignored.
        if (i == 0 || i == 3)
        {
            this.filterMode = i;
        }
    }

    public virtual int GetEncoding()
    {
        return (int)this.compression;
    }

    public virtual void set_Encoding(int i)
    {
        // Any int is cast without a range check; values no case matches end in EncodeRows' default
        // case when the decode branch is taken.
        this.compression = (RasterEncoding)i;
    }

    public virtual int get_BytesWritten()
    {
        return this.bytesWritten;
    }

    public virtual int GetWidestRow()
    {
        return this.widestRow;
    }

    /// <summary>
    /// Keeps the largest row length seen this page; StartPage resets it to 0.
    /// </summary>
    public virtual void UpdateWidestRow(int i)
    {
        this.widestRow = Math.Max(this.widestRow, i);
    }

    public virtual int GetPageIndex()
    {
        return this.pageIndex;
    }

    public virtual int GetRotation()
    {
        return this.rotation;
    }

    public virtual byte[] GetPixels()
    {
        return this.rowBuffer;
    }

    public virtual void SetPixels(byte[] abyte0)
    {
        this.rowBuffer = abyte0;
    }

    public virtual PointF GetOrigin()
    {
        return this.pageOrigin;
    }

    public virtual void SetOrigin(PointF pointf)
    {
        this.pageOrigin = pointf;
    }

    /// <summary>
    /// Applies each tag value only when it is above -10, so -10 or lower keeps the current setting.
    /// Order matters: mode, row count and row length must be in place before StartPage reads them.
    /// </summary>
    public void SetPalette(SpanTag tag)
    {
        if (tag.GetFilterMode() > -10)
        {
            this.set_Mode(tag.GetFilterMode());
        }
        if (tag.GetImageWidth() > -10)
        {
            this.set_Height(tag.GetImageWidth());
        }
        if (tag.GetImageHeight() > -10)
        {
            this.SetHeight(tag.GetImageHeight());
        }
        if (tag.GetAttrValue() > -10)
        {
            this.StartPage(tag.GetAttrValue());
        }
    }

    public virtual BmpDecoder GetResolution()
    {
        return this.layout;
    }

    public virtual void SetLayout(BmpDecoder f)
    {
        this.layout = f;
    }

    public virtual float GetScale()
    {
        return this.pixelSize;
    }

    /// <summary>
    /// Sets pixelSize directly; StartPage may replace it through ComputeResolution when its number
    /// is above 1.
    /// </summary>
    public virtual void SetScale(float f)
    {
        this.pixelSize = f;
    }

    internal virtual ColorProfile get_Settings()
    {
        return this.settings;
    }

    internal virtual void set_Settings(ColorProfile f)
    {
        this.settings = f;
    }

    /// <summary>
    /// Finds the rows already written from the byte counter, with GetSampleBits times row length /
    /// 8 as the stride in every color mode. Header 62, 24 bits and 10 pixels give a stride of 30,
    /// so 152 bytes means 3 rows, and with 5 rows 2 remain. Needs the layout that StartPage
    /// creates.
    /// </summary>
    protected int GetRowsRemaining()
    {
        int blockNumber = (this.bytesWritten - this.layout.GetHeaderSize()) / (this.GetSampleBits() * this.imageHeight / 8);
        return this.imageWidth - blockNumber;
    }

    /// <summary>
    /// The blank and duplicate writers check this first and clamp their counts to the rows left.
    /// </summary>
    protected bool IsPageFull()
    {
        return this.GetRowsRemaining() < 1;
    }

    internal virtual DecodeContext get_OutputWriter()
    {
        return this.outputWriter;
    }

    /// <summary>
    /// Decodes from offset 0 with the encoding last set through set_Encoding, and drops the byte
    /// count.
    /// </summary>
    public virtual void Encode(byte[] bytes, int encodingHint, bool bFlush)
    {
        this.EncodeRows(bytes, 0, encodingHint, this.compression, bFlush);
    }

    /// <summary>
    /// Returns the bytes produced by this call, or -1 when the page was already full. Hint 0, or
    /// hint 1 with any nonzero encoding other than PCL6_UNENCODED, writes the current row once
    /// more. Other cases go to the codec for encodingIn, and the hint is the row count for
    /// EMPTY_ROW and DUPLICATE_ROW.
    /// </summary>
    public virtual int EncodeRows(byte[] bytes, int offset, int encodingHint, RasterEncoding encodingIn, bool bFlush)
    {
        int num = 0;

        if (this.IsPageFull())
        {
            return -1;
        }

        try
        {
            if (encodingHint == 0 || (encodingHint == 1 && ((int)encodingIn) > 0 && encodingIn != RasterEncoding.PCL6_UNENCODED))
            {
                // Hint 0 with UNENCODED repeats a blank row instead of the last decoded one.
                if (encodingHint == 0 && ((int)encodingIn) == 0)
                {
                    this.ClearRowBuffer();
                }

                // WriteDuplicateRow() already adds to bytesWritten, so this branch does not add
                // num again.
                num = this.WriteDuplicateRow();

                int count = num / this.rowBytes;
                // Moves the page position by the rows written: 0 when the page was full, otherwise
                // 1.
                this.SeekToRow(count);
            }
            else
            {
                switch (encodingIn)
                {
                    case RasterEncoding.UNENCODED:
                        num = UnencodedCodec.Decode(this, bytes, offset, encodingHint, outputWriter);
                        break;
                    case RasterEncoding.RUN_LENGTH:
                        num = RunLengthUnpacker.UnpackRunLengthBlock(this, bytes, offset, encodingHint, outputWriter);
                        break;
                    case RasterEncoding.TIFF:
                        num = TiffCodec.Decode(this, bytes, offset, encodingHint, outputWriter);
                        break;
                    case RasterEncoding.DELTA_ROW:
                        num = BufferDecoder.UnpackRange(this, bytes, offset, encodingHint, outputWriter);
                        break;
                    case RasterEncoding.EMPTY_ROW:
                        num = this.WriteBlankRows(encodingHint);
                        break;

                    // Starts from a blank row; input shorter than 3 bytes yields one blank row,
                    // and the chunk reader's output is not added to num here.
                    case RasterEncoding.ADAPTIVE:
                        ClearRowBuffer();
                        if (bytes.Length < 3)
                        {
                            num = this.WriteBlankRows(1);
                        }
                        else
                        {
                            ChunkedStreamReader.ReadChunks(this, bytes, encodingHint, outputWriter, bFlush);
                        }

                        break;

                    case RasterEncoding.DUPLICATE_ROW:
                        num = this.WriteDuplicateRow(encodingHint);
                        break;
                    case RasterEncoding.PCL6_UNENCODED:
                        num = Pcl6UnencodedCodec.Decode(this, bytes, offset, encodingHint, outputWriter);
                        break;
                    case RasterEncoding.PCL6_RUN_LENGTH:
                        num = Pcl6RunLengthCodec.Decode(this, bytes, encodingHint, outputWriter, bFlush); break;
                    // Like ADAPTIVE, this leaves num at 0 for this call.
                    case RasterEncoding.PCL6_DELTA_ROW:
                        RowDecoder.DecodeRows(this, bytes, encodingHint, outputWriter, bFlush); break;
                    // Unknown encodings write and count nothing and leave a blank current row.
                    default:
                        num = 0;
                        ClearRowBuffer();
                        break;
                }
                // On a flush, the combined pending rows replace num as the count, and the position
                // advances by the rows they make up.
                if (bFlush && this.pendingRows.Count > 0)
                {
                    num = this.FlushPendingRows();
                    this.SeekToRow(num / this.rowBytes);
                }
                // Counting each call once keeps GetRowsRemaining in step with the stream.
                this.bytesWritten += num;
            }
        }
        catch (Exception ex)
        {
            // Codec and I/O failures surface as SystemException, with the original exception kept
            // as the inner exception.
            throw new SystemException(ex.Message, ex);
        }
        return num;
    }

    /// <summary>
    /// Unlike the private overload, this also adds the written bytes to bytesWritten.
    /// </summary>
    public virtual int WriteDuplicateRow()
    {
        int num = this.WriteDuplicateRow(1);
        this.bytesWritten += num;
        return num;
    }

    /// <summary>
    /// Resets per-page counters, derives missing dimensions, then creates the layout and writer.
    /// The argument is stored as pageIndex; above 1, it first recomputes pixelSize, because the
    /// derivations below divide by it.
    /// </summary>
    public virtual void StartPage(int rowNumber)
    {
        this.pageIndex = rowNumber;
        this.rotation = 0;
        this.ComputeRotation();
        LinePointHelper.ComputeEndPoint(this, rowNumber);
        this.bytesWritten = 0;
        this.resolutionAuto = false;
        this.widestRow = 0;
        try
        {
            if (rowNumber > 1)
            {
                this.ComputeResolution();
            }
            if (this.imageHeight == -1)
            {
                // The row length comes from the page's X extent in pixels; resolutionAuto lets
                // FinishPage later shrink it to the widest row.
                this.SetHeight((int)Math.Abs(LayoutMath.ComputeOffsetX(this.pageContext, this) / this.pixelSize));
                this.resolutionAuto = true;
            }
            // Byte-aligns the row length before the row count is derived and before the layout
            // copies both.
            this.RecalculateRowBytes();
            if (this.imageWidth == -1)
            {
                this.set_Height((int)(LayoutMath.ComputeOffsetY(this.pageContext, this) / this.pixelSize));
            }

            // With either dimension zero, no layout, writer or row buffer is created, and the
            // previous ones remain in the fields.
            if (this.imageHeight != 0 && this.imageWidth != 0)
            {
                this.CreateLayout();
                this.outputWriter = new DecodeContext(new MemoryStream(this.layout.GetFileSize()));
                // After this, bytesWritten equals the header size, which GetRowsRemaining treats
                // as zero rows.
                this.bytesWritten += this.layout.WriteHeader(this.outputWriter);
                this.ClearRowBuffer();
                // Capacity is the plane count; GetBytes flushes a partial set of planes when the
                // page ends.
                this.pendingRows = new List<EncodedRow>(this.layout.GetPlaneCount());
            }
        }
        catch (Exception ex)
        {
            throw new SystemException(ex.Message, ex);
        }
    }

    /// <summary>
    /// Finishes and clears the page, then resets the encoding to UNENCODED and pageIndex to 0.
    /// </summary>
    public virtual byte[] GetData()
    {
        byte[] result = this.GetBytes(true);
        this.compression = RasterEncoding.UNENCODED;
        this.pageIndex = 0;
        return result;
    }

    public virtual byte[] GetBytes(bool clearData)
    {
        return this.GetBytes(true, clearData);
    }

    public virtual byte[] GetBytes(bool flushLastSlice, bool clearData)
    {
        // Fewer pending rows than planes are flushed and the position moves one row; a full or
        // larger set stays queued.
        if (this.pendingRows.Count > 0 && this.pendingRows.Count < this.layout.GetPlaneCount())
        {
            try
            {
                this.FlushPendingRows();
                this.SeekToRow(1);
            }
            catch (IOException ex)
            {
                throw new SystemException(ex.Message, ex);
            }
        }
        if (flushLastSlice)
        {
            // FinishPage rebuilds the output in reverse row order with padding and replaces the
            // writer.
            this.FinishPage(clearData);
        }
        if (clearData)
        {
            this.rowBuffer = null;
        }
        // Snapshots the stream into outputBytes, drops the writer, then updates the context's
        // points through LinePointHelper.
        if (this.outputWriter != null)
        {
            this.outputBytes = ((MemoryStream)this.outputWriter.BaseStream).ToArray();
            this.outputWriter = null;
            LinePointHelper.ComputeRotatedPoint(this);
            LinePointHelper.ComputeStartPoint(this);
        }
        if (!clearData)
        {
            // When data is kept, the row count is marked unset so the next StartPage derives it
            // again.
            this.imageWidth = -1;
        }
        return this.outputBytes;
    }

    /// <summary>
    /// Same computation as the int overload, used by StartPage and FinishPage.
    /// </summary>
    internal virtual void RecalculateRowBytes()
    {
        int num = 1;
        if (!this.GetColorMode().Equals(ColorMode.Monochrome))
        {
            num = this.GetSampleBits();
        }
        this.rowBytes = num * this.imageHeight / 8;
        if (this.rowBytes * 8 / num < this.imageHeight)
        {
            this.rowBytes = this.rowBytes + 1;
        }
        this.imageHeight = this.rowBytes * 8 / num;
    }

    public int GetBytesPerRow()
    {
        return this.rowBytes;
    }

    /// <summary>
    /// Public form of WriteBlankRows that also adds the bytes to bytesWritten.
    /// </summary>
    public virtual int WriteBlankRowsAndCount(int encodingHint)
    {
        int num = this.WriteBlankRows(encodingHint);
        this.bytesWritten += num;
        return num;
    }
    /// <summary>
    /// Adds the context rotation to a base of 270 when filterMode is 3 and the clip is rotated,
    /// else to 0. StartPage zeroes rotation first, so it does not build up across pages.
    /// </summary>
    protected internal virtual void ComputeRotation()
    {
        if (this.filterMode == 3 && this.pageContext.GetClip().IsRotated())
        {
            this.rotation = 270;
        }
        this.rotation = this.rotation + this.pageContext.GetRotation();
    }

    public ColorMap2 GetMetadata()
    {
        return this.colorMap;
    }

    /// <summary>
    /// The argument must be an EncodedRow, or the cast throws InvalidCastException.
    /// </summary>
    public virtual void AddRow(object row)
    {
        this.pendingRows.Add((EncodedRow)row);
    }

    /// <summary>
    /// Returns the live list, so caller changes affect what the next flush writes.
    /// </summary>
    public IList<EncodedRow> GetRows()
    {
        return this.pendingRows;
    }

    public virtual int CountRows()
    {
        // Rows written so far: the byte counter less the header, at rowBytes per row.
        return (this.bytesWritten - this.layout.GetHeaderSize()) / this.rowBytes;
    }

    /// <summary>
    /// Copies row count, row length and resolution into a new layout, and adds the color space and
    /// its table when one is set. It picks bits per pixel by color mode and calls UpdateHeader last
    /// so the header reflects every setting. Later GetHeaderSize and GetFileSize calls refer to
    /// this layout.
    /// </summary>
    protected internal virtual void CreateLayout()
    {
        this.layout = new BmpDecoder();
        this.layout.set_Height(this.imageWidth);
        this.layout.SetHeight(this.imageHeight);
        this.layout.SetHorizontalDpi(this.resolution);
        this.layout.SetVerticalDpi(this.resolution);

        if (this.settings.GetColorSpace() != null)
        {
            this.layout.SetColorSpace(this.settings.GetColorSpace());
            this.layout.SetColorTable(this.settings.GetColorSpace().GetColorTable());
        }
        if (this.GetColorMode().Equals(ColorMode.Monochrome))
        {
            this.layout.SetBitsPerPixel(this.GetSampleBits());
        }
        else if (this.GetColorMode().Equals(ColorMode.Rgb))
        {
            this.layout.SetBitsPerPixel(3);
        }
        else
        {
            this.layout.SetBitsPerPixel(1);
        }
        this.layout.SetPaletteSize(this.layout.GetPalette().GetData().Length);
        this.layout.UpdateHeader();
    }

    private void ClearRowBuffer()
    {
        // A fresh array resizes the buffer to the current rowBytes and replaces any array given
        // through SetPixels.
        this.rowBuffer = new byte[this.rowBytes];
        ArrayFillHelper.Fill(this.rowBuffer, 0, this.rowBytes, 0);
    }

    public void SeekToRow(int numberOfRowsToSkip)
    {
        // Moves the page position by rows times pixelSize.
        LayoutMath.OffsetSignedOnAxis(this.pageContext, (float)numberOfRowsToSkip * this.pixelSize);
    }

    /// <summary>
    /// Clamps the count to the rows left, zeroes the whole row buffer and writes it that many
    /// times, without adding to bytesWritten. Asking for 10 rows with 4 left and rowBytes 30
    /// returns 120. The buffer stays zeroed, so later duplicate rows are blank.
    /// </summary>
    public virtual int WriteBlankRows(int numberOfRowsToSkip)
    {
        if (this.IsPageFull())
        {
            return 0;
        }
        int num = this.GetRowsRemaining();
        if (numberOfRowsToSkip > num)
        {
            numberOfRowsToSkip = num;
        }
        ArrayFillHelper.Fill(this.rowBuffer, 0, this.rowBuffer.Length, 0);
        try
        {
            for (int i = 0; i < numberOfRowsToSkip; i++)
            {
                this.outputWriter.Write(this.rowBuffer, 0, this.rowBytes);
            }
        }
        catch (IOException ex)
        {
            throw new SystemException(ex.Message, ex);
        }
        return this.rowBytes * numberOfRowsToSkip;
    }
    /// <summary>
    /// Fills the distance from the skew point's Y to the translation's Y with blank rows and counts
    /// them; Y 50, skew Y 20 and pixelSize 2 give 15 rows.
    /// </summary>
    internal void SkipToOrigin()
    {
        PointF current = default(PointF);
        PointF point = this.pageContext.GetTranslation();
        float y = point.Y;
        current = this.pageContext.GetSkew();
        int num = (int)((y - current.Y) / this.pixelSize);
        this.bytesWritten += this.WriteBlankRows(num);
    }

    /// <summary>
    /// Repeats the current row buffer unchanged, clamped to the rows left; the caller counts the
    /// returned bytes.
    /// </summary>
    private int WriteDuplicateRow(int numberOfRowsToSkip)
    {
        if (this.IsPageFull())
        {
            return 0;
        }

        int num = this.GetRowsRemaining();
        if (numberOfRowsToSkip > num)
        {
            numberOfRowsToSkip = num;
        }
        try
        {
            for (int i = 0; i < numberOfRowsToSkip; i++)
            {
                this.outputWriter.Write(this.rowBuffer, 0, this.rowBytes);
            }
        }
        catch (IOException ex)
        {
            throw new SystemException(ex.Message, ex);
        }
        return numberOfRowsToSkip * this.rowBytes;
    }

    /// <summary>
    /// A page holding only its header collapses to zero size. Otherwise the row count becomes the
    /// rows written, a derived row length shrinks to the widest row, and the layout is rebuilt with
    /// bits per pixel forced to 1. Rows are then copied back last to first, each zero-padded to a
    /// multiple of four: a 30-byte row gets 2 bytes, making 32.
    /// </summary>
    private void FinishPage(bool clearData)
    {
        if (this.bytesWritten == this.layout.GetHeaderSize())
        {
            this.imageHeight = 0;
            this.imageWidth = 0;
            this.rowBytes = 0;
            return;
        }
        int num = this.GetRowsRemaining();
        // Keeps the old stride, because the source rows were written with it even if rowBytes
        // changes below.
        int num2 = this.rowBytes;
        this.set_Height(this.imageWidth - num);
        int num3 = 1;
        if (!this.GetColorMode().Equals(ColorMode.Monochrome))
        {
            num3 = this.GetSampleBits();
        }
        if (this.resolutionAuto)
        {
            // widestRow is in bytes, so 8 * widestRow / bits gives pixels: 30 bytes at 24 bits
            // gives 10.
            this.SetHeight(8 * this.widestRow / num3);
            this.RecalculateRowBytes();
        }
        int num4 = 0;
        if (this.rowBytes % 4 > 0)
        {
            num4 = 4 - this.rowBytes % 4;
        }
        try
        {
            if (this.outputWriter != null)
            {
                // The old content, header included, becomes the source for the copy below.
                this.outputBytes = ((MemoryStream)this.outputWriter.BaseStream).ToArray();
            }
            this.bytesWritten = 0;
            this.CreateLayout();
            this.layout.SetBitsPerPixel(1);
            this.outputWriter = new DecodeContext(new MemoryStream(this.layout.GetFileSize() + num4 * this.imageWidth));
            this.bytesWritten += this.layout.WriteHeader(this.outputWriter);
            int num5 = 1;
            if (this.GetColorMode().Equals(ColorMode.Monochrome))
            {
                num5 = this.GetSampleBits();
            }
            // Old row i lands at position imageWidth-1-i, so with 3 rows the first one written is
            // old row 2, at header + 2*stride. Offsets use the rebuilt layout's header size, with
            // stride and length scaled by num5.
            for (int i = this.imageWidth - 1; i > -1; i--)
            {
                byte[] array = new byte[this.rowBytes * num5 + num4];
                Array.Copy(this.outputBytes, this.layout.GetHeaderSize() + i * num2 * num5, array, 0, this.rowBytes * num5);
                this.outputWriter.WriteBytes(array, 0, array.Length);
                this.bytesWritten += this.rowBytes * num5 + num4;
            }
        }
        catch (Exception ex)
        {
            throw new SystemException(ex.Message, ex);
        }
    }

    /// <summary>
    /// A single row is written directly, first converted by RowTransforms.ConvertRow when the color
    /// space is subtractive, the mode is CMYK and the builder is not gray. The count is the stored
    /// row's length, not the converted array's. Several rows are combined as planes, and the list
    /// is then cleared.
    /// </summary>
    private int FlushPendingRows()
    {
        int result = 0;
        if (this.pendingRows.Count > 0)
        {
            if (this.pendingRows.Count == 1)
            {
                EncodedRow row = this.pendingRows[0];
                byte[] data = row.GetData();
                if (settings.GetColorSpace().IsSubtractive())
                {
                    if (this.GetColorMode().Equals(ColorMode.Cmyk) && !settings.GetBuilderKind().Equals(BuilderKind.Gray))
                    {
                        data = RowTransforms.ConvertRow(data, this.rowBytes);
                    }
                }

                this.outputWriter.Write(data, 0, data.Length);
                result = row.GetData().Length;
            }
            else
            {
                result = this.WriteCombinedRows();
            }
        }
        this.pendingRows.Clear();
        return result;
    }

    /// <summary>
    /// Expands each plane row and stores the result back into its EncodedRow, so the rows change
    /// even if the size check then throws. Each expanded row must satisfy length / 8 == rowBytes;
    /// otherwise a SystemException lists every row's size.
    /// </summary>
    public virtual int WriteCombinedRows()
    {
        int result = 0;
        bool flag = false;
        for (int i = 0; i < this.pendingRows.Count; i++)
        {
            byte[] array = RowTransforms.ExpandBits(this.pendingRows[i].GetData());
            this.pendingRows[i].SetData(array);
            if (array.Length / 8 != this.rowBytes)
            {
                flag = true;
            }
        }
        if (flag)
        {
            StringBuilder stringBuilder = new StringBuilder("Incoming rows have different size in bytes:");
            for (int j = 0; j < this.pendingRows.Count; j++)
            {
                stringBuilder.Append("[");
                stringBuilder.Append(j);
                stringBuilder.Append(" - ");
                stringBuilder.Append(this.pendingRows[j].GetData().Length / 8);
                stringBuilder.Append(",");
            }
            stringBuilder.Append("]. Expected size: ");
            stringBuilder.Append(this.rowBytes);
            throw new SystemException(stringBuilder.ToString());
        }
        // Interleaves the planes position by position: for planes A, B, C the array runs A0 B0 C0
        // A1 B1 C1, over imageHeight positions.
        byte[] data = new byte[this.imageHeight * this.pendingRows.Count];
        for (int k = 0; k < this.imageHeight; k++)
        {
            for (int l = 0; l < this.pendingRows.Count; l++)
            {
                data[k * this.pendingRows.Count + l] = this.pendingRows[l].GetData()[k];
            }
        }
        byte[] array2 = RowTransforms.PackBits(data, data.Length, 1);
        this.outputWriter.Write(array2, 0, array2.Length);
        // The returned count is the packed length divided by the number of planes.
        result = array2.Length / this.pendingRows.Count;
        return result;
    }

    internal DecodeContext GetWriter()
    {
        return this.outputWriter;
    }

    /// <summary>
    /// Makes one pixel-size candidate per axis and keeps the smaller through ApplyScale. No scale
    /// and no row length gives 1. Only a row length sets the scale from the page extent and gives
    /// length / scale. Only a scale gives extent / scale, and both give scale / length. Horizontal
    /// 200 with 100 pixels gives 2, vertical 300 with 100 rows gives 3, so pixelSize becomes 2.
    /// </summary>
    protected internal void ComputeResolution()
    {
        float num2;
        if (horizontalResolution == -1)
        {
            if (imageHeight == -1)
            {
                num2 = 1f;
            }
            else
            {
                this.horizontalResolution = LayoutMath.ComputeOffsetX(this.pageContext, this);
                num2 = (float)this.imageHeight / this.horizontalResolution;
            }
        }
        else if (imageHeight == -1)
        {
            num2 = LayoutMath.ComputeOffsetX(this.pageContext, this) / this.horizontalResolution;
        }
        else
        {
            num2 = this.horizontalResolution / (float)this.imageHeight;
        }
        float num3;
        if (verticalResolution == -1)
        {
            if (imageWidth == -1)
            {
                num3 = 1f;
            }
            else
            {
                this.verticalResolution = LayoutMath.ComputeOffsetY(this.pageContext, this);
                num3 = (float)this.imageWidth / this.verticalResolution;
            }
        }
        else if (imageWidth == -1)
        {
            num3 = LayoutMath.ComputeOffsetY(this.pageContext, this) / this.verticalResolution;
        }
        else
        {
            num3 = this.verticalResolution / (float)this.imageWidth;
        }
        this.ApplyScale(num2, num3);
    }

    /// <summary>
    /// The single pixelSize serves both axes, so the smaller axis value wins.
    /// </summary>
    protected internal virtual void ApplyScale(float xScale, float yScale)
    {
        this.pixelSize = Math.Min(xScale, yScale);
    }

    protected internal virtual ColorMode GetColorMode()
    {
        return this.settings.GetColorMode();
    }

    /// <summary>
    /// When the profile reports 0, falls back to bits per component times 3, or times 1 for a gray
    /// builder: 8 bits gives 24, or 8 for gray.
    /// </summary>
    protected internal virtual int GetSampleBits()
    {
        int num = this.settings.GetSampleBits();
        if (num == 0)
        {
            int num2 = 3;
            if (this.settings.GetBuilderKind().Equals(BuilderKind.Gray))
            {
                num2 = 1;
            }
            num = this.settings.GetBitsPerComponent() * num2;
        }
        return num;
    }

    public float GetBasePixelSize()
    {
        return this.basePixelSize;
    }

    public virtual int GetLineCount()
    {
        return this.CountRows();
    }
    /// <summary>
    /// Marks both dimensions unset so the next StartPage derives them; after DisableReset this does
    /// nothing, and nothing in this class re-enables it.
    /// </summary>
    internal void ResetIfAllowed()
    {
        if (this.resetEnabled)
        {
            this.imageHeight = -1;
            this.imageWidth = -1;
            this.rowBytes = 0;
        }
    }

    internal void DisableReset()
    {
        this.resetEnabled = false;
    }

    /// <summary>
    /// Copies the cloned profile, scales, dimensions, mode, resolution, rotation, pixel size and
    /// origin to a new encoder. The color map and output writer are shared by reference, so both
    /// write to the same stream. bytesWritten, layout, pending rows and row buffer start fresh, so
    /// StartPage must run before the copy encodes rows.
    /// </summary>
    internal RasterEncoder2 CloneFor(OutputDevice device)
    {
        RasterEncoder2 encoder = new RasterEncoder2(device);
        encoder.settings = (ColorProfile)this.settings.Clone();
        encoder.verticalResolution = this.verticalResolution;
        encoder.set_ScaleX(this.horizontalResolution);
        encoder.imageWidth = this.imageWidth;
        encoder.colorMap = this.colorMap;
        encoder.pageIndex = this.pageIndex;
        encoder.filterMode = this.filterMode;
        encoder.resolution = this.resolution;
        encoder.rotation = this.rotation;
        encoder.pixelSize = this.pixelSize;
        encoder.pageOrigin = this.pageOrigin;
        encoder.pageOrigin = this.pageOrigin;
        encoder.outputWriter = this.outputWriter;
        encoder.imageHeight = this.imageHeight;
        encoder.rowBytes = this.rowBytes;
        return encoder;
    }
}
