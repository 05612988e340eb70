/// <summary>
/// Broad page settings contract covering grid columns and rows, padding, spacing, scale, zoom, gap,
/// weight, level, origin, thickness and palette. It also covers a byte buffer with count, capacity,
/// position, writes and serialization.
/// </summary>
internal interface IPageSettings {
    IGraphicsContext Frame();
    int Columns();
    void SetColumns(int columns);
    int Rows();
    void SetRows(int rows);
    /// <summary>
    /// Padding, Depth, Priority and Version have getters only, while most neighbouring values also
    /// have setters.
    /// </summary>
    int Padding();
    int Spacing();
    void SetSpacing(int spacing);
    float Scale();
    void SetScale(float scale);
    float Zoom();
    void SetZoom(float zoom);
    int Gap();
    void SetGap(int gap);
    int Weight();
    void SetWeight(int weight);
    int Depth();
    int Level();
    void SetLevel(int level);
    int Priority();
    byte[] Buffer();
    void SetBuffer(byte[] buffer);
    System.Drawing.PointF Origin();
    void SetOrigin(System.Drawing.PointF origin);
    PaletteInfo Palette();
    float Thickness();
    void SetThickness(float thickness);
    void Bind(BindingTarget target);
    PageContextInfo Context();
    int Shift(int value);
    void Write(byte[] data, int offset, bool flush);
    /// <summary>
    /// This Write overload adds a count and a raster encoding and returns an int, unlike the
    /// overload above it, which returns nothing.
    /// </summary>
    int Write(byte[] data, int offset, int count, RasterEncoding encoding, bool flush);
    int Count();
    int Capacity();
    int Position();
    void SetPosition(int position);
    void SetCapacity(int capacity);
    byte[] ToArray();
    byte[] Serialize(bool compress);
    /// <summary>
    /// Serialize has a compress-only overload and one that also chooses whether a header is
    /// included.
    /// </summary>
    byte[] Serialize(bool compress, bool includeHeader);
    int Version();
    void Attach(object owner);
    int Resolve(int value);
}
