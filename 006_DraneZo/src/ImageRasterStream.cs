/// <summary>
/// Collects raster rows for an image and produces its encoded bytes, with a separate path for JPEG
/// data. Initialize must run first: it stores the style sheet that GetBitsPerSample, GetColorMode,
/// CreateCodec and SetDataSize read, and it empties the pending queue. Rows arrive as ParserState
/// objects through Accept, which adds each offset to pendingRowCount. FlushPending, run by the
/// output method, either places JPEG data in Output or encodes each queued state and writes its
/// rows to OutputStream.
/// </summary>
internal sealed class ImageRasterStream : RasterEncoder, IAcceptor2 {
    private IStyleSheet styleSheet;
    private int filledRows;
    private bool closed;
    private int pendingRowCount;
    private System.Collections.Generic.List<ParserState> pendingStates;
    public ImageRasterStream(IShape a) : base(a) {
        filledRows = 0;
        closed = false;
    }
    public void Initialize(IStyleSheet a) {
        styleSheet = a;
        Orientation = 0;
        // Reapplied now that styleSheet is set, so the rounding in SetHeight takes effect.
        SetHeight(Columns);
        gyur = gyur * a.GetLayout().cbio() * ((Canvas4)(object)Device).GetOpacity2();
        gyus = gyus * a.GetLayout().cbiq() * ((Canvas4)(object)Device).GetOpacity2();
        // For indexed color, a palette of type ArrayHolder gets the value looked up from the style
        // sheet's effect as its offset.
        if (a.GetClip() == ColorType2.Indexed) {
            if (a.GetRotation() != null && a.GetRotation() is ArrayHolder) {
                ((ArrayHolder)a.GetRotation()).SetOffset(ArrayLookup.Lookup(a.GetEffect()));
            }
        }
        SetPosition(3);
        Origin = PageGeometry.ComputeRotatedPoint((Canvas4)(object)Device, a, a.GetLayout().cbik().X, a.GetLayout().cbik().Y);
        Origin.Y = -Origin.Y;
        ResetPending();
    }
    public void AppendData(byte[] a, bool b) {
        if (Encoding != CompressionKind.JPEG) {
            return;
        }
        if (gyve != DataFormat.Encoded) {
            gyve = DataFormat.Encoded;
        }
        OutputStream = null;
        // b marks the start of an image. Data that is already exactly RowBytes * Rows long becomes
        // Output itself, with every row counted as filled. Otherwise a zeroed buffer of that size
        // replaces Output and both counters restart. The copy below does not move BytesWritten;
        // FlushPending advances it.
        if (b) {
            if (a.Length == RowBytes * Rows) {
                Output = a;
                BytesWritten = a.Length;
                filledRows = Rows;
                return;
            }
            Output = new byte[RowBytes * Rows];
            BytesWritten = 0;
            filledRows = 0;
        }
        System.Array.Copy(a, 0, Output, BytesWritten, a.Length);
    }
    protected internal int FillBuffer(int a) {
        int b = Rows - filledRows;
        if (a > b) {
            a = b;
        }
        for (int c = 0; c < a; c++) {
            ArrayHelper2.Fill(Output, BytesWritten, RowBytes * a, (byte)0);
        }
        return RowBytes * a;
    }
    public override byte[] __n6b8ee3565c668b6cefdeee4a(bool a) {
        FlushPending();
        if (Encoding == CompressionKind.JPEG) {
            RowBuffer = null;
            TextPositioner.PositionFlippedText(this);
            TextPositioner.PositionRotatedText(this);
            return Output;
        }
        byte[] b = base.__n6b8ee3565c668b6cefdeee4a(a);
        // For RGB data whose pixel format maps to 3, the red and blue bytes of the encoded result
        // are swapped.
        if (styleSheet.GetClip() == ColorType2.Rgb && LookupTables4.MapForward(styleSheet.GetFont()) == 3) {
            return SwapRedBlue(b);
        }
        return b;
    }
    protected internal override void CreateCodec() {
        // Every setting must be in place before ComputeSizes at the end. The color table is the
        // style sheet's palette for indexed color, a generated gray ramp or 0 to 255 grid for 8
        // bits or fewer, and none above that. SetReserved gets the table's item count, or 0.
        Codec = new BitmapFile();
        Codec.SetHeight(Rows);
        Codec.SetWidth(Columns);
        Codec.SetXPixelsPerMeter(Dpi);
        Codec.SetYPixelsPerMeter(Dpi);
        if (styleSheet.GetClip() == ColorType2.Indexed && styleSheet.GetRotation() != null) {
            Codec.SetColorTable(styleSheet.GetRotation());
            Codec.SetReserved(Codec.GetColorTable().GetItems().Length);
        } else if (GetBitsPerSample() <= 8) {
            ArrayHolder a = null;
            if (styleSheet.GetFont() == PixelFormat3.Gray) {
                a = ProfileParser.CreateRamp(GetBitsPerSample());
            } else {
                a = ProfileParser.CreateGrid(GetBitsPerSample(), 0f, 255f, 0f, 255f, 0f, 255f);
            }
            if (a != null) {
                Codec.SetColorTable(a);
                Codec.SetReserved(a.GetItems().Length);
            }
        } else {
            Codec.SetColorTable(null);
            Codec.SetReserved(0);
        }
        Codec.SetBytesPerRow(GetBitsPerSample());
        Codec.SetPlanes(1);
        Codec.ComputeSizes();
    }
    protected internal override ColorType2 GetColorMode() {
        return styleSheet.GetClip();
    }
    protected internal override int GetBitsPerSample() {
        // An indexed palette's count takes precedence; otherwise the two lookups are multiplied,
        // so a lookup of 8 and a map of 3 give 24.
        if (GetColorMode() == ColorType2.Indexed && styleSheet.GetRotation() != null) {
            return styleSheet.GetRotation().GetCount();
        }
        return ArrayLookup.Lookup(styleSheet.GetEffect()) * LookupTables4.MapForward(styleSheet.GetFont());
    }
    public override int GetCapacity() {
        if (Encoding == CompressionKind.JPEG) {
            return filledRows;
        }
        return base.GetCapacity();
    }
    public override int GetTag(int a) {
        // Requests up to a rows, clamped to ComputeRemainingRows. RowBuffer is zeroed once, and
        // the same array is wrapped in every queued state, each built with the pendingRowCount
        // current at that moment. With a at 5 and 3 rows remaining, three states are queued and 3
        // * RowBytes is returned.
        if (IsExhausted()) {
            return 0;
        }
        int b = ComputeRemainingRows();
        int c = a;
        if (c > b) {
            c = b;
        }
        ArrayHelper2.Fill(RowBuffer, 0, RowBuffer.Length, (byte)0);
        for (int d = 0; d < c; d++) {
            ParserState e = new ParserState(RowBuffer, 1, CompressionKind.UNENCODED, pendingRowCount);
            Accept(e);
        }
        return RowBytes * c;
    }
    public bool IsClosed() {
        return closed;
    }
    public void SetClosed(bool a) {
        closed = a;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int GetHeight() {
        return Columns;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetHeight(int a) {
        Columns = a;
        if (styleSheet != null) {
            // Above 8 bits per sample, the count is rounded down to a multiple of 4, so 1023
            // becomes 1020. Before Initialize no rounding happens.
            if (GetBitsPerSample() > 8 && Columns % 4 > 0) {
                Columns = 4 * (Columns / 4);
            }
        }
    }
    private void ResetPending() {
        pendingStates = new System.Collections.Generic.List<ParserState>();
        pendingRowCount = 0;
    }
    public void Accept(ParserState a) {
        pendingStates.Add(a);
        pendingRowCount += a.GetOffset();
    }
    public override int GetLimit() {
        return pendingRowCount;
    }
    public void SetDataSize(int a) {
        // Columns follows from the row width in bits: 300 bytes at 24 bits give 100 columns, and
        // monochrome counts 1 bit, giving 2400. This sets Columns directly, without SetHeight's
        // rounding.
        RowBytes = a;
        int b = 1;
        if (GetColorMode() != ColorType2.Monochrome) {
            b = GetBitsPerSample();
        }
        Columns = RowBytes * 8 / b;
        ComputeScales();
    }
    private void FlushPending() {
        ParserState a, b;
        int c, e, f, g, h;
        System.Collections.Generic.List<ParserState> i;
        byte[] j, k;
        if (Encoding == CompressionKind.JPEG) {
            // Only the first queued state is written for JPEG; unless it was kept as the full
            // image, the counters then advance by the total of all pending rows.
            if (pendingStates.Count > 0) {
                ParserState l = pendingStates[0];
                AppendData(l.GetData(), true);
                if (Output != l.GetData()) {
                    BytesWritten += RowBytes * pendingRowCount;
                    filledRows += pendingRowCount;
                }
                return;
            }
        } else {
            // A single state is written straight to the current OutputStream. GlobalCounters is
            // set from the state before WriteRow and put back to 0 and 4 afterwards.
            if (pendingStates.Count == 1) {
                b = pendingStates[0];
                SetAlpha((int)b.GetContext());
                GlobalCounters.SetLeft(b.GetOffset());
                GlobalCounters.SetTop(b.GetStateIndex());
                WriteRow(b.GetData(), b.GetData().Length, true);
                GlobalCounters.SetLeft(0);
                GlobalCounters.SetTop(4);
            } else {
                // With several states, or none, each state is encoded into its own MemoryStream
                // and its data is replaced by the encoded bytes. The original OutputStream is
                // restored before those bytes are copied out row by row.
                BinaryWriterWrapper m = OutputStream;
                i = new System.Collections.Generic.List<ParserState>();
                for (c = 0; c < pendingStates.Count; c++) {
                    a = pendingStates[c];
                    SetAlpha((int)a.GetContext());
                    OutputStream = new BinaryWriterWrapper(new System.IO.MemoryStream());
                    GlobalCounters.SetLeft(a.GetOffset());
                    GlobalCounters.SetTop(a.GetStateIndex());
                    WriteRow(a.GetData(), a.GetData().Length, true);
                    a.SetData(((System.IO.MemoryStream)(object)OutputStream.BaseStream).ToArray());
                    i.Add(a);
                    GlobalCounters.SetLeft(0);
                    GlobalCounters.SetTop(4);
                }
                OutputStream = m;
                try {
                    if (Encoding == CompressionKind.PCL6_DELTA_ROW) {
                        // Delta-row output runs backwards over both states and rows: for two
                        // states of two rows each, the order is state 1 row 1, state 1 row 0,
                        // state 0 row 1, state 0 row 0. Bytes past the last whole RowBytes slice
                        // are not written.
                        for (e = pendingStates.Count - 1; e > -1; e--) {
                            j = i[e].GetData();
                            for (f = j.Length / RowBytes - 1; f > -1; f--) {
                                OutputStream.bpoh(j, f * RowBytes, RowBytes);
                            }
                        }
                    } else {
                        for (g = 0; g < pendingStates.Count; g++) {
                            k = i[g].GetData();
                            {
                                int n = k.Length / RowBytes;
                                h = 0;
                                for (; h < n; h++) {
                                    OutputStream.bpoh(k, h * RowBytes, RowBytes);
                                }
                            }
                        }
                    }
                } catch (System.IO.IOException p) {
                    throw new System.Exception(StringDecoder2.GetString(1580218833), p);
                }
            }
            filledRows += pendingRowCount;
        }
    }
    protected internal override void ApplyScale(float a, float b) {
        Scale = a;
        gyun = b;
    }
    protected internal override void __n5bfd67fb65973eabd40f9d2e() {
        if (styleSheet != null) {
            PrefixLength += styleSheet.GetLayout().cbim();
        }
    }
    private static byte[] SwapRedBlue(byte[] a) {
        byte[] b = new byte[a.Length];
        // The first 54 bytes are copied unchanged. After them, each group of MapForward(Rgb) bytes
        // has its first and third bytes exchanged. With groups of 3 and a 60-byte input, the
        // groups at 54 and 57 are swapped, and the loop stops at 60.
        int c = 54;
        System.Array.Copy(a, 0, b, 0, c);
        for (int d = LookupTables4.MapForward(PixelFormat3.Rgb), e = c; e <= a.Length - d; e += d) {
            b[e] = a[e + 2];
            b[e + 1] = a[e + 1];
            b[e + 2] = a[e];
        }
        return b;
    }
}
