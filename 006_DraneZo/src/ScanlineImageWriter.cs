/*
 * Collects a page's raster scanlines and turns them into either a raw JPEG buffer or an encoded
 * bitmap through the RasterEncoder2 base. BeginJob must run first, because it stores the style
 * sheet that the bit-depth and color-type rules read and it creates the chunk list. Row data
 * arrives as ParserState chunks through Accept, and GetTag adds blank rows the same way, while
 * accumulatedOffset sums each chunk's offset. Either __n6b8ee3565c668b6cefdeee4a overload runs
 * FlushChunks. For JPEG that copies the first chunk into Output; otherwise it compresses each
 * chunk with WriteRow and writes its rows into edma, bottom-up when flipped or delta-row.
 * GetOutputBytes returns the flipped result, then resets edlt and DataFormat.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ScanlineImageWriter : RasterEncoder2, IAcceptor2
{
    private IStyleSheet styleSheet;
    /// <summary>
    /// Rows taken in so far. On the JPEG path GetCapacity returns it, and FillZeroRows clamps
    /// against PixelRows minus it.
    /// </summary>
    private int rowCount;
    private bool endOfPage;
    /// <summary>
    /// Sum of GetOffset over every chunk accepted since ResetChunks. GetLimit returns it, each
    /// GetTag state is built with its current value, and FlushChunks adds it to rowCount.
    /// </summary>
    private int accumulatedOffset;
    private List<ParserState> chunks;

    /// <summary>
    /// styleSheet stays null here, so SetHeight does no rounding, and ResolveColorType and
    /// GetBitsPerPixel throw NullReferenceException until BeginJob has run.
    /// </summary>
    public ScanlineImageWriter(IShape shape) : base(shape)
    {
        rowCount = 0;
        endOfPage = false;
    }

    public void BeginJob(IStyleSheet sheet)
    {
        styleSheet = sheet;
        edls = 0;
        // Calls SetHeight again now that styleSheet is set, so the rounding to a multiple of 4 for
        // depths above 8 bits takes effect.
        SetHeight(edll);
        // The casts throw InvalidCastException when Target is not a Canvas4.
        edlo = edlo * sheet.GetLayout().cbio() * ((Canvas4)Target).GetOpacity2();
        edlp = edlp * sheet.GetLayout().cbiq() * ((Canvas4)Target).GetOpacity2();

        if (sheet.GetClip() == ColorType2.NATIVE_1_BIT)
        {
            if (sheet.GetRotation() != null && sheet.GetRotation() is ArrayHolder)
            {
                ((ArrayHolder)sheet.GetRotation()).SetOffset(ArrayLookup.Lookup(sheet.GetEffect()));
            }
        }
        SetPosition(3);
        OriginPoint = PageGeometry.ComputeRotatedPoint((Canvas4)Target, sheet, sheet.GetLayout().cbik().X, sheet.GetLayout().cbik().Y);
        // This is the only place in this class where the chunk list is created, so Accept and
        // FlushChunks fail on a null list until BeginJob has been called.
        ResetChunks();
    }

    /// <summary>
    /// Only used for JPEG; any other edlt returns at once. The method does not advance edlu, and
    /// FlushChunks does that after calling it.
    /// </summary>
    public void AppendData(byte[] data, bool reset)
    {
        if (edlt != CompressionKind.JPEG)
        {
            return;
        }

        if (edmb != global::DataFormat.TYPE_3BYTE_BGR)
        {
            edmb = global::DataFormat.TYPE_3BYTE_BGR;
        }
            
        edma = null;

        if (reset)
        {
            // A buffer that is exactly one full frame (edlm * PixelRows bytes) is adopted as
            // Output and counted as all rows filled.
            if (data.Length == edlm * PixelRows)
            {
                Output = data;
                edlu = data.Length;
                rowCount = PixelRows;
                return;
            }
            else
            {
                // Any other size starts a fresh zeroed frame, and data is then copied to its start
                // because edlu is 0.
                Output = new byte[edlm * PixelRows];
                edlu = 0;
                rowCount = 0;
            }
        }

        // Array.Copy throws ArgumentException when data does not fit in Output past edlu.
        Array.Copy(data, 0, Output, edlu, data.Length);
    }

    /// <summary>
    /// Clamps rows to the rows still free and zero-fills edlm * rows bytes starting at edlu. For
    /// example, PixelRows 100, rowCount 95 and rows 10 give 5 rows. The method moves neither edlu
    /// nor rowCount.
    /// </summary>
    protected internal int FillZeroRows(int rows)
    {
        int remaining = PixelRows - rowCount;

        if (rows > remaining)
        {
            rows = remaining;
        }

        for (int i = 0; i < rows; i++)
        {
            ArrayHelper2.Fill(Output, edlu, edlm * rows, 0);
        }

        // Returns a byte count, not a row count.
        return edlm * rows;
    }

    /// <summary>
    /// Always flips rows and finishes the encoding. It then clears edlt and DataFormat, so the next
    /// job starts with the default compression.
    /// </summary>
    public byte[] GetOutputBytes(bool flush)
    {
        byte[] result = __n6b8ee3565c668b6cefdeee4a(true, true);
        edlt = default(CompressionKind);
        DataFormat = 0;

        return result;
    }

    public override byte[] __n6b8ee3565c668b6cefdeee4a(bool finish)
    {
        return __n6b8ee3565c668b6cefdeee4a(false, finish);
    }

    public override byte[] __n6b8ee3565c668b6cefdeee4a(bool flipRows, bool finish)
    {
        // Flushing first puts the chunk data into Output for JPEG, or into edma for other kinds,
        // before anything is returned or encoded.
        FlushChunks(flipRows);
        if (edlt == CompressionKind.JPEG)
        {
            // For JPEG the assembled frame is returned as is, and RowData is cleared before the
            // label helpers run.
            RowData = null;
            LabelLayout.AlignLabelAnchor(this);
            LabelLayout.PositionRotatedLabel(this);
            return Output;
        }
        // The base always gets flipRows false; only FlushChunks acts on the flag.
        byte[] data = base.__n6b8ee3565c668b6cefdeee4a(false, finish);
        if (styleSheet.GetClip() == ColorType2.NATIVE_24_BIT && LookupTables4.MapForward(styleSheet.GetFont()) == 3)
        {
            /*
            * We must swap accordingly color channels position.
            */
            return SwapColorChannels(data);
        }
        return data;
    }

    /// <summary>
    /// Fills a BitmapFile header with height PixelRows, width edll and the same resolution on both
    /// axes, plus a color table picked by bit depth.
    /// </summary>
    protected internal override void PrepareEncoder()
    {
        ParamSet = new BitmapFile();

        ParamSet.SetHeight(PixelRows);
        ParamSet.SetWidth(edll);
        ParamSet.SetXPixelsPerMeter(edli);
        ParamSet.SetYPixelsPerMeter(edli);

        // A 1-bit native image takes the style sheet's own table. Other depths up to 8 bits get a
        // gray ramp or a color grid over 0 to 255, and deeper images get no table.
        if (styleSheet.GetClip() == ColorType2.NATIVE_1_BIT && styleSheet.GetRotation() != null)
        {
            ParamSet.SetColorTable(styleSheet.GetRotation());
            ParamSet.SetReserved(ParamSet.GetColorTable().GetItems().Length);
        }
        else if (GetBitsPerPixel() <= 8)
        {
            ArrayHolder palette = null;
            if (styleSheet.GetFont() == PixelFormat3.Gray)
            {
                palette = ProfileParser.CreateRamp(GetBitsPerPixel());
            }
            else
            {
                palette = ProfileParser.CreateGrid(GetBitsPerPixel(), 0f, 255f, 0f, 255f, 0f, 255f);
            }

            if (palette != null)
            {
                ParamSet.SetColorTable(palette);
                ParamSet.SetReserved(palette.GetItems().Length);
            }
        }
        else
        {
            ParamSet.SetColorTable(null);
            ParamSet.SetReserved(0);
        }
        ParamSet.SetBytesPerRow(GetBitsPerPixel());
        ParamSet.SetPlanes(1);
        ParamSet.ComputeSizes();
    }

    /// <summary>
    /// Returns the type of the native image.
    /// </summary>
    /// <returns></returns>
    protected internal override ColorType2 ResolveColorType()
    {
        return styleSheet.GetClip();
    }

    /// <summary>
    /// How many bits a pixel should be shifted to have a valid PCL
    /// representation of it, i.e. the amount of bits per pixel of
    /// the chosen output format
    /// </summary>
    /// <returns></returns>
    protected internal override int GetBitsPerPixel()
    {
        // A 1-bit native image with a table uses that table's GetCount. Otherwise the two lookups
        // are multiplied; for example, 8 and 3 would give 24.
        if (ResolveColorType() == ColorType2.NATIVE_1_BIT && styleSheet.GetRotation() != null)
        {
            return styleSheet.GetRotation().GetCount();
        }
        else
        {
            return ArrayLookup.Lookup(styleSheet.GetEffect()) * LookupTables4.MapForward(styleSheet.GetFont());
        }
    }

    /// <summary>
    /// How many scanlines the byte array contains
    /// </summary>
    /// <returns></returns>
    public override int GetCapacity()
    {
        // For JPEG the capacity is the row count gathered so far, not the base buffer's capacity.
        if (edlt == CompressionKind.JPEG)
        {
            return rowCount;
        }
        else
        {
            return base.GetCapacity();
        }
    }

    /// <summary>
    /// Returns 0 when HasNoRoom, otherwise the bytes added (edlm per row), with rows clamped to
    /// ComputeRemainingRows.
    /// </summary>
    public override int GetTag(int rows)
    {
        if (HasNoRoom())
        {
            return 0;
        }

        int remaining = ComputeRemainingRows();

        if (rows > remaining)
        {
            rows = remaining;
        }

        // Zeroing RowData makes every row added below blank.
        ArrayHelper2.Fill(RowData, 0, RowData.Length, 0);
        // SEPARATE CALLS !!
        for (int i = 0; i < rows; i++)
        {
            // One ParserState and one Accept call per row, so accumulatedOffset is read fresh for
            // each state.
            ParserState state = new ParserState(RowData, 1, CompressionKind.UNENCODED, accumulatedOffset);
            Accept(state);
        }

        return edlm * rows;
    }

    public bool GetEndOfPage()
    {
        return endOfPage;
    }

    public void SetEndOfPage(bool value)
    {
        endOfPage = value;
    }

    public override int GetHeight()
    {
        return edll;
    }

    /// <summary>
    /// Above 8 bits per pixel the stored value is rounded down to a multiple of 4, so 103 becomes
    /// 100. Without a style sheet no rounding happens.
    /// </summary>
    public override void SetHeight(int value)
    {
        edll = value;
        if (styleSheet != null)
        {
            if (GetBitsPerPixel() > 8)
            {
                if (edll % 4 > 0)
                    edll = (edll / 4) * 4;
            }
        }
    }

    private void ResetChunks()
    {
        chunks = new List<ParserState>();
        accumulatedOffset = 0;
    }

    /// <summary>
    /// Chunks are kept in arrival order, and FlushChunks writes them in that order or in reverse.
    /// </summary>
    public void Accept(ParserState state)
    {
        chunks.Add(state);
        accumulatedOffset += state.GetOffset();
    }

    public override int GetLimit()
    {
        return accumulatedOffset;
    }

    /// <summary>
    /// Derives edll from the bytes per row. For example, 300 bytes at 24 bits give 300 * 8 / 24 =
    /// 100. It assigns edll directly, so the rounding in SetHeight is not applied.
    /// </summary>
    public void SetWidth3(int bytesPerRow)
    {
        edlm = bytesPerRow;
        int bitsPerPixel = 1;
        if ((int)ResolveColorType() != 0)
        {
            bitsPerPixel = GetBitsPerPixel();
        }
        edll = edlm * 8 / bitsPerPixel;
        ComputeScale();
    }

    private void FlushChunks(bool flipRows)
    {
        if (edlt == CompressionKind.JPEG)
        {
            // Only the first chunk's data is copied; the row count comes from accumulatedOffset.
            if (chunks.Count > 0)
            {
                ParserState first = chunks[0];
                AppendData(first.GetData(), true);
                edlu += edlm * accumulatedOffset;
                rowCount += accumulatedOffset;
            }
        }
        else
        {
            // edma is swapped for a fresh memory stream for each chunk and restored after all
            // chunks are compressed.
            BinaryWriterWrapper fermat = edma;
            List<ParserState> compChunks = new List<ParserState>();
            // Both branches apply the same steps per chunk.
            if (chunks.Count == 1)
            {
                ParserState chunk = chunks[0];
                SetAlpha((int)chunk.GetContext());
                edma = new BinaryWriterWrapper(new MemoryStream());
                GlobalCounters.SetLeft((int)chunk.GetOffset());
                GlobalCounters.SetTop((int)chunk.GetStateIndex());
                WriteRow(chunk.GetData(), chunk.GetData().Length, true);
                // The chunk's raw data is replaced by its compressed bytes, so chunks and
                // compChunks hold the same, now compressed, objects.
                chunk.SetData(((MemoryStream)edma.BaseStream).ToArray());
                compChunks.Add(chunk);
                // The global counters are set back to 0 and 4 after each chunk so the next chunk
                // starts from the same state.
                GlobalCounters.SetLeft(0);
                GlobalCounters.SetTop(4);
            }
            else
            {
                for (int z = 0; z < chunks.Count; z++)
                {
                    ParserState chunk = chunks[z];
                    SetAlpha((int)chunk.GetContext());
                    edma = new BinaryWriterWrapper(new MemoryStream());
                    GlobalCounters.SetLeft((int)chunk.GetOffset());
                    GlobalCounters.SetTop((int)chunk.GetStateIndex());
                    WriteRow(chunk.GetData(), chunk.GetData().Length, true);
                    chunk.SetData(((MemoryStream)edma.BaseStream).ToArray());
                    compChunks.Add(chunk);
                    GlobalCounters.SetLeft(0);
                    GlobalCounters.SetTop(4);
                }
            }
            edma = fermat;
            int totalCompDataLength = 0;
            int padding = 0;
            // Pads each row to a 4-byte boundary on the flipped path; for example, edlm 301 gives
            // padding 3, so rows are 304 bytes.
            if (edlm % 4 > 0)
            {
                padding = 4 - (edlm % 4);
            }
            try {
                // writes it upside down comparing to pcl 6 spec requirements
                if (edlt == CompressionKind.PCL6_DELTA_ROW || flipRows)
                {
                    for (int c = chunks.Count - 1; c > -1; c--)
                    {
                        // Integer division drops a trailing partial row.
                        int chunkRows = compChunks[c].GetData().Length / edlm;
                        byte[] bits = compChunks[c].GetData();
                        for (int row = chunkRows - 1; row > -1; row--)
                        {
                            // A new array is zero-filled, so the padding bytes written are zeros.
                            byte[] rowArray = new byte[edlm + padding];
                            Array.Copy(bits, row * edlm, rowArray, 0, edlm);
                            edma.bpoh(rowArray, 0, rowArray.Length);
                        }
                        totalCompDataLength += bits.Length + (padding * chunkRows);
                    }
                }
                else
                {
                    // On this path chunks are taken in order, the rows inside each chunk run
                    // top-down and get no padding.
                    for (int k = 0; k < chunks.Count; k++)
                    {
                        int chunkRows = compChunks[k].GetData().Length / edlm;
                        byte[] bits = compChunks[k].GetData();
                        for (int row = 0; row < chunkRows; row++)
                        {
                            //we write row by row
                            edma.bpoh(bits, row * edlm, edlm);
                        }
                        totalCompDataLength += bits.Length;
                    }
                }
            } 
            catch (System.IO.IOException e) 
            {
                // Write failures surface as a general Exception with the IOException as its inner
                // exception.
                throw new System.Exception(("Error while writing compressed pcl data."), e);
            }
            // chunks and accumulatedOffset are not cleared here; only ResetChunks clears them.
            rowCount += accumulatedOffset;
        }
    }

    protected internal override void SetScale(float horizontal, float vertical)
    {
        // The horizontal factor goes to Scale and the vertical one to edlk.
        Scale = horizontal;
        edlk = vertical;
    }
    protected internal override void __n5bfd67fb65973eabd40f9d2e()
    {
        if (styleSheet != null)
        {
            // Adds the layout's cbim value to edly only once a style sheet is set.
            edly += styleSheet.GetLayout().cbim();
        }
    }

    /// <summary>
    /// Returns a new array whose header bytes are copied unchanged. Bytes after the last whole
    /// pixel stay zero, because the new array starts zeroed.
    /// </summary>
    private static byte[] SwapColorChannels(byte[] source) 
    {
        byte[] data = new byte[source.Length];
        int offset = 54;//size of BITMAPINFO header
        Array.Copy(source, 0, data, 0, offset);
        // The stride per pixel comes from MapForward(0).
        int rounding = LookupTables4.MapForward(0);
        // Bytes 0 and 2 of each pixel are exchanged and byte 1 stays in place, so a triple B,G,R
        // becomes R,G,B. The loop stops at the last whole triple so that i + 2 never runs past the
        // array.
        for (int i = offset; i <= (source.Length - rounding); i += rounding)
        {
            data[i] = source[i + 2];
            data[i + 1] = source[i + 1];
            data[i + 2] = source[i];
        }
        return data;
    }
}
