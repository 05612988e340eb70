/// <summary>
/// Holds display state for page images: a current tile, decoded tiles keyed by page index, a
/// resolution defaulting to 300, the active page index and a smoothing flag. Setting Source
/// replaces the current tile through CreateSource. DecodeImage parses a small bitmap header, pads
/// and may rescale the pixels, then stores a tile for the active page. Colour steps are styled
/// through the current tile.
/// </summary>
internal class PageImageHost : IDisplayState {
    private int resolution;
    private int pageIndex;
    private bool smoothing;
    private ImageTile current;
    private ElementRef source;
    /// <summary>
    /// One tile per page index; decoding again for the same page replaces the stored tile.
    /// </summary>
    private System.Collections.Generic.IDictionary<int, ImageTile> images = new System.Collections.Generic.Dictionary<int, ImageTile>();
    internal PageImageHost() {
        Initialize();
    }
    private void Initialize() {
        // 300 is also the fallback resolution that DecodeImage uses when the data carries none.
        resolution = 300;
        current = new DefaultColorSource();
        source = ElementRef.Blank;
    }
    public virtual void SetCurrentRotation(int rotation) {
        if (current != null) {
            current.SetRotation(rotation);
        }
    }
    public virtual bool Smoothing {
        get { return smoothing; }
        set { smoothing = value; }
    }
    public virtual void SetCurrentInverted(bool inverted) {
        // Changes only the stored tile for the active page, not the current tile, and does nothing
        // when that page has none.
        if (images.ContainsKey(pageIndex)) {
            images[pageIndex].SetInverted(inverted);
        }
    }
    public virtual int PageIndex {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    public virtual ImageTile Current {
        get { return current; }
        set { current = value; }
    }
    public virtual int Resolution {
        get { return resolution; }
        set { resolution = value; }
    }
    public virtual ElementRef Source {
        get { return source; }
        set {
            // The current tile is always rebuilt, but Restore is never remembered, so a later
            // Restore rebuilds from the last real kind.
            current = CreateSource(value);
            if (value != ElementRef.Restore) {
                source = value;
            }
        }
    }
    /// <summary>
    /// Layout: a format byte, three skipped bytes, then big-endian height and width, 8 bytes in
    /// total. Format 20 adds big-endian horizontal and vertical resolutions, 4 more bytes, and
    /// everything after the header is pixel data. Null input is ignored.
    /// </summary>
    public virtual void DecodeImage(byte[] data) {
        if (data == null) {
            return;
        }
        ReaderAdapter reader = new ReaderAdapter(new System.IO.MemoryStream(data));
        int width;
        byte[] pixels;
        int headerLength = 0;
        int height, bytesPerRow, horizontalResolution, verticalResolution;
        int format = reader.ReadByte() & 255;
        reader.ReadByte();
        reader.ReadByte();
        reader.ReadByte();
        height = reader.ReadBigEndianUInt16();
        width = reader.ReadBigEndianUInt16();
        headerLength += 8;
        horizontalResolution = resolution;
        verticalResolution = resolution;
        if (format == 20) {
            horizontalResolution = reader.ReadBigEndianUInt16();
            verticalResolution = reader.ReadBigEndianUInt16();
            headerLength += 4;
            // Zero resolutions in the data fall back to the host's resolution.
            if (horizontalResolution <= 0) {
                horizontalResolution = resolution;
            }
            if (verticalResolution <= 0) {
                verticalResolution = resolution;
            }
        }
        pixels = reader.ReadBytes(data.Length - headerLength);
        // Rows are whole bytes, so the width is rounded up to a multiple of 8: a width of 10 gives
        // 1 byte, 8 < 10 bumps it to 2, and the width becomes 16.
        bytesPerRow = width / 8;
        if (bytesPerRow * 8 < width) {
            bytesPerRow++;
        }
        width = bytesPerRow * 8;
        byte[] padded;
        // Checked arithmetic throws OverflowException for huge sizes. Width 16 and height 3 need 6
        // bytes; shorter data is zero-padded, and longer data is kept as is.
        int requiredLength = checked((int)((long)width * height / 8));
        if (pixels.Length < requiredLength) {
            padded = new byte[requiredLength];
            System.Array.Copy(pixels, padded, pixels.Length);
            pixels = padded;
        }
        DataEntry entry;
        if (format == 20) {
            // Scaling is relative to 300 dpi, for example 150 dpi gives a factor of 2.0, and it
            // applies only to format 20 data.
            if ((horizontalResolution != 300 || verticalResolution != 300) && horizontalResolution > 0 && verticalResolution > 0) {
                float scaleX = 300f / horizontalResolution;
                float scaleY = 300f / verticalResolution;
                pixels = BitPacking.ScaleAndPack(pixels, width, height, scaleX, scaleY);
            }
        }
        // The stored entry uses the padded width, not the width read from the header.
        entry = new DataEntry(pageIndex, width, height, pixels);
        if (images.ContainsKey(pageIndex)) {
            images[pageIndex] = entry;
        } else {
            images.Add(pageIndex, entry);
        }
        // Source is marked Decoded, but the current tile changes only when Source is later set.
        source = ElementRef.Decoded;
    }
    public virtual void PlaceAt(float x, float y) {
        if (current != null) {
            current.SetPosition(new System.Drawing.PointF(x, y));
        }
    }
    public virtual void ClearAll() {
        images.Clear();
        current = null;
    }
    public virtual void PruneEmpty() {
        // Keys are collected first because the dictionary cannot be modified while it is being
        // enumerated; inverted tiles count as empty here.
        System.Collections.Generic.List<int> removed = new System.Collections.Generic.List<int>(images.Count);
        foreach (int key in images.Keys) {
            if (images[key].IsInverted()) {
                removed.Add(key);
            }
        }
        foreach (int key in removed) {
            images.Remove(key);
        }
        if (current != null && current.IsInverted()) {
            current = null;
        }
    }
    public virtual void RemoveCurrent() {
        images.Remove(pageIndex);
        if (current != null && current.GetWidth() == pageIndex) {
            current = null;
        }
    }
    /// <summary>
    /// Returns the live dictionary, so changes made by callers alter this host's state.
    /// </summary>
    public virtual System.Collections.Generic.IDictionary<int, ImageTile> GetImages() {
        return images;
    }
    public virtual ImageTile GetImage(int index) {
        if (images.ContainsKey(index)) {
            return images[index];
        }
        return null;
    }
    /// <summary>
    /// The blank kinds give default sources without applying smoothing. Other kinds get the
    /// smoothing flag, and a null or unmatched result falls back to a default source. Decoded reads
    /// the active page's entry and throws KeyNotFoundException if that page was never decoded.
    /// </summary>
    public virtual ImageTile CreateSource(ElementRef kind) {
        ImageTile tile = null;
        if (kind == ElementRef.Blank) {
            tile = new DefaultColorSource();
        } else if (kind == ElementRef.BlankInverted) {
            tile = new DefaultColorSource(true);
        } else {
            switch (kind) {
            case ElementRef.Block:
                tile = BlockCipherFactory.Create(pageIndex);
                break;
            case ElementRef.Generated:
                tile = GeneratedTileFactory.Create(pageIndex);
                break;
            case ElementRef.Decoded:
                tile = images[pageIndex];
                break;
            case ElementRef.Restore:
                // Restore also sets the current tile as a side effect. The recursion ends because
                // the remembered source is only ever Blank, Decoded or a kind set through Source,
                // never Restore.
                current = CreateSource(source);
                tile = current;
                break;
            }
            if (tile == null) {
                tile = new DefaultColorSource();
            } else {
                tile.SetSmoothing(smoothing);
            }
        }
        return tile;
    }
    /// <summary>
    /// A null current, for example after ClearAll, falls back to a default colour source.
    /// </summary>
    public virtual ColorValue8 ApplyStep(ColorValue8 color) {
        // The fallback tile is used only for this call and is not kept as current.
        ImageTile tile = current ?? new DefaultColorSource();
        tile.SetStyle(color);
        return tile.CreateStyle();
    }
}
